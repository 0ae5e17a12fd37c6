using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// Connection strings of the projects' databases.
    /// </summary>
    public class CLS_DatabaseConnection
    {
        #region Metodos
        /// <summary>
        /// The connection string of the database: SQL Server authentication when a user name is
        /// given, integrated security otherwise.
        /// </summary>
        public string GetConnectionString(CLS_DatabaseConnectionInfo Info)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder
            {
                DataSource = Info.Server ?? string.Empty,
                InitialCatalog = Info.Database ?? string.Empty
            };
            if (string.IsNullOrEmpty(Info.UserName))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = Info.UserName;
                builder.Password = Info.Password ?? string.Empty;
            }
            return builder.ConnectionString;
        }
        #endregion
    }
}
