using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// A book a module brings: the module (assembly) it is registered under, the book's catalogue
    /// entry and the template whose fields become the book's columns.
    /// </summary>
    public class CLS_BookStructure
    {
        #region Constructores
        public CLS_BookStructure(string AssemblyName, CLS_BookInfo Book, string TemplateName, CLS_Template Template)
        {
            this.AssemblyName = AssemblyName;
            this.Book = Book;
            this.TemplateName = TemplateName;
            this.Template = Template;
        }
        #endregion

        #region Propiedades
        public string AssemblyName { get; set; }
        public CLS_BookInfo Book { get; set; }
        public string TemplateName { get; set; }
        public CLS_Template Template { get; set; }
        #endregion
    }
}
