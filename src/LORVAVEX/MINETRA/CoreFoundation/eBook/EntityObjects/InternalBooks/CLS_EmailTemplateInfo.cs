namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks
{
    /// <summary>
    /// An e-mail template of the host (table EmailTemplate), found by its name.
    /// </summary>
    public class CLS_EmailTemplateInfo
    {
        #region Propiedades
        public string Name { get; set; }
        public string EmailSender { get; set; }
        public string DisplayName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        #endregion
    }
}
