using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.DAO;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer.InternalBooks
{
    /// <summary>
    /// Reads the procedures catalogue of the books (ProceduresDb).
    /// </summary>
    public class CLS_BooksCatalogProcedures
    {
        #region Metodos
        /// <summary>
        /// The procedure stored under the name, or null.
        /// </summary>
        public CLS_ProceduresDbInfo GetEntityObject(string Name)
        {
            return new CLS_ProceduresDbDAL().GetProcedureByName(Name);
        }
        #endregion
    }
}
