namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Words of the eBook field lists in their numeric form ("1"/"0" flags, "-1" for no value) and
    /// the datatypes those lists use.
    /// </summary>
    public static class CLS_eBookConstant
    {
        #region Valores
        public const string UNTRUE = "1";
        public const string UNFALSE = "0";
        /// <summary>
        /// No length / no base field. Numeric text, because the lists parse the length slot with
        /// Convert.ToInt32.
        /// </summary>
        public const string DATase_Null = "-1";
        /// <summary>
        /// Section slot: header field.
        /// </summary>
        public const string TemplateLogigTrue = "true";
        /// <summary>
        /// Section slot: detail field.
        /// </summary>
        public const string TemplateLogigFalse = "false";
        #endregion

        #region Tipos de campo
        public const string TemplateField_TypeString = "STRING";
        public const string TemplateField_TypeInt = "INT";
        public const string TemplateField_TypeDecimal = "DECIMAL";
        public const string TemplateField_TypeBool = "BOOL";
        public const string TemplateField_TypeMemo = "MEMO";
        public const string TemplateField_TypeFecha = "FECHA";
        #endregion
    }
}
