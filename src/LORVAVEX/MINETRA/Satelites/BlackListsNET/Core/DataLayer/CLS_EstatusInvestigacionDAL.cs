using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// EstatusInvestigacion Datalayer: catalogue of the investigation statuses a user can give a
  /// listed taxpayer.
  /// </summary>
  public class CLS_EstatusInvestigacionDAL : CLS_BookDAL
  {
    #region Constants
    public const string BookName = "EstatusInvestigacion";
    #endregion

    #region Business Methods
    public CLS_EstatusInvestigacionDAL()
      : base(BookName)
    {
    }

    /// <summary>
    /// Id, Estatus and Descripcion of every status, in catalogue order; null when the book does
    /// not exist.
    /// </summary>
    public DataTable GetAll()
    {
      return Query(ConnectionString, "SELECT Id, " + CLS_EstatusInvestigacionInfo.FielNames.Estatus + ", " + CLS_EstatusInvestigacionInfo.FielNames.Descripcion + " FROM {0} ORDER BY Id");
    }

    public Int32 Insert(CLS_EstatusInvestigacionInfo EstatusInvestigacion)
    {
      if (EstatusInvestigacion != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(CLS_EstatusInvestigacionInfo.FielNames.Estatus, EstatusInvestigacion.Estatus, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(CLS_EstatusInvestigacionInfo.FielNames.Descripcion, EstatusInvestigacion.Descripcion, ModEnums.FieldType.STRING));
        return Functions.InsertinBook(BookName, lstHeader, null, ConnectionString);
      }
      return 0;
    }
    #endregion
  }
}
