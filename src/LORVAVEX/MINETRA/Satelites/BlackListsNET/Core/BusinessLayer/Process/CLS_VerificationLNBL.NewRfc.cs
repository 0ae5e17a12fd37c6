/*
 * Runs the background search for new RFCs in the blacklists and emails concentrated article
 * reports. VerifyNewRFC first makes sure tblNuevosRFCBlackLists exists. It then runs the SAT
 * search and, for Articulo69B, the DOF and notification searches, saving found rows through
 * AddBitarcoraVerification and logging each step through insertBitacoraProcesosBlackLists. Results
 * go to the dtResultNewRFC fields and, when AutoSend is set, to SendResultNewRFC; when nothing is
 * found, a fixed notice is mailed instead. Progress reaches the caller through callback.FireEvent.
 * SendMailConcentradoLNAll resolves recipients from group, user or position settings and mails
 * zipped Excel exports, while BitacoraConcentradoLN2Default passes a branch history table to the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA;

using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;

using System.IO;
using System.Reflection;
using ClosedXML.Excel;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region Units

        /// <summary>
        /// Emails the concentrated report for an article. It validates the company, SMTP settings
        /// and template, resolves the recipients, then exports one report per module (two for
        /// Ambos), zips them, sends them when SendMail is Enviar, and deletes the files when
        /// DeleteFile is Eliminar. Errors never escape: they go to AddError and _result is set to
        /// false.
        /// </summary>
        public virtual void SendMailConcentradoLNAll(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, SqlConnection Connection, ref bool _result)
        {
            try
            {
                CLS_EnviosConcentradoInfo entEnvioConcentrado;
                CLS_EstuderConfigurationInfo configSMTP;
                string origenVerificacion = string.Empty;
                DataRow[] rowsRelations, rowUser;
                CLS_EmailTemplateInfo EmailTemplate;
                List<string> filesLN;
                Funciones.Funciones cFunctions = new Funciones.Funciones();

                // The company lookup only checks that the company is present; its result is not
                // kept. Any throw in this block lands in the outer catch, which sets _result to
                // false.
                if (new CLS_CompaniaBAL().GetCompaniaInfo() == null)
                {
                    throw new Exception(Translate.ThisRFCCompanyDoesNotExistInTheSystemPleaseVerifyTheInformationToContinue);
                }

                // configSMTP supplies the server, port, password and SSL flag for both sends
                // below. SmtpLogin is passed both as the login and in the sender position, which
                // is why it must pass the address check that follows.
                configSMTP = new CLS_ClientConfiguration().GetConfig();

                if (configSMTP == null) throw new Exception(Translate.PleaseConfigureTheSettingsForTheSMTPServerToContinue);

                // IsNullOrWhiteSpace is tested first, so IsValidEmailAddress is reached only with
                // a non-blank login.
                if (string.IsNullOrWhiteSpace(configSMTP.SmtpLogin) || !CLS_Email.IsValidEmailAddress(configSMTP.SmtpLogin))
                {
                    throw new Exception(Translate.TheConfigurationOfTheSMTPServerIsNotCorrect);
                }

                // The two ifs are independent and pick the template name by article. The template
                // lookup below throws with that name in the message when no template matches.
                if (Article == CLS_Enums_Info.ArticleType.Articulo69)
                {
                    origenVerificacion = NameEmailTemplateArticle.Articulo69;
                }
                if (Article == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    origenVerificacion = NameEmailTemplateArticle.Articulo69B;
                }

                 EmailTemplate = new CLS_EmailTemplate().GetEmailTemplate(origenVerificacion);

                if (EmailTemplate == null) throw new Exception(string.Format(Translate.TheTemplateEmailConcentrado0DoesNotExist, origenVerificacion));

                //Se crean carpetas temporales
                string RutaPathUsuario = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", string.Empty), DirectorioTemporales.DirName);
                if (!Directory.Exists(RutaPathUsuario))
                {
                    Directory.CreateDirectory(RutaPathUsuario);
                }
                //Se crean carpetas temporales

                string nameFilesExported = string.Empty;
                // These names and paths are filled by the module choice below.
                // pathNameFileExportedAudita gets a value only for Ambos; otherwise it stays
                // empty, and the cleanup's File.Exists checks on it return false.
                string nameFilesExportedLN = string.Empty;
                string pathNameFileExportedLN = string.Empty;
                string pathNameFileExportedAudita = string.Empty;

                //Leer key del config.corp
                var DirectorioPadreConfigCorp = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", string.Empty);
                // This is the same assembly-folder derivation as RutaPathUsuario, without the temp
                // subfolder.
                string sConnectionString = string.Empty;
                // Replaces the shared GLOBAL.CONFIG_CORP with one read from the assembly folder on
                // every call. Read must run before DbMinetraConnectionString is taken from it.
                GLOBAL.CONFIG_CORP = new CLS_ConfigCorp(InfoFile, DirectorioPadreConfigCorp);
                GLOBAL.CONFIG_CORP.Read();

                sConnectionString = GLOBAL.CONFIG_CORP.DbMinetraConnectionString;
                //Leer key del config.corp

                var cSATData = new CLS_EnviosConcentradoBAL();
                DataTable rowsSending = new DataTable();
                // Users and group relations come from the DbMinetra connection string. The
                // Connection parameter is used only to load the report data.
                DataTable dtUsers = CLS_USUARIO.GetAllUsuarioDbMinetra(sConnectionString);

                // Recipients are resolved in three levels: the user's group, then the user's
                // initials, then the user's position code. The first level whose GetEntityObject
                // lookup with the upper-cased "All" key returns a configuration is used, and the
                // later levels are skipped.
                string groupCode = string.Empty;
                string lsgroupCodeRelation = string.Empty, emailGroup = "";
                groupCode = GLOBAL.gUsuario.GroupCode;
                entEnvioConcentrado = cSATData.GetEntityObject(CLS_Enums_Info.TypeSends.Grupo, groupCode, Translate.All.ToUpper());
                if (entEnvioConcentrado != null)
                {
                    //SU GRUPO TIENE CONFIGURADO EL ENVIO DE CORREO
                    rowsRelations = CLS_GROUP.GetAllRelations(sConnectionString).Select("GroupCode = '" + groupCode + "'");
                    // The relations are filtered by DataTable.Select with groupCode placed in
                    // quotes. If the group has no relation rows, emailGroup stays empty and the
                    // configured extra Email is not added either, because that fallback sits
                    // inside this if.
                    if (rowsRelations.Length > 0)
                    {
                        foreach (DataRow drow in rowsRelations)
                        {
                            // Each related BussinessPosition other than the monitorist one is
                            // appended as a quoted, comma-separated item for an IN filter. For
                            // example, positions A, MONITORIST and B give "'A','B'".
                            if (drow["BussinessPosition"].ToString().ToUpper() != Translate.BussinessPositionMONITORIST.ToUpper())
                            {
                                if (string.IsNullOrEmpty(lsgroupCodeRelation))
                                {
                                    lsgroupCodeRelation = "'" + drow["BussinessPosition"].ToString() + "'";
                                }
                                else
                                {
                                    lsgroupCodeRelation = lsgroupCodeRelation + ",'" + drow["BussinessPosition"].ToString() + "'";
                                }
                            }
                        }

                        // This selects users whose position is in the collected list. Users are
                        // checked against the monitorist position again, and their Email1 values
                        // are joined with ";", giving "a@x;b@x".
                        rowUser = dtUsers.Select("BussinessPosition in (" + lsgroupCodeRelation + ")");
                        if (rowUser.Length > 0)
                        {
                            foreach (DataRow drow in rowUser)
                            {
                                if (drow["BussinessPosition"].ToString().ToUpper() != Translate.BussinessPositionMONITORIST.ToUpper())
                                {
                                    if (string.IsNullOrEmpty(emailGroup))
                                    {
                                        // A DBNull Email1 turns into an empty string here. The
                                        // split below uses RemoveEmptyEntries, so the empty slot
                                        // produced by a later ";" join is dropped there.
                                        emailGroup = drow["Email1"].ToString() ?? string.Empty;
                                    }
                                    else
                                    {
                                        emailGroup = emailGroup + ";" + drow["Email1"].ToString();
                                    }
                                }
                            }
                        }
                        //AGREGA TODOS LOS USUARIOS DE MI GRUPO

                        if (string.IsNullOrEmpty(emailGroup))
                        {
                            // When no user address was found, the configured extra Email becomes
                            // the whole list. Otherwise it is appended after the user addresses.
                            if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                            {
                                emailGroup = entEnvioConcentrado.Email;
                            }
                        }
                        else //AGREGA EL CORREO ADICIONAL CAPTURADO
                        {
                            if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                            {
                                emailGroup = emailGroup + ";" + entEnvioConcentrado.Email;
                            }
                        }
                    }
                }
                else
                {
                    //USUARIO
                    groupCode = GLOBAL.gUsuario.Iniciales;
                    // This user level runs only when the group has no send configuration, and it
                    // is keyed by the user's initials.
                    entEnvioConcentrado = cSATData.GetEntityObject(CLS_Enums_Info.TypeSends.Usuario, groupCode, Translate.All.ToUpper());
                    if (entEnvioConcentrado != null)
                    {
                        // A user row is matched by Iniciales and is still skipped when its
                        // position is the monitorist one.
                        rowUser = dtUsers.Select("Iniciales = '" + groupCode + "'");
                        if (rowUser.Length > 0)
                        {
                            foreach (DataRow drow in rowUser)
                            {
                                if (drow["BussinessPosition"].ToString().ToUpper() != Translate.BussinessPositionMONITORIST.ToUpper())
                                {
                                    if (string.IsNullOrEmpty(emailGroup))
                                    {
                                        emailGroup = drow["Email1"].ToString() ?? string.Empty;
                                    }
                                    else
                                    {
                                        emailGroup = lsgroupCodeRelation + ";" + drow["Email1"].ToString();
                                    }
                                }
                            }
                        }

                        // This applies the same rule as the group level: the configured Email is
                        // used alone when no user address was found, or appended otherwise.
                        if (string.IsNullOrEmpty(emailGroup))
                        {
                            if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                            {
                                emailGroup = entEnvioConcentrado.Email;
                            }
                        }
                        else if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                        {
                            emailGroup = emailGroup + ";" + entEnvioConcentrado.Email;
                        }
                    }
                    else
                    {
                        //PUESTO
                        groupCode = GLOBAL.gUsuario.PositionCode;
                        // This level is reached only when neither the group nor the user has a
                        // configuration. It selects every user whose BussinessPosition equals the
                        // current user's PositionCode. If this level has no configuration either,
                        // emailGroup stays empty.
                        emailGroup = string.Empty;
                        entEnvioConcentrado = cSATData.GetEntityObject(CLS_Enums_Info.TypeSends.Puesto, groupCode, Translate.All.ToUpper());
                        if (entEnvioConcentrado != null)
                        {
                            rowUser = dtUsers.Select("BussinessPosition = '" + groupCode + "'");
                            if (rowUser.Length > 0)
                            {
                                foreach (DataRow drow in rowUser)
                                {
                                    if (drow["BussinessPosition"].ToString().ToUpper() != Translate.BussinessPositionMONITORIST.ToUpper())
                                    {
                                        if (string.IsNullOrEmpty(emailGroup))
                                        {
                                            emailGroup = drow["Email1"].ToString() ?? string.Empty;
                                        }
                                        else
                                        {
                                            emailGroup = emailGroup + ";" + drow["Email1"].ToString();
                                        }
                                    }
                                }
                            }
                            if (string.IsNullOrEmpty(emailGroup))
                            {
                                if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                                {
                                    emailGroup = entEnvioConcentrado.Email;
                                }
                            }
                            else if (!string.IsNullOrEmpty(entEnvioConcentrado.Email))
                            {
                                emailGroup = emailGroup + ";" + entEnvioConcentrado.Email;
                            }
                        }
                    }
                }

                // File names join a fixed prefix, the article enum name, the module enum name and
                // this yyyy-MM-dd date, ending in .xlsx. For example:
                // "_Articulo69_Guardata_<fecha>.xlsx".
                string fecha = DateTime.Now.ToString("yyyy-MM-dd");
                {
                    // For Ambos, nameFilesExported carries the AuditaNET name and
                    // nameFilesExportedLN carries the Guardata name. pathNameFileExportedLN is
                    // combined from nameFilesExported, and pathNameFileExportedAudita from
                    // nameFilesExportedLN.
                    if (Modulo == CLS_Enums_Info.InvoicesModule.Ambos)
                    {
                        nameFilesExported = "Finkok_" + Article + "_" + CLS_Enums_Info.InvoicesModule.AuditaNET + "_" + fecha + ".xlsx";
                        nameFilesExportedLN = "Finkok_" + Article + "_" + CLS_Enums_Info.InvoicesModule.Guardata + "_" + fecha + ".xlsx";
                        pathNameFileExportedLN = Path.Combine(RutaPathUsuario, nameFilesExported);
                        pathNameFileExportedAudita = Path.Combine(RutaPathUsuario, nameFilesExportedLN);
                    }
                    else if (Modulo == CLS_Enums_Info.InvoicesModule.Guardata)
                    {
                        // Single-module runs set only nameFilesExported and
                        // pathNameFileExportedLN. Any module other than Ambos or Guardata takes
                        // the AuditaNET name in the else branch.
                        nameFilesExported = "Finkok_" + Article + "_" + CLS_Enums_Info.InvoicesModule.Guardata + "_" + fecha + ".xlsx";
                        pathNameFileExportedLN = Path.Combine(RutaPathUsuario, nameFilesExported);
                    }
                    else
                    {
                        nameFilesExported = "Finkok_" + Article + "_" + CLS_Enums_Info.InvoicesModule.AuditaNET + "_" + fecha + ".xlsx";
                        pathNameFileExportedLN = Path.Combine(RutaPathUsuario, nameFilesExported);
                    }

                    // There is no catch here, so an exception from loading, exporting, zipping or
                    // sending first runs the cleanup in finally and then reaches the outer catch.
                    // In that case _result = true below is skipped.
                    try
                    {
                        var sConcentrado = new CLS_FuncionesBL();
                        Funciones.Funciones cExportar = new Funciones.Funciones();
                        var cArticulo = new CLS_Articulo69BAL();
                        DataTable DT_LN = new DataTable();
                        DataTable DT_Audita = new DataTable();
                        filesLN = new List<string>();

                        // Data is loaded from the Connection argument, once per module name. Each
                        // table is exported to the folder formed by concatenating RutaPathUsuario
                        // and the Reportes name. filesLN collects whatever path ComprimirXLSXFile
                        // returns for each zip, and those paths become the attachments.
                        if (Modulo == CLS_Enums_Info.InvoicesModule.Ambos)
                        {
                            DT_LN = cArticulo.LoadHeaderAndDetail(Article, CLS_Enums_Info.InvoicesModule.Guardata.ToString(), Connection);
                            DT_Audita = cArticulo.LoadHeaderAndDetail(Article, CLS_Enums_Info.InvoicesModule.AuditaNET.ToString(), Connection);
                            cExportar.ExportarExcel2(DT_LN, RutaPathUsuario + DirectorioTemporales.Reportes, nameFilesExportedLN);
                            cExportar.ExportarExcel2(DT_Audita, RutaPathUsuario + DirectorioTemporales.Reportes, nameFilesExported);
                            filesLN.Add(cFunctions.ComprimirXLSXFile(pathNameFileExportedLN));
                            filesLN.Add(cFunctions.ComprimirXLSXFile(pathNameFileExportedAudita));
                        }
                        else if (Modulo == CLS_Enums_Info.InvoicesModule.Guardata)
                        {
                            DT_LN = cArticulo.LoadHeaderAndDetail(Article, CLS_Enums_Info.InvoicesModule.Guardata.ToString(), Connection);
                            cExportar.ExportarExcel2(DT_LN, RutaPathUsuario + DirectorioTemporales.Reportes, nameFilesExported);
                            filesLN.Add(cFunctions.ComprimirXLSXFile(pathNameFileExportedLN));
                        }
                        else
                        {
                            DT_Audita = cArticulo.LoadHeaderAndDetail(Article, CLS_Enums_Info.InvoicesModule.AuditaNET.ToString(), Connection);
                            cExportar.ExportarExcel2(DT_Audita, RutaPathUsuario + DirectorioTemporales.Reportes, nameFilesExported);
                            filesLN.Add(cFunctions.ComprimirXLSXFile(pathNameFileExportedLN));
                        }

                        // The first valid address becomes the single To recipient, and each later
                        // valid address goes to CC. An invalid first entry does not take the To
                        // slot because the test is on emails.Count. For example, "bad;a@x;b@x"
                        // gives To a@x and CC b@x. Addresses are validated before trimming.
                        List<string> emails = new List<string>();
                        List<string> listCC = new List<string>();
                        if (!string.IsNullOrEmpty(emailGroup))
                        {
                            foreach (var email in emailGroup.ToString().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                if (emails.Count == 0)
                                {
                                    if (!string.IsNullOrWhiteSpace(email) && CLS_Email.IsValidEmailAddress(email))
                                    {
                                        emails.Add(email.Trim());
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrWhiteSpace(email) && CLS_Email.IsValidEmailAddress(email))
                                    {
                                        listCC.Add(email.Trim());
                                    }
                                }
                            }
                        }

                        // Nothing is sent unless SendMail is Enviar. The files are still built,
                        // and they are still deleted when DeleteFile is Eliminar.
                        if (SendMail == CLS_Enums_Info.SendMail.Enviar)
                        {
                            //Enviar correo normal
                            if (listCC.Count == 0)
                            {
                                // Without CC entries, this call is made even when emails is empty,
                                // for example when no recipient level had a configuration.
                                CLS_Email.SendEmailMessage(configSMTP.SmtpServer, configSMTP.SmtpPort, configSMTP.SmtpLogin, configSMTP.SmtpPass, configSMTP.SmtpLogin, EmailTemplate.Subject, emails, EmailTemplate.Subject, EmailTemplate.Body, false, true, filesLN, configSMTP.SmtpSSL);
                            }
                            else
                            {
                                if (emails.Count > 0)
                                {
                                    CLS_Email.SendEmailMessage(configSMTP.SmtpServer, configSMTP.SmtpPort, configSMTP.SmtpLogin, configSMTP.SmtpPass, configSMTP.SmtpLogin, EmailTemplate.Subject, emails, EmailTemplate.Subject, EmailTemplate.Body, false, true, filesLN, configSMTP.SmtpSSL, listCC);
                                }
                            }
                            //Enviar correo normal
                        }
                    }
                    finally
                    {
                        // This try/catch swallows any deletion error. That keeps a cleanup failure
                        // from replacing an exception thrown in the try block, and from
                        // overturning _result.
                        try
                        {
                            if (DeleteFile == CLS_Enums_Info.DeleteFile.Eliminar)
                            {
                                if (File.Exists(pathNameFileExportedLN))
                                {
                                    File.Delete(pathNameFileExportedLN);
                                }
                                // The zip path is taken to be the xlsx path with the extension
                                // text replaced. String.Replace acts on every occurrence of that
                                // text anywhere in the full path.
                                if (File.Exists(pathNameFileExportedLN.Replace(CLS_Enums_Info.ExtensionFile.xlsx, CLS_Enums_Info.ExtensionFile.zip)))
                                {
                                    File.Delete(pathNameFileExportedLN.Replace(CLS_Enums_Info.ExtensionFile.xlsx, CLS_Enums_Info.ExtensionFile.zip));
                                }
                                if (File.Exists(pathNameFileExportedAudita))
                                {
                                    File.Delete(pathNameFileExportedAudita);
                                }
                                if (File.Exists(pathNameFileExportedAudita.Replace(CLS_Enums_Info.ExtensionFile.xlsx, CLS_Enums_Info.ExtensionFile.zip)))
                                {
                                    File.Delete(pathNameFileExportedAudita.Replace(CLS_Enums_Info.ExtensionFile.xlsx, CLS_Enums_Info.ExtensionFile.zip));
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                    // _result is set to true only when the inner block finished without throwing.
                    _result = true;
                }
            }
            catch (Exception e)
            {
                _result = false;
                AddError(string.Format(Translate.Error0, e.Message));
            }
        }

        /// <summary>
        /// This is the background wrapper. It announces the start, runs the overload, and on
        /// success passes the table to the callback as INIT_PERSISTENCE. Finish runs on both the
        /// success and the failure paths.
        /// </summary>
        public virtual void BitacoraConcentradoLN2Default(CLS_Enums_Info.ArticleType Article, DataTable DT)
        {
            try
            {
                // _error starts as true and is overwritten through ref by the overload. False
                // means the overload caught an error and already recorded it with AddError.
                bool _error = true;
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = GLOBAL.BACKGROUND_STEPS_TEXTS.INIT_PROCESS,
                    MssgDet = Translate.WE_ARE_VERIFYING_THE_RFCS
                    ,
                    MssgGral = Translate.WARNING_TO_CANCEL
                });
                //Ejecutar procesos
                DataTable dt_ResultBitacora = BitacoraConcentradoLN2Default(Article, DT, ref _error);

                if (_error == false)
                {
                    // The empty exception only sends control to the catch; the error text was
                    // already recorded by the overload.
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = GLOBAL.BACKGROUND_STEPS_TEXTS.INIT_PERSISTENCE,
                    TableValue = dt_ResultBitacora
                });
                //Ejecutar procesos
                return;
            }
            catch (Exception)
            {
                // The flag is set before StopByError runs. Finish in finally still runs
                // afterwards.
                ss = true;
                StopByError();
                return;
            }
            finally
            {
                Finish(Translate.LoadingFinish);
            }
        }

        /// <summary>
        /// This loads the branch verification history for the article through
        /// GetHistorialSucursales, using ConnectionString, two empty filters and
        /// LoadDefault.NoCargar. The result is stored in the DT_Result_Bitacora field, and the
        /// field is what gets returned.
        /// </summary>
        public virtual DataTable BitacoraConcentradoLN2Default(CLS_Enums_Info.ArticleType Article, DataTable DT, ref bool _result)
        {
            DataTable dt_ResultBitacora = new DataTable();
            try
            {
                Funciones.Funciones cFunctions = new Funciones.Funciones();
                var cbll = new CLS_HistorialVerificacionArticulo69BAL();
                DT_Result_Bitacora = cbll.GetHistorialSucursales(ConnectionString, string.Empty, string.Empty, Article, CLS_Enums_Info.LoadDefault.NoCargar);
                _result = true;
            }
            catch (Exception e)
            {
                // On failure, the result flag is cleared and the message is recorded. The return
                // below then hands back whatever DT_Result_Bitacora held before this call.
                _result = false;
                AddError(string.Format(Translate.Error0, e.Message));
            }
            return DT_Result_Bitacora;
        }

        #region VerificationLN


        //VERIFICACION NUEVOS RFCS
        public virtual void VerifyNewRFC()
        {
            // Steps run in this order: make sure the table exists, search SAT, and for Articulo69B
            // also search DOF and notifications. Then either hand the results on or mail the
            // no-results notice. Each search failure is logged and the run continues; anything
            // else thrown goes to the outer catch.
            try
            {
                GetidProjectConcentradora();

                // Every insertBitacoraProcesosBlackLists entry in this run is tagged with the
                // BUSQUEDA_NUEVOS_RFC movement type.
                int TipoMovimiento = (int)CLS_Bitacora_Procesos_Blacklists.Tipo_Movimiento.BUSQUEDA_NUEVOS_RFC;
                insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.Search,
                                             Translate.Success, string.Empty);

                DataTable dtResult69;
                DataTable dtResult69B, dtResultSAT;
                CLS_EstuderConfigurationInfo configSMTP;
                CLS_VerificationDOFBL cVerificationDOF = new CLS_VerificationDOFBL();
                CLS_VerificationNotificationsBL cVerificationNot = new CLS_VerificationNotificationsBL();
                saveLog(Translate.Monitoring, Translate.Ongoing);
                // This runs before any search so that AddBitarcoraVerification has a table to
                // insert into. If it throws, the outer catch stops the run before any search.
                CrearTablaBitacoraVerificacionNuevoRFC();
                // NumeroPaso and DescripcionPaso hold the current step. The numbers used in this
                // method are 1, 2, 3 and 6, and 2 is reused for the sending step.
                NumeroPaso = "1";
                DescripcionPaso = Translate.Monitoring;
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = GLOBAL.BACKGROUND_STEPS_TEXTS.INIT_PROCESS,
                    MssgDet = Translate.The_Verification_IS_STARTING
                    ,
                    MssgGral = Translate.WARNING_TO_CANCEL
                });
                CLS_VerificationBAL cVerification = new CLS_VerificationBAL();

                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = GLOBAL.BACKGROUND_STEPS_TEXTS.INIT_PROCESS,
                    MssgDet = Translate.The_Search_is_starting
                    ,
                    MssgGral = Translate.WARNING_TO_CANCEL
                });
                // The tables start empty, so the Rows.Count checks below work for Articulo69,
                // where the DOF and notification searches are skipped, and also when a search
                // throws.
                dtResult69 = new DataTable();
                dtResult69B = new DataTable();
                dtResultSAT = new DataTable();


                NumeroPaso = "2";
                DescripcionPaso = Translate.SearchCompanyBlacklist;
                saveLog(Translate.SearchCompanyBlacklist, Translate.Ongoing);
                // A SAT search failure is logged with the exception message, and the run continues
                // with the empty table.
                try
                {
                    dtResultSAT = NEWRFC_SAT(ArtType);
                    insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyBlacklist, Translate.Success,
                                                                  string.Empty);
                }
                catch (Exception e)
                {
                    insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyBlacklist, Translate.ErrorOccurredClickHereToSeeTheException,
                                                                  e.Message ?? string.Empty);
                }

                // AddBitarcoraVerification is outside the search's try/catch. A date that fails to
                // parse there therefore reaches the outer catch and stops the whole run.
                if (dtResultSAT.Rows.Count > 0)
                {
                    AddBitarcoraVerification(CLS_Enums_Info.OriginVerification.SAT, dtResultSAT);
                }

                // Only Articulo69B runs the DOF search (step 3) and the notifications search (step
                // 6), both keyed by OriginType.
                if (ArtType == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    NumeroPaso = "3";
                    DescripcionPaso = Translate.SearchCompanyAlledAndFalseOperation;
                    saveLog(Translate.SearchCompanyAlledAndFalseOperation, Translate.Ongoing);
                    try
                    {
                        dtResult69 = cVerificationDOF.NEWRFC_DOF(OriginType);
                        insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyAlledAndFalseOperation, Translate.Success,
                                           string.Empty);
                    }
                    catch (Exception e)
                    {
                        insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyAlledAndFalseOperation, Translate.ErrorOccurredClickHereToSeeTheException,
                                                                      e.Message ?? string.Empty);
                    }

                    if (dtResult69.Rows.Count > 0)
                    {
                        // DOF rows are stored with origin Articulo69, and notification rows with
                        // origin Articulo69B.
                        AddBitarcoraVerification(CLS_Enums_Info.OriginVerification.Articulo69, dtResult69);
                    }
                    NumeroPaso = "6";
                    DescripcionPaso = Translate.SearchCompanyAlledAndFalseOperationForNotifications;

                    try
                    {
                        dtResult69B = cVerificationNot.NEWRFC_Not(OriginType);
                        insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyAlledAndFalseOperationForNotifications, Translate.Success,
                                           string.Empty);
                    }
                    catch (Exception e)
                    {
                        insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SearchCompanyAlledAndFalseOperationForNotifications, Translate.ErrorOccurredClickHereToSeeTheException,
                                                                  e.Message ?? string.Empty);
                    }

                    if (dtResult69B.Rows.Count > 0)
                    {
                        AddBitarcoraVerification(CLS_Enums_Info.OriginVerification.Articulo69B, dtResult69B);
                    }
                }
                if (dtResult69 != null | dtResult69B != null | dtResultSAT != null)
                {
                    // When any search returned rows, all three tables are published to the
                    // dtResultNewRFC fields, including the empty ones. The results are mailed
                    // through SendResultNewRFC only when AutoSend is set.
                    if (dtResult69.Rows.Count > 0 | dtResult69B.Rows.Count > 0 | dtResultSAT.Rows.Count > 0)
                    {
                        dtResultNewRFCSAT = dtResultSAT;
                        dtResultNewRFCDOF = dtResult69;
                        dtResultNewRFCNOT = dtResult69B;
                        if (AutoSend)
                        {
                            NumeroPaso = "2";
                            DescripcionPaso = Translate.SendEmails;
                            SendResultNewRFC();
                        }
                    }
                    else
                    {
                        // With no rows from any search, a notice is mailed to a fixed list, with
                        // no attachments. Any failure here, including a null company when
                        // company.Rfc is read, is logged as a send error and the run still
                        // finishes.
                        try
                        {
                            saveLog(Translate.SearchSMTPMailServerSettings, Translate.Ongoing);
                            configSMTP = new CLS_ClientConfiguration().GetConfig();
                            CLS_CompaniaBAL cCompania = new CLS_CompaniaBAL();
                            CLS_CompaniaInfo company;
                            saveLog(Translate.CompanyInformation, Translate.Ongoing);
                            company = cCompania.GetCompaniaInfo();
                            List<string> emailsListSend = new List<string>();
                            // The fixed recipient text is split on ';', and empty entries are
                            // dropped.
                            foreach (var email in "monitoreo@example.com".Split(new char[] { ';' }))
                            {
                                if (!string.IsNullOrEmpty(email))
                                {
                                    emailsListSend.Add(email);
                                }
                            }


                            {
                                // The subject joins the translated prefix, the company RFC and the
                                // translated suffix.
                                var Subject = Translate.New_RFCsFound + company.Rfc + Translate.ForMonitoring;
                                var Body = Translate.Monitoring_has_started;
                                //Enviar correo normal
                                CLS_Email.SendEmailMessage(configSMTP.SmtpServer, configSMTP.SmtpPort, configSMTP.SmtpLogin, configSMTP.SmtpPass, configSMTP.SmtpLogin, Translate.BlackListsMonitoring, emailsListSend, Subject, Body, false, true, null, configSMTP.SmtpSSL);
                                //Enviar correo normal

                                insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SendEmails, Translate.Success, Translate.EmailsSuccessfullySent);
                            }


                        }
                        catch (Exception e)
                        {
                            insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.SendEmails, Translate.ErrorOccurredClickHereToSeeTheException,
                                                                  e.Message ?? string.Empty);
                        }
                    }

                }
                // The final log entry and Finish are reached only when the outer try did not
                // throw.
                insertBitacoraProcesosBlackLists(TipoMovimiento, Translate.Finish,
                                             Translate.Success, string.Empty);
                Finish(Translate.VerificationFinish);
                return;
            }
            catch (Exception e)
            {
                // An unexpected error is written both to the log and to the error list before the
                // run is stopped.
                saveLog(Translate.error + e.Message, Translate.Error);
                AddError(Translate.error + e.Message);
                StopByError();
                return;
            }
            finally
            {
                // This runs for every outcome, after Finish or StopByError, and passes BitacoraId
                // to the caller as a CUSTOM step.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = GLOBAL.BACKGROUND_STEPS_TEXTS.CUSTOM,
                    IntValue = BitacoraId
                });


            }
        }



        /// <summary>
        /// One INSERT is built and executed per row on SystemConnectionString, with no transaction.
        /// If a row fails, the rows before it stay in the table and the exception reaches the
        /// caller.
        /// </summary>
        public void AddBitarcoraVerification(CLS_Enums_Info.OriginVerification origen, DataTable dt)
        {
            string fechaPublicacion, fechaCertificacion, fechaActualizacion;
            string valores;
            DateTime fecha;
            // The column order here must match the order in which values are appended below:
            // publication date, certification date, update text, RFC, name, origin and
            // verification time.
            string query = "INSERT INTO [tblNuevosRFCBlackLists] ([FechaPublicacion] ,[FechaCertificacion] ,[FechaActualizacion] ,[RFC] , [Nombre] ,[Origen], [FechaVerificacion]) VALUES  (";
            //consulta de insercion por cada generacion de la tabla dt

            if (origen == CLS_Enums_Info.OriginVerification.SAT)
            {
                if (ArtType == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    foreach (DataRow drow in dt.Rows)
                    {
                        // A non-empty date text is parsed with Convert.ToDateTime and rewritten as
                        // a 'yyyy-MM-dd HH:mm:ss' literal; empty text becomes NULL. Unparseable
                        // text throws and ends the loop.
                        if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString()))
                        {
                            fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString());
                            fechaPublicacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                        }
                        else
                        {
                            fechaPublicacion = "NULL,";
                        }
                        valores = fechaPublicacion;
                        if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString()))
                        {
                            fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString());
                            fechaCertificacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                        }
                        else
                        {
                            fechaCertificacion = "NULL,";
                        }
                        valores = valores + fechaCertificacion;
                        // The update date is inserted as quoted text, not parsed, which matches
                        // its varchar(35) column.
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.FechaUltimaActualizacion]) + "',";
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.RFC]) + "',";
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.NombreRazonSocial]) + "',";
                        // The origin is written as its enum member name, such as SAT, into the
                        // nvarchar(15) column.
                        valores = valores + "'" + SqlText(origen) + "',";
                        // GETDATE() stamps the verification time with the database server's clock.
                        valores += "GETDATE())";
                        SqlHelper.ExecuteNonQuery(query + valores, GLOBAL.CONFIG.SystemConnectionString);
                    }
                }
                else
                {
                    // This SAT loop, for articles other than Articulo69B, writes the same columns
                    // in the same way.
                    foreach (DataRow drow in dt.Rows)
                    {
                        if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString()))
                        {
                            fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString());
                            fechaPublicacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                        }
                        else
                        {
                            fechaPublicacion = "NULL,";
                        }
                        valores = fechaPublicacion;
                        if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString()))
                        {
                            fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString());
                            fechaCertificacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                        }
                        else
                        {
                            fechaCertificacion = "NULL,";
                        }
                        valores = valores + fechaCertificacion;
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.FechaUltimaActualizacion]) + "',";
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.RFC]) + "',";
                        valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.NombreRazonSocial]) + "',";
                        valores = valores + "'" + SqlText(origen) + "',";
                        valores += "GETDATE())";
                        SqlHelper.ExecuteNonQuery(query + valores, GLOBAL.CONFIG.SystemConnectionString);
                    }
                }
            }
            else
            {
                // Non-SAT tables are read with the same NombreCampoSAT column names. A table
                // lacking one of those columns makes the DataRow indexer throw.
                foreach (DataRow drow in dt.Rows)
                {
                    if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString()))
                    {
                        fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaDof].ToString());
                        fechaPublicacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                    }
                    else
                    {
                        fechaPublicacion = "NULL,";
                    }
                    valores = fechaPublicacion;
                    if (!string.IsNullOrEmpty(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString()))
                    {
                        fecha = Convert.ToDateTime(drow[ConstanteCampos.NombreCampoSAT.FechaCertificacion].ToString());
                        fechaActualizacion = "'" + fecha.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                    }
                    else
                    {
                        fechaActualizacion = "NULL,";
                    }
                    valores = valores + fechaActualizacion;
                    valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.FechaUltimaActualizacion]) + "',";
                    valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.RFC]) + "',";
                    valores = valores + "'" + SqlText(drow[ConstanteCampos.NombreCampoSAT.NombreRazonSocial]) + "',";
                    valores = valores + "'" + SqlText(origen) + "',";
                    valores += "GETDATE())";
                    SqlHelper.ExecuteNonQuery(query + valores, GLOBAL.CONFIG.SystemConnectionString);
                }
            }
        }

        /// <summary>
        /// This returns an empty string for null and otherwise doubles single quotes, so "A'B"
        /// becomes "A''B". DBNull gives an empty string through ToString.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// The OBJECT_ID check means the table is created only when absent, so this can run at the
        /// start of each verification. An RFC longer than 13 characters or a name longer than 220
        /// makes the later INSERT fail.
        /// </summary>
        public void CrearTablaBitacoraVerificacionNuevoRFC()
        {
            string query = "IF OBJECT_ID('[dbo].[tblNuevosRFCBlackLists]', 'U') IS NULL " +
                            "BEGIN " +
                            "CREATE TABLE [dbo].[tblNuevosRFCBlackLists]( " +
                                "[ID] [int] PRIMARY KEY IDENTITY(1,1) NOT NULL, " +
                                "[FechaPublicacion] [datetime] NULL, " +
                                "[FechaCertificacion] [datetime] NULL, " +
                                "[FechaActualizacion] [varchar](35) NULL, " +
                                "[RFC] [varchar](13) NULL, " +
                                "[Nombre] [varchar](220) NULL, " +
                                "[Origen] [nvarchar](15) NULL, " +
                                "[FechaVerificacion] [datetime] NULL)  " +

                            "END";
            try
            {
                SqlHelper.ExecuteNonQuery(query, GLOBAL.CONFIG.SystemConnectionString);
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a new Exception carrying the original message, which
                // VerifyNewRFC's outer catch records before stopping.
                throw new Exception("No se pudo crear la tabla tblLogMails. " + e.Message);
            }
        }

        /// <summary>
        /// Articulo69 reads GetNewRFCArticulo69, and any other article reads GetNewRFCArticulo69B.
        /// </summary>
        private DataTable NEWRFC_SAT(CLS_Enums_Info.ArticleType Article)
        {
            DataTable dt = new DataTable();
            if (Article == CLS_Enums_Info.ArticleType.Articulo69)
            {
                dt = GetNewRFCArticulo69();
            }
            else
            {
                dt = GetNewRFCArticulo69B();
            }

            return dt;
        }

        #endregion
        #endregion
    }
}
