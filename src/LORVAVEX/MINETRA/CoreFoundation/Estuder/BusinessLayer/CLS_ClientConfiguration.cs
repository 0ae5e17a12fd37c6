using System;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>
    /// The client's configuration, one row of table ClientConfiguration in the Estuder database
    /// (GLOBAL.CONFIG.EstuderConnectionString).
    /// </summary>
    public class CLS_ClientConfiguration
    {
        #region Metodos
        /// <summary>
        /// The client's name, SMTP settings and administrator e-mail, or null when the client has no
        /// configuration.
        /// </summary>
        public CLS_EstuderConfigurationInfo GetConfig()
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT TOP 1 ClientName, SmtpServer, SmtpPort, SmtpLogin, SmtpPass, SmtpSSL, AdministratorEmail FROM ClientConfiguration ORDER BY Id",
                GLOBAL.CONFIG.EstuderConnectionString);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new CLS_EstuderConfigurationInfo
            {
                ClientName = row["ClientName"] == DBNull.Value ? null : row["ClientName"].ToString(),
                SmtpServer = row["SmtpServer"] == DBNull.Value ? null : row["SmtpServer"].ToString(),
                SmtpPort = row["SmtpPort"] == DBNull.Value ? 25 : Convert.ToInt32(row["SmtpPort"]),
                SmtpLogin = row["SmtpLogin"] == DBNull.Value ? null : row["SmtpLogin"].ToString(),
                SmtpPass = row["SmtpPass"] == DBNull.Value ? null : row["SmtpPass"].ToString(),
                SmtpSSL = row["SmtpSSL"] != DBNull.Value && Convert.ToBoolean(row["SmtpSSL"]),
                AdministratorEmail = row["AdministratorEmail"] == DBNull.Value ? null : row["AdministratorEmail"].ToString()
            };
        }

        /// <summary>
        /// Makes the image at that path the background of the host's main window.
        /// </summary>
        public void InstallBackgroundImage(string Path)
        {
            SqlHelper.ExecuteNonQuery("UPDATE ClientConfiguration SET BackgroundImage = @Path", GLOBAL.CONFIG.EstuderConnectionString, "@Path", Path);
        }
        #endregion
    }
}
