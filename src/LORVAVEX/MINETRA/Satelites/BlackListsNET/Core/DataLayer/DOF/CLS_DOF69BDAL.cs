using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF
{
    /// <summary>
    /// Book of the last DOF 69-B publication read.
    /// </summary>
    public static class CLS_DOF69BDAL
    {
        #region Constants
        public const string BookName = "DOF69B";
        #endregion
    }
}
