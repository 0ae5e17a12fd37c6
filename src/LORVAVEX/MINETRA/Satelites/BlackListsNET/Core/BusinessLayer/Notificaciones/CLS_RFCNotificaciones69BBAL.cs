/*
 * Acts as the business layer for 69B notification records and forwards most calls to one
 * data-layer object, which the constructor creates and whose connection string the
 * ConnectionString property exposes. Beyond those pass-throughs, it downloads remote files to disk
 * and stores a default HTML email template once under a fixed name. It also saves the SQL that
 * builds #TMPNotificaciones as a catalogued procedure and later runs that SQL on a caller's
 * connection. The CHK flag chooses whether the book's field template comes from a fixed list or
 * from a local XML file. Reading the XML also overwrites TemplateVersionDinamic, so
 * GetBookStructure builds the fields before it reads the version. Both field builders encode each
 * field as a twelve-part comma string and then parse those strings into positioned layout objects.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Linq;
using System.Text;
using System.Net;

using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones
{
    /// <summary>
    /// Instances carry state between calls, namely the data-layer object, the CHK flag and the
    /// dynamic template version, so one instance should be configured and then reused across a
    /// sequence of calls.
    /// </summary>
    public class CLS_RFCNotificaciones69BBAL
    {

        /// <summary>
        /// Holds the same text that GetBookStructure writes as literals for the book name,
        /// description and structure name, so a change here does not reach those three places.
        /// </summary>
        public const string BookName = "RFCNotificaciones69B";
        /// <summary>
        /// Becomes the template version only when CHK is true, which pairs it with the fixed field
        /// list from GetTemplateFieldCollection.
        /// </summary>
        public const string TemplateVersion = "1.0.0.1";
        /// <summary>
        /// Gets appended directly to the configured DirDescargaXML with no separator in between, so
        /// that directory setting must end with its own path separator for ReadXml to find the
        /// file.
        /// </summary>
        public const string XMLName = "Notificaciones_A69B_Local.xml";
        public const string DescargaLocalNOT69B = "DescargaLocalNOT69B";
        /// <summary>
        /// Serves as the lookup key into the procedure catalog in both
        /// CreateStoredProcedureTableTMP and ExecuteProcedureTMP, and is also the Name that the
        /// first of those saves, so the two methods stay linked only while both use this value.
        /// </summary>
        public const string NameProcedureNOT69B = "CREATE_RESULT_I_NOT69B";
        public const string CodeProcedureNOT69B = "PROCEDURE_NOT69B";
        /// <summary>
        /// Keeps this default until GetTemplateFieldCollectionDinamic finds an Archivo row in the
        /// XML, then holds that row's Version text for every later GetBookStructure call on this
        /// instance.
        /// </summary>
        public string TemplateVersionDinamic = "1.0.0.1";             // Se actualiza en GetTemplateFieldCollectionDinamic
        /// <summary>
        /// Defaults to false, which makes GetBookStructure build its fields from the XML file;
        /// setting it to true switches to the fixed fourteen-field list and the constant
        /// TemplateVersion.
        /// </summary>
        private Boolean chk = false;


        /// <summary>
        /// One data-layer instance per business object; every pass-through method and the
        /// ConnectionString property go through it, except CreateStoredProcedureTableTMP, which
        /// builds its own separate instance.
        /// </summary>
        private LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones.CLS_RFCNotificaciones69BDAL _DALObj;
        public CLS_RFCNotificaciones69BBAL()
        {
            _DALObj = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones.CLS_RFCNotificaciones69BDAL();
        }
        #region "Propiedades Publicas"
        /// <summary>
        /// Stores nothing locally: both accessors read and write the data-layer object's property,
        /// so the value assigned here is the one every _DALObj call sees.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _DALObj.ConnectionString;
            }
            set
            {
                _DALObj.ConnectionString = value;
            }
        }

        public Boolean CHK
        {
            get { return this.chk; }
            set { this.chk = value; }
        }

        #endregion
        /// <summary>
        /// Returns the record only when the data layer finds one with a positive Id; a null result
        /// or an Id of zero or less both come back as null. Any failure is rethrown as a plain
        /// Exception that carries only the original message.
        /// </summary>
        public CLS_RFCNotificaciones69BInfo GetEntityObject(int Id)
        {
            try
            {
                CLS_RFCNotificaciones69BInfo infoEntityObjectID = _DALObj.GetEntityObject(Id);
                if (infoEntityObjectID != null && infoEntityObjectID.Id > 0)
                {
                    return infoEntityObjectID;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Chooses between insert and update by Id alone: an Id of 0 inserts, and any other value,
        /// including a negative one, goes to Update. A null argument skips the data layer and
        /// returns 0, and failures are rethrown as a plain Exception holding only the message.
        /// </summary>
        public int Save(CLS_RFCNotificaciones69BInfo RFCNotificaciones69BInfo)
        {
            try
            {
                if (RFCNotificaciones69BInfo != null)
                {
                    if (RFCNotificaciones69BInfo.Id == 0)
                    {
                        return _DALObj.Insert(RFCNotificaciones69BInfo);
                    }

                    return _DALObj.Update(RFCNotificaciones69BInfo);
                }
            }
            catch (Exception x)
            {
                throw new Exception(x.Message);
            }

            return 0;
        }

        /// <summary>
        /// Has no try/catch, so data-layer exceptions reach the caller with their original type,
        /// unlike GetEntityObject and Save.
        /// </summary>
        public int Delete(int Id)
        {
            return _DALObj.Delete(Id);
        }

        /// <summary>
        /// Verifica si se cuenta con los procedimientos almacenados basicos(Lectura Archivos,Descarga,Insercion de Libros)
        /// </summary>
        public void VerifyDefaultProceduresNOTA69B(bool FromCHK)
        {
            _DALObj.VerifyDefaultProceduresNOTA69B(FromCHK);
        }

        /// <summary>
        /// Inserta el procedimiento alamcenado que se usará para la inserción masiva
        /// de libros y devuelve la tabla a la que se insertara.
        /// </summary>
        public DataTable InsertBookNOTA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            return _DALObj.InsertBookNOTA69B(Origen, Usuario, Connection);
        }

        /// <summary>
        /// Retorna la información que se va mostrar en el LoadGrid para las notificaciones A69B Gral
        /// </summary>
        public DataTable LoadGridNOTGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return _DALObj.LoadGridNOTGeneralA69B(Origen, Verificar, Connection);
        }

        /// <summary>
        /// Retorna la información que se va mostrar en el LoadGrid para las notificaciones A69B Gral Total
        /// </summary>
        public DataTable LoadGridNOTGeneralA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return _DALObj.LoadGridNOTGeneralA69BTotal(Origen, Verificar, Connection);
        }

        /// <summary>
        /// Passes the ID list through as a single string; this layer neither splits nor checks it,
        /// so the data layer defines its expected format.
        /// </summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            return _DALObj.CambiarEstatusInvestigacion(ListaID, Estatus);
        }

        /// <summary>
        /// Retorna la información que se va mostrar en el LoadGrid para las notificaciones A69B Indiv
        /// </summary>
        public DataTable LoadGridNOTIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return _DALObj.LoadGridNOTIndividualA69B(Origen, Verificar, Connection);
        }

        /// <summary>
        /// Retorna la tabla con la lista detalla con las rutas de descarga para los 69B
        /// </summary>
        public DataTable GetListURL()
        {
            return _DALObj.GetListURL();
        }

        /// <summary>
        /// Procedimiento que descarga un archivo de la URL dada y lo coloca en la ruta especificada
        /// </summary>
        /// <param name="DirDownload">Indica la ruta local donde se guardara el archivo descargado</param>
        /// <param name="URL">Indica la ruta URL donde se encuentra el archivo que se descargará</param>
        public void DownLoadURLs(String DirDownload, String URL, String Archivo)
        {
            try
            {
                // Joins the directory and file name with a backslash, so DirDownload "C:\Temp" and
                // Archivo "a.xml" give "C:\Temp\a.xml"; a directory given with a trailing
                // backslash ends up with two.
                string nPath = DirDownload + "\\" + Archivo;

                WebClient myWebClient = new WebClient();
                // A null URL is turned into an empty string, and new Uri on an empty string
                // throws. That exception, like any download failure, surfaces as a new Exception
                // prefixed "Error en DownLoadURLs:". The download runs synchronously, so the call
                // blocks until the file is written or fails.
                myWebClient.DownloadFile(new Uri(URL ?? string.Empty), nPath ?? string.Empty);
            }
            catch (Exception ex)
            {
                throw new Exception("Error en DownLoadURLs:" + ex.Message);
            }
        }

        /// <summary>
        /// Retorna la tabla con la lista detalla con las rutas de descarga para los 69B
        /// </summary>
        public DataTable GetListURLNASA()
        {
            return _DALObj.GetListURLNASA();
        }

        /// <summary>
        /// Inserta la plantilla de correo para la descarga.
        /// </summary>
        public void MailTemplateDownloadNOT69B()
        {
            // Runs idempotently: the template is created only when no template named
            // MailTplDownload69B exists. An existing one is never updated, so changes to
            // GetPlantillaDownloadNOT69B reach only databases that do not yet have the template.
            try
            {

                CLS_EmailTemplate _DALEmailTemplates = new CLS_EmailTemplate();
                //Verificamos si la plantilla ya existe.
                CLS_EmailTemplateInfo plantillaInfo = _DALEmailTemplates.GetEmailTemplate("MailTplDownload69B");
                if (plantillaInfo == null)
                {

                    plantillaInfo = new CLS_EmailTemplateInfo();
                    plantillaInfo.Name = "MailTplDownload69B";
                    plantillaInfo.EmailSender = "consulta.a69b@lorvavex.gob.mx";
                    plantillaInfo.DisplayName = "Servicio de alertas - MINETRA";
                    plantillaInfo.Subject = "Actualización de Listas Negras [A69B]";
                    // The body is generated once at creation time, and its ##Fecha## and
                    // ##Mensaje## tokens are stored as literal text.
                    plantillaInfo.Body = GetPlantillaDownloadNOT69B();

                    // Any failure in the lookup, the HTML build or this save is rewrapped in a
                    // single message that names the 69B download template.
                    _DALEmailTemplates.Save(plantillaInfo);

                }

            }
            catch (Exception ex)
            { throw new Exception(string.Format("Error al intentar generar template de correo para descargas 69B, Msg: {0}", ex.Message)); }
        }

        /// <summary>
        /// Retorna el HTML de la plantilla por default para las descargas 69B.
        /// </summary>
        public string GetPlantillaDownloadNOT69B()
        {
            try
            {
                // Builds a fixed HTML page line by line; the StringBuilder starts empty and the
                // first AppendLine adds a leading blank line before the HTML tag.
                StringBuilder sb = new StringBuilder("");
                sb.AppendLine();
                sb.AppendLine("<HTML>");
                sb.AppendLine("    <HEAD>");
                sb.AppendLine("        <TITLE></TITLE>");
                sb.AppendLine("        <STYLE>");
                sb.AppendLine("        .Bancos-Msj-Context {");
                sb.AppendLine("	                font-size: 21px;");
                sb.AppendLine("	                font-family: Arial;");
                sb.AppendLine("	                color: #000000;");
                sb.AppendLine("	                text-align: center;");
                sb.AppendLine("        }");
                sb.AppendLine("        .Bancos-Msj-Date {");
                sb.AppendLine("	                font-size: 13px;");
                sb.AppendLine("	                font-family: Arial;");
                sb.AppendLine("	                color: #000000;");
                sb.AppendLine("	                text-align: center;");
                sb.AppendLine("	                font-weight: bold;");
                sb.AppendLine("        }");
                sb.AppendLine("        .Bancos-Msj-Context-Com{");
                sb.AppendLine("	                font-size: 15px;");
                sb.AppendLine("	                font-family: Calibri;");
                sb.AppendLine("	                color: #000000;");
                sb.AppendLine("	                text-align: center;");
                sb.AppendLine("	                vertical-align: middle;");
                sb.AppendLine("        }");
                sb.AppendLine("        .Bancos-Msj-Context-Det {");
                sb.AppendLine("	                font-size: 10px;");
                sb.AppendLine("	                font-family: Calibri;");
                sb.AppendLine("	                color: #000000;");
                sb.AppendLine("	                text-align: center;");
                sb.AppendLine("	                background-color: #FFFFFF;");
                sb.AppendLine("	                border: 1px solid black;");
                sb.AppendLine("        }");
                sb.AppendLine("        .Bancos-Msj-Context-Names {");
                sb.AppendLine("	                font-size: 10px;");
                sb.AppendLine("	                font-family: Calibri;");
                sb.AppendLine("	                color: #000000;");
                sb.AppendLine("	                text-align: center;");
                sb.AppendLine("	                background-color: #FFCC00;");
                sb.AppendLine("	                border: 1px solid black;");
                sb.AppendLine("	                font-weight: bold;");
                sb.AppendLine("        }");
                sb.AppendLine();
                sb.AppendLine("        img {");
                sb.AppendLine("	                -webkit-user-select: none;");
                sb.AppendLine("	                -khtml-user-select: none;");
                sb.AppendLine("	                -moz-user-select: moz-none;");
                sb.AppendLine("	                -o-user-select: none;");
                sb.AppendLine("	                -ms-user-select: none;");
                sb.AppendLine("	                user-select: none;");
                sb.AppendLine("	                -webkit-user-drag: none;");
                sb.AppendLine("	                -khtml-user-drag: none;");
                sb.AppendLine("	                -moz-user-drag: none;");
                sb.AppendLine("	                -o-user-drag: none;");
                sb.AppendLine("	                user-drag: none;");
                sb.AppendLine("        }");
                sb.AppendLine("        </STYLE>");
                sb.AppendLine();
                sb.AppendLine("    </HEAD>");
                sb.AppendLine("    <BODY>");
                // The outer table is fixed at 630 pixels wide and each row spans 12 columns, so
                // every section below stacks as a full-width single-cell row.
                sb.AppendLine("        <TABLE WIDTH=630 CELLPADDING=0 CELLSPACING=0>");
                sb.AppendLine("            <TR>");
                sb.AppendLine("	            <TD COLSPAN=12 WIDTH=100%>");
                sb.AppendLine("		            <TABLE WIDTH=100% CELLPADDING=0 CELLSPACING=0>");
                sb.AppendLine("			            <TR>");
                sb.AppendLine("				            <TD class=\"Bancos-Msj-Context\">");
                sb.AppendLine("                               Listas Negras");
                sb.AppendLine("				            </TD>");
                sb.AppendLine("			            </TR>");
                sb.AppendLine("		            </TABLE>");
                sb.AppendLine("	            </TD>");
                sb.AppendLine("            </TR>");
                sb.AppendLine("            <TR>");
                sb.AppendLine("	            <TD COLSPAN=12 WIDTH=100%>");
                sb.AppendLine("		            <TABLE WIDTH=100% CELLPADDING=0 CELLSPACING=0>");
                sb.AppendLine("			            <TR>");
                sb.AppendLine("				            <TD class=\"Bancos-Msj-Date\">");
                // Leaves ##Fecha## as a literal token in the div contDate; nothing in this class
                // replaces it, so whatever sends the mail must substitute the date text.
                sb.AppendLine("					            <DIV ID=\"contDate\">##Fecha##</DIV>");
                sb.AppendLine("				            </TD>");
                sb.AppendLine("			            </TR>");
                sb.AppendLine("		            </TABLE>");
                sb.AppendLine("	            </TD>");
                sb.AppendLine("            </TR>");
                sb.AppendLine("            <TR>");
                sb.AppendLine("	            <TD COLSPAN=12 WIDTH=100%>");
                sb.AppendLine("		            <TABLE WIDTH=100% CELLPADDING=0 CELLSPACING=0>");
                sb.AppendLine("			            <TR>");
                sb.AppendLine("				            <TD class=\"Bancos-Msj-Context-Com\">");
                // Leaves ##Mensaje## as a literal token inside contMsg, under the same rule as
                // ##Fecha## above.
                sb.AppendLine("					            <div id=\"contMsg\">##Mensaje##</div>");
                sb.AppendLine("				            </TD>");
                sb.AppendLine("			            </TR>");
                sb.AppendLine("		            </TABLE>");
                sb.AppendLine("	            </TD>");
                sb.AppendLine("            </TR>");

                sb.AppendLine("            <TR>");
                sb.AppendLine("	            <TD COLSPAN=12 WIDTH=100%>");
                sb.AppendLine("		            <TABLE WIDTH=100% CELLPADDING=0 CELLSPACING=0>");
                sb.AppendLine("			            <TR>");
                sb.AppendLine("				            <TD class=\"Bancos-Msj-Context-Com\">");
                // Emits contMsg2 with no content and no token, so any text for it has to be
                // inserted by locating the element id rather than by replacing a placeholder.
                sb.AppendLine("					            <div id=\"contMsg2\"></div>");
                sb.AppendLine("				            </TD>");
                sb.AppendLine("			            </TR>");
                sb.AppendLine("		            </TABLE>");
                sb.AppendLine("	            </TD>");
                sb.AppendLine("            </TR>");
                sb.AppendLine("        </TABLE>"); ;
                sb.AppendLine("    </BODY>");
                sb.AppendLine("</HTML>");

                // Returns the full markup; only StringBuilder errors could reach the catch below,
                // which prefixes them with a template-HTML message.
                return sb.ToString();
            }
            catch (Exception ex)
            { throw new Exception("Error al intentar obtener el HTML de la plantilla - " + ex.Message); }
        }

        /// <summary>
        /// Cambia el estatus de investigacion a los 69B indicados
        /// </summary>
        public int CambiarEstatusInvestigacionNOTGeneral(string ListaRFCs, string Estatus)
        {
            return _DALObj.CambiarEstatusInvestigacionNOTGeneral(ListaRFCs, Estatus);
        }

        /// <summary>
        /// Crea la tabla temporal para las notificaciones 69b, la tabla regresa la consulta en la query proporcionada.
        /// </summary>
        public string CreateTableTMPNotificaciones()
        {
            try
            {
                // Returns the SQL text that the data layer produces rather than running it;
                // CreateStoredProcedureTableTMP stores that text as a catalogued procedure.
                return _DALObj.CreateTableTMPNotificaciones();
            }
            catch (Exception ex)
            {
                throw new Exception("Error CreateTableTMPNotificaciones: " + ex.Message);
            }
        }

        /// <summary>
        /// Crea el booksdbcatalogproceduresdb para el procedimiento que genera la tabla #TMPNotificaciones.
        /// </summary>
        public int CreateStoredProcedureTableTMP()
        {
            try
            {
                // Creates a data-layer instance separate from _DALObj, used only to obtain the SQL
                // text for the procedure body.
                CLS_RFCNotificaciones69BDAL NDALObjDAL = new CLS_RFCNotificaciones69BDAL();
                CLS_BooksCatalogProcedures BooksCatalogProceduresDALObj = new CLS_BooksCatalogProcedures();
                CLS_ProceduresDbBAL ProceduresDbBALObj = new CLS_ProceduresDbBAL();
                CLS_ProgramParametersBAL ProgramParametersBALObj = new CLS_ProgramParametersBAL();
                CLS_ProceduresDbInfo ProceduresDbInfoIDObj = new CLS_ProceduresDbInfo();
                List<CLS_ProgramParametersInfo> ProgramParametersInfoCollection = new List<CLS_ProgramParametersInfo>();
                CLS_ProgramParametersInfo ProgramParametersInfoID = new CLS_ProgramParametersInfo();
                CLS_ProgramParametersInfo ProgramParametersInfoNA = new CLS_ProgramParametersInfo();
                int resultado = 0;
                // Finds an existing catalog entry by NameProcedureNOT69B. When none exists, or the
                // entry found has an Id of zero or less, a fresh info object is used, so an
                // existing entry is overwritten in place and a missing one is built new.
                ProceduresDbInfoIDObj = BooksCatalogProceduresDALObj.GetEntityObject(NameProcedureNOT69B);

                //Se busca el procedimiento por nombre
                if (ProceduresDbInfoIDObj == null || ProceduresDbInfoIDObj.Id <= 0)
                { ProceduresDbInfoIDObj = new CLS_ProceduresDbInfo(); }

                // Name, Description, Code and StoredProcedure are reassigned on every call, so
                // repeated calls refresh the stored SQL with the data layer's current text.
                ProceduresDbInfoIDObj.Name = NameProcedureNOT69B;
                ProceduresDbInfoIDObj.Description = "Devuelve la tabla temporal llamada #TMPNotificaciones.";
                ProceduresDbInfoIDObj.Code = "PROCEDURE_TMPNOTIFICACIONES";
                ProceduresDbInfoIDObj.StoredProcedure = NDALObjDAL.CreateTableTMPNotificaciones();
                // Whatever Save returns decides the next step: only a positive result triggers the
                // parameter and BaseStoredProcedure updates.
                resultado = ProceduresDbBALObj.Save(ProceduresDbInfoIDObj);

                if (resultado > 0)
                {
                    //Se agregan sus parametros.
                    foreach (CLS_ProgramParametersInfo parametro in ProgramParametersInfoCollection)
                    { ProgramParametersBALObj.Save(parametro); }

                    //Se actualizan la propiedad BaseStoredProcedure de sus parametros            
                    ProceduresDbInfoIDObj = ProceduresDbBALObj.GetEntityObjects(resultado);
                    ProceduresDbBALObj.UpdateBaseStoredProcedure(ProceduresDbInfoIDObj);
                }

                // Returns Save's result unchanged, so a caller can treat 0 or less as the case
                // where no follow-up updates ran.
                return resultado;

            }
            catch (Exception ex)
            {
                throw new Exception("Error CreateStoredProcedureTableTMP: " + ex.Message);
            }
        }

        /// <summary>
        /// Ejecuta el procedimiento que crea la tabla #TMPNotificaciones.
        /// </summary>
        /// <param name="Connection">Conexión a base de datos</param>
        public void ExecuteProcedureTMP(SqlConnection Connection)
        {
            try
            {
                CLS_BooksCatalogProcedures BooksCatalogProceduresDALObj = new CLS_BooksCatalogProcedures();
                CLS_ProceduresDbBAL ProceduresDbBALObj = new CLS_ProceduresDbBAL();
                CLS_ProceduresDbInfo ProceduresDbInfoIDObj = new CLS_ProceduresDbInfo();
                // Looks up the same catalog entry that CreateStoredProcedureTableTMP saves, so
                // that method must have run at least once against this database beforehand.
                ProceduresDbInfoIDObj = BooksCatalogProceduresDALObj.GetEntityObject(NameProcedureNOT69B);

                //Se busca el procedimiento por nombre
                if (ProceduresDbInfoIDObj == null)
                { throw new Exception("El procedimiento de carga de los Secuenciales no está configurado."); }

                // Executes the stored SQL text on the caller's connection; this method neither
                // opens nor closes it, so the caller owns the connection's lifetime and state.
                _DALObj.ExecuteProcedureTMP(ProceduresDbInfoIDObj.StoredProcedure, Connection);
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the not-configured error thrown above, so that
                // message arrives nested after the procedure name.
                throw new Exception("Error al ejecutar el procedimiento de base de datos " + NameProcedureNOT69B + ":" + ex.Message);
            }
        }
        /// <summary>
        /// Retorna la tabla de RFCs, que se genero uno nevo en la ultima descarga, la cual se va notificar por correo.
        /// </summary>
        public DataTable NEWRFC_Not(CLS_Enums_Info.OriginType origen)
        {
            try
            {
                // The bare throw below rethrows the original exception with its stack trace
                // intact, unlike the rewrapping done elsewhere in this class.
                return _DALObj.NEWRFC_NOT(origen);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Estructura del libro, previamente configurarda.
        /// Devuelve Campos Checka
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            try
            {
                //  Datos del Libro
                CLS_BookInfo InfoBook = new CLS_BookInfo();
                InfoBook.Description = "RFCNotificaciones69B";
                InfoBook.IsForModule = true;
                InfoBook.Name = "RFCNotificaciones69B";

                //  Datos De la Plantilla 
                CLS_Template Template = new CLS_Template();
                Template.Description = "Plantilla de Albums de Secuenciales";
                // Fields must be computed before Version: when CHK is false, building the dynamic
                // list is what loads TemplateVersionDinamic from the XML. Reversing these two
                // lines would report the previous version.
                Template.Fields = chk ? this.GetTemplateFieldCollection() : this.GetTemplateFieldCollectionDinamic();
                Template.Version = chk ? TemplateVersion : this.TemplateVersionDinamic;
                // Any failure, including a missing XML file, comes back as one Exception that
                // names the book and carries the inner message followed by a newline.
                return new CLS_BookStructure(AssemblyName, InfoBook, "RFCNotificaciones69B", Template);

            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error al configurar el libro RFCNotificaciones69B:{0}\n", ex.Message));
            }
        }

        /// <summary>
        /// Se obtiene la Configuración de los Campos que va a contener el Libro 
        /// </summary>
        public CLS_Template_Field_Collection GetTemplateFieldCollection()
        {
            CLS_Template_Fields TplField = new CLS_Template_Fields();
            CLS_Template_Field_Collection TplFieldCollection = new CLS_Template_Field_Collection();
            string[] vec;
            //                                                                                      Clave          Descripción    Tipo Long  Oc       Obliga   Base Mul      Solo Lec Email    Default       Seccion
            List<string> RecordCollection = new List<string>();
            // Each record must give exactly twelve comma-separated parts, in the order listed in
            // the column comment above. An empty default still counts as a part because Split
            // keeps empty entries. No value may contain a comma, or every later index would shift.
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "RFC",         "RFC",         "C", "13",  "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOMBRE",      "NOMBRE",      "C", "112", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "D_Id",        "D_Id",        "C", "10",  "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "CASO",        "CASO",        "C", "112", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "ESTATUS_INV", "ESTATUS_INV", "C", "150", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "IDDof",       "IDDof",       "C", "150", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            // Uses type code N with length 0, so Length is left unset and the width falls back to
            // the 112 minimum.
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_DOF_I",   "NOT_DOF_I",   "N", "0",   "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_DOF_F",   "NOT_DOF_F",   "C", "112", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_DOF_D",   "NOT_DOF_D",   "C", "50",  "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_SAT_I",   "NOT_SAT_I",   "C", "300", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_SAT_F",   "NOT_SAT_F",   "C", "50",  "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "NOT_SAT_D",   "NOT_SAT_D",   "N", "0",   "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FECHA_INS",   "FECHA_INS",   "C", "300", "False", "False", "0", "False", "False", "False", String.Empty, "True"));
            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}", "FECHA_MODI",  "FECHA_MODI",  "C", "50",  "False", "False", "0", "False", "False", "False", String.Empty, "True"));

            // NotHeader is increased before use, so the first field sits at Y 25 and each next one
            // 20 below; Tab goes 5, 10, 15 and so on. With these fourteen records the last field
            // lands at Y 285 with TabIndex 70.
            int NotHeader = 5;
            int incremento = 20;
            int Tab = 0;

            foreach (string strrecord in RecordCollection)
            {
                TplField = new CLS_Template_Fields();
                vec = strrecord.Split(new char[] { ',' });

                NotHeader = NotHeader + incremento;
                Tab = Tab + 5;

                TplField.Coord_X = 5;
                TplField.Coord_Y = NotHeader;
                TplField.TabIndex = Tab;
                // The flag parts are compared against the exact text "True", case-sensitively, so
                // "true" or "TRUE" read as false.
                TplField.Hide = vec[4] == "True" ? true : false;
                TplField.isMandatory = vec[5] == "True" ? true : false;
                TplField.FieldName = vec[0];
                TplField.Description = vec[1];
              
                // Maps the one-letter code to the stored type name; a code not listed leaves
                // FieldType at whatever CLS_Template_Fields sets by default.
                switch (vec[2])
                {
                    case "C":
                        TplField.FieldType = "STRING";
                        break;
                    case "A":
                        TplField.FieldType = "Imagen";
                        break;
                    case "L":
                        TplField.FieldType = "BOOLEAN";
                        TplField.Letter = String.Empty;
                        break;
                    case "N":
                        TplField.FieldType = "FIELD_I";
                        break;
                    case "M":
                        TplField.FieldType = "Multridioma";
                        break;
                    case "D":
                        TplField.FieldType = "D";
                        break;
                }

                // Length and BaseField are assigned only when their text is not "0", so
                // zero-length fields keep the object's default values.
                if (vec[3] != "0")
                    TplField.Length = Convert.ToInt32(vec[3]);
                if (vec[6] != "0")
                    TplField.BaseField = Convert.ToInt32(vec[6]);

                TplField.MultiLine = vec[7] == "True" ? true : false;
                TplField.IsEmail = vec[9] == "True" ? true : false;

                // Clamps the width to the range 112 to 500: length 13 gives 112, 150 gives 150,
                // 300 gives 300 and 600 gives 500. Non-numeric length text makes Convert.ToInt32
                // throw a FormatException.
                TplField.Width = Convert.ToInt32(vec[3]) > 112 ? (Convert.ToInt32(vec[3]) > 500 ? 500 : Convert.ToInt32(vec[3])) : 112;
                TplField.Read_Only = vec[8] == "True" ? true : false;
                TplField.DefaultValue = vec[10];
                // "True" places the field in section E and "False" in section D, and both mark
                // ActualizaChecka. Any other text leaves both at their defaults; every record in
                // this list uses "True".
                if (vec[11] == "True")
                {
                    TplField.SectionType = 'E';
                    TplField.ActualizaChecka = true;
                }
                else if (vec[11] == "False")
                {
                    TplField.SectionType = 'D';
                    TplField.ActualizaChecka = true;
                }

                TplFieldCollection.Add(TplField);

            }
            // Returns the fields in list order, and that order also fixes each field's position
            // and tab order.
            return TplFieldCollection;
        }

        /// <summary>
        /// Se obtiene la Configuración de los Campos que va a contener el Libro 
        /// </summary>
        public CLS_Template_Field_Collection GetTemplateFieldCollectionDinamic()
        {
            CLS_Template_Fields TplField = new CLS_Template_Fields();
            CLS_Template_Field_Collection TplFieldCollection = new CLS_Template_Field_Collection();
            string[] vec;
            List<string> RecordCollection = new List<string>();
            // Reads the general configuration to get DirDescargaXML, the folder that holds the
            // local 69B XML file.
            CLS_ConfiguracionLNBAL _DALConfiguracion = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo _InfoConfiguracionIDObj = _DALConfiguracion.GetGeneralConfigInfo();

            System.Data.DataSet DS_XML = new System.Data.DataSet();
            // Throws when the file is missing or is not valid XML; this method does not catch
            // that, so GetBookStructure reports it as a book configuration error.
            DS_XML.ReadXml(_InfoConfiguracionIDObj.DirDescargaXML + XMLName);
            // Without a Campo table holding at least one row, no records are built and an empty
            // field collection is returned, while TemplateVersionDinamic keeps its previous value.
            if (DS_XML != null && DS_XML.Tables.Contains("Campo") && DS_XML.Tables["Campo"].Rows.Count > 0)
            {
                if (DS_XML != null && DS_XML.Tables.Contains("Archivo") && DS_XML.Tables["Archivo"].Rows.Count > 0)
                {
                    // Takes the version only from the first Archivo row, so any later Archivo rows
                    // are ignored.
                    TemplateVersionDinamic = DS_XML.Tables["Archivo"].Rows[0]["Version"].ToString();
                }

                foreach (System.Data.DataRow DR_Campo in DS_XML.Tables["Campo"].Rows)
                {
                    // Names are upper-cased before comparison, so the exclusion ignores case. RFC,
                    // NOMBRE and FECHA_MODI are not in the exclusion list, so they pass through
                    // when the XML defines them.
                    if (DR_Campo["Name"].ToString().ToUpper() != "D_ID" &&
                        DR_Campo["Name"].ToString().ToUpper() != "CASO" &&
                        DR_Campo["Name"].ToString().ToUpper() != "ESTATUS_INV" &&
                        DR_Campo["Name"].ToString().ToUpper() != "IDDOF" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_DOF_I" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_DOF_F" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_DOF_D" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_SAT_I" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_SAT_F" &&
                        DR_Campo["Name"].ToString().ToUpper() != "NOT_SAT_D" &&
                        DR_Campo["Name"].ToString().ToUpper() != "FECHA_INS")
                    {
                        //Se omiten los campos propios de informacion, ya que esos estan estaticos
                        if (DR_Campo["Type"].ToString().ToUpper() == "STRING")
                        {
                            // STRING fields use the Size text as their length, except a Size of
                            // "true" in any case, which becomes 112. A numeric Size must be a
                            // whole number, or Convert.ToInt32 fails later in the layout loop.
                            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                DR_Campo["Name"].ToString(),
                                DR_Campo["Name"].ToString(),
                                "C",
                                DR_Campo["Size"].ToString().ToUpper() == "TRUE" ? "112" : DR_Campo["Size"].ToString(),
                                "False", "False", "0", "False", "False", "False", String.Empty, "True"));
                        }
                        // FIELD_I fields always get length 0, so their width ends up at the 112
                        // minimum.
                        if (DR_Campo["Type"].ToString().ToUpper() == "FIELD_I")
                        {
                            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                DR_Campo["Name"].ToString(),
                                DR_Campo["Name"].ToString(),
                                "N",
                                "0",
                                "False", "False", "0", "False", "False", "False", String.Empty, "True"));
                        }
                        // DATE fields get code D, which the switch below maps to the FieldType
                        // "D".
                        if (DR_Campo["Type"].ToString().ToUpper() == "DATE")
                        {
                            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                DR_Campo["Name"].ToString(),
                                DR_Campo["Name"].ToString(),
                                "D",
                                "0",
                                "False", "False", "0", "False", "False", "False", String.Empty, "True"));
                        }
                        // BOOLEAN fields get code L, which also clears Letter in the switch; any
                        // Type other than the four checked here is skipped with no record.
                        if (DR_Campo["Type"].ToString().ToUpper() == "BOOLEAN")
                        {
                            RecordCollection.Add(String.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                                DR_Campo["Name"].ToString(),
                                DR_Campo["Name"].ToString(),
                                "L",
                                "0",
                                "False", "False", "0", "False", "False", "False", String.Empty, "True"));
                        }
                    }
                }
            }

            // Uses the same positioning as the fixed list, so positions depend on how many XML
            // fields survive the filters and in what order: the third kept field sits at Y 65 with
            // TabIndex 15.
            int NotHeader = 5;
            int incremento = 20;
            int Tab = 0;

            foreach (string strrecord in RecordCollection)
            {
                TplField = new CLS_Template_Fields();
                // Field names are copied straight from the XML into a comma-joined string, so a
                // name containing a comma would split into extra parts and shift every later
                // index.
                vec = strrecord.Split(new char[] { ',' });

                NotHeader = NotHeader + incremento;
                Tab = Tab + 5;

                TplField.Coord_X = 5;
                TplField.Coord_Y = NotHeader;
                TplField.TabIndex = Tab;
                TplField.Hide = vec[4] == "True" ? true : false;
                TplField.isMandatory = vec[5] == "True" ? true : false;
                TplField.FieldName = vec[0];
                TplField.Description = vec[1];

                switch (vec[2])
                {
                    case "C":
                        TplField.FieldType = "STRING";
                        break;
                    case "A":
                        TplField.FieldType = "Imagen";
                        break;
                    case "L":
                        TplField.FieldType = "BOOLEAN";
                        TplField.Letter = String.Empty;
                        break;
                    case "N":
                        TplField.FieldType = "FIELD_I";
                        break;
                    case "M":
                        TplField.FieldType = "Multridioma";
                        break;
                    case "D":
                        TplField.FieldType = "D";
                        break;
                }

                if (vec[3] != "0")
                    TplField.Length = Convert.ToInt32(vec[3]);
                if (vec[6] != "0")
                    TplField.BaseField = Convert.ToInt32(vec[6]);

                TplField.MultiLine = vec[7] == "True" ? true : false;
                TplField.IsEmail = vec[9] == "True" ? true : false;

                // Clamps the width exactly as the fixed list does: a STRING Size of 80 gives 112,
                // 250 gives 250 and 900 gives 500.
                TplField.Width = Convert.ToInt32(vec[3]) > 112 ? (Convert.ToInt32(vec[3]) > 500 ? 500 : Convert.ToInt32(vec[3])) : 112;
                TplField.Read_Only = vec[8] == "True" ? true : false;
                TplField.DefaultValue = vec[10];
                // Every dynamic record is built with "True" as its last part, so all of these
                // fields land in section E.
                if (vec[11] == "True")
                {
                    TplField.SectionType = 'E';
                    TplField.ActualizaChecka = true;
                }
                else if (vec[11] == "False")
                {
                    TplField.SectionType = 'D';
                    TplField.ActualizaChecka = true;
                }

                TplFieldCollection.Add(TplField);

            }
            // Returns the collection in XML order; TemplateVersionDinamic has already been updated
            // by this point for GetBookStructure to read.
            return TplFieldCollection;
        }
    }
}
