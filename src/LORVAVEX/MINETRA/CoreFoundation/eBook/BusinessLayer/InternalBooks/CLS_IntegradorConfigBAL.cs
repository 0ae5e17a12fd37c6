using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// The integrator configurations (table IntegradorConfig of the system database).
    /// </summary>
    public class CLS_IntegradorConfigBAL
    {
        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The Id of the configuration with that key, or 0 when there is none.
        /// </summary>
        public int GetId(string ConfigKey)
        {
            object id = SqlHelper.ExecuteScalar("SELECT Id FROM IntegradorConfig WHERE ConfigKey = @ConfigKey", CLS_MAESTRA.GetConnectionString(ConnectionString), "@ConfigKey", ConfigKey);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// The configuration with that key, added for the book when it does not exist yet.
        /// </summary>
        internal CLS_IntegradorConfigInfo GetOrCreate(string ConfigKey, string BookName)
        {
            int id = GetId(ConfigKey);
            if (id <= 0)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO IntegradorConfig (ConfigKey, BookName) VALUES (@ConfigKey, @BookName)", CLS_MAESTRA.GetConnectionString(ConnectionString),
                    "@ConfigKey", ConfigKey, "@BookName", BookName);
                id = GetId(ConfigKey);
            }
            return new CLS_IntegradorConfigInfo { Id = id };
        }
        #endregion
    }
}
