namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// The template of a book: its fields and the version they belong to. Id is set once the
    /// template is stored (CLS_BookStructureDAL.VerifyBookStruct).
    /// </summary>
    public class CLS_Template
    {
        #region Propiedades
        public int Id { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public CLS_TemplateInfo.eType TemplateType { get; set; }
        public CLS_Template_Field_Collection Fields { get; set; } = new CLS_Template_Field_Collection();
        #endregion
    }
}
