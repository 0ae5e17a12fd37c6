namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Names of the e-mail templates of the concentrated mail, by article.
    /// </summary>
    public static class NameEmailTemplateArticle
    {
        #region Textos
        public const string Articulo69 = "ConcentradoArticulo69";
        public const string Articulo69B = "ConcentradoArticulo69B";
        #endregion
    }
}
