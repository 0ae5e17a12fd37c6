using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// Base of the satellite's book DALs: the connection string (the system database unless set
  /// otherwise) and the book's tables, looked up in the book catalogue (CLS_MAESTRA).
  /// </summary>
  public abstract class CLS_BookDAL
  {
    #region Members
    private readonly string m_BookName;
    #endregion

    #region Business Methods
    /// <summary>
    /// The book lives in the system database; without settings nothing is read.
    /// </summary>
    protected CLS_BookDAL(string BookName)
    {
      m_BookName = BookName;
      if (LORVAVEX.PROCNASA.GLOBAL.CONFIG != null)
      {
        ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
      }
    }

    public string ConnectionString { get; set; }

    protected string Book
    {
      get { return m_BookName; }
    }

    /// <summary>
    /// The book's header table in the database of Connection; empty when there is no
    /// connection string or no such book.
    /// </summary>
    protected string HeaderTableName(string Connection)
    {
      return String.IsNullOrEmpty(Connection) ? string.Empty : new CLS_MAESTRA { ConnectionString = Connection }.GetHeaderTableName(m_BookName);
    }

    protected string HeaderTableName()
    {
      return HeaderTableName(ConnectionString);
    }

    protected string DetailTableName()
    {
      return String.IsNullOrEmpty(ConnectionString) ? string.Empty : new CLS_MAESTRA { ConnectionString = ConnectionString }.GetDetailTableName(m_BookName);
    }

    /// <summary>
    /// Runs a query on the book's table ({0} in Sql) with the parameters given as name/value
    /// pairs; null when the book does not exist in that database.
    /// </summary>
    protected DataTable Query(string Connection, string Sql, params object[] Parameters)
    {
      string tableName = HeaderTableName(Connection);
      return string.IsNullOrEmpty(tableName) ? null : SqlHelper.ExecuteDatatable(String.Format(Sql, tableName), Connection, Parameters);
    }
    #endregion
  }
}
