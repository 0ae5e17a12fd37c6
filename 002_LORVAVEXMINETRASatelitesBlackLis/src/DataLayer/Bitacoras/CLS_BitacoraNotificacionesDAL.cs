using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras
{
  /// <summary>
  /// BitacoraNotificaciones Datalayer: log of the 69-B notifications list downloads.
  /// </summary>
  public class CLS_BitacoraNotificacionesDAL
  {
    #region Constants
    public const string BookName = "BitacoraNotificaciones";
    /// <summary>
    /// Book the notifications list is imported into.
    /// </summary>
    public const string ListBookName = "LN.TB_ART_RFC_NOTIFICACIONES";
    #endregion

    #region Members
    private string m_ConnectionString;
    private string HeaderTableName = string.Empty;
    private string DetaTableName = string.Empty;
    #endregion

    #region Business Methods
    /// <summary>
    /// Table names are resolved once, from the book catalogue of the system database.
    /// </summary>
    public CLS_BitacoraNotificacionesDAL()
    {
      if (!String.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
      {
        ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        CLS_MAESTRA cls_maestra = new CLS_MAESTRA
        {
          ConnectionString = ConnectionString
        };
        HeaderTableName = cls_maestra.GetHeaderTableName(BookName);
        DetaTableName = cls_maestra.GetDetailTableName(BookName);
      }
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

    public CLS_BitacoraNotificacionesInfo GetEntityObject(Int32 Id)
    {
      if (!string.IsNullOrEmpty(HeaderTableName))
      {
        DataTable dt = SqlHelper.ExecuteDatatable(String.Format(@"Select * From {0} Where Id = {1}", HeaderTableName, Id), ConnectionString);
        if (dt != null && dt.Rows.Count > 0)
        {
          return getEntityObject(dt.Rows[0]);
        }
      }
      return null;
    }

    private CLS_BitacoraNotificacionesInfo getEntityObject(DataRow row)
    {
      CLS_BitacoraNotificacionesInfo info = new CLS_BitacoraNotificacionesInfo();
      if (row["Id"] != Convert.DBNull)
      {
        info.Id = Convert.ToInt32(row["Id"]);
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.FHA_INI] != Convert.DBNull)
      {
        info.FHA_INI = Convert.ToDateTime(row[CLS_BitacoraNotificacionesInfo.FieldNames.FHA_INI]);
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.FHA_FIN] != Convert.DBNull)
      {
        info.FHA_FIN = Convert.ToDateTime(row[CLS_BitacoraNotificacionesInfo.FieldNames.FHA_FIN]);
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.Evento] != Convert.DBNull)
      {
        info.Evento = row[CLS_BitacoraNotificacionesInfo.FieldNames.Evento].ToString();
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.Articulo] != Convert.DBNull)
      {
        info.Articulo = Convert.ToDouble(row[CLS_BitacoraNotificacionesInfo.FieldNames.Articulo]);
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.TipoAccion] != Convert.DBNull)
      {
        info.TipoAccion = Convert.ToDouble(row[CLS_BitacoraNotificacionesInfo.FieldNames.TipoAccion]);
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.Estatus] != Convert.DBNull)
      {
        info.Estatus = row[CLS_BitacoraNotificacionesInfo.FieldNames.Estatus].ToString();
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.Mensaje] != Convert.DBNull)
      {
        info.Mensaje = row[CLS_BitacoraNotificacionesInfo.FieldNames.Mensaje].ToString();
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.NoControl] != Convert.DBNull)
      {
        info.NoControl = row[CLS_BitacoraNotificacionesInfo.FieldNames.NoControl].ToString();
      }
      if (row[CLS_BitacoraNotificacionesInfo.FieldNames.CorreoEnviado] != Convert.DBNull)
      {
        // Stored as a bit.
        info.CorreoEnviado = Convert.ToBoolean(row[CLS_BitacoraNotificacionesInfo.FieldNames.CorreoEnviado]);
      }
      info.Detalles = info.Id > 0 ? GetDetalle(info.Id) : new List<CLS_BitacoraNotificacionesDETInfo>();
      return info;
    }

    private List<CLS_FieldValues> HeaderValues(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.FHA_INI, BitacoraNotificaciones.FHA_INI.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.FHA_FIN, BitacoraNotificaciones.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Evento, BitacoraNotificaciones.Evento, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Articulo, BitacoraNotificaciones.Articulo.ToString().Trim(), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.TipoAccion, BitacoraNotificaciones.TipoAccion.ToString().Trim(), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Estatus, BitacoraNotificaciones.Estatus, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Mensaje, BitacoraNotificaciones.Mensaje, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.NoControl, BitacoraNotificaciones.NoControl, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.CorreoEnviado, (BitacoraNotificaciones.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
      return lstHeader;
    }

    /// <summary>
    /// Detail rows, or null when there are none (InsertinBook and UpdateinBook then leave the
    /// detail table alone).
    /// </summary>
    private List<List<CLS_FieldValues>> DetailValues(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      if (BitacoraNotificaciones.Detalles == null || BitacoraNotificaciones.Detalles.Count == 0)
      {
        return null;
      }
      List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
      foreach (CLS_BitacoraNotificacionesDETInfo item in BitacoraNotificaciones.Detalles)
      {
        List<CLS_FieldValues> lstDeta = new List<CLS_FieldValues>();
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesDETInfo.FieldNames.ArticuloLocal, item.ArticuloLocal, ModEnums.FieldType.STRING));
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesDETInfo.FieldNames.TipoLocal, item.TipoLocal, ModEnums.FieldType.STRING));
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesDETInfo.FieldNames.TotalDescargados, item.TotalDescargados.ToString().Trim(), ModEnums.FieldType.NUMERIC));
        lstListDeta.Add(lstDeta);
      }
      return lstListDeta;
    }

    public Int32 Insert(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      if (BitacoraNotificaciones != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        return Functions.InsertinBook(BookName, HeaderValues(BitacoraNotificaciones), DetailValues(BitacoraNotificaciones), ConnectionString);
      }
      return 0;
    }

    public Int32 Update(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      if (BitacoraNotificaciones != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        return Functions.UpdateinBook(BookName, HeaderValues(BitacoraNotificaciones), DetailValues(BitacoraNotificaciones), BitacoraNotificaciones.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the end time, status, message and the details.
    /// </summary>
    public Int32 UpdateResul(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      if (BitacoraNotificaciones != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.FHA_FIN, BitacoraNotificaciones.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Estatus, BitacoraNotificaciones.Estatus, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.Mensaje, BitacoraNotificaciones.Mensaje, ModEnums.FieldType.STRING));
        return Functions.UpdateinBook(BookName, lstHeader, DetailValues(BitacoraNotificaciones), BitacoraNotificaciones.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the e-mail flag.
    /// </summary>
    public Int32 UpdateEnvioCorreo(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
    {
      if (BitacoraNotificaciones != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraNotificacionesInfo.FieldNames.CorreoEnviado, (BitacoraNotificaciones.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
        return Functions.UpdateinBook(BookName, lstHeader, null, BitacoraNotificaciones.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Returns the highest Id, or 0 when there is no entry.
    /// </summary>
    public Int32 GetIdLastBitacora()
    {
      if (!string.IsNullOrEmpty(HeaderTableName))
      {
        DataTable dt = SqlHelper.ExecuteDatatable(@"SELECT TOP 1 Id FROM " + HeaderTableName + " ORDER BY Id DESC", ConnectionString);
        if (dt != null && dt.Rows.Count > 0 && !String.IsNullOrEmpty(dt.Rows[0][0].ToString()))
        {
          return Convert.ToInt32(dt.Rows[0][0].ToString());
        }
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
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          DataTable dt = SqlHelper.ExecuteDatatable(@"SELECT TOP (1) " + CLS_BitacoraNotificacionesInfo.FieldNames.FHA_INI + " FROM " + HeaderTableName + " ORDER BY Id DESC", ConnectionString);
          if (dt != null && dt.Rows.Count > 0 && !String.IsNullOrEmpty(dt.Rows[0][0].ToString()))
          {
            return Convert.ToDateTime(dt.Rows[0][0]).ToString("yyyyMMdd HH:mm:ss");
          }
        }
        return string.Empty;
      }
      catch (Exception ex)
      {
        throw new Exception("Error al obtener la fecha de la última descarga. " + ex.Message);
      }
    }

    /// <summary>
    /// Totals of the imported notifications list, in the columns the log details are built from: TIPO,
    /// EDOS, TOTAL_DESCARGADOS and TOTAL_EN_SISTEMA. The list lives in the project database of
    /// the settings, or in the system database when none is set.
    /// </summary>
    public DataTable ResultNot()
    {
      CLS_ConfiguracionLNInfo Info = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
      string Connection = (Info != null && Info.IdProject > 0) ? new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones().NewConnectionString(Info.IdProject) : ConnectionString;
      CLS_MAESTRA cls_maestra = new CLS_MAESTRA
      {
        ConnectionString = Connection
      };
      string ListTableName = cls_maestra.GetHeaderTableName(ListBookName);
      if (string.IsNullOrEmpty(ListTableName))
      {
        throw new Exception("No existe el libro " + ListBookName);
      }
      StringBuilder SQL = new StringBuilder();
      SQL.AppendLine("SELECT '69-B' AS TIPO, 'NOTIFICACIONES' AS EDOS, COUNT(*) AS TOTAL_DESCARGADOS, COUNT(*) AS TOTAL_EN_SISTEMA");
      SQL.AppendLine("FROM " + ListTableName);
      return SqlHelper.ExecuteDatatable(SQL.ToString(), Connection);
    }

    #region Tablas detalle
    /// <summary>
    /// Detail rows of the entry; an empty list when there are none.
    /// </summary>
    public List<CLS_BitacoraNotificacionesDETInfo> GetDetalle(Int32 Id)
    {
      List<CLS_BitacoraNotificacionesDETInfo> list = new List<CLS_BitacoraNotificacionesDETInfo>();
      if (!string.IsNullOrEmpty(DetaTableName))
      {
        DataTable dt = SqlHelper.ExecuteDatatable(String.Format(@"Select * From {0} Where FK_Id = {1}", DetaTableName, Id), ConnectionString);
        if (dt != null)
        {
          foreach (DataRow row in dt.Rows)
          {
            CLS_BitacoraNotificacionesDETInfo info = new CLS_BitacoraNotificacionesDETInfo();
            if (row["Id"] != Convert.DBNull)
            {
              info.Id = Convert.ToInt32(row["Id"]);
            }
            if (row[CLS_BitacoraNotificacionesDETInfo.FieldNames.ArticuloLocal] != Convert.DBNull)
            {
              info.ArticuloLocal = row[CLS_BitacoraNotificacionesDETInfo.FieldNames.ArticuloLocal].ToString();
            }
            if (row[CLS_BitacoraNotificacionesDETInfo.FieldNames.TipoLocal] != Convert.DBNull)
            {
              info.TipoLocal = row[CLS_BitacoraNotificacionesDETInfo.FieldNames.TipoLocal].ToString();
            }
            if (row[CLS_BitacoraNotificacionesDETInfo.FieldNames.TotalDescargados] != Convert.DBNull)
            {
              info.TotalDescargados = Convert.ToDouble(row[CLS_BitacoraNotificacionesDETInfo.FieldNames.TotalDescargados]);
            }
            list.Add(info);
          }
        }
      }
      return list;
    }
    #endregion

    #endregion
  }
}
