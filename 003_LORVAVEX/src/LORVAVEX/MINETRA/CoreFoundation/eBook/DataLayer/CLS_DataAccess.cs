using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer
{
    /// <summary>
    /// Parameterised statements of the eBook catalogues. While a module install runs
    /// (SqlHelper.CHKConnections holds its CLS_CHKConnections) a statement for one of the
    /// install's databases runs on the install's transaction; otherwise it opens its own
    /// connection. Parameters come as name/value pairs: "@Name", value, "@Id", 3 … (a SqlParameter as
    /// value gives the parameter its type, e.g. for a NULL binary)
    /// </summary>
    internal static class CLS_DataAccess
    {
        #region Metodos
        public static DataTable ExecuteDatatable(string sql, string connectionString, params object[] parameters)
        {
            return Run(sql, connectionString, parameters, command =>
            {
                DataTable table = new DataTable();
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                {
                    adapter.Fill(table);
                }
                return table;
            });
        }

        public static int ExecuteNonQuery(string sql, string connectionString, params object[] parameters)
        {
            return Run(sql, connectionString, parameters, command => command.ExecuteNonQuery());
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row or it holds NULL.
        /// </summary>
        public static object ExecuteScalar(string sql, string connectionString, params object[] parameters)
        {
            return Run(sql, connectionString, parameters, command =>
            {
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            });
        }

        private static T Run<T>(string sql, string connectionString, object[] parameters, Func<SqlCommand, T> action)
        {
            CLS_CHKConnections install = SqlHelper.CHKConnections as CLS_CHKConnections;
            SqlTransaction transaction = install == null ? null : install.GetTransaction(connectionString);
            if (transaction != null)
            {
                using (SqlCommand command = NewCommand(sql, transaction.Connection, transaction, parameters))
                {
                    return action(command);
                }
            }
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlCommand command = NewCommand(sql, connection, null, parameters))
                {
                    return action(command);
                }
            }
        }

        private static SqlCommand NewCommand(string sql, SqlConnection connection, SqlTransaction transaction, object[] parameters)
        {
            SqlCommand command = new SqlCommand(sql, connection, transaction);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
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
    }
}
