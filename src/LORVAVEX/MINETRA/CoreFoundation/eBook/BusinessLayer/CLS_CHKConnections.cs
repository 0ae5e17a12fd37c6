using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// The connections and transactions of a module install: one connection with one open
    /// transaction for each database of GLOBAL.CONFIG (system/eBook, Estuder, Pass). While the
    /// install runs, SqlHelper.CHKConnections holds this object and every statement given one of
    /// these connection strings runs on its transaction (GetTransaction), so the whole install is
    /// committed or rolled back as one. Databases named by equal connection strings share one
    /// connection and one transaction.
    /// </summary>
    public class CLS_CHKConnections
    {
        #region Campos
        private readonly Dictionary<string, SqlTransaction> _Transactions = new Dictionary<string, SqlTransaction>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region Propiedades
        // Public on purpose: CHKBlackListsNET reads them through GetType().GetProperties().
        public SqlConnection ConnectionBook { get; private set; }
        public SqlTransaction TransactionBook { get; private set; }
        public SqlConnection ConnectionSist { get; private set; }
        public SqlTransaction TransactionSist { get; private set; }
        public SqlConnection ConnectionPass { get; private set; }
        public SqlTransaction TransactionPass { get; private set; }
        #endregion

        #region Metodos
        /// <summary>
        /// Opens the connections, begins their transactions and makes this object the install in
        /// progress (SqlHelper.CHKConnections). GLOBAL.CONFIG must be set.
        /// </summary>
        public void StartConnectionsAndTransactions()
        {
            if (GLOBAL.CONFIG == null)
            {
                throw new Exception("No hay configuración de conexión (GLOBAL.CONFIG).");
            }
            try
            {
                TransactionBook = Open(GLOBAL.CONFIG.CONN_STRING_BOOK);
                TransactionSist = string.IsNullOrEmpty(GLOBAL.CONFIG.CONN_STRING_SIST) ? TransactionBook : Open(GLOBAL.CONFIG.CONN_STRING_SIST);
                TransactionPass = string.IsNullOrEmpty(GLOBAL.CONFIG.CONN_STRING_PASS) ? TransactionBook : Open(GLOBAL.CONFIG.CONN_STRING_PASS);
                ConnectionBook = TransactionBook.Connection;
                ConnectionSist = TransactionSist.Connection;
                ConnectionPass = TransactionPass.Connection;
                SqlHelper.CHKConnections = this;
            }
            catch
            {
                Close(false);
                throw;
            }
        }

        /// <summary>
        /// Commits every transaction and closes the connections.
        /// </summary>
        public void CloseWithCommit()
        {
            Close(true);
        }

        /// <summary>
        /// Rolls every transaction back and closes the connections.
        /// </summary>
        public void CloseWithRollBack()
        {
            Close(false);
        }

        /// <summary>
        /// The open transaction of the database the connection string names, or null when the
        /// string is none of the install's (compared as SqlConnectionStringBuilder normalises it).
        /// </summary>
        public SqlTransaction GetTransaction(string connectionString)
        {
            SqlTransaction transaction;
            if (string.IsNullOrEmpty(connectionString))
            {
                return null;
            }
            return _Transactions.TryGetValue(Normalize(connectionString), out transaction) ? transaction : null;
        }

        private SqlTransaction Open(string connectionString)
        {
            SqlTransaction transaction = GetTransaction(connectionString);
            if (transaction == null)
            {
                SqlConnection connection = new SqlConnection(connectionString);
                connection.Open();
                transaction = connection.BeginTransaction();
                _Transactions[Normalize(connectionString)] = transaction;
            }
            return transaction;
        }

        private void Close(bool commit)
        {
            Exception failure = null;
            foreach (SqlTransaction transaction in new List<SqlTransaction>(_Transactions.Values))
            {
                SqlConnection connection = transaction.Connection;
                try
                {
                    if (connection != null)
                    {
                        if (commit)
                        {
                            transaction.Commit();
                        }
                        else
                        {
                            transaction.Rollback();
                        }
                    }
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
                finally
                {
                    if (connection != null)
                    {
                        connection.Close();
                    }
                }
            }
            _Transactions.Clear();
            if (ReferenceEquals(SqlHelper.CHKConnections, this))
            {
                SqlHelper.CHKConnections = null;
            }
            if (failure != null)
            {
                throw failure;
            }
        }

        private static string Normalize(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
            List<string> parts = new List<string>();
            foreach (string key in builder.Keys)
            {
                if (builder.ShouldSerialize(key))
                {
                    parts.Add(key.ToLowerInvariant() + "=" + Convert.ToString(builder[key]));
                }
            }
            parts.Sort(StringComparer.Ordinal);
            return string.Join(";", parts);
        }
        #endregion
    }
}
