/*
 * Runs the background steps of the article 69 and 69-B black-list verification for
 * CLS_VerificationLNBL: reading article history, reading the last download dates, changing
 * investigation status and running the full individual verification pipeline. Progress and results
 * go to the listener through callback.FireEvent, each tagged with a StepCustom string it can
 * dispatch on. Helper overloads that take ref bool _result catch their own exceptions, log the
 * message with AddError and set the flag to false; the calling entry point then throws an empty
 * exception to reach its own catch, which calls StopByError. The verification methods share one
 * open SqlConnection across their steps and keep the class fields NumeroPaso, DescripcionPaso,
 * BitacoraId and dtResultIndividual updated as they run.
 */
#region
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
#endregion

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region Verifiaciones 69

        /// <summary>
        /// Metodo para Obtener el HistorialArticuloAsync de las verificaciones. Se usa en hilos. Proceso de Pre-Verificacion LN
        /// </summary>
        /// <param name="ListRFCs"></param>
        public void GetHistorialArticulo(string ListRFCs)
        {
            // Any failure inside this block, including the empty exceptions thrown after a false
            // flag, goes to StopByError instead of Finish.
            try
            {
                // Both tables start empty, but each is replaced by whatever the overload returns,
                // which is null when a query fails.
                DataTable dt69 = new DataTable();
                DataTable dt69B = new DataTable();
                // One flag serves both queries: the overload sets it to true on success and false
                // on failure, so the second check reflects only the 69-B query.
                bool success69B = true;

                // The progress message is sent before the query so the listener can show which
                // article is being searched while it runs.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Buscando información ART. 69...", MssgGral = "Procesando..." });
                // Article 69 is queried first; if it fails, the 69-B query never runs.
                dt69 = GetHistorialArticulo(ListRFCs, ArticleType.Articulo69, ref success69B);
                // The empty exception carries no message, because the overload has already logged
                // the error through AddError.
                if (!success69B) { throw new Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Buscando información ART. 69-B...", MssgGral = "Procesando..." });
                // The 69-B query uses the same RFC list as the article 69 query.
                dt69B = GetHistorialArticulo(ListRFCs, ArticleType.Articulo69B, ref success69B);
                if (!success69B) { throw new Exception(); }

                // Results are sent only after both queries succeed, 69-B first and then 69, so the
                // listener never receives one table without the other.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 B Load", TableValue = dt69B });
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Load", TableValue = dt69 });

                // Finish is reached only after both tables have been sent.
                Finish("Comp...");
            }
            catch (Exception)
            {
                // The exception is not inspected here; the logged error text comes from the
                // overload's AddError call.
                StopByError();
            }
        }

        /// <summary>
        /// Metodo para Obtener el HistorialArticuloAsync de las verificaciones. Se usa en hilos. Proceso de Pre-Verificacion LN
        /// </summary>
        /// <param name="RFCs"></param>
        /// <param name="CurrentArticle"></param>
        /// <param name="_result"></param>
        /// <returns></returns>
        public DataTable GetHistorialArticulo(string RFCs, ArticleType CurrentArticle, ref bool _result)
        {
            try
            {
                // A new business-layer object is created on each call, so no state carries over
                // between article queries.
                CLS_VerificationBAL verBAL = new CLS_VerificationBAL();

                // The RFC list string is passed through unchanged and the article type chooses
                // which history is read.
                DataTable dtReturn = verBAL.ConsultarHistorialArticulo(RFCs, CurrentArticle);

                _result = true;
                return dtReturn;
            }
            catch (Exception ex)
            {
                // The flag is the only failure signal the caller gets, because the exception is
                // swallowed here.
                _result = false;
                AddError(string.Format("ERROR {0}.", ex.Message));
                // A null result goes together with _result set to false; callers must check the
                // flag before using the table.
                return null;
            }
        }

        /// <summary>
        /// Metodo para erliminar la BD Temporal de Historial de Articulos. Proceso de Pre-Verificacion LN
        /// </summary>
        public void DeleteDatatableTemp69()
        {
            // Drops the history table and the RFC query table that the article 69 run fills; it
            // runs in the finally blocks of both verification methods below, so it runs after a
            // failure as well as after success.
            CLS_VerificationBAL varBAL = new CLS_VerificationBAL();
            varBAL.ValidateAndDeleteTableTEMP("tmp_HistorialArticulos");
            varBAL.ValidateAndDeleteTableTEMP("TEMP_consultaRFC");
        }

        /// <summary>
        /// Metodo para erliminar la BD Temporal de Historial de Articulos. Proceso de Pre-Verificacion LN
        /// </summary>
        public void DeleteDatatableTemp69B()
        {
            // Drops the shared history table together with the 69-B query, match and listing
            // tables, which is a wider cleanup than DeleteDatatableTemp69.
            CLS_VerificationBAL varBAL = new CLS_VerificationBAL();
            varBAL.ValidateAndDeleteTableTEMP("tmp_HistorialArticulos");
            varBAL.ValidateAndDeleteTableTEMP("TEMP_ConsultaRFCArticulo69B");
            varBAL.ValidateAndDeleteTableTEMP("TEMP_MatchSATListaNegra");
            varBAL.ValidateAndDeleteTableTEMP("TEMP_ConsultaSAT_Art69B");
            varBAL.ValidateAndDeleteTableTEMP("TEMP_SAT_Art69B_HistorialArticulos");
            varBAL.ValidateAndDeleteTableTEMP("TMP_ListadoSAT");
            varBAL.ValidateAndDeleteTableTEMP("TMP_MatchListado");
        }

        /// <summary>
        /// Metodo para obtener la ultimaFechaDescargaAsync del DOF LN
        /// </summary>
        public virtual void UltimaFechaDescargaDOF(VerificationType VerficationType, ref bool _result)
        {
            try
            {
                // Stays empty when the remote summary has no rows or no date, so the listener then
                // receives an empty string.
                string result = string.Empty;
                CLS_BitacoraDOFDAL bitDescarga = new CLS_BitacoraDOFDAL();
                ValidacionWebService validateWebService = new ValidacionWebService();
                // Local verification reads the date from the DOF download log; any other
                // verification type asks the web service for the DOF download summary.
                if (VerficationType == VerificationType.Local)
                {
                    result = bitDescarga.UltimaFechaDescarga();
                }
                else
                {
                    // Only the first row of the returned summary is read.
                    DataTable dtDescarga = validateWebService.GetDownloadSummaryHeaderDOF();
                    // A null table, zero rows or an empty FechaDescarga value all leave result
                    // empty instead of throwing. When a date is present it is formatted as
                    // year-month-day, then a colon, then hours and minutes on a 12-hour clock with
                    // an AM or PM designator.
                    if (dtDescarga != null && dtDescarga.Rows.Count > 0 && !string.IsNullOrEmpty(dtDescarga.Rows[0]["FechaDescarga"].ToString()))
                        result = Convert.ToDateTime(dtDescarga.Rows[0]["FechaDescarga"]).ToString("yyyy-MM-dd: hh:mm tt");
                }

                // The result is sent to the listener before _result is set, so a failure in
                // FireEvent itself also sets the flag to false.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load UltimaDescarga", StrValue = result });

                _result = true;
            }
            catch (Exception ex)
            {
                // This method reports failure only through the flag and AddError; it does not call
                // StopByError.
                _result = false;
                AddError(string.Format("ERROR {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para obtener la ultimaFechaDescargaAsync de la notificacion LN
        /// </summary>
        public virtual void UltimaFechaDescargaNOT(VerificationType VerficationType, ref bool _result)
        {
            try
            {
                // Same flow as UltimaFechaDescargaDOF, but it reads the notification download log
                // and the notification summary.
                string result = string.Empty;
                CLS_BitacoraNotificacionesDAL bitDescarga = new CLS_BitacoraNotificacionesDAL();
                ValidacionWebService validateWebService = new ValidacionWebService();
                if (VerficationType == VerificationType.Local)
                {
                    // The local branch returns the log's date string exactly as the data layer
                    // supplies it, without the reformatting used in the remote branch.
                    result = bitDescarga.UltimaFechaDescarga();
                }
                else
                {
                    // The remote branch asks for the notification summary header instead of the
                    // DOF one.
                    DataTable dtDescarga = validateWebService.GetDownloadSummaryHeaderNOT();
                    if (dtDescarga != null && dtDescarga.Rows.Count > 0 && !string.IsNullOrEmpty(dtDescarga.Rows[0]["FechaDescarga"].ToString()))
                        result = Convert.ToDateTime(dtDescarga.Rows[0]["FechaDescarga"]).ToString("yyyy-MM-dd: hh:mm tt");
                }

                // The StepCustom tag is the only thing that tells the listener this value belongs
                // to notifications rather than DOF.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load UltimaDescargaNOT", StrValue = result });

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(string.Format("ERROR {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para obtener la ultimaFechaVerificacionAsync de la notificacion en LN
        /// </summary>
        public virtual void UltimaFechaVerificacionNOT(VerificationType VerficationType, ref bool _result)
        {
            try
            {
                // Reads the same sources as UltimaFechaDescargaNOT; only the StepCustom tag sent
                // to the listener differs.
                string result = string.Empty;
                CLS_BitacoraNotificacionesDAL bitDescarga = new CLS_BitacoraNotificacionesDAL();
                ValidacionWebService validateWebService = new ValidacionWebService();
                if (VerficationType == VerificationType.Local)
                {
                    result = bitDescarga.UltimaFechaDescarga();
                }
                else
                {
                    DataTable dtDescarga = validateWebService.GetDownloadSummaryHeaderNOT();
                    if (dtDescarga != null && dtDescarga.Rows.Count > 0 && !string.IsNullOrEmpty(dtDescarga.Rows[0]["FechaDescarga"].ToString()))
                        result = Convert.ToDateTime(dtDescarga.Rows[0]["FechaDescarga"]).ToString("yyyy-MM-dd: hh:mm tt");
                }

                // Tagged "Load UltimaVerificacionNOT", so the listener can file this value apart
                // from the download date even though it comes from the same query.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load UltimaVerificacionNOT", StrValue = result });

                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(string.Format("ERROR {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para actualizar el estatus de una Notificacion en LN
        /// </summary>
        /// <param name="TempGridCheckMark"></param>
        /// <param name="Estatus"></param>
        public virtual void CambiarEstatusInvestigacionGeneralLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus)
        {
            try
            {
                // The flag starts true, and the overload overwrites it with the outcome of the
                // update.
                bool _result = true;

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Actualizando estatus...", MssgGral = "Procesando..." });
                // The new status is sent to the listener before the update runs, so it arrives
                // even if the update later fails.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load Estatus", StrValue = Estatus });

                // The grid selector is passed through unchanged; the business layer decides which
                // rows it marks.
                CambiarEstatusInvestigacionGeneralLN(TempGridCheckMark, Estatus, ref _result);
                if (!_result) { throw new Exception(); }

                Finish("Comp...");
            }
            catch (Exception)
            {
                // Errors from the update were already logged by the overload, so only StopByError
                // remains to be called.
                StopByError();
            }
        }

        /// <summary>
        /// Metodo para actualizar el estatus de una Notificacion en LN
        /// </summary>
        /// <param name="TempGridCheckMark"></param>
        /// <param name="Estatus"></param>
        /// <param name="_result"></param>
        public void CambiarEstatusInvestigacionGeneralLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, ref bool _result)
        {
            try
            {
                // A new business object is created for each update call.
                CLS_EstatusInvestigacionBAL estatusInvestigacionBAL = new CLS_EstatusInvestigacionBAL();
                estatusInvestigacionBAL.CambiarEstatusInvestigacionGeneral(TempGridCheckMark, Estatus);

                _result = true;
            }
            catch (Exception ex)
            {
                // The flag is cleared before logging, so the caller sees failure even if AddError
                // itself throws.
                _result = false;
                AddError(string.Format("ERROR {0}.", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para Realizar Verificacion individual del Articulo 69 para Hilos
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="RFCs"></param>
        /// <param name="TipoVerificacion"></param>
        /// <param name="SaveInvoiceV"></param>
        /// <param name="InvoiceModule"></param>
        /// <param name="AllInOneFile"></param>
        public virtual void ValidateIndividualArticulo69(OriginType Origen, string RFCs, VerificationType TipoVerificacion
                                                                       , SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule
                                                                       , bool AllInOneFile = false)
        {
            // The connection opened below is passed by ref to the verification and grid-loading
            // steps, so all of them work on the same session.
            bool _result; DataTable dtCalculos;
            CLS_DownloadBL dlBL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL verBAL = new CLS_VerificationBAL();
            // The query text is stored with the log entry: it goes to GuardarBitacoraVerificacion
            // both when the entry is created and when the totals are saved.
            string QueryLastVerification = string.Empty;
            SqlConnection sqlConnection = new SqlConnection(ConnectionString);
            sqlConnection.Open();
            // The query is built from the current time's parts, so the cast literal matches the
            // moment the run starts.
            QueryLastVerification = string.Format("SELECT TOP 1 entity_user, starttime from LN_Status with(readuncommitted) " +
                                                        "WHERE company = '512' AND getdate() >= cast('{0}/{1}/{2} {3}:{4}:{5}.{6}' as datetime) " +
                                                        "ORDER BY entity_date DESC", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
            // NumeroPaso and DescripcionPaso are only assigned in this method, so after a failure
            // they still name the last step that was started.
            NumeroPaso = "Step 1";
            DescripcionPaso = "Obteniendo la ultima verificacion de LN";
            // Step 1 creates the log entry outside the try block; the returned BitacoraId is later
            // passed as the parent id when totals are saved, and is sent in the End event.
            BitacoraId = verBAL.GuardarBitacoraVerificacion(0, string.Empty, "", ArticleType.Articulo69, null, 0, null, OriginVer, false, QueryLastVerification);

            try
            {
                _result = true;

                NumeroPaso = "Step 2";
                DescripcionPaso = "Descargar el Layout de LN";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Descargando información del sistema de LN...", MssgGral = "Procesando..." });
                // The downloaded layout table is kept because Step 3 checks it against the LN
                // summary.
                var _tmpTableLN = dlBL.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                NumeroPaso = "Step 3";
                DescripcionPaso = "Poblar las Tablas TEMP";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Poblando tablas Temporales ART.69-69B...", MssgGral = "Procesando..." });
                // For download steps, the downloader's own error list is copied into this class's
                // errors before the empty exception is thrown.
                dlBL.ValidateBookArticulos69And69B("BlackListsNET_SP", ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Validando información de Resumen LN...", MssgGral = "Procesando..." });
                // Unlike the other download steps, no errors are copied from dlBL here.
                dlBL.ValidateBookLN(_tmpTableLN, "VerificationLog", ref _result);
                if (!_result) { throw new Exception(); }

                NumeroPaso = "Step 4";
                DescripcionPaso = "Ejecutar los Store Procedure de la Base de Datos";
                // The stored procedures run only after the temporary tables have been filled in
                // Step 3.
                dlBL.ValidateStoreProcedure("BlackListsNET_SP", ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                NumeroPaso = "Step 5";
                DescripcionPaso = "Realizar las Verificaciones de los Articulos 69 y 69-B";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Procesando verificación, favor de espera...", MssgGral = "Procesando..." });
                // The overload does the actual matching of the RFCs on the shared connection and
                // links its results to BitacoraId.
                ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref _result, ref sqlConnection, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, QueryLastVerification);
                if (!_result) { throw new Exception(); }

                NumeroPaso = "Step 7";
                DescripcionPaso = "Cargar grid de registros de verificacion";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Generando reporte...", MssgGral = "Procesando..." });
                // The previous run's table held in the class field is disposed before the field is
                // overwritten.
                if (dtResultIndividual != null) { dtResultIndividual.Dispose(); }
                // The grid is loaded from the same connection the verification used, so it reads
                // that run's results.
                dtResultIndividual = LoadGridIndividualA69(Origen, LoadType.CargarGridVericacion, ref _result, ref sqlConnection);
                if (!_result) { throw new Exception(); }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load Grid", TableValue = dtResultIndividual });

                NumeroPaso = "Step 8"; DescripcionPaso = "Obtener el ultimo registro de Verificacion";
                // The last verification date is read after the grid has loaded, so it reflects the
                // run that just finished.
                string lastVerification = UltimaVerificacion(ArticleType.Articulo69, ref _result);
                if (!_result) { throw new Exception(); }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load UltimaVerificacion", StrValue = lastVerification });

                // Each trailing call gets its own try so that its message is logged with the
                // "Proceso-BL" prefix before the flag check throws to the outer catch.
                dtCalculos = new DataTable(); try { dtCalculos = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, GeneralOrIndividual.Individual, sqlConnection); } catch (Exception ex) { _result = false; AddError(string.Format("Error en Proceso-BL:::)   {0}", ex.Message)); } if (!_result) { throw new Exception(); }
                // Saving with BitacoraId as the parent id attaches the computed totals to the log
                // entry created in Step 1.
                try { verBAL.GuardarBitacoraVerificacion(0, "Guardando totales", "", ArticleType.Articulo69, dtCalculos, BitacoraId, null, OriginVer, false, QueryLastVerification); } catch (Exception ex) { _result = false; AddError(string.Format("Error en Proceso-BL:::)   {0}", ex.Message)); } if (!_result) { throw new Exception(); }
                // The temporary tables are dropped here while the run is still on its success
                // path; the finally block drops the same two tables again.
                try { verBAL.ValidateAndDeleteTableTEMP("tmp_HistorialArticulos"); } catch (Exception ex) { _result = false; AddError(string.Format("Error en Proceso-BL:::)   {0}", ex.Message)); } if (!_result) { throw new Exception(); }
                try { verBAL.ValidateAndDeleteTableTEMP("TEMP_consultaRFC"); } catch (Exception ex) { _result = false; AddError(string.Format("Error en Proceso-BL:::)   {0}", ex.Message)); } if (!_result) { throw new Exception(); }

                // The results are sent only when AutoSend is set; otherwise the run ends after the
                // totals are saved.
                if (AutoSend)
                {
                    NumeroPaso = "Step 9";
                    DescripcionPaso = "Envío de resultados";
                    // AllInOneFile defaults to false and is passed to SendResult unchanged.
                    SendResult(AllInOneFile);
                }

                // Finish is reached only when every step, including the optional send, completed
                // without error.
                Finish("Comp...");
            }
            catch (Exception)
            {
                // Any exception, including the empty ones thrown after a false flag, ends the run
                // through StopByError.
                StopByError();
            }
            finally
            {
                // The cleanup runs whether the run succeeded or failed, so the temporary tables
                // left by a failed step are also dropped.
                DeleteDatatableTemp69();
                sqlConnection.Close();

                // The End event always carries BitacoraId, so the listener receives the log id on
                // both success and failure.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "End", IntValue = BitacoraId });
            }
        }

        /// <summary>
        /// Metodo para Realizar Verificacion individual General (Art. 69) para Hilos
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="RFCs"></param>
        /// <param name="TipoVerificacion"></param>
        /// <param name="SaveInvoiceV"></param>
        public virtual void ValidateIndividualArticulo69Total(OriginType Origen, string RFCs, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            // Same pipeline as ValidateIndividualArticulo69, except that the grid comes from
            // LoadGridIndividualA69Total, the LN summary check is skipped and the results are
            // always sent as separate files.
            bool _result; DataTable dtCalculos;
            CLS_DownloadBL dlBL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL verBAL = new CLS_VerificationBAL();
            string QueryLastVerification = string.Empty;
            SqlConnection sqlConnection = new SqlConnection(ConnectionString);
            sqlConnection.Open();
            QueryLastVerification = string.Format("SELECT TOP 1 entity_user, starttime from LN_Status with(readuncommitted) " +
                                                        "WHERE company = '512' AND getdate() >= cast('{0}/{1}/{2} {3}:{4}:{5}.{6}' as datetime) " +
                                                        "ORDER BY entity_date DESC", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
            NumeroPaso = "Step 1";
            DescripcionPaso = "Obteniendo la ultima verificacion de LN";
            BitacoraId = verBAL.GuardarBitacoraVerificacion(0, string.Empty, "", ArticleType.Articulo69, null, 0, null, OriginVer, false, QueryLastVerification);

            try
            {
                _result = true;

                NumeroPaso = "Step 2";
                DescripcionPaso = "Descargar el Layout de LN";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Descargando información del sistema de LN...", MssgGral = "Procesando..." });
                // The downloaded layout table is discarded, because this variant never calls
                // ValidateBookLN.
                dlBL.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                NumeroPaso = "Step 3";
                DescripcionPaso = "Poblar las Tablas TEMP";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Poblando tablas Temporales ART.69-69B...", MssgGral = "Procesando..." });
                // On failure, the downloader's error list is copied into this class's errors
                // before the throw.
                dlBL.ValidateBookArticulos69And69B("BlackListsNET_SP", ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                NumeroPaso = "Step 4";
                DescripcionPaso = "Ejecutar los Store Procedure de la Base de Datos";
                // The stored procedures run on the tables filled by the previous step.
                dlBL.ValidateStoreProcedure("BlackListsNET_SP", ref _result);
                if (!_result) { AddError(string.Join("", dlBL.ErrorList)); throw new Exception(); }

                NumeroPaso = "Step 5";
                DescripcionPaso = "Realizar las Verificaciones de los Articulos 69 y 69-B";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Procesando verificación, favor de espera...", MssgGral = "Procesando..." });
                // The same overload as in ValidateIndividualArticulo69 does the matching and links
                // its results to BitacoraId.
                ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref _result, ref sqlConnection, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, QueryLastVerification);
                if (!_result) { throw new Exception(); }
                DescripcionPaso = "Pruebas Rolando";

                NumeroPaso = "Step 7";
                DescripcionPaso = "Cargar grid de registros de verificacion";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Art69 Building", MssgDet = "Generando reporte...", MssgGral = "Procesando..." });
                if (dtResultIndividual != null) { dtResultIndividual.Dispose(); }
                // Loads the totals form of the grid, replacing the disposed table in the shared
                // field.
                dtResultIndividual = LoadGridIndividualA69Total(Origen, LoadType.CargarGridVericacion, ref _result, ref sqlConnection);
                if (!_result) { throw new Exception(); }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load Grid", TableValue = dtResultIndividual });

                NumeroPaso = "Step 8"; DescripcionPaso = "Obtener el ultimo registro de Verificacion";
                string lastVerification = UltimaVerificacion(ArticleType.Articulo69, ref _result);
                if (!_result) { throw new Exception(); }
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "Load UltimaVerificacion", StrValue = lastVerification });

                // No per-call try here: an exception goes straight to the outer catch without the
                // "Proceso-BL" prefix that the other method adds to its log message.
                dtCalculos = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, GeneralOrIndividual.Individual, sqlConnection);
                // The totals are attached to the log entry from Step 1 through BitacoraId.
                verBAL.GuardarBitacoraVerificacion(0, "Guardando totales", "", ArticleType.Articulo69, dtCalculos, BitacoraId, null, OriginVer, false, QueryLastVerification);

                if (AutoSend)
                {
                    NumeroPaso = "Step 9";
                    DescripcionPaso = "Envío de resultados";
                    // Always passes false, so this variant never asks SendResult for a single
                    // combined file.
                    SendResult(false);
                }

                Finish("Comp...");
            }
            catch (Exception)
            {
                StopByError();
            }
            finally
            {
                // The temporary tables are dropped in finally, because this variant has no
                // explicit drop on its success path.
                DeleteDatatableTemp69();
                sqlConnection.Close();

                // As in the other variant, the listener receives BitacoraId at the end whatever
                // the outcome.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "End", IntValue = BitacoraId });
            }
        }
        #endregion
    }
}
