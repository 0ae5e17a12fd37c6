/*
 * Business logic for the "RFCArticulo69" book. Most public methods pass their arguments unchanged
 * to one CLS_Articulo69DAL instance and return its DataTable or count, so a ConnectionString set
 * here reaches that data object. The class also builds HTML bodies for verification emails and
 * saves them as named templates through CLS_EmailTemplate, either only creating them or also
 * overwriting the body, depending on the method. It defines empty DataTable schemas for result
 * grids. It builds the book template's field collection either from a fixed list or from a
 * TemplateStructure.xml file in the configured download directory. GetBookStructure combines
 * these, with the CHK flag choosing the field source and the template version, so CHK must be set
 * before that call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Sits between callers and CLS_Articulo69DAL, adding email-template setup, grid schemas and
    /// book/template construction on top of the plain data calls.
    /// </summary>
    public class CLS_Articulo69BAL
    {
        /// <summary>
        /// Serves as the book's Name and HeaderTableName and as the template Description in
        /// GetBookStructure.
        /// </summary>
        public const string BookName = "RFCArticulo69";
        /// <summary>
        /// Template version reported by GetBookStructure when CHK is true, which is when the fixed
        /// field list is used.
        /// </summary>
        public const string TemplateVersion = "4.2.2.2";
        /// <summary>
        /// Instance copy of the version used when CHK is false. GetFieldCollectionStructureDinamic
        /// replaces it with the value read from the XML version table, if that table has rows;
        /// otherwise it keeps its current value.
        /// </summary>
        public string TemplateVersionDinamic = "4.2.2.2";
        /// <summary>
        /// Backing flag for CHK. It starts false, so GetBookStructure takes the XML-driven field
        /// path unless a caller sets CHK to true.
        /// </summary>
        bool chk = false;
        /// <summary>
        /// The one data-layer object behind every delegating method and the ConnectionString
        /// property, so all of those calls share its connection settings.
        /// </summary>
        CLS_Articulo69DAL _BusinessObject = new CLS_Articulo69DAL();
        DataTable DtResults = new DataTable();
        DataTable DtResults1 = new DataTable();
        DataSet DSResults = new DataSet();
        DataTable _tablaT2 = new DataTable();
        DataSet ds = new DataSet();
        DataSet dSet1 = new DataSet("Articulo69");

        /// <summary>
        /// Reads and writes the connection string stored on the data-layer object; nothing is kept
        /// on this class itself.
        /// </summary>
        public string ConnectionString { get { return _BusinessObject.ConnectionString; } set { _BusinessObject.ConnectionString = value; } }
        string LastRFC = string.Empty;
        string ArticleCode = string.Empty;

        /// <summary>
        /// Chooses between the fixed field list (true) and the XML-driven list (false) when
        /// GetBookStructure builds the template.
        /// </summary>
        public bool CHK { get => chk; set => chk = value; }

        /// <summary>
        /// Returns the data layer's table for the given origin type, using the caller's open
        /// SqlConnection.
        /// </summary>
        public DataTable GetSuppliersOrClient(CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            return _BusinessObject.GetSuppliersOrClient(Origen, Connection);
        }

        /// <summary>
        /// Same as the method above, but with no origin argument; the data layer decides which rows
        /// to return.
        /// </summary>
        public DataTable GetSuppliersAndClient(SqlConnection Connection)
        {
            return _BusinessObject.GetSuppliersAndClient(Connection);
        }

        /// <summary>
        /// Individual-grid load for one origin and load type, taken directly from the data layer.
        /// </summary>
        public DataTable LoadGridIndidualA69(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, SqlConnection Connection)
        {
            return _BusinessObject.LoadGridIndidualA69(Origen, Verificacion, Connection);
        }

        /// <summary>
        /// Totals counterpart of LoadGridIndidualA69, with the same arguments passed through.
        /// </summary>
        public DataTable LoadGridIndidualA69Total(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificacion, SqlConnection Connection)
        {
            return _BusinessObject.LoadGridIndidualA69Total(Origen, Verificacion, Connection);
        }

        /// <summary>
        /// General-grid load, which takes a verification type in addition to the load type and
        /// origin.
        /// </summary>
        public DataTable LoadGridGeneralA69(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            return _BusinessObject.LoadGridGeneralA69(Verificar, TipoVerificacion, Origen, Connection);
        }

        /// <summary>
        /// Totals variant of the general grid. The arguments are forwarded in the same order they
        /// arrive.
        /// </summary>
        public DataTable LoadGridGeneralA69Total(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            return _BusinessObject.LoadGridGeneralA69Total(Verificar, TipoVerificacion, Origen, Connection);
        }
        /// <summary>
        /// A further totals variant of the general grid, with identical arguments, served by its
        /// own data-layer method.
        /// </summary>
        public DataTable LoadGridGeneralA69TotalAV(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            return _BusinessObject.LoadGridGeneralA69TotalAV(Verificar, TipoVerificacion, Origen, Connection);
        }
        /// <summary>
        /// Forwards the flag to the data layer, which handles the default procedures; this class
        /// adds nothing.
        /// </summary>
        public void VerifyDefaultProceduresA69(bool FromCHK)
        {
            _BusinessObject.VerifyDefaultProceduresA69(FromCHK);
        }

        /// <summary>
        /// Inserts the book through the data layer for the given origin and user name, and returns
        /// whatever table the data layer yields.
        /// </summary>
        public DataTable InsertBookA69(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            return _BusinessObject.InsertBookA69(Origen, Usuario, Connection);
        }

        /// <summary>
        /// Builds the full HTML body for the Article 69 verification email by appending fixed
        /// paragraphs in order. A failure anywhere is rethrown as a new Exception whose message is
        /// a Spanish prefix plus the original message; the original exception object is not
        /// attached.
        /// </summary>
        public string GetPlantillaArticulo69()
        {
            try
            {
                StringBuilder Plantilla = new StringBuilder("<p>AL CONTESTAR FAVOR DE ESCRIBIR EN EL ASUNTO O SUBJECT DE SU CORREO: RFC, TRANSACCIONES, SWIFT u OTRAS CUENTAS.<br />EN CASO DE REQUERIR PARTIDAS ESPECIFICAS, SOLICITE A CUENTAS@EMPRESA.EXAMPLE RELACION DE PARTIDAS INDIVIDUALES</p>");
                // The parameterless AppendLine only adds a line break after the opening paragraph,
                // separating it from the date line.
                Plantilla.AppendLine();
                Plantilla.AppendLine("<p>Fecha: </p>");
                Plantilla.AppendLine("<p> En seguimiento a lo establecido en los Artículos 69 y 69 BIS, tercer parrafo del Código Fiscal de la Federación, donde deberan dar respuesta antes de los 20 dias naturales siguientes a que surta efectos la notificación, a los requerimientos de la autoridad fiscal en los que conste la indicación de contar o no con la infraestructura, capacidad de activos, personal, equipo o intermediarios. </p>");
                // The $ prefix has no placeholders in these strings, so each one is a plain
                // literal. The shared inline style indents this heading and its lettered items.
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><b><u>Desde ya hago de su conocimiento que si almacenan Información Fiscal en servidor terceros (en la nube), deben incluir los siguientes datos:<br /></u></b></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>a) Nombre del Proveedor</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>b) Proveedor de Servidores de Correo (ej. proofpoint, ESET, symantec, symbiance, website welcome)</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>c) Tipo de Información almacenado en los servidores de terceros (ej.  respaldo de buzón de correo)</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>d) Tipo de servicio contratado (ej. IaaS, PaaS, SaaS, HaaS, etc)</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>e) Nombre del país donde se encuentran los servidores de Información Fiscal</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>f) Dirección de Las instalaciones donde se almacena la Información Fiscal</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>g) Si cuenta con capacidad de Activos, personal o intermediarios <br /><br /></p>");                
                // Starts the second, numbered block of questions. These paragraphs use only the
                // line-height style and no indent.
                Plantilla.AppendLine($"<p style='line-height:20%;'><b><u>Sin perjuicio de lo anterior, también confirmen lo siguiente: (si la respuesta es afirmativa debe de entregar documentación soporte)</u></b></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><span lang='ES-MX'>2.- Tienen a lo menos un activo (persona física o negocio) dentro del territorio nacional.</span></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><span lang='ES-MX'>3.- Cuentan con personal (Trabajador, socio o accionista) que les prestan el servicio de forma habitual.</span></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><span lang='ES-MX'>4.- Tienen intermediarios (terceros como agentes coordinadores o personas físicas) que presten el servicio de forma habitual.</span></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><span lang='ES-MX'>5.- Tienen infraestructura (instalaciones subsidiarias, suscursales, locales, bodegas o centros de acopios).</span></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><span lang='ES-MX'>6.- Tienen en su poder equipos de informática como medio para prestar el servicio.</span></p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'><b>Tiene en su poder contratos, cartas, correos y pedidos de compra que lo respalden o su puedan clasificar como prueba mínima.</b><br /></p>");
                // Indented heading that introduces a second lettered list, which begins at b).
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><b><u>Notar que con la simple presentación de la Solicitud de Opinión de Cumplimiento de Obligaciones Fiscales se refutara la presunción de no contar con lo necesario para prestar el servicio o vender el bien.<br /></u></b></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><span lang='ES-MX'>b) Encontrarse al corriente en el cumplimiento de las obligaciones fiscales.</span></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><span lang='ES-MX'>c) Realizar La Conexión Tradicional.</span></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>d) RFC de sus proveedores de correo o Internet autorizados.</p>");
                // The numbered questions after the lettered list continue at 8 and run to 10.
                Plantilla.AppendLine($"<p style='line-height:20%;'>8.- Indiquen si publican en su portal de SAT los contribuyentes ocultos que han sido identificados sus bienes y/o servicios</p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'>9.- Cuenta con su CIEC, indique sin revelarnos su contraseña si puede completar la Declaración Anual</p>");
                Plantilla.AppendLine($"<p style='line-height:20%;'>10.- Indique si tiene cuenta corriente activa y cuando fue la ultima que utilizo</p>");
                
                // The result ends with a line break, because every paragraph after the first was
                // added with AppendLine.
                return Plantilla.ToString();
            }
            catch (Exception EX)
            {
                throw new Exception("Ocurrió un error al cargar la plantilla XML. " + EX.Message);
            }
        }
        /// <summary>
        /// Shorter variant of the verification body used for the NewRFC template. It has the same
        /// opening three paragraphs and indented heading, followed by four numbered questions in
        /// place of the lettered and numbered blocks. Errors are wrapped the same way as in
        /// GetPlantillaArticulo69.
        /// </summary>
        public string GetPlantillaArticulo69NewRFC()
        {
            try
            {
                StringBuilder Plantilla = new StringBuilder("<p>AL CONTESTAR FAVOR DE ESCRIBIR EN EL ASUNTO O SUBJECT DE SU CORREO: RFC, TRANSACCIONES, SWIFT u OTRAS CUENTAS.<br />EN CASO DE REQUERIR PARTIDAS ESPECIFICAS, SOLICITE A CUENTAS@EMPRESA.EXAMPLE RELACION DE PARTIDAS INDIVIDUALES</p>");
                Plantilla.AppendLine();
                Plantilla.AppendLine("<p>Fecha: </p>");
                Plantilla.AppendLine("<p> En seguimiento a lo establecido en los Artículos 69 y 69 BIS, tercer parrafo del Código Fiscal de la Federación, donde deberan dar respuesta antes de los 20 dias naturales siguientes a que surta efectos la notificación, a los requerimientos de la autoridad fiscal en los que conste la indicación de contar o no con la infraestructura, capacidad de activos, personal, equipo o intermediarios. </p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><b><u>Desde ya hago de su conocimiento que si almacenan Información Fiscal en servidor terceros (en la nube), deben incluir los siguientes datos:<br /></u></b></p>");
                
                // The numbering here starts at 2 and runs to 5. Each item carries the indented
                // style that the full template uses for its lettered items.
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><span lang='ES-MX'>2.- Cuentan con personal (Trabajador, socio o accionista) que les prestan el servicio de forma habitual.</span></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'><span lang='ES-MX'>3.- Tienen infraestructura (instalaciones subsidiarias, suscursales, locales, bodegas o centros de acopios).</span></p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>4.- Comprueben que están dados de alta en el Registro Federal de Contribuyentes</p>");
                Plantilla.AppendLine($"<p style='margin-left:40.0pt;text-indent:-18.0pt;line-height:20%;'>5.- Tienen Opinion de Cumplimiento Positiva y en caso que la respuesta sea negativa indiquen las Obligaciones Incumplidas indicando por que nos no nos la puede otorgar (ej. faltan declaraciones del ejercicio, no hay contabilidad, no tiene RFC Activo)</p>");
                
                // The result is built fresh on every call, so edits to these strings reach new
                // templates through MailTemplateVerificationArticle69NewRFC.
                return Plantilla.ToString();
            }
            catch (Exception EX)
            {
                throw new Exception("Ocurrió un error al cargar la plantilla XML. " + EX.Message);
            }
        }

        public DataTable GetListaRFCSucursales(string ConexionSucursales, string Empresa, string Division, CLS_Enums_Info.OriginType OriginType, string DivisionOrigen)
        {
            return _BusinessObject.GetRFCSListaNegra(ConexionSucursales, Empresa, Division, OriginType, DivisionOrigen);
        }

        public DataTable LoadConcentradoXDivisionA69(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.OriginType OriginType, string Division, string DivisionOrigen, string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection)
        {
            return _BusinessObject.LoadConcentradoXDivisionA69(TotalFacturas, Modulo, OriginType, Division, DivisionOrigen, Empresa, Detalles, Connection);
        }

        public DataTable GetReportConcentratedHeader69(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, string Division, string DivisionOrigen, string Empresa, string Connection)
        {
            return _BusinessObject.GetReportConcentratedHeader69(RFC, CurrentArticle, Origin, Division, DivisionOrigen, Empresa, Connection);
        }

        public DataTable GetReportConcentratedDetails69(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.InvoicesModule Module, string Connection)
        {
            return _BusinessObject.GetReportConcentratedDetails69(RFC, CurrentArticle, Origin, Module, Connection);
        }

        /// <summary>
        /// Makes sure the blacklist email template exists, under the name held in
        /// EmailTemplateNames. It only creates the template when the lookup returns null. An
        /// existing template is left exactly as stored.
        /// </summary>
        public void MailTemplateArt69()
        {
            try
            {
                CLS_EmailTemplate EmailTemplate = new CLS_EmailTemplate();
                // A null result is the only signal this method uses to decide that the template
                // must be created.
                CLS_EmailTemplateInfo EmailTemplateInfo = EmailTemplate.GetEmailTemplate(EmailTemplateNames.EnvioCorreoListaNegra);
                if (EmailTemplateInfo == null)
                {
                    // A new template gets a fixed sender, display name, subject and a short HTML
                    // body, and is saved immediately.
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = EmailTemplateNames.EnvioCorreoListaNegra;
                    EmailTemplateInfo.EmailSender = "sistema@empresa.example";
                    EmailTemplateInfo.DisplayName = "[Artículo 69]";
                    EmailTemplateInfo.Subject = "[Artículo 69 BIS]";
                    // The body combines HTML tags with \r\n line breaks, so it is meant to be
                    // shown as HTML.
                    EmailTemplateInfo.Body = "<p align='center' style='color:#33CC66;'><strong>Petición de información a RFC(s) en listado de Artículo 69 BIS del Código Fiscal de la Federación</strong></p>\r\n<p align='center' style='color:#33CC66;'>--</p>\r\n\r\nTenga Excelente día: <br><br>Favor de Enviar petición de información a la siguiente lista de RFC(s) en apego a leyes y contratos para soporte en la revision realizada por el S.A.T.";
                    EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in the lookup or the save, surfaces as one Exception that
                // keeps only the original message.
                throw new Exception(string.Format("Error al actualizar plantilla de correo. Art. 69 BIS. Error: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Keeps the Article 69 verification template in line with GetPlantillaArticulo69. A
        /// missing template is created with fixed sender, display name and subject. An existing one
        /// has its Body replaced and is saved again, while its other stored fields stay as they
        /// were. So every call overwrites any edits made to the stored body.
        /// </summary>
        public void MailTemplateVerificationArticle69()
        {
            try
            {
                CLS_EmailTemplate EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo EmailTemplateInfo = EmailTemplate.GetEmailTemplate(CLS_Articulo69BAL.EnvioVerificacionA69);
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = CLS_Articulo69BAL.EnvioVerificacionA69;
                    EmailTemplateInfo.EmailSender = "sistema@empresa.example";
                    EmailTemplateInfo.DisplayName = "[Artículo 69]";
                    EmailTemplateInfo.Subject = "VERIFICACION ARTÍCULO - 69 CFF";
                    // The body comes from the generator method at call time, so the stored
                    // template matches the current code.
                    EmailTemplateInfo.Body = GetPlantillaArticulo69();
                    EmailTemplate.Save(EmailTemplateInfo);
                }
                else
                {
                    // This branch runs when the template already exists. Only the body is
                    // refreshed, and sender, subject and display name are left untouched.
                    EmailTemplateInfo.Body = GetPlantillaArticulo69();
                    EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error al actualizar plantilla de correo. Art. 69 BIS. Error: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Creates the NewRFC verification template from GetPlantillaArticulo69NewRFC, but only if
        /// none exists. Unlike MailTemplateVerificationArticle69, an existing template keeps its
        /// stored body.
        /// </summary>
        public void MailTemplateVerificationArticle69NewRFC()
        {
            try
            {
                CLS_EmailTemplate EmailTemplate = new CLS_EmailTemplate();
                CLS_EmailTemplateInfo EmailTemplateInfo = EmailTemplate.GetEmailTemplate(CLS_Articulo69BAL.EnvioVerificacionA69NewRFC);
                if (EmailTemplateInfo == null)
                {
                    EmailTemplateInfo = new CLS_EmailTemplateInfo();
                    EmailTemplateInfo.Name = CLS_Articulo69BAL.EnvioVerificacionA69NewRFC;
                    EmailTemplateInfo.EmailSender = "sistema@empresa.example";
                    EmailTemplateInfo.DisplayName = "[Artículo 69]";
                    EmailTemplateInfo.Subject = "VERIFICACION ARTÍCULO - 69 CFF";
                    // This is the only place the NewRFC body is written, so changes to its
                    // generator reach only templates that are created after the change.
                    EmailTemplateInfo.Body = GetPlantillaArticulo69NewRFC();
                    EmailTemplate.Save(EmailTemplateInfo);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error al actualizar plantilla de correo. Art. 69 BIS. Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns a new, empty table with the twelve invoice columns and their CLR types. The
        /// collection initializer calls Columns.Add(name, type) for each pair, so every call yields
        /// an independent table named "Articulo69".
        /// </summary>
        public DataTable CreateDefaultResultTableStructureRelatedInvoices()
        {
            return new DataTable("Articulo69")
            {
                Columns =
                {
                    { "EC", typeof(short) },
                    { "Folio", typeof(string) },
                    { "TipoC", typeof(string) },
                    { "FolioF", typeof(string) },
                    { "UUID", typeof(string) },
                    { "EstatusSAT", typeof(string) },
                    { "Total", typeof(decimal) },
                    { "Liberado", typeof(decimal) },
                    { "Abonado", typeof(decimal) },
                    { "Retenido", typeof(decimal) },
                    { "Diferencia", typeof(decimal) },
                    { "EnListaNegra", typeof(bool) }
                }
            };
        }
        /// <summary>
        /// Empty schema with fifteen columns for the Article 69 supplier grid, starting with a bool
        /// selection column and a long supplier key.
        /// </summary>
        public DataTable CreateDefaultResultTableStructureArticulo69()
        {
            return new DataTable("Articulo69")
            {
                Columns =
                {
                    { "funcionCheck", typeof(bool) },
                    { "Proveedor", typeof(long) },
                    { "Nombre", typeof(string) },
                    { "RFC", typeof(string) },
                    { "Nevado", typeof(string) },
                    { "ProveedorSAT", typeof(bool) },
                    { "Contribuyente", typeof(string) },
                    { "CorreoElectronico", typeof(string) },
                    { "Estatus", typeof(string) },
                    { "EstatusVerificacion", typeof(string) },
                    { "Pais", typeof(string) },
                    { "RazonSocial", typeof(string) },
                    { "RepresentanteLegal", typeof(string) },
                    { "Email", typeof(string) },
                    { "Obligaciones", typeof(string) }
                }
            };
        }

        /// <summary>
        /// Twenty-one-column schema for the 69-B grid. Many column names match the previous schema
        /// but appear in a different order, so code that reads columns by position must use the
        /// matching schema.
        /// </summary>
        public DataTable CreateDefaultResultTableStructureArticulo69B()
        {
            return new DataTable("Articulo69")
            {
                Columns =
                {
                    { "funcionCheck", typeof(bool) },
                    { "Proveedor", typeof(long) },
                    { "Nombre", typeof(string) },
                    { "RFC", typeof(string) },
                    { "Nevado", typeof(string) },
                    { "Estatus", typeof(string) },
                    { "EstWeb", typeof(string) },
                    { "EstatusOficialSAT", typeof(string) },
                    { "fechaCarga", typeof(string) },
                    { "supuesto", typeof(string) },
                    { "categoria", typeof(string) },
                    { "Razon", typeof(string) },
                    { "Investigacion", typeof(string) },
                    { "Pais", typeof(string) },
                    { "RepresentanteLegal", typeof(string) },                        
                    { "Email", typeof(string) },
                    { "Obligaciones", typeof(string) },
                    { "Contribuyente", typeof(string) },
                    { "ProveedorSAT", typeof(bool) },
                    { "CorreoElectronico", typeof(string) },
                    { "RazonSocial", typeof(string) }
                }
            };
        }

        /// <summary>
        /// Returns the data layer's integer result directly.
        /// </summary>
        public int AlaterBook69()
        {
            return _BusinessObject.AlaterBook69();
        }

        /// <summary>
        /// Passes the list identifier and new status text through as strings and returns the data
        /// layer's integer result.
        /// </summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            return _BusinessObject.CambiarEstatusInvestigacion(ListaID, Estatus);
        }

        /// <summary>
        /// Loads the header and detail data for the given article type and module from the data
        /// layer.
        /// </summary>
        public DataTable LoadHeaderAndDetail(CLS_Enums_Info.ArticleType CurrentArticle, string Module, SqlConnection Connection)
        {
            return _BusinessObject.LoadHeaderAndDetail(CurrentArticle, Module, Connection);
        }

        /// <summary>
        /// Builds the fixed field collection used when CHK is true. Each list entry is one
        /// comma-separated record with twelve slots: field name, description, datatype code, length
        /// or validation code, hide flag, mandatory flag, base field, multiline flag, read-only
        /// flag, email flag, default value and section word. The loop below splits each record and
        /// turns it into a positioned CLS_Template_Fields.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure()
        {
            CLS_Template_Fields Field;
            // Slot values come from constants and are split on commas, so a constant that contains
            // a comma would shift every later slot of its record. Every entry sets the four
            // boolean flags to FALSE_WORD and the section to EMISOR_WORD. Some entries leave slot
            // 10 empty.
            List<string> list = new List<string>()
            {
                $"Nombre,Nombre,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Default},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"RFC,RFC,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{Validacion.Rfc},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Nevado,Nevado,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Default},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Contribuyente,Contribuyente,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Estatus,Estatus,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Default},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"EstatusVerificacion,EstatusVerificacion,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Medium},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Pais,Pais,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Medium},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"RazonSocial,RazonSocial,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"RepresentanteLegal,RepresentanteLegal,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Email,Email,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"Obligaciones,Obligaciones,{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Medium},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.ContribuyenteSAT},{CLS_TablasSistemaBAL.ViewFields.ContribuyenteSAT},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Medium},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.EstatusSAT},{CLS_TablasSistemaBAL.ViewFields.EstatusSAT},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.EstatusSAT},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.CorreoElectronico},{CLS_TablasSistemaBAL.ViewFields.CorreoElectronico},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.SituacionCFDI},{CLS_TablasSistemaBAL.ViewFields.SituacionCFDI},{CLS_TemplateDatatypes.Boolean_DATATYPE},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.RfcColumnAlias},{CLS_TablasSistemaBAL.ViewFields.RfcColumnAlias},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{Validacion.Rfc},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.SituacionVerificacion},{CLS_TablasSistemaBAL.ViewFields.SituacionVerificacion},{CLS_TemplateDatatypes.Money_DATATYPE},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.NacionalidadPais},{CLS_TablasSistemaBAL.ViewFields.NacionalidadPais},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Default},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.Correo},{CLS_TablasSistemaBAL.ViewFields.Correo},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Large},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}",
                $"{CLS_TablasSistemaBAL.ViewFields.StatusColumn},{CLS_TablasSistemaBAL.ViewFields.StatusColumn},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{CLS_TemplateDatatypes.Length_Default},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}"
            };

            // Instanciando la coleccion de controles
            CLS_Template_Field_Collection TemplateCollection = new CLS_Template_Field_Collection();

            // Layout counters. Y is raised by 20 and the tab index by 5 before each field is
            // placed, so the first field sits at Y 25 with tab 5 and the second at Y 45 with tab
            // 10.
            int PosY = 5;
            int TabIndex = 0;
            int MoveTabIndex = 5;

            foreach (string item in list)
            {
                Field = new CLS_Template_Fields();
                // Slots are read by position from here on, so each record must have exactly the
                // twelve-slot order described above.
                string[] arr = item.Split(',');

                PosY += 20;
                TabIndex += MoveTabIndex;

                Field.Coord_X = 5;
                Field.Coord_Y = PosY;
                Field.TabIndex = TabIndex;
                // Flag slots count as true only when they exactly equal TRUE_WORD; any other text,
                // including FALSE_WORD, gives false.
                Field.Hide = arr[4] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.isMandatory = arr[5] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.FieldName = arr[0];
                Field.Description = arr[1];
                // Maps the record's datatype code to the matching field-type constant. A code that
                // matches no case leaves FieldType at whatever the new field object starts with.
                switch (arr[2])
                {
                    case CLS_TemplateDatatypes.Alfanumeric_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Alfanumeric_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Date_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Date_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Numeric_DATATYPE:
                        Field.FieldType = CLS_TemplateDatatypes.Numeric_DATATYPE_FIELD;
                        // Numeric fields also have Letter cleared to an empty string, which no
                        // other type does.
                        Field.Letter = string.Empty;
                        break;
                    case CLS_TemplateDatatypes.Money_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Money_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Text_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Text_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Boolean_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Boolean_DATATYPE_FIELD; break;
                }
                // Length and BaseField are set only when their slot is not the None marker;
                // otherwise they keep their default values.
                if (arr[3] != CLS_TemplateDatatypes.None) Field.Length = Convert.ToInt32(arr[3]);
                if (arr[6] != CLS_TemplateDatatypes.None) Field.BaseField = Convert.ToInt32(arr[6]);

                Field.MultiLine = arr[7] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.IsEmail = arr[9] == CLS_TemplateDatatypes.TRUE_WORD;
                // Width is the slot-3 length clamped to the range 112–500. For example, a length
                // of 50 gives 112, 300 stays 300, and 800 gives 500.
                Field.Width = (Convert.ToInt32(arr[3]) > 112) ? (Convert.ToInt32(arr[3]) > 500 ? 500 : Convert.ToInt32(arr[3])) : 112;
                Field.Read_Only = arr[8] == CLS_TemplateDatatypes.TRUE_WORD;
                // Slot 10 is copied as raw text. Records with two adjacent commas there get an
                // empty default.
                Field.DefaultValue = arr[10];
                //Validamos la sección
                if (arr[11] == CLS_TemplateDatatypes.EMISOR_WORD) { Field.SectionType = 'E'; Field.ActualizaChecka = true; }
                else if (arr[11] == CLS_TemplateDatatypes.DETALLE_WORD) { Field.SectionType = 'D'; Field.ActualizaChecka = true; }

                // Fields are added in list order, which also sets their vertical and tab order.
                // The section check above turns EMISOR_WORD into SectionType 'E' and DETALLE_WORD
                // into 'D', each with ActualizaChecka true. A record with neither word gets no
                // section.
                TemplateCollection.Add(Field);
            }
            // The result holds one field per list entry, in list order.
            return TemplateCollection;
        }

        /// <summary>
        /// Builds the field collection from TemplateStructure.xml when CHK is false. The path is
        /// the configured DirDescargaXML with the file name appended directly, so the directory
        /// value must end with a separator. It excludes a fixed set of receptor columns, turns each
        /// remaining row of a supported type into a twelve-slot record, and lays those records out
        /// with the same loop as the fixed builder.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructureDinamic()
        {
            CLS_Template_Fields Field;

            CLS_Template_Field_Collection TemplateCollection = new CLS_Template_Field_Collection();

            List<string> list = new List<string>();

            CLS_ConfiguracionLNBAL _Conf = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo Conf = _Conf.GetGeneralConfigInfo();

            DataSet dsDatosConsStructure = new DataSet();
            // DataSet.ReadXml loads the file's tables and infers their schema, so the file has to
            // exist and be readable for the method to continue.
            dsDatosConsStructure.ReadXml(Conf.DirDescargaXML + "TemplateStructure.xml");

            // Without a non-empty general-data table, no records are built, the method returns an
            // empty collection, and TemplateVersionDinamic keeps its previous value.
            if (dsDatosConsStructure != null && dsDatosConsStructure.Tables.Contains(CLS_LayoutInternalReportBAL.ReportTables.TableDatosGenerales) && dsDatosConsStructure.Tables[CLS_LayoutInternalReportBAL.ReportTables.TableDatosGenerales].Rows.Count > 0)
            {
                if (dsDatosConsStructure != null && dsDatosConsStructure.Tables.Contains(CLS_LayoutInternalReportBAL.ReportTables.TableVersionStructure) && dsDatosConsStructure.Tables[CLS_LayoutInternalReportBAL.ReportTables.TableVersionStructure].Rows.Count > 0)
                {
                    // The version is taken from the first row of the version table. Because
                    // GetBookStructure reads TemplateVersionDinamic only after building the
                    // fields, it sees this value.
                    TemplateVersionDinamic = dsDatosConsStructure.Tables[CLS_LayoutInternalReportBAL.ReportTables.TableVersionStructure].Rows[0][CLS_LayoutInternalReportBAL.ReportTemplateFields.Version].ToString();
                }

                // Each general-data row becomes at most one field, in file order.
                foreach (DataRow drNodo in dsDatosConsStructure.Tables[CLS_LayoutInternalReportBAL.ReportTables.TableDatosGenerales].Rows)
                {
                    // Skips rows whose name matches any of eleven receptor column names. Only the
                    // row's name is upper-cased before the comparison, so a constant that is not
                    // upper case never matches.
                    if (drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.Rfc &&
                               drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.Domicilio_Pais &&
                               drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.RazonSocial &&
                               drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.SituacionCFDI &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.ContribuyenteSAT &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.SituacionTransaccion &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.Nombre &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.ClaveVerificacion &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.SituacionVerificacion &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.RepresentanteLegal &&
                                drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString().ToUpper() != CLS_XML_NodesDataBase.DatosGenerales_Receptor_Columnnames.Email)
                    {

                        // Alphanumeric rows use the row name as both field name and description.
                        // Slot 3 receives the row's ReportFieldName, unless that name
                        // (upper-cased) equals the EstatusSAT column name, in which case the
                        // EstatusSAT constant is used.
                        if (drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Datatype].ToString().ToUpper() == CLS_TemplateDatatypes.Alfanumeric_DATATYPE_FIELD)
                            list.Add($"{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{CLS_TemplateDatatypes.Alfanumeric_DATATYPE},{(drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.ReportFieldName].ToString().ToUpper() == CLS_XML_NodesDataBase.DatosGenerales_Query_Emisor.EstatusSAT_ColumnName ? CLS_TemplateDatatypes.EstatusSAT : drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.ReportFieldName].ToString())},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}");
                        // Money rows get the None marker as their length, so Length is left unset
                        // for them.
                        if (drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Datatype].ToString().ToUpper() == CLS_TemplateDatatypes.Money_DATATYPE_FIELD)
                            list.Add($"{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{CLS_TemplateDatatypes.Money_DATATYPE},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}");
                        // Boolean rows are built like money rows apart from their datatype code.
                        if (drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Datatype].ToString().ToUpper() == CLS_TemplateDatatypes.Boolean_DATATYPE_FIELD)
                            list.Add($"{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{CLS_TemplateDatatypes.Boolean_DATATYPE},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}");
                        // Numeric rows follow the same pattern. A row whose datatype matches none
                        // of these four checks is dropped without any notice.
                        if (drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Datatype].ToString().ToUpper() == CLS_TemplateDatatypes.Numeric_DATATYPE_FIELD)
                            list.Add($"{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{drNodo[CLS_LayoutInternalReportBAL.ReportTemplateFields.Name].ToString()},{CLS_TemplateDatatypes.Numeric_DATATYPE},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.None},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},{CLS_TemplateDatatypes.FALSE_WORD},,{CLS_TemplateDatatypes.EMISOR_WORD}");
                    }
                }
            }

            // Same layout counters as the fixed builder, so dynamic fields also start at Y 25 with
            // tab 5 and move in steps of 20 and 5.
            int PosY = 5;
            int TabIndex = 0;
            int MoveTabIndex = 5;

            foreach (string item in list)
            {
                Field = new CLS_Template_Fields();
                string[] arr = item.Split(',');

                PosY += 20;
                TabIndex += MoveTabIndex;

                Field.Coord_X = 5;
                Field.Coord_Y = PosY;
                Field.TabIndex = TabIndex;
                Field.Hide = arr[4] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.isMandatory = arr[5] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.FieldName = arr[0];
                Field.Description = arr[1];
                // Same datatype mapping as the fixed builder. The codes written by the four
                // branches above all have cases here.
                switch (arr[2])
                {
                    case CLS_TemplateDatatypes.Alfanumeric_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Alfanumeric_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Date_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Date_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Numeric_DATATYPE:
                        Field.FieldType = CLS_TemplateDatatypes.Numeric_DATATYPE_FIELD;
                        Field.Letter = string.Empty;
                        break;
                    case CLS_TemplateDatatypes.Money_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Money_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Text_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Text_DATATYPE_FIELD; break;
                    case CLS_TemplateDatatypes.Boolean_DATATYPE: Field.FieldType = CLS_TemplateDatatypes.Boolean_DATATYPE_FIELD; break;
                }
                if (arr[3] != CLS_TemplateDatatypes.None) Field.Length = Convert.ToInt32(arr[3]);
                if (arr[6] != CLS_TemplateDatatypes.None) Field.BaseField = Convert.ToInt32(arr[6]);

                Field.MultiLine = arr[7] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.IsEmail = arr[9] == CLS_TemplateDatatypes.TRUE_WORD;
                // Same 112–500 clamp on the slot-3 value as in the fixed builder.
                Field.Width = (Convert.ToInt32(arr[3]) > 112) ? (Convert.ToInt32(arr[3]) > 500 ? 500 : Convert.ToInt32(arr[3])) : 112;
                Field.Read_Only = arr[8] == CLS_TemplateDatatypes.TRUE_WORD;
                Field.DefaultValue = arr[10];
                //Validamos la sección
                if (arr[11] == CLS_TemplateDatatypes.EMISOR_WORD) { Field.SectionType = 'E'; Field.ActualizaChecka = true; }
                else if (arr[11] == CLS_TemplateDatatypes.DETALLE_WORD) { Field.SectionType = 'D'; Field.ActualizaChecka = true; }

                // All dynamic records carry EMISOR_WORD, so every field added here ends up in
                // section 'E' with ActualizaChecka true.
                TemplateCollection.Add(Field);
            }
            // The result can be empty when the file has no usable general-data rows.
            return TemplateCollection;
        }

        /// <summary>
        /// Builds the complete book definition for the given assembly name, combining an active
        /// book record with a template whose fields and version depend on CHK.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            string TemplateDescription = "Plantilla_RFS";

            CLS_BookInfo BookInfo = new CLS_BookInfo();
            // The current folio and the initial folio both start at the same UnoEntero constant.
            BookInfo.ActualFolio = CLS_FolioInternalBAL.Folios.UnoEntero;
            BookInfo.InitialFolio = CLS_FolioInternalBAL.Folios.UnoEntero;
            // The last user comes from the global session login at the time of the call.
            BookInfo.LastUser = LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login;
            BookInfo.Name = CLS_Articulo69BAL.BookName;
            BookInfo.Description = "Artículo 69 BIS";
            BookInfo.HeaderTableName = CLS_Articulo69BAL.BookName;
            BookInfo.Status = CLS_BookInfo.eStatus.Actived;


            CLS_Template Template = new CLS_Template();
            Template.Description = CLS_Articulo69BAL.BookName;
            // Fields must be assigned before Version. In the dynamic path, building the fields is
            // what loads TemplateVersionDinamic from the XML, so reversing these two lines would
            // report a stale version.
            Template.Fields = CHK ? GetFieldCollectionStructure() : GetFieldCollectionStructureDinamic();
            Template.Version = CHK ? CLS_Articulo69BAL.TemplateVersion : TemplateVersionDinamic;

            // The description "Plantilla_RFS" goes into the structure separately from the
            // template's own Description, which is BookName.
            return new CLS_BookStructure(AssemblyName, BookInfo, TemplateDescription, Template);
        }

        #region Propiedades y Campos

        /// <summary>
        /// Holds the template name that MailTemplateArt69 looks up and saves under.
        /// </summary>
        public struct EmailTemplateNames
        {
            public const string EnvioCorreoListaNegra = "EnvioCorreoArt69";
        }
        /// <summary>
        /// Has the same value as EmailTemplateNames.EnvioCorreoListaNegra, so changing only one of
        /// them would make the two names differ.
        /// </summary>
        public const string EnvioCorreoListaNegra = "EnvioCorreoArt69";

        /// <summary>
        /// Name under which MailTemplateVerificationArticle69 finds and stores its template.
        /// </summary>
        public const string EnvioVerificacionA69 = "VerificacionArticulo69";

        /// <summary>
        /// Name under which MailTemplateVerificationArticle69NewRFC finds and stores its template.
        /// </summary>
        public const string EnvioVerificacionA69NewRFC = "VerificacionArticulo69NewRFC";
        #endregion
    }
}
