/*
 * Runs the Excel export of verified taxpayers and their invoices, either inline or, when the
 * process info has FORM set, on a worker thread started through a CLS_BackgroundCallBack. Each
 * constructor first copies the process info with SetProcess and then wires the callback with
 * SetThread. The callback's steps come back through Callback_OnCallBack and reach OnCallback
 * subscribers only in form mode. ExportToExcelLN fires a progress step, exports one workbook per
 * module, then sends a notification with the collected errors or the target folder, and ends with
 * a Cancelled step. ErrorList and HasError collect errors for the whole life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Background tasks of the verification screens that are not verifications themselves: the
    /// export of the verified taxpayers with their invoices to Excel. Reports through OnCallback
    /// in form mode, like the other process classes.
    /// </summary>
    public class CLS_FuncionesBL
    {
        #region Delegates
        /// <summary>
        /// Signature the OnCallback subscribers receive: this instance as sender and the response
        /// info the step was fired with.
        /// </summary>
        public delegate void Callback(object sender, CLS_BackgroundResponseInfo e);
        #endregion

        #region Variables
        /// <summary>
        /// Subscribers added through OnCallback; null while none are added, which
        /// Callback_OnCallBack checks before calling.
        /// </summary>
        private Callback callbackGral;
        /// <summary>
        /// Replaced by each SetThread call; the steps fired on it are relayed through
        /// Callback_OnCallBack.
        /// </summary>
        protected CLS_BackgroundCallBack callback;
        private CLS_LorvavexProcess_Info _LorvavexProcess;
        private List<string> _ErrorList;
        private bool _HasError;
        #endregion

        #region Constructores
        public CLS_FuncionesBL()
        {
            SetProcess(null);
            SetThread();
        }

        /// <summary>
        /// SetProcess runs first, so the id override below changes this instance's copy and not the
        /// caller's process object.
        /// </summary>
        public CLS_FuncionesBL(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            SetProcess(_LorvavexProcess);
            // A process id given by the caller replaces the one of the process info.
            if (!string.IsNullOrEmpty(IDProcess))
            {
                this.LorvavexProcess.PROCESSID = IDProcess;
            }
            SetThread();
        }
        #endregion

        #region Eventos
        public event Callback OnCallback
        {
            add { callbackGral += value; }
            remove { callbackGral -= value; }
        }
        #endregion

        #region Propiedades
        public virtual CLS_LorvavexProcess_Info LorvavexProcess
        {
            get { return _LorvavexProcess; }
            set { _LorvavexProcess = value; }
        }

        public List<string> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public virtual bool HasError
        {
            get { return _HasError; }
            set { _HasError = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Copies the process info field by field; without one, the process runs silently.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess)
        {
            this.LorvavexProcess = new CLS_LorvavexProcess_Info();
            if (_LorvavexProcess != null)
            {
                this.LorvavexProcess.Id = _LorvavexProcess.Id;
                this.LorvavexProcess.PROCESSID = _LorvavexProcess.PROCESSID;
                this.LorvavexProcess.MODULE = _LorvavexProcess.MODULE;
                this.LorvavexProcess.NAME = _LorvavexProcess.NAME;
                this.LorvavexProcess.DESCRIPTION = _LorvavexProcess.DESCRIPTION;
                this.LorvavexProcess.ISAUTO = _LorvavexProcess.ISAUTO;
                this.LorvavexProcess.SERVER0 = _LorvavexProcess.SERVER0;
                this.LorvavexProcess.FORM = _LorvavexProcess.FORM;
                this.LorvavexProcess.SERVER0IP = _LorvavexProcess.SERVER0IP;
                this.LorvavexProcess.SERVER0PORT = _LorvavexProcess.SERVER0PORT;
            }
        }

        public virtual void SetThread()
        {
            callback = new CLS_BackgroundCallBack();
            // Every step fired on callback reaches Callback_OnCallBack, which decides whether
            // subscribers see it.
            callback.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Callback_OnCallBack);
        }

        public virtual void SetIsAuto(bool _IsAuto)
        {
            LorvavexProcess.ISAUTO = _IsAuto;
        }

        public virtual void SetWithServer0(bool _Withserver0)
        {
            LorvavexProcess.SERVER0 = _Withserver0;
        }

        public virtual void SetWithForm(bool _WithForm)
        {
            LorvavexProcess.FORM = _WithForm;
        }

        /// <summary>
        /// Creates the list on first use; HasError stays true from the first error on, as nothing
        /// in this class resets it.
        /// </summary>
        public virtual void AddError(string _error)
        {
            if (ErrorList == null)
            {
                ErrorList = new List<string>();
            }
            ErrorList.Add(_error);
            HasError = true;
        }

        /// <summary>
        /// Exports the taxpayers of the article with their invoices (CLS_Articulo69BAL
        /// LoadHeaderAndDetail) to Folder: one workbook per invoice module, both for Ambos. In form
        /// mode it runs on a worker thread.
        /// </summary>
        public virtual void ExportToExcel(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Module, string Folder, SqlConnection Connection)
        {
            if (LorvavexProcess.FORM)
            {
                // The lambda captures the arguments, so the same Connection is used from the
                // worker thread.
                callback.RunMethod(new Thread(delegate () { ExportToExcelLN(Article, Module, Folder, Connection); }));
            }
            else
            {
                ExportToExcelLN(Article, Module, Folder, Connection);
            }
        }

        private void ExportToExcelLN(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Module, string Folder, SqlConnection Connection)
        {
            try
            {
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "UpdateGridView", MssgGral = "Exportando a Excel...", MssgDet = "Cargando la información verificada" });

                List<CLS_Enums_Info.InvoicesModule> modules = new List<CLS_Enums_Info.InvoicesModule>();
                // Ambos expands to two runs, Guardata first and then AuditaNET; any other value
                // runs once.
                if (Module == CLS_Enums_Info.InvoicesModule.Ambos)
                {
                    modules.Add(CLS_Enums_Info.InvoicesModule.Guardata);
                    modules.Add(CLS_Enums_Info.InvoicesModule.AuditaNET);
                }
                else
                {
                    modules.Add(Module);
                }

                CLS_Articulo69BAL articulo = new CLS_Articulo69BAL();
                Funciones.Funciones exportar = new Funciones.Funciones();
                foreach (CLS_Enums_Info.InvoicesModule module in modules)
                {
                    DataTable dt = articulo.LoadHeaderAndDetail(Article, module.ToString(), Connection);
                    // Built from the article name, the module name and a to-the-second timestamp
                    // taken anew from DateTime.Now for each module.
                    string fileName = string.Format("{0}_{1}_{2}.xlsx", Article, module, DateTime.Now.ToString("yyyyMMddHHmmss"));
                    // A false result only records a message, and the loop goes on to the next
                    // module.
                    if (!exportar.ExportarExcel2(dt, Folder, fileName))
                    {
                        AddError(string.Format("No hay información de {0} para exportar. ", module));
                    }
                }

                if (HasError)
                {
                    // string.Concat joins the messages without a separator; those added above end
                    // in a space, so they read one after another.
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BackErrorNotification", MssgGral = string.Concat(ErrorList) });
                }
                else
                {
                    // Success uses the same step name as the error report, with the destination
                    // folder as its message.
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BackErrorNotification", MssgGral = "La información se exportó en " + Folder });
                }
            }
            catch (Exception ex)
            {
                AddError(ex.Message);
                // An exception ends the loop; the report lists it after any messages collected
                // before it.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BackErrorNotificationOnlyError", MssgGral = string.Concat(ErrorList) });
            }
            finally
            {
                // Fired after both success and failure, as the last step of every run.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Cancelled" });
            }
        }

        /// <summary>
        /// Steps reach the subscribers only in form mode.
        /// </summary>
        private void Callback_OnCallBack(object sender, CLS_BackgroundResponse pResponse)
        {
            // Outside form mode, steps are dropped here even when subscribers are attached.
            if (this.LorvavexProcess != null && this.LorvavexProcess.FORM && callbackGral != null)
            {
                callbackGral(this, pResponse.Response);
            }
        }
        #endregion
    }
}
