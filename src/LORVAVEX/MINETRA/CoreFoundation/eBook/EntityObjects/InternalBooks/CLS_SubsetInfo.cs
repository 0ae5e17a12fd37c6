namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// A subset: a named selection of a book's documents that the host's screens and buttons
    /// open (table Subset).
    /// </summary>
    public class CLS_SubsetInfo
    {
        #region Propiedades
        public int Id { get; set; }
        public string Name { get; set; }
        public string BookName { get; set; }
        public string Description { get; set; }
        #endregion
    }
}
