namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// An entry of the host's activity log (table Bitacora of the Estuder database).
    /// </summary>
    public class CLS_BitacoraInfo
    {
        #region Enumeraciones
        /// <summary>
        /// The kind of activity; stored by name.
        /// </summary>
        public enum eType
        {
            Realizó,
            Exportar_CFD
        }
        #endregion
    }
}
