using System;
using System.IO;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.General
{
    /// <summary>
    /// Constants of the notifications verification: names it logs under, its work table, its
    /// layout file, its log file and the account it uses on the validation service.
    /// </summary>
    public static class CLS_Constantes
    {
        #region Constantes
        public const string MINETRA_BL_APPNAME = "BlackListsNET";
        public const string MINETRA_BL_APPNAME_NOT69B = "BlackListsNET Notificaciones 69-B";
        /// <summary>
        /// Name of the table with the RFCs of an individual verification.
        /// </summary>
        public const string TABLA_RFCINDIVIDUAL = "TmpRfcIndividualNOT69B";
        /// <summary>
        /// Layout of the notifications list, in DirDescargaXML.
        /// </summary>
        public const string XML_NOTIFICATIONS69B = "Notificaciones_A69B_Local.xml";
        /// <summary>
        /// Initials written when no user is logged in.
        /// </summary>
        public const string USR_DEFAULT = "SYS";
        /// <summary>
        /// Account of this satellite on the validation service.
        /// </summary>
        public const string WS_USR = "BlackListsNET";
        public const string WS_PSS = "BlackListsNET";
        /// <summary>
        /// One log line: {0} time, {1} type, {2} message.
        /// </summary>
        public const string FORMATO_LOG = "{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}\r\n";
        #endregion

        #region Rutas
        /// <summary>
        /// Folder of the log files.
        /// </summary>
        public static readonly string RUTA_LOG = Path.Combine(Path.GetTempPath(), "BlackListsNET", "Log");
        /// <summary>
        /// Log file of a day, user and project: {0} date, {1} user, {2} project.
        /// </summary>
        public static readonly string PATH_NOTIFICACIONES69B_LOG = Path.Combine(RUTA_LOG, "Notificaciones69B_{0}_{1}_{2}.log");
        #endregion
    }
}
