using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;

namespace LORVAVEX.PROCNASA.DataAccess
{
    /// <summary>
    /// Runs SQL text and stored procedures over System.Data.SqlClient. SQL text may hold several
    /// batches separated by lines that hold only GO, as scripts written for SQL Server tools do;
    /// each batch is sent on its own, in order. A method given a connection string opens and closes
    /// its own connection; one given a SqlConnection opens it when it is closed and then closes it
    /// again, and leaves an open one open. While an install holds its connections and
    /// transactions (CHKConnections), a method given one of the install's connection strings runs
    /// on the install's open connection inside its transaction. Values go in as parameters given
    /// as name/value pairs: "@Name", value, "@Id", 3 … (null is sent as NULL; a SqlParameter as
    /// value gives the parameter its type, e.g. for a NULL binary).
    /// </summary>
    public static class SqlHelper
    {
        #region "Propiedades"
        /// <summary>
        /// The connections and transactions of an install in progress (set by the install's
        /// connection holder while it runs, null otherwise).
        /// </summary>
        public static CLS_CHKConnections CHKConnections { get; set; }
        #endregion

        #region "Batches"
        /// <summary>
        /// Splits SQL text on lines that hold only GO (any case, blanks around it allowed). Empty
        /// batches are dropped.
        /// </summary>
        public static List<string> SplitBatches(string sql)
        {
            List<string> batches = new List<string>();
            StringBuilder current = new StringBuilder();
            foreach (string line in (sql ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    AddBatch(batches, current);
                    current.Clear();
                }
                else
                {
                    current.AppendLine(line);
                }
            }
            AddBatch(batches, current);
            return batches;
        }

        static void AddBatch(List<string> batches, StringBuilder text)
        {
            string batch = text.ToString();
            if (batch.Trim().Length > 0)
            {
                batches.Add(batch);
            }
        }

        /// <summary>
        /// The install's transaction on that connection string, or null.
        /// </summary>
        static SqlTransaction InstallTransaction(string connectionString)
        {
            return CHKConnections == null ? null : CHKConnections.GetTransaction(connectionString);
        }

        /// <summary>
        /// Runs the action on the install's connection and transaction for that connection string,
        /// or on a connection of its own.
        /// </summary>
        static T Run<T>(string connectionString, Func<SqlConnection, SqlTransaction, T> action)
        {
            SqlTransaction transaction = InstallTransaction(connectionString);
            if (transaction != null)
            {
                return action(transaction.Connection, transaction);
            }
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                return action(connection, null);
            }
        }

        static SqlCommand NewCommand(string sql, SqlConnection connection, SqlTransaction transaction, int timeout, object[] parameters = null)
        {
            SqlCommand command = new SqlCommand(sql, connection, transaction);
            if (timeout >= 0)
            {
                command.CommandTimeout = timeout;
            }
            for (int i = 0; parameters != null && i + 1 < parameters.Length; i += 2)
            {
                SqlParameter typed = parameters[i + 1] as SqlParameter;
                if (typed != null)
                {
                    typed.ParameterName = (string)parameters[i];
                    command.Parameters.Add(typed);
                }
                else
                {
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
                }
            }
            return command;
        }
        #endregion

        #region "ExecuteDatatable"
        public static DataTable ExecuteDatatable(string sql, string connectionString)
        {
            return ExecuteDatatable(sql, connectionString, -1);
        }

        public static DataTable ExecuteDatatable(string sql, string connectionString, int timeout)
        {
            return Run(connectionString, (connection, transaction) => ExecuteDatatable(sql, connection, transaction, timeout));
        }

        public static DataTable ExecuteDatatable(string sql, string connectionString, params object[] parameters)
        {
            return ExecuteDatatable(sql, connectionString, -1, parameters);
        }

        public static DataTable ExecuteDatatable(string sql, string connectionString, int timeout, params object[] parameters)
        {
            return Run(connectionString, (connection, transaction) => ExecuteDatatable(sql, connection, transaction, timeout, parameters));
        }

        public static DataTable ExecuteDatatable(string sql, SqlConnection connection)
        {
            return ExecuteDatatable(sql, connection, -1);
        }

        /// <summary>
        /// The rows of the last batch that returns a result set (an empty table when none does).
        /// </summary>
        public static DataTable ExecuteDatatable(string sql, SqlConnection connection, int timeout)
        {
            return ExecuteDatatable(sql, connection, null, timeout);
        }

