namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Sizes the book templates give to validated fields. The field lists put them in their length
    /// slot and parse it with Convert.ToInt32, so each is numeric text.
    /// </summary>
    public static class Validacion
    {
        #region Constantes
        /// <summary>
        /// Length of an RFC field: 13 characters, the RFC of a person (4 letters, the date YYMMDD and
        /// a 3-character homoclave); a company's RFC has 12 (3 letters).
        /// </summary>
        public const string Rfc = "13";
        #endregion
    }
}
