namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// Keys of the satellites other modules ask for (CLS_SatelliteBAL.GetSatellite).
    /// </summary>
    public static class SateliteKeyValueName
    {
        #region Constantes
        /// <summary>
        /// The invoice audit module.
        /// </summary>
        public const string AuditaNET = "AuditaNET";
        /// <summary>
        /// The invoice storage module.
        /// </summary>
        public const string Guardata = "Guardata";
        #endregion
    }
}
