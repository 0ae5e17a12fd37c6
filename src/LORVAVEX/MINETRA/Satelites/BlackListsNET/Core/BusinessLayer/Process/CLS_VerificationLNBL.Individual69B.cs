/*
 * Runs an individual Article 69-B verification as one background job and reports its progress,
 * grids and log id through callback events. Each public method opens its own SqlConnection and
 * saves an initial log record. It then runs a fixed chain of steps: download the SAT list, load it
 * into the book, run the validation procedure, and hand the per-RFC work to a
 * ValidateIndividualArticulo69B overload that shares the connection and log id. Totals are then
 * calculated, saved to the log and pushed to the UI. Each step records NumeroPaso and
 * DescripcionPaso first and signals failure through a ref bool, which is turned into a thrown
 * exception so the catch calls StopByError. The finally block always deletes the temporary data,
 * closes the connection and publishes the log id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.BackgroundTask;

using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification.CLS_VerificationDAL;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.PROCNASA.DataAccess;
using System.Linq;
using System.Data.SqlTypes;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {

        #region old methods

        /// <summary>
        /// Delegates to a new CLS_Articulo69BAL and reports success through _result instead of
        /// throwing. On any exception it returns null, sets _result to false and appends an error,
        /// so callers must check _result before using the table. The connection is passed through
        /// as it is and is never reassigned here.
        /// </summary>
        public DataTable LoadGridGeneralA69TotalAV(LoadType Verificar, VerificationType TipoVerificacion, OriginType Origen, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL BAL = new CLS_Articulo69BAL();
                DataTable dtResult = BAL.LoadGridGeneralA69TotalAV(Verificar, TipoVerificacion, Origen, Connection);
                // Set only after the load returns, so a true value always comes with a real table.
                _result = true;
                return dtResult;
            }
            catch (Exception ex)
            {
                _result = false;
                // Only the exception's message text goes into the error list.
                AddError(String.Format("Problemas para obtener los datos para la carga del grid Resultado Verificación 69-B. Detalles: {0}", ex.Message));
                return null;
            }
        }

        #endregion

        #region New Methodos
        #region SendResult
        /// <summary>
        /// The shorter variant: it downloads and validates only the Article 69-B list, with no DOF
        /// or notification lists. It then loads the totals grid filtered by the Id that the
        /// overload returns. The connection open and the initial log save run before the try, so an
        /// exception from either goes straight to the caller without StopByError,
        /// DeleteDatatableTemp69B or the DatosBitacora event.
        /// </summary>
        public virtual void ValidateIndividualArticulo69BTotal(OriginType Origen, string RFCs, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            // Built with IDProcess_SZ. Its ErrorList collects the download and book-load errors
            // that are copied into this class's errors whenever one of its steps fails.
            CLS_DownloadBL BAL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL  _verificationBAL = new CLS_VerificationBAL();

            string JsonMessage = string.Empty;
            SqlConnection SqlConn = new SqlConnection(ConnectionString);
            SqlConn.Open();
            // Doubled braces are literal braces in String.Format, so only {0} to {6} are replaced,
            // each by one part of the current time. The same string goes to every log save and to
            // the overload, so all entries of one run carry the same header.
            JsonMessage = string.Format("{{\"Date\": {{\"Year\":{0}, \"Month\":{1},\"Day\":{2},\"Hour\":{3},\"Minute\":{4},\"Second\":{5},\"Millisecond\":{6}}},\"ApplicationName\":\"Back-End\",\"Process\":\"Proceso de Verificacion\", \"Message\":\"Inicio de Errores del Metyodo\",\"Class\":\"CLS_VerificationLNBL\"}}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second, System.DateTime.Now.Millisecond);
            // The step number and description are set before each step runs, so when control
            // reaches the catch they still name the step that failed.
            NumeroPaso = "001";
            DescripcionPaso = "Guardando Bitacora Inicial";

            // Saving with id 0 creates the log record and returns its id. That id is kept in
            // BitacoraId and passed back later so the totals update the same record.
            BitacoraId = _verificationBAL.GuardarBitacoraVerificacion(0, string.Empty, "W", ArticleType.Articulo69B, null, 0, null, OriginVer, false, JsonMessage);

            #region some gral 69B
            try
            {
                // Filled from the overload's return value and used as the filter for the totals
                // grid.
                string Id = string.Empty;
                bool _result = true;

                NumeroPaso = "002";
                DescripcionPaso = "Descargando las versiones públicas del SAT que contiene información del Artículo 69-B y Artículo 69-B BIS de CFF";
                // getMessageBySteps events only update the progress text. MssgDet changes per
                // step, while MssgGral stays the same throughout.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Un momento por favor, nos encontramos con el SAT descargando la información pública del Artículo 69-B - Presuntos.", MssgGral = "Descargando listados SAT" });
                // The return value is ignored here; only _result is checked.
                BAL.DownloadLayout(CLS_DownloadBL.ListType.Art69B, ref _result);
                if (_result == false)
                {
                    // The download errors are copied first because the bare exception thrown next
                    // carries no details of its own. It exists only to jump to the catch and
                    // StopByError.
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }

                NumeroPaso = "003";
                DescripcionPaso = "Realizando Proceso de Carga al Libro";

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "En breves momentos se realizará la carga del Libro.", MssgGral = "Descargando listados SAT" });
                // Loads the downloaded data into the book; the fixed string argument is passed
                // exactly as it is.
                BAL.ValidateBookArticulos69And69B("L_20190628_200", ref _result);
                if (_result == false)
                {
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }
                
                NumeroPaso = "004";
                DescripcionPaso = "Validando Información";
                // Runs the database validation after the book load, using the same fixed argument.
                BAL.ValidateStoreProcedure("L_20190628_200", ref _result);
                if (_result == false)
                {
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }
                
                NumeroPaso = "008";
                DescripcionPaso = "Validando Información";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Actuamente estamos validando la información que nos ha entregado para la verificación de Artículo 69-B.", MssgGral = "Descargando listados SAT" });
                // Shares the open connection and this run's log id. No errors are copied here on
                // failure; only _result is checked.
                Id = ValidateIndividualArticulo69B(Origen, RFCs, TipoVerificacion, ref _result, ref SqlConn, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, JsonMessage);
                if (_result == false)
                {
                    throw new Exception();
                }

                DescripcionPaso = "Calculando e insertando totales";
                NumeroPaso = "039";
                DescripcionPaso = "Lanzando el proceso final";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "En instantes finalizaremos con el proceso de Validación del Artículo 69-B.", MssgGral = "Descargando listados SAT" });

                // The field still holds the grid from any earlier run, so it is disposed before
                // being replaced.
                if (dtResultIndividual != null)
                    dtResultIndividual.Dispose();
                // Unlike the longer method, this grid is filtered by the Id that the validation
                // returned.
                dtResultIndividual = LoadGridIndividualA69BTotal(Origen, LoadType.CargarGridVericacion, TipoVerificacion, Id, ref _result, ref SqlConn);
                if (_result == false)
                {
                    throw new Exception();
                }
                
                // Hands the finished table to the UI.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "GridViewUpdate", TableValue = dtResultIndividual });

                NumeroPaso = "042";
                DescripcionPaso = "Obteniendo Última vez que se realizó la verificación";
                // Gets the text for the last verification time, which is then sent as the
                // UltimaVerifiacion event.
                string _message = UltimaVerificacion(ArticleType.Articulo69B, ref _result);
                if (_result == false)
                {
                    throw new Exception();
                }
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "UltimaVerifiacion", StrValue = _message });

                // Neither this call nor the log update below has its own try, so an exception from
                // either goes to the outer catch without an added error message.
                DataTable dtResultTotalsRFC = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, GeneralOrIndividual.Individual, SqlConn);
                // Updates the record created at the start, found by BitacoraId, with the totals
                // table.
                _verificationBAL.GuardarBitacoraVerificacion(0, "36", "W", ArticleType.Articulo69B, dtResultTotalsRFC, BitacoraId, null, OriginVer, false, JsonMessage);

                // Sending is optional; this variant always passes false for the single-file flag.
                if (AutoSend)
                {
                    NumeroPaso = "044";
                    DescripcionPaso = "Preparando archivos de envío";
                    SendResult(false);
                }

                // Reached only when every step above has succeeded.
                Finish("Fecha y hora actualización:");
            }
            catch (Exception )
            {
                // The exception object is discarded; the details a failed step leaves are whatever
                // it added to the error list.
                StopByError();
            }
            finally
            {
                // Runs on both success and failure, after the catch.
                DeleteDatatableTemp69B();
                SqlConn.Close();
                // Fired after the connection closes, so the UI gets the log id even when the run
                // failed.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "DatosBitacora", IntValue = BitacoraId });
            }
            #endregion
        }
        #endregion

        #region ValidateIndividualArticulo69B
        /// <summary>
        /// Validacion del articulo 69 de manera individual
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="RFCs"></param>
        /// <param name="TipoVerificacion"></param>
        /// <param name="AllInOneFile"></param>
        public virtual void ValidateIndividualArticulo69B(OriginType Origen, string RFCs, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, bool AllInOneFile = false)
        { 
            CLS_DownloadBL BAL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();
            CLS_VerificationDOFBL _verificationDOFBAL = new CLS_VerificationDOFBL();
            CLS_VerificationNotificationsBL _verificationNotBAL = new CLS_VerificationNotificationsBL();

            string JsonMessage = string.Empty;
            int BitacoraDOF = 0; int BitacoraNot = 0;
            SqlConnection SqlConn = new SqlConnection(ConnectionString);
            SqlConn.Open();

            JsonMessage = string.Format("{{\"Date\": {{\"Year\":{0}, \"Month\":{1},\"Day\":{2},\"Hour\":{3},\"Minute\":{4},\"Second\":{5},\"Millisecond\":{6}}},\"ApplicationName\":\"Back-End\",\"Process\":\"Proceso de Verificacion\", \"Message\":\"Inicio de Errores del Metyodo\",\"Class\":\"CLS_VerificationLNBL\"}}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second, System.DateTime.Now.Millisecond);
            NumeroPaso = "001";
            DescripcionPaso = "Guardando Bitacora Inicial";

            BitacoraId = _verificationBAL.GuardarBitacoraVerificacion(0, string.Empty, "W", ArticleType.Articulo69B, null, 0, null, OriginVer, false, JsonMessage);

            try
            {
                // The totals tables start empty and are replaced by each CalculateTotalsCheck
                // result.
                DataTable dtResultTotalsRFC = new DataTable();
                DataTable dtResultTotalsDOF = new DataTable();
                DataTable dtResultTotalsNot = new DataTable();
                bool _result = true;
                string _message = String.Empty;
                string lastData = String.Empty;
                string add = String.Empty;
                string and = String.Empty;

                NumeroPaso = "002";
                DescripcionPaso = "Descargando las versiones públicas del SAT que contiene información del Artículo 69-B";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Un momento por favor, nos encontramos con el SAT descargando la información pública del Artículo 69-B - Presuntos.", MssgGral = "Descargando listados SAT" });
                // The returned value is kept so ValidateBookLN can load this same download.
                lastData = BAL.DownloadLayout(CLS_DownloadBL.ListType.Art69B, ref _result);

                if (_result == false)
                {
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }
                
                if(OriginVer == OriginVerification.Todos)
                {
                    NumeroPaso = "006";
                    DescripcionPaso = "Descargando las versiones públicas del SAT que contiene información del DOF Artículo 69-B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Un momento por favor, nos encontramos con el SAT descargando la información pública del DOF Artículo 69-B - Definitivos.", MssgGral = "Descargando listados SAT" });
                    add = BAL.DownloadLayoutDOF(CLS_DownloadBL.ListType.Art69B, ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }

                    NumeroPaso = "007";
                    DescripcionPaso = "Descargando las versiones publicas del SAT que contiene información de las Notificaciones Artículo 69-B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Un momento por favor, nos encontramos con el SAT descargando la información pública de las Notificaciones del Artículo 69-B.", MssgGral = "Descargando listados SAT" });
                    and = BAL.DownloadLayoutNotifications(CLS_DownloadBL.ListType.Art69B, ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }
                }

                NumeroPaso = "003";
                DescripcionPaso = "Realizando Proceso de Carga al Libro";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "En breves momentos se realizará la carga del Libro.", MssgGral = "Descargando listados SAT" });
                BAL.ValidateBookArticulos69And69B("L_20190628_200", ref _result);
                
                if (_result == false)
                {
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Carga de datos realizada al Libro.", MssgGral = "Descargando listados SAT" });
                // Runs after the general book load, with the Article 69-B download and "RFC" as
                // the key. On failure nothing is copied from ErrorList; only _result is checked.
                BAL.ValidateBookLN(lastData, "RFC", ref _result); 
                
                if (_result == false)
                {
                    throw new Exception();
                }

                // Repeats the book load and ValidateBookLN once for the DOF download and once for
                // the notifications download, in that order.
                if (OriginVer == OriginVerification.Todos)
                { 
                    NumeroPaso = "010";
                    DescripcionPaso = "Realizando Proceso de Carga al Libro DOF";

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Estamos cargando información de manera local", MssgGral = "Descargando listados SAT" });
                    BAL.ValidateBookArticulos69And69B("L_20190628_200", ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Estamos terminando con la cargar de manera local", MssgGral = "Descargando listados SAT" });
                    BAL.ValidateBookLN(add, "RFC", ref _result);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    NumeroPaso = "011";
                    DescripcionPaso = "Realizando Proceso de Carga al Libro Notificaciones DOF";

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Estamos cargando información de manera Local", MssgGral = "Descargando listados SAT" });
                    BAL.ValidateBookArticulos69And69B("L_20190628_200", ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Estamos terminando la carga de manera local", MssgGral = "Descargando listados SAT" });
                    BAL.ValidateBookLN(and, "RFC", ref _result);

                    if (_result == false)
                    {
                        throw new Exception();
                    }
                }

                NumeroPaso = "004";
                DescripcionPaso = "Validando Información";
                BAL.ValidateStoreProcedure("L_20190628_200", ref _result);

                if (_result == false)
                {
                    AddError(string.Concat(BAL.ErrorList));
                    throw new Exception();
                }

                if (OriginVer == OriginVerification.Todos)
                {
                    NumeroPaso = "005";
                    DescripcionPaso = "Validando información DOF";

                    BAL.ValidateStoreProcedure("L_20190628_200", ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }

                    NumeroPaso = "015";
                    DescripcionPaso = "Validando información Notificaciones DOF";
                    BAL.ValidateStoreProcedure("L_20190628_200", ref _result);

                    if (_result == false)
                    {
                        AddError(string.Concat(BAL.ErrorList));
                        throw new Exception();
                    }
                }

                NumeroPaso = "008";
                DescripcionPaso = "Validando Información";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Actuamente estamos validando la información que nos ha entregado para la verificación de Artículo 69-B.", MssgGral = "Descargando listados SAT" });
                // Here the overload's return value is not kept, so the Article 69-B grid below is
                // loaded with an empty filter.
                ValidateIndividualArticulo69B(Origen, RFCs, TipoVerificacion, ref _result, ref SqlConn, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, JsonMessage);

                if (_result == false)
                {
                    throw new Exception();
                }

                // Each local try turns an exception into _result = false plus a descriptive error.
                // The single check that follows then throws to the outer catch. For example, a
                // totals query that fails leaves "Problemas al calcular los totales..." in the
                // errors, then StopByError runs.
                try
                {
                    dtResultTotalsRFC = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, GeneralOrIndividual.Individual, SqlConn);
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al calcular los totales. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                try
                {
                    // Completes the main log record with the Article 69-B totals.
                    _verificationBAL.GuardarBitacoraVerificacion(0, "36", "W", ArticleType.Articulo69B, dtResultTotalsRFC, BitacoraId, null, OriginVer, false, JsonMessage);
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al guardar el Log de la verificacion. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                if (OriginVer == OriginVerification.Todos)
                {
                    try
                    {
                        // The DOF record must exist before validation because
                        // ValidateIndividualDOF69B receives BitacoraDOF.
                        BitacoraDOF = _verificationBAL.GuardarBitacoraVerificacion(0, string.Empty, "W", ArticleType.DOF69B, null, 0, null, OriginVer, false, JsonMessage);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al guardar el Log de la verificacion. Detalles:{0}", ex.Message));
                    }
                    if (_result == false)
                    {
                        throw new Exception();
                    }


                    NumeroPaso = "017";
                    DescripcionPaso = "Validando Información del SAT - DOF Artículo 69-B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Actuamente estamos validando la información que nos ha entregado para la verificación del Diario Oficial Artículo 69-B.", MssgGral = "Descargando listados SAT" });
                    CLS_VerificationDOFBL _validationDOFBAL = new CLS_VerificationDOFBL();
                    // Validates the same RFCs against the DOF list on the shared connection, under
                    // the DOF log id.
                    _validationDOFBAL.ValidateIndividualDOF69B(Origen, RFCs, TipoVerificacion, ref _result, ref SqlConn, BitacoraDOF, SaveInvoiceV, InvoiceModule, OriginVer, JsonMessage);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        // DOF totals use ArticleType.DOF69B explicitly, while the main totals
                        // above use the ArtType member.
                        dtResultTotalsDOF = VerificationDAL.CalculateTotalsCheck(Origen, ArticleType.DOF69B, GeneralOrIndividual.Individual, SqlConn);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al calcular los totales. Detalles:{0}", ex.Message));
                    }
                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        _verificationBAL.GuardarBitacoraVerificacion(0, "36", "W", ArticleType.DOF69B, dtResultTotalsDOF, BitacoraDOF, null, OriginVer, false, JsonMessage);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al guardar el Log de la verificacion. Detalles:{0}", ex.Message));
                    }
                    if (_result == false)
                    {
                        throw new Exception();
                    }
                    #region Notificaciones
                    try
                    {
                        // Notifications follow the same sequence as DOF: create the log record,
                        // validate, calculate totals, then update the log.
                        BitacoraNot = _verificationBAL.GuardarBitacoraVerificacion(0, string.Empty, "W", ArticleType.NOTIFICACIONES69B, null, 0, null, OriginVer, false, JsonMessage);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al guardar el Log de la verificacion. Detalles:{0}", ex.Message));
                    }
                    if (_result == false)
                    {
                        throw new Exception();
                    }


                    NumeroPaso = "021";
                    DescripcionPaso = "Validando Información - Notificaciones DOF";
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "Actuamente estamos validando la información que nos ha entregado para la verificación del Diario Oficial - NOTIFICACIONES.", MssgGral = "Descargando listados SAT" });
                    CLS_VerificationNotificationsBL _validationNotBAL = new CLS_VerificationNotificationsBL();
                    // Validates the same RFCs against the notification list, logging under
                    // BitacoraNot.
                    _validationNotBAL.ValidateIndividualNOT69B(Origen, RFCs, TipoVerificacion, ref _result, ref SqlConn, BitacoraNot, SaveInvoiceV, InvoiceModule, OriginVer, JsonMessage);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        dtResultTotalsNot = VerificationDAL.CalculateTotalsCheck(Origen, ArticleType.NOTIFICACIONES69B, GeneralOrIndividual.Individual, SqlConn);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al calcular los totales. Detalles:{0}", ex.Message));
                    }

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        _verificationBAL.GuardarBitacoraVerificacion(0, "36", "W", ArticleType.NOTIFICACIONES69B, dtResultTotalsNot, BitacoraNot, null, OriginVer, false, JsonMessage);
                    }
                    catch (Exception ex)
                    {
                        _result = false;
                        AddError(string.Format("Problemas al guardar el Log de la verificacion. Detalles:{0}", ex.Message));
                    }
                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    #endregion
                }

                NumeroPaso = "039";
                DescripcionPaso = "Lanzando el proceso final";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "getMessageBySteps", MssgDet = "En instantes finalizaremos con el proceso de Validación del Artículo 69-B.", MssgGral = "Descargando listados SAT" });
                // The temporary table must be created before the final-process procedure and the
                // grid load, which run next on the same connection.
                CreatetableTMP(ArticleType.Articulo69B, ref _result, ref SqlConn);

                if (_result == false)
                {
                    throw new Exception();
                }

                // The returned table is discarded; only the procedure's effect in the database is
                // used. An exception here reaches the outer catch without an error message.
                SqlHelper.ExecuteDatatable("[dbo].[SP_A69_FinalProcess_ValidationSAT]", SqlConn);

                if (dtResultIndividual != null)
                    dtResultIndividual.Dispose();
                // The previous grid is disposed first, then the Article 69-B grid is reloaded with
                // an empty filter.
                dtResultIndividual = LoadGridIndividualA69B(Origen, LoadType.CargarGridVericacion, TipoVerificacion, string.Empty, ref _result, ref SqlConn);

                if (_result == false)
                {
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "GridViewUpdate", TableValue = dtResultIndividual });

                #region Listas DOF
                //Resultado de la verificación D.O.F
                if (OriginVer == OriginVerification.Todos)
                {
                    NumeroPaso = "072";
                    DescripcionPaso = "Proceso DOF";
                    if (dtResultDOFIndividual != null)
                        dtResultDOFIndividual.Dispose();

                    CreatetableTMP(ArticleType.DOF69B, ref _result, ref SqlConn);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    dtResultDOFIndividual = _verificationDOFBAL.LoadGridDOFIndividualA69B(Origen, LoadType.CargarGridVericacion, ref _result, ref SqlConn);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "GridViewUpdateDOF", TableValue = dtResultDOFIndividual });

                    NumeroPaso = "073";
                    DescripcionPaso = "Proceso Notificaciones";
                    if (dtResultNotifIndividual != null)
                        dtResultNotifIndividual.Dispose();

                    CreatetableTMP(ArticleType.NOTIFICACIONES69B, ref _result, ref SqlConn);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    dtResultNotifIndividual = _verificationNotBAL.LoadGridNOTIndividualA69B(Origen, LoadType.CargarGridVericacion, ref _result, ref SqlConn);

                    if (_result == false)
                    {
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "GridViewUpdateNOT", TableValue = dtResultNotifIndividual });

                    //Resumen por RFC
                    NumeroPaso = "074";
                    DescripcionPaso = "Actualizando resumen del RFC";
                    if (dtResumenGeneral != null)
                        dtResumenGeneral.Dispose();

                    dtResumenGeneral = LoadGridGeneralResumen69B(Origen, LoadType.CargarGridVericacion, GeneralOrIndividual.Individual, ref _result, ref SqlConn);

                    if (_result == false)
                    {
                        throw new Exception();
                    }
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "GeneralVerifiacion", TableValue = dtResumenGeneral });
                }

                #endregion

                NumeroPaso = "042";
                DescripcionPaso = "Obteniendo Última vez que se realizó la verificación";
                // Taken for Article 69-B only, whatever the origin.
                _message = UltimaVerificacion(ArticleType.Articulo69B, ref _result);

                if (_result == false)
                {
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "UltimaVerifiacion", StrValue = _message });

                try
                {
                    // The four temporary tables are removed one at a time, each in its own try so
                    // a failure names the clean-up step. The first failure stops the remaining
                    // deletions and skips sending.
                    _verificationBAL.ValidateAndDeleteTableTEMP("[dbo].[TEMP_D4901906_VerifiLogResultSumRFC]");
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al validar la lista de tablas temporales. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("[dbo].[TEMP_D4901900_VerifiLogResultSum]");
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al validar la lista de tablas temporales. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("[dbo].[TEMP_D4901907_VerifiLogResultCompanies]");
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al validar la lista de tablas temporales. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("[dbo].[TEMP_D4901920_VerifiLogResultCompanies]");
                }
                catch (Exception ex)
                {
                    _result = false;
                    AddError(string.Format("Problemas al validar la lista de tablas temporales. Detalles:{0}", ex.Message));
                }
                if (_result == false)
                {
                    throw new Exception();
                }

                // Unlike the shorter variant, this passes the caller's AllInOneFile flag to
                // SendResult.
                if (AutoSend)
                {
                    NumeroPaso = "044";
                    DescripcionPaso = "Preparando archivos de envío";
                    SendResult(AllInOneFile);
                }

                // Reached only after the clean-up and the optional send have succeeded.
                Finish("Fecha y hora actualización:");
            }
            catch (Exception)
            {
                // Every failed step reaches this point through a bare exception; StopByError is
                // the single failure path.
                StopByError();
            }
            finally
            {
                // Runs after both success and failure, so temporary data is removed and the
                // connection closed either way.
                DeleteDatatableTemp69B();
                SqlConn.Close();
                // Reports only the main Article 69-B log id. The DOF and notification ids are
                // never sent to the UI.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "DatosBitacora", IntValue = BitacoraId });
            }

        }
        #endregion

        #endregion
    }
}
