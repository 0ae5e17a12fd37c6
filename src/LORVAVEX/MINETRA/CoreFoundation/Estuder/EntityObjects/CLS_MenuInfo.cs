namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// An entry of the host's menu (table MENU of the Estuder database): a container item, or an
    /// option when it has an option type.
    /// </summary>
    public class CLS_MenuInfo
    {
        #region Propiedades
        public int Id { get; set; }
        /// <summary>
        /// Id of the containing item; 0 for a top-level item.
        /// </summary>
        public int ParentId { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The program (module) the entry belongs to.
        /// </summary>
        public string ProgramCode { get; set; }
        #endregion
    }
}
