/*
 * Reads and writes log entries stored as a header table and a detail table, whose names
 * CLS_MAESTRA resolves from BookName when the object is built, using the system connection string
 * from global config. Reads build SQL text with the table names and values written into it and run
 * it through SqlHelper; getEntityObject maps a header row and then loads its detail rows through
 * GetDetalle and GetDetalEntityObject. Writes turn entity fields into CLS_FieldValues lists
 * (column, text value, field type) and pass them with BookName to Functions.InsertinBook or
 * UpdateinBook. If the config connection string is empty, the table names stay empty and most
 * public methods return null, 0 or an empty string without querying. Most write and query methods
 * rethrow failures as a new Exception carrying only the message, while the detail readers swallow
 * errors and return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
  /// <summary>
  /// BitacoraControl_LN Datalayer
  /// </summary>
  public class CLS_BitacoraControl_LN_DAL
  {
    /// <summary>
    /// Created only when the config connection string is non-empty, and used only in the
    /// constructor to resolve the two table names; otherwise it stays null.
    /// </summary>
    LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer.CLS_MAESTRA cls_maestra;
    #region Constants
    /// <summary>
    /// Key that CLS_MAESTRA uses to look up the physical table names, and the book name passed to
    /// Functions.InsertinBook and UpdateinBook.
    /// </summary>
    public const string BookName = "BitacoraControl_LN";
    #endregion

    #region Members
    private string m_ConnectionString;
    /// <summary>
    /// Both names stay empty until the constructor resolves them. An empty HeaderTableName is the
    /// condition most methods check before doing any database work.
    /// </summary>
    private string HeaderTableName = string.Empty;
    private string DetaTableName = string.Empty;
    #endregion

    #region Business Methods
    /// <summary>
    /// Table names are resolved only here. Setting ConnectionString later changes where queries
    /// run, but it does not resolve the names again, so an instance built with an empty config
    /// stays inert.
    /// </summary>
    public CLS_BitacoraControl_LN_DAL()
		{
      if (!String.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
      {
        ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        cls_maestra = new CLS_MAESTRA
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

    /// <summary>
    /// Returns null when HeaderTableName is unresolved or no row matches. Only the first row is
    /// mapped, and getEntityObject also loads its detail list.
    /// </summary>
    public CLS_BitacoraControl_LN_Info GetEntityObject(Int32 Id)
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
    
    /// <summary>
    /// Each column is copied only when it is not DBNull, so NULL columns leave the entity's
    /// defaults in place. Every named column must exist in the row, because the DataRow indexer
    /// throws for an unknown column. A null row raises ArgumentNullException.
    /// </summary>
    private CLS_BitacoraControl_LN_Info getEntityObject(DataRow row)
    {
      if (row != null)
      {
        CLS_BitacoraControl_LN_Info bitacoraControl_LN = new CLS_BitacoraControl_LN_Info();
        if (row["Id"] != Convert.DBNull)
        {
          bitacoraControl_LN.Id = Convert.ToInt32(row["Id"]);
        }
        if (row["FHA_INICIO"] != Convert.DBNull)
        {
          bitacoraControl_LN.FHA_INICIO = Convert.ToDateTime(row["FHA_INICIO"]);
        }
        if (row["FHA_FIN"] != Convert.DBNull)
        {
          bitacoraControl_LN.FHA_FIN = Convert.ToDateTime(row["FHA_FIN"]);
        }
        if (row["Evento"] != Convert.DBNull)
        {
          bitacoraControl_LN.Evento = row["Evento"].ToString();
        }
        if (row["Articulo"] != Convert.DBNull)
        {
          bitacoraControl_LN.Articulo = Convert.ToInt32(row["Articulo"]);
        }
        if (row["TipoAccion"] != Convert.DBNull)
        {
          bitacoraControl_LN.TipoAccion = Convert.ToInt32(row["TipoAccion"]);
        }
        if (row["Estatus"] != Convert.DBNull)
        {
          bitacoraControl_LN.Estatus = row["Estatus"].ToString();
        }
        if (row["Mensaje"] != Convert.DBNull)
        {
          bitacoraControl_LN.Mensaje = row["Mensaje"].ToString();
        }
        if (row["NoControl"] != Convert.DBNull)
        {
          bitacoraControl_LN.NoControl = row["NoControl"].ToString();
        }
        if (row["CorreoEnviado"] != Convert.DBNull)
        {
          // The value goes through ToString before Convert.ToBoolean, so its text must parse as a
          // boolean. A bit column gives "True" or "False" and parses; a text value such as "1"
          // would raise FormatException.
          bitacoraControl_LN.CorreoEnviado = Convert.ToBoolean(row["CorreoEnviado"].ToString());
        }
        if (row["FHA_CAMBIO_SAT_69"] != Convert.DBNull)
        {
          // These four columns are kept as text, matching the STRING field type that Insert and
          // the updates use to write them.
          bitacoraControl_LN.FHA_CAMBIO_SAT_69 = row["FHA_CAMBIO_SAT_69"].ToString();
        }
        if (row["FHA_CAMBIO_DOC_69"] != Convert.DBNull)
        {
          bitacoraControl_LN.FHA_CAMBIO_DOC_69 = row["FHA_CAMBIO_DOC_69"].ToString();
        }
        if (row["FHA_CAMBIO_SAT_69B"] != Convert.DBNull)
        {
          bitacoraControl_LN.FHA_CAMBIO_SAT_69B = row["FHA_CAMBIO_SAT_69B"].ToString();
        }
        if (row["FHA_CAMBIO_DOC_69B"] != Convert.DBNull)
        {
          bitacoraControl_LN.FHA_CAMBIO_DOC_69B = row["FHA_CAMBIO_DOC_69B"].ToString();
        }

        // Details are loaded only for a positive Id. GetDetalle returns null when there are no
        // rows or an error occurs, so Detalles can be null on a returned entity.
        if (bitacoraControl_LN.Id > 0)
        {
          bitacoraControl_LN.Detalles = GetDetalle(bitacoraControl_LN.Id);
        }
        return bitacoraControl_LN;
      }
      else
      {
        throw new ArgumentNullException("row");
      }
    }

    /// <summary>
    /// Returns the result of Functions.InsertinBook. Returns 0 when the entity is null or
    /// HeaderTableName is unresolved. Id is not sent in the header list.
    /// </summary>
    public Int32 Insert(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraControl_LN_Info BitacoraControl_LN)
    {
      List<CLS_FieldValues> lstHeader;
      try
      {
        if (BitacoraControl_LN != null)
        {
          lstHeader = new List<CLS_FieldValues>();
          // Dates use the "yyyyMMdd HH:mm:ss" pattern that UltimaFechaDescarga also produces, so
          // both places must change together.
          lstHeader.Add(new CLS_FieldValues("FHA_INICIO", BitacoraControl_LN.FHA_INICIO.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
          lstHeader.Add(new CLS_FieldValues("FHA_FIN", BitacoraControl_LN.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
          lstHeader.Add(new CLS_FieldValues("Evento", BitacoraControl_LN.Evento, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("Articulo", BitacoraControl_LN.Articulo.ToString().Trim(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("TipoAccion", BitacoraControl_LN.TipoAccion.ToString().Trim(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("Estatus", BitacoraControl_LN.Estatus, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("Mensaje", BitacoraControl_LN.Mensaje, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("NoControl", BitacoraControl_LN.NoControl, ModEnums.FieldType.STRING));
          // The boolean is written as NUMERIC 1 or 0, not as text.
          lstHeader.Add(new CLS_FieldValues("CorreoEnviado", (BitacoraControl_LN.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69", BitacoraControl_LN.FHA_CAMBIO_SAT_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69", BitacoraControl_LN.FHA_CAMBIO_DOC_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69B", BitacoraControl_LN.FHA_CAMBIO_SAT_69B, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69B", BitacoraControl_LN.FHA_CAMBIO_DOC_69B, ModEnums.FieldType.STRING));

          List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
          List<CLS_FieldValues> lstDeta;
          // Each detail becomes its own five-field list, in Detalles order. No list is built when
          // Detalles is null or empty.
          if (BitacoraControl_LN.Detalles != null && BitacoraControl_LN.Detalles.Count > 0)
          {
            foreach (var item in BitacoraControl_LN.Detalles)
            {
              lstDeta = new List<CLS_FieldValues>();
              lstDeta.Add(new CLS_FieldValues("ArticuloLocal", item.ArticuloLocal, ModEnums.FieldType.STRING));
              lstDeta.Add(new CLS_FieldValues("TipoLocal", item.TipoLocal, ModEnums.FieldType.STRING));
              lstDeta.Add(new CLS_FieldValues("TOT_DescargadosLocal", item.TOT_DescargadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
              lstDeta.Add(new CLS_FieldValues("TOT_EliminadosLocal", item.TOT_EliminadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
              lstDeta.Add(new CLS_FieldValues("GranTotalLocal", item.GranTotalLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));

              lstListDeta.Add(lstDeta);
            }
          }
          if (!String.IsNullOrEmpty(HeaderTableName))
          {
            // When there are no details, the detail argument is null rather than an empty list,
            // unlike Update and UpdateResul.
            return Functions.InsertinBook(BookName, lstHeader, lstListDeta.Count > 0 ? lstListDeta:null, ConnectionString);
          }
        }
      }
      catch (Exception ex)
      {
        // Callers receive a plain Exception with the same message, not the original exception
        // type.
        throw new Exception(ex.Message);
      }
      return 0;
    }
    /// <summary>
    /// Sends every header column and the full detail set for the entry with this Id. A null
    /// Detalles is sent as an empty detail set.
    /// </summary>
    public Int32 Update(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraControl_LN_Info BitacoraControl_LN)
    {
      List<CLS_FieldValues> lstHeader;
      try
      {
        if (BitacoraControl_LN != null)
        {
          lstHeader = new List<CLS_FieldValues>();
          lstHeader.Add(new CLS_FieldValues("FHA_INICIO", BitacoraControl_LN.FHA_INICIO.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
          lstHeader.Add(new CLS_FieldValues("FHA_FIN", BitacoraControl_LN.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
          lstHeader.Add(new CLS_FieldValues("Evento", BitacoraControl_LN.Evento, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("Articulo", BitacoraControl_LN.Articulo.ToString().Trim(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("TipoAccion", BitacoraControl_LN.TipoAccion.ToString().Trim(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("Estatus", BitacoraControl_LN.Estatus, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("Mensaje", BitacoraControl_LN.Mensaje, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("NoControl", BitacoraControl_LN.NoControl, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("CorreoEnviado", (BitacoraControl_LN.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69", BitacoraControl_LN.FHA_CAMBIO_SAT_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69", BitacoraControl_LN.FHA_CAMBIO_DOC_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69B", BitacoraControl_LN.FHA_CAMBIO_SAT_69B, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69B", BitacoraControl_LN.FHA_CAMBIO_DOC_69B, ModEnums.FieldType.STRING));

          List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
          List<CLS_FieldValues> lstDeta;
          // The null-coalesced empty list lets the loop run zero times, so the detail argument
          // below is an empty list, never null.
          foreach (var item in BitacoraControl_LN.Detalles ?? new List<CLS_BitacoraControl_LNDET_Info>())
          {
            lstDeta = new List<CLS_FieldValues>();
            lstDeta.Add(new CLS_FieldValues("ArticuloLocal", item.ArticuloLocal, ModEnums.FieldType.STRING));
            lstDeta.Add(new CLS_FieldValues("TipoLocal", item.TipoLocal, ModEnums.FieldType.STRING));
            lstDeta.Add(new CLS_FieldValues("TOT_DescargadosLocal", item.TOT_DescargadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
            lstDeta.Add(new CLS_FieldValues("TOT_EliminadosLocal", item.TOT_EliminadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
            lstDeta.Add(new CLS_FieldValues("GranTotalLocal", item.GranTotalLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));

            lstListDeta.Add(lstDeta);
          }
          if (!String.IsNullOrEmpty(HeaderTableName))
          {
            // The entity's Id selects which entry UpdateinBook changes. Returns its result, or 0
            // when the entity is null or the table name is unresolved.
            return Functions.UpdateinBook(BookName, lstHeader, lstListDeta, BitacoraControl_LN.Id, ConnectionString);
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
      return 0;
    }

    /// <summary>
    /// Sends only the end time, status, message and the four publication-date columns. Start time,
    /// event, article, action type, control number and e-mail flag are not in the list. A null
    /// Detalles is sent as an empty detail set.
    /// </summary>
    public Int32 UpdateResul(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraControl_LN_Info BitacoraControl_LN)
    {
      List<CLS_FieldValues> lstHeader;
      try
      {
        if (BitacoraControl_LN != null)
        {
          lstHeader = new List<CLS_FieldValues>();
          // FHA_FIN uses the same date pattern as Insert.
          lstHeader.Add(new CLS_FieldValues("FHA_FIN", BitacoraControl_LN.FHA_FIN.ToString("yyyyMMdd HH:mm:ss"), ModEnums.FieldType.DATETIME));
          lstHeader.Add(new CLS_FieldValues("Estatus", BitacoraControl_LN.Estatus, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("Mensaje", BitacoraControl_LN.Mensaje, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69", BitacoraControl_LN.FHA_CAMBIO_SAT_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69", BitacoraControl_LN.FHA_CAMBIO_DOC_69, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_SAT_69B", BitacoraControl_LN.FHA_CAMBIO_SAT_69B, ModEnums.FieldType.STRING));
          lstHeader.Add(new CLS_FieldValues("FHA_CAMBIO_DOC_69B", BitacoraControl_LN.FHA_CAMBIO_DOC_69B, ModEnums.FieldType.STRING));

          List<List<CLS_FieldValues>> lstListDeta = new List<List<CLS_FieldValues>>();
          List<CLS_FieldValues> lstDeta;
          foreach (var item in BitacoraControl_LN.Detalles ?? new List<CLS_BitacoraControl_LNDET_Info>())
          {
            lstDeta = new List<CLS_FieldValues>();
            lstDeta.Add(new CLS_FieldValues("ArticuloLocal", item.ArticuloLocal, ModEnums.FieldType.STRING));
            lstDeta.Add(new CLS_FieldValues("TipoLocal", item.TipoLocal, ModEnums.FieldType.STRING));
            lstDeta.Add(new CLS_FieldValues("TOT_DescargadosLocal", item.TOT_DescargadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
            lstDeta.Add(new CLS_FieldValues("TOT_EliminadosLocal", item.TOT_EliminadosLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));
            lstDeta.Add(new CLS_FieldValues("GranTotalLocal", item.GranTotalLocal.ToString().Trim(), ModEnums.FieldType.NUMERIC));

            lstListDeta.Add(lstDeta);
          }
          if (!String.IsNullOrEmpty(HeaderTableName))
          {
            // Same call shape as Update: the entity's Id selects the row, and the detail list is
            // passed even when it is empty.
            return Functions.UpdateinBook(BookName, lstHeader, lstListDeta, BitacoraControl_LN.Id, ConnectionString);
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
      return 0;
    }

    /// <summary>
    /// Sends only CorreoEnviado, as 1 or 0. The detail argument is null, unlike the empty list that
    /// Update passes.
    /// </summary>
    public Int32 UpdateEnvioCorreo(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraControl_LN_Info BitacoraControl_LN)
    {
      List<CLS_FieldValues> lstHeader;
      try
      {
        if (BitacoraControl_LN != null)
        {
          lstHeader = new List<CLS_FieldValues>();
          lstHeader.Add(new CLS_FieldValues("CorreoEnviado", (BitacoraControl_LN.CorreoEnviado ? 1 : 0).ToString(), ModEnums.FieldType.NUMERIC));
          if (!String.IsNullOrEmpty(HeaderTableName))
          {
            return Functions.UpdateinBook(BookName, lstHeader, null, BitacoraControl_LN.Id, ConnectionString);
          }
        }
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
      return 0;
    }

    /// <summary>
    /// Unlike the other methods, this does not check HeaderTableName, and the statement is sent
    /// exactly as built. It deletes from the header table only. Returns what
    /// SqlHelper.ExecuteNonQuery returns, converted to Int32.
    /// </summary>
    public Int32 Delete(Int32 Id)
    {
      return Convert.ToInt32(SqlHelper.ExecuteNonQuery(String.Format(@"delete {0} where id= {1}", HeaderTableName, Id), ConnectionString));
    }

    /// <summary>
    /// Queries BookCatalog_Aliases rows flagged for_xml_auxiliar = 1 whose Tabla is the header or
    /// detail table name, not the log rows themselves. Returns null when HeaderTableName is
    /// unresolved.
    /// </summary>
    public DataTable GetLastBitacora()
    {
      try
      {
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          // The first line is a SQL comment. AppendLine ends it, so the CTE starts on the next
          // line; without that break the whole query would be commented out.
          StringBuilder SQL = new StringBuilder("--FORMATEAR RESULTADOS EN UNA COLUMNA HORIZONTAL(CONCATENADOS CON : ,)");
          SQL.AppendLine();
          SQL.AppendLine(";WITH P AS (");
          SQL.AppendLine("SELECT CA.[Tabla],CA.[Columna],CA.[Descripcion]");
          // Wraps the column name in brackets with a trailing space; for example, column Evento
          // becomes "[Evento] ".
          SQL.AppendLine(",CampoBase = '[' + Columna + '] '");
          // Numbers the columns within each table starting at 0. Ordering by Tabla inside its own
          // partition does not fix which column gets which number.
          SQL.AppendLine(",RowConsecutive = (ROW_NUMBER() OVER(PARTITION BY CA.[Tabla] ORDER BY CA.[Tabla])) - 1");
          SQL.AppendLine("FROM [BookCatalog_Aliases] CA WHERE for_xml_auxiliar = 1)");
          SQL.AppendLine("SELECT * FROM P WHERE TABLA IN ('" + HeaderTableName + "'");
          SQL.AppendLine(",'" + DetaTableName + "')");

          return SqlHelper.ExecuteDatatable(SQL.ToString(), ConnectionString);
        }
        return null;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Returns the highest header Id. Returns 0 when the table is empty, the value is empty, or
    /// HeaderTableName is unresolved.
    /// </summary>
    public Int32 GetIdLastBitacora()
    {
      try
      {
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          StringBuilder SQL = new StringBuilder();
          SQL.AppendLine(@"SELECT TOP 1 id FROM " + HeaderTableName + " ORDER BY Id DESC");

          DataTable dt = SqlHelper.ExecuteDatatable(SQL.ToString(), ConnectionString);
          if (dt != null && dt.Rows.Count > 0)
          {
            if (!String.IsNullOrEmpty(dt.Rows[0][0].ToString()))
            {
              return Convert.ToInt32(dt.Rows[0][0].ToString());
            }
            else
            {
              return 0;
            }
          }
          return 0;
        }
        return 0;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Returns headers with the given NoControl that have at least one detail row with FK_Id equal
    /// to the header Id, and at least one detail row whose NoControlLocal equals the header
    /// NoControl; these two may be different detail rows. Returns null when HeaderTableName is
    /// unresolved.
    /// </summary>
    public DataTable GetPreviousBitacora(string NoControl)
    {
      try
      {
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          // Single quotes are doubled so the value stays inside the quoted SQL literal. A null
          // argument becomes an empty string and matches headers whose NoControl is empty.
          string noControl = (NoControl ?? string.Empty).Replace("'", "''");
          StringBuilder SQL = new StringBuilder("--FORMATEAR RESULTADOS EN UNA COLUMNA HORIZONTAL(CONCATENADOS CON : ,)");
          SQL.AppendLine();
          SQL.AppendLine(";WITH P AS (");
          SQL.AppendLine("SELECT CA.[Tabla],CA.[Columna],CA.[Descripcion]");
          SQL.AppendLine(",CampoBase = '[' + Columna + '] '");
          SQL.AppendLine(",RowConsecutive = (ROW_NUMBER() OVER(PARTITION BY CA.[Tabla] ORDER BY CA.[Tabla])) - 1");
          SQL.AppendLine("FROM [BookCatalog_Aliases] CA WHERE for_xml_auxiliar = 1)");
          // CadenasCat joins every CampoBase from P with commas through FOR XML PATH(''), ordered
          // by table and RowConsecutive. SUBSTRING from position 2 drops the leading comma; for
          // example, ",[A] ,[B] " becomes "[A] ,[B] ". The subquery does not reference Header, so
          // every row gets the same value.
          SQL.AppendLine("SELECT Header.*, CadenasCat = SUBSTRING((SELECT ',' + CampoBase FROM P ORDER BY Tabla,RowConsecutive FOR XML PATH('')),2,2000000) FROM " + HeaderTableName + " As Header WHERE Header.NoControl='" + noControl + "'");
          // This SQL comment sits on its own line, so the AND on the next line stays active.
          SQL.AppendLine("	--CADENA HORIZONTAL DE LAS COLUMNAS CONCATENADAS ");
          SQL.AppendLine("AND EXISTS (SELECT 1 FROM " + DetaTableName + " AS Deta WHERE Deta.FK_Id = Header.Id");
          SQL.AppendLine(")");
          SQL.AppendLine("AND EXISTS (SELECT 1");
          SQL.AppendLine("FROM " + DetaTableName + " AS Deta WHERE Deta.NoControlLocal = Header.NoControl");
          SQL.AppendLine(")");
          return SqlHelper.ExecuteDatatable(SQL.ToString(), ConnectionString);
        }
        return null;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Applies the same NoControl and detail-existence filters as GetPreviousBitacora. Rows are
    /// ordered by TipoAccion descending, then Id descending, so the first row has the highest
    /// TipoAccion and is the newest among ties.
    /// </summary>
    public DataTable GetPreviousVSCURRENTBitacora(string NoControl)
    {
      try
      {
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          string noControl = (NoControl ?? string.Empty).Replace("'", "''");
          StringBuilder SQL = new StringBuilder("--FORMATEAR RESULTADOS EN UNA COLUMNA HORIZONTAL(CONCATENADOS CON : ,)");
          SQL.AppendLine();
          SQL.AppendLine(";WITH P AS (");
          SQL.AppendLine("SELECT CA.[Tabla],CA.[Columna],CA.[Descripcion]");
          SQL.AppendLine(",CampoBase = '[' + Columna + '] '");
          SQL.AppendLine(",RowConsecutive = (ROW_NUMBER() OVER(PARTITION BY CA.[Tabla] ORDER BY CA.[Tabla])) - 1");
          SQL.AppendLine("FROM [BookCatalog_Aliases] CA WHERE for_xml_auxiliar = 1)");
          SQL.AppendLine("SELECT Header.*, CadenasCat = SUBSTRING((SELECT ',' + CampoBase FROM P ORDER BY Tabla,RowConsecutive FOR XML PATH('')),2,2000000) FROM " + HeaderTableName + " As Header WHERE Header.NoControl='" + noControl + "'");
          SQL.AppendLine("AND EXISTS (SELECT 1");
          // This SQL comment line ends with a line break, so the FROM clause on the next line
          // stays part of the EXISTS subquery.
          SQL.AppendLine("--MAX_TipoAccion: CorresponDiaUno, MIN_TipoAccion: CorresponSiguiente");
          SQL.AppendLine("FROM " + DetaTableName + " AS Deta WHERE Deta.FK_Id = Header.Id)");
          SQL.AppendLine("	--CADENA HORIZONTAL DE LAS COLUMNAS CONCATENADAS ");
          SQL.AppendLine("AND EXISTS (SELECT 1 FROM " + DetaTableName + " AS Deta WHERE Deta.NoControlLocal = Header.NoControl");
          SQL.AppendLine(")");
          // These three lines are sent as SQL comments and do not filter anything.
          SQL.AppendLine("--AND EXISTS (SELECT 1");
          SQL.AppendLine("--AND NOT EXISTS (SELECT 1 FROM " + DetaTableName + " AS Deta WHERE Deta.NoControlLocal = Header.NoControl");
          SQL.AppendLine("--)");
          SQL.AppendLine("ORDER BY Header.TipoAccion DESC,");
          SQL.AppendLine("Header.Id DESC");
          SQL.AppendLine();
          // These trailing lines are SQL comments and have no effect on the result.
          SQL.AppendLine("--SELECT * FROM P");
          SQL.AppendLine("--SELECT * FROM [BookCatalog_Aliases]");
          return SqlHelper.ExecuteDatatable(SQL.ToString(), ConnectionString);
        }
        return null;
      }
      catch (Exception ex)
      {
        throw new Exception(ex.Message);
      }
    }

    /// <summary>
    /// Returns the FHA_INICIO of the header with the highest Id, formatted with the same pattern
    /// Insert writes. Returns an empty string when there are no rows, the value is empty, or
    /// HeaderTableName is unresolved.
    /// </summary>
    public string UltimaFechaDescarga()
    {
      try
      {
        String Fecha = string.Empty;
        if (!string.IsNullOrEmpty(HeaderTableName))
        {
          StringBuilder SQL = new StringBuilder();
          SQL.AppendLine(@"SELECT TOP (1) FHA_INICIO FROM " + HeaderTableName + " ORDER BY Id DESC");
          DataTable dt = SqlHelper.ExecuteDatatable(SQL.ToString(), ConnectionString);
          if (dt.Rows.Count>0)
          {
            if (!String.IsNullOrEmpty(dt.Rows[0]["FHA_INICIO"].ToString()))
            {
              Fecha = Convert.ToDateTime(dt.Rows[0]["FHA_INICIO"]).ToString("yyyyMMdd HH:mm:ss");
            }
            return Fecha;
          }
        }
        return string.Empty;
      }
      catch (Exception ex)
      {
        // Unlike the other methods, this prefixes its own text to the original message.
        throw new Exception("Error al obtener la fecha de la última descarga. " + ex.Message);
      }
    }

    #region Tablas detalle

    /// <summary>
    /// Returns null, not an empty list, when no detail rows exist or any exception occurs. If
    /// DetaTableName is empty, the empty SQL string is still sent, and any resulting exception also
    /// yields null.
    /// </summary>
    public List<CLS_BitacoraControl_LNDET_Info> GetDetalle(Int32 Id)
    {
      DataTable dt;
      String sql = string.Empty;
      try
      {
        if (!string.IsNullOrEmpty(DetaTableName))
        {
          sql = String.Format(@"Select * From {0} Where FK_Id = {1}", DetaTableName, Id);
        }
        // The detail Id is written straight into the WHERE clause on FK_Id, the column linking
        // detail rows to their header.
        dt = SqlHelper.ExecuteDatatable(sql, ConnectionString);
        if (dt != null && dt.Rows.Count > 0)
        {
          List<CLS_BitacoraControl_LNDET_Info> list = new List<CLS_BitacoraControl_LNDET_Info>();
          foreach (DataRow item in dt.Rows)
          {
            list.Add(GetDetalEntityObject(item));
          }
          return list;
        }
      }
      catch
      {
        return null;
      }
      return null;
    }

    /// <summary>
    /// Uses the same DBNull-skipping mapping as the header. Any exception, such as a missing column
    /// or a failed Int32 conversion, returns null instead of throwing, and GetDetalle adds that
    /// null to its list as-is.
    /// </summary>
    public CLS_BitacoraControl_LNDET_Info GetDetalEntityObject(DataRow row)
    {
      try
      {
        CLS_BitacoraControl_LNDET_Info info = new CLS_BitacoraControl_LNDET_Info();
        if (row["Id"] != Convert.DBNull)
        {
          info.Id = Convert.ToInt32(row["Id"]);
        }
        if (row["ArticuloLocal"] != Convert.DBNull)
        {
          info.ArticuloLocal = row["ArticuloLocal"].ToString();
        }
        if (row["TipoLocal"] != Convert.DBNull)
        {
          info.TipoLocal = row["TipoLocal"].ToString();
        }
        if (row["TOT_DescargadosLocal"] != Convert.DBNull)
        {
          info.TOT_DescargadosLocal = Convert.ToInt32(row["TOT_DescargadosLocal"]);
        }
        if (row["TOT_EliminadosLocal"] != Convert.DBNull)
        {
          info.TOT_EliminadosLocal = Convert.ToInt32(row["TOT_EliminadosLocal"]);
        }
        if (row["GranTotalLocal"] != Convert.DBNull)
        {
          info.GranTotalLocal = Convert.ToInt32(row["GranTotalLocal"]);
        }

        return info;
      }
      catch
      {
      }
      return null;
    }
    #endregion

    #endregion
  }
}
