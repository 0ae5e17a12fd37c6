using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer
{
    /// <summary>
    /// The books of the Book catalogue: reads a book by name and creates or completes a book's
    /// structure (catalogue row, tables, template).
    /// </summary>
    public class CLS_Book
    {
        #region Propiedades
        /// <summary>
        /// The database that holds the Book catalogue; when not set, the system database of
        /// GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The catalogue row of the book with that name, or null when there is none.
        /// </summary>
        public CLS_BookInfo GetBook(string Name)
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT Id, Name, Description, HeaderTableName, DetailTableName, FolioActual FROM Book WHERE Name = @Name",
                CLS_MAESTRA.GetConnectionString(ConnectionString), "@Name", Name);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new CLS_BookInfo
            {
                Id = Convert.ToInt32(row["Id"]),
                Name = Convert.ToString(row["Name"]),
                Description = Convert.ToString(row["Description"]),
                HeaderTableName = Convert.ToString(row["HeaderTableName"]),
                DetailTableName = Convert.ToString(row["DetailTableName"]),
                ActualFolio = row["FolioActual"] == DBNull.Value ? 0 : Convert.ToInt32(row["FolioActual"])
            };
        }

        /// <summary>
        /// Creates or completes the book's catalogue row, tables and template; sets HasChanges
        /// when anything was created or added. Returns the template's Id.
        /// </summary>
        public int VerifyBookStruct(CLS_BookInfo Book, CLS_Template Template, ref bool HasChanges)
        {
            return new CLS_BookStructureDAL { ConnectionString = CLS_MAESTRA.GetConnectionString(ConnectionString) }.VerifyBookStruct(Book, Template, ref HasChanges);
        }
        #endregion
    }
}
