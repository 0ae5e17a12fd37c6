using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download
{
    /// <summary>
    /// Codes stored in the download logs: which list a run covers (Articulo) and what it did
    /// (TipoAccion).
    /// </summary>
    public class CLS_DownloadInfo
    {
        #region Enums
        /// <summary>
        /// List covered by a run.
        /// </summary>
        public enum ArticuloLN
        {
            Articulo69 = 1,
            Articulo69B = 2,
            Ambos = 3
        }

        /// <summary>
        /// Action logged by a run.
        /// </summary>
        public enum TipoEventosLN
        {
            Descargar = 1
        }
        #endregion
    }
}
