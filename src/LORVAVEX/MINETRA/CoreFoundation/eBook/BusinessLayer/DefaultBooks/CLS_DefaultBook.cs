using System;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// What the host's default books (company, clients, suppliers, invoices) share: their
    /// structure, for a module's install to verify, and the reading of a document by a column.
    /// </summary>
    internal static class CLS_DefaultBook
    {
        #region Metodos
        /// <summary>
        /// The structure of a default book whose header fields are text columns of 255.
        /// </summary>
        public static CLS_BookStructure GetBookStructure(string AssemblyName, string BookName, string Description, params string[] Fields)
        {
            CLS_BookInfo book = new CLS_BookInfo
            {
                Name = BookName,
                Description = Description,
                HeaderTableName = BookName,
                Status = CLS_BookInfo.eStatus.Normal,
                InitialFolio = 1
            };
            CLS_Template template = new CLS_Template
            {
                Description = BookName,
                Version = "1.0",
                TemplateType = CLS_TemplateInfo.eType.Forms
            };
            int tabIndex = 0;
            foreach (string field in Fields)
            {
                template.Fields.Add(new CLS_Template_Fields
                {
                    FieldName = field,
                    Description = field,
                    FieldType = CLS_TemplateDatatypes.Alfanumeric_DATATYPE_FIELD,
                    Length = 255,
                    SectionType = 'E',
                    TabIndex = tabIndex++
                });
            }
            return new CLS_BookStructure(AssemblyName, book, BookName, template);
        }

        /// <summary>
        /// The first document of the book whose column has that value (any document when Column
        /// is null), or null when there is none or the book does not exist.
        /// </summary>
        public static DataRow GetDocument(string BookName, string Column, string Value, string ConnectionString)
        {
            ConnectionString = CLS_MAESTRA.GetConnectionString(ConnectionString);
            string table = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(table))
            {
                return null;
            }
            DataTable documents = Column == null
                ? SqlHelper.ExecuteDatatable(string.Format("SELECT TOP 1 * FROM [{0}] ORDER BY Id", table), ConnectionString)
                : SqlHelper.ExecuteDatatable(string.Format("SELECT TOP 1 * FROM [{0}] WHERE UPPER([{1}]) = UPPER(@Value) ORDER BY Id", table, Column), ConnectionString, "@Value", Value);
            return documents.Rows.Count == 0 ? null : documents.Rows[0];
        }

        /// <summary>
        /// The column's text, or null.
        /// </summary>
        public static string Text(DataRow Row, string Column)
        {
            return Row.Table.Columns.Contains(Column) && Row[Column] != DBNull.Value ? Row[Column].ToString() : null;
        }
        #endregion
    }
}
