/*
 * Checks a company's RFCs against the Article 69-B list, stores the matches in the ArticulosDOF
 * table, and writes a verification log entry. Both validation methods first read the downloaded
 * DatosArticulo69B.xml into a DataSet, whose shape drives the table creation and the bulk insert.
 * Each then takes one of two routes. A Local check runs in SQL Server, first in a per-project
 * database when IdProject is set and then on the caller's connection if that gives no rows. The
 * other route calls ValidacionWebService with up to five attempts, five seconds apart. The list
 * method reads RFCs from the supplier and client tables and sends them in batches, while the
 * individual method parses a comma-separated string. On any failure both close the caller's
 * connection, log a failed verification and throw a new exception, so the caller must reopen the
 * connection before using it again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using System.Threading;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using System.Xml;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using System.IO;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification
{
    /// <summary>
    /// Apart from loDataLayer, whose connection string is set through ConnectionString, the
    /// validation methods keep all their working tables, helpers and connections in locals created
    /// per call.
    /// </summary>
    public class CLS_VerificationDOFBAL
    {
        /// <summary>
        /// Handler signature taking the sender and a CLS_BackgroundResponseInfo payload.
        /// </summary>
        public delegate void Callback(System.Object sender, CLS_BackgroundResponseInfo e);
        int Total = 0;
        /// <summary>
        /// Data layer for the Local fallback check on the caller's connection; its connection
        /// string is the one exposed by ConnectionString.
        /// </summary>
        CLS_VerificationDOFDAL loDataLayer = new CLS_VerificationDOFDAL();
        string CadenaConectar = String.Empty;

        /// <summary>
        /// Passes straight through to loDataLayer, so it must be set before a Local check that
        /// falls back to the caller's connection, because that call receives this string alongside
        /// the connection.
        /// </summary>
        public String ConnectionString
        {
            get { return loDataLayer.ConnectionString; }
            set { loDataLayer.ConnectionString = value; }
        }


        /// <summary>
        /// Validates every RFC of the suppliers and/or clients chosen by Origen. Connection is used
        /// as given and never opened here; it serves to read RFCs, rebuild ArticulosDOF and write
        /// the book entry, and it is closed on failure. SaveInvoiceV decides whether invoice totals
        /// are attached to the log entry.
        /// </summary>
        public void ValidateGeneralDOF69B_ByList(OriginType Origen, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            DataTable dtArticle69B = new DataTable();
            DataTable dtVerificacion = new DataTable();
            DataTable dtAuxiliar = new DataTable();
            DataTable dtTemp;
            SqlConnection conn = new SqlConnection();
            CLS_VerificationBAL loVerification = new CLS_VerificationBAL();
            CLS_VerificationDAL loVerificationDAL = new CLS_VerificationDAL();
            Funciones.Funciones loFunciones = new Funciones.Funciones();
            string TrabajadorReporta = String.Empty;
            string NoDocument = "RFCEmpresa";           
            // Single RFC column that the web path fills batch by batch; the Local path replaces
            // the whole table with the query result.
            dtAuxiliar.Columns.Add("RFC", typeof(String));           
            CLS_ConfiguracionLNBAL loDataLayerConfiguracionLN = new CLS_ConfiguracionLNBAL();
            // Supplies DirDescargaXML, the folder holding the downloaded list, and IdProject,
            // which switches the Local check to a per-project database.
            CLS_ConfiguracionLNInfo loConfig = loDataLayerConfiguracionLN.GetGeneralConfigInfo();
            int CargoSolicitudes = 0;
            try
            {
                string RutaDescargaArticulo69B = loConfig.DirDescargaXML + "DatosArticulo69B.xml";
                string TablaSQL = "ArticulosDOF";

                DataSet loDataSet = new DataSet();
                // The file is used for its shape: CreateTableTMP and BulkIns receive this DataSet
                // to build and fill ArticulosDOF. A missing or unreadable file throws here and
                // ends in the failure log entry in the catch below.
                loDataSet.ReadXml(RutaDescargaArticulo69B);

                CargoSolicitudes = dtAuxiliar.Rows.Count;
               
                

                // The signed-in user's initials go into the book entry; a run with no user records
                // SIST.
                if ((LORVAVEX.PROCNASA.GLOBAL.gUsuario != null))
                {
                    TrabajadorReporta = LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales;
                }
                else
                {
                    TrabajadorReporta = "SIST";
                }

                // Local matches in SQL Server; any other VerificationType sends the RFCs to the
                // web service.
                if (TipoVerificacion == VerificationType.Local)
                {
                            
                    CLS_DownloadDAL DataLayerDownload = new CLS_DownloadDAL();


                    // With a project id the RFCs are checked inside that project's database. There
                    // the RFC table is rebuilt, filled in bulk and matched, and the dedicated
                    // connection is closed right after.
                    if (loConfig.IdProject > 0)
                    {
                        CLS_Articulo69DAL dl = new CLS_Articulo69DAL();

                        if (Origen != OriginType.Todos)
                        {
                            dtAuxiliar = dl.GetSuppliersOrClient(Origen, Connection);
                        }
                        else
                        {
                            dtAuxiliar = dl.GetSuppliersAndClient(Connection);
                        }

                        dtAuxiliar.TableName = "ValidateClsAndProv";
                        string cnn = loFunciones.NewConnectionString(loConfig.IdProject);
                        conn = new SqlConnection(cnn);
                        conn.Open();
                        ////se selecciona el RFC, se elimina la tabla y se crea nuevamente la tabla.
                        DataLayerDownload.CreateTableRFCIndividual("RFCvalidarIndividual", conn);
                        //se ingresan los rfc a la tabla dinamicamente el BulkIns(datos, nombre de tabla, conexion).
                        DataLayerDownload.BulkInsIndividual(dtAuxiliar, "RFCvalidarIndividual", conn);
                        //se valida el RFC
                        dtArticle69B = loVerificationDAL.ValidateListArticle69B_V2(RutaDescargaArticulo69B, conn, cnn);
                        conn.Close();
                    }



                    // A null or empty result, including when IdProject is 0 and the project step
                    // was skipped, falls back to checking on the caller's connection with
                    // loDataLayer.
                    if (dtArticle69B == null || dtArticle69B.Rows.Count == 0)
                    {
                        //se valida el RFC
                        dtArticle69B = loDataLayer.ValidateListArticle69B_V2(RutaDescargaArticulo69B, Connection, ConnectionString);
                    }
                    //se crea nueva tabla
                    DataLayerDownload.CreateTableTMP(loDataSet, TablaSQL, Connection);
                    //se ingresan los registros a la nueva tabla el BulkIns(datos, Nombre de la tabla, Conexion).
                    DataLayerDownload.BulkIns(dtArticle69B, TablaSQL, loDataSet, Connection);                    

                    // The book entry is written only after ArticulosDOF has been refilled; neither
                    // path of ValidateIndividualDOF69B does this.
                    CLS_RFCDOF69BBAL clsbook = new CLS_RFCDOF69BBAL();
                    clsbook.InsertBookDOFA69B(Origen, TrabajadorReporta, Connection);

                }  //Procnasa
                else
                {
                    int Intentos = 5;
                    bool volver = true;
                    // INICIO Se Usa para realizar los llamados por Lotes de RFC
                    // y poder retornar los resultados por lotes a la aplicacion
                    ValidacionWebService validarService = new ValidacionWebService();
                    // Se ingresan los datos de acceso, basados en la forma del sat
                    AuthSoapHd auth1 = new AuthSoapHd();
                    //usuario y clave para validar los RFC
                    auth1.UserName = "<username>";
                    auth1.Password = "<password>";
                    CLS_DownloadDAL DataLayerDownload = new CLS_DownloadDAL();
                    DataRow dr;
                    dtTemp = null;
                    CLS_Articulo69DAL DataLayerArt69B = new CLS_Articulo69DAL();
                    // The same supplier and client selection as the Local path, read on the
                    // caller's connection.
                    if (Origen != OriginType.Todos)
                    {
                        dtTemp = DataLayerArt69B.GetSuppliersOrClient(Origen, Connection);
                    }
                    else
                    {
                        dtTemp =  DataLayerArt69B.GetSuppliersAndClient(Connection);
                    }
                    // Counts the rows queued in the current batch. Rows are only queued while
                    // total is below 199,999; the next row is queued too and triggers the call, so
                    // each full batch holds 200,000 RFCs. Example: 450,000 RFCs give two calls of
                    // 200,000 each, then a final call of 50,000 from the remainder block.
                    int total = 0;
                    foreach (DataRow row in dtTemp.Rows)
                    {
                        if (total < 199999)
                        {
                            dtAuxiliar.ImportRow(row);                            
                            total = total + 1;
                        }
                        else
                        {
                            dtAuxiliar.ImportRow(row);                            
                            // GetXml names each row element after the table, so every RFC is sent
                            // as a ValidateClsAndProv element with an RFC child inside the
                            // DataSet's root element.
                            dtAuxiliar.TableName = "ValidateClsAndProv";
                            DataSet i = new DataSet();
                            // The table is attached to a fresh DataSet for each batch and detached
                            // again by i.Tables.Clear() below, because a DataTable cannot belong
                            // to two DataSets at once.
                            i.Tables.Add(dtAuxiliar);
                            String Rfcs = i.GetXml();                            
                            DataTable dtTemp2 = null;
                            // Intentos is shared by every batch and by the remainder, and only
                            // volver is reset per batch, so the five attempts cover the whole run.
                            // Each failed attempt is logged; the fifth is thrown, the others wait 5 seconds.
                            while ((volver == true) && Intentos > 0)
                            {
                                try
                                {

                                    validarService.AuthSoapHdValue = auth1;

                                    XmlDocument Rfc = new XmlDocument();
                                    // The XML string is parsed again on each attempt, so a retry
                                    // resends the same batch.
                                    Rfc.LoadXml(Rfcs);

                                    // -1 turns off the client timeout, so a large batch waits as
                                    // long as the service needs.
                                    validarService.Timeout = -1;
                                    dtTemp2 = validarService.ValidateListArticle69BDOF(Rfc);
                                    // The first non-empty reply is copied whole and gives
                                    // dtArticle69B its columns. Later replies are appended field
                                    // by field into those columns. Because & evaluates both sides,
                                    // a null reply throws here and is retried like any other
                                    // failure.
                                    if (dtArticle69B.Rows.Count == 0 & dtTemp2.Rows.Count>0)
                                    {
                                        dtArticle69B = dtTemp2.Copy();
                                    }
                                    else
                                    {
                                        foreach (DataRow fila in dtTemp2.Rows)
                                        {
                                            // Each value goes through ToString, so a DBNull field
                                            // arrives as an empty string.
                                            dr = dtArticle69B.NewRow();
                                            dr["RFC"] = fila["RFC"].ToString();
                                            dr["RazonSocial"] = fila["RazonSocial"].ToString();
                                            dr["OpinionSat"] = fila["OpinionSat"].ToString();
                                            dr["DOFRetAdj"] = fila["DOFRetAdj"].ToString();
                                            dr["SatPresDefi"] = fila["SatPresDefi"].ToString();
                                            dr["DOFPublicacionPresuncion"] = fila["DOFPublicacionPresuncion"].ToString();
                                            dr["SatPresSentFavor"] = fila["SatPresSentFavor"].ToString();
                                            dr["DOFPresDesvirtuados"] = fila["DOFPresDesvirtuados"].ToString();
                                            dr["FechaPublicacionDOFPresDesvirtuados"] = fila["FechaPublicacionDOFPresDesvirtuados"].ToString();
                                            dr["SatPresSTPSADO"] = fila["SatPresSTPSADO"].ToString();
                                            dr["DOFEnglobada"] = fila["DOFEnglobada"].ToString();
                                            dtArticle69B.Rows.Add(dr);
                                        }
                                    }
                                    // Clearing volver ends the attempts for this batch; whatever
                                    // Intentos remains carries over to the next batch.
                                    volver = false;
                                }
                                catch (Exception ex)
                                {
                                    saveLog(ex.Message, "Error");
                                    string Mensaje = ex.Message;
                                    Intentos--;
                                    if (Intentos <= 0) { throw; }
                                    System.Threading.Thread.Sleep(5000);

                                }

                            }
                            
                            // Resets for the next batch: the counter, the queued RFCs, the DataSet
                            // link, and volver so the next batch is attempted.
                            total = 0;
                            dtAuxiliar.Clear();
                            i.Tables.Clear();
                            // Clearing dtTemp2 leaves dtArticle69B untouched, since it holds
                            // either a Copy or newly added rows.
                            dtTemp2.Clear();
                            volver = true;
                        }
                    }

                    // Sends the RFCs left over after the last full batch; when the total is an
                    // exact multiple of 200,000 nothing is left and no extra call is made.
                    if (dtAuxiliar.Rows.Count > 0) //ejecuta cuando la tabla en memoria no esta vacia
                    {
                        dtAuxiliar.TableName = "ValidateClsAndProv";
                        DataSet i = new DataSet();
                        i.Tables.Add(dtAuxiliar);
                        String Rfcs = i.GetXml();
                        DataTable dtTemp2 = null;
                        // Uses whatever Intentos the full batches left, so if they already used
                        // four attempts, a single failure here throws.
                        while ((volver == true) && Intentos > 0)
                        {
                            try
                            {
                                validarService.AuthSoapHdValue = auth1;

                                XmlDocument Rfc = new XmlDocument();
                                Rfc.LoadXml(Rfcs);

                                validarService.Timeout = -1;
                                dtTemp2 = validarService.ValidateListArticle69BDOF(Rfc);
                                
                                // Same merge rule as for full batches: copy the first non-empty
                                // reply, append the rest.
                                if (dtArticle69B.Rows.Count == 0 & dtTemp2.Rows.Count > 0)
                                {
                                    dtArticle69B = dtTemp2.Copy();
                                }
                                else
                                {
                                    foreach (DataRow fila in dtTemp2.Rows)
                                    {
                                        dr = dtArticle69B.NewRow();
                                        dr["RFC"] = fila["RFC"].ToString();
                                        dr["RazonSocial"] = fila["RazonSocial"].ToString();
                                        dr["OpinionSat"] = fila["OpinionSat"].ToString();
                                        dr["DOFRetAdj"] = fila["DOFRetAdj"].ToString();
                                        dr["SatPresDefi"] = fila["SatPresDefi"].ToString();
                                        dr["DOFPublicacionPresuncion"] = fila["DOFPublicacionPresuncion"].ToString();
                                        dr["SatPresSentFavor"] = fila["SatPresSentFavor"].ToString();
                                        dr["DOFPresDesvirtuados"] = fila["DOFPresDesvirtuados"].ToString();
                                        dr["FechaPublicacionDOFPresDesvirtuados"] = fila["FechaPublicacionDOFPresDesvirtuados"].ToString();
                                        dr["SatPresSTPSADO"] = fila["SatPresSTPSADO"].ToString();
                                        dr["DOFEnglobada"] = fila["DOFEnglobada"].ToString();
                                        dtArticle69B.Rows.Add(dr);
                                    }

                                }
                                
                                volver = false;
                            }
                            catch (Exception ex)
                            {
                                saveLog(ex.Message, "Error");
                                string Mensaje = ex.Message;
                                Intentos--;
                                if (Intentos <= 0) { throw; }
                                System.Threading.Thread.Sleep(5000);

                            }

                        }
                    }

                    // Reached only after every call has succeeded, so ArticulosDOF is rebuilt from
                    // the complete merged result.
                    DataLayerDownload.CreateTableTMP(loDataSet, TablaSQL, Connection);
                    DataLayerDownload.BulkIns(dtArticle69B, TablaSQL, loDataSet, Connection);
                    CLS_RFCDOF69BBAL clsbook = new CLS_RFCDOF69BBAL();
                    clsbook.InsertBookDOFA69B(Origen, TrabajadorReporta, Connection);

                }


                // With Guardar the invoice totals for the selected origin and module go into the
                // log entry; otherwise the entry carries null in their place.
                if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                {
                    dtVerificacion = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.DOF69B);
                    loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, NoDocument, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, dtVerificacion, OrigenVerificacion, true, ClaveVerificacion);
                }
                else
                {                
                    loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, NoDocument, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, null, OrigenVerificacion, true, ClaveVerificacion);
                }
                

            }
            catch (Exception ex)
            {
                // Closes the caller's connection and, when a project database was used, the
                // project connection. It then writes a failed entry with the error text in place
                // of NoDocument. Only the message text is carried into the new exception.
                Connection.Close();
                if (loConfig.IdProject > 0) { conn.Close(); }
                loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, ex.Message, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                throw new Exception("Error al Subir los archivos" + ex.Message);
            }



        }





        /// <summary>
        /// Appends one timestamped line per call to a log file under a logs folder relative to the
        /// working directory. There is one file per day, user and project code.
        /// </summary>
        public void saveLog(String Message, String type)
        {

            // All errors, such as a null GLOBAL.CONFIG or a locked file, are swallowed, so logging
            // cannot interrupt the retry loop that calls it.
            try
            {
                // Example: user and project codes U and P give logs\20240131-Log-U-P.txt on that
                // day, so every run on the same day appends to the same file.
                string filePathName = string.Format(@"logs\{0}-Log-{1}-{2}.txt", DateTime.Now.ToString("yyyyMMdd"), GLOBAL.CONFIG.Username, GLOBAL.CONFIG.ProjectCode);
                if (!System.IO.Directory.Exists(@"logs"))
                {
                    System.IO.Directory.CreateDirectory(@"logs");
                }
                if (!File.Exists(filePathName))
                {
                    // File.Create returns an open stream; disposing it at once leaves the new
                    // empty file closed for AppendText.
                    File.Create(filePathName).Dispose();
                }


                StreamWriter log = File.AppendText(filePathName);
                // Each line is the current local time, the type in brackets, then the message.
                log.Write(string.Format(@"y{0} [{1}] {2}", DateTime.Now, type, Message));
                log.WriteLine();
                log.Flush();
                log.Close();
            }
            catch (Exception) { }

        }


        /// <summary>
        /// Validates the RFCs given in RFcs as a comma-separated string instead of reading them
        /// from the supplier and client tables. It takes the same parameters and failure handling
        /// as the list method, makes a single web call and writes no book entry.
        /// </summary>
        public void ValidateIndividualDOF69B(OriginType Origen, string RFcs, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            DataTable dtVerificacion = new DataTable();
            DataTable dtAuxiliar = new DataTable();
            DataTable dtArticle69B = new DataTable();
            dtAuxiliar = new DataTable();
            dtArticle69B = new DataTable();
            CLS_VerificationBAL loVerification = new CLS_VerificationBAL();
            SqlConnection conn = new SqlConnection(); 
            CLS_ConfiguracionLNBAL loDataLayerConfiguracionLN = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo loConfig = loDataLayerConfiguracionLN.GetGeneralConfigInfo();
            string TrabajadorReporta = String.Empty;
            string NoDocument = "RFCEmpresa";                                  
            dtAuxiliar.Columns.Add("RFC", typeof(String));            
            int CargoSolicitudes = 0;
            // Only commas separate RFCs; StringSplitOptions.None keeps empty pieces, which the
            // loops below skip.
            string[] separadores = new string[] { "," };
            try
            {
                string RutaDescargaArticulo69B = loConfig.DirDescargaXML + "DatosArticulo69B.xml";
                string TablaSQL = "ArticulosDOF";
                CLS_VerificationDAL loVerificationDAL = new CLS_VerificationDAL();
                Funciones.Funciones loFunciones = new Funciones.Funciones();

                DataSet loDataSet = new DataSet();
                loDataSet.ReadXml(RutaDescargaArticulo69B);
                CargoSolicitudes = dtAuxiliar.Rows.Count;

                if ((LORVAVEX.PROCNASA.GLOBAL.gUsuario != null))
                {
                    TrabajadorReporta = LORVAVEX.PROCNASA.GLOBAL.gUsuario.Iniciales;

                }

                if (TipoVerificacion == VerificationType.Local)
                {
                    CLS_DownloadDAL DataLayerDownload = new CLS_DownloadDAL();

                    if (loConfig.IdProject > 0)
                    {
                        // RFCs are parsed only when IdProject is set; without it the project step
                        // is skipped and the check runs straight on the caller's connection.
                        // Example: "A, B,,C" gives rows A, B and C; the empty piece is dropped and
                        // " B" is trimmed.
                        if (RFcs != null && RFcs.Length > 0)
                        {
                            foreach (string RFCImportar in RFcs.Split(separadores, StringSplitOptions.None))
                            {
                                //Se ingresa el RFC a validar
                                if (!string.IsNullOrEmpty(RFCImportar))
                                {
                                    DataRow row = dtAuxiliar.NewRow();
                                    row["RFC"] = RFCImportar.Trim();
                                    dtAuxiliar.Rows.Add(row);
                                }
                            }
                        }

                        string cnn = loFunciones.NewConnectionString(loConfig.IdProject);
                        conn = new SqlConnection(cnn);
                        conn.Open();
                        ////se selecciona el RFC, se elimina la tabla y se crea nuevamente la tabla.
                        DataLayerDownload.CreateTableRFCIndividual("RFCvalidarIndividual", conn);
                        //se ingresan los rfc a la tabla dinamicamente el BulkIns(datos, nombre de tabla, conexion).
                        DataLayerDownload.BulkInsIndividual(dtAuxiliar, "RFCvalidarIndividual", conn);
                        //se valida el RFC
                        dtArticle69B = loVerificationDAL.ValidateListArticle69B_V2(RutaDescargaArticulo69B, conn, cnn);
                        conn.Close();
                    }

                    // The same fallback as the list method: a null or empty project result is
                    // checked again on the caller's connection.
                    if (dtArticle69B == null || dtArticle69B.Rows.Count == 0)
                    {
                        //se valida el RFC
                        dtArticle69B = loDataLayer.ValidateListArticle69B_V2(RutaDescargaArticulo69B, Connection, ConnectionString);
                    }
                    //se crea nueva tabla
                    DataLayerDownload.CreateTableTMP(loDataSet, TablaSQL, Connection);
                    //se ingresan los registros a la nueva tabla el BulkIns(datos, Nombre de la tabla, Conexion).
                    DataLayerDownload.BulkIns(dtArticle69B, TablaSQL, loDataSet, Connection);



                }  //Procnasa
                else
                {
                    int Intentos = 5;
                    bool volver = true;
                    ValidacionWebService validarService = new ValidacionWebService();
                    // Se ingresan los datos de acceso, basados en la forma del sat
                    AuthSoapHd auth1 = new AuthSoapHd();
                    //usuario y clave para validar los RFC
                    auth1.UserName = "<username>";
                    auth1.Password = "<password>";
                    CLS_DownloadDAL DataLayerDownload = new CLS_DownloadDAL();
                    DataRow dr;
                    // Here the string is parsed regardless of IdProject, since the web service
                    // needs the RFCs in every case.
                    if (RFcs != null && RFcs.Length > 0)
                    {
                        foreach (string RFCImportar in RFcs.Split(separadores, StringSplitOptions.None))
                        {
                            //Se ingresa el RFC a validar
                            if (!string.IsNullOrEmpty(RFCImportar))
                            {
                                dr = dtAuxiliar.NewRow();
                                dr["RFC"] = RFCImportar.Trim();
                                dtAuxiliar.Rows.Add(dr);
                            }
                        }
                    }

                    // All RFCs go in one call with no batching, serialised the same way as in the
                    // list method.
                    dtAuxiliar.TableName = "ValidateClsAndProv";
                    DataSet i = new DataSet();
                    i.Tables.Add(dtAuxiliar);
                    String Rfcs = i.GetXml();
                    // Five attempts, five seconds apart; unlike the list method, failures are not
                    // written with saveLog.
                    while ((volver == true) && Intentos > 0)
                    {
                        try
                        {

                            validarService.AuthSoapHdValue = auth1;

                            XmlDocument Rfc = new XmlDocument();
                            Rfc.LoadXml(Rfcs);

                            validarService.Timeout = -1;
                            // The reply replaces dtArticle69B outright; nothing is merged.
                            dtArticle69B = validarService.ValidateListArticle69BDOF(Rfc);
                            volver = false;
                        }
                        catch (Exception ex)
                        {
                            string Mensaje = ex.Message;
                            Intentos--;
                            if (Intentos <= 0) { throw; }
                            System.Threading.Thread.Sleep(5000);

                        }

                    }
                    // Results are stored only after a successful call. Unlike the list check, no
                    // book entry is recorded here.
                    DataLayerDownload.CreateTableTMP(loDataSet, TablaSQL, Connection);
                    DataLayerDownload.BulkIns(dtArticle69B, TablaSQL, loDataSet, Connection);
                }
                // Same log entry as the list method, with invoice totals only when SaveInvoiceV is
                // Guardar.
                if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                {
                    dtVerificacion = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.DOF69B);
                    loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, NoDocument, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, dtVerificacion, OrigenVerificacion, true, ClaveVerificacion);
                }
                else
                {
                    loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, NoDocument, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, null, OrigenVerificacion, true, ClaveVerificacion);
                }
            }
            catch (Exception ex)
            {
                // Same failure handling as the list method: both connections are closed, a failed
                // entry is logged, and the message is rethrown inside a new exception.
                Connection.Close();
                if (loConfig.IdProject > 0) { conn.Close(); }
                loVerification.GuardarBitacoraVerificacion(CargoSolicitudes, ex.Message, ApplicationCS.ProviderDescription, ArticleType.DOF69B, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                throw new Exception("Error al Subir los archivos" + ex.Message);
            }



        }




        /// <summary>
        /// Returns invoice totals for the given origin, module and article type straight from the
        /// data layer, on the caller's connection.
        /// </summary>
        public DataTable GetTotalInvoices(SqlConnection Connection, OriginType Origen, InvoicesModule InvoiceModule, ArticleType CurrentArt)
        {
            try
            {
                CLS_VerificationDAL _loDataLayer = new CLS_VerificationDAL();
                DataTable loData = new DataTable();

                return _loDataLayer.GetTotalInvoices(Connection, Origen, InvoiceModule, CurrentArt);

            }
            catch (Exception loEx)
            {
                // Closes the connection it was given before wrapping the message with
                // ApplicationCS.OutputMessage_ERROR. The validation methods therefore reach their
                // own catch with the caller's connection already closed.
                Connection.Close();
                throw new Exception(ApplicationCS.OutputMessage_ERROR + loEx.Message);
            }

        }



    }
}
