/*
 * Runs three import jobs: the 69/69-B lists, the DOF list and the notifications list. Each job
 * opens a log record, downloads a ZIP and a layout from web services with up to ten retries,
 * checks database table structures, extracts the CSV entries and imports them. It then closes the
 * log in a finally block, mails a summary when AutoSend is set, and ends through StopByError or
 * Finish. Progress and result tables are fired on callback, whose GralCallBack handler
 * START_CALLBACK passes to OnCallback subscribers only in form mode. Helpers report failure
 * through a ref bool plus AddError, which fills ErrorList and sets HasError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data;
using Ionic.Zip;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using global::LORVAVEX.MINETRA.Satelites.BlackListsNET.Core;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Per-run state lives in instance fields, so one instance serves one job at a time. Inside
    /// this class HasError is only ever set to true and ErrorList only grows. A second job on the
    /// same instance therefore starts already marked as failed and carries the earlier messages.
    /// </summary>
    public class CLS_DownloadBL
    {
        #region Custom Event and Declarations

        /// <summary>
        /// Backing field of LorvavexProcess. Its SERVER0 flag decides whether a server 0 client is
        /// created and disconnected. Its FORM flag decides whether entry points run on a thread and
        /// whether START_CALLBACK forwards events to subscribers.
        /// </summary>
        private CLS_LorvavexProcess_Info lorvavexProcess;

        /// <summary>
        /// Chooses which layout the download helpers request. DownloadLayout branches on Art69
        /// against anything else. The DOF and notification layout helpers do work only when the
        /// value is not Art69.
        /// </summary>
        public enum ListType  {Art69 = 0, Art69B = 1};
        
        /// <summary>
        /// Signature of OnCallback subscribers: they receive this instance as sender and the
        /// response info that START_CALLBACK takes out of the background response.
        /// </summary>
        public delegate void Callback(object sender, LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo e);        
        /// <summary>
        /// Combined delegate list behind OnCallback. It is replaced only through the
        /// compare-and-swap loops in the event accessors and is read directly by START_CALLBACK.
        /// </summary>
        private Callback callbackHandler;

        /// <summary>
        /// Created by SetThread. Every progress, table and end event in this class is fired through
        /// this object, so SetThread must have run before any job, StopByError or Finish is called.
        /// </summary>
        protected LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundCallBack callback;
        #endregion

        #region Properties

        //Lectura del parametro
        public LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig.CLS_ConfiguracionLNInfo ConfigLNInfo;

        /// <summary>
        /// Join of the web service summary with local import counts, built by GetResultImport. The
        /// Download job fires it with djc, and DiferenciasDescarga sums two of its columns.
        /// </summary>
        private DataTable ResultTable;
        /// <summary>
        /// Local import result as returned by the data layer, kept by GetResultImport so that
        /// CloseBitacora can turn each of its rows into a log detail on success.
        /// </summary>
        private DataTable GresultTable;
        /// <summary>
        /// Filled by ResultImport2 for a given control number and read only by DiferenciasDescarga.
        /// </summary>
        private DataTable CurrentVsPreviousTable;
        /// <summary>
        /// Comparison table rebuilt from scratch on every call of GetRowsDateMatch and fired with
        /// djc.
        /// </summary>
        private DataTable ResultFechaTable;
        /// <summary>
        /// Result of ResultDOF, replaced by GetResultImportDOF. CloseBitacoraDOF turns its rows
        /// into log details, reading the TIPO, EDOS and TOTAL_DESCARGADOS columns.
        /// </summary>
        private DataTable CurrentTableDOF;
        /// <summary>
        /// Notifications counterpart of CurrentTableDOF: it is replaced by
        /// GetResultImportNotifications and read by CloseBitacoraNot.
        /// </summary>
        private DataTable CurrentTableNot;
        /// <summary>
        /// Shared by GetLastResultDOF and GetLastResultNotifications. Each of them rebuilds it
        /// before firing it, so it always holds the last comparison made.
        /// </summary>
        private DataTable ResultLastTable;

        /// <summary>
        /// The four FHA_CAMBIO fields keep, as text, the first header row that GetResultImport
        /// reads from the web service. CloseBitacora copies them into the log only on success. They
        /// keep their earlier values when the header is null or empty.
        /// </summary>
        public string FHA_CAMBIO_SAT_69 = string.Empty;
        public string FHA_CAMBIO_DOC_69 = string.Empty;
        public string FHA_CAMBIO_SAT_69B = string.Empty;
        public string FHA_CAMBIO_DOC_69B = string.Empty;

        /// <summary>
        /// DescripcionPaso and NumeroPaso are set as each step begins and are read by
        /// Result_OnResquest to answer status requests from server 0.
        /// </summary>
        public String DescripcionPaso = string.Empty;
        public String NumeroPaso = string.Empty;

        /// <summary>
        /// Set by the constructors to the given process id, or to empty text by the parameterless
        /// one. Nothing else in this class reads it.
        /// </summary>
        public String IDProcess_ZS = string.Empty;
        public String ProcessName = string.Empty;


        public virtual CLS_LorvavexProcess_Info LorvavexProcess { get => lorvavexProcess; set => lorvavexProcess = value; }

        /// <summary>
        /// Created only by ConnectToServer0, and only when SERVER0 is true. Otherwise it stays
        /// null, and StopByError and Finish skip the disconnect.
        /// </summary>
        private LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient s0Client;
        public virtual LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient S0Client { get => s0Client; set => s0Client = value; }

        /// <summary>
        /// Created lazily by AddError or StopByError and kept in insertion order. Events and
        /// strResult join the messages with no separator, while the log records join them with ';'.
        /// </summary>
        private List<string> errorList;
        public List<string> ErrorList { get => errorList; set => errorList = value; }

        /// <summary>
        /// Log record of the current 69/69-B run. OpenBitacora creates it and stores the id
        /// returned by Save. CloseBitacora fills and saves it, and the inline strResult reads its
        /// Id.
        /// </summary>
        private CLS_BitacoraControl_LN_Info bitacoraInfo;
        public CLS_BitacoraControl_LN_Info BitacoraInfo { get => bitacoraInfo; set => bitacoraInfo = value; }

        /// <summary>
        /// Business object used to load ConfigLNInfo. The download helpers call it only while
        /// ConfigLNInfo is null, and each job calls it once more right before extraction.
        /// </summary>
        public LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig.CLS_ConfiguracionLNBAL ConfigLN = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig.CLS_ConfiguracionLNBAL();

        private bool hasError;
        public virtual bool HasError { get => hasError; set => hasError = value; }

        /// <summary>
        /// Written only in the inline branches of the Start, StartDOF, StartNotifications and
        /// SendMail entry points, after the work has returned.
        /// </summary>
        private string result;
        public string strResult { get => result; set => result = value; }

        /// <summary>
        /// Log record of the DOF job, created by OpenBitacoraDOF. StartDOF and SendMailDOF both
        /// build strResult from its Id.
        /// </summary>
        private CLS_BitacoraDOFInfo bitacoraDOFInfo;
        public CLS_BitacoraDOFInfo BitacoraDOFInfo { get => bitacoraDOFInfo; set => bitacoraDOFInfo = value; }
        /// <summary>
        /// Log record of the notifications job, created by OpenBitacoraNot. StartNotifications and
        /// SendMailNOT both build strResult from its Id.
        /// </summary>
        private CLS_BitacoraNotificacionesInfo bitacoraNotInfo;
        public CLS_BitacoraNotificacionesInfo BitacoraNotInfo { get => bitacoraNotInfo; set => bitacoraNotInfo = value; }

        /// <summary>
        /// When true, each job mails its summary from its finally block. This happens after the log
        /// record is saved and uses the id of that run and the default recipients.
        /// </summary>
        private bool autoSend;
        public bool AutoSend { get => autoSend; set => autoSend = value; }
        #endregion

        #region Constructors 
        /// <summary>
        /// The order of these calls matters. GetProcess must fill LorvavexProcess before
        /// ConnectToServer0 reads SERVER0. SetThread must create callback before ConnectToServer0,
        /// whose error path fires events through it.
        /// </summary>
        public CLS_DownloadBL()
        {
            // With an empty id, GetProcess leaves SERVER0 false, so ConnectToServer0 below opens
            // no connection and S0Client stays null.
            GetProcess(String.Empty);
            SetThread();
            ConnectToServer0();

            IDProcess_ZS = String.Empty;
        }
        public CLS_DownloadBL(String IDProcess)
        {
            // A non-empty id makes GetProcess set SERVER0 true, so this instance registers with
            // server 0 while it is being built.
            GetProcess(IDProcess);
            SetThread();
            ConnectToServer0();
            IDProcess_ZS = IDProcess;
        }
        public CLS_DownloadBL(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            // SetProcess copies the given settings into a fresh instance. A non-empty IDProcess
            // replaces PROCESSID and forces SERVER0 on before ConnectToServer0 reads it.
            SetProcess(_LorvavexProcess,IDProcess);
            SetThread();
            ConnectToServer0();
            IDProcess_ZS = IDProcess;
        }
        #endregion

        #region Custom Events Methods
        /// <summary>
        /// The accessors update callbackHandler without a lock. Each pass reads the current list,
        /// builds the combined one, and swaps it in only if no other thread replaced it in the
        /// meantime; otherwise it reads again and retries.
        /// </summary>
        public event Callback OnCallback
        {
            add
            {
                Callback en;
                Callback original;
                do
                {
                    original = callbackHandler;
                    en = (Callback)Delegate.Combine(original, value);
                }
                while (Interlocked.CompareExchange<Callback>(ref callbackHandler, en, original) != original);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // leaves the list unchanged, and removing the last one leaves null, which
            // START_CALLBACK checks.
            remove
            {
                Callback en;
                Callback original;
                do
                {
                    original = callbackHandler;
                    en = (Callback)Delegate.Remove(original, value);
                }
                while (Interlocked.CompareExchange<Callback>(ref callbackHandler, en, original) != original);
            }

        }

        /// <summary>
        /// Progress reaches subscribers of OnCallback only when LorvavexProcess.FORM is true. In
        /// console mode every background response is dropped here. Responses whose step equals djf
        /// are never forwarded in either mode.
        /// </summary>
        protected void START_CALLBACK(object sender, LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponse e)
        {
            // StepCustom is compared with djf by value before anything else, so the djf filter
            // applies even when FORM is false.
            String Step = e.Response.StepCustom;
            if (!Step.Equals(LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djf))
            {
                if (LorvavexProcess != null)
                    if (LorvavexProcess.FORM)
                        if (callbackHandler != null)
                            callbackHandler(this, e.Response);
            }
        }

        /// <summary>
        /// Treats a status that is not connected as fatal: it records one message and runs
        /// StopByError, which disconnects and fires diq and dje.
        /// </summary>
        private void Result_OnConnect(LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.ConnectionStatus status)
        {
            if (!status.IsConnected)
            {
                AddError("No fue posible conectar con el servidor de procesos");
                StopByError();
            }
        }

        /// <summary>
        /// Builds a reply carrying the request's id. For example, Status during import answers "2.8
        /// - Importar información desde archivo CSV", taken from NumeroPaso and DescripcionPaso.
        /// </summary>
        private void Result_OnResquest(LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient sender, LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Request request)
        {
            try
            {
                LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response response = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response(request.Id);

                // Pause, Resume and Stop only receive an OK reply with fixed text, and this
                // handler changes no field of the class. Any other request type is sent back with
                // the response as constructed.
                switch (request.ResquestType)
                {
                    case LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.eRequestType.Status:
                        response.OK = true;
                        response.Description = NumeroPaso + " - " + DescripcionPaso;
                        break;
                    case LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.eRequestType.Pause:
                        response.OK = true;
                        response.Description = "Proceso en pausa";
                        break;
                    case LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.eRequestType.Resume:
                        response.OK = true;
                        response.Description = "Proceso reanudado";
                        break;
                    case LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.eRequestType.Stop:
                        response.OK = true;
                        response.Description = "Proceso detenido";
                        break;
                }

                // Any exception, including one thrown by SendResponse, is swallowed, and nothing
                // is added to ErrorList.
                sender.SendResponse(response);
            }
            catch { }
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Acts only when SERVER0 is true. It registers with server 0 using the id, module, name
        /// and description of LorvavexProcess. The request handler is attached before Connect, so
        /// requests that arrive right after connecting already have a handler.
        /// </summary>
        public virtual void ConnectToServer0()
        {
            try
            {
                if (LorvavexProcess != null)
                {
                    if (LorvavexProcess.SERVER0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Client_Info Client = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Client_Info();

                        Client.Id = LorvavexProcess.PROCESSID;
                        Client.Module = LorvavexProcess.MODULE;
                        Client.Name = LorvavexProcess.NAME;
                        Client.Description = LorvavexProcess.DESCRIPTION;

                        S0Client = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient(Client);
                        S0Client.OnResquest += Result_OnResquest;
                        S0Client.Connect("127.0.0.1", 3578, 1000);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is not thrown back to the constructor. It records the error and fires
                // end events through callback, which is why SetThread runs first in the two
                // constructors that take an id.
                AddError("NameProcces-ConnectToServer0 || " + ex.Message);
                StopByError();
            }
        }
        /// <summary>
        /// Builds default settings only when none exist yet. An empty id gives PROCESSID "1" with
        /// SERVER0 off; id "17" gives PROCESSID "17" with SERVER0 on. FORM is false, so a default
        /// instance runs jobs inline and forwards no events.
        /// </summary>
        public virtual void GetProcess(string IDProcess)
        {
            try
            {
                if (LorvavexProcess == null)
                {

                    LorvavexProcess = new CLS_LorvavexProcess_Info
                    {
                        Id = 1,
                        PROCESSID = String.IsNullOrEmpty(IDProcess) ? "1" : IDProcess,
                        MODULE = "BlackListsNet",
                        NAME = "Descarga de Listas Negras",
                        DESCRIPTION = "",
                        ISAUTO = true,
                        SERVER0 = string.IsNullOrEmpty(IDProcess) ? false : true,
                        FORM = false,
                        SERVER0IP = "127.0.0.1",
                        SERVER0PORT = 3578,
                    };
                }
            }
            catch (Exception ex)
            {
                AddError("CLS_DOWNLOAD-GetProcess || " + ex.Message);
                StopByError();
            }
        }
        /// <summary>
        /// A null _LorvavexProcess leaves a fresh instance with default values, and IDProcess is
        /// then ignored.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess,string IDProcess)
        {
            if (LorvavexProcess == null)
                LorvavexProcess = new CLS_LorvavexProcess_Info();

            if (_LorvavexProcess != null)
            {
                LorvavexProcess.Id = _LorvavexProcess.Id;
                // An explicit id wins over the source's PROCESSID and also turns SERVER0 on. For
                // example, id "5" gives PROCESSID "5" and SERVER0 true, whatever _LorvavexProcess
                // holds.
                LorvavexProcess.PROCESSID = string.IsNullOrEmpty(IDProcess)? _LorvavexProcess.PROCESSID : IDProcess;
                LorvavexProcess.MODULE = _LorvavexProcess.MODULE;
                LorvavexProcess.NAME = _LorvavexProcess.NAME;
                LorvavexProcess.DESCRIPTION = _LorvavexProcess.DESCRIPTION;
                LorvavexProcess.ISAUTO = _LorvavexProcess.ISAUTO;
                LorvavexProcess.SERVER0 = string.IsNullOrEmpty(IDProcess) ? _LorvavexProcess.SERVER0 : true;
                LorvavexProcess.FORM = _LorvavexProcess.FORM;
                LorvavexProcess.SERVER0IP = _LorvavexProcess.SERVER0IP;
                LorvavexProcess.SERVER0PORT = _LorvavexProcess.SERVER0PORT;
            }
        }
        /// <summary>
        /// Copies the ten listed settings into the existing instance without any id override. A
        /// null argument only ensures that an empty instance exists.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess)
        {
            if (LorvavexProcess == null)
                LorvavexProcess = new CLS_LorvavexProcess_Info();

            if (_LorvavexProcess != null)
            {
                LorvavexProcess.Id = _LorvavexProcess.Id;
                LorvavexProcess.PROCESSID = _LorvavexProcess.PROCESSID;
                LorvavexProcess.MODULE = _LorvavexProcess.MODULE;
                LorvavexProcess.NAME = _LorvavexProcess.NAME;
                LorvavexProcess.DESCRIPTION = _LorvavexProcess.DESCRIPTION;
                LorvavexProcess.ISAUTO = _LorvavexProcess.ISAUTO;
                LorvavexProcess.SERVER0 = _LorvavexProcess.SERVER0;
                LorvavexProcess.FORM = _LorvavexProcess.FORM;
                LorvavexProcess.SERVER0IP = _LorvavexProcess.SERVER0IP;
                LorvavexProcess.SERVER0PORT = _LorvavexProcess.SERVER0PORT;
            }
        }
        /// <summary>
        /// Creates a new callback object on each call and subscribes START_CALLBACK to its
        /// GralCallBack. A later call replaces the field, so this class then fires only through the
        /// newest object.
        /// </summary>
        public virtual void SetThread()
        {
            callback = new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundCallBack();
            callback.GralCallBack += new EventHandler<LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponse>(START_CALLBACK);
        }
        /// <summary>
        /// Like SetWithServer0 and SetWithForm, this changes its flag only when LorvavexProcess
        /// exists. Changing SERVER0 does not connect or disconnect by itself; it takes effect at
        /// the next ConnectToServer0, StopByError or Finish.
        /// </summary>
        public virtual void SetIsAuto(bool _IsAuto)
        {
            if (LorvavexProcess != null)
                LorvavexProcess.ISAUTO = _IsAuto;
        }
        public virtual void SetWithServer0(bool _Withserver0)
        {
            if (LorvavexProcess != null)
                LorvavexProcess.SERVER0 = _Withserver0;
        }
        /// <summary>
        /// FORM decides whether Start and the other entry points run on a thread through
        /// callback.RunMethod, and whether START_CALLBACK passes events on to OnCallback
        /// subscribers.
        /// </summary>
        public virtual void SetWithForm(bool _WithForm)
        {
            if (LorvavexProcess != null)
                LorvavexProcess.FORM = _WithForm;
        }
        /// <summary>
        /// Appends one message and marks the run failed. Helpers call it from their catch blocks
        /// and then report false through their ref bool, which the jobs turn into a jump to their
        /// own catch.
        /// </summary>
        public virtual void AddError(string _error)
        {
            if (ErrorList == null)
                ErrorList = new List<string>();

            ErrorList.Add(_error);

            HasError = true;
        }
        /// <summary>
        /// Requires LorvavexProcess to be non-null when S0Client exists. Fires diq and then dje,
        /// which carries all errors concatenated with no separator.
        /// </summary>
        public virtual void StopByError()
        {
            // Makes sure string.Concat below gets a list even when no error was ever recorded, in
            // which case dje carries empty text.
            if (ErrorList == null)
                ErrorList = new List<string>();

            // Disconnecting comes before the two end events, so a subscriber that reacts to dje
            // finds the server 0 session already closed.
            if (S0Client != null)
                if (LorvavexProcess.SERVER0)
                    S0Client.Disconnect();

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.diq });
            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dje, MssgGral = string.Concat(ErrorList) });
        }
        /// <summary>
        /// Success counterpart of StopByError: it disconnects when connected through server 0, then
        /// fires diq and mqy carrying _mssg. Like StopByError, it reads LorvavexProcess.SERVER0
        /// only when S0Client exists.
        /// </summary>
        public virtual void Finish(string _mssg)
        {
            if (S0Client != null)
                if (LorvavexProcess.SERVER0)
                    S0Client.Disconnect();

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.diq });
            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.mqy, MssgGral = _mssg });
        }
        /// <summary>
        /// Runs the 69/69-B job. With FORM it hands a new thread to callback.RunMethod and returns
        /// at once; otherwise it runs Download inline and then builds strResult. It does nothing
        /// when LorvavexProcess is null.
        /// </summary>
        public virtual void Start()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(Start_Form));
                else
                {
                    this.Download();
                    // Example: log id 42 with no errors gives " Proceso Finalizado 42, Estatus:
                    // OK, Mensaje: OK". With errors, the message is every ErrorList entry run
                    // together with no separator.
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK"); 
                }
            }
        }
        /// <summary>
        /// Returns the web service header table as it is. A failure comes back as a new exception
        /// that keeps only the message.
        /// </summary>
        public virtual DataTable fechas()
        {
            return GetFhaUpdate69();
        }
        /// <summary>
        /// Only in form mode: runs the GetLastResultVs comparison on a thread, with no download. In
        /// console mode nothing happens.
        /// </summary>
        public virtual void StartForm()
        {
            if (LorvavexProcess != null)
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(StartForm_Form));
        }
        /// <summary>
        /// Thread entries take no arguments, so each of these wrappers calls its method on this
        /// instance.
        /// </summary>
        private void Start_Form()
        {
            this.Download();
        }
        private void StartForm_Form()
        {
            GetLastResultVs();
        }
        /// <summary>
        /// Runs the 69/69-B job as a fixed chain. Each helper reports through Result and AddError,
        /// and a false Result becomes an empty exception, so control jumps to the catch, which only
        /// sets HasError. The finally block always calls CloseBitacora, may mail, then ends with
        /// StopByError, or with GetLastResultVs and Finish.
        /// </summary>
        public virtual void Download()
        {
            bool Result = true;
            try
            {
                DescripcionPaso = "Iniciando proceso";
                NumeroPaso = "1.1";

                // OpenBitacora throws instead of reporting through Result. A failure here also
                // lands in the catch below, but adds no message to ErrorList.
                OpenBitacora();
                
                #region 1.- Descargar el archivo ZIP del WS y lo guarda en disco local.
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando ZIP", MssgGral = "Defecografía General" });
                // DownloadZip also loads ConfigLNInfo while it is null, and the structure checks
                // below read ConfigLNInfo.IdProject, so this step has to stay ahead of them.
                string ZipFile = DownloadZip(ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 2.- Descargar el Layout 69 lo guarda en disco local y donde se encuentra la aplicación.
                DescripcionPaso = "Descargar layout 69";
                NumeroPaso = "1.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando layout 69", MssgGral = "Defecografía General" });
                // The returned path is used twice more, by the structure check and by the import
                // of the 69 CSV. It is empty when this step fails, but the chain stops before
                // either use.
                string Layout69File = DownloadLayout(ListType.Art69,ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 3.- Descargar el Layout 69B lo guarda en disco local y donde se encuentra la aplicación.
                DescripcionPaso = "Descargar layout 69-B";
                NumeroPaso = "1.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando layout 69-B", MssgGral = "Defecografía General" });
                string Layout69BFile = DownloadLayout(ListType.Art69B, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 4.- Verifica el Layout para Articulo 69 contra la estructura de la tabla en la base de datos.
                DescripcionPaso = "Validar estructura configurada tabla 69";
                NumeroPaso = "2.1";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar estructura configurada tabla 69", MssgGral = "Defecografía General" });
                // ValidateBookLN picks its check by table name alone. The layout path is passed
                // along but not read by that method.
                ValidateBookLN(Layout69File, "LN.TB_ART_69", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 5.- Verifica las tablas de artículos 69 contra la estructura en la base de datos.
                DescripcionPaso = "Validar estructura configurada tabla A69, A69D, A69A, A69B";
                NumeroPaso = "2.2";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar estructura configurada tablas A69", MssgGral = "Defecografía General" });
                // Checks an auxiliary table against the connection currently set in the global
                // configuration, without the project switch that ValidateBookLN makes.
                ValidateBookArticulos69And69B("LN.TB_ART_69A", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 6.- Verifica el SP para Articulo 69.
                DescripcionPaso = "Verificar SP que completan la carga de artículos tabla 69";
                NumeroPaso = "2.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar SP's A69 y A69D", MssgGral = "Defecografía General" });
                // The key matches the one used in the previous step. An unrecognized key is a
                // no-op that still reports success, so the chain would go on.
                ValidateStoreProcedure("LN.TB_ART_69A", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 7.- Verifica el Layout para Articulo 69-B contra la estructura de la tabla en la base de datos.
                DescripcionPaso = "Validar estructura configurada tabla 69-B";
                NumeroPaso = "2.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar estructura configurada tabla 69B", MssgGral = "Defecografía General" });
                ValidateBookLN(Layout69BFile, "LN.TB_ART_69B", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 8.- Verifica las tablas de artículos 69-B contra la estructura en la base de datos.
                DescripcionPaso = "Validar estructura configurada tablas A69";
                NumeroPaso = "2.5";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar estructura configurada tablas A69", MssgGral = "Defecografía General" });
                ValidateBookArticulos69And69B("LN.TB_ART_69B_DATOS", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 9.- Verifica el SP para Articulo 69B.
                DescripcionPaso = "Verificar los SP que completan la carga de articulos tabla 69B";
                NumeroPaso = "2.6";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar SP's A69B", MssgGral = "Defecografía General" });
                ValidateStoreProcedure("LN.TB_ART_69B_DATOS", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 10.- Extrae el archivo ZIP descargado, obtiene los archivos CSV y Renombra el archivo de Art 69B.
                DescripcionPaso = "Extraer archivos CSV";
                NumeroPaso = "2.7";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Extrayendo archivos CSV", MssgGral = "Defecografía General" });
                String CSV69 = string.Empty;
                String CSV69B = string.Empty;

                // Reloads the configuration even though earlier steps loaded it, so ExtractZip
                // builds its paths from freshly read folder settings.
                ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                // On success, CSV69 and CSV69B are full paths under DirDescargaCSV\CSV. If the
                // names cannot be picked, Result is false and no import starts.
                ExtractZip(ZipFile, ref CSV69, ref CSV69B, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 11.- Importar los articulos desde CSV, por medio de SP de inserccion en tbs.
                DescripcionPaso = "Importar información desde archivo CSV";
                NumeroPaso = "2.8";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importando info A69", MssgGral = "Defecografía General" });
                // ImportLN passes the layout path and then the CSV path to the data layer,
                // together with the target table name.
                ImportLN(CSV69, Layout69File, "LN.TB_ART_69", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 12.- Importar los articulos desde CSV, por medio de SP de inserccion en tbs.
                DescripcionPaso = "Importar información desde archivo CSV";
                NumeroPaso = "2.9";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importando info A69B", MssgGral = "Defecografía General" });
                ImportLN(CSV69B, Layout69BFile, "LN.TB_ART_69B", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 13. Con las fechas de actualizacion realiza la comparacion y muestra el resultado.
                DescripcionPaso = "Resultado de la descarga";
                NumeroPaso = "2.10";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Mostrando comparativa A69B", MssgGral = "Defecografía General" });
                // Builds ResultTable and GresultTable and refreshes the FHA_CAMBIO fields, all of
                // which CloseBitacora saves on success.
                GetResultImport(ref Result);
                if (!Result) throw new Exception();

                // The joined table is fired with djc only when every step succeeded, so on failure
                // no table is sent from here.
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djc, TableValue = ResultTable });

                #endregion
            }
            catch (Exception)
            {
                // The failing helper has already added its message, so the catch only sets the
                // flag.
                this.HasError = true;
            }
            finally
            {
                #region 14.- Cerrar bitacora de descarga.
                // Runs on both paths and saves either the joined error text or the success
                // details. It comes before mailing because Send_Email reads the saved record back
                // by id.
                CloseBitacora();
                #endregion

                #region 15.- Envio de Correo Informativo
                // Send_Email overwrites Result. A mail error goes through AddError and sets
                // HasError, which turns the end below into StopByError, while the record saved
                // just before still holds the earlier outcome.
                if (AutoSend)
                    Send_Email(BitacoraInfo.Id, ref Result, String.Empty, String.Empty);
                #endregion

                #region 16-. Salida a Consola
                // The outcome reported to callers is decided by HasError as it stands after
                // closing and mailing, not by Result.
                if (HasError)
                    StopByError();
                else
                {
                    // On success the comparison against the latest saved log runs before Finish,
                    // so its djc and djd events come before the final mqy.
                    GetLastResultVs();
                    Finish("Proceso Terminado");
                }
                #endregion
            }
        }
        /// <summary>
        /// Same threading rule as Start. In the inline case, strResult reads BitacoraInfo, so
        /// that must already be set.
        /// </summary>
        public virtual void SendMailSAT(int IdBitacora, string To, string CC)
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(delegate () { SendMailSATLN(IdBitacora, To, CC); }));
                else
                { 
                    SendMailSATLN(IdBitacora, To, CC);
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK");
                }
            }
        }
        /// <summary>
        /// Rebuilds the import comparison, then mails the 69/69-B log with the given id to the
        /// given recipients. Unlike Download, it neither opens nor closes a log, and it ends with
        /// StopByError or Finish.
        /// </summary>
        public virtual void SendMailSATLN(int IdBitacora, string To, string CC)
        {
            try
            {
                bool Result = true;

                // Refreshes ResultTable, GresultTable and the FHA_CAMBIO fields. Send_Email does
                // not use them and queries its own data.
                GetResultImport(ref Result);
                if (!Result) throw new Exception();

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Finalizando proceso", MssgGral = "Defecografía General" });

                Send_Email(IdBitacora, ref Result, To, CC);
                if (!Result) throw new Exception();
            }
            catch (Exception)
            {
                HasError = true;
            }
            finally
            {
                if (HasError)
                    StopByError();
                else
                    Finish("Proceso Terminado");
            }
        }
        /// <summary>
        /// Inserts a new log record before any download work and keeps the id returned by Save in
        /// BitacoraInfo.Id, which the close, mail and strResult steps all use.
        /// </summary>
        public virtual void OpenBitacora()
        {
            try
            {
                // NoControl is local time written as fixed-width digits: 4 for the year, 2 each
                // for month, day, hour, minute and second, and 3 for milliseconds, 17 digits in
                // all. Each part reads DateTime.Now separately.
                string NoControl = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00")
                                   + DateTime.Now.Second.ToString("00") + DateTime.Now.Millisecond.ToString("000");

                BitacoraInfo = new CLS_BitacoraControl_LN_Info()
                {
                    FHA_INICIO = DateTime.Now,
                    FHA_FIN = new DateTime(1900,1,1),
                    Evento = "Download",
                    Articulo = System.Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Ambos),
                    TipoAccion = System.Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                    NoControl = NoControl,
                    CorreoEnviado = false,
                    Detalles = new List<CLS_BitacoraControl_LNDET_Info>()
                };

                CLS_BitacoraControl_LN_BAL BAL = new CLS_BitacoraControl_LN_BAL();
                int Id = BAL.Save(BitacoraInfo);

                BitacoraInfo.Id = Id;

            }
            catch (Exception ex)
            {
                // The caller receives a plain Exception with the same message, so the original
                // exception type is not visible above this method.
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Writes the outcome into BitacoraInfo and saves it with UpdateResul: the joined messages
        /// on error, or on success OK, the four FHA_CAMBIO values and one detail per GresultTable
        /// row. It needs BitacoraInfo from OpenBitacora and rethrows any failure.
        /// </summary>
        public virtual void CloseBitacora()
        {
            try
            {
                DescripcionPaso = "Saliendo del proceso";
                NumeroPaso = "2.6";

                if (HasError)
                {
                    // Example: messages "a" and "b" are saved as "a;b", while strResult and the
                    // dje event show them as "ab".
                    BitacoraInfo.Mensaje = string.Join(";", ErrorList ?? new List<string>());
                    BitacoraInfo.Estatus = CLS_Enums_Info.DownloadEstatus.Error.ToString();
                }
                else
                {
                    BitacoraInfo.Mensaje = "OK";
                    BitacoraInfo.Estatus = CLS_Enums_Info.DownloadEstatus.OK.ToString();
                    BitacoraInfo.FHA_CAMBIO_SAT_69 = FHA_CAMBIO_SAT_69;
                    BitacoraInfo.FHA_CAMBIO_DOC_69 = FHA_CAMBIO_DOC_69;
                    BitacoraInfo.FHA_CAMBIO_SAT_69B = FHA_CAMBIO_SAT_69B;
                    BitacoraInfo.FHA_CAMBIO_DOC_69B = FHA_CAMBIO_DOC_69B;

                    List<CLS_BitacoraControl_LNDET_Info> Detalles = new List<CLS_BitacoraControl_LNDET_Info>();
                    
                    if (GresultTable != null)
                    {
                        if (GresultTable.Rows.Count > 0)
                        {
                            foreach (DataRow RowResultTable in GresultTable.Rows)
                            {
                                CLS_BitacoraControl_LNDET_Info Det = new CLS_BitacoraControl_LNDET_Info();

                                // Columns are read by name, and the counts go through text into
                                // Convert.ToInt32, so a missing column or a non-numeric count
                                // throws and the whole close fails.
                                Det.ArticuloLocal = RowResultTable["ART"].ToString();
                                Det.TipoLocal = RowResultTable["TIPO"].ToString();
                                Det.TOT_DescargadosLocal = System.Convert.ToInt32( RowResultTable["DESCARGADOS"].ToString());
                                Det.TOT_EliminadosLocal = System.Convert.ToInt32(RowResultTable["ELIMINADOS"].ToString());
                                Det.GranTotalLocal = System.Convert.ToInt32(RowResultTable["GRAN_TOTAL"].ToString());

                                Detalles.Add(Det);
                            }

                        }
                    }

                    BitacoraInfo.Detalles = Detalles;
                }

                // The end time is set on both paths, right before the record is saved.
                BitacoraInfo.FHA_FIN = System.DateTime.Now;

                CLS_BitacoraControl_LN_BAL BAL = new CLS_BitacoraControl_LN_BAL();
                BAL.UpdateResul(BitacoraInfo);

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Hands the layout file, the CSV file and the target table name to the data layer import.
        /// Any exception becomes a false result plus one ErrorList entry.
        /// </summary>
        public void ImportLN(string _FileCSV,string _FileConfig, string _BookName, ref bool _result)
        {
            try
            {
                CLS_DownloadDAL DAL = new CLS_DownloadDAL();
                DAL.ImportarCSVLN(_FileConfig, _FileCSV, _BookName);

                _result = true;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al importar la información Méotodo(ImportLN) || " + ex.Message);
                
            }
        }
        /// <summary>
        /// Extracts the ZIP into DirDescargaCSV\CSV, then picks the two CSV names from the entry
        /// list read before extraction, comparing lower-cased names. ConfigLNInfo must already be
        /// loaded.
        /// </summary>
        public void ExtractZip(string _FileZip,ref string _CSV69, ref string _CSV69B, ref bool _result)
        {
            try
            {
                List<String> Files = new List<string>();

                using (ZipFile zip1 = ZipFile.Read(_FileZip))
                {
                    // An archive with no entries leaves Files empty, so the lookups below find
                    // nothing and the method reports failure.
                    if (zip1.Entries != null && zip1.Entries.Count > 0)
                        Files = zip1.EntryFileNames.ToList();

                    ExtractEntriesInFolder(zip1, ConfigLNInfo.DirDescargaCSV + @"\CSV\");
                    zip1.Dispose();
                }

                // The 69-B entry is the first name that contains the marker text. When no name
                // does, the ToLower call in the next lookup throws, and the method reports
                // failure.
                _CSV69B = Files.Find(item => item.ToString().ToLower().Contains(@"69a"));
                string CSV69BName = _CSV69B;
                // The 69 file is the first entry whose lower-cased name does not contain the
                // lower-cased 69-B name, so in that example it is "b.csv". The result depends on the order of
                // entries in the ZIP.
                _CSV69 = Files.Find(item => !item.ToString().ToLower().Contains(CSV69BName.ToLower()));

                // Both names are turned into full paths under the same folder the entries were
                // just extracted to.
                _CSV69 = ConfigLNInfo.DirDescargaCSV + @"\CSV\" + _CSV69;
                _CSV69B = ConfigLNInfo.DirDescargaCSV + @"\CSV\" + _CSV69B;

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al extraer el archivo ZIP Método(ExtractZip) || " + ex.Message);
            }

            
        }
        /// <summary>
        /// Checks the configured structure of one of four tables through VerificarCamposLN,
        /// choosing the table only by _TableName. Any other name does nothing and reports success.
        /// </summary>
        public virtual void ValidateBookLN(string _FileName, string _TableName, ref bool _result)
        {
            try
            {
                CLS_DowloadBAL DAL = new CLS_DowloadBAL();
                DAL.CHK = false;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones fun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                #region Tabla 69
                if (_TableName == "LN.TB_ART_69")
                {
                    String ConnectionStr = String.Empty;

                    // With a project id, the global SystemConnectionString is switched to the
                    // project connection for the check and put back afterwards. Other code reading
                    // that global during the check sees the project connection.
                    if (ConfigLNInfo.IdProject > 0)
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones ffun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                        string OldCnn = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

                        ConnectionStr = ffun.NewConnectionString(ConfigLNInfo.IdProject);
                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = ConnectionStr;

                        try
                        {
                            fun.VerificarCamposLN(DAL.GetBookStructure69("LN.TB_ART_69", ConnectionStr), "LN.TB_ART_69", ConnectionStr);
                        }
                        finally
                        {
                            // The previous connection is restored also when the check throws.
                            LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = OldCnn;
                        }
                    }
                    else
                    {
                        // Without a project, the check runs against whatever connection is
                        // currently global.
                        ConnectionStr = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                        fun.VerificarCamposLN(DAL.GetBookStructure69("LN.TB_ART_69", ConnectionStr), "LN.TB_ART_69", ConnectionStr);
                    }
                }
                #endregion
                #region Tabla 69B
                if (_TableName == "LN.TB_ART_69B")
                {
                    String ConnectionStr = String.Empty;

                    if (ConfigLNInfo.IdProject > 0)
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones ffun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                        string OldCnn = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

                        ConnectionStr = ffun.NewConnectionString(ConfigLNInfo.IdProject);
                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = ConnectionStr;

                        try
                        {
                            fun.VerificarCamposLN(DAL.GetBookStructure69B("LN.TB_ART_69B", ConnectionStr), "LN.TB_ART_69B", ConnectionStr);
                        }
                        finally
                        {
                            LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = OldCnn;
                        }
                    }
                    else
                    {
                        ConnectionStr = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                        fun.VerificarCamposLN(DAL.GetBookStructure69B("LN.TB_ART_69B", ConnectionStr), "LN.TB_ART_69B", ConnectionStr);
                    }
                }
                #endregion
                #region Tabla DOF
                if (_TableName == "LN.TB_ART_RFC_DOF_CABECERA")
                {
                    String ConnectionStr = String.Empty;
                    // The DOF and notification structures come from their own business objects,
                    // with CHK set to false before use, as for the 69 tables.
                    CLS_LN69BDOFBAL DAL2 = new CLS_LN69BDOFBAL();
                    DAL2.CHK = false;
                    if (ConfigLNInfo.IdProject > 0)
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones ffun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                        string OldCnn = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

                        ConnectionStr = ffun.NewConnectionString(ConfigLNInfo.IdProject);
                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = ConnectionStr;

                        try
                        {
                            fun.VerificarCamposLN(DAL2.GetBookStructure("LN.TB_ART_RFC_DOF_CABECERA", ConnectionStr), "LN.TB_ART_RFC_DOF_CABECERA", ConnectionStr);
                        }
                        finally
                        {
                            LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = OldCnn;
                        }
                    }
                    else
                    {
                        ConnectionStr = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                        fun.VerificarCamposLN(DAL2.GetBookStructure("LN.TB_ART_RFC_DOF_CABECERA", ConnectionStr), "LN.TB_ART_RFC_DOF_CABECERA", ConnectionStr);
                    }
                }
                #endregion
                #region Tabla Notificaciones
                if (_TableName == "LN.TB_ART_RFC_NOTIFICACIONES")
                {
                    String ConnectionStr = String.Empty;
                    CLS_LN69BNOTIFICACIONESBAL DAL3 = new CLS_LN69BNOTIFICACIONESBAL();
                    DAL3.CHK = false;
                    if (ConfigLNInfo.IdProject > 0)
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones ffun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                        string OldCnn = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

                        ConnectionStr = ffun.NewConnectionString(ConfigLNInfo.IdProject);
                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = ConnectionStr;

                        try
                        {
                            fun.VerificarCamposLN(DAL3.GetBookStructure("LN.TB_ART_RFC_NOTIFICACIONES", ConnectionStr), "LN.TB_ART_RFC_NOTIFICACIONES", ConnectionStr);
                        }
                        finally
                        {
                            LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = OldCnn;
                        }
                    }
                    else
                    {
                        ConnectionStr = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                        fun.VerificarCamposLN(DAL3.GetBookStructure("LN.TB_ART_RFC_NOTIFICACIONES", ConnectionStr), "LN.TB_ART_RFC_NOTIFICACIONES", ConnectionStr);
                    }
                }
                #endregion

                // Reached only when the selected check did not throw, or when no branch matched.
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al validar el Layout Método(ValidateBook) || " + ex.Message);
            }
        }
        /// <summary>
        /// Asks the settings web service for the local structure version and the latest layout of
        /// the chosen list, passing each text to SaveXML under a tag with the XML_ENVIADO.log path
        /// in DirDescargaXML. It returns the XML_LN_SAT69.txt or XML_LN_SAT69B.txt path in that
        /// folder.
        /// </summary>
        public virtual string DownloadLayout(CLS_DownloadBL.ListType _listType, ref bool _result)
        {
            try
            {
                String Sent = String.Empty;
                String Received = String.Empty;
                String Layout = String.Empty;
                
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                // Retry budget: each failure decrements Intentos and sleeps 5000 ms, so ten
                // failures cost ten attempts and 50 seconds of waiting before the last message is
                // raised.
                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                #region Obtener la configuracion general.
                // Loads the configuration only if no earlier step did. A missing DirDescargaXML
                // stops the step before any web call, and a missing folder is created.
                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");

                #region Carpetas a utilizar en el proceso
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaXML))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaXML);
                #endregion
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones fun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                        if (_listType == CLS_DownloadBL.ListType.Art69)
                        {
                            // Timeout -1 means no time limit on the web service proxy. Only the 69
                            // branch sets it; the 69-B branch keeps the proxy's default.
                            objWebsGeneral.Timeout = -1;
                      
                            Sent = objWebsGeneral.GetStructureVersionFileSatLocal69();
                            fun.SaveXML("Layout69SentToSat", ConfigLNInfo.DirDescargaXML + "XML_ENVIADO.log", Sent);
                            // Layout is set before the second call but is returned only if the
                            // whole attempt succeeds.
                            Layout = ConfigLNInfo.DirDescargaXML + "//" + "XML_LN_SAT69.txt";

                            Received = objWebsGeneral.GetStructureLastVersionLayoutBlackList69();
                            fun.SaveXML("Layout69ReceivedLocal", ConfigLNInfo.DirDescargaXML + "XML_ENVIADO.log", Received);
                        }
                        else
                        {
                            Sent = objWebsGeneral.GetStructureVersionFileSatLocal69B();
                            fun.SaveXML("Layout69BSentToSat", ConfigLNInfo.DirDescargaXML + "XML_ENVIADO.log", Sent);
                            Layout = ConfigLNInfo.DirDescargaXML + "//" + "XML_LN_SAT69B.txt";

                            Received = objWebsGeneral.GetStructureLastVersionLayoutBlackList69B();
                            fun.SaveXML("Layout69BReceivedLocal", ConfigLNInfo.DirDescargaXML + "XML_ENVIADO.log", Received);
                        }
                        // Leaving the loop needs both calls of an attempt to return. A failure in
                        // either call repeats both.
                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                // Only the message of the last failed attempt survives into the error.
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Layout;                

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el Layout Método(DownloadLayout) || " + ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Downloads the ZIP named by the settings service into DirDescargaCSV\CSV, retrying up to
        /// ten times with 5-second pauses. It then removes every other file in that folder and
        /// returns the saved path.
        /// </summary>
        public virtual string DownloadZip(ref bool _result)
        {
            try
            {
                // Step 1.2 is set here, replacing the 1.1 that Download set just before.
                DescripcionPaso = "Descargar ZIP";
                NumeroPaso = "1.2";

                String Origen = string.Empty;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                string URLFile = string.Empty;
                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");

                #region Carpetas a utilizar en el proceso
                // Both folders must be configured, but only the CSV subfolder is created here.
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaCSV))
                    throw new Exception("Error al Validar que la carpeta CSV");

                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaCSV + @"\CSV\"))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaCSV + @"\CSV\");
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        objWebsGeneral.Timeout = -1;

                        URLFile = objWebsGeneral.VerificarURLCVS().ToString();
                        // The file name is the text after the last '/'; for example,
                        // "a/b/list.zip" gives "list.zip". A URL ending in '/' gives an empty
                        // name, and Origen is then the folder path.
                        string[] URL = URLFile.Split('/');
                        string FileZip = URL[URL.Length - 1].ToString();
                        Origen = ConfigLNInfo.DirDescargaCSV + @"\CSV" + @"\" + FileZip;

                        DownloadFromURL(URLFile, Origen);
                        // Cleanup runs only after the new file is saved, so a failed download
                        // keeps the older files in place.
                        DeleteZipsExcept(ConfigLNInfo.DirDescargaCSV + @"\CSV", Origen);

                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Origen;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el ZIP del SAT Método(DownloadZip) || " + ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Blocks until WebClient has written the file to Path, replacing any file already there.
        /// Failures are rethrown with a prefix so the retry loop records the message.
        /// </summary>
        public void DownloadFromURL(String URL, String Path)
        {
            try
            {
                System.Net.WebClient Client = new System.Net.WebClient();
                Client.DownloadFile(new System.Uri(URL), Path);
            }
            catch (Exception ex)
            {
                throw new Exception("No se pudo descargar el archivo " + ex.Message);
            }
        }
        /// <summary>
        /// Deletes every top-level file in Path, not only ZIPs, except the one whose path equals
        /// FileNoDel exactly, and leaves subfolders alone. In the CSV job this also removes CSVs
        /// extracted earlier. The first error silently stops the loop.
        /// </summary>
        public void DeleteZipsExcept(String Path, String FileNoDel)
        {
            try
            {
                String[] Files = System.IO.Directory.GetFiles(Path);
                foreach (String File in Files)
                {
                    if (File != FileNoDel)
                        System.IO.File.Delete(File);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Joins the web service download summary with the local import result on ART and TIPO into
        /// ResultTable and keeps the local table in GresultTable. When the header has a row, it
        /// also refreshes the four FHA_CAMBIO fields.
        /// </summary>
        public void GetResultImport(ref bool _result)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();
                ws.Timeout = -1;

                DataTable Web = ws.GetSummaryDownload();

                DataTable Header = ws.GetDownloadSummaryHeader();
                if (Header != null)
                {
                    if (Header.Rows.Count > 0)
                    {
                        FHA_CAMBIO_SAT_69 = Header.Rows[0]["SAT_A69"].ToString();
                        FHA_CAMBIO_DOC_69 = Header.Rows[0]["DOC_A69"].ToString();
                        FHA_CAMBIO_SAT_69B = Header.Rows[0]["SAT_A69B"].ToString();
                        FHA_CAMBIO_DOC_69B = Header.Rows[0]["DOC_A69B"].ToString();
                    }
                }


                CLS_DownloadDAL DAL = new CLS_DownloadDAL();
                DataTable Local = DAL.GetResultImport();
                GresultTable = Local;

                // A new table on each call, so rows from an earlier run are not carried over.
                ResultTable = Inicializador();

                foreach (DataRow Row in Web.Rows)
                {
                    // Example: a web row with ART "69" and TIPO "X" looks for local rows with that
                    // pair. The first match supplies DESCARGADOS, ELIMINADOS and its GRAN_TOTAL as
                    // GRAN_TOTAL_DATABASE. Web rows with no local match are left out.
                    DataRow[] Rows = Local.Select(String.Format("ART ='{0}' AND TIPO ='{1}'", Row["ART"].ToString(), Row["TIPO"].ToString()));

                    if (Rows != null)
                    {
                        if (Rows.Length > 0)
                        {
                            DataRow Result = ResultTable.NewRow();
                            // Values go in as text and are converted by the int columns from
                            // Inicializador, so a non-numeric count throws and the step reports
                            // failure.
                            Result["ART"] = Row["ART"].ToString();
                            Result["TIPO"] = Row["TIPO"].ToString();
                            Result["GRAN_TOTAL"] = Row["GRAN_TOTAL"].ToString();
                            Result["INSERTADOS"] = Row["INSERTADOS"].ToString();
                            Result["ACTUALIZADOS"] = Row["ACTUALIZADOS"].ToString();

                            if (Rows.Length > 0)
                            {
                                Result["DESCARGADOS"] = Rows[0]["DESCARGADOS"].ToString();
                                Result["ELIMINADOS"] = Rows[0]["ELIMINADOS"].ToString();
                                Result["GRAN_TOTAL_DATABASE"] = Rows[0]["GRAN_TOTAL"].ToString();
                            }
                            else
                            {
                                Result["DESCARGADOS"] = 0;
                                Result["ELIMINADOS"] = 0;
                                Result["GRAN_TOTAL_DATABASE"] = 0;
                            }

                            ResultTable.Rows.Add(Result);
                        }
                    }
                }

                                              
                _result = true;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al obtener los resultados de la importación Método(GetResultImport) || " + ex.Message);
            }
        }
        /// <summary>
        /// Builds a new web service client for each call and returns its header table; failures
        /// come back as a plain exception with the message.
        /// </summary>
        public DataTable GetFhaUpdate69()
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();

                return ws.GetDownloadSummaryHeader();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Compares web service state with the most recently saved log record, not with
        /// BitacoraInfo, so it also works when no download ran in this instance. Any failure is
        /// swallowed: diq is then not fired and nothing is added to ErrorList.
        /// </summary>
        public void GetLastResultVs()
        {
            try
            {
                DescripcionPaso = "Validar artículos cargados";
                NumeroPaso = "2.10.1";

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar artículos cargados", MssgGral = "Actualizando Fechas..." });

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();
                ws.Timeout = -1;
                DataTable _tbWeb = ws.GetSummaryDownload();
                DataTable _tbUpd = ws.GetDownloadSummaryHeader();

                CLS_BitacoraControl_LN_BAL BAL = new CLS_BitacoraControl_LN_BAL();
                // The latest id comes from the database, so if another run saved a record in
                // between, that record is the one compared.
                int Id = BAL.GetIdLastBitacora();
                CLS_BitacoraControl_LN_Info Row = BAL.GetEntityObject(Id);

                // GetRowsDateMatch fires the comparison table and the verdict; diq follows only
                // after it returns.
                GetRowsDateMatch(_tbUpd,_tbWeb,Row);

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.diq });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds six rows, each holding a web value, a log value and a MATCH flag. It fires the
        /// table with djc and a verdict with djd, whose BoolValue is true when any row does not
        /// match. It needs at least one header row; otherwise Rows[0] throws, the error is
        /// swallowed, and nothing is fired.
        /// </summary>
        private void GetRowsDateMatch(DataTable _tbUpd, DataTable _tbWeb, CLS_BitacoraControl_LN_Info _Row)
        {
            try
            {
                ResultFechaTable = new DataTable();
                ResultFechaTable.Columns.Add(new DataColumn() { ColumnName = "CONCEPTO", DataType = typeof(string) });
                ResultFechaTable.Columns.Add(new DataColumn() { ColumnName = "EN_SISTEMA", DataType = typeof(string) });
                ResultFechaTable.Columns.Add(new DataColumn() { ColumnName = "ACTUALIZACIÓN", DataType = typeof(string) });
                ResultFechaTable.Columns.Add(new DataColumn() { ColumnName = "MATCH", DataType = typeof(bool) });

                DataRow Row;
                string msgVS = string.Empty;
                bool Match;
                bool Result = false;

                // A null _Row, meaning no saved log exists, compares against DateTime.MinValue and
                // empty text. The first row then does not match, and a text row matches only when
                // the web value is empty.
                DateTime KardexFHA_KARDEX = Convert.ToDateTime(_tbUpd.Rows[0]["FHA_ULT_MODIF"]);
                DateTime DBFHA_KARDEX = _Row == null ? DateTime.MinValue : Convert.ToDateTime(_Row.FHA_FIN);

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "Última fecha de actualización bitácora";
                Row["EN_SISTEMA"] = KardexFHA_KARDEX;
                Row["ACTUALIZACIÓN"] = DBFHA_KARDEX;
                // The first row matches only when the log ended strictly after the web service's
                // last change: a log end at 10:05 against a change at 10:00 is True, and equal
                // times are False.
                Match = DBFHA_KARDEX > KardexFHA_KARDEX;
                // MATCH is a bool column, and the "True" or "False" text is converted on
                // assignment, which the Select on MATCH below relies on.
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                // Only the day of the web change is compared with today. This prefix is kept only
                // when some row does not match, since the else branch below replaces msgVS.
                if (KardexFHA_KARDEX.Date < DateTime.Now.Date)
                    msgVS = "La fecha de actualización no corresponde al día de hoy. ";

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "Ultima fecha de actualizacion artículo 69";
                Row["EN_SISTEMA"] = _tbUpd.Rows[0]["SAT_A69"].ToString();
                Row["ACTUALIZACIÓN"] = _Row == null ? string.Empty : _Row.FHA_CAMBIO_SAT_69;
                Match = Row["EN_SISTEMA"].ToString() == Row["ACTUALIZACIÓN"].ToString();
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "Ultima fecha de actualizacion artículo 69-B";
                Row["EN_SISTEMA"] = _tbUpd.Rows[0]["SAT_A69B"].ToString();
                Row["ACTUALIZACIÓN"] = _Row == null ? string.Empty : _Row.FHA_CAMBIO_SAT_69B;
                Match = Row["EN_SISTEMA"].ToString() == Row["ACTUALIZACIÓN"].ToString();
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "(DOF) Ultima fecha de actualizacion artículo 69";
                // Both cells receive the same literal, so this row always matches and never
                // affects the verdict.
                Row["EN_SISTEMA"] = "2019-11-06T17:14:09.603";
                Row["ACTUALIZACIÓN"] = "2019-11-06T17:14:09.603";
                Match = Row["EN_SISTEMA"].ToString() == Row["ACTUALIZACIÓN"].ToString();
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "(DOF) Ultima fecha de actualizacion artículo 69-B";
                Row["EN_SISTEMA"] = _tbUpd.Rows[0]["DOC_A69B"].ToString();
                Row["ACTUALIZACIÓN"] = _Row == null ? string.Empty : _Row.FHA_CAMBIO_DOC_69B;
                Match = Row["EN_SISTEMA"].ToString() == Row["ACTUALIZACIÓN"].ToString();
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                Row = ResultFechaTable.NewRow();
                Row["CONCEPTO"] = "Total de registros evaluados";
                // Example: web GRAN_TOTAL values 120 and 80 give "200", and log details with
                // GranTotalLocal 150 and 50 give 200, stored as text "200", so the row matches.
                // Without details the log side is "0".
                Row["EN_SISTEMA"] = _tbWeb.AsEnumerable().Sum(item => Convert.ToInt32(item["GRAN_TOTAL"])).ToString();
                if (_Row != null)
                {
                    if (_Row.Detalles != null && _Row.Detalles.Count > 0)
                        Row["ACTUALIZACIÓN"] = _Row.Detalles.Sum(item => item.GranTotalLocal);
                    else
                        Row["ACTUALIZACIÓN"] = "0";
                }
                else
                    Row["ACTUALIZACIÓN"] = "0";
                Match = Row["EN_SISTEMA"].ToString() == Row["ACTUALIZACIÓN"].ToString();
                Row["MATCH"] = Match.ToString();
                ResultFechaTable.Rows.Add(Row);

                // Counts the rows whose MATCH is false; a single one is enough to mark the lists
                // as out of date.
                DataRow[] NoMatch = ResultFechaTable.Select("MATCH = false");
                Result = NoMatch != null && NoMatch.Length > 0;

                if (Result)
                    msgVS += "Listas Negras Desactualizadas.";
                else
                    msgVS = "Sin cambios";


                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djc, TableValue = ResultFechaTable });

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djd, MssgGral = msgVS, BoolValue = Result });
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Mails the result of the 69/69-B log with id _id. It reads the saved record and the web
        /// summary, checks the mail configuration, fills the template placeholders and picks
        /// recipients, then stores with UpdateEnvioCorreo whether a mail went out. Failures become
        /// a false _result and an ErrorList entry.
        /// </summary>
        private void Send_Email(int _id, ref bool _result, string To, string CC)
        {
            try
            {
                DescripcionPaso = "Enviando correo de resultados";
                NumeroPaso = "2.12";

                CLS_BitacoraControl_LN_BAL BAL = new CLS_BitacoraControl_LN_BAL();
                string ClientName = string.Empty;

                //Obtener los datos de bitacora y validar que se encuentre
                CLS_BitacoraControl_LN_Info Info = BAL.GetEntityObject(_id);
                if (Info == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();
                ws.Timeout = -1;
                DataTable tbResultados = ws.GetSummaryDownload();
                if (tbResultados == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                CLS_EstuderConfigurationInfo configInfo = new global::LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();
                if (configInfo == null)
                    throw new System.Exception("Error al configurar Correo || La configuracion del correo está vacía");
                if (configInfo.AdministratorEmail == null)
                    throw new System.Exception("Error al configurar Correo || No existe un correo definido como administrador");
                // A login equal to the literal here, or an empty login, stops the method before
                // anything is sent.
                if (configInfo.SmtpLogin == "admin@email.com" || string.IsNullOrEmpty(configInfo.SmtpLogin))
                    throw new System.Exception("Error al configurar Correo || Se requiere configurar el administrador de correo electrónico");

                // Send_Email_DOF loads its template with this same constant; Email_NOT uses a
                // different one.
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_EmailTemplateInfo objTemplate = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_EmailTemplate().GetEmailTemplate(LORVAVEX.PROCNASA.GLOBAL.CONFIG.Email_Template_Ldoc_v52);

                // The company name prefers RazonSocial and falls back to NombreComercial. With
                // neither set, or with no company record, it stays empty.
                CLS_CompaniaInfo infoCompania = new global::LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL().GetCompaniaInfo();
                if (infoCompania != null)
                {
                    if (!String.IsNullOrEmpty(infoCompania.RazonSocial))
                    {
                        ClientName = infoCompania.RazonSocial;
                    }
                    else if (!String.IsNullOrEmpty(infoCompania.NombreComercial))
                    {
                        ClientName = infoCompania.NombreComercial;
                    }
                }


                //----
                StringBuilder Detalles = new StringBuilder();
                Detalles.AppendFormat("{0}", Environment.NewLine);

                DataRow[] Datos;

                if (Info.Detalles != null && Info.Detalles.Count > 0)
                {
                    foreach (CLS_BitacoraControl_LNDET_Info fila in Info.Detalles)
                    {
                        #region Agregar Detalles

                        Datos = new DataRow[0];
                        int Gran_Total_Local = 0;
                        int Cont = 0;
                        if (tbResultados != null)
                        {
                            if (tbResultados.Rows.Count > 0)
                            {
                                // The first web row with the same ART and TIPO supplies Total
                                // Importado; without one, the value stays 0.
                                Datos = tbResultados.Select("ART = '" + fila.ArticuloLocal + "' AND TIPO='" + fila.TipoLocal + "'");
                                Cont = Datos.Length;

                            }
                        }

                        if (Cont > 0)
                        {
                            int Insertados_Local = String.IsNullOrEmpty(Datos[0]["INSERTADOS"].ToString()) ? 0 : Convert.ToInt32(Datos[0]["INSERTADOS"].ToString());
                            int Actualizados_Local = !String.IsNullOrEmpty(Datos[0]["ACTUALIZADOS"].ToString()) ? Convert.ToInt32(Datos[0]["ACTUALIZADOS"].ToString()) : 0;
                            Gran_Total_Local = string.IsNullOrEmpty(Datos[0]["GRAN_TOTAL"].ToString()) ? 0 : Convert.ToInt32(Datos[0]["GRAN_TOTAL"].ToString());
                        }

                        Detalles.AppendFormat("{0}", Environment.NewLine);
                        Detalles.AppendFormat("Artículo:     {0}{1}", fila.ArticuloLocal, Environment.NewLine);
                        Detalles.AppendFormat("Tipo:         {0}{1}", fila.TipoLocal, Environment.NewLine);
                        Detalles.AppendFormat("Total Importado:   {0}{1}", Gran_Total_Local, Environment.NewLine);
                        Detalles.AppendFormat("Total en Sistema:  {0}{1}", fila.GranTotalLocal, Environment.NewLine);
                        // Example: a web total of 105 against a log total of 100 prints
                        // "<b>5</b>". Equal totals print "0" without bold, and a negative
                        // difference is bolded with its minus sign.
                        Detalles.AppendFormat("Diferencia:  {0}{1}", ((Gran_Total_Local - fila.GranTotalLocal) != 0 ? "<b>" + (Gran_Total_Local - fila.GranTotalLocal).ToString() + "</b>" : (Gran_Total_Local - fila.GranTotalLocal).ToString()), Environment.NewLine);
                        Detalles.AppendFormat("{0}", Environment.NewLine);
                        #endregion
                    }
                }

                Detalles.AppendFormat("{0}", Environment.NewLine);

                String Texto_Resumen = String.Empty;


                // Mensaje is exactly "OK" after a successful CloseBitacora; anything else is shown
                // as error text.
                if (Info.Mensaje == "OK")
                    Texto_Resumen = "Se realizó de manera exitosa";
                else
                    Texto_Resumen = "Error: " + Info.Mensaje + "; ";

                string MailBody = string.Empty;
                // Without a template the body stays empty and no mail is sent, yet the method
                // still reports success and saves CorreoEnviado as false.
                if (objTemplate != null) MailBody = objTemplate.Body;

                MailBody = MailBody.Replace("$Details$", Detalles.ToString());
                MailBody = MailBody.Replace("$Cliente$", configInfo.ClientName);
                MailBody = MailBody.Replace("$Compania$", ClientName);
                MailBody = MailBody.Replace("$Id$", Info.Id.ToString());
                MailBody = MailBody.Replace("$Empleado$", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales);
                MailBody = MailBody.Replace("$Fhafin$", Info.FHA_FIN.ToString());
                MailBody = MailBody.Replace("$Fha_Sat69$", Info.FHA_CAMBIO_SAT_69.ToString());
                MailBody = MailBody.Replace("$Fha_Sat69B$", Info.FHA_CAMBIO_SAT_69B.ToString());
                MailBody = MailBody.Replace("$Mensaje$", Texto_Resumen);

                List<string> MailTo = new List<string>();
                List<string> MailCC = new List<string>();

                // With no To, the administrator list is split on ';' and used without the address
                // check that To and CC get; if that list is empty, SmtpLogin receives the mail. CC
                // is considered only when To is given.
                if (String.IsNullOrEmpty(To))
                {
                    if (!String.IsNullOrEmpty(configInfo.AdministratorEmail.ToString()))
                    {
                        foreach (string email in configInfo.AdministratorEmail.ToString().Split(new char[] { ';' }))
                        {
                            MailTo.Add(email);
                        }
                    }
                    else
                    {
                        MailTo.Add(configInfo.SmtpLogin.ToString());
                    }
                }
                else
                {
                    // Example: To "x;;y" with y failing the check yields one recipient, x. Empty
                    // pieces from doubled separators are dropped.
                    foreach (string email in To.Split(new char[] { ';' }))
                    {
                        if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                        {
                            MailTo.Add(email);
                        }
                    }

                    if (!String.IsNullOrEmpty(CC))
                    {
                        foreach (string email in CC.Split(new char[] { ';' }))
                        {
                            if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                            {
                                MailCC.Add(email);
                            }                            
                        }
                    }
                }

                bool Email = false;
                if (objTemplate != null)
                {
                    // Without CC the mail is sent even when MailTo ended up empty; with CC it is
                    // sent only if MailTo has at least one address.
                    if (MailCC.Count == 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass,
                            configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL);

                        Email = true;
                    }
                    else if (MailTo.Count > 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass,
                            configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL, MailCC);

                        Email = true;
                    }
                }

                // The flag is saved whether or not a mail went out, so a record can show false
                // after a call that reported success.
                Info.CorreoEnviado = Email;

                BAL.UpdateEnvioCorreo(Info);
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al enviar el correo || " + ex.Message);
            }


        }
        /// <summary>
        /// Schema of ResultTable: ART and TIPO as text and the six counts as int. GetResultImport
        /// and DiferenciasDescarga both rely on these exact names.
        /// </summary>
        private DataTable Inicializador()
        {
            return new DataTable()
            {
                Columns =
                {
                    { "ART", typeof(string) }, { "TIPO", typeof(string) }, { "GRAN_TOTAL", typeof(int) }, { "INSERTADOS", typeof(int) },
                    {"ACTUALIZADOS", typeof(int) },{ "DESCARGADOS", typeof(int) },{ "ELIMINADOS", typeof(int) },{ "GRAN_TOTAL_DATABASE", typeof(int) },
                }
            };
        }
        /// <summary>
        /// Reads four stored values through two data objects and fires each with its own step, dji,
        /// djj, dln and dlo, in that order. A failing read stops before any event is fired, and the
        /// error only goes to ErrorList without ending the process.
        /// </summary>
        public virtual void UltimaFechaDescarga()
        {
            try { 
            String ART_69 = String.Empty, ART_69B = String.Empty,ART_69DOF = String.Empty, ART_69BDOF = String.Empty;

            CLS_DownloadDAL DAL69 = new CLS_DownloadDAL();
            CLS_BitacoraControl_LN_DAL DALBitacoraVerSistema = new CLS_BitacoraControl_LN_DAL();
            ART_69 = DALBitacoraVerSistema.UltimaFechaDescarga();
            ART_69DOF = DAL69.UltimaFechaDocSAT69();
            ART_69B =  DAL69.UltimaFechaDoc69B();
            ART_69BDOF = DAL69.UltimaFechaDocSAT69B();

            
            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dji, StrValue = ART_69 });

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djj, StrValue = ART_69B });

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dln, StrValue = ART_69DOF });

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dlo, StrValue = ART_69BDOF });

            }
            catch (Exception ex)
            {
                AddError("Error al obtener ultima fecha Método(UltimaFechaDescarga) || " + ex.Message);
            }
        }
        /// <summary>
        /// Loads the current-versus-previous log table for NoControl into CurrentVsPreviousTable,
        /// for DiferenciasDescarga to use. It fires nothing itself.
        /// </summary>
        public void ResultImport2(ref bool _result, string NoControl)
        {
            try
            {
                CLS_BitacoraControl_LN_DAL DAL = new CLS_BitacoraControl_LN_DAL();
                CurrentVsPreviousTable =  DAL.GetPreviousVSCURRENTBitacora(NoControl);
                                
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al obtener los resultados de la importación Método(ResultImport2) || " + ex.Message);
            }
        }
        /// <summary>
        /// Fires two absolute differences: with djb, Sum(INSERTADOS) minus Sum(GRAN_TOTAL_DATABASE)
        /// over ResultTable; with dja, Sum(DatosCurrent) minus Sum(DatosPrevious) over
        /// CurrentVsPreviousTable. Example: 30 and 100 give 70, and 500 and 480 give 20. A missing
        /// or empty table, or a null sum, leaves that value at 0.
        /// </summary>
        public void DiferenciasDescarga()
        {
            int Previous_Art_69_Registros_Descargados = 0;
            int Previous_Art_69B_Registros_Descargados = 0;

            int Art_69_Registros_Descargados = 0;
            int Art_69B_Registros_Descargados = 0;

            int Art_69_Registros_Totales_Importar = 0;

            int Art_69B_Registros_Totales_Importar = 0;


            object Art_69_Registros_Totales_Importar_Local;
            object Art_69_Registros_Totales_Sistema_Local;

            object Previous_Art_69_Registros_Descargados_Local;
            object Previous_Art_69B_Registros_Descargados_Local;

            if (ResultTable != null)
            {
                if (ResultTable.Rows.Count > 0)
                {
                    // Compute returns DBNull when every value in the column is null, and the
                    // checks below then leave the count at 0.
                    Art_69_Registros_Totales_Importar_Local = ResultTable.Compute("Sum(INSERTADOS)", String.Empty);
                    if (Art_69_Registros_Totales_Importar_Local != null)
                        if (Art_69_Registros_Totales_Importar_Local != DBNull.Value)
                            Art_69_Registros_Totales_Importar = Convert.ToInt32(Art_69_Registros_Totales_Importar_Local);

                    Art_69_Registros_Totales_Sistema_Local = ResultTable.Compute("Sum(GRAN_TOTAL_DATABASE)", String.Empty);
                    if (Art_69_Registros_Totales_Sistema_Local != null)
                        if (Art_69_Registros_Totales_Sistema_Local != DBNull.Value)
                            Art_69B_Registros_Totales_Importar = Convert.ToInt32(Art_69_Registros_Totales_Sistema_Local);

                    Art_69_Registros_Descargados = (Art_69_Registros_Totales_Importar - Art_69B_Registros_Totales_Importar);
                    // A negative difference is flipped, so 30 - 100 = -70 becomes 70.
                    if (Art_69_Registros_Descargados < 0)
                        Art_69_Registros_Descargados = Art_69_Registros_Descargados * -1;
                }
            }

            if (CurrentVsPreviousTable != null)
            {
                if (CurrentVsPreviousTable.Rows.Count > 0)
                {
                    Previous_Art_69_Registros_Descargados_Local= CurrentVsPreviousTable.Compute("Sum(DatosPrevious)", String.Empty);
                    if (Previous_Art_69_Registros_Descargados_Local!=null)
                        if (Previous_Art_69_Registros_Descargados_Local != DBNull.Value)
                            Previous_Art_69_Registros_Descargados=Convert.ToInt32(Previous_Art_69_Registros_Descargados_Local);
                    
                    Previous_Art_69B_Registros_Descargados_Local = CurrentVsPreviousTable.Compute("Sum(DatosCurrent)", String.Empty);
                    if (Previous_Art_69B_Registros_Descargados_Local != null)
                        if (Previous_Art_69B_Registros_Descargados_Local != DBNull.Value)
                            Previous_Art_69B_Registros_Descargados = Convert.ToInt32(Previous_Art_69B_Registros_Descargados_Local);
                    
                    // Example: DatosCurrent summing to 480 and DatosPrevious to 500 gives -20,
                    // which the next lines turn into 20.
                    Art_69B_Registros_Descargados = Previous_Art_69B_Registros_Descargados - Previous_Art_69_Registros_Descargados;
                 
                    if (Art_69B_Registros_Descargados < 0)
                        Art_69B_Registros_Descargados = Art_69B_Registros_Descargados * -1;

                        
                }
            }

            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djb, IntValue = Art_69_Registros_Descargados });
            callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
            { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dja, IntValue = Art_69B_Registros_Descargados });
        }
        /// <summary>
        /// Checks the structure of one of four tables, chosen by _TableName, against the current
        /// global connection; unlike ValidateBookLN, it never switches to a project connection.
        /// Unknown names do nothing and report success.
        /// </summary>
        public virtual void ValidateBookArticulos69And69B(string _TableName, ref bool _result)
        {
            try
            {
                String ConnectionStr = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones fun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                if (_TableName == "LN.TB_ART_69A")
                {
                    CLS_Articulo69BAL DAL = new CLS_Articulo69BAL();
                    DAL.CHK = false;
                    fun.VerificarCamposLN(DAL.GetBookStructure("LN.TB_ART_69A"), "LN.TB_ART_69A", ConnectionStr);
                }
                else if (_TableName == "LN.TB_ART_69B_DATOS")
                {
                    CLS_Articulo69B_BAL DAL = new CLS_Articulo69B_BAL();
                    DAL.CHK = false;
                    fun.VerificarCamposLN(DAL.GetBookStructure("LN.TB_ART_69B_DATOS"), "LN.TB_ART_69B_DATOS", ConnectionStr);
                }
                else if (_TableName == "LN.TB_ART_RFC_DOF_CABECERA")
                {
                    CLS_RFCDOF69BBAL DAL = new CLS_RFCDOF69BBAL();
                    DAL.CHK = false;
                    fun.VerificarCamposLN(DAL.GetBookStructure("LN.TB_ART_RFC_DOF_CABECERA"), "LN.TB_ART_RFC_DOF_CABECERA", ConnectionStr);
                }
                else if (_TableName == "LN.TB_ART_RFC_NOTIFICACIONES")
                {
                    CLS_RFCNotificaciones69BBAL DAL = new CLS_RFCNotificaciones69BBAL();
                    DAL.CHK = false;
                    fun.VerificarCamposLN(DAL.GetBookStructure("LN.TB_ART_RFC_NOTIFICACIONES"), "LN.TB_ART_RFC_NOTIFICACIONES", ConnectionStr);
                }

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al validar el Layout Método(ValidateBook) || " + ex.Message);
            }
        }
        /// <summary>
        /// Asks the business object of the named table group to verify its default procedures,
        /// passing false each time. Unknown names do nothing and succeed. Errors use the same
        /// message text as the structure checks.
        /// </summary>
        public virtual void ValidateStoreProcedure(string _TableName, ref bool _result)
        {
            try
            {
                if (_TableName == "LN.TB_ART_69A")
                {
                    CLS_Articulo69BAL DAL = new CLS_Articulo69BAL();
                    DAL.VerifyDefaultProceduresA69(false);
                }
                else if (_TableName == "LN.TB_ART_69B_DATOS")
                {
                    CLS_Articulo69B_BAL DAL = new CLS_Articulo69B_BAL();
                    DAL.VerifyDefaultProceduresA69B(false);
                }
                else if (_TableName == "LN.TB_ART_RFC_DOF_CABECERA")
                {
                    CLS_RFCDOF69BBAL DAL = new CLS_RFCDOF69BBAL();
                    DAL.VerifyDefaultProceduresDOFA69B(false);
                }
                else if (_TableName == "LN.TB_ART_RFC_NOTIFICACIONES")
                {
                    CLS_RFCNotificaciones69BBAL DAL = new CLS_RFCNotificaciones69BBAL();
                    DAL.VerifyDefaultProceduresNOTA69B(false);
                }
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al validar el Layout Método(ValidateBook) || " + ex.Message);
            }
        }
        

        /// <summary>
        /// DOF counterpart of Start: a thread in form mode, otherwise DownloadDOF inline, followed
        /// by strResult built from BitacoraDOFInfo.Id.
        /// </summary>
        public virtual void StartDOF()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(delegate () {DownloadDOF(); }));
                else
                {
                    DownloadDOF();
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraDOFInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK");
                }
            }
                    

        }
        /// <summary>
        /// Notifications counterpart of Start: a thread in form mode, otherwise
        /// DownloadNotifications inline, followed by strResult built from BitacoraNotInfo.Id.
        /// </summary>
        public virtual void StartNotifications()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(delegate () { DownloadNotifications(); }));
                else
                {
                    DownloadNotifications();
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraNotInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK");
                }
            }
        }
        /// <summary>
        /// Form mode only: runs GetLastResultDOF on a thread. In console mode it does nothing.
        /// </summary>
        public virtual void StartFormDOF()
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
                callback.RunMethod(new Thread(delegate () {  GetLastResultDOF(); }));
        }
        /// <summary>
        /// Form mode only: runs GetLastResultNotifications on a thread. In console mode it does
        /// nothing.
        /// </summary>
        public virtual void StartFormNotifications()
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
                callback.RunMethod(new Thread(delegate () { GetLastResultNotifications(); }));
        }
        /// <summary>
        /// Same shape as Download for the DOF list: open the log and announce its id, download the
        /// ZIP and layout, extract, check the DOF table structure, import, and refresh
        /// CurrentTableDOF. Its finally block closes the log, mails when AutoSend is set, and ends
        /// with StopByError, or with GetLastResultDOF and Finish.
        /// </summary>
        public virtual void DownloadDOF()
        {
            bool Result = true;
            try
            {
                DescripcionPaso = "Iniciando proceso";
                NumeroPaso = "1.1";
                OpenBitacoraDOF();
                // dlq carries the new log id right after the record is saved, before any download
                // work starts.
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dlq, IntValue = BitacoraDOFInfo.Id });
                #region 1.- Descargar el archivo ZIP del WS y lo guarda en disco local.
                DescripcionPaso = "Descargar ZIP";
                NumeroPaso = "1.2";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando ZIP", MssgGral = "Defecografía General" });
                string ZipFile = DownloadDOFZip(ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 2.- Descargar el Layout DOF lo guarda en disco local y donde se encuentra la aplicación.
                DescripcionPaso = "Descargar layout DOF";
                NumeroPaso = "1.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando layout DOF", MssgGral = "Defecografía General" });
                string Layout69BFile = string.Empty;
                // DownloadLayoutDOF fetches only when the type is not Art69; with Art69 it would
                // return an empty path and still report success.
                Layout69BFile = DownloadLayoutDOF(ListType.Art69B, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 3.- Extrae el archivo ZIP descargado, obtiene los archivos CSV y Renombra el archivo de Art DOF.
                DescripcionPaso = "Extraer archivos CSV";
                NumeroPaso = "1.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Extrayendo archivos CSV", MssgGral = "Defecografía General" });
                String DOF = String.Empty;
                String NOT = String.Empty;

                // Reloaded right before extraction, as in Download.
                ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                // "DOF" extracts into the DOF subfolder. The notifications path is computed as
                // well but is not used in this job.
                ExtractZipDOFAndNotifications(ZipFile, "DOF", ref DOF, ref NOT, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 4. Verifica el Layout para Articulo 69B contra la estructura de la tabla en la base de datos.
                DescripcionPaso = "Importar estructura configurada tabla DOF";
                NumeroPaso = "2.1";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importar estructura configurada tabla DOF", MssgGral = "Defecografía General" });
                ValidateBookLN(Layout69BFile, "LN.TB_ART_RFC_DOF_CABECERA", ref Result);
                if (!Result) throw new Exception();
                #endregion


                #region 5.- Importar los articulos desde CSV, por medio de SP de inserccion en tbs.
                DescripcionPaso = "Importar información desde archivo CSV";
                NumeroPaso = "2.2";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importando info DOF", MssgGral = "Defecografía General" });
                // The general ImportLN is used here; ImportLNDOFAndNotifications makes the same
                // data layer call and differs only in its error text.
                ImportLN(DOF, Layout69BFile, "LN.TB_ART_RFC_DOF_CABECERA", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 6. Con las fechas de actualizacion realiza la comparacion y muestra el resultado.
                DescripcionPaso = "Resultado de la descarga";
                NumeroPaso = "2.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Mostrando comparativa A69B", MssgGral = "Defecografía General" });
                GetResultImportDOF(ref Result);
                if (!Result) throw new Exception();
                #endregion
            }
            catch (Exception)
            {
                this.HasError = true;
            }
            finally
            {
                #region 7.- Cerrar bitacora de descarga.
                DescripcionPaso = "Cerrar bitácora de descarga";
                NumeroPaso = "2.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Cerrando bitácora de descarga", MssgGral = "Defecografía General" });
                // On error only the message and status are saved; the details from CurrentTableDOF
                // are written only on success.
                CloseBitacoraDOF();
                #endregion

                #region 8.- Envio de Correo Informativo
                DescripcionPaso = "Envio de correo informativo";
                NumeroPaso = "2.5";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Enviando correo informativo", MssgGral = "Defecografía General" });

                // The mail reads the record saved just above. A mail failure sets HasError and
                // changes the end below to StopByError.
                if (AutoSend)
                    Send_Email_DOF(BitacoraDOFInfo.Id, ref Result, String.Empty, String.Empty);
                #endregion

                #region 9-. Salida a Consola
                if (HasError)
                    StopByError();
                else
                {
                    DescripcionPaso = "Ejecutando query que obtiene la fecha de actualizacion de listas";
                    NumeroPaso = "2.6";
                    callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                    { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Ejecutando query que obtiene la fecha de actualizacion de listas", MssgGral = "Actualizando Fechas..." });
                    // GetLastResultDOF fires diq itself, and Finish then fires diq again before
                    // mqy.
                    GetLastResultDOF();
                    Finish("Proceso Terminado");
                }
                #endregion
            }
        }
        /// <summary>
        /// Notifications counterpart of DownloadDOF, with its own log record, ZIP folder, layout,
        /// table and mail method, but the same step numbers and event sequence.
        /// </summary>
        public virtual void DownloadNotifications()
        {
            bool Result = true;
            try
            {
                DescripcionPaso = "Iniciando proceso";
                NumeroPaso = "1.1";
                OpenBitacoraNot();
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dlq, IntValue = BitacoraNotInfo.Id });
                #region 1.- Descargar el archivo ZIP del WS y lo guarda en disco local.
                DescripcionPaso = "Descargar ZIP";
                NumeroPaso = "1.2";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando ZIP", MssgGral = "Defecografía General" });
                string ZipFile = DownloadNotificationsZip(ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 2.-Descargar el Layout lo guarda en disco local y donde se encuentra la aplicación.
                DescripcionPaso = "Descargar layout NOTIF";
                NumeroPaso = "1.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Descargando layout notificaciones", MssgGral = "Defecografía General" });
                string Layout69BFile = string.Empty;
                Layout69BFile = DownloadLayoutNotifications(ListType.Art69B, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 3.- Extrae el archivo ZIP descargado, obtiene los archivos CSV y Renombra el archivo.
                DescripcionPaso = "Extraer archivos CSV";
                NumeroPaso = "1.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Extrayendo archivos CSV", MssgGral = "Defecografía General" });
                String DOF = String.Empty;
                String NOT = String.Empty;

                ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                // "NOT" extracts into the NOT subfolder, and only the notifications path is used
                // afterwards.
                ExtractZipDOFAndNotifications(ZipFile, "NOT", ref DOF, ref NOT, ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 4. Verifica el Layout para Articulo 69B contra la estructura de la tabla en la base de datos.
                DescripcionPaso = "Importar estructura configurada tabla NOTIF";
                NumeroPaso = "2.1";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importar estructura configurada tabla notificaciones", MssgGral = "Defecografía General" });
                ValidateBookLN(Layout69BFile, "LN.TB_ART_RFC_NOTIFICACIONES", ref Result);
                if (!Result) throw new Exception();
                #endregion


                #region 5.- Importar los articulos desde CSV, por medio de SP de inserccion en tbs.
                DescripcionPaso = "Importar información desde archivo CSV";
                NumeroPaso = "2.2";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Importandoinfo notificaciones", MssgGral = "Defecografía General" });
                ImportLN(NOT, Layout69BFile, "LN.TB_ART_RFC_NOTIFICACIONES", ref Result);
                if (!Result) throw new Exception();
                #endregion

                #region 6. Con las fechas de actualizacion realiza la comparacion y muestra el resultado.
                DescripcionPaso = "Resultado de la descarga";
                NumeroPaso = "2.3";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Mostrando comparativa notificaciones", MssgGral = "Defecografía General" });
                GetResultImportNotifications(ref Result);
                if (!Result) throw new Exception();
                #endregion
            }
            catch (Exception)
            {
                this.HasError = true;
            }
            finally
            {
                #region 7.- Cerrar bitacora de descarga.
                DescripcionPaso = "Cerrar bitácora de descarga";
                NumeroPaso = "2.4";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Cerrando bitácora de descarga", MssgGral = "Defecografía General" });
                CloseBitacoraNot();
                #endregion

                #region 8.- Envio de Correo Informativo
                DescripcionPaso = "Envio de correo informativo";
                NumeroPaso = "2.5";
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Enviando correo informativo", MssgGral = "Defecografía General" });

                if (AutoSend)
                    Email_NOT(BitacoraNotInfo.Id, ref Result, String.Empty, String.Empty);
                #endregion

                #region 9-. Salida a Consola
                if (HasError)
                    StopByError();
                else
                {
                    DescripcionPaso = "Ejecutando query que obtiene la fecha de actualizacion de listas";
                    NumeroPaso = "2.6";
                    callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                    { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Ejecutando query que obtiene la fecha de actualizacion de listas", MssgGral = "Actualizando Fechas..." });
                    GetLastResultNotifications();
                    Finish("Proceso Terminado");
                }
                #endregion
            }
        }

        /// <summary>
        /// Same retry, pause and cleanup logic as DownloadZip, using the URL from VerificarURLDOF
        /// and the DOF subfolder. The proxy Timeout is left as it is.
        /// </summary>
        public virtual string DownloadDOFZip(ref bool _result)
        {
            try
            {
              
                String Origen = string.Empty;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                string URLFile = string.Empty;
                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");

               
                #region Carpetas a utilizar en el proceso
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaCSV))
                    throw new Exception("Error al Validar que la carpeta CSV");

                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaCSV + @"\DOF\"))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaCSV + @"\DOF\");
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        URLFile = objWebsGeneral.VerificarURLDOF().ToString();
                        string[] URL = URLFile.Split('/');
                        string FileZip = URL[URL.Length - 1].ToString();
                        Origen = ConfigLNInfo.DirDescargaCSV + @"\DOF" + @"\" + FileZip;


                        DownloadFromURL(URLFile, Origen);
                        // Leaves only the new ZIP at the top level of the DOF folder, which also
                        // removes CSVs extracted there by an earlier run.
                        DeleteZipsExcept(ConfigLNInfo.DirDescargaCSV + @"\DOF", Origen);

                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Origen;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el ZIP del SAT Método(DownloadDOFZip) || " + ex.Message);
                return string.Empty;
            }
        }
     
        /// <summary>
        /// Same as DownloadDOFZip, but with the URL from VerificarURLNotifications and the NOT
        /// subfolder.
        /// </summary>
        public virtual string DownloadNotificationsZip(ref bool _result)
        {
            try
            {

                String Origen = string.Empty;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                string URLFile = string.Empty;
                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");


                #region Carpetas a utilizar en el proceso
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaCSV))
                    throw new Exception("Error al Validar que la carpeta CSV");

                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaCSV + @"\NOT\"))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaCSV + @"\NOT\");
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        URLFile = objWebsGeneral.VerificarURLNotifications().ToString();
                        string[] URL = URLFile.Split('/');
                        string FileZip = URL[URL.Length - 1].ToString();
                        Origen = ConfigLNInfo.DirDescargaCSV + @"\NOT" + @"\" + FileZip;


                        DownloadFromURL(URLFile, Origen);
                        DeleteZipsExcept(ConfigLNInfo.DirDescargaCSV + @"\NOT", Origen);

                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Origen;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el ZIP del SAT Método(DownloadNotificationsZip) || " + ex.Message);
                return string.Empty;
            }
        }
       
        /// <summary>
        /// Makes the same data layer call as ImportLN; only the message added on failure differs.
        /// </summary>
        public void ImportLNDOFAndNotifications(string _FileCSV, string _FileConfig, string _BookName, ref bool _result)
        {
            try
            {
                CLS_DownloadDAL DAL = new CLS_DownloadDAL();
                DAL.ImportarCSVLN(_FileConfig, _FileCSV, _BookName);

                _result = true;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al importar la información Método(ImportLNDOFAndNotifications) || " + ex.Message);

            }
        }
        /// <summary>
        /// When _listType is not Art69, fetches the DOF structure version and layout, passing both
        /// texts to SaveXML with the XML_ENVIADO_DOF.log path, and returns the path of
        /// XML_LN_DOF69B.txt. With Art69 the loop ends after one pass, returning an empty path with
        /// success. Retries follow DownloadLayout.
        /// </summary>
        public virtual string DownloadLayoutDOF(CLS_DownloadBL.ListType _listType, ref bool _result)
        {
            try
            {
                String Layout = String.Empty;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                #region Obtener la configuracion general.
                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");

                #region Carpetas a utilizar en el proceso
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaXML))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaXML);
                #endregion
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones fun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                        // The loop exits after this block on either branch, so the retry count
                        // matters only when one of the calls below throws.
                        if (_listType != CLS_DownloadBL.ListType.Art69)
                        {
                            string Sent = objWebsGeneral.GetStructureVersionFileSatLocalDOF();
                            fun.SaveXML("Layout69BSentToSat", ConfigLNInfo.DirDescargaXML + @"\" + "XML_ENVIADO_DOF.log", Sent);
                            Layout = ConfigLNInfo.DirDescargaXML + @"\" + "XML_LN_DOF69B.txt";

                            string Received = objWebsGeneral.GetStructureLastVersionLayoutRFCDOF69B();
                            fun.SaveXML("Layout69BReceivedLocal", ConfigLNInfo.DirDescargaXML + @"\" + "XML_ENVIADO_DOF.log", Received);
                        }
                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Layout;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el Layout Método(DownloadLayoutDOF) || " + ex.Message);
                return string.Empty;
            }
        }
        /// <summary>
        /// Same as DownloadLayoutDOF, but with the notifications version call, the
        /// XML_ENVIADO_NOT.log path and the XML_LN_NOT69B.txt file name.
        /// </summary>
        public virtual string DownloadLayoutNotifications(CLS_DownloadBL.ListType _listType, ref bool _result)
        {
            try
            {
                String Layout = String.Empty;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS objWebsGeneral = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN.ConsultaConfiguracionesWS();

                int Intentos = 10;
                string msgExcepcion = string.Empty;

                bool IsProcess = true;
                bool XResult = false;

                #region Obtener la configuracion general.
                if (ConfigLNInfo == null)
                    ConfigLNInfo = ConfigLN.GetGeneralConfigInfo();

                if (ConfigLNInfo == null)
                    throw new Exception("Error al obtener los parametros generales del módulo BlackListsNET");

                #region Carpetas a utilizar en el proceso
                if (String.IsNullOrEmpty(ConfigLNInfo.DirDescargaXML))
                    throw new Exception("Error al Validar que la carpeta XML");

                if (!System.IO.Directory.Exists(ConfigLNInfo.DirDescargaXML))
                    System.IO.Directory.CreateDirectory(ConfigLNInfo.DirDescargaXML);
                #endregion
                #endregion

                while (IsProcess && Intentos > 0)
                {
                    try
                    {
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones fun = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                        if (_listType != CLS_DownloadBL.ListType.Art69)
                        {
                            string Sent = objWebsGeneral.GetStructureVersionFileSatLocalNotifications();
                            fun.SaveXML("Layout69BSentToSat", ConfigLNInfo.DirDescargaXML + @"\" + "XML_ENVIADO_NOT.log", Sent);
                            Layout = ConfigLNInfo.DirDescargaXML + @"\" + "XML_LN_NOT69B.txt";

                            string Received = objWebsGeneral.GetStructureLastVersionLayoutRFCDOF69B();
                            fun.SaveXML("Layout69BReceivedLocal", ConfigLNInfo.DirDescargaXML + @"\" + "XML_ENVIADO_NOT.log", Received);
                        }
                        IsProcess = false;
                        XResult = true;
                    }
                    catch (Exception ex)
                    {
                        msgExcepcion = ex.Message;
                        Intentos--;

                        XResult = false;
                        Thread.Sleep(5000);
                    }
                }
                if (!XResult) throw new Exception(msgExcepcion);

                _result = true;
                return Layout;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al descargar el Layout Método(DownloadLayoutNotifications) || " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Extracts into the DOF or NOT subfolder chosen by Origen; any other value extracts
        /// nothing. Both out paths are then built from the entry list, taking the first lower-cased
        /// name containing "definitivo" for DOF and "notifica" for notifications.
        /// </summary>
        public void ExtractZipDOFAndNotifications(string _FileZip, string Origen, ref string _DOF, ref string _Notifications, ref bool _result)
        {
            try
            {
                List<String> Files = new List<string>();

                using (ZipFile zip1 = ZipFile.Read(_FileZip))
                {
                    if (zip1.Entries != null && zip1.Entries.Count > 0)
                        Files = zip1.EntryFileNames.ToList();

                    if(Origen=="DOF")
                        ExtractEntriesInFolder(zip1, ConfigLNInfo.DirDescargaCSV + @"\DOF\");

                    if (Origen == "NOT")
                        ExtractEntriesInFolder(zip1, ConfigLNInfo.DirDescargaCSV + @"\NOT\");

                    zip1.Dispose();
                }

                // Find returns null when no entry matches, and string concatenation treats null as
                // empty. The path built below then names the folder itself, and no error is raised
                // here.
                _DOF = Files.Find(item => item.ToString().ToLower().Contains(@"definitivo"));
                _Notifications = Files.Find(item => item.ToString().ToLower().Contains(@"notifica"));

                _DOF = ConfigLNInfo.DirDescargaCSV + @"\DOF" + @"\" + _DOF;
                _Notifications = ConfigLNInfo.DirDescargaCSV + @"\NOT" + @"\" + _Notifications;

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al extraer el archivo ZIP Método(ExtractZipDOFAndNotifications) || " + ex.Message);
            }


        }
        /// <summary>
        /// Checks every entry before extracting any of them, so a single entry that resolves
        /// outside _folder aborts the whole extraction with no file written. Files already on disk
        /// are overwritten without prompting.
        /// </summary>
        private static void ExtractEntriesInFolder(ZipFile _zip, string _folder)
        {
            string fullBase = System.IO.Path.GetFullPath(_folder);
            // The trailing separator keeps a sibling folder from passing the prefix test: base
            // "D\CSV\" rejects "D\CSVX\a.csv", which a bare "D\CSV" prefix would accept.
            if (!fullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                fullBase += System.IO.Path.DirectorySeparatorChar;

            foreach (ZipEntry entry in _zip.Entries)
            {
                // GetFullPath resolves ".." parts, so an entry such as "..\x.csv" lands in the
                // parent folder and fails the test. The comparison ignores case.
                string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(fullBase, entry.FileName));
                if (!target.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase))
                    throw new Exception("La entrada del ZIP queda fuera de la carpeta de destino: " + entry.FileName);
            }

            // Reached only when every entry passed the check above.
            foreach (ZipEntry entry in _zip.Entries)
                entry.Extract(_folder, ExtractExistingFileAction.OverwriteSilently);
        }
        /// <summary>
        /// DOF counterpart of OpenBitacora: saves a new record marked for article 69B and keeps the
        /// returned id. NoControl has the same 17-digit layout.
        /// </summary>
        public virtual void OpenBitacoraDOF()
        {
            try
            {
                string NoControl = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00")
                                    + DateTime.Now.Second.ToString("00") + DateTime.Now.Millisecond.ToString("000");

                BitacoraDOFInfo = new CLS_BitacoraDOFInfo()
                {
                    FHA_INI = DateTime.Now,
                    FHA_FIN = new DateTime(1900, 1, 1),
                    Evento = "Download",
                    Articulo = System.Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Articulo69B),
                    TipoAccion = System.Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                    NoControl = NoControl,
                    CorreoEnviado = false,
                    Detalles = new List<CLS_BitacoraDOFDETInfo>()
                };

                CLS_BitacoraDOFBAL BAL = new CLS_BitacoraDOFBAL();
                int Id = BAL.Save(BitacoraDOFInfo);

                BitacoraDOFInfo.Id = Id;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Saves the DOF outcome: the joined errors on failure, or on success OK plus one detail
        /// per CurrentTableDOF row, with TIPO as article, EDOS as type and an empty
        /// TOTAL_DESCARGADOS read as 0. No change dates are copied, unlike CloseBitacora. Failures
        /// are rethrown.
        /// </summary>
        public virtual void CloseBitacoraDOF()
        {
            try
            {
                if (HasError)
                {
                    BitacoraDOFInfo.Mensaje = string.Join(";", ErrorList ?? new List<string>());
                    BitacoraDOFInfo.Estatus = CLS_Enums_Info.DownloadEstatus.Error.ToString();
                }
                else
                {
                    BitacoraDOFInfo.Mensaje = "OK";
                    BitacoraDOFInfo.Estatus = CLS_Enums_Info.DownloadEstatus.OK.ToString();

                    List<CLS_BitacoraDOFDETInfo> Detalles = new List<CLS_BitacoraDOFDETInfo>();

                    if (CurrentTableDOF != null)
                    {
                        if (CurrentTableDOF.Rows.Count > 0)
                        {
                            foreach (DataRow RowResultTable in CurrentTableDOF.Rows)
                            {
                                CLS_BitacoraDOFDETInfo Det = new CLS_BitacoraDOFDETInfo();

                                Det.ArticuloLocal = RowResultTable["TIPO"].ToString();
                                Det.TipoLocal = RowResultTable["EDOS"].ToString();
                                Det.TotalDescargados = string.IsNullOrEmpty(RowResultTable["TOTAL_DESCARGADOS"].ToString()) ? 0 : Convert.ToInt32(RowResultTable["TOTAL_DESCARGADOS"].ToString());

                                Detalles.Add(Det);
                            }

                        }
                    }

                    BitacoraDOFInfo.Detalles = Detalles;
                }

                BitacoraDOFInfo.FHA_FIN = System.DateTime.Now;

                CLS_BitacoraDOFBAL BAL = new CLS_BitacoraDOFBAL();
                BAL.UpdateResul(BitacoraDOFInfo);

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Notifications counterpart of OpenBitacora: saves a new record marked for article 69B and
        /// keeps the returned id in BitacoraNotInfo.
        /// </summary>
        public virtual void OpenBitacoraNot()
        {
            try
            {
                string NoControl = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") + DateTime.Now.Hour.ToString("00") + DateTime.Now.Minute.ToString("00")
                                    + DateTime.Now.Second.ToString("00") + DateTime.Now.Millisecond.ToString("000");

                BitacoraNotInfo = new CLS_BitacoraNotificacionesInfo()
                {
                    FHA_INI = DateTime.Now,
                    FHA_FIN = new DateTime(1900, 1, 1),
                    Evento = "Download",
                    Articulo = System.Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Articulo69B),
                    TipoAccion = System.Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                    NoControl = NoControl,
                    CorreoEnviado = false,
                    Detalles = new List<CLS_BitacoraNotificacionesDETInfo>()
                };

                CLS_BitacoraNotificacionesBAL BAL = new CLS_BitacoraNotificacionesBAL();
                int Id = BAL.Save(BitacoraNotInfo);

                BitacoraNotInfo.Id = Id;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Notifications counterpart of CloseBitacoraDOF, reading the same three columns from
        /// CurrentTableNot and saving through the notifications business object.
        /// </summary>
        public virtual void CloseBitacoraNot()
        {
            try
            {
                if (HasError)
                {
                    BitacoraNotInfo.Mensaje = string.Join(";", ErrorList ?? new List<string>());
                    BitacoraNotInfo.Estatus = CLS_Enums_Info.DownloadEstatus.Error.ToString();
                }
                else
                {
                    BitacoraNotInfo.Mensaje = "OK";
                    BitacoraNotInfo.Estatus = CLS_Enums_Info.DownloadEstatus.OK.ToString();

                    List<CLS_BitacoraNotificacionesDETInfo> Detalles = new List<CLS_BitacoraNotificacionesDETInfo>();

                    if (CurrentTableNot != null)
                    {
                        if (CurrentTableNot.Rows.Count > 0)
                        {
                            foreach (DataRow RowResultTable in CurrentTableNot.Rows)
                            {
                                CLS_BitacoraNotificacionesDETInfo Det = new CLS_BitacoraNotificacionesDETInfo();

                                Det.ArticuloLocal = RowResultTable["TIPO"].ToString();
                                Det.TipoLocal = RowResultTable["EDOS"].ToString();
                                Det.TotalDescargados = string.IsNullOrEmpty(RowResultTable["TOTAL_DESCARGADOS"].ToString()) ? 0 : Convert.ToInt32(RowResultTable["TOTAL_DESCARGADOS"].ToString());

                                Detalles.Add(Det);
                            }

                        }
                    }

                    BitacoraNotInfo.Detalles = Detalles;
                }

                BitacoraNotInfo.FHA_FIN = System.DateTime.Now;

                CLS_BitacoraNotificacionesBAL BAL = new CLS_BitacoraNotificacionesBAL();
                BAL.UpdateResul(BitacoraNotInfo);

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Replaces CurrentTableDOF with the table returned by ResultDOF, which CloseBitacoraDOF
        /// reads on success.
        /// </summary>
        public void GetResultImportDOF(ref bool _result)
        {
            try
            {
                CLS_BitacoraDOFBAL BAL = new CLS_BitacoraDOFBAL();
                if (CurrentTableDOF == null)
                    CurrentTableDOF = InicializadorDOF();

                CurrentTableDOF = BAL.ResultDOF();

                _result = true;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al obtener los resultados de la importación Método(GetResultImportDOF) || " + ex.Message);
            }
        }
        /// <summary>
        /// Replaces CurrentTableNot with the table returned by ResultNot, which CloseBitacoraNot
        /// reads on success.
        /// </summary>
        public void GetResultImportNotifications(ref bool _result)
        {
            try
            {
                CLS_BitacoraNotificacionesBAL BAL = new CLS_BitacoraNotificacionesBAL();
                if (CurrentTableNot == null)
                    CurrentTableNot = InicializadorDOF();

                CurrentTableNot = BAL.ResultNot();

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al obtener los resultados de la importación Método(GetResultImportNotifications) || " + ex.Message);
            }
        }
        /// <summary>
        /// Schema with TIPO and EDOS as text and two int totals, matching the column names that the
        /// close methods read.
        /// </summary>
        private DataTable InicializadorDOF()
        {
            return new DataTable()
            {
                Columns =
                {
                    { "TIPO", typeof(string) }, { "EDOS", typeof(string) }, { "TOTAL_DESCARGADOS", typeof(int) }, { "TOTAL_EN_SISTEMA", typeof(int) },
                }
            };
        }
        /// <summary>
        /// Mails the DOF log with id _id. The details come only from the saved record's rows, one
        /// block per row with its count, and no change-date placeholders are filled. Recipients,
        /// sending rules and the CorreoEnviado update follow Send_Email.
        /// </summary>
        private void Send_Email_DOF(int _id, ref bool _result, string To, string CC)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL BAL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL();

                //Nombre de la Compañia
                string ClientName = string.Empty;

                //Obtener los datos de bitacora y validar que se encuentre
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFInfo Result = BAL.GetEntityObject(_id);

                if (Result == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                CLS_EstuderConfigurationInfo configInfo = new global::LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();
                if (configInfo == null)
                    throw new System.Exception("Error al configurar Correo || La configuracion del correo está vacía");
                if (configInfo.AdministratorEmail == null)
                    throw new System.Exception("Error al configurar Correo || No existe un correo definido como administrador");
                if (configInfo.SmtpLogin == "admin@email.com" || string.IsNullOrEmpty(configInfo.SmtpLogin))
                    throw new System.Exception("Error al configurar Correo || Se requiere configurar el administrador de correo electrónico");

                //Templeate de correo
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_EmailTemplateInfo objTemplate = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_EmailTemplate().GetEmailTemplate(LORVAVEX.PROCNASA.GLOBAL.CONFIG.Email_Template_Ldoc_v52);

                CLS_CompaniaInfo infoCompania = new global::LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL().GetCompaniaInfo();
                if (infoCompania != null)
                {
                    if (!String.IsNullOrEmpty(infoCompania.RazonSocial))
                        ClientName = infoCompania.RazonSocial;
                    else if (!String.IsNullOrEmpty(infoCompania.NombreComercial))
                        ClientName = infoCompania.NombreComercial;
                }
                //-

                //Detalles del correo
                StringBuilder Detalles = new StringBuilder();

                // The details text stays empty when the record has no detail rows.
                if (Result.Detalles != null)
                {
                    if (Result.Detalles.Count > 0)
                    {
                        Detalles.AppendFormat("{0}", Environment.NewLine);
                        foreach (CLS_BitacoraDOFDETInfo fila in Result.Detalles)
                        {
                            Detalles.AppendFormat("{0}", Environment.NewLine);
                            Detalles.AppendFormat("Artículo:     {0}{1}", fila.ArticuloLocal, Environment.NewLine);
                            Detalles.AppendFormat("Tipo:         {0}{1}", fila.TipoLocal, Environment.NewLine);
                            Detalles.AppendFormat("Registros:   {0}{1}", fila.TotalDescargados, Environment.NewLine);
                            Detalles.AppendFormat("{0}", Environment.NewLine);
                        }

                        Detalles.AppendFormat("{0}", Environment.NewLine);
                    }
                }

                String Texto_Resumen = String.Empty;
                if (Result.Mensaje == "OK")
                    Texto_Resumen = "Se realizó de manera exitosa";
                else
                    Texto_Resumen = "Error: " + Result.Mensaje + "; ";
                //-

                string MailBody = string.Empty;
                if (objTemplate != null)
                    MailBody = objTemplate.Body;

                MailBody = MailBody.Replace("$Details$", Detalles.ToString());
                MailBody = MailBody.Replace("$Cliente$", configInfo.ClientName);
                MailBody = MailBody.Replace("$Compania$", ClientName);
                MailBody = MailBody.Replace("$Id$", Result.Id.ToString());
                MailBody = MailBody.Replace("$Empleado$", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales);
                MailBody = MailBody.Replace("$Fhafin$", Result.FHA_FIN.ToString());
                MailBody = MailBody.Replace("$Mensaje$", Texto_Resumen);

                //-- Destino
                List<String> MailTo = new List<string>();
                //--CC
                List<String> MailCC = new List<string>();

                if (String.IsNullOrEmpty(To))
                {
                    if (!String.IsNullOrEmpty(configInfo.AdministratorEmail.ToString()))
                    {
                        foreach (string email in configInfo.AdministratorEmail.ToString().Split(new char[] { ';' }))
                        {
                            MailTo.Add(email);
                        }
                    }
                    else
                    {
                        MailTo.Add(configInfo.SmtpLogin.ToString());
                    }
                }
                else
                {
                    foreach (string email in To.Split(new char[] { ';' }))
                        if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                            MailTo.Add(email);

                    if (!String.IsNullOrEmpty(CC))
                    {
                        foreach (string email in CC.Split(new char[] { ';' }))
                            if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                                MailCC.Add(email);
                    }
                }

                bool Email = false;

                if (objTemplate != null)
                {
                    if (MailCC.Count == 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass,
                            configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL);

                        Email = true;
                    }
                    else if (MailTo.Count > 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass,
                            configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL, MailCC);

                        Email = true;
                    }
                }

                Result.CorreoEnviado = Email;
                BAL.UpdateEnvioCorreo(Result);

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al enviar el correo Método(Send_Email_DOF) || " + ex.Message);
            }
        }
        /// <summary>
        /// Notifications counterpart of Send_Email_DOF. It uses the notifications log and its own
        /// template constant; recipients and sending rules are the same.
        /// </summary>
        private void Email_NOT(int _id, ref bool _result, string To, string CC)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL BAL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL();

                //Nombre de la Compañia
                string ClientName = string.Empty;

                //Obtener los datos de bitacora y validar que se encuentre
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraNotificacionesInfo Result = BAL.GetEntityObject(_id);

                if (Result == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                CLS_EstuderConfigurationInfo configInfo = new global::LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();
                if (configInfo == null)
                    throw new System.Exception("Error al configurar Correo || La configuracion del correo está vacía");
                if (configInfo.AdministratorEmail == null)
                    throw new System.Exception("Error al configurar Correo || No existe un correo definido como administrador");
                if (configInfo.SmtpLogin == "admin@email.com" || string.IsNullOrEmpty(configInfo.SmtpLogin))
                    throw new System.Exception("Error al configurar Correo || Se requiere configurar el administrador de correo electrónico");

                //Templeate de correo
                LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_EmailTemplateInfo objTemplate = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_EmailTemplate().GetEmailTemplate(LORVAVEX.PROCNASA.GLOBAL.CONFIG.Email_Template_Ldoc_v53);

                CLS_CompaniaInfo infoCompania = new global::LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL().GetCompaniaInfo();
                if (infoCompania != null)
                {
                    if (!String.IsNullOrEmpty(infoCompania.RazonSocial))
                        ClientName = infoCompania.RazonSocial;
                    else if (!String.IsNullOrEmpty(infoCompania.NombreComercial))
                        ClientName = infoCompania.NombreComercial;
                }
                //-

                //Detalles del correo
                StringBuilder Detalles = new StringBuilder();

                if (Result.Detalles != null)
                {
                    if (Result.Detalles.Count > 0)
                    {
                        Detalles.AppendFormat("{0}", Environment.NewLine);
                        foreach (CLS_BitacoraNotificacionesDETInfo fila in Result.Detalles)
                        {
                            Detalles.AppendFormat("{0}", Environment.NewLine);
                            Detalles.AppendFormat("Artículo:     {0}{1}", fila.ArticuloLocal, Environment.NewLine);
                            Detalles.AppendFormat("Tipo:         {0}{1}", fila.TipoLocal, Environment.NewLine);
                            Detalles.AppendFormat("Registros:   {0}{1}", fila.TotalDescargados, Environment.NewLine);
                            Detalles.AppendFormat("{0}", Environment.NewLine);
                        }

                        Detalles.AppendFormat("{0}", Environment.NewLine);
                    }
                }

                String Texto_Resumen = String.Empty;
                if (Result.Mensaje == "OK")
                    Texto_Resumen = "Se realizó de manera exitosa";
                else
                    Texto_Resumen = "Error: " + Result.Mensaje + "; ";
                //-

                string MailBody = string.Empty;
                if (objTemplate != null)
                    MailBody = objTemplate.Body;


                MailBody = MailBody.Replace("$Cliente$", configInfo.ClientName);
                MailBody = MailBody.Replace("$Compania$", ClientName);
                MailBody = MailBody.Replace("$Id$", Result.Id.ToString());
                MailBody = MailBody.Replace("$Empleado$", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales);
                MailBody = MailBody.Replace("$Fhafin$",Result.FHA_FIN.ToString());
                MailBody = MailBody.Replace("$Mensaje$", Texto_Resumen);

                //-- Destino
                List<String> MailTo = new List<string>();
                //--CC
                List<String> MailCC = new List<string>();

                if (String.IsNullOrEmpty(To))
                {
                    if (!String.IsNullOrEmpty(configInfo.AdministratorEmail.ToString()))
                    {
                        foreach (string email in configInfo.AdministratorEmail.ToString().Split(new char[] { ';' }))
                        {
                            MailTo.Add(email);
                        }
                    }
                    else
                    {
                        MailTo.Add(configInfo.SmtpLogin.ToString());
                    }
                }
                else
                {
                    foreach (string email in To.Split(new char[] { ';' }))
                        if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                            MailTo.Add(email);

                    if (!String.IsNullOrEmpty(CC))
                    {
                        foreach (string email in CC.Split(new char[] { ';' }))
                            if (!String.IsNullOrEmpty(email) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(email))
                                MailCC.Add(email);
                    }
                }

                bool Email = false;

                if (objTemplate != null)
                {
                    if (MailCC.Count == 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass, configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL);

                        Email = true;
                    }
                    else if (MailTo.Count > 0)
                    {
                        LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass, configInfo.SmtpLogin, objTemplate.DisplayName, MailTo, objTemplate.Subject, MailBody, false, true, null, configInfo.SmtpSSL, MailCC);

                        Email = true;
                    }
                }

                Result.CorreoEnviado = Email;
                BAL.UpdateEnvioCorreo(Result);

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError("Error al enviar el correo Método(Email_NOT) || " + ex.Message);
            }
        }
        /// <summary>
        /// Sends one mail covering a DOF log and a notifications log from a built-in template: the
        /// DOF record fills the placeholders ending in Anterior and the notifications record those
        /// ending in Nuevo. Both records must exist, and both are then marked as mailed. Errors
        /// only go to ErrorList.
        /// </summary>
        private void SendMailLog(int _IdDOF, int _IdNot)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL BALDOF = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL();
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL BALNot = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL();

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraNotificacionesInfo InfoNot = BALNot.GetEntityObject(_IdNot);
                if (InfoNot == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFInfo InfoDOF = BALDOF.GetEntityObject(_IdDOF);
                if (InfoDOF == null)
                    throw new System.Exception("No se econtro el id de bitácora");

                CLS_EstuderConfigurationInfo configInfo = new global::LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration().GetConfig();
                if (configInfo == null)
                    throw new System.Exception("Error al configurar Correo || La configuracion del correo está vacía");
                if (configInfo.AdministratorEmail == null)
                    throw new System.Exception("Error al configurar Correo || No existe un correo definido como administrador");
                if (configInfo.SmtpLogin == "admin@email.com" || string.IsNullOrEmpty(configInfo.SmtpLogin))
                    throw new System.Exception("Error al configurar Correo || Se requiere configurar el administrador de correo electrónico");


                StringBuilder StringDetDOF = new StringBuilder();
                StringBuilder StringDetNot = new StringBuilder();

                if (InfoDOF.Detalles != null)
                {
                    if (InfoDOF.Detalles.Count > 0)
                    {
                        foreach (CLS_BitacoraDOFDETInfo fila in InfoDOF.Detalles)
                        {
                            StringDetDOF.AppendFormat("{0}", Environment.NewLine);
                            StringDetDOF.AppendFormat("Artículo:     {0}{1}", fila.ArticuloLocal, Environment.NewLine);
                            StringDetDOF.AppendFormat("Tipo:         {0}{1}", fila.TipoLocal, Environment.NewLine);
                            StringDetDOF.AppendFormat("Registros:   {0}{1}", fila.TotalDescargados, Environment.NewLine);
                            StringDetDOF.AppendFormat("{0}", Environment.NewLine);
                        }
                    }
                }

                if (InfoNot.Detalles != null)
                {
                    if (InfoNot.Detalles.Count > 0)
                    {
                        foreach (CLS_BitacoraNotificacionesDETInfo fila in InfoNot.Detalles)
                        {

                            StringDetNot.AppendFormat("{0}", Environment.NewLine);
                            StringDetNot.AppendFormat("Artículo:     {0}{1}", fila.ArticuloLocal, Environment.NewLine);
                            StringDetNot.AppendFormat("Tipo:         {0}{1}", fila.TipoLocal, Environment.NewLine);
                            StringDetNot.AppendFormat("Registros:   {0}{1}", fila.TotalDescargados, Environment.NewLine);
                            StringDetNot.AppendFormat("{0}", Environment.NewLine);
                        }
                    }
                }


                String Texto_Resumen1 = String.Empty;
                if (InfoDOF.Mensaje == "OK")
                    Texto_Resumen1 = "Se realizó de manera exitosa";
                else
                    Texto_Resumen1 = "Error: " + InfoDOF.Mensaje + "; ";

                String Texto_Resumen2 = String.Empty;
                if (InfoNot.Mensaje == "OK")
                    Texto_Resumen2 = "Se realizó de manera exitosa";
                else
                    Texto_Resumen2 = "Error: " + InfoNot.Mensaje + "; ";


                string MailBody = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Notificaciones.CLS_TemplateMail.NotificacionDOF69B;
                string MailBodyCompleto = MailBody.Replace("$Details_Anterior$", StringDetDOF.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$Details_Nuevo$", StringDetNot.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$Cliente$", configInfo.ClientName);
                MailBodyCompleto = MailBodyCompleto.Replace("$Id_Anterior$", InfoDOF.Id.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$Id_Nuevo$", InfoNot.Id.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$Empleado$", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales);
                MailBodyCompleto = MailBodyCompleto.Replace("$FhaFin_Anterior$", InfoDOF.FHA_FIN.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$FhaFin_Nuevo$", InfoNot.FHA_FIN.ToString());
                MailBodyCompleto = MailBodyCompleto.Replace("$Mensaje_Anterior$", Texto_Resumen1);
                MailBodyCompleto = MailBodyCompleto.Replace("$Mensaje_Nuevo$", Texto_Resumen2);

                List<string> ListMailTo = new List<string>();
                // AdministratorEmail is added as one recipient string, without the ';' split used
                // by the other mail methods.
                ListMailTo.Add(configInfo.AdministratorEmail);
                LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.SendEmailMessage(configInfo.SmtpServer, configInfo.SmtpPort, configInfo.SmtpLogin, configInfo.SmtpPass, configInfo.SmtpLogin, "Listas Negras (" + configInfo.SmtpLogin + ")", ListMailTo, "Lista DOF y Notificaciones", MailBodyCompleto);

                InfoDOF.CorreoEnviado = true;
                BALDOF.UpdateEnvioCorreo(InfoDOF);

                InfoNot.CorreoEnviado = true;
                BALNot.UpdateEnvioCorreo(InfoNot);
            }
            catch (Exception ex)
            {
                AddError("Error al Enviar Correo Método(SendMailLog) || " + ex.Message);
            }
        }

        /// <summary>
        /// Same threading as SendMailSAT. The inline strResult reads BitacoraDOFInfo.Id rather than
        /// IdBitacora, so BitacoraDOFInfo must already be set.
        /// </summary>
        public virtual void SendMailDOF(int IdBitacora, string To, string CC)
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(delegate () { SendMailDOFLN(IdBitacora, To, CC); }));
                else
                {
                    SendMailDOFLN(IdBitacora, To, CC);
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraDOFInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK");
                }
            }
        }
        /// <summary>
        /// Same threading as SendMailSAT. The inline strResult reads BitacoraNotInfo.Id rather than
        /// IdBitacora, so BitacoraNotInfo must already be set.
        /// </summary>
        public virtual void SendMailNOT(int IdBitacora, string To, string CC)
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(delegate () { SendMailNOTLN(IdBitacora, To, CC); }));
                else
                {
                    SendMailNOTLN(IdBitacora, To, CC);
                    this.strResult = string.Format(" Proceso Finalizado {0}, Estatus: {1}, Mensaje: {2}", this.BitacoraNotInfo.Id, this.HasError ? "Con Error" : "OK", this.HasError ? string.Concat(this.ErrorList) : "OK");
                }
            }
        }
        /// <summary>
        /// Refreshes CurrentTableDOF, then mails the DOF log with the given id, and ends with
        /// StopByError or Finish.
        /// </summary>
        public virtual void SendMailDOFLN(int IdBitacora, string To, string CC)
        {
            try
            {
                bool Result = true;

                GetResultImportDOF(ref Result);
                if (!Result) throw new Exception();

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Finalizando proceso", MssgGral = "Defecografía General" });

                Send_Email_DOF(IdBitacora, ref Result, To, CC);
                if (!Result) throw new Exception();
            }
            catch (Exception)
            {
                HasError = true;
            }
            finally
            {
                if (HasError)
                    StopByError();
                else
                    Finish("Proceso Terminado");
            }
        }
        /// <summary>
        /// Refreshes CurrentTableNot, then mails the notifications log with the given id, and ends
        /// with StopByError or Finish.
        /// </summary>
        public virtual void SendMailNOTLN(int IdBitacora, string To, string CC)
        {
            try
            {
                bool Result = true;

                GetResultImportNotifications(ref Result);
                if (!Result) throw new Exception();

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Finalizando proceso", MssgGral = "Defecografía General" });

                Email_NOT(IdBitacora, ref Result, To, CC);
                if (!Result) throw new Exception();
            }
            catch (Exception)
            {
                HasError = true;
            }
            finally
            {
                if (HasError)
                    StopByError();
                else
                    Finish("Proceso Terminado");
            }
        }

        /// <summary>
        /// Compares the DOF web summary with the latest saved DOF log. It fires the two-row table
        /// with djc, the verdict with djd, then diq. The verdict is true, meaning out of date, when
        /// the web change time is later than the log end or when the two totals differ.
        /// </summary>
        public void GetLastResultDOF()
        {
            try
            {
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar artículos cargados", MssgGral = "Actualizando Fechas..." });

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL BAL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraDOFBAL();
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();
                ws.Timeout = -1;

                DataTable Web = ws.GetSummaryDetDownloadDOF();
                DataTable Header = ws.GetDownloadSummaryHeaderDOF();

                double Web_total = 0;
                double Web_detalles = 0;

                // The latest DOF record supplies the local side. Its detail counts are summed into
                // Web_total, and its FHA_FIN is the end time; a missing record gives 0 and
                // DateTime.MinValue.
                int Id = BAL.GetIdLastBitacora();
                CLS_BitacoraDOFInfo InfoDOFDatabase = BAL.GetEntityObject(Id);

                ////Tabla mostrar resultados
                ResultLastTable = new DataTable();
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "CONCEPTO", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "EN_SISTEMA", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "ACTUALIZACIÓN", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "MATCH", DataType = typeof(bool) });

                ////Total de registros en la tabla definitivos del sistema
                if (InfoDOFDatabase != null)
                    foreach (CLS_BitacoraDOFDETInfo item in InfoDOFDatabase.Detalles)
                        Web_total += item.TotalDescargados;

                ///Suma total de web
                if (Web != null)
                    if (Web.Rows.Count > 0)
                        foreach (DataRow item in Web.Rows)
                            Web_detalles += Convert.ToDouble(item["TOTAL_DESCARGADOS"]);

                // No header table or no header row gives DateTime.MinValue as the web time.
                DateTime LastDate = (Header != null ? (Header.Rows.Count > 0 ? Convert.ToDateTime(Header.Rows[0]["FHA_ULT_MODIF"]) : DateTime.MinValue) : DateTime.MinValue);
                DateTime InfoDOFDatabase_Fha_Fin = InfoDOFDatabase == null ? DateTime.MinValue : Convert.ToDateTime(InfoDOFDatabase.FHA_FIN);

                ///Fecha de ultima actualizacion de la base de datos local
                DataRow Row3 = ResultLastTable.NewRow();
                Row3["CONCEPTO"] = "Última fecha de actualización bitácora";
                // Times are shown with a two-digit year, a 12-hour clock and the AM/PM designator.
                // MATCH is left empty in both rows.
                Row3["EN_SISTEMA"] = LastDate.ToString("yy-MM-dd hh:mm:ss tt");
                Row3["ACTUALIZACIÓN"] = InfoDOFDatabase_Fha_Fin.ToString("yy-MM-dd hh:mm:ss tt");
                ResultLastTable.Rows.Add(Row3);

                ///Suma de registros de la tabla DOF
                DataRow Row4 = ResultLastTable.NewRow();
                Row4["CONCEPTO"] = "Número de registros evaluados";
                Row4["EN_SISTEMA"] = Web_detalles;
                Row4["ACTUALIZACIÓN"] = Web_total;
                ResultLastTable.Rows.Add(Row4);

                // Example: a web change one day after the log end gives TotalDays 1, which marks
                // the list out of date; equal times give 0.
                TimeSpan SpanSatA69 = LastDate - InfoDOFDatabase_Fha_Fin;

                double Sat69 = SpanSatA69.TotalDays;

                string msgVS = string.Empty;
                bool isCorrect = false;

                if (Sat69 > 0)
                    isCorrect = true;


                // The totals are compared as doubles; for example, web 500 against log 480 marks
                // the list out of date.
                if (Web_detalles != Web_total)
                    isCorrect = true;


                if (isCorrect)
                    msgVS += "Lista DOF Desactualizado";
                else
                    msgVS = "Sin cambios";

                

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djc, TableValue = ResultLastTable });

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djd, MssgGral = msgVS, BoolValue = isCorrect });
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                {    StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.diq });

            }
            catch (Exception ex)
            {
                // Unlike GetLastResultVs, a failure here is recorded and ends the process with
                // StopByError. When called from DownloadDOF, Finish still follows afterwards.
                AddError("Error al validar las fechas de avance Método(GetLastResultDOF) || " + ex.Message);
                StopByError();
            }
        }
        /// <summary>
        /// Same comparison as GetLastResultDOF, run over the notifications summary, the
        /// notifications header and the latest notifications log.
        /// </summary>
        public void GetLastResultNotifications()
        {
            try
            {
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.dff, MssgDet = "Validar artículos cargados", MssgGral = "Actualizando Fechas..." });

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL BAL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras.CLS_BitacoraNotificacionesBAL();
                    
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService ws = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA.ValidacionWebService();
                ws.Timeout = -1;

                DataTable Web = ws.GetSummaryDetDownloadNOT();
                DataTable Header = ws.GetDownloadSummaryHeaderNOT();

                double Web_total = 0;
                double Web_detalles = 0;

                int Id = BAL.GetIdLastBitacora();
                CLS_BitacoraNotificacionesInfo InfoDOFDatabase = BAL.GetEntityObject(Id);

                ////Tabla mostrar resultados
                ResultLastTable = new DataTable();
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "CONCEPTO", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "EN_SISTEMA", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "ACTUALIZACIÓN", DataType = typeof(string) });
                ResultLastTable.Columns.Add(new DataColumn() { ColumnName = "MATCH", DataType = typeof(bool) });

                ////Total de registros en la tabla de notificaciones del sistema
                if (InfoDOFDatabase != null)
                    foreach (CLS_BitacoraNotificacionesDETInfo item in InfoDOFDatabase.Detalles)
                        Web_total += item.TotalDescargados;

                ///Suma total de web
                if (Web != null)
                    if (Web.Rows.Count > 0)
                        foreach (DataRow item in Web.Rows)
                            Web_detalles += Convert.ToDouble(item["TOTAL_DESCARGADOS"]);

                DateTime LastDate = (Header != null ? (Header.Rows.Count > 0 ? Convert.ToDateTime(Header.Rows[0]["FHA_ULT_MODIF"]) : DateTime.MinValue) : DateTime.MinValue);
                DateTime InfoDOFDatabase_Fha_Fin = InfoDOFDatabase == null ? DateTime.MinValue : Convert.ToDateTime(InfoDOFDatabase.FHA_FIN);

                ///Fecha de ultima actualizacion de la base de datos local
                DataRow Row3 = ResultLastTable.NewRow();
                Row3["CONCEPTO"] = "Última fecha de actualización bitácora";
                Row3["EN_SISTEMA"] = LastDate.ToString("yy-MM-dd hh:mm:ss tt");
                Row3["ACTUALIZACIÓN"] = InfoDOFDatabase_Fha_Fin.ToString("yy-MM-dd hh:mm:ss tt");
                ResultLastTable.Rows.Add(Row3);

                ///Suma de registros de la tabla de notificaciones
                DataRow Row4 = ResultLastTable.NewRow();
                Row4["CONCEPTO"] = "Número de registros evaluados";
                Row4["EN_SISTEMA"] = Web_detalles;
                Row4["ACTUALIZACIÓN"] = Web_total;
                ResultLastTable.Rows.Add(Row4);

                string msgVS = string.Empty;
                bool isCorrect = false;

                TimeSpan SpanSatA69 = LastDate - InfoDOFDatabase_Fha_Fin;

                // A web change later than the log end, or totals that differ, marks the
                // notifications as out of date.
                if (SpanSatA69.TotalDays > 0)
                    isCorrect = true;


                if (Web_detalles != Web_total)
                    isCorrect = true;

                if (isCorrect)
                    msgVS += "Notificaciones Desactualizada";
                else
                    msgVS = "Sin cambios";


                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djc, TableValue = ResultLastTable });

                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.djd, MssgGral = msgVS, BoolValue = isCorrect });
                callback.FireEvent(new LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponseInfo()
                { StepCustom = LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundConstants.diq });
            }
            catch (Exception ex)
            {
                // As in GetLastResultDOF, the error is recorded and StopByError fires diq and dje;
                // DownloadNotifications still calls Finish after this.
                AddError("Error al validar las fechas de avance Método(GetLastResultNotifications) || " + ex.Message);
                StopByError();
            }
        }
        #endregion

      
    }
}
