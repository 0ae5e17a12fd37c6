/*
 * Runs the general Article 69 list verification as a staged background job: download the list
 * layout, check the book tables and stored procedures, verify, reload the general grid, log the
 * totals, drop the temporary tables and optionally send the results. The three public entry points
 * repeat the same sequence. They differ only in which general-grid loader they call and in the
 * flag passed to SendResult. Each stage reports through a ref Boolean, and on false the method
 * throws a bare exception so control jumps to a single catch that calls StopByError, while the
 * finally block clears the A69 temporary data, closes the connection and fires FINAL_ACTION with
 * the log id. The wrappers at the end turn any business-layer exception into _result = false, an
 * AddError message and a null return, which is what makes that flag-then-throw pattern work. One
 * SqlConnection opened by the entry point is shared by ref through verification and grid loading,
 * and is also handed to the totals calculation.
 */
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.PROCNASA.BackgroundTask;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// Entry point for the general list run. AllInOneFile is used only by SendResult, so it
        /// matters only when AutoSend is true. SaveInvoiceV and InvoiceModule pass unchanged to the
        /// verification overload at step 1.4.
        /// </summary>
        public virtual void ValidateGeneralArticulo69ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion
            , CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, bool AllInOneFile = false)
        {
            // Every stage overwrites this by ref and must leave it true on success, because any
            // single false aborts the whole run through the throw that follows.
            Boolean _result;

            // DwBl gathers its own failures in ErrorList, and the failure branches below copy that
            // list into this class's errors through AddError.
            CLS_DownloadBL DwBl = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();

            String ClaveVerificacion = String.Empty;
            // The connection is opened before the try and closed in the finally. This one
            // connection is passed by ref to verification and grid loading, and passed to
            // CalculateTotalsCheck.
            SqlConnection Connection = new SqlConnection(ConnectionString);
            Connection.Open();
            // Joins year, month, day, hour, minute, second and millisecond with no separators and
            // no zero padding. For example, hour 9, minute 5, second 7 and millisecond 42 end the
            // key in "95742". The same key goes to both log writes and to the verification call,
            // which ties them together.
            ClaveVerificacion = String.Format("{0}{1}{2}{3}{4}{5}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);

            NumeroPaso = "1.";
            DescripcionPaso = "Inicio de la verificación.";
            // Called with id 0 and no table, this first log write returns the id stored in
            // BitacoraId. The totals write and the FINAL_ACTION event reuse that id later.
            BitacoraId = _verificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "G", CLS_Enums_Info.ArticleType.Articulo69, null, 0, null, OriginVer, false, ClaveVerificacion);

            try
            {

                // Starts true inside the try; from here on only the ref calls and the local catch
                // blocks change it.
                _result = true;
                DataTable dtLayoutBook = new DataTable();
                NumeroPaso = "1.1";
                DescripcionPaso = "Descargando los libros en las ubicaciones correspondientes.";
                // Progress notes go to the listener with StepCustom
                // "BACKGROUND_PROCESS_STATIC_TEXT", a detailed message and a general message.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Descargando el libro.", MssgGral = "Descargando los libros en las ubicaciones correspondientes." });

                // Returns the local path of the downloaded layout, which ValidateBookLN needs
                // further down. The ref flag, not the path, signals failure.
                String LayoutPath = DwBl.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);

                if (!_result)
                {
                    // Copies the downloader's collected errors into this class's error list before
                    // aborting, so StopByError runs with the cause already recorded.
                    AddError(String.Concat(DwBl.ErrorList));
                    // The bare exception only serves to jump to the catch at the end of the
                    // method; it carries no message of its own because the message was stored
                    // through AddError.
                    throw new System.Exception();
                }

                NumeroPaso = "1.2";
                DescripcionPaso = "Validar que los libros con los actualizados.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando el libro.", MssgGral = "Validar que los libros con los actualizados." });

                // The book check runs only after the download succeeded, since any failure above
                // has already left the try.
                DwBl.ValidateBookArticulos69And69B("LN.TB_ART_69A", ref _result);
                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando la información del layout.", MssgGral = "Validar que los libros con los actualizados." });

                // Compares the downloaded layout at LayoutPath against the book table named here.
                // This is the one place LayoutPath is used.
                DwBl.ValidateBookLN(LayoutPath, "LN.TB_ART_69", ref _result);
                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.3";
                DescripcionPaso = "Validar los Store procedure de la base de datos y actualizarlos de ser necesario.";
                // The stored-procedure check is the last setup step. Verification at 1.4 therefore
                // starts only after the download, book, layout and procedure checks all set
                // _result to true.
                DwBl.ValidateStoreProcedure("LN.TB_ART_69A", ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                NumeroPaso = "1.4";
                DescripcionPaso = "Proceso de verificación.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Verificando la información.", MssgGral = "Proceso de verificación." });

                // The ref arguments select the nine-parameter ValidateGeneralArticulo69ByList
                // further down, so this is not a recursive call. That wrapper sets _result and
                // records any error itself, which is why this branch only throws.
                ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, ref _result, ref Connection, BitacoraId,
                    SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.5";
                DescripcionPaso = "La información seleccionada ha sido verificada,  la validación de los estatus  puede durar más tiempo.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "La información seleccionada ha sido verificada,  la validación de los estatus puede durar más tiempo.", MssgGral = "La validación de los estatus puede durar más tiempo." });

                // dtResultGeneral is a field that survives between runs. The previous table is
                // disposed before the new one replaces it.
                if (dtResultGeneral != null) { dtResultGeneral.Dispose(); }
                // On failure the loader returns null and sets _result to false, so the check below
                // aborts before the null table could reach the grid event.
                dtResultGeneral = LoadGridGeneralA69(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref Connection);
                if (!_result) { throw new System.Exception(); }

                // Hands the new table to the listener under "A69_A69B_UPDATE_LOAD_GRID_GENERAL";
                // this is the only point where the run passes grid data out.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "A69_A69B_UPDATE_LOAD_GRID_GENERAL", TableValue = dtResultGeneral });

                NumeroPaso = "1.6";
                DescripcionPaso = "Recalculo de Totales.";

                // The last-verification string is only forwarded to the listener in the next
                // event, but a failure while reading it still aborts the run.
                String FechaUltimaVerificacion = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result) { throw new System.Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", StrValue = FechaUltimaVerificacion });
                DataTable dtBitacoraTotales = new DataTable();

                // This try turns a data-layer exception into _result = false plus a message, so
                // the check below aborts the run the same way the wrapper calls do.
                try
                {
                    // Uses this.ArtType rather than a fixed article type, and asks for general
                    // rather than individual totals, on the connection opened at the start.
                    dtBitacoraTotales = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al traer los datos para la bitacora: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }


                try
                {
                    // Second log write: it sends the totals table with the text "Totales" and the
                    // BitacoraId from step 1, pairing the totals with the header created at the
                    // start under the same key.
                    _verificationBAL.GuardarBitacoraVerificacion(0, "Totales", "G", CLS_Enums_Info.ArticleType.Articulo69, dtBitacoraTotales, BitacoraId, null, OriginVer, false, ClaveVerificacion);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al guardar los datos de la verificación: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #region Eliminar Tablas Temporales

                // The temporary tables are dropped one at a time. A failure on the first aborts
                // before the second is tried, yet the finally block still calls
                // DeleteDatatableTemp69.
                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_articulo69_a69b");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_General_RFC_verify");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #endregion

                // AutoSend decides whether results are sent here. When it is false, Finish still
                // runs with the same message.
                if (AutoSend)
                {
                    NumeroPaso = "1.8";
                    DescripcionPaso = "Envío de resultados.";
                    SendResult(AllInOneFile);


                }

                // Finish is reached only when every stage left _result true; any throw above skips
                // it and goes to StopByError instead.
                Finish("Los resultados fueron enviados correctamente.");
            }
            catch (System.Exception e)
            {
                // Every stage failure ends here. The cause was stored through AddError before the
                // throw, and the caught exception object is not used.
                StopByError();
            }
            finally
            {
                // Cleanup runs on both success and failure: the A69 temporary data is cleared
                // first, then the shared connection is closed.
                DeleteDatatableTemp69();
                Connection.Close();
                // FINAL_ACTION is the last event of the run and reports the log id whether the run
                // finished or stopped on error.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINAL_ACTION", IntValue = this.BitacoraId });
            }
        }

        /// <summary>
        /// Repeats the staged run of the first entry point, but step 1.5 loads the grid through
        /// LoadGridGeneralA69TotalAV and results are sent with SendResult(false). There is no
        /// AllInOneFile parameter.
        /// </summary>
        public virtual void ValidateGeneralArticulo69ByListTotalAV(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion
            , CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            Boolean _result;

            CLS_DownloadBL DwBl = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();

            String ClaveVerificacion = String.Empty;
            SqlConnection Connection = new SqlConnection(ConnectionString);
            Connection.Open();
            // The key is built once per run here and shared by both log writes and the step 1.4
            // verification call.
            ClaveVerificacion = String.Format("{0}{1}{2}{3}{4}{5}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);

            NumeroPaso = "1.";
            DescripcionPaso = "Inicio de la verificación.";
            // Creates the log header before any stage runs, so BitacoraId is already set when
            // FINAL_ACTION fires in the finally block.
            BitacoraId = _verificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "G", CLS_Enums_Info.ArticleType.Articulo69, null, 0, null, OriginVer, false, ClaveVerificacion);

            try
            {

                _result = true;
                DataTable dtLayoutBook = new DataTable();
                NumeroPaso = "1.1";
                DescripcionPaso = "Descargando los libros en las ubicaciones correspondientes.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Descargando el libro.", MssgGral = "Descargando los libros en las ubicaciones correspondientes." });

                // The download, book, layout and procedure checks below match the first entry
                // point step for step, including the same table names.
                String LayoutPath = DwBl.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                NumeroPaso = "1.2";
                DescripcionPaso = "Validar que los libros con los actualizados.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando el libro.", MssgGral = "Validar que los libros con los actualizados." });

                DwBl.ValidateBookArticulos69And69B("LN.TB_ART_69A", ref _result);
                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando la información del layout.", MssgGral = "Validar que los libros con los actualizados." });

                DwBl.ValidateBookLN(LayoutPath, "LN.TB_ART_69", ref _result);
                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.3";
                DescripcionPaso = "Validar los Store procedure de la base de datos y actualizarlos de ser necesario.";
                DwBl.ValidateStoreProcedure("LN.TB_ART_69A", ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                NumeroPaso = "1.4";
                DescripcionPaso = "Proceso de verificación.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Verificando la información.", MssgGral = "Proceso de verificación." });

                // Resolves to the ref overload below, which records its own error, so this branch
                // only needs to throw.
                ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, ref _result, ref Connection, BitacoraId,
                    SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.5";
                DescripcionPaso = "La información seleccionada ha sido verificada,  la validación de los estatus  puede durar más tiempo.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "La información seleccionada ha sido verificada,  la validación de los estatus puede durar más tiempo.", MssgGral = "La validación de los estatus puede durar más tiempo." });

                if (dtResultGeneral != null) { dtResultGeneral.Dispose(); }
                // This loader call is the one stage that differs from the first entry point. Its
                // result still replaces the shared dtResultGeneral field and feeds the grid event.
                dtResultGeneral = LoadGridGeneralA69TotalAV(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref Connection);
                if (!_result) { throw new System.Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "A69_A69B_UPDATE_LOAD_GRID_GENERAL", TableValue = dtResultGeneral });

                NumeroPaso = "1.6";
                DescripcionPaso = "Recalculo de Totales.";

                String FechaUltimaVerificacion = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result) { throw new System.Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", StrValue = FechaUltimaVerificacion });
                DataTable dtBitacoraTotales = new DataTable();

                try
                {
                    // The totals come from the same general calculation as in the other entry
                    // points, so the choice of grid loader does not change what is logged.
                    dtBitacoraTotales = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al traer los datos para la bitacora: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }


                try
                {
                    // Attaches the totals to the header created at the start of this run, through
                    // BitacoraId and ClaveVerificacion.
                    _verificationBAL.GuardarBitacoraVerificacion(0, "Totales", "G", CLS_Enums_Info.ArticleType.Articulo69, dtBitacoraTotales, BitacoraId, null, OriginVer, false, ClaveVerificacion);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al guardar los datos de la verificación: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #region Eliminar Tablas Temporales

                try
                {
                    // The same two temporary tables are dropped as in the other entry points, in
                    // the same order.
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_articulo69_a69b");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_General_RFC_verify");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #endregion

                if (AutoSend)
                {
                    NumeroPaso = "1.8";
                    DescripcionPaso = "Envío de resultados.";
                    // Always passes false, so this entry point cannot pass AllInOneFile as true.
                    SendResult(false);


                }

                Finish("Los resultados fueron enviados correctamente.");
            }
            catch (System.Exception e)
            {
                StopByError();
            }
            finally
            {
                // Same cleanup order as above: temporary data, then the connection, then the
                // FINAL_ACTION event.
                DeleteDatatableTemp69();
                Connection.Close();
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINAL_ACTION", IntValue = this.BitacoraId });
            }
        }

        /// <summary>
        /// A third copy of the staged run; step 1.5 uses LoadGridGeneralA69Total, defined at the
        /// end of this file, and results are sent with SendResult(false).
        /// </summary>
        public virtual void ValidateGeneralArticulo69ByListTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion
            , CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            Boolean _result;

            CLS_DownloadBL DwBl = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();

            String ClaveVerificacion = String.Empty;
            SqlConnection Connection = new SqlConnection(ConnectionString);
            Connection.Open();
            // Like the other entry points, this run builds its own key, so separate runs log under
            // separate keys unless they start within the same millisecond.
            ClaveVerificacion = String.Format("{0}{1}{2}{3}{4}{5}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);

            NumeroPaso = "1.";
            DescripcionPaso = "Inicio de la verificación.";
            // The header id returned here is what the totals write and the final event use for
            // this run.
            BitacoraId = _verificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "G", CLS_Enums_Info.ArticleType.Articulo69, null, 0, null, OriginVer, false, ClaveVerificacion);

            try
            {

                _result = true;
                DataTable dtLayoutBook = new DataTable();
                NumeroPaso = "1.1";
                DescripcionPaso = "Descargando los libros en las ubicaciones correspondientes.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Descargando el libro.", MssgGral = "Descargando los libros en las ubicaciones correspondientes." });

                // Download failures are recorded from DwBl.ErrorList before the throw, as in the
                // other entry points.
                String LayoutPath = DwBl.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                NumeroPaso = "1.2";
                DescripcionPaso = "Validar que los libros con los actualizados.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando el libro.", MssgGral = "Validar que los libros con los actualizados." });

                DwBl.ValidateBookArticulos69And69B("LN.TB_ART_69A", ref _result);
                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Validando la información del layout.", MssgGral = "Validar que los libros con los actualizados." });

                DwBl.ValidateBookLN(LayoutPath, "LN.TB_ART_69", ref _result);
                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.3";
                DescripcionPaso = "Validar los Store procedure de la base de datos y actualizarlos de ser necesario.";
                DwBl.ValidateStoreProcedure("LN.TB_ART_69A", ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DwBl.ErrorList));
                    throw new System.Exception();
                }

                NumeroPaso = "1.4";
                DescripcionPaso = "Proceso de verificación.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "Verificando la información.", MssgGral = "Proceso de verificación." });

                // Step 1.4 is the same wrapped verification call as in the other entry points, on
                // the connection opened above.
                ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, ref _result, ref Connection, BitacoraId,
                    SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                if (!_result)
                {
                    throw new System.Exception();
                }

                NumeroPaso = "1.5";
                DescripcionPaso = "La información seleccionada ha sido verificada,  la validación de los estatus  puede durar más tiempo.";
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", MssgDet = "La información seleccionada ha sido verificada,  la validación de los estatus puede durar más tiempo.", MssgGral = "La validación de los estatus puede durar más tiempo." });

                if (dtResultGeneral != null) { dtResultGeneral.Dispose(); }
                // Goes through the wrapper below, which delegates to
                // CLS_Articulo69BAL.LoadGridGeneralA69Total and reports failure with a null return
                // and _result = false.
                dtResultGeneral = LoadGridGeneralA69Total(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref Connection);
                if (!_result) { throw new System.Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "A69_A69B_UPDATE_LOAD_GRID_GENERAL", TableValue = dtResultGeneral });

                NumeroPaso = "1.6";
                DescripcionPaso = "Recalculo de Totales.";

                String FechaUltimaVerificacion = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result) { throw new System.Exception(); }

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "BACKGROUND_PROCESS_STATIC_TEXT", StrValue = FechaUltimaVerificacion });
                DataTable dtBitacoraTotales = new DataTable();

                try
                {
                    // The totals calculation runs on the still-open shared connection, before the
                    // finally block closes it.
                    dtBitacoraTotales = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al traer los datos para la bitacora: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }


                try
                {
                    // A failure here is turned into _result = false with its own message, and the
                    // generic check below then aborts the run.
                    _verificationBAL.GuardarBitacoraVerificacion(0, "Totales", "G", CLS_Enums_Info.ArticleType.Articulo69, dtBitacoraTotales, BitacoraId, null, OriginVer, false, ClaveVerificacion);
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al guardar los datos de la verificación: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #region Eliminar Tablas Temporales

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_articulo69_a69b");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                try
                {
                    _verificationBAL.ValidateAndDeleteTableTEMP("ts_General_RFC_verify");
                }
                catch (System.Exception Ex)
                {
                    _result = false;
                    AddError(String.Format("Ocurrio el siguiente error al eliminar la tabla temporal: {0}", Ex.Message));
                }

                if (!_result) { throw new System.Exception(); }

                #endregion

                if (AutoSend)
                {
                    NumeroPaso = "1.8";
                    DescripcionPaso = "Envío de resultados.";
                    // Always passes false, matching the TotalAV entry point.
                    SendResult(false);


                }

                Finish("Los resultados fueron enviados correctamente.");
            }
            catch (System.Exception e)
            {
                StopByError();
            }
            finally
            {
                // Runs even when an early stage failed, so the temporary data is cleared no matter
                // which stage stopped the run.
                DeleteDatatableTemp69();
                Connection.Close();
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "FINAL_ACTION", IntValue = this.BitacoraId });
            }
        }

        #region A69 Page individual

        /// <summary>
        /// Delegates individual verification of the given RFCs to CLS_VerificationBAL, using the
        /// caller's connection, log id and key. _result becomes true only after the BAL call
        /// returns; on any exception it becomes false, the message goes to AddError and null is
        /// returned.
        /// </summary>
        public String ValidateIndividualArticulo69(CLS_Enums_Info.OriginType Origen, String RFCs, CLS_Enums_Info.VerificationType TipoVerificacion
            , ref Boolean _result, ref SqlConnection Connection, int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule,
            CLS_Enums_Info.OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            try
            {
                // The success return is this local, which starts as string.Empty and is not
                // reassigned, so callers tell outcomes apart by _result or by a null return.
                String ClaveVerificacion_SZ = string.Empty;

                CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();
                // Receives the ClaveVerificacion parameter, not the local above.
                _verificationBAL.ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OrigenVerificacion, ClaveVerificacion);
                _result = true;

                return ClaveVerificacion_SZ;
            }
            catch (System.Exception ex)
            {
                _result = false;
                AddError(string.Format("Ocurrio el siguiente error en el proceso de verificación Individual: {0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// This is the overload all three entry points call at step 1.4. It wraps
        /// CLS_VerificationBAL.ValidateGeneralArticulo69ByList so that an exception becomes _result
        /// = false plus an AddError message instead of leaving this method.
        /// </summary>
        public void ValidateGeneralArticulo69ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion
            , ref Boolean _result, ref SqlConnection Connection, int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule,
            CLS_Enums_Info.OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            try
            {
                CLS_VerificationBAL _verificationBAL = new CLS_VerificationBAL();
                _verificationBAL.ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OrigenVerificacion, ClaveVerificacion);
                // Set only after the BAL call returns without throwing, since callers throw as
                // soon as they see false.
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(String.Format("Ocurrio el siguiente error al validar Articulo 69 general: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Loads the individual A69 grid through a new CLS_Articulo69BAL on the caller's already
        /// open connection. Any exception yields a null table with _result = false.
        /// </summary>
        public DataTable LoadGridIndividualA69(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion
            , ref Boolean _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL _Articulo69BAL = new CLS_Articulo69BAL();
                DataTable dt = _Articulo69BAL.LoadGridIndidualA69(Origen, Verificacion, Connection);
                _result = true;
                return dt;
            }
            catch (System.Exception ex)
            {
                _result = false;
                AddError(String.Format("Ocurrio el siguiente error al cargar Grid Individual A69: {0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Same shape as LoadGridIndividualA69, but it calls the totals variant and uses its own
        /// error text, so the two failures can be told apart in the error list.
        /// </summary>
        public DataTable LoadGridIndividualA69Total(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion
            , ref Boolean _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL _Articulo69BAL = new CLS_Articulo69BAL();
                DataTable dt = _Articulo69BAL.LoadGridIndidualA69Total(Origen, Verificacion, Connection);
                _result = true;
                return dt;
            }
            catch (System.Exception ex)
            {
                _result = false;
                AddError(String.Format("Ocurrio el siguiente error al cargar Grid Individual Totales A69: {0}", ex.Message));
                return null;
            }
        }
        #endregion

        #region A69 Page general
        /// <summary>
        /// Step 1.5 loader for the first entry point. It creates a new CLS_Articulo69BAL for each
        /// call and uses the connection passed in; it does not open one itself.
        /// </summary>
        public DataTable LoadGridGeneralA69(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion
            , CLS_Enums_Info.OriginType Origen, ref Boolean _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL _a69BAL = new CLS_Articulo69BAL();
                DataTable dt = _a69BAL.LoadGridGeneralA69(Verificar, TipoVerificacion, Origen, Connection);
                _result = true;
                return dt;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(String.Format("Ocurrio el siguiente error al cargar Grid General A69: {0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Step 1.5 loader for ValidateGeneralArticulo69ByListTotal. Its error text is the same as
        /// LoadGridGeneralA69's, so the stored message alone does not show which of the two loaders
        /// failed.
        /// </summary>
        public DataTable LoadGridGeneralA69Total(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion
            , CLS_Enums_Info.OriginType Origen, ref Boolean _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL _a69BAL = new CLS_Articulo69BAL();
                DataTable dt = _a69BAL.LoadGridGeneralA69Total(Verificar, TipoVerificacion, Origen, Connection);
                _result = true;
                return dt;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(String.Format("Ocurrio el siguiente error al cargar Grid General A69: {0}", ex.Message));
                return null;
            }
        }

        #endregion
    }
}
