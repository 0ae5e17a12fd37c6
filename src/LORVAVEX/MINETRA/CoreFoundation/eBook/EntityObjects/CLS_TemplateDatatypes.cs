namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Words of the field lists that the modules write as "name,description,datatype,length,hide,
    /// mandatory,base field,multiline,read-only,e-mail,default,section" and the eBook field types
    /// (*_FIELD) those datatypes become. Lengths are numeric text because the lists parse them with
    /// Convert.ToInt32; None is "0" for the same reason.
    /// </summary>
    public static class CLS_TemplateDatatypes
    {
        #region Palabras de la lista
        public const string TRUE_WORD = "True";
        public const string FALSE_WORD = "False";
        public const string None = "0";
        /// <summary>
        /// Section of a header (encabezado/emisor) field.
        /// </summary>
        public const string EMISOR_WORD = "E";
        /// <summary>
        /// Section of a detail field.
        /// </summary>
        public const string DETALLE_WORD = "D";
        #endregion

        #region Tipos de dato de la lista
        public const string Alfanumeric_DATATYPE = "ALFANUMERICO";
        public const string Numeric_DATATYPE = "NUMERICO";
        public const string Money_DATATYPE = "MONEDA";
        public const string Date_DATATYPE = "FECHA";
        public const string Text_DATATYPE = "TEXTO";
        public const string Boolean_DATATYPE = "LOGICO";
        #endregion

        #region Tipos de campo del eBook
        public const string Alfanumeric_DATATYPE_FIELD = "Alfanumérico";
        public const string Numeric_DATATYPE_FIELD = "Numerico";
        public const string Money_DATATYPE_FIELD = "Moneda";
        public const string Date_DATATYPE_FIELD = "Fecha";
        public const string Text_DATATYPE_FIELD = "Texto";
        public const string Boolean_DATATYPE_FIELD = "Lógico";
        #endregion

        #region Longitudes
        public const string Length_Default = "50";
        public const string Length_Medium = "100";
        public const string Length_Large = "250";
        /// <summary>
        /// Length of the SAT status field.
        /// </summary>
        public const string EstatusSAT = "30";
        #endregion
    }
}
