namespace LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer
{
    /// <summary>
    /// Enumerations of the book data layer.
    /// </summary>
    public static class ModEnums
    {
        #region Enumeraciones
        /// <summary>
        /// How a field's text value is stored in its column. The framework's versions named the
        /// same three kinds differently; every name is kept, with the value of its kind.
        /// </summary>
        public enum FieldType
        {
            STRING = 0,
            String = STRING,
            TEXTO = STRING,
            eTexto = STRING,
            NUMERIC = 1,
            NumericType = NUMERIC,
            eNumero = NUMERIC,
            DATETIME = 2,
            DateTime = DATETIME,
            FECHA = DATETIME
        }
        #endregion
    }
}
