using System.Data;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras
{
    /// <summary>
    /// Business rules of the DOF 69-B download log (book BitacoraDOF).
    /// </summary>
    public class CLS_BitacoraDOFBAL : CLS_BitacoraDescargaBAL<CLS_BitacoraDOFDAL, CLS_BitacoraDOFInfo, CLS_BitacoraDOFDETInfo>
    {
        #region Constants
        public const string BookName = CLS_BitacoraDOFDAL.BookName;
        #endregion

        #region Metodos
        public CLS_BitacoraDOFBAL()
            : base(BookName, "Bitácora de descargas DOF 69-B")
        {
        }

        /// <summary>
        /// Totals of the imported DOF list (TIPO, EDOS, TOTAL_DESCARGADOS, TOTAL_EN_SISTEMA).
        /// </summary>
        public DataTable ResultDOF()
        {
            return ResultList("BitacoraDOFBAL");
        }
        #endregion
    }
}
