using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA.DataAccess;
using H = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFInfo.FieldNames;
using D = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFDETInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras
{
  /// <summary>
  /// Log of a 69-B list download (DOF or notifications): header TInfo with its details TDet.
  /// The two logs' records are separate classes with the same fields, each property named as
  /// its column (CLS_BitacoraDOFInfo.FieldNames), so they are read and written by name.
  /// </summary>
  public abstract class CLS_BitacoraDescargaDAL<TInfo, TDet> : CLS_BookDAL
    where TInfo : class, new()
    where TDet : new()
  {
    #region Members
    private readonly string m_ListBookName;
    private readonly string m_Edos;
    private static readonly string[] HeaderFields = { H.FHA_INI, H.FHA_FIN, H.Evento, H.Articulo, H.TipoAccion, H.Estatus, H.Mensaje, H.NoControl, H.CorreoEnviado };
    private static readonly string[] DetailFields = { D.ArticuloLocal, D.TipoLocal, D.TotalDescargados };
    #endregion

    #region Business Methods
    /// <summary>
    /// ListBookName is the book the list is imported into; Edos names the list in ResultList.
    /// </summary>
    protected CLS_BitacoraDescargaDAL(string BookName, string ListBookName, string Edos)
      : base(BookName)
    {
      m_ListBookName = ListBookName;
      m_Edos = Edos;
    }

    public TInfo GetEntityObject(Int32 Id)
    {
      DataTable dt = Query(ConnectionString, @"Select * From {0} Where Id = @Id", "@Id", Id);
      if (dt != null && dt.Rows.Count > 0)
      {
        TInfo info = FromRow<TInfo>(dt.Rows[0], HeaderFields);
        int id = IdOf(info);
        Set(info, "Detalles", id > 0 ? GetDetalle(id) : new List<TDet>());
        return info;
      }
      return null;
    }

    /// <summary>
    /// A record from a row: Id and every field that is not DBNull (a null column leaves the
    /// property at its default).
    /// </summary>
    private static T FromRow<T>(DataRow row, string[] Fields) where T : new()
    {
      T info = new T();
      if (row["Id"] != Convert.DBNull)
      {
        Set(info, "Id", row["Id"]);
      }
      foreach (string field in Fields)
      {
        if (row[field] != Convert.DBNull)
        {
          Set(info, field, row[field]);
        }
      }
      return info;
    }

    /// <summary>
    /// The Id of a record.
    /// </summary>
    public static int IdOf(TInfo Bitacora)
    {
      return (int)Get(Bitacora, "Id");
    }

    private static object Get(object Info, string Name)
    {
      return Info.GetType().GetProperty(Name).GetValue(Info, null);
    }

    private static void Set(object Info, string Name, object Value)
    {
      PropertyInfo property = Info.GetType().GetProperty(Name);
      property.SetValue(Info, Value is IConvertible ? Convert.ChangeType(Value, property.PropertyType) : Value, null);
    }

    /// <summary>
    /// The fields of a record as the book stores them: dates as "yyyyMMdd HH:mm:ss", numbers
    /// as text, the e-mail flag as 1 or 0.
    /// </summary>
    private static List<CLS_FieldValues> Values(object Info, params string[] Fields)
    {
      List<CLS_FieldValues> list = new List<CLS_FieldValues>();
      foreach (string field in Fields)
      {
        object value = Get(Info, field);
        if (value is DateTime)
        {
          list.Add(new CLS_FieldValues(field, ((DateTime)value).ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
        }
        else if (value is bool)
        {
          list.Add(new CLS_FieldValues(field, ((bool)value ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
        }
        else if (value is double)
        {
          list.Add(new CLS_FieldValues(field, value.ToString().Trim(), ModEnums.FieldType.NUMERIC));
        }
        else
        {
          list.Add(new CLS_FieldValues(field, (string)value, ModEnums.FieldType.STRING));
        }
      }
      return list;
    }

    /// <summary>
    /// Detail rows, or null when there are none (InsertinBook and UpdateinBook then leave the
    /// detail table alone).
    /// </summary>
    private List<List<CLS_FieldValues>> DetailValues(TInfo Bitacora)
    {
      List<TDet> detalles = (List<TDet>)Get(Bitacora, "Detalles");
      if (detalles == null || detalles.Count == 0)
      {
        return null;
      }
      List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
      foreach (TDet item in detalles)
      {
        lstListDeta.Add(Values(item, DetailFields));
      }
      return lstListDeta;
    }

    public Int32 Insert(TInfo Bitacora)
    {
      if (Bitacora != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        return Functions.InsertinBook(Book, Values(Bitacora, HeaderFields), DetailValues(Bitacora), ConnectionString);
      }
      return 0;
    }

    public Int32 Update(TInfo Bitacora)
    {
      if (Bitacora != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        return Functions.UpdateinBook(Book, Values(Bitacora, HeaderFields), DetailValues(Bitacora), IdOf(Bitacora), ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the end time, status, message and the details.
    /// </summary>
    public Int32 UpdateResul(TInfo Bitacora)
    {
      if (Bitacora != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        return Functions.UpdateinBook(Book, Values(Bitacora, H.FHA_FIN, H.Estatus, H.Mensaje), DetailValues(Bitacora), IdOf(Bitacora), ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the e-mail flag.
    /// </summary>
    public Int32 UpdateEnvioCorreo(TInfo Bitacora)
    {
      if (Bitacora != null && !String.IsNullOrEmpty(HeaderTableName()))
      {
        return Functions.UpdateinBook(Book, Values(Bitacora, H.CorreoEnviado), null, IdOf(Bitacora), ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Returns the highest Id, or 0 when there is no entry.
    /// </summary>
    public Int32 GetIdLastBitacora()
    {
      DataTable dt = Query(ConnectionString, @"SELECT TOP 1 Id FROM {0} ORDER BY Id DESC");
      if (dt != null && dt.Rows.Count > 0 && !String.IsNullOrEmpty(dt.Rows[0][0].ToString()))
      {
        return Convert.ToInt32(dt.Rows[0][0].ToString());
      }
      return 0;
    }

    /// <summary>
    /// Start time of the latest entry as "yyyyMMdd HH:mm:ss", or an empty string.
    /// </summary>
    public string UltimaFechaDescarga()
    {
      try
      {
        DataTable dt = Query(ConnectionString, @"SELECT TOP (1) " + H.FHA_INI + " FROM {0} ORDER BY Id DESC");
        if (dt != null && dt.Rows.Count > 0 && !String.IsNullOrEmpty(dt.Rows[0][0].ToString()))
        {
          return Convert.ToDateTime(dt.Rows[0][0]).ToString("yyyyMMdd HH:mm:ss");
        }
        return string.Empty;
      }
      catch (Exception ex)
      {
        throw new Exception("Error al obtener la fecha de la última descarga. " + ex.Message);
      }
    }

    /// <summary>
    /// Totals of the imported list, in the columns the log details are built from: TIPO, EDOS,
    /// TOTAL_DESCARGADOS and TOTAL_EN_SISTEMA. The list lives in the project database of the
    /// settings, or in the system database when none is set.
    /// </summary>
    public DataTable ResultList()
    {
      CLS_ConfiguracionLNInfo Info = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
      string Connection = (Info != null && Info.IdProject > 0) ? new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones().NewConnectionString(Info.IdProject) : ConnectionString;
      CLS_MAESTRA cls_maestra = new CLS_MAESTRA
      {
        ConnectionString = Connection
      };
      string ListTableName = cls_maestra.GetHeaderTableName(m_ListBookName);
      if (string.IsNullOrEmpty(ListTableName))
      {
        throw new Exception("No existe el libro " + m_ListBookName);
      }
      StringBuilder SQL = new StringBuilder();
      SQL.AppendLine("SELECT '69-B' AS TIPO, '" + m_Edos + "' AS EDOS, COUNT(*) AS TOTAL_DESCARGADOS, COUNT(*) AS TOTAL_EN_SISTEMA");
      SQL.AppendLine("FROM " + ListTableName);
      return SqlHelper.ExecuteDatatable(SQL.ToString(), Connection);
    }

    #region Tablas detalle
    /// <summary>
    /// Detail rows of the entry; an empty list when there are none.
    /// </summary>
    private List<TDet> GetDetalle(Int32 Id)
    {
      List<TDet> list = new List<TDet>();
      string DetaTableName = DetailTableName();
      if (!string.IsNullOrEmpty(DetaTableName))
      {
        DataTable dt = SqlHelper.ExecuteDatatable(String.Format(@"Select * From {0} Where FK_Id = @Id", DetaTableName), ConnectionString, "@Id", Id);
        foreach (DataRow row in dt.Rows)
        {
          list.Add(FromRow<TDet>(row, DetailFields));
        }
      }
      return list;
    }
    #endregion

    #endregion
  }
}