        static DataTable ExecuteDatatable(string sql, SqlConnection connection, SqlTransaction transaction, int timeout, object[] parameters = null)
        {
            bool opened = OpenIfClosed(connection);
            try
            {
                DataTable result = new DataTable();
                foreach (string batch in SplitBatches(sql))
                {
                    using (SqlCommand command = NewCommand(batch, connection, transaction, timeout, parameters))
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);
                        if (dt.Columns.Count > 0)
                        {
                            result = dt;
                        }
                    }
                }
                return result;
            }
            finally
            {
                CloseIfOpened(connection, opened);
            }
        }
        #endregion

        #region "ExecuteNonQuery"
        public static int ExecuteNonQuery(string sql, string connectionString)
        {
            return ExecuteNonQuery(sql, connectionString, -1);
        }

        public static int ExecuteNonQuery(string sql, string connectionString, int timeout)
        {
            return Run(connectionString, (connection, transaction) => ExecuteNonQuery(sql, connection, transaction, timeout));
        }

        public static int ExecuteNonQuery(string sql, string connectionString, params object[] parameters)
        {
            return Run(connectionString, (connection, transaction) => ExecuteNonQuery(sql, connection, transaction, -1, parameters));
        }

        public static int ExecuteNonQuery(string sql, SqlConnection connection)
        {
            return ExecuteNonQuery(sql, connection, -1);
        }

        /// <summary>
        /// The sum of the rows the batches affected.
        /// </summary>
        public static int ExecuteNonQuery(string sql, SqlConnection connection, int timeout)
        {
            return ExecuteNonQuery(sql, connection, null, timeout);
        }

        static int ExecuteNonQuery(string sql, SqlConnection connection, SqlTransaction transaction, int timeout, object[] parameters = null)
        {
            bool opened = OpenIfClosed(connection);
            try
            {
                int total = 0;
                foreach (string batch in SplitBatches(sql))
                {
                    using (SqlCommand command = NewCommand(batch, connection, transaction, timeout, parameters))
                    {
                        int rows = command.ExecuteNonQuery();
                        if (rows > 0)
                        {
                            total += rows;
                        }
                    }
                }
                return total;
            }
            finally
            {
                CloseIfOpened(connection, opened);
            }
        }
        #endregion

        #region "ExecuteScalar"
        public static object ExecuteScalar(string sql, string connectionString)
        {
            return Run(connectionString, (connection, transaction) => ExecuteScalar(sql, connection, transaction));
        }

        /// <summary>
        /// With parameters: the first column of the first row, or null when there is no row or it
        /// holds NULL.
        /// </summary>
        public static object ExecuteScalar(string sql, string connectionString, params object[] parameters)
        {
            return Run(connectionString, (connection, transaction) => ExecuteScalar(sql, connection, transaction, parameters));
        }

        public static object ExecuteScalar(string sql, SqlConnection connection)
        {
            return ExecuteScalar(sql, connection, null);
        }

        /// <summary>
        /// The first column of the first row of the last batch, inside the transaction when one is
        /// given.
        /// </summary>
        public static object ExecuteScalar(string sql, SqlConnection connection, SqlTransaction transaction)
        {
            return ExecuteScalar(sql, connection, transaction, null);
        }

        static object ExecuteScalar(string sql, SqlConnection connection, SqlTransaction transaction, object[] parameters)
        {
            bool opened = OpenIfClosed(connection);
            try
            {
                object result = null;
                foreach (string batch in SplitBatches(sql))
                {
                    using (SqlCommand command = NewCommand(batch, connection, transaction, -1, parameters))
                    {
                        result = command.ExecuteScalar();
                    }
                }
                return parameters != null && result == DBNull.Value ? null : result;
            }
            finally
            {
                CloseIfOpened(connection, opened);
            }
        }
        #endregion

        #region "Stored procedures"
        public static DataTable GetTableFromStoredProcedure(string procedureName, Hashtable parameters, string connectionString, int timeout)
        {
            return Run(connectionString, (connection, transaction) => GetTableFromStoredProcedure(procedureName, parameters, connection, transaction, timeout));
        }

        /// <summary>
        /// Runs the stored procedure with the hashtable's entries as parameters ('@' is put in
        /// front of a key that lacks it, null becomes DBNull) and returns its first result set.
        /// </summary>
        public static DataTable GetTableFromStoredProcedure(string procedureName, Hashtable parameters, SqlConnection connection, int timeout)
        {
            return GetTableFromStoredProcedure(procedureName, parameters, connection, null, timeout);
        }

        static DataTable GetTableFromStoredProcedure(string procedureName, Hashtable parameters, SqlConnection connection, SqlTransaction transaction, int timeout)
        {
            bool opened = OpenIfClosed(connection);
            try
            {
                using (SqlCommand command = NewCommand(procedureName, connection, transaction, timeout))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    if (parameters != null)
                    {
                        foreach (DictionaryEntry entry in parameters)
                        {
                            string name = entry.Key.ToString();
                            if (!name.StartsWith("@"))
                            {
                                name = "@" + name;
                            }
                            command.Parameters.AddWithValue(name, entry.Value ?? DBNull.Value);
                        }
                    }
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        DataTable dt = new DataTable();
                        adapter.Fill(dt);
                        return dt;
                    }
                }
            }
            finally
            {
                CloseIfOpened(connection, opened);
            }
        }

        /// <summary>
        /// True when the system database (GLOBAL.CONFIG.SystemConnectionString) has a stored
        /// procedure of that name.
        /// </summary>
        public static bool StoreProcedureExists(string procedureName)
        {
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_NAME = @Name",
                GLOBAL.CONFIG.SystemConnectionString, "@Name", procedureName)) > 0;
        }
        #endregion

        #region "Conexion"
        /// <summary>
        /// True when a connection can be opened with that string.
        /// </summary>
        public static bool VerifyDatabaseConnection(string connectionString)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    return connection.State == ConnectionState.Open;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        static bool OpenIfClosed(SqlConnection connection)
        {
            if (connection.State == ConnectionState.Closed)
            {
                connection.Open();
                return true;
            }
            return false;
        }

        static void CloseIfOpened(SqlConnection connection, bool opened)
        {
            if (opened)
            {
                connection.Close();
            }
        }
        #endregion
    }
}
