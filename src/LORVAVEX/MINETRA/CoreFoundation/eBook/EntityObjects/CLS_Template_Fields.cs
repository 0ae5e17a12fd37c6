using System;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// One field of a book template: the column it becomes in the book's table (FieldName,
    /// FieldType, Length, SectionType 'E' header or 'D' detail) and how the book's form shows it.
    /// </summary>
    public class CLS_Template_Fields
    {
        #region Propiedades
        public string FieldName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The eBook field type; CLS_BookStructureDAL.GetSqlType turns it into the column's SQL type.
        /// </summary>
        public string FieldType { get; set; }
        /// <summary>
        /// Characters of a text field, digits of a numeric one; 0 means the type's default.
        /// </summary>
        public int Length { get; set; }
        /// <summary>
        /// 'E' (encabezado) puts the field in the header table, 'D' (detalle) in the detail table;
        /// any other value counts as header.
        /// </summary>
        public char SectionType { get; set; }
        public bool ActualizaChecka { get; set; }
        public int BaseField { get; set; }
        public int Coord_X { get; set; }
        public int Coord_Y { get; set; }
        public int TabIndex { get; set; }
        public int Width { get; set; }
        public string DefaultValue { get; set; }
        public string Letter { get; set; }
        public bool Hide { get; set; }
        public bool IsEmail { get; set; }
        public bool MultiLine { get; set; }
        public bool Read_Only { get; set; }
        public bool isMandatory { get; set; }
        #endregion
    }
}
