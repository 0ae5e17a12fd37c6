/*
 * Reports the last blacklist download date and emails Article 69 and 69-B verification results as
 * compressed Excel attachments. The public entry points fire an "Init" progress event on the
 * class-level callback, then delegate the work. A worker reports success or failure through a ref
 * bool, and the entry point turns a false result into StopByError and otherwise calls Finish.
 * SendMailArticle fills an HTML template from verification history, exports and compresses the
 * data tables, sends the mail, logs the send and deletes the temporary files. These methods share
 * OriginVer, AutoSend, AddError and insertBitacoraProcesosBlackLists with the rest of the partial
 * class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.BusinessLayer;
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region Metodos
        /// <summary>
        /// Sends the last download date to the UI through the callback as a "LastDate" event
        /// instead of returning it, and reports success through _result. A Local verification reads
        /// the date from the control log. Any other type reads it from the web service's download
        /// summary.
        /// </summary>
        public virtual void UltimaFechaDescarga(CLS_Enums_Info.VerificationType VerficationType, ref bool _result)
        {
            try
            {
                // Stays empty when the web service gives no rows or a blank date cell, so
                // listeners then receive an empty StrValue and _result is still true.
                string perResult = string.Empty;
                CLS_BitacoraControl_LN_DAL objBitacora = new CLS_BitacoraControl_LN_DAL();
                ValidacionWebService Obj = new ValidacionWebService();

                if (VerficationType == CLS_Enums_Info.VerificationType.Local)
                {
                    perResult = objBitacora.UltimaFechaDescarga();
                }
                else
                {
                    // Only the first row's "Fecha de última actualización" column is read. It is
                    // reformatted as 12-hour time with an AM/PM designator, so 14:05:09 becomes
                    // "02:05:09" followed by the current culture's PM designator.
                    DataTable dtD = Obj.GetDownloadSummaryHeader();
                    if (dtD != null && dtD.Rows.Count > 0)
                        if (!string.IsNullOrEmpty(dtD.Rows[0]["Fecha de última actualización"].ToString()))
                            perResult = Convert.ToDateTime(dtD.Rows[0]["Fecha de última actualización"]).ToString("dd/MM/yyyy hh:mm:ss tt");
                }

                // The event fires before _result is set, so listeners see the value even though
                // the caller only learns of success afterwards.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "LastDate", StrValue = perResult });
                _result = true;
            }
            catch (Exception Ex)
            {
                // Failures are not rethrown. The caller must check _result, and the message is
                // queued through AddError.
                _result = false;
                AddError(string.Format("Error al obtener la última fecha de verificación. {0}", Ex.Message));
            }
        }
        /// <summary>
        /// Metodo que envia por email un Articulo 69 o 69-B
        /// </summary>
        /// <param name="IdBitacora">Id del registro Artuiculo69 o 69-B</param>
        /// <param name="CurrentArticle">Enum Articulo69 o Articulo69-B</param>
        /// <param name="dt">Listado resultado de la verificación de los RFC</param>
        /// <param name="EmailTo">Parametro de manda envio de correo individual</param>
        /// <param name="EmailCC">Parametro de manda envio de correo copia</param>
        public virtual void SendMailArticle69(int IdBitacora, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dt, string EmailTo, string EmailCC, DataTable _dtDOF = null, DataTable _dtNOT = null, DataTable _dtResumen = null, bool _AllInOneFile = false)
        {
            // The exception thrown below on a false _result exists only to route into the catch,
            // so every failure of the worker ends in StopByError.
            try
            {
                bool _result = true;
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "Init", MssgDet = "Enviando correo...", MssgGral = "Enviando notificación" });
                // Passes the class-level callback explicitly because SendMailArticle takes the
                // callback as a parameter rather than reading the field.
                SendMailArticle(callback, IdBitacora, CurrentArticle, dt, EmailTo, EmailCC, ref _result, _dtDOF, _dtNOT, _dtResumen, _AllInOneFile);
                if (!_result) throw new Exception();

                // With AutoSend the run finishes silently, and otherwise the success text is
                // shown.
                if (AutoSend) Finish();
                else Finish("Operación realizada exitosamente.");

            }
            catch (Exception Ex)
            {
                StopByError();
            }
            finally
            {
                // Fires on success and on failure alike, so listeners waiting for "NotifyDONE" are
                // always released.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "NotifyDONE" });
            }
        }

        /// <summary>
        /// Metodo que envia por email un Articulo 69 o 69-B Con el nuevo RFC
        /// </summary>
        /// <param name="CurrentArticle">Enum Articulo69 o Articulo69-B</param>
        /// <param name="EmailTo">Parametro de manda envio de correo individual</param>
        /// <param name="EmailCC">Parametro de manda envio de correo copia</param>
        public virtual void SendMailArticle69NewRFC(CLS_Enums_Info.ArticleType CurrentArticle, DataTable dtSAT, DataTable dtDOF, DataTable dtNOT, string EmailTo, string EmailCC)
        {
            // Follows the same Init, delegate, Finish or StopByError and NotifyDONE sequence as
            // SendMailArticle69, but hands the SAT, DOF and notification tables to
            // SendMailArticleNewRFC.
            try
            {
                bool _result = true;
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "Init", MssgDet = "Enviando correo...", MssgGral = "Enviando notificación" });
                SendMailArticleNewRFC(callback, CurrentArticle, dtSAT, dtDOF, dtNOT, EmailTo, EmailCC, ref _result);
                if (!_result) throw new Exception();

                if (AutoSend) Finish();
                else Finish("Operación realizada exitosamente.");

            }
            catch (Exception Ex)
            {
                StopByError();
            }
            finally
            {
                // Sent whether or not the send succeeded.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "NotifyDONE" });
            }
        }

        /// <summary>
        /// Metodo que envia por email un Articulo 69 o 69-B
        /// </summary>
        /// <param name="IdBitacora">Id del registro del Articulo 69</param>
        /// <param name="dt">Listado resultado de la verificación de los RFC</param>
        /// <param name="_result">Booleano que indica si el resultado se ejecuto de manera satisfactoria</param>
        public void SendMailArticle(CLS_BackgroundCallBack callback, int IdBitacora, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dt, string EmailTo, string EmailCC, ref bool _result, DataTable _dtDOF = null, DataTable _dtNOT = null, DataTable _dtResumen = null, bool _AllInOneFile = false)
        {
            // Builds and sends one notification mail. The template body gets values from the
            // history record IdBitacora, and the result tables become one or several zipped
            // workbooks. The mail goes out over the configured SMTP account, then the temporary
            // files are removed. Any exception is caught, logged with code "3027" and "ERROR",
            // added to the error list, and turned into _result = false.
            try
            {
                string Conten = string.Empty, OutFolio = string.Empty, _RFC = string.Empty, ArchivoXLSX69_DOF = string.Empty, ArchivoXLSX69B_NOT = string.Empty, ArchivoXLSXSummaryLastVerification = string.Empty;

                // The company RFC becomes both a folder name under the application directory and
                // part of the subject. Without company data the placeholder text is used in both
                // places.
                CLS_CompaniaInfo oIEmpresa = new CLS_CompaniaBAL().GetCompaniaInfo();
                if (oIEmpresa == null)
                {
                    _RFC = "Sin datos Empresas";
                }
                else
                {
                    _RFC = oIEmpresa.Rfc;
                }

                CLS_EstuderConfigurationInfo EstuderInfo = new CLS_EstuderConfigurationInfo();
                // This configuration supplies the SMTP login check and the fallback recipients.
                // The second read inside the branch supplies the SMTP server, port, credentials
                // and SSL flag actually used for sending.
                EstuderInfo = new CLS_ClientConfiguration().GetConfig();

                CLS_Articulo69BAL objInfo = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL obj69BInfo = new CLS_Articulo69B_BAL();

                // The whole send depends on a non-empty SMTP login. Without one, nothing is
                // exported or mailed and the error "el correo no puede estar vacío" is reported.
                if (EstuderInfo.SmtpLogin != "" && !string.IsNullOrEmpty(EstuderInfo.SmtpLogin))
                {
                    CLS_EstuderConfigurationInfo Estuder = new CLS_ClientConfiguration().GetConfig();
                    Conten = string.Empty;
                    string NameBodyTemplate = string.Empty;


                    // Only Articulo69 and Articulo69B pick a template name. Any other article type
                    // requests a template with an empty name.
                    if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                    {
                        NameBodyTemplate = "NotificacionA69";
                    }
                    if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69B)
                    {
                        NameBodyTemplate = "NotificacionA69B";
                    }

                    CLS_EmailTemplateInfo ObjPlantilla = new CLS_EmailTemplate().GetEmailTemplate(NameBodyTemplate);
                    CLS_HistorialVerificacionArticulo69BAL objUltimoRegInfo = new CLS_HistorialVerificacionArticulo69BAL();
                    CLS_HistorialVerificacionArticulo69Info InfoVerArt69 = new CLS_HistorialVerificacionArticulo69Info();
                    // The record found by IdBitacora feeds the Article 69 placeholders directly.
                    // For 69-B it supplies the verification key and the message text.
                    InfoVerArt69 = objUltimoRegInfo.GetEntityObject(IdBitacora);
                    // If either the template or the history record is missing, Conten stays empty
                    // and the mail is sent with an empty body.
                    if (ObjPlantilla != null && InfoVerArt69 != null)
                    {
                        List<CLS_HistorialVerificacionArticulo69Info> Lregistros;
                        if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            Conten = ObjPlantilla.Body;
                            Conten = Conten.Replace("{VariableFechaVerifica}", string.Format("{0}", InfoVerArt69.FechaVerificacion));
                            Conten = Conten.Replace("{VariableCantidadRFC}", string.Format("{0}", InfoVerArt69.TotalVericacion));
                            Conten = Conten.Replace("{VariableCantidadEncontrados}", string.Format("{0}", InfoVerArt69.CantidadEncontrados));
                            Conten = Conten.Replace("{VariableRFCClientes}", string.Format("{0}", InfoVerArt69.CantidadRFCClientes));
                            Conten = Conten.Replace("{VariableClientesDuplicados}", string.Format("{0}", InfoVerArt69.ClientesDuplicados));
                            Conten = Conten.Replace("{VariableRFCProveedores}", string.Format("{0}", InfoVerArt69.CantidadRFCProveedores));
                            Conten = Conten.Replace("{VariableProveedoresDuplicados}", string.Format("{0}", InfoVerArt69.ProveedoresDuplicados));
                            Conten = Conten.Replace("{VariableRegistrosDuplicadosRFCClientes}", string.Format("{0}", InfoVerArt69.RegClientesDuplicados));
                            Conten = Conten.Replace("{VariableRegistrosDuplicadosRFCProveedores}", string.Format("{0}", InfoVerArt69.RegProveedoresDuplicados));
                            Conten = Conten.Replace("{VariableTotalRegistrosDuplicados}", string.Format("{0}", InfoVerArt69.RegistrosDuplicados));
                            Conten = Conten.Replace("{VariableRFCSinRegistar}", string.Format("{0}", InfoVerArt69.CantidadRFC_SN_Registrar));
                            // ToUpper makes the comparison case-insensitive. A message equal to
                            // "PABELLÓN DEL CONTRIBUYENTE" is shown in plain bold, and any other
                            // message is wrapped in red. A null Message throws here and ends in
                            // the outer catch.
                            if (InfoVerArt69.Message.ToUpper() == "PABELLÓN DEL CONTRIBUYENTE")
                            {
                                Conten = Conten.Replace("{MessageVariable}", "<b>Mensaje:</b>" + InfoVerArt69.Message + "</br>");
                            }
                            else
                            {
                                Conten = Conten.Replace("{MessageVariable}", "<font color=\"red\"><b>Mensaje:</b>" + InfoVerArt69.Message + "</font></br>");
                            }
                        }
                        else if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69B)
                        {
                            // Gets every history row that shares the verification key, one per
                            // source, so a single 69-B mail can show DOF, notification and SAT
                            // figures side by side.
                            Lregistros = objUltimoRegInfo.GetEntityObjectByClave(InfoVerArt69.ClaveVerificacion);
                            // With no sibling rows the body stays empty.
                            if (Lregistros != null && Lregistros.Count > 0)
                            {
                                Conten = ObjPlantilla.Body;
                                for (int i = 0; i < Lregistros.Count; i++)
                                {
                                    CLS_HistorialVerificacionArticulo69Info RegCadaArticulo = Lregistros[i];
                                    string varConst = string.Empty;
                                    // Each row fills only the placeholders carrying its suffix.
                                    // For example, a row whose Articulo is "DOF69B" fills
                                    // "{VariableCantidadRFC_DOF}", and a "ConsultasSAT" row fills
                                    // "{VariableCantidadRFC_SAT}".
                                    if (RegCadaArticulo.Articulo == CLS_Enums_Info.ArticleType.DOF69B.ToString()) varConst = "_DOF}";
                                    if (RegCadaArticulo.Articulo == CLS_Enums_Info.ArticleType.NOTIFICACIONES69B.ToString()) varConst = "_NOT}";
                                    if (RegCadaArticulo.Articulo == "ConsultasSAT") varConst = "_SAT}";

                                    Conten = Conten.Replace("{VariableFechaVerifica" + varConst, $"{ RegCadaArticulo.FechaVerificacion}");
                                    Conten = Conten.Replace("{VariableCantidadRFC" + varConst, $"{ RegCadaArticulo.TotalVericacion}");
                                    Conten = Conten.Replace("{VariableCantidadEncontrados" + varConst, $"{ RegCadaArticulo.CantidadEncontrados}");
                                    Conten = Conten.Replace("{VariableRFCClientes" + varConst, $"{ RegCadaArticulo.CantidadRFCClientes}");
                                    Conten = Conten.Replace("{VariableClientesDuplicados" + varConst, $"{ RegCadaArticulo.ClientesDuplicados}");
                                    Conten = Conten.Replace("{VariableRFCProveedores" + varConst, $"{ RegCadaArticulo.CantidadRFCProveedores}");
                                    Conten = Conten.Replace("{VariableProveedoresDuplicados" + varConst, $"{ RegCadaArticulo.ProveedoresDuplicados}");
                                    Conten = Conten.Replace("{VariableRegistrosDuplicadosRFCClientes" + varConst, $"{ RegCadaArticulo.RegClientesDuplicados}");
                                    Conten = Conten.Replace("{VariableRegistrosDuplicadosRFCProveedores" + varConst, $"{ RegCadaArticulo.RegProveedoresDuplicados}");
                                    Conten = Conten.Replace("{VariableTotalRegistrosDuplicados" + varConst, $"{ RegCadaArticulo.RegistrosDuplicados}");
                                    Conten = Conten.Replace("{VariableRFCSinRegistar" + varConst, $"{ RegCadaArticulo.CantidadRFC_SN_Registrar}");
                                    // The message tested and inserted here comes from the record
                                    // looked up by IdBitacora, not from the current row, so every
                                    // suffix gets the same message text.
                                    if (InfoVerArt69.Message.ToUpper() == "PABELLÓN DEL CONTRIBUYENTE")
                                    {
                                        Conten = Conten.Replace("{MessageVariable" + varConst, "<b>Mensaje:</b>" + InfoVerArt69.Message + "</br>");
                                    }
                                    else
                                    {
                                        Conten = Conten.Replace("{MessageVariable" + varConst, "<font color=\"red\"><b>Mensaje:</b>" + InfoVerArt69.Message + "</font></br>");
                                    }
                                }
                            }
                        }
                    }

                    // Builds a workbook path under a folder named after the RFC, stamped with the
                    // current time. The parts are not zero-padded and the hour is 24-hour, so
                    // 9:07:02 appears as "9.7.2".
                    OutFolio = Application.StartupPath + @"\" + _RFC + @"\" + string.Format("Artículo 69 y 69-B RFC porcesados al {0}-{1}-{2} {3}.{4}.{5}.xlsx", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

                    ArchivoXLSX69_DOF = string.Empty;
                    ArchivoXLSX69B_NOT = string.Empty;
                    ArchivoXLSXSummaryLastVerification = string.Empty;

                    // Only for an "all sources" verification that wants separate files does the
                    // main workbook become the Article 69 file. In that case three more paths are
                    // prepared for DOF, notifications and the summary. Otherwise those paths stay
                    // empty and only the main workbook is produced.
                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos && !_AllInOneFile)
                    {
                        OutFolio = Application.StartupPath + @"\" + _RFC + @"\" + string.Format(@"Artículo 69 RFC procesados al {0}-{1}-{2} {3}.{4}.{5}.xlsx", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        ArchivoXLSX69_DOF = Application.StartupPath + @"\" + _RFC + @"\" + string.Format(@"Artículo 69-B RFC - DOF procesados al {0}-{1}-{2} {3}.{4}.{5}.xlsx", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        ArchivoXLSX69B_NOT = Application.StartupPath + @"\" + _RFC + @"\" + string.Format(@"Artículo 69-B RFC - NOT procesados al {0}-{1}-{2} {3}.{4}.{5}.xlsx", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                        ArchivoXLSXSummaryLastVerification = Application.StartupPath + @"\" + _RFC + @"\" + string.Format(@"Artículo 69 y 69-B RFC - RESUMEN procesados al {0}-{1}-{2} {3}.{4}.{5}.xlsx", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "Init", MssgDet = "Archivo en formato excel generado.", MssgGral = "Enviando notificación" });
                    Funciones.Funciones objFuncion = new Funciones.Funciones();
                    // In single-file mode the tables are renamed to fixed sheet names in a set
                    // order: summary, main results, DOF, then notifications. Renaming changes the
                    // caller's DataTable objects.
                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos && _AllInOneFile)
                    {
                        DataSet ds = new DataSet();
                        if (_dtResumen != null)
                        {
                            _dtResumen.TableName = "Sheet1";
                            ds.Tables.Add(_dtResumen);
                        }
                        if (dt != null)
                        {
                            dt.TableName = "Sheet2";
                            ds.Tables.Add(dt);
                        }
                        if (_dtDOF != null)
                        {
                            _dtDOF.TableName = "Sheet3";
                            ds.Tables.Add(_dtDOF);
                        }
                        if (_dtNOT != null)
                        {
                            _dtNOT.TableName = "Sheet4";
                            ds.Tables.Add(_dtNOT);
                        }
                        // If every table is null, nothing is exported or compressed and OutFolio
                        // keeps its uncompressed path.
                        if (ds.Tables.Count > 0)
                        {
                            objFuncion.ExportExcelAllInOneFile(ds, OutFolio);
                            OutFolio = objFuncion.ComprimirXLSXFile(OutFolio);
                        }
                        // Clearing the DataSet detaches the caller's tables. A DataTable that
                        // still belongs to a DataSet cannot be added to another one, so keeping
                        // them attached would make later reuse of these tables throw.
                        ds.Tables.Clear();
                        ds = null;
                    }
                    else
                    {
                        // Every case other than single-file "all sources" exports the main table
                        // alone.
                        objFuncion.ExportExcelXLSX(dt, OutFolio);
                        // From here OutFolio holds whatever path ComprimirXLSXFile returned, and
                        // that path is what gets attached and later deleted.
                        OutFolio = objFuncion.ComprimirXLSXFile(OutFolio);
                    }
                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos && !_AllInOneFile)
                    {
                        // Each extra workbook is written only when its table was supplied. A
                        // missing table leaves its path uncompressed and unused.
                        if (_dtDOF != null)
                        {
                            objFuncion.ExportExcelXLSX(_dtDOF, ArchivoXLSX69_DOF);
                            ArchivoXLSX69_DOF = objFuncion.ComprimirXLSXFile(ArchivoXLSX69_DOF);
                        }
                        if (_dtNOT != null)
                        {
                            objFuncion.ExportExcelXLSX(_dtNOT, ArchivoXLSX69B_NOT);
                            ArchivoXLSX69B_NOT = objFuncion.ComprimirXLSXFile(ArchivoXLSX69B_NOT);
                        }
                        if (_dtResumen != null)
                        {
                            objFuncion.ExportExcelXLSX(_dtResumen, ArchivoXLSXSummaryLastVerification);
                            ArchivoXLSXSummaryLastVerification = objFuncion.ComprimirXLSXFile(ArchivoXLSXSummaryLastVerification);
                        }
                    }

                    List<string> ListaArchivos = new List<string>();
                    ListaArchivos.Add(OutFolio);
                    // Attachments mirror the export step: the main file always, and each extra
                    // file only when its table was non-null.
                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos && !_AllInOneFile)
                    {
                        if (_dtDOF != null)
                            ListaArchivos.Add(ArchivoXLSX69_DOF);
                        if (_dtNOT != null)
                            ListaArchivos.Add(ArchivoXLSX69B_NOT);
                        if (_dtResumen != null)
                            ListaArchivos.Add(ArchivoXLSXSummaryLastVerification);
                    }

                    List<string> ToEmails = new List<string>();
                    List<string> ToEmailsCC = new List<string>();
                    // Without explicit recipients the mail goes to the administrator addresses
                    // split on ';', or to the SMTP login itself when no administrator address is
                    // set. In this branch no copies are sent.
                    if (string.IsNullOrEmpty(EmailTo))
                    {
                        if (EstuderInfo.AdministratorEmail.ToString() != "")
                        {
                            // Unlike the EmailTo branch, empty segments are kept here, so a
                            // trailing ';' adds an empty recipient.
                            foreach (string perEmail in EstuderInfo.AdministratorEmail.ToString().Split(';'))
                            {
                                ToEmails.Add(perEmail);
                            }
                        }
                        else
                        {
                            ToEmails.Add(EstuderInfo.SmtpLogin.ToString());
                        }
                    }
                    else
                    {
                        // Empty segments are dropped, so "a;b;" yields the two recipients a and b.
                        foreach (string perEmail in EmailTo.Split(';'))
                        {
                            if (!string.IsNullOrEmpty(perEmail)) ToEmails.Add(perEmail);
                        }
                        if (!string.IsNullOrEmpty(EmailCC))
                        {
                            foreach (string perEmailC in EmailCC.Split(';'))
                            {
                                if (!string.IsNullOrEmpty(perEmailC)) ToEmailsCC.Add(perEmailC);
                            }
                        }
                    }

                    // Reads the AM/PM designator under the en-GB culture so the check does not
                    // depend on the machine's culture. Before noon the greeting is "Buenos días";
                    // after noon it is empty and the subject starts with ", ".
                    string fecha = ((DateTime.Now.ToString("tt", new System.Globalization.CultureInfo("en-GB"))).ToUpper() == "AM") ? "Buenos días" : string.Empty;

                    callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "Init", MssgDet = "Enviando correo...", MssgGral = "Enviando notificación" });

                    //Nuevo Método agregar las copias para los correos a enviar
                    if (ToEmailsCC.Count == 0)
                        CLS_Email.SendEmailMessage(Estuder.SmtpServer, Estuder.SmtpPort, Estuder.SmtpLogin, Estuder.SmtpPass, Estuder.SmtpLogin, fecha + @", " + _RFC + @", " + ObjPlantilla.Subject + @", ", ToEmails, fecha + @", " + _RFC + @", " + ObjPlantilla.Subject + @", ", Conten, false, true, ListaArchivos, Estuder.SmtpSSL);
                    else
                        CLS_Email.SendEmailMessage(Estuder.SmtpServer, Estuder.SmtpPort, Estuder.SmtpLogin, Estuder.SmtpPass, Estuder.SmtpLogin, fecha + @", " + _RFC + @", " + ObjPlantilla.Subject + @", ", ToEmails, fecha + @", " + _RFC + @", " + ObjPlantilla.Subject + @", ", Conten, false, true, ListaArchivos, Estuder.SmtpSSL, ToEmailsCC);


                    // Writes two entries to the process log with codes "3027" and "3028" once the
                    // send call returns.
                    insertBitacoraProcesosBlackLists(3, "3027", "PABELLÓN DEL CONTRIBUYENTE", string.Empty);
                    insertBitacoraProcesosBlackLists(3, "3028", "PABELLÓN DEL CONTRIBUYENTE", string.Empty);

                    // Cleanup has its own try so that a failure to delete files cannot undo or
                    // hide a mail that has already been sent.
                    try
                    {
                        if (System.IO.File.Exists(OutFolio))
                        {
                            System.IO.File.Delete(OutFolio);
                            // Removes both the stored path and its variant with ".xlsx" replaced
                            // by ".Zip". Files are deleted only when the stored path exists.
                            System.IO.File.Delete(OutFolio.Replace(@".xlsx", ".Zip"));
                        }

                        // The extra workbooks exist only in separate-files "all sources" mode, so
                        // they are cleaned up only then.
                        if (OriginVer == CLS_Enums_Info.OriginVerification.Todos && !_AllInOneFile)
                        {
                            if (System.IO.File.Exists(ArchivoXLSX69_DOF))
                            {
                                System.IO.File.Delete(ArchivoXLSX69_DOF);
                                System.IO.File.Delete(ArchivoXLSX69_DOF.Replace(@".xlsx", ".Zip"));
                            }
                            if (System.IO.File.Exists(ArchivoXLSX69B_NOT))
                            {
                                System.IO.File.Delete(ArchivoXLSX69B_NOT);
                                System.IO.File.Delete(ArchivoXLSX69B_NOT.Replace(@".xlsx", ".Zip"));
                            }
                            if (System.IO.File.Exists(ArchivoXLSXSummaryLastVerification))
                            {
                                System.IO.File.Delete(ArchivoXLSXSummaryLastVerification);
                                System.IO.File.Delete(ArchivoXLSXSummaryLastVerification.Replace(@".xlsx", ".Zip"));
                            }
                        }
                    }
                    catch (Exception exception4)
                    {
                        // A cleanup failure is logged under code "3027" with "ERROR" and added to
                        // the error list, but it is not rethrown.
                        _result = false;
                        insertBitacoraProcesosBlackLists(3, "3027", "ERROR", exception4.Message ?? "");
                        AddError(string.Format("{0}", exception4.Message));
                    }

                    // Marks success for the caller once sending and cleanup have run.
                    _result = true;
                }
                else
                {
                    _result = false;
                    AddError(string.Format("{0}", "Error el correo no puede estar vacío."));
                }

            }
            catch (Exception Ex)
            {
                // Catches every failure from the steps above, including template, export,
                // compression and SMTP errors. It logs under the same code used for the successful
                // send and reports through _result so the wrappers can call StopByError.
                _result = false;
                insertBitacoraProcesosBlackLists(3, "3027", "ERROR", Ex.Message ?? "");
                AddError(string.Format("{0}", Ex.Message));
            }
        }

        #endregion
    }
}
