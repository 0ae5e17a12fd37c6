/*
 * Loads rows from a CSV file into SQL Server tables whose columns are described by an "LN69_Map"
 * table read from XML, and creates or widens those tables from the same map. ImportarCSVLN picks a
 * connection, reads the map and the CSV, converts each CSV row by column position into a row
 * shaped like the target table, then truncates the table, bulk copies the rows and updates the
 * book's FolioActual. Other methods build DDL text from the map, create "#" temporary tables on a
 * caller's open SqlConnection for bulk loading, and query the loaded tables. Methods without a
 * connection argument run on ConnectionString, which the constructor seeds from the global system
 * connection string. Most failures are rethrown as a new Exception carrying a Spanish prefix plus
 * the inner message text only.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.BusinessLayer;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download
{
    public class CLS_DownloadDAL
    {
        /// <summary>
        /// Backing field for ConnectionString; it stays null unless the constructor finds a
        /// configured value or a caller assigns one.
        /// </summary>
        private string _CONN;
        public string ConnectionString
        {
            get { return _CONN; }
            set { _CONN = value; }
        }
        /// <summary>
        /// Constructor de la carpeta DataLayer
        /// </summary>
        public CLS_DownloadDAL()
        {
            // Only a non-empty global value is copied; otherwise AlterTableDinamic,
            // CheckExistingTable, the UltimaFecha methods and DropTablaLN need ConnectionString to
            // be set by the caller first.
            if(!string.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
            {
                ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
            }
        }
        /// <summary>
        /// "LN69" and "LN69B" match the table names written literally into the queries of
        /// GetResultImport and the UltimaFecha methods.
        /// </summary>
        public const string BookNameLN69 = "LN69"; /*Nombre del libro 69 en weBook*/
        public const string BookNameLN69B = "LN69B"; /*Nombre del libro 69-b en weBook*/
        /// <summary>
        /// A "#" prefix makes SQL Server create a local temporary table that is visible only to the
        /// session that created it, which is why CreateTableTMP, CreateTableRFCIndividual and the
        /// SqlConnection bulk overloads share one open connection.
        /// </summary>
        public const string BookNameLN69TMP = "#LN69_TMP"; /*Nombre temporal 69 para importar del Excel*/
        public const string BookNameLN69BTMP = "#LN69B_TMP"; /*Nombre temporal 69-b para importar del Excel*/
        public const string BookNameRFC = "#RFCs"; /*Nombre temporal para RFC*/
        public const string XMLName69 = "LN69_Local.xml"; /*Nombre del XML que contiene la estructura del 69 local*/
        public const string XMLName69B = "LN69B_Local.xml"; /*Nombre del XML que contiene la estructura del 69-B local*/

        /// <summary>
        /// Mandar datos a SQL
        /// </summary>
        /// <param name="dt"></param>
        public void BulkIns(DataTable dt, string TableName, DataSet ds, string NewConn)
        {
            // Opens its own connection from NewConn and maps three bookkeeping columns plus every
            // map column by the same name on both sides; once explicit mappings exist, only mapped
            // source columns are copied, and each mapped name must exist in both dt and the
            // destination table.
            SqlBulkCopy oBCP = new SqlBulkCopy(NewConn);
            try
            {
                oBCP.ColumnMappings.Add(new SqlBulkCopyColumnMapping("id", "id"));
                oBCP.ColumnMappings.Add(new SqlBulkCopyColumnMapping("CapturoProyecto", "CapturoProyecto"));
                oBCP.ColumnMappings.Add(new SqlBulkCopyColumnMapping("iniciales", "iniciales"));
                foreach (DataRow dr in ds.Tables["LN69_Map"].Rows)
                {
                    oBCP.ColumnMappings.Add(new SqlBulkCopyColumnMapping(dr["NameForManual"].ToString(), dr["NameForManual"].ToString()));
                }
                oBCP.DestinationTableName = TableName;
                // BulkCopyTimeout is in seconds, so 1000 allows about 16.7 minutes for the copy.
                oBCP.BulkCopyTimeout = 1000;
                oBCP.WriteToServer(dt);
                oBCP.Close();
            }
            finally
            {

                ((IDisposable)oBCP).Dispose();
            }

        }
        /// <summary>
        /// Runs on the caller's already open connection, which keeps "#" temporary tables
        /// reachable, and maps only the map columns, not id, CapturoProyecto or iniciales.
        /// </summary>
        public void BulkIns(DataTable dt, string TableName, DataSet ds, SqlConnection _Connect)
        {

            try
            {
                SqlBulkCopy oBCP = new SqlBulkCopy(_Connect);
                try
                {
                    foreach (DataRow dr in ds.Tables["LN69_Map"].Rows)
                    {
                        oBCP.ColumnMappings.Add(new SqlBulkCopyColumnMapping(dr["NameForManual"].ToString(), dr["NameForManual"].ToString()));
                    }
                    oBCP.DestinationTableName = TableName;
                    oBCP.BulkCopyTimeout = 1000;
                    oBCP.WriteToServer(dt);
                    oBCP.Close();
                }
                finally
                {
                    ((IDisposable)oBCP).Dispose();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Macaba la tabla 69
        /// </summary>
        /// <param name="TableName"></param>
        public void TruncateTable(string TableName, string NewConn)
        {
            try
            {
                // TableName is concatenated directly into the statement; TRUNCATE removes every
                // row and resets any identity seed.
                SqlHelper.ExecuteNonQuery(@"TRUNCATE TABLE " + TableName, NewConn);
            }
            catch (Exception fx)
            {
                throw new Exception("Error al truncar la tabla." + fx.Message);
            }
        }
        /// <summary>
        /// Altera la tabla dependiendo los cambios hecho preferente en el 69
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public int AlterTableDinamic(DataSet ds, string TableName)
        {
            // Returns 1 when the table was created or altered, and 0 when any step throws, so
            // callers see failure only through the return value.
            try
            {

                StringBuilder sbUpdate = new StringBuilder();
                DataTable dtC;
                string Name;
                string Table = string.Empty;

                dtC = new DataTable();
                dtC.Columns.Add("Nombre Campo", typeof(string));
                // An existing table gets the missing map columns added; a missing table is created
                // from the whole map.
                if (CheckExistingTable(TableName) == 1)
                {
                    sbUpdate = new StringBuilder();
                    if (ds != null && ds.Tables.Contains("LN69_Map") && ds.Tables["LN69_Map"].Rows.Count > 0)
                    {
                        // The query fetches the whole table just to read its column names; the
                        // three bookkeeping columns are skipped, so they are never compared
                        // against the map.
                        foreach (DataColumn Column in SqlHelper.ExecuteDatatable("SELECT * FROM " + TableName, ConnectionString).Columns)
                        {
                            if (Column.ColumnName != "id" && Column.ColumnName != "iniciales" && Column.ColumnName != "CapturoProyecto")
                            {
                                DataRow dr = dtC.NewRow();

                                dr["Nombre Campo"] = Column.ColumnName;

                                dtC.Rows.Add(dr);
                            }
                        }
                        Name = string.Empty;
                        // Example: the table has RFC and the map lists RFC and Nombre (varchar,
                        // Lenght 250), so only one ALTER line is appended, for [Nombre] followed
                        // by "(250)".
                        foreach (DataRow dr in ds.Tables["LN69_Map"].Rows)
                        {
                            // The name is quoted inside a DataTable filter, so a NameForManual
                            // containing a single quote makes Select throw, and the method then
                            // returns 0.
                            if (dtC.Select("[Nombre Campo]='" + dr["NameForManual"].ToString() + "'").Length == 0)
                            {
                                // Name is not reset between rows, so a type other than varchar,
                                // date or bit reuses the suffix left by the previous row.
                                if (dr["Type"].ToString() == "varchar")
                                {
                                    Name = "(" + dr["Lenght"].ToString() + ")";
                                }
                                if (dr["Type"].ToString() == "date")
                                {
                                    Name = "";
                                }
                                if (dr["Type"].ToString() == "bit")
                                {
                                    Name = "";
                                }

                                sbUpdate.AppendLine("ALTER TABLE " + TableName + " ADD [" + dr["NameForManual"].ToString() + "] " + Name);
                            }

                        }
                        // All ALTER statements run together as one batch; when every map column
                        // already exists, nothing is executed.
                        if (!string.IsNullOrEmpty(sbUpdate.ToString()))
                        { SqlHelper.ExecuteNonQuery(sbUpdate.ToString(), ConnectionString); }
                        dtC.Clear();
                    }
                }
                else
                {
                    sbUpdate = new StringBuilder();
                    sbUpdate.AppendLine("CREATE TABLE " + TableName + " (");
                    // The map is used here without the null checks of the other branch, so a null
                    // ds or a missing LN69_Map ends in a return of 0.
                    Table = CreateTableDinamic(ds.Tables["LN69_Map"]);
                    sbUpdate.AppendFormat(Table + ")");

                    if (!string.IsNullOrEmpty(sbUpdate.ToString()))
                    { SqlHelper.ExecuteNonQuery(sbUpdate.ToString(), ConnectionString); }

                }

                return 1;
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Checa si existe la tabla
        /// </summary> 
        /// <param name="TableName"></param>
        /// <returns></returns>
        public int CheckExistingTable(string TableName)
        {
            try
            {
                DataTable dt;
                string Connection = ConnectionString;

                StringBuilder sb = new StringBuilder();
                // OBJECT_ID with type N'U' only matches user tables, so a view or other object of
                // that name counts as absent.
                sb.AppendLine("IF OBJECT_ID (N'" + TableName + "', N'U') IS NOT NULL");
                sb.AppendLine("BEGIN ");
                sb.AppendLine("SELECT 1 exist");
                sb.AppendLine("END");
                sb.AppendLine("ELSE BEGIN");
                sb.AppendLine("SELECT 0 exist");
                sb.AppendLine("END");
                dt = SqlHelper.ExecuteDatatable(sb.ToString(), Connection);
                if (dt != null && dt.Rows.Count > 0)
                {

                    // The batch yields a single row whose "exist" value is 1 or 0; an empty result
                    // is also treated as 0.
                    return Convert.ToInt32(dt.Rows[0]["exist"].ToString());

                }
                else { return 0; }
            }
            catch (Exception ex)
            {
                throw new Exception("Error al checar si existe la tabla." + ex.Message);
            }
        }
        /// <summary>
        /// Crear la tabla haciendo el cast 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public string CreateTableDinamic(DataTable dt)
        {
            try
            {
                string Length = string.Empty;

                string Table = string.Empty;
                // Builds the comma-separated column list used after "CREATE TABLE name (" in
                // AlterTableDinamic.
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Type"].ToString() == "varchar")
                    {
                        Length = "(" + dr["Lenght"].ToString() + ")";
                    }
                    if (dr["Type"].ToString() == "date")
                    {
                        Length = "";
                    }
                    if (dr["Type"].ToString() == "bit")
                    {
                        Length = "";
                    }

                    Table = Table + "[" + dr["NameForManual"].ToString() + "] " + Length + ",";
                    // Length is cleared per row, so types other than the three listed get no
                    // suffix, unlike AlterTableDinamic's Name.
                    Length = string.Empty;
                }
                // Drops the trailing comma; with an empty map Table is "" and Substring(0, -1)
                // throws, which is rethrown with the Spanish message.
                Table = Table.Substring(0, Table.Length - 1);

                return Table;
            }
            catch (Exception fx)
            {
                throw new Exception("Error al crear la tabla dinamica." + fx.Message);
            }
        }
        /// <summary>
        /// Optiene la estructura de la tabla
        /// </summary>
        /// <param name="TablaName"></param>
        /// <param name="NewConn"></param>
        /// <returns></returns>
        public DataTable GetStructureLN(string TablaName, string NewConn)
        {
            try
            {
                // ImportarCSVLN uses the returned table's columns as the layout for the new rows
                // it builds.
                return SqlHelper.ExecuteDatatable("SELECT * FROM " + TablaName, NewConn);
            }
            catch (Exception fx)
            {
                throw new Exception("Error al obtener la estructura del " + fx.Message);
            }
        }
        /// <summary>
        /// Importar Lista Neagra al weMinetra
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="DirCSVLN"></param>
        public void ImportarCSVLN(string DirXML, string DirCSVLN, string BookName)
        {
            try
            {
                CLS_ConfiguracionLNBAL _Config = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo Info = _Config.GetGeneralConfigInfo();

                DataRow[] rowColumn;
                DataRow dr;
                string Connection;
                DataTable dt;
                Int32 Folio;
                DataSet ds;
                string TablaName;
                Connection = string.Empty;
                // A configured project id switches the import to the project's own connection
                // string; otherwise the instance ConnectionString is used.
                if (Info.IdProject > 0)
                {

                    LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones _Functions = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                    Connection = _Functions.NewConnectionString(Info.IdProject);

                }
                else
                {
                    Connection = ConnectionString;
                }
                ds = new DataSet();
                // The XML supplies LN69_Map, whose rows give each target column's NameForManual,
                // Type, Lenght and 1-based CSV position "Number".
                ds.ReadXml(DirXML);
                DataTable csvFileData = CLS_Excel.GetCSVFile69NewLocal(DirCSVLN);
                int folio = 0;
                CLS_Book _Book = new CLS_Book();
                _Book.ConnectionString = Connection;
                CLS_BookInfo InfoBook = new CLS_BookInfo();
                folio = _Book.GetBook(BookName).Id;
                Folio = 1;
                // The header table named for BookName is the table that is truncated and refilled
                // at the end.
                TablaName = new CLS_MAESTRA() { ConnectionString = Connection }
                .GetHeaderTableName(BookName);
                dt = GetStructureLN(TablaName, Connection);
                foreach (DataRow row in csvFileData.Rows)
                {
                    // A CSV row whose first cell is "Campo" is skipped as a header row.
                    if (row[0].ToString() != "Campo")
                    {
                        dr = dt.NewRow();
                        foreach (DataColumn col in dt.Columns)
                        {
                            try
                            {
                                if (col.ColumnName != "id")
                                {
                                    string price;
                                    if (col.ColumnName == "iniciales")
                                    {
                                        // iniciales receives today's date as a short date string
                                        // in the current culture, and CapturoProyecto receives the
                                        // current user's initials.
                                        dr["iniciales"] = DateTime.Now.ToShortDateString();
                                    }
                                    else if (col.ColumnName == "CapturoProyecto")
                                    {
                                        dr["CapturoProyecto"] = gUsuario.Iniciales;
                                    }
                                    else if (col.ColumnName == "id")
                                    {
                                        dr["id"] = folio;
                                    }
                                    else if (col.ColumnName == "No")
                                    {
                                        // No receives the running counter, which starts at 1 and
                                        // grows by one per accepted CSV row.
                                        dr["No"] = Folio;
                                    }
                                    else if (col.ColumnName == "NF")
                                    {
                                    }
                                    else if (col.ColumnName == "IdCapturaMasiva")
                                    {
                                    }
                                    else if (col.ColumnName == "NA")
                                    {
                                    }
                                    else
                                    {
                                        // Example: a map row with Number 3 makes the column read
                                        // row[2] of the CSV, since Number is 1-based.
                                        rowColumn = ds.Tables["LN69_Map"].Select("NameForManual='" + col.ColumnName + "'");
                                        if (rowColumn.Length != 0)
                                        {
                                            if (rowColumn[0]["Type"].ToString() == "varchar")
                                            {
                                                // Single quotes are removed from text values before
                                                // storing.
                                                dr[col.ColumnName] = row[Convert.ToInt32(rowColumn[0]["Number"]) - 1].ToString().Replace("'", string.Empty);
                                            }
                                            if (rowColumn[0]["Type"].ToString() == "date")
                                            {
                                                price = row[Convert.ToInt32(rowColumn[0]["Number"]) - 1].ToString();
                                                if (!string.IsNullOrEmpty(row[Convert.ToInt32(rowColumn[0]["Number"]) - 1].ToString()))
                                                {
                                                    // Parsing with es-MX reads day before month, and the
                                                    // value is stored as "yyyy-MM-dd" text; unparseable
                                                    // text throws FormatException and aborts the whole
                                                    // import.
                                                    DateTime datePre = Convert.ToDateTime(price, System.Globalization.CultureInfo.CreateSpecificCulture("es-MX"));
                                                    dr[col.ColumnName] = datePre.ToString("yyyy-MM-dd");
                                                }
                                                else
                                                {
                                                    dr[col.ColumnName] = DBNull.Value;
                                                }
                                            }
                                            if (rowColumn[0]["Type"].ToString() == "bit")
                                            {
                                                // Only "SI" and "NO" are recognised,
                                                // case-insensitively after trimming; any other text
                                                // leaves the column unset.
                                                if (row[Convert.ToInt32(rowColumn[0]["Number"]) - 1].ToString().ToUpper().Trim() == "NO")
                                                {
                                                    dr[col.ColumnName] = false;
                                                }
                                                else if (row[Convert.ToInt32(rowColumn[0]["Number"]) - 1].ToString().ToUpper().Trim() == "SI")
                                                {
                                                    dr[col.ColumnName] = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Only the message is carried forward; the original exception and
                                // its stack trace are not attached.
                                throw new Exception(ex.Message);
                            }
                        }
                        // After N data rows Folio equals N + 1.
                        dt.Rows.Add(dr);
                        Folio++;
                    }

                }
                // With no data rows nothing is truncated, so the existing table contents stay in
                // place.
                if (dt.Rows.Count > 0)
                {
                    // Truncating before the bulk copy leaves the table holding only what was
                    // loaded in this run.
                    TruncateTable(TablaName, Connection);
                    BulkIns(dt, TablaName, ds, Connection);
                    // FolioActual gets Folio + 1; for example, 3 data rows leave Folio at 4, so 5
                    // is written.
                    UpdateFolioActual(BookName, Folio + 1, Connection);
                }
            }
            catch (Exception fx)
            {
                throw new Exception("Error al importar los datos. " + fx.Message);
            }
        }
        /// <summary>
        /// Optiene los datos localmente
        /// </summary>
        public DataTable GetResultImport()
        {

            try
            {
                CLS_ConfiguracionLNBAL _Config = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo Info = _Config.GetGeneralConfigInfo();
                string Connection = string.Empty;
                if (Info.IdProject > 0)
                {

                    LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones _Functions = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
                    Connection = _Functions.NewConnectionString(Info.IdProject);

                }
                else
                {
                    Connection = ConnectionString;
                }
                // UNION drops duplicate rows across the three sources, and result column names
                // come from the first SELECT, so the fifth column is named AtSATPre69 for all
                // rows.
                StringBuilder sb = new StringBuilder("SELECT");
                sb.AppendLine();
                sb.AppendLine("[No],");
                sb.AppendLine("[NF],");
                sb.AppendLine("[NonFiscLeg] as 'Razon Social',");
                sb.AppendLine("[RFC],");
                sb.AppendLine("[AtSATPre69]");
                sb.AppendLine("FROM [LN69]");
                sb.AppendLine();
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT");
                sb.AppendLine("[No],");
                sb.AppendLine("[NF],");
                sb.AppendLine("[RazSocProvFantaTer] as 'Razon Social',");
                sb.AppendLine("[RFC],");
                sb.AppendLine("[AtSATPre69B]");
                sb.AppendLine("FROM [LN69B]");
                sb.AppendLine();
                sb.AppendLine("UNION");
                sb.AppendLine("SELECT");
                sb.AppendLine("[No], ");
                sb.AppendLine("[NF], ");
                sb.AppendLine("[Nombre] as 'Razon Social', ");
                sb.AppendLine("[RFC],");
                sb.AppendLine("[AtAgosto]");
                // #RFCs is a session temporary table, so it must exist on the session that runs
                // this query.
                sb.AppendLine("FROM #RFCs");
                return SqlHelper.ExecuteDatatable(sb.ToString(), Connection);
            }
            catch (Exception fx)
            {
                throw new Exception("Error al obtener el resultado de la importación. " + fx.Message);
            }
        }
        /// <summary>
        /// Optiene la ultima fecha a la cual fue actualizada la tabla 69-B
        /// </summary>
        /// <returns></returns>
        public string UltimaFechaDoc69B()
        {
            try
            {
                // sp_columns returns one row per column of LN69B; the check that follows looks at
                // how many columns that result set has.
                StringBuilder sb = new StringBuilder("EXEC SP_COLUMNS 'LN69B'");
                sb.AppendLine();
                DataTable dt = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                if (dt.Columns.Count > 12)
                {
                    StringBuilder sb2 = new StringBuilder("SELECT max(FechaDocDOF) from LN69B");
                    sb2.AppendLine();
                    dt = SqlHelper.ExecuteDatatable(sb2.ToString(), ConnectionString);
                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows[0]["FechaDocDOF"].ToString();
                    }
                }
                // An empty string is returned when the check fails or the query yields no rows.
                return string.Empty;
            }
            catch (Exception fx)
            {
                throw new Exception("Error al Obtener la fecha de actualizacion d" + fx.Message);
            }
        }
        /// <summary>
        /// Optiene la ultima fecha de publicacion del SAT en la tabla 69
        /// </summary>
        /// <returns></returns>
        public string UltimaFechaDocSAT69()
        {
            try
            {
                // Same steps as UltimaFechaDoc69B, applied to LN69 and IniciosPubDOF.
                StringBuilder sb = new StringBuilder("EXEC SP_COLUMNS 'LN69'");
                sb.AppendLine();
                DataTable dt = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                if (dt.Columns.Count > 12)
                {
                    StringBuilder sb2 = new StringBuilder("SELECT max(IniciosPubDOF) from LN69");
                    sb2.AppendLine();
                    dt = SqlHelper.ExecuteDatatable(sb2.ToString(), ConnectionString);
                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows[0]["IniciosPubDOF"].ToString();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception("Error al Obtener la fecha de actualizacion del SAT" + ex.Message);
            }
        }
        /// <summary>
        /// Optiene la ultima fecha de publicacion del SAT en la tabla 69-B
        /// </summary>
        /// <returns></returns>
        public string UltimaFechaDocSAT69B()
        {
            try
            {
                // Same steps as UltimaFechaDoc69B, reading IniciosPubDOF from LN69B.
                StringBuilder sb = new StringBuilder("EXEC SP_COLUMNS 'LN69B'");
                sb.AppendLine();
                DataTable dt = SqlHelper.ExecuteDatatable(sb.ToString(), ConnectionString);
                if (dt.Columns.Count > 12)
                {
                    StringBuilder sb2 = new StringBuilder("SELECT max(IniciosPubDOF) from LN69B");
                    sb2.AppendLine();
                    dt = SqlHelper.ExecuteDatatable(sb2.ToString(), ConnectionString);
                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows[0]["IniciosPubDOF"].ToString();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception("Error al Obtener la fecha de actualizacion del SAT" + ex.Message);
            }
        }
        /// <summary>
        /// Dropear tabla
        /// </summary>
        /// <param name="TableName"></param>
        public void DropTablaLN(string TableName)
        {
            try
            {
                StringBuilder sbDrop = new StringBuilder();
                // The batch is guarded by OBJECT_ID and runs on ConnectionString, not on a
                // caller's connection.
                sbDrop.AppendLine("IF OBJECT_ID (N'" + TableName + "') IS NOT NULL");
                sbDrop.AppendLine("DROP TABLE " + TableName + "");
                sbDrop.AppendLine("drop table " + TableName);
                sbDrop.AppendLine("");
                sbDrop.AppendLine("END");
                SqlHelper.ExecuteNonQuery(sbDrop.ToString(), ConnectionString);
            }
            catch (Exception ex)
            {
                // The message includes the table name so the caller can tell which drop failed.
                throw new Exception("Error al delear la tabla: " + TableName + ". " + ex.Message);
            }

        }
        /// <summary>
        /// Update folio actual
        /// </summary>
        /// <param name="BookName"></param>
        /// <param name="NuevoTotalFolios"></param>
        public void UpdateFolioActual(string BookName, int NuevoTotalFolios, string NewConn)
        {
            try
            {
                StringBuilder sbUpdate = new StringBuilder();
                // Single quotes in BookName are doubled, e.g. LN'69 becomes LN''69, and a null
                // name matches Name = ''.
                sbUpdate.AppendLine(string.Format("Update Book SET FolioActual={0} where Name='{1}'", NuevoTotalFolios, (BookName ?? string.Empty).Replace("'", "''")));
                SqlHelper.ExecuteNonQuery(sbUpdate.ToString(), NewConn);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al actualizar el folio de: " + BookName + ". " + ex.Message);
            }
        }
        /// <summary>
        /// Crear tabla temporal para los datos del Excel que se van a importar
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string CreateTableTMP(DataSet ds, string TableName, SqlConnection Connection)
        {
            try
            {
                string Length = string.Empty;

                string Table = string.Empty;
                string Reglas;
                foreach (DataRow dr in ds.Tables["LN69_Map"].Rows)
                {
                    // Reglas holds the varchar length: "MAX" when Lenght says MAX or exceeds 4000,
                    // otherwise the number; e.g. 5000 gives "(MAX)" and 250 gives "(250)".
                    Reglas = string.Empty;
                    // Convert.ToInt32 throws on non-numeric text other than MAX, which ends in the
                    // temporary-table error message.
                    if (!string.IsNullOrEmpty(dr["Lenght"].ToString()))
                        if (dr["Type"].ToString().ToUpper() == "VARCHAR")
                        {
                            if (dr["Lenght"].ToString().ToUpper() == "MAX")
                                Reglas = "MAX";
                            else if (Convert.ToInt32(dr["Lenght"].ToString()) > 4000)
                                Reglas = "MAX";
                            else Reglas = dr["Lenght"].ToString();
                        }

                    // This test is case-sensitive, unlike the one above, so a Type written
                    // "varchar" in lowercase gets no "(...)" suffix.
                    if (dr["Type"].ToString() == "VARCHAR")
                    {
                        Length = "(" + Reglas + ")";
                    }
                    if (dr["Type"].ToString() == "date")
                    {
                        Length = "";
                    }
                    if (dr["Type"].ToString() == "bit")
                    {
                        Length = "";
                    }
                    // NUMERIC gets a single space as its suffix.
                    if (dr["Type"].ToString() == "NUMERIC")
                    {
                        Length = " ";
                    }
                    Table = Table + "[" + dr["NameForManual"].ToString() + "] " + Length + ",";
                    Length = string.Empty;
                }
                Table = Table.Substring(0, Table.Length - 1);
                // An identity primary key [No] is placed before the map columns, and the statement
                // runs on the caller's connection, so a "#" table stays usable for the later bulk
                // copy on that same connection.
                SqlHelper.ExecuteDatatable("CREATE TABLE " + TableName +
                    " ([No] int IDENTITY (1,1) PRIMARY KEY NOT NULL, " + Table + ")", Connection);
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception("Error al crear la tabla temporal. " + ex.Message);
            }
        }

        /// <summary>
        /// Crear la tabla RFCs Individual
        /// </summary>
        /// <param name="TableName">Nombre de la tabla a crear</param>
        /// <param name="Connection">Conexión</param>
        /// <returns>Regresa vacío</returns>
        public string CreateTableRFCIndividual(string TableName, SqlConnection Connection)
        {
            try
            {
                // Fixed layout: identity [No] followed by six varchar columns, independent of any
                // map.
                SqlHelper.ExecuteDatatable("CREATE TABLE " + TableName + @"
                    ([No] int IDENTITY (1,1) PRIMARY KEY NOT NULL,
                    AtJulio varchar(30),
                    Nombre varchar(MAX),
                    RFC varchar(30),
                    NF varchar(30),
                    PublicacionSITT varchar(250),
                    VigenciaPubSITT varchar(250)
                    )", Connection);
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception("Error al crear la tabla temporal de RFC Individual. " + ex.Message);
            }
        }
        /// <summary>
        /// Importar los RFCs Individuales mediante un Excel
        /// </summary>
        /// <param name="dt">Data Table generado desde excel</param>
        /// <param name="TableName">Tabla temporal</param>
        /// <param name="ds"></param>
        /// <param name="Connection"></param>
        public void BulkInsIndividual(DataTable dt, string TableName, SqlConnection _Connect)
        {
            try
            {
                // With no column mappings, SqlBulkCopy matches columns by ordinal position, so
                // dt's columns must line up with the destination table's column order.
                SqlBulkCopy oBCP = new SqlBulkCopy(_Connect);
                try
                {
                    oBCP.DestinationTableName = TableName;
                    oBCP.BulkCopyTimeout = 1000;
                    oBCP.WriteToServer(dt);
                    oBCP.Close();
                }
                finally
                {
                    ((IDisposable)oBCP).Dispose();
                }
            }
            catch (Exception ex)
            {
                // The bulk-copy failure is rethrown with the Spanish prefix and only the inner
                // message text.
                throw new Exception("Error al realizar la importación masiva." + ex.Message);
            }
        }
    }
}
