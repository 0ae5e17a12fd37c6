/*
 * Builds and mails a report of newly listed RFCs, and runs the background steps for verification
 * acknowledgements, investigation status changes and verification history for Article 69 and 69-B.
 * The three callback-driven steps share one pattern: they send progress events to the class member
 * callback, call a worker overload that fills a ref bool, and throw on false so that a single
 * catch calls StopByError. The mail method reports instead through its own ref _result and
 * AddError. It turns the SAT, DOF and NOT tables into HTML tables and situation counts, and
 * substitutes them into a stored template. It then exports the same tables to one attachment,
 * sends the message, logs the send and deletes the files. The status step also replaces the shared
 * field dtResultGeneral on every run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Threading;

using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.BusinessLayer;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// Nothing is returned: success or failure goes through _result, and failures also go
        /// through AddError. The whole body runs inside one try, so any exception while building,
        /// exporting or sending sets _result to false, writes a log entry ending in '(E)' with the
        /// exception message, and adds an error. CurrentArticle picks both the template key and
        /// which placeholder set is filled. EmailTo and EmailCC are semicolon-separated lists.
        /// </summary>
        public void SendMailArticleNewRFC(CLS_BackgroundCallBack callback, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dtSAT, DataTable dtDOF, DataTable dtNOT, string EmailTo, string EmailCC, ref bool _result)
        {
            try
            { 
                // Ends up holding the finished message body once every placeholder in the template
                // has been replaced.
                string tbDetails;
                // Collects the SAT table's HTML; it stays empty when dtSAT has no rows.
                string TBody69;

                // Company data supplies the RFC used in the subject line and in both file names
                // built further down.
                CLS_CompaniaBAL CompañiaBAL = new CLS_CompaniaBAL();
                CLS_CompaniaInfo OCompaniaInfo = CompañiaBAL.GetCompaniaInfo();

                // The object created here is replaced at once by the loaded configuration. That
                // copy supplies the SMTP login check and the fallback recipients.
                CLS_EstuderConfigurationInfo machine_info = new CLS_EstuderConfigurationInfo();
                machine_info = new CLS_ClientConfiguration().GetConfig();

                CLS_Articulo69BAL Articulo69 = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL Articulo69B = new CLS_Articulo69B_BAL();

                // A login of the literal 'N/N', or a null or empty login, counts as no mail
                // account. In that case nothing is built or sent, _result becomes false and an
                // error is added.
                if (machine_info.SmtpLogin != "N/N" && !String.IsNullOrEmpty(machine_info.SmtpLogin))
                {
                    // Configuration is loaded a second time. This instance provides the server,
                    // port, login, password and SSL flag used when sending.
                    CLS_EstuderConfigurationInfo oEstuderConfig = new CLS_ClientConfiguration().GetConfig();

                    tbDetails = string.Empty;

                    string Temp = string.Empty;

                    // The two checks are independent: Articulo69 selects 'AVISO_NUEVO_RFC_69',
                    // Articulo69B selects 'AVISO_NUEVO_RFC_69B', and any other ArticleType leaves
                    // Temp unchanged.
                    if (CurrentArticle == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69)
                    { Temp = "AVISO_NUEVO_RFC_69"; }

                    if (CurrentArticle == LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B)
                    { Temp = "AVISO_NUEVO_RFC_69B"; }

                    // The template's Body holds the @ tokens that are replaced further down.
                    CLS_EmailTemplateInfo email_template = new CLS_EmailTemplate().GetEmailTemplate(Temp);

                    CLS_HistorialVerificacionArticulo69BAL HistorialVerificacionArticulo69 = new CLS_HistorialVerificacionArticulo69BAL();
                    CLS_HistorialVerificacionArticulo69Info ObjHistorialVerificacionArticulo69 = new CLS_HistorialVerificacionArticulo69Info();

                    // Every selection array starts empty so that its Count() gives 0 in the
                    // placeholders when the matching table has no rows and Select is skipped.
                    DataRow[] FilasSAT65 = new DataRow[0];
                    DataRow[] FilasSAT64 = new DataRow[0];
                    DataRow[] FilasSAT5069 = new DataRow[0];
                    DataRow[] FilasSAT5070 = new DataRow[0];
                    DataRow[] FilasSAT5069B = new DataRow[0];
                    DataRow[] FilasSAT5070B = new DataRow[0];

                    //Para los RFCS nuevos

                    DataRow[] FilasDOF65 = new DataRow[0];
                    DataRow[] FilasDOF64 = new DataRow[0];
                    DataRow[] FilasDOF5069 = new DataRow[0];
                    DataRow[] FilasDOF5070 = new DataRow[0];
                    DataRow[] FilasDOF5069B = new DataRow[0];
                    DataRow[] FilasDOF5070B = new DataRow[0];

                    // Same six selection arrays for the NOT table, with the same empty default.
                    DataRow[] FilasNOT65 = new DataRow[0];
                    DataRow[] FilasNOT64 = new DataRow[0];
                    DataRow[] FilasNOT5069 = new DataRow[0];
                    DataRow[] FilasNOT5070 = new DataRow[0];
                    DataRow[] FilasNOT5069B = new DataRow[0];
                    DataRow[] FilasNOT5070B = new DataRow[0];

                    TBody69 = string.Empty;

                    // The SAT table is processed only when it has rows; otherwise TBody69 stays
                    // empty and its six counts stay 0.
                    if(dtSAT.Rows.Count > 0)
                    {
                        // Six DataTable.Select filters count rows by situation. Four compare
                        // Situacion_Contribuyente with fixed text, and two compare
                        // Situacio_Contribuyente_69B with 'Presunto' or 'definitivo'. A row can
                        // match one filter on each column, or none, so the six counts need not add
                        // up to the row total.
                        FilasSAT65 = dtSAT.Select("[Situacion_Contribuyente]= '65-Presuncion de operaciones inexistentes'");
                        FilasSAT64 = dtSAT.Select("[Situacion_Contribuyente]= '64-Presuntos'");
                        FilasSAT5069 = dtSAT.Select("[Situacion_Contribuyente]= '50y69-Articulo69consolidacion'");
                        FilasSAT5070 = dtSAT.Select("[Situacion_Contribuyente]= '50y69-Articulo69condonacion'");
                        FilasSAT5069B = dtSAT.Select("[Situacio_Contribuyente_69B]= 'Presunto'");
                        FilasSAT5070B = dtSAT.Select("[Situacio_Contribuyente_69B]= 'definitivo'");

                        // The table is opened here and is not closed inside this block. The
                        // closing '</table>' is appended when the string goes into the template,
                        // so an empty dtSAT still inserts a lone '</table>' there.
                        TBody69 += "<table cellspacing='0' cellpadding='5' style='width:100%;" +
                            "mso-cellspacing:0cm;mso-yfti-tbllook:1184;mso-padding-alt:0cm 0cm 0cm 0cm'>";

                        #region Encabezado de Tablas para Registros
                        // Header row: four bold cells titled RFC, Nombre, SITUACIÓN and FECHA
                        // PUBLICACIÓN, in the same cell style as the data rows.
                        TBody69 += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                        // Header and data cells carry the same width attributes, 200, 400, 200 and
                        // 200, so the columns line up; Nombre is the wide one.
                        TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69 += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>RFC</span></b>";
                        TBody69 += "</p>";
                        TBody69 += "</td>";

                        //REPRESENTANTE LEGAL
                        TBody69 += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69 += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>Nombre</span></b>";
                        TBody69 += "</p>";
                        TBody69 += "</td>";

                        //SITUACION 65
                        TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69 += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>SITUACIÓN</span></b>";
                        TBody69 += "</p>";
                        TBody69 += "</td>";

                        //FECHA DE PUBLICACIÓN
                        TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69 += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>FECHA PUBLICACIÓN</span></b>";
                        TBody69 += "</p>";
                        TBody69 += "</td>";

                        TBody69 += "</tr>";
                        #endregion

                        // Every row of dtSAT becomes a table row, not only the rows matched by the
                        // filters above. The four cells take RFC, Nombre_Contribuyente,
                        // Situacion_Contribuyente and VIGENCIA_HASTA_DOF, and the last one fills
                        // the column headed FECHA PUBLICACIÓN.
                        foreach (DataRow Fila in dtSAT.Rows)
                        {
                            TBody69 += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                            //RFC
                            TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            // string.Format writes the value's text form, so a DBNull value
                            // becomes an empty cell.
                            TBody69 += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["RFC"]);
                            TBody69 += "</p>";
                            TBody69 += "</td>";

                            //REPRESENTANTE LEGAL
                            TBody69 += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69 += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Nombre_Contribuyente"]);
                            TBody69 += "</p>";
                            TBody69 += "</td>";

                            //SITUACION
                            TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69 += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Situacion_Contribuyente"]);
                            TBody69 += "</p>";
                            TBody69 += "</td>";

                            //FECHA DE PUBLICACIÓN
                            TBody69 += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69 += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            // The value is written with its default formatting, so if the column
                            // holds a DateTime it shows the current culture's date and time.
                            TBody69 += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["VIGENCIA_HASTA_DOF"]);
                            TBody69 += "</p>";
                            TBody69 += "</td>";

                            TBody69 += "</tr>";
                        }
                    }
                    

                    // Collects the DOF table's HTML, built exactly like the SAT table but from
                    // dtDOF.
                    string TBody69B_DO = string.Empty;

                    // Skipped when dtDOF has no rows, which leaves its counts at 0 and its string
                    // empty.
                    if(dtDOF.Rows.Count > 0)
                    {
                        // The same six situation filters, applied to dtDOF; they feed the DOF
                        // placeholders.
                        FilasDOF65 = dtDOF.Select("[Situacion_Contribuyente]= '65-Presuncion de operaciones inexistentes'");
                        FilasDOF64 = dtDOF.Select("[Situacion_Contribuyente]= '64-Presuntos'");
                        FilasDOF5069 = dtDOF.Select("[Situacion_Contribuyente]= '50y69-Articulo69consolidacion'");
                        FilasDOF5070 = dtDOF.Select("[Situacion_Contribuyente]= '50y69-Articulo69condonacion'");
                        FilasDOF5069B = dtDOF.Select("[Situacio_Contribuyente_69B]= 'Presunto'");
                        FilasDOF5070B = dtDOF.Select("[Situacio_Contribuyente_69B]= 'definitivo'");

                        TBody69B_DO += "<table cellspacing='0' cellpadding='5' style='width:100%;" +
                            "mso-cellspacing:0cm;mso-yfti-tbllook:1184;mso-padding-alt:0cm 0cm 0cm 0cm'>";

                        #region Encabezado de Tablas para Registros
                        TBody69B_DO += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                        TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_DO += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>RFC</span></b>";
                        TBody69B_DO += "</p>";
                        TBody69B_DO += "</td>";

                        //REPRESENTANTE LEGAL
                        TBody69B_DO += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_DO += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>Nombre</span></b>";
                        TBody69B_DO += "</p>";
                        TBody69B_DO += "</td>";

                        //SITUACION 65
                        TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_DO += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>SITUACIÓN</span></b>";
                        TBody69B_DO += "</p>";
                        TBody69B_DO += "</td>";

                        //FECHA DE PUBLICACIÓN
                        TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_DO += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>FECHA PUBLICACIÓN</span></b>";
                        TBody69B_DO += "</p>";
                        TBody69B_DO += "</td>";

                        TBody69B_DO += "</tr>";
                        #endregion

                        // Every dtDOF row is listed, with the same four columns as the SAT table.
                        foreach (DataRow Fila in dtDOF.Rows)
                        {
                            TBody69B_DO += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                            //RFC
                            TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_DO += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["RFC"]);
                            TBody69B_DO += "</p>";
                            TBody69B_DO += "</td>";

                            //REPRESENTANTE LEGAL
                            TBody69B_DO += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_DO += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Nombre_Contribuyente"]);
                            TBody69B_DO += "</p>";
                            TBody69B_DO += "</td>";

                            //SITUACION
                            TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_DO += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Situacion_Contribuyente"]);
                            TBody69B_DO += "</p>";
                            TBody69B_DO += "</td>";

                            //FECHA DE PUBLICACIÓN
                            TBody69B_DO += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_DO += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_DO += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["VIGENCIA_HASTA_DOF"]);
                            TBody69B_DO += "</p>";
                            TBody69B_DO += "</td>";

                            TBody69B_DO += "</tr>";
                        }
                    }

                    // Collects the NOT table's HTML, built the same way from dtNOT.
                    string TBody69B_PNOT = string.Empty;

                    // Skipped when dtNOT has no rows, which leaves its counts at 0 and its string
                    // empty.
                    if (dtNOT.Rows.Count > 0)
                    {
                        // The same six situation filters, applied to dtNOT; they feed the PNOT
                        // placeholders.
                        FilasNOT65 = dtNOT.Select("[Situacion_Contribuyente]= '65-Presuncion de operaciones inexistentes'");
                        FilasNOT64 = dtNOT.Select("[Situacion_Contribuyente]= '64-Presuntos'");
                        FilasNOT5069 = dtNOT.Select("[Situacion_Contribuyente]= '50y69-Articulo69consolidacion'");
                        FilasNOT5070 = dtNOT.Select("[Situacion_Contribuyente]= '50y69-Articulo69condonacion'");
                        FilasNOT5069B = dtNOT.Select("[Situacio_Contribuyente_69B]= 'Presunto'");
                        FilasNOT5070B = dtNOT.Select("[Situacio_Contribuyente_69B]= 'definitivo'");

                        TBody69B_PNOT += "<table cellspacing='0' cellpadding='5' style='width:100%;" +
                            "mso-cellspacing:0cm;mso-yfti-tbllook:1184;mso-padding-alt:0cm 0cm 0cm 0cm'>";

                        #region Encabezado de Tablas para Registros
                        TBody69B_PNOT += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                        TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_PNOT += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>RFC</span></b>";
                        TBody69B_PNOT += "</p>";
                        TBody69B_PNOT += "</td>";

                        //REPRESENTANTE LEGAL
                        TBody69B_PNOT += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_PNOT += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>Nombre</span></b>";
                        TBody69B_PNOT += "</p>";
                        TBody69B_PNOT += "</td>";

                        //SITUACION 65
                        TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_PNOT += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>SITUACIÓN</span></b>";
                        TBody69B_PNOT += "</p>";
                        TBody69B_PNOT += "</td>";

                        //FECHA DE PUBLICACIÓN
                        TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                       "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                       "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                       "height:15.75pt'>";
                        TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'><b>";
                        TBody69B_PNOT += "<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>FECHA PUBLICACIÓN</span></b>";
                        TBody69B_PNOT += "</p>";
                        TBody69B_PNOT += "</td>";

                        TBody69B_PNOT += "</tr>";
                        #endregion

                        // Every dtNOT row is listed with the same four columns.
                        foreach (DataRow Fila in dtNOT.Rows)
                        {
                            TBody69B_PNOT += "<tr style='mso-yfti-irow:0;mso-yfti-firstrow:yes;height:15.75pt'>";

                            //RFC
                            TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_PNOT += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["RFC"]);
                            TBody69B_PNOT += "</p>";
                            TBody69B_PNOT += "</td>";

                            //REPRESENTANTE LEGAL
                            TBody69B_PNOT += "<td width='400' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_PNOT += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Nombre_Contribuyente"]);
                            TBody69B_PNOT += "</p>";
                            TBody69B_PNOT += "</td>";

                            //SITUACION
                            TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_PNOT += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["Situacion_Contribuyente"]);
                            TBody69B_PNOT += "</p>";
                            TBody69B_PNOT += "</td>";

                            //FECHA DE PUBLICACIÓN
                            TBody69B_PNOT += "<td width='200' valign='top' style='width:150.0pt;border:solid #D9D9D9 1.0pt;" +
                                           "mso-border-alt:solid #D9D9D9 .75pt;mso-border-themecolor:background1;" +
                                           "mso-border-themeshade:217;background:white;padding:0cm 5.4pt 0cm 5.4pt;" +
                                           "height:15.75pt'>";
                            TBody69B_PNOT += "<p style='margin:0cm;margin-bottom:.0001pt'>";
                            TBody69B_PNOT += string.Format("<span style='font-size:10.0pt;font-family:Tahoma;mso-fareast-font-family:\"Times New Roman\";color:black'>{0}</span>", Fila["VIGENCIA_HASTA_DOF"]);
                            TBody69B_PNOT += "</p>";
                            TBody69B_PNOT += "</td>";

                            TBody69B_PNOT += "</tr>";
                        }
                    }

                    #region Asignación d información para el envio de correo electrónico
                    // Any article other than Articulo69, when a template was found, uses the full
                    // placeholder set. For each of the SAT, DOF and NOT tables it fills a row
                    // total, six situation counts and the HTML table with '</table>' appended.
                    if (email_template != null && CurrentArticle != LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69)
                    {
                        // string.Replace swaps every occurrence as plain, case-sensitive text, so
                        // a token that is a prefix of another must be replaced after the longer
                        // one. Among the tokens in each branch here, none is a prefix of another.
                        tbDetails = email_template.Body;
                        // dd gives a two-digit day and MMMM the full month name in the thread's
                        // current culture; the quoted 'de' parts are literal. A day of 5 therefore
                        // appears as '05 de' followed by the month name, 'de' and the four-digit
                        // year.
                        tbDetails = tbDetails.Replace("@Fecha1", string.Format("{0:dd 'de' MMMM 'de' yyyy}", DateTime.Now));
                        // Row totals count the whole table, while the other numbers are the filter
                        // counts from above. For example, a SAT table of 10 rows with 3 rows
                        // matching the 65 text gives 10 for @TOTALRFCS69B and 3 for
                        // @TOTALSAT69B5065.
                        tbDetails = tbDetails.Replace("@TOTALRFCS69B", dtSAT.Rows.Count.ToString());
                        tbDetails = tbDetails.Replace("@TOTALSAT69B5065", FilasSAT65.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALSAT69BCONDONACION", FilasSAT5070.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDEFINITIVOS69B", FilasSAT5070B.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALSAT69B5064", FilasSAT64.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALSAT69BCONSOLIDACION", FilasSAT5069.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPRESUNTO69B", FilasSAT5069B.Count().ToString());
                        // The HTML table is closed as it is inserted; when dtSAT was empty, only
                        // '</table>' goes in.
                        tbDetails = tbDetails.Replace("@TABLE69BSAT", TBody69 + "</table>");
                        tbDetails = tbDetails.Replace("@TOTALRFCSDOF69B", dtDOF.Rows.Count.ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69B5065", FilasDOF65.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69BCONDONACION", FilasDOF5070.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69B5070B", FilasDOF5070B.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69B5064", FilasDOF64.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69BCONSOLIDACION", FilasDOF5069.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALDOF69BPRESUNTO", FilasDOF5069B.Count().ToString());
                        tbDetails = tbDetails.Replace("@TABLE69BDOF", TBody69B_DO + "</table>");
                        tbDetails = tbDetails.Replace("@TOTALRFCSPNOT", dtNOT.Rows.Count.ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOT5065", FilasNOT65.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOTCONDONACION", FilasNOT5070.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOT5070B", FilasNOT5070B.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOT5064", FilasNOT64.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOTCONSOLIDACION", FilasNOT5069.Count().ToString());
                        tbDetails = tbDetails.Replace("@TOTALPNOTPRESUNTO", FilasNOT5069B.Count().ToString());
                        tbDetails = tbDetails.Replace("@TABLE69BPRESUNCIONDEFINITIVO", TBody69B_PNOT + "</table>");
                    }
                    else
                    {
                        // Articulo69 fills a shorter placeholder set from the SAT table alone. The
                        // DOF and NOT counts and all three HTML tables are left out of the body,
                        // although all three tables are still exported and attached below.
                        tbDetails = email_template.Body;
                        tbDetails = tbDetails.Replace("@Fecha1", string.Format("{0:dd 'de' MMMM 'de' yyyy}", DateTime.Now));
                        // @TOTALRFCS receives the SAT row total, and each @RFCS token receives one
                        // of the SAT selection counts.
                        tbDetails = tbDetails.Replace("@TOTALRFCS", dtSAT.Rows.Count.ToString());
                        tbDetails = tbDetails.Replace("@RFCS65", FilasSAT65.Count().ToString());
                        tbDetails = tbDetails.Replace("@RFCS50Y69PC", FilasSAT5070.Count().ToString());
                        tbDetails = tbDetails.Replace("@RFCS50Y69DO", FilasSAT5070B.Count().ToString());
                        tbDetails = tbDetails.Replace("@RFCS64", FilasSAT64.Count().ToString());
                        tbDetails = tbDetails.Replace("@RFCSDEF", FilasSAT5069.Count().ToString());
                        tbDetails = tbDetails.Replace("@RFCS50Y69PNOT", FilasSAT5069B.Count().ToString());
                    }
                    #endregion

                    // ZIP file Name generation

                    string sPath = string.Format("{0}_{1}{2}{3}_{4}{5}{6}.xlsx", OCompaniaInfo.Rfc, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

                    // The xlsx name built just before this line is relative, so it resolves
                    // against the process's current directory. It uses the company RFC and the
                    // current date and time with no zero padding: month 1 with day 12 and month 11
                    // with day 2 both give the digits 112. The ZIP path sits under the
                    // application's startup folder with a 'Result' prefix and is used here only in
                    // the final delete.
                    string sZIPFile = string.Format("{0}\\{1}{2}_{3}{4}{5}_{6}{7}{8}.zip", System.Windows.Forms.Application.StartupPath, "Result", OCompaniaInfo.Rfc, DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

                    // Progress event to the caller before the export starts.
                    callback.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "PROGRESS",
                        MssgDet = "Se exportan los registros obtenidos...",
                        MssgGral = "Procesando..."

                    });
                    // The caller's three tables are renamed Plan A, B and C and placed in one
                    // DataSet so they go to the export together. The renaming changes TableName on
                    // the caller's own objects. A DataTable that already belongs to another
                    // DataSet cannot be added: Add throws ArgumentException, which ends in the
                    // outer catch.
                    DataSet dsExcel = new DataSet();
                    if (dtSAT != null)
                    {
                        dtSAT.TableName = "Plan A (Lista Del SAT - RFC)";
                        dsExcel.Tables.Add(dtSAT);
                    }
                    if (dtDOF != null)
                    {
                        dtDOF.TableName = "Plan B (Lista DOF - RFC)";
                        dsExcel.Tables.Add(dtDOF);
                    }
                    if (dtNOT != null)
                    {
                        dtNOT.TableName = "Plan C (Lista SAT - Presuntos - Nombre)";
                        dsExcel.Tables.Add(dtNOT);
                    }

                    // The list stays empty if no table was added, and the mail is then sent
                    // without an attachment.
                    List<string> lstAttachments = new List<string>();

                    if (dsExcel.Tables.Count > 0)
                    {
                        Funciones.Funciones oFunciones = new Funciones.Funciones();

                        // The workbook is written to sPath, and sPath is then replaced by the path
                        // ComprimirXLSXFile returns. The attachment and the later delete both use
                        // that returned path.
                        oFunciones.ExportExcelAllInOneFile(dsExcel, sPath);
                        sPath = oFunciones.ComprimirXLSXFile(sPath);

                        lstAttachments.Add(sPath);
                    }

                    //Limpio Objeto
                    dsExcel.Tables.Clear();
                    // The Clear just above detaches the three tables from this DataSet, which lets
                    // the caller add them to another DataSet afterwards.
                    dsExcel = null;

                    #region Configuración de correo electrónico...
                    // The To list and the CC list are both built from semicolon-separated text.
                    List<string> _colAddress = new List<string>();
                    List<string> _colAddressCC = new List<string>();
                    // With no EmailTo, mail goes to the configured AdministratorEmail list, or to
                    // the SMTP login itself when that list is empty. EmailCC is not read in this
                    // case.
                    if (String.IsNullOrEmpty(EmailTo))
                    {
                        if (!String.IsNullOrEmpty(machine_info.AdministratorEmail.ToString()))
                        {
                            // Split keeps empty pieces, and this loop adds each piece exactly as
                            // it comes.
                            string[] correoATemp = machine_info.AdministratorEmail.ToString().Split(';');

                            foreach (string correo in correoATemp)
                            {
                                _colAddress.Add(correo);
                            }
                        }
                        else
                        {
                            _colAddress.Add(machine_info.SmtpLogin.ToString());
                        }
                    }
                    else
                    {
                        // Empty pieces are dropped, so 'a;b;' yields two recipients, a and b.
                        string[] correoTemp = EmailTo.Split(';');

                        foreach (string correo in correoTemp)
                        {
                            if (!String.IsNullOrEmpty(correo))
                            {
                                _colAddress.Add(correo);
                            }
                        }

                        // CC addresses are read only when EmailTo was given.
                        if (!String.IsNullOrEmpty(EmailCC))
                        {
                            string[] correoCCTemp = EmailCC.Split(';');

                            foreach (string correo in correoCCTemp)
                            {
                                if (!String.IsNullOrEmpty(correo))
                                {
                                    _colAddressCC.Add(correo);
                                }
                            }
                        }
                    }

                    #endregion

                    // The subject carries the company RFC and ends with a space.
                    string subject = "Art.69/Art.69-B. RFCS NUEVOS " + OCompaniaInfo.Rfc + " ";

                    callback.FireEvent(new CLS_BackgroundResponseInfo
                    {
                        StepCustom = "PROGRESS",
                        MssgDet = "Se envia el correo electrónico...",
                        MssgGral = "Procesando..."

                    });

                    if (email_template != null)
                    {
                        // The overload that takes a CC list is used only when at least one CC
                        // address was collected.
                        if (_colAddressCC.Count == 0)
                        {
                            // Sends with the SMTP settings of the second configuration copy; the
                            // body is the filled template and the attachments are those collected
                            // above.
                            CLS_Email.SendEmailMessage(oEstuderConfig.SmtpServer, oEstuderConfig.SmtpPort, oEstuderConfig.SmtpLogin, oEstuderConfig.SmtpPass, oEstuderConfig.SmtpLogin, subject, _colAddress, subject, tbDetails, false, true, lstAttachments, oEstuderConfig.SmtpSSL);
                        }
                        else
                        {
                            CLS_Email.SendEmailMessage(oEstuderConfig.SmtpServer, oEstuderConfig.SmtpPort, oEstuderConfig.SmtpLogin, oEstuderConfig.SmtpPass, oEstuderConfig.SmtpLogin, subject, _colAddress, subject, tbDetails, false, true, lstAttachments, oEstuderConfig.SmtpSSL, _colAddressCC);
                        }
                    }

                    // The process log entry is written after the send step. On an exception, the
                    // outer catch writes the same kind of entry with '(E)' and the exception text
                    // instead.
                    insertBitacoraProcesosBlackLists(4, "Envía Reporte", "Envía información", string.Empty);

                    // Delete Excel file
                    try
                    {
                        // Deletes the attachment file and the ZIP path after sending. A failure
                        // here is caught locally, so it adds an error but does not reach the outer
                        // catch or its '(E)' log entry.
                        if (File.Exists(sPath))
                        {
                            File.Delete(sPath);
                        }

                        // The ZIP path is deleted only if a file exists there.
                        if (File.Exists(sZIPFile))
                        {
                            File.Delete(sZIPFile);
                        }

                    }
                    catch (Exception Exx)
                    {
                        _result = false;
                        AddError(string.Format("Hubo un error al momento de querer eliminar el archivo ZIP. Detalle: {0}", Exx.Message));
                    }

                    _result = true;
                }
                else
                {
                    _result = false;
                    AddError(string.Format("No es un envío de mensaje válido. Detalle: {0}", "Algo salió mal"));
                }
            }
            catch (Exception ex)
            {
                // Any exception from the configuration loads, template filling, selections, export
                // or sending ends up here.
                _result = false;
                insertBitacoraProcesosBlackLists(4, "Envía Reporte", "Envía información (E)", ex.Message);
                AddError(string.Format("No es un envío de mensaje válido. Detalle: {0}", ex.Message));
            }
        }

        #region [Acuse verificacion Art 69 | Art 69-B]
        /// <summary>
        /// Acuse Verificacion Articulo 69 | Art 69-B
        /// </summary>
        public void AcuseVerificacionArticulo(DataTable dt, CLS_Enums_Info.ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            // Runs as a background step: it reports progress, fetches the acknowledgement data
            // through the ref overload, and hands the data to the caller in a PRINT event.
            try
            {
                List<object> Result = new List<object>();

                string OpcionAcuse = string.Empty;

                // Articulo69 uses the acknowledgement code 'CRM69ACUSE'; every other ArticleType
                // uses 'CRM69BACUSE'.
                if(CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                    OpcionAcuse = "CRM69ACUSE";
                else
                    OpcionAcuse = "CRM69BACUSE";

                bool _result = true;

                 // callback is the class member that every step in this file uses to send events.
                 callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "PROGRESS",
                    MssgDet = "Se genera información para generar el documento de pdf",
                    MssgGral = "Procesando..."

                });

                // On failure the overload sets _result to false and returns an empty list; the
                // check below then turns that into a StopByError call.
                Result = AcuseVerificacionArticulo(OpcionAcuse, dt, CurrentArticle, TempGridCheckMark, FechaVerificacion, ref _result);

                if (_result == false)
                {
                    // This bare exception only sends control to the catch; the overload has
                    // already recorded the detail with AddError.
                    throw new Exception();
                }

                callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "PROGRESS",
                    MssgDet = "Información recibida",
                    MssgGral = "Procesando..."

                });

                // Waits 100 ms between the 'Información recibida' progress event and the PRINT
                // event.
                Thread.Sleep(100);

                // PRINT needs at least two items: Result[0] goes as Obj and Result[1] as text.
                // Fewer items throw ArgumentOutOfRangeException, which the catch turns into
                // StopByError.
                callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = "PRINT",
                    Obj = Result[0],
                    StrValue = Result[1].ToString()
                });

                // END is sent here and again by the finally, so listeners must handle it more than
                // once on success. After an error they receive it once, following StopByError.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "END" });
            }
            catch (Exception)
            {
                this.StopByError();
            }
            finally { callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "END" }); }
        }

        /// <summary>
        /// Makes a single call into CLS_VerificationBAL.AcuseVerificacion69 for both articles; the
        /// Acuse code passed in is what tells the two apart. Errors are not rethrown: _result
        /// becomes false, the message goes to AddError, and the list is returned as it stands.
        /// </summary>
        public List<object> AcuseVerificacionArticulo(string Acuse, DataTable dt, CLS_Enums_Info.ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion, ref bool _result)
        {
            // Created before the try so that the catch returns an empty list rather than null.
            List<object> Resultado = new List<object>();
            try
            {
                CLS_VerificationBAL VerificationBAL = new CLS_VerificationBAL();

                //Listado
                Resultado = VerificationBAL.AcuseVerificacion69(Acuse, dt, CurrentArticle, TempGridCheckMark, FechaVerificacion);

                _result = true;

                return Resultado;

            }
            catch (Exception ex)
            {
                _result = false;
                AddError(string.Format("Algo salió mal. Detalle: {0}", ex.Message));
                return Resultado;
            }

        }
        #endregion

        #region Estatus Investigacion [Artículo 69 | Art 69 B]
        /// <summary>
        /// A virtual background step. It replaces the shared dtResultGeneral with the updated rows
        /// and sends that table to the caller in an event whose code depends on whether the change
        /// is individual or general.
        /// </summary>
        public virtual void CambiarEstatusInvestigacionLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.GeneralOrIndividual TypeGenInd, DataTable dt)
        {
            try
            {
                // The previous dtResultGeneral is disposed and replaced by a fresh table before
                // any work begins, and then overwritten by the worker's result. On failure the
                // worker returns null, so the field ends up null.
                bool _result = true;

                //Emtiptamos
                if (dtResultGeneral != null) { dtResultGeneral.Dispose(); }

                //Creamos el datatable que vamos a llenar
                dtResultGeneral = new DataTable();

                //Progreso para segundo nivel de procesos
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "PROGRESS", MssgDet = "Se actualiza el estatus de cada contribuyente seleccionado...", MssgGral = "Procesando..." });

                //LLAMAMOS EL METODO REAL QUE HACE EL PROCESO PESADO (CAMBIO DE ESTATUS)
                dtResultGeneral = CambiarEstatusInvestigacionLN(TempGridCheckMark, Estatus, CurrentArticle, TypeGenInd, dt, ref _result);

                // A false result from the worker becomes an exception so the catch calls
                // StopByError; no table event and no Finish are sent.
                if (_result == false)
                {
                    throw new Exception();
                }

                // Individual sends ADD_TABLE; any other GeneralOrIndividual value sends
                // ADD_TABLE_101.
                if (TypeGenInd == CLS_Enums_Info.GeneralOrIndividual.Individual)
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ADD_TABLE", TableValue = dtResultGeneral });
                }
                else
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ADD_TABLE_101", TableValue = dtResultGeneral });
                }

                // Finish runs only after the table event has been sent.
                this.Finish("El proceso finalizó correctamente");
            }
            catch (Exception)
            {
                this.StopByError();
            }
        }

        /// <summary>
        /// Wraps CLS_EstatusInvestigacionBAL.CambiarEstatusInvestigacion, passing the selected grid
        /// rows, the new status text, the article and the source table. On an exception it returns
        /// null instead of a table, sets _result to false and puts the message in AddError.
        /// </summary>
        public DataTable CambiarEstatusInvestigacionLN(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.GeneralOrIndividual TypeGenInd, DataTable dt, ref bool _result)
        {
            try
            {
                CLS_EstatusInvestigacionBAL InvestigacionResultsTemp = new CLS_EstatusInvestigacionBAL();

                DataTable DTInvestigacion = InvestigacionResultsTemp.CambiarEstatusInvestigacion(TempGridCheckMark, Estatus, CurrentArticle, dt);

                _result = true;

                return DTInvestigacion;
            }
            catch (Exception ex)
            {
                _result = false;
                AddError(string.Format("Algo salió mal. Detalle: {0}", ex.Message));
                return null;
            }
        }
        #endregion

        #region [Consulta historial de verificación Art 69 | Art 69-B]
        /// <summary>
        /// Consulta historial de verificación Art 69 | Art 69-B
        /// </summary>
        public void GetHistorialArticulo(string RFCs, CLS_Enums_Info.ArticleType CurrentArticle)
        {
            // Background step for the verification history. It reports progress, calls the ref
            // overload with the RFCs text, and sends the resulting table before Finish.
            try
            {
                // The empty table created here is replaced by the overload's return value.
                DataTable DTAusLis = new DataTable();

                bool _result = true;

                //Progreso para segundo nivel de procesos
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "PROGRESS", MssgDet = "Se consulta el historial de al contribuyente...", MssgGral = "Procesando..." });

                // Procesamos y obtenemos el resultado
                DTAusLis = GetHistorialArticulo(RFCs, CurrentArticle, ref _result);

                // A false result turns into StopByError, and no table event is sent.
                if (_result == false)
                {
                    throw new Exception();
                }

                // The history table goes to the caller under ADD_TABLE_HISTORIAL, and Finish then
                // reports success.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = "ADD_TABLE_HISTORIAL", TableValue = DTAusLis });
                this.Finish("El proceso finalizó correctamente");
            }
            catch (Exception)
            {
                this.StopByError();
            }
        }
        #endregion
    }
}
