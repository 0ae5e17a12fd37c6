namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// A SQL procedure text kept in the procedures catalogue (table ProceduresDb). StoredProcedure
    /// is the text in use; BaseStoredProcedure is the text as the module last installed it.
    /// </summary>
    public class CLS_ProceduresDbInfo
    {
        #region Propiedades
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string StoredProcedure { get; set; }
        public string BaseStoredProcedure { get; set; }
        #endregion
    }
}
