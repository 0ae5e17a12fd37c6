namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// What a stored template is (the TemplateType column of the Template table).
    /// </summary>
    public class CLS_TemplateInfo
    {
        #region Enumeraciones
        public enum eType
        {
            /// <summary>
            /// Created by a module's installer from its book structure; the module owns its fields.
            /// </summary>
            Forms = 1
        }
        #endregion
    }
}
