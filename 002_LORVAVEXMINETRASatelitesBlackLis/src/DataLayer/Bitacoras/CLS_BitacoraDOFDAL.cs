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
  /// BitacoraDOF Datalayer: log of the DOF 69-B list downloads.
  /// </summary>
  public class CLS_BitacoraDOFDAL
  {
    #region Constants
    public const string BookName = "BitacoraDOF";
    /// <summary>
    /// Book the DOF list is imported into.
    /// </summary>
    public const string ListBookName = "LN.TB_ART_RFC_DOF_CABECERA";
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
    public CLS_BitacoraDOFDAL()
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

    public CLS_BitacoraDOFInfo GetEntityObject(Int32 Id)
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

    private CLS_BitacoraDOFInfo getEntityObject(DataRow row)
    {
      CLS_BitacoraDOFInfo info = new CLS_BitacoraDOFInfo();
      if (row["Id"] != Convert.DBNull)
      {
        info.Id = Convert.ToInt32(row["Id"]);
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.FHA_INI] != Convert.DBNull)
      {
        info.FHA_INI = Convert.ToDateTime(row[CLS_BitacoraDOFInfo.FieldNames.FHA_INI]);
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.FHA_FIN] != Convert.DBNull)
      {
        info.FHA_FIN = Convert.ToDateTime(row[CLS_BitacoraDOFInfo.FieldNames.FHA_FIN]);
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.Evento] != Convert.DBNull)
      {
        info.Evento = row[CLS_BitacoraDOFInfo.FieldNames.Evento].ToString();
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.Articulo] != Convert.DBNull)
      {
        info.Articulo = Convert.ToDouble(row[CLS_BitacoraDOFInfo.FieldNames.Articulo]);
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.TipoAccion] != Convert.DBNull)
      {
        info.TipoAccion = Convert.ToDouble(row[CLS_BitacoraDOFInfo.FieldNames.TipoAccion]);
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.Estatus] != Convert.DBNull)
      {
        info.Estatus = row[CLS_BitacoraDOFInfo.FieldNames.Estatus].ToString();
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.Mensaje] != Convert.DBNull)
      {
        info.Mensaje = row[CLS_BitacoraDOFInfo.FieldNames.Mensaje].ToString();
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.NoControl] != Convert.DBNull)
      {
        info.NoControl = row[CLS_BitacoraDOFInfo.FieldNames.NoControl].ToString();
      }
      if (row[CLS_BitacoraDOFInfo.FieldNames.CorreoEnviado] != Convert.DBNull)
      {
        // Stored as a bit.
        info.CorreoEnviado = Convert.ToBoolean(row[CLS_BitacoraDOFInfo.FieldNames.CorreoEnviado]);
      }
      info.Detalles = info.Id > 0 ? GetDetalle(info.Id) : new List<CLS_BitacoraDOFDETInfo>();
      return info;
    }

    private List<CLS_FieldValues> HeaderValues(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.FHA_INI, BitacoraDOF.FHA_INI.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.FHA_FIN, BitacoraDOF.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Evento, BitacoraDOF.Evento, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Articulo, BitacoraDOF.Articulo.ToString().Trim(), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.TipoAccion, BitacoraDOF.TipoAccion.ToString().Trim(), ModEnums.FieldType.NUMERIC));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Estatus, BitacoraDOF.Estatus, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Mensaje, BitacoraDOF.Mensaje, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.NoControl, BitacoraDOF.NoControl, ModEnums.FieldType.STRING));
      lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.CorreoEnviado, (BitacoraDOF.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
      return lstHeader;
    }

    /// <summary>
    /// Detail rows, or null when there are none (InsertinBook and UpdateinBook then leave the
    /// detail table alone).
    /// </summary>
    private List<List<CLS_FieldValues>> DetailValues(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      if (BitacoraDOF.Detalles == null || BitacoraDOF.Detalles.Count == 0)
      {
        return null;
      }
      List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
      foreach (CLS_BitacoraDOFDETInfo item in BitacoraDOF.Detalles)
      {
        List<CLS_FieldValues> lstDeta = new List<CLS_FieldValues>();
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraDOFDETInfo.FieldNames.ArticuloLocal, item.ArticuloLocal, ModEnums.FieldType.STRING));
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraDOFDETInfo.FieldNames.TipoLocal, item.TipoLocal, ModEnums.FieldType.STRING));
        lstDeta.Add(new CLS_FieldValues(CLS_BitacoraDOFDETInfo.FieldNames.TotalDescargados, item.TotalDescargados.ToString().Trim(), ModEnums.FieldType.NUMERIC));
        lstListDeta.Add(lstDeta);
      }
      return lstListDeta;
    }

    public Int32 Insert(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      if (BitacoraDOF != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        return Functions.InsertinBook(BookName, HeaderValues(BitacoraDOF), DetailValues(BitacoraDOF), ConnectionString);
      }
      return 0;
    }

    public Int32 Update(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      if (BitacoraDOF != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        return Functions.UpdateinBook(BookName, HeaderValues(BitacoraDOF), DetailValues(BitacoraDOF), BitacoraDOF.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the end time, status, message and the details.
    /// </summary>
    public Int32 UpdateResul(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      if (BitacoraDOF != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.FHA_FIN, BitacoraDOF.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Estatus, BitacoraDOF.Estatus, ModEnums.FieldType.STRING));
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.Mensaje, BitacoraDOF.Mensaje, ModEnums.FieldType.STRING));
        return Functions.UpdateinBook(BookName, lstHeader, DetailValues(BitacoraDOF), BitacoraDOF.Id, ConnectionString);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the e-mail flag.
    /// </summary>
    public Int32 UpdateEnvioCorreo(CLS_BitacoraDOFInfo BitacoraDOF)
    {
      if (BitacoraDOF != null && !String.IsNullOrEmpty(HeaderTableName))
      {
        List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
        lstHeader.Add(new CLS_FieldValues(CLS_BitacoraDOFInfo.FieldNames.CorreoEnviado, (BitacoraDOF.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
        return Functions.UpdateinBook(BookName, lstHeader, null, BitacoraDOF.Id, ConnectionString);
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
          DataTable dt = SqlHelper.ExecuteDatatable(@"SELECT TOP (1) " + CLS_BitacoraDOFInfo.FieldNames.FHA_INI + " FROM " + HeaderTableName + " ORDER BY Id DESC", ConnectionString);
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
    /// Totals of the imported DOF list, in the columns the log details are built from: TIPO,
    /// EDOS, TOTAL_DESCARGADOS and TOTAL_EN_SISTEMA. The list lives in the project database of
    /// the settings, or in the system database when none is set.
    /// </summary>
    public DataTable ResultDOF()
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
      SQL.AppendLine("SELECT '69-B' AS TIPO, 'DOF' AS EDOS, COUNT(*) AS TOTAL_DESCARGADOS, COUNT(*) AS TOTAL_EN_SISTEMA");
      SQL.AppendLine("FROM " + ListTableName);
      return SqlHelper.ExecuteDatatable(SQL.ToString(), Connection);
    }

    #region Tablas detalle
    /// <summary>
    /// Detail rows of the entry; an empty list when there are none.
    /// </summary>
    public List<CLS_BitacoraDOFDETInfo> GetDetalle(Int32 Id)
    {
      List<CLS_BitacoraDOFDETInfo> list = new List<CLS_BitacoraDOFDETInfo>();
      if (!string.IsNullOrEmpty(DetaTableName))
      {
        DataTable dt = SqlHelper.ExecuteDatatable(String.Format(@"Select * From {0} Where FK_Id = {1}", DetaTableName, Id), ConnectionString);
        if (dt != null)
        {
          foreach (DataRow row in dt.Rows)
          {
            CLS_BitacoraDOFDETInfo info = new CLS_BitacoraDOFDETInfo();
            if (row["Id"] != Convert.DBNull)
            {
              info.Id = Convert.ToInt32(row["Id"]);
            }
            if (row[CLS_BitacoraDOFDETInfo.FieldNames.ArticuloLocal] != Convert.DBNull)
            {
              info.ArticuloLocal = row[CLS_BitacoraDOFDETInfo.FieldNames.ArticuloLocal].ToString();
            }
            if (row[CLS_BitacoraDOFDETInfo.FieldNames.TipoLocal] != Convert.DBNull)
            {
              info.TipoLocal = row[CLS_BitacoraDOFDETInfo.FieldNames.TipoLocal].ToString();
            }
            if (row[CLS_BitacoraDOFDETInfo.FieldNames.TotalDescargados] != Convert.DBNull)
            {
              info.TotalDescargados = Convert.ToDouble(row[CLS_BitacoraDOFDETInfo.FieldNames.TotalDescargados]);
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
