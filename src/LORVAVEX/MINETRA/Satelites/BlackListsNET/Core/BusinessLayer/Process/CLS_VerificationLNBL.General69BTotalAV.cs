namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using LORVAVEX.PROCNASA.BackgroundTask;

    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// Origen, TipoVerificacion, SaveInvoiceV and InvoiceModule are only forwarded to the
        /// verification, totals and grid calls. Which branches run is decided by the instance
        /// fields OriginVer and AutoSend. There is no return value: results end up in the dtResult
        /// and dtResumen fields and in callback events.
        /// </summary>
        public virtual void ValidateGeneralArticulo69B_ByListTotalAV(
            CLS_Enums_Info.OriginType Origen,
            CLS_Enums_Info.VerificationType TipoVerificacion,
            CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV,
            CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            // Totals tables returned by CalculateTotalsCheck for the main, DOF and notification
            // verifications; each is handed to the closing log call of the matching verification.
            DataTable datatableAndBook;
            DataTable datatableAndBookDOF;
            DataTable datatableAndBookNotif;
            string varHashVerify = string.Empty;
            int idDOF = 0;
            int idNotif = 0;
            // Ids returned by the three layout downloads. Each is later passed to ValidateBookLN
            // so that its book is checked against the layout fetched in this run.
            string strIdLayoutAV = string.Empty;
            string strIdLayoutDOFAV = string.Empty;
            string strIdLayoutNotifAV = string.Empty;
            CLS_VerificationDOFBL verificationDOFLNBL;
            CLS_VerificationNotificationsBL verificationNotLNBL;
            // One download object serves every download, book check and stored procedure check.
            // When any of them fails, its ErrorList is concatenated into a single AddError
            // message.
            var clsDownloadBL = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL clsBitacoraVerificacionesBAL = new CLS_VerificationBAL();
            verificationDOFLNBL = new CLS_VerificationDOFBL();
            verificationNotLNBL = new CLS_VerificationNotificationsBL();

            // The connection is opened before the try, so a failure to open reaches the caller
            // directly, without StopByError and without the finally block. Once open, it is passed
            // by ref to the verification, summary and grid steps, and it is closed only in
            // finally.
            SqlConnection conexion = new SqlConnection(this.ConnectionString);
            conexion.Open();

            // Formats the current year, month, day, hour, minute, second and millisecond through
            // Messages.FormatoHashVerificacion. The same string goes to every log entry and
            // verification call of this run, so all of them share one key.
            varHashVerify = string.Format(Messages.FormatoHashVerificacion, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);

            // NumeroPaso and DescripcionPaso are set on the instance before each stage, so the
            // object always holds the code and text of the stage now running.
            this.NumeroPaso = "004";
            this.DescripcionPaso = Messages.InicioVerificacion;
            // Opens the main Article 69B log entry with id 0, an empty message and no totals. The
            // returned id becomes BitacoraId, which the main verification, the closing log call
            // and the final Background_Varios event reuse. This call also sits outside the try, so
            // an exception here skips StopByError and the finally.
            this.BitacoraId = clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(
                0,
                string.Empty,
                Messages.ArchivoListaNegraSat,
                CLS_Enums_Info.ArticleType.Articulo69B,
                null,
                0,
                null,
                this.OriginVer,
                false,
                varHashVerify);

            try
            {
                datatableAndBook = new DataTable();
                datatableAndBookDOF = new DataTable();
                datatableAndBookNotif = new DataTable();
                // Shared success flag. Every step below either takes it by ref or sets it false in
                // its own catch, and the check right after throws a bare Exception. That jump
                // lands in the outer catch, carrying only the errors already recorded through
                // AddError.
                bool bIsResult = true;
                DataTable dtResumen = new DataTable();

                #region Descargas de Layout

                this.NumeroPaso = "082";
                this.DescripcionPaso = Messages.DescargarListaNegraSat;
                // Progress event sent to the caller before the download. The general text stays
                // CapturingInvoices throughout the run, and only MssgDet changes from step to
                // step.
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ObteniendoLayoutAV });
                // Downloads the Article 69B list layout and returns its id. On failure, the
                // downloader's collected errors are recorded and the run stops before any
                // validation.
                strIdLayoutAV = clsDownloadBL.DownloadLayout(CLS_DownloadBL.ListType.Art69B, ref bIsResult);
                if (!bIsResult)
                {
                    this.AddError(string.Concat(clsDownloadBL.ErrorList));
                    throw new Exception();
                }

                // The DOF and notification layouts are needed only when all origins are verified.
                // With any other OriginVer, strIdLayoutDOFAV and strIdLayoutNotifAV stay empty and
                // are never read.
                if (this.OriginVer.Equals(CLS_Enums_Info.OriginVerification.Todos))
                {
                    this.NumeroPaso = "106";
                    this.DescripcionPaso = "Descargando Layout DOF AV";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ObteniendoLayoutDOFAV });
                    strIdLayoutDOFAV = clsDownloadBL.DownloadLayoutDOF(CLS_DownloadBL.ListType.Art69B, ref bIsResult);

                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }

                    this.NumeroPaso = "107";
                    this.DescripcionPaso = "Descargando Layout NOT AV";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ObteniendoLayoutNotAV });
                    strIdLayoutNotifAV = clsDownloadBL.DownloadLayoutNotifications(CLS_DownloadBL.ListType.Art69B, ref bIsResult);

                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }
                }
                #endregion Descargas de Layout

                #region Validaciones Layout
                this.NumeroPaso = "007";
                this.DescripcionPaso = "Validando Layout + Libro AV";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLayoutAV });
                clsDownloadBL.ValidateBookArticulos69And69B(Messages.BookAV, ref bIsResult);
                if (!bIsResult)
                {
                    this.AddError(string.Concat(clsDownloadBL.ErrorList));
                    throw new Exception();
                }
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLyt });
                // Second half of the pair: the layout id from DownloadLayout is matched against
                // the book named by Messages.BookIDLNArt69B.
                clsDownloadBL.ValidateBookLN(strIdLayoutAV, Messages.BookIDLNArt69B, ref bIsResult);

                if (!bIsResult)
                {
                    throw new Exception();
                }

                if (this.OriginVer.Equals(CLS_Enums_Info.OriginVerification.Todos))
                {
                    this.NumeroPaso = "108";
                    this.DescripcionPaso = "Validando Layout + Libro DOF AV";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLayoutDOFAV });
                    clsDownloadBL.ValidateBookArticulos69And69B(Messages.BookDOFAV, ref bIsResult);
                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }

                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLytDOFAV });
                    clsDownloadBL.ValidateBookLN(strIdLayoutDOFAV, Messages.BookIDLNDOFArt69B, ref bIsResult);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    this.NumeroPaso = "109";
                    this.DescripcionPaso = "Validando Layout + Libro Notif AV";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLayoutNotAV });
                    clsDownloadBL.ValidateBookArticulos69And69B(Messages.BookNotifAV, ref bIsResult);
                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }

                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidandoLytNotAV });
                    clsDownloadBL.ValidateBookLN(strIdLayoutNotifAV, Messages.BookIDLNNotifArt69B, ref bIsResult);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }
                }

                this.NumeroPaso = "011";
                this.DescripcionPaso = "Validando Procemiento Almacenado";
                clsDownloadBL.ValidateStoreProcedure(Messages.BookAV, ref bIsResult);
                if (!bIsResult)
                {
                    this.AddError(string.Concat(clsDownloadBL.ErrorList));
                    throw new Exception();
                }

                if (this.OriginVer.Equals(CLS_Enums_Info.OriginVerification.Todos))
                {
                    this.NumeroPaso = "012";
                    this.DescripcionPaso = "Validando Procemiento Almacenado DOF AV";
                    clsDownloadBL.ValidateStoreProcedure(Messages.BookDOFAV, ref bIsResult);
                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }

                    this.NumeroPaso = "013";
                    this.DescripcionPaso = "Validando Procemiento Almacenado NOTIFICACIONES AV";
                    clsDownloadBL.ValidateStoreProcedure(Messages.BookNotifAV, ref bIsResult);
                    if (!bIsResult)
                    {
                        this.AddError(string.Concat(clsDownloadBL.ErrorList));
                        throw new Exception();
                    }
                }
                #endregion Validaciones Layout
                #region Proceso Verificacion

                this.NumeroPaso = "014";
                this.DescripcionPaso = "Validando Archivo de Text para Facturas";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidatingBaseFILE });

                // Main verification. It receives the open connection by ref, the BitacoraId
                // created at the start and the run hash, and reports success through bIsResult.
                this.ValidateGeneralArticulo69B_ByList(Origen, TipoVerificacion, ref bIsResult, ref conexion, this.BitacoraId, SaveInvoiceV, InvoiceModule, this.OriginVer, varHashVerify);

                if (!bIsResult)
                {
                    throw new Exception();
                }
                try
                {
                    // Totals for the main list use this.ArtType, while the DOF and notification
                    // totals below name their article type explicitly. An exception is turned into
                    // a false flag plus an error message, so the common throw below handles it.
                    datatableAndBook = this.VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, CLS_Enums_Info.GeneralOrIndividual.General, conexion);
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToCalculateTotalsVerify, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                try
                {
                    // Closing call for the main log entry. It takes the same arguments as the
                    // opening call, except that it passes the finished message, the totals table
                    // and the existing BitacoraId where the opening call passed an empty message,
                    // null and 0.
                    clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(0, Messages.TerminoDeVerificar, Messages.ArchivoListaNegraSat,
                                                                                CLS_Enums_Info.ArticleType.Articulo69B,
                                                                                datatableAndBook,
                                                                                this.BitacoraId,
                                                                                null,
                                                                                this.OriginVer,
                                                                                false,
                                                                                varHashVerify);
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToSaveBitacora, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                if (this.OriginVer.Equals(CLS_Enums_Info.OriginVerification.Todos))
                {
                    try
                    {
                        // Opens a separate DOF69B log entry with id 0 and keeps the returned id in
                        // idDOF, which the DOF verification and its closing log call both use.
                        idDOF = clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(0, string.Empty, Messages.ArchivoListaNegraSat,
                                                                                                            CLS_Enums_Info.ArticleType.DOF69B,
                                                                                                            null,
                                                                                                            0,
                                                                                                            null,
                                                                                                            this.OriginVer,
                                                                                                            false,
                                                                                                            varHashVerify);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToSaveBitacora, ex.Message));
                    }

                    this.NumeroPaso = "015";
                    this.DescripcionPaso = "Validando Archivo de Text para Transaciciones DOF";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidatingBaseFILEDOF });
                    // A new DOF verification object receives the same connection, options and hash
                    // as the main run, together with the DOF log id.
                    CLS_VerificationDOFBL verificationDOFBL = new CLS_VerificationDOFBL();
                    verificationDOFBL.ValidateGeneralDOF69B_ByList(Origen, TipoVerificacion, ref bIsResult, ref conexion, idDOF, SaveInvoiceV, InvoiceModule, this.OriginVer, varHashVerify);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        // DOF totals, computed on the shared connection after the DOF verification
                        // and stored in the DOF log entry below.
                        datatableAndBookDOF = this.VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.DOF69B, CLS_Enums_Info.GeneralOrIndividual.General, conexion);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToCalculateTotalsVerifyDOF, ex.Message));
                    }

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(0, Messages.TerminoDeVerificar, Messages.ArchivoListaNegraSat,
                                                                                    CLS_Enums_Info.ArticleType.DOF69B,
                                                                                    datatableAndBookDOF,
                                                                                    idDOF,
                                                                                    null,
                                                                                    this.OriginVer,
                                                                                    false,
                                                                                    varHashVerify);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToSaveBitacora, ex.Message));
                    }

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        // The notification log entry is created only after the DOF entry has been
                        // closed. idNotif then links it to the notification verification and to
                        // its closing call.
                        idNotif = clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(0, string.Empty, Messages.ArchivoListaNegraSat,
                                                                                                            CLS_Enums_Info.ArticleType.NOTIFICACIONES69B,
                                                                                                            null,
                                                                                                            0,
                                                                                                            null,
                                                                                                            this.OriginVer,
                                                                                                            false,
                                                                                                            varHashVerify);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToSaveBitacora, ex.Message));
                    }

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    this.NumeroPaso = "016";
                    this.DescripcionPaso = "Validando Archivo de Text para Transaciciones Notificaciones";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.ValidatingBaseFILENot });
                    CLS_VerificationNotificationsBL verificationNotifBL = new CLS_VerificationNotificationsBL();
                    verificationNotifBL.ValidateGeneralNOT69B_ByList(Origen, TipoVerificacion, ref bIsResult, ref conexion, idNotif, SaveInvoiceV, InvoiceModule, this.OriginVer, varHashVerify);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        // Notification totals, passed to the closing notification log call below
                        // together with idNotif.
                        datatableAndBookNotif = this.VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, CLS_Enums_Info.GeneralOrIndividual.General, conexion);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToCalculateTotalsVerifyDOF, ex.Message));
                    }

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        clsBitacoraVerificacionesBAL.GuardarBitacoraVerificacion(0, Messages.TerminoDeVerificar, Messages.ArchivoListaNegraSat,
                                                                                    CLS_Enums_Info.ArticleType.NOTIFICACIONES69B,
                                                                                    datatableAndBookNotif,
                                                                                    idNotif,
                                                                                    null,
                                                                                    this.OriginVer,
                                                                                    false,
                                                                                    varHashVerify);
                    }
                    catch (Exception ex)
                    {
                        bIsResult = false;
                        this.AddError(string.Format(Messages.ErrorWhenToSaveBitacora, ex.Message));
                    }

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    #region Resumen
                    this.NumeroPaso = "017";
                    this.DescripcionPaso = "";
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.Calculating69BValidations });
                    NewResumen69B(Origen, ref bIsResult, ref conexion);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }
                    #endregion Resumen
                }
                #endregion Proceso Verificacion

                #region Carga de Grids
                this.NumeroPaso = "018";
                this.DescripcionPaso = "Cargando Grid de Resultados";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_Proceso, MssgGral = Messages.CapturingInvoices, MssgDet = Messages.LoadingGrid });

                #region CargarGridVerificacion
                // Disposes the table left from a previous run before the field is replaced. The
                // same dispose-then-assign pattern guards the DOF, notification and summary tables
                // below.
                if (this.dtResultGeneral != null)
                {
                    this.dtResultGeneral.Dispose();
                }

                this.dtResultGeneral = this.LoadGridGeneralA69BTotalAV(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref bIsResult, ref conexion);

                if (!bIsResult)
                {
                    throw new Exception();
                }

                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.PruebaAmbiente, TableValue = this.dtResultGeneral });
                if (this.OriginVer.Equals(CLS_Enums_Info.OriginVerification.Todos))
                {
                    this.NumeroPaso = "110";
                    this.DescripcionPaso = "Cargando Grid de Resultados DOF";
                    if (this.dtResultDOFGeneral != null)
                    {
                        this.dtResultDOFGeneral.Dispose();
                    }

                    // Uses the grid-loading instance created at the top, not the one that ran the
                    // DOF verification.
                    this.dtResultDOFGeneral = verificationDOFLNBL.LoadGridDOFGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref bIsResult, ref conexion);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.PruebaDOF, TableValue = this.dtResultDOFGeneral });

                    this.NumeroPaso = "111";
                    this.DescripcionPaso = "Cargando Grid de Resultados Notificaciones";
                    if (this.dtResultNotifGeneral != null)
                    {
                        this.dtResultNotifGeneral.Dispose();
                    }

                    this.dtResultNotifGeneral = verificationNotLNBL.LoadGridNOTGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref bIsResult, ref conexion);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.PruebaNotif, TableValue = this.dtResultNotifGeneral });

                    this.NumeroPaso = "112";
                    this.DescripcionPaso = "Cargando Grid de Resultados Resumen";
                    if (this.dtResumenGeneral != null)
                    {
                        this.dtResumenGeneral.Dispose();
                    }

                    this.dtResumenGeneral = this.LoadGridGeneralResumen69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, CLS_Enums_Info.GeneralOrIndividual.General, ref bIsResult, ref conexion);

                    if (!bIsResult)
                    {
                        throw new Exception();
                    }

                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.PruebaResumen, TableValue = this.dtResumenGeneral });
                }
                #endregion CargarGridVerificacion

                #region MensajeResultadoVerificacion
                this.NumeroPaso = "019";
                this.DescripcionPaso = "Obteniendo Mensaje de la Última Verificación";
                string strVerificationMessage = this.UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref bIsResult);
                if (!bIsResult)
                {
                    throw new Exception();
                }
                else
                {
                    this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Mensaje_de_Progreso, StrValue = strVerificationMessage });
                }
                #endregion  MensajeResultadoVerificacion
                #region Validar o Borrar Tablas TEMP
                // Drops four temporary tables by name, one try per table, whatever the OriginVer.
                // A failure on any of them stops the run, and the tables after it are not
                // attempted.
                try
                {
                    clsBitacoraVerificacionesBAL.ValidateAndDeleteTableTEMP("TEMP_69B1");
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToDeleteTemporaryTables, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                try
                {
                    clsBitacoraVerificacionesBAL.ValidateAndDeleteTableTEMP("TEMP_69B_Facturas");
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToDeleteTemporaryTables, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                try
                {
                    clsBitacoraVerificacionesBAL.ValidateAndDeleteTableTEMP("TEMP_NOTIF69B");
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToDeleteTemporaryTables, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                try
                {
                    clsBitacoraVerificacionesBAL.ValidateAndDeleteTableTEMP("TEMP_NOTIF69B_Facturas");
                }
                catch (Exception ex)
                {
                    bIsResult = false;
                    this.AddError(string.Format(Messages.ErrorWhenToDeleteTemporaryTables, ex.Message));
                }

                if (!bIsResult)
                {
                    throw new Exception();
                }

                #endregion Validar o Borrar Tablas TEMP

                #endregion Carga de Grids

                // The result is mailed only when AutoSend is set and every earlier step succeeded,
                // since any failure has already jumped to the catch.
                if (this.AutoSend)
                {
                    this.NumeroPaso = "020";
                    this.DescripcionPaso = "Enviando Verificación por Correo";
                    this.SendResult(false);
                }

                // Finish is reached only when no step threw.
                this.Finish(Messages.DescargaCompletada);
            }
            catch (Exception)
            {
                // Every failure lands here, including the bare exceptions thrown after a false
                // flag. The exception is not inspected, so any detail must already have been
                // recorded with AddError.
                this.StopByError();
            }
            finally
            {
                // Runs after both success and StopByError. It calls DeleteDatatableTemp69B, closes
                // the shared connection and sends BitacoraId to the caller in a Background_Varios
                // event.
                this.DeleteDatatableTemp69B();
                conexion.Close();
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = StepCustom.Background_Varios, IntValue = this.BitacoraId });
            }
        }
    }
}
