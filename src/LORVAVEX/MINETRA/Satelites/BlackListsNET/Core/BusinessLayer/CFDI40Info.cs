using System;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;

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
            /// Sender of the article 69-B warnings: the host's SMTP login (ClientConfiguration),
            /// the sender of the host's own mails.
            /// </summary>
            public static string CONS_A69B
            {
                get
                {
                    return new CLS_ClientConfiguration().GetConfig()?.SmtpLogin;
                }
            }
        }
        #endregion
    }
}
