using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras
{
  /// <summary>
  /// BitacoraNotificaciones Datalayer: log of the 69-B notifications list downloads.
  /// </summary>
  public class CLS_BitacoraNotificacionesDAL : CLS_BitacoraDescargaDAL<CLS_BitacoraNotificacionesInfo, CLS_BitacoraNotificacionesDETInfo>
  {
    #region Constants
    public const string BookName = "BitacoraNotificaciones";
    /// <summary>
    /// Book the notifications list is imported into.
    /// </summary>
    private const string ListBookName = "LN.TB_ART_RFC_NOTIFICACIONES";
    #endregion

    #region Business Methods
    public CLS_BitacoraNotificacionesDAL()
      : base(BookName, ListBookName, "NOTIFICACIONES")
    {
    }
    #endregion
  }
}
