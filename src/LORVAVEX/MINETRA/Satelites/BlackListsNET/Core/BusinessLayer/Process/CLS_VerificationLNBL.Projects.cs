/*
 * Runs the project-level steps of the black-list verification: it loads the 69-B summary grids,
 * creates the temporary tables for each article, answers progress and Zero Client events, and
 * switches the active project. VerifySelectProject is the hub. It looks up a project locally or
 * through the license web service, then rewrites the shared static CONFIG values and connection
 * strings, so each later SqlHelper call here that reads CONFIG.SystemConnectionString reaches that
 * project's database. GetProjects and GetidProjectConcentradora call it for other projects and
 * then call it again with the project they started from. The concentrator's database name and
 * connection string are kept in DBConcentrador and StringConectionConcentrador, which
 * insertBitacoraProcesosBlackLists fills on first use and writes its log rows through.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
	public partial class CLS_VerificationLNBL
	{
        /// <summary>
        /// Carga el grid general de "Resumen 69B Cliente"
        /// </summary>
        /// <param name="Origen">
        /// Sistema
        /// Manual
        /// </param>
        /// <param name="Verificar">
        /// Total
        /// Emisor
        /// Receptor
        /// </param>
        /// <returns></returns>
        public DataTable LoadGridGeneralResumen69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.GeneralOrIndividual TipoVerificacion, ref bool _result, ref SqlConnection Connection)
        {
            // Failures don't propagate: the catch turns any exception into _result = false, a
            // recorded error and a null table, so callers must check both _result and null.
            try
            {
                // Starts as an empty table, so if TipoVerificacion is neither General nor
                // Individual the caller gets an empty DataTable with _result still set to true.
                DataTable dtResumenResult = new DataTable();
                // A new summary object is created on every call; no state is kept between grid
                // loads.
                CLS_ResumenGenLNBAL objResumen69B = new CLS_ResumenGenLNBAL();

                //Verifico si es de lo contrario es individual para cargar la tabla 
                if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.General)
                {
                    //Carga resumen Articulo 69B.  
                    dtResumenResult = objResumen69B.LoadGridResumenA69BTotal(Origen, Verificar, Connection);

                }//if
                else if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.Individual)
                {
                    //Carga resumen Articulo 69B.Individual 
                    dtResumenResult = objResumen69B.LoadGridResumenIndividualA69B(Origen, Verificar, Connection);

                }//else if

                //Se establece la respuesta de resultado en exitoso
                _result = true;

                //Regresa el resultado de la petición 
                return dtResumenResult;

            }
            catch (Exception ex)
            {
                //Se establece la respuesta de resultado en fallido y se levanta el error
                _result = false;
                // The message goes to the error list through AddError, and only ex.Message is
                // kept, so the stack trace and any inner exception are lost.
                AddError(string.Format("Hubo un error al realizar el Proceso:\n{0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Carga el grid general de "Resumen 69BTotal (AsistenteVirtual)"
        /// </summary>
        /// <param name="Origen">
        /// Sistema
        /// Manual
        /// </param>
        /// <param name="Verificar">
        /// Total
        /// Emisor
        /// Receptor
        /// </param>
        /// <returns></returns>
        public DataTable LoadGridGeneralResumen69BTotalAV(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.GeneralOrIndividual TipoVerificacion, ref bool _result, ref SqlConnection Connection)
        {
            // Same flow as LoadGridGeneralResumen69BTotal. The two differ only in the General
            // branch, which calls LoadGridResumenA69BTotalAV; the Individual branch calls the same
            // LoadGridResumenIndividualA69B.
            try
            {
                // Returned unchanged, as an empty table with _result true, when TipoVerificacion
                // matches neither branch.
                DataTable dtResumenResult = new DataTable();
                CLS_ResumenGenLNBAL objResumen69B = new CLS_ResumenGenLNBAL();

                //Verifico si es de lo contrario es individual para cargar la tabla 
                if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.General)
                {
                    //Carga resumen Articulo 69B.  
                    dtResumenResult = objResumen69B.LoadGridResumenA69BTotalAV(Origen, Verificar, Connection);

                }//if
                else if (TipoVerificacion == CLS_Enums_Info.GeneralOrIndividual.Individual)
                {
                    //Carga resumen Articulo 69B.Individual  
                    dtResumenResult = objResumen69B.LoadGridResumenIndividualA69B(Origen, Verificar, Connection);

                }//else if

                //Se establece la respuesta de resultado en exitoso
                _result = true;

                //Regresa el resultado de la petición 
                return dtResumenResult;

            }
            catch (Exception ex)
            {
                //Se establece la respuesta de resultado en fallido y se levanta el error
                _result = false;
                // As in the non-AV variant, the exception is swallowed here: _result false plus a
                // null return is the only signal the caller gets.
                AddError(string.Format("Hubo un error al realizar el Proceso:\n{0}", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Metodo para llamar a los SP que crean los temporales
        /// </summary>
        /// <param name="Article"></param>
        /// <param name="_result"></param>
        /// <param name="Connection"></param>
        public void CreatetableTMP(CLS_Enums_Info.ArticleType Article, ref bool _result, ref SqlConnection Connection)
        {
            // Exactly one article type is handled per call. Any ArticleType value other than the
            // three checked does nothing, yet still reports _result = true.
            try
            {
                //Verifica si el articulo es 69b
                if (Article == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    //69B
                    CLS_Articulo69B_BAL ObjA69B = new CLS_Articulo69B_BAL();

                    //Crear tabla TMP
                    ObjA69B.ExecuteProcedureTMP(Connection);

                }
                else if (Article == CLS_Enums_Info.ArticleType.DOF69B)
                {
                    //DOF
                    CLS_RFCDOF69BBAL ObjDOF69B = new CLS_RFCDOF69BBAL();

                    //Crear tabla TMP
                    ObjDOF69B.ExecuteProcedureTMP(Connection);

                }
                else if (Article == CLS_Enums_Info.ArticleType.NOTIFICACIONES69B)
                {
                    //NOTIFICACIONES
                    CLS_RFCNotificaciones69BBAL ObjNOT69B = new CLS_RFCNotificaciones69BBAL();

                    //Crear tabla TMP
                    ObjNOT69B.ExecuteProcedureTMP(Connection);
                }

                //Se establece la respuesta de resultado en exitoso
                _result = true;

            }
            catch (Exception ex)
            {
                //Se establece la respuesta de resultado en fallido y se levanta el error
                _result = false;
                // The exception is not rethrown, so a failed temporary-table creation only shows
                // up through _result and the error list.
                AddError(string.Format("Hubo un error al realizar el Proceso:\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Evento lanzado por el Callback del proceso
        /// </summary>
        /// <param name="sender"><c>Object</c></param>
        /// <param name="e"><c>CLS_BackgroundResponse</c></param>
        private void Sr_ProgressCallback(object sender, LORVAVEX.PROCNASA.BackgroundTask.CLS_BackgroundResponse e)
        {

            // Steps tagged "INFO-0" are dropped. Every other step reaches RaiseCallback only when
            // LorvavexProcess exists and FORM is true.
            switch (e.Response.StepCustom)
            {
                case "INFO-0":

                    break;
                default:

                    if (LorvavexProcess != null && LorvavexProcess.FORM == true)
                        RaiseCallback(this, e.Response);

                    break;
            }
        }

        /// <summary>
        /// Se actualiza los valores por defecto en las carpetas y archivos XML
        /// </summary>
        private void UpdateDefaultValuesByProject()
        {
            // The four UPDATE statements go to the server as one batch, joined by
            // Environment.NewLine, against the database CONFIG currently points to. That is why
            // this must run after the active project has been selected.
            try
            {
                // The statements reset download flags on CHK_CFD, copy RFC into ProveR and
                // ClienteR with a ten-underscore filler when RFC is NULL, and append '/' after
                // every CHAR(167) in CHK_Folios.Folio. Running it twice adds the '/' a second
                // time.
                SqlHelper.ExecuteNonQuery(
                    "UPDATE CHK_CFD SET NoExiste = 1, Descarga = 0" + Environment.NewLine +
                    "UPDATE CHK_RFCProveedores SET ProveR = COALESCE(RFC, '__________')" + Environment.NewLine +
                    "UPDATE CHK_RFCClientes SET ClienteR = COALESCE(RFC, '__________')" + Environment.NewLine +
                    "UPDATE CHK_Folios SET Folio = Replace(Folio, CHAR(167), CHAR(167) + '/')",
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
            }
            catch (Exception ex)
            {
                // Rethrown with the method name as a prefix. Only the message survives, and the
                // original exception is not attached as InnerException.
                throw new Exception("UpdateDefaultValuesByProject: " + ex.Message);
            }
        }

        /// <summary>
        /// Consulta los proyectos para obtener el id de proyecto concentrador por el RFC.
        /// </summary>
        private void GetProjects()
        {
            // Every failure in the method is rethrown with a "GetProjects Exception ---> " prefix,
            // so callers see one exception type.
            try
            {
                // The company RFC read here filters Projects.xml to the rows for the current
                // company.
                CLS_CompaniaInfo objCompaniaInfo = new CLS_CompaniaBAL().GetCompaniaInfo();
                DataSet ds = new DataSet("Projects");

                // Accumulates an OR-joined SQL condition, one term per matching project row. It
                // stays empty when Projects.xml is missing or has no matching rows, and then no
                // UPDATE is sent.
                string CNBAprocesarXML = string.Empty;

                // Ruta del archivo de proyectos
                string path = Path.Combine(Environment.CurrentDirectory, "Projects.xml");

                // Si el archivo existe se cargan los proyectos
                if (File.Exists(path))
                {
                    // Without the file the DataSet has no tables, so both loops below are skipped
                    // and the method ends without touching the database.
                    ds.ReadXml(path);
                }

                // Each table loaded from the XML is searched for rows whose Project is 'CFDIPOC'
                // and whose Rfc equals the company RFC.
                foreach (DataTable table in ds.Tables)
                {
                    DataRow[] rows = table.Select("Project = 'CFDIPOC' AND Rfc = '" + objCompaniaInfo.Rfc + "'");
                    // Captured before the inner loop because each VerifySelectProject call below
                    // overwrites CONFIG.ProjectCode. This value is used to switch back afterwards.
                    var CIACNB = LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectCode;
                    var ProjectsToUpdate = "Test";

                    foreach (DataRow row in rows)
                    {
                        // Switches the global CONFIG to the row's project, so the DbSystem read on
                        // the next lines is that project's database name rather than the one
                        // active before.
                        VerifySelectProject(row["Id"].ToString());
                        if (string.IsNullOrEmpty(CNBAprocesarXML))
                        {
                            // First term, with no leading OR. Example: for project databases A and
                            // B the loop builds "Test = 'A'" and then "Test = 'A' OR Test = 'B'",
                            // each value passed through EscapeSqlValue.
                            CNBAprocesarXML = ProjectsToUpdate + " = '" + EscapeSqlValue(LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem) + "' " + Environment.NewLine; //Id de la Compañia a Procesar Información Consentrador.
                        }
                        else
                        {
                            // Later terms are appended with an OR on its own line so the whole
                            // string can be placed inside one CASE WHEN.
                            CNBAprocesarXML = CNBAprocesarXML + " OR " + Environment.NewLine;
                            CNBAprocesarXML = CNBAprocesarXML + ProjectsToUpdate + " = '" + EscapeSqlValue(LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem) + "' " + Environment.NewLine; //Id de la Compañia a Procesar Información.
                        }
                    }
                    // Restores CONFIG to the project that was active when this table was reached,
                    // so the UPDATE below runs against that project's SystemConnectionString.
                    VerifySelectProject(CIACNB);

                }

                // Only runs when at least one matching row was found and added a term.
                if (!string.IsNullOrEmpty(CNBAprocesarXML))
                {
                    //Consultar Proyectos Que Pertenecen a la Misma CNB. 
                    CNBAprocesarXML = "WITH CNBAprocesarXML AS (SELECT Id = " + Environment.NewLine +
                                      "( " + Environment.NewLine +
                                      "CASE WHEN " + Environment.NewLine +
                                      CNBAprocesarXML + " THEN Id " + Environment.NewLine +
                                      "END)" + Environment.NewLine +
                                      "FROM dbo.CHK_Projects)";


                    // Renames every CHK_Projects row returned by the CTE to Project =
                    // 'TestDefault', using the T-SQL UPDATE … FROM join form.
                    string StatementQuery = "UPDATE dbo.CHK_Projects" + Environment.NewLine +
                                             "SET Project = 'TestDefault'" + Environment.NewLine +
                                             "FROM dbo.CHK_Projects P, CNBAprocesarXML AS UC" + Environment.NewLine +
                                             "WHERE  UC.Id = P.Id " + Environment.NewLine;

                    // The CTE and the UPDATE are sent as one batch, because a WITH clause is only
                    // visible to the statement that directly follows it.
                    SqlHelper.ExecuteNonQuery(CNBAprocesarXML + Environment.NewLine + StatementQuery, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, 999);
                }

            }
            catch (Exception ex)
            {
                // Only the message of the original exception is carried into the new one.
                throw new Exception("GetProjects Exception ---> " + ex.Message + "");
            }
        }

        /// <summary>
        /// Valida el estado de la conexión con el Zero Cliente y detiene el proceso si no hay conexión.
        /// </summary>
        /// <param name="e"></param>
        private void SetLanguage(CLS_ServerZeroClient.ConnectionStatus e)
        {
            // Despite the method name, it only checks the Zero Client connection state carried in
            // e.
            if (!e.IsConnected)
            {
                // The error is recorded before StopByError runs, so the message is already in the
                // error list when the process stops.
                AddError("Conexión a Zero Cliente. \r\n" +
                         "Inicie el Zero Cliente e intente de nuevo.");
                StopByError();
            }
        }

        /// <summary>
        /// Handles Zero Client requests by building a reply with the request's Id, so the client
        /// can match reply to request, then sending it through S0Client.
        /// </summary>
        private void OnResponseRequested(CLS_ServerZeroClient client, CLS_ServerZeroClient.Request req)
        {
            // Created before the switch, so a reply is sent for every request, including
            // unrecognised types.
            var resp = new CLS_ServerZeroClient.Response(req.Id);

            switch (req.ResquestType)
            {
                case CLS_ServerZeroClient.eRequestType.GetActividadCFDI:
                    // Reports the current step, with NumeroPaso both in the text ("number.
                    // description") and as the Data payload.
                    resp.OK = true;
                    resp.Description = NumeroPaso + ". " + DescripcionPaso;
                    resp.Data = NumeroPaso;
                    break;

                case CLS_ServerZeroClient.eRequestType.GetDisponibilidadCFDI:
                    // An availability check: answering at all is the signal, so only OK and a
                    // fixed text are set.
                    resp.OK = true;
                    resp.Description = "Estamos en linea";
                    break;
                case CLS_ServerZeroClient.eRequestType.GetActEstadoCFDI:
                    resp.OK = true;
                    resp.Description = "Aquí debería estar el estado de actividad";
                    break;
                case CLS_ServerZeroClient.eRequestType.GetPercentageCFDI:
                    resp.OK = true;
                    resp.Description = "Aquí debería estar el porcentaje de avance de envío via correo";
                    break;
                // Request types without a case leave OK and Description as the Response
                // constructor set them, but the reply is still stamped and sent.
                default:
                    break;
            }

            // The timestamp is UTC, so it does not depend on the machine's time zone.
            resp.ResponseDate = DateTime.UtcNow;
            S0Client.SendResponse(resp);
        }
        #region Proceso de seteo de valores para pruebas en selección de proyecto

        /// <summary>
        /// Consulta la información del proyecto indicado y actualiza la configuración y las cadenas de conexión.
        /// </summary>
        public void VerifySelectProject(string ProjectId)
        {
            // Every failure, including FormatException from Convert.ToInt32 on a non-numeric
            // ProjectId, is rethrown with the "Error al consultar información del Project."
            // prefix. Nested calls can therefore stack prefixes.
            try
            {
                // The PushBitacora calls log progress through this method under the Exportar_CFD
                // type and the current user's ID.
                LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_Bitacora ObjBit = new LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_Bitacora();
                ObjBit.PushBitacora(LORVAVEX.PROCNASA.GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Exportar_CFD, "UpdateProjectsSelect - Inicio");

                // The local lookup comes first; the license web service below is consulted only
                // when it returns null.
                LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo ObjProyecto = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_Project().GetProjectFromSys(Convert.ToInt32(ProjectId));

                ObjBit.PushBitacora(LORVAVEX.PROCNASA.GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Exportar_CFD, "UpdateProjectsSelect - Despues de traernos el proyecto ObjProyecto: ");

                // Fallback path: the project is fetched from the license service and copied field
                // by field into the local CLS_ProjectInfo shape.
                if (ObjProyecto == null)
                {
                    //Nos traemos los Projects desde el web service
                    using (LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service ls = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service())
                    {
                        // The service expects a SOAP auth header whose user name and password are
                        // both passed through CLS_Encryption.Encrypt before sending.
                        ls.AuthSoapHdValue = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.AuthSoapHd();
                        ls.AuthSoapHdValue.UserName = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt("<LICENSE_SERVICE_USER>");
                        ls.AuthSoapHdValue.Password = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt("<LICENSE_SERVICE_PASSWORD>");

                        LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo ObjProyectoLic = ls.GetProject(Convert.ToInt32(ProjectId));

                        // If neither source knows the project, the method stops here, before
                        // CONFIG is changed.
                        if (ObjProyectoLic == null)
                        {
                            throw new Exception(string.Format("No se encontró información del projectId {0} en todos los medios disponibles.", ProjectId));
                        }

                        ObjProyecto = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();

                        // The service type spells this field EstuderDatabsase; the value is copied
                        // as-is into EstuderDatabase.
                        ObjProyecto.EstuderDatabase = ObjProyectoLic.EstuderDatabsase;
                        ObjProyecto.PasswordDatabase = ObjProyectoLic.PasswordDatabase;
                        ObjProyecto.EbookDatabase = ObjProyectoLic.EbookDatabase;
                        ObjProyecto.PasswordPassword = ObjProyectoLic.PasswordPassword;
                        ObjProyecto.ConfigurationName = ObjProyectoLic.ConfigurationName;
                        ObjProyecto.PasswordServer = ObjProyectoLic.PasswordServer;
                        ObjProyecto.PasswordUser = ObjProyectoLic.PasswordUser;
                        // Fields the service object doesn't provide get fixed values: IdSerial
                        // becomes 0, which later turns CONFIG.LicenseCode into "0", and
                        // LicenseSerial becomes empty.
                        ObjProyecto.IdSerial = 0;
                        ObjProyecto.Id = ObjProyectoLic.Id;
                        ObjProyecto.LicenseObjectId = ObjProyectoLic.LicenseObjectId;
                        ObjProyecto.LicenseSerial = string.Empty;
                    }
                }

                ObjBit.PushBitacora(LORVAVEX.PROCNASA.GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Exportar_CFD, "UpdateProjectsSelect - Fuera de IF");

                //Se pasan los parametros necesarios para le CONFIG
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder = ObjProyecto.EstuderDatabase;
                // From here the shared static CONFIG is rewritten. Every later caller in the
                // process sees the selected project until another VerifySelectProject call
                // replaces it.
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass = ObjProyecto.PasswordDatabase;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem = ObjProyecto.EbookDatabase;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password = ObjProyecto.PasswordPassword;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectName = ObjProyecto.ConfigurationName;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server = ObjProyecto.PasswordServer;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username = ObjProyecto.PasswordUser;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseCode = ObjProyecto.IdSerial.ToString();
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectCode = ObjProyecto.Id.ToString();
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseObjectId = ObjProyecto.LicenseObjectId;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseSerial = ObjProyecto.LicenseSerial;

                //Se crean las cadenas de conexion 
                if (!string.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username))
                {
                    // A non-empty Username selects SQL Server authentication. The three strings
                    // differ only in DATABASE: DbSystem, DbPass and DbEstuder on the same server
                    // and credentials.
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = String.Format("SERVER={0};UID={1};PWD={2};DATABASE={3};PROVIDER=SQLOLEDB;Max Pool Size=5000;Persist Security Info=False;Connect Timeout=3600;Packet Size =32767;Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem.ToString().Trim());
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString = String.Format("SERVER={0};UID={1};PWD={2};DATABASE={3};PROVIDER=SQLOLEDB;Max Pool Size=5000;Persist Security Info=False;Connect Timeout=3600;Packet Size =32767;Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass.ToString().Trim());
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString = String.Format("SERVER={0};UID={1};PWD={2};DATABASE={3};PROVIDER=SQLOLEDB;Max Pool Size=5000;Persist Security Info=False;Connect Timeout=3600;Packet Size =32767;Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder.ToString().Trim());
                }
                else
                {
                    // With no Username, integrated Windows authentication (Trusted_Connection) is
                    // used, again one string per database on the same server.
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = String.Format("Database={0};Server={1};Trusted_Connection=True; Packet Size=32767; Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString = String.Format("Database={0};Server={1};Trusted_Connection=True; Packet Size=32767; Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString = String.Format("Database={0};Server={1};Trusted_Connection=True; Packet Size=32767; Pooling=true;Connection Lifetime=1800;", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());
                }
                // The older CONN_STRING_* names mirror the new strings: SIST gets the Estuder
                // string, PASS the Pass string and BOOK the System string.
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_SIST = LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_PASS = LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;

                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CLAVE_SISTEMA = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Various.CLS_ConstValues.CLAVE_SISTEMA;

                // The test runs after CONFIG has already been rewritten. If it fails, the
                // exception is thrown but CONFIG and the connection strings still point to this
                // project.
                if (!SqlHelper.VerifyDatabaseConnection(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                {
                    throw new Exception(String.Format("La base de datos en el projectId {0} no existe en el servidor. Contacte al área de licencias.", ProjectId));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error al consultar información del Project. {0}", ex.Message));
            }
        }

        #endregion

        /// <summary>
        /// Obtiene el proyecto concentrador, crea su tabla de bitácora y guarda su base de datos y cadena de conexión.
        /// </summary>
        public void GetidProjectConcentradora()
        {
            // Saved first so the method can switch back to the current project after temporarily
            // selecting the concentrator.
            string ProjectCodeActual = LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectCode;
            DataSet ds = new DataSet();
            string IdConcentradora = string.Empty;

            // Assembly.Location is the DLL file path, so Parent is the folder holding the
            // assembly. The XML file is looked up there, not in the working directory as
            // GetProjects does.
            DirectoryInfo dirAssembly = new DirectoryInfo(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(dirAssembly.Parent.FullName, "<ARCHIVO_PROYECTO_CONCENTRADOR>");

            // Without the file nothing happens, and DBConcentrador and StringConectionConcentrador
            // keep their previous values.
            if (File.Exists(path))
            {
                ds.ReadXml(path);

                foreach (DataTable table in ds.Tables)
                {
                    // Each row overwrites IdConcentradora, so the Id used is the one in the last
                    // row of the last table.
                    foreach (DataRow row in table.Rows)
                    {
                        IdConcentradora = row["Id"].ToString();
                    }
                }

                // The order matters: select the concentrator, create the log table in its
                // database, copy its DbSystem and SystemConnectionString, then reselect the
                // original project. An exception thrown before the last step leaves CONFIG
                // pointing at the concentrator.
                if (!string.IsNullOrEmpty(IdConcentradora))
                {
                    VerifySelectProject(IdConcentradora);
                    CrearTablaBitacoraProcesosBlackLists();
                    DBConcentrador = LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem;
                    StringConectionConcentrador = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                    VerifySelectProject(ProjectCodeActual);
                }
            }
        }

        /// <summary>
        /// Crea la tabla de bitácora de procesos en la base de datos del sistema.
        /// </summary>
        public void CrearTablaBitacoraProcesosBlackLists()
        {
            // The statement runs against whatever CONFIG.SystemConnectionString holds now, so the
            // concentrator must already be selected, as GetidProjectConcentradora does.
            try
            {
                SqlHelper.ExecuteNonQuery("<SQL_CREAR_TABLA_BITACORA_PROCESOS>", LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception("CrearTablaBitacoraProcesosBlackLists: " + ex.Message);
            }
        }

        /// <summary>
        /// Inserta un registro en la bitácora de procesos de la base de datos concentradora.
        /// </summary>
        public void insertBitacoraProcesosBlackLists(int Actividad, string DescActividad, string Estatus, string Observaciones)
        {
            // Any failure, including one from the lazy concentrator lookup, is rethrown with the
            // method name as a prefix.
            try
            {
                CLS_CompaniaInfo objCompaniaInfo = new CLS_CompaniaBAL().GetCompaniaInfo();
                string PrefijoActividad = string.Empty;

                // Actividad values 1 to 4 choose a text prefix for the description; any other
                // value leaves the prefix empty but still inserts the row.
                switch (Actividad)
                {
                    case 1:
                        PrefijoActividad = "<ACTIVIDAD_1>";
                        break;
                    case 2:
                        PrefijoActividad = "<ACTIVIDAD_2>";
                        break;
                    case 3:
                        PrefijoActividad = "<ACTIVIDAD_3>";
                        break;
                    case 4:
                        PrefijoActividad = "<ACTIVIDAD_4>";
                        break;
                }

                // Lazy setup: the concentrator is looked up only on the first insert, while
                // DBConcentrador is still empty, and reused on later calls.
                if (string.IsNullOrEmpty(DBConcentrador))
                {
                    GetidProjectConcentradora();
                }

                // The time is formatted with a fixed culture so the result doesn't depend on the
                // machine's regional settings, then reduced to one of two values.
                string Horario = DateTime.Now.ToString("<FORMATO_FECHA>", new CultureInfo("<CULTURA>"));
                Horario = Horario.ToUpper() == "<VALOR_HORARIO>" ? "<VALOR_HORARIO>" : "<VALOR_HORARIO_ALTERNO>";

                // The concentrator database name is placed into the statement unquoted, so the
                // insert targets the concentrator's table even though the connection may differ.
                string StatementQuery = "<SQL_INSERT_INICIO>" + DBConcentrador + "<SQL_INSERT_TABLA>";
                // Each text value is passed through EscapeSqlValue before being wrapped in single
                // quotes. Actividad and Horario are added without it.
                StatementQuery = StatementQuery + "'" + EscapeSqlValue(objCompaniaInfo.Rfc) + "<SQL_SEPARADOR>";
                StatementQuery = StatementQuery + "'" + Actividad.ToString() + "<SQL_SEPARADOR>";
                StatementQuery = StatementQuery + "'" + EscapeSqlValue(PrefijoActividad + DescActividad) + "<SQL_SEPARADOR>";
                StatementQuery = StatementQuery + "'" + EscapeSqlValue(Estatus) + "<SQL_SEPARADOR>";
                StatementQuery = StatementQuery + "'" + EscapeSqlValue(Observaciones) + "<SQL_SEPARADOR>";
                StatementQuery = StatementQuery + "'" + Horario + "<SQL_INSERT_FIN>";

                // Runs on the concentrator's saved connection string, not on CONFIG, so the active
                // project is not changed here.
                SqlHelper.ExecuteNonQuery(StatementQuery, StringConectionConcentrador);
            }
            catch (Exception ex)
            {
                throw new Exception("insertBitacoraProcesosBlackLists: " + ex.Message);
            }
        }

        /// <summary>
        /// Duplica las comillas simples de un valor que se incluye como texto en una sentencia SQL.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Null becomes an empty string. Each single quote is doubled so it stays inside a
            // T-SQL string literal; for example a'b becomes a''b.
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// This and the following Process* methods take no arguments and return nothing; each only
        /// calls the matching verification or load method, which does all the work.
        /// </summary>
        private void ProcessVerify()
        {
            // Verificar
            Verify();
        }

        private void ProcessVerifyNewRFC()
        {
            // Verificar
            VerifyNewRFC();
        }

        private void ProcessUnificarComprobantesGM()
        {
            // Unificar comprobantes.
            UnificarComprobantesGM();
        }

        private void ProcessVerifyTotalAV()
        {
            // Verificar
            VerifyTotalAV();
        }

        private void ProcessVerifyTotal()
        {
            // Verificar
            VerifyTotal();
        }

        private void ProcessVerifyConsultation()
        {
            VerifyConsultation();
        }

        private void ProcessVerifyConsultationAll()
        {
            VerifyConsultationAll();
        }

        private void ProcessLoadEmpresasByDivisionLN()
        {
            // Cargar Empresas
            LoadEmpresasByDivisionLN();
        }
    }
}
