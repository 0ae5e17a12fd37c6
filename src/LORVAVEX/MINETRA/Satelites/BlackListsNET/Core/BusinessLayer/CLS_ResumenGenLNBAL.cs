using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Catalogos;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraResumenLNInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Summary of the 69-B verification (book BitacoraResumenLN): for each supplier or customer
    /// RFC of the company, whether it is on the SAT's 69-B list, in the DOF publications and in
    /// the notifications. The summary is rebuilt by the procedure SP_RESUMEN_GENERAL_69B and read
    /// by the grids and the reports.
    /// </summary>
    public class CLS_ResumenGenLNBAL
    {
        #region Constants
        private const string ProcedureName = "SP_RESUMEN_GENERAL_69B";
        /// <summary>
        /// The SAT's 69-B list as the verification reads it: the book RFCArticulo69B, which the
        /// install creates (the raw download table LN.TB_ART_69B exists only after a download).
        /// </summary>
        private const string ListaSAT69B = CLS_Articulo69B_BAL.BookName;
        public const string TipoSAT = "Artículo 69-B";
        public const string TipoDOF = "DOF 69-B";
        public const string TipoNotificacion = "Notificación 69-B";
        #endregion

        #region Metodos privados
        /// <summary>
        /// A table name as the install creates it: one bracketed name, dots included
        /// (LN.TB_ART_RFC_DOF_CABECERA is a table of the default schema).
        /// </summary>
        private static string Quote(string Table)
        {
            return "[" + Table.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Table of a book in the database of the connection (bracketed); empty when the book
        /// does not exist. An open connection no longer shows its password, so CLS_MAESTRA
        /// (which opens its own connection from a connection string) cannot serve it.
        /// </summary>
        private static string HeaderTableName(string BookName, SqlConnection Connection)
        {
            using (SqlCommand command = new SqlCommand("SELECT HeaderTableName FROM Book WHERE Name = @Name", Connection))
            {
                command.Parameters.AddWithValue("@Name", BookName);
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                }
                object value = command.ExecuteScalar();
                return value == null || value == DBNull.Value ? string.Empty : Quote(value.ToString());
            }
        }

        /// <summary>
        /// Same, through CLS_MAESTRA and a connection string, so that during an install it runs on
        /// the install's transaction and sees the books the install has just created.
        /// </summary>
        private static string HeaderTableName(string BookName, string ConnectionString)
        {
            string table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
            return string.IsNullOrEmpty(table) ? string.Empty : Quote(table);
        }

        private static string RequiredTable(string BookName, string ConnectionString)
        {
            string table = HeaderTableName(BookName, ConnectionString);
            if (string.IsNullOrEmpty(table))
            {
                throw new Exception("No existe el libro " + BookName);
            }
            return table;
        }

        private static string RequiredTable(string BookName, SqlConnection Connection)
        {
            string table = HeaderTableName(BookName, Connection);
            if (string.IsNullOrEmpty(table))
            {
                throw new Exception("No existe el libro " + BookName);
            }
            return table;
        }

        private static DataTable Query(string Sql, SqlConnection Connection, CLS_Enums_Info.OriginType Origen)
        {
            using (SqlCommand command = new SqlCommand(Sql, Connection))
            {
                command.Parameters.AddWithValue("@Origen", Origen.ToString());
                command.Parameters.AddWithValue("@Todos", CLS_Enums_Info.OriginType.Todos.ToString());
                DataTable dt = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(dt);
                }
                return dt;
            }
        }

        /// <summary>
        /// Rows of the summary of the origin (every origin for Todos).
        /// </summary>
        private static string OriginFilter()
        {
            return "(@Origen = @Todos OR R." + F.Origen + " = @Origen)";
        }

        private static string SummaryColumns()
        {
            return "R." + F.RFC + ", R." + F.RazonSocial + ", R." + F.Origen + ", R." + F.TipoSAT + ", R." + F.TipoDOF + ", R." + F.TipoNotificacion + ", R." + F.SAT + ", R." + F.DOF + ", R." + F.Notificaciones;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// The summary is kept in the book BitacoraResumenLN.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return new CLS_BitacoraResumenLNBAL().GetBookStructure(AssemblyName);
        }

        /// <summary>
        /// Creates (or replaces) SP_RESUMEN_GENERAL_69B: it deletes the summary rows of an origin
        /// (Proveedores or Clientes) and writes one row per RFC of that catalogue, marking the
        /// lists it is found in.
        /// </summary>
        public void CreateStoredProcedureResumen69B()
        {
            string connection = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
            string resumen = RequiredTable(CLS_BitacoraResumenLNBAL.BookName, connection);
            string sat = RequiredTable(ListaSAT69B, connection);
            string dof = RequiredTable(CLS_LN69BDOFBAL.BookName, connection);
            string notificaciones = RequiredTable(CLS_LN69BNOTIFICACIONESBAL.BookName, connection);
            string proveedores = HeaderTableName(CLS_Enums_Info.OriginType.Proveedores.ToString(), connection);
            string clientes = HeaderTableName(CLS_Enums_Info.OriginType.Clientes.ToString(), connection);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("CREATE PROCEDURE " + ProcedureName + " @Origen NVARCHAR(50)");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("DELETE FROM " + resumen + " WHERE " + F.Origen + " = @Origen;");
            foreach (string[] catalogo in new string[][] { new string[] { CLS_Enums_Info.OriginType.Proveedores.ToString(), proveedores }, new string[] { CLS_Enums_Info.OriginType.Clientes.ToString(), clientes } })
            {
                if (string.IsNullOrEmpty(catalogo[1]))
                {
                    continue;
                }
                sb.AppendLine("IF @Origen = '" + catalogo[0] + "'");
                sb.AppendLine("INSERT INTO " + resumen + " (" + F.RFC + ", " + F.RazonSocial + ", " + F.Origen + ", " + F.TipoSAT + ", " + F.TipoDOF + ", " + F.TipoNotificacion + ", " + F.SAT + ", " + F.DOF + ", " + F.Notificaciones + ")");
                sb.AppendLine("SELECT C.RFC, '', @Origen,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + sat + " L WHERE L.RFC = C.RFC) THEN '" + TipoSAT + "' ELSE '' END,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + dof + " L WHERE L.RFC = C.RFC) THEN '" + TipoDOF + "' ELSE '' END,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + notificaciones + " L WHERE L.RFC = C.RFC) THEN '" + TipoNotificacion + "' ELSE '' END,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + sat + " L WHERE L.RFC = C.RFC) THEN 1 ELSE 0 END,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + dof + " L WHERE L.RFC = C.RFC) THEN 1 ELSE 0 END,");
                sb.AppendLine("CASE WHEN EXISTS (SELECT 1 FROM " + notificaciones + " L WHERE L.RFC = C.RFC) THEN 1 ELSE 0 END");
                sb.AppendLine("FROM (SELECT DISTINCT RFC FROM " + catalogo[1] + " WHERE RFC IS NOT NULL) C;");
            }
            sb.AppendLine("END");

            SqlHelper.ExecuteNonQuery("IF OBJECT_ID('" + ProcedureName + "', 'P') IS NOT NULL DROP PROCEDURE " + ProcedureName, connection);
            SqlHelper.ExecuteNonQuery(sb.ToString(), connection);
        }

        /// <summary>
        /// Rebuilds the summary of the origin (both catalogues for Todos).
        /// </summary>
        public void ExecuteNewSummary(CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            foreach (CLS_Enums_Info.OriginType origen in new CLS_Enums_Info.OriginType[] { CLS_Enums_Info.OriginType.Proveedores, CLS_Enums_Info.OriginType.Clientes })
            {
                if (Origen == origen || Origen == CLS_Enums_Info.OriginType.Todos)
                {
                    using (SqlCommand command = new SqlCommand(ProcedureName, Connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@Origen", origen.ToString());
                        if (Connection.State != ConnectionState.Open)
                        {
                            Connection.Open();
                        }
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// SQL of a summary view over the summary table; with Filtered, only the rows of @Origen
        /// (every origin when it is @Todos).
        /// </summary>
        private static string General(string Table, bool Filtered)
        {
            return "SELECT " + SummaryColumns() + " FROM " + Table + " R WHERE (R." + F.SAT + " = 1 OR R." + F.DOF + " = 1 OR R." + F.Notificaciones + " = 1)" + (Filtered ? " AND " + OriginFilter() : string.Empty) + " ORDER BY R." + F.RFC;
        }

        private static string Total(string Table, bool Filtered)
        {
            return "SELECT " + SummaryColumns() + " FROM " + Table + " R" + (Filtered ? " WHERE " + OriginFilter() : string.Empty) + " ORDER BY R." + F.RFC;
        }

        private static string TotalAV(string Table, bool Filtered)
        {
            return "SELECT R." + F.Origen + ", COUNT(*) AS TotalRFC, SUM(CASE WHEN R." + F.SAT + " = 1 THEN 1 ELSE 0 END) AS TotalSAT, SUM(CASE WHEN R." + F.DOF + " = 1 THEN 1 ELSE 0 END) AS TotalDOF, SUM(CASE WHEN R." + F.Notificaciones + " = 1 THEN 1 ELSE 0 END) AS TotalNotificaciones FROM " + Table + " R" + (Filtered ? " WHERE " + OriginFilter() : string.Empty) + " GROUP BY R." + F.Origen;
        }

        private static string Individual(string Table, bool Filtered)
        {
            return "SELECT " + SummaryColumns() + " FROM " + Table + " R INNER JOIN " + ConnectionHelper.RFCIndividualTableName + " I ON I.RFC = R." + F.RFC + (Filtered ? " WHERE " + OriginFilter() : string.Empty) + " ORDER BY R." + F.RFC;
        }

        /// <summary>
        /// Summary table of the system database, for the report definitions.
        /// </summary>
        private static string SystemSummaryTable()
        {
            return RequiredTable(CLS_BitacoraResumenLNBAL.BookName, LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// RFCs of the origin found in at least one list.
        /// </summary>
        public DataTable LoadGridResumenA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return Query(General(RequiredTable(CLS_BitacoraResumenLNBAL.BookName, Connection), true), Connection, Origen);
        }

        /// <summary>
        /// Every RFC of the origin, found or not.
        /// </summary>
        public DataTable LoadGridResumenA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return Query(Total(RequiredTable(CLS_BitacoraResumenLNBAL.BookName, Connection), true), Connection, Origen);
        }

        /// <summary>
        /// Totals per origin: RFCs, and RFCs found in each list.
        /// </summary>
        public DataTable LoadGridResumenA69BTotalAV(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return Query(TotalAV(RequiredTable(CLS_BitacoraResumenLNBAL.BookName, Connection), true), Connection, Origen);
        }

        /// <summary>
        /// The RFCs of the individual verification (its work table) with what the summary says.
        /// </summary>
        public DataTable LoadGridResumenIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            return Query(Individual(RequiredTable(CLS_BitacoraResumenLNBAL.BookName, Connection), true), Connection, Origen);
        }

        /// <summary>
        /// SQL of the report of the general summary (every origin).
        /// </summary>
        public string ScriptsLoadResumenGeneral69B()
        {
            return General(SystemSummaryTable(), false);
        }

        public string ScriptsLoadResumenGeneral69BTotal()
        {
            return Total(SystemSummaryTable(), false);
        }

        public string ScriptsLoadResumenGeneral69BTotalAV()
        {
            return TotalAV(SystemSummaryTable(), false);
        }

        public string ScriptsLoadResumenIndividual69B()
        {
            return Individual(SystemSummaryTable(), false);
        }
        #endregion
    }
}
