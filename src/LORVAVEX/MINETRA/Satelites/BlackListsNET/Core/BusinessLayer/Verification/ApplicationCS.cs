using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification
{
    /// <summary>
    /// Texts of the DOF 69-B verification: the name it records its runs under in the
    /// verification history, and the prefix of the errors it reports.
    /// </summary>
    public static class ApplicationCS
    {
        #region Constants
        public const string ProviderDescription = "BlackListsNET DOF 69-B";
        public const string OutputMessage_ERROR = "Error en la verificación DOF 69-B: ";
        #endregion
    }
}
