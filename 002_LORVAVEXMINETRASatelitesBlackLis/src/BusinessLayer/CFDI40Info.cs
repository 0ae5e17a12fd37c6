using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Settings of the mail the satellite sends about the lists.
    /// </summary>
    public static class CFDI40Info
    {
        #region Configuracion
        public static class ConfigNode
        {
            /// <summary>
            /// Sender of the article 69-B warnings.
            /// </summary>
            public const string CONS_A69B = "listasnegras@minetra.local";
        }
        #endregion
    }
}
