using System;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Catalogos
{
    /// <summary>
    /// Names of the work tables and layout files the list verification uses, and the catalogue
    /// user that stands for the session when nobody is logged in.
    /// </summary>
    public static class ConnectionHelper
    {
        #region Properties
        /// <summary>
        /// Work table with the RFCs of an individual verification.
        /// </summary>
        public static string RFCIndividualTableName
        {
            get { return "RFCvalidarIndividual"; }
        }

        /// <summary>
        /// Work table with the matches of the RFCs against the downloaded SAT list.
        /// </summary>
        public static string LNDownloadTableName
        {
            get { return "TMP_MatchListado"; }
        }

        /// <summary>
        /// Layout (file name without extension, in DirDescargaXML) of the article 69 list.
        /// </summary>
        public static string ListArtProcessTableName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(CLS_DownloadDAL.XMLName69); }
        }

        /// <summary>
        /// Layout (file name without extension, in DirDescargaXML) of the article 69-B list.
        /// </summary>
        public static string ListArt69BTableName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(CLS_DownloadDAL.XMLName69B); }
        }

        /// <summary>
        /// Database user of the current settings.
        /// </summary>
        public static string CurrentUserCatalog
        {
            get { return LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username; }
        }
        #endregion
    }
}
