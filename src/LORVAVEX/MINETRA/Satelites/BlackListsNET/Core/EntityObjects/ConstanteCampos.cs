namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Column names of the tables of new RFCs: VerifyNewRFC stores them (AddBitarcoraVerification)
    /// and SendMailArticleNewRFC mails them, which reads RFC, Nombre_Contribuyente,
    /// Situacion_Contribuyente and VIGENCIA_HASTA_DOF by those names. The queries of
    /// CLS_VerificationLNBL name their columns with these values.
    /// </summary>
    public static class ConstanteCampos
    {
        #region NombreCampoSAT
        /// <summary>
        /// Columns of a row of a SAT list (69, 69-B) or of its DOF or notification publications.
        /// </summary>
        public static class NombreCampoSAT
        {
            public const string FechaDof = "VIGENCIA_HASTA_DOF";
            public const string FechaCertificacion = "FechaCertificacion";
            public const string FechaUltimaActualizacion = "FechaUltimaActualizacion";
            public const string RFC = "RFC";
            public const string NombreRazonSocial = "Nombre_Contribuyente";
            public const string SituacionContribuyente = "Situacion_Contribuyente";
            public const string Situacion = "Situacion";
        }
        #endregion
    }
}
