/*
 * Checks company RFCs against the Article 69 and 69-B lists and records each run in a verification
 * history. An individual check takes a '|'-separated RFC string, and a general check reads
 * suppliers, customers or both from the company connection. RFCs are checked either locally
 * through the verification DAL, against a project database first when one is configured and then
 * the main connection if that gave no rows, or remotely through the validation web service, which
 * gets up to five attempts. Results are bulk-loaded into the download table, whose layout comes
 * from an XML schema file in the download folder. GuardarBitacoraVerificacion then saves the
 * history record on success and again on failure, with invoice totals when the caller asks for
 * them. The remaining methods build acknowledgment report datasets from grid selections, fetch RFC
 * history from the service, and register a toolbar button.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification
{
    using Ionic.Zip;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
    using Funciones = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Catalogos;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
    using LORVAVEX.MINETRA.WinForms.Common;
    using LORVAVEX.PROCNASA;
    using LORVAVEX.PROCNASA.BackgroundTask;
    using LORVAVEX.PROCNASA.BusinessLayer;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

    /// <summary>
    /// Each verification method creates its own DAL, configuration and web service objects per call
    /// and works on the company connection its caller passes by ref. The fields carry only the
    /// shared DAL, the last saved history id and two values decrypted at construction.
    /// </summary>
    public class CLS_VerificationBAL
    {
        /// <summary>
        /// Holds the id returned by the last history Save in GuardarBitacoraVerificacion. Each call
        /// overwrites it and also returns it.
        /// </summary>
        private int IdZipFiles;
        /// <summary>
        /// Shared DAL whose connection string is set through ConnectionString. The verification
        /// methods build separate DAL instances for their own queries, so only the property and the
        /// thin wrapper methods use this one.
        /// </summary>
        private readonly CLS_VerificationDAL CLS_Data = new CLS_VerificationDAL();
        private string connectionString = string.Empty;
        /// <summary>
        /// Both values are decrypted by field initializers, so they are produced when each instance
        /// is constructed, and a decryption error would surface from the constructor.
        /// </summary>
        private readonly string IdWeb = CLS_Encryption.AES256_Decrypt("ENCRYPTED_WS_ID_PLACEHOLDER");
        private readonly string UserWeb = CLS_Encryption.AES256_Decrypt("ENCRYPTED_WS_USER_PLACEHOLDER");

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString
        {
            // Reads and writes go straight to CLS_Data. The local verification branches pass this
            // value to ValidateListArticle69_V2 and ValidateListArticle69B_V2 when they fall back
            // to the main connection, so it should describe that same database before any
            // verification runs.
            get { return CLS_Data.ConnectionString; }
            set { CLS_Data.ConnectionString = value; }
        }

        /// <summary>
        /// Loads the history record for IdB or starts a new one, fills it from the message, the
        /// action, the article and row 0 of dtRFCsInternos and dtTotales, and saves it, returning
        /// the id from Save. The verification methods call it once when a run succeeds and again
        /// from their catch blocks, passing the exception text as mensaje.
        /// </summary>
        public int GuardarBitacoraVerificacion(int TotalVericacion, string mensaje, string Acccion, ArticleType CurrentArticle, DataTable dtRFCsInternos, int IdB, DataTable dtTotales, OriginVerification OrigenVer, bool Calcular, string ClaveVerificacion)
        {
            try
            {
                // A null result means no record exists for IdB, so a fresh record is built below.
                // Otherwise the run updates the loaded record in place.
                CLS_HistorialVerificacionArticulo69Info Bitacora = new CLS_HistorialVerificacionArticulo69BAL().GetEntityObject(IdB);
                string Fecha = string.Empty;
                if (Bitacora == null)
                {
                    Bitacora = new CLS_HistorialVerificacionArticulo69Info();
                    // Formatting to seconds and parsing back drops the fraction, so 14:05:09.734
                    // is stored as 14:05:09. Only new records get a date, which means an updated
                    // record keeps its first verification time.
                    Fecha = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    Bitacora.FechaVerificacion = Convert.ToDateTime(Fecha);
                }
                // Filled only while the record still holds 0, from row 0 of dtRFCsInternos. A
                // blank or DBNull TotalRegistros gives 0; no table at all gives TotalVericacion.
                if (Bitacora.TotalVericacion == 0)
                {
                    if (dtRFCsInternos != null && dtRFCsInternos.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalRegistros"].ToString()))
                        {
                            Bitacora.TotalVericacion = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalRegistros"].ToString());
                        }
                        else
                        {
                            Bitacora.TotalVericacion = 0;
                        }
                    }
                    else
                    {
                        Bitacora.TotalVericacion = TotalVericacion;
                    }
                }
                Bitacora.Message = mensaje;
                // The first action stored on a record is kept, and later calls change only the
                // message. A record first saved with Verificados! keeps that action when a later
                // call passes Finalizado.
                if (string.IsNullOrEmpty(Bitacora.Accion))
                {
                    Bitacora.Accion = Acccion;
                }
                // The two plain article types get accented display labels, while the DOF and
                // notification types store their enum names. Any other value leaves Articulo as
                // loaded, or unset on a new record.
                if (CurrentArticle == ArticleType.Articulo69)
                {
                    Bitacora.Articulo = "Artículo 69";
                }
                else if (CurrentArticle == ArticleType.Articulo69B)
                {
                    Bitacora.Articulo = "Artículo 69-B";
                }
                else if (CurrentArticle == ArticleType.DOF69)
                {
                    Bitacora.Articulo = ArticleType.DOF69.ToString();
                }
                else if (CurrentArticle == ArticleType.DOF69B)
                {
                    Bitacora.Articulo = ArticleType.DOF69B.ToString();
                }
                else if (CurrentArticle == ArticleType.NOTIFICACIONES69)
                {
                    Bitacora.Articulo = ArticleType.NOTIFICACIONES69.ToString();
                }
                else if (CurrentArticle == ArticleType.NOTIFICACIONES69B)
                {
                    Bitacora.Articulo = ArticleType.NOTIFICACIONES69B.ToString();
                }
                // Stored as the enum's underlying integer value.
                Bitacora.Origen = Convert.ToInt32(OrigenVer);
                // Every counter starts at 0, so a missing table, an empty table or a blank cell
                // writes 0 to its field rather than keeping the value already on the record.
                object TotalComprobantesP = 0;
                object TotalComprobantesC = 0;
                object TotalRFCC = 0;
                int TotalRFCEncontrados = 0;
                int TotalComprobantesProveedores_GDA = 0;
                double MontoTotalProveedores_GDA = 0;
                int TotalComprobantesClientes_GDA = 0;
                double MontoTotalClientes_GDA = 0;
                int TotalComprobantes_GDA = 0;
                double MontoTotalComprobantes_GDA = 0;
                int TotalComprobantesProveedores_AUD = 0;
                double MontoTotalProveedores_AUD = 0;
                int TotalComprobantes_AUD = 0;
                double MontoTotalClientes_AUD = 0;
                int TotalComprobantesClientes_AUD = 0;
                double MontoTotalComprobantes_AUD = 0;
                int RegsClientesD = 0;
                int RegsProvD = 0;
                int RTotRegistrosuplicados = 0;
                int TotalRegClientesDuplicados = 0;
                int TotalProveedoresDuplicados = 0;
                // Only row 0 is read. A blank cell is skipped, which includes DBNull because its
                // ToString is empty. A non-numeric string makes Convert.ToInt32 throw, and the
                // outer catch rewraps that error.
                if (dtRFCsInternos != null && dtRFCsInternos.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalProveedoresDuplicados"].ToString()))
                    {
                        TotalProveedoresDuplicados = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalProveedoresDuplicados"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalClientesDuplicados"].ToString()))
                    {
                        RegsClientesD = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalClientesDuplicados"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["RegClientesDuplicados"].ToString()))
                    {
                        TotalRegClientesDuplicados = Convert.ToInt32(dtRFCsInternos.Rows[0]["RegClientesDuplicados"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["RegProveedoresDuplicados"].ToString()))
                    {
                        RegsProvD = Convert.ToInt32(dtRFCsInternos.Rows[0]["RegProveedoresDuplicados"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TRegistrosDuplicados"].ToString()))
                    {
                        RTotRegistrosuplicados = Convert.ToInt32(dtRFCsInternos.Rows[0]["TRegistrosDuplicados"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalRFCProveedores"].ToString()))
                    {
                        TotalRFCC = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalRFCProveedores"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalRFCClientes"].ToString()))
                    {
                        TotalComprobantesP = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalRFCClientes"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalRFCProveedoresSinRegistrar"].ToString()))
                    {
                        TotalComprobantesC = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalRFCProveedoresSinRegistrar"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dtRFCsInternos.Rows[0]["TotalRFCEncontrados"].ToString()))
                    {
                        TotalRFCEncontrados = Convert.ToInt32(dtRFCsInternos.Rows[0]["TotalRFCEncontrados"].ToString());
                    }
                }
                // The invoice totals follow the same rule: row 0 only, with blank cells skipped.
                // Here the cell object is converted directly, so a numeric column type is
                // converted without passing through a string.
                if (dtTotales != null && dtTotales.Rows.Count > 0)
                {
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantesProveedores_GDA"].ToString()))
                    {
                        TotalComprobantesProveedores_GDA = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantesProveedores_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalProveedores_GDA"].ToString()))
                    {
                        MontoTotalProveedores_GDA = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalProveedores_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantesClientes_GDA"].ToString()))
                    {
                        TotalComprobantesClientes_GDA = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantesClientes_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalClientes_GDA"].ToString()))
                    {
                        MontoTotalClientes_GDA = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalClientes_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantes_GDA"].ToString()))
                    {
                        TotalComprobantes_GDA = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantes_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalComprobantes_GDA"].ToString()))
                    {
                        MontoTotalComprobantes_GDA = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalComprobantes_GDA"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantesProveedores_AUD"].ToString()))
                    {
                        TotalComprobantesProveedores_AUD = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantesProveedores_AUD"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalProveedores_AUD"].ToString()))
                    {
                        MontoTotalProveedores_AUD = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalProveedores_AUD"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantes_AUD"].ToString()))
                    {
                        TotalComprobantes_AUD = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantes_AUD"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalClientes_AUD"].ToString()))
                    {
                        MontoTotalClientes_AUD = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalClientes_AUD"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["TotalComprobantesClientes_AUD"].ToString()))
                    {
                        TotalComprobantesClientes_AUD = Convert.ToInt32(dtTotales.Rows[0]["TotalComprobantesClientes_AUD"]);
                    }
                    if (!string.IsNullOrEmpty(dtTotales.Rows[0]["MontoTotalComprobantes_AUD"].ToString()))
                    {
                        MontoTotalComprobantes_AUD = Convert.ToDouble(dtTotales.Rows[0]["MontoTotalComprobantes_AUD"]);
                    }
                }
                // Every GDA and AUD field is overwritten on each call. The catch paths of the
                // verification methods pass a null totals table, so a failed run writes zeros to
                // all twelve of them.
                Bitacora.TotalComprobantesProveedores_GDA = TotalComprobantesProveedores_GDA;
                Bitacora.MontoTotalProveedores_GDA = MontoTotalProveedores_GDA;
                Bitacora.TotalComprobantesClientes_GDA = TotalComprobantesClientes_GDA;
                Bitacora.MontoTotalClientes_GDA = MontoTotalClientes_GDA;
                Bitacora.TotalComprobantes_GDA = TotalComprobantes_GDA;
                Bitacora.MontoTotalComprobantes_GDA = MontoTotalComprobantes_GDA;
                Bitacora.TotalComprobantesProveedores_AUD = TotalComprobantesProveedores_AUD;
                Bitacora.MontoTotalProveedores_AUD = MontoTotalProveedores_AUD;
                Bitacora.TotalComprobantes_AUD = TotalComprobantes_AUD;
                Bitacora.MontoTotalClientes_AUD = MontoTotalClientes_AUD;
                Bitacora.TotalComprobantesClientes_AUD = TotalComprobantesClientes_AUD;
                Bitacora.MontoTotalComprobantes_AUD = MontoTotalComprobantes_AUD;
                Bitacora.ClientesDuplicados = RegsClientesD;
                Bitacora.ProveedoresDuplicados = TotalProveedoresDuplicados;
                Bitacora.RegistrosDuplicados = RTotRegistrosuplicados;
                Bitacora.RegClientesDuplicados = RegsProvD;
                Bitacora.RegProveedoresDuplicados = TotalRegClientesDuplicados;
                Bitacora.CantidadRFC_SN_Registrar = TotalRFCEncontrados;
                // These three values are boxed ints that start at 0 and are replaced only by
                // parsed column values. Each one therefore lands in its field as 0 when its column
                // was blank or the table was absent.
                if ((TotalComprobantesC != null) && (TotalComprobantesC != DBNull.Value))
                {
                    Bitacora.CantidadRFCClientes = Convert.ToInt32(TotalComprobantesC);
                }
                else
                {
                    Bitacora.CantidadRFCClientes = 0;
                }
                if ((TotalComprobantesP != null) && (TotalComprobantesP != DBNull.Value))
                {
                    Bitacora.CantidadRFCProveedores = Convert.ToInt32(TotalComprobantesP);
                }
                else
                {
                    Bitacora.CantidadRFCProveedores = 0;
                }
                if ((TotalRFCC != null) && (TotalRFCC != DBNull.Value))
                {
                    Bitacora.CantidadEncontrados = Convert.ToInt32(TotalRFCC);
                }
                else
                {
                    Bitacora.CantidadEncontrados = 0;
                }
                // Overwritten on every call, unlike Accion.
                Bitacora.ClaveVerificacion = ClaveVerificacion;
                CLS_HistorialVerificacionArticulo69BAL IHistorial = new CLS_HistorialVerificacionArticulo69BAL();
                // Save receives the whole record, whether new or loaded, and its returned id is
                // kept in IdZipFiles before being returned.
                IdZipFiles = IHistorial.Save(Bitacora);
                return IdZipFiles;
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is carried forward; its type and
                // stack are replaced by this new Exception.
                throw new Exception("Error guardar historial de verificación. " + ex.Message);
            }
        }

        /// <summary>
        /// Thin wrapper over the DAL query for client and supplier invoice totals. Its result is
        /// what GuardarBitacoraVerificacion reads, from row 0, through dtTotales.
        /// </summary>
        public DataTable GetTotalInvoices(SqlConnection Connection, OriginType Origen, InvoicesModule InvoiceModule, ArticleType CurrentArt)
        {
            try
            {
                DataTable dtResult = new DataTable();
                // Obtenemos los totales de registros de cliente y proveedor de la base de datos de la empresa
                dtResult = CLS_Data.GetTotalInvoices(Connection, Origen, InvoiceModule, CurrentArt);
                return dtResult;
            }
            catch (Exception Ex)
            {
                // On failure the caller's connection is closed before the rethrow, so a caller
                // that goes on must reopen it.
                Connection.Close();
                throw new Exception("Error al obtener total de comprobantes. " + Ex.Message);
            }
        }

        /// <summary>
        /// Both overloads hand the table name to CLS_Data. This one relies on the DAL's own
        /// connection string, while the next one uses the open connection it is given. The int
        /// result is whatever the DAL returns.
        /// </summary>
        public int ValidateAndDeleteTableTEMP(string TableName)
        {
            return CLS_Data.ValidateAndDeleteTableTEMP(TableName);
        }

        public int ValidateAndDeleteTableTEMP(string TableName, SqlConnection _Connection)
        {
            return CLS_Data.ValidateAndDeleteTableTEMP(TableName, _Connection);
        }

        /// <summary>
        /// Passes the schema table, the name and the connection straight to CLS_Data and returns
        /// its string result.
        /// </summary>
        public string CreateTableTMP(DataTable dt, string TableName, SqlConnection _Connection)
        {
            return CLS_Data.CreateTableTMP(dt, TableName, _Connection);
        }

        /// <summary>
        /// Passes the rows, the table name and the connection straight to CLS_Data.
        /// </summary>
        public void BulkInsert(DataTable dt, string TableName, SqlConnection _Connection)
        {
            CLS_Data.BulkInsert(dt, TableName, _Connection);
        }

        /// <summary>
        /// Checks the RFCs in a '|'-separated string against the Article 69 list. Empty segments
        /// are dropped and each kept segment is trimmed, so 'A| B||' yields rows A and B. Results
        /// are bulk-loaded into the download table, and unlike the general method no book insert
        /// follows. The history is saved with action Verificados! on success, or with the exception
        /// message on failure before the error is rethrown.
        /// </summary>
        public void ValidateIndividualArticulo69(OriginType Origen, string RFcs, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            DataTable dt = new DataTable();
            DataTable dtRFCsTemp = new DataTable();
            dtRFCsTemp.Columns.Add("RFC", typeof(string));
            DataTable IndividualResult = new DataTable();
            DataTable dtFiel = new DataTable();
            DataTable dtRFCChecados = new DataTable();
            DataTable dtTotales = new DataTable();
            SqlConnection Connection2 = new SqlConnection();
            CLS_ConfiguracionLNBAL ConfigBal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo ConfiguracionInfo = ConfigBal.GetGeneralConfigInfo();
            int TotalRFCsConsultados = 0;
            try
            {
                // A null RFcs throws here, and the catch still saves a history record with a count
                // of 0 before rethrowing.
                string[] SplitRFCsSelected = RFcs.Split(new[] { "|" }, StringSplitOptions.None);
                if (SplitRFCsSelected != null && SplitRFCsSelected.Length > 0)
                {
                    TotalRFCsConsultados = 0;
                    foreach (string RFCSelected in SplitRFCsSelected)
                    {
                        if (!string.IsNullOrEmpty(RFCSelected))
                        {
                            DataRow row = dtRFCsTemp.NewRow();
                            row["RFC"] = RFCSelected.Trim();
                            dtRFCsTemp.Rows.Add(row);
                        }
                    }

                    // The count recorded in the history is the number of non-empty segments,
                    // duplicates included, so 'A|A' counts 2.
                    TotalRFCsConsultados = dtRFCsTemp.Rows.Count;
                    CLS_Articulo69BAL Articulo69 = new CLS_Articulo69BAL();
                    CLS_VerificationDAL Verification69 = new CLS_VerificationDAL();
                    string TableName = ConnectionHelper.LNDownloadTableName;
                    // Path of the XML file read into SpDataSet, which CreateTableTMP and BulkIns
                    // receive together with the download table name. If the file is missing,
                    // ReadXml throws and the run ends in the catch.
                    string FilePath = ConfiguracionInfo.DirDescargaXML + ConnectionHelper.ListArtProcessTableName + ".xml";
                    DataSet SpDataSet = new DataSet();
                    SpDataSet.ReadXml(FilePath);
                    if (TipoVerificacion == VerificationType.Local)
                    {
                        CLS_DownloadDAL dl = new CLS_DownloadDAL();
                        // With a configured project, the RFCs are first written to and checked
                        // against a second database opened from a connection string built for that
                        // project id. That connection is opened and closed inside this block.
                        if (ConfiguracionInfo.IdProject > 0)
                        {
                            var NewCN = new Funciones().NewConnectionString(ConfiguracionInfo.IdProject);
                            Connection2 = new SqlConnection(NewCN);
                            Connection2.Open();
                            dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection2);
                            dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection2);
                            IndividualResult = Verification69.ValidateListArticle69_V2(FilePath, Connection2, NewCN);
                            Connection2.Close();
                        }
                        // In the local branch the RFC table is also written to the main connection
                        // every time, even when the project database already produced results.
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                        // Falls back to the main connection when there is no project or the
                        // project check returned no rows. With IdProject 0, IndividualResult is
                        // still the empty table from the start, so this branch runs.
                        if (IndividualResult == null || IndividualResult.Rows.Count == 0)
                        {
                            IndividualResult = Verification69.ValidateListArticle69_V2(FilePath, Connection, ConnectionString);
                        }
                        // Recreates the download table from SpDataSet and loads the results into
                        // it. This always happens on the main connection, whichever database
                        // produced the results.
                        dl.CreateTableTMP(SpDataSet, TableName, Connection);
                        dl.BulkIns(IndividualResult, TableName, SpDataSet, Connection);

                    }
                    else
                    {
                        // Creamos la instancia del WebServices
                        ValidacionWebService ValidacionWebService = new ValidacionWebService();
                        // Creamos la clase de autenticación que va en el Header del WebService
                        AuthSoapHd Authentication = new AuthSoapHd();
                        Authentication.UserName = "WS_USER_PLACEHOLDER";
                        Authentication.Password = "WS_PASSWORD_PLACEHOLDER";

                        CLS_DownloadDAL dl = new CLS_DownloadDAL();
                        // Counts the remaining attempts. Together with flag, it ends the loop on
                        // the first successful call.
                        int NoConsultasWS = 5;
                        bool flag = true;

                        dtRFCsTemp.TableName = "RFCs69";
                        // The RFC table is wrapped in a DataSet so that GetXml yields the document
                        // sent to the service. The table name RFCs69 is set first because it
                        // becomes the element name of each row in that XML.
                        DataSet DsRFC = new DataSet { Tables = { dtRFCsTemp } };
                        string DataXML = DsRFC.GetXml();
                        // Up to five attempts, with a five-second sleep after each failure but
                        // the last. If all five fail, the exception is thrown, and the outer
                        // catch records it in the history.
                        while (flag && NoConsultasWS > 0)
                        {
                            try
                            {
                                ValidacionWebService.AuthSoapHdValue = Authentication;
                                // The XML is parsed again on every attempt. A successful call ends
                                // the loop by clearing flag.
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.LoadXml(DataXML);
                                // A Timeout of -1 makes the call wait without limit, so only a
                                // thrown exception counts as a failed attempt.
                                ValidacionWebService.Timeout = -1;
                                IndividualResult = ValidacionWebService.ValidateListArticle69_V2(xmlDocument);
                                flag = false;
                            }
                            catch (Exception Ex)
                            {
                                var Error = Ex.Message;
                                NoConsultasWS--;
                                if (NoConsultasWS == 0)
                                {
                                    throw new Exception("Error al verificar artículo 69 " + Ex.Message);
                                }
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                        //Drop and create tmp table where will save the RFC from client
                        dl.CreateTableTMP(SpDataSet, TableName, Connection);
                        // Bulk Insert RFCs from client
                        dl.BulkIns(IndividualResult, TableName, SpDataSet, Connection);
                        //Drop and create tmp table where will save the RFC from client
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                    }
                    // Totals are queried only when the caller asks for them; otherwise null is
                    // passed and every GDA and AUD field on the record becomes 0. dtRFCsInternos
                    // is null in both calls, so the record's total comes from TotalRFCsConsultados
                    // while it still holds 0.
                    if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                    {
                        dtTotales = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.Articulo69);
                        GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Verificados!", ArticleType.Articulo69, null, IdB, dtTotales, OrigenVerificacion, false, ClaveVerificacion);
                    }
                    else
                    {
                        GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Verificados!", ArticleType.Articulo69, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                    }
                }
            }
            catch (Exception Ex)
            {
                // SqlConnection.Close does nothing on a connection that is not open, so these
                // calls run whether or not the project block got that far.
                Connection.Close();
                if (ConfiguracionInfo.IdProject > 0)
                {
                    Connection2.Close();
                }
                // The history is saved before the rethrow, with the exception text as its message.
                // If this save itself fails, its exception replaces the original one.
                GuardarBitacoraVerificacion(TotalRFCsConsultados, Ex.Message, "Verificados!", ArticleType.Articulo69, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                throw new Exception("Error al verificar artículo 69. " + Ex.Message);
            }
        }

        /// <summary>
        /// Checks every supplier, every customer, or both, as chosen by Origen, against the Article
        /// 69 list. The RFCs come from the company connection rather than from a parameter, and
        /// after the results are loaded the method writes the Article 69 book under the current
        /// user. Its history action is Finalizado.
        /// </summary>
        public void ValidateGeneralArticulo69ByList(OriginType Origen, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OrigenVerificacion, string ClaveVerificacion)
        {
            SqlConnection Connection2 = new SqlConnection();
            CLS_ConfiguracionLNBAL ConfigBal = new CLS_ConfiguracionLNBAL();
            DataTable dt = new DataTable();
            DataTable ResultDataTable = new DataTable();
            string User = string.Empty;
            CLS_Articulo69BAL Articulo69 = new CLS_Articulo69BAL();
            CLS_VerificationDAL Verification69 = new CLS_VerificationDAL();
            DataTable dtRFCsTemp = new DataTable();
            DataTable dtTotales = new DataTable();
            // Agregamos las columnas que contendra la tabla ya que esta nos servira para filtrar en la base de datos
            dtRFCsTemp.Columns.Add("RFC", typeof(string));
            CLS_ConfiguracionLNInfo ConfiguracionInfo = ConfigBal.GetGeneralConfigInfo();
            int TotalRFCsConsultados = 0;
            try
            {
                string directorio = ConfiguracionInfo.DirDescargaXML + ConnectionHelper.ListArtProcessTableName + ".xml";
                string SaveIn = ConnectionHelper.LNDownloadTableName;
                // The book is written under the logged-in user's initials. Without a global user,
                // the catalog user from ConnectionHelper is used instead.
                if (GLOBAL.gUsuario != null)
                {
                    User = GLOBAL.gUsuario.Iniciales;
                }
                else
                {
                    User = ConnectionHelper.CurrentUserCatalog;
                }
                // Obtener RFCs de proveedores y/o cliente, dependiendo el Filtro
                CLS_Articulo69DAL Articulo69DAL = new CLS_Articulo69DAL();
                // OriginType.Todos reads suppliers and customers together. Any other origin is
                // passed on to pick one of them.
                if (Origen != OriginType.Todos)
                {
                    // The column added above is discarded here, because the DAL returns a new
                    // table whose schema is whatever it selects.
                    dtRFCsTemp = Articulo69DAL.GetSuppliersOrClient(Origen, Connection);
                }
                else
                {
                    dtRFCsTemp = Articulo69DAL.GetSuppliersAndClient(Connection);
                }

                dtRFCsTemp.TableName = "RFCs69";
                // The history count is the number of rows the DAL returned for the chosen origin.
                TotalRFCsConsultados = dtRFCsTemp.Rows.Count;
                //Creamos el XML con los datos de entrada y la tabla seleccionada para hacer un BulkInsert en la Base de datos de Satelites
                DataSet SpDataSet = new DataSet();
                // Reads the same schema file as the individual Article 69 check.
                SpDataSet.ReadXml(directorio);
                if (TipoVerificacion == VerificationType.Local)
                {
                    CLS_DownloadDAL dl = new CLS_DownloadDAL();
                    // Uses the same two-step local check as the individual method: the project
                    // database first when one is configured, then the main connection when that
                    // gives no rows.
                    if (ConfiguracionInfo.IdProject > 0)
                    {
                        var NewCN = new Funciones().NewConnectionString(ConfiguracionInfo.IdProject);
                        Connection2 = new SqlConnection(NewCN);
                        Connection2.Open();
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection2);
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection2);
                        ResultDataTable = Verification69.ValidateListArticle69_V2(directorio, Connection2, NewCN);
                        Connection2.Close();
                    }
                    dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                    dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                    if (ResultDataTable == null || ResultDataTable.Rows.Count == 0)
                    {
                        ResultDataTable = Verification69.ValidateListArticle69_V2(directorio, Connection, ConnectionString);
                    }
                    dl.CreateTableTMP(SpDataSet, SaveIn, Connection);
                    dl.BulkIns(ResultDataTable, SaveIn, SpDataSet, Connection);
                    // Runs after the download table is loaded, on the same connection, and
                    // receives the origin filter and the user.
                    Articulo69.InsertBookA69(Origen, User, Connection);
                }
                else
                {
                    // The RFC table was named RFCs69 above, so the XML rows match what the
                    // individual check sends.
                    string DataXML = new DataSet { Tables = { dtRFCsTemp } }.GetXml();
                    // Creamos la instancia del WebServices
                    ValidacionWebService ValidacionWebService = new ValidacionWebService();
                    // Creamos la clase de autenticación que va en el Header del WebService
                    AuthSoapHd Authentication = new AuthSoapHd();
                    Authentication.UserName = "WS_USER_PLACEHOLDER";
                    Authentication.Password = "WS_PASSWORD_PLACEHOLDER";

                    CLS_DownloadDAL dl = new CLS_DownloadDAL();
                    int NoConsultasWS = 5;
                    bool flag = true;
                    // The whole list goes to the service in one request, unlike the 69-B general
                    // check, which splits it into chunks. Retry rules are the same: five attempts,
                    // five seconds apart. If all fail, the exception is thrown, and the outer catch
                    // records it in the history.
                    while (flag && NoConsultasWS > 0)
                    {
                        try
                        {
                            ValidacionWebService.AuthSoapHdValue = Authentication;
                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.LoadXml(DataXML);
                            ValidacionWebService.Timeout = -1;
                            ResultDataTable = ValidacionWebService.ValidateListArticle69_V2(xmlDocument);
                            flag = false;
                        }
                        catch (Exception Ex)
                        {
                            var Error = Ex.Message;
                            NoConsultasWS--;
                            if (NoConsultasWS == 0)
                            {
                                throw new Exception("Error al verificar artículo 69 " + Ex.Message);
                            }
                            System.Threading.Thread.Sleep(5000);
                        }
                    }

                    //Drop and create tmp table where will save the RFC from client
                    dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                    // Bulk Insert RFCs from client
                    dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);

                    //Drop and create tmp table where will save the RFC from client
                    dl.CreateTableTMP(SpDataSet, SaveIn, Connection);
                    // Bulk Insert RFCs from client
                    dl.BulkIns(ResultDataTable, SaveIn, SpDataSet, Connection);
                    Articulo69.InsertBookA69(Origen, User, Connection);
                }
                // Guardamos el registro en la bitacora de Verificaciones
                if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                {
                    // Follows the same totals rule as the individual check: totals are queried
                    // only on Guardar, and otherwise every GDA and AUD field becomes 0.
                    dtTotales = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.Articulo69);
                    GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Finalizado", ArticleType.Articulo69, null, IdB, dtTotales, OrigenVerificacion, false, ClaveVerificacion);
                }
                else
                {
                    GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Finalizado", ArticleType.Articulo69, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                }
            }
            catch (Exception Ex)
            {
                Connection.Close();
                if (ConfiguracionInfo.IdProject > 0)
                {
                    Connection2.Close();
                }
                // The failure history carries action Finalizado and the exception message, and
                // then the error is rethrown with an Article 69 prefix.
                GuardarBitacoraVerificacion(TotalRFCsConsultados, Ex.Message, "Finalizado", ArticleType.Articulo69, null, IdB, null, OrigenVerificacion, false, ClaveVerificacion);
                throw new Exception("Error al verificar artículo 69. " + Ex.Message);
            }
        }

        /// <summary>
        /// Article 69-B counterpart of ValidateIndividualArticulo69. It uses the same parsing,
        /// local fallback and retry flow, but the 69-B schema file and validation calls. The
        /// history is saved with ArticleType.Articulo69B and action Verificados!.
        /// </summary>
        public void ValidateIndividualArticulo69B(OriginType Origen, string RFcs, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OrigenVerificaion, string ClaveVerificacion)
        {
            DataTable dt = new DataTable();
            DataTable dtRFCsTemp = new DataTable();
            dtRFCsTemp.Columns.Add("RFC", typeof(string));
            DataTable IndividualResult = new DataTable();
            DataTable dtFiel = new DataTable();
            DataTable dtRFCChecados = new DataTable();
            DataTable dtTotales = new DataTable();
            SqlConnection Connection2 = new SqlConnection();
            CLS_ConfiguracionLNBAL ConfigBal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo ConfiguracionInfo = ConfigBal.GetGeneralConfigInfo();
            int TotalRFCsConsultados = 0;
            try
            {
                string[] SplitRFCsSelected = RFcs.Split(new[] { "|" }, StringSplitOptions.None);
                if (SplitRFCsSelected != null && SplitRFCsSelected.Length > 0)
                {
                    foreach (string RFCSelected in SplitRFCsSelected)
                    {
                        if (!string.IsNullOrEmpty(RFCSelected))
                        {
                            DataRow row = dtRFCsTemp.NewRow();
                            row["RFC"] = RFCSelected.Trim();
                            dtRFCsTemp.Rows.Add(row);
                        }
                    }
                    CLS_Articulo69B_BAL Articulo69B = new CLS_Articulo69B_BAL();
                    CLS_VerificationDAL Verification69 = new CLS_VerificationDAL();
                    string TableName = ConnectionHelper.LNDownloadTableName;
                    // Reads the 69-B schema file instead of the Article 69 one, while the target
                    // table stays the same download table.
                    string FilePath = ConfiguracionInfo.DirDescargaXML + ConnectionHelper.ListArt69BTableName + ".xml";
                    DataSet SpDataSet = new DataSet();
                    SpDataSet.ReadXml(FilePath);
                    // Counted after the schema file is read, so a missing file leaves the count at
                    // 0 on the failure record. The Article 69 check counts before reading its
                    // file.
                    TotalRFCsConsultados = dtRFCsTemp.Rows.Count;
                    if (TipoVerificacion == VerificationType.Local)
                    {
                        CLS_DownloadDAL dl = new CLS_DownloadDAL();

                        if (ConfiguracionInfo.IdProject > 0)
                        {
                            var NewCN = new Funciones().NewConnectionString(ConfiguracionInfo.IdProject);
                            Connection2 = new SqlConnection(NewCN);
                            Connection2.Open();
                            dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection2);
                            dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection2);
                            IndividualResult = Verification69.ValidateListArticle69B_V2(FilePath, Connection2, NewCN);
                            Connection2.Close();
                        }
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                        // As in the Article 69 check, an empty or missing project result triggers
                        // the check on the main connection.
                        if (IndividualResult == null || IndividualResult.Rows.Count == 0)
                        {
                            IndividualResult = Verification69.ValidateListArticle69B_V2(FilePath, Connection, ConnectionString);
                        }
                        dl.CreateTableTMP(SpDataSet, TableName, Connection);
                        dl.BulkIns(IndividualResult, TableName, SpDataSet, Connection);
                       
                    }
                    else
                    {
                        // Creamos la instancia del WebServices
                        ValidacionWebService ValidacionWebService = new ValidacionWebService();
                        // Creamos la clase de autenticación que va en el Header del WebService
                        AuthSoapHd Authentication = new AuthSoapHd();
                        Authentication.UserName = "WS_USER_PLACEHOLDER";
                        Authentication.Password = "WS_PASSWORD_PLACEHOLDER";

                        CLS_DownloadDAL dl = new CLS_DownloadDAL();
                        int NoConsultasWS = 5;
                        bool flag = true;

                        dtRFCsTemp.TableName = "RFCs69";
                        DataSet DsRFC = new DataSet { Tables = { dtRFCsTemp } };
                        string DataXML = DsRFC.GetXml();
                        // Five attempts, five seconds apart. If all fail, the exception is thrown,
                        // and the outer catch records it in the history.
                        while (flag && NoConsultasWS > 0)
                        {
                            try
                            {
                                ValidacionWebService.AuthSoapHdValue = Authentication;
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.LoadXml(DataXML);
                                ValidacionWebService.Timeout = -1;
                                IndividualResult = ValidacionWebService.ValidateListArticle69B_V2(xmlDocument);
                                flag = false;
                            }
                            catch (Exception Ex)
                            {
                                var Error = Ex.Message;
                                NoConsultasWS--;
                                if (NoConsultasWS == 0)
                                {
                                    throw new Exception("Error al verificar artículo 69B " + Ex.Message);
                                }
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                        //Drop and create tmp table where will save the RFC from client
                        dl.CreateTableTMP(SpDataSet, TableName, Connection);
                        // Bulk Insert RFCs from client
                        dl.BulkIns(IndividualResult, TableName, SpDataSet, Connection);
                        //Drop and create tmp table where will save the RFC from client
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                        // Bulk Insert RFCs from client
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                    }
                    // Totals are queried only on Guardar. With a null table, every GDA and AUD
                    // field on the record is written as 0.
                    if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                    {
                        dtTotales = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.Articulo69B);
                        GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Verificados!", ArticleType.Articulo69B, null, IdB, dtTotales, OrigenVerificaion, false, ClaveVerificacion);
                    }
                    else
                    {
                        GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Verificados!", ArticleType.Articulo69B, null, IdB, null, OrigenVerificaion, false, ClaveVerificacion);
                    }
                }
            }
            catch (Exception Ex)
            {
                Connection.Close();
                if (ConfiguracionInfo.IdProject > 0)
                {
                    Connection2.Close();
                }
                // The failure history for 69-B carries the exception text, and the rethrow
                // follows.
                GuardarBitacoraVerificacion(TotalRFCsConsultados, Ex.Message, "Verificados!", ArticleType.Articulo69B, null, IdB, null, OrigenVerificaion, false, ClaveVerificacion);
                throw new Exception("Error al verificar artículo 69. " + Ex.Message);
            }
        }

        /// <summary>
        /// Checks every RFC of the chosen origin against the Article 69-B list and writes the 69-B
        /// book. The remote branch differs from the Article 69 general check: it reads the RFC list
        /// a second time and sends it in blocks, merging each block's results into ResultDataTable
        /// before the download table is loaded.
        /// </summary>
        public void ValidateGeneralArticulo69B_ByList(OriginType Origen, VerificationType TipoVerificacion, ref SqlConnection Connection, int IdB, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule, OriginVerification OriginVerification, string ClaveVerificacion)
        {
            DataTable dt = new DataTable();
            DataTable ResultDataTable = new DataTable();
            string User = string.Empty;
            CLS_Articulo69B_BAL Articulo69B = new CLS_Articulo69B_BAL();
            CLS_VerificationDAL Verification69 = new CLS_VerificationDAL();
            DataTable dtRFCsTemp = new DataTable();
            DataTable dtTotales = new DataTable();
            dtRFCsTemp.Columns.Add("RFC", typeof(string));
            SqlConnection Connection2 = new SqlConnection();
            CLS_ConfiguracionLNBAL ConfigBal = new CLS_ConfiguracionLNBAL();
            CLS_ConfiguracionLNInfo ConfiguracionInfo = ConfigBal.GetGeneralConfigInfo();
            int TotalRFCsConsultados = 0;
            try
            {
                string FilePath = ConfiguracionInfo.DirDescargaXML + ConnectionHelper.ListArt69BTableName + ".xml";
                string SaveIn = ConnectionHelper.LNDownloadTableName;
                // Obtener RFCs de proveedores y/o cliente, dependiendo el Filtro
                CLS_Articulo69DAL Articulo69DAL = new CLS_Articulo69DAL();
                // This first list feeds the local check and the history count, and in the remote
                // branch it is also the RFC table written after the service calls.
                if (Origen != OriginType.Todos)
                {
                    dtRFCsTemp = Articulo69DAL.GetSuppliersOrClient(Origen, Connection);
                }
                else
                {
                    dtRFCsTemp = Articulo69DAL.GetSuppliersAndClient(Connection);
                }
                dtRFCsTemp.TableName = "RFCs69";
                
                DataSet SpDataSet = new DataSet();
                SpDataSet.ReadXml(FilePath);

                // The history count comes from this first read. The remote branch reads the list
                // again but does not change this count.
                TotalRFCsConsultados = dtRFCsTemp.Rows.Count;
                // The book is written under the logged-in user's initials, or under the catalog
                // user when there is no global user.
                if (GLOBAL.gUsuario != null)
                {
                    User = GLOBAL.gUsuario.Iniciales;
                }
                else
                {
                    User = ConnectionHelper.CurrentUserCatalog;
                }

                if (TipoVerificacion == VerificationType.Local)
                {
                    CLS_DownloadDAL dl = new CLS_DownloadDAL();
                    if (ConfiguracionInfo.IdProject > 0)
                    {
                        var NewCN = new Funciones().NewConnectionString(ConfiguracionInfo.IdProject);
                        Connection2 = new SqlConnection(NewCN);
                        Connection2.Open();
                        dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection2);
                        dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection2);
                        ResultDataTable = Verification69.ValidateListArticle69B_V2(FilePath, Connection2, NewCN);
                        Connection2.Close();
                    }
                    dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);
                    dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);
                    if (ResultDataTable == null || ResultDataTable.Rows.Count == 0)
                    {
                        ResultDataTable = Verification69.ValidateListArticle69B_V2(FilePath, Connection, ConnectionString);
                    }
                    dl.CreateTableTMP(SpDataSet, SaveIn, Connection);
                    dl.BulkIns(ResultDataTable, SaveIn, SpDataSet, Connection);
                    // Runs after the download table is loaded, on the same connection.
                    Articulo69B.InsertBookA69B(Origen, User, Connection);
                }
                else
                {
                    // Agregamos las columnas que contendra la tabla ya que esta nos servira para filtrar en la base de datos
                    DataTable dtRFCsList = new DataTable();
                    dtRFCsList.Columns.Add("RFC", typeof(string));
                    // Obtenemos los RFCs a procesar de la tabla de clientes o proveedores
                    if (Origen != OriginType.Todos)
                    {
                        // The list is queried again here and replaces the empty table built above.
                        // The blocks below are cut from this second copy, while dtRFCsTemp from
                        // the first read is what gets bulk-inserted as the RFC table.
                        dtRFCsList = Articulo69DAL.GetSuppliersOrClient(Origen, Connection);
                    }
                    else
                    {
                        dtRFCsList = Articulo69DAL.GetSuppliersAndClient(Connection);
                    }
                    // Creamos la instancia del WebServices
                    ValidacionWebService ValidacionWebService = new ValidacionWebService();
                    // Creamos la clase de autenticación que va en el Header del WebService
                    AuthSoapHd Authentication = new AuthSoapHd();
                    Authentication.UserName = "WS_USER_PLACEHOLDER";
                    Authentication.Password = "WS_PASSWORD_PLACEHOLDER";

                    CLS_DownloadDAL dl = new CLS_DownloadDAL();
                    // Attempts are counted across all blocks of the run, because this counter is
                    // never reset between blocks. Two failures on the first block and three on the
                    // second therefore end the run.
                    int NoConsultasWS = 5;
                    bool flag = true;

                    // dtRFCT collects the current block, and CountRows tracks how many rows it
                    // held before the row that triggers a send.
                    int CountRows = 0;
                    DataTable dtRFCT = new DataTable();
                    dtRFCT.Columns.Add("RFC", typeof(string));

                    foreach (DataRow r in dtRFCsList.Rows)
                    {
                        // Se procesan bloques de 500,000 registros
                        if (CountRows < 500000)
                        {
                            dtRFCT.ImportRow(r);                         
                            CountRows++;
                        }
                        else
                        {
                            // This row is the one that finds 500,000 already held, so it is added
                            // and the block is sent with 500,001 rows. CountRows then restarts at
                            // 0 and the next block fills the same way.
                            dtRFCT.ImportRow(r);
                            dtRFCT.TableName = "RFCs69";
                            DataSet DsRFC = new DataSet();
                            DsRFC.Tables.Add(dtRFCT);
                            string DataXML = DsRFC.GetXml();

                            DataTable Result = null;

                            // flag is true on entry for each block because it is reset after the
                            // previous send, and the loop ends on the first successful call.
                            while (flag && NoConsultasWS > 0)
                            {
                                try
                                {
                                    ValidacionWebService.AuthSoapHdValue = Authentication;
                                    XmlDocument xmlDocument = new XmlDocument();
                                    xmlDocument.LoadXml(DataXML);
                                    ValidacionWebService.Timeout = -1;

                                    Result = ValidacionWebService.ValidateListArticle69B_V2(xmlDocument);
                                    // verificamos que la primera vez este vacia la tabla pueda copiarse sin problemas y no haya perdida de datos.
                                    if (ResultDataTable.Rows.Count == 0 & Result.Rows.Count > 0)
                                    {
                                        // The first non-empty block is copied whole, schema
                                        // included, because ResultDataTable starts with no
                                        // columns. When both tables are empty, the else branch
                                        // runs over zero rows, so the column-less table is never
                                        // indexed.
                                        ResultDataTable = Result.Copy();
                                    }
                                    else
                                    {
                                        // Later blocks are appended value by value by column
                                        // position, so every block's result must come back in the
                                        // same column order as the first.
                                        foreach (DataRow r0 in Result.Rows)
                                        {
                                            DataRow row1 = ResultDataTable.NewRow();
                                            for (int i = 0; i < r0.Table.Columns.Count; i++)
                                            {
                                                row1[i] = r0[i];
                                            }
                                            ResultDataTable.Rows.Add(row1);
                                        }
                                    }
                                    flag = false;
                                }
                                catch (Exception Ex)
                                {
                                    // Each failed attempt is logged before the counter drops.
                                    // saveLog swallows its own errors, so logging cannot end the
                                    // loop.
                                    saveLog(Ex.Message, "Articulo 69B");

                                    var Error = Ex.Message;
                                    NoConsultasWS--;

                                    if (NoConsultasWS == 0)
                                    {
                                        throw new Exception("Error al verificar artículo 69B " + Ex.Message);
                                    }
                                    System.Threading.Thread.Sleep(5000);
                                }
                            }

                            // Resets the block state: CountRows goes back to 0, and Clear empties
                            // dtRFCT while keeping its RFC column.
                            CountRows = 0;
                            dtRFCT.Clear();
                            // Detaching dtRFCT is needed because a DataTable can belong to only
                            // one DataSet, and the next block or the remainder adds this same
                            // table to a new DataSet.
                            DsRFC.Tables.Clear();
                            // Re-arms the retry loop for the next block. Without it, later blocks
                            // would skip the service call.
                            flag = true;
                        }       
                    }

                    // Aqui controlamos los que no alcanzan los 500,000  
                    if (dtRFCT.Rows.Count > 0)
                    {
                        // The leftover rows go through the same retry and merge steps, so a list
                        // of 700,000 rows is sent as 500,001 and then 199,999. The shared attempt
                        // counter means earlier failures reduce the tries left here.
                        dtRFCT.TableName = "RFCs69";
                        string DataXML = new DataSet { Tables = { dtRFCT } }.GetXml();

                        DataTable Result = null;

                        while (flag && NoConsultasWS > 0)
                        {
                            try
                            {
                                ValidacionWebService.AuthSoapHdValue = Authentication;
                                XmlDocument xmlDocument = new XmlDocument();
                                xmlDocument.LoadXml(DataXML);
                                ValidacionWebService.Timeout = -1;

                                Result = ValidacionWebService.ValidateListArticle69B_V2(xmlDocument);
                                // verificamos que la primera vez este vacia la tabla pueda copiarse sin problemas y no haya perdida de datos.
                                if (ResultDataTable.Rows.Count == 0 & Result.Rows.Count > 0)
                                {
                                    ResultDataTable = Result.Copy();
                                }
                                else
                                {
                                    foreach (DataRow r0 in Result.Rows)
                                    {
                                        DataRow row1 = ResultDataTable.NewRow();
                                        for (int i = 0; i < r0.Table.Columns.Count; i++)
                                        {
                                            row1[i] = r0[i];
                                        }
                                        ResultDataTable.Rows.Add(row1);
                                    }
                                }
                                flag = false;
                            }
                            catch (Exception Ex)
                            {
                                saveLog(Ex.Message, "Articulo 69B");

                                var Error = Ex.Message;
                                NoConsultasWS--;

                                if (NoConsultasWS == 0)
                                {
                                    throw new Exception("Error al verificar artículo 69B " + Ex.Message);
                                }
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                    }

                    // Drop and create tmp table where will save the RFC from client
                    dl.CreateTableRFCIndividual(ConnectionHelper.RFCIndividualTableName, Connection);

                    // Bulk Insert RFCs from client
                    dl.BulkInsIndividual(dtRFCsTemp, ConnectionHelper.RFCIndividualTableName, Connection);

                    // Drop and create tmp table where will save the RFC from client
                    dl.CreateTableTMP(SpDataSet, SaveIn, Connection);

                    // Bulk Insert RFCs from client
                    dl.BulkIns(ResultDataTable, SaveIn, SpDataSet, Connection);
                    // Runs after the download table is loaded, on the same connection.
                    Articulo69B.InsertBookA69B(Origen, User, Connection);
                }

                // Guardamos el registro en la bitacora de Verificaciones
                if (SaveInvoiceV == SaveInvoiceTotals.Guardar)
                {
                    // Totals are queried only on Guardar, and otherwise every GDA and AUD field
                    // becomes 0.
                    dtTotales = GetTotalInvoices(Connection, Origen, InvoiceModule, ArticleType.Articulo69B);
                    GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Finalizado", ArticleType.Articulo69B, null, IdB, dtTotales, OriginVerification, false, ClaveVerificacion);
                }
                else
                {
                    GuardarBitacoraVerificacion(TotalRFCsConsultados, "Finalizado", "Finalizado", ArticleType.Articulo69B, null, IdB, null, OriginVerification, false, ClaveVerificacion);
                }

            }
            catch (Exception Ex)
            {
                Connection.Close();
                if (ConfiguracionInfo.IdProject > 0)
                {
                    Connection2.Close();
                }
                // The failure history carries action Finalizado and the exception text, and then
                // the error is rethrown with a 69B prefix.
                GuardarBitacoraVerificacion(TotalRFCsConsultados, Ex.Message, "Finalizado", ArticleType.Articulo69B, null, IdB, null, OriginVerification, false, ClaveVerificacion);
                throw new Exception("Error al verificar artículo 69B. " + Ex.Message);
            }
        }

        /// <summary>
        /// Appends one line of the form time|type|message, creating the fixed directory on drive C
        /// first when it is absent. Every exception is swallowed, so a logging problem never
        /// reaches the caller.
        /// </summary>
        public void saveLog(string Message, string type)
        {
            try
            {
                string mensajeser = String.Format("{0}|{1}|{2}\n", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"),
                                                                       GLOBAL.CONFIG.Username,
                                                                       GLOBAL.CONFIG.ProjectCode);
                if (!Directory.Exists(@"C:\ListasBlancasIndebidas"))
                {
                    Directory.CreateDirectory(@"C:\ListasBlancasIndebidas");
                }
                if (!File.Exists(mensajeser))
                {
                    File.Create(mensajeser).Dispose();
                }

                // File.AppendText opens the file for appending and creates it when missing. The
                // writer is flushed and closed after a single line.
                StreamWriter sw = File.AppendText(mensajeser);

                sw.Write(String.Format("{0}|{1}|{2}", DateTime.Now, type, Message));
                sw.WriteLine();
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Acuses the verificacion69.
        /// </summary>
        /// <param name="Acuse">The acuse.</param>
        /// <param name="dt">The dt.</param>
        /// <param name="CurrentArticle">The current article.</param>
        /// <param name="TempGridCheckMark">The temporary grid check mark.</param>
        /// <returns></returns>
        /// <exception cref="Exception">Error al generar acuse. </exception>
        public List<Object> AcuseVerificacion69(string Acuse, DataTable dt, ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            // Returns a two-item list: the acknowledgment DataSet from AcuseRegistros, then the
            // full path of the report chosen by article. When datos69 has rows, the DataSet is
            // also written as XML named after Acuse; otherwise a message box says no report will
            // be produced, and the list is still returned.
            try
            {
                // Generamos un Dataset que se utilizará como base para generar el reporte...
                DataSet ds = null;
                string FilePath = string.Empty;
                List<Object> List = new List<object>();
                ds = AcuseRegistros(Acuse, dt, CurrentArticle, TempGridCheckMark, FechaVerificacion);
                string RptPath;
                CLS_ReportsBAL ReportBal = new CLS_ReportsBAL();
                List.Add(ds);
                RptPath = string.Empty;
                // Articulo69 picks the Article 69 report. Every other article type, including the
                // DOF and notification ones, gets the 69-B report.
                if (CurrentArticle == ArticleType.Articulo69)
                {
                    RptPath = "\\Rpt3COrdenado_Art69EncontradosGenerados";
                }
                else
                {
                    RptPath = "\\Rpt3COrdenado_Art69BEncontradosGenerados";
                }
                // LookForReportRPT turns the relative report name into a full path, which becomes
                // the list's second item.
                string FullFilePath = ReportBal.LookForReportRPT(RptPath);
                List.Add(FullFilePath);
                // AcuseRegistros always adds a table named datos69, so this lookup finds it
                // whenever ds is not null.
                if (ds != null && ds.Tables["datos69"].Rows.Count > 0)
                {
                    // The acknowledgment folder sits under the application's startup directory and
                    // is created on first use.
                    FilePath = Application.StartupPath + "\\AcusesObligaciones";
                    try
                    {
                        // Verificamos que exista la carpeta
                        if (!Directory.Exists(FilePath))
                        {
                            Directory.CreateDirectory(FilePath);
                        }
                        if (Directory.Exists(FilePath))
                        {
                            // An Acuse of R123 gives R123.SATXmlReport. Failures to create the
                            // folder or write the file are swallowed.
                            ds.WriteXml(FilePath + "\\" + Acuse + ".SATXmlReport");
                        }
                    }
                    catch (Exception) { }
                }
                else
                {
                    MessageBox.Show("El acuse generado no contiene registros, no se generará el reporte", "Información", MessageBoxButtons.OK);
                }
                return List;
            }
            catch (Exception Ex)
            {
                throw new Exception("Error al generar acuse. " + Ex.Message);
            }
        }

        /// <summary>
        /// Acuses the registros.
        /// </summary>
        /// <param name="Acuse">The acuse.</param>
        /// <param name="dt">The dt.</param>
        /// <param name="CurrentArticle">The current article.</param>
        /// <param name="TempGridCheckMark">The temporary grid check mark.</param>
        /// <returns></returns>
        /// <exception cref="Exception">Error al generar acuse. </exception>
        public DataSet AcuseRegistros(string Acuse, DataTable dt, ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            // Builds a DataSet named after Acuse with two tables. InfGralListObl holds one row
            // with the article label and the verification date, and datos69 holds copies of the
            // grid's selected rows using dt's schema. Blank cells are then filled by
            // ValidateInsertName.
            try
            {
                // Generamos un Dataset que se utilizará como base para generar el reporte...
                DataSet ds = new DataSet(Acuse);
                // Importamos la tabla de información genral del acuse, list objligaciones de la base de datos
                DataTable dtInfGralListObligaciones = new DataTable("InfGralListObl");
                // Creamos la tabla donde estaran los registros seleccionados.
                DataTable dt69 = new DataTable("datos69");
                // Clone copies only dt's columns and constraints, not its rows, and replaces the
                // table created just above.
                dt69 = dt.Clone();
                dt69.TableName = "datos69";
                // Agregamos una columna con la fecha de verificación
                dtInfGralListObligaciones.Columns.Add("FechaVerificacion");
                dtInfGralListObligaciones.Columns.Add("TipoConsulta");
                // Agregamos la fecha y el tipo de consulta que es...
                DataRow row = dtInfGralListObligaciones.NewRow();
                // Only Articulo69 gets the 69 label; any other article type is labeled Artículo
                // 69-B.
                if (CurrentArticle == ArticleType.Articulo69)
                {
                    row["TipoConsulta"] = "Artículo 69";
                }
                else
                {
                    row["TipoConsulta"] = "Artículo 69-B";
                }
                // The date is stored as the caller's string, without parsing.
                row["FechaVerificacion"] = FechaVerificacion;
                dtInfGralListObligaciones.Rows.Add(row);
                ds.Tables.Add(dtInfGralListObligaciones);
                // Validamos cuales registros se seleccionaron.
                for (int i = 0; i < TempGridCheckMark.SelectedCount; i++)
                {
                    // Each selected grid item must be a DataRowView, and importing its underlying
                    // row gives datos69 a copy. Any other item type makes the as-cast null, so the
                    // Row access throws and the catch rewraps the error.
                    DataRow r = dt69.NewRow();
                    // Agregamos los registros seleccionados a la tabla 
                    r = (TempGridCheckMark.GetSelectedRow(i) as DataRowView).Row;
                    dt69.ImportRow(r);
                }
                ds.Tables.Add(dt69);
                // Bucle para validar y arreglar los datos anulos en la tabla, ya que provocarían un error en la generación del reporte.
                ValidateInsertName(ds);
                return ds;
            }
            catch (Exception Ex)
            {
                throw new Exception("Error al generar acuse. " + Ex.Message);
            }
        }

        /// <summary>
        /// Walks every cell of every table and replaces blank values by column type: strings get
        /// Información no disponible, int gets 0, DateTime gets 1 Jan 2000, double and decimal get
        /// 0, and bool gets false. Returns 1 when the walk finishes and 0 when anything throws, and
        /// replacements made before the error stay in place.
        /// </summary>
        private int ValidateInsertName(DataSet ds)
        {
            int flag;
            try
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    foreach (DataTable dt in ds.Tables)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow row in dt.Rows)
                            {
                                foreach (DataColumn col in dt.Columns)
                                {
                                    // A numeric 0 prints as '0' and is not blank, so only DBNull
                                    // reaches the numeric branches. In a string column, a value of
                                    // only spaces also counts as blank.
                                    if (row[col.ColumnName] == DBNull.Value || row[col.ColumnName].ToString().Trim() == string.Empty)
                                    {
                                        DateTime Dt = new DateTime(2000, 01, 01);
                                        if (col.DataType == (typeof(string)))
                                        {
                                            row[col.ColumnName] = "Información no disponible";
                                        }
                                        else if (col.DataType == (typeof(int)))
                                        {
                                            row[col.ColumnName] = 0;
                                        }
                                        else if (col.DataType == (typeof(DateTime)))
                                        {
                                            row[col.ColumnName] = Dt;
                                        }
                                        else if (col.DataType == (typeof(double)))
                                        {
                                            row[col.ColumnName] = 0.0;
                                        }
                                        else if (col.DataType == (typeof(decimal)))
                                        {
                                            row[col.ColumnName] = 0.0;
                                        }
                                        else if (col.DataType == (typeof(bool)))
                                        {
                                            row[col.ColumnName] = false;
                                        }
                                        else
                                        {
                                            // For any other column type, the column itself is
                                            // switched to string before the placeholder text is
                                            // stored.
                                            col.DataType = (typeof(string));
                                            row[col.ColumnName] = "Información no disponible";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                flag = 1;
            }
            catch (Exception)
            {
                flag = 0;
            }
            return flag;
        }

        // Función que obtine la información relacionada al historial del RFC. Funciona tanto para Art.69 B como para Art. 69 B.
        public DataTable ConsultarHistorialArticulo(string RFCs, ArticleType CurrentArticle)
        {
            // Sends the '|'-separated RFCs to the service in one request and returns its history
            // table. Articulo69 uses the 69 history call, and any other article type uses the 69-B
            // one. There is no retry here, and any error is rethrown as a plain Exception with the
            // same message.
            try
            {
                DataTable Temp = new DataTable();
                // Separamos los RFCs y los guardamos en la tabla...
                DataTable dtDownloadsResult;
                DataTable dtRFCs = new DataTable();
                dtRFCs.Columns.Add("RFC");
                // Segments are trimmed and empty ones skipped, so 'A||B|' sends two RFCs.
                // Duplicates are sent as given.
                string[] splitComplementos = RFCs.Split(new[] { "|" }, StringSplitOptions.None);
                foreach (String Complemento in splitComplementos)
                {
                    if (!string.IsNullOrEmpty(Complemento))
                    {
                        DataRow rwCp = dtRFCs.NewRow();
                        rwCp["RFC"] = Complemento.Trim();
                        dtRFCs.Rows.Add(rwCp);
                    }
                }
                // Named RFCs69 so the XML uses the same row element name as the verification
                // requests.
                dtRFCs.TableName = "RFCs69";
                // Instanciamos la clase
                ValidacionWebService ValidacionWebService = new ValidacionWebService();
                // Creamos la clase de autenticación que va en el Header del WebService
                AuthSoapHd Authentication = new AuthSoapHd();
                Authentication.UserName = "WS_USER_PLACEHOLDER";
                Authentication.Password = "WS_PASSWORD_PLACEHOLDER";
                ValidacionWebService.AuthSoapHdValue = Authentication;
                // Insertamos toda la información de la tabla en el Dataset, esto con la finalidad de general un XML y posteriormente enviarlo al WebService
                string DataXML = new DataSet { Tables = { dtRFCs } }.GetXml();
                XmlDocument xmlDocument = new XmlDocument();
                // Cargamos el archivo XML
                xmlDocument.LoadXml(DataXML);
                // Establecemos el tiempo de espera, en este caso ninguno...
                ValidacionWebService.Timeout = -1;
                if (CurrentArticle == ArticleType.Articulo69)
                {
                    dtDownloadsResult = ValidacionWebService.GetHistoryRFCs69(xmlDocument);
                }
                else
                {
                    dtDownloadsResult = ValidacionWebService.GetHistoryRFCs69B(xmlDocument);
                }
                return dtDownloadsResult;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message);
            }
        }
        #region Integrador
        public delegate void Callback(object sender, CLS_BackgroundResponseInfo e);

        /// <summary>
        /// Registers this plugin's toolbar button under the given configuration id when FindBy
        /// returns nothing for a probe with that id, program, section and prompt. Nothing happens
        /// for an id of 0 or below, the button is saved only when its icon file is found, and the
        /// result is true in every case.
        /// </summary>
        public bool addButonIntegrador(int IntegradorId)
        {
            CLS_ButtonInfo button;
            string path = string.Empty;
            CLS_Button bal;
            int id = 0;
            if (IntegradorId > 0)
            {
                List<CLS_ButtonInfo> btns;
                Funciones funciones = new Funciones();

                bal = new CLS_Button();
                button = new CLS_ButtonInfo
                {
                    IdConfiguracion = IntegradorId,
                    ProgramName = "LAYOUT_MONITOR_BLACKLISTS_PLUGIN_BLACKLISTS",
                    ProgramSectionName = "ICONBUTTON_1_PLUGIN_BLACKLISTS",
                    Prompt = "BlackListsNET"
                };
                // FindBy receives a probe carrying only the configuration id, program, section and
                // prompt. A null or empty result is treated as not yet registered.
                btns = bal.FindBy(button);
                if (btns == null || btns.Count <= 0)
                {
                    button.IdConfiguracion = IntegradorId;
                    button.ProgramName = "LAYOUT_MONITOR_BLACKLISTS_PLUGIN_BLACKLISTS";
                    button.ProgramSectionName = "ICONBUTTON_1_PLUGIN_BLACKLISTS";
                    button.Prompt = "BlackListsNET";
                    button.MinetraOptionType = CLS_OptionTypeInfo.eMinetraElement.Webpage;
                    button.Description = "Listas Blancas";
                    button.ExeFullPath = "https://help.example/";
                    button.ExeParameters = "";
                    button.Order = 2;
                    button.Enabled = true;
                    button.ProcessType = CLS_ButtonInfo.eType.ExecuteProcess;
                    // The icon path comes from the shared resource lookup. When it is empty or the
                    // file is missing, the button is not saved at all.
                    path = funciones.GetResourceIcon_Path("coBlackListsNET.ico");
                    if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
                    {
                        button.IconPath = path;
                        // Save returns the new button id, which the icon upload needs, and the
                        // upload is tagged with the logged-in user's initials.
                        id = bal.Save(button);
                        bal.UploadIconImageFile(id, path, GLOBAL.gUsuario.Iniciales);
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
