namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.DefaultBooks
{
    /// <summary>
    /// A client: a document of the default book Clientes.
    /// </summary>
    public class CLS_ClientInfo
    {
        #region Propiedades
        public int Id { get; set; }
        #endregion
    }
}
