/*
 * Reads a column descriptor from an XML file and uses it to query dbo.SAT_LISTA69BMaestra. Each
 * row of the descriptor's "procnasa" table gives a NAME and a TIPO. EstructuraArticulo turns those
 * rows into typed empty columns, and CadenaSeleccionListSQL turns them into bracketed Consulta1
 * column references. ConsultListArticle69B_V2 splices the references into a SELECT with fixed
 * placeholder columns and a left join to a header table named through CLS_MAESTRA, then runs it
 * through SqlHelper.ExecuteDatatable on the caller's SqlConnection. ValidateListArticle69B_V2
 * calls both and returns the query's table named "Articulo".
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
    public class CLS_VerificationDOFDAL
    {
        /// <summary>
        /// Copies CONFIG.SystemConnectionString only when it is non-empty; otherwise
        /// ConnectionString stays null until a caller sets it.
        /// </summary>
        public CLS_VerificationDOFDAL()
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
        /// The table built by EstructuraArticulo is overwritten by the query result, so the columns
        /// returned are the ones the SELECT produces. DirXML must be a file path or URL that
        /// DataSet.ReadXml can open.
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
        /// Adds one empty column per descriptor row, named by NAME and typed by TIPO after ToUpper,
        /// so "String" and "STRING" both give a string column. Any other TIPO adds no column.
        /// Example: rows (RFC, STRING) and (Alta, DateTime) yield RFC:string, Alta:DateTime, then
        /// Has_Errores, Mensaje and Estatus.
        /// </summary>
        public DataTable EstructuraArticulo(string DirXML)
        {
            DataTable dt = new DataTable();
            try
            {
                DataSet Result = new DataSet();
                Result.ReadXml(DirXML);

                // If there is no "procnasa" table, or it has no rows, the result has no columns at
                // all, not even the three status columns.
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
                    // The status columns come last. A descriptor NAME equal to one of them, or a
                    // repeated NAME, makes Columns.Add throw DuplicateNameException.
                    dt.Columns.Add("Has_Errores", typeof(bool));
                    dt.Columns.Add("Mensaje", typeof(string));
                    dt.Columns.Add("Estatus", typeof(bool));
                }
                return dt;
            }
            catch (Exception)
            {
                // Any failure, such as a missing file or a row without a NAME or TIPO column,
                // returns the columns added up to that point.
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
                    // The header table name is looked up for the ListadoAN_69B list through
                    // ConnectionMaestra. That is a connection string separate from the
                    // SqlConnection the query itself runs on.
                    String CatalogoMaestra = new CLS_MAESTRA { ConnectionString = ConnectionMaestra }.GetHeaderTableName(LORVAVEX.MINETRA.CoreFoundation.eBOOK.Entity.CLS_MAESTRA.ListTypes.ListadoAN_69B);
                    StringBuilder sbQuery = new StringBuilder("");
                    sbQuery.AppendLine("");
                    sbQuery.AppendLine(" SELECT ");
                    // NUM_Doc, Articulo, Tipo, Caracter and Vigencia hold the same constant, 0 or
                    // an empty string, in every row. Fraccion is the first of these leading
                    // columns read from the data.
                    sbQuery.AppendLine(" (0) AS NUM_Doc, " );
                    sbQuery.AppendLine(" '' AS Articulo, ");
                    sbQuery.AppendLine(" '' AS Tipo, ");
                    sbQuery.AppendLine(" '' AS Caracter, ");
                    sbQuery.AppendLine(" Consulta1.Fraccion, ");
                    sbQuery.AppendLine(" '' AS Vigencia, ");
                    sbQuery.AppendLine(CadenaSeleccionListSQL(DirXML) + " ");
                    sbQuery.AppendLine(" ,LM.EntCveEnt AS EntidadFederativa, LM.by_Nopublicado, ISNULL((Consulta1.FEC_PUBLICACION), NULL) AS Fecha_Publicacion ");
                    sbQuery.AppendLine(" FROM (( SELECT * FROM dbo.SAT_LISTA69BMaestra) Consulta1) ");
                    // The LEFT JOIN keeps every master row even when no header row matches
                    // Consulta1.LM, and then the LM columns are NULL. The table name is bracketed
                    // with each ']' doubled, and a null name becomes an empty string first.
                    sbQuery.AppendLine(" LEFT JOIN (SELECT * FROM dbo.[" + (CatalogoMaestra ?? string.Empty).Replace("]", "]]") + "])LM ON LM.Id =  Consulta1.LM ");
                    sbQuery.AppendLine("WHERE 1 = 1  ");
                    sbQuery.AppendLine("ORDER BY 1 DESC ");

                    dt = SqlHelper.ExecuteDatatable(sbQuery.ToString(), Connection, 999);
                }
                catch (Exception ex)
                {
                    // Only the message carries into the new exception; the original type and stack
                    // trace are lost before the outer handler sees it.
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
        /// Joins the descriptor's NAME values into Consulta1 references, doubling each ']' so a
        /// name stays one bracketed identifier. Example: names RFC and A]B build
        /// "Consulta1.[RFC],Consulta1.[A]]B]," and then the last comma is cut. No table or no rows
        /// gives an empty string, and a failure returns whatever was built so far.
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
                    // This runs only after at least one name was appended, so there is always a
                    // trailing comma to drop.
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
