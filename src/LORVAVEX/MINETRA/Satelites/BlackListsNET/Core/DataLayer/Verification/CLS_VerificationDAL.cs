/*
 * Runs SQL Server queries that check records against list tables and shapes their results as
 * DataTables, plus helpers for building, filling and dropping work tables. The two
 * ValidateListArticle methods read an XML field description, build a result shape from it with
 * EstructuraArticulo, then run the matching Consult method. That method takes its SELECT column
 * list from the same XML through CadenaSeleccionListSQL and its source table name from
 * CLS_MAESTRA. GetTotalInvoices and CalculateTotalsCheck assemble long T-SQL batches text line by
 * line and run them on a caller's SqlConnection. CreateTableTMP, BulkInsert and the
 * ValidateAndDeleteTableTEMP overloads handle a work table made from a DataTable's columns. The
 * instance connection string set by the constructor is used only where no connection or master
 * connection string is passed in.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification
{
    /// <summary>
    /// Data Access layer del API de Verificación
    /// </summary>
    public class CLS_VerificationDAL
    {
        /// <summary>
        /// Cadena de conexión
        /// </summary>
        private string _ConnectionString;

        /// <summary>
        /// Toma la cadena de conexión del sistema
        /// </summary>
        public CLS_VerificationDAL()
        {
            // The system connection string is copied only when it is non-empty; otherwise the
            // backing field stays null until a caller assigns ConnectionString, and CLS_MAESTRA
            // lookups in GetTotalInvoices and CalculateTotalsCheck then receive null.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
                ConnectionString = CONFIG.SystemConnectionString;
        }

        /// <summary>
        /// Propied para la cadena de conexión
        /// </summary>
        public string ConnectionString {
            // Plain pass-through to _ConnectionString, which GetTotalInvoices,
            // CalculateTotalsCheck and the single-argument ValidateAndDeleteTableTEMP read
            // directly.
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        #region ValidateList69 

        /// <summary>
        /// Valida si un codigo esta en la lista 69 que emite el SAT...
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="Connection"></param>
        /// <param name="ConnectionMaestra"></param>
        /// <returns></returns>
        public DataTable ValidateListArticle69_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            // Starts as an empty table so the catch block always has an object to work on, even if
            // the first step throws before anything is assigned.
            var _dtReturn = new DataTable();

            // Step 1 gives _dtReturn the XML-defined columns plus Error, ErrorMessage and
            // SincroVenta. Step 2 then replaces it with the query result, so the catch block sees
            // whichever of the two was assigned last.
            try
            {
                //1.- // Generamos la estructura de la tabla que regresaremos el API
                _dtReturn = EstructuraArticulo(DirXML);

                //2.- //Hacemos la consulta
                _dtReturn = ConsultListArticle69_V2(DirXML, Connection, ConnectionMaestra);

                // The same TableName is set in the catch path, so callers receive a table named
                // dtDocumentos whether the query succeeded or not.
                _dtReturn.TableName = "dtDocumentos";

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
            catch (Exception ex)
            {
                #region Manejo del detalle en caso de que existan errores...

                // NewRow only creates a row with the current table's schema. The 'Id' column
                // exists here only if the XML description lists an entry whose Id is 'Id', while
                // Error, ErrorMessage and SincroVenta exist when EstructuraArticulo found at least
                // one entry.
                DataRow dRow = _dtReturn.NewRow();
                dRow["Id"] = string.Empty;                    //ID_ERROR
                dRow["Error"] = true;                   //Es un error
                dRow["ErrorMessage"] = ex.Message.ToString(); //Mensaje de error
                // True here matches the constant CAST(1 as bit) that the query itself returns in
                // its SincroVenta column.
                dRow["SincroVenta"] = true;                      //SincroVenta

                // Repeats the naming from the success path so both outcomes carry the same table
                // name.
                _dtReturn.TableName = "dtDocumentos";
                #endregion

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
        }

        /// <summary>
        /// Artículo 69B, versión reformada
        /// Valida si un codigo esta en lista del 69B que emite el SAT...
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="Connection"></param>
        /// <param name="ConnectionMaestra"></param>
        /// <returns></returns>
        public DataTable ValidateListArticle69B_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            // Same flow as ValidateListArticle69_V2; only the query method differs, and it
            // resolves the 69B table instead of the 69 table.
            var _dtReturn = new DataTable();
            try
            {
                //1.- // Generamos la estructura de la tabla que regresaremos el API
                _dtReturn = EstructuraArticulo(DirXML);

                //2.- //Hacemos la consulta
                _dtReturn = ConsultListArticle69B_V2(DirXML, Connection, ConnectionMaestra);

                // Named dtDocumentos on success and on failure alike, as in the article 69
                // variant.
                _dtReturn.TableName = "dtDocumentos";

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
            catch (Exception ex)
            {
                #region Manejo del detalle en caso de que existan errores...

                // Fills the same error columns as the article 69 variant, with the same dependence
                // on the XML having produced an 'Id' column.
                DataRow dRow = _dtReturn.NewRow();
                dRow["Id"] = string.Empty;                    //ID_ERROR
                dRow["Error"] = true;                         //Es un error
                dRow["ErrorMessage"] = ex.Message.ToString(); //Mensaje de error
                dRow["SincroVenta"] = true;                   //SincroVenta

                // Keeps the table name identical to the success path.
                _dtReturn.TableName = "dtDocumentos";
                #endregion

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
        }


        /// <summary>
        /// Regresa la estructura de la tabla resultado
        /// </summary>
        /// <param name="DirXML"></param>
        /// <returns></returns>
        public DataTable EstructuraArticulo(string DirXML)
        {
            // Returned with no columns at all when the file cannot be read or has no
            // ObjectDocument entries, so callers can get a zero-column table.
            var _dtReturn = new DataTable();
            try
            {
                var _dsXML = new DataSet();
                // DataSet.ReadXml infers tables from element names. Each repeated ObjectDocument
                // element becomes one row, and its Id and Type values become columns of that row.
                _dsXML.ReadXml(DirXML);

                //Si encontrre algo...
                if (_dsXML != null && _dsXML.Tables.Contains("ObjectDocument") && (_dsXML.Tables["ObjectDocument"].Rows.Count > 0))
                {
                    // Each entry adds one typed column named by its Id. For example, Id RFC with
                    // Type string adds a string column RFC, and Id FECHA with Type date adds a
                    // DateTime column. Type is upper-cased first, so 'Date' and 'DATE' both match.
                    // Any other type adds nothing. A repeated Id makes Columns.Add throw, and the
                    // catch then returns the columns added so far, without the three status
                    // columns.
                    foreach (DataRow objDataRow in _dsXML.Tables["ObjectDocument"].Rows)
                    {
                        //Solo agregaremos la columna...
                        if (objDataRow["Type"].ToString().ToUpper() == "STRING")
                            _dtReturn.Columns.Add(objDataRow["Id"].ToString(), typeof(string));

                        // DATE entries become DateTime columns.
                        if (objDataRow["Type"].ToString().ToUpper() == "DATE")
                            _dtReturn.Columns.Add(objDataRow["Id"].ToString(), typeof(DateTime));

                        // DOUBLE entries become Double columns.
                        if (objDataRow["Type"].ToString().ToUpper() == "DOUBLE")
                            _dtReturn.Columns.Add(objDataRow["Id"].ToString(), typeof(Double));
                    }

                    // The three status columns always follow the XML columns, in this order,
                    // whenever at least one entry was read. The error paths of the Validate
                    // methods write into them.
                    _dtReturn.Columns.Add("Error", typeof(Boolean));
                    _dtReturn.Columns.Add("ErrorMessage", typeof(String));
                    _dtReturn.Columns.Add("SincroVenta", typeof(Boolean));
                }

                // On success the table holds the XML columns, then Error, ErrorMessage and
                // SincroVenta, in that order.
                return _dtReturn;
            }
            catch (Exception)
            {
                // Any failure while reading or building is swallowed, and the partly built table
                // is returned as is.
                return _dtReturn;
            }
        }

        /// <summary>
        /// Consulta la lista del artículo 69
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="Connection"></param>
        /// <param name="ConnectionMaestra"></param>
        /// <returns></returns>
        public DataTable ConsultListArticle69_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            // Starts empty. If the query never assigns a result, the catch block below works on a
            // table with no columns.
            var _dtReturn = new DataTable();
            try
            {
                // The inner try only re-raises failures as a plain Exception carrying the message,
                // which the outer catch then handles.
                try
                {
                    #region Obtenemos el TableName de la Maestra
                    // The physical table name is looked up under the key articulos69, using the
                    // master connection string given by the caller. The query itself runs on the
                    // separate Connection argument.
                    var _tableNameMaestra = string.Empty;
                    var _objBUS_Maestra = new CLS_MAESTRA();

                    _objBUS_Maestra.ConnectionString = ConnectionMaestra;
                    // The resolved name is pasted into the FROM clause as returned, so it must
                    // already be a valid table reference on the target connection.
                    _tableNameMaestra = _objBUS_Maestra.GetHeaderTableName("articulos69");

                    #endregion

                    //Hacemos la consulta
                    var _strbQuery = new StringBuilder();

                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("/* - */");
                    // Both bounds are declared inside the batch with this fixed date, so no caller
                    // value reaches the date filter.
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = '19000101', @FechaTemporal DATETIME = '19000101'");
                    _strbQuery.AppendLine("SELECT ");
                    // SincroVenta is always the first column and always 1. The XML fields follow
                    // it, in the order of the XML entries, as one bracketed name each from
                    // CadenaSeleccionListSQL. If that method returns an empty string, a lone comma
                    // follows SincroVenta, SQL Server rejects the batch, and the catch below
                    // receives the error.
                    _strbQuery.AppendLine("CAST(1 as bit) as 'SincroVenta'");

                    //Obtenemos la cadena de los Titulos para los regisros que vienen en XML
                    _strbQuery.AppendLine("," + CadenaSeleccionListSQL(DirXML) + "");

                    // WITH (INDEX(IX_RFC)) forces SQL Server to use that index. If the resolved
                    // table has no index by that name, the statement fails instead of falling back
                    // to a scan.
                    _strbQuery.AppendLine("FROM " + _tableNameMaestra + " WITH (INDEX(IX_RFC)) ");

                    // Etapa 5 Agregar restriccion de baja logica...
                    _strbQuery.AppendLine("WHERE isnull([C_ELIMINADO],0) = 0 ");

                    // The line starts with --, so SQL Server treats it as a comment and no filter
                    // on Error is applied.
                    _strbQuery.AppendLine("--AND isnull(Error,0) = 0");
                    // Only rows whose RFC also appears in the table named by
                    // ConnectionHelper.RFCIndividualTableName are returned. With that table empty,
                    // the result has no rows. Rows with C_ELIMINADO NULL count as not deleted
                    // through the isnull above.
                    _strbQuery.AppendLine("and RFC in (SELECT RFC FROM " + ConnectionHelper.RFCIndividualTableName + ")");
                    // Both bounds are declared '19000101', for which no date filter applies. With other
                    // bounds a row passes if any of its four dates falls within the range, with both ends
                    // included by BETWEEN.
                    _strbQuery.AppendLine("and (((@FechaFormal = '19000101') and (@FechaTemporal = '19000101')) or (FECHA_ENCONTRO between @FechaFormal and @FechaTemporal) or (FECHA_1ER_PUBLI between @FechaFormal and @FechaTemporal) or (FECHA_2DA_PUBLI between @FechaFormal and @FechaTemporal) or (FECHA_FIN_PUBLI between @FechaFormal and @FechaTemporal))");

                    // The finished batch runs on the caller's SqlConnection, and the DataTable it
                    // yields becomes the return value.
                    _dtReturn = SqlHelper.ExecuteDatatable(_strbQuery.ToString(), Connection, 999);
                }
                catch (Exception ex)
                {
                    // Only the message is kept in the new exception, so the outer catch and its
                    // error row carry the original text.
                    throw new Exception(ex.Message);
                }

                // On success the caller gets the raw query result: SincroVenta plus the XML-listed
                // columns, with no Error or ErrorMessage columns.
                return _dtReturn;
            }
            catch (Exception ex)
            {
                #region Manejo del detalle en caso de que existan errores...

                // At this point _dtReturn is the empty table created at the start, because the
                // assignment from the query never completed.
                DataRow dRow = _dtReturn.NewRow();
                dRow["Id"] = string.Empty;                    //ID_ERROR
                dRow["Error"] = true;                   //Es un error
                dRow["SincroVenta"] = true;             //SincroVenta
                dRow["ErrorMessage"] = ex.Message.ToString(); //Mensaje de error
                #endregion

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
        }

        /// <summary>
        /// Consulta la lista del artículo 69B
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="Connection"></param>
        /// <param name="ConnectionMaestra"></param>
        /// <returns></returns>
        public DataTable ConsultListArticle69B_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            // Mirrors ConsultListArticle69_V2, starting from an empty table that the query result
            // replaces.
            var _dtReturn = new DataTable();
            try
            {
                // As in the article 69 query, the inner catch only re-raises the message for the
                // outer catch.
                try
                {
                    #region Obtenemos el TableName de la Maestra

                    // The name is resolved under the key articulos69B, through the master
                    // connection string passed in.
                    var _tableNameMaestra = string.Empty;
                    var _objBUS_Maestra = new CLS_MAESTRA();

                    _objBUS_Maestra.ConnectionString = ConnectionMaestra;
                    // The lookup key is the only thing in this region that differs from the
                    // article 69 query.
                    _tableNameMaestra = _objBUS_Maestra.GetHeaderTableName("articulos69B");
                    #endregion

                    //Hacemos la consulta
                    var _strbQuery = new StringBuilder();

                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("/* - */");
                    // The bounds are fixed to this date inside the batch, as in the article 69
                    // query.
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = '19000101', @FechaTemporal DATETIME = '19000101'");
                    _strbQuery.AppendLine("SELECT ");
                    // SincroVenta comes first and is constant 1. The XML-derived column list is
                    // appended on the next line, with the same empty-list behaviour as in the
                    // article 69 query.
                    _strbQuery.AppendLine("CAST(1 as bit) as 'SincroVenta'");

                    //Obtenemos la cadena de los Titulos para los regisros que vienen en XML
                    _strbQuery.AppendLine("," + CadenaSeleccionListSQL(DirXML) + "");

                    // The same forced IX_RFC index hint applies here, so the 69B table needs an
                    // index with that name.
                    _strbQuery.AppendLine("FROM " + _tableNameMaestra + "  WITH (INDEX(IX_RFC)) ");

                    // Etapa 5 Agregar restriccion de baja logica...
                    _strbQuery.AppendLine("WHERE ISNULL([C_ELIMINADO],0) = 0 ");

                    // A T-SQL comment line, so no Error filter is applied.
                    _strbQuery.AppendLine("--AND isnull(Error,0) = 0");
                    // Restricts results to RFCs present in the individual RFC table, exactly as
                    // the article 69 query does.
                    _strbQuery.AppendLine("and RFC in (SELECT RFC FROM " + ConnectionHelper.RFCIndividualTableName + ")");
                    // Both bounds are declared '19000101', for which no date filter applies. With other
                    // bounds a row passes if any of the presumed, formal, definitive or favorable dates
                    // falls within the range, with both ends included.
                    _strbQuery.AppendLine("and (((@FechaFormal = '19000101') and (@FechaTemporal = '19000101')) or (FECHA_PUB_PRES between @FechaFormal and @FechaTemporal) or (FECHA_PUB_PRES between @FechaFormal and @FechaTemporal) or (FECHA_PUB_FORM between @FechaFormal and @FechaTemporal) or (FECHA_PUB_FORM between @FechaFormal and @FechaTemporal) or (FECHA_PUB_DEF between @FechaFormal and @FechaTemporal) or (FECHA_PUB_DEF between @FechaFormal and @FechaTemporal) or (FECHA_PUB_FAVOR between @FechaFormal and @FechaTemporal) or (FECHA_PUB_FAVOR between @FechaFormal and @FechaTemporal))");

                    // Runs on the caller's connection. The third argument differs from the article
                    // 69 query: 9999 here, 999 there.
                    _dtReturn = SqlHelper.ExecuteDatatable(_strbQuery.ToString(), Connection, 9999);
                }
                catch (Exception ex)
                {
                    // Re-raised with the message only, for the outer catch.
                    throw new Exception(ex.Message);
                }

                // On success the caller gets SincroVenta plus the XML-listed columns from the 69B
                // table.
                return _dtReturn;
            }
            catch (Exception ex)
            {
                #region Manejo del detalle en caso de que existan errores...

                // The table here is still the empty one from the start of the method, because the
                // query assignment did not complete.
                DataRow dRow = _dtReturn.NewRow();
                dRow["Id"] = string.Empty;                    //ID_ERROR
                dRow["Error"] = true;                   //Es un error
                dRow["SincroVenta"] = true;             //SincroVenta
                dRow["ErrorMessage"] = ex.Message.ToString(); //Mensaje de error
                #endregion

                //3.- Regresamos el DataTable
                return _dtReturn;
            }
        }

        /// <summary>
        /// Regresa la cadena del listado a generar en el SQL...
        /// </summary>
        /// <param name="DirXML"></param>
        /// <returns></returns>
        public string CadenaSeleccionListSQL(string DirXML)
        {
            // Also the fallback return value: it stays empty when the XML has no entries or cannot
            // be read.
            var _strSeleccionadas = string.Empty;
            try
            {
                //1.- Generamos el objeto de DataSet para levantar el xml en schema
                var _dsXMLSchema = new DataSet();
                // The file is read again from disk on every call, independently of
                // EstructuraArticulo, so both methods see the same entries only if the file is
                // unchanged between the calls.
                _dsXMLSchema.ReadXml(DirXML);


                //2.- Si encontramos eltementos en schema
                if (_dsXMLSchema != null && _dsXMLSchema.Tables.Contains("ObjectDocument") && (_dsXMLSchema.Tables["ObjectDocument"].Rows.Count > 0))
                {
                    #region For's

                    //Agregamos los campos como los vayamos recorriendo...
                    foreach (DataRow objDataRow in _dsXMLSchema.Tables["ObjectDocument"].Rows)
                    {
                        // Each Id is bracket-quoted and followed by a comma. For example, entries
                        // RFC and NOMBRE build "[RFC],[NOMBRE]," before the trailing comma is
                        // removed. Entries of every Type are included here, unlike
                        // EstructuraArticulo, which skips types other than STRING, DATE and
                        // DOUBLE.
                        _strSeleccionadas = _strSeleccionadas +
                                            QuoteIdentifier(objDataRow["Id"].ToString()) + ",";
                    }

                    //Le quitamos la ultima coma.

                    if (_strSeleccionadas.Length > 1)
                        _strSeleccionadas = _strSeleccionadas.Substring(0, _strSeleccionadas.Length - 1);

                    #endregion

                    // Returns the comma-separated, bracketed list, for example "[RFC],[NOMBRE]".
                    return _strSeleccionadas;
                }
                else
                {
                    //No existen campos
                    return _strSeleccionadas;
                }
            }
            catch
            {
                // Any exception returns the text built so far. If the failure happens inside the
                // loop, that text still ends with a comma.
                return _strSeleccionadas;
            }

        }

        /// <summary>
        /// Delimita un nombre de columna para SQL Server
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static string QuoteIdentifier(string name)
        {
            // Wraps the name in square brackets and doubles every closing bracket inside it, so
            // "a]b" becomes "[a]]b]". A null name gives "[]".
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        #endregion


        #region CONSULT TOTAL

        /// <summary>
        /// Regresa los datos del proyecto corporativo
        /// </summary>
        /// <param name="PathLORVAVEX"></param>
        /// <returns></returns>
        public DataTable GetProyectCorp(string PathLORVAVEX)
        {
            // Every failure, including the missing-file case, reaches the catch at the end and is
            // re-raised with its message only.
            try
            {
                #region Full los datos temporales en el data.request
                 
                // CodeBase is a URI string. After GetDirectoryName takes its folder part, both the
                // "file:\" and "file:" prefixes are removed, so the rest can be used as a local
                // folder path.
                var _ExecutablePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase).Replace(@"file:\", string.Empty).Replace("file:", string.Empty);

                // Requires Data\procnasa.xml under the assembly's folder. The path is built by
                // plain concatenation with a backslash separator.
                if (!File.Exists(_ExecutablePath + @"\Data\procnasa.xml"))
                {
                    // The message is re-raised unchanged by the catch block below.
                    throw new Exception("No encontre el archivo de configuración en Data.Request!");
                }

                // Replaces the CONFIG_CORP member imported from GLOBAL, so every other reader of
                // CONFIG_CORP sees the configuration loaded here from then on.
                CONFIG_CORP = new CLS_ConfigCorp("procnasa", _ExecutablePath);
                // Read has to run before DbMinetraConnectionString is used below, because the
                // connection string comes from the file it loads.
                CONFIG_CORP.Read();

                #endregion

                var _connectionString = string.Empty;

                // The query runs against the corporate database named in procnasa.xml, not against
                // the instance ConnectionString.
                _connectionString = CONFIG_CORP.DbMinetraConnectionString;

                //1.- Hacemos la consulta
                var _strbQuery = new StringBuilder();

                // The user's initials are embedded as a string literal with each single quote
                // doubled, so O'R becomes 'O''R'. Null initials become an empty string.
                _strbQuery.AppendLine("SELECT '" + (gUsuario.Iniciales ?? string.Empty).Replace("'", "''") + "' AS 'USUARIO',");
                // Project columns come from DEF_PROYECTOS, and the appearance columns further down
                // come from PROGRAMAS.
                _strbQuery.AppendLine("DEF_PROYECTOS.COD_PRO,");
                _strbQuery.AppendLine("DEF_PROYECTOS.NOM_PROY,");
                _strbQuery.AppendLine("DEF_PROYECTOS.BD_EMPRESA,");
                _strbQuery.AppendLine("DEF_PROYECTOS.NOM_EMPRESA,");
                _strbQuery.AppendLine();

                // The calls to AppendLine without text only insert blank lines, which does not
                // change the column list.
                _strbQuery.AppendLine("DEF_PROYECTOS.DIRECCION1,");
                _strbQuery.AppendLine("DEF_PROYECTOS.BASE_DATOS,");
                _strbQuery.AppendLine("PROGRAMAS.Tema,");
                _strbQuery.AppendLine("PROGRAMAS.Skin,");
                _strbQuery.AppendLine("PROGRAMAS.Empresa,");
                _strbQuery.AppendLine();

                _strbQuery.AppendLine("PROGRAMAS.Logotipo,");
                _strbQuery.AppendLine("PROGRAMAS.Color,");
                _strbQuery.AppendLine("PROGRAMAS.NombreCorto,");
                _strbQuery.AppendLine("PROGRAMAS.DescrBase");
                // The inner join returns a project only if it has at least one PROGRAMAS row with
                // the same COD_PRO, and returns one row per such program.
                _strbQuery.AppendLine("FROM DEF_PROYECTOS inner join PROGRAMAS on");
                _strbQuery.AppendLine("DEF_PROYECTOS.COD_PRO = PROGRAMAS.COD_PRO");
                _strbQuery.AppendLine("WHERE");
                // @COD_PRO is sent as a real parameter instead of being concatenated into the
                // text. A null ProjectCode is sent as an empty string.
                _strbQuery.AppendLine("DEF_PROYECTOS.COD_PRO = @COD_PRO");

                // @COD_PRO is the host's project (GLOBAL.CONFIG.ProjectCode).
                return SqlHelper.ExecuteDatatable(_strbQuery.ToString(), _connectionString, 999, "@COD_PRO", CONFIG.ProjectCode ?? string.Empty);

            }
            catch (Exception e)
            {
                // Every failure is re-raised as a plain Exception carrying only the original
                // message.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Regresa los totales que tiene todos los documentos pendientes como BLOCK
        /// </summary>
        /// <param name="Connection"></param>
        /// <param name="Origen"></param>
        /// <param name="InvoiceModule"></param>
        /// <param name="CurrentArt"></param>
        /// <returns></returns>
        public DataTable GetTotalInvoices(SqlConnection Connection, CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.ArticleType CurrentArt)
        {
            // This table is returned as is when the query completes. Failures never return it,
            // because the catch re-raises.
            var _dtTotalAdeudo = new DataTable();
            try
            {
                // The table names are resolved through the instance connection string, while the
                // batch itself runs on the Connection argument.
                var _bd =
                    new CLS_MAESTRA {ConnectionString = _ConnectionString};

                // Only these two resolved names are placed into the batch text below.
                var _tableNameMCOMPRA = _bd.GetHeaderTableName("MCOMPRA");
                var _tableNameMPROVE = _bd.GetHeaderTableName("MPROVE");
                _bd.GetHeaderTableName("articulos69");
                _bd.GetHeaderTableName("articulos69B");
                _bd.GetHeaderTableName("DOF69B");
                _bd.GetHeaderTableName("NOTIFICACIONES69B");

                //Hacemos la consulta
                var _strbQuery = new StringBuilder();
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("/* - */");
                // SET NOCOUNT ON stops SQL Server from sending row-count messages for each
                // statement of the batch.
                _strbQuery.AppendLine("set NOCOUNT ON ");
                _strbQuery.AppendLine("");
                // The enum values are placed into the text as integers by Convert.ToInt32 rather
                // than sent as parameters.
                _strbQuery.AppendLine(string.Format("DECLARE @Modulo INT = {0} ", Convert.ToInt32(InvoiceModule)));
                _strbQuery.AppendLine(string.Format("DECLARE @Origen INT = {0} ", Convert.ToInt32(Origen)));

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                // Each of the four blocks below declares the same variable names, so the batch
                // depends on CurrentArt matching exactly one of them. The blocks differ only in
                // the label stored in @Nombre_Funcion.
                if (CurrentArt == CLS_Enums_Info.ArticleType.Articulo69)
                {
                    _strbQuery.AppendLine("DECLARE @Nombre_Funcion NVARCHAR(50) ");
                    _strbQuery.AppendLine("SET @Nombre_Funcion = 'CalculateTotalsNM' ");
                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("DECLARE @Articulo INT = @Modulo ");
                    _strbQuery.AppendLine("DECLARE @TipoLista INT = @Origen ");
                    // Both dates are declared NULL, so the "@FechaFormal is null AND
                    // @FechaTemporal is null" term of every date group later in the batch is true.
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = NULL, @FechaTemporal DATETIME = NULL ");
                }
                // Same declarations as the article 69 block, with the label CalculateTotalsMM.
                if (CurrentArt == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    _strbQuery.AppendLine("DECLARE @Nombre_Funcion NVARCHAR(50) ");
                    _strbQuery.AppendLine("SET @Nombre_Funcion = 'CalculateTotalsMM' ");
                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("DECLARE @Articulo INT = @Modulo ");
                    _strbQuery.AppendLine("DECLARE @TipoLista INT = @Origen ");
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = NULL, @FechaTemporal DATETIME = NULL ");
                }
                // Same declarations, with the label CalculateTotalsDM.
                if (CurrentArt == CLS_Enums_Info.ArticleType.DOF69B)
                {
                    _strbQuery.AppendLine("DECLARE @Nombre_Funcion NVARCHAR(50) ");
                    _strbQuery.AppendLine("SET @Nombre_Funcion = 'CalculateTotalsDM' ");
                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("DECLARE @Articulo INT = @Modulo ");
                    _strbQuery.AppendLine("DECLARE @TipoLista INT = @Origen ");
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = NULL, @FechaTemporal DATETIME = NULL ");
                }
                // Same declarations, with the label CalculateTotalsAM.
                if (CurrentArt == CLS_Enums_Info.ArticleType.NOTIFICACIONES69B)
                {
                    _strbQuery.AppendLine("DECLARE @Nombre_Funcion NVARCHAR(50) ");
                    _strbQuery.AppendLine("SET @Nombre_Funcion = 'CalculateTotalsAM' ");
                    _strbQuery.AppendLine("");
                    _strbQuery.AppendLine("DECLARE @Articulo INT = @Modulo ");
                    _strbQuery.AppendLine("DECLARE @TipoLista INT = @Origen ");
                    _strbQuery.AppendLine("DECLARE @FechaFormal DATETIME = NULL, @FechaTemporal DATETIME = NULL ");
                }

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");

                // SELECT ... INTO #tmp creates a session temp table from this single-row result.
                // The subquery's FOR JSON PATH output lands in the column named aggr.
                _strbQuery.AppendLine(" SELECT resultado = 'success' ");
                _strbQuery.AppendLine(" ,   (SELECT C_LCO_ID ");
                _strbQuery.AppendLine(" ,[Nombre_Funcion] ");
                _strbQuery.AppendLine(" ,[Articulo] ");
                _strbQuery.AppendLine(" ,[TipoLista] ");
                _strbQuery.AppendLine(" ,[FOLIO] ");
                _strbQuery.AppendLine(" ,[SERIE] ");
                _strbQuery.AppendLine(" ,[TOTAL] ");
                // Purchases are joined to providers on CVE_CPTO, and the table names resolved
                // earlier are written into the text as they are.
                _strbQuery.AppendLine(" FROM " + _tableNameMCOMPRA + " INNER JOIN " + _tableNameMPROVE + " ON " + _tableNameMCOMPRA + ".CVE_CPTO = " + _tableNameMPROVE + ".CVE_CPTO ");
                _strbQuery.AppendLine(" WHERE C_ELIMINADO = 0 ");
                _strbQuery.AppendLine(" FOR JSON PATH) aggr ");
                _strbQuery.AppendLine(" INTO #tmp; ");
                _strbQuery.AppendLine("");

                // The update sets each status and check column on MCOMPRA from the #tmp row with
                // the same C_LCO_ID. The NM, MM and AM status columns all take Nombre_Funcion, the
                // type columns take Articulo, and the status columns take Folio.
                _strbQuery.AppendLine(" UPDATE " + _tableNameMCOMPRA + " SET V_STATUS_NM = ( SELECT Nombre_Funcion FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_STATUS_MM = ( SELECT Nombre_Funcion FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_STATUS_AM = ( SELECT Nombre_Funcion FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_TYPE_C = ( SELECT Articulo FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_TYPE_P = ( SELECT Articulo FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_TYPE_D = ( SELECT Articulo FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_TYPE_F = ( SELECT Articulo FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_STATUS_C69 = ( SELECT Folio FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_STATUS_P69 = ( SELECT Folio FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_STATUS_D69 = ( SELECT Folio FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");
                _strbQuery.AppendLine(" ,V_CHK_STATUS_F69 = ( SELECT Folio FROM #tmp WHERE C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ) ");

                // The update's FROM joins providers and #tmp, so only purchase rows with a
                // matching #tmp row are candidates for the update.
                _strbQuery.AppendLine(" FROM " + _tableNameMCOMPRA + " INNER JOIN " + _tableNameMPROVE + " ON " + _tableNameMCOMPRA + ".CVE_CPTO = " + _tableNameMPROVE + ".CVE_CPTO ");
                _strbQuery.AppendLine(" INNER JOIN #tmp  ON #tmp.C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ");

                _strbQuery.AppendLine(" WHERE #tmp.C_LCO_ID = " + _tableNameMCOMPRA + ".C_LCO_ID ");

                // The date groups are built by string concatenation with no spaces between the
                // pieces. Because both variables are NULL, the first term of each group is
                // satisfied for every row.
                _strbQuery.AppendLine("	AND (((@FechaFormal is null AND @FechaTemporal is null)"+
                    "OR( (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0) and(DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0))"+ 
                    "OR( (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0) and (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0))"+ 
                    "OR( (DATEDIFF(dd, FECHA_1ER_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_1ER_PUBLI,null) = 0))"+ 
                    "OR( (DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0))"+ 
                    "OR( (DATEDIFF(dd, FECHA_FIN_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_FIN_PUBLI,null) = 0)))))	");
                _strbQuery.AppendLine(" OR (((@FechaFormal is null AND @FechaTemporal is null)"+
                    "OR( (DATEDIFF(dd,FECHA_PUB_PRES,null) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0))"+
                    "OR(DATEDIFF(dd, FECHA_PUB_FORM, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FORM,null) = 0))"+
                    "OR( (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_DEF,null) = 0))"+
                    "OR( (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FAVOR,null) = 0)))))	");

                // A second copy of the 69 and 69B date groups follows, built line by line. Its
                // first term is satisfied on the same basis as the concatenated groups above.
                _strbQuery.AppendLine("	AND (((@FechaFormal is null AND @FechaTemporal is null) OR	");
                _strbQuery.AppendLine("		((DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0) and (DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0)) OR	");
                _strbQuery.AppendLine("		((DATEDIFF(dd, FECHA_ENCONTRO, NULL) = 0) and (DATEDIFF(dd, FECHA_ENCONTRO, NULL) = 0)) OR	");
                _strbQuery.AppendLine("		((DATEDIFF(dd, FECHA_1ER_PUBLI, NULL) = 0) and (DATEDIFF(dd, FECHA_1ER_PUBLI, NULL) = 0))OR	");
                _strbQuery.AppendLine("		((DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0) and (DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0))			OR	");
                _strbQuery.AppendLine("		((DATEDIFF(dd, FECHA_FIN_PUBLI, NULL) = 0) and (DATEDIFF(dd, FECHA_FIN_PUBLI, NULL) = 0)))))		");

                _strbQuery.AppendLine("	OR (((@FechaFormal is null AND @FechaTemporal is null)	OR	");
                _strbQuery.AppendLine("	((DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0)) OR		");
                _strbQuery.AppendLine("	((DATEDIFF(dd, FECHA_PUB_FORM, NULL) = 0) and (DATEDIFF(dd, FECHA_PUB_FORM, NULL) = 0)) OR		");
                _strbQuery.AppendLine("	((DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0)) OR		");
                _strbQuery.AppendLine("	((DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0)))))		");

                _strbQuery.AppendLine(" FOR JSON PATH,WITHOUT_ARRAY_WRAPPER ");

                // Runs the whole batch on the caller's connection. Failures are re-raised in the
                // catch with the message only.
                _dtTotalAdeudo = SqlHelper.ExecuteDatatable(_strbQuery.ToString(), Connection, 999);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // Reached only when the query completed without an exception.
            return _dtTotalAdeudo;
        }

        /// <summary>
        /// Borrar la tabla temporal...
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public int ValidateAndDeleteTableTEMP(string TableName)
        {
            // The outer try adds the "Deleting tmp table: " prefix to whatever the inner catch
            // re-raises.
            try
            {
                try
                {
                    //1.- Realizar el borrado de la tabla antes de regresar
                    var _query = new StringBuilder();
                    // The table name is inserted twice by plain concatenation: once inside the
                    // OBJECT_ID string literal and once in the DROP. The 'U' type restricts the
                    // existence check to user tables.
                    _query.AppendLine(@"IF OBJECT_ID('" + TableName + "','U') IS NOT NULL ");
                    _query.AppendLine(@"BEGIN");
                    _query.AppendLine(@"DROP TABLE " + TableName + " ");
                    _query.AppendLine(@"END");

                    // Runs through the instance connection string, unlike the overload in the
                    // Totals region, which takes an open SqlConnection. The count returned is
                    // whatever SqlHelper.ExecuteNonQuery reports.
                    return SqlHelper.ExecuteNonQuery(_query.ToString(), _ConnectionString, 999);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Callers can recognise failures from this method by the message prefix.
                throw new Exception("Deleting tmp table: " + ex.Message);
            }
        }

        #endregion


        #region Propeidades para diferenciar |Preview|

        /// <summary>
        /// Calcula los totales y el preview de la verificación
        /// </summary>
        /// <param name="Origin"></param>
        /// <param name="CurrentArticle"></param>
        /// <param name="Type"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public DataTable CalculateTotalsCheck(CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.GeneralOrIndividual Type, SqlConnection Connection)
        {
            // Every failure is re-raised with the prefix "Calculo Totales y _Preview: ".
            try
            {
                // All six names are resolved through the instance connection string. The batch
                // below runs on the Connection argument.
                var _bd =
                       new CLS_MAESTRA { ConnectionString = _ConnectionString };

                var _tableNameMCOMPRA = _bd.GetHeaderTableName("MCOMPRA");
                var _tableNameMPROVE = _bd.GetHeaderTableName("MPROVE");
                var _tableNameArticulos69 = _bd.GetHeaderTableName("articulos69");
                var _tableNameArticulos69B = _bd.GetHeaderTableName("articulos69B");
                var _tableNameDOF69B = _bd.GetHeaderTableName("DOF69B");
                var _tableNameNotificaciones69B = _bd.GetHeaderTableName("NOTIFICACIONES69B");

                //Hacemos la consulta
                var _strbQuery = new StringBuilder();
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("/* - */");
                _strbQuery.AppendLine("set NOCOUNT ON ");

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                // Lines of the form --[NAME] are T-SQL comments, so SQL Server ignores them when
                // the batch is executed.
                _strbQuery.AppendLine("--[TEMP_CLIENTES001B]");
                _strbQuery.AppendLine("");
                // Drops any #CLIENTES left in the session, so the SELECT ... INTO #CLIENTES
                // further down can create it again.
                _strbQuery.AppendLine("if Object_ID('tempdb..#CLIENTES','U') IS NOT NULL DROP TABLE #CLIENTES;");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("--[TEMP_CLIENTES001A]");
                _strbQuery.AppendLine("");

                _strbQuery.AppendLine("--[TEMP_CLIENTES002B]");
                _strbQuery.AppendLine("--[TEMP_CLIENTES002A]");

                // Origin, article and type are placed into the text as integers through
                // Convert.ToInt32.
                _strbQuery.AppendLine(string.Format("DECLARE @Origen INT = {0} ", Convert.ToInt32(Origin)));
                _strbQuery.AppendLine(string.Format("DECLARE @Articulo INT = {0} ", Convert.ToInt32(CurrentArticle)));
                _strbQuery.AppendLine(string.Format("DECLARE @Tipo INT = {0} ", Convert.ToInt32(Type)));
                _strbQuery.AppendLine("");

                _strbQuery.AppendLine("--	Empezaremos a validar las condiciones...");
                _strbQuery.AppendLine("		");

                #region [1]--Condicion - Si el Articulo es 69
                // This block runs when the article is 69, or when the type is General whatever the
                // article is, so a General request also passes through here.
                _strbQuery.AppendLine(string.Format("IF (@Articulo = {0} ", Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69)));
                _strbQuery.AppendLine(string.Format("OR @Tipo = {0}) ", Convert.ToInt32(CLS_Enums_Info.GeneralOrIndividual.General)));
                _strbQuery.AppendLine("BEGIN");
                // The check asks whether any active (C_ELIMINADO = 0) row with that RFC exists in
                // the resolved 69 table, through the forced IX_RFC index.
                _strbQuery.AppendLine("	If not Exists(select 1 from " + _tableNameArticulos69 + " ");
                _strbQuery.AppendLine("	WITH (INDEX(IX_RFC))where RFC = 'RFC' and C_ELIMINADO=0)");
                _strbQuery.AppendLine("		Begin");
                _strbQuery.AppendLine("			ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                // When no such row exists, the matching #CLIENTES rows get ZIsARTICULO_COMPLETE =
                // 1 and Articulo = 1. The value 1 is copied into A_BLACK_LISTS near the end of the
                // batch, where it sets C_FLG_69 to 1.
                _strbQuery.AppendLine("			UPDATE [#CLIENTES] SET ZIsARTICULO_COMPLETE = 1 WHERE CLIENTE_FOLIO = '[COMPRA003]'; --Articulo COMPLETO");
                _strbQuery.AppendLine("			UPDATE [#CLIENTES] SET Articulo = 1 WHERE CLIENTE_FOLIO = '[COMPRA003]';					--Articulo 69");
                _strbQuery.AppendLine("	End");
                _strbQuery.AppendLine("END");
                _strbQuery.AppendLine("	");

                // Runs only for article 69B. It sets Articulo to 2 in both branches, and
                // ZIsARTICULO_PARTIAL to 1 when no matching active row is found and to 0
                // otherwise.
                _strbQuery.AppendLine(string.Format("IF (@Articulo = {0}) ", Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69B)));
                _strbQuery.AppendLine("BEGIN");
                // The existence test combines the RFC and deletion conditions with the 69 and 69B
                // date groups written out on the lines that follow.
                _strbQuery.AppendLine(" If not Exists(select 1 from " + _tableNameArticulos69B + " ");
                _strbQuery.AppendLine(" WITH (INDEX(IX_RFC))where RFC ='RFC' and C_ELIMINADO=0 and ");
                _strbQuery.AppendLine(" (((@FechaFormal is null AND @FechaTemporal is null)");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0) and(DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0) and (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_1ER_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_1ER_PUBLI,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_FIN_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_FIN_PUBLI,null) = 0)))))	");

                _strbQuery.AppendLine("OR (((@FechaFormal is null AND @FechaTemporal is null)");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_PUB_PRES,null) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0))");
                _strbQuery.AppendLine("OR(DATEDIFF(dd, FECHA_PUB_FORM, NULL) < '19000101') and (DATEDIFF(dd,FECHA_PUB_FORM,null) < '19000101'))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_DEF,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FAVOR,null) = 0))))));	");

                _strbQuery.AppendLine("	   ");
                _strbQuery.AppendLine("				Begin");
                _strbQuery.AppendLine("					ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                // The partial value 1 set here takes effect through A_BLACK_LISTS at the end of
                // the batch, where ZIsARTICULO_PARTIAL is copied after ZIsARTICULO_COMPLETE and so
                // wins over it.
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 1 WHERE CLIENTE_FOLIO = '[COMPRA004]'; --Articulo PARCIAL");
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET Articulo = 2 WHERE CLIENTE_FOLIO = '[COMPRA004]'			; --Articulo 69B");
                _strbQuery.AppendLine("				End");
                _strbQuery.AppendLine("Else");
                _strbQuery.AppendLine("				Begin");
                _strbQuery.AppendLine("					ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 0 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET Articulo = 2 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("				End");

                // This check uses the literal table name articulos69B rather than the resolved
                // _tableNameArticulos69B.
                _strbQuery.AppendLine("	If not Exists(Select 1 from  articulos69B");
                _strbQuery.AppendLine("	WITH (INDEX(IX_RFC))where RFC ='RFC' and C_ELIMINADO=0)");
                _strbQuery.AppendLine("				Begin");
                _strbQuery.AppendLine("					ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                // A complete value of 2 maps, through A_BLACK_LISTS = 2, to C_FLG_69_B and the
                // three 69B flags being set to 1, unless a partial value copied later replaces it.
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET ZIsARTICULO_COMPLETE = 2 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("				End");
                _strbQuery.AppendLine("END");

                // Runs only for DOF69B. It first checks the resolved DOF69B table, then runs two
                // checks on articulos69B by its literal name.
                _strbQuery.AppendLine(string.Format("IF (@Articulo = {0}) ", Convert.ToInt32(CLS_Enums_Info.ArticleType.DOF69B)));
                _strbQuery.AppendLine("BEGIN");
                // The DOF69B test uses the 69 date groups only.
                _strbQuery.AppendLine("	If not Exists(Select top 1 * from " + _tableNameDOF69B + " ");
                _strbQuery.AppendLine("	WITH (INDEX(IX_RFC))where RFC ='RFC' and C_ELIMINADO=0 and (((@FechaFormal is null AND @FechaTemporal is null)");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0) and(DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0) and (DATEDIFF(dd,FECHA_ENCONTRO,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_1ER_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_1ER_PUBLI,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_2DA_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_2DA_PUBLI,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_FIN_PUBLI, NULL) = 0) and (DATEDIFF(dd,FECHA_FIN_PUBLI,null) = 0)))))");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("				Begin");
                _strbQuery.AppendLine("					ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                // If nothing is found, partial is set to 0 and Articulo to 2.
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 0 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET Articulo = 2 WHERE CLIENTE_FOLIO = '[COMPRA004]';				");
                _strbQuery.AppendLine("				End	");
                _strbQuery.AppendLine("");

                // The second test adds the 69B date groups. When nothing matches, it sets
                // ZIsARTICULO_COMPLETE to 3.
                _strbQuery.AppendLine("	If not Exists(select 1 from  articulos69B WITH (INDEX(IX_RFC))where RFC = 'RFC' and C_ELIMINADO=0 ");
                _strbQuery.AppendLine("	and (((@FechaFormal is null AND @FechaTemporal is null)");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_PUB_PRES,null) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0))");
                _strbQuery.AppendLine("OR(DATEDIFF(dd, FECHA_PUB_FORM, NULL) = '19000101') and (DATEDIFF(dd,FECHA_PUB_FORM,null) = '19000101'))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_DEF,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FAVOR,null) = 0)))))");

                _strbQuery.AppendLine("			Begin");
                _strbQuery.AppendLine("					ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                // A value of 3 reaching A_BLACK_LISTS sets STATUS_NOTIFICACION to 2 in the final
                // update.
                _strbQuery.AppendLine("					UPDATE [#CLIENTES] SET ZIsARTICULO_COMPLETE = 3 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("			End ");

                _strbQuery.AppendLine("");
                // This If has both branches. Without a match, partial is set to 0 and Articulo to
                // 3 for COMPRA004. With a match, partial is set to 3 and Articulo to 3 for
                // COMPRA005.
                _strbQuery.AppendLine("	If not Exists(Select 1 from articulos69B WITH (INDEX(IX_RFC))where RFC = 'RFC' and C_ELIMINADO=0 and");
                _strbQuery.AppendLine("	(((@FechaFormal is null AND @FechaTemporal is null)");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_PUB_PRES,null) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0))");
                _strbQuery.AppendLine("OR(DATEDIFF(dd, FECHA_PUB_FORM, NULL) = '19000101') and (DATEDIFF(dd,FECHA_PUB_FORM,null) = '19000101'))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_DEF,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FAVOR,null) = 0)))))");

                _strbQuery.AppendLine("					Begin");
                _strbQuery.AppendLine("						ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 0 WHERE CLIENTE_FOLIO = '[COMPRA004]';");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET Articulo = 3 WHERE CLIENTE_FOLIO = '[COMPRA004]';				");
                _strbQuery.AppendLine("					End");
                _strbQuery.AppendLine("					Else");
                _strbQuery.AppendLine("					Begin");
                _strbQuery.AppendLine("						ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 3 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET Articulo = 3 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("		END");
                _strbQuery.AppendLine("END");
                _strbQuery.AppendLine("");

                // Runs only for NOTIFICACIONES69B. It sets ZIsARTICULO_COMPLETE to 3 when the
                // resolved notifications table has no active row for the RFC.
                _strbQuery.AppendLine(string.Format("IF (@Articulo = {0}) ", Convert.ToInt32(CLS_Enums_Info.ArticleType.NOTIFICACIONES69B)));
                _strbQuery.AppendLine("BEGIN");
                _strbQuery.AppendLine("	If not Exists(Select 1 from " + _tableNameNotificaciones69B + " WITH (INDEX(IX_RFC))where RFC = 'RFC' and C_ELIMINADO=0)");
                _strbQuery.AppendLine("					Begin");
                _strbQuery.AppendLine("						ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET ZIsARTICULO_COMPLETE = 3 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("					End");

                _strbQuery.AppendLine("");
                // The checks that follow look at articulos69B by its literal name and update
                // COMPRA005 rows: partial 0 and Articulo 3, then complete 3.
                _strbQuery.AppendLine("	If not Exists(Select top 1 * from  articulos69B WITH (INDEX(IX_RFC))where RFC ='RFC' and C_ELIMINADO=0 and (");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd,FECHA_PUB_PRES,null) = 0) and (DATEDIFF(dd, FECHA_PUB_PRES, NULL) = 0))");
                _strbQuery.AppendLine("OR(DATEDIFF(dd, FECHA_PUB_FORM, NULL) = '19000101') and (DATEDIFF(dd,FECHA_PUB_FORM,null) = '19000101'))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_DEF, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_DEF,null) = 0))");
                _strbQuery.AppendLine("OR( (DATEDIFF(dd, FECHA_PUB_FAVOR, NULL) = 0) and (DATEDIFF(dd,FECHA_PUB_FAVOR,null) = 0)))");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("					Begin");
                _strbQuery.AppendLine("						ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET ZIsARTICULO_PARTIAL = 0 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET Articulo = 3 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("					End");

                _strbQuery.AppendLine("	If not Exists(Select 1 from  articulos69B WITH (INDEX(IX_RFC))where RFC = 'RFC' and C_ELIMINADO=0)");
                _strbQuery.AppendLine("					Begin");
                _strbQuery.AppendLine("						ALTER TABLE [#CLIENTES] SWITCH collate database_default;");
                _strbQuery.AppendLine("						UPDATE [#CLIENTES] SET ZIsARTICULO_COMPLETE = 3 WHERE CLIENTE_FOLIO = '[COMPRA005]';");
                _strbQuery.AppendLine("					End");
                _strbQuery.AppendLine("END");
                _strbQuery.AppendLine("");
                #endregion


                #region [2]--Condicion - Datos Estandar que vienen en el documento en COMPRAS

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine(string.Format("DECLARE @Todos INT = {0} ", Convert.ToInt32(CLS_Enums_Info.OriginType.Todos)));
                _strbQuery.AppendLine(string.Format("IF (@Origen = @Todos OR @Origen = {0}) ", Convert.ToInt32(CLS_Enums_Info.OriginType.Proveedores)));
                _strbQuery.AppendLine("BEGIN");
                _strbQuery.AppendLine("SELECT	--Proveedores");
                // BLOCK from the provider table is exposed as Proveedores, with NULL read as 0.
                // AUTORIZADO and RECIBIDO further down get the same NULL-to-0 treatment.
                _strbQuery.AppendLine("			Proveedores = ISNULL(" + _tableNameMPROVE + ".BLOCK, 0),");
                _strbQuery.AppendLine("			MCOMPRA.ESTADO,");
                _strbQuery.AppendLine("			MCOMPRA.IDENTIFI,");

                _strbQuery.AppendLine("			AUTORIZADO =ISNULL(" + _tableNameMCOMPRA + ".AUTORIZADO,0),");
                _strbQuery.AppendLine("			RECIBIDO =ISNULL(" + _tableNameMCOMPRA + ".RECIBIDO,0)");

                _strbQuery.AppendLine("INTO		#PROVEEDORES");
                // Both joined tables carry forced index hints (IX_Docto and IX_CVE_CPTO). The
                // statement fails if either index is missing.
                _strbQuery.AppendLine("FROM		" + _tableNameMCOMPRA + "  WITH(INDEX(IX_Docto)) ");
                _strbQuery.AppendLine("INNER JOIN " + _tableNameMPROVE + "   WITH(INDEX(IX_CVE_CPTO))");

                _strbQuery.AppendLine("	ON			" + _tableNameMCOMPRA + ".CVE_CPTO = " + _tableNameMPROVE + ".CVE_CPTO");
                _strbQuery.AppendLine("WHERE");

                // Providers count as active when C_ELIMINADO is 0 or NULL.
                _strbQuery.AppendLine("isnull(" + _tableNameMPROVE + ".C_ELIMINADO,0) = 0 ");
                _strbQuery.AppendLine("");

                _strbQuery.AppendLine("	AND (");
                // Purchases are kept only when they have exactly these fixed ESTADO and IDENTIFI
                // values, with NULL read as 0 and therefore excluded.
                _strbQuery.AppendLine("			ISNULL(MCOMPRA.ESTADO,0) = 1");
                _strbQuery.AppendLine("		AND");
                _strbQuery.AppendLine("			ISNULL(MCOMPRA.IDENTIFI,0) = 30");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("		AND ");
                // Keeps a document when its day offset from @FechaFormal falls between 0 and the
                // length of the range. For example, with the range 1 to 31 January and FECHA_DOC
                // on 10 January, the offset is 9, within 0 to 30, so the row is kept. A NULL
                // FECHA_DOC is measured as 1 January 1900.
                _strbQuery.AppendLine("			((DATEDIFF(dd, @FechaFormal, isnull(FECHA_DOC,'19000101')) between 0 and DATEDIFF(dd, @FechaFormal, @FechaTemporal))");
                _strbQuery.AppendLine("					OR DATEDIFF(dd, @FechaFormal, FECHA_DOC) = NULL ");
                _strbQuery.AppendLine("					OR DATEDIFF(dd, @FechaTemporal, FECHA_DOC) = NULL)");
                _strbQuery.AppendLine("	) ");
                _strbQuery.AppendLine("END");

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("--- Arranca seccion para VENTAS CLIENTES  ---");
                _strbQuery.AppendLine(string.Format("DECLARE @Clientes BIT = CASE WHEN @Origen = @Todos OR @Origen = {0} THEN 1 ELSE 0 END ", Convert.ToInt32(CLS_Enums_Info.OriginType.Clientes)));
                // Everything up to the final Select is T-SQL comments, so these lines add no
                // statements to the batch.
                _strbQuery.AppendLine("--[TEMP_CLIENTES003A]");
                _strbQuery.AppendLine("--[TEMP_CLIENTES003B]");

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");

                _strbQuery.AppendLine("--[TEMP_CLIENTES004]");

                _strbQuery.AppendLine("--[TEMP_CLIENTES005A]");
                _strbQuery.AppendLine("-- Columnas de Compra  --TODAS");
                _strbQuery.AppendLine("-- CAMPO FOLIO, COMPRA - MCOMPRA.FOLIO");
                _strbQuery.AppendLine("-- CAMPO SERIE, COMPRA - MCOMPRA.SERIE");
                _strbQuery.AppendLine("-- CAMPO TOTAL, COMPRA - MCOMPRA.TOTAL");

                _strbQuery.AppendLine("--[TEMP_CLIENTES005B]");

                _strbQuery.AppendLine("				--------------------------------------------------------------------");
                _strbQuery.AppendLine("				--Apartir de aqui se deben someter both BLOQUEO y SIN_BLOQUEO");
                _strbQuery.AppendLine("				--------------------------------------------------------------------");
                _strbQuery.AppendLine("				--[.BLOQUEO.]  ");
                _strbQuery.AppendLine("				--[.S.BLOQUEO.]");

                _strbQuery.AppendLine("				--[TEMP_CLIENTES006A]");
                _strbQuery.AppendLine("--Columnas de Ventas FACTURAS ");

                _strbQuery.AppendLine("--[TEMP_CLIENTES006B]");

                _strbQuery.AppendLine("                   --------------------------------------------------------------------");
                _strbQuery.AppendLine("				--Apartir de aqui se deben someter both BLOQUEO y SIN_BLOQUEO");
                _strbQuery.AppendLine("                   --------------------------------------------------------------------");

                _strbQuery.AppendLine("				--[.BLOQUEO.]  ");
                _strbQuery.AppendLine("				--[.S.BLOQUEO.]");

                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                // The column list pairs literal labels such as 'PROVEEDORES', 'FOLIO' and
                // 'CLIENTES' with data columns. SELECT ... INTO needs every output column to have
                // a name.
                _strbQuery.AppendLine("Select ");

                _strbQuery.AppendLine("	'PROVEEDORES',");
                _strbQuery.AppendLine("	'FOLIO',");
                _strbQuery.AppendLine("	'SERIE',");
                _strbQuery.AppendLine("	Proveedores,");
                _strbQuery.AppendLine("	RECIBIDO,");
                _strbQuery.AppendLine("	AUTORIZADO,");

                _strbQuery.AppendLine("	ESTADO,");
                _strbQuery.AppendLine("	TOTAL,");
                _strbQuery.AppendLine("	IDENTIFI,");
                _strbQuery.AppendLine("	TOTALFACTURA,");
                _strbQuery.AppendLine("	CVE_CPTO,");
                _strbQuery.AppendLine("	FECHA_DOC,");

                _strbQuery.AppendLine("	'CLIENTES',");
                // The cases are checked in order: CVE_TMOVI 1 gives '1', CVE_TMOVI 3 gives '2',
                // and only otherwise does a monedero flag of 1 give '3'. Any other combination
                // leaves TIPO NULL.
                _strbQuery.AppendLine("	CASE WHEN CVE_TMOVI=1 THEN '1'");
                _strbQuery.AppendLine("		WHEN CVE_TMOVI=3 THEN '2'");
                _strbQuery.AppendLine("		WHEN ZN_PAGO_INICIAL_MONEDERO=1 THEN '3'");
                _strbQuery.AppendLine("	END AS 'TIPO',");
                // A missing MPOLIID is reported as folio 0.
                _strbQuery.AppendLine("	ISNULL(MPOLIID,0) AS 'FOLIO',");
                _strbQuery.AppendLine("	SERIE,");

                _strbQuery.AppendLine("");
                // A flag of 0 takes TOTAL, with NULL as 0, and a flag of 1 takes ZN_MONTO_INICIAL,
                // with NULL as 0. A NULL flag fails both comparisons and yields 0. For example, a
                // row with flag 1 and initial amount 150 reports Total 150 whatever its TOTAL is.
                _strbQuery.AppendLine("	'Total'= CASE WHEN ZN_PAGO_INICIAL_MONEDERO=0 THEN (ISNULL(TOTAL,0))");
                _strbQuery.AppendLine("		WHEN ZN_PAGO_INICIAL_MONEDERO=1 THEN ISNULL(ZN_MONTO_INICIAL,0)");
                _strbQuery.AppendLine("		ELSE 0");
                _strbQuery.AppendLine("		END,");
                _strbQuery.AppendLine("");

                _strbQuery.AppendLine("	C_FLG_69B_DEFINITIVO,");
                _strbQuery.AppendLine("	C_FLG_69B_FAVORABLE,");
                // C_FLG_2DO_PARRAFO_72 is renamed COMPLEMENTO_72, and C_V_STATUS_NOT_69_B is
                // renamed STATUS_NOTIFICACION, which are the names the final update writes to.
                _strbQuery.AppendLine("	COMPLEMENTO_72=C_FLG_2DO_PARRAFO_72,");
                _strbQuery.AppendLine("	C_V_STATUS_NOT_69_B AS[STATUS_NOTIFICACION],");
                _strbQuery.AppendLine(" RFC");

                // SELECT ... INTO creates #CLIENTES from the derived table V, with column types
                // taken from the union.
                _strbQuery.AppendLine("INTO		#CLIENTES");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("From");
                _strbQuery.AppendLine("(");
                // UNION, unlike UNION ALL, removes duplicate rows. All three sources must supply
                // the same number of columns, in compatible types and in the same order.
                _strbQuery.AppendLine("	select* from[#PROVEEDORES]");

                _strbQuery.AppendLine("	UNION");

                _strbQuery.AppendLine("	Select* from[#MOVI]");

                _strbQuery.AppendLine("	UNION");

                _strbQuery.AppendLine("	SELECT * from[#VENTAS]");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine(") as [V]");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("");
                // COL_LENGTH returns NULL for a missing column, so the DROP runs only when
                // A_BLACK_LISTS exists.
                _strbQuery.AppendLine("IF NOT(COL_LENGTH('[#CLIENTES]', 'A_BLACK_LISTS') IS NULL)");
                _strbQuery.AppendLine("BEGIN");
                _strbQuery.AppendLine(" ");
                _strbQuery.AppendLine("ALTER TABLE [#CLIENTES] DROP COLUMN A_BLACK_LISTS");
                _strbQuery.AppendLine("END");
                _strbQuery.AppendLine("");
                #endregion

                #region [2]--Condicion -  + Results Check...

                // COMPLETE is copied into A_BLACK_LISTS first and PARTIAL second. Where both
                // columns exist, the partial value overwrites the complete one, and each source
                // column is dropped after its copy.
                _strbQuery.AppendLine("IF NOT(COL_LENGTH('[#CLIENTES]', 'ZIsARTICULO_COMPLETE') IS NULL)");
                _strbQuery.AppendLine("BEGIN");
                _strbQuery.AppendLine("UPDATE [#CLIENTES] SET A_BLACK_LISTS = ZIsARTICULO_COMPLETE;");
                _strbQuery.AppendLine("ALTER TABLE [#CLIENTES] DROP COLUMN ZIsARTICULO_COMPLETE");
                _strbQuery.AppendLine("END ");
                _strbQuery.AppendLine("");
                _strbQuery.AppendLine("IF NOT(COL_LENGTH('[#CLIENTES]', 'ZIsARTICULO_PARTIAL') IS NULL)");
                _strbQuery.AppendLine("BEGIN");
                _strbQuery.AppendLine("UPDATE [#CLIENTES] SET A_BLACK_LISTS = ZIsARTICULO_PARTIAL;");
                _strbQuery.AppendLine("ALTER TABLE [#CLIENTES] DROP COLUMN ZIsARTICULO_PARTIAL");
                _strbQuery.AppendLine("END ");

                // This update derives every flag from A_BLACK_LISTS, falling back to id_tipo_lista
                // from the joined list tables. It runs last, after the two copies into
                // A_BLACK_LISTS.
                _strbQuery.AppendLine("Update #CLIENTES");
                _strbQuery.AppendLine("SET  ");

                //Articulos Completos...

                _strbQuery.AppendLine("");
                // C_FLG_69 is 1 when A_BLACK_LISTS is 1 or id_tipo_lista is 1, and 0 otherwise,
                // including when both are NULL.
                _strbQuery.AppendLine("C_FLG_69 = CASE WHEN A_BLACK_LISTS = 1 THEN 1 ");
                _strbQuery.AppendLine("ELSE CASE WHEN ISNULL(id_tipo_lista,0) = 1 THEN 1 ");
                _strbQuery.AppendLine("ELSE 0 END  END,  ");

                // A_BLACK_LISTS = 2 sets C_FLG_69_B and all three 69B flags to 1. Otherwise
                // id_tipo_lista decides: 1 for C_FLG_69_B, 2 for presunto, 3 for definitivo, 4 for
                // favorable. For example, A_BLACK_LISTS NULL with id_tipo_lista 3 sets only
                // C_FLG_69B_DEFINITIVO to 1.
                _strbQuery.AppendLine("C_FLG_69_B = CASE WHEN A_BLACK_LISTS = 2 THEN 1 ");
                _strbQuery.AppendLine("ELSE CASE WHEN ISNULL(id_tipo_lista,0) = 1 THEN 1 ");
                _strbQuery.AppendLine("ELSE 0 END END,  ");

                _strbQuery.AppendLine("C_FLG_69B_PRESUNTO = CASE WHEN A_BLACK_LISTS = 2 THEN 1 ");
                _strbQuery.AppendLine("ELSE CASE WHEN ISNULL(id_tipo_lista,0) = 2 THEN 1 ");
                _strbQuery.AppendLine("ELSE 0 END END,  ");

                _strbQuery.AppendLine("C_FLG_69B_DEFINITIVO = CASE WHEN A_BLACK_LISTS = 2 THEN 1 ");
                _strbQuery.AppendLine("ELSE CASE WHEN ISNULL(id_tipo_lista,0) = 3 THEN 1 ");
                _strbQuery.AppendLine("ELSE 0 END END,  ");

                _strbQuery.AppendLine("C_FLG_69B_FAVORABLE = CASE WHEN A_BLACK_LISTS = 2 THEN 1 ");
                _strbQuery.AppendLine("ELSE CASE WHEN ISNULL(id_tipo_lista,0) = 4 THEN 1 ");
                _strbQuery.AppendLine("ELSE 0 END END,  ");

                // COMPLEMENTO_72 is 1 when A_BLACK_LISTS is 0. Otherwise it is C_PLCY_VRSN as
                // text, with NULL giving '0'.
                _strbQuery.AppendLine("COMPLEMENTO_72 = CASE WHEN A_BLACK_LISTS = 0 THEN 1  ");
                _strbQuery.AppendLine("ELSE CONVERT(nvarchar(MAX), ISNULL(C_PLCY_VRSN,0)) END,  ");

                // STATUS_NOTIFICACION is 2 when A_BLACK_LISTS is 3. Otherwise it is the stored 69B
                // notification status as text, with NULL giving '0'.
                _strbQuery.AppendLine("STATUS_NOTIFICACION = CASE WHEN A_BLACK_LISTS = 3 THEN 2  ");
                _strbQuery.AppendLine("ELSE CONVERT(nvarchar(MAX), ISNULL(C_V_STATUS_NOT_69_B, 0)) END  ");

                _strbQuery.AppendLine("FROM #CLIENTES  ");
                // Both joins are LEFT JOINs, so every #CLIENTES row is updated even without a list
                // match. If an RFC has several active rows, SQL Server uses one of them for each
                // updated row, with no defined choice. The list tables are named literally here,
                // not through the resolved names.
                _strbQuery.AppendLine("LEFT JOIN articulos69 WITH (INDEX(IX_RFC)) ");
                _strbQuery.AppendLine("ON articulos69.RFC = #CLIENTES.RFC AND articulos69.C_ELIMINADO = 0 ");
                _strbQuery.AppendLine("LEFT JOIN articulos69B WITH (INDEX(IX_RFC))  ");
                _strbQuery.AppendLine("ON articulos69B.RFC = #CLIENTES.RFC AND articulos69B.C_ELIMINADO = 0 ");

                // #CLIENTES is dropped inside the same batch, so none of it remains on the
                // connection once the call returns.
                _strbQuery.AppendLine("DROP TABLE #CLIENTES");


                #endregion

                // The full batch runs on the caller's connection, and ExecuteDatatable's result is
                // returned as is.
                return SqlHelper.ExecuteDatatable(_strbQuery.ToString(), Connection, 9999);
            }
            catch (Exception ex)
            {
                // Every failure, from the name lookups to the query, carries this prefix.
                throw new Exception("Calculo Totales y _Preview: " + ex.Message);
            }
        }
        #endregion

        #region Totals

        /// <summary>
        /// Borrar la tabla temporal con la conexión indicada...
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="_Connection"></param>
        /// <returns></returns>
        public int ValidateAndDeleteTableTEMP(string TableName, SqlConnection _Connection)
        {
            // Same drop as the single-argument overload, but it runs on the caller's
            // SqlConnection, which is the connection CreateTableTMP and BulkInsert also take.
            try
            {
                try
                {
                    //1.- Realizar el borrado de la tabla antes de regresar
                    var _query = new StringBuilder();
                    // The name is concatenated unquoted into both the OBJECT_ID literal and the
                    // DROP statement, so it must already be a valid SQL object name.
                    _query.AppendLine(@"IF OBJECT_ID('" + TableName + "','U') IS NOT NULL ");
                    _query.AppendLine(@"BEGIN");
                    _query.AppendLine(@"DROP TABLE " + TableName);
                    _query.AppendLine(@"END");

                    // The batch is sent through ExecuteDatatable, and its result is discarded.
                    SqlHelper.ExecuteDatatable(_query.ToString(), _Connection, 999);

                    // Returns 1 whenever no exception occurs, whether or not a table existed to
                    // drop.
                    return 1;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Failures carry the same "Deleting tmp table: " prefix as the other overload.
                throw new Exception("Deleting tmp table: " + ex.Message);
            }
        }

        /// <summary>
        /// Crea la tabla temporal con la estructura del DataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="TableName"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public string CreateTableTMP(DataTable dt, string TableName, SqlConnection Connection)
        {
            // Accumulates a comma-separated column list for CREATE TABLE, one definition per
            // supported column, in the DataTable's column order.
            string cad;
            try
            {
                //1.- Generamos el campo que contendrá la consulta de la validación de las listas
                cad = string.Empty;
                var colsize = string.Empty;
                var col = string.Empty;

                // Both branches of the #COL_ test produce the same bracket-quoted name.
                foreach (DataColumn item in dt.Columns)
                {
                    //Validamos que exista la etiqweta andes de Concatenar
                    if (item.ColumnName.Contains("#COL_"))
                    {
                        col = QuoteIdentifier(item.ColumnName);
                    }
                    else
                    {
                        col = QuoteIdentifier(item.ColumnName);
                    }


                    // Int32, DateTime and Boolean columns are all declared nvarchar(250) NULL.
                    // Their values are stored as text in the new table.
                    if ((item.DataType.ToString() == "System.Int32") || (item.DataType.ToString() == "System.DateTime") || (item.DataType.ToString() == "System.Boolean"))
                    {
                        if (string.IsNullOrEmpty(cad))
                        {
                            cad = col + " nvarchar(250) NULL";
                        }
                        else
                        {
                            cad = cad + ", " + col + " nvarchar(250) NULL";
                        }
                    }

                    if (item.DataType.ToString() == "System.String")
                    {
                        // MaxLength is -1 for a DataColumn with no length limit, which becomes
                        // NVARCHAR(MAX). A column limited to 50 becomes NVARCHAR(50). String
                        // columns get no explicit NULL, so the server's default nullability
                        // applies.
                        if (item.MaxLength == -1)
                        {
                            colsize = "MAX";
                        }
                        else
                        {
                            colsize = item.MaxLength.ToString();
                        }

                        if (string.IsNullOrEmpty(cad))
                        {
                            cad = col + " NVARCHAR(" + colsize + ")";
                        }
                        else
                        {
                            cad = cad + ", " + col + " NVARCHAR(" + colsize + ")";
                        }
                    }

                    // Double and Decimal become NUMERIC(28,6), which allows 22 digits before the
                    // point and 6 after. A value such as 1.23456789 is stored rounded to 1.234568,
                    // and values too large for that precision fail on insert.
                    if ((item.DataType.ToString() == "System.Double") || (item.DataType.ToString() == "System.Decimal"))
                    {
                        if (string.IsNullOrEmpty(cad))
                        {
                            cad = col + " NUMERIC(28,6) NULL";
                        }
                        else
                        {
                            cad = cad + ", " + col + " NUMERIC(28,6) NULL";
                        }
                    }

                    // Guid columns become uniqueidentifier NULL.
                    if (item.DataType.ToString() == "System.Guid")
                    {
                        if (string.IsNullOrEmpty(cad))
                        {
                            cad = col + " uniqueidentifier NULL";
                        }
                        else
                        {
                            cad = cad + ", " + col + " uniqueidentifier NULL";
                        }
                    }

                    // Int64 columns become BIGINT NULL. Columns of any type not handled here get
                    // no definition, so the new table can have fewer columns than dt.
                    if (item.DataType.ToString() == "System.Int64")
                    {
                        if (string.IsNullOrEmpty(cad))
                        {
                            cad = col + " BIGINT NULL";
                        }
                        else
                        {
                            cad = cad + ", " + col + " BIGINT NULL";
                        }
                    }
                }

                // The table name is concatenated unquoted. A DataTable with no supported columns
                // produces "CREATE TABLE name ( )", which SQL Server rejects, and that error is
                // re-raised with the "Creating tmp table: " prefix.
                SqlHelper.ExecuteDatatable("CREATE TABLE " + TableName + " ( " + cad + ")", Connection);

                // Success always returns an empty string. Failures never return and are re-raised
                // instead.
                return string.Empty;
            }
            catch (Exception ex)
            {
                throw new Exception("Creating tmp table: " + ex.Message);
            }
        }

        /// <summary>
        /// Metodo para el vaciado de un datatable a una tabla temporal en sql
        /// </summary>
        public void BulkInsert(DataTable dt, string TableName, SqlConnection _Connect)
        {
            try
            {
                // Uses the caller's connection, so the target must be visible on that connection,
                // such as a table created there by CreateTableTMP.
                using (SqlBulkCopy _BCInsert = new SqlBulkCopy(_Connect))
                {
                    // With no ColumnMappings set, SqlBulkCopy matches source and destination
                    // columns by position. dt's column order must therefore match the table, and a
                    // column left out by CreateTableTMP shifts every later one.
                    _BCInsert.DestinationTableName = TableName;
                    // BulkCopyTimeout is in seconds, so the copy may run up to 1000 seconds before
                    // it is cancelled.
                    _BCInsert.BulkCopyTimeout = 1000;
                    // Writes every row of dt to the destination table in one bulk operation.
                    _BCInsert.WriteToServer(dt);
                    _BCInsert.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures are re-raised with the "Bulkinsert: " prefix and the original message.
                throw new Exception("Bulkinsert: " + ex.Message);
            }
        }
        #endregion
    }
}
