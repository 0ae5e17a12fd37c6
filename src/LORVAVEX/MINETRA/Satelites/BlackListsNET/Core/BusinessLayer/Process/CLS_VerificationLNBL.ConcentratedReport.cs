/*
 * Builds Article 69 or 69B "concentrated" reports across a group of companies, exports them to
 * Excel workbooks, zips them and can email them. The background entry points report progress
 * through callback.FireEvent: SEND_START first, then SEND_FINISH with the result table.
 * ReporteConcentradoXDivisionLN calls ReporteConcentradoLN2 and ReporteConcentradoXDivisionTLN
 * calls ReporteConcentradoLNT2; in their finally blocks each sends mail only when asked and the
 * shared flag ss is not set, then calls Finish. ReporteConcentradoLN2 walks a company list, either
 * passed in or built from GetEmpresas through the recursive AddCompanyGroupRows. For each company
 * it loads results and fills the shared fields DT_Result_Concentrado, DsConcentrado and
 * DsFacturas. Failures reach callers through ref bool flags, AddError and StopByError rather than
 * as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

using CoreProject = LORVAVEX.MINETRA.CoreFoundation;
using MinetraCore = LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using Procnasa = LORVAVEX.PROCNASA.BusinessLayer;
using Backgrounds = LORVAVEX.PROCNASA.BackgroundTask;
using EntityObjectCore = LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using EntityObjectBLnet = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using DefaultBooksBAL = LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using EntityObjects = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using InternalBookBAL = LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using ComprobanteDAL = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;
using BlackListsBAL = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using BlackListsDAL = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using System.Xml.Serialization;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using MinetraEntityObject = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.PROCNASA.BusinessLayer;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region CLS_VerificatonLN

        // Envio de correo
        public virtual void SendMailConcentradoLN(ArticleType Article,
                                                ConcentratedReport Detalles,
                                                InvoicesModule Modulo,
                                                DataSet DSCon, DataSet DSFact,
                                                SendMail SendMail,
                                                DeleteFile DeleteFile,
                                                string EmailTo,
                                                string EmailCC,
                                                ref bool _result)
        {
            // Every failure in this method lands in the outer catch: a missing company,
            // configuration, sender or template, or a failed export or send. That catch sets
            // _result to false and records the message through AddError, so the caller never sees
            // the exception.
            try
            {
                // link and linka hold workbook file names only, not full paths. linkg holds the
                // per-run folder that every export and zip call receives.
                string link, linkg;

                LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo objEstuderConfig;

                string TipoArticulo = string.Empty;

                // Any Article other than Articulo69 gets the "Art69B" prefix, which becomes the
                // first token of every file name built below.
                if (Article == ArticleType.Articulo69) { TipoArticulo = "Art69"; }
                else { TipoArticulo = "Art69B"; }


                // Funciones supplies the Excel export and zip helpers used in the inner try.
                Funciones.Funciones Funcion = new Funciones.Funciones();

                // The company loaded here through the default connection is used only as a
                // presence check before any file work starts.
                CoreProject.eBook.EntityObjects.DefaultBooks.CLS_CompaniaInfo ColInfo = new CoreProject.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL().GetCompaniaInfo();

                if (ColInfo == null) { throw new Exception(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.InvalidOrigin_Companys); }
                // The client configuration supplies the SMTP server, port, login, password and SSL
                // flag, plus the fallback recipients used further down.
                objEstuderConfig = new MinetraCore.CLS_ClientConfiguration().GetConfig();
                if (objEstuderConfig == null) { throw new Exception(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.ExportInvoices_ConfigurationNet); }
                // SmtpLogin must be a valid address because it is passed both as the SMTP user
                // name and as the sender address.
                if (string.IsNullOrWhiteSpace(objEstuderConfig.SmtpLogin) || !LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(objEstuderConfig.SmtpLogin)) { throw new Exception(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.ExportInvoicesEmail_NetConfigurationEmail); }

                string TemplateCode = string.Empty;
                // The template code follows the article. Template.Subject is later used both as
                // the display name and as the subject, and Template.Body is used as the message
                // body.
                if (Article == ArticleType.Articulo69) { TemplateCode = CLS_Constants.SystemTemplates.ConcentratedSAT; }
                if (Article == ArticleType.Articulo69B) { TemplateCode = CLS_Constants.SystemTemplates.ConcentratedSAT69B; }

                CoreProject.eBook.EntityObjects.InternalBooks.CLS_EmailTemplateInfo Template = new CoreProject.eBook.BusinessLayer.InternalBooks.CLS_EmailTemplate().GetEmailTemplate(TemplateCode);

                // A missing template stops the method before the ARCHIVOSXLS folder or any
                // workbook is created.
                if (Template == null) { throw new Exception(string.Format(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.ExportInvoicesEmail_NoEmailTemplate, TemplateCode)); }
                // CodeBase is a file: URI, so GetDirectoryName leaves a "file:\" prefix; removing
                // it gives a local folder path, and ARCHIVOSXLS is placed beside the executing
                // assembly.
                string ruta = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", string.Empty), "ARCHIVOSXLS");
                if (!System.IO.Directory.Exists(ruta))
                {
                    System.IO.Directory.CreateDirectory(ruta);
                }

                link = string.Empty;
                string linka = string.Empty;
                linkg = string.Empty;
                // The 14-digit timestamp in yyyyMMddHHmmss form names both the run folder and
                // every workbook. Runs started in different seconds therefore get separate
                // folders.
                string DirectoryName = DateTime.Now.ToString("yyyyMMddHHmmss");

                // With details, each file name carries a module name. For example, Art69 with
                // Guardata gives "Art69_ReporteConcentrado_Guardata_<timestamp>.xlsx". Without
                // details, the module part is left out.
                if (Detalles == ConcentratedReport.ConDetalles)
                {
                    // Ambos produces two workbook names in one folder: link for Guardata and linka
                    // for AuditaNET.
                    if (Modulo == InvoicesModule.Ambos)
                    {
                        linkg = Path.Combine(ruta, DirectoryName);
                        
                        Directory.CreateDirectory(linkg);

                        link = TipoArticulo + "_ReporteConcentrado_" + InvoicesModule.Guardata.ToString() + "_" + DirectoryName + ".xlsx";
                        Path.Combine(linkg, link);
                        linka = TipoArticulo + "_ReporteConcentrado_" + InvoicesModule.AuditaNET.ToString() + "_" + DirectoryName + ".xlsx";
                        Path.Combine(linkg, linka);
                    }

                    else if (Modulo == InvoicesModule.Guardata)
                    {
                        linkg = Path.Combine(ruta, DirectoryName);
                        
                        Directory.CreateDirectory(linkg);
                        link = TipoArticulo + "_ReporteConcentrado_" + InvoicesModule.Guardata.ToString() + "_" + DirectoryName + ".xlsx";
                        Path.Combine(linkg, link);

                    }
                    else
                    {
                        // This branch covers every module value other than Ambos and Guardata, and
                        // names the workbook after AuditaNET.
                        linkg = Path.Combine(ruta, DirectoryName);
                        
                        Directory.CreateDirectory(linkg);
                        link = TipoArticulo + "_ReporteConcentrado_" + InvoicesModule.AuditaNET.ToString() + "_" + DirectoryName + ".xlsx";
                        Path.Combine(ruta, link);
                    }
                }
                else
                {
                    // Without details there is a single workbook, whatever the module.
                    linkg = Path.Combine(ruta, DirectoryName);
                    
                    Directory.CreateDirectory(linkg);
                    link = TipoArticulo + "_ReporteConcentrado_" + DirectoryName + ".xlsx";
                    Path.Combine(linkg, link);
                }

                // The inner try/finally makes the folder cleanup run whether the export and send
                // succeed or throw.
                try
                {
                    // RutaLits collects the paths returned by ComprimirXLSX; they are passed to
                    // SendEmailMessage as attachments.
                    List<string> RutaLits = new List<string>();

                    if (Detalles == ConcentratedReport.ConDetalles)
                    {
                        if (Modulo == InvoicesModule.Ambos)
                        {
                            // Both exports receive the same DSCon and DSFact. They differ only in
                            // the file name and the module string passed as the last argument.
                            Funcion.ExportExcelDetails(DSCon, DSFact, linkg, Path.GetFileNameWithoutExtension(link), InvoicesModule.Guardata.ToString());
                            Funcion.ExportExcelDetails(DSCon, DSFact, linkg, Path.GetFileNameWithoutExtension(linka), InvoicesModule.AuditaNET.ToString());

                            // Only one zip is added for Ambos. Its name comes from linka with
                            // either module name replaced by Ambos, so
                            // "Art69_ReporteConcentrado_AuditaNET_<timestamp>.xlsx" becomes
                            // "Art69_ReporteConcentrado_Ambos_<timestamp>.xlsx".
                            RutaLits.Add(Funcion.ComprimirXLSX(linka.Replace(InvoicesModule.AuditaNET.ToString(), InvoicesModule.Ambos.ToString()).Replace(InvoicesModule.Guardata.ToString(), InvoicesModule.Ambos.ToString()), linkg));
                        }
                        else if (Modulo == InvoicesModule.Guardata)
                        {
                            Funcion.ExportExcelDetails(DSCon, DSFact, linkg, Path.GetFileNameWithoutExtension(link), InvoicesModule.Guardata.ToString());
                            RutaLits.Add(Funcion.ComprimirXLSX(link, linkg));
                        }
                        else
                        {
                            Funcion.ExportExcelDetails(DSCon, DSFact, linkg, Path.GetFileNameWithoutExtension(link), InvoicesModule.AuditaNET.ToString());

                            RutaLits.Add(Funcion.ComprimirXLSX(link, linkg));
                        }
                    }
                    else
                    {
                        // The report without details exports only DSCon, through ExportarExcel
                        // instead of ExportExcelDetails.
                        Funcion.ExportarExcel(DSCon, linkg, Path.GetFileNameWithoutExtension(link));
                        RutaLits.Add(Funcion.ComprimirXLSX(link, linkg));
                    }

                    // ClientConf is a relative file name, so File.Exists and File.ReadAllText
                    // resolve it against the current working directory, not against ARCHIVOSXLS.
                    string ClientConf = "GrupoXML.CoFi";
                    // The list named SmtpLogin collects the To recipients; EMailCC collects the CC
                    // recipients.
                    List<string> EMailCC = new List<string>();
                    List<string> SmtpLogin = new System.Collections.Generic.List<string>();
                    // Recipients are chosen in this order: the explicit EmailTo; otherwise the
                    // lines of the ClientConf file; otherwise AdministratorEmail; otherwise the
                    // sender address itself. CC addresses are read only when EmailTo is given.
                    if (!string.IsNullOrEmpty(EmailTo))
                    {
                        string[] EMailTo = EmailTo.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (string EMail in EMailTo)
                        {
                            if (!string.IsNullOrWhiteSpace(EMail) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(EMail))
                            {
                                SmtpLogin.Add(EMail.Trim());
                            }
                        }
                        if (!string.IsNullOrEmpty(EmailCC))
                        {
                            string[] EmailC = EmailCC.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string EMail in EmailC)
                            {
                                if (!string.IsNullOrWhiteSpace(EMail) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(EMail))
                                {
                                    EMailCC.Add(EMail.Trim());
                                }
                            }
                        }
                    }
                    else if (File.Exists(ClientConf) && !string.IsNullOrEmpty(File.ReadAllText(ClientConf)))
                    {
                        // The file lists one address per line, split on Environment.NewLine rather
                        // than on commas.
                        string[] EMailTo = File.ReadAllText(ClientConf).Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        
                        foreach (string EMail in EMailTo)
                        {
                            if (!string.IsNullOrWhiteSpace(EMail) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(EMail))
                            {
                                SmtpLogin.Add(EMail.Trim());
                            }
                        }

                        // If no line of the file holds a valid address, the configured sender
                        // becomes the only recipient.
                        if (SmtpLogin.Count == 0)
                        {
                            SmtpLogin.Add(objEstuderConfig.SmtpLogin.ToString());
                        }
                    }
                    else if (!string.IsNullOrEmpty(objEstuderConfig.AdministratorEmail.ToString()))
                    {
                        // AdministratorEmail is comma-separated like EmailTo, and passes through
                        // the same blank and validity filtering.
                        string[] EMailTo = objEstuderConfig.AdministratorEmail.ToString().Split(new string[] { "," }, 

                            StringSplitOptions.RemoveEmptyEntries);

                        foreach (string EMail in EMailTo)
                        {
                            if (!string.IsNullOrWhiteSpace(EMail) && LORVAVEX.PROCNASA.BusinessLayer.CLS_Email.IsValidEmailAddress(EMail))
                            {
                                SmtpLogin.Add(EMail.Trim());
                            }
                        }
                    }
                    else
                    {
                        // As a last resort the report is mailed to the sender address itself.
                        SmtpLogin.Add(objEstuderConfig.SmtpLogin.ToString());
                    }

                    // When SendMail is not Enviar, the workbooks and zips are still produced and
                    // the cleanup below still runs, but nothing is sent.
                    if (SendMail == SendMail.Enviar)
                    {
                        // The overload with a CC list is used only when at least one CC address
                        // passed validation.
                        if (EMailCC.Count == 0)
                        {
                            // The arguments run in this order: server, port, login, password, from
                            // address, display name, To list, subject, body, two flags, attachment
                            // paths and the SSL setting.
                            Procnasa.CLS_Email.SendEmailMessage(
                            objEstuderConfig.SmtpServer,
                            objEstuderConfig.SmtpPort,
                            objEstuderConfig.SmtpLogin,
                            objEstuderConfig.SmtpPass,
                            objEstuderConfig.SmtpLogin,
                            Template.Subject,
                            SmtpLogin,
                            Template.Subject, Template.Body, false, true, RutaLits, objEstuderConfig.SmtpSSL);
                        }
                        else
                        {
                            Procnasa.CLS_Email.SendEmailMessage(
                            objEstuderConfig.SmtpServer,
                            objEstuderConfig.SmtpPort,
                            objEstuderConfig.SmtpLogin,
                            objEstuderConfig.SmtpPass,
                            objEstuderConfig.SmtpLogin,
                            Template.Subject,
                            SmtpLogin,
                            Template.Subject, Template.Body, false, true, RutaLits, objEstuderConfig.SmtpSSL, EMailCC);
                        }
                    }
                }
                finally
                {
                    // A failed delete is swallowed, so cleanup never replaces an export or send
                    // exception, which still reaches the outer catch. The folder is removed only
                    // when DeleteFile is Eliminar.
                    try
                    {
                        // The delete is recursive, so it removes the timestamp folder with the
                        // workbooks and whatever else was written into it.
                        if (DeleteFile == EntityObjectBLnet.CLS_Enums_Info.DeleteFile.Eliminar && System.IO.Directory.Exists(linkg))
                        {
                            System.IO.Directory.Delete(linkg, true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // This line is reached only after the export and the optional send have finished;
                // a failed cleanup does not change the result.
                _result = true;
            }
            catch (Exception objException)
            {
                // After a failure the caller sees only false; the details go to the error list
                // through AddError.
                _result = false;
                this.AddError(string.Format(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.ExportInvoices_Exception, objException.Message));
            }
        }

        // Obtener empresas por división
        public virtual void LoadEmpresasByDivisionLN()
        {
            // This background step fires SEND_START, then SEND_FINISH carrying the company table,
            // then UPDATE_OBJCOUNT to advance the overall count.
            try
            {
                DataTable DtComparative;
                Boolean _result;
                _result = true;
                // Actualizar información detalle indicando el inicio del proceso
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_START, MssgDet = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.InvoicesList_RecoveringInformacion, MssgGral = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.Inf_Objets_Load_Startingwith_Maessage });
                // GetEmpresas reports failure through _result and has already recorded its
                // message. The empty exception below only sends control to the catch that calls
                // StopByError.
                DtComparative = this.GetEmpresas(ref _result);
                if (!_result)
                {
                    throw new Exception();
                }

                // Finalizar el proceso y actualizar la información detalle incluyendo la información obtenida
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_FINISH, TableValue = DtComparative });
                // Actualizar la información general indicando el avance del proceso
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.UPDATE_OBJCOUNT });
            }
            catch (Exception objException)
            {
                // Actualizar información del grid general para indicar errores al usuario
                this.StopByError();
            }
        }

        // Reporte Concentrado Normal
        public virtual void ReporteConcentradoXDivisionLN(ArticleType Article,
                                                      ConcentratedReport Detalles,
                                                      InvoicesModule Modulo,
                                                      DataTable DT, SendMail SendMail,
                                                      DeleteFile DeleteFile,
                                                      OriginType OriginType,
                                                      TotalInvoices TotalFacturas)
        {
            // This step fires SEND_START, builds the report through ReporteConcentradoLN2 and
            // publishes it with SEND_FINISH. The finally block may email the report and always
            // calls Finish.
            try
            {
                Boolean _result;
                _result = true;
                // Actualizar información detalle indicando el inicio del proceso
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_START, MssgDet = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.DashboardInvoice, MssgGral = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.Inf_Objets_Load_Startingwith_Maessage });

                // Besides returning the combined table, ReporteConcentradoLN2 fills the shared
                // fields DsConcentrado and DsFacturas, which are read right below.
                DataTable dtConcentradoxDivision = this.ReporteConcentradoLN2(Article, Detalles, Modulo, DT, OriginType, TotalFacturas, ref _result);
                if (!_result)
                {
                    throw new Exception();
                }

                // Finalizar el proceso y actualizar la información detalle incluyendo la información obtenida
                List<object> OListTmp = new List<object>();
                // ObjList carries DsConcentrado first and DsFacturas second, and whoever reads
                // ObjList depends on that order.
                OListTmp.Add(DsConcentrado);
                OListTmp.Add(DsFacturas);

                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_FINISH, TableValue = dtConcentradoxDivision, ObjList = OListTmp });
            }
            catch (Exception objException)
            {
                // ss marks the failure so the finally block skips the email. It is an instance
                // field and is also set by ReporteConcentradoXDivisionTLN.
                ss = true;
                // Actualizar información del grid general para indicar errores al usuario
                this.StopByError();
            }
            finally
            {
                // The email is attempted only after SEND_FINISH has been fired, and only when it
                // was requested and ss is not set. Finish runs on every path.
                if (SendMail == SendMail.Enviar && !ss)
                {
                    SendMailConcentradoLN(Article, Detalles, Modulo, DsFacturas, DsConcentrado, SendMail, DeleteFile, string.Empty, string.Empty, SendForm.SinFormulario);
                }
                // Actualizar la información general indicando el avance del proceso
                this.Finish(CLS_Constants.Gral.ENDPROCESS_LABEL);
            }
        }

        // Reporte Concentrado 2022
        public virtual void ReporteConcentradoXDivisionTLN(ArticleType Article,
                                                           InvoicesModule Modulo,
                                                           DataTable DT,
                                                           SendMail SendMail,
                                                           DeleteFile DeleteFile,
                                                           OriginType OriginType,
                                                           SqlConnection _Connection)
        {
            // This variant persists the results in the CONSOLIDADO and FACTURASCONSOLIDADO tables
            // on the given connection. It calls ValidateAndDeleteTableTEMP for both tables, builds
            // the report, creates each table from its DataTable and bulk-inserts the rows.
            try
            {
                BlackListsBAL.Verification.CLS_VerificationBAL objVerification = new BlackListsBAL.Verification.CLS_VerificationBAL();

                Boolean _result;
                _result = true;
                // NumeroPaso and DescripcionPaso are instance fields that are overwritten at each
                // stage, so they hold the label of the last stage reached.
                NumeroPaso = "01";
                DescripcionPaso = "Inicializar reemplazo";

                //Inicializar valores.
                // Actualizar información detalle indicando el inicio del proceso
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_START, MssgDet = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.DashboardInvoice, MssgGral = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.Inf_Objets_Load_Startingwith_Maessage });

                NumeroPaso = "02";
                DescripcionPaso = "Resultados Tabla TEMP";

                #region "Validacion tabla temporal resultados."

                // Both tables pass through ValidateAndDeleteTableTEMP before the report is built.
                // CreateTableTMP and BulkInsert run for them only after ReporteConcentradoLNT2
                // reports success.
                objVerification.ValidateAndDeleteTableTEMP("CONSOLIDADO", _Connection);

                NumeroPaso = "03";
                DescripcionPaso = "Facturas Tabla TEMP";

                #endregion "Validacion tabla temporal resultados."

                #region "Validacion tabla temporal facturas."

                objVerification.ValidateAndDeleteTableTEMP("FACTURASCONSOLIDADO", _Connection);

                NumeroPaso = "03";
                DescripcionPaso = "Creando62";

                #endregion "Validacion tabla temporal facturas."
                // After this call the method reads the instance fields DtFacturasConcentradoT and
                // DsConcentradoT, for the invoice table and for ObjList.
                DataTable dtConcentradoxDivision = this.ReporteConcentradoLNT2(Article, Modulo, DT, OriginType, _Connection, ref _result);
                if (!_result)
                {
                    // The empty exception only routes a failure reported through _result to the
                    // catch, which sets ss and calls StopByError.
                    throw new Exception();
                }

                NumeroPaso = "12";
                DescripcionPaso = "Fin de creación de objetos.";

                NumeroPaso = "13";
                DescripcionPaso = "Inicializar borrado.";

                #region "Creando tabla de resultados."

                // Each table is created from the shape of its DataTable before its rows are
                // inserted: results first, then invoices.
                objVerification.CreateTableTMP(dtConcentradoxDivision, "CONSOLIDADO", _Connection);

                #endregion "Creando tabla de resultados."

                NumeroPaso = "15";
                DescripcionPaso = "Buscando Facturas.";

                #region "Creando tabla de facturas."

                objVerification.CreateTableTMP(DtFacturasConcentradoT, "FACTURASCONSOLIDADO", _Connection);

                #endregion "Creando tabla de facturas."

                NumeroPaso = "16";
                DescripcionPaso = "Insertando en tabla TEMP.";

                NumeroPaso = "17";
                DescripcionPaso = "Inservible Insertando en tabla TEMP.";

                // Insertar datos en tablas.
                objVerification.BulkInsert(dtConcentradoxDivision, "CONSOLIDADO", _Connection);
                NumeroPaso = "20";
                DescripcionPaso = "Insertandoen TEMP2.";
                // The invoice rows are inserted after the result rows, on the same connection.
                objVerification.BulkInsert(DtFacturasConcentradoT, "FACTURASCONSOLIDADO", _Connection);

                // Finalizar el proceso y actualizar la información detalle incluyendo la información obtenida
                List<object> OListTmp = new List<object>();
                // ObjList carries DsConcentradoT first and DtFacturasConcentradoT second.
                OListTmp.Add(DsConcentradoT);
                OListTmp.Add(DtFacturasConcentradoT);
                callback.FireEvent(new Backgrounds.CLS_BackgroundResponseInfo { StepCustom = BackgroundCallBackFlag.SEND_FINISH, TableValue = dtConcentradoxDivision, ObjList = OListTmp });
            }
            catch (Exception objException)
            {
                ss = true;
                // Actualizar información del grid general para indicar errores al usuario
                this.StopByError();
            }
            finally
            {
                if (SendMail == SendMail.Enviar && !ss)
                {
                    NumeroPaso = "22.1";
                    DescripcionPaso = "Inservible. Envio de correo.";
                    // Mail in this variant goes through SendMailConcentradoLNAll, which receives
                    // the connection that was used to write the tables.
                    SendMailConcentradoLNAll(Article, Modulo, SendMail, DeleteFile, SendForm.SinFormulario, _Connection);
                }

                // Actualizar la información general indicando el avance del proceso
                this.Finish(CLS_Constants.Gral.ENDPROCESS_LABEL);
            }
        }

        // Método de reporte de concentrado normal
        public virtual DataTable ReporteConcentradoLN2(ArticleType Article,
                                                        ConcentratedReport Detalles,
                                                        InvoicesModule Modulo,
                                                        DataTable DT,
                                                        OriginType OriginType,
                                                        TotalInvoices Totalfacturas,
                                                        ref bool _result)
        {
            string Rsocial;
            DataRow[] Empresas;
            string conn, RFCCompania;
            // The method returns DT_Result_Concentrado, not dtResult. dtResult only holds the
            // company list when no DT is passed in.
            DataTable dtResult = new DataTable();
            try
            {
                CoreProject.eBook.EntityObjects.DefaultBooks.CLS_CompaniaInfo ColInfo;
                CLS_Articulo69BAL Articulo69;
                CLS_Articulo69B_BAL Articulo69B;

                Funciones.Funciones Funcion = new Funciones.Funciones();
                Articulo69 = new CLS_Articulo69BAL();
                Articulo69B = new CLS_Articulo69B_BAL();
                // The company read through this.ConnectionString is only a guard. ColInfo is then
                // reused for each company read inside the loop.
                ColInfo = new CoreProject.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL { ConnectionString = this.ConnectionString }.GetCompaniaInfo();
                if (ColInfo == null) { throw new Exception(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.InvalidOrigin_Companys); }

                // When no company table is given, one is built from GetEmpresas. The row selected
                // with ClaveCia = DEFAULTCORP becomes the root, and AddCompanyGroupRows appends
                // its descendants.
                if (DT == null)
                {
                    string claveTemp, claveoriTemp, nombreTemp, RazonSocialTemp, CompaniaoTemp;
                    claveTemp = string.Empty;
                    claveoriTemp = string.Empty;
                    nombreTemp = string.Empty;
                    RazonSocialTemp = string.Empty;
                    CompaniaoTemp = string.Empty;
                    Boolean _rs = true;
                    dtResult = this.GetEmpresas(ref _rs);
                    if (!_rs)
                    {
                        throw new Exception();
                    }
                    // If the filter matches no row, DT stays null, the loop below is skipped and
                    // the method returns DT_Result_Concentrado as it already stands.
                    Empresas = dtResult.Select("ClaveCia = DEFAULTCORP");
                    if (Empresas.Length != 0)
                    {
                        // The root row receives these values: Clave takes TipoIncidencia,
                        // ClaveCompañia takes RazonSocial, CompañiaOrigen and RazonSocialOrigen
                        // both take ClaveCia, and RFC takes RFC.
                        claveTemp = Empresas[0]["CLAVE"].ToString();
                        nombreTemp = Empresas[0]["RazonSocial"].ToString();
                        claveoriTemp = Empresas[0]["TipoIncidencia"].ToString();
                        RazonSocialTemp = Empresas[0]["RFC"].ToString();
                        CompaniaoTemp = Empresas[0]["ClaveCia"].ToString();

                        // dtConcentrado is replaced on each pass through this branch.
                        // AddCompanyGroupRows writes into it by column index, so this column order
                        // defines what indices 0 to 4 mean.
                        this.dtConcentrado = new DataTable();
                        this.dtConcentrado.Columns.Add("Clave", typeof(System.String));
                        this.dtConcentrado.Columns.Add("ClaveCompañia", typeof(System.String));
                        this.dtConcentrado.Columns.Add("CompañiaOrigen", typeof(System.String));
                        this.dtConcentrado.Columns.Add("RazonSocialOrigen", typeof(System.String));
                        this.dtConcentrado.Columns.Add("RFC", typeof(System.String));

                        DataRow dr = dtConcentrado.NewRow();
                        dr["Clave"] = claveoriTemp;
                        dr["ClaveCompañia"] = nombreTemp;
                        dr["CompañiaOrigen"] = CompaniaoTemp;
                        dr["RazonSocialOrigen"] = CompaniaoTemp;
                        dr["RFC"] = RazonSocialTemp;
                        dtConcentrado.Rows.Add(dr);
                        // The recursion starts with the root's CLAVE as the parent key, and passes
                        // the root's ClaveCia both as the parent label and as the start of the
                        // path.
                        this.AddCompanyGroupRows(dtResult, CompaniaoTemp, claveTemp, CompaniaoTemp);

                        DT = dtConcentrado;
                    }
                }

                if (DT != null && DT.Rows.Count > 0)
                {
                    foreach (DataRow Rows in DT.Rows)
                    {
                        conn = string.Empty;

                        // Each company row gets its own connection string from ClaveCompañia.
                        // Convert.ToInt32 throws on non-numeric text, and the catch below then
                        // fails the whole call.
                        conn = Funcion.NewConnectionString(System.Convert.ToInt32(Rows["ClaveCompañia"].ToString()));

                        ColInfo = new CoreProject.eBook.BusinessLayer.DefaultBooks.CLS_CompaniaBAL { ConnectionString = conn }.GetCompaniaInfo();
                        Rsocial = string.Empty;
                        RFCCompania = string.Empty;

                        // When company info cannot be read on that connection, the row's RFC plus
                        // an underscore names the table ("ABC" becomes "ABC_"), and Rsocial is set
                        // to the marker text.
                        if (ColInfo == null)
                        {
                            RFCCompania = Rows["RFC"].ToString() + "_";
                            Rsocial = "NO EXISTE EL RFC";
                        }
                        else
                        {
                            Rsocial = ColInfo.RazonSocial;
                            RFCCompania = ColInfo.Rfc;
                        }

                        // Articulo69 uses the Article 69 loader; any other article uses the 69B
                        // loader with the same arguments.
                        if (Article == ArticleType.Articulo69)
                        {
                            DT_Result = Articulo69.LoadConcentradoXDivisionA69(
                                                Totalfacturas, Modulo, OriginType,
                                                Rows["CompañiaOrigen"].ToString(),
                                                Rows["RazonSocialOrigen"].ToString(),
                                                Rsocial,
                                                Detalles,
                                                conn);
                        }
                        else
                        {
                            DT_Result = Articulo69B.LoadConcentradoXDivisionA69B(
                                                Totalfacturas, Modulo, OriginType,
                                                Rows["CompañiaOrigen"].ToString(),
                                                Rows["RazonSocialOrigen"].ToString(),
                                                Rsocial,
                                                Detalles,
                                                conn);
                        }

                        // A null result is retried once on the system connection with
                        // OriginType.Ninguno; the other arguments stay the same.
                        if (DT_Result == null)
                        {
                            if (Article == ArticleType.Articulo69)
                            {
                                DT_Result = Articulo69.LoadConcentradoXDivisionA69(
                                                Totalfacturas, Modulo, OriginType.Ninguno,
                                                Rows["CompañiaOrigen"].ToString(),
                                                Rows["RazonSocialOrigen"].ToString(),
                                                Rsocial,
                                                Detalles,
                                                LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
                            }
                            else
                            {
                                DT_Result = Articulo69B.LoadConcentradoXDivisionA69B(
                                                Totalfacturas, Modulo, OriginType.Ninguno,
                                                Rows["CompañiaOrigen"].ToString(),
                                                Rows["RazonSocialOrigen"].ToString(),
                                                Rsocial,
                                                Detalles,
                                                LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
                            }
                        }

                        if (DT_Result != null)
                        {
                            // Naming each table by RFC identifies its company inside
                            // DsConcentrado. DataSet.Tables.Add throws DuplicateNameException when
                            // the same name is added twice.
                            DT_Result.TableName = RFCCompania;
                        }

                        // The combined schema is cloned, structure only, from the first non-null
                        // result; every later result is merged into it.
                        if (DT_Result != null && (this.DT_Result_Concentrado == null || this.DT_Result_Concentrado.Columns.Count == 0))
                        {
                            this.DT_Result_Concentrado = DT_Result.Clone();

                        }

                        // A company with no rows gets a placeholder row, but only once the
                        // combined schema exists. A company processed before the first non-null
                        // result therefore gets none.
                        if ((DT_Result == null || DT_Result.Rows.Count == 0) && this.DT_Result_Concentrado != null && this.DT_Result_Concentrado.Columns.Count > 0)
                        {
                            this.AddEmptyCompanyRow(Rsocial, Rows["CompañiaOrigen"].ToString(), Rows["RazonSocialOrigen"].ToString());
                        }

                        if (DT_Result != null)
                        {
                            this.DsConcentrado.Tables.Add(DT_Result);
                            // Each company's rows end up in two places: as a separate table in
                            // DsConcentrado and merged into the combined table.
                            this.DT_Result_Concentrado.Merge(DT_Result);
                        }

                        // Related invoices are loaded only for the report with details, and are
                        // stored in DsFacturas under the same RFC-based name.
                        if (Detalles == ConcentratedReport.ConDetalles)
                        {
                            // Obtener facturas.
                            DataTable dtbFacturasRelacionadas;
                            dtbFacturasRelacionadas = new ComprobanteDAL.ComprobantesDAL { ConnectionString = conn }.GetRelatedInvoicesCallBack(
                                                                        Article,
                                                                        OriginType,
                                                                        Modulo,
                                                                        conn);
                            dtbFacturasRelacionadas.TableName = RFCCompania;
                            this.DsFacturas.Tables.Add(dtbFacturasRelacionadas);
                        }
                    }
                }
                _result = true;
            }
            catch (Exception objException)
            {
                // On failure the method still returns DT_Result_Concentrado, including any rows
                // merged before the error.
                _result = false;
                this.AddError(string.Format(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources.CLS_Messages.LoadConcentrado_Divisioin, objException.Message));
            }

            // DT_Result_Concentrado is an instance field that this method never clears, so rows
            // from earlier calls on the same instance remain in it.
            return this.DT_Result_Concentrado;
        }

        // Reemplazo obtener empresas
        public virtual DataTable GetEmpresas(ref bool _result2)
        {
            // The company table comes from VerificationDAL.GetProyectCorp using PathLORVAVEX. On
            // failure the method returns null, sets _result2 to false and records the message with
            // a connection-error prefix.
            try
            {
                DataTable tblResult = new DataTable();
                DataTable tblTmpResult = new DataTable();
                DataTable Compania = new DataTable();

                Compania = this.VerificationDAL.GetProyectCorp(PathLORVAVEX);

                // An empty company table counts as an error, so callers never receive a table with
                // zero rows.
                if (Compania.Rows.Count == 0)
                {
                    throw new Exception("No existe información del comparativo.");
                }

                _result2 = true;
                return Compania;
            }
            catch (Exception objException)
            {
                _result2 = false;
                this.AddError("Error de conexión: " + objException.Message);
                return null;
            }
        }

        // 2022.reemplazo rutina empresa
        private void AddCompanyGroupRows(DataTable EmpresasGrupo, string padre, string empresa, string claveori)
        {
            // This walks the CLAVE/CLAVE_PADRE tree depth-first and appends one row to
            // dtConcentrado for every descendant of the given key.
            DataRow dr;
            string padreto = string.Empty;
            try
            {
                // The key is concatenated without quotes, so the filter compares it as a number;
                // the key 5 gives "CLAVE_PADRE = 5".
                var filtro = EmpresasGrupo.Select("CLAVE_PADRE = " + empresa + "");

                foreach (DataRow filtros in filtro)
                {
                    dr = dtConcentrado.NewRow();
                    // moc holds this child's own children and decides whether the child is itself
                    // treated as a parent.
                    DataRow[] moc = EmpresasGrupo.Select("CLAVE_PADRE = " + filtros["CLAVE"].ToString() + "");

                    if (moc.Length != 0)
                    {
                        // A child with children uses its own ClaveCia as its parent label; a leaf
                        // keeps the inherited label padre.
                        padreto = filtros["ClaveCia"].ToString();
                    }
                    else
                    {
                        padreto = padre;
                    }

                    // Indices 0 to 4 are Clave, ClaveCompañia, CompañiaOrigen, RazonSocialOrigen
                    // and RFC. They receive TipoIncidencia, RazonSocial, the parent label, the
                    // path and RFC.
                    dr[0] = filtros["TipoIncidencia"].ToString();
                    dr[1] = filtros["RazonSocial"].ToString();
                    dr[2] = padreto;
                    // The path extends claveori with this child's ClaveCia. With root "A" and
                    // child "B" the path is "A_B"; if B has children, the recursion receives
                    // "A_B", so a grandchild "C" gets "A_B_C".
                    dr[3] = claveori + "_" + filtros["ClaveCia"].ToString();
                    dr[4] = filtros["RFC"].ToString();
                    dtConcentrado.Rows.Add(dr);

                    // The recursion runs after the row is added, so every parent row comes before
                    // its descendants.
                    if (moc.Length != 0)
                    {
                        this.AddCompanyGroupRows(EmpresasGrupo, padreto, filtros["CLAVE"].ToString(), claveori + "_" + padreto);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the message;
                // ReporteConcentradoLN2's catch then records it through AddError.
                throw new Exception(ex.Message);
            }
        }

        // Rutina Concentrado rutina Empresas padre || Obtener una fila del proyecto
        private void AddEmptyCompanyRow(string e, string empresapadre, string empresaconfig)
        {
            // This placeholder keeps a company without results visible in the combined table. It
            // needs the named columns in DT_Result_Concentrado, because a missing column makes the
            // DataRow indexer throw.
            DataRow dr = this.DT_Result_Concentrado.NewRow();

            dr["FolioFiscal"] = string.Empty;
            dr["Folio"] = string.Empty;
            dr["Tipo"] = string.Empty;
            dr["FechaEmision"] = string.Empty;
            // Empresa receives the company name, CompañiaOrigen receives the parent value and
            // Clave receives the configured value passed by the caller. All other listed columns
            // are set to empty strings.
            dr["Empresa"] = e;
            dr["UUID"] = string.Empty;
            dr["RFCEmisor"] = string.Empty;
            dr["CompañiaOrigen"] = empresapadre;
            dr["Clave"] = empresaconfig;

            DT_Result_Concentrado.Rows.Add(dr);
        }
        #endregion CLS_VerificatonLN
    }
}
