using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>
    /// Resolves a book's name to the tables that hold its documents, through the Book catalogue
    /// of the system (eBook) database. An unknown book gives an empty name.
    /// </summary>
    public class CLS_MAESTRA
    {
        #region Propiedades
        /// <summary>
        /// The database that holds the Book catalogue; when not set, the system database of
        /// GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The header table of the book, or an empty string when the catalogue has no such book.
        /// </summary>
        public string GetHeaderTableName(string BookName)
        {
            return GetTableName("HeaderTableName", BookName);
        }

        /// <summary>
        /// The header table of one of the host's list books; the list type's name is the book's
        /// name in the catalogue.
        /// </summary>
        public string GetHeaderTableName(eBOOK.Entity.CLS_MAESTRA.ListTypes ListType)
        {
            return GetTableName("HeaderTableName", ListType.ToString());
        }

        /// <summary>
        /// The detail table of the book, or an empty string when the book is unknown or has no
        /// detail.
        /// </summary>
        public string GetDetailTableName(string BookName)
        {
            return GetTableName("DetailTableName", BookName);
        }

        private string GetTableName(string column, string BookName)
        {
            object value = SqlHelper.ExecuteScalar("SELECT " + column + " FROM Book WHERE Name = @Name", GetConnectionString(ConnectionString), "@Name", BookName);
            return value == null ? string.Empty : Convert.ToString(value).Trim();
        }

        /// <summary>
        /// The given connection string, or the system database's when none is given.
        /// </summary>
        internal static string GetConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString) && GLOBAL.CONFIG != null)
            {
                return GLOBAL.CONFIG.SystemConnectionString;
            }
            return connectionString;
        }
        #endregion
    }
}
