using System.Data;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras
{
    /// <summary>
    /// Business rules of the 69-B notifications download log (book BitacoraNotificaciones).
    /// </summary>
    public class CLS_BitacoraNotificacionesBAL : CLS_BitacoraDescargaBAL<CLS_BitacoraNotificacionesDAL, CLS_BitacoraNotificacionesInfo, CLS_BitacoraNotificacionesDETInfo>
    {
        #region Constants
        public const string BookName = CLS_BitacoraNotificacionesDAL.BookName;
        #endregion

        #region Metodos
        public CLS_BitacoraNotificacionesBAL()
            : base(BookName, "Bitácora de descargas Notificaciones 69-B")
        {
        }

        /// <summary>
        /// Totals of the imported notifications list (TIPO, EDOS, TOTAL_DESCARGADOS, TOTAL_EN_SISTEMA).
        /// </summary>
        public DataTable ResultNot()
        {
            return ResultList("BitacoraNotificacionesBAL");
        }
        #endregion
    }
}
