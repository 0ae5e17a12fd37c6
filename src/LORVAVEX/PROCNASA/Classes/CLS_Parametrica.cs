using System.Data.SqlClient;

namespace LORVAVEX.PROCNASA.Classes
{
    /// <summary>
    /// System parameters derived from the current configuration.
    /// </summary>
    public class CLS_Parametrica
    {
        /// <summary>
        /// The name of the system (eBook) database that GLOBAL.CONFIG points at: the database
        /// named in its SystemConnectionString, else DbSystem. Scripts put it after USE.
        /// </summary>
        public string gServerName
        {
            get
            {
                if (GLOBAL.CONFIG == null)
                {
                    return string.Empty;
                }
                if (!string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                {
                    string catalog = new SqlConnectionStringBuilder(GLOBAL.CONFIG.SystemConnectionString).InitialCatalog;
                    if (!string.IsNullOrEmpty(catalog))
                    {
                        return catalog;
                    }
                }
                return GLOBAL.CONFIG.DbSystem ?? string.Empty;
            }
        }
    }
}
