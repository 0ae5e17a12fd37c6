namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A row of the Book catalogue: the book's name, the tables that hold its documents (header
    /// and, when it has one, detail) and its folio counter (column FolioActual).
    /// </summary>
    public class CLS_BookInfo
    {
        #region Enumeraciones
        public enum eStatus
        {
            Normal,
            Active,
            Actived
        }
        #endregion

        #region Propiedades
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HeaderTableName { get; set; }
        public string DetailTableName { get; set; }
        /// <summary>
        /// The last folio given to a document of the book (column FolioActual).
        /// </summary>
        public int ActualFolio { get; set; }
        public int InitialFolio { get; set; }
        public string LastUser { get; set; }
        public eStatus Status { get; set; }
        public bool IsForModule { get; set; }
        public string ModuleName { get; set; }
        public string MandatoryParameters { get; set; }
        public string MandatoryProcess { get; set; }
        #endregion
    }
}
