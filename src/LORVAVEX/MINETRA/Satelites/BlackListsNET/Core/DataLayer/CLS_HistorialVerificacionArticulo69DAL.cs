/*
 * Stores and reads the history of verification runs, one row of counts, amounts, article, message,
 * action and run key per entry, in the book named by BookName. Reads go through Query and are
 * turned into entities by getEntityObject, which fills only the columns the result actually has.
 * Writes build their column list in HeaderValues, shared by Insert and Update, and pass it to
 * Functions.InsertinBook or Functions.UpdateinBook. GetHistorial is the only method that reads
 * from a connection the caller supplies instead of the book's own ConnectionString. AlterBook
 * changes the message column's type in an existing table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_HistorialVerificacionArticulo69Info.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// HistorialVerificacionArticulo69 Datalayer: one row per verification run (Art. 69, 69-B,
  /// DOF and notifications), with its totals.
  /// </summary>
  public class CLS_HistorialVerificacionArticulo69DAL : CLS_BookDAL
  {
    #region Constants
    public const string BookName = "HistorialVerificacionArticulo69";
    #endregion

    #region Business Methods
    public CLS_HistorialVerificacionArticulo69DAL()
      : base(BookName)
    {
    }

    public CLS_HistorialVerificacionArticulo69Info GetEntityObject(Int32 Id)
    {
      // There is no TOP or ORDER BY, so if Id is ever repeated, only the first row the database
      // returns is mapped.
      DataTable dt = Query(ConnectionString, "SELECT * FROM {0} WHERE Id = @Id", "@Id", Id);
      if (dt != null && dt.Rows.Count > 0)
      {
        return getEntityObject(dt.Rows[0]);
      }
      return null;
    }

    /// <summary>
    /// Entries of one verification run, identified by its key.
    /// </summary>
    public List<CLS_HistorialVerificacionArticulo69Info> GetEntityObjectByClave(string ClaveVerificacion)
    {
      // The list is created before the query, so the caller gets an empty list and never null when
      // the query returns nothing or returns null.
      List<CLS_HistorialVerificacionArticulo69Info> list = new List<CLS_HistorialVerificacionArticulo69Info>();
      DataTable dt = Query(ConnectionString, "SELECT * FROM {0} WHERE " + F.ClaveVerificacion + " = @Clave ORDER BY Id", "@Clave", ClaveVerificacion);
      if (dt != null)
      {
        foreach (DataRow row in dt.Rows)
        {
          list.Add(getEntityObject(row));
        }
      }
      return list;
    }

    /// <summary>
    /// Latest entry whose Articulo is one of the given texts; null when there is none.
    /// </summary>
    public CLS_HistorialVerificacionArticulo69Info GetLastByArticulo(string[] Articulos, bool? Individual)
    {
      // Each article becomes its own parameter. parameters holds name and value in alternating
      // order, the flat form Query receives. For { "69", "69-B" } this builds names @A0,@A1 and
      // parameters "@A0","69","@A1","69-B". Articulos must not be null.
      List<object> parameters = new List<object>();
      List<string> names = new List<string>();
      for (int i = 0; i < Articulos.Length; i++)
      {
        names.Add("@A" + i);
        parameters.AddRange(new object[] { "@A" + i, Articulos[i] });
      }
      string sql = "SELECT TOP 1 * FROM {0} WHERE " + F.Articulo + " IN (" + string.Join(",", names) + ")";
      // An individual verification checks a single RFC; a general one a list.
      if (Individual.HasValue)
      {
        // True keeps runs with TotalVericacion of 0 or 1, false keeps runs with 2 or more, and
        // null adds no condition. A run over 1 RFC therefore counts as individual, and a run over
        // 5 RFCs counts as general.
        sql += Individual.Value ? " AND " + F.TotalVericacion + " <= 1" : " AND " + F.TotalVericacion + " > 1";
      }
      // With TOP 1, the descending order picks the matching row with the highest Id.
      sql += " ORDER BY Id DESC";
      DataTable dt = Query(ConnectionString, sql, parameters.ToArray());
      if (dt != null && dt.Rows.Count > 0)
      {
        return getEntityObject(dt.Rows[0]);
      }
      return null;
    }

    /// <summary>
    /// History of the database given, with the company's name and RFC in the first columns.
    /// Articulos limits the rows to those articles (null: every row). Null when the book does
    /// not exist there.
    /// </summary>
    public DataTable GetHistorial(string Connection, string NombreEmpresa, string RfcEmpresa, string[] Articulos)
    {
      // A null company name or RFC is sent as an empty string, so the two constant columns are
      // never DBNull.
      List<object> parameters = new List<object>() { "@Empresa", NombreEmpresa ?? string.Empty, "@RfcEmpresa", RfcEmpresa ?? string.Empty };
      // Empresa and RfcEmpresa are the same parameter values repeated on every row, followed by
      // all history columns. This lets rows from several companies' databases be combined with the
      // company still identifiable.
      string sql = "SELECT @Empresa AS Empresa, @RfcEmpresa AS RfcEmpresa, H.* FROM {0} H";
      // A null array means no WHERE clause at all. Otherwise the IN list is built the same way as
      // in GetLastByArticulo, with parameters appended after the two company ones.
      if (Articulos != null)
      {
        List<string> names = new List<string>();
        for (int i = 0; i < Articulos.Length; i++)
        {
          names.Add("@A" + i);
          parameters.AddRange(new object[] { "@A" + i, Articulos[i] });
        }
        sql += " WHERE H." + F.Articulo + " IN (" + string.Join(",", names) + ")";
      }
      sql += " ORDER BY H.Id DESC";
      // Connection is used here instead of ConnectionString, so the rows come from whichever
      // database the caller names, newest Id first.
      return Query(Connection, sql, parameters.ToArray());
    }

    /// <summary>
    /// Maps one history row to an entity. A column that is DBNull keeps the entity's default value.
    /// </summary>
    private CLS_HistorialVerificacionArticulo69Info getEntityObject(DataRow row)
    {
      CLS_HistorialVerificacionArticulo69Info info = new CLS_HistorialVerificacionArticulo69Info();
      // Id is only checked for DBNull, not for existence, so every row passed here must carry an
      // Id column.
      if (row["Id"] != Convert.DBNull)
      {
        info.Id = Convert.ToInt32(row["Id"]);
      }
      // Every other column is checked with Columns.Contains first. A table that lacks a column
      // leaves that property at its default instead of throwing.
      if (row.Table.Columns.Contains(F.FechaVerificacion) && row[F.FechaVerificacion] != Convert.DBNull)
      {
        info.FechaVerificacion = Convert.ToDateTime(row[F.FechaVerificacion]);
      }
        if (row.Table.Columns.Contains(F.TotalVericacion) && row[F.TotalVericacion] != Convert.DBNull)
        {
          info.TotalVericacion = Convert.ToDouble(row[F.TotalVericacion]);
        }
        if (row.Table.Columns.Contains(F.CantidadEncontrados) && row[F.CantidadEncontrados] != Convert.DBNull)
        {
          info.CantidadEncontrados = Convert.ToDouble(row[F.CantidadEncontrados]);
        }
        if (row.Table.Columns.Contains(F.CantidadRFCProveedores) && row[F.CantidadRFCProveedores] != Convert.DBNull)
        {
          info.CantidadRFCProveedores = Convert.ToDouble(row[F.CantidadRFCProveedores]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantesProveedores_GDA) && row[F.TotalComprobantesProveedores_GDA] != Convert.DBNull)
        {
          info.TotalComprobantesProveedores_GDA = Convert.ToDouble(row[F.TotalComprobantesProveedores_GDA]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalProveedores_GDA) && row[F.MontoTotalProveedores_GDA] != Convert.DBNull)
        {
          info.MontoTotalProveedores_GDA = Convert.ToDouble(row[F.MontoTotalProveedores_GDA]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantesProveedores_AUD) && row[F.TotalComprobantesProveedores_AUD] != Convert.DBNull)
        {
          info.TotalComprobantesProveedores_AUD = Convert.ToDouble(row[F.TotalComprobantesProveedores_AUD]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalProveedores_AUD) && row[F.MontoTotalProveedores_AUD] != Convert.DBNull)
        {
          info.MontoTotalProveedores_AUD = Convert.ToDouble(row[F.MontoTotalProveedores_AUD]);
        }
        if (row.Table.Columns.Contains(F.CantidadRFCClientes) && row[F.CantidadRFCClientes] != Convert.DBNull)
        {
          info.CantidadRFCClientes = Convert.ToDouble(row[F.CantidadRFCClientes]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantesClientes_GDA) && row[F.TotalComprobantesClientes_GDA] != Convert.DBNull)
        {
          info.TotalComprobantesClientes_GDA = Convert.ToDouble(row[F.TotalComprobantesClientes_GDA]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalClientes_GDA) && row[F.MontoTotalClientes_GDA] != Convert.DBNull)
        {
          info.MontoTotalClientes_GDA = Convert.ToDouble(row[F.MontoTotalClientes_GDA]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantesClientes_AUD) && row[F.TotalComprobantesClientes_AUD] != Convert.DBNull)
        {
          info.TotalComprobantesClientes_AUD = Convert.ToDouble(row[F.TotalComprobantesClientes_AUD]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalClientes_AUD) && row[F.MontoTotalClientes_AUD] != Convert.DBNull)
        {
          info.MontoTotalClientes_AUD = Convert.ToDouble(row[F.MontoTotalClientes_AUD]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantes_GDA) && row[F.TotalComprobantes_GDA] != Convert.DBNull)
        {
          info.TotalComprobantes_GDA = Convert.ToDouble(row[F.TotalComprobantes_GDA]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalComprobantes_GDA) && row[F.MontoTotalComprobantes_GDA] != Convert.DBNull)
        {
          info.MontoTotalComprobantes_GDA = Convert.ToDouble(row[F.MontoTotalComprobantes_GDA]);
        }
        if (row.Table.Columns.Contains(F.TotalComprobantes_AUD) && row[F.TotalComprobantes_AUD] != Convert.DBNull)
        {
          info.TotalComprobantes_AUD = Convert.ToDouble(row[F.TotalComprobantes_AUD]);
        }
        if (row.Table.Columns.Contains(F.MontoTotalComprobantes_AUD) && row[F.MontoTotalComprobantes_AUD] != Convert.DBNull)
        {
          info.MontoTotalComprobantes_AUD = Convert.ToDouble(row[F.MontoTotalComprobantes_AUD]);
        }
        if (row.Table.Columns.Contains(F.Origen) && row[F.Origen] != Convert.DBNull)
        {
          info.Origen = Convert.ToDouble(row[F.Origen]);
        }
        if (row.Table.Columns.Contains(F.CantidadRFC_SN_Registrar) && row[F.CantidadRFC_SN_Registrar] != Convert.DBNull)
        {
          info.CantidadRFC_SN_Registrar = Convert.ToDouble(row[F.CantidadRFC_SN_Registrar]);
        }
        if (row.Table.Columns.Contains(F.ProveedoresDuplicados) && row[F.ProveedoresDuplicados] != Convert.DBNull)
        {
          // The duplicate counters are read as Int32, unlike the other totals.
          info.ProveedoresDuplicados = Convert.ToInt32(row[F.ProveedoresDuplicados]);
        }
        if (row.Table.Columns.Contains(F.ClientesDuplicados) && row[F.ClientesDuplicados] != Convert.DBNull)
        {
          info.ClientesDuplicados = Convert.ToInt32(row[F.ClientesDuplicados]);
        }
        if (row.Table.Columns.Contains(F.RegProveedoresDuplicados) && row[F.RegProveedoresDuplicados] != Convert.DBNull)
        {
          info.RegProveedoresDuplicados = Convert.ToInt32(row[F.RegProveedoresDuplicados]);
        }
        if (row.Table.Columns.Contains(F.RegClientesDuplicados) && row[F.RegClientesDuplicados] != Convert.DBNull)
        {
          info.RegClientesDuplicados = Convert.ToInt32(row[F.RegClientesDuplicados]);
        }
        if (row.Table.Columns.Contains(F.RegistrosDuplicados) && row[F.RegistrosDuplicados] != Convert.DBNull)
        {
          info.RegistrosDuplicados = Convert.ToInt32(row[F.RegistrosDuplicados]);
        }
        if (row.Table.Columns.Contains(F.Articulo) && row[F.Articulo] != Convert.DBNull)
        {
          // Text columns are copied with ToString, so an empty string in the table stays empty
          // rather than becoming null.
          info.Articulo = row[F.Articulo].ToString();
        }
        if (row.Table.Columns.Contains(F.Message) && row[F.Message] != Convert.DBNull)
        {
          info.Message = row[F.Message].ToString();
        }
        if (row.Table.Columns.Contains(F.Accion) && row[F.Accion] != Convert.DBNull)
        {
          info.Accion = row[F.Accion].ToString();
        }
        if (row.Table.Columns.Contains(F.ClaveVerificacion) && row[F.ClaveVerificacion] != Convert.DBNull)
        {
          info.ClaveVerificacion = row[F.ClaveVerificacion].ToString();
        }
      return info;
    }

    /// <summary>
    /// Builds the full column list for both Insert and Update. Id is left out because Update passes
    /// it to Functions.UpdateinBook separately, and every other column is written each time.
    /// </summary>
    private List<CLS_FieldValues> HeaderValues(CLS_HistorialVerificacionArticulo69Info Historial)
    {
      List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
      // The yyyyMMdd HH:mm:ss form is one SQL Server reads the same under any language setting. 5
      // March 2024 15:04:00 becomes "20240305 15:04:00".
      lstHeader.Add(new CLS_FieldValues(F.FechaVerificacion, Historial.FechaVerificacion.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
      // InvariantCulture keeps the decimal point a dot, so 1234.5 is sent as "1234.5" even under a
      // culture that writes "1234,5".
      lstHeader.Add(new CLS_FieldValues(F.TotalVericacion, Historial.TotalVericacion.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.CantidadEncontrados, Historial.CantidadEncontrados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.CantidadRFCProveedores, Historial.CantidadRFCProveedores.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantesProveedores_GDA, Historial.TotalComprobantesProveedores_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalProveedores_GDA, Historial.MontoTotalProveedores_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantesProveedores_AUD, Historial.TotalComprobantesProveedores_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalProveedores_AUD, Historial.MontoTotalProveedores_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.CantidadRFCClientes, Historial.CantidadRFCClientes.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantesClientes_GDA, Historial.TotalComprobantesClientes_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalClientes_GDA, Historial.MontoTotalClientes_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantesClientes_AUD, Historial.TotalComprobantesClientes_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalClientes_AUD, Historial.MontoTotalClientes_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantes_GDA, Historial.TotalComprobantes_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalComprobantes_GDA, Historial.MontoTotalComprobantes_GDA.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.TotalComprobantes_AUD, Historial.TotalComprobantes_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.MontoTotalComprobantes_AUD, Historial.MontoTotalComprobantes_AUD.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.Origen, Historial.Origen.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.CantidadRFC_SN_Registrar, Historial.CantidadRFC_SN_Registrar.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.ProveedoresDuplicados, Historial.ProveedoresDuplicados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.ClientesDuplicados, Historial.ClientesDuplicados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.RegProveedoresDuplicados, Historial.RegProveedoresDuplicados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.RegClientesDuplicados, Historial.RegClientesDuplicados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(F.RegistrosDuplicados, Historial.RegistrosDuplicados.ToString(CultureInfo.InvariantCulture), ModEnums.FieldType.NUMERIC));
      // The four text fields are sent as they are, with no formatting.
      lstHeader.Add(new CLS_FieldValues(F.Articulo, Historial.Articulo, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(F.Message, Historial.Message, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(F.Accion, Historial.Accion, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(F.ClaveVerificacion, Historial.ClaveVerificacion, ModEnums.FieldType.STRING));
      return lstHeader;
    }

    public Int32 Insert(CLS_HistorialVerificacionArticulo69Info Historial)
    {
      // Returns whatever Functions.InsertinBook returns, or 0 for a null entry or a missing table
      // name.
      if (Historial != null && !String.IsNullOrEmpty(HeaderTableName(ConnectionString)))
      {
        return Functions.InsertinBook(BookName, HeaderValues(Historial), null, ConnectionString);
      }
      return 0;
    }

    public Int32 Update(CLS_HistorialVerificacionArticulo69Info Historial)
    {
      if (Historial != null && !String.IsNullOrEmpty(HeaderTableName(ConnectionString)))
      {
        // Historial.Id selects the row to overwrite with every value from HeaderValues.
        return Functions.UpdateinBook(BookName, HeaderValues(Historial), null, Historial.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Widens the message column, which holds the whole outcome text of a run.
    /// </summary>
    public Int32 AlterBook()
    {
      // The table name is looked up against ConnectionString, the same connection the ALTER runs
      // on.
      string tableName = HeaderTableName(ConnectionString);
      if (!string.IsNullOrEmpty(tableName))
      {
        // nvarchar(max) removes the length limit on the message text, and NULL keeps rows without
        // a message valid. The result of ExecuteNonQuery is returned, or 0 when there is no table.
        return SqlHelper.ExecuteNonQuery(@"ALTER TABLE [dbo]." + tableName + @" ALTER COLUMN [" + F.Message + "] nvarchar(max) NULL", ConnectionString);
      }
      return 0;
    }
    #endregion
  }
}
