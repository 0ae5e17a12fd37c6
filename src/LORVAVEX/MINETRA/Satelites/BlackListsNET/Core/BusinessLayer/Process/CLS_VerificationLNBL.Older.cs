/*
 * Runs blacklist verification jobs for articles 69 and 69B as background work and reports progress
 * and results to the caller through `callback.FireEvent`, each event tagged with a `StepCustom`
 * code such as SHOWLOADING, LOADONGRID or HIDELOADING. Most public void workers call a same-named
 * overload that takes `ref bool _result`, wraps a BAL call and records failures with `AddError`.
 * When `_result` comes back false, the worker throws an empty exception so its catch calls
 * `StopByError`; on success it calls `Finish`. Workers share class fields such as `callback`,
 * `dtResultGeneral`, `dtResultIndividual` and `BitacoraId`. `SendMailArticleNewRFC` turns a result
 * table into counts, an xlsx file and a zip attachment before mailing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.PROCNASA.BusinessLayer;
using System.Threading;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms.Common;
using Ionic.Zip;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region Method

        /// <summary>
        /// Mails a summary of a verification result table with the table attached as a zipped Excel
        /// file, and reports success through `_result` rather than a return value. Any exception,
        /// including one from a missing column in `dt`, is caught at the bottom, turned into an
        /// `AddError` entry and leaves `_result` false.
        /// </summary>
        public void SendMailArticleNewRFC(CLS_BackgroundCallBack callback, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dt, string EmailTo, string EmailCC, ref bool _result)
        {
            try
            {
                CLS_CompaniaBAL Compania = new CLS_CompaniaBAL();
                CLS_CompaniaInfo Empresa = Compania.GetCompaniaInfo();
                CLS_EstuderConfigurationInfo EMailConf = new CLS_EstuderConfigurationInfo();
                var BALClientConfig = new CLS_ClientConfiguration();

                EMailConf = BALClientConfig.GetConfig();

                CLS_Articulo69BAL BALA69 = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL BALA69B = new CLS_Articulo69B_BAL();

                // Mail goes out only when `SmtpLogin` is non-empty and differs from the
                // placeholder sender address. Otherwise the else branch sets `_result` false and
                // records a message telling the user to configure mail with F5.
                if (EMailConf.SmtpLogin != "default.sender@mail.example" && !string.IsNullOrEmpty(EMailConf.SmtpLogin))
                {
                    var BALClientConfigC = new CLS_ClientConfiguration();
                    // A second configuration read supplies the SMTP server and credentials for
                    // sending, while `EMailConf` above is used for the recipient fallback and the
                    // check above.
                    CLS_EstuderConfigurationInfo EMailConfC = BALClientConfigC.GetConfig();

                    CLS_EstuderConfigurationInfo EMailConfCopy = EMailConfC;

                    string HTMLBody = string.Empty;
                    string plistname = "";
                    // Picks the email template name by article type; any other type leaves the
                    // name empty before it is passed to `GetEmailTemplate`.
                    if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                        plistname = "VerificacionArticulo69NewRFC";
                    if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69B)
                        plistname = "VerificacionArticulo69BNewRFC";

                    CLS_EmailTemplate EmailTemplateBAL = new CLS_EmailTemplate();
                    CLS_EmailTemplateInfo EmailTemplateInfo = EmailTemplateBAL.GetEmailTemplate(plistname);

                    CLS_HistorialVerificacionArticulo69BAL BALHistorial = new CLS_HistorialVerificacionArticulo69BAL();
                    CLS_HistorialVerificacionArticulo69Info InfoLog = new CLS_HistorialVerificacionArticulo69Info();

                    // `dt` must have ORIGEN, FHA_ALTA and FHA_CAMBIO columns. A row counts as new
                    // when only FHA_ALTA is set and as updated when both dates are set; rows
                    // without FHA_ALTA appear only in the totals. For example, 3 CLIENTES rows,
                    // two with only FHA_ALTA and one with both, give 3 clients, 2 new and 1 with
                    // new status.
                    DataRow[] dtClientes = dt.Select("ORIGEN = 'CLIENTES'");
                    DataRow[] dtProveedores = dt.Select("ORIGEN = 'PROVEEDORES'");

                    DataRow[] dtNewProveedores = dt.Select("ORIGEN = 'PROVEEDORES' and FHA_ALTA IS NOT NULL AND FHA_CAMBIO IS NULL");
                    DataRow[] dtNewClientes = dt.Select("ORIGEN = 'CLIENTES' and FHA_ALTA IS NOT NULL AND FHA_CAMBIO IS NULL");

                    DataRow[] dtClientesActualizados = dt.Select("ORIGEN = 'CLIENTES' and FHA_ALTA IS NOT NULL AND FHA_CAMBIO IS NOT  NULL");
                    DataRow[] dtProveedoresActualizados = dt.Select("ORIGEN = 'PROVEEDORES' and FHA_ALTA IS NOT NULL AND FHA_CAMBIO IS NOT  NULL");

                    // A missing template leaves `HTMLBody` empty and also skips the send below,
                    // but the Excel and zip files are still built and then deleted.
                    if (EmailTemplateInfo != null)
                    {
                        HTMLBody = EmailTemplateInfo.Body;
                        HTMLBody = HTMLBody.Replace("@FechaVerificacion", string.Format("{0}", DateTime.Now));
                        HTMLBody = HTMLBody.Replace("@CantidadEncontrados", dt.Rows.Count.ToString());
                        HTMLBody = HTMLBody.Replace("@CantidadRFCClientes", dtClientes.Count().ToString());
                        HTMLBody = HTMLBody.Replace("@NuevosClientes", dtNewClientes.Count().ToString());
                        HTMLBody = HTMLBody.Replace("@CantidadClientesNuevoEstatus", dtClientesActualizados.Count().ToString());
                        HTMLBody = HTMLBody.Replace("@CantidadRFCProveedores", dtProveedores.Count().ToString());
                        HTMLBody = HTMLBody.Replace("@NuevosProveedores", dtNewProveedores.Count().ToString());
                        HTMLBody = HTMLBody.Replace("@CantidadProveedoresNuevoEstatus", dtProveedoresActualizados.Count().ToString());

                    }

                    //Path
                    string _path = string.Format("{0}_{1}{2}{3}{4}{5}{6}.xlsx", Empresa.Rfc, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    // Neither name zero-pads its date parts, so month 1 day 12 and month 11 day 2
                    // both produce "112". The xlsx goes to a path relative to the working
                    // directory, while the zip goes under the application's Temp folder. Each part
                    // reads `DateTime.Now` separately, so the two names can differ if a second
                    // passes between them.
                    string zip = string.Format("{0}{1}{2}_{3}{4}{5}{6}{7}{8}.zip", Application.StartupPath, "\\Temp\\", Empresa.Rfc, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Preparando archivo de excel de resultados", MssgGral = "Por favor espere..." });

                    Funciones.Funciones funciones = new Funciones.Funciones();
                    // The Excel export receives every row of `dt`, not just the filtered subsets
                    // counted above.
                    funciones.ExportExcelXLSX(dt, _path);

                    List<String> files = new List<string>();
                    files.Add(_path);

                    // DotNetZip packs the single xlsx into the archive; `using` releases the
                    // `ZipFile` once it has been saved.
                    using (ZipFile zipv = new ZipFile())
                    {
                        zipv.AddFiles(files);
                        zipv.Save(zip);
                    }

                    List<string> zippedFile = new List<string>();
                    zippedFile.Add(zip);
                    List<string> ListSendTo = new List<string>();
                    List<string> ListCc = new List<string>();

                    // Recipient rules: with no `EmailTo`, the message goes to each ';'-separated
                    // administrator address, or to `SmtpLogin` if there is none, and `EmailCC` is
                    // ignored. With `EmailTo`, empty entries are skipped, so "a@x;b@x;" yields two
                    // recipients, and CC entries are handled the same way.
                    if (string.IsNullOrEmpty(EmailTo))
                    {
                        // A null `AdministratorEmail` throws here through `ToString()` and ends in
                        // the outer catch with `_result` false.
                        if (!string.IsNullOrEmpty(EMailConf.AdministratorEmail.ToString()))
                        {
                            string[] strVariosAdmin = EMailConf.AdministratorEmail.ToString().Split(';');
                            foreach (string vadmin in strVariosAdmin)
                                ListSendTo.Add(vadmin);
                        }
                        else
                            ListSendTo.Add(EMailConf.SmtpLogin.ToString());
                    }
                    else
                    {
                        string[] strVarios = EmailTo.Split(';');
                        foreach (string val in strVarios)
                        {
                            if (!string.IsNullOrEmpty(val))
                            {
                                ListSendTo.Add(val);
                            }
                        }
                        if (!string.IsNullOrEmpty(EmailCC))
                        {
                            string[] strVariosCc = EmailCC.Split(';');
                            foreach (string val in strVariosCc)
                            {
                                if (!string.IsNullOrEmpty(val))
                                {
                                    ListCc.Add(val);
                                }
                            }
                        }
                    }


                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Enviando correo", MssgGral = "Por favor espere..." });

                    if (EmailTemplateInfo != null)
                    {
                        // Chooses the send overload without a CC list when no CC addresses were
                        // collected; both calls use `SmtpLogin` as the sender and the template
                        // subject.
                        if (ListCc.Count == 0)
                            CLS_Email.SendEmailMessage(EMailConfCopy.SmtpServer, EMailConfCopy.SmtpPort, EMailConfCopy.SmtpLogin, EMailConfCopy.SmtpPass, EMailConfCopy.SmtpLogin, EmailTemplateInfo.Subject, ListSendTo, EmailTemplateInfo.Subject, HTMLBody, false, true, zippedFile, EMailConfCopy.SmtpSSL);
                        else
                            CLS_Email.SendEmailMessage(EMailConfCopy.SmtpServer, EMailConfCopy.SmtpPort, EMailConfCopy.SmtpLogin, EMailConfCopy.SmtpPass, EMailConfCopy.SmtpLogin, EmailTemplateInfo.Subject, ListSendTo, EmailTemplateInfo.Subject, HTMLBody, false, true, zippedFile, EMailConfCopy.SmtpSSL, ListCc);
                    }

                    // Removes both temporary files after sending; a failed delete is recorded with
                    // `AddError` under the same method name.
                    try
                    {
                        if (File.Exists(_path))
                        {
                            File.Delete(_path);
                        }
                        if (File.Exists(zip))
                        {
                            File.Delete(zip);
                        }
                    }
                    catch (Exception ev)
                    {
                        _result = false;
                        AddError(string.Format("SendMailArticle:{0}", ev.Message));
                    }
                    _result = true;
                }
                else
                {
                    _result = false;
                    AddError(string.Format("SendMailArticle:{0}", "No hay Correo Configurado. Favor de configurarlo presionando F5"));
                }
            }
            catch (Exception e)
            {
                _result = false;
                AddError(string.Format("SendMailArticle:{0}", e.Message));
            }
        }

        /// <summary>
        /// Builds the acknowledgement report for the chosen article and tells the caller to display
        /// it. Report name "Acuse69" is used for article 69 and "Acuse69B" for any other type.
        /// Unlike the other workers, this one does not call `Finish`, and its finally fires
        /// HIDELOADING again, even after a failure.
        /// </summary>
        public void AcuseVerificacionArticulo(DataTable dt, CLS_Enums_Info.ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            try
            {
                List<object> ListObject = new List<object>();
                string Acuse = string.Empty;
                if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69) Acuse = "Acuse69"; else Acuse = "Acuse69B";
                bool _result = true;

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Preparando Acuse", MssgGral = "Por favor espere..." });
                ListObject = AcuseVerificacionArticulo(Acuse, dt, CurrentArticle, TempGridCheckMark, FechaVerificacion, ref _result);
                // A failure has already been recorded by the overload, so the bare exception only
                // serves to route control to `StopByError`.
                if (!_result) throw new Exception();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Abriendo Acuse", MssgGral = "Por favor espere..." });

                System.Threading.Thread.Sleep(100);
                // Expects the overload's list to hold the report object at index 0 and a value at
                // index 1 that is converted to a string for `StrValue`.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADREPORTRPT", Obj = ListObject[0], StrValue = ListObject[1].ToString() });
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "HIDELOADING" });

            }
            catch (Exception ex)
            {
                StopByError();
            }
            finally
            {
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "HIDELOADING" });
            }
        }

        /// <summary>
        /// Wraps `AcuseVerificacion69` for both article types. On failure it returns the empty list
        /// and sets `_result` false, and the caller checks that flag before indexing the list.
        /// </summary>
        public List<object> AcuseVerificacionArticulo(string Acuse, DataTable dt, CLS_Enums_Info.ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion, ref bool _result)
        {
            List<object> ListObject = new List<object>();
            try
            {
                CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
                ListObject = VerificationBAL.AcuseVerificacion69(Acuse, dt, CurrentArticle, TempGridCheckMark, FechaVerificacion);

                _result = true;
                return ListObject;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(string.Format("AcuseVerificacionArticulo: {0}", e.Message));
                return ListObject;
            }
        }

        /// <summary>
        /// Changes the investigation status of the selected grid rows and reloads the result. The
        /// previous `dtResultGeneral` is disposed first, and the grid event sent depends on whether
        /// the view is individual or general.
        /// </summary>
        public virtual void CambiarEstatusInvestigacionLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.GeneralOrIndividual TypeGenInd, DataTable dt)
        {
            try
            {
                bool _result = true;
                if (dtResultGeneral != null) dtResultGeneral.Dispose();
                dtResultGeneral = new DataTable();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Cambiando estatus", MssgGral = "Por favor espere..." });
                dtResultGeneral = CambiarEstatusInvestigacionLN(TempGridCheckMark, Estatus, CurrentArticle, TypeGenInd, dt, ref _result);
                if (!_result) throw new Exception();

                if (TypeGenInd == CLS_Enums_Info.GeneralOrIndividual.Individual)
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRIDINDIVIDUALINICIO", TableValue = dtResultGeneral });
                else
                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRIDGENERALINICIO", TableValue = dtResultGeneral });

                Finish("Proceso finalizado correctamente");
            }
            catch (Exception ex)
            {
                StopByError();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Returns null and sets `_result` false when the status change throws, so callers must
        /// check the flag before using the table.
        /// </summary>
        public DataTable CambiarEstatusInvestigacionLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.GeneralOrIndividual TypeGenInd, DataTable dt, ref bool _result)
        {
            try
            {
                CLS_EstatusInvestigacionBAL EstatusBAL = new CLS_EstatusInvestigacionBAL();
                DataTable dtResult = EstatusBAL.CambiarEstatusInvestigacion(TempGridCheckMark, Estatus, CurrentArticle, dt);
                _result = true;
                return dtResult;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(string.Format("CambiarEstatusInvestigacion: {0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Loads the verification history of the given RFCs for one article and sends it as a
        /// single LOADONGRID event.
        /// </summary>
        public void GetHistorialArticulo(string RFCs, CLS_Enums_Info.ArticleType CurrentArticle)
        {
            try
            {
                DataTable dtResult = new DataTable();
                bool _result = true;

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Obteniendo historial", MssgGral = "Por favor espere..." });
                dtResult = GetHistorialArticulo(RFCs, CurrentArticle, ref _result);
                if (!_result) throw new Exception();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRID", TableValue = dtResult });
                Finish("Proceso finalizado correctamente");
            }
            catch (Exception ex)
            {
                StopByError();
            }
            finally
            {
            }
        }

        /// <summary>
        /// Fetches article 69 history and then 69B history, both for the same RFC list. Both must
        /// succeed before any grid event fires, so a 69B failure also discards the 69 result. The
        /// events are then sent in the order 69B, then 69.
        /// </summary>
        public void GetHistorialArticulo(string ListRFCs)
        {
            try
            {
                DataTable dtResult69 = new DataTable();
                DataTable dtResult69B = new DataTable();
                bool _result = true;

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Obteniendo historial articulo 69", MssgGral = "Por favor espere..." });
                dtResult69 = GetHistorialArticulo(ListRFCs, CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result) throw new Exception();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Obteniendo historial articulo 69B", MssgGral = "Por favor espere..." });
                dtResult69B = GetHistorialArticulo(ListRFCs, CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                if (!_result) throw new Exception();

                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRIDA69B", TableValue = dtResult69B });
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRIDA69", TableValue = dtResult69 });

                Finish("Proceso finalizado correctamente");
            }
            catch (Exception ex)
            {
                StopByError();
            }
            finally
            {
            }


        }

        /// <summary>
        /// Thin wrapper over `ConsultarHistorialArticulo`: it returns null with `_result` false on
        /// error and leaves the error in `AddError`.
        /// </summary>
        public DataTable GetHistorialArticulo(string RFCs, CLS_Enums_Info.ArticleType CurrentArticle, ref bool _result)
        {
            try
            {
                DataTable dtEstatus;
                CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
                dtEstatus = VerificationBAL.ConsultarHistorialArticulo(RFCs, CurrentArticle);

                _result = true;

                return dtEstatus;
            }
            catch (Exception e)
            {
                _result = false;
                AddError(string.Format("GetHistorialArticulo:{0}", e.Message));
                return null;
            }
        }

        /// <summary>
        /// Drops the SQL Server temporary tables used by article 69 verification through a new BAL
        /// instance; the 69B variant below differs only in its second table name.
        /// </summary>
        public void DeleteDatatableTemp69()
        {
            CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
            VerificationBAL.ValidateAndDeleteTableTEMP("#RFCs");
            VerificationBAL.ValidateAndDeleteTableTEMP("#LN69_TMP");
        }

        public void DeleteDatatableTemp69B()
        {
            CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
            VerificationBAL.ValidateAndDeleteTableTEMP("#RFCs");
            VerificationBAL.ValidateAndDeleteTableTEMP("#LN69B_TMP");
        }

        /// <summary>
        /// Runs an individual article 69 verification as a numbered sequence of steps. These are
        /// the layout download, book and stored-procedure checks, the RFC verification, grid
        /// loading, the last-verification date, the totals log and optional mail. Before each step,
        /// `NumeroPaso` and `DescripcionPaso` are updated so they show the stage that was running
        /// when a failure occurs. The connection and the first log entry are created before the try
        /// block.
        /// </summary>
        public virtual void ValidateIndividualArticulo69(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule)
        {
            CLS_DownloadBL DownloadBL = new CLS_DownloadBL(IDProcess_SZ);
            CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();
            SqlConnection ConnectionV = new SqlConnection(ConnectionString);

            ConnectionV.Open();

            NumeroPaso = "1";
            DescripcionPaso = "Inciando bitacora.";
            // The first log call passes id 0 and no totals, and its return value is kept in
            // `BitacoraId`. The later call passes that id together with the totals table, and the
            // id is sent to the caller in finally.
            BitacoraId = VerificationBAL.GuardarBitacoraVerificacion(0, "", "VerificacionIndividual", CLS_Enums_Info.ArticleType.Articulo69, null, 0, null);
            try
            {
                string SP_69 = string.Empty;
                string xmllistrfcs_69 = string.Empty;
                bool _result = true;

                NumeroPaso = "2";
                DescripcionPaso = "Descargar layout d configuracion.";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Obteniendo configuración de Art69", MssgGral = "Por favor espere..." });
                DownloadBL.DownloadLayout(CLS_DownloadBL.ListType.Art69, ref _result);
                if (!_result)
                {
                    // Copies the download component's own error list into this class's errors,
                    // concatenated without separators, before aborting.
                    AddError(string.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }

                NumeroPaso = "3";
                DescripcionPaso = "Verificar estructura Book RFCArticulo69.";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Verificando Estructura Book Articulo 69...", MssgGral = "Por favor espere..." });
                DownloadBL.ValidateBookArticulos69And69B("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }
                NumeroPaso = "4";
                DescripcionPaso = "Verificar procedimiento almacenado articulo 69.";
                DownloadBL.ValidateStoreProcedure("RFCArticulo69", ref _result);
                if (!_result)
                {
                    AddError(string.Concat(DownloadBL.ErrorList));
                    throw new Exception();
                }
                NumeroPaso = "5";
                DescripcionPaso = "Verificando RFCs en articulo 69.";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Verificando RFC...", MssgGral = "Por favor espere..." });
                // The same open `ConnectionV` is passed by ref to the verification, to the grid
                // load below and to the totals query, so all three run on one session.
                SP_69 = ValidateIndividualArticulo69(Origen, RFCs, TipoVerificacion, ref _result, ref ConnectionV, BitacoraId, SaveInvoiceV, InvoiceModule);
                if (!_result) throw new Exception();
                NumeroPaso = "6";
                DescripcionPaso = "Cargando resultados articulo 69.";
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "SHOWLOADING", MssgDet = "Obteniendo resultados de verificacion", MssgGral = "Por favor espere..." });
                // Disposes the previous individual result before it is replaced, mirroring
                // `dtResultGeneral` in `CambiarEstatusInvestigacionLN`.
                if (dtResultIndividual != null) dtResultIndividual.Dispose();
                dtResultIndividual = LoadGridIndividualA69(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref _result, ref ConnectionV);
                if (!_result) throw new Exception();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LOADONGRIDINDIVIDUALINICIO", TableValue = dtResultIndividual });
                NumeroPaso = "7";
                DescripcionPaso = "Obteniendo fechas actualizadas de verificacion articulo 69.";
                string _valueVerification = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                if (!_result) throw new Exception();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "CONTROLDATEVERIFICATION", StrValue = _valueVerification });
                // Totals are computed from the class field `ArtType` and the given origin, on the
                // shared connection.
                DataTable dt = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, ConnectionV);
                VerificationBAL.GuardarBitacoraVerificacion(0, "", "VerificacionIndividual", CLS_Enums_Info.ArticleType.Articulo69, dt, BitacoraId, null);

                // Results are mailed only when the `AutoSend` field is set; that step is recorded
                // as step 8.
                if (AutoSend)
                {
                    NumeroPaso = "8";
                    DescripcionPaso = "Envio de correo electrónico.";
                    SendResult();
                }
                Finish("Proceso finalizado correctamente");
            }
            catch (Exception ex)
            {
                StopByError();
            }
            finally
            {
                // Runs whether or not a step failed: the article 69 temp tables are dropped, the
                // connection is closed and the log id is reported to the caller.
                DeleteDatatableTemp69();
                ConnectionV.Close();
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "IDBITACORA", IntValue = BitacoraId });
            }
        }

        #endregion Method

    }
}
