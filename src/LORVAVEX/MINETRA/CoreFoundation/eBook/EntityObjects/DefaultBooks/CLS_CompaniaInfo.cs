namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks
{
    /// <summary>
    /// The company the host's database belongs to (book Compania).
    /// </summary>
    public class CLS_CompaniaInfo
    {
        #region Propiedades
        public string Rfc { get; set; }
        public string RazonSocial { get; set; }
        public string NombreComercial { get; set; }
        #endregion
    }
}
