using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.DAO;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Saves the modules' procedure texts in the procedures catalogue.
    /// </summary>
    public class CLS_ProceduresDbBAL
    {
        #region Campos
        private readonly CLS_ProceduresDbDAL _DAL = new CLS_ProceduresDbDAL();
        #endregion

        #region Metodos
        /// <summary>
        /// Inserts or updates the procedure; returns its Id.
        /// </summary>
        public int Save(CLS_ProceduresDbInfo Info)
        {
            return _DAL.Save(Info);
        }

        /// <summary>
        /// The stored procedure with the Id, or null.
        /// </summary>
        public CLS_ProceduresDbInfo GetEntityObjects(int Id)
        {
            return _DAL.GetProcedureById(Id);
        }

        /// <summary>
        /// Records the procedure's stored text as its base text.
        /// </summary>
        public void UpdateBaseStoredProcedure(CLS_ProceduresDbInfo Info)
        {
            _DAL.UpdateBaseStoredProcedure(Info);
        }
        #endregion
    }
}
