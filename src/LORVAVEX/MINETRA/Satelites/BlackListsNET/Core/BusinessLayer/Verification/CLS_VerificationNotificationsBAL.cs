/*
 * Checks a set of RFC values against the article 69-B notification list, either locally through
 * SQL Server or remotely through a SOAP web service, then bulk-loads the matches into a working
 * table and records the run in a verification log. Both validate methods first read the downloaded
 * notifications XML into a DataSet, because CreateTableTMP and BulkIns take the working table's
 * layout from it. The list method pulls supplier and/or client RFCs from the database, while the
 * individual method parses them from a block of text. The fallback local check goes through the
 * shared ObjRFC69B instance, whose connection string is exposed by ConnectionString. When anything
 * inside their main try block fails, both methods close the caller's connection, write a failed
 * log entry and throw a new Exception that carries the original message.
 */
using System;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Data.SqlTypes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Catalogos;
using System.Xml;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification
{
    /// <summary>
    /// The only state kept between calls is ObjRFC69B and its connection string; each validate
    /// method builds its other helpers anew on every call.
    /// </summary>
    public class CLS_VerificationNotificationsBAL
    {
        /// <summary>
        /// Runs the fallback local validation on the caller's connection, using whatever
        /// ConnectionString was last assigned to it.
        /// </summary>
        CLS_VerificationNotificationsDAL ObjRFC69B = new CLS_VerificationNotificationsDAL();

        int cont = 0;
        string sFilePath = "";

        /// <summary>
        /// Reads and writes the setting on ObjRFC69B directly; the fallback check passes this same
        /// string alongside the caller's connection.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return ObjRFC69B.ConnectionString;
            }
            set
            {
                ObjRFC69B.ConnectionString = value;
            }
        }

        /// <summary>
        /// Metodo para validar los RFC de proveedores y/o clientes contra la lista de notificaciones del articulo 69-B
        /// </summary>
        /// <param name="Origen">Tipo de lista Proveedores, Clientes o Todos</param>
        /// <param name="TipoVerificacion">Validacion local o por servicio web</param>
        public void ValidateGeneralNOT69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            //Variables
            DataTable ResultantTable;
            DataRow NewRow;
            // Starts with a single RFC column. The local path replaces it with the table the data
            // layer returns, while the web-service path imports rows from dtA into it in batches.
            DataTable dt_Origin = new DataTable();

            // An unopened placeholder, so the catch block can call Close on it even when no
            // project connection was ever created; Close on a connection that is not open does
            // nothing.
            SqlConnection Connection_S = new SqlConnection();

            //Instancias
            CLS_ConfiguracionLNBAL ObjGL = new CLS_ConfiguracionLNBAL();
            Funciones.Funciones objFunc = new Funciones.Funciones();

            CLS_RFCNotificaciones69BBAL ObjBookRFC69B = new CLS_RFCNotificaciones69BBAL();
            CLS_VerificationBAL objV = new CLS_VerificationBAL();
            CLS_VerificationDAL objVDAL = new CLS_VerificationDAL();
            CLS_RFCDOF69BBAL objRFCDOF69BBAL = new CLS_RFCDOF69BBAL();
            string Ordigen = "";
            DataTable dtInvoice = new DataTable();
            string userIni = string.Empty;

            ResultantTable = new DataTable();
            DataTable dt_tmp = new DataTable();
            DataTable dt_RfcVAlid = new DataTable();

            dt_Origin.Columns.Add("RFC", typeof(string));
            // This is read outside the try, so a failure here propagates unwrapped and writes no
            // failed log entry. IdProject decides both whether the project database is used and
            // whether the catch block closes Connection_S.
            CLS_ConfiguracionLNInfo objGNConnectionInfo = ObjGL.GetGeneralConfigInfo();
            int countRow = 0;
            try
            {
                //Initialize variables
                String URLServidor = objGNConnectionInfo.DirDescargaXML + "\\" + General.CLS_Constantes.XML_NOTIFICATIONS69B;
                // The same literal is used in both validate methods, so both load their matches
                // into the same working table.
                String tablename = "91945E1D-67A3-4CE1-87BD-52B3144443C6";
                DataSet RFC69BSat = new DataSet();
                // ReadXml infers the schema from the file; a missing or unreadable file throws
                // here and ends up in the catch block as a failed run.
                RFC69BSat.ReadXml(URLServidor);
                // This count is taken before either path adds rows to dt_Origin, and it is the
                // value passed to every GuardarBitacoraVerificacion call in this method.
                countRow = dt_Origin.Rows.Count;

                //Current User for Book RFC's 69 B
              
                if (PROCNASA.GLOBAL.gUsuario != null)
                {
                    userIni = PROCNASA.GLOBAL.gUsuario.Iniciales;
                }
                else
                {
                    userIni = General.CLS_Constantes.USR_DEFAULT;
                }

                // Local Validation
                if(TipoVerificacion == CLS_Enums_Info.VerificationType.Local)
                {
                    CLS_DownloadDAL download = new CLS_DownloadDAL();

                    // The project-database check runs only when a project is configured; otherwise
                    // dt_RfcVAlid stays empty and the fallback below does all the work.
                    if (objGNConnectionInfo.IdProject > 0)
                    {
                        CLS_Articulo69DAL Art = new CLS_Articulo69DAL();

                        if (Origen == CLS_Enums_Info.OriginType.Todos)
                        {
                            dt_Origin = Art.GetSuppliersAndClient(Connection);

                        }
                        else
                        {
                            dt_Origin = Art.GetSuppliersOrClient((CLS_Enums_Info.OriginType)Origen, Connection);
                        }

                        // This gives the table the same name the web-service path uses when it
                        // serializes dt_Origin.
                        dt_Origin.TableName = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.TABLA_RFCINDIVIDUAL;

                        // A second connection to the project database, built from IdProject, is
                        // opened here. The RFC table is created there, filled, and then validated
                        // against the XML.
                        string ConnectionString2 = objFunc.NewConnectionString(objGNConnectionInfo.IdProject);
                        Connection_S = new SqlConnection(ConnectionString2);
                        Connection_S.Open();

                        // The order matters: the table must exist before the bulk insert, and it
                        // must be filled before ValidateListArticle69B_V2 reads it.
                        download.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection_S);
                        download.BulkInsIndividual(dt_Origin, ConnectionHelper.RFCIndividualTableName, Connection_S);
                        dt_RfcVAlid = objVDAL.ValidateListArticle69B_V2(URLServidor, Connection_S, ConnectionString2);
                        Connection_S.Close();
                    }

                    // The fallback runs when there is no project or when the project check found
                    // no matches. It validates on the caller's connection through ObjRFC69B.
                    if (dt_RfcVAlid == null || dt_RfcVAlid.Rows.Count == 0)
                    {
                        dt_RfcVAlid = ObjRFC69B.ValidateListArticle69B_V2(URLServidor, Connection, ConnectionString);
                    }

                    // The working table is created from the XML schema and loaded with the
                    // matches, and only then is the book entry written with Origen and the user's
                    // initials.
                    download.CreateTableTMP(RFC69BSat, tablename, Connection);
                    download.BulkIns(dt_RfcVAlid, tablename, RFC69BSat, Connection);
                    ObjBookRFC69B.InsertBookNOTA69B(Origen, userIni, Connection);

                }
                else
                {
                    // Valida en el Servidor: Web Service
                    ValidacionWebService wb = new ValidacionWebService();
                    // SOAP authentication header; its credentials come from constants and it is
                    // reassigned to the client before every attempt.
                    AuthSoapHd header = new AuthSoapHd();

                    header.UserName = General.CLS_Constantes.WS_USR;
                    header.Password = General.CLS_Constantes.WS_PSS;

                    CLS_DownloadDAL Download = new CLS_DownloadDAL();
                    // These five attempts are shared by every batch of the run and are not reset
                    // between batches. Once five calls have failed in total, the run fails and no
                    // later batch is sent.
                    int intentos = 5;
                    bool IsWebServiceWorking = true;

                    DataTable dtA = null;

                    CLS_Articulo69DAL Art = new CLS_Articulo69DAL();
                    // Every origin RFC is fetched at once and then sent to the service in batches.
                    if (Origen != CLS_Enums_Info.OriginType.Todos)
                    {
                        dtA = Art.GetSuppliersOrClient((CLS_Enums_Info.OriginType)Origen, Connection);
                    }
                    else
                    {
                        dtA = Art.GetSuppliersAndClient(Connection);
                    }
                    // contador counts rows imported since the last send. Rows 1 through 199,999
                    // only raise it; row 200,000 takes the else branch, where it is imported and
                    // the batch is sent. Each full batch therefore holds 200,000 rows.
                    int contador = 0;
                    foreach (DataRow dRowS in dtA.Rows)
                    {
                        if (contador < 199999)
                        {
                            dt_Origin.ImportRow(dRowS);
                            contador++;
                        }
                        else
                        {
                            dt_Origin.ImportRow(dRowS);
                            dt_Origin.TableName = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.TABLA_RFCINDIVIDUAL;
                            // A fresh DataSet is needed because a DataTable can belong to only one
                            // DataSet. ds.Tables.Clear below detaches dt_Origin so it can be added
                            // again for the next batch or to ds3.
                            DataSet ds = new DataSet();
                            ds.Tables.Add(dt_Origin);

                            //Serializing
                            string xmlDoc = ds.GetXml();
                            DataTable dtConsulta = null;

                            // Repeats until a call succeeds, which sets IsWebServiceWorking to
                            // false, or until the shared attempt count runs out.
                            while (IsWebServiceWorking && intentos > 0)
                            {
                                try
                                {
                                    //Verify the web service availabily
                                    wb.AuthSoapHdValue = header;
                                    XmlDocument doc = new XmlDocument();
                                    doc.LoadXml(xmlDoc);

                                    wb.Timeout = -1;/*Infinito*/
                                    dtConsulta = wb.ValidateListArticle69BNOT(doc);

                                    // The first non-empty response is copied whole, so dt_RfcVAlid
                                    // takes on the service's columns. Later responses are appended
                                    // row by row into those columns.
                                    if (dt_RfcVAlid.Rows.Count == 0 & dtConsulta.Rows.Count > 0)
                                    {
                                        dt_RfcVAlid = dtConsulta.Copy();
                                    }
                                    else
                                    {
                                        foreach (DataRow dRow in dtConsulta.Rows)
                                        {
                                            // Each of the eleven named columns is copied as a
                                            // string; DBNull values become empty strings through
                                            // ToString.
                                            NewRow = dt_RfcVAlid.NewRow();
                                            NewRow["RFC"] = dRow["RFC"].ToString();
                                            NewRow["DatosBancarios"] = dRow["DatosBancarios"].ToString();
                                            NewRow["Universidad"] = dRow["Universidad"].ToString();
                                            NewRow["ClaveUniversidad"] = dRow["ClaveUniversidad"].ToString();
                                            NewRow["VersionSistema"] = dRow["VersionSistema"].ToString();
                                            NewRow["RFC_Solicitante"] = dRow["RFC_Solicitante"].ToString();
                                            NewRow["RFC_Servidor"] = dRow["RFC_Servidor"].ToString();
                                            NewRow["RFC_Consulta"] = dRow["RFC_Consulta"].ToString();
                                            NewRow["Firma"] = dRow["Firma"].ToString();
                                            NewRow["Observaciones"] = dRow["Observaciones"].ToString();
                                            NewRow["CertificadoFunRrhh"] = dRow["CertificadoFunRrhh"].ToString();
                                            dt_RfcVAlid.Rows.Add(NewRow);
                                        }
                                    }

                                    // Success ends the retry loop for this batch.
                                    IsWebServiceWorking = false;
                                }
                                catch (Exception ex)
                                {
                                    // Each failed attempt is appended to the day's log file before
                                    // waiting.
                                    saveLog(ex.Message,LORVAVEX.PROCNASA.GLOBAL.CONFIG.MinetraLnNOT69B);
                                    string mensaje = ex.Message;
                                    intentos -= 1;
                                    // The method waits 5 seconds after every failure, including
                                    // the last one. Five failures therefore add about 25 seconds
                                    // before the bare throw rethrows the original exception to the
                                    // outer catch, which wraps it.
                                    System.Threading.Thread.Sleep(5000);
                                    if (intentos == 0) throw;
                                }
                            }
                            // Resets for the next batch: the counter, the rows, the DataSet
                            // membership and the success flag, so the next retry loop runs again.
                            contador = 0;
                            dt_Origin.Clear();
                            ds.Tables.Clear();
                            if (dtConsulta != null) dtConsulta.Clear();
                            IsWebServiceWorking = true;
                        }
                    }
                    // Sends the remainder after the last full batch. For example, 450,000 rows go
                    // out as two batches of 200,000 and then 50,000 here. If the total is an exact
                    // multiple of 200,000, dt_Origin is empty and nothing is sent.
                    if (dt_Origin.Rows.Count > 0)
                    {
                        dt_Origin.TableName = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.TABLA_RFCINDIVIDUAL;

                        DataSet ds3 = new DataSet();
                        ds3.Tables.Add(dt_Origin);

                        //Serializing 
                        string xmlDoc = ds3.GetXml();
                        DataTable dtRegistros;

                        // The flag was reset to true after the last full batch, and intentos
                        // continues from whatever the earlier batches left.
                        while (IsWebServiceWorking && intentos > 0)
                        {
                            try
                            {
                                wb.AuthSoapHdValue = header;
                                XmlDocument doc = new XmlDocument();
                                doc.LoadXml(xmlDoc);

                                wb.Timeout = -1;/*Infinito*/
                                dtRegistros = wb.ValidateListArticle69BNOT(doc);

                                // The merge works the same way as in the full-batch loop: the
                                // first non-empty response is copied whole and later ones are
                                // appended row by row.
                                if (dt_RfcVAlid.Rows.Count == 0 & dtRegistros.Rows.Count > 0)
                                {
                                    dt_RfcVAlid = dtRegistros.Copy();
                                }
                                else
                                {
                                    foreach (DataRow dRow in dtRegistros.Rows)
                                    {
                                        NewRow = dt_RfcVAlid.NewRow();
                                        NewRow["RFC"] = dRow["RFC"].ToString();
                                        NewRow["DatosBancarios"] = dRow["DatosBancarios"].ToString();
                                        NewRow["Universidad"] = dRow["Universidad"].ToString();
                                        NewRow["ClaveUniversidad"] = dRow["ClaveUniversidad"].ToString();
                                        NewRow["VersionSistema"] = dRow["VersionSistema"].ToString();
                                        NewRow["RFC_Solicitante"] = dRow["RFC_Solicitante"].ToString();
                                        NewRow["RFC_Servidor"] = dRow["RFC_Servidor"].ToString();
                                        NewRow["RFC_Consulta"] = dRow["RFC_Consulta"].ToString();
                                        NewRow["Firma"] = dRow["Firma"].ToString();
                                        NewRow["Observaciones"] = dRow["Observaciones"].ToString();
                                        NewRow["CertificadoFunRrhh"] = dRow["CertificadoFunRrhh"].ToString();
                                        dt_RfcVAlid.Rows.Add(NewRow);
                                    }
                                }
                                IsWebServiceWorking = false;
                            }
                            catch (Exception ex)
                            {
                                saveLog(ex.Message, LORVAVEX.PROCNASA.GLOBAL.CONFIG.MinetraLnNOT69B);
                                string mensaje = ex.Message;
                                intentos -= 1;
                                System.Threading.Thread.Sleep(5000);
                                if (intentos == 0) throw;
                            }
                        }
                    }


                    //Creates Valid RFC table to be insert and updated
                    //Receives the datatable with only RFC complete and Valid and Create in Database

                    Download.CreateTableTMP(RFC69BSat, tablename, Connection);
                    // Every match collected across all batches is loaded in one bulk insert, and
                    // the book entry is written after that.
                    Download.BulkIns(dt_RfcVAlid, tablename, RFC69BSat, Connection);
                    ObjBookRFC69B.InsertBookNOTA69B(Origen, userIni, Connection);
                }

                //If has to save the invoces count, this part detects the option and sets the total amount of total invoices
                if (SaveInvoiceV == CLS_Enums_Info.SaveInvoiceTotals.Guardar)
                {
                    // Invoice totals are fetched only when the caller asks for them to be saved;
                    // otherwise the log entry gets null in their place.
                    dtInvoice = GetTotalInvoices(Connection, Origen, InvoiceModule, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B);
                    // Success entry: Ordigen stays as initialized and the flag is true. The
                    // failure path passes the exception message in this same argument and false.
                    objV.GuardarBitacoraVerificacion(countRow, Ordigen, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.MINETRA_BL_APPNAME_NOT69B, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, dtInvoice, OrigenVerificacion, true, ClaveVerificacion);
                }
                else
                {
                    objV.GuardarBitacoraVerificacion(countRow, Ordigen, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.MINETRA_BL_APPNAME_NOT69B, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, null, OrigenVerificacion, true, ClaveVerificacion);
                }
            }
            catch(Exception Ex)
            {
                // Closes the caller's connection, passed by ref, and the project connection only
                // when a project is configured.
                Connection.Close();
                if(objGNConnectionInfo.IdProject > 0)
                {
                    Connection_S.Close();
                }
                objV.GuardarBitacoraVerificacion(countRow, Ex.Message, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.MINETRA_BL_APPNAME_NOT69B, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                // Only the message text of the original exception is kept; it is not attached as
                // an inner exception.
                throw new Exception("Ocurrio un error al validar la informacion, intente mas tarde. Contacte a su Administrador. " + Ex.Message);
            }
        }

        /// <summary>
        /// Appends one formatted line to a log file whose name comes from the current date
        /// (dd_MM_yyyy), the user name and the project code, so entries are grouped into one file
        /// per day, user and project. Any exception is swallowed, so logging never interrupts the
        /// retry loops that call it.
        /// </summary>
        public void saveLog(string Message, string type)
        {
            try
            {
                string fileLog = string.Format(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.PATH_NOTIFICACIONES69B_LOG, DateTime.Now.ToString("dd_MM_yyyy"), PROCNASA.GLOBAL.CONFIG.Username, PROCNASA.GLOBAL.CONFIG.ProjectCode);
                if (!System.IO.Directory.Exists((LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.RUTA_LOG)))
                {
                    System.IO.Directory.CreateDirectory((General.CLS_Constantes.RUTA_LOG));
                }

                if (!System.IO.File.Exists(fileLog))
                {
                    // File.Create returns an open stream; disposing it releases the handle so
                    // AppendText can open the file.
                    System.IO.File.Create(fileLog).Dispose();
                }

                System.IO.StreamWriter file = System.IO.File.AppendText(fileLog);

                // FORMATO_LOG receives the timestamp, the type and the message as arguments 0, 1
                // and 2.
                file.Write(string.Format(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.FORMATO_LOG, DateTime.Now, type, Message));
                file.WriteLine();
                file.Flush();
                file.Close();
            }
            catch (Exception exception)
            {
                string message = exception.Message;
            }
        }       


        /// <summary>
        /// Follows the same flow as the list method, but the RFCs come from RFcs, the web service
        /// is called once with no batching, no book entry is written, and the log uses
        /// MINETRA_BL_APPNAME.
        /// </summary>
        public void ValidateIndividualNOT69B(CLS_Enums_Info.OriginType Origen, string RFcs, CLS_Enums_Info.VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            //Variables
            DataTable ResultantTable;
            DataRow NewRow;
            DataTable dt_Origin = new DataTable();

            SqlConnection Connection_S = new SqlConnection();

            //Instancias
            CLS_VerificationBAL Obj = new CLS_VerificationBAL();

            string Ordigen = "";
            ResultantTable = new DataTable();
            DataTable dt_tmp = new DataTable();
            DataTable dt_RfcVAlid = new DataTable();
            DataTable dtInvoice = new DataTable();

            DataTable BDataTable = new DataTable();

            dt_Origin.Columns.Add("RFC", typeof(string));

            CLS_ConfiguracionLNBAL ObjGL = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo objGNConnectionInfo = ObjGL.GetGeneralConfigInfo();

            int countRow=0;

            try
            {
                String URLServidor = objGNConnectionInfo.DirDescargaXML + "\\" + General.CLS_Constantes.XML_NOTIFICATIONS69B;
                String tablename = "91945E1D-67A3-4CE1-87BD-52B3144443C6";

                CLS_VerificationDAL objVDAL = new CLS_VerificationDAL();
                DataSet RFC69BSat = new DataSet();

                RFC69BSat.ReadXml(URLServidor);
                // As in the list method, this is taken while dt_Origin has no rows and is passed
                // to every log call here.
                countRow = dt_Origin.Rows.Count;
                
                 if (PROCNASA.GLOBAL.gUsuario != null)
                {
                     var userIni = PROCNASA.GLOBAL.gUsuario.Iniciales;
                }

                //Local Validation
                if (TipoVerificacion == CLS_Enums_Info.VerificationType.Local)
                {
                    CLS_DownloadDAL download = new CLS_DownloadDAL();

                    // In the local path RFcs is parsed only inside this branch; without a project
                    // dt_Origin stays empty and only the fallback runs.
                    if (objGNConnectionInfo.IdProject > 0)
                    {
                        if (RFcs != null && RFcs.Length > 0)
                        {
                            // Splits only on CRLF. For example, "AAA\r\nBBB\r\n\r\n" gives AAA,
                            // BBB and two empty strings, and the empty strings are skipped. The
                            // emptiness check runs before Trim, so a line of only spaces is added
                            // as an empty RFC.
                            string[] RfcsL = RFcs.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                            foreach(string rc in RfcsL)
                            {
                                if (!string.IsNullOrEmpty(rc))
                                {
                                    DataRow newRow = dt_Origin.NewRow();
                                    newRow["RFC"] = rc.Trim();
                                    dt_Origin.Rows.Add(newRow);
                                }
                            }
                        }

                        Funciones.Funciones objFunc = new Funciones.Funciones();
                        string ConnectionString2 = objFunc.NewConnectionString(objGNConnectionInfo.IdProject);
                        Connection_S = new SqlConnection(ConnectionString2);
                        Connection_S.Open();

                        download.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection_S);
                        download.BulkInsIndividual(dt_Origin, ConnectionHelper.RFCIndividualTableName, Connection_S);
                        dt_RfcVAlid = objVDAL.ValidateListArticle69B_V2(URLServidor, Connection_S, ConnectionString2);
                        Connection_S.Close();                        
                    }

                    // The same fallback as in the list method, followed by the table load, with no
                    // book entry afterwards.
                    if (dt_RfcVAlid == null || dt_RfcVAlid.Rows.Count == 0)
                    {
                        dt_RfcVAlid = ObjRFC69B.ValidateListArticle69B_V2(URLServidor, Connection, ConnectionString);
                    }

                    download.CreateTableTMP(RFC69BSat, tablename, Connection);
                    download.BulkIns(dt_RfcVAlid, tablename, RFC69BSat, Connection);
                } else { 
                   // Valida en el Servidor: Web Service
                    ValidacionWebService wb = new ValidacionWebService();
                    AuthSoapHd header = new AuthSoapHd();

                    header.UserName = General.CLS_Constantes.WS_USR;
                    header.Password = General.CLS_Constantes.WS_PSS;

                    CLS_DownloadDAL Download = new CLS_DownloadDAL();
                    int intentos = 5;
                    bool IsWebServiceWorking = true;

                    if (RFcs != null && RFcs.Length > 0)
                    {
                        // Parsed the same way as in the local path, so the same CRLF and
                        // whitespace rules apply.
                        string [] RfcsL = RFcs.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                        foreach(string rc in RfcsL)
                        {
                            if (!string.IsNullOrEmpty(rc))
                            {
                                DataRow newRow = dt_Origin.NewRow();
                                newRow["RFC"] = rc.Trim();
                                dt_Origin.Rows.Add(newRow);
                            }
                        }
                    }

                    // The whole list goes to the service in one call, however many RFCs it holds.
                    dt_Origin.TableName = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General.CLS_Constantes.TABLA_RFCINDIVIDUAL;

                    DataSet ds3 = new DataSet();
                    ds3.Tables.Add(dt_Origin);

                    //Serializing 
                    string xmlDoc = ds3.GetXml();

                    // Failed attempts here are not written to the log file. After five failures
                    // the run fails.
                    while (IsWebServiceWorking && intentos > 0)
                    {
                        try
                        {
                            wb.AuthSoapHdValue = header;
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(xmlDoc);

                            wb.Timeout = -1;/*Infinito*/
                            // The response replaces dt_RfcVAlid outright, with no merging.
                            dt_RfcVAlid = wb.ValidateListArticle69BNOT(doc);
                            IsWebServiceWorking = false;
                        }
                        catch (Exception ex)
                        {
                            string mensaje = ex.Message;
                            intentos -= 1;
                            System.Threading.Thread.Sleep(5000);
                            if (intentos == 0) throw;
                        }
                    }
                    // Creates the working table from the XML schema and bulk-loads the service's
                    // matches into it.
                    Download.CreateTableTMP(RFC69BSat, tablename, Connection);
                    Download.BulkIns(dt_RfcVAlid, tablename, RFC69BSat, Connection);

                }

                if (SaveInvoiceV == CLS_Enums_Info.SaveInvoiceTotals.Guardar)
                {
                    dtInvoice = GetTotalInvoices(Connection, Origen, InvoiceModule, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B);
                    // This log entry uses MINETRA_BL_APPNAME, while the list method uses the
                    // NOT69B constant.
                    Obj.GuardarBitacoraVerificacion(countRow, Ordigen, General.CLS_Constantes.MINETRA_BL_APPNAME, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, dtInvoice, OrigenVerificacion, true, ClaveVerificacion);
                }
                else
                {
                    Obj.GuardarBitacoraVerificacion(countRow, Ordigen, General.CLS_Constantes.MINETRA_BL_APPNAME, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, null, OrigenVerificacion, true, ClaveVerificacion);
                }
            }
            catch (Exception ex)
            {
                // The cleanup is the same as in the list method: both connections are closed and
                // the failure is logged before the wrapped exception is thrown.
                Connection.Close();
                if(objGNConnectionInfo.IdProject > 0)
                {
                    Connection_S.Close();
                }
                Obj.GuardarBitacoraVerificacion(countRow, ex.Message, General.CLS_Constantes.MINETRA_BL_APPNAME, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                throw new Exception("Ocurrio un error al validar la informacion, intente mas tarde. Contacte a su Administrador. " + ex.Message);
            }
        }

        /// <summary>
        /// Delegates to the data layer with the same four arguments. Callers invoke it inside their
        /// own try, so when it fails its wrapped message is wrapped a second time by the caller's
        /// catch, leaving the original text behind both prefixes.
        /// </summary>
        public DataTable GetTotalInvoices(SqlConnection Connection, CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.ArticleType CurrentArt)
        {
            try
            {
                CLS_VerificationDAL FuncionesD = new CLS_VerificationDAL();
                DataTable dt_ListRFC = new DataTable();
                dt_ListRFC = FuncionesD.GetTotalInvoices(Connection, Origen, InvoiceModule, CurrentArt);

                return dt_ListRFC;
            }
            catch (Exception ex)
            {
                // Closes the caller's connection before rethrowing; the caller's catch then closes
                // it again.
                Connection.Close();
                throw new Exception("Ocurrio un error al validar la informacion, intente mas tarde contacte a su Administrador" + ex.Message);
            }
        }
    }
}
