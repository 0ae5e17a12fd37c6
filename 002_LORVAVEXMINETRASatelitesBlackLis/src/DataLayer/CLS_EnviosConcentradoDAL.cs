using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_EnviosConcentradoInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// EnviosConcentrado Datalayer: who receives the consolidated mail of a module, by group,
  /// user or position.
  /// </summary>
  public class CLS_EnviosConcentradoDAL
  {
    #region Constants
    public const string BookName = "EnviosConcentrado";
    #endregion

    #region Members
    private string m_ConnectionString;
    #endregion

    #region Business Methods
    /// <summary>
    /// The book lives in the system database.
    /// </summary>
    public CLS_EnviosConcentradoDAL()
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

    public string HeaderTableName()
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
    /// Every entry (Id, Type, ModuleOrSatelite, UserOrGroupOrJob, Email); null when the book does
    /// not exist.
    /// </summary>
    public DataTable GetAll()
    {
      string tableName = HeaderTableName();
      if (string.IsNullOrEmpty(tableName))
      {
        return null;
      }
      return SqlHelper.ExecuteDatatable(String.Format("SELECT Id, {1}, {2}, {3}, {4} FROM {0} ORDER BY Id", tableName, F.Type, F.ModuleOrSatelite, F.UserOrGroupOrJob, F.Email), ConnectionString);
    }

    /// <summary>
    /// The entry of a type, group/user/position and module; null when there is none.
    /// </summary>
    public CLS_EnviosConcentradoInfo GetEntityObject(string Type, string UserOrGroupOrJob, string ModuleOrSatelite)
    {
      string tableName = HeaderTableName();
      if (string.IsNullOrEmpty(tableName))
      {
        return null;
      }
      using (SqlConnection objConnection = new SqlConnection(ConnectionString))
      using (SqlCommand objCommand = new SqlCommand(String.Format("SELECT TOP 1 * FROM {0} WHERE {1} = @Type AND {2} = @UserOrGroupOrJob AND UPPER({3}) = UPPER(@Module) ORDER BY Id", tableName, F.Type, F.UserOrGroupOrJob, F.ModuleOrSatelite), objConnection))
      {
        objCommand.Parameters.AddWithValue("@Type", (object)Type ?? DBNull.Value);
        objCommand.Parameters.AddWithValue("@UserOrGroupOrJob", (object)UserOrGroupOrJob ?? DBNull.Value);
        objCommand.Parameters.AddWithValue("@Module", (object)ModuleOrSatelite ?? DBNull.Value);
        DataTable dt = new DataTable();
        using (SqlDataAdapter adapter = new SqlDataAdapter(objCommand))
        {
          adapter.Fill(dt);
        }
        if (dt.Rows.Count == 0)
        {
          return null;
        }
        DataRow row = dt.Rows[0];
        return new CLS_EnviosConcentradoInfo
        {
          Id = Convert.ToInt32(row["Id"]),
          Type = row[F.Type].ToString(),
          ModuleOrSatelite = row[F.ModuleOrSatelite].ToString(),
          UserOrGroupOrJob = row[F.UserOrGroupOrJob].ToString(),
          Email = row[F.Email].ToString()
        };
      }
    }

    public Int32 Insert(CLS_EnviosConcentradoInfo EnviosConcentrado)
    {
      if (EnviosConcentrado != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(F.Type, EnviosConcentrado.Type, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(F.ModuleOrSatelite, EnviosConcentrado.ModuleOrSatelite, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(F.UserOrGroupOrJob, EnviosConcentrado.UserOrGroupOrJob, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(F.Email, EnviosConcentrado.Email, ModEnums.FieldType.STRING));
        return Functions.InsertinBook(BookName, lstHeader, null, ConnectionString);
      }
      return 0;
    }

    public Int32 Delete(Int32 Id)
    {
      string tableName = HeaderTableName();
      if (string.IsNullOrEmpty(tableName))
      {
        return 0;
      }
      return SqlHelper.ExecuteNonQuery(String.Format("DELETE FROM {0} WHERE Id = {1}", tableName, Id), ConnectionString);
    }
    #endregion
  }
}
