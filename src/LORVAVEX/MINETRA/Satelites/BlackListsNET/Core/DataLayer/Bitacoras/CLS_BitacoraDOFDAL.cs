using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras
{
  /// <summary>
  /// BitacoraDOF Datalayer: log of the DOF 69-B list downloads.
  /// </summary>
  public class CLS_BitacoraDOFDAL : CLS_BitacoraDescargaDAL<CLS_BitacoraDOFInfo, CLS_BitacoraDOFDETInfo>
  {
    #region Constants
    public const string BookName = "BitacoraDOF";
    /// <summary>
    /// Book the DOF list is imported into.
    /// </summary>
    private const string ListBookName = "LN.TB_ART_RFC_DOF_CABECERA";
    #endregion

    #region Business Methods
    public CLS_BitacoraDOFDAL()
      : base(BookName, ListBookName, "DOF")
    {
    }
    #endregion
  }
}
