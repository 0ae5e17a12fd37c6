using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Which module (assembly) brought which book, and with which template (table
    /// AppExtAssemblyBookConfig in the system database).
    /// </summary>
    public static class CLS_AppExtAssemblyBookConfig
    {
        #region Metodos
        /// <summary>
        /// Records that the assembly owns the structure's book with the given template; a book
        /// already registered for the assembly gets the new template id.
        /// </summary>
        public static void RegisterBookStruct(string AssemblyName, int TemplateId, CLS_BookStructure BookStruct)
        {
            string connectionString = GLOBAL.CONFIG.CONN_STRING_BOOK;
            int bookId = BookStruct.Book.Id;
            if (bookId <= 0)
            {
                bookId = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT Id FROM Book WHERE Name = @Name", connectionString, "@Name", BookStruct.Book.Name) ?? 0);
            }
            if (bookId <= 0)
            {
                throw new Exception(string.Format("El libro {0} no está registrado.", BookStruct.Book.Name));
            }
            object id = SqlHelper.ExecuteScalar("SELECT Id FROM AppExtAssemblyBookConfig WHERE AssemblyName = @AssemblyName AND BookId = @BookId", connectionString,
                "@AssemblyName", AssemblyName, "@BookId", bookId);
            if (id == null)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO AppExtAssemblyBookConfig (AssemblyName, BookId, TemplateId, TemplateName) VALUES (@AssemblyName, @BookId, @TemplateId, @TemplateName)", connectionString,
                    "@AssemblyName", AssemblyName, "@BookId", bookId, "@TemplateId", TemplateId, "@TemplateName", BookStruct.TemplateName);
            }
            else
            {
                SqlHelper.ExecuteNonQuery("UPDATE AppExtAssemblyBookConfig SET TemplateId = @TemplateId, TemplateName = @TemplateName WHERE Id = @Id", connectionString,
                    "@TemplateId", TemplateId, "@TemplateName", BookStruct.TemplateName, "@Id", Convert.ToInt32(id));
            }
        }
        #endregion
    }
}
