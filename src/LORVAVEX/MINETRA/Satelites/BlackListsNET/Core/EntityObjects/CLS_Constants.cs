namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Constants of the concentrated report (CLS_VerificationLNBL.3).
    /// </summary>
    public static class CLS_Constants
    {
        #region Gral
        public static class Gral
        {
            /// <summary>
            /// The message of the closing step of a report run.
            /// </summary>
            public const string ENDPROCESS_LABEL = "Proceso terminado";
        }
        #endregion

        #region SystemTemplates
        /// <summary>
        /// Codes of the e-mail templates of the concentrated report, by article.
        /// </summary>
        public static class SystemTemplates
        {
            public const string ConcentratedSAT = "ConcentradoSAT";
            public const string ConcentratedSAT69B = "ConcentradoSAT69B";
        }
        #endregion
    }
}
