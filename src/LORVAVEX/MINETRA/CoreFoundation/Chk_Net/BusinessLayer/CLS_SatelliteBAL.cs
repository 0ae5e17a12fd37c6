using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// The satellite modules registered in the host (table Satellite of the system database).
    /// </summary>
    public class CLS_SatelliteBAL
    {
        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The satellite registered under that key, or null when it is not installed.
        /// </summary>
        public CLS_SatelliteInfo GetSatellite(string KeyValueName)
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT Id, KeyValueName FROM Satellite WHERE KeyValueName = @KeyValueName",
                CLS_MAESTRA.GetConnectionString(ConnectionString), "@KeyValueName", KeyValueName);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new CLS_SatelliteInfo
            {
                Id = Convert.ToInt32(row["Id"]),
                KeyValueName = Convert.ToString(row["KeyValueName"])
            };
        }
        #endregion
    }
}
