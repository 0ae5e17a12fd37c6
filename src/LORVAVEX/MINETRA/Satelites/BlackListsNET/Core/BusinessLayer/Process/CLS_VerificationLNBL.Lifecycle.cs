using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Declarations, constructors, events and entry points of the verification process. A caller
    /// sets the verification settings (VerifyType, ArtType, StyleType, OriginType, RFCs, AutoSend,
    /// InvoiceMod, SaveInvoice, OriginVer) and then calls Start, StartTotal, StartTotalAV or
    /// VerifyNewRFCAndStatus. With LorvavexProcess.FORM the work runs on a background thread and
    /// reports through OnCallback; otherwise it runs on the calling thread and leaves its summary
    /// in strResult.
    /// </summary>
    public partial class CLS_VerificationLNBL
    {
        #region Custom Event and Declarations

        /// <summary>
        /// Process settings: FORM chooses a background thread with forwarded events, and SERVER0
        /// chooses whether a Server0 client is created.
        /// </summary>
        private CLS_LorvavexProcess_Info lorvavexProcess;

        /// <summary>
        /// Written only through the OnCallback accessors and invoked only from RaiseCallback.
        /// </summary>
        private Callback callbackHandler;

        /// <summary>
        /// Assigned by SetThread in every constructor, before anything can fire an event.
        /// </summary>
        protected CLS_BackgroundCallBack callback;

        #endregion

        #region Properties

        /// <summary>
        /// Read by the Server0 activity reply (OnResponseRequested), so each step updates them
        /// before it starts.
        /// </summary>
        public String DescripcionPaso = string.Empty;
        public String NumeroPaso = string.Empty;

        /// <summary>
        /// Id of the Server0 process. It is handed to every CLS_DownloadBL this class creates.
        /// </summary>
        public String IDProcess_SZ = string.Empty;

        /// <summary>
        /// Name of the corporate configuration file (Data\procnasa.xml), as CLS_VerificationDAL
        /// reads it.
        /// </summary>
        public String InfoFile = "procnasa";

        public virtual CLS_LorvavexProcess_Info LorvavexProcess { get => lorvavexProcess; set => lorvavexProcess = value; }

        private CLS_ServerZeroClient s0Client;
        public virtual CLS_ServerZeroClient S0Client { get => s0Client; set => s0Client = value; }

        private List<string> errorList;
        public List<string> ErrorList { get => errorList; set => errorList = value; }

        private string result;
        public string strResult { get => result; set => result = value; }

        /// <summary>
        /// Set by AddError and StopByError and never cleared, so an instance reused for a second
        /// run keeps the earlier failure.
        /// </summary>
        private bool hasError;
        public virtual bool HasError { get => hasError; set => hasError = value; }

        #region Verification settings
        public CLS_Enums_Info.VerificationType VerifyType { get; set; }
        public CLS_Enums_Info.ArticleType ArtType { get; set; }
        public CLS_Enums_Info.GeneralOrIndividual StyleType { get; set; }
        public CLS_Enums_Info.OriginType OriginType { get; set; }
        public CLS_Enums_Info.OriginVerification OriginVer { get; set; }
        public CLS_Enums_Info.InvoicesModule InvoiceMod { get; set; }
        public CLS_Enums_Info.SaveInvoiceTotals SaveInvoice { get; set; }

        /// <summary>
        /// Comma-separated RFCs checked by an Individual verification.
        /// </summary>
        public string RFCs { get; set; }

        /// <summary>
        /// Defaults to false, in which case the verification methods send no mail.
        /// </summary>
        public bool AutoSend { get; set; }

        /// <summary>
        /// Sends the results of a web-service verification in one file.
        /// </summary>
        public bool AllInOneFile { get; set; }
        #endregion

        /// <summary>
        /// Id of the verification log record of the current run.
        /// </summary>
        public int BitacoraId { get; set; }

        /// <summary>
        /// Raised when a concentrated report could not register or send, so the summary reports
        /// "NO Enviado".
        /// </summary>
        public bool ss { get; set; }

        /// <summary>
        /// The system database of the project selected now. It is read on each use, because
        /// VerifySelectProject switches GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get => LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString; }

        private CLS_VerificationDAL verificationDAL;
        public CLS_VerificationDAL VerificationDAL
        {
            get
            {
                if (verificationDAL == null)
                    verificationDAL = new CLS_VerificationDAL() { ConnectionString = ConnectionString };
                return verificationDAL;
            }
        }

        #region Result tables
        public DataTable dtResultGeneral;
        public DataTable dtResultIndividual;
        public DataTable dtResumenGeneral;
        public DataTable dtResumenIndividual;
        public DataTable dtResultDOFGeneral;
        public DataTable dtResultDOFIndividual;
        public DataTable dtResultNotifGeneral;
        public DataTable dtResultNotifIndividual;
        public DataTable dtResultNewRFCSAT;
        public DataTable dtResultNewRFCDOF;
        public DataTable dtResultNewRFCNOT;
        #endregion

        #region Concentrated report
        public string PathLORVAVEX { get; set; }
        public string DBConcentrador { get; set; }
        public string StringConectionConcentrador { get; set; }
        public DataTable dtConcentrado { get; set; }
        public DataTable dtConcentradoT { get; set; }
        public DataTable DT_Result { get; set; }
        public DataTable DT_ResultT { get; set; }
        public DataTable DT_Result_Bitacora { get; set; }
        public DataTable DT_Result_Concentrado { get; set; }
        public DataTable DT_Result_ConcentradoT { get; set; }
        public DataTable DT_Result_ConcentradoBitacora { get; set; }
        public DataTable DtFacturasConcentradoT { get; set; }

        private DataSet dsConcentrado = new DataSet();
        public DataSet DsConcentrado { get => dsConcentrado; set => dsConcentrado = value; }
        private DataSet dsFacturas = new DataSet();
        public DataSet DsFacturas { get => dsFacturas; set => dsFacturas = value; }
        public DataSet DsConcentradoT { get; set; }
        public DataSet DsFacturasT { get; set; }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// With an empty id the process gets PROCESSID "1" and SERVER0 false, so no Server0
        /// connection is attempted.
        /// </summary>
        public CLS_VerificationLNBL()
            : this(String.Empty)
        {
        }

        /// <summary>
        /// A non-empty id turns SERVER0 on and becomes the process id.
        /// </summary>
        public CLS_VerificationLNBL(String IDProcess)
        {
            GetProcess(IDProcess);
            SetThread();
            ConnectToServer0();
            IDProcess_SZ = IDProcess;
        }

        /// <summary>
        /// The given settings are copied field by field. A non-empty IDProcess overrides PROCESSID
        /// and forces SERVER0 on.
        /// </summary>
        public CLS_VerificationLNBL(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            SetProcess(_LorvavexProcess, IDProcess);
            SetThread();
            ConnectToServer0();
            IDProcess_SZ = IDProcess;
        }
        #endregion

        #region Custom Events Methods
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
        /// Hands one progress report to the subscribers of OnCallback.
        /// </summary>
        private void RaiseCallback(object sender, CLS_BackgroundResponseInfo e)
        {
            Callback handler = callbackHandler;
            if (handler != null)
                handler(sender, e);
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Connects only when SERVER0 is set, to the address of the process settings. Any failure
        /// is recorded and ends the run through StopByError.
        /// </summary>
        public virtual void ConnectToServer0()
        {
            try
            {
                if (LorvavexProcess != null && LorvavexProcess.SERVER0)
                {
                    CLS_ServerZeroClient.Client_Info Client = new CLS_ServerZeroClient.Client_Info();

                    Client.Id = LorvavexProcess.PROCESSID;
                    Client.Module = LorvavexProcess.MODULE;
                    Client.Name = LorvavexProcess.NAME;
                    Client.Description = LorvavexProcess.DESCRIPTION;

                    S0Client = new CLS_ServerZeroClient(Client);
                    S0Client.OnServerZeroConnection += SetLanguage;
                    S0Client.OnResquest += OnResponseRequested;
                    S0Client.Connect(LorvavexProcess.SERVER0IP, LorvavexProcess.SERVER0PORT, 1000);
                }
            }
            catch (Exception ex)
            {
                AddError("CLS_VerificationLNBL-ConnectToServer0 || " + ex.Message);
                StopByError();
            }
        }

        /// <summary>
        /// Builds the default process settings only if none exist yet.
        /// </summary>
        public virtual void GetProcess(string IDProcess)
        {
            if (LorvavexProcess == null)
            {
                LorvavexProcess = new CLS_LorvavexProcess_Info
                {
                    Id = 1,
                    PROCESSID = String.IsNullOrEmpty(IDProcess) ? "1" : IDProcess,
                    MODULE = "BlackListsNet",
                    NAME = "Verificación de Listas Negras",
                    DESCRIPTION = "",
                    ISAUTO = true,
                    SERVER0 = !String.IsNullOrEmpty(IDProcess),
                    FORM = false,
                    SERVER0IP = "127.0.0.1",
                    SERVER0PORT = 3578,
                };
            }
        }

        /// <summary>
        /// A null _LorvavexProcess leaves the default settings, and IDProcess then only names the
        /// process.
        /// </summary>
        public virtual void SetProcess(CLS_LorvavexProcess_Info _LorvavexProcess, string IDProcess)
        {
            if (_LorvavexProcess == null)
            {
                GetProcess(IDProcess);
                return;
            }

            LorvavexProcess = new CLS_LorvavexProcess_Info
            {
                Id = _LorvavexProcess.Id,
                PROCESSID = String.IsNullOrEmpty(IDProcess) ? _LorvavexProcess.PROCESSID : IDProcess,
                MODULE = _LorvavexProcess.MODULE,
                NAME = _LorvavexProcess.NAME,
                DESCRIPTION = _LorvavexProcess.DESCRIPTION,
                ISAUTO = _LorvavexProcess.ISAUTO,
                SERVER0 = String.IsNullOrEmpty(IDProcess) ? _LorvavexProcess.SERVER0 : true,
                FORM = _LorvavexProcess.FORM,
                SERVER0IP = _LorvavexProcess.SERVER0IP,
                SERVER0PORT = _LorvavexProcess.SERVER0PORT,
            };
        }

        /// <summary>
        /// Creates the callback object and forwards its reports through Sr_ProgressCallback.
        /// </summary>
        public virtual void SetThread()
        {
            callback = new CLS_BackgroundCallBack();
            callback.GralCallBack += new EventHandler<CLS_BackgroundResponse>(Sr_ProgressCallback);
        }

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

        public virtual void SetWithForm(bool _WithForm)
        {
            if (LorvavexProcess != null)
                LorvavexProcess.FORM = _WithForm;
        }

        /// <summary>
        /// Creates the list on first use. Every recorded error also sets HasError.
        /// </summary>
        public virtual void AddError(string _error)
        {
            if (ErrorList == null)
                ErrorList = new List<string>();

            ErrorList.Add(_error);

            HasError = true;
        }

        /// <summary>
        /// Ends a run that failed: disconnects from Server0 and fires the closing step and then the
        /// error step, which carries every recorded error.
        /// </summary>
        public virtual void StopByError()
        {
            if (ErrorList == null)
                ErrorList = new List<string>();

            HasError = true;

            if (S0Client != null && LorvavexProcess != null && LorvavexProcess.SERVER0)
                S0Client.Disconnect();

            callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = CLS_BackgroundConstants.diq });
            callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = CLS_BackgroundConstants.dje, MssgGral = string.Concat(ErrorList) });
        }

        /// <summary>
        /// Ends a run quietly: disconnects from Server0 and fires only the closing step.
        /// </summary>
        public virtual void Finish()
        {
            if (S0Client != null && LorvavexProcess != null && LorvavexProcess.SERVER0)
                S0Client.Disconnect();

            callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = CLS_BackgroundConstants.diq });
        }

        /// <summary>
        /// Ends a run that succeeded: the closing step and then the message for the user.
        /// </summary>
        public virtual void Finish(string _mssg)
        {
            Finish();
            callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = CLS_BackgroundConstants.mqy, MssgGral = _mssg });
        }

        /// <summary>
        /// The summary a job hands back to the job server, in the form CLS_Execute.CreateResponse
        /// reads: process id | ok | description | log id and six more fields. A failed run is
        /// wrapped in ERROR tags and carries the recorded errors (or, when a step stopped without
        /// recording one, a general message) as its description.
        /// </summary>
        private string BuildResult(string _mssg)
        {
            string errors = ErrorList == null ? string.Empty : string.Concat(ErrorList);
            string description = (HasError ? (string.IsNullOrEmpty(errors) ? "El proceso se detuvo por un error." : errors) : _mssg).Replace("|", "/");
            string response = string.Format("{0}|{1}|{2}|{3}|0|0|0|0|0|0", IDProcess_SZ, HasError ? "false" : "true", description, BitacoraId);

            return HasError ? "<ERROR>" + response + "</ERROR>" : response;
        }

        /// <summary>
        /// Runs the verification chosen by the settings (Verify). With FORM it runs on the thread
        /// handed to callback.RunMethod; otherwise it runs inline and strResult summarises it.
        /// </summary>
        public virtual void Start()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(ProcessVerify));
                else
                {
                    ProcessVerify();
                    strResult = BuildResult("Verificación finalizada.");
                }
            }
        }

        /// <summary>
        /// As Start, with the invoice totals of the verified RFCs (VerifyTotal).
        /// </summary>
        public virtual void StartTotal()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(ProcessVerifyTotal));
                else
                {
                    ProcessVerifyTotal();
                    strResult = BuildResult("Verificación con totales finalizada.");
                }
            }
        }

        /// <summary>
        /// As Start, with the invoice totals of the virtual assistant (VerifyTotalAV).
        /// </summary>
        public virtual void StartTotalAV()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(ProcessVerifyTotalAV));
                else
                {
                    ProcessVerifyTotalAV();
                    strResult = BuildResult("Verificación con totales finalizada.");
                }
            }
        }

        /// <summary>
        /// Runs the new-RFC monitor (VerifyNewRFC), which stores the RFCs that are new or changed
        /// today and, with AutoSend, sends them.
        /// </summary>
        public virtual void VerifyNewRFCAndStatus()
        {
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                    callback.RunMethod(new Thread(ProcessVerifyNewRFC));
                else
                {
                    ProcessVerifyNewRFC();
                    int found = (dtResultNewRFCSAT == null ? 0 : dtResultNewRFCSAT.Rows.Count)
                              + (dtResultNewRFCDOF == null ? 0 : dtResultNewRFCDOF.Rows.Count)
                              + (dtResultNewRFCNOT == null ? 0 : dtResultNewRFCNOT.Rows.Count);
                    strResult = BuildResult(string.Format("RFC nuevos o con cambio de estatus: {0}", found));
                }
            }
        }
        /// <summary>
        /// Sends one table of new RFCs of the article (the SAT list) with no DOF or notification
        /// rows, as SendResultNewRFC with three tables does.
        /// </summary>
        public virtual void SendResultNewRFC(CLS_Enums_Info.ArticleType _ArtType, DataTable _dt, string EmailTo, string EmailCC)
        {
            SendResultNewRFC(_ArtType, _dt, new DataTable(), new DataTable(), EmailTo, EmailCC);
        }
        #endregion

        #region Thread targets (FORM)
        private void VerifyA69IndividualMX(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, SaveInvoiceV, InvoiceModule, AllInOneFile);
        }

        private void VerfyA69GeneralMX(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, SaveInvoiceV, InvoiceModule, AllInOneFile);
        }

        private void VerifyA69BGeneralMX(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            ValidateGeneralArticulo69B_ByList(Origen, TipoVerificacion, SaveInvoiceV, InvoiceModule, AllInOneFile);
        }

        private void VerifyA69BIndividualMX(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            ValidateIndividualArticulo69B(Origen, RFCs, TipoVerificacion, SaveInvoiceV, InvoiceModule, AllInOneFile);
        }

        private void SendMail(int IdBitacora, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dt, string EmailTo, string EmailCC)
        {
            SendMailArticle69(IdBitacora, CurrentArticle, dt, EmailTo, EmailCC);
        }

        private void ReporteAcuseVerificacion(DataTable dt, CLS_Enums_Info.ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            AcuseVerificacionArticulo(dt, CurrentArticle, TempGridCheckMark, FechaVerificacion);
        }

        private void SendMailConcentradoMX(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.ConcentratedReport Detalles, CLS_Enums_Info.InvoicesModule Modulo, DataSet DSFact, DataSet DsConRFC, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, string EmailTo, string EmailCC, CLS_Enums_Info.SendForm SendForm)
        {
            SendMailConcentradoLN(Article, Detalles, Modulo, DSFact, DsConRFC, SendMail, DeleteFile, EmailTo, EmailCC, SendForm);
        }

        private void ReporteConcentradoXDivisionMX(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.ConcentratedReport Detalles, CLS_Enums_Info.InvoicesModule Modulo, DataTable DT, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, CLS_Enums_Info.OriginType OriginType, CLS_Enums_Info.TotalInvoices Totalfacturas)
        {
            ReporteConcentradoXDivisionLN(Article, Detalles, Modulo, DT, SendMail, DeleteFile, OriginType, Totalfacturas);
        }

        private void ReporteConcentradoXDivisionMX2(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Modulo, DataTable DT, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, CLS_Enums_Info.OriginType OriginType, SqlConnection _Connection)
        {
            ReporteConcentradoXDivisionTLN(Article, Modulo, DT, SendMail, DeleteFile, OriginType, _Connection);
        }

        private void BitacoraConxDivisionesTN(CLS_Enums_Info.ArticleType Article, DataTable DT)
        {
            BitacoraConcentradoXDivisionLN(Article, DT);
        }

        private void BitacoraConcentradoLNDefaultTN(CLS_Enums_Info.ArticleType Article, DataTable DT)
        {
            BitacoraConcentradoLN2Default(Article, DT);
        }

        private void LoadEmpresasByDivisionTN()
        {
            LoadEmpresasByDivisionLN();
        }
        #endregion

        #region New RFC and DOF lists
        /// <summary>
        /// The general DOF 69-B grid. Returns null with _result false on an exception.
        /// </summary>
        public DataTable LoadGridDOFGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                DOF.CLS_RFCDOF69BBAL ObjDOF69B = new DOF.CLS_RFCDOF69BBAL();
                DataTable DtGrid = ObjDOF69B.LoadGridDOFGeneralA69B(Origen, Verificar, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al cargar el grid general del DOF.\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// The RFCs of the general list of the article that are new or changed today.
        /// </summary>
        private DataTable NEWRFC_General(CLS_Enums_Info.ArticleType Article)
        {
            return NEWRFC_SAT(Article);
        }

        /// <summary>
        /// Rows of the RFCArticulo69 book added or changed today, named as the new-RFC log and mail
        /// read them (ConstanteCampos.NombreCampoSAT; the 69 list has no 69-B situation).
        /// </summary>
        private DataTable GetNewRFCArticulo69()
        {
            string table = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA() { ConnectionString = ConnectionString }.GetHeaderTableName("RFCArticulo69");
            string Query = "SELECT A.FECHAPUBLICACION AS " + ConstanteCampos.NombreCampoSAT.FechaDof +
                           ", A.FECHAINICIAL AS " + ConstanteCampos.NombreCampoSAT.FechaCertificacion +
                           ", COALESCE(A.FHA_CAMBIO, A.FHA_ALTA) AS " + ConstanteCampos.NombreCampoSAT.FechaUltimaActualizacion +
                           ", A.RFC AS " + ConstanteCampos.NombreCampoSAT.RFC +
                           ", A.RAZONSOCIAL AS " + ConstanteCampos.NombreCampoSAT.NombreRazonSocial +
                           ", A.TIPO AS " + ConstanteCampos.NombreCampoSAT.SituacionContribuyente +
                           ", CAST('' AS VARCHAR(50)) AS Situacio_Contribuyente_69B" +
                           ", A.ESTATUSINVESTIGACION AS " + ConstanteCampos.NombreCampoSAT.Situacion +
                           " FROM [" + table + "] A " +
                           "WHERE A.NUM_DOC > 0 AND (CAST(A.FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(A.FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            return SqlHelper.ExecuteDatatable(Query, ConnectionString);
        }

        /// <summary>
        /// Rows of the RFCArticulo69B book added or changed today, named as GetNewRFCArticulo69
        /// names them; TIPO is the 69-B situation (presunto, definitivo …).
        /// </summary>
        private DataTable GetNewRFCArticulo69B()
        {
            string table = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA() { ConnectionString = ConnectionString }.GetHeaderTableName("RFCArticulo69B");
            string Query = "SELECT A.FECHADOFPRESUNTO AS " + ConstanteCampos.NombreCampoSAT.FechaDof +
                           ", A.FECHASATPRESUNTO AS " + ConstanteCampos.NombreCampoSAT.FechaCertificacion +
                           ", COALESCE(A.FHA_CAMBIO, A.FHA_ALTA) AS " + ConstanteCampos.NombreCampoSAT.FechaUltimaActualizacion +
                           ", A.RFC AS " + ConstanteCampos.NombreCampoSAT.RFC +
                           ", A.RAZONSOCIAL AS " + ConstanteCampos.NombreCampoSAT.NombreRazonSocial +
                           ", A.TIPO AS " + ConstanteCampos.NombreCampoSAT.SituacionContribuyente +
                           ", A.TIPO AS Situacio_Contribuyente_69B" +
                           ", A.ESTATUSINVESTIGACION AS " + ConstanteCampos.NombreCampoSAT.Situacion +
                           " FROM [" + table + "] A " +
                           "WHERE A.NUM_DOC > 0 AND (CAST(A.FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(A.FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            return SqlHelper.ExecuteDatatable(Query, ConnectionString);
        }
        #endregion

        #region RFCs from the invoices (GuardaTa / AuditaNET)
        /// <summary>
        /// Adds to the general lists the counterparts of the company's invoices that are not there
        /// yet: the issuers of received invoices to Proveedores, the receivers of issued invoices
        /// to Clientes.
        /// </summary>
        private void AddRFCToGeneralFromCloud()
        {
            LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA Maestra = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA() { ConnectionString = ConnectionString };
            string Proveedores = Maestra.GetHeaderTableName("Proveedores");
            string Clientes = Maestra.GetHeaderTableName("Clientes");

            AddRFCFromInvoices(Proveedores, "rfcemisorsat", "rfcRECEPTORSAT");
            AddRFCFromInvoices(Clientes, "rfcRECEPTORSAT", "rfcemisorsat");
        }

        /// <summary>
        /// Adds to the individual list (Otros) every counterpart of the company's invoices that is
        /// not there yet.
        /// </summary>
        private void AddRFCToIndividualFromCloud()
        {
            string Otros = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA() { ConnectionString = ConnectionString }.GetHeaderTableName("Otros");

            AddRFCFromInvoices(Otros, "rfcemisorsat", "rfcRECEPTORSAT");
            AddRFCFromInvoices(Otros, "rfcRECEPTORSAT", "rfcemisorsat");
        }

        /// <summary>
        /// Inserts into the book table the distinct RFCs of column rfcColumn of gMaestraSat whose
        /// invoice has the company on the other side (companyColumn) and that the table lacks.
        /// </summary>
        private void AddRFCFromInvoices(string table, string rfcColumn, string companyColumn)
        {
            if (string.IsNullOrEmpty(table))
                throw new Exception("No existe el libro de destino de los RFC.");

            string Query = "INSERT INTO [" + table + "] (RFC) " +
                           "SELECT DISTINCT UPPER(G." + rfcColumn + ") FROM gMaestraSat G " +
                           "WHERE UPPER(G." + companyColumn + ") = UPPER(@RfcCompania) " +
                           "AND ISNULL(G." + rfcColumn + ", '') <> '' AND UPPER(G." + rfcColumn + ") <> UPPER(@RfcCompania) " +
                           "AND NOT EXISTS (SELECT 1 FROM [" + table + "] L WHERE UPPER(L.RFC) = UPPER(G." + rfcColumn + "))";

            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks.CLS_CompaniaInfo Compania = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL().GetCompaniaInfo();
            if (Compania == null)
                throw new Exception("No existe la información de la compañía.");

            try
            {
                using (SqlConnection Connection = new SqlConnection(ConnectionString))
                using (SqlCommand Command = new SqlCommand(Query, Connection))
                {
                    Command.Parameters.AddWithValue("@RfcCompania", Compania.Rfc ?? string.Empty);
                    Connection.Open();
                    Command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // UnificarComprobantesGM stops the run without a message of its own.
                AddError(string.Format("Error al agregar los RFC de los comprobantes a {0}: {1}", table, ex.Message));
                throw;
            }
        }
        #endregion
    }
}
