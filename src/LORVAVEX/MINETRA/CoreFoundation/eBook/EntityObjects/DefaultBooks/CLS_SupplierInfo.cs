namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks
{
    /// <summary>
    /// A supplier: a document of the default book Proveedores.
    /// </summary>
    public class CLS_SupplierInfo
    {
        #region Propiedades
        public int Id { get; set; }
        #endregion
    }
}
