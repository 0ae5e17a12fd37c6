namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// A parameter of a catalogued procedure (table ProgramParameters).
    /// </summary>
    public class CLS_ProgramParametersInfo
    {
        #region Propiedades
        public int Id { get; set; }
        public int ProcedureId { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public string DefaultValue { get; set; }
        #endregion
    }
}
