namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// A satellite module registered in the host (table Satellite), found by its key.
    /// </summary>
    public class CLS_SatelliteInfo
    {
        #region Propiedades
        public int Id { get; set; }
        public string KeyValueName { get; set; }
        #endregion
    }
}
