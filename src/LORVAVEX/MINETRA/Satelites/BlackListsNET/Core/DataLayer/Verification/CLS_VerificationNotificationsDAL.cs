/*
 * Mirrors the DOF verification class method for method, but queries dbo.NTF_NotificacionMaestra.
 * An XML file's "procnasa" table lists NAME and TIPO pairs. EstructuraArticulo makes typed empty
 * columns from those pairs, and CadenaSeleccionListSQL makes the Consulta1 select list.
 * ConsultListArticle69B_V2 places that list among fixed placeholder columns, left-joins a header
 * table whose name CLS_MAESTRA returns for the eBOOK_TIPOS list type, and hands the text and the
 * caller's SqlConnection to SqlHelper.ExecuteDatatable. ValidateListArticle69B_V2 invokes both and
 * returns the query table under the name "Articulo".
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

using static LORVAVEX.PROCNASA.GLOBAL;



using LORVAVEX.PROCNASA.DataAccess;

using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification
{
    public class CLS_VerificationNotificationsDAL
    {
        /// <summary>
        /// The global system connection string is taken only when non-empty; otherwise the property
        /// keeps its null default.
        /// </summary>
        public CLS_VerificationNotificationsDAL()
        {
            if (!String.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                ConnectionString = CONFIG.SystemConnectionString;
            }
        }

        private String _ConnectionString;

        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }
        
        /// <summary>
        /// The descriptor structure is built first, but the variable is then reassigned to the
        /// query's table, so callers receive the SELECT's columns. DirXML goes to DataSet.ReadXml,
        /// which takes a file path or URL.
        /// </summary>
        public DataTable ValidateListArticle69B_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            DataTable Articulo = new DataTable();
            try
            {
                //Crear la estructura del Articulo para guardar el resultado.
                Articulo = this.EstructuraArticulo(DirXML);

                //Realizar las consultas a las tablas de DOF
                Articulo = this.ConsultListArticle69B_V2(DirXML, Connection, ConnectionMaestra);

                Articulo.TableName = "Articulo";

                return Articulo;
            }
            catch (Exception ex)
            {
                //Llenar el resultado con la descripción del error
                DataRow dr = Articulo.NewRow();
                dr["Nombre"] = string.Empty;
                dr["Has_Errores"] = true;
                dr["Estatus"] = true;
                dr["Mensaje"] = ex.Message.ToString();

                Articulo.TableName = "Articulo";

                return Articulo;
            }
        }

        /// <summary>
        /// Each descriptor row becomes an empty column named by NAME. Its type is string, DateTime
        /// or bool, chosen by comparing the upper-cased TIPO. Example: rows (Activo, boolean) and
        /// (Nombre, String) give Activo:bool and Nombre:string, followed by the three status
        /// columns. An unrecognised TIPO is skipped.
        /// </summary>
        public DataTable EstructuraArticulo(string DirXML)
        {
            DataTable dt = new DataTable();
            try
            {
                DataSet Result = new DataSet();
                Result.ReadXml(DirXML);

                if (Result != null && Result.Tables.Contains("procnasa") && Result.Tables["procnasa"].Rows.Count > 0)
                {
                    foreach (DataRow drArticulo in Result.Tables["procnasa"].Rows)
                    {
                        if (drArticulo["TIPO"].ToString().ToUpper() == "STRING")
                        {
                            dt.Columns.Add(drArticulo["NAME"].ToString(), typeof(string));
                        }
                        if (drArticulo["TIPO"].ToString().ToUpper() == "DATETIME")
                        {
                            dt.Columns.Add(drArticulo["NAME"].ToString(), typeof(DateTime));
                        }
                        if (drArticulo["TIPO"].ToString().ToUpper() == "BOOLEAN")
                        {
                            dt.Columns.Add(drArticulo["NAME"].ToString(), typeof(bool));
                        }
                    }
                    // Because these are added after the descriptor columns, a descriptor NAME
                    // equal to any of them, or appearing twice, throws DuplicateNameException.
                    dt.Columns.Add("Has_Errores", typeof(bool));
                    dt.Columns.Add("Mensaje", typeof(string));
                    dt.Columns.Add("Estatus", typeof(bool));
                }
                return dt;
            }
            catch (Exception)
            {
                // On any exception, such as an unreadable file or a missing NAME or TIPO column,
                // the partly built table is returned.
                return dt;
            }
        }

        /// <summary>
        /// Metodo para consultar la Tabla del SP
        /// </summary>
        /// <param name="DirXML"></param>
        /// <param name="Connection"></param>
        /// <param name="ConnectionMaestra"></param>
        /// <returns></returns>
        #region "cargarSP"
        public DataTable ConsultListArticle69B_V2(string DirXML, SqlConnection Connection, string ConnectionMaestra)
        {
            DataTable dt = new DataTable();
            try
            {
                try
                {
                    // ConnectionMaestra is used only to resolve the header table name for
                    // eBOOK_TIPOS; the query runs on the SqlConnection argument.
                    String CatalogoMaestra = new CLS_MAESTRA { ConnectionString = ConnectionMaestra }.GetHeaderTableName(LORVAVEX.MINETRA.CoreFoundation.eBOOK.Entity.CLS_MAESTRA.ListTypes.eBOOK_TIPOS);
                    StringBuilder sbQuery = new StringBuilder("");
                    sbQuery.AppendLine("");
                    sbQuery.AppendLine(" SELECT ");
                    // Num_Doc is always 0, and Articulo, Tipo, Caracter and Vigencia are always
                    // empty strings, so these leading columns carry no data.
                    sbQuery.AppendLine(" (0) AS Num_Doc, " );
                    sbQuery.AppendLine(" '' AS Articulo, ");
                    sbQuery.AppendLine(" '' AS Tipo, ");
                    sbQuery.AppendLine(" '' AS Caracter, ");
                    sbQuery.AppendLine(" Consulta1.Fraccion, ");
                    sbQuery.AppendLine(" '' AS Vigencia, ");
                    sbQuery.AppendLine(CadenaSeleccionListSQL(DirXML) + " ");
                    // Adds the header's EntCveEnt as EntidadFederativa, by_Nopublicado, and
                    // FEC_NOTIFICACION under the name Fecha_DocDOF.
                    sbQuery.AppendLine(" , LM.EntCveEnt AS EntidadFederativa, LM.by_Nopublicado, ISNULL((Consulta1.FEC_NOTIFICACION), NULL) AS Fecha_DocDOF ");
                    sbQuery.AppendLine(" FROM (( SELECT * FROM dbo.NTF_NotificacionMaestra) Consulta1) ");
                    // A left join, so notification rows with no matching header Id still appear,
                    // with NULL header columns. Doubling ']' keeps the bracketed table name one
                    // identifier, and a null name is treated as empty.
                    sbQuery.AppendLine(" LEFT JOIN (SELECT * FROM dbo.[" + (CatalogoMaestra ?? string.Empty).Replace("]", "]]") + "])LM ON LM.Id =  Consulta1.LM ");
                    sbQuery.AppendLine("WHERE 1 = 1  ");
                    sbQuery.AppendLine("ORDER BY 1 DESC ");

                    dt = SqlHelper.ExecuteDatatable(sbQuery.ToString(), Connection, 9999);
                }
                catch (Exception ex)
                {
                    // The new exception keeps just the message text; the original exception type
                    // and stack trace do not reach the outer catch.
                    throw new Exception(ex.Message);
                }

                return dt;
            }
            catch (Exception ex)
            {
                DataRow dr = dt.NewRow();
                dr["Nombre"] = string.Empty;
                dr["Has_Errores"] = true;
                dr["Estatus"] = true;
                dr["Mensaje"] = ex.Message.ToString();
                return dt;
            }
        }

        /// <summary>
        /// Builds a comma-separated select list of Consulta1 columns, escaping ']' by doubling it.
        /// Example: names Fecha and Clave give "Consulta1.[Fecha],Consulta1.[Clave]" once the final
        /// comma is removed. Without a table, without rows, or after an early failure, it returns
        /// the empty string or the partial text.
        /// </summary>
        public String CadenaSeleccionListSQL(string DirXML)
        {
            String CadenaResult = string.Empty;
            try
            {
                DataSet Result = new DataSet();
                Result.ReadXml(DirXML);

                if (Result != null && Result.Tables.Contains("procnasa") && Result.Tables["procnasa"].Rows.Count > 0)
                {
                    foreach (DataRow drArticulo in Result.Tables["procnasa"].Rows)
                    {
                        CadenaResult += "Consulta1.[" + drArticulo["NAME"].ToString().Replace("]", "]]") + "],";
                    }
                    // Reached only when the loop appended at least one entry, so the string ends
                    // in a comma to remove.
                    CadenaResult = CadenaResult.Substring(0, CadenaResult.Length - 1);
                }
                return CadenaResult;
            }
            catch
            {
                return CadenaResult;
            }
        }
        #endregion
    }
}
