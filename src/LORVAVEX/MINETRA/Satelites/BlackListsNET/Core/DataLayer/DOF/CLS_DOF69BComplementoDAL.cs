using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF
{
    /// <summary>
    /// Book that complements the DOF 69-B list: origin, document link and update date of each
    /// publication read from the layout.
    /// </summary>
    public static class CLS_DOF69BComplementoDAL
    {
        #region Constants
        public const string BookName = "DOF69BComplemento";
        public const string xmlcolid = "id";
        public const string xmlcolOrigen = "Origen";
        public const string xmlcolFechaActualizacion = "FechaActualizacion";
        public const string xmlcolURL_Doc = "URL_Doc";
        #endregion
    }
}
