/*
 * Business-layer facade for the Article 69B book. Most methods hand their arguments straight to
 * one shared CLS_Articulo69BDAL instance, whose connection string is exposed through the
 * ConnectionString property. The others build HTML e-mail bodies, store them as named e-mail
 * templates, or describe the book's template fields. Grid and report loaders take an explicit
 * SqlConnection or connection string instead of relying on ConnectionString. The temp-table flow
 * has a required order: CreateStoredProcedureTableTMP stores the generated SQL under
 * NameProcedureArt69B, and ExecuteProcedureTMP later looks that record up by the same name and
 * runs it. GetBookStructure uses the CHK flag to choose both the field list (fixed constants or
 * rows read from an XML file) and the matching template version.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.DAO;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Class that represents the Business logic of Article 69B from CFDI (RFC REVISION)
    /// </summary>
    public class CLS_Articulo69B_BAL
    {

        #region Variables

        /// <summary>
        /// Book Name
        /// </summary>
        public const string BookName = "RFCArticulo69B";

        /// <summary>
        /// Template version
        /// </summary>
        public const string TemplateVersion = "4.2.2.3";

        /// <summary>
        /// Name of the file that shows the message of the notification email for the website.
        /// </summary>
        public const string EnvioCorreoListaNegra = "EnvioCorreoArt69B";

        /// <summary>
        /// Name of the file indicating the message to begin verification of Article 69B
        /// </summary>
        public const string EnvioVerificacionA69B = "VerificacionArticulo69B";

        /// <summary>
        /// Name of the file indicating the message to begin verification of Article 69B download
        /// </summary>
        public const string DescargaSAT = "DescargaLocalSAT";

        /// <summary>
        /// Name of the file indicating the message to begin verification of Article 69B download local
        /// </summary>
        public const string DescargaLocalNOT = "DescargaLocalNOT";

        /// <summary>
        /// Name of the stored procedure to perform the query.
        /// </summary>
        public const string NameProcedureArt69B = "CREATE_RESULT_I_SAT69B";

        /// <summary>
        /// Code of the stored procedure to identify the Article 69B query.
        /// </summary>
        public const string CodeProcedureArt69B = "PROCEDURE_ART69B";

        /// <summary>
        /// Name of the file that shows the message of the notification email for the website. (NEW RFC)
        /// </summary>
        public const string EnvioCorreoListaNegraNewRFC = "EnvioCorreoArt69BNewRFC";

        /// <summary>
        /// Name of the file indicating the message to begin verification of Article 69B (NEW RFC)
        /// </summary>
        public const string EnvioVerificacionA69BNewRFC = "VerificacionArticulo69BNewRFC";

        /// <summary>
        /// Boolean to indicate structure from XML or constant.
        /// </summary>
        private bool _CHK;

        /// <summary>
        /// TemplateVersion for construct with XML
        /// </summary>
        public string TemplateVersionDinamic = TemplateVersion;

        /// <summary>
        /// Data layer object
        /// </summary>
        CLS_Articulo69BDAL _ObjDAL = new CLS_Articulo69BDAL();

        /// <summary>
        /// DataTable of grids.
        /// </summary>
        DataTable _dtGrid = new DataTable();

        /// <summary>
        /// DataTable of RFCs in General Mode
        /// </summary>
        DataTable _dtRFCs = new DataTable();

        /// <summary>
        /// DataSet to read web service.
        /// </summary>
        DataSet _DatosSetSAT = new DataSet();

        /// <summary>
        /// DataSet to read web service.
        /// </summary>
        DataSet _DatosSetSATXML = new DataSet();

        /// <summary>
        /// Table of base fields.
        /// </summary>
        DataTable _dtHistorySearched = new DataTable();
        #endregion

        #region Properties

        /// <summary>
        /// String Connect in SQL Server.
        /// </summary>
        public string ConnectionString
        {
            // The getter reads through to the shared data-layer object, so this class keeps no
            // copy of the value. Whatever the DAL holds at the moment of the call is returned,
            // including any value set on the DAL by other means.
            get
            {
                return _ObjDAL.ConnectionString;
            }
            // Setting the value configures _ObjDAL, which serves every pass-through call on this
            // instance. CreateStoredProcedureTableTMP builds its own CLS_Articulo69BDAL, so a
            // value set here does not reach that object.
            set
            {
                _ObjDAL.ConnectionString = value;
            }
        }

        /// <summary>
        /// Flag to indicate structure from XML or constant.
        /// </summary>
        public bool CHK
        {
            // CHK is read only by GetBookStructure. True selects the fixed field list and
            // TemplateVersion; false selects the XML-driven list and TemplateVersionDinamic. The
            // backing field is never initialised, so it starts as false (the default for a bool)
            // and the XML path is taken until a caller sets the flag.
            get
            {
                return _CHK;
            }
            // Changing the flag triggers nothing at once. The next GetBookStructure call reads it,
            // so set it before building the structure.
            set
            {
                _CHK = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method to change structure of Book 69B
        /// </summary>
        /// <returns></returns>
        public int AlaterBook69B()
        {
            // Pure delegation: the integer from the data layer comes back unchanged. There is no
            // try/catch at this level, so DAL exceptions reach the caller with their original type
            // and message.
            return _ObjDAL.AlaterBook69B();
        }

        /// <summary>
        /// Method to validate the correct procedures with the connected program
        /// </summary>
        public void VerifyDefaultProceduresA69B(bool FromCHK)
        {
            // FromCHK is forwarded unchanged. Any checking or creation of procedures happens in
            // the DAL, and exceptions are not wrapped here.
            _ObjDAL.VerifyDefaultProceduresA69B(FromCHK);
        }

        /// <summary>
        /// Method to load the information of the grid in Aggregate mode for Article 69B
        /// </summary>
        /// <param name="Origen">Type of source: Own - SAT - EFOS list</param>
        /// <param name="Verificacion">Type of verification: Normal - By list date</param>
        /// <param name="TipoVerificacion">Kind of valuation: Invoice - Installment </param>
        /// <param name="RFCs">List of RFCs to verify</param>
        /// <returns>DataTable with grid information in Aggregate mode for Article 69B</returns>
        public DataTable LoadGridIndidualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, 
                                                CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, 
                                                SqlConnection Connection)
        {
            // Aggregate-mode grid for an explicit RFC list. The three enum filters, the RFC string
            // and the caller's connection go straight to the DAL in declaration order. The
            // connection belongs to the caller, who keeps responsibility for opening and disposing
            // it.
            return _ObjDAL.LoadGridIndidualA69B(Origen, Verificacion, TipoVerificacion, RFCs, Connection);
        }

        /// <summary>
        /// Method to load the information of the grid in Total mode for Article 69B
        /// </summary>
        /// <param name="Origen">Type of source: Own - SAT - EFOS list</param>
        /// <param name="Verificacion">Type of verification: Normal - By list date</param>
        /// <param name="TipoVerificacion">Kind of valuation: Invoice - Installment </param>
        /// <param name="RFCs">List of RFCs to verify</param>
        /// <returns>DataTable with grid information in Total mode for Article 69B</returns>
        public DataTable LoadGridIndidualA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, 
                                                    CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, 
                                                    SqlConnection Connection)
        {
            // Takes the same inputs as LoadGridIndidualA69B but reaches the DAL's Total-mode
            // query. Because the parameter order is identical, a caller can switch between
            // aggregate and total results by changing only the method name.
            return _ObjDAL.LoadGridIndidualA69BTotal(Origen, Verificacion, TipoVerificacion, RFCs, Connection);
        }

        /// <summary>
        /// Method to load the information of the grid in Aggregate mode for Article 69B (General Mode)
        /// </summary>
        /// <param name="Verificar">Type of verification: Normal - By list date</param>
        /// <param name="TipoVerificacion">Kind of valuation: Invoice - Installment</param>
        /// <param name="Origen">Type of source: Own - SAT - EFOS list</param>
        /// <returns>DataTable with grid information in Aggregate mode for Article 69B (General Mode)</returns>
        public DataTable LoadGridGeneralA69B(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, 
                                                CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // General mode has no RFC list, so the set of RFCs covered is decided in the DAL. The
            // parameter order differs from the individual loaders: the load type comes first and
            // the origin comes after the verification type.
            return _ObjDAL.LoadGridGeneralA69B(Verificar, TipoVerificacion, Origen, Connection);
        }

        /// <summary>
        /// Method to load the information of the grid in Total mode for Article 69B (General Mode)
        /// </summary>
        /// <param name="Verificar">Type of verification: Normal - By list date</param>
        /// <param name="TipoVerificacion">Kind of valuation: Invoice - Installment</param>
        /// <param name="Origen">Type of source: Own - SAT - EFOS list</param>
        /// <returns>DataTable with grid information in Total mode for Article 69B (General Mode)</returns>
        public DataTable LoadGridGeneralA69BTotal(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, 
                                                    CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // Total-mode counterpart of LoadGridGeneralA69B with the same parameter order. The
            // table comes back from the DAL untouched.
            return _ObjDAL.LoadGridGeneralA69BTotal(Verificar, TipoVerificacion, Origen, Connection);
        }

        /// <summary>
        /// Method to load the information of the grid in Total mode for Article 69B (General Mode) AV
        /// </summary>
        /// <param name="Verificar">Type of verification: Normal - By list date</param>
        /// <param name="TipoVerificacion">Kind of valuation: Invoice - Installment</param>
        /// <param name="Origen">Type of source: Own - SAT - EFOS list</param>
        /// <returns>DataTable with grid information in Total mode for Article 69B (General Mode)</returns>
        public DataTable LoadGridGeneralA69BTotalAV(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion,
                                                    CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // Separate DAL entry point for the AV variant of the General Total grid. Inputs and
            // their order match LoadGridGeneralA69BTotal, so the two can be swapped without
            // changing the arguments.
            return _ObjDAL.LoadGridGeneralA69BTotalAV(Verificar, TipoVerificacion, Origen, Connection);
        }

        /// <summary>
        /// Method to obtain the book 69B by origin.
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="Usuario"></param>
        /// <returns></returns>
        public DataTable InsertBookA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            // Returns the DataTable produced by the DAL's InsertBookA69B for the given origin and
            // user name. No mapping or validation of the result happens at this level.
            return _ObjDAL.InsertBookA69B(Origen, Usuario, Connection);
        }

        /// <summary>
        /// Method to change the investigation of SAT.
        /// </summary>
        /// <param name="ListaID">ID SAT</param>
        /// <param name="Estatus">Current status</param>
        /// <returns>0 OK, -1 Required Fields</returns>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            // The DAL's integer is returned untouched, so callers must interpret it themselves.
            // Nothing here checks ListaID or Estatus for null or empty values before the call.
            return _ObjDAL.CambiarEstatusInvestigacion(ListaID, Estatus);
        }

        /// <summary>
        /// Method that obtains the list of valid RFC's of other subsidiaries.
        /// </summary>
        /// <param name="ConexionSucursales">Name of the connection to the databases of the subsidiaries.</param>
        /// <param name="Empresa">Company data base</param>
        /// <param name="Division">Division data base</param>
        /// <param name="OriginType">Origin type</param>
        /// <param name="DivisionOrigen">Division origin</param>
        /// <returns>Data Table with the results</returns>
        public DataTable GetListaRFCSucursales(string ConexionSucursales, string Empresa, string Division, CLS_Enums_Info.OriginType OriginType, string DivisionOrigen)
        {
            // Delegates to the DAL method GetRFCSListaNegra, keeping the argument order: branch
            // connection name, company, division, origin type, origin division.
            return _ObjDAL.GetRFCSListaNegra(ConexionSucursales, Empresa, Division, OriginType, DivisionOrigen);
        }

        /// <summary>
        /// Method to load the summary of invoices of the suppliers.
        /// </summary>
        /// <param name="TotalFacturas">Identifier to obtain the number of movements.</param>
        /// <param name="Modulo">Type of module.</param>
        /// <param name="OriginType">Data srouce</param>
        /// <param name="Division">Current division</param>
        /// <param name="DivisionOrigen">Division source</param>
        /// <param name="Empresa">Current company</param>
        /// <param name="Detalles">Method to obtain the amounts or to obtain the correct amounts according to the logical table.</param>
        /// <param name="Connection">Connection string (Company database)</param>
        /// <returns></returns>
        public DataTable LoadConcentradoXDivisionA69B(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo,
                                                            CLS_Enums_Info.OriginType OriginType, string Division, string DivisionOrigen,
                                                            string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection)
        {
            // All eight arguments, including the connection string, are forwarded in declaration
            // order. Adding a filter therefore means changing both layers in step.
            return _ObjDAL.LoadConcentradoXDivisionA69B(TotalFacturas, Modulo, OriginType, Division, DivisionOrigen, Empresa, Detalles, Connection);
        }

        /// <summary>
        /// Method to obtain the template for the notification emails of the Article 69 B.
        /// </summary>
        /// <returns>Template in HTML</returns>
        public string GetPlantillaArticulo69B()
        {
            // Builds the verification e-mail body line by line; MailTemplateVerificationArticle69B
            // stores the result as a template body. The try/catch turns any failure while building
            // into a new exception whose message is a fixed Spanish prefix followed by the
            // original message.
            try
            {
                // The builder is seeded with the doctype opening, and the bare AppendLine() right
                // after ends that first line, so the html element starts on the second line of the
                // output.
                StringBuilder _Template = new StringBuilder("<!DOCTYPE html PUBLIC");
                _Template.AppendLine();
                // Every later piece uses AppendLine, so each tag or attribute lands on its own
                // line and the output ends with a line break.
                _Template.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                _Template.AppendLine("<head>");
                _Template.AppendLine("<title></title>");
                // The single CSS class defined here is applied to the body element further down.
                // Renaming it requires changing both the selector and the body's class attribute.
                _Template.AppendLine("<style type=\"text/css\">");
                _Template.AppendLine(".date-component-overlay");
                _Template.AppendLine("{");
                _Template.AppendLine("    border: 1px solid #fff;");
                _Template.AppendLine("    z-index: 1001;");
                _Template.AppendLine("    background-color: #fff;");
                _Template.AppendLine("    font: 12px Verdana,Arial,Helvetica,sans-serif;");
                _Template.AppendLine("}");
                _Template.AppendLine("</style>");
                _Template.AppendLine("</head>");
                // The body uses the class declared in the style block, which sets its border,
                // stacking order, background and font.
                _Template.AppendLine("<body class=\"date-component-overlay\">");
                _Template.AppendLine("<br />");
                // The Spanish introduction sentence sits between line breaks above the result
                // table and is sent exactly as written.
                _Template.AppendLine("Se ha encontrado coincidencia en el Artículo 69-B con los siguientes RFC's:");
                _Template.AppendLine("<br />");
                _Template.AppendLine("<br />");
                // The table's attributes are written one per line. HTML treats the line breaks
                // between attributes as whitespace, so the tag still parses as one table element
                // with all these attributes.
                _Template.AppendLine("<table");
                _Template.AppendLine("BORDER=\"1\"");
                _Template.AppendLine("RULES=\"GROUPS\"");
                _Template.AppendLine("FRAME=\"BOX\"");
                _Template.AppendLine("BORDERCOLOR=\"#000000\"");
                _Template.AppendLine("CELLPADDING=\"4\"");
                _Template.AppendLine("CELLSPACING=\"0\"");
                _Template.AppendLine("BGCOLOR=\"white\"");
                _Template.AppendLine("style=\"width: 100 % \">");
                // The header row has 23 columns, with RFC appearing twice (first and twentieth).
                // Whatever replaces @{ROW} must supply cells in this same order and count, or
                // values end up under the wrong headings.
                _Template.AppendLine("<tr>");
                _Template.AppendLine("<th>RFC</th>");
                _Template.AppendLine("<th>Folio</th>");
                _Template.AppendLine("<th>Fecha</th>");
                _Template.AppendLine("<th>Proveedor</th>");
                _Template.AppendLine("<th>Nombre/Razón social</th>");
                _Template.AppendLine("<th>Situación</th>");
                _Template.AppendLine("<th>Estatus Proceso</th>");
                _Template.AppendLine("<th>División</th>");
                _Template.AppendLine("<th>División Origen</th>");
                _Template.AppendLine("<th>Empresa</th>");
                _Template.AppendLine("<th>Observaciones</th>");
                _Template.AppendLine("<th>Monto MXP</th>");
                _Template.AppendLine("<th>Monto DLL</th>");
                _Template.AppendLine("<th>Monto Otra Moneda</th>");
                _Template.AppendLine("<th>Costos Extras</th>");
                _Template.AppendLine("<th>Usuario Captura</th>");
                _Template.AppendLine("<th>Fecha Captura</th>");
                _Template.AppendLine("<th>Servidor</th>");
                _Template.AppendLine("<th>Base de Datos</th>");
                _Template.AppendLine("<th>RFC</th>");
                _Template.AppendLine("<th>Tipo de Articulo</th>");
                _Template.AppendLine("<th>Número de Movimientos</th>");
                _Template.AppendLine("<th>Status</th>");
                _Template.AppendLine("</tr>");
                // ROW is not an HTML element. It wraps the @{ROW} token, and browsers ignore
                // unknown tags while still rendering whatever content is placed inside them.
                _Template.AppendLine("<ROW>");
                _Template.AppendLine("@{ROW}");
                _Template.AppendLine("</ROW>");
                _Template.AppendLine("</table>");
                // A line break follows the table before the body closes, leaving space below the
                // last row.
                _Template.AppendLine("<br/>");
                _Template.AppendLine("</body>");
                _Template.AppendLine("</html>");
                // A trailing blank line is appended after the closing html tag.
                // GetPlantillaDownloadSAT and GetPlantillaArticulo69BNewRFC end without it.
                _Template.AppendLine();
                return _Template.ToString();
            }
            catch (Exception ex)
            {
                // Only the message of the caught exception is carried forward, appended after the
                // fixed prefix; no inner exception is attached.
                throw new Exception("Ocurrió un problema al acceder a la plantilla de correo electrónico. " + ex.Message);
            }
        }

        /// <summary>
        /// Method to obtain the RFC data of and article in the concentrated report.
        /// </summary>
        /// <param name="RFC">RFC in selection.</param>
        /// <param name="CurrentArticle">Article</param>
        /// <param name="Origin">Origin</param>
        /// <param name="Division">Division</param>
        /// <param name="DivisionOrigen">Division origen</param>
        /// <param name="Empresa">Empresa</param>
        /// <returns>Information in DataTable.</returns>
        public DataTable GetReportConcentratedHeader69B(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, string Division, string DivisionOrigen, string Empresa, string Connection)
        {
            // Header data for one RFC in the concentrated report. The DAL receives RFC, article,
            // origin, division, origin division, company and connection string in that order.
            return _ObjDAL.GetReportConcentratedHeader69B(RFC, CurrentArticle, Origin, Division, DivisionOrigen, Empresa, Connection);
        }


        /// <summary>
        /// Method to obtain the figures by RFC for the concentrated report.
        /// </summary>
        /// <param name="RFC">RFC in selection.</param>
        /// <param name="CurrentArticle">Article</param>
        /// <param name="Origin">Origin.</param>
        /// <param name="Module">Module.</param>
        /// <returns>Information in DataTable.</returns>
        public DataTable GetReportConcentratedDetails69B(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.InvoicesModule Module, string Connection)
        {
            // The detail figures take a module filter instead of division and company filters.
            // Unlike the header call, neither division nor company is passed, so those filters
            // cannot narrow the details here.
            return _ObjDAL.GetReportConcentratedDetails69B(RFC, CurrentArticle, Origin, Module, Connection);
        }

        /// <summary>
        /// Method to create and/or update the template for the notification email.
        /// </summary>
        public void MailTemplateArt69B()
        {
            // Create-if-missing for the template named EnvioCorreoListaNegra. A lookup by name
            // decides whether to build a new record or keep the one already stored.
            try
            {
                // A new CLS_EmailTemplate object is created per call; no template object is kept
                // on this class between calls.
                CLS_EmailTemplate _EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo EmailTemplateInfo = _EmailTemplate.GetEmailTemplate(EnvioCorreoListaNegra);

                // A null result is the only sign that no template exists yet; any returned object
                // is treated as the stored template.
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = EnvioCorreoListaNegra;
                    // The sender comes from the CONS_A69B config node. The body is the shared
                    // constant Article69BBooks.ArticleConstants.EmailTemplateArt69B, not one of
                    // this class's HTML builders.
                    EmailTemplateInfo.EmailSender = CFDI40Info.ConfigNode.CONS_A69B;
                    EmailTemplateInfo.DisplayName = "Administracion";
                    EmailTemplateInfo.Subject = "Advertencia SAT 69B";
                    EmailTemplateInfo.Body = Article69BBooks.ArticleConstants.EmailTemplateArt69B;
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
                else
                {
                    // An existing template is saved back exactly as loaded, with no field changed,
                    // so edits made to the stored record survive this call.
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // Failures in the lookup or the save are rethrown with a Spanish prefix plus the
                // original message text, without the original exception object.
                throw new Exception(string.Format("No se pudo crear la plantilla de correo electrónico: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Method to create and/or update the template for the verification email.
        /// </summary>
        public void MailTemplateVerificationArticle69B()
        {
            // Upsert for the verification template. Unlike MailTemplateArt69B, an existing record
            // gets its subject and body overwritten on every call.
            try
            {
                CLS_EmailTemplate _EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo EmailTemplateInfo = _EmailTemplate.GetEmailTemplate(EnvioVerificacionA69B);

                // The create branch fills every field, including sender and display name. The
                // update branch below touches only three of them.
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = EnvioVerificacionA69B;
                    EmailTemplateInfo.EmailSender = CFDI40Info.ConfigNode.CONS_A69B;
                    EmailTemplateInfo.DisplayName = "Administracion";
                    EmailTemplateInfo.Subject = "Busqueda en Artículo 69-B (RFC REVISION)";
                    // The body is regenerated by GetPlantillaArticulo69B on each call, so changes
                    // to that builder reach the stored template the next time this method runs.
                    EmailTemplateInfo.Body = GetPlantillaArticulo69B();
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
                else
                {
                    // Only Name, Subject and Body are refreshed. EmailSender and DisplayName keep
                    // their stored values, so a sender changed outside this class is preserved.
                    EmailTemplateInfo.Name = EnvioVerificacionA69B;
                    EmailTemplateInfo.Subject = "Busqueda en Artículo 69-B (RFC REVISION)";
                    EmailTemplateInfo.Body = GetPlantillaArticulo69B();
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the other template methods: the fixed prefix is followed by the
                // original message.
                throw new Exception(string.Format("No se pudo crear la plantilla de correo electrónico: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Method to create and/or update the template for the verification email with download SAT.
        /// </summary>
        public void MailTemplateDownloadSAT()
        {
            // Creates the download-notice template only when it is missing. An existing record is
            // left as it is, so later changes to GetPlantillaDownloadSAT do not reach a template
            // that is already stored.
            try
            {
                CLS_EmailTemplate _EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo EmailTemplateInfo = _EmailTemplate.GetEmailTemplate(DescargaSAT);

                // There is no else branch, so when the template exists the method does nothing
                // beyond the lookup.
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = DescargaSAT;
                    EmailTemplateInfo.EmailSender = CFDI40Info.ConfigNode.CONS_A69B;
                    EmailTemplateInfo.DisplayName = "Administracion";
                    EmailTemplateInfo.Subject = "Nueva descarga de archivo Artículo 69-B";
                    // The stored body carries the @{Fecha}, @{Hora}, @{Division} and @{Usuario}
                    // tokens produced by GetPlantillaDownloadSAT.
                    EmailTemplateInfo.Body = GetPlantillaDownloadSAT();
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // The message prefix names the SAT download template, which distinguishes this
                // error from the failures of the other template methods.
                throw new Exception(string.Format("No se pudo crear la plantilla de correo electrónico descarga SAT: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Method to construct the HTML template of the verification of the Article 69B in new site.
        /// </summary>
        public string GetPlantillaDownloadSAT()
        {
            // Builds a fixed four-column table with one data row whose cells are tokens. Unlike
            // the RFC templates there is no ROW block, so the markup holds exactly one record.
            try
            {
                StringBuilder _Template = new StringBuilder("<!DOCTYPE html PUBLIC");
                // As in the other builders, this bare AppendLine ends the doctype line that the
                // builder was seeded with.
                _Template.AppendLine();
                _Template.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                _Template.AppendLine("<head>");
                _Template.AppendLine("<title></title>");
                _Template.AppendLine("<style type=\"text/css\">");
                _Template.AppendLine(".date-component-overlay");
                _Template.AppendLine("{");
                _Template.AppendLine("    border: 1px solid #fff;");
                _Template.AppendLine("    z-index: 1001;");
                _Template.AppendLine("    background-color: #fff;");
                _Template.AppendLine("    font: 12px Verdana,Arial,Helvetica,sans-serif;");
                _Template.AppendLine("}");
                _Template.AppendLine("</style>");
                _Template.AppendLine("</head>");
                _Template.AppendLine("<body class=\"date-component-overlay\">");
                // Unlike the verification templates, no line break precedes this sentence, so it
                // starts at the top of the body.
                _Template.AppendLine("Se ha dado de alta un nuevo archivo del Artículo 69-B:");
                _Template.AppendLine("<br />");
                _Template.AppendLine("<br />");
                _Template.AppendLine("<table");
                _Template.AppendLine("BORDER=\"1\"");
                _Template.AppendLine("RULES=\"GROUPS\"");
                _Template.AppendLine("FRAME=\"BOX\"");
                _Template.AppendLine("BORDERCOLOR=\"#000000\"");
                _Template.AppendLine("CELLPADDING=\"4\"");
                _Template.AppendLine("CELLSPACING=\"0\"");
                _Template.AppendLine("BGCOLOR=\"white\"");
                _Template.AppendLine("style=\"width: 100 % \">");
                // The header and data rows must stay aligned. Each header sits above the token in
                // the same position of the next row: registration date, time, division, user.
                _Template.AppendLine("<tr>");
                _Template.AppendLine("<th>Fecha de alta en MET</th>");
                _Template.AppendLine("<th>Hora de alta en MET</th>");
                _Template.AppendLine("<th>División</th>");
                _Template.AppendLine("<th>Nombre del usuario</th>");
                _Template.AppendLine("</tr>");
                _Template.AppendLine("<tr>");
                // Each data cell holds a single token, so one record fills the whole row.
                _Template.AppendLine("<td>@{Fecha}</td>");
                _Template.AppendLine("<td>@{Hora}</td>");
                _Template.AppendLine("<td>@{Division}</td>");
                _Template.AppendLine("<td>@{Usuario}</td>");
                _Template.AppendLine("</tr>");
                _Template.AppendLine("</table>");
                _Template.AppendLine("<br/>");
                _Template.AppendLine("</body>");
                _Template.AppendLine("</html>");
                // No trailing blank line follows the closing html tag in this template.
                return _Template.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Ocurrió un problema al acceder a la plantilla de correo electrónico. " + ex.Message);
            }
        }

        /// <summary>
        /// Method to change the investigation of SAT for general mode.
        /// </summary>
        /// <param name="Estatus">Current status</param>
        /// <returns>0 OK, -1 Required Fields</returns>
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus)
        {
            // Wraps the DAL call so callers see one fixed Spanish message. The original exception,
            // including its message, is not kept, so the cause of a failure has to be traced in
            // the DAL itself.
            try
            {
                return _ObjDAL.CambiarEstatusInvestigacionSATGeneral(ListaRfcs, Estatus);
            }
            catch (Exception)
            {
                throw new Exception("Error al actualizar estatus general");
            }
        }

        /// <summary>
        /// Create temporal table in SQL.
        /// </summary>
        public string CreateTableTMPArt69B()
        {
            // Returns the SQL text produced by the DAL. CreateStoredProcedureTableTMP stores that
            // same DAL output as the body of the procedure record.
            try
            {
                return _ObjDAL.CreateTableTMPArt69B();
            }
            catch(Exception)
            {
                // Any DAL error is replaced by a fixed message that carries none of the original
                // details.
                throw new Exception("Problemas al generar la tabla tmp de la consulta del Artículo 69B");
            }
        }

        /// <summary>
        /// Create store procedure for temporal table.
        /// </summary>
        public int CreateStoredProcedureTableTMP()
        {
            // Registers the temp-table SQL as a stored-procedure record named NameProcedureArt69B
            // and returns the id that Save reports. ExecuteProcedureTMP finds its SQL through this
            // record, so this method has to run first.
            try
            {
                // A new data-layer object is built here instead of using the _ObjDAL field, so a
                // connection string set through this class's ConnectionString property is not
                // applied to it.
                CLS_Articulo69BDAL        _ObjDAL               = new CLS_Articulo69BDAL();
                CLS_ProceduresDbDAL        _ObjProcedureDAL      = new CLS_ProceduresDbDAL();
                CLS_ProceduresDbBAL        _ObjProcedureBAL      = new CLS_ProceduresDbBAL();
                CLS_ProgramParametersBAL   _ObjParameterBAL      = new CLS_ProgramParametersBAL();

                // This fresh object is immediately replaced by the lookup result below, or by
                // another fresh object when the lookup finds nothing.
                CLS_ProceduresDbInfo       _ProcedureInfo        = new CLS_ProceduresDbInfo();
                CLS_ProgramParametersInfo  _ParametersNextInfo;
                List<CLS_ProgramParametersInfo> _ListSp          = new List<CLS_ProgramParametersInfo>();

                int _ProcedureId    = 0;

                // Looking up by name first means that, when a record exists, the same object (with
                // its Id) is filled and passed to Save, instead of a blank one.
                _ProcedureInfo = _ObjProcedureDAL.GetProcedureByName(NameProcedureArt69B);

                // A null result and an Id of zero or less both count as not found. In either case
                // a blank info object is filled instead.
                if (_ProcedureInfo == null || _ProcedureInfo.Id <= 0)
                    _ProcedureInfo = new CLS_ProceduresDbInfo();

                // Name, description, code and SQL text are assigned on both paths, so a reused
                // record always gets the current values before Save.
                _ProcedureInfo.Name = NameProcedureArt69B;
                _ProcedureInfo.Description = "PROCEDIMIENTO TMP - CONSULTA DE ARTICULO 69-B";
                _ProcedureInfo.Code = CodeProcedureArt69B;
                // The SQL text comes from the DAL's CreateTableTMPArt69B, the same call that the
                // public CreateTableTMPArt69B wraps.
                _ProcedureInfo.StoredProcedure = _ObjDAL.CreateTableTMPArt69B();

                // The returned id gates the follow-up steps. Callers receive it unchanged, even
                // when it is zero or negative, in which case neither the parameter saves nor the
                // update run.
                _ProcedureId = _ObjProcedureBAL.Save(_ProcedureInfo);

                if (_ProcedureId > 0)
                {
                    // Each entry of _ListSp is saved one by one through the parameter business
                    // layer, in list order.
                    foreach (CLS_ProgramParametersInfo item in _ListSp)
                    {
                        _ParametersNextInfo = item;

                        _ObjParameterBAL.Save(_ParametersNextInfo);
                    }

                    // The record is reloaded by the returned id before UpdateBaseStoredProcedure.
                    // That call therefore works on the record as read back by id, not on the
                    // in-memory object that was saved.
                    _ProcedureInfo = _ObjProcedureBAL.GetEntityObjects(_ProcedureId);
                    _ObjProcedureBAL.UpdateBaseStoredProcedure(_ProcedureInfo);

                }

                // The id is returned only after all follow-up steps succeed; a failure in any of
                // them goes to the catch instead.
                return _ProcedureId;
            }
            catch (Exception ex)
            {
                // Errors from the lookup, the SQL generation or any save are rethrown with a
                // prefix plus the original message.
                throw new Exception("Problemas al crear la tabla TMP " + ex.Message);
            }
        }

        /// <summary>
        /// Method for executing the temporary table in SQL.
        /// </summary>
        public void ExecuteProcedureTMP(SqlConnection Connection)
        {
            // Second half of the temp-table flow. It finds the record saved by
            // CreateStoredProcedureTableTMP under NameProcedureArt69B and runs its SQL on the
            // caller's connection.
            try
            {
                // A fresh procedure DAL does the lookup, while the execution itself goes through
                // the shared _ObjDAL field.
                CLS_ProceduresDbDAL _ProcedureDAL = new CLS_ProceduresDbDAL();
                CLS_ProceduresDbInfo _ProcedureInfo = new CLS_ProceduresDbInfo();

                _ProcedureInfo = _ProcedureDAL.GetProcedureByName(NameProcedureArt69B);

                // Only null counts as missing here; unlike CreateStoredProcedureTableTMP, an Id of
                // zero or less is not checked.
                if (_ProcedureInfo == null)
                    throw new Exception("No se encontró el procedimiento TMP");

                // The stored SQL text is passed to the DAL together with the caller's connection.
                // The caller stays responsible for the connection's state and disposal.
                _ObjDAL.ExecuteProcedureTMP(_ProcedureInfo.StoredProcedure, Connection);

            }
            catch (Exception ex)
            {
                // The not-found exception thrown above is caught here as well. A missing record
                // therefore surfaces as the prefix followed by the inner text, for example
                // "Problemas al ejecutar la tabla TMP No se encontró el procedimiento TMP".
                throw new Exception("Problemas al ejecutar la tabla TMP " + ex.Message);
            }
        }

        /// <summary>
        /// Method to obtain the template for the notification emails of the Article 69 B with new RFC.
        /// </summary>
        /// <returns>Template in HTML</returns>
        public string GetPlantillaArticulo69BNewRFC()
        {
            // Builds the body for the new-RFC verification template, a 29-column result table;
            // MailTemplateVerificationArticle69BNewRFC stores it as the template body.
            try
            {
                // The builder is seeded and the first line ended the same way as in
                // GetPlantillaArticulo69B.
                StringBuilder _Template = new StringBuilder("<!DOCTYPE html PUBLIC");
                _Template.AppendLine();
                _Template.AppendLine("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
                _Template.AppendLine("<head>");
                _Template.AppendLine("<title></title>");
                _Template.AppendLine("<style type=\"text/css\">");
                _Template.AppendLine(".date-component-overlay");
                _Template.AppendLine("{");
                _Template.AppendLine("    border: 1px solid #fff;");
                _Template.AppendLine("    z-index: 1001;");
                _Template.AppendLine("    background-color: #fff;");
                _Template.AppendLine("    font: 12px Verdana,Arial,Helvetica,sans-serif;");
                _Template.AppendLine("}");
                _Template.AppendLine("</style>");
                _Template.AppendLine("</head>");
                // The @{FOLIOS} token sits between the closing head tag and the opening body tag,
                // outside both elements. Whatever replaces it ends up before the body element in
                // the markup.
                _Template.AppendLine("@{FOLIOS}");
                _Template.AppendLine("<body class=\"date-component-overlay\">");
                _Template.AppendLine("<br />");
                // Same introduction sentence as in GetPlantillaArticulo69B, placed after one line
                // break and followed by two.
                _Template.AppendLine("Se ha encontrado coincidencia en el Artículo 69-B con los siguientes RFC's:");
                _Template.AppendLine("<br />");
                _Template.AppendLine("<br />");
                _Template.AppendLine("<table");
                _Template.AppendLine("BORDER=\"1\"");
                _Template.AppendLine("RULES=\"GROUPS\"");
                _Template.AppendLine("FRAME=\"BOX\"");
                _Template.AppendLine("BORDERCOLOR=\"#000000\"");
                _Template.AppendLine("CELLPADDING=\"4\"");
                _Template.AppendLine("CELLSPACING=\"0\"");
                _Template.AppendLine("BGCOLOR=\"white\"");
                _Template.AppendLine("style=\"width: 100 % \">");
                // The header has 29 columns, which any rows inserted at @{ROW} must follow in
                // order. This layout differs from the 23 columns of GetPlantillaArticulo69B, so
                // rows formatted for one template do not fit the other.
                _Template.AppendLine("<tr>");
                _Template.AppendLine("<th>RFC</th>");
                _Template.AppendLine("<th>RFC Origen</th>");
                _Template.AppendLine("<th>División</th>");
                _Template.AppendLine("<th>División Origen</th>");
                _Template.AppendLine("<th>Al Timbrar</th>");
                _Template.AppendLine("<th>Al Capturar</th>");
                _Template.AppendLine("<th>Empresa</th>");
                _Template.AppendLine("<th>Nombre/Razón social</th>");
                _Template.AppendLine("<th>Folio Venta</th>");
                _Template.AppendLine("<th>CFDI</th>");
                _Template.AppendLine("<th>Folio CFDI</th>");
                _Template.AppendLine("<th>Fecha</th>");
                _Template.AppendLine("<th>Vendedor</th>");
                _Template.AppendLine("<th>Estatus</th>");
                _Template.AppendLine("<th>Moneda Operación</th>");
                _Template.AppendLine("<th>Tipo Cambio</th>");
                _Template.AppendLine("<th>Monto MXP</th>");
                _Template.AppendLine("<th>Monto DLL</th>");
                _Template.AppendLine("<th>Monto Otra Moneda</th>");
                _Template.AppendLine("<th>Costos Extras</th>");
                _Template.AppendLine("<th>Importe Operacion</th>");
                _Template.AppendLine("<th>Saldo</th>");
                _Template.AppendLine("<th>Observaciones</th>");
                _Template.AppendLine("<th>Situación</th>");
                _Template.AppendLine("<th>Cantidad Parcialidades</th>");
                _Template.AppendLine("<th>Usuario Lista</th>");
                _Template.AppendLine("<th>Fecha Lista</th>");
                _Template.AppendLine("<th>Estatus Proceso - Lista</th>");
                _Template.AppendLine("<th>Observaciones Proceso - Lista</th>");
                _Template.AppendLine("</tr>");
                // Same ROW wrapper around the @{ROW} token as in the other RFC template.
                _Template.AppendLine("<ROW>");
                _Template.AppendLine("@{ROW}");
                _Template.AppendLine("</ROW>");
                _Template.AppendLine("</table>");
                _Template.AppendLine("<br/>");
                _Template.AppendLine("</body>");
                _Template.AppendLine("</html>");
                // The output ends right after the closing html tag, with the single line break
                // added by AppendLine.
                return _Template.ToString();
            }
            catch (Exception ex)
            {
                // The wrapping keeps only the original message, appended after the fixed prefix.
                throw new Exception("Ocurrió un problema al acceder a la plantilla de correo electrónico. " + ex.Message);
            }
        }

        /// <summary>
        /// Method to create and/or update the template for the verification email.new RFC
        /// </summary>
        public void MailTemplateVerificationArticle69BNewRFC()
        {
            // Upsert for the new-RFC template, keyed by EnvioVerificacionA69BNewRFC.
            try
            {
                CLS_EmailTemplate         _EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo     EmailTemplateInfo = _EmailTemplate.GetEmailTemplate(EnvioVerificacionA69BNewRFC);

                // A lookup result of null is the only trigger for creating the record; anything
                // else goes to the update branch.
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = EnvioVerificacionA69BNewRFC;
                    EmailTemplateInfo.EmailSender = CFDI40Info.ConfigNode.CONS_A69B;
                    EmailTemplateInfo.DisplayName = "Administracion";
                    // A new record gets an empty subject. The update path never sets Subject, so a
                    // subject written into the stored record later is kept on every following
                    // call.
                    EmailTemplateInfo.Subject = "";
                    EmailTemplateInfo.Body = GetPlantillaArticulo69BNewRFC();
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
                else
                {
                    // Only Name and Body are refreshed on an existing record. Sender, display name
                    // and subject stay as stored, and the body is rebuilt from
                    // GetPlantillaArticulo69BNewRFC.
                    EmailTemplateInfo.Name = EnvioVerificacionA69BNewRFC;
                    EmailTemplateInfo.Body = GetPlantillaArticulo69BNewRFC();
                    _EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // Failures are rethrown with the shared template-error prefix and the original
                // message.
                throw new Exception(string.Format("No se pudo crear la plantilla de correo electrónico: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Method to obtain the structure of the template according to the declared methodolody.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure()
        {
            // Each entry is a 12-value comma-separated descriptor read by the loop below: 0 field
            // name, 1 description, 2 type, 3 length, 4 hidden, 5 mandatory, 6 base field, 7
            // multiline, 8 read-only, 9 e-mail, 10 default value, 11 section logic. All 28 fixed
            // entries use the field name as description, the null marker for length and base
            // field, UNFALSE for every flag, an empty default and TemplateLogigTrue. ORIGEN and
            // FECHA_FACTOR_CAMBIO are memo, NUMERO_VERIFICACION is decimal, and the rest are
            // string.
            List<string> _ListFields = new List<string>()
            {
                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.RFC,
                                    CLS_MappingNamesBook.Article69BBookMapping.RFC, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-RFC

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.NAME,
                                    CLS_MappingNamesBook.Article69BBookMapping.NAME, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-NAME

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.FOLIO,
                                    CLS_MappingNamesBook.Article69BBookMapping.FOLIO, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-FOLIO

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.MOVIMIENTOS,
                                    CLS_MappingNamesBook.Article69BBookMapping.MOVIMIENTOS, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-MOVIMIENTOS

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.D_EFOS,
                                    CLS_MappingNamesBook.Article69BBookMapping.D_EFOS, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-D_EFOS

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.F_EFOS,
                                    CLS_MappingNamesBook.Article69BBookMapping.F_EFOS, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-F_EFOS

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.D_SAT,
                                    CLS_MappingNamesBook.Article69BBookMapping.D_SAT, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-D_SAT

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.EO_ID,
                                    CLS_MappingNamesBook.Article69BBookMapping.EO_ID, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-EO_ID

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.RFC_ORIGEN,
                                    CLS_MappingNamesBook.Article69BBookMapping.RFC_ORIGEN, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-RFC_ORIGEN

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_INGRESO,
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_INGRESO, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-FECHA_INGRESO

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.QUERY_TYPE,
                                    CLS_MappingNamesBook.Article69BBookMapping.QUERY_TYPE, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-QUERY_TYPE

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.MONEDA_OPERACION,
                                    CLS_MappingNamesBook.Article69BBookMapping.MONEDA_OPERACION, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-MONEDA_OPERACION

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.SALDO,
                                    CLS_MappingNamesBook.Article69BBookMapping.SALDO, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-SALDO

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.TAX_LETTER,
                                    CLS_MappingNamesBook.Article69BBookMapping.TAX_LETTER, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-TAX_LETTER

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.ARTICLE_TYPE,
                                    CLS_MappingNamesBook.Article69BBookMapping.ARTICLE_TYPE, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-ARTICLE_TYPE

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.ORIGEN,
                                    CLS_MappingNamesBook.Article69BBookMapping.ORIGEN, 
                                    CLS_eBookConstant.TemplateField_TypeMemo, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-ORIGEN

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.ESTATUS,
                                    CLS_MappingNamesBook.Article69BBookMapping.ESTATUS, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-ESTATUS

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.ESTATUS_SAT,
                                    CLS_MappingNamesBook.Article69BBookMapping.ESTATUS_SAT, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-ESTATUS_SAT

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.TIPO_OPERACION,
                                    CLS_MappingNamesBook.Article69BBookMapping.TIPO_OPERACION, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-TIPO_OPERACION

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.MOVIMIENTOS_PARC,
                                    CLS_MappingNamesBook.Article69BBookMapping.MOVIMIENTOS_PARC, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-MOVIMIENTOS_PARC

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.USUARIO_CAPTURA,
                                    CLS_MappingNamesBook.Article69BBookMapping.USUARIO_CAPTURA, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-USUARIO_CAPTURA

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_CAPTURA,
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_CAPTURA, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-FECHA_CAPTURA

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.NUMERO_VERIFICACION,
                                    CLS_MappingNamesBook.Article69BBookMapping.NUMERO_VERIFICACION, 
                                    CLS_eBookConstant.TemplateField_TypeDecimal, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-NUMERO_VERIFICACION

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.FACTOR_CAMBIO,
                                    CLS_MappingNamesBook.Article69BBookMapping.FACTOR_CAMBIO,
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-FACTOR_CAMBIO

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_FACTOR_CAMBIO,
                                    CLS_MappingNamesBook.Article69BBookMapping.FECHA_FACTOR_CAMBIO, 
                                    CLS_eBookConstant.TemplateField_TypeMemo, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-FECHA_FACTOR_CAMBIO

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.IMPORTE_ORIGEN,
                                    CLS_MappingNamesBook.Article69BBookMapping.IMPORTE_ORIGEN, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-IMPORTE_ORIGEN

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.DESCRIPCION,
                                    CLS_MappingNamesBook.Article69BBookMapping.DESCRIPCION, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-DESCRIPCION

                String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                    CLS_MappingNamesBook.Article69BBookMapping.SITUACION,
                                    CLS_MappingNamesBook.Article69BBookMapping.SITUACION, 
                                    CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.DATase_Null,
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    CLS_eBookConstant.UNFALSE, 
                                    "", CLS_eBookConstant.TemplateLogigTrue),    //numero_movimientos-SITUACION
            };

            // Layout state for the loop: fields are stacked vertically in a single column, with a
            // vertical step of 20 and a horizontal step of 5.
            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            CLS_Template_Fields _NextItem;
            string[] _field;
            string _field_type;
            // Y starts at 5 and X at 0. Both grow before the first field is placed, so neither
            // starting value is ever assigned to a field.
            int _IntCoordY = 5, _IntCoordX = 0;
            int _YMargin = 20;
            int _XMargin = 5;

            // The list order becomes both the on-screen order and the tab order, so inserting an
            // entry shifts every later field down by 20 and its tab index by 5.
            foreach (string _field_string in _ListFields)
            {
                _NextItem = new CLS_Template_Fields();
                // Splitting on commas means no value in a descriptor may contain a comma;
                // otherwise every later index shifts and the wrong attribute is read. A descriptor
                // also needs all 12 parts, because indexes up to 11 are read without a length
                // check.
                _field = _field_string.Split(',');

                // Running totals: the first field gets Y 25 and tab index 5, the second Y 45 and
                // tab index 10, and the nth Y 5 + 20n and tab index 5n, so the 28th fixed field
                // sits at Y 565 with tab index 140.
                _IntCoordY = _IntCoordY + _YMargin;
                _IntCoordX = _IntCoordX + _XMargin;

                // Coord_X is the constant margin of 5, not the running X total; that total is used
                // only as the tab index.
                _NextItem.Coord_X = _XMargin;
                _NextItem.Coord_Y = _IntCoordY;
                _NextItem.TabIndex = _IntCoordX;

                // Flags are true only when the text equals UNTRUE; any other text, UNFALSE
                // included, gives false.
                _NextItem.Hide = _field[4] == CLS_eBookConstant.UNTRUE;
                _NextItem.isMandatory = _field[5] == CLS_eBookConstant.UNTRUE;

                // Name and description come from separate positions, even though every descriptor
                // built in this class puts the same value in both.
                _NextItem.FieldName = _field[0];
                _NextItem.Description = _field[1];

                _field_type = _field[2];

                // Maps the descriptor's type code to the book's field-type value. A code that
                // matches none of the six cases leaves FieldType at whatever CLS_Template_Fields
                // starts with.
                switch (_field_type)
                {
                    case CLS_eBookConstant.TemplateField_TypeString:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_TEXT_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeInt:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_NUM_TYPE;
                        break;
                    // Boolean fields also get an empty Letter.
                    case CLS_eBookConstant.TemplateField_TypeBool:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_BOOL_TYPE;
                        _NextItem.Letter = string.Empty;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeMemo:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_MEMO_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeFecha:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_DATE_TYPE;
                        break;
                    // Decimal fields store the descriptor's type code itself as FieldType, rather
                    // than an Article69BBookMapping constant like the other five cases.
                    case CLS_eBookConstant.TemplateField_TypeDecimal:
                        _NextItem.FieldType = CLS_eBookConstant.TemplateField_TypeDecimal;
                        break;
                }

                //Optional attributes
                if (_field[3] != CLS_eBookConstant.DATase_Null)
                    _NextItem.Length = Convert.ToInt32(_field[3]);

                // As with the length check just above, BaseField is parsed only when index 6
                // differs from the null marker; otherwise it is not assigned.
                if (_field[6] != CLS_eBookConstant.DATase_Null)
                    _NextItem.BaseField = Convert.ToInt32(_field[6]);

                // Multiline comes from index 7 and the e-mail flag from index 9; both are false
                // for every fixed entry.
                _NextItem.MultiLine = (_field[7] == CLS_eBookConstant.UNTRUE);
                _NextItem.IsEmail = (_field[9] == CLS_eBookConstant.UNTRUE);

                // Width clamps the length to the range 112 to 500: a length of 80 gives 112, 300
                // gives 300 and 800 gives 500.
                _NextItem.Width = Convert.ToInt32(_field[3]) > 112 ?
                                    (Convert.ToInt32(_field[3]) > 500) ?
                                        500 : Convert.ToInt32(_field[3]) :
                                        112;

                // Read-only comes from index 8, and the default value from index 10 as raw text,
                // which is the empty string for every fixed entry.
                _NextItem.Read_Only = (_field[8] == CLS_eBookConstant.UNTRUE);
                _NextItem.DefaultValue = _field[10];

                // Section logic: TemplateLogigTrue gives section 'E' and TemplateLogigFalse gives
                // 'D', and both set ActualizaChecka. Any other value leaves both properties
                // unassigned. Every fixed entry uses TemplateLogigTrue, so all 28 fields land in
                // section 'E'.
                if (_field[11] == CLS_eBookConstant.TemplateLogigTrue)
                {
                    _NextItem.SectionType = 'E';
                    _NextItem.ActualizaChecka = true;
                }
                else if (_field[11] == CLS_eBookConstant.TemplateLogigFalse)
                {
                    _NextItem.SectionType = 'D';
                    _NextItem.ActualizaChecka = true;
                }
                
                // One field is added per descriptor, in the order of the list.
                _FieldCollection.Add(_NextItem);
            }

            // A new collection is built on every call; nothing is cached between calls.
            return _FieldCollection;
        }

        /// <summary>
        /// Method to obtain the structure dynamically of the template according to the declared methodolody and xml structure.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructureDinamic()
        {
            // Builds the field list from the rows of an XML file instead of constants, then lays
            // the fields out with the same parsing loop as GetFieldCollectionStructure. As a side
            // effect it may replace TemplateVersionDinamic, which GetBookStructure reads right
            // after calling this method.
            CLS_Template_Fields _NextItem;
            string[] _field;
            string _field_type;

            // The list starts empty and grows only through the row checks below, so a file without
            // usable rows yields a collection with no fields.
            List<string> _ListFields = new List<string>();

            // The download directory comes from the general configuration business layer; the file
            // name Bancos.xml is joined to it with a backslash.
            CLS_ConfiguracionLNBAL _ObjBAL = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo _Config = _ObjBAL.GetGeneralConfigInfo();

            DataSet _DatosSetSATXML = new DataSet();
            // ReadXml loads both the field table and the optional version table from the same
            // file. A missing file makes ReadXml throw, and there is no catch in this method, so
            // the exception reaches GetBookStructure's caller.
            _DatosSetSATXML.ReadXml(_Config.DirDescargaXML + "\\Bancos" + ".xml");

            // Everything below runs only when the file holds the Bancos59 table with at least one
            // row. Otherwise the list stays empty, the result has no fields, and
            // TemplateVersionDinamic keeps its previous value.
            if (_DatosSetSATXML != null && _DatosSetSATXML.Tables.Contains(CLS_MappingNamesBook.Bancos59BBookMapping.TABLE_NAME)
                    && _DatosSetSATXML.Tables[CLS_MappingNamesBook.Bancos59BBookMapping.TABLE_NAME].Rows.Count > 0)
            {
                // The version table is optional: without it, or with no rows in it, fields are
                // still built and only the version stays as it was.
                if (_DatosSetSATXML != null && _DatosSetSATXML.Tables.Contains(CLS_MappingNamesBook.Version.TABLE_NAME)
                            && _DatosSetSATXML.Tables[CLS_MappingNamesBook.Version.TABLE_NAME].Rows.Count > 0)
                {
                    // The version is taken from the first row of the version table and overwrites
                    // TemplateVersionDinamic on this instance. It persists for later calls on the
                    // same object until a later XML read replaces it.
                    TemplateVersionDinamic = _DatosSetSATXML.Tables[CLS_MappingNamesBook.Version.TABLE_NAME].Rows[0][CLS_MappingNamesBook.Version.VERSION_TABLE].ToString();
                }

                // Each row describes one column: COLUMNA holds the field name and COLUMNA_TIPO its
                // type.
                foreach (DataRow item in _DatosSetSATXML.Tables[CLS_MappingNamesBook.Bancos59BBookMapping.TABLE_NAME].Rows)
                {
                    // Rows whose upper-cased column name equals one of these eleven excluded names
                    // add no field. Only the XML value is upper-cased, so an exclusion matches
                    // only if its constant is written in upper case.
                    if (item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_RFC && item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_NOMBREBANCO &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_ID &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_DESCRIPCIONCOMPETENCIA &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_CODIGOINSTITUCIÓN &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_NOMBREINSTITUCIÓN &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_NÚMEROOFICIO &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_UNIDADADMINISTRATIVA &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_FECHAOPERACION &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_NOMBRECONTRIBUYENTE &&
                                            item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString().ToUpper() != CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_FECHANOTIFICACIÓNPUV)
                    {
                        // Text columns are the only kind whose mandatory flag is read.
                        // COLUMNA_MANDATORIO equal to COLUMNA_S after upper-casing puts UNTRUE at
                        // index 5, so a text row marked that way becomes a mandatory string field.
                        if (item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_TIPO].ToString().ToUpper() == CLS_MappingNamesBook.Article69BBookMapping.FIELD_TEXT_TYPE)
                        {
                            // The column name fills both name and description. It must not contain
                            // a comma, or the later split misreads the descriptor.
                            _ListFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               CLS_eBookConstant.TemplateField_TypeString, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE,
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_MANDATORIO].ToString().ToUpper() == CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_S ? CLS_eBookConstant.UNTRUE : CLS_eBookConstant.UNFALSE,
                                                               CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, "", CLS_eBookConstant.TemplateLogigTrue));
                        }
                        // Memo, decimal and boolean columns are optional regardless of what the
                        // mandatory column says.
                        if (item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_TIPO].ToString().ToUpper() == CLS_MappingNamesBook.Article69BBookMapping.FIELD_MEMO_TYPE)
                        {
                            _ListFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               CLS_eBookConstant.TemplateField_TypeMemo, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, "", CLS_eBookConstant.TemplateLogigTrue));
                        }
                        // Decimal is recognised by a Bancos59 constant, while the text, memo and
                        // bool checks compare against Article69BBookMapping constants.
                        if (item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_TIPO].ToString().ToUpper() == CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_TIPO_DECIMAL)
                        {
                            _ListFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               CLS_eBookConstant.TemplateField_TypeDecimal, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, "", CLS_eBookConstant.TemplateLogigTrue));
                        }
                        // A row whose type matches none of the four checks adds nothing, so
                        // unknown types are dropped silently and no field appears for them.
                        if (item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA_TIPO].ToString().ToUpper() == CLS_MappingNamesBook.Article69BBookMapping.FIELD_BOOL_TYPE)
                        {
                            _ListFields.Add(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               item[CLS_MappingNamesBook.Bancos59BBookMapping.COLUMNA].ToString(),
                                                               CLS_eBookConstant.TemplateField_TypeBool, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.DATase_Null,
                                                               CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, CLS_eBookConstant.UNFALSE, "", CLS_eBookConstant.TemplateLogigTrue));
                        }
                    }
                }
            }

            // From here the layout and parsing follow GetFieldCollectionStructure step for step: Y
            // goes 25, 45, 65 and so on, tab index goes 5, 10, 15, and X stays fixed at 5.
            int _YMargin = 20;
            int _XMargin = 5;

            int _IntCoordY = 5, _IntCoordX = 0;

            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            // Fields follow the row order of the XML table, with excluded and unmatched rows
            // skipped.
            foreach (string _field_string in _ListFields)
            {
                _NextItem = new CLS_Template_Fields();
                // The same rule on commas and the 12-part layout applies as in the fixed builder.
                _field = _field_string.Split(',');

                _IntCoordY = _IntCoordY + _YMargin;
                _IntCoordX = _IntCoordX + _XMargin;

                // The constant margin again, not the running total, is used as X.
                _NextItem.Coord_X = _XMargin;
                _NextItem.Coord_Y = _IntCoordY;
                _NextItem.TabIndex = _IntCoordX;

                // Hidden is UNFALSE in every descriptor built above; mandatory can be UNTRUE only
                // for text rows.
                _NextItem.Hide = _field[4] == CLS_eBookConstant.UNTRUE;
                _NextItem.isMandatory = _field[5] == CLS_eBookConstant.UNTRUE;

                _NextItem.FieldName = _field[0];
                _NextItem.Description = _field[1];

                _field_type = _field[2];

                // The XML path produces only string, memo, decimal and bool codes, so the int and
                // date cases are not reached here.
                switch (_field_type)
                {
                    case CLS_eBookConstant.TemplateField_TypeString:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_TEXT_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeInt:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_NUM_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeBool:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_BOOL_TYPE;
                        _NextItem.Letter = string.Empty;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeMemo:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_MEMO_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeFecha:
                        _NextItem.FieldType = CLS_MappingNamesBook.Article69BBookMapping.FIELD_DATE_TYPE;
                        break;
                    case CLS_eBookConstant.TemplateField_TypeDecimal:
                        _NextItem.FieldType = CLS_eBookConstant.TemplateField_TypeDecimal;
                        break;
                }

                //Optional attributes
                if (_field[3] != CLS_eBookConstant.DATase_Null)
                    _NextItem.Length = Convert.ToInt32(_field[3]);

                // The base field is parsed only when it differs from the null marker, as in the
                // fixed builder.
                if (_field[6] != CLS_eBookConstant.DATase_Null)
                    _NextItem.BaseField = Convert.ToInt32(_field[6]);

                _NextItem.MultiLine = (_field[7] == CLS_eBookConstant.UNTRUE);
                _NextItem.IsEmail = (_field[9] == CLS_eBookConstant.UNTRUE);

                // Same clamp as in the fixed builder: values under 112 become 112 and values over
                // 500 become 500.
                _NextItem.Width = Convert.ToInt32(_field[3]) > 112 ?
                                    (Convert.ToInt32(_field[3]) > 500) ?
                                        500 : Convert.ToInt32(_field[3]) :
                                        112;

                _NextItem.Read_Only = (_field[8] == CLS_eBookConstant.UNTRUE);
                _NextItem.DefaultValue = _field[10];
                // Every XML-built descriptor carries TemplateLogigTrue, so each field here gets
                // section 'E' and ActualizaChecka.
                if (_field[11] == CLS_eBookConstant.TemplateLogigTrue)
                {
                    _NextItem.SectionType = 'E';
                    _NextItem.ActualizaChecka = true;
                }
                else if (_field[11] == CLS_eBookConstant.TemplateLogigFalse)
                {
                    _NextItem.SectionType = 'D';
                    _NextItem.ActualizaChecka = true;
                }

                _FieldCollection.Add(_NextItem);
            }

            // An empty collection comes back when the file has no usable rows.
            return _FieldCollection;
        }

        /// <summary>
        /// Assembles the book description handed to CLS_BookStructure. It combines book info for
        /// BookName with a template whose fields and version both follow CHK.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // An empty string is passed as the third CLS_BookStructure argument, while the
            // AssemblyName parameter goes first.
            string _AssemblyName = "";

            // Both folio counters start at 1, the status is Active, and the last user is the login
            // held in the global user object at the time of the call. Name, description and header
            // table all use BookName.
            CLS_BookInfo _BookInfo = new CLS_BookInfo()
            {
                ActualFolio = 1,
                InitialFolio = 1,
                LastUser = LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login,
                Name = BookName,
                Description = BookName,
                HeaderTableName = BookName,
                Status = CLS_BookInfo.eStatus.Active
            };

            // Initializer assignments run in written order, so Fields is computed before Version
            // is read. On the XML path GetFieldCollectionStructureDinamic can update
            // TemplateVersionDinamic first, and Version then picks up the new value; swapping the
            // two lines would report the version left by the previous call.
            CLS_Template _Template = new CLS_Template()
            {
                Description = BookName,
                Fields = (_CHK) ? GetFieldCollectionStructure() : GetFieldCollectionStructureDinamic(),
                Version = (_CHK) ? TemplateVersion : TemplateVersionDinamic
            };

            // Each call builds new info and template objects, and with CHK false it also rereads
            // the XML file, so repeated calls reflect changes to that file.
            return new CLS_BookStructure(AssemblyName, _BookInfo, _AssemblyName, _Template);
        }
        #endregion

        #region Classes

        /// <summary>
        /// Struct that contains the name of the email templates.
        /// </summary>
        public struct EmailTemplateNames
        {
            /// <summary>
            /// Name of the email template of the information mailing for listas negras
            /// </summary>
            public const string EnvioCorreoListaNegra = "EnvioCorreoArt69B";
        }

        #endregion
    }
}
