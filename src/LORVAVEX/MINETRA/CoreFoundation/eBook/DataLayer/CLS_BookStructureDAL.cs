using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer
{
    /// <summary>
    /// Turns a book structure into its database objects: the book's row in the Book catalogue,
    /// its header table (Id, NUM_DOC and one typed column per header field), its detail table when
    /// the template has detail fields (Id, FK_Id = the header's Id, Num_Doc and the detail fields),
    /// and its template in Template/TemplateField. A book already stored keeps its catalogue row
    /// (the user's settings) and its tables; only the columns and template fields it lacks are
    /// added.
    /// </summary>
    public class CLS_BookStructureDAL
    {
        #region Constantes
        /// <summary>
        /// Suffix of the detail table of a book whose catalogue row names none.
        /// </summary>
        private const string DetailTableSuffix = "_Detalle";
        private static readonly string[] HeaderKeyColumns = { "Id", "NUM_DOC" };
        private static readonly string[] DetailKeyColumns = { "Id", "FK_Id", "Num_Doc" };
        #endregion

        #region Propiedades
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// Creates or completes the book's catalogue row, tables and template. Sets book.Id,
        /// book.HeaderTableName, book.DetailTableName and template.Id, sets hasChanges when anything
        /// was created or added, and returns the template's Id.
        /// </summary>
        public int VerifyBookStruct(CLS_BookInfo book, CLS_Template template, ref bool hasChanges)
        {
            if (book == null || string.IsNullOrEmpty(book.Name))
            {
                throw new Exception("La estructura del libro no tiene nombre.");
            }
            List<CLS_Template_Fields> fields = template == null || template.Fields == null ? new List<CLS_Template_Fields>() : template.Fields.Where(f => f != null && !string.IsNullOrEmpty(f.FieldName)).ToList();
            List<CLS_Template_Fields> headerFields = fields.Where(f => f.SectionType != 'D').ToList();
            List<CLS_Template_Fields> detailFields = fields.Where(f => f.SectionType == 'D').ToList();

            if (VerifyBookRow(book, detailFields.Count > 0))
            {
                hasChanges = true;
            }
            if (VerifyTable(book.HeaderTableName, HeaderKeyColumns, headerFields))
            {
                hasChanges = true;
            }
            if (detailFields.Count > 0 && VerifyTable(book.DetailTableName, DetailKeyColumns, detailFields))
            {
                hasChanges = true;
            }
            if (template == null)
            {
                return 0;
            }
            if (VerifyTemplate(book.Id, template, fields))
            {
                hasChanges = true;
            }
            return template.Id;
        }

        /// <summary>
        /// The SQL type of a field's column. Text types take the field's length (255 when it has
        /// none, MAX above 4000); unknown types are kept as text.
        /// </summary>
        private static string GetSqlType(CLS_Template_Fields field)
        {
            string type = RemoveAccents(field.FieldType ?? string.Empty).Trim().ToUpperInvariant();
            switch (type)
            {
                case "TEXTO":
                case "MEMO":
                case "MULTRIDIOMA":
                    return "NVARCHAR(MAX)";
                case "NUMERICO":
                case "NUMERIC":
                case "NUMBER":
                case "INT":
                case "INTEGER":
                case "ENTERO":
                case "FIELD_I":
                    return field.Length > 9 ? "BIGINT" : "INT";
                case "MONEDA":
                case "MONEY":
                case "DECIMAL":
                    return "DECIMAL(18,4)";
                case "FECHA":
                case "DATE":
                case "DATETIME":
                case "D":
                    return "DATETIME";
                case "LOGICO":
                case "BOOLEAN":
                case "BOOL":
                case "BIT":
                    return "BIT";
                case "IMAGEN":
                    return "VARBINARY(MAX)";
                default:
                    return field.Length > 4000 ? "NVARCHAR(MAX)" : string.Format(CultureInfo.InvariantCulture, "NVARCHAR({0})", field.Length > 0 ? field.Length : 255);
            }
        }

        /// <summary>
        /// Finds the book by name in the catalogue, or registers it. Returns true when the row was
        /// created or given the detail table it lacked.
        /// </summary>
        private bool VerifyBookRow(CLS_BookInfo book, bool hasDetail)
        {
            DataTable stored = SqlHelper.ExecuteDatatable("SELECT Id, HeaderTableName, DetailTableName FROM Book WHERE Name = @Name", ConnectionString, "@Name", book.Name);
            if (stored.Rows.Count > 0)
            {
                DataRow row = stored.Rows[0];
                book.Id = Convert.ToInt32(row["Id"]);
                book.HeaderTableName = row["HeaderTableName"] == DBNull.Value || string.IsNullOrEmpty(row["HeaderTableName"].ToString()) ? TableName(book.HeaderTableName, book.Name) : row["HeaderTableName"].ToString();
                book.DetailTableName = row["DetailTableName"] == DBNull.Value ? null : row["DetailTableName"].ToString();
                if (hasDetail && string.IsNullOrEmpty(book.DetailTableName))
                {
                    book.DetailTableName = book.HeaderTableName + DetailTableSuffix;
                    SqlHelper.ExecuteNonQuery("UPDATE Book SET HeaderTableName = @HeaderTableName, DetailTableName = @DetailTableName WHERE Id = @Id", ConnectionString,
                        "@HeaderTableName", book.HeaderTableName, "@DetailTableName", book.DetailTableName, "@Id", book.Id);
                    return true;
                }
                return false;
            }

            book.HeaderTableName = TableName(book.HeaderTableName, book.Name);
            book.DetailTableName = hasDetail ? (string.IsNullOrEmpty(book.DetailTableName) ? book.HeaderTableName + DetailTableSuffix : book.DetailTableName) : null;
            SqlHelper.ExecuteNonQuery("INSERT INTO Book (Name, Description, HeaderTableName, DetailTableName, FolioActual) VALUES (@Name, @Description, @HeaderTableName, @DetailTableName, @FolioActual)", ConnectionString,
                "@Name", book.Name, "@Description", book.Description ?? book.Name, "@HeaderTableName", book.HeaderTableName, "@DetailTableName", book.DetailTableName, "@FolioActual", book.ActualFolio);
            book.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT Id FROM Book WHERE Name = @Name", ConnectionString, "@Name", book.Name));
            return true;
        }

        /// <summary>
        /// Creates the table with its key columns and the fields' columns, or adds to an existing
        /// table the fields' columns it lacks. Returns true when it created or added anything.
        /// </summary>
        private bool VerifyTable(string tableName, string[] keyColumns, List<CLS_Template_Fields> fields)
        {
            HashSet<string> columns = GetColumns(tableName);
            HashSet<string> wanted = new HashSet<string>(keyColumns, StringComparer.OrdinalIgnoreCase);
            List<CLS_Template_Fields> missing = new List<CLS_Template_Fields>();
            foreach (CLS_Template_Fields field in fields)
            {
                if (wanted.Add(field.FieldName) && (columns == null || !columns.Contains(field.FieldName)))
                {
                    missing.Add(field);
                }
            }

            if (columns == null)
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendFormat("CREATE TABLE {0} ([Id] INT IDENTITY(1,1) PRIMARY KEY", Quote(tableName));
                foreach (string key in keyColumns.Skip(1))
                {
                    sql.AppendFormat(", {0} INT NULL", Quote(key));
                }
                foreach (CLS_Template_Fields field in missing)
                {
                    sql.AppendFormat(", {0} {1} NULL", Quote(field.FieldName), GetSqlType(field));
                }
                sql.Append(")");
                SqlHelper.ExecuteNonQuery(sql.ToString(), ConnectionString);
                return true;
            }
            foreach (CLS_Template_Fields field in missing)
            {
                SqlHelper.ExecuteNonQuery(string.Format("ALTER TABLE {0} ADD {1} {2} NULL", Quote(tableName), Quote(field.FieldName), GetSqlType(field)), ConnectionString);
            }
            return missing.Count > 0;
        }

        /// <summary>
        /// The table's column names, or null when the table does not exist.
        /// </summary>
        private HashSet<string> GetColumns(string tableName)
        {
            DataTable probe;
            try
            {
                probe = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM {0} WHERE 1 = 0", Quote(tableName)), ConnectionString);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                return null;
            }
            HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in probe.Columns)
            {
                columns.Add(column.ColumnName);
            }
            return columns;
        }

        /// <summary>
        /// Stores the template of the book (by book and description) and the fields it lacks.
        /// Returns true when it created the template, changed its version or added fields.
        /// </summary>
        private bool VerifyTemplate(int bookId, CLS_Template template, List<CLS_Template_Fields> fields)
        {
            bool changed = false;
            DataTable stored = SqlHelper.ExecuteDatatable("SELECT Id, Version, TemplateType FROM Template WHERE BookId = @BookId AND Description = @Description", ConnectionString,
                "@BookId", bookId, "@Description", template.Description ?? string.Empty);
            if (stored.Rows.Count == 0)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO Template (BookId, Description, Version, TemplateType) VALUES (@BookId, @Description, @Version, @TemplateType)", ConnectionString,
                    "@BookId", bookId, "@Description", template.Description ?? string.Empty, "@Version", template.Version, "@TemplateType", (int)template.TemplateType);
                template.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT MAX(Id) FROM Template WHERE BookId = @BookId AND Description = @Description", ConnectionString,
                    "@BookId", bookId, "@Description", template.Description ?? string.Empty));
                changed = true;
            }
            else
            {
                DataRow row = stored.Rows[0];
                template.Id = Convert.ToInt32(row["Id"]);
                if (!string.Equals(Convert.ToString(row["Version"]), template.Version ?? string.Empty) || Convert.ToInt32(row["TemplateType"]) != (int)template.TemplateType)
                {
                    SqlHelper.ExecuteNonQuery("UPDATE Template SET Version = @Version, TemplateType = @TemplateType WHERE Id = @Id", ConnectionString,
                        "@Version", template.Version, "@TemplateType", (int)template.TemplateType, "@Id", template.Id);
                    changed = true;
                }
            }

            HashSet<string> storedFields = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in SqlHelper.ExecuteDatatable("SELECT FieldName FROM TemplateField WHERE TemplateId = @TemplateId", ConnectionString, "@TemplateId", template.Id).Rows)
            {
                storedFields.Add(row["FieldName"].ToString());
            }
            foreach (CLS_Template_Fields field in fields)
            {
                if (storedFields.Add(field.FieldName))
                {
                    SqlHelper.ExecuteNonQuery("INSERT INTO TemplateField (TemplateId, FieldName, Description, FieldType, Length, SectionType, TabIndex, Hide, isMandatory, Read_Only, DefaultValue) " +
                        "VALUES (@TemplateId, @FieldName, @Description, @FieldType, @Length, @SectionType, @TabIndex, @Hide, @isMandatory, @Read_Only, @DefaultValue)", ConnectionString,
                        "@TemplateId", template.Id, "@FieldName", field.FieldName, "@Description", field.Description, "@FieldType", field.FieldType, "@Length", field.Length,
                        "@SectionType", field.SectionType == 'D' ? "D" : "E", "@TabIndex", field.TabIndex, "@Hide", field.Hide, "@isMandatory", field.isMandatory,
                        "@Read_Only", field.Read_Only, "@DefaultValue", field.DefaultValue);
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// The book's header table name, or its name when it gives none.
        /// </summary>
        private static string TableName(string headerTableName, string bookName)
        {
            return string.IsNullOrEmpty(headerTableName) ? bookName : headerTableName;
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        private static string RemoveAccents(string text)
        {
            StringBuilder plain = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                {
                    plain.Append(c);
                }
            }
            return plain.ToString();
        }
        #endregion
    }
}
