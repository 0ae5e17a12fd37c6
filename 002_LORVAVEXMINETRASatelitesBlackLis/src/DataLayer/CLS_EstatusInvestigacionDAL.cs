using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// EstatusInvestigacion Datalayer: catalogue of the investigation statuses a user can give a
  /// listed taxpayer.
  /// </summary>
  public class CLS_EstatusInvestigacionDAL
  {
    #region Constants
    public const string BookName = "EstatusInvestigacion";
    #endregion

    #region Members
    private string m_ConnectionString;
    #endregion

    #region Business Methods
    /// <summary>
    /// The book lives in the system database.
    /// </summary>
    public CLS_EstatusInvestigacionDAL()
    {
      ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
    }

    public string ConnectionString
    {
      get
      {
        return m_ConnectionString;
      }
      set
      {
        m_ConnectionString = value;
      }
    }

    private string HeaderTableName()
    {
      if (String.IsNullOrEmpty(ConnectionString))
      {
        return string.Empty;
      }
      CLS_MAESTRA cls_maestra = new CLS_MAESTRA
      {
        ConnectionString = ConnectionString
      };
      return cls_maestra.GetHeaderTableName(BookName);
    }

    /// <summary>
    /// Id, Estatus and Descripcion of every status, in catalogue order; null when the book does
    /// not exist.
    /// </summary>
    public DataTable GetAll()
    {
      string tableName = HeaderTableName();
      if (string.IsNullOrEmpty(tableName))
      {
        return null;
      }
      return SqlHelper.ExecuteDatatable(String.Format(@"SELECT Id, {1}, {2} FROM {0} ORDER BY Id", tableName, CLS_EstatusInvestigacionInfo.FielNames.Estatus, CLS_EstatusInvestigacionInfo.FielNames.Descripcion), ConnectionString);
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
