/*
 * Reads, adds and removes the rows that say who receives a module's consolidated mail. Each row
 * holds a type, a module or satellite, a group, user or position, and an email. Every method works
 * on the book named by BookName through the CLS_BookDAL base, using its ConnectionString and
 * HeaderTableName. Insert and Delete return 0 without reaching the database when the book's table
 * name is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_EnviosConcentradoInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// EnviosConcentrado Datalayer: who receives the consolidated mail of a module, by group,
  /// user or position.
  /// </summary>
  public class CLS_EnviosConcentradoDAL : CLS_BookDAL
  {
    #region Constants
    public const string BookName = "EnviosConcentrado";
    #endregion

    #region Business Methods
    public CLS_EnviosConcentradoDAL()
      : base(BookName)
    {
    }

    /// <summary>
    /// Every entry (Id, Type, ModuleOrSatelite, UserOrGroupOrJob, Email); null when the book does
    /// not exist.
    /// </summary>
    public DataTable GetAll()
    {
      // The {0} is left unformatted and handed to Query as written, and the columns come back in
      // this order, ordered by Id.
      return Query(ConnectionString, "SELECT Id, " + F.Type + ", " + F.ModuleOrSatelite + ", " + F.UserOrGroupOrJob + ", " + F.Email + " FROM {0} ORDER BY Id");
    }

    /// <summary>
    /// The entry of a type, group/user/position and module; null when there is none.
    /// </summary>
    public CLS_EnviosConcentradoInfo GetEntityObject(string Type, string UserOrGroupOrJob, string ModuleOrSatelite)
    {
      // Only the module is compared case-insensitively, by applying UPPER to both sides, so a
      // stored "BlackLists" matches "BLACKLISTS". Type and UserOrGroupOrJob must match as the
      // database collation compares them. When several rows match, TOP 1 with ORDER BY Id keeps
      // the one with the lowest Id.
      DataTable dt = Query(ConnectionString, "SELECT TOP 1 * FROM {0} WHERE " + F.Type + " = @Type AND " + F.UserOrGroupOrJob + " = @UserOrGroupOrJob AND UPPER(" + F.ModuleOrSatelite + ") = UPPER(@Module) ORDER BY Id",
        "@Type", Type, "@UserOrGroupOrJob", UserOrGroupOrJob, "@Module", ModuleOrSatelite);
      if (dt == null || dt.Rows.Count == 0)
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

    public Int32 Insert(CLS_EnviosConcentradoInfo EnviosConcentrado)
    {
      if (EnviosConcentrado != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        // Id is not among the values sent, so the new row's Id is not taken from the entry. The
        // method returns whatever Functions.InsertinBook returns, and 0 for a null entry.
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
      // The table name is formatted into the text because SQL cannot take it as a parameter, while
      // the Id is bound as @Id.
      return SqlHelper.ExecuteNonQuery(String.Format("DELETE FROM {0} WHERE Id = @Id", tableName), ConnectionString, "@Id", Id);
    }
    #endregion
  }
}
