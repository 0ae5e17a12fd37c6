using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer
{
    /// <summary>
    /// Writes documents of a book. A document is one row of the book's header table (Id, NUM_DOC
    /// and the header fields) and any number of rows of its detail table (Id, FK_Id = the
    /// header's Id, Num_Doc and the detail fields). The tables come from the Book catalogue, and
    /// each new document takes the next folio of its book (Book.FolioActual) as its NUM_DOC.
    /// </summary>
    public static class Functions
    {
        #region Constantes
        /// <summary>
        /// Patterns in which the callers send dates ("yyyyMMdd HH:mm:ss"); other dates come as the
        /// current culture's text.
        /// </summary>
        private static readonly string[] DateFormats = { "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd" };
        #endregion

        #region Metodos
        /// <summary>
        /// Adds a document to the book: its header row with the book's next folio and, when
        /// Details is not null, one detail row per list. Returns the Id of the header row.
        /// </summary>
        public static int InsertinBook(string BookName, List<CLS_FieldValues> Header, List<List<CLS_FieldValues>> Details, string ConnectionString)
        {
            ConnectionString = CLS_MAESTRA.GetConnectionString(ConnectionString);
            string headerTable = GetTable(BookName, ConnectionString, out string detailTable);

            SqlHelper.ExecuteNonQuery("UPDATE Book SET FolioActual = FolioActual + 1 WHERE Name = @Name", ConnectionString, "@Name", BookName);
            int folio = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT FolioActual FROM Book WHERE Name = @Name", ConnectionString, "@Name", BookName));

            List<CLS_FieldValues> fields = new List<CLS_FieldValues>(Header ?? new List<CLS_FieldValues>());
            if (!fields.Exists(f => string.Equals(f.FieldName, "NUM_DOC", StringComparison.OrdinalIgnoreCase)))
            {
                fields.Insert(0, new CLS_FieldValues("NUM_DOC", folio.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
            }
            List<object> parameters = new List<object>();
            string sql = BuildInsert(headerTable, fields, parameters) + "; SELECT SCOPE_IDENTITY()";
            int id = Convert.ToInt32(SqlHelper.ExecuteScalar(sql, ConnectionString, parameters.ToArray()));

            InsertDetails(detailTable, Details, id, folio, ConnectionString);
            return id;
        }

        /// <summary>
        /// Sets the given header fields of the document with this Id and, when Details is not
        /// null, replaces its detail rows with the given ones. Returns the Id, or 0 when the book
        /// has no document with that Id.
        /// </summary>
        public static int UpdateinBook(string BookName, List<CLS_FieldValues> Header, List<List<CLS_FieldValues>> Details, int Id, string ConnectionString)
        {
            ConnectionString = CLS_MAESTRA.GetConnectionString(ConnectionString);
            string headerTable = GetTable(BookName, ConnectionString, out string detailTable);

            object numDoc = SqlHelper.ExecuteScalar(string.Format("SELECT NUM_DOC FROM {0} WHERE Id = @Id", Quote(headerTable)), ConnectionString, "@Id", Id);
            if (numDoc == null && Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("SELECT COUNT(*) FROM {0} WHERE Id = @Id", Quote(headerTable)), ConnectionString, "@Id", Id)) == 0)
            {
                return 0;
            }

            if (Header != null && Header.Count > 0)
            {
                List<object> parameters = new List<object>();
                StringBuilder sql = new StringBuilder();
                sql.AppendFormat("UPDATE {0} SET ", Quote(headerTable));
                for (int i = 0; i < Header.Count; i++)
                {
                    sql.AppendFormat("{0}{1} = @p{2}", i > 0 ? ", " : string.Empty, Quote(Header[i].FieldName), i);
                    parameters.Add("@p" + i);
                    parameters.Add(GetValue(Header[i]));
                }
                sql.Append(" WHERE Id = @Id");
                parameters.Add("@Id");
                parameters.Add(Id);
                SqlHelper.ExecuteNonQuery(sql.ToString(), ConnectionString, parameters.ToArray());
            }

            if (Details != null)
            {
                if (!string.IsNullOrEmpty(detailTable))
                {
                    SqlHelper.ExecuteNonQuery(string.Format("DELETE FROM {0} WHERE FK_Id = @Id", Quote(detailTable)), ConnectionString, "@Id", Id);
                }
                InsertDetails(detailTable, Details, Id, numDoc == null ? 0 : Convert.ToInt32(numDoc), ConnectionString);
            }
            return Id;
        }

        /// <summary>
        /// The book's header table (and detail table); an unknown book is an error.
        /// </summary>
        private static string GetTable(string BookName, string ConnectionString, out string detailTable)
        {
            CLS_MAESTRA maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
            string headerTable = maestra.GetHeaderTableName(BookName);
            if (string.IsNullOrEmpty(headerTable))
            {
                throw new Exception(string.Format("El libro {0} no existe en el catálogo de libros.", BookName));
            }
            detailTable = maestra.GetDetailTableName(BookName);
            return headerTable;
        }

        private static void InsertDetails(string detailTable, List<List<CLS_FieldValues>> Details, int headerId, int folio, string ConnectionString)
        {
            if (Details == null || Details.Count == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(detailTable))
            {
                throw new Exception("El libro no tiene tabla de detalle.");
            }
            foreach (List<CLS_FieldValues> detail in Details)
            {
                List<CLS_FieldValues> fields = new List<CLS_FieldValues>
                {
                    new CLS_FieldValues("FK_Id", headerId.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC),
                    new CLS_FieldValues("Num_Doc", folio.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC)
                };
                fields.AddRange(detail);
                List<object> parameters = new List<object>();
                SqlHelper.ExecuteNonQuery(BuildInsert(detailTable, fields, parameters), ConnectionString, parameters.ToArray());
            }
        }

        private static string BuildInsert(string table, List<CLS_FieldValues> fields, List<object> parameters)
        {
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            for (int i = 0; i < fields.Count; i++)
            {
                columns.AppendFormat("{0}{1}", i > 0 ? ", " : string.Empty, Quote(fields[i].FieldName));
                values.AppendFormat("{0}@p{1}", i > 0 ? ", " : string.Empty, i);
                parameters.Add("@p" + i);
                parameters.Add(GetValue(fields[i]));
            }
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Quote(table), columns, values);
        }

        /// <summary>
        /// The field's text as the value its type stores: a number, a date, or the text itself.
        /// Empty numbers and dates are stored as NULL; text that is not a number or a date is
        /// passed as it is, for the server to convert or reject.
        /// </summary>
        private static object GetValue(CLS_FieldValues field)
        {
            string text = field.Value;
            switch (field.FieldType)
            {
                case ModEnums.FieldType.NUMERIC:
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        return null;
                    }
                    decimal number;
                    if (decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out number)
                        || decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out number))
                    {
                        return number == decimal.Truncate(number) && Math.Abs(number) <= long.MaxValue ? (object)(long)number : number;
                    }
                    return text;
                case ModEnums.FieldType.DATETIME:
                    if (string.IsNullOrWhiteSpace(text))
                    {
                        return null;
                    }
                    DateTime date;
                    if (DateTime.TryParseExact(text.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                        || DateTime.TryParse(text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                    {
                        return date;
                    }
                    return text;
                default:
                    return text;
            }
        }

        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
        #endregion
    }
}
