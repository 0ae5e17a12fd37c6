using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.BackgroundTask;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// Orchestrates the whole verification as a fixed sequence of steps. Every step reports
        /// through the shared _result flag, and the method throws a bare Exception as soon as the
        /// flag is false, so any failure skips all later steps and lands in the outer catch. The
        /// opened connection is passed by ref to every database step, so all the steps share one
        /// connection. Cleanup and the BitacoraId notification in the finally block run on success
        /// and on failure alike.
        /// </summary>
        public virtual void ValidateGeneralArticulo69B_ByListTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            bool _result;
            // The download helper is built with the IDProcess_SZ field, and its ErrorList is what
            // the error paths below copy into this object's errors.
            CLS_DownloadBL DownloadBL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
            CLS_VerificationDOFBL dofBL = new CLS_VerificationDOFBL();
            CLS_VerificationNotificationsBL notBL = new CLS_VerificationNotificationsBL();

            int BitacoraIdDOF = 0;
            int BitacoraIdNot = 0;

            String filebook69, filebook69NOT, filebook69DOF;
            filebook69 = filebook69NOT = filebook69DOF = String.Empty;

            // The connection is opened before the try block, and the finally block closes it.
            SqlConnection Connection = new SqlConnection(ConnectionString);
            Connection.Open();

            string ClaveVerificacion = String.Empty;
            // The key joins the year, month, day, hour, minute, second and millisecond values with
            // no zero padding, so their lengths vary. For example, month 1 with day 12 and month
            // 11 with day 2 both contribute the digits 112. The same key is passed to every log
            // record and every by-list verification in this run, which ties them together.
            ClaveVerificacion = String.Format("{0}{1}{2}{3}{4}{5}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
            NumeroPaso = "1";
            DescripcionPaso = "Iniciando el proceso de verificación por totales";

            // Creates the run's main log record with id 0, no totals and no parent id. The
            // returned id is kept in the BitacoraId field, which the LN_Bloqueado by-list
            // verification and the later totals save both reuse.
            BitacoraId = VerificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "ByList", CLS_Enums_Info.ArticleType.Articulo69B, null, 0, null, OriginVer, false, ClaveVerificacion);

            try
            {
                // The flag starts true, and each called step overwrites it through ref.
                _result = true;

                NumeroPaso = "2";
                DescripcionPaso = "Descargando y procesando archivos de DOF e INABI";
                // Progress messages use StepCustom "Msg"; the grid payloads further down use
                // different StepCustom tags.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg",
                    MssgGral = "Procesando layout LN_Bloqueado",
                    MssgDet = "Descargando el layout LN_Bloqueado"
                });

                // The returned file name is kept so that the sheet check later validates this
                // downloaded file.
                filebook69 = DownloadBL.DownloadLayout(CLS_DownloadBL.ListType.Art69B, ref _result);

                if (!_result)
                {
                    // String.Concat joins every entry of the download helper's ErrorList into one
                    // string with no separator, and that string is recorded before the throw.
                    AddError(String.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }
                if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                {
                    NumeroPaso = "4";
                    DescripcionPaso = "Descargando layout DOF69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Descargando el layout DOF69B"
                    });

                    filebook69DOF = DownloadBL.DownloadLayoutDOF(CLS_DownloadBL.ListType.Art69B, ref _result);

                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }

                    NumeroPaso = "6";
                    DescripcionPaso = "Descargando layout NOTIFICACIONES69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Descargando el layout NOTIFICACIONES69B"
                    });

                    filebook69NOT = DownloadBL.DownloadLayoutNotifications(CLS_DownloadBL.ListType.Art69B, ref _result);

                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }
                }

                NumeroPaso = "8";
                DescripcionPaso = "Validando libro de trábajo de layout LN_Bloqueado";
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg",
                    MssgGral = "Procesando layout LN_Bloqueado",
                    MssgDet = "Validando el libro de trabajo del layout LN_Bloqueado"
                });

                // The workbook check runs against the configured route for LN_Bloqueado, not
                // against the downloaded file name; the sheet check that follows uses the
                // downloaded file.
                DownloadBL.ValidateBookArticulos69And69B(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_LN_Bloqueado_Ruta, ref _result);

                if (!_result)
                {
                    AddError(String.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg",
                    MssgGral = "Procesando layout LN_Bloqueado",
                    MssgDet = "Validando la hoja del layout LN_Bloqueado"
                });

                // If the sheet check fails, the code throws without copying the download helper's
                // ErrorList, unlike the workbook check above.
                DownloadBL.ValidateBookLN(filebook69, LORVAVEX.PROCNASA.GLOBAL.CONFIG.Sheet69_LN_Bloqueado, ref _result);

                if (!_result)
                {
                    throw new Exception();
                }


                // Mirrors the LN_Bloqueado workbook and sheet checks for DOF69B and then
                // NOTIFICACIONES69B, each pairing its configured route with its downloaded file
                // and its own sheet setting.
                if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                {
                    NumeroPaso = "10";
                    DescripcionPaso = " Validando libro de trábajo de layout DOF69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Validando el libro de trabajo del layout DOF69B"
                    });

                    DownloadBL.ValidateBookArticulos69And69B(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_DOF69B_Ruta, ref _result);

                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Validando la hoja del layout DOF69B"
                    });

                    DownloadBL.ValidateBookLN(filebook69DOF, LORVAVEX.PROCNASA.GLOBAL.CONFIG.Sheet69B_DOF69B, ref _result);

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    NumeroPaso = "11";
                    DescripcionPaso = "Validando libro de trábajo de layout NOTIFICACIONES69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Validando el libro de trabajo del layout NOTIFICACIONES69B"
                    });

                    DownloadBL.ValidateBookArticulos69And69B(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_NOT69B_Ruta, ref _result);

                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Validando la hoja del layout NOTIFICACIONES69B"
                    });

                    DownloadBL.ValidateBookLN(filebook69NOT, LORVAVEX.PROCNASA.GLOBAL.CONFIG.Sheet69B_NOT69B, ref _result);

                    if (!_result)
                    {
                        throw new Exception();
                    }
                }

                NumeroPaso = "12";
                DescripcionPaso = " Validando procedimientos almacenados e rango de fechas";
                // The stored-procedure and date-range validation is keyed by the same configured
                // route as the workbook check, once per layout.
                DownloadBL.ValidateStoreProcedure(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_LN_Bloqueado_Ruta, ref _result);
                if (!_result)
                {
                    AddError(String.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }



                if (OriginVer == CLS_Enums_Info.OriginVerification.Todos )
                {

                    NumeroPaso = "13";
                    DescripcionPaso = " Validando procedimientos almacenados e rango de fechas DOF69B";
                    DownloadBL.ValidateStoreProcedure(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_DOF69B_Ruta, ref _result);
                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }

                    NumeroPaso = "14";
                    DescripcionPaso = " Validando procedimientos almacenados e rango de fechas NOTIFICACIONES69B";
                    DownloadBL.ValidateStoreProcedure(LORVAVEX.PROCNASA.GLOBAL.CONFIG.LN_NOT69B_Ruta, ref _result);
                    if (!_result)
                    {
                        AddError(String.Concat(DownloadBL.ErrorList));
                        throw new Exception();
                    }

                }


                NumeroPaso = "15";
                DescripcionPaso = "Validando por totales el layout LN_Bloqueado";

                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg",
                    MssgGral = "Procesando layout LN_Bloqueado",
                    MssgDet = "Iniciando el proceso para validar por Totales"
                });

                // Runs the LN_Bloqueado by-list verification on the shared connection under the
                // main log id and the run key. The wrapper turns any exception into _result =
                // false and a recorded error.
                ValidateGeneralArticulo69B_ByList(Origen, TipoVerificacion, ref _result, ref  Connection, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                if (!_result)
                {
                    throw new Exception();
                }


                // The table starts empty so the variable is assigned even if the calculation
                // throws; in that case the flag check that follows stops the run.
                DataTable dtTotales = new DataTable();
                try
                {
                    // The article type comes from the ArtType field rather than a literal, and the
                    // totals are calculated in General mode on the shared connection.
                    dtTotales = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al intentar obtener Totales.\r\n{0}", e.Message));
                }

                if (!_result)
                {
                    throw new Exception();
                }

                try
                {
                    // Saves the log again with the id from the start of the run and the totals
                    // table, using "SinID" where the first call passed an empty string.
                    VerificationBAL.GuardarBitacoraVerificacion(0, "SinID", "ByList", CLS_Enums_Info.ArticleType.Articulo69B, dtTotales, BitacoraId, null, OriginVer, false, ClaveVerificacion);
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al intentar Guardar la Bitacora.\r\n{0}", e.Message));
                }

                if (!_result)
                {
                    throw new Exception();
                }

                if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                {
                    try
                    {
                        // Creates a separate log record for DOF69B in the same way as the main one
                        // (id 0, no totals), and the DOF by-list verification and totals save
                        // below use the returned id. A failure here is caught, but the flag is
                        // next tested only after the DOF verification call, which also receives
                        // the flag by ref.
                        BitacoraIdDOF = VerificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "ByList", CLS_Enums_Info.ArticleType.DOF69B, null, 0, null, OriginVer, false, ClaveVerificacion);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar Guardar la Bitacora.\r\n{0}", e.Message));
                    }

                    NumeroPaso = "16";
                    DescripcionPaso = "Validando por totales el layout DOF69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Cargando registros del layout DOF69B. "
                    });
                    // A new DOF business object is created here for the verification, separate
                    // from dofBL, which is used later to load the DOF grid.
                    CLS_VerificationDOFBL dofByListBL = new CLS_VerificationDOFBL();
                    dofByListBL.ValidateGeneralDOF69B_ByList(Origen, TipoVerificacion, ref _result, ref Connection, BitacoraIdDOF, SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                    if (!_result)
                    {
                        throw new Exception();
                    }
                    DataTable dtTotalesDof = new DataTable();
                    try
                    {
                        // Same totals calculation as for LN_Bloqueado, but with the DOF69B article
                        // type given explicitly.
                        dtTotalesDof = VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.DOF69B, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar obtener los Totales.\r\n{0}", e.Message));
                    }
                    if (!_result)
                    {
                        throw new Exception();
                    }
                    try
                    {
                        // Saves the DOF totals against the DOF log id created above.
                        VerificationBAL.GuardarBitacoraVerificacion(0, "SinID", "ByList", CLS_Enums_Info.ArticleType.DOF69B, dtTotalesDof, BitacoraIdDOF, null, OriginVer, false, ClaveVerificacion);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar Guardar la Bitacora.\r\n{0}", e.Message));
                    }

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    try
                    {
                        // Creates the notifications log record; here the flag is checked straight
                        // away, before the notification verification runs.
                        BitacoraIdNot = VerificationBAL.GuardarBitacoraVerificacion(0, String.Empty, "ByList", CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, 0, null, OriginVer, false, ClaveVerificacion);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar Guardar la Bitacora.\r\n{0}", e.Message));
                    }

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    NumeroPaso = "17";
                    DescripcionPaso = "Validando por totales el layout NOTIFICACIONES69B";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Cargando registros del layout NOTIFICACIONES69B. "
                    });
                    CLS_VerificationNotificationsBL notByListBL = new CLS_VerificationNotificationsBL();
                    // Runs the notification verification under the notifications log id, with the
                    // same connection, run key and options as the other two layouts.
                    notByListBL.ValidateGeneralNOT69B_ByList(Origen, TipoVerificacion, ref _result, ref Connection, BitacoraIdNot, SaveInvoiceV, InvoiceModule, OriginVer, ClaveVerificacion);

                    if (!_result)
                    {
                        throw new Exception();
                    }
                    DataTable dtTotalesNot = new DataTable();
                    try
                    {
                        dtTotalesNot = VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, CLS_Enums_Info.GeneralOrIndividual.General, Connection);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar obtener los Totales.\r\n{0}", e.Message));
                    }

                    if (!_result)
                    {
                        throw new Exception();
                    }
                    try
                    {
                        // Saves the notification totals against the notifications log id.
                        VerificationBAL.GuardarBitacoraVerificacion(0, "SinID", "ByList", CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, dtTotalesNot, BitacoraIdNot, null, OriginVer, false, ClaveVerificacion);
                    }
                    catch (Exception e)
                    {
                        _result = false;
                        AddError(String.Format("Error al intentar Guardar la Bitacora.\r\n{0}", e.Message));
                    }

                    if (!_result)
                    {
                        throw new Exception();
                    }
                    NumeroPaso = "18";
                    DescripcionPaso = "Generando resumen de los layouts";
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Msg",
                        MssgGral = "Procesando layout LN_Bloqueado",
                        MssgDet = "Generando resumen para los layouts  LN_Bloqueado, DOF6B y NOTIFICACIONES69B. "
                    });

                    // Builds the combined summary over the three layouts. It runs only in this
                    // branch, after all three sets of totals are saved.
                    NewResumen69B(Origen, ref _result, ref Connection);

                    if (!_result)
                    {
                        throw new Exception();
                    }
                }


                NumeroPaso = "19";
                DescripcionPaso = "Cargando el grid del layout LN_Bloqueado";
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg",
                    MssgGral = "Procesando layout LN_Bloqueado",
                    MssgDet = "Cargando registros del layout LN_Bloqueado"
                });

                // dtResultGeneral is a field that keeps its table between runs, so the previous
                // table is disposed before it is replaced.
                if (dtResultGeneral != null)
                {
                    dtResultGeneral.Dispose();
                }

                // Loads the totals grid for LN_Bloqueado; on failure the wrapper returns null and
                // clears the flag, which stops the run before the null table is published.
                dtResultGeneral = LoadGridGeneralA69BTotal(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref Connection);

                if (!_result)
                {
                    throw new Exception();
                }

                // The full table is sent to the listener under the "DataTableValue" tag; the DOF,
                // notification and summary tables use their own tags so the receiver can tell them
                // apart.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "DataTableValue",
                    TableValue = dtResultGeneral
                });

                if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                {
                    NumeroPaso = "20";
                    DescripcionPaso = "Cargando el grid del layout DOF69B";

                    if (dtResultDOFGeneral != null)
                    {
                        dtResultDOFGeneral.Dispose();
                    }
                    // The DOF grid is loaded through dofBL, created at the top of the method, and
                    // its previous table is disposed first in the same way.
                    dtResultDOFGeneral = dofBL.LoadGridDOFGeneralA69BTotal(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref _result, ref Connection);

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "DataTableDOFValue",
                        TableValue = dtResultDOFGeneral
                    });

                    NumeroPaso = "21";
                    DescripcionPaso = "Cargando el grid del layout NOTIFICACIONES69B";

                    if (dtResultNotifGeneral != null)
                    {
                        dtResultNotifGeneral.Dispose();
                    }
                    dtResultNotifGeneral = notBL.LoadGridNOTGeneralA69BTotal(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref _result, ref Connection);

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "DataTableNotValue",
                        TableValue = dtResultNotifGeneral
                    });

                    NumeroPaso = "22";
                    DescripcionPaso = "Cargando el resumen para los layouts LN_Bloqueado, DOF69B y NOTIFICACIONES69B";

                    if (dtResumenGeneral != null)
                    {
                        dtResumenGeneral.Dispose();
                    }

                    // Loads the summary grid in General mode, which reads the summary produced by
                    // NewResumen69B earlier in the same branch.
                    dtResumenGeneral = LoadGridGeneralResumen69BTotal(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, CLS_Enums_Info.GeneralOrIndividual.General, ref _result, ref Connection);

                    if (!_result)
                    {
                        throw new Exception();
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "DataTableResumenValue",
                        TableValue = dtResumenGeneral
                    });
                }



                NumeroPaso = "23";
                DescripcionPaso = "Proceso terminado";

                // The last-verification text for Article 69B is sent to the listener under the
                // "Msg_69" tag.
                String LastVerfTbx = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                if (!_result)
                {
                    throw new Exception();
                }
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Msg_69",
                    StrValue = LastVerfTbx
                });

                try
                {
                    // Four temporary table names are removed in this order. Each removal is
                    // checked on its own, so a failure stops the remaining removals and sends the
                    // run to StopByError.
                    VerificationBAL.ValidateAndDeleteTableTEMP("_MinetraTempA69");
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al limpiar temporales.\r\n{0}", e.Message));
                }
                if (!_result)
                {
                    throw new Exception();
                }

                try
                {
                    VerificationBAL.ValidateAndDeleteTableTEMP("_MinetraTempDownloadA69");
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al limpiar temporales.\r\n{0}", e.Message));
                }
                if (!_result)
                {
                    throw new Exception();
                }

                try
                {
                    VerificationBAL.ValidateAndDeleteTableTEMP("MyDocuments_MinetraTempDownloadA69");
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al limpiar temporales.\r\n{0}", e.Message));
                }
                if (!_result)
                {
                    throw new Exception();
                }
                try
                {
                    VerificationBAL.ValidateAndDeleteTableTEMP("MyDocuments_MinetraTempA69");
                }
                catch (Exception e)
                {
                    _result = false;
                    AddError(String.Format("Error al limpiar temporales.\r\n{0}", e.Message));
                }
                if (!_result)
                {
                    throw new Exception();
                }

                // Results are sent only when the AutoSend field is set, and this happens after the
                // cleanup of temporary tables.
                if (AutoSend)
                {
                    NumeroPaso = "24";
                    DescripcionPaso = "Enviando resultados a servidor  LN_Bloqueado";
                    SendResult(false);
                }
                // The return leaves the try block on success, and the finally block still runs
                // after it.
                Finish("Proceso Terminado");
                return;
            }
            catch (Exception ex)
            {
                // Every failure reaches this point, including the bare exceptions thrown above.
                // For most of them the error text was already recorded with AddError before the
                // throw.
                StopByError();
            }
            finally
            {
                // Elimina tablas temporales
                DeleteDatatableTemp69B();

                // Because it is in the finally block, the connection is closed after both the
                // successful return and the error path.
                Connection.Close();
                // The main log id is sent to the listener as the last event on every exit from the
                // try block.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "BitacoraId",
                    IntValue = BitacoraId
                });
            }
        }
        
        /// <summary>
        /// Delegates an individual verification of the given RFCs to the business layer. The
        /// business call's result is not captured: on success the method returns an empty string
        /// and sets _result true; on any exception it returns null, sets _result false and records
        /// "Error" plus the exception message.
        /// </summary>
        public string ValidateIndividualArticulo69B(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection, int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            try
            {
                string dtResul = String.Empty;

                CLS_VerificationBAL BalVerification =
                    new CLS_VerificationBAL();

                BalVerification.ValidateIndividualArticulo69B(Origen, RFCs, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion);

                _result = true;
                return dtResul;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error {0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// The wrapper used by the general totals process for LN_Bloqueado. It passes every
        /// argument through to the business layer on the caller's connection, sets _result true on
        /// success, and on any exception sets _result false and records the message instead of
        /// throwing.
        /// </summary>
        public void ValidateGeneralArticulo69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
          int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            try
            {
                CLS_VerificationBAL BalVerification =
                                new CLS_VerificationBAL();
                BalVerification.ValidateGeneralArticulo69B_ByList(Origen, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion);
                _result = true;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al validar general.\r\n{0}", e.Message));
            }
        }

        /// <summary>
        /// Returns the general Article 69B grid from the business layer. On any exception it
        /// returns null with _result false, and the recorded message always begins with the
        /// slow-server text followed by the exception message, whatever the cause.
        /// </summary>
        public DataTable LoadGridGeneralA69B(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69B_BAL Articulo69BBll = new CLS_Articulo69B_BAL();
                DataTable DtGrid = Articulo69BBll.LoadGridGeneralA69B(Verificar, TipoVerificacion, Origen, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("El servidor tardo mucho en dar respuesta intente nuevamente\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Returns the general totals grid that the main process publishes for LN_Bloqueado. On any
        /// exception it returns null with _result false, so callers must check the flag before
        /// using the table.
        /// </summary>
        public DataTable LoadGridGeneralA69BTotal(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69B_BAL Articulo69BBll = new CLS_Articulo69B_BAL();
                DataTable DtGrid = Articulo69BBll.LoadGridGeneralA69BTotal(Verificar, TipoVerificacion, Origen, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al cargar el grid general por totales.\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Same pattern as the totals grid loader, but calls the business layer's AV variant and
        /// records its own error text.
        /// </summary>
        public DataTable LoadGridGeneralA69BTotalAV(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69B_BAL Articulo69BBll = new CLS_Articulo69B_BAL();
                DataTable DtGrid = Articulo69BBll.LoadGridGeneralA69BTotalAV(Verificar, TipoVerificacion, Origen, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al cargar el grid general por totales AV.\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Loads the individual grid for the given RFCs through the business layer's
        /// LoadGridIndidualA69B. It returns null with _result false on any exception.
        /// </summary>
        public DataTable LoadGridIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69B_BAL Articulo69BBll = new CLS_Articulo69B_BAL();
                DataTable DtGrid = Articulo69BBll.LoadGridIndidualA69B(Origen, Verificacion, TipoVerificacion, RFCs, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al cargar el grid individual.\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Totals variant of the individual grid loader; it shares the same error text as the plain
        /// individual loader, so the two failures read alike in the error list.
        /// </summary>
        public DataTable LoadGridIndividualA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, 
            CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69B_BAL Articulo69BBll = new CLS_Articulo69B_BAL();
                DataTable DtGrid = Articulo69BBll.LoadGridIndidualA69BTotal(Origen, Verificacion, TipoVerificacion, RFCs, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(String.Format("Error al cargar el grid individual.\r\n{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Asks the summary business object to build a new summary on the caller's connection. On
        /// failure the message is written to the daily log file with type "A" and also recorded
        /// with AddError, and _result is set false.
        /// </summary>
        public void NewResumen69B(CLS_Enums_Info.OriginType Origen, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                CLS_ResumenGenLNBAL LNBAL = new CLS_ResumenGenLNBAL();
                LNBAL.ExecuteNewSummary(Origen, Connection);
                _result = true;
            }
            catch (Exception e)
            {
                saveLog(String.Format("Error al NewResumen69B, mensaje: {0}", e.Message), "A");
                _result = false;
                AddError(String.Format("Error al NewResumen69B, mensaje: {0}", e.Message));
            }
        }

        /// <summary>
        /// Picks the summary grid by mode: General and Individual call different business methods.
        /// For any other value the empty table created first is returned with _result true.
        /// </summary>
        public DataTable LoadGridGeneralResumen69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.GeneralOrIndividual TipoVerificacion, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                DataTable Dt = new DataTable();
                CLS_ResumenGenLNBAL LNBAL = new CLS_ResumenGenLNBAL();
                if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.General)
                {
                    Dt = LNBAL.LoadGridResumenA69B(Origen, Verificar, Connection);
                }
                else if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.Individual)
                {
                    Dt = LNBAL.LoadGridResumenIndividualA69B(Origen, Verificar, Connection);
                }
                _result = true;
                return Dt;
            }
            catch (Exception e)
            {
                // On failure this writes to the daily log file and records the same message with
                // AddError, then returns null.
                saveLog(String.Format("Error al LoadGridGeneralResumen69B, mensaje: {0}", e.Message), "A");
                _result = false;
                AddError(String.Format("Error al LoadGridGeneralResumen69B, mensaje: {0}", e.Message));
                return null;
            }
        }


        /// <summary>
        /// Appends one line to a log file under C:\HERRAMIENTAS_Minetra, creating the folder and
        /// the file if needed. There is one file per day, named from the date in ddMMyyyy format.
        /// </summary>
        public void saveLog(String Message, String type)
        {

            try
            {
                // The file name comes from the current date in ddMMyyyy form, so all calls on one
                // day append to the same file.
                string RutaLogs = String.Format(@"C:\HERRAMIENTAS_Minetra\LOGS_CADENA_{0}.txt", DateTime.Now.ToString("ddMMyyyy"), CONFIG.Username, CONFIG.ProjectCode);
                if (!Directory.Exists(@"C:\HERRAMIENTAS_Minetra"))
                {
                    Directory.CreateDirectory(@"C:\HERRAMIENTAS_Minetra");
                }
                if (!File.Exists(RutaLogs))
                {
                    // File.Create returns an open stream; disposing it at once releases the file
                    // before AppendText opens it.
                    File.Create(RutaLogs).Dispose();
                }
                StreamWriter Log1 = File.AppendText(RutaLogs);
                // Each entry is the current DateTime in its default text form, the type and the
                // message, separated by commas and ended by the WriteLine that follows.
                Log1.Write("{0},{1},{2}", DateTime.Now, type, Message);
                Log1.WriteLine();
                Log1.Flush();
                // Any exception in this method, including one thrown while writing, is caught and
                // ignored, so a logging problem never reaches the caller.
                Log1.Close();

            }
            catch (Exception e)
            {

            }
        }


    }


}
