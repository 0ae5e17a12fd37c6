/*
 * Runs the Articulo 69 blacklist verification as numbered steps, reporting progress to the view
 * through callback events, and selects the project whose connection strings later queries read.
 * Each of the three verification entry points opens one SqlConnection and a log entry. Then, in
 * order, it downloads the Art69 layout, checks the RFCArticulo69 table and its stored procedure,
 * runs the RFC check, loads the result table, reads the latest verification date, and writes
 * computed totals back under the same log id. A failing step sets a bool passed by ref, which is
 * turned into an exception so control jumps to StopByError. Inside the try, the finally block
 * removes the temporary 69 data, closes the connection and hands the log id to the view.
 * VerifySelectProject fills the global configuration that GetNewRFC69 and GetNewRFC69B read, so it
 * has to run before them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.EVRERA.BackgroundTask;
using DevExpress.XtraSplashScreen;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {

        /// <summary>
        /// Individual flow for the RFCs passed in RFCs; it ends by sending the loaded table with
        /// LOADONGRIDINDIVIDUALINICIO. It returns nothing: success ends in Finish, failure in
        /// StopByError, and the outcome is seen only through callback events and object state such
        /// as dtResultIndividual, BitacoraId and the errors added with AddError.
        /// </summary>
        public virtual void ValidateIndividualArticulo69Total(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            // Both helpers are created per call. Download_BLO gathers its own errors in ErrorList,
            // which the steps below copy into this object's errors before failing.
            CLS_DownloadBL Download_BLO = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL Verify_BLO = new CLS_VerificationBAL();
            // * declaramos conexion
            SqlConnection _cn = new SqlConnection(this.ConnectionString);
            // The connection is opened before the try, so an exception thrown here goes straight
            // to the caller, without StopByError or the IDBITACORA event.
            _cn.Open();

            // * Guardamos el paso en la bitacora
            NumeroPaso = "1"; DescripcionPaso = "Inciando bitacora.";
            // The opening log call passes id 0 and no totals, and its return value becomes
            // BitacoraId, which the closing log call and the IDBITACORA event both reuse. Like
            // Open above, it runs before the try, so its exceptions also reach the caller
            // directly.
            this.BitacoraId = Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionIndividual",
                                                        EntityObjects.CLS_Enums_Info.ArticleType.Articulo69, null, 0, null);
            try
            {
                // Receives what the step 5 wrapper returns: an empty string on success, null on
                // failure.
                string _msgError = string.Empty;

                // Shared success flag: each step gets it by ref and it is tested right after each
                // call. It starts true, so a step that never writes it counts as passed.
                bool _result = true;
                // * Descargamos el layout / catalogo
                NumeroPaso = "2"; DescripcionPaso = "Descargar layout d configuracion.";
                // SHOWLOADING events carry progress text to the view (MssgDet for detail, MssgGral
                // for the general line); nothing here reads a reply from FireEvent.
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo configuración de Art69",
                    MssgGral = "Por favor espere..."
                });

                // The layout download signals failure only through _result, not by throwing, which
                // is why the flag is tested next.
                Download_BLO.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result)
                {
                    // The helper's errors are copied into this object's error list first, because
                    // the exception thrown next carries no message of its own.
                    AddError(string.Concat(Download_BLO.ErrorList));
                    // The bare exception only jumps to the catch, which discards it. Anything that
                    // explains the failure must already have been added with AddError.
                    throw new System.Exception();
                }


                // * Accedemos a la tabla y el procedimiento almacenado para la verificacion
                NumeroPaso = "3"; DescripcionPaso = "Verificar estructura Book RFCArticulo69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Estructura Book Articulo 69...",
                    MssgGral = "Por favor espere..."
                });

                // Checks the RFCArticulo69 table structure after the layout download; its errors
                // are copied the same way as in step 2.
                Download_BLO.ValidateBookArticulos69And69B("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }


                // NumeroPaso and DescripcionPaso are set before each step, so when the catch runs
                // they still name the step that failed. Step 4 fires no progress event, so the
                // view keeps showing the step 3 text.
                NumeroPaso = "4"; DescripcionPaso = "Verificar procedimiento almacenado articulo 69.";
                Download_BLO.ValidateStoreProcedure("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }

                // * Realizamos el Cruce con el archivo
                NumeroPaso = "5"; DescripcionPaso = "Verificando RFCs en articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando RFC...",
                    MssgGral = "Por favor espere..."
                });

                // The wrapper catches its own exceptions, adds their message with AddError and
                // sets _result to false, so only the flag needs testing here.
                _msgError = this.ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref _result , ref _cn , this.BitacoraId, SaveInvoiceV, InvoiceModule);


                if (!_result)
                    throw new System.Exception();

                DescripcionPaso = "Obteniendo Comprobantes.";

                // * Cargamos los datos nuevos a la tabla de comprobantes verificados
                NumeroPaso = "6"; DescripcionPaso = "Cargando resultados articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo resultados de verificacion",
                    MssgGral = "Por favor espere..."
                });

               

                // The table from an earlier run is disposed before the field is overwritten. The
                // view received that same instance from an earlier LOADONGRIDINDIVIDUALINICIO
                // event.
                if (this.dtResultIndividual != null)
                    this.dtResultIndividual.Dispose();

                // Reads the results over the same open connection after the check, with load type
                // CargarGridVericacion. This flow uses the Total loader with origin as its first
                // argument.
                this.dtResultIndividual = LoadGridIndividualA69Total(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref _result, ref _cn);
                if (!_result)
                    throw new System.Exception();

                // The view gets the new table only after the load reported success through
                // _result.
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "LOADONGRIDINDIVIDUALINICIO",
                    TableValue = this.dtResultIndividual
                });

                // * Actualizamos la fecha de las consultas y la fecha de las facturas checked al final
                NumeroPaso = "7"; DescripcionPaso = "Obteniendo fechas actualizadas de verificacion articulo 69.";
                // UltimaVerificacion reports failure through _result like the other steps. The
                // date string it returns goes to the view with CONTROLDATEVERIFICATION.
                string _fechaVerificacion = this.UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result)
                    throw new System.Exception();

                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "CONTROLDATEVERIFICATION",
                    StrValue = _fechaVerificacion
                });

                // Totals are computed for Origen and this.ArtType, not a fixed article type, over
                // the shared connection. The call takes no ref flag, so a failure here reaches the
                // catch only as an exception.
                DataTable _datatotals = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, _cn);

                // Closing log call: the same arguments as the opening one, except it passes the
                // totals table and the BitacoraId that call returned where the opening call passed
                // null and 0.
                Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionIndividual",
                                               EntityObjects.CLS_Enums_Info.ArticleType.Articulo69,
                                               _datatotals, this.BitacoraId, null);

                // Mail is sent only when AutoSend is set, and only after the totals are logged. An
                // exception from SendResult still lands in StopByError.
                if (this.AutoSend)
                {
                    NumeroPaso = "8"; DescripcionPaso = "Envio de correo electrónico.";
                    this.SendResult();
                }

                // Finish is reached only when every step passed, since each failure throws before
                // this line.
                Finish("Proceso finalizado correctamente");
            }
            catch (System.Exception exc)
            {
                // The exception object is not used. StopByError works from the object's state,
                // such as the step fields and the errors added earlier.
                this.StopByError();
            }
            finally
            {  
                // Cleanup runs after success or failure once the try is entered: the temporary 69
                // data is removed, the shared connection closed, and the log id sent with
                // IDBITACORA, so the view gets it even when the run stopped early.
                this.DeleteDatatableTemp69();
                _cn.Close();
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "IDBITACORA", IntValue = this.BitacoraId
                });
            }
        }

        /// <summary>
        /// General flow over a list. It repeats the individual flow's steps but takes no RFC
        /// argument. Step 5 calls a seven-argument overload of this same name, and step 6 loads
        /// with LoadGridGeneralA69 rather than the Total loader.
        /// </summary>
        public virtual void ValidateGeneralArticulo69ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            CLS_DownloadBL Download_BLO = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL Verify_BLO = new CLS_VerificationBAL();
            // * declaramos conexion
            SqlConnection _cn = new SqlConnection(this.ConnectionString);
            _cn.Open();

            // * Guardamos el paso en la bitacora
            NumeroPaso = "1"; DescripcionPaso = "Inciando bitacora.";
            // Logged as VerificacionGeneral with id 0; the returned id becomes BitacoraId for the
            // closing log call and the IDBITACORA event.
            this.BitacoraId = Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionGeneral",
                                                        EntityObjects.CLS_Enums_Info.ArticleType.Articulo69, null, 0, null);
            try
            {

                // Same shared success flag as in the individual flow: it starts true and is tested
                // after each step.
                bool _result = true;
                DataTable _dtResultado = new DataTable();

                
                // * Descargamos el layout / catalogo
                NumeroPaso = "2"; DescripcionPaso = "Descargar layout d configuracion.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo configuración de Art69",
                    MssgGral = "Por favor espere..."
                });

                // Same layout download as the individual flow; failure is reported through _result
                // and copied from ErrorList before throwing.
                Download_BLO.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }


                // * Accedemos a la tabla y el procedimiento almacenado para la verificacion
                NumeroPaso = "3"; DescripcionPaso = "Verificar estructura Book RFCArticulo69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Estructura Book Articulo 69...",
                    MssgGral = "Por favor espere..."
                });

                // Same table-structure check on RFCArticulo69; the flows duplicate these steps, so
                // a change to one step has to be repeated in each copy.
                Download_BLO.ValidateBookArticulos69And69B("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }


                // Stored procedure check for RFCArticulo69; as in the individual flow, no progress
                // event is fired for this step.
                NumeroPaso = "4"; DescripcionPaso = "Verificar procedimiento almacenado articulo 69.";
                Download_BLO.ValidateStoreProcedure("RFCArticulo69" , ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }

                


                // * Realizamos el Cruce con el archivo
                NumeroPaso = "5"; DescripcionPaso = "Verificando RFCs en articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando RFC...",
                    MssgGral = "Por favor espere..."
                });

                // Overload resolution selects the version taking ref bool and ref SqlConnection,
                // so this is not a recursive call. It reports failure through _result, which is
                // tested next.
                this.ValidateGeneralArticulo69ByList(Origen, TipoVerificacion , ref _result , ref _cn , this.BitacoraId, SaveInvoiceV, InvoiceModule);

                if (!_result)
                    throw new System.Exception();



                // * Cargamos los datos nuevos a la tabla de comprobantes verificados
                NumeroPaso = "6"; DescripcionPaso = "Cargando resultados articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo resultados de verificacion",
                    MssgGral = "Por favor espere..."
                });



                // The earlier general result table is disposed before the field gets the new one;
                // the view got that instance from a previous LOADONGRIDGENERALINICIO event.
                if (this.dtResultGeneral != null)
                    this.dtResultGeneral.Dispose();

                // The argument order here is load type, verification type, then origin, unlike the
                // individual loader, which takes origin first.
                this.dtResultGeneral = LoadGridGeneralA69(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref _cn);
                if (!_result)
                    throw new System.Exception();


                //Retorna a la vista
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "LOADONGRIDGENERALINICIO",
                    TableValue = this.dtResultGeneral
                });

                // * Actualizamos la fecha de las consultas y la fecha de las facturas checked al final
                NumeroPaso = "7"; DescripcionPaso = "Obteniendo fechas actualizadas de verificacion articulo 69.";
                // The latest verification date for Articulo69; a false _result sends control to
                // StopByError.
                string _fechaVerificacion = this.UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result)
                    throw new System.Exception();

                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "CONTROLDATEVERIFICATION",
                    StrValue = _fechaVerificacion
                });

                // Totals use this.ArtType over the shared connection and, having no ref flag, fail
                // only by throwing.
                DataTable _datatotals = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, _cn);

                // Updates the log entry opened at step 1 with the totals, using the id that call
                // returned.
                Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionGeneral",
                                               EntityObjects.CLS_Enums_Info.ArticleType.Articulo69,
                                               _datatotals, this.BitacoraId, null);

                if (this.AutoSend)
                {
                    NumeroPaso = "8"; DescripcionPaso = "Envio de correo electrónico.";
                    this.SendResult();
                }

                Finish("Proceso finalizado correctamente");
            }
            catch (System.Exception exc)
            {
                // Failure of any step ends here; NumeroPaso and DescripcionPaso still hold the
                // failing step.
                this.StopByError();
            }
            finally
            {
                // Same cleanup as the individual flow: the temporary 69 data, the connection close
                // and the IDBITACORA event run whether the try succeeded or not.
                this.DeleteDatatableTemp69();
                _cn.Close();
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "IDBITACORA",
                    IntValue = this.BitacoraId
                });
            }
        }

        /// <summary>
        /// Identical to ValidateGeneralArticulo69ByList except at step 6, which loads the grid with
        /// LoadGridGeneralA69Total. Both share the same seven-argument check overload at step 5.
        /// </summary>
        public virtual void ValidateGeneralArticulo69ByListTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            CLS_DownloadBL Download_BLO = new CLS_DownloadBL(this.IDProcess_SZ);
            CLS_VerificationBAL Verify_BLO = new CLS_VerificationBAL();
            // * declaramos conexion
            SqlConnection _cn = new SqlConnection(this.ConnectionString);
            _cn.Open();

            // * Guardamos el paso en la bitacora
            NumeroPaso = "1"; DescripcionPaso = "Inciando bitacora.";
            this.BitacoraId = Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionGeneral",
                                                        EntityObjects.CLS_Enums_Info.ArticleType.Articulo69, null, 0, null);
            try
            {

                bool _result = true;
                DataTable _dtResultado = new DataTable();


                // * Descargamos el layout / catalogo
                NumeroPaso = "2"; DescripcionPaso = "Descargar layout d configuracion.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo configuración de Art69",
                    MssgGral = "Por favor espere..."
                });

                Download_BLO.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }


                // * Accedemos a la tabla y el procedimiento almacenado para la verificacion
                NumeroPaso = "3"; DescripcionPaso = "Verificar estructura Book RFCArticulo69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Estructura Book Articulo 69...",
                    MssgGral = "Por favor espere..."
                });

                Download_BLO.ValidateBookArticulos69And69B("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }


                NumeroPaso = "4"; DescripcionPaso = "Verificar procedimiento almacenado articulo 69.";
                Download_BLO.ValidateStoreProcedure("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(Download_BLO.ErrorList));
                    throw new System.Exception();
                }




                // * Realizamos el Cruce con el archivo
                NumeroPaso = "5"; DescripcionPaso = "Verificando RFCs en articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando RFC...",
                    MssgGral = "Por favor espere..."
                });

                // The ref-flag overload again; its outcome is read only from _result.
                this.ValidateGeneralArticulo69ByList(Origen, TipoVerificacion, ref _result, ref _cn, this.BitacoraId, SaveInvoiceV, InvoiceModule);

                if (!_result)
                    throw new System.Exception();

                DescripcionPaso = "Obteniendo Comprobantes.";

                // * Cargamos los datos nuevos a la tabla de comprobantes verificados
                NumeroPaso = "6"; DescripcionPaso = "Cargando resultados articulo 69.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Obteniendo resultados de verificacion",
                    MssgGral = "Por favor espere..."
                });



                if (this.dtResultGeneral != null)
                    this.dtResultGeneral.Dispose();

                // Total variant of the general loader with the same argument order as the plain
                // one: load type, verification type, origin.
                this.dtResultGeneral = LoadGridGeneralA69Total(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref _result, ref _cn);
                if (!_result)
                    throw new System.Exception();

                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "LOADONGRIDGENERALINICIO",
                    TableValue = this.dtResultGeneral
                });

                // * Actualizamos la fecha de las consultas y la fecha de las facturas checked al final
                NumeroPaso = "7"; DescripcionPaso = "Obteniendo fechas actualizadas de verificacion articulo 69.";
                // Date read for the view once the grid has been sent; failure is signalled through
                // _result.
                string _fechaVerificacion = this.UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result)
                    throw new System.Exception();

                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "CONTROLDATEVERIFICATION",
                    StrValue = _fechaVerificacion
                });

                // Totals for the log entry, computed over the still-open shared connection before
                // it is closed in finally.
                DataTable _datatotals = VerificationDAL.CalculateTotalsCheck(Origen, this.ArtType, _cn);

                Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionGeneral",
                                               EntityObjects.CLS_Enums_Info.ArticleType.Articulo69,
                                               _datatotals, this.BitacoraId, null);

                if (this.AutoSend)
                {
                    NumeroPaso = "8"; DescripcionPaso = "Envio de correo electrónico.";
                    this.SendResult();
                }

                Finish("Proceso finalizado correctamente");
            }
            catch (System.Exception exc)
            {
                this.StopByError();
            }
            finally
            {
                this.DeleteDatatableTemp69();
                // The connection is closed only here, after the temporary data is removed.
                _cn.Close();
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "IDBITACORA",
                    IntValue = this.BitacoraId
                });
            }
        }

        /// <summary>
        /// Resolves the project given by ProjectId and overwrites the global configuration with its
        /// databases, credentials and connection strings. Any failure, including a ProjectId that
        /// Convert.ToInt32 cannot parse, is rethrown as a plain Exception whose message starts with
        /// "VerifySelectProject: ".
        /// </summary>
        public void VerifySelectProject(string ProjectId)
        {
            try
            {
                CoreFoundation.Chk_Net.BusinessLayer.CLS_Project _blo = new CoreFoundation.Chk_Net.BusinessLayer.CLS_Project();
                // The project is looked up through GetProjectFromSys first. A null result means it
                // was not found and triggers the web service lookup.
                CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo _projectInfo = _blo.GetProjectFromSys(Convert.ToInt32(ProjectId));
                if (_projectInfo == null)
                {
                    // The service client is disposed by the using block once the fields are
                    // copied.
                    using (CoreFoundation.MinetraLicenseService.Service _ws = new CoreFoundation.MinetraLicenseService.Service())
                    {
                        // An AuthSoapHd header is attached before GetProject is called.
                        _ws.AuthSoapHdValue = new CoreFoundation.MinetraLicenseService.AuthSoapHd();
                        CoreFoundation.MinetraLicenseService.CLS_ProjectInfo _projectInfoWS = _ws.GetProject(Convert.ToInt32(ProjectId));
                        if (_projectInfoWS == null)
                        {
                            // Reached only when both lookups returned null.
                            throw new Exception(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", ProjectId));
                        }
                        _projectInfo = new CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                        _projectInfo.EstuderDatabase = _projectInfoWS.EstuderDatabsase;
                        _projectInfo.PasswordDatabase = _projectInfoWS.PasswordDatabase;
                        _projectInfo.EbookDatabase = _projectInfoWS.EbookDatabase;
                        _projectInfo.PasswordPassword = _projectInfoWS.PasswordPassword;
                        _projectInfo.ConfigurationName = _projectInfoWS.ConfigurationName;
                        _projectInfo.PasswordServer = _projectInfoWS.PasswordServer;
                        _projectInfo.PasswordUser = _projectInfoWS.PasswordUser;
                        // A project built from the service gets IdSerial 0 and an empty
                        // LicenseSerial, so LicenseCode below becomes "0" for it.
                        _projectInfo.IdSerial = 0;
                        _projectInfo.Id = _projectInfoWS.Id;
                        _projectInfo.LicenseObjectId = _projectInfoWS.LicenseObjectId;
                        _projectInfo.LicenseSerial = string.Empty;
                    }
                }

                // From here the global configuration is overwritten field by field. Readers of
                // CONFIG see the selected project even if the connection test below then fails.
                EVRERA.GLOBAL.CONFIG.DbEstuder = _projectInfo.EstuderDatabase;
                EVRERA.GLOBAL.CONFIG.DbPass = _projectInfo.PasswordDatabase;
                EVRERA.GLOBAL.CONFIG.DbSystem = _projectInfo.EbookDatabase;
                EVRERA.GLOBAL.CONFIG.Password = _projectInfo.PasswordPassword;
                EVRERA.GLOBAL.CONFIG.ProjectName = _projectInfo.ConfigurationName;
                EVRERA.GLOBAL.CONFIG.Server = _projectInfo.PasswordServer;
                EVRERA.GLOBAL.CONFIG.Username = _projectInfo.PasswordUser;
                EVRERA.GLOBAL.CONFIG.LicenseCode = _projectInfo.IdSerial.ToString();
                EVRERA.GLOBAL.CONFIG.ProjectCode = _projectInfo.Id.ToString();
                EVRERA.GLOBAL.CONFIG.LicenseObjectId = _projectInfo.LicenseObjectId;
                EVRERA.GLOBAL.CONFIG.LicenseSerial = _projectInfo.LicenseSerial;

                // A non-empty Username selects SQL authentication with uid and pwd; an empty or
                // null one selects Integrated Security, where Username and Password are not used.
                if (!string.IsNullOrEmpty(EVRERA.GLOBAL.CONFIG.Username))
                {
                    // Each value is trimmed, so Server " db01 " and DbSystem "Book " give
                    // "server=db01;…;database=Book". The three strings differ only in the
                    // database: DbSystem, DbPass or DbEstuder. A null Server, Username, Password
                    // or database name makes ToString throw here.
                    EVRERA.GLOBAL.CONFIG.SystemConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                        new object[] {
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Username.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Password.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.DbSystem.ToString().Trim()
                            });

                    EVRERA.GLOBAL.CONFIG.PassConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                        new object[] {
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Username.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Password.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.DbPass.ToString().Trim()
                            });

                    EVRERA.GLOBAL.CONFIG.EstuderConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                        new object[] {
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Username.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Password.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.DbEstuder.ToString().Trim()
                            });
                }
                else
                {
                    // Integrated Security form: only the database name and Server go into the
                    // string.
                    EVRERA.GLOBAL.CONFIG.SystemConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                        new object[] {
                            EVRERA.GLOBAL.CONFIG.DbSystem.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim()
                            });

                    EVRERA.GLOBAL.CONFIG.PassConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                        new object[] {
                            EVRERA.GLOBAL.CONFIG.DbPass.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim()
                            });

                    EVRERA.GLOBAL.CONFIG.EstuderConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                    new object[] {
                            EVRERA.GLOBAL.CONFIG.DbEstuder.ToString().Trim(),
                            EVRERA.GLOBAL.CONFIG.Server.ToString().Trim()
                            });
                }

                // The aliases cross over: CONN_STRING_SIST takes the Estuder string and
                // CONN_STRING_BOOK takes the System string. Swapping them would point their
                // readers at other databases.
                EVRERA.GLOBAL.CONFIG.CONN_STRING_SIST = EVRERA.GLOBAL.CONFIG.EstuderConnectionString;
                EVRERA.GLOBAL.CONFIG.CONN_STRING_PASS = EVRERA.GLOBAL.CONFIG.PassConnectionString;
                EVRERA.GLOBAL.CONFIG.CONN_STRING_BOOK = EVRERA.GLOBAL.CONFIG.SystemConnectionString;
                EVRERA.GLOBAL.CONFIG.CLAVE_SISTEMA = Properties.Resources.ProgramName;

                // Only the System connection string is tested; the Pass and Estuder databases are
                // not checked here.
                if (!LORVAVEX.EVRERA.DataAccess.SqlHelper.VerifyDatabaseConnection(EVRERA.GLOBAL.CONFIG.SystemConnectionString))
                {
                    throw new Exception(string.Format("No fue posible contectarse al proyecto especificado: {0}", ProjectId));
                }
            }
            catch (Exception exc)
            {
                // Only the message of the original exception is kept. For example, a failed lookup
                // of "42" ends as "VerifySelectProject: No fue posible encontrar al proyecto [42]
                // …".
                throw new Exception(string.Format("VerifySelectProject: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Runs DropTempgMaestra and then CrearTablaTempgMaestra as steps 1 and 2; an exception in
        /// the first skips the second. It opens no connection or log entry of its own, so the
        /// IDBITACORA event sends whatever BitacoraId an earlier run left.
        /// </summary>
        public void UnificarComprobantesGM()
        {

            try
            {
                NumeroPaso = "1"; DescripcionPaso = "DropTempgMaestra";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Nuevos RFCs",
                    MssgGral = "Por favor espere..."
                });
                DropTempgMaestra();

                NumeroPaso = "2"; DescripcionPaso = "CreandoTabla";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Nuevos RFCs",
                    MssgGral = "Por favor espere..."
                });
                CrearTablaTempgMaestra();




                // * Fin 

                Finish("Proceso finalizado correctamente");
            }
            catch (System.Exception exc)
            {
                this.StopByError();
            }
            finally
            {

                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "IDBITACORA",
                    IntValue = this.BitacoraId
                });
            }


        }

        /// <summary>
        /// Lists RFCs added or changed today for this.ArtType and keeps the table in
        /// dtResultNewRFC. Unlike the verification flows, the log entry is opened inside the try,
        /// so a failure there still reaches StopByError and the IDBITACORA event.
        /// </summary>
        public virtual void VerifyNewRFC()
        {
            try
            {
                NumeroPaso = "1"; DescripcionPaso = "Iniciando Proceso.";
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "SHOWLOADING",
                    MssgDet = "Verificando Nuevos RFCs",
                    MssgGral = "Por favor espere..."
                });

                CLS_VerificationBAL Verify_BLO = new CLS_VerificationBAL();

                // BitacoraId is set before the query runs, so the finally block reports this run's
                // id even when the query fails.
                this.BitacoraId = Verify_BLO.GuardarBitacoraVerificacion(0, "", "VerificacionGeneral",
                                                             EntityObjects.CLS_Enums_Info.ArticleType.Articulo69, null, 0, null);

                NumeroPaso = "2"; DescripcionPaso = "Opteniendo RFCs";

                // The query uses the global SystemConnectionString, so VerifySelectProject has to
                // have filled the configuration first.
                DataTable dtResult = this.GetRFCAndStatus(this.ArtType);
                // A null table leaves dtResultNewRFC holding its previous value.
                if (dtResult != null)
                {
                    this.dtResultNewRFC = dtResult;
                    if (this.AutoSend)
                    {
                        NumeroPaso = "2"; DescripcionPaso = "Envio de correo electrónico.";
                    }
                }




                // * Fin 

                Finish("Proceso finalizado correctamente");
            }
            catch (System.Exception exc)
            {
                this.StopByError();
            }
            finally
            {
                this.callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "IDBITACORA",
                    IntValue = this.BitacoraId
                });
            }


        }

        /// <summary>
        /// Articulo69 selects the 69 query; every other ArticleType value takes the 69B query. The
        /// DataTable created first is replaced in both branches.
        /// </summary>
        DataTable GetRFCAndStatus(CLS_Enums_Info.ArticleType artType)
        {
            DataTable x = new DataTable();
            if (artType == CLS_Enums_Info.ArticleType.Articulo69)
            {
                x = this.GetNewRFC69();
            }
            else
            {
                x = this.GetNewRFC69B();
            }

            return x;
        }

        DataTable GetNewRFC69()
        {
            // Reads the listed columns of RFCArticulo69 through alias A.
            string Query = "SELECT  A.FHA_ALTA,A.FHA_CAMBIO, A.RFC, A.RAZONSOCIAL, A.TIPO, A.ESTATUSINVESTIGACION,A.PERSONA,A.FECHAINICIAL,A.FECHAPUBLICACION,A.ORIGEN,A.FECHAINICIALCORREGIDA FROM RFCArticulo69 A ";
            // Keeps rows with NUM_DOC above 0 whose FHA_ALTA or FHA_CAMBIO falls on the database
            // server's current date. CAST AS DATE drops the time, so a row changed today at 23:59
            // matches while one changed yesterday at 23:59 does not. GETDATE runs on the server,
            // so the server's clock, not the client's, decides what "today" is.
            Query += "WHERE NUM_DOC > 0 AND (CAST(FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            // The query is fixed text with no parameters, run against the System connection string
            // and returned as a DataTable.
            return EVRERA.DataAccess.SqlHelper.ExecuteDatatable(Query, EVRERA.GLOBAL.CONFIG.SystemConnectionString);
        }


        DataTable GetNewRFC69B()
        {
            // Same filter on RFCArticulo69B, selecting that table's own set of columns.
            string Query = "SELECT A.FHA_ALTA,A.FHA_CAMBIO, A.RFC,A.RAZONSOCIAL ,A.TIPO,A.INFOSATPRESUNTO ,A.FECHASATPRESUNTO ,A.INFODOFPRESUNTO ,A.FECHADOFPRESUNTO ,A.INFODESVIRTUARON ,A.FECHASATDESVIRTUARON ,A.FECHADOFDESVIRTUARON ,A.INFODEFINITIVO, A.FECHASATDEFINITIVO ,A.FECHADOFDEFINITIVO ,A.INFOSENTENCIAFAVORABLE ,A.INFOSENTENCIAFAVORABLE2 ,A.FECHASATSENTENCIAFAVORABLE ,A.FECHADOFSENTENCIAFAVORABLE ,A.ESTATUSINVESTIGACION ,A.ORIGEN , A.FECHASATPRESUNTOCORREGIDA FROM RFCArticulo69B A ";
            Query += "WHERE NUM_DOC > 0 AND (CAST(FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            return EVRERA.DataAccess.SqlHelper.ExecuteDatatable(Query, EVRERA.GLOBAL.CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// Converts exceptions from the business layer into the flag-and-error convention the flows
        /// use: _result carries the outcome, and errors go through AddError.
        /// </summary>
        public string ValidateIndividualArticulo69(EntityObjects.CLS_Enums_Info.OriginType Origen,
            string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            try
            {
                string _mssgError = string.Empty;

                // * Declaramos las clases independientes de BLO
                CLS_VerificationBAL Verify_BLO = new CLS_VerificationBAL();

                // The connection is passed by ref; the caller keeps ownership and closes it in its
                // finally block.
                Verify_BLO.ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule);


                // Success sets _result to true and returns an empty string.
                _result = true;
                return _mssgError;
            }
            catch (System.Exception exc)
            {
                // Failure sets _result to false, records the message with the method name as a
                // prefix (an exception "timeout" becomes "ValidateIndividualArticulo69:timeout")
                // and returns null. Callers test _result rather than the return value.
                _result = false;
                this.AddError(string.Format("ValidateIndividualArticulo69:{0}", exc.Message));
                return null;
            }
        }
    }
}
