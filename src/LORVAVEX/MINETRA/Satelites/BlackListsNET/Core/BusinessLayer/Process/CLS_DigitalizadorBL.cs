/*
 * Runs a document-digitalization task for one client or supplier identified by RFC: it resolves a
 * book id and a record id, loads the table of digitized documents, deletes selected documents, and
 * reports each stage as step-tagged responses through a CLS_BackgroundCallBack. Each constructor
 * first fills a CLS_LorvavexProcess_Info configuration, then creates the callback, then connects
 * to Server0 if enabled. The callback must exist before the connection attempt, because that
 * attempt's error path calls StopByError, which fires events. When FORM is set, work runs on a
 * separate thread and the events are relayed to OnCallback subscribers; otherwise it runs
 * synchronously and nothing is relayed. Errors collect in ErrorList and HasError, which each run
 * resets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Windows;

using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;

using LORVAVEX.MINETRA.WinForms.Common;

using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Callers set Origen, RFC and Articulo before Start or StartDelete, because the lookups read
    /// them; ids, step labels and errors stay on the instance between runs.
    /// </summary>
    public class CLS_DigitalizadorBL
    {
        #region Delegates

        /// <summary>
        /// Signature for OnCallback subscribers; they receive the CLS_BackgroundResponseInfo
        /// carried by each relayed response.
        /// </summary>
        public delegate void Callback(object sender, CLS_BackgroundResponseInfo e);

        #endregion

        #region Variables
        //callback general
        private Callback callbackGral;
        /// <summary>
        /// Created in SetThread; every stage message and the background thread launch go through
        /// it, so nothing that fires events may run before SetThread.
        /// </summary>
        protected CLS_BackgroundCallBack callback;

        //Numero de paso
        public string NumeroPaso = string.Empty;
        /// <summary>
        /// With NumeroPaso, this holds the current step label, which each run updates as it
        /// advances and which Client_OnResquest reports when Server0 asks for status.
        /// </summary>
        public string DescripcionPaso = string.Empty;

        //Datos proceso
        private int IdProveedor;
        /// <summary>
        /// IdBook and IdProveedor are set by GetClientOrSupplierData and read by
        /// GetListaDocumentos; when the lookup finds no record, they keep whatever an earlier run
        /// left.
        /// </summary>
        private int IdBook;
        public string ProcessName = string.Empty;

        /// <summary>
        /// This instance's own configuration; SetProcess copies values into it instead of keeping
        /// the caller's object.
        /// </summary>
        private CLS_LorvavexProcess_Info _LorvavexProcess;
        private CLS_ServerZeroClient _S0Client;

        /// <summary>
        /// Null until the first AddError, and set back to null at the start of each run.
        /// </summary>
        private List<string> _ErrorList;
        private CLS_BitacoraControl_LN_Info _BitacoraInfo;
        private bool _HasError;

        /// <summary>
        /// Written only by the synchronous branch of Start.
        /// </summary>
        string result;
        /// <summary>
        /// Selects the supplier lookup when it is OriginType.Proveedores and the client lookup for
        /// every other value.
        /// </summary>
        OriginType _typeOrigin;
        string _strRfc;
        ArticleType _typeDocuments;

        #endregion

        #region Constructores
        /// <summary>
        /// GetProcess with an empty id leaves SERVER0 false, so this constructor never opens a
        /// Server0 connection.
        /// </summary>
        public CLS_DigitalizadorBL()
        {
            GetProcess(string.Empty);
            SetThread();
            ConnectToServer0();
        }

        /// <summary>
        /// A non-empty id makes GetProcess set SERVER0 to true, so this constructor attempts to
        /// connect.
        /// </summary>
        public CLS_DigitalizadorBL(string IDProcess)
        {
            GetProcess(IDProcess);
            SetThread();
            ConnectToServer0();
        }

        /// <summary>
        /// A non-empty IDProcess replaces the copied process id and forces SERVER0 to true before
        /// connecting.
        /// </summary>
        public CLS_DigitalizadorBL(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            SetProcess(_LorvavexProcess, IDProcess);
            SetThread();
            ConnectToServer0();
        }

        /// <summary>
        /// Copies the given configuration unchanged, so its SERVER0 value decides whether a
        /// connection is attempted.
        /// </summary>
        public CLS_DigitalizadorBL(CLS_LorvavexProcess_Info _LorvavexProcess)
        {
            SetProcess(_LorvavexProcess);
            SetThread();
            ConnectToServer0();
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Add and remove use a compare-and-swap loop instead of a lock, so concurrent subscribers
        /// never overwrite each other.
        /// </summary>
        public event Callback OnCallback
        {
            add
            {
                Callback handler = callbackGral;
                Callback comparand;
                do
                {
                    comparand = handler;
                    // Combine builds a new delegate without changing comparand; the swap below
                    // publishes it only if callbackGral still equals comparand, and otherwise the
                    // loop retries with the newer value.
                    Callback value2 = (Callback)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<Callback>(ref callbackGral, value2, comparand);
                } while ((object)handler != (object)comparand);
            }
            remove
            {
                Callback handler = callbackGral;
                Callback comparand;
                do
                {
                    comparand = handler;
                    // Removing a handler that is not subscribed returns the same list, so the swap
                    // succeeds with no change.
                    Callback value2 = (Callback)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<Callback>(ref callbackGral, value2, comparand);
                } while ((object)handler != (object)comparand);
            }
        }
        #endregion Eventos

        #region Propiedades
        public virtual CLS_LorvavexProcess_Info LorvavexProcess
        {
            get { return _LorvavexProcess; }
            set { _LorvavexProcess = value; }
        }

        public virtual CLS_ServerZeroClient S0Client
        {
            get { return _S0Client; }
            set { _S0Client = value; }
        }

        public List<string> ErrorList
        {
            get { return _ErrorList; }
            set { _ErrorList = value; }
        }

        public CLS_BitacoraControl_LN_Info BitacoraInfo
        {
            get { return _BitacoraInfo; }
            set { _BitacoraInfo = value; }
        }

        public virtual bool HasError
        {
            get { return _HasError; }
            set { _HasError = value; }
        }

        public string strResult { get => result; set => result = value; }
        public OriginType Origen { get => _typeOrigin; set => _typeOrigin = value; }
        public string RFC { get => _strRfc; set => _strRfc = value; }
        public ArticleType Articulo { get => _typeDocuments; set => _typeDocuments = value; }
        #endregion

        #region Sockets
        /// <summary>
        /// Nos conectamos a Server0
        /// </summary>
        public virtual void ConnectToServer0()
        {
            // Connects only when a configuration exists with SERVER0 set; otherwise the method
            // does nothing.
            try
            {
                if (this.LorvavexProcess != null && this.LorvavexProcess.SERVER0)
                {
                    CLS_ServerZeroClient.Client_Info ClientInfo = new CLS_ServerZeroClient.Client_Info
                    {
                        Id = this.LorvavexProcess.PROCESSID,
                        Module = this.LorvavexProcess.MODULE,
                        Name = this.LorvavexProcess.NAME,
                        Description = this.LorvavexProcess.DESCRIPTION
                    };

                    // Replaces any earlier client; both handlers are attached before Connect so
                    // that the connection status event is not missed.
                    this.S0Client = new CLS_ServerZeroClient(ClientInfo);

                    //ESCUCHAR LOS EVENTOS Y RESPONDER
                    this.S0Client.OnServerZeroConnection += new CLS_ServerZeroClient.ServerConnectionHandler(Client_OnServerZeroConnection);
                    this.S0Client.OnResquest += new CLS_ServerZeroClient.ServerZeroRequestHandler(Client_OnResquest);

                    //Conectarse a Server Zero y esperar 1 segundo
                    //Responder a los eventos en los metodos Client_OnServerZeroConnection y Client_OnResquest
                    this.S0Client.Connect(this.LorvavexProcess.SERVER0IP, this.LorvavexProcess.SERVER0PORT, 1000);
                }
            }
            catch (Exception ex)
            {
                // A failure to connect is recorded, and the run ends through StopByError, which
                // needs the callback created by SetThread.
                AddError($"Sockets NO DISPONIBLES: {ex.Message}");
                StopByError();
            }
        }
        #endregion

        #region Metodos
        #region set and get's
        public virtual void GetProcess(string IDProcess)
        {
            try
            {
                // Fills defaults only when no configuration exists yet. An empty id keeps the
                // default process id with SERVER0 false, while an id such as "ABC" becomes
                // PROCESSID with SERVER0 true.
                if (this.LorvavexProcess == null)
                {
                    this.LorvavexProcess = new CLS_LorvavexProcess_Info
                    {
                        Id = 1,
                        PROCESSID = (string.IsNullOrEmpty(IDProcess)) ? "002" : IDProcess,
                        MODULE = "DIGITALIZACION",
                        NAME = "Control de Digitalizacion",
                        DESCRIPTION = "Digitalizacion de documentacion",
                        ISAUTO = true,
                        SERVER0 = ((string.IsNullOrEmpty(IDProcess)) ? false : true),
                        FORM = false,
                        SERVER0IP = "10.100.0.99",
                        SERVER0PORT = 3578
                    };
                }
            }
            catch (Exception ex)
            {
                // Reports a failure of the default setup as an error and ends the run.
                AddError($"Error directorios de proceso: {ex.Message}");
                StopByError();
            }
        }

        /// <summary>
        /// Copies field by field, so later calls such as SetIsAuto change only this instance's
        /// configuration and not the caller's object.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            if (this.LorvavexProcess == null)
            {
                this.LorvavexProcess = new CLS_LorvavexProcess_Info();
            }

            // A null source leaves a configuration that is newly constructed and otherwise empty.
            if (_LorvavexProcess != null)
            {
                this.LorvavexProcess.Id = _LorvavexProcess.Id;
                // A non-empty IDProcess overrides the source id and forces SERVER0 on, following
                // the same rule as GetProcess.
                this.LorvavexProcess.PROCESSID = (string.IsNullOrEmpty(IDProcess)) ? _LorvavexProcess.PROCESSID : IDProcess;
                this.LorvavexProcess.MODULE = _LorvavexProcess.MODULE;
                this.LorvavexProcess.NAME = _LorvavexProcess.NAME;
                this.LorvavexProcess.DESCRIPTION = _LorvavexProcess.DESCRIPTION;
                this.LorvavexProcess.ISAUTO = _LorvavexProcess.ISAUTO;
                this.LorvavexProcess.SERVER0 = (string.IsNullOrEmpty(IDProcess)) ? _LorvavexProcess.SERVER0 : true;
                this.LorvavexProcess.FORM = _LorvavexProcess.FORM;
                this.LorvavexProcess.SERVER0IP = _LorvavexProcess.SERVER0IP;
                this.LorvavexProcess.SERVER0PORT = _LorvavexProcess.SERVER0PORT;
            }
        }

        /// <summary>
        /// Same copy without the id override; SERVER0 comes from the source as it is.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess)
        {
            if (this.LorvavexProcess == null)
            {
                this.LorvavexProcess = new CLS_LorvavexProcess_Info();
            }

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

        /// <summary>
        /// Each call creates a new callback and subscribes Callback_OnCallBack to it; from then on,
        /// every FireEvent reaches that handler.
        /// </summary>
        public virtual void SetThread()
        {
            callback = new CLS_BackgroundCallBack();
            callback.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Callback_OnCallBack);
        }

        /// <summary>
        /// SetIsAuto, SetWithServer0 and SetWithForm do nothing when no configuration exists.
        /// </summary>
        public virtual void SetIsAuto(bool _IsAuto)
        {
            if (LorvavexProcess != null)
            {
                LorvavexProcess.ISAUTO = _IsAuto;
            }
        }

        /// <summary>
        /// Changes only the flag; no connection is opened or closed here, because only
        /// ConnectToServer0 and the stop paths act on it.
        /// </summary>
        public virtual void SetWithServer0(bool _Withserver0)
        {
            if (LorvavexProcess != null)
            {
                LorvavexProcess.SERVER0 = _Withserver0;
            }
        }

        /// <summary>
        /// FORM decides both whether Start and StartDelete use a thread and whether events reach
        /// OnCallback subscribers.
        /// </summary>
        public virtual void SetWithForm(bool _WithForm)
        {
            if (LorvavexProcess != null)
            {
                LorvavexProcess.FORM = _WithForm;
            }
        }

        /// <summary>
        /// Creates the list on first use, so an error can be recorded right after a run has reset
        /// ErrorList to null.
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
        /// Disconnects if connected, then tells the UI that the process ended and sends the
        /// collected errors as its message.
        /// </summary>
        public virtual void StopByError()
        {
            // string.Concat over a null sequence throws ArgumentNullException, so an empty list
            // stands in when HasError was set without any recorded message.
            if(ErrorList == null)
            {
                ErrorList = new List<string>();
            }

            // LorvavexProcess is read only when S0Client exists, and S0Client is created only
            // after a configuration has been checked.
            if(S0Client != null && this.LorvavexProcess.SERVER0)
            {
                S0Client.Disconnect();
            }

            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_INFCONTPROCESS" });
            // The errors are joined with no separator added.
            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MSGGRALPROCESS", MssgGral = string.Concat(this.ErrorList) });
        }

        /// <summary>
        /// Does the same as StopByError but ends with a completion message instead of the error
        /// list.
        /// </summary>
        public virtual void Finish(string _mssg)
        {
            if (S0Client != null && this.LorvavexProcess.SERVER0)
            {
                S0Client.Disconnect();
            }

            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_INFCONTPROCESS" });
            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_PROCESOTERMINADO", MssgGral = _mssg });
        }
        #endregion

        #region Digitalizacion

        /// <summary>
        /// With FORM set, the run goes to a thread and Start returns before it finishes; otherwise
        /// the run completes here and the summary goes to strResult.
        /// </summary>
        public virtual void Start()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                {
                    callback.RunMethod(new Thread(Procesos));
                }
                else
                {
                    DigitalizacionLN();
                    // The file count is fixed at 1, and the processed count is "0" or "1"
                    // depending on HasError. With no error, for example, the text ends "se
                    // procesaron correctamente 1 registros.El proceso finalizó exitosamente."
                    strResult = $"El proceso contó con {1} archivo(s), de los cuales se procesaron correctamente {(HasError ? "0" : "1")} registros." + (HasError ? string.Concat(ErrorList) : "El proceso finalizó exitosamente.");
                }
            }
        }

        /// <summary>
        /// Threaded or synchronous by the same FORM rule as Start; the lambda captures the selector
        /// for the thread.
        /// </summary>
        public virtual void StartDelete(GridCheckBoxRowSelector TempGridCheckMark)
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                {
                    callback.RunMethod(new Thread( () => DeleteDocument( TempGridCheckMark )));
                }
                else
                {
                    DeleteDocument(TempGridCheckMark);
                }
            }
        }

        /// <summary>
        /// Fires three stages in order: lookup of ids, loading of the document table, and
        /// publishing that table. Each stage fails by having its helper record an error and return
        /// false, and then the throw below jumps to catch.
        /// </summary>
        public virtual void DigitalizacionLN()
        {
            try
            {
                // Resetting here means a second run on the same instance does not report errors
                // from the previous one.
                HasError = false;
                ErrorList = null;
                NumeroPaso = "1.0";
                DescripcionPaso = "Seleccionando información de Cliente";
                bool Resultado = true;
                List<object> lstDatos = new List<object>();
                lstDatos = GetClientOrSupplierData(ref Resultado);
                // Fires before Resultado is checked, so on failure the UI receives a null ObjList.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_ETAPAPROCESO", ObjList = lstDatos });
                // The exception carries no message because the helper has already recorded the
                // error; it only ends the sequence.
                if (!Resultado) throw new Exception();

                NumeroPaso = "1.1";
                DescripcionPaso = "Cargando datos digitales del Cliente";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MENSAJEPROCESO", MssgDet = "Cargando datos digitales del Cliente", MssgGral = "Cargando datos digitales del Cliente", });
                DataTable dtData = GetListaDocumentos(ref Resultado);
                if (!Resultado) throw new Exception();

                NumeroPaso = "1.2";
                DescripcionPaso = "Cargando lista de archivos";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MENSAJEPROCESO", MssgDet = "Cargando lista de archivos", MssgGral = "Cargando datos digitales del Cliente", });
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_TABLAPROCESOS", TableValue = dtData });

                // On success this run signals only the end of the process and, unlike
                // DeleteDocument, does not call Finish.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_INFCONTPROCESS" });
            }
            catch (Exception ex)
            {
                // Exceptions that no helper caught, such as those from FireEvent, set HasError
                // without adding a message.
                this.HasError = true;
            }
            finally
            {
                // HasError and ErrorList are reset at the start of each run, so only errors of
                // this run end in StopByError.
                if (HasError)
                {
                    StopByError();
                }
            }
        }

        /// <summary>
        /// Returns a list of two boxed ints, IdBook and then IdProveedor. If no record matches the
        /// RFC, the ids keep their earlier values and _result is still true.
        /// </summary>
        public virtual List<object> GetClientOrSupplierData(ref bool _result)
        {
            CLS_SupplierBAL TempSupllierBAL;
            CLS_SupplierInfo TempSupllierInfo;

            LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client TempClientBAL;
            CLS_ClientInfo TempClientInfo;

            try
            {
                if (Origen == OriginType.Proveedores)
                {
                    TempSupllierBAL = new CLS_SupplierBAL();
                    TempSupllierInfo = TempSupllierBAL.GetEntityObjectByRfc(RFC);
                    if (TempSupllierInfo != null)
                    {
                        // The book is looked up by the Book_Name exposed by the business object;
                        // any exception here or in the record lookup is caught below.
                        CLS_BookInfo TempBook = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book().GetBook(TempSupllierBAL.Book_Name);
                        IdBook = TempBook.Id;
                        IdProveedor = TempSupllierInfo.Id;
                    }
                }
                else
                {
                    TempClientBAL = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client();
                    TempClientInfo = TempClientBAL.GetClient(RFC);
                    if (TempClientInfo != null)
                    {
                        CLS_BookInfo TempBook = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book().GetBook(TempClientBAL.Book_Name);
                        IdBook = TempBook.Id;
                        IdProveedor = TempClientInfo.Id;
                    }
                }

                List<object> Retorno = new List<object>();
                Retorno.Add(IdBook);
                Retorno.Add(IdProveedor);

                _result = true;

                return Retorno;
            }
            catch (Exception ex)
            {
                _result = false;
                // Sets _result to false and returns null, which the caller turns into a stop.
                AddError("Datos no disponibles " + ex.Message + "\\n\\r");
                return null;
            }
        }

        /// <summary>
        /// Reads RFC, IdBook, IdProveedor and Articulo, so it depends on GetClientOrSupplierData
        /// having already set the ids.
        /// </summary>
        public virtual DataTable GetListaDocumentos(ref bool _result)
        {
            try
            {
                CLS_Digitalizador_BAL Digitalizador = new CLS_Digitalizador_BAL();
                DataTable TempTable =  Digitalizador.GetDocumentosDigitalizados(RFC, IdBook,IdProveedor,Articulo);

                _result = true;

                return TempTable;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Datos no disponibles " + ex.Message + "\\n\\r");
                return null;
            }
        }

        /// <summary>
        /// Deletes the selected rows, reloads the table and publishes it, ending with Finish on
        /// success or StopByError on failure.
        /// </summary>
        public virtual void DeleteDocument(GridCheckBoxRowSelector TempGridCheckMark)
        {
            try
            {
                // Resets the error state so that only this deletion's errors decide how the
                // finally block ends.
                HasError = false;
                ErrorList = null;
                NumeroPaso = "1.0";
                DescripcionPaso = "Eliminando registro";
                bool Response = true;
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MENSAJEPROCESO", MssgDet = "Eliminando registro", MssgGral = "Cargando datos digitales del Cliente", });

                DeleteList(TempGridCheckMark, ref Response);
                if (!Response) throw new Exception();

                NumeroPaso = "1.1";
                DescripcionPaso = "Actualizando datos digitales del Cliente";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MENSAJEPROCESO", MssgDet = "Cargando datos digitales del Cliente", MssgGral = "Cargando datos digitales del Cliente", });
                // The reload does not repeat the id lookup; it reuses the ids left by the last
                // DigitalizacionLN run.
                DataTable dtData = GetListaDocumentos(ref Response);
                if (!Response) throw new Exception();

                NumeroPaso = "1.2";
                DescripcionPaso = "Actualizando lista de archivos";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_MENSAJEPROCESO", MssgDet = "Cargando lista de archivos", MssgGral = "Cargando datos digitales del Cliente", });
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "IR_TABLAPROCESOS", TableValue = dtData });
            }
            catch (Exception)
            {
                this.HasError = true;
            }
            finally
            {
                if (HasError)
                {
                    StopByError();
                }
                else
                {
                    Finish("Registro(s) eliminado(s) correctamente.");
                }
            }
        }

        /// <summary>
        /// Deletes one row at a time. If a later row fails, the rows already deleted stay deleted,
        /// and _result is false.
        /// </summary>
        public virtual void DeleteList(GridCheckBoxRowSelector TempGridCheckMark, ref bool _result)
        {
            try
            {
                CLS_Digitalizador_BAL Digitalizador = new CLS_Digitalizador_BAL();

                for (int i = 0; i < TempGridCheckMark.SelectedCount; i++)
                {
                    // Reads IdDocumentoDigital through its text form; a row that is not a
                    // DataRowView gives null from as, and the exception that follows is caught
                    // below.
                    int IdDocumentoDigital = Convert.ToInt32((TempGridCheckMark.GetSelectedRow(i) as System.Data.DataRowView).Row["IdDocumentoDigital"].ToString());
                      Digitalizador.Delete(IdDocumentoDigital);
                }
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Datos no disponibles " + ex.Message + "\\n\\r");
            }
        }

        #endregion region
        #endregion

        #region Eventos
        //UI Event CallBack
        private void Callback_OnCallBack(object sender, CLS_BackgroundResponse pResponse)
        {
            // IR_LEN_CONTROL responses are dropped. All others are relayed to OnCallback only when
            // FORM is set, so a synchronous run sends no UI events.
            switch (pResponse.Response.StepCustom)
            {
                case "IR_LEN_CONTROL":
                    break;
                default:
                    if (this.LorvavexProcess != null && this.LorvavexProcess.FORM)
                    {
                        // The null-conditional call skips the relay when there are no subscribers.
                        callbackGral?.Invoke(this, pResponse.Response);
                    }
                    break;
            }
        }

        //Server0 Client Events
        //Se invocan al conectarnos o desconectarnos de Server0
        private void Client_OnServerZeroConnection(CLS_ServerZeroClient.ConnectionStatus Status)
        {
            // A connect or disconnect report with IsConnected false records an error and ends the
            // run.
            if (!Status.IsConnected)
            {
                AddError("No es posible establecer conexion con Server0;");
                StopByError();
            }
        }

        //Server0 Client Request Event
        //Se invoca cada vez que Server0 hace una solicitud de cualquier tipo
        private void Client_OnResquest(CLS_ServerZeroClient client, CLS_ServerZeroClient.Request Request)
        {
            //Creamos la respuesta en base a la solicitud del Request
            CLS_ServerZeroClient.Response Response = new CLS_ServerZeroClient.Response(Request.Id);

            // Status reports the current step, and Finish, Pause and Cancel are only acknowledged
            // with OK and a description, since nothing here changes the run. Any other request
            // type is answered with the Response as constructed.
            switch (Request.ResquestType)
            {
                case CLS_ServerZeroClient.eRequestType.Status:

                    Response.OK = true;
                    // During stage 1.2 this sends "1.2:Cargando lista de archivos", with Data set
                    // to "1.2".
                    Response.Description = this.NumeroPaso + ":" + this.DescripcionPaso;
                    Response.Data = this.NumeroPaso;


                    break;
                case CLS_ServerZeroClient.eRequestType.Finish:

                    Response.OK = true;
                    Response.Description = "Detener programa";


                    break;
                case CLS_ServerZeroClient.eRequestType.Pause:

                    Response.OK = true;
                    Response.Description = "Pausar programa";

                    break;
                case CLS_ServerZeroClient.eRequestType.Cancel:

                    Response.OK = true;
                    Response.Description = "Cancelar programa";

                    break;
            }

            // Stamped in UTC just before the response is sent, whatever the request type.
            Response.ResponseDate = DateTime.UtcNow;

            //Enviar la respuesta
            S0Client.SendResponse(Response);
        }
        #endregion

        #region Procesos
        /// <summary>
        /// Parameterless wrapper so that DigitalizacionLN can be passed to the Thread constructor,
        /// which Start does when FORM is set.
        /// </summary>
        private void Procesos()
        {
            DigitalizacionLN();
        }
        #endregion
    }
}
