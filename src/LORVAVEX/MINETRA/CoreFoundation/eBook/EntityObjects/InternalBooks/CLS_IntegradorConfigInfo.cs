namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// An integrator configuration (table IntegradorConfig): the follow-up layout of a book's
    /// documents, found by its key.
    /// </summary>
    public class CLS_IntegradorConfigInfo
    {
        #region Propiedades
        public int Id { get; set; }
        #endregion
    }
}
