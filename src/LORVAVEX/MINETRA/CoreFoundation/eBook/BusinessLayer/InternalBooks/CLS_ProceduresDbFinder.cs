using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.DAO;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Looks procedures up in the procedures catalogue.
    /// </summary>
    public class CLS_ProceduresDbFinder
    {
        #region Metodos
        /// <summary>
        /// The procedure stored under the name, or null.
        /// </summary>
        public CLS_ProceduresDbInfo GetByName(string Name)
        {
            return new CLS_ProceduresDbDAL().GetProcedureByName(Name);
        }
        #endregion
    }
}
