namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Folios (document numbers) of the books.
    /// </summary>
    public class CLS_FolioInternalBAL
    {
        #region Clases
        /// <summary>
        /// Folio values a book's numbering starts from.
        /// </summary>
        public static class Folios
        {
            /// <summary>
            /// Numbering that starts at 1.
            /// </summary>
            public const int UnoEntero = 1;
        }
        #endregion
    }
}
