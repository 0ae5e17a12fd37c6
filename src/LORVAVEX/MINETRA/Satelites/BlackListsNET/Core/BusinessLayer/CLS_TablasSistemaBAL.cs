using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Names of the columns the article 69 book adds to the taxpayer's data with what the SAT list
    /// says about it.
    /// </summary>
    public static class CLS_TablasSistemaBAL
    {
        #region Campos
        /// <summary>
        /// Columns with the SAT list's data, next to the book's own (Nombre, RFC, Estatus, Email …).
        /// </summary>
        public static class ViewFields
        {
            public const string ContribuyenteSAT = "ContribuyenteSAT";
            public const string EstatusSAT = "EstatusSAT";
            public const string CorreoElectronico = "CorreoElectronico";
            public const string SituacionCFDI = "SituacionCFDI";
            public const string RfcColumnAlias = "RFCSAT";
            public const string SituacionVerificacion = "SituacionVerificacion";
            public const string NacionalidadPais = "NacionalidadPais";
            public const string Correo = "CorreoSAT";
            public const string StatusColumn = "StatusSAT";
        }
        #endregion
    }
}
