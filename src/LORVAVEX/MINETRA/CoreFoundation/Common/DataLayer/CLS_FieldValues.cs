namespace LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer
{
    /// <summary>
    /// One column of a book document to write: the column's name, its value as text and how the
    /// text is to be stored (text when not given).
    /// </summary>
    public class CLS_FieldValues
    {
        #region Constructores
        public CLS_FieldValues(string FieldName, string Value)
            : this(FieldName, Value, ModEnums.FieldType.STRING)
        {
        }

        public CLS_FieldValues(string FieldName, string Value, ModEnums.FieldType FieldType)
        {
            this.FieldName = FieldName;
            this.Value = Value;
            this.FieldType = FieldType;
        }
        #endregion

        #region Propiedades
        public string FieldName { get; set; }
        public string Value { get; set; }
        public ModEnums.FieldType FieldType { get; set; }
        #endregion
    }
}
