using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Texts of the article 69-B books and templates.
    /// </summary>
    public static class Article69BBooks
    {
        #region Constantes
        public static class ArticleConstants
        {
            /// <summary>
            /// Body of the article 69-B warning mail, as the template is first stored.
            /// </summary>
            public const string EmailTemplateArt69B =
                "<html><body style=\"font: 12px Verdana,Arial,Helvetica,sans-serif;\">" +
                "<p>Se ha encontrado coincidencia en el Artículo 69-B (operaciones inexistentes) con los RFC de sus proveedores o clientes.</p>" +
                "<p>Revise la verificación de Listas Negras para conocer los RFC, su situación y los comprobantes relacionados.</p>" +
                "</body></html>";
        }
        #endregion
    }
}
