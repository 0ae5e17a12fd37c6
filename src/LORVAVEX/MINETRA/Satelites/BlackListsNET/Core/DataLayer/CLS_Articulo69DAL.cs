/*
 * Reads and writes the RFC check data of the database that ConnectionString points at. It asks
 * CLS_MAESTRA for the current table names, then builds T-SQL with StringBuilder, splicing those
 * names into the text. Each method does one of three things with that text: runs it through
 * SqlCommand or SqlHelper, returns it for the caller to run, or calls a stored procedure with a
 * Hashtable of parameters. Every builder rewrites the shared _strHeaderTableName field before
 * reading it. VerifyDefaultProceduresA69 produces a procedure script, either from
 * ProcedureInsertBookA69's XML-driven text or from the CHK script. It then swaps that script's
 * placeholder tokens for real table names and executes it. The returned query texts call
 * FUNC_FORMATEDOFECHA, which CreateDefaultFuctionFormatDate creates when it is absent.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using System.Text;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Holds no open connection between calls. Each method either opens its own SqlConnection from
    /// ConnectionString or uses the SqlConnection or connection string the caller passes in. Table
    /// names are looked up again through a fresh CLS_MAESTRA on every call, so a change in those
    /// names applies from the next call on.
    /// </summary>
    public class CLS_Articulo69DAL
    {
        #region Variables

        /// <summary>
        /// Given to every CLS_MAESTRA built here and to the SqlHelper calls that take a connection
        /// string. Methods that receive their own Connection or ConexionSucursales argument run
        /// their SQL there, but the ones that call CLS_MAESTRA still resolve table names through
        /// this string.
        /// </summary>
        private string _connectionString;

        public const string BookName = "RFCArticulo69";
        /// <summary>
        /// ProcedureInsertBookA69 appends this file name directly to the configured download folder
        /// to find the field map it reads.
        /// </summary>
        public const string XMLName = "BlackList_A69_Local.xml";

        /// <summary>
        /// Shared by almost every builder. Each method that reads it assigns it first from
        /// GetHeaderTableName, so after any call it holds the name found by the latest such call.
        /// GetRFCSListaNegra fills it from the branch database rather than from ConnectionString.
        /// </summary>
        private string _strHeaderTableName = String.Empty;
        private string _strDetailTableName = String.Empty;

        private DataTable _dtSuppliers = new DataTable();
        private DataTable _dtClients = new DataTable();
        private DataTable _dtFuncionesFormateoFechas = new DataTable();
        private string _strFunctionFormatoFechaConsolidado = String.Empty;
        private string _strFunctionFormatoFecha = string.Empty;
        private string _strConsultaDetallesParaArt69 = string.Empty;

        #endregion //Variables

        #region Propiedades

        /// <summary>
        /// Obtiene o establece la cadena de conexión.
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        #endregion //Propiedades

        #region Constructor

        public CLS_Articulo69DAL()
        {
            // When the configured system string is null or empty, ConnectionString stays null
            // until a caller sets the property. Every CLS_MAESTRA and SqlHelper call below then
            // receives that null.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
            }
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Writes Estatus into EstatusInvestigacionEFOS for one ListaID, limited to rows whose
        /// UserEncargado is the logged-in user. Rows owned by other users are left unchanged. It
        /// returns -1 when the header table name can't be resolved, otherwise the converted
        /// ExecuteScalar result.
        /// </summary>
        public Int32 CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo objDatos = new CLS_EstatusInvestigacionInfo();

                CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                // The "Otros" header table is the one this method updates. The builders below
                // reuse it as the log table they write their Nombre/Tipo rows into.
                string strTablaDatosEmpresaHeader = Maestra.GetHeaderTableName("Otros");

                if (!string.IsNullOrEmpty(strTablaDatosEmpresaHeader))
                {
                    // Only the table name is spliced into the text. It comes from CLS_MAESTRA, not
                    // from the arguments, and the three values go in as parameters.
                    string strSqlRetorno = string.Format(@" UPDATE {0} SET EstatusInvestigacionEFOS = @Estatus WHERE UserEncargado = @UserEncargado AND ListaID = @ListaID", strTablaDatosEmpresaHeader);

                    using (SqlConnection objConnection = new SqlConnection(ConnectionString))
                    using (SqlCommand objCommand = new SqlCommand(strSqlRetorno, objConnection))
                    {
                        objCommand.Parameters.AddWithValue("@Estatus", (object)Estatus ?? DBNull.Value);
                        // A null login or a null argument is sent as DBNull. The WHERE clause then
                        // compares against NULL and matches no row.
                        objCommand.Parameters.AddWithValue("@UserEncargado", (object)gUsuario.Login ?? DBNull.Value);
                        objCommand.Parameters.AddWithValue("@ListaID", (object)ListaID ?? DBNull.Value);
                        objConnection.Open();
                        // An UPDATE returns no result set, so ExecuteScalar yields null and
                        // Convert.ToInt32 turns that into 0. The method therefore returns 0 after
                        // the statement runs, not the number of rows it changed.
                        return Convert.ToInt32(objCommand.ExecuteScalar());
                    }
                }
                else { return -1; }
            }
            catch (Exception ex)
            {
                // Every catch in this class rethrows a new plain Exception with the caught message
                // only. Callers can't catch SqlException or other specific types from here, and
                // the inner stack trace is dropped.
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Obtiene los RFC de clientes y proveedores.
        /// </summary>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable GetSuppliersAndClient(SqlConnection Connection)
        {
            // Names come from ConnectionString's database while the query runs on the Connection
            // argument. Both must point at the same schema for the table names to exist there.
            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                StringBuilder SbQuery = new StringBuilder();

                string strTablaDatosEmpresaHeaderClientes = Maestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaHeaderProveedores = Maestra.GetHeaderTableName("Proveedores");

                // Both the client and the supplier header must resolve. If either lookup returns
                // null or empty, no query is sent and the caller receives null instead of an empty
                // table.
                if ((!string.IsNullOrEmpty(strTablaDatosEmpresaHeaderClientes)) && (!string.IsNullOrEmpty(strTablaDatosEmpresaHeaderProveedores)))
                {
                    // A NULL RFC is reported as the literal 'XAXX010101000', so it never comes
                    // back as DBNull. UNION then removes duplicates across both tables. An RFC
                    // present as both client and supplier yields one row, and every NULL row
                    // collapses into that single literal.
                    SbQuery.AppendLine(@"SELECT DISTINCT ISNULL(RFC,'XAXX010101000') AS RFC FROM " + strTablaDatosEmpresaHeaderClientes + @"");
                    SbQuery.AppendLine(@" UNION ");
                    SbQuery.AppendLine(@"SELECT DISTINCT ISNULL(RFC,'XAXX010101000') AS RFC FROM " + strTablaDatosEmpresaHeaderProveedores + @"");

                    // The whole result is read into memory as one DataTable through SqlHelper. No
                    // paging or row limit is applied in the SQL.
                    return SqlHelper.ExecuteDatatable(SbQuery.ToString(), Connection, 999);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene los RFC de los Proveedores o Clientes.
        /// </summary>
        /// <param name="Origen">Si es Proveedores o Clientes.Enumerador CLS_Enums_Info.OriginType </param>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable GetSuppliersOrClient(CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                StringBuilder SbQuery = new StringBuilder();

                string strTablaDatosEmpresa = string.Empty;
                // Only Clientes and Proveedores pick a table. Any other OriginType value leaves
                // the name empty and the method returns null without querying.
                if (Origen == CLS_Enums_Info.OriginType.Clientes)
                {
                    strTablaDatosEmpresa = Maestra.GetHeaderTableName("Clientes");
                }
                if (Origen == CLS_Enums_Info.OriginType.Proveedores)
                {
                    strTablaDatosEmpresa = Maestra.GetHeaderTableName("Proveedores");
                }

                if (!string.IsNullOrEmpty(strTablaDatosEmpresa))
                {
                    // Same NULL handling as GetSuppliersAndClient. DISTINCT removes repeats within
                    // this single table.
                    SbQuery.AppendLine(@"SELECT DISTINCT ISNULL(RFC,'XAXX010101000') AS RFC FROM " + strTablaDatosEmpresa + @" ");
                    return SqlHelper.ExecuteDatatable(SbQuery.ToString(), Connection);
                }

                // Reached both for an unhandled origin and for a lookup that came back empty. The
                // two cases can't be told apart from the return value.
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns T-SQL text and runs nothing itself. The text sets a calendar-year window,
        /// selects client and supplier rows excluding the payroll RFC table, logs a row in the
        /// header table and selects formatted results. An empty header table name yields an empty
        /// string.
        /// </summary>
        public string GetListaRFCIndividual69()
        {
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                // Overwrites the shared field. A caller that runs AlaterBook69 or the returned
                // text against a different database should expect this value to follow the latest
                // lookup.
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                string strTablaDatosEmpresaClientes = ObjMaestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaProveedores = ObjMaestra.GetHeaderTableName("Proveedores");
                ObjMaestra.GetHeaderTableName("FacturasDetalle");
                // Hard-coded here, not looked up, so the returned text only works where
                // CreateDefaultFuctionFormatDate or the procedure script has created
                // FUNC_FORMATEDOFECHA.
                string strFuncionDeFechaFormateada = "FUNC_FORMATEDOFECHA";
                string strTablaDatosEmpresaNominaFacturas = ObjMaestra.GetHeaderTableName("NominaProveedores");

                // With no header table the StringBuilder stays untouched, so the caller gets ""
                // rather than null or an exception.
                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    Query.AppendLine("DECLARE");
                    Query.AppendLine("@Verificar");
                    Query.AppendLine("	INT,");
                    Query.AppendLine("	@FechaRangoInicial DATE,");
                    Query.AppendLine("	@FechaRangoFinal DATE");
                    Query.AppendLine();
                    Query.AppendLine("SELECT");
                    // DATEDIFF(yyyy,0,GETDATE()) counts whole years since day 0. Adding that count
                    // back to 0 lands on January 1 of the current year. Adding one more year and
                    // stepping back one day lands on December 31 of the same year, so both ends
                    // fall in the year that contains today.
                    Query.AppendLine("	@FechaRangoInicial = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @FechaRangoFinal = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                    Query.AppendLine();
                    Query.AppendLine(@"SELECT");
                    // UPPER makes RFC and name case-insensitive for DISTINCT and for the later NOT
                    // IN against UPPER(RFC). 'abc' and 'ABC' count as the same RFC.
                    Query.AppendLine(@"	DISTINCT UPPER(RFC) AS RFC,");
                    Query.AppendLine(@"	UPPER(RazonSocial) AS RazonSocial, ");
                    Query.AppendLine(@"	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
                    Query.AppendLine(@"	FechaPrimeraFactura,");
                    Query.AppendLine(@"	FechaUltimaFactura");
                    Query.AppendLine();
                    Query.AppendLine(@"FROM");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"		SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura,  FechaUltimaFactura FROM");
                    Query.AppendLine();
                    Query.AppendLine(@"		(");
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
                    Query.AppendLine();
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM ");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
                    Query.AppendLine();
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM NominaProveedores");
                    Query.AppendLine(@"		     WHERE RFC IS NOT NULL");
                    Query.AppendLine(@"		) AS DatosEmpresa");
                    Query.AppendLine();
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine(@"		     RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura");
                    Query.AppendLine(@"	     UNION");
                    Query.AppendLine(@"		SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura,  FechaUltimaFactura");
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     SELECT * FROM " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
                    Query.AppendLine();
                    Query.AppendLine(@"		     FROM");
                    // Rows carrying the 'XAXX010101000' literal stay out of these branches, which
                    // matters because the RFC loaders above map NULL RFCs to that literal.
                    Query.AppendLine(@"		     WHERE  RFC != 'XAXX010101000'");
                    Query.AppendLine(@"		     ) AS Lista");
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine();
                    Query.AppendLine(@"		     Lista.RFC, Lista.RazonSocial, Lista.MontoTotalFacturado, Lista.FechaPrimeraFactura, Lista.FechaUltimaFactura");
                    Query.AppendLine(@"	     UNION");
                    Query.AppendLine();
                    Query.AppendLine(@"		SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura,  FechaUltimaFactura");
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     SELECT * FROM " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
                    Query.AppendLine();
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     WHERE  RFC != 'XAXX010101000'");
                    Query.AppendLine(@"		     ) AS Lista");
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine();
                    Query.AppendLine(@"		     Lista.RFC, Lista.RazonSocial, Lista.MontoTotalFacturado");
                    Query.AppendLine(@"	     UNION");
                    Query.AppendLine(@"		     RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura");
                    Query.AppendLine();
                    Query.AppendLine(@")");
                    Query.AppendLine();
                    Query.AppendLine(@"AS Art69");
                    // An RFC found, in upper case, in the NominaProveedores header table is
                    // dropped from the result regardless of its amounts or dates.
                    Query.AppendLine(@"WHERE Art69.RFC NOT IN (SELECT UPPER(RFC) FROM " + strTablaDatosEmpresaNominaFacturas + @")");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    // The statement is split across several AppendLine calls. The function name
                    // and its argument list end up on separate lines of the text, which T-SQL
                    // treats as whitespace. Rows are kept only when formatting FechaUltimaFactura
                    // gives a non-empty string.
                    Query.AppendLine(@"	AND ISNULL([dbo]." + strFuncionDeFechaFormateada);
                    Query.AppendLine();
                    Query.AppendLine();
                    Query.AppendLine(@"(FechaUltimaFactura, 0), '') <> ''");
                    // Each run of the returned text adds one log row. Its Nombre is the same value
                    // AlaterBook69 marks with Frecuencia = 1, and its Tipo is the one
                    // GetBitacoraVerification69And69B filters on.
                    Query.AppendLine(@"INSERT INTO " + _strHeaderTableName + @" (Nombre, Tipo, Fecha)");
                    Query.AppendLine(@"SELECT 'RFCS-LISTA-NEGRA-DETALLE_69', 'CHK_RFCS_LISTA', GETDATE()");
                    Query.AppendLine();
                    Query.AppendLine(@"SELECT");
                    Query.AppendLine(@"	DISTINCT UPPER(RFC) AS RFC,");
                    Query.AppendLine(@"	UPPER(RazonSocial) AS RazonSocial, ");
                    Query.AppendLine();
                    Query.AppendLine();
                    Query.AppendLine(@"	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
                    // The second argument picks the separator. 1 gives day/month/year and 0 gives
                    // day-month-year, as the function body in ProcedureInsertBookA69 shows. Both
                    // forms are produced from the same FechaPrimeraFactura here.
                    Query.AppendLine(@"	[dbo].[FUNC_FORMATEDOFECHA] (FechaPrimeraFactura, 0) AS FechaPrimeraOperacionesEfectuadas, ");
                    Query.AppendLine(@"	[dbo].[FUNC_FORMATEDOFECHA] (FechaPrimeraFactura, 1) AS FechaPrimeraOperacion, ");
                    Query.AppendLine(@"	[dbo].[" + strFuncionDeFechaFormateada + "] (FechaUltimaFactura, 0) AS FechaUltimaOperacionEfuctada");
                    Query.AppendLine(@"FROM");
                    Query.AppendLine();
                    Query.AppendLine(@"	Art69");
                    Query.AppendLine();
                    Query.AppendLine(@"WHERE");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"		)");
                    Query.AppendLine();
                    Query.AppendLine(@"		FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	)");
                    Query.AppendLine(@"	AND");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	(");
                    // A supplier or client with no billed amount, or a zero or negative one, is
                    // left out even if its last invoice falls in the year.
                    Query.AppendLine(@"		MontoTotalFacturado > 0");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"		Art69.RFC NOT IN");
                    Query.AppendLine(@"		(SELECT UPPER(RFC) FROM @TablaDatosEstructuraNomina)");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                }
                // The caller owns running this text. Nothing here checks it against the database,
                // so errors in it surface only when the caller executes it.
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Builds the same kind of returned script as GetListaRFCIndividual69. It adds
        /// MontoFacturado, MontoFacturadoCancelado and the cancelled-invoice dates, so rows whose
        /// only activity is cancelled invoices can qualify.
        /// </summary>
        public string GetListaRFCIndividual69Total()
        {
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                string strTablaDatosEmpresaClientes = ObjMaestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaProveedores = ObjMaestra.GetHeaderTableName("Proveedores");
                ObjMaestra.GetHeaderTableName("FacturasDetalle");
                string strFuncionDeFechaFormateada = "FUNC_FORMATEDOFECHA";
                string strTablaDatosEmpresaNominaFacturas = ObjMaestra.GetHeaderTableName("NominaProveedores");

                // As in the non-total builder, a missing header table name makes the method return
                // an empty string.
                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    Query.AppendLine("DECLARE");
                    Query.AppendLine("@Verificar");
                    Query.AppendLine("	INT,");
                    Query.AppendLine("	@FechaRangoInicial DATE,");
                    Query.AppendLine("	@FechaRangoFinal DATE");
                    Query.AppendLine();
                    Query.AppendLine("SELECT");
                    Query.AppendLine("	@FechaRangoInicial = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @FechaRangoFinal = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                    Query.AppendLine();
                    Query.AppendLine(@"SELECT");
                    Query.AppendLine(@"	DISTINCT UPPER(RFC) AS RFC,");
                    Query.AppendLine(@"	UPPER(RazonSocial) AS RazonSocial, ");
                    Query.AppendLine(@"	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
                    Query.AppendLine(@"	CAST (MontoFacturado AS NVARCHAR) AS MontoOperacionesDistintasCancelado,");
                    Query.AppendLine(@"	CAST (MontoFacturadoCancelado AS NVARCHAR) AS MontoOperacionesDistintas,");
                    Query.AppendLine();
                    Query.AppendLine(@"FROM");
                    Query.AppendLine(@"	(");
                    // The inner selects name nine columns, including the cancelled first/last
                    // dates that the outer WHERE tests.
                    Query.AppendLine(@"		SELECT  RFC, RazonSocial, MontoTotalFacturado, MontoFacturado, MontoFacturadoCancelado, FechaPrimeraFactura, FechaUltimaFactura, FechaPrimeraFacturaCancelado, FechaUltimaFacturaCancelado FROM");
                    Query.AppendLine();
                    Query.AppendLine(@"		(");
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
                    Query.AppendLine();
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM ");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
                    Query.AppendLine();
                    Query.AppendLine(@"		     SELECT  *");
                    Query.AppendLine(@"		     FROM NominaProveedores");
                    Query.AppendLine(@"		     WHERE RFC IS NOT NULL");
                    Query.AppendLine(@"		) AS DatosEmpresa");
                    Query.AppendLine();
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"		SELECT  RFC, RazonSocial, MontoTotalFacturado, MontoFacturado, MontoFacturadoCancelado, FechaPrimeraFactura, FechaUltimaFactura, FechaPrimeraFacturaCancelado, FechaUltimaFacturaCancelado");
                    Query.AppendLine(@"		     FROM");
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     SELECT * FROM");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
                    Query.AppendLine();
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     WHERE  RFC != 'XAXX010101000'");
                    Query.AppendLine(@"		     ) AS Lista");
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine();
                    Query.AppendLine(@"		     Lista.RFC, Lista.RazonSocial, Lista.MontoTotalFacturado");
                    Query.AppendLine(@")");
                    Query.AppendLine();
                    Query.AppendLine(@"	     UNION");
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     SELECT * FROM ");
                    Query.AppendLine(@"		     " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
                    Query.AppendLine();
                    Query.AppendLine(@"		     (");
                    Query.AppendLine(@"		     WHERE  RFC != 'XAXX010101000'");
                    Query.AppendLine(@"		     ) AS Lista");
                    Query.AppendLine(@"		     GROUP BY");
                    Query.AppendLine();
                    Query.AppendLine(@"		     Lista.RFC, Lista.RazonSocial, Lista.MontoTotalFacturado, Lista.MontoFacturado");
                    Query.AppendLine(@")");
                    Query.AppendLine(@"	(");
                    Query.AppendLine();
                    Query.AppendLine(@"AS Art69");
                    Query.AppendLine();
                    Query.AppendLine(@"WHERE");
                    // Same payroll exclusion as the non-total builder, applied before the date and
                    // amount filters.
                    Query.AppendLine(@"	Art69.RFC NOT IN (SELECT UPPER(RFC) FROM " + strTablaDatosEmpresaNominaFacturas + @")");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    // A row passes when either its last invoice or its last cancelled invoice
                    // falls in the current year. A supplier billed only in earlier years but with
                    // a cancellation this year is still kept.
                    Query.AppendLine(@"	(FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal)");
                    Query.AppendLine(@"	AND ISNULL([dbo]." + strFuncionDeFechaFormateada);
                    Query.AppendLine();
                    Query.AppendLine();
                    Query.AppendLine(@"(FechaUltimaFactura, 0), '') <> ''");
                    Query.AppendLine(@"INSERT INTO " + _strHeaderTableName + @" (Nombre, Tipo, Fecha)");
                    // The -TOTAL suffix keeps these log rows apart from the non-total ones.
                    // AlaterBook69 sets Export = 1 on this exact Nombre.
                    Query.AppendLine(@"SELECT 'RFCS-LISTA-NEGRA-DETALLE_69-TOTAL', 'CHK_RFCS_LISTA', GETDATE()");
                    Query.AppendLine();
                    Query.AppendLine(@"SELECT");
                    Query.AppendLine(@"	DISTINCT UPPER(RFC) AS RFC,");
                    Query.AppendLine(@"	UPPER(RazonSocial) AS RazonSocial, ");
                    Query.AppendLine();
                    Query.AppendLine();
                    Query.AppendLine(@"	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
                    Query.AppendLine(@"	CAST (MontoFacturado AS NVARCHAR) AS MontoOperacionesDistintasCancelado,");
                    Query.AppendLine(@"	CAST (MontoFacturadoCancelado AS NVARCHAR) AS MontoOperacionesDistintas,");
                    Query.AppendLine(@"	[dbo].[" + strFuncionDeFechaFormateada + "] (FechaUltimaFactura, 0) AS FechaUltimaOperacionEfuctada");
                    Query.AppendLine(@"FROM Art69");
                    Query.AppendLine();
                    Query.AppendLine(@"WHERE");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"	(");
                    Query.AppendLine();
                    Query.AppendLine(@"		FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal OR");
                    Query.AppendLine(@"		FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND (");
                    Query.AppendLine(@"		FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"		OR FechaPrimeraFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"		OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	)");
                    Query.AppendLine(@"	AND");
                    Query.AppendLine();
                    // Billed and cancelled amounts are added before the test. A row with 0 billed
                    // and 150 cancelled sums to 150 and passes. A row with 0 and 0 is dropped.
                    Query.AppendLine(@"		MontoTotalFacturado + MontoFacturadoCancelado > 0");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"		Art69.RFC NOT IN");
                    Query.AppendLine(@"		(SELECT UPPER(RFC) FROM @TablaDatosEstructuraNomina)");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                }
                // An empty result again means the header table name was empty.
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns text made of the year-window prologue, the shared body from AppendGeneralBody69,
        /// one filter block and the empty tail. Nothing is executed.
        /// </summary>
        public string GetListaRFCGeneral69()
        {
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                string strTablaDatosEmpresaClientes = ObjMaestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaProveedores = ObjMaestra.GetHeaderTableName("Proveedores");
                ObjMaestra.GetHeaderTableName("FacturasDetalle");
                string strFuncionDeFechaFormateada = "FUNC_FORMATEDOFECHA";
                string strTablaDatosEmpresaNominaFacturas = ObjMaestra.GetHeaderTableName("NominaProveedores");

                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    Query.AppendLine("DECLARE");
                    Query.AppendLine("@Verificar");
                    Query.AppendLine("	INT,");
                    Query.AppendLine("	@FechaRangoInicial DATE,");
                    Query.AppendLine("	@FechaRangoFinal DATE");
                    Query.AppendLine();
                    Query.AppendLine("SELECT");
                    Query.AppendLine("	@FechaRangoInicial = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @FechaRangoFinal = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                    // Appended right after the date window, so the shared body's references to
                    // @FechaRangoInicial and @FechaRangoFinal follow their declaration in the
                    // text.
                    AppendGeneralBody69(Query, strTablaDatosEmpresaClientes, strTablaDatosEmpresaProveedores, strFuncionDeFechaFormateada, strTablaDatosEmpresaNominaFacturas);
                    Query.AppendLine(@"FROM");
                    Query.AppendLine(@"	AND");
                    Query.AppendLine(@"	(FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal)");
                    Query.AppendLine(@"	(");
                    Query.AppendLine(@"	AND MontoTotalFacturado > 0");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    Query.AppendLine(@"UNION");
                    Query.AppendLine();
                    // These lines name @FechaRangoInicial3dfv2/3dfv3 and
                    // @FechaRangoFinal3dfv2/3dfv3. The prologue above declares only @Verificar,
                    // @FechaRangoInicial and @FechaRangoFinal.
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    // Like the individual builder, only rows with a positive billed total are kept
                    // in this branch.
                    Query.AppendLine(@"	AND (MontoTotalFacturado > 0)");
                    Query.AppendLine();
                    // Adds no text. The returned string ends with the filter lines written just
                    // above.
                    AppendGeneralTail69(Query);
                }
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Uses the same prologue and shared body as GetListaRFCGeneral69, then adds a block over
        /// Art69 that combines billed and cancelled figures.
        /// </summary>
        public string GetListaRFCGeneral69AndTotal()
        {
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                string strTablaDatosEmpresaClientes = ObjMaestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaProveedores = ObjMaestra.GetHeaderTableName("Proveedores");
                ObjMaestra.GetHeaderTableName("FacturasDetalle");
                string strFuncionDeFechaFormateada = "FUNC_FORMATEDOFECHA";
                string strTablaDatosEmpresaNominaFacturas = ObjMaestra.GetHeaderTableName("NominaProveedores");

                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    Query.AppendLine("DECLARE");
                    Query.AppendLine("@Verificar");
                    Query.AppendLine("	INT,");
                    Query.AppendLine("	@FechaRangoInicial DATE,");
                    Query.AppendLine("	@FechaRangoFinal DATE");
                    Query.AppendLine();
                    Query.AppendLine("SELECT");
                    Query.AppendLine("	@FechaRangoInicial = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @FechaRangoFinal = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                    AppendGeneralBody69(Query, strTablaDatosEmpresaClientes, strTablaDatosEmpresaProveedores, strFuncionDeFechaFormateada, strTablaDatosEmpresaNominaFacturas);
                    Query.AppendLine();
                    Query.AppendLine(@"UNION");
                    Query.AppendLine();
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    // This block pulls both billed and cancelled first/last dates along with
                    // TipoDeUsoCFDI, so the caller sees both sets of figures per RFC.
                    Query.AppendLine(@"SELECT  RFC, RazonSocial, MontoTotalFacturado, MontoFacturado, MontoFacturadoCancelado,");
                    Query.AppendLine(@"	 ");
                    Query.AppendLine(@"FechaPrimeraFactura, FechaUltimaFactura,");
                    Query.AppendLine(@"FechaPrimeraFacturaCancelado, FechaUltimaFacturaCancelado");
                    Query.AppendLine(@",  ListaRFCClientes.TipoDeUsoCFDI");
                    Query.AppendLine(@"	 ");
                    Query.AppendLine(@"FROM Art69 AS ArtTotal");
                    Query.AppendLine(@"	MontoFacturado AS MontoOperacionesDistintasCancelado,");
                    // The window is tested against both FechaUltimaFactura and
                    // FechaUltimaFacturaCancelado across the three range pairs. A hit on any one
                    // of the six comparisons keeps the row.
                    Query.AppendLine(@"WHERE (FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3");
                    Query.AppendLine(@"	OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3)");
                    // Same combined-amount rule as the total individual builder: billed plus
                    // cancelled must exceed zero.
                    Query.AppendLine(@"	AND (MontoTotalFacturado + MontoFacturadoCancelado > 0)");
                    Query.AppendLine(@"	AND (ArtTotal.RFC NOT IN");
                    Query.AppendLine(@"	(SELECT UPPER(RFC) FROM @TablaDatosEstructuraNomina)");
                    // Grouping on RFC alone, inside the NOT IN block, makes each RFC count once
                    // there no matter how many rows it has.
                    Query.AppendLine(@"	GROUP BY ArtTotal.RFC");
                    Query.AppendLine(@"	)");
                    Query.AppendLine(@"	 ");
                    Query.AppendLine();
                    AppendGeneralTail69(Query);
                }
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Same prologue and shared body as the other General builders. The trailing block differs
        /// and tests the cancelled dates against the extra ranges.
        /// </summary>
        public string GetListaRFCGeneral69AndTotalAV()
        {
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                string strTablaDatosEmpresaClientes = ObjMaestra.GetHeaderTableName("Clientes");
                string strTablaDatosEmpresaProveedores = ObjMaestra.GetHeaderTableName("Proveedores");
                ObjMaestra.GetHeaderTableName("FacturasDetalle");
                string strFuncionDeFechaFormateada = "FUNC_FORMATEDOFECHA";
                string strTablaDatosEmpresaNominaFacturas = ObjMaestra.GetHeaderTableName("NominaProveedores");

                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    Query.AppendLine("DECLARE");
                    Query.AppendLine("@Verificar");
                    Query.AppendLine("	INT,");
                    Query.AppendLine("	@FechaRangoInicial DATE,");
                    Query.AppendLine("	@FechaRangoFinal DATE");
                    Query.AppendLine();
                    Query.AppendLine("SELECT");
                    Query.AppendLine("	@FechaRangoInicial = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @FechaRangoFinal = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                    AppendGeneralBody69(Query, strTablaDatosEmpresaClientes, strTablaDatosEmpresaProveedores, strFuncionDeFechaFormateada, strTablaDatosEmpresaNominaFacturas);
                    Query.AppendLine();
                    Query.AppendLine(@"UNION");
                    Query.AppendLine();
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFactura BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    Query.AppendLine(@"		FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial3dfv2 AND @FechaRangoFinal3dfv2");
                    Query.AppendLine(@"	OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial3dfv3 AND @FechaRangoFinal3dfv3");
                    // Combined billed-plus-cancelled total, as in GetListaRFCGeneral69AndTotal.
                    Query.AppendLine(@"	AND (MontoTotalFacturado + MontoFacturadoCancelado > 0)");
                    // Takes TipoDeUsoCFDI from the supplier list, where the AndTotal variant names
                    // the client list.
                    Query.AppendLine(@"	 ,  ListaRFCProveedores.TipoDeUsoCFDI");
                    Query.AppendLine(@"		OR FechaUltimaFacturaCancelado BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                    Query.AppendLine(@"	)");
                    Query.AppendLine();
                    AppendGeneralTail69(Query);
                }
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Writes the column list and the client and supplier branches shared by the three General
        /// builders into the caller's StringBuilder. It returns nothing. The callers append their
        /// own filters after it and then call AppendGeneralTail69.
        /// </summary>
        private static void AppendGeneralBody69(StringBuilder Query, string strTablaDatosEmpresaClientes, string strTablaDatosEmpresaProveedores, string strFuncionDeFechaFormateada, string strTablaDatosEmpresaNominaFacturas)
        {
            Query.AppendLine(@"SELECT");
            Query.AppendLine(@"	DISTINCT UPPER(RFC) AS RFC,");
            Query.AppendLine(@"	UPPER(RazonSocial) AS RazonSocial, ");
            Query.AppendLine(@"	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
            Query.AppendLine(@"	FechaPrimeraFactura AS FechaPrimeraOperacionesEfectuadas,");
            Query.AppendLine(@"	FechaUltimaFactura AS FechaUltimaOperacionEfuctada,");
            Query.AppendLine(@"	CAST (MontoFacturadoCancelado AS NVARCHAR) AS MontoOperacionesDistintas,");
            // TipoDeUsoCFDI comes from the joined distinct RFC lists, so an RFC with more than one
            // use code can produce more than one output row.
            Query.AppendLine(@"	TipoDeUsoCFDI");
            Query.AppendLine(@"	FROM (");
            Query.AppendLine();
            Query.AppendLine(@"FROM");
            Query.AppendLine(@"SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura");
            Query.AppendLine(@"	,  ListaRFCClientes.TipoDeUsoCFDI");
            Query.AppendLine(@"	INNER JOIN");
            // The client and supplier table names are spliced in as given. A null name becomes an
            // empty spot in the text, since string concatenation treats null as "".
            Query.AppendLine(@"	FROM " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
            Query.AppendLine();
            Query.AppendLine(@"	,  ListaRFCClientes.TipoDeUsoCFDI");
            Query.AppendLine(@"	(SELECT  DISTINCT(RFC), [TipoDeUsoCFDI] FROM");
            Query.AppendLine(@"	FROM " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
            Query.AppendLine();
            // The joined RFC lists skip the 'XAXX010101000' literal, so rows with that value find
            // no match in the join.
            Query.AppendLine(@"	WHERE RFC != 'XAXX010101000') AS ListaRFCClientes");
            Query.AppendLine(@"UNION");
            Query.AppendLine(@"	ON DatosEmpresaCL.RFC = ListaRFCClientes.RFC");
            // Grouping on every selected column together with TipoDeUsoCFDI collapses exact
            // duplicate rows from the client side.
            Query.AppendLine(@"	GROUP BY DatosEmpresaCL.RFC, DatosEmpresaCL.RazonSocial, DatosEmpresaCL.MontoTotalFacturado, DatosEmpresaCL.FechaPrimeraFactura, DatosEmpresaCL.FechaUltimaFactura");
            Query.AppendLine(@"	, ListaRFCClientes.TipoDeUsoCFDI");
            Query.AppendLine(@"	ON DatosEmpresaPv.RFC = ListaRFCProveedores.RFC");
            Query.AppendLine(@"	SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura FROM " + strTablaDatosEmpresaProveedores + @" AS DatosEmpresaPv");
            Query.AppendLine();
            Query.AppendLine(@"	WHERE RFC != 'XAXX010101000') AS ListaRFCProveedores");
            Query.AppendLine(@"	, ListaRFCProveedores.TipoDeUsoCFDI");
            Query.AppendLine();
            Query.AppendLine(@"	(SELECT  DISTINCT(RFC)  ,[TipoDeUsoCFDI]");
            Query.AppendLine(@"	ON DatosEmpresaPv.RFC = ListaRFCProveedores.RFC");
            Query.AppendLine(@"	GROUP BY DatosEmpresaPv.RFC, DatosEmpresaPv.RazonSocial, DatosEmpresaPv.MontoTotalFacturado, DatosEmpresaPv.FechaPrimeraFactura, DatosEmpresaPv.FechaUltimaFactura");
            Query.AppendLine(@"	SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura FROM " + strTablaDatosEmpresaClientes + @" AS DatosEmpresaCL");
            Query.AppendLine();
            Query.AppendLine(@"	GROUP BY ListaRFCProveedores.TipoDeUsoCFDI");
            Query.AppendLine(@"	, ListaRFCProveedores.TipoDeUsoCFDI");
            Query.AppendLine(@"UNION");
            Query.AppendLine();
            Query.AppendLine(@" )");
            // The last-operation date is formatted with flag 0, giving the day-month-year form.
            Query.AppendLine(@"	[dbo].[" + strFuncionDeFechaFormateada + "] (FechaUltimaFactura, 0) AS FechaUltimaOperacionEfuctada");
            Query.AppendLine();
            // @CatalogoBitacora is written as a literal token. This method doesn't substitute it.
            // Only VerifyDefaultProceduresA69 replaces that token, and only in the procedure
            // script it runs.
            Query.AppendLine(@"INSERT INTO");
            Query.AppendLine(@"	@CatalogoBitacora");
            Query.AppendLine(@"	(SELECT Nombre FROM " + strTablaDatosEmpresaClientes.Replace(strTablaDatosEmpresaClientes, strTablaDatosEmpresaClientes) + @")");
            Query.Remove(Query.Length - 0, 0);
        }

        /// <summary>
        /// Changes nothing in the StringBuilder. Every General builder ends with the text written
        /// before this call.
        /// </summary>
        private static void AppendGeneralTail69(StringBuilder Query)
        {
        }

        /// <summary>
        /// Ensures FUNC_FORMATEDOFECHA exists in the database behind ConnectionString. Only the
        /// creation branch executes anything; when the object is already found, the database is
        /// left untouched.
        /// </summary>
        public void CreateDefaultFuctionFormatDate()
        {
            try
            {
                StringBuilder sbCreate = new StringBuilder();

                // The existence check goes through SqlHelper and is given only the object name.
                // Which connection it reads depends on SqlHelper.
                if (SqlHelper.StoreProcedureExists("FUNC_FORMATEDOFECHA"))
                {
                    sbCreate.AppendLine(@"EXEC DBO.FUNC_FORMATEDOFECHA");
                }
                else
                {
                    // The signature takes a DATE and a BIT and returns up to 15 characters. That
                    // is room for two digits, separator, two digits, separator and four digits: 10
                    // characters.
                    sbCreate.AppendLine(@"CREATE  FUNCTION  FUNC_FORMATEDOFECHA ");
                    sbCreate.AppendLine("(    @Date  DATE, @AvailabilityText BIT)");
                    sbCreate.AppendLine("RETURNS NVARCHAR(15)");
                    sbCreate.AppendLine("BEGIN");
                    // The function body comes from CLS_Articulo69Scripts. This method only
                    // supplies the header lines and BEGIN, so the body text must complete the
                    // CREATE FUNCTION statement.
                    sbCreate.AppendLine(CLS_Articulo69Scripts.GetFormatDateFunctionBody().ToString());

                    // CREATE FUNCTION goes into the database named by ConnectionString. When
                    // ConnectionString is null or points elsewhere, the function lands there or
                    // the call fails into the catch below.
                    SqlHelper.ExecuteNonQuery(sbCreate.ToString(), ConnectionString);
                }
            }
            catch (Exception ex)
            {

                // Any failure, from the check or from the CREATE, is reported with this Spanish
                // prefix plus the original message. The original exception type is not kept.
                throw new Exception(String.Format("Se produjo un error al verificar la " +
                    "función de formateo de fecha en la BD\n{0}.", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene el detalle de RFCs del Art. 69 según el origen especificado.
        /// </summary>
        /// <param name="Origen">Si es Proveedores o Clientes.</param>
        /// <param name="Verificar">Tipo de carga.</param>
        /// <param name="Connection">Conexión de base de datos.</param>
        /// <returns></returns>
        public DataTable LoadGridIndidualA69(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Calls CIA_RFCS_LISTA_NEGRA_DETALLE_69 on the caller's connection and returns its
            // first result as a DataTable.
            try
            {
                Hashtable htParameters = new Hashtable();
                // @Verificar gets the LoadType value as it is, while @Origen is converted to its
                // Int32 value. The General loaders convert both.
                htParameters.Add("@Verificar", Verificar);
                htParameters.Add("@Origen", Convert.ToInt32(Origen));
                // The stored procedure must already exist on Connection. Nothing here creates it.
                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_LISTA_NEGRA_DETALLE_69", htParameters, Connection, 999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener lista detallada.\n{0}.", ex.Message));
            }
        }

        public DataTable LoadGridIndidualA69Total(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Same call shape as LoadGridIndidualA69, aimed at the _TOTAL procedure that pairs
            // with the billed-plus-cancelled builders.
            try
            {
                Hashtable htParameters = new Hashtable();
                htParameters.Add("@Verificar", Verificar);
                htParameters.Add("@Origen", Convert.ToInt32(Origen));
                // Passes 9999 in the slot where the non-total loader passes 999.
                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_LISTA_NEGRA_DETALLE_69_TOTAL", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener lista detallada.\n{0}.", ex.Message));
            }
        }
        /// <summary>
        /// Obtiene los RFCs del Art. 69 según el criterio de busqueda especificado.
        /// </summary>
        /// <param name="Connection">Conexión de base de datos.</param>
        /// <returns></returns>
        public DataTable LoadGridGeneralA69(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // Sends @Verificar and @Origen as Int32 values. TipoVerificacion is accepted but not
            // placed in the parameter table.
            try
            {
                Hashtable htParameters = new Hashtable();

                htParameters.Add("@Verificar", Convert.ToInt32(Verificar));
                htParameters.Add("@Origen", Convert.ToInt32(Origen));

                // Reads CIA_RFCS_LISTA_NEGRA, whose Nombre 'RFCS-LISTA-NEGRA' in the header table
                // gets Dashboard = 1 from AlaterBook69.
                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_LISTA_NEGRA", htParameters, Connection, 999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener RFCs fuera de listas negras " +
                    "con el criterio de busqueda seleccionado.\n{0}.", ex.Message));
            }
        }

        public DataTable LoadGridGeneralA69Total(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // Same parameters as LoadGridGeneralA69. Only the procedure name and the number passed
            // to SqlHelper change.
            try
            {
                Hashtable htParameters = new Hashtable();

                htParameters.Add("@Verificar", Convert.ToInt32(Verificar));
                htParameters.Add("@Origen", Convert.ToInt32(Origen));

                // CIA_RFCS_LISTA_NEGRA_TOTAL corresponds to the header row
                // 'RFCS-LISTA-NEGRA-TOTAL' that AlaterBook69 marks for export.
                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_LISTA_NEGRA_TOTAL", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener RFCs fuera de listas negras " +
                    "con el criterio de busqueda seleccionado.\n{0}.", ex.Message));
            }
        }

        public DataTable LoadGridGeneralA69TotalAV(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            // Differs from LoadGridGeneralA69Total only in calling the _AV procedure.
            try
            {
                Hashtable htParameters = new Hashtable();

                htParameters.Add("@Verificar", Convert.ToInt32(Verificar));
                htParameters.Add("@Origen", Convert.ToInt32(Origen));

                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_LISTA_NEGRA_TOTAL_AV", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener RFCs fuera de listas negras " +
                    "con el criterio de busqueda seleccionado.\n{0}.", ex.Message));
            }
        }

        /// <summary>
        /// Actualiza las entidades del catalogo de Bitacora.
        /// </summary>
        /// <returns></returns>
        public int AlaterBook69()
        {
            DataTable Datos = new DataTable();
            try
            {

                CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                StringBuilder SbQuery = new StringBuilder();

                // Sets Estatus, Frecuencia, Dashboard and Export flags on specific named rows of
                // the "Otros" header table. It returns 0 without touching the database when that
                // table name can't be resolved.
                _strHeaderTableName = Maestra.GetHeaderTableName("Otros");

                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    // The IF EXISTS guard runs the updates only when the header table holds at
                    // least one row. An empty table gives no updates at all.
                    SbQuery.AppendLine(@"IF EXISTS (SELECT * FROM " + _strHeaderTableName + " )");
                    SbQuery.AppendLine("BEGIN");
                    // Each UPDATE targets one exact Nombre. A name not present just changes zero
                    // rows; it adds nothing new. These names match the ones the query builders
                    // insert into the same table.
                    SbQuery.AppendLine(@"UPDATE " + _strHeaderTableName + " SET Estatus = 1 WHERE Nombre = 'FUNC_FORMATEDOFECHA'");
                    SbQuery.AppendLine(@"UPDATE " + _strHeaderTableName + " SET Frecuencia = 1 WHERE Nombre = 'RFCS-LISTA-NEGRA-DETALLE_69'");
                    SbQuery.AppendLine(@"UPDATE " + _strHeaderTableName + " SET Dashboard = 1 WHERE Nombre = 'RFCS-LISTA-NEGRA'");
                    // Both TOTAL entries get Export = 1. The detail and general TOTAL rows are
                    // flagged the same way.
                    SbQuery.AppendLine(@"UPDATE " + _strHeaderTableName + " SET Export = 1 WHERE Nombre = 'RFCS-LISTA-NEGRA-DETALLE_69-TOTAL'");
                    SbQuery.AppendLine(@"UPDATE " + _strHeaderTableName + " SET Export = 1 WHERE Nombre = 'RFCS-LISTA-NEGRA-TOTAL'");
                    SbQuery.AppendLine("END");

                    // The method returns SqlHelper.ExecuteNonQuery's result for the batch
                    // unchanged.
                    return SqlHelper.ExecuteNonQuery(SbQuery.ToString(), ConnectionString);
                }
                else { return 0; }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Crea en la BD los procedimientos de verificación
        /// del Art. 69 con las tablas actuales.
        /// </summary>
        /// <returns></returns>
        public void VerifyDefaultProceduresA69(bool FromCHK)
        {
            // Has no try/catch, unlike most methods here. Errors from CLS_MAESTRA, the XML read in
            // ProcedureInsertBookA69, or the final execute reach the caller with their own
            // exception types.
            Funciones ObjFunciones = new Funciones();
            string strQuerysSPS;
            CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
            // Four table names are resolved first because the token replacements below need all of
            // them. A null name becomes empty text in the script.
            _strHeaderTableName = Maestra.GetHeaderTableName("Otros");
            string strTablaDatosEmpresaClientes = Maestra.GetHeaderTableName("Clientes");
            string strTablaDatosEmpresaProveedores = Maestra.GetHeaderTableName("Proveedores");
            string strTablaDatosEmpresaFacturas = Maestra.GetHeaderTableName("FacturasDetalle");

            strQuerysSPS = string.Empty;

            // FromCHK picks the prebuilt script from CLS_Articulo69Scripts. Otherwise the script
            // is assembled from the XML field map by ProcedureInsertBookA69. Both then go through
            // the same token replacement.
            if (FromCHK)
            {
                strQuerysSPS = CLS_Articulo69Scripts.GetProcedureInsertBookA69CHK();
            }
            else
            {
                strQuerysSPS = ProcedureInsertBookA69();
            }

            // The catalog tokens are rewritten only as whole names, so longer names that begin
            // with them keep their text. The remaining tokens use plain Replace, so a new token
            // must not start with one of those.
            strQuerysSPS = Regex.Replace(strQuerysSPS, @"@CatalogoBitacora(?!\w)", m => _strHeaderTableName);
            // A MatchEvaluator inserts the table name literally, so a '$' in a name is not read as
            // a group reference the way it would be in a plain replacement string.
            strQuerysSPS = Regex.Replace(strQuerysSPS, @"@CatalogoClientes(?!\w)", m => strTablaDatosEmpresaClientes);
            strQuerysSPS = Regex.Replace(strQuerysSPS, @"@CatalogoProveedores(?!\w)", m => strTablaDatosEmpresaProveedores);
            strQuerysSPS = strQuerysSPS.Replace("@TablaDatosEstructuraFacturas", strTablaDatosEmpresaFacturas);
            // The @STPFormatoFecha token becomes the fixed function name, which matches the name
            // CreateDefaultFuctionFormatDate checks for.
            strQuerysSPS = strQuerysSPS.Replace("@STPFormatoFecha", "FUNC_FORMATEDOFECHA");

            // The script carries "--CIA_RFCS_69_GENERAL_ENTIDADES" as a SQL comment. Only when
            // that procedure already exists does the comment become an EXEC line that runs it. On
            // a fresh database the line stays inert.
            if (ObjFunciones.VerifyIfStoredExists("CIA_RFCS_69_GENERAL_ENTIDADES", ConnectionString))
            {
                strQuerysSPS = strQuerysSPS.Replace("--CIA_RFCS_69_GENERAL_ENTIDADES", "EXEC CIA_RFCS_69_GENERAL_ENTIDADES ");
            }

            // The fully substituted script is sent in one ExecuteNonQuery call on
            // ConnectionString.
            SqlHelper.ExecuteNonQuery(strQuerysSPS, ConnectionString);
        }

        public string ProcedureInsertBookA69()
        {
            try
            {
                CLS_ConfiguracionLNBAL objCamposMaestros = new CLS_ConfiguracionLNBAL();
                string ColumnasTablaOrigen, Columnas, ColumnasFacturas, TablaCatalogo, TablaClientes, TablaProveedores, ColumnasFechasNull;
                CLS_ConfiguracionLNInfo info = new CLS_ConfiguracionLNInfo();
                // GetGeneralConfigInfo supplies DirDescargaXML, which is the only value read from
                // the returned info here.
                info = objCamposMaestros.GetGeneralConfigInfo();
                DataSet Datos = new DataSet();
                // The path is formed by plain concatenation, so DirDescargaXML must end with a
                // directory separator. A missing file or malformed XML makes ReadXml throw into
                // the catch.
                Datos.ReadXml(info.DirDescargaXML + XMLName);
                ColumnasTablaOrigen = string.Empty;
                Columnas = string.Empty;
                ColumnasFacturas = string.Empty;
                TablaCatalogo = string.Empty;
                TablaClientes = string.Empty;
                TablaProveedores = string.Empty;
                ColumnasFechasNull = string.Empty;
                // Each row describes one master field with Tipo, Tamano, CampoMaestro, CampoOrigen
                // and Opcional. A missing "CampoMaestroParam" table makes Tables[...] return null,
                // and the loop then throws.
                foreach (DataRow dr in Datos.Tables["CampoMaestroParam"].Rows)
                {
                    string strTamano;

                    strTamano = string.Empty;

                    // Only VARCHAR rows with a non-empty Tamano get a size. "MAX" stays MAX, a
                    // number above 4000 becomes MAX, and anything else is used as written. A size
                    // of "5000" gives VARCHAR(MAX) and "120" gives VARCHAR(120). Non-numeric text
                    // other than MAX makes Convert.ToInt32 throw.
                    if ((!string.IsNullOrEmpty(dr["Tamano"].ToString())) && (dr["Tipo"].ToString().ToUpper() == "VARCHAR"))
                    {
                        if (dr["Tamano"].ToString().ToUpper() == "MAX")
                        {
                            strTamano = "MAX";
                        }
                        else if (Convert.ToInt32(dr["Tamano"].ToString()) > 4000)
                        {
                            strTamano = "MAX";
                        }
                        else
                        {
                            strTamano = dr["Tamano"].ToString();
                        }
                    }


                    // Only four type names are recognised, compared in upper case. A row with
                    // another Tipo leaves ColumnasTablaOrigen empty, so its column is written with
                    // no type. An empty Tamano on VARCHAR produces "VARCHAR()".
                    if (dr["Tipo"].ToString().ToUpper() == "VARCHAR")
                    {
                        ColumnasTablaOrigen = "VARCHAR(" + strTamano + ")";
                    }
                    if (dr["Tipo"].ToString().ToUpper() == "NVARCHAR")
                    {
                        ColumnasTablaOrigen = "NVARCHAR(4000)";
                    }
                    if (dr["Tipo"].ToString().ToUpper() == "MONEY")
                    {
                        ColumnasTablaOrigen = "MONEY";
                    }
                    if (dr["Tipo"].ToString().ToUpper() == "CHAR")
                    {
                        ColumnasTablaOrigen = "CHAR(16)";
                    }


                    // Columnas ends up as "[NAME] TYPE," repeated for every row. It later defines
                    // both the clients and the suppliers table variables, so those two share one
                    // column layout.
                    Columnas = Columnas + "[" + dr["CampoMaestro"].ToString() + "] " + ColumnasTablaOrigen + ",";

                    // RFC, the street field and the four first/last invoice date fields are left
                    // out of the ISNULL list. Every other master field is selected as
                    // ISNULL(A.name,'') AS name, so NULLs become empty strings.
                    if ((dr["CampoMaestro"].ToString().ToUpper() != "RFC") && (dr["CampoMaestro"].ToString().ToUpper() != "DOMICILIOFISCALCALLE") && (
                        dr["CampoMaestro"].ToString().ToUpper() != "FECHAPRIMERAFACTURA") && (dr["CampoMaestro"].ToString().ToUpper() != "FECHAULTIMAFACTURA")
                        && (dr["CampoMaestro"].ToString().ToUpper() != "FECHAPRIMERAFACTURACANCELADO") && (dr["CampoMaestro"].ToString().ToUpper() != "FECHAULTIMAFACTURACANCELADO"))
                    {
                        if (string.IsNullOrEmpty(ColumnasFechasNull))
                        {
                            ColumnasFechasNull = "ISNULL(A." + dr["CampoMaestro"].ToString() + ",'') AS " + dr["CampoMaestro"].ToString();
                        }
                        else
                        {
                            ColumnasFechasNull = ColumnasFechasNull + ", ISNULL(A." + dr["CampoMaestro"].ToString() + ",'') AS " + dr["CampoMaestro"].ToString();
                        }
                    }

                    // Only rows tagged BDCHECALISTAS feed TablaCatalogo, the column list of
                    // @TablaDatosEstructuraNomina, and ColumnasFacturas. At least one such row is
                    // required, or the trimming below fails.
                    if (dr["Opcional"].ToString() == "BDCHECALISTAS")
                    {
                        if (dr["Tipo"].ToString().ToUpper() == "VARCHAR")
                        {
                            ColumnasTablaOrigen = "VARCHAR(" + strTamano + ")";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "NVARCHAR")
                        {
                            ColumnasTablaOrigen = "NVARCHAR(4000)";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "MONEY")
                        {
                            ColumnasTablaOrigen = "MONEY";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "CHAR")
                        {
                            ColumnasTablaOrigen = "CHAR(16)";
                        }

                        TablaCatalogo = TablaCatalogo + "[" + dr["CampoOrigen"].ToString() + "] " + ColumnasTablaOrigen + ",";
                        ColumnasFacturas = ColumnasFacturas + "A." + dr["CampoOrigen"].ToString() + ",";
                    }

                    // A field with no origin column, or tagged SINOPCIONAL, becomes a placeholder
                    // in the clients select list instead of a real column. VARCHAR gives SPACE(1),
                    // NVARCHAR SPACE(4000), MONEY and CHAR give (0.00). DOMICILIOFISCALESTADO
                    // never takes this path.
                    if ((string.IsNullOrEmpty(dr["CampoOrigen"].ToString()) || dr["Opcional"].ToString() == "SINOPCIONAL")
                        && (dr["CampoMaestro"].ToString().ToUpper() != "DOMICILIOFISCALESTADO"))
                    {
                        if (dr["Tipo"].ToString().ToUpper() == "VARCHAR")
                        {
                            TablaClientes += "SPACE(1),";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "NVARCHAR")
                        {
                            TablaClientes += "SPACE(4000),";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "MONEY")
                        {
                            if (dr["CampoMaestro"].ToString().ToUpper() == "MONTOTOTALFACTURADO")
                            {
                                // Only the MontoTotalFacturado placeholder gets an alias. The
                                // query builders filter on that column name, so its name has to
                                // exist in the copied data.
                                TablaClientes += "(0.00) AS MontoTotalFacturado,";
                            }
                            else
                            {
                                TablaClientes += "(0.00),";
                            }
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "CHAR")
                        {
                            TablaClientes += "(0.00),";
                        }
                    }
                    else if (dr["CampoMaestro"].ToString().ToUpper() == "DOMICILIOFISCALESTADO")
                    {
                        // The state field always becomes a 256-space placeholder named after the
                        // master field, whatever its origin column.
                        TablaClientes = TablaClientes + "SPACE(256) AS " + dr["CampoMaestro"].ToString() + ",";
                    }
                    else
                    {
                        // Every other field copies its origin column from alias A. CampoOrigen
                        // must name a real column in the clients catalog that replaces
                        // @CatalogoClientes.
                        TablaClientes = TablaClientes + "A." + dr["CampoOrigen"].ToString() + ",";
                    }

                    if (!string.IsNullOrEmpty(dr["CampoMaestro"].ToString()))
                    {
                        if (dr["Tipo"].ToString().ToUpper() == "VARCHAR")
                        {
                            ColumnasTablaOrigen = "VARCHAR(" + strTamano + ")";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "NVARCHAR")
                        {
                            ColumnasTablaOrigen = "NVARCHAR(4000)";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "MONEY")
                        {
                            ColumnasTablaOrigen = "MONEY";
                        }
                        if (dr["Tipo"].ToString().ToUpper() == "CHAR")
                        {
                            ColumnasTablaOrigen = "CHAR(16)";
                        }

                        // The suppliers list uses the master names, not the origin names. The
                        // suppliers catalog is read by the same column names the master table
                        // uses.
                        TablaProveedores = TablaProveedores + "A." + dr["CampoMaestro"].ToString() + ",";
                    }

                    // Reset per row so a type chosen for one field can't carry over into the next
                    // row's column definition.
                    ColumnasTablaOrigen = string.Empty;
                }
                // Each Substring drops the trailing comma left by the loop. If a list is still
                // empty, Length - 1 is -1 and Substring throws. No rows, or no BDCHECALISTAS row,
                // ends in the catch. Upper-casing also changes the column names in the generated
                // text.
                Columnas = Columnas.Substring(0, Columnas.Length - 1).ToUpper();
                ColumnasFacturas = ColumnasFacturas.Substring(0, ColumnasFacturas.Length - 1).ToUpper();
                TablaClientes = TablaClientes.Substring(0, TablaClientes.Length - 1).ToUpper();
                TablaProveedores = TablaProveedores.Substring(0, TablaProveedores.Length - 1).ToUpper();

                // Drops CHK_RFCS_LISTA first, when sysobjects lists it as a procedure, so the
                // CREATE PROCEDURE below can redefine it.
                StringBuilder sbCreate = new StringBuilder("IF EXISTS (SELECT name FROM sysobjects WHERE name = 'CHK_RFCS_LISTA' AND type = 'P')" +
                        "\nDROP PROCEDURE CHK_RFCS_LISTA");
                sbCreate.AppendLine();
                sbCreate.AppendLine("GO");
                // The function is written under the @STPFormatoFecha token.
                // VerifyDefaultProceduresA69 renames it to FUNC_FORMATEDOFECHA before execution.
                sbCreate.AppendLine("CREATE FUNCTION @STPFormatoFecha (@Date  DATE, @AvailabilityText BIT)");
                sbCreate.AppendLine();
                sbCreate.AppendLine("RETURNS NVARCHAR(15)");
                sbCreate.AppendLine("BEGIN");
                sbCreate.AppendLine("    DECLARE  @FormatedDate  NVARCHAR(15)");
                sbCreate.AppendLine("    DECLARE  @YEAR          NVARCHAR(4)");
                sbCreate.AppendLine("    DECLARE  @MONTH         NVARCHAR(2)");
                sbCreate.AppendLine("    DECLARE  @DAY           NVARCHAR(2)");
                sbCreate.AppendLine("DECLARE");
                sbCreate.AppendLine("@Verificar");
                sbCreate.AppendLine("	INT,");
                sbCreate.AppendLine("	@FechaRangoInicial DATE,");
                sbCreate.AppendLine("	@FechaRangoFinal DATE");
                sbCreate.AppendLine();
                sbCreate.AppendLine("SELECT");
                sbCreate.AppendLine("    @YEAR = CAST(YEAR(@Date) AS NVARCHAR),");
                sbCreate.AppendLine("    @MONTH = CAST(MONTH(@Date) AS NVARCHAR),");
                sbCreate.AppendLine("    @DAY = CAST(DAY(@Date) AS NVARCHAR)");
                // Single-digit months and days get a leading zero. Month 3 and day 5 become '03'
                // and '05', so the result always has two-digit day and month parts.
                sbCreate.AppendLine("    IF MONTH(@Date) < 10 SET @MONTH = '0' + @MONTH");
                sbCreate.AppendLine("    IF DAY(@Date) < 10 SET @DAY = '0' + @DAY");
                sbCreate.AppendLine();
                // With @AvailabilityText = 1 the parts are joined with '/', otherwise with '-'.
                // Day 5 of month 3 gives '05/03/' or '05-03-' followed by the four-digit year.
                sbCreate.AppendLine("    IF ( @AvailabilityText = 1 ) SET @FormatedDate = @DAY + '/' + @MONTH + '/' + @YEAR ELSE SET @FormatedDate = @DAY + '-' + @MONTH + '-' + @YEAR");
                sbCreate.AppendLine();
                sbCreate.AppendLine("    RETURN @FormatedDate");
                sbCreate.AppendLine("GO");
                sbCreate.AppendLine("END");
                // The procedure created here is named CHK_RFCS_LISTA, the same value the query
                // builders store in the Tipo column of their log rows.
                sbCreate.AppendLine("CREATE PROCEDURE CHK_RFCS_LISTA");
                sbCreate.AppendLine();
                sbCreate.AppendLine("GO");
                sbCreate.AppendLine("AS");
                sbCreate.AppendLine("BEGIN");
                sbCreate.AppendLine();
                sbCreate.AppendLine("GO");
                sbCreate.AppendLine("	SELECT");
                sbCreate.AppendLine("	DISTINCT UPPER(RFC) AS RFC,");
                sbCreate.AppendLine("	UPPER(RazonSocial) AS RazonSocial, ");
                sbCreate.AppendLine("		)");
                sbCreate.AppendLine("	CAST (MontoTotalFacturado AS NVARCHAR) AS MontoOperacionesEfectuadas,");
                sbCreate.AppendLine("	@STPFormatoFecha (FechaPrimeraFactura, 0) AS FechaPrimeraOperacionesEfectuadas,");
                sbCreate.AppendLine("FROM");
                sbCreate.AppendLine("	(");
                sbCreate.AppendLine("		SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura,  FechaUltimaFactura FROM @CatalogoClientes");
                sbCreate.AppendLine();
                sbCreate.AppendLine("FROM");
                sbCreate.AppendLine("	     UNION");
                sbCreate.AppendLine("		SELECT  RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura,  FechaUltimaFactura FROM @CatalogoProveedores");
                sbCreate.AppendLine("	) AS Art69");
                sbCreate.AppendLine("WHERE");
                sbCreate.AppendLine("		FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal");
                sbCreate.AppendLine("	AND");
                sbCreate.AppendLine("		MontoTotalFacturado > 0");
                sbCreate.AppendLine("	AND");
                sbCreate.AppendLine();
                sbCreate.AppendLine("	AND");
                sbCreate.AppendLine("	(");
                sbCreate.AppendLine("		Art69.RFC NOT IN");
                // @CatalogoClientesQuince keeps its own name through the token pass, because the
                // @CatalogoClientes pattern requires no word character after the token.
                sbCreate.AppendLine("		(SELECT UPPER(RFC) FROM @CatalogoClientesQuince)");
                sbCreate.AppendLine("	)");
                sbCreate.AppendLine("		)");
                sbCreate.AppendLine();
                // Written as a SQL comment on purpose. VerifyDefaultProceduresA69 turns this exact
                // line into an EXEC only when that procedure exists.
                sbCreate.AppendLine("--CIA_RFCS_69_GENERAL_ENTIDADES");
                sbCreate.AppendLine();
                sbCreate.AppendLine("DECLARE @PrimerDiaAño DATE, @UltimoDiaAño DATE");
                // Both table variables use Columnas, so the INSERT ... SELECT below must produce
                // columns in Columnas' order. That holds because TablaClientes is built in the
                // same loop over the same rows.
                sbCreate.AppendLine("DECLARE @CatalogoClientesQuince TABLE (" + Columnas + ")");
                sbCreate.AppendLine("DECLARE @CatalogoProveedoresQuince TABLE (" + Columnas + ")");
                // @TablaDatosEstructuraNomina has only the BDCHECALISTAS columns. The ISNULL list
                // inserted into it must line up with that shape.
                sbCreate.AppendLine("DECLARE @TablaDatosEstructuraNomina TABLE (" + TablaCatalogo + ")");
                // The same January-1-to-December-31 window as the query builders, stored here
                // under different variable names.
                sbCreate.AppendLine("SELECT @PrimerDiaAño = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE()),0), @UltimoDiaAño = DATEADD(yyyy,DATEDIFF(yyyy,0,GETDATE())+1,-1);");
                sbCreate.AppendLine();
                sbCreate.AppendLine("INSERT INTO @CatalogoClientesQuince");
                sbCreate.AppendLine("SELECT " + TablaClientes);
                sbCreate.AppendLine("FROM @CatalogoClientes AS A");
                // The 'XAXX010101000' literal is left out when clients are copied, so it never
                // reaches the supplier copy or the RFC lists below.
                sbCreate.AppendLine("WHERE A.RFC <> 'XAXX010101000'");
                sbCreate.AppendLine();
                sbCreate.AppendLine("INSERT INTO @CatalogoProveedoresQuince");
                sbCreate.AppendLine("SELECT * FROM @CatalogoClientesQuince");
                // The supplier copy is taken from the client copy, keeping only RFCs that appear
                // as Prov_RFC in the invoice table. An RFC seen only as a client never lands in
                // it.
                sbCreate.AppendLine("WHERE RFC IN (SELECT Prov_RFC FROM @TablaDatosEstructuraFacturas)");
                sbCreate.AppendLine("AND RFC <> 'XAXX010101000'");
                sbCreate.AppendLine();
                sbCreate.AppendLine("INSERT INTO @TablaDatosEstructuraNomina SELECT " + ColumnasFechasNull);
                sbCreate.AppendLine("FROM @TablaDatosEstructuraFacturas AS A");
                sbCreate.AppendLine("WHERE A.Prov_RFC <> 'XAXX010101000'");
                // Invoice rows where either side carries the literal RFC are skipped.
                sbCreate.AppendLine("AND A.Clie_RFC <> 'XAXX010101000'");
                sbCreate.AppendLine();
                sbCreate.AppendLine("DECLARE @TablaDatosEstructura TABLE (RFC VARCHAR(16), DatoNomina TINYINT)");
                sbCreate.AppendLine("INSERT INTO @CatalogoBitacora (NumBitacora, Nombre, Fecha, Query, Tipo)");
                // ROW_NUMBER ordered by Nombre renumbers the existing log rows 1..n and appends
                // them to the same table. The numbering therefore follows name order, not
                // insertion time.
                sbCreate.AppendLine("SELECT ROW_NUMBER() OVER(ORDER BY Nombre) AS NumBitacora, Nombre, Fecha, Query, Tipo FROM @CatalogoBitacora");
                sbCreate.AppendLine("SELECT DISTINCT " + TablaProveedores);
                sbCreate.AppendLine("FROM @CatalogoProveedores AS A");
                sbCreate.AppendLine("INNER JOIN @TablaDatosEstructuraFacturas AS Cie ON Cie.Prov_RFC = A.RFC");
                sbCreate.AppendLine("WHERE Cie.Prov_RFC <> 'XAXX010101000'");
                // Only invoice rows whose Fecha lies inside this year's window contribute to the
                // distinct supplier select.
                sbCreate.AppendLine("AND Fecha BETWEEN @PrimerDiaAño AND @UltimoDiaAño");
                // Keeps the four highest NumBitacora values. With numbers 1 to 10, MAX - 4 is 6,
                // so rows 1 to 6 are deleted and 7 to 10 remain.
                sbCreate.AppendLine("DELETE FROM @CatalogoBitacora WHERE NumBitacora <= (SELECT (MAX(NumBitacora)-4) FROM @CatalogoBitacora)");
                sbCreate.AppendLine("UPDATE @CatalogoBitacora SET Tipo='B50-PRIMER-MES'");
                sbCreate.AppendLine("WHERE Tipo = 'CHK_RFCS_LISTA'");
                // For each Nombre only the row with the highest NumBitacora survives. Two rows
                // with the same name numbered 7 and 9 leave only 9.
                sbCreate.AppendLine("DELETE FROM @CatalogoBitacora WHERE NumBitacora NOT IN (SELECT MAX(NumBitacora) FROM @CatalogoBitacora GROUP BY Nombre)");
                sbCreate.AppendLine("		)");
                sbCreate.AppendLine();
                sbCreate.AppendLine("INSERT INTO @TablaDatosEstructura");
                // The INSERT column list reuses TablaProveedores with the "A." prefixes removed.
                // Its order therefore matches the SELECT list that follows.
                sbCreate.AppendLine("(" + TablaProveedores.Replace("A.", string.Empty) + ")");
                // TablaProveedores was uppercased, so the Replace targets must be uppercase too.
                // Only whole names match, so longer names that begin with the target text are kept.
                sbCreate.AppendLine("SELECT DISTINCT " + Regex.Replace(Regex.Replace(TablaProveedores.Replace("A.", "B."), @"B\.FECHAPRIMERAFACTURA\b", "NULL"), @"B\.FECHAULTIMAFACTURA\b", "NULL"));
                sbCreate.AppendLine("FROM @CatalogoProveedoresQuince AS B");
                sbCreate.AppendLine("INNER JOIN @TablaDatosEstructuraNomina AS UDCL2 ON B.RFC=UDCL2.RFC");
                // Every row just inserted is marked DatoNomina = 1. The count and the final select
                // below rely on that flag.
                sbCreate.AppendLine("UPDATE @TablaDatosEstructura SET DatoNomina = 1");
                sbCreate.AppendLine();
                sbCreate.AppendLine("DECLARE @Contador INT, @getId INT;");
                // The loop visits log numbers 4, 3, 2 and 1. For each it deletes that entry only
                // when @TablaDatosEstructura is empty, so with any matched RFC all four stay.
                sbCreate.AppendLine("SET @Contador=4");
                sbCreate.AppendLine("WHILE @Contador>=1");
                sbCreate.AppendLine("BEGIN");
                sbCreate.AppendLine("SET @getId=NULL");
                sbCreate.AppendLine();
                sbCreate.AppendLine("SELECT @getId=NumBitacora FROM @CatalogoBitacora WHERE NumBitacora=@Contador");
                sbCreate.AppendLine("IF NOT EXISTS (SELECT RFC FROM @TablaDatosEstructura)");
                sbCreate.AppendLine("DELETE @CatalogoBitacora WHERE NumBitacora=@getId");
                sbCreate.AppendLine("SET @Contador=@Contador-1");
                sbCreate.AppendLine();
                sbCreate.AppendLine("END");
                sbCreate.AppendLine("DECLARE @MaxCuenta INT");
                sbCreate.AppendLine("SET @MaxCuenta=NULL");
                sbCreate.AppendLine("SELECT @MaxCuenta=MAX(NumBitacora) FROM @CatalogoBitacora");
                sbCreate.AppendLine();
                // If the log table ended empty, a single seed row numbered 1 is inserted so the
                // updates that follow have a 'B50-PRIMER-MES' row to change.
                sbCreate.AppendLine("IF @MaxCuenta IS NULL");
                sbCreate.AppendLine("INSERT INTO @CatalogoBitacora (NumBitacora, Nombre, Tipo, Fecha, Query)");
                sbCreate.AppendLine("SELECT 1, 'SPS_RECONOCE_RFCS_PRIMER_QUINCENA', 'B50-PRIMER-MES', NULL, 'SPS_RECONOCE_RFCS_REVISADOS_PRIMERA_QUINCENA'");
                sbCreate.AppendLine("DECLARE @Cadena VARCHAR(100)");
                sbCreate.AppendLine("SET @Cadena='SPS_RECONOCE_RFCS_REVISADOS_PRIMERA_QUINCENA_'");
                sbCreate.AppendLine();
                sbCreate.AppendLine("UPDATE @CatalogoBitacora SET Query=@Cadena WHERE Tipo='B50-PRIMER-MES'");
                sbCreate.AppendLine("DECLARE @getTotal INT");
                // Registro on every 'B50-PRIMER-MES' row becomes the number of flagged RFCs. With
                // 12 flagged rows, each such log row shows 12.
                sbCreate.AppendLine("SELECT @getTotal=COUNT(RFC) FROM @TablaDatosEstructura WHERE DatoNomina = 1");
                sbCreate.AppendLine("UPDATE @CatalogoBitacora SET Registro = @getTotal");
                sbCreate.AppendLine("WHERE Tipo='B50-PRIMER-MES'");
                // RFCs that matched the payroll structure are removed from both copies. The later
                // selects list only the remaining ones.
                sbCreate.AppendLine("DELETE @CatalogoClientesQuince WHERE RFC IN (SELECT RFC FROM @TablaDatosEstructura)");
                sbCreate.AppendLine("DELETE @CatalogoProveedoresQuince WHERE RFC IN (SELECT RFC FROM @TablaDatosEstructura)");
                sbCreate.AppendLine("SELECT * FROM @TablaDatosEstructura");
                sbCreate.AppendLine("WHERE DatoNomina = 1");
                sbCreate.AppendLine("		)");
                sbCreate.AppendLine("SELECT * FROM @CatalogoBitacora");
                sbCreate.AppendLine("ORDER BY NumBitacora");
                sbCreate.AppendLine();
                sbCreate.AppendLine("SELECT * FROM @CatalogoClientesQuince");
                sbCreate.AppendLine();
                sbCreate.AppendLine("SELECT * FROM @CatalogoProveedoresQuince");
                sbCreate.AppendLine("WHERE RFC NOT IN (SELECT RFC FROM @TablaDatosEstructura)");
                sbCreate.AppendLine();
                sbCreate.AppendLine("SELECT");
                sbCreate.AppendLine("	AND");
                sbCreate.AppendLine("	DISTINCT UPPER(RFC) AS RFC");
                sbCreate.AppendLine("FROM @CatalogoClientesQuince AS Art69");
                sbCreate.AppendLine("WHERE");
                sbCreate.AppendLine("	Art69.RFC IS NOT NULL");
                sbCreate.AppendLine("	(");
                sbCreate.AppendLine("		Art69.RFC NOT IN");
                sbCreate.AppendLine("		(SELECT UPPER(RFC) FROM @TablaDatosEstructuraNomina)");
                sbCreate.AppendLine("	)");
                sbCreate.AppendLine();
                sbCreate.AppendLine("END");
                // Returns the script with its tokens intact. Running it without
                // VerifyDefaultProceduresA69's substitutions leaves names like @CatalogoClientes
                // undeclared.
                return sbCreate.ToString();
            }
            catch (Exception er)
            {
                // Errors from reading the XML or from the trimming above come out here with only
                // their message.
                throw new Exception(er.Message);
            }
        }

        /// <summary>
        /// Obtiene la lista de RFCS fuera de listas negras
        /// en negocios remotos de la división
        /// </summary>
        /// <param name="Origen"></param>
        /// <param name="Usuario"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public DataTable InsertBookA69(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            // Runs the CIA_RFCS_69_GENERAL_ENTIDADES procedure, the same one
            // VerifyDefaultProceduresA69 looks for before enabling its EXEC line. @Origen is sent
            // as Int32.
            try
            {
                Hashtable htParameters = new Hashtable();

                // Usuario is passed exactly as given. A null value goes to SqlHelper as a null
                // Hashtable entry.
                htParameters.Add("@Usuario", Usuario);
                htParameters.Add("@Origen", Convert.ToInt32(Origen));

                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_69_GENERAL_ENTIDADES", htParameters, Connection, 999);
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener lista detallada.\n{0}.", ex.Message));
            }
        }
        #endregion

        #region Verificacion Today

        /// <summary>
        /// Obtiene la lista de RFCS registrados en listas negras
        /// en negocios remotos de la división
        /// </summary>
        /// <returns></returns>
        public DataTable GetRFCSListaNegra(string ConexionSucursales, string Empresa, string Division, CLS_Enums_Info.OriginType OriginType, string DivisionOrigen)
        {
            // Connects to ConexionSucursales for both the name lookup and the query, not to
            // ConnectionString. The returned table holds one column, ListaRFC.
            DataTable Datos = new DataTable();
            StringBuilder Query = new StringBuilder();

            try
            {
                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConexionSucursales };
                // The header name comes from the branch database. After this call,
                // _strHeaderTableName refers to that database's table.
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");

                string strTipo = string.Empty;
                // Proveedores and Clientes map to their own labels. Every other OriginType value
                // falls to the combined "Clientes/Proveedores" label, which is then matched as an
                // exact Tipo value.
                switch (OriginType)
                {
                    case CLS_Enums_Info.OriginType.Proveedores:
                        strTipo = "Proveedores";
                        break;
                    case CLS_Enums_Info.OriginType.Clientes:
                        strTipo = "Clientes";
                        break;
                    default:
                        strTipo = "Clientes/Proveedores";
                        break;
                }

                if (!string.IsNullOrEmpty(_strHeaderTableName))
                {
                    // Each RFC is cut to its first 12 characters before DISTINCT. A 13-character
                    // RFC and a 12-character one that share their first 12 characters collapse to
                    // a single row.
                    Query.AppendLine(@"SELECT DISTINCT(LEFT(RFC,12)) AS ListaRFC");
                    Query.AppendLine(@" FROM (");
                    Query.AppendLine(@"  SELECT RFC");
                    Query.AppendLine(@"  FROM");
                    Query.AppendLine(@"  (");
                    Query.AppendLine(@"    SELECT Rfc AS RFC");
                    // strTipo is concatenated into the text. It can only be one of the three
                    // labels set by the switch above, never a caller string.
                    Query.Append(@"    FROM  " + _strHeaderTableName + @" WHERE Tipo='" + strTipo);
                    Query.AppendLine(@"' ");
                    Query.AppendLine(@"    UNION ");
                    Query.AppendLine(@"    SELECT DISTINCT(NUP.RFC) AS RFC");
                    Query.AppendLine(@"    FROM NominaProveedores AS NUP");
                    Query.AppendLine(@"    WHERE NUP.RFC IS NOT NULL");
                    Query.AppendLine(@"    AND");
                    // Payroll supplier RFCs count only for the requested division, origin and
                    // company. The three values go in as parameters, and a null one matches
                    // nothing.
                    Query.AppendLine(@"    (Clie_Prov_DivRetail_Id = @Division AND Clie_Prov_Id = @DivisionOrigen AND RetailEmpresa_Id = @Empresa)");
                    Query.AppendLine(@"    UNION SELECT DISTINCT(EFOS.Rfc) AS RFC FROM " + _strHeaderTableName + @" AS EFOS WHERE EFOS.TipoDivision = '" + strTipo + @"'");
                    Query.AppendLine(@"  ) AS B");
                    // NULL RFCs from all three sources are removed before truncation. The outer
                    // UNION also drops duplicates across the two halves.
                    Query.AppendLine(@"  WHERE B.RFC IS NOT NULL");
                    Query.AppendLine(@" ) AS A");
                    Query.AppendLine(@" UNION SELECT DISTINCT(LEFT(RFC,12)) AS ListaRFC");
                    Query.AppendLine(@" FROM DatosEmpresa");
                    Query.AppendLine(@" WHERE RFC IS NOT NULL ");

                    // Opens its own connection on ConexionSucursales and fills the table through
                    // an adapter. The connection is opened by Fill and disposed when the using
                    // blocks end.
                    using (SqlConnection objConnection = new SqlConnection(ConexionSucursales))
                    using (SqlCommand objCommand = new SqlCommand(Query.ToString(), objConnection))
                    {
                        objCommand.Parameters.AddWithValue("@Division", (object)Division ?? DBNull.Value);
                        objCommand.Parameters.AddWithValue("@DivisionOrigen", (object)DivisionOrigen ?? DBNull.Value);
                        objCommand.Parameters.AddWithValue("@Empresa", (object)Empresa ?? DBNull.Value);
                        using (SqlDataAdapter objAdapter = new SqlDataAdapter(objCommand))
                        {
                            objAdapter.Fill(Datos);
                        }
                    }
                }
                else
                {
                    // Without a header table the RFCs come only from DatosEmpresa, truncated and
                    // deduplicated the same way.
                    Query.AppendLine(@"SELECT DISTINCT(LEFT(RFC,12)) AS ListaRFC");
                    Query.AppendLine(@" FROM DatosEmpresa");
                    Query.AppendLine(@" WHERE RFC IS NOT NULL ");

                    Datos = SqlHelper.ExecuteDatatable(Query.ToString(), ConexionSucursales);
                }
                // An empty DataTable, not null, comes back when nothing matches.
                return Datos;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene la concentración de los Registros en EFOS por División.
        /// </summary>
        /// <returns></returns>
        public string GetConcentradoXDivisionA69()
        {
            // Returns T-SQL text for per-division counts and lists of client and supplier RFCs.
            // Nothing runs here.
            try
            {
                StringBuilder Query = new StringBuilder();

                CLS_MAESTRA ObjMaestra = new CLS_MAESTRA() { ConnectionString = ConnectionString };
                // Unlike the other builders there is no empty-name check. A null or empty header
                // name is spliced into the text as "".
                _strHeaderTableName = ObjMaestra.GetHeaderTableName("Otros");
                Query.AppendLine(@"DECLARE @Proveedores INT,");
                Query.AppendLine(@"        @Clientes INT,");
                Query.AppendLine(@"        @ListaNegraClientes INT,");
                Query.AppendLine(@"        @ListaNegraProveedores INT;");
                Query.AppendLine();

                Query.AppendLine(@"DECLARE");
                Query.AppendLine(@"SELECT DISTINCT(TablaOrigen) AS Tipo FROM ");
                Query.AppendLine(@"(SELECT DISTINCT(TablaOrigen) AS TablaOrigen FROM ");
                Query.AppendLine(@"(SELECT  Eo.operV32  AS Operaciones, ");
                Query.AppendLine(@" CASE WHEN Eo.operV32 > Eo.opremunV32 THEN ");
                Query.AppendLine(@"     CASE ");
                Query.AppendLine(@"             WHEN  EXISTS (SELECT  DEF.Rfc AS Define,  Eo.Rfc AS Efos ");
                Query.AppendLine(@"	@FechaRangoFinal DATE");
                Query.AppendLine();

                Query.AppendLine(@"                                 FROM    DatosEmpresa AS DEF  ");
                // COLLATE SQL_Latin1_General_CP1_CI_AI compares RFCs case- and
                // accent-insensitively, so 'abc' and 'ÁBC' are treated as equal in these EXISTS
                // tests.
                Query.AppendLine(@"                                 WHERE   DEF.Rfc = Eo.Rfc COLLATE SQL_Latin1_General_CP1_CI_AI ");
                Query.AppendLine(@"                                         AND DEF.TipoDivision = 'Proveedores') ");
                Query.AppendLine(@"                         THEN ");
                Query.AppendLine(@"                             'Proveedor' ");
                Query.AppendLine(@"             WHEN  EXISTS (SELECT  DEF.Rfc AS Define,  Eo.Rfc AS Efos ");
                Query.AppendLine();
                Query.AppendLine(@"                                 FROM    DatosEmpresa AS DEF  ");
                Query.AppendLine(@"                                 WHERE   DEF.Rfc = Eo.Rfc COLLATE SQL_Latin1_General_CP1_CI_AI ");
                Query.AppendLine();
                Query.AppendLine(@"                                         AND DEF.TipoDivision = 'Clientes') ");
                Query.AppendLine(@"                         THEN ");
                Query.AppendLine(@"                             'Cliente' ");
                // When an RFC is found in neither division list of DatosEmpresa, the CASE falls
                // back to 'Proveedor'.
                Query.AppendLine(@"             ELSE 'Proveedor' END ");
                Query.AppendLine(@"     ELSE ");
                Query.AppendLine(@"             CASE WHEN EXISTS (SELECT  DEF.Rfc AS Define,  Eo.Rfc AS Efos ");
                Query.AppendLine(@"                                 FROM    DatosEmpresa AS DEF  ");
                Query.AppendLine(@"                                 WHERE   DEF.Rfc = Eo.Rfc COLLATE SQL_Latin1_General_CP1_CI_AI ");
                Query.AppendLine(@"                                         AND DEF.TipoDivision = 'Clientes') ");
                Query.AppendLine(@"                         THEN 'Cliente' ");
                Query.AppendLine(@"                         ELSE 'Proveedor' ");
                Query.AppendLine(@"             END ");
                Query.AppendLine(@"END");
                Query.AppendLine();
                // An RFC present in the header table is labelled 'GENERAL', anything else 'Por
                // locaciOn'. The header name is the one resolved above.
                Query.AppendLine(@"AS Tipo, CASE WHEN EXISTS ( SELECT DEF.Rfc AS Define, Eo.RFC AS Efos FROM " + _strHeaderTableName + @" AS DEF");
                Query.AppendLine(@"		WHERE DEF.Rfc  = Eo.Rfc COLLATE SQL_Latin1_General_CP1_CI_AI)");
                Query.AppendLine();
                Query.AppendLine(@"		THEN");
                Query.AppendLine(@"					'GENERAL'");
                Query.AppendLine(@"		ELSE");
                Query.AppendLine(@"					'Por locaciOn'");
                Query.AppendLine(@"	END AS TablaOrigen");
                Query.AppendLine(@"FROM");
                Query.AppendLine(@" (");
                Query.AppendLine(@"SELECT SUM(Efos.opremunV32) AS operV32, Efos.Rfc");
                Query.AppendLine(@"FROM (SELECT Ed.Clie_RFC AS RFC, Ed.Concepto_ImporteOper AS operV32 FROM FacturasDetalle AS Ed");
                // Invoice lines with stUUID 'Cancelado' are excluded before the amounts are summed
                // per RFC.
                Query.AppendLine(@" WHERE Ed.stUUID != 'Cancelado') AS EfosIzq");
                Query.AppendLine(@"INNER JOIN DatosEmpresaClientes AS Efos ON Efos.RFC = EfosIzq.RFC GROUP BY Efos.Rfc");
                Query.AppendLine();
                Query.AppendLine(@"UNION ALL");
                Query.AppendLine(@"SELECT SUM(Efos.opremunV32) AS operV32, Efos.Rfc");
                Query.AppendLine(@"FROM (SELECT Ed.Prov_RFC AS RFC, Ed.Concepto_ImporteOper AS operV32 FROM FacturasDetalle AS Ed");
                Query.AppendLine(@" WHERE Ed.stUUID != 'Cancelado') AS EfosIzq");
                Query.AppendLine(@"INNER JOIN DatosEmpresaProveedores AS Efos ON Efos.RFC = EfosIzq.RFC GROUP BY Efos.Rfc");
                Query.AppendLine(@") AS Eo");
                Query.AppendLine(@") AS bx");
                Query.AppendLine(@"	)AS Tabla");
                Query.AppendLine();
                // ISNULL around COUNT leaves the counter at 0 for an empty set.
                Query.AppendLine(@"SELECT @Proveedores=ISNULL(COUNT(RFC),0) FROM (");
                Query.AppendLine(@") AS Eo");
                Query.AppendLine(@"SELECT (EfosIzq.RFC) AS RFC FROM FacturasDetalle AS EfosIzq");
                Query.AppendLine(@"	)AS Tabla");
                Query.AppendLine(@"INNER JOIN DatosEmpresaProveedores AS Efos");
                Query.AppendLine();
                Query.AppendLine(@"ON Efos.RFC = EfosIzq.RFC  COLLATE SQL_Latin1_General_CP1_CI_AI GROUP BY (EfosIzq.RFC)) As A");
                Query.AppendLine(@"SELECT @Clientes=ISNULL(COUNT(RFC),0) FROM (");
                Query.AppendLine(@"SELECT (EfosIzq.Clie_RFC) AS RFC FROM FacturasDetalle AS EfosIzq");
                Query.AppendLine(@"INNER JOIN DatosEmpresaClientes AS Efos");
                Query.AppendLine(@"	)AS Tabla");
                Query.AppendLine();
                Query.AppendLine(@"ON Efos.RFC = EfosIzq.Clie_RFC  COLLATE SQL_Latin1_General_CP1_CI_AI GROUP BY (EfosIzq.Clie_RFC)) AS A");
                Query.AppendLine(@"SELECT (EfosIzq.Clie_RFC) AS RFC FROM FacturasDetalle AS EfosIzq");
                // These two counters count rows of DatosEmpresa per TipoDivision, not distinct
                // RFCs.
                Query.AppendLine(@"SELECT @ListaNegraClientes=ISNULL(COUNT(RFC),0) FROM DatosEmpresa WHERE TipoDivision='Clientes'");
                Query.AppendLine(@"	)AS Tabla");
                Query.AppendLine(@") AS bx");
                Query.AppendLine(@"SELECT @ListaNegraProveedores=ISNULL(COUNT(RFC),0) FROM DatosEmpresa WHERE TipoDivision='Proveedores'");
                Query.AppendLine(@"SELECT  'IZQUIERDO' AS TablaOrigen,");
                Query.AppendLine(@"        @Clientes AS DBClientes,");
                Query.AppendLine(@"        @Proveedores AS DBProveedores,");
                Query.AppendLine(@"        @ListaNegraClientes AS ListaNegraClientes,");
                Query.AppendLine(@"        @ListaNegraProveedores AS ListaNegraProveedores");
                Query.AppendLine();
                Query.AppendLine(@"SELECT  DatosEmpresaClientes.RFC");
                Query.AppendLine(@"        @ListaNegraProveedores AS ListaNegraProveedores");
                Query.AppendLine(@"FROM    DatosEmpresaClientes");
                Query.AppendLine(@"WHERE   RFC NOT IN");
                Query.AppendLine(@"(SELECT RFC FROM DatosEmpresaClientes as DatosEmpresaClientes1 WHERE RFC IN");
                Query.AppendLine(@"(SELECT RFC FROM DatosEmpresa WHERE TipoDivision = 'Clientes'))");
                Query.AppendLine(@"AND RFC IN (SELECT RFC FROM DatosEmpresaClientes as DatosEmpresaClientes2 INNER JOIN (SELECT Clie_RFC FROM FacturasDetalle as Ed  GROUP BY Clie_RFC)");
                Query.AppendLine(@"		        Fed ON DatosEmpresaClientes2.RFC = Fed.Clie_RFC)");
                Query.AppendLine(@"AND RFC NOT IN (SELECT Ed.Prov_RFC FROM FacturasDetalle AS Ed GROUP BY Ed.Prov_RFC)");
                Query.AppendLine();
                Query.AppendLine(@"SELECT  DatosEmpresaProveedores.RFC");
                Query.AppendLine(@"AND RFC IN (SELECT RFC FROM DatosEmpresaClientes as DatosEmpresaClientes2 INNER JOIN (SELECT Clie_RFC FROM FacturasDetalle as Ed  GROUP BY Clie_RFC)");
                Query.AppendLine(@"FROM    DatosEmpresaProveedores");
                Query.AppendLine(@"WHERE   RFC NOT IN ");
                Query.AppendLine(@"     (SELECT  RFC FROM DatosEmpresaProveedores AS DatosEmpresaProveedores1 WHERE RFC IN ");
                Query.AppendLine(@"(SELECT 1)");
                Query.AppendLine(@")");
                Query.AppendLine(@"             END ");
                Query.AppendLine();
                Query.AppendLine(@"         (SELECT RFC FROM DatosEmpresa AS EFOS WHERE TipoDivision = 'Proveedores'))");
                Query.AppendLine(@"AND RFC IN (SELECT  RFC FROM DatosEmpresaProveedores AS DatosEmpresaProveedores2");
                Query.AppendLine(@"INNER JOIN (SELECT RFC FROM " + _strHeaderTableName + @" AS EFOS WHERE TipoDivision = 'Proveedores') AS Lista");
                Query.AppendLine();
                Query.AppendLine(@"  ) AS B");
                Query.AppendLine(@"END");
                Query.AppendLine(@" ) AS A");
                Query.AppendLine(@" UNION SELECT DISTINCT(LEFT(RFC,12)) AS ListaRFC");
                Query.AppendLine();
                Query.AppendLine(@"INNER JOIN (SELECT Ed.Prov_RFC FROM FacturasDetalle AS Ed GROUP BY Ed.Prov_RFC) AS Fed");
                Query.AppendLine(@"ON DatosEmpresaProveedores2.RFC = Fed.Prov_RFC)");
                Query.AppendLine(@"AND RFC NOT IN (SELECT Ed.Clie_RFC FROM FacturasDetalle AS Ed GROUP BY Ed.Clie_RFC)");
                Query.AppendLine(@"SELECT @Proveedores AS Proveedores,");
                Query.AppendLine(@"       @Clientes AS Clientes");
                Query.AppendLine();
                Query.AppendLine(@"SELECT ListaNegraClientes = @ListaNegraClientes,");
                Query.AppendLine(@"       ListaNegraProveedores = @ListaNegraProveedores");
                Query.AppendLine();
                Query.AppendLine(@"SELECT DatosEmpresaClientes.RFC FROM DatosEmpresaClientes");
                Query.AppendLine(@"WHERE RFC IN (SELECT Clie_RFC FROM FacturasDetalle)");
                Query.AppendLine();
                Query.AppendLine(@"SELECT DatosEmpresaProveedores.RFC FROM DatosEmpresaProveedores");
                Query.AppendLine(@"WHERE RFC IN (SELECT Prov_RFC FROM FacturasDetalle)");
                Query.AppendLine();
                // Gives one row per TipoDivision with its RFC count, ordered by division name.
                Query.AppendLine(@"SELECT TipoDivision, COUNT(RFC) AS Total");
                Query.AppendLine();
                Query.AppendLine(@"FROM DatosEmpresa");
                Query.AppendLine(@"GROUP BY TipoDivision");
                Query.AppendLine(@"ORDER BY TipoDivision");
                Query.AppendLine(@"SELECT TablaOrigen = 'DERECHO',");
                Query.AppendLine();
                Query.AppendLine(@"       DBClientes = @Clientes,");
                Query.AppendLine(@"       DBProveedores = @Proveedores");
                Query.AppendLine();
                Query.AppendLine(@"SELECT RFC");
                Query.AppendLine();
                Query.AppendLine(@"UNION ALL");
                Query.AppendLine(@"FROM DatosEmpresaClientes");
                Query.AppendLine(@"WHERE RFC NOT IN (SELECT RFC FROM DatosEmpresa)");
                Query.AppendLine();
                Query.AppendLine(@"SELECT RFC FROM DatosEmpresaProveedores");
                Query.AppendLine(@"WHERE RFC NOT IN");
                Query.AppendLine(@"(SELECT RFC FROM DatosEmpresa");
                Query.AppendLine(@"(SELECT 1)");
                Query.AppendLine(@")");
                Query.AppendLine(@"WHERE TipoDivision = 'Proveedores')");
                Query.AppendLine(@"AND RFC IN (SELECT Prov_RFC FROM FacturasDetalle");
                Query.AppendLine(@"WHERE stUUID != 'Cancelado')");
                Query.AppendLine(@"     ELSE ");
                Query.AppendLine(@"AND RFC NOT IN (SELECT Clie_RFC FROM FacturasDetalle");
                Query.AppendLine(@"END");
                Query.AppendLine();
                Query.AppendLine(@"WHERE stUUID != 'Cancelado')");
                Query.AppendLine(@"ORDER BY RFC");
                // TotalDB adds the client and supplier counts, and TotalListaNegra adds the two
                // DatosEmpresa counts. 5 clients and 7 suppliers give TotalDB 12.
                Query.AppendLine(@"SELECT @Proveedores + @Clientes AS TotalDB,");
                Query.AppendLine(@"       @ListaNegraClientes + @ListaNegraProveedores AS TotalListaNegra");
                Query.AppendLine(@"FROM (SELECT 1 AS Uno) AS T");
                Query.AppendLine(@"WHERE 1 = 1");

                return Query.ToString();
            }
            catch (Exception ex)
            {
                // The message names the method with a different spelling, followed by the caught
                // message.
                throw new Exception("Error al crear query ConcentradoXDivisionA69() " + ex.Message);
            }
        }

        /// <summary>
        /// Carga la concentración de los Registros en EFOS por División de acuerdo 
        /// al criterio de busqueda especificado.
        /// </summary>
        /// <param name="TotalFacturas">Tiene facturas o no.  Enumerador CLS_Enums_Info.TotalInvoices</param>
        /// <param name="Modulo">Tipo de Categoria en catalogo.  Enumerador CLS_Enums_Info.InvoicesModule</param>
        /// <param name="OriginType">Si es cliente o proveedor.  Enumerador CLS_Enums_Info.OriginType</param>
        /// <param name="Division">Clave de Division.</param>
        /// <param name="DivisionOrigen">Clave de Division.</param>
        /// <param name="Empresa">Clave de Empresa.</param>
        /// <param name="Detalles">Si se obtiene reporte detallado.  Enumerador CLS_Enums_Info.ConcentratedReport</param>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable LoadConcentradoXDivisionA69(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.OriginType OriginType, string Division, string DivisionOrigen, string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection)
        {
            // Checks that CIA_CNDV_A69 exists on the given connection string before calling it.
            // Callers must handle a null result when it doesn't.
            try
            {
                Funciones ObjFunciones = new Funciones();
                if (ObjFunciones.VerifyIfStoredExists("CIA_CNDV_A69", Connection))
                {
                    Hashtable htParameters = new Hashtable();

                    // Each enum is sent as its Int32 value, and the division and company keys as
                    // the strings given.
                    htParameters.Add("@TotalFacturas", Convert.ToInt32(TotalFacturas));
                    htParameters.Add("@Modulo", Convert.ToInt32(Modulo));
                    htParameters.Add("@Origen", Convert.ToInt32(OriginType));
                    htParameters.Add("@Division", Division);
                    htParameters.Add("@DivisionOrigen", DivisionOrigen);
                    htParameters.Add("@Empresa", Empresa);
                    htParameters.Add("@Detalles", Convert.ToInt32(Detalles));

                    return SqlHelper.GetTableFromStoredProcedure("CIA_CNDV_A69", htParameters, Connection, 999);
                }
                else { return null; }
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Se produjo un error al obtener lista detallada.\n{0}.", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene la lista de RFCs en EFOS 
        /// que actualmente registra el cliente o proveedor.
        /// </summary>
        /// <param name="RFC">RFC del catalogo a obtener.</param>
        /// <param name="CurrentArticle">Articulo actual.  Enumerador CLS_Enums_Info.ArticleType</param>
        /// <param name="Origin">Si es cliente o proveedor.  Enumerador CLS_Enums_Info.OriginType</param>
        /// <param name="Division">Clave de Division.</param>
        /// <param name="DivisionOrigen">Clave de Division Origen.</param>
        /// <param name="Empresa">Clave de Empresa.</param>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable GetReportConcentratedHeader69(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, string Division, string DivisionOrigen, string Empresa, string Connection)
        {
            // Calls the same CIA_CNDV_A69 procedure as LoadConcentradoXDivisionA69 with a
            // different parameter set (@RFC and @Articulo instead of @TotalFacturas, @Modulo and
            // @Detalles). No existence check is made, so a missing procedure surfaces as an
            // exception.
            try
            {
                Hashtable htParameters = new Hashtable();
                htParameters.Add("@RFC", RFC);
                htParameters.Add("@Empresa", Empresa);
                htParameters.Add("@Articulo", Convert.ToInt32(CurrentArticle));
                htParameters.Add("@Origen", Convert.ToInt32(Origin));
                htParameters.Add("@Division", Division);
                htParameters.Add("@DivisionOrigen", DivisionOrigen);

                return SqlHelper.GetTableFromStoredProcedure("CIA_CNDV_A69", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Se produjo un error al obtener la lista de RFCs en EFOS posteados.\n{0}.", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene el detalle de los RFCs en EFOS.
        /// </summary>
        /// <param name="RFC">RFC del catalogo a obtener.</param>
        /// <param name="CurrentArticle">Articulo actual.  Enumerador CLS_Enums_Info.ArticleType</param>
        /// <param name="Origin">Si es cliente o proveedor.  Enumerador CLS_Enums_Info.OriginType</param>
        /// <param name="Module">Tipo de Categoria en catalogo.  Enumerador CLS_Enums_Info.InvoicesModule</param>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable GetReportConcentratedDetails69(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.InvoicesModule Module, string Connection)
        {
            // Targets CIA_CNDV_A69_TRF with @RFC, @Articulo, @Origen and @Modulo, each enum as
            // Int32.
            try
            {
                Hashtable htParameters = new Hashtable();
                htParameters.Add("@RFC", RFC);
                htParameters.Add("@Articulo", Convert.ToInt32(CurrentArticle));
                htParameters.Add("@Origen", Convert.ToInt32(Origin));
                htParameters.Add("@Modulo", Convert.ToInt32(Module));
                return SqlHelper.GetTableFromStoredProcedure("CIA_CNDV_A69_TRF", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Se produjo un error al obtener la lista de RFCs en EFOS posteados.\n{0}.", ex.Message));
            }
        }

        /// <summary>
        /// Carga los encabezados y detalles del subforma en ventana de Art. 69. 
        /// </summary>
        /// <param name="CurrentArticle">Articulo actual.</param>
        /// <param name="Module">Modulo a consultar.</param>
        /// <param name="Connection">Conexion a sqlDataBase del proceso.</param>
        /// <returns></returns>
        public DataTable LoadHeaderAndDetail(CLS_Enums_Info.ArticleType CurrentArticle, string Module, SqlConnection Connection)
        {
            // Calls CIA_RFCS_CNDV_A69 on the caller's SqlConnection.
            try
            {
                Hashtable htParameters = new Hashtable();
                htParameters.Add("@Articulo", Convert.ToInt32(CurrentArticle));
                // Module is sent as the raw string, unlike the other methods, which send
                // InvoicesModule as an Int32.
                htParameters.Add("@Modulo", Module);
                return SqlHelper.GetTableFromStoredProcedure("CIA_RFCS_CNDV_A69", htParameters, Connection, 9999);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Se produjo un error al obtener la lista del " +
                    "artículo seleccionado.\n{0}.", ex.Message));
            }
        }

        public string GetBitacoraVerification69And69B()
        {
            StringBuilder Query = new StringBuilder();

            try
            {
                // The CTE exposes only log rows whose Tipo is 'CHK_RFCS_LISTA', the value the
                // query builders write. Every later select reads from that filtered set.
                Query.AppendLine(@"WITH BitacoraFiltro (numeroComparativa, RFC, Nombre , Tipo, Fecha, Registro)");
                Query.AppendLine(@"AS");
                Query.AppendLine(@"(	");
                Query.AppendLine(@"SELECT Bitacora.NumBitacora AS numeroComparativa, Bitacora.RFC, Nombre, Tipo,");
                Query.AppendLine(@"	@FechaRangoFinal DATE");
                // CONVERT style 103 gives dd/mm/yyyy. The REPLACE turns any '-' into '/' so the
                // Fecha text always uses slashes.
                Query.AppendLine(@"	REPLACE(CONVERT(NVARCHAR(10), Bitacora.Fecha, 103), '-', '/') AS Fecha, Registro");
                Query.AppendLine(@" FROM  @CatalogoBitacora AS Bitacora");
                Query.AppendLine(@" WHERE Tipo = 'CHK_RFCS_LISTA' ");
                Query.AppendLine(@"        @ListaNegraClientes INT,");
                Query.AppendLine(@") ");
                // ROW_NUMBER ordered by Nombre numbers the rows 1..n alphabetically. Equal names
                // get arbitrary relative numbers.
                Query.AppendLine(@"SELECT ROW_NUMBER() OVER (ORDER BY Nombre ASC) AS id,");
                Query.AppendLine();
                Query.AppendLine(@"	Nombre AS dependiente,");
                Query.AppendLine(@"	Tipo AS [tipo],");
                Query.AppendLine(@"	Registro AS registros,");
                Query.AppendLine(@"	0 AS bit_definitivo,");
                Query.AppendLine();
                Query.AppendLine(@"	0 AS requiere_mas_de_1_criterio,");
                Query.AppendLine(@"	0 AS AB_CDEFOS_A69_OPROSUB_A69,");
                Query.AppendLine(@"     ELSE ");
                // FUNC_NOM_CHKLISTA_B50_168B_2020 takes the RFC, the dates and the amounts and
                // returns the value named selected. It must exist in the target database.
                Query.AppendLine(@"	[dbo].[FUNC_NOM_CHKLISTA_B50_168B_2020] (RFC, FechaPrimeraOperacionesEfectuadas, FechaUltimaOperacionEfuctada,");
                Query.AppendLine(@"	FechaPrimeraFacturaCancelado, FechaUltimaFacturaCancelado,");
                Query.AppendLine(@"	MontoOperacionesEfectuadas, MontoOperacionesDistintasCancelado, MontoOperacionesDistintas) AS selected,");
                Query.AppendLine(@"END");
                Query.AppendLine(@"	numeroComparativa");
                Query.AppendLine();
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"ORDER BY nombre ASC");
                Query.AppendLine(@"SELECT numeroComparativa, RFC, Nombre, Tipo, Fecha, Registro");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine();
                // Log rows without a Registro value are dropped, and the rest are listed newest
                // number first.
                Query.AppendLine(@"WHERE Registro IS NOT NULL");
                Query.AppendLine(@"ORDER BY numeroComparativa DESC");
                Query.AppendLine(@"SELECT COUNT(*) AS Total");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"WHERE Tipo = 'CHK_RFCS_LISTA'");
                // These selects return the highest and the lowest numeroComparativa in the
                // filtered set. Both are NULL when the set is empty.
                Query.AppendLine(@"SELECT MAX(numeroComparativa) AS Ultima");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"SELECT MIN(numeroComparativa) AS Primera");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"SELECT Nombre, Fecha");
                Query.AppendLine();
                Query.AppendLine(@"SELECT Nombre, Tipo");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"SELECT Nombre");
                Query.AppendLine(@"	FROM BitacoraFiltro AS A");
                // The self-join on RFC, Nombre, Tipo, Fecha and Registro finds names that occur
                // more than once with identical values. Two identical rows for one name count 4
                // pairs, so that name is listed.
                Query.AppendLine(@"	INNER JOIN BitacoraFiltro AS B ON A.RFC = B.RFC");
                Query.AppendLine(@"	WHERE A.Nombre = B.Nombre");
                Query.AppendLine(@"	AND A.Tipo = B.Tipo");
                Query.AppendLine(@"	AND A.Fecha = B.Fecha");
                Query.AppendLine(@"	AND A.Registro = B.Registro");
                Query.AppendLine(@"	GROUP BY A.Nombre");
                Query.AppendLine(@"	HAVING COUNT(*) > 1");
                Query.AppendLine(@"	ORDER BY A.Nombre");
                Query.AppendLine();
                Query.AppendLine(@"SELECT Nombre, Fecha");
                Query.AppendLine(@"	FROM BitacoraFiltro AS C");
                Query.AppendLine(@"	WHERE A.Nombre = B.Nombre");
                Query.AppendLine(@"	AND A.Tipo = B.Tipo");
                Query.AppendLine(@"	AND A.Fecha = B.Fecha");
                Query.AppendLine(@"	AND A.Registro = B.Registro");
                Query.AppendLine(@"	GROUP BY A.Nombre");
                Query.AppendLine(@"	GROUP BY C.Nombre, C.Fecha");
                Query.AppendLine(@"	HAVING COUNT(*) > 1");
                Query.AppendLine(@"	ORDER BY A.Nombre");
                Query.AppendLine(@"(SELECT 1)");
                Query.AppendLine(@"END");
                Query.AppendLine();
                // TOP 1 with descending order picks the single highest numeroComparativa among
                // 'B50-PRIMER-MES' rows, the Tipo that the procedure script sets.
                Query.AppendLine(@"SELECT TOP 1 numeroComparativa");
                Query.AppendLine(@"FROM BitacoraFiltro");
                Query.AppendLine(@"WHERE Tipo = 'B50-PRIMER-MES'");
                Query.AppendLine(@"ORDER BY numeroComparativa DESC");
                Query.AppendLine();
                Query.AppendLine(@"ORDER BY nombre ASC");

                // Nothing is executed here. Errors in the text appear only when the caller runs
                // it.
                return Query.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

    }
}
