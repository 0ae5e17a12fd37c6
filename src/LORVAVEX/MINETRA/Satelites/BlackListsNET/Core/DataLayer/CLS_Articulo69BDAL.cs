/*
 * Builds and runs T-SQL for a table whose name is looked up through
 * CLS_MAESTRA.GetHeaderTableName(BookName). Methods that look the name up store it in the shared
 * field v_HeaderTableA69B, which therefore reflects the last such call; the two CambiarEstatus
 * methods keep it in a local instead. Some methods only return script text, and some of that text
 * holds $-prefixed tokens that must be replaced before it runs; VerifyDefaultProceduresA69B fills
 * and executes the template from ProcedureInsertBookA69B. The Load and report methods call stored
 * procedures by name, sending enum values as integers in a Hashtable. Each catch rethrows a new
 * Exception that keeps only the original message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Clase de Acceso a Datos de 69B
    /// </summary>
    public class CLS_Articulo69BDAL
    {
        #region Constantes y Variables Globales
        /// <summary>
        /// TableHeaderA69B
        /// </summary>
        public const string BookName = "RFCArticulo69B";

        /// <summary>
        /// Nombre del XML de Lista Negra en Local
        /// </summary>
        public const string XMLName = "BlackList_A69B_Local.xml";

        /// <summary>
        /// ConnectionString
        /// </summary>
        private string v_ConnectionString;

        /// <summary>
        /// Tabla temporal de resultados del 69B
        /// </summary>
        public const string TableTMPART69B = "#RESULT_I_SAT69B";

        /// <summary>
        /// TableHeaderA69B
        /// </summary>
        private string v_HeaderTableA69B = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CLS_Articulo69BDAL"/>.
        /// </summary>
        public CLS_Articulo69BDAL()
        {
            // Only a non-empty CONFIG.SystemConnectionString is copied in; otherwise
            // ConnectionString stays null until a caller sets it. Every method that uses
            // this.ConnectionString reads it at call time, so setting the property after
            // construction changes the target of all later calls.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
            }
        }

        #endregion

        #region ObtenerDatos

        /// <summary>
        /// Conexión que se utilizara para las operaciones
        /// </summary>
        public string ConnectionString
        {
            // Plain pass-through to v_ConnectionString with no validation, so null or empty values
            // are stored as given.
            get { return v_ConnectionString; }
            set { v_ConnectionString = value; }
        }

        /// <summary>
        /// Alters the book69B.
        /// </summary>
        /// <returns>Número de filas afectadas </returns>
        public int AlaterBook69B()
        {
            DataTable Dt = new DataTable();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                StringBuilder script = new StringBuilder();

                // The name found for BookName overwrites the shared field v_HeaderTableA69B, so
                // any method that reads that field afterwards sees this result.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);

                // A null or empty name skips the script entirely and the caller gets 0 without any
                // statement being sent.
                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    // Each ALTER targets the same resolved table and sets one column to the
                    // VARCHAR length written after it. Example: Nombre_A4 becomes VARCHAR(4000)
                    // and [#RFC] becomes VARCHAR(36).
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column Nombre_A4 VARCHAR(4000)");
                    script.AppendLine("GO");
                    // SQL Server rejects an ALTER COLUMN that would cut stored values, so
                    // shrinking a column below its longest value fails. Example: a [#RFC] value of
                    // 40 characters stops the change to VARCHAR(36).
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column Num_Ordinal VARCHAR(500)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#RFC] VARCHAR(36)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Nombre_D] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_Fecha_D1] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_Fecha_D2] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_Fecha_D3] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_Num_Oficio_D32] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_PubSAT_D4] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_FechaSAT_D5] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_PubDOF_D6] VARCHAR(300)");
                    script.AppendLine("Alter Table [" + v_HeaderTableA69B + "] alter column [#Num_FechaDOF_D7] VARCHAR(300)");
                    script.AppendLine("GO");

                    // The whole script text, GO lines included, goes to SqlHelper.ExecuteNonQuery
                    // in one call, and the count it reports is returned unchanged.
                    return SqlHelper.ExecuteNonQuery(script.ToString(), this.ConnectionString);
                }

                return 0;
            }
            catch (Exception exc)
            {
                // The new Exception carries only the message text; the original type and stack
                // trace are not attached, so a caller cannot catch a SqlException from here.
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Verifies the default procedures69 B.
        /// </summary>
        /// <param name="FromCHK">if set to <c>true</c> [from CHK].</param>
        public void VerifyDefaultProceduresA69B(bool FromCHK)
        {
            // funciones is needed only for the existence check on SP_BusquedaRFC_SAT69B further
            // down.
            BusinessLayer.Funciones.Funciones funciones = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

            string pStored;
            CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };

            // Each of the four names resolved here fills one token in the template. String.Replace
            // removes a token outright when its replacement is null or empty, so a failed lookup
            // leaves that spot in the SQL blank.
            v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);

            string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
            string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
            string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);

            pStored = string.Empty;
            // FromCHK picks the template: the text from
            // CLS_Articulo69BCHK.ProcedureInvetigaRFC69BCHK() or this class's
            // ProcedureInsertBookA69B(). Both go through the same replacements, so a token added
            // to either template must also be handled here.
            if (FromCHK)
            {
                pStored = CLS_Articulo69BCHK.ProcedureInvetigaRFC69BCHK();
            }
            else
            {
                pStored = ProcedureInsertBookA69B();
            }

            // String.Replace swaps every occurrence of each token. Example: with a resolved name
            // T, "TABLE_NAME like '$PREDETERMINADA69B'" becomes "TABLE_NAME like 'T'", and the USE
            // line receives the value of gPARAMETRICA.gServerName between its double quotes.
            pStored = pStored.Replace("$PREDETERMINADA69B", this.v_HeaderTableA69B);
            pStored = pStored.Replace("$Concentrado_Maestro", HeaderTableConcentradoME);
            pStored = pStored.Replace("$TipoArticulo_69B", HeaderTableTipoArti69B);
            pStored = pStored.Replace("$Grupo_69B", HeaderTableGrupo69B);            
            pStored = pStored.Replace("$UseSystemConfig", LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName);

            // $INSERTCONCENTRADO becomes SET NOCOUNT ON only when SP_BusquedaRFC_SAT69B already
            // exists on this connection; otherwise the token stays in the text. The output of
            // ProcedureInsertBookA69B contains no such token, so this step changes only a template
            // that does.
            if (funciones.VerifyIfStoredExists("SP_BusquedaRFC_SAT69B", this.ConnectionString))
            {
                pStored = pStored.Replace("$INSERTCONCENTRADO", "SET NOCOUNT ON");
            }

            // This method has no try block, so whatever SqlHelper throws reaches the caller
            // unwrapped. The return value is discarded.
            SqlHelper.ExecuteNonQuery(pStored, this.ConnectionString);
        }

        /// <summary>
        /// Concentrados the maestra procedure.
        /// </summary>
        public void ConcentradogMaestraProcedure()
        {
            BusinessLayer.Funciones.Funciones funciones = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();
            CLS_MAESTRA Maestra = new CLS_MAESTRA() { ConnectionString = this.ConnectionString };

            string pStored = string.Empty;

            if (funciones.VerifyIfStoredExists("SP_BusquedaRFC_SAT69B", this.ConnectionString))
            {
                pStored = pStored.Replace("$INSERTCONCENTRADO", "SET NOCOUNT ON");
            }

            SqlHelper.ExecuteNonQuery(pStored, this.ConnectionString);
        }

        /// <summary>
        /// Procedures the insert book A69B.
        /// </summary>
        /// <returns></returns>
        public string ProcedureInsertBookA69B()
        {
            // Reads the column description of the list from a local XML file and turns it into one
            // T-SQL script. The script creates the table when it is missing, otherwise runs an
            // UPDATE and an INSERT, and then adds a seed row when none has ID -1. The text still
            // holds $UseSystemConfig and $PREDETERMINADA69B, so it can run only after a caller
            // such as VerifyDefaultProceduresA69B replaces them.
            try
            {
                CLS_ConfiguracionLNBAL ConfiguracionLN = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo ConfiguracionLNInfo = new CLS_ConfiguracionLNInfo();
                string CadenaDatos, Tipo, CadenaDatosCountby, CadenaDatosDos, CadenaDatosCountId, CadenaDPago, CadenaDPago2, idCharlength;
                // GetGeneralConfigInfo supplies DirDescargaXML, the folder that is joined to
                // XMLName with a backslash. DataSet.ReadXml throws when the file is missing or
                // malformed, and the catch below rethrows that error with its message only.
                ConfiguracionLNInfo = ConfiguracionLN.GetGeneralConfigInfo();
                System.Data.DataSet Ds = new System.Data.DataSet();
                Ds.ReadXml(ConfiguracionLNInfo.DirDescargaXML + "\\" + XMLName);

                Tipo = string.Empty;
                CadenaDatos = string.Empty;
                CadenaDPago2 = string.Empty;
                CadenaDPago = string.Empty;
                CadenaDatosCountby = string.Empty;
                CadenaDatosDos = string.Empty;
                CadenaDatosCountId = string.Empty;

                // Each row of the DataTable named DatoElementoList feeds up to five strings. If
                // the XML produced no table of that name, Tables[...] returns null and the loop
                // throws NullReferenceException. Rows must carry the ID7, Tipo, Num and NumCampo
                // columns, or the indexer throws ArgumentException.
                foreach (DataRow row in Ds.Tables["DatoElementoList"].Rows)
                {
                    // idCharlength is cleared for every row, so a length worked out for an earlier
                    // row never carries into a row whose Tipo is not VALOR_DATO.
                    idCharlength = string.Empty;

                    // The CHAR length is set only for rows whose Tipo is VALOR_DATO and whose ID7
                    // is non-empty. An ID7 equal to MAX_TOKEN, or a number above 4000, yields
                    // MAX_TOKEN; any other number is used as written. Example: "250" gives 250 and
                    // "5000" gives MAX_TOKEN. An ID7 that is neither MAX_TOKEN nor an integer
                    // makes Convert.ToInt32 throw FormatException, which aborts the whole build.
                    if (!string.IsNullOrEmpty(row["ID7"].ToString()) &&
                        row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_DATO)
                    {
                        if (row["ID7"].ToString().ToUpper() == VariableGlobales.MAX_TOKEN)
                        {
                            idCharlength = VariableGlobales.MAX_TOKEN;
                        }
                        else if (Convert.ToInt32(row["ID7"].ToString()) > 4000)
                        {
                            idCharlength = VariableGlobales.MAX_TOKEN;
                        }
                        else
                        {
                            idCharlength = row["ID7"].ToString();
                        }
                    }

                    // The four Tipo checks are separate ifs, and each one overwrites Tipo. When
                    // none matches, Tipo keeps the empty value set at the end of the previous
                    // pass, and the entry written below has no type.
                    if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_DATO)
                    {
                        Tipo = "CHAR(" + idCharlength + ")";
                    }

                    if (row["Tipo"].ToString().ToUpper() == VariableGlobales.ELEMENTO_SIMPLE)
                    {
                        Tipo = "CHAR(4000)";
                    }

                    if (row["Tipo"].ToString().ToUpper() == VariableGlobales.COUNT)
                    {
                        // For COUNT rows the text of the constant VariableGlobales.COUNT is itself
                        // written as the column type.
                        Tipo = VariableGlobales.COUNT;
                    }

                    if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_FECHA)
                    {
                        Tipo = "DATETIME";
                    }

                    // Every row adds one "#ID7 Type," entry, even when ID7 is empty. Example: ID7
                    // "Fecha1" with Tipo VALOR_FECHA adds "#Fecha1 DATETIME,". The finished list
                    // supplies the column definitions of CREATE TABLE and the extra columns of the
                    // INSERT in the existing-table branch.
                    CadenaDatos = CadenaDatos + "#" + row["ID7"].ToString() + " " + Tipo + ",";

                    // Rows whose upper-cased ID7 is none of the six listed constants add "(*ID7)
                    // AS ID7" to CadenaDatosCountby, with a comma only before entries after the
                    // first. Example: IDs A and B give "(*A) AS A,(*B) AS B". This string follows
                    // the fixed VALUES of the first INSERT and, unlike the other lists, is never
                    // trimmed or upper-cased.
                    if (row["ID7"].ToString().ToUpper() != VariableGlobales.REGEXTRAORDINARIOA69B &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.NOCONTADO69B &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.SUPUESTOART69B &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.DEFINITIVO69B &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.DESVIRTUADO69B &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.SENTENCIAFAVOR69B)
                    {
                        if (string.IsNullOrEmpty(CadenaDatosCountby))
                        {
                            CadenaDatosCountby = "(*" + row["ID7"].ToString() + ") AS " + row["ID7"].ToString();
                        }
                        else
                        {
                            CadenaDatosCountby = CadenaDatosCountby + ",(*" + row["ID7"].ToString() + ") AS " + row["ID7"].ToString();
                        }
                    }

                    // Num is compared without ToUpper, so the match with SETCOUNTED69B is
                    // case-sensitive. Matching rows add "#NumCampo Type," to CadenaDPago and
                    // "#NumCampo," to CadenaDPago2. Tipo is recomputed here with the same rules as
                    // above, so it ends up equal to the value already chosen for this row.
                    if (row["Num"].ToString() == VariableGlobales.SETCOUNTED69B)
                    {
                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_DATO)
                        {
                            Tipo = "CHAR(" + idCharlength + ")";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.ELEMENTO_SIMPLE)
                        {
                            Tipo = "CHAR(4000)";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.COUNT)
                        {
                            Tipo = VariableGlobales.COUNT;
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_FECHA)
                        {
                            Tipo = "DATETIME";
                        }

                        CadenaDPago = CadenaDPago + "#" + row["NumCampo"].ToString() + " " + Tipo + ",";

                        CadenaDPago2 = CadenaDPago2 + "#" + row["NumCampo"].ToString() + ",";
                    }

                    // Picks what this row contributes to CadenaDatosCountId, the VALUES side of
                    // the seed insert. Rows with an empty NumCampo, or with Num equal to
                    // LEFTDEPAGO69B, get a default by Tipo: VALOR_DATO gives '', ELEMENTO_SIMPLE
                    // gives 'NO', and VALOR_FECHA gives NULL. COUNT gives NULL, except for the
                    // NOTADECREDITO69B row. The ATTRIBUTE69B row is kept out of these defaults and
                    // handled by the next branch.
                    if ((string.IsNullOrEmpty(row["NumCampo"].ToString()) || row["Num"].ToString() == VariableGlobales.LEFTDEPAGO69B) &&
                        row["ID7"].ToString().ToUpper() != VariableGlobales.ATTRIBUTE69B)
                    {
                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_DATO)
                        {
                            CadenaDatosCountId += "'',";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.ELEMENTO_SIMPLE)
                        {
                            CadenaDatosCountId += "'NO',";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.COUNT)
                        {
                            if (row["ID7"].ToString().ToUpper() == VariableGlobales.NOTADECREDITO69B)
                            {
                                // The NOTADECREDITO69B row gets an aggregate instead of a
                                // constant. The text CONVERT(CHAR(1),
                                // ISNULL(sum(TRIM(Num_PubDOF_D6)), 0)) goes verbatim into the
                                // VALUES list and is upper-cased later with the rest.
                                CadenaDatosCountId += "CONVERT(CHAR(1), ISNULL(sum(TRIM(Num_PubDOF_D6)), 0)),";
                            }
                            else
                            {
                                CadenaDatosCountId += "NULL,";
                            }
                        }

                        // No else follows these four checks. A defaulted row whose Tipo matches
                        // none of them adds no value here, although CadenaDatosDos still lists its
                        // column when ID7 is set; the pairing rule stated above the seed insert
                        // depends on this.
                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_FECHA)
                        {
                            CadenaDatosCountId += "NULL,";
                        }
                    }
                    else if (row["ID7"].ToString().ToUpper() == VariableGlobales.ATTRIBUTE69B)
                    {
                        // The ATTRIBUTE69B row contributes its own ID7 text with no # prefix and
                        // no quotes, so SQL reads it as an expression rather than as a string.
                        CadenaDatosCountId = CadenaDatosCountId + row["ID7"].ToString() + ",";
                    }
                    else
                    {
                        // Every other row points at its source column as "#NumCampo". Example:
                        // NumCampo "Dato3" adds "#Dato3,".
                        CadenaDatosCountId = CadenaDatosCountId + "#" + row["NumCampo"].ToString() + ",";
                    }

                    // Each row with a non-empty ID7 adds "#ID7," to CadenaDatosDos, the column
                    // list of the seed insert.
                    if (!string.IsNullOrEmpty(row["ID7"].ToString()))
                    {
                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_DATO)
                        {
                            Tipo = "CHAR(" + idCharlength + ")";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.ELEMENTO_SIMPLE)
                        {
                            Tipo = "CHAR(4000)";
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.COUNT)
                        {
                            Tipo = VariableGlobales.COUNT;
                        }

                        if (row["Tipo"].ToString().ToUpper() == VariableGlobales.VALOR_FECHA)
                        {
                            Tipo = "DATETIME";
                        }

                        CadenaDatosDos = CadenaDatosDos + "#" + row["ID7"].ToString() + ",";
                    }

                    // Tipo is cleared at the end of every pass, so a row whose Tipo matches none
                    // of the four constants does not inherit the previous row's type.
                    Tipo = string.Empty;
                }

                // Each list drops its last character, the trailing comma, and is upper-cased: "#a
                // DATETIME,#b CHAR(10)," becomes "#A DATETIME,#B CHAR(10)". An empty list gives
                // Substring a length of -1, which throws ArgumentOutOfRangeException. The XML must
                // therefore yield at least one entry for each of these five lists, including a row
                // whose Num equals SETCOUNTED69B.
                CadenaDatos = CadenaDatos.Substring(0, CadenaDatos.Length - 1).ToUpper();
                CadenaDPago2 = CadenaDPago2.Substring(0, CadenaDPago2.Length - 1).ToUpper();
                CadenaDPago = CadenaDPago.Substring(0, CadenaDPago.Length - 1).ToUpper();
                CadenaDatosCountId = CadenaDatosCountId.Substring(0, CadenaDatosCountId.Length - 1).ToUpper();
                CadenaDatosDos = CadenaDatosDos.Substring(0, CadenaDatosDos.Length - 1).ToUpper();

                // The script opens with USE on the double-quoted $UseSystemConfig token. Double
                // quotes act as identifier delimiters only while QUOTED_IDENTIFIER is ON.
                StringBuilder sb = new StringBuilder("USE \"$UseSystemConfig\"");
       
                sb.AppendLine();
                // The table test compares TABLE_NAME with the substituted name using LIKE, so an
                // underscore or a percent sign in that name acts as a wildcard. The BASE TABLE
                // condition keeps views out of the match.
                sb.AppendLine("IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME like  '$PREDETERMINADA69B')");
                sb.AppendLine("BEGIN");
                // When the table exists, this UPDATE and the INSERT after it form the body of the
                // BEGIN block that the following END closes. The UPDATE has no WHERE clause, so it
                // targets every row.
                sb.AppendLine("     UPDATE $PREDETERMINADA69B SET " + Environment.NewLine +
                                            "Elemento='*',  " + Environment.NewLine +
                                            "Atributo='*', " + Environment.NewLine +
                                            "Dato='*', " + Environment.NewLine +
                                            "VersionSchema='*', " + Environment.NewLine +
                                            "SchemaLocation='*', " + Environment.NewLine +
                                            "Contratado='*', " + Environment.NewLine +
                                            "No_Datos='*', " + Environment.NewLine +
                                            "Total_Datos='*', " + Environment.NewLine +
                                            "Num_Ordinal='*', " + Environment.NewLine +
                                            "#RFC='*', " + Environment.NewLine +
                                            "#Nombre_D='*', " + Environment.NewLine +
                                            "#Num_FechaDOF_D7='*', " + Environment.NewLine +
                                            "#Nombre_A4='*', " + Environment.NewLine +
                                            "#Registro_DOF_D1='*', " + Environment.NewLine +
                                            "#Registro_SAT_D2='*', " + Environment.NewLine +
                                            "#Desvirtuado_DOF_D3='*', " + Environment.NewLine +
                                            "#Sentencia_Firme_DOF_D4='*', " + Environment.NewLine +
                                            "#Contribuyente_Cumple_DOF_D5='*', " + Environment.NewLine +
                                            "#Condonado_DOF_D6='*', " + Environment.NewLine +
                                            "#Definitivo_DOF_D7='*', " + Environment.NewLine +
                                            "#Supuesto_DOF_D8='*', " + Environment.NewLine +
                                            "#Nocontado_DOF_D9='*', " + Environment.NewLine +
                                            "#RFC=RFC, " + Environment.NewLine +
                                            "#Nombre_D=Nombre_D, " + Environment.NewLine +
                                            "#Num_Fecha_D1=Num_Fecha_D1, " + Environment.NewLine +
                                            "#Num_Fecha_D2=Num_Fecha_D2, " + Environment.NewLine +
                                            "#Num_Fecha_D3=Num_Fecha_D3, " + Environment.NewLine +
                                            "#Num_Num_Oficio_D32=Num_Num_Oficio_D32, " + Environment.NewLine +
                                            "#Num_FechaDOF_D7=Num_FechaDOF_D7, " + Environment.NewLine +
                                            "#Nombre_A4=Nombre_A4, " + Environment.NewLine +
                                            "#Num_PubSAT_D4=Num_PubSAT_D4, " + Environment.NewLine +
                                            "#Num_FechaSAT_D5=Num_FechaSAT_D5, " + Environment.NewLine +
                                            "#Num_PubDOF_D6=Num_PubDOF_D6, " + Environment.NewLine +
                                            "@ = ''@'', " + Environment.NewLine +
                                            "estimulo= ''estimulo'', " + Environment.NewLine +
                                            "definitivo= ''definitivo'', " + Environment.NewLine +
                                            "credito =''credito'', " + Environment.NewLine +
                                            "supuesto =''supuesto'', " + Environment.NewLine +
                                            "desvirtuado =''desvirtuado'', " + Environment.NewLine +
                                            "sentencia_definitiva =''sentencia_definitiva'', " + Environment.NewLine +
                                            "Concentradomaestra =''Concentradomaestra'', " + Environment.NewLine +
                                            "tipoarticulo =''tipoarticulo'', " + Environment.NewLine +
                                            "grupo =''grupo'' " + Environment.NewLine +
                                            " ");

                // The insert for an existing table pairs the nine fixed columns with their own
                // names as string literals; for example, Elemento receives 'Elemento'. CadenaDatos
                // is then appended to the column list and CadenaDatosCountby to the values.
                sb.AppendLine(   "INSERT INTO [$PREDETERMINADA69B] (" + Environment.NewLine +
                                            "Elemento," + Environment.NewLine +
                                            "Atributo," + Environment.NewLine +
                                            "Dato," + Environment.NewLine +
                                            "VersionSchema," + Environment.NewLine +
                                            "SchemaLocation," + Environment.NewLine +
                                            "Contratado," + Environment.NewLine +
                                            "No_Datos," + Environment.NewLine +
                                            "Total_Datos," + Environment.NewLine +
                                            "Num_Ordinal," + CadenaDatos + Environment.NewLine +
                                            ") VALUES (" + Environment.NewLine +
                                            "'Elemento', " + Environment.NewLine +
                                            "'Atributo', " + Environment.NewLine +
                                            "'Dato', " + Environment.NewLine +
                                            "'VersionSchema', " + Environment.NewLine +
                                            "'SchemaLocation', " + Environment.NewLine +
                                            "'Contratado', " + Environment.NewLine +
                                            "'No_Datos', " + Environment.NewLine +
                                            "'Total_Datos', " + Environment.NewLine +
                                            "'Num_Ordinal', " + Environment.NewLine + CadenaDatosCountby +
                                            ")");                    

                sb.AppendLine("END");
                sb.AppendLine("ELSE");
                sb.AppendLine("BEGIN");
                // A missing table is created from CadenaDatos with an identity Id and page
                // compression. Example: "#A DATETIME,#B CHAR(10)" gives CREATE TABLE T(Id int
                // IDENTITY(1,1) NOT NULL,#A DATETIME,#B CHAR(10)). Because Id starts at 1 and
                // steps by 1, generated rows never carry ID -1.
                sb.AppendLine("CREATE TABLE $PREDETERMINADA69B(Id int IDENTITY(1,1) NOT NULL," + CadenaDatos + ") WITH (DATA_COMPRESSION = PAGE)");
                sb.AppendLine("END");
                sb.AppendLine();
                // The CadenaDatosDos / CadenaDatosCountId row is inserted only while no row
                // with ID -1 exists. INSERT pairs the two lists by position, so they must end up
                // with the same number of entries.
                sb.AppendLine("IF NOT EXISTS(select 1 from [$PREDETERMINADA69B] where [ID]=-1)");
                sb.AppendLine("BEGIN");
                // This fragment joins its lines with "\n" instead of AppendLine's
                // Environment.NewLine. It carries the END that closes the IF NOT EXISTS block, so
                // the BEGIN above and this END must be edited together.
                sb.AppendLine("INSERT INTO [$PREDETERMINADA69B](" +
                          "\n" + CadenaDatosDos + "\n" +
                ")VALUES(" +
                          "\n" + CadenaDatosCountId + "\n" +
                ")" + "\n" +
                "END" +
                "\n");
                // A final GO ends the batch after the seed insert.
                sb.AppendLine("GO");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure in this method, from a missing XML file to a malformed ID7, reaches
                // the caller as a plain Exception with only the message text.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Gets the lista RFC individual69 B.
        /// </summary>
        /// <returns></returns>
        public string GetListaRFCIndividual69B()
        {
            DataTable Dt = new DataTable();
            StringBuilder script = new StringBuilder();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // Five table names are resolved up front. Only the 69B name decides whether any
                // text is produced; the other four are interpolated into the joins exactly as
                // returned.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);
                string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
                string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
                string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);
                string parametrica = Maestra.GetHeaderTableName(VariableGlobales.Parame_PARAMETRICA);
                string UseSystem = LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName;

                // Without a 69B table name the method returns an empty string instead of throwing,
                // so callers receive "" rather than a script.
                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    // The script is returned, not executed here. It first switches to the database
                    // named by gPARAMETRICA.gServerName in brackets, and the GO that follows ends
                    // that batch.
                    script.AppendLine("USE " + "[" + UseSystem + "]");
                    script.AppendLine("GO");
                    script.AppendLine("SET NOCOUNT ON");
                    script.AppendLine();
                    // The declared values are the defaults for whoever runs the text. The SET
                    // lines further down assign each variable to itself, which leaves those
                    // defaults in place.
                    script.AppendLine("Declare");
                    script.AppendLine("@IndicePorUnidad As INT=-1,");
                    script.AppendLine("@RFC As VARCHAR(13)= NULL,");
                    script.AppendLine("@FormaConsulta As varchar(200) = NULL,");
                    script.AppendLine("@OrigenDatos As INT = NULL," ); 
                    script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                    script.AppendLine();
                    // #BusquedarfcH is created in the outer batch, and a temporary table from the
                    // outer scope is visible inside sp_executesql, so the dynamic INSERT can write
                    // to it.
                    script.AppendLine("Create table #BusquedarfcH(ID INT NULL, RFC VARCHAR(36) NULL, [TextoArticulo] VARCHAR(max) NULL, TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200))");
                    script.AppendLine();
                    script.AppendLine("SET @FormaConsulta = @FormaConsulta;");
                    script.AppendLine("SET @OrigenDatos = CASE WHEN @FormaConsulta = ''Un RFC'' THEN '' AND T.OrigenDatos In (1, 2)'' WHEN @FormaConsulta = ''Todas las Facturas'' THEN '' AND T.OrigenDatos In (1, 2)'' WHEN @FormaConsulta = ''Proveedor'' THEN '' AND T.OrigenDatos In (3)'' ELSE '' AND T.OrigenDatos In (1,2,3)'' END");
                    script.AppendLine("SET @RFC = @RFC;");
                    script.AppendLine("SET @IndicePorUnidad = @IndicePorUnidad;");
                    script.AppendLine("SET @sqlText = '");
                    // The table name is fixed into the text by C# interpolation when the script is
                    // built, while @RFC is concatenated into @sqlText only when the script runs.
                    script.AppendLine($"Insert Into #BusquedarfcH SELECT * FROM [{v_HeaderTableA69B}] (NOLOCK) Where [RFC] = '''''''+@RFC+'''''''");
                    // #BusquedarfcD is created inside the dynamic text. A temporary table made
                    // within sp_executesql is dropped when that call returns.
                    script.AppendLine($"Create table #BusquedarfcD(RFC VARCHAR(36), TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200))");
                    script.AppendLine("'");
                    // sp_executesql runs @sqlText as its own batch with its own scope.
                    script.AppendLine("EXEC sp_executesql @sqlText");
                    script.AppendLine();
                    script.AppendLine("--- ADECUACIONES HECHAS DE LOS CAMPOS PARA UNA MEJOR LECTURA");
                    script.AppendLine("UPDATE #BusquedarfcH SET Num_FechaSAT_D5 = NULL, [#Num_FechaDOF_D7] = NUll, Num_FechaDOF_D7 = NUll;");
                    script.AppendLine();
                    // The inner JOIN to the concentrado table means only rows whose RFC appears
                    // there are updated. The left JOINs fill TipoArticulo, Grupo and
                    // TipoContribuyente by Id and leave NULL when no Id matches. The parametric
                    // table is limited to rows whose tipo is 'Tipo Contribuyente'.
                    script.AppendLine($"Update #BusquedarfcH set TipoContribuyente = tip.Tipo, TipoArticulo = Tart.TipoA, [Grupo] = Gpo.Grupo from #BusquedarfcH tb JOIN {HeaderTableConcentradoME} Maestra (NOLOCK) on maestra.[RFC] = tb.[RFC] left JOIN {HeaderTableTipoArti69B} Tart (NOLOCK) ON [Tart].[Id] = [maestra].[TipoA] left JOIN {HeaderTableGrupo69B} Gpo (NOLOCK) ON [Gpo].[Id] = [maestra].[Grupo] left join {parametrica} tip on tip.[Id] = maestra.TipoContribuyente and tip.tipo = 'Tipo Contribuyente';");
                    script.AppendLine();
                    script.AppendLine("--- Elimina campos en historial que no se emplearan para concentrado");
                    // SP_Eliminadecimales runs without arguments, between the enrichment UPDATE
                    // and the clearing UPDATE.
                    script.AppendLine("EXEC SP_Eliminadecimales");
                    script.AppendLine();
                    // This clearing step must stay after the enrichment UPDATE, because that join
                    // matches on [RFC], which is set to NULL here. The UPDATE has no WHERE clause,
                    // so every row is cleared.
                    script.AppendLine("Update #BusquedarfcH set [#RFC] = NULL,");
                    script.AppendLine("[RFC] = NULL,--,");
                    script.AppendLine("[Nombre_D] = NULL,");
                    script.AppendLine("[Num_Fecha_D1] = NULL,");
                    script.AppendLine("[Num_Fecha_D2] = NULL,");
                    script.AppendLine("[Num_Fecha_D3] = NULL,");
                    script.AppendLine("[Num_Num_Oficio_D32] = NULL,");
                    script.AppendLine("[Num_PubSAT_D4] = NULL,");
                    script.AppendLine("[Num_PubDOF_D6] = NULL,");
                    script.AppendLine("[Num_FechaSAT_D5] = NULL,");
                    script.AppendLine("[Nombre_A4] = NULL,");
                    script.AppendLine("[Num_FechaDOF_D7] = NULL");
                    script.AppendLine();
                    script.AppendLine("--Select @@ROWCOUNT");
                    script.AppendLine();
                    // The final choice has three branches. Exactly one row passing the first
                    // TextoArticulo test returns the first select. Otherwise, any row failing that
                    // test returns the same columns. Failing both, a not-found row is inserted
                    // into @Recorte.
                    script.AppendLine("IF ((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo = '''') = 1) BEGIN Select TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo] from #BusquedarfcH;");
                    script.AppendLine();
                    script.AppendLine("END; --INSERT INTO @Recorte SELECT @RFC, '''' END");
                    script.AppendLine("ELSE IF((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo != '''') > 0) ");
                    script.AppendLine("");
                    script.AppendLine("SELECT TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo] from #BusquedarfcH TB;");
                    script.AppendLine();
                    script.AppendLine("ELSE ");
                    script.AppendLine(" BEGIN INSERT INTO @Recorte SELECT @RFC, ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'' END;END;END;");
                    script.AppendLine();
                    // #BusquedarfcH is dropped at the end so that a later run on the same
                    // connection can create it again.
                    script.AppendLine("Drop table #BusquedarfcH");
                    script.AppendLine();
                }

                // Returns either the full script or "" when the 69B name was empty.
                return script.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }          
        }

        /// <summary>
        /// Gets the lista RFC individual69 B total.
        /// </summary>
        /// <returns></returns>
        public string GetListaRFCIndividual69BTotal()
        {
            DataTable Dt = new DataTable();
            StringBuilder script = new StringBuilder();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // Same flow as GetListaRFCIndividual69B, with four differences: an @Counted
                // variable, a COUNTED column on #BusquedarfcH and #BusquedarfcD, an extra step
                // that clears [#Definitivo], and COUNTED in the final selects. Each method builds
                // its own copy of the text, so a change to a shared step has to be made in both.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);
                string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
                string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
                string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);
                string parametrica = Maestra.GetHeaderTableName(VariableGlobales.Parame_PARAMETRICA);
                string UseSystem = LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName;

                // As in the non-Total variant, an empty 69B name yields "" instead of a script.
                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    script.AppendLine("USE " + "[" + UseSystem + "]");
                    script.AppendLine("GO");
                    script.AppendLine("SET NOCOUNT ON");
                    script.AppendLine();
                    script.AppendLine("Declare");
                    script.AppendLine("@IndicePorUnidad As INT=-1,");
                    script.AppendLine("@RFC As VARCHAR(13)= NULL,");
                    script.AppendLine("@FormaConsulta As varchar(200) = NULL,");
                    script.AppendLine("@OrigenDatos As INT = NULL,");
                    script.AppendLine("@Counted as INT = NULL,");
                    script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                    script.AppendLine();
                    // COUNTED is the one column here that the non-Total #BusquedarfcH lacks, and
                    // the final selects read it back as [COUNTED].
                    script.AppendLine("Create table #BusquedarfcH(ID INT NULL, RFC VARCHAR(36) NULL, [TextoArticulo] VARCHAR(max) NULL, TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), COUNTED INT NULL)");
                    script.AppendLine();
                    script.AppendLine("SET @FormaConsulta = @FormaConsulta;");
                    script.AppendLine("SET @OrigenDatos = CASE WHEN @FormaConsulta = ''Un RFC'' THEN '' AND T.OrigenDatos In (1, 2)'' WHEN @FormaConsulta = ''Todas las Facturas'' THEN '' AND T.OrigenDatos In (1, 2)'' WHEN @FormaConsulta = ''Proveedor'' THEN '' AND T.OrigenDatos In (3)'' ELSE '' AND T.OrigenDatos In (1,2,3)'' END");
                    script.AppendLine("SET @RFC = @RFC;");
                    script.AppendLine("SET @IndicePorUnidad = @IndicePorUnidad;");
                    // @Counted keeps its NULL default, because like the other variables it is only
                    // assigned to itself.
                    script.AppendLine("SET @Counted = @Counted;");
                    script.AppendLine("SET @sqlText = '");
                    script.AppendLine($"Insert Into #BusquedarfcH SELECT * FROM [{v_HeaderTableA69B}] (NOLOCK) Where [RFC] = '''''''+@RFC+'''''''");
                    script.AppendLine($"Create table #BusquedarfcD(RFC VARCHAR(36), TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), Counted INT)");
                    script.AppendLine("'");
                    script.AppendLine("EXEC sp_executesql @sqlText");
                    script.AppendLine();
                    script.AppendLine("--- ADECUACIONES HECHAS DE LOS CAMPOS PARA UNA MEJOR LECTURA");
                    script.AppendLine("UPDATE #BusquedarfcH SET Num_FechaSAT_D5 = NULL, [#Num_FechaDOF_D7] = NUll, Num_FechaDOF_D7 = NUll;");
                    script.AppendLine();                    
                    // Any [#Definitivo] value containing SI anywhere, such as 'SI' or 'NO SI', is
                    // cleared to NULL before enrichment. Whether a lower-case 'si' also matches
                    // depends on the column's collation.
                    script.AppendLine("update #BusquedarfcH set [#Definitivo] = NULL WHERE [#Definitivo] like '%SI%'");
                    script.AppendLine();
                    // This is the same enrichment join as in the non-Total variant, and it must
                    // still come before the clearing UPDATE below.
                    script.AppendLine($"Update #BusquedarfcH set TipoContribuyente = tip.Tipo, TipoArticulo = Tart.TipoA, [Grupo] = Gpo.Grupo from #BusquedarfcH tb JOIN {HeaderTableConcentradoME} Maestra (NOLOCK) on maestra.[RFC] = tb.[RFC] left JOIN {HeaderTableTipoArti69B} Tart (NOLOCK) ON [Tart].[Id] = [maestra].[TipoA] left JOIN {HeaderTableGrupo69B} Gpo (NOLOCK) ON [Gpo].[Id] = [maestra].[Grupo] left join {parametrica} tip on tip.[Id] = maestra.TipoContribuyente and tip.tipo = 'Tipo Contribuyente';");
                    script.AppendLine();
                    script.AppendLine("--- Elimina campos en historial que no se emplearan para concentrado");                  
                    script.AppendLine("EXEC SP_Eliminadecimales");
                    script.AppendLine();
                    script.AppendLine("Update #BusquedarfcH set #RFC = NULL,");
                    script.AppendLine("[RFC] = NULL,--,");
                    script.AppendLine("[Nombre_D] = NULL,");
                    script.AppendLine("[Num_Fecha_D1] = NULL,");
                    script.AppendLine("[Num_Fecha_D2] = NULL,");
                    script.AppendLine("[Num_Fecha_D3] = NULL,");
                    script.AppendLine("[Num_Num_Oficio_D32] = NULL,");
                    script.AppendLine("[Num_PubSAT_D4] = NULL,");
                    script.AppendLine("[Num_PubDOF_D6] = NULL,");
                    script.AppendLine("[Num_FechaSAT_D5] = NULL,");
                    script.AppendLine("[Nombre_A4] = NULL,");
                    script.AppendLine("[Num_FechaDOF_D7] = NULL");
                    script.AppendLine();
                    script.AppendLine("--Select @@ROWCOUNT");
                    script.AppendLine();
                    // The final selects add [COUNTED] to the same column list. The branch logic
                    // and the @Recorte fallback are the same as in the non-Total variant.
                    script.AppendLine("IF ((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo = '''') = 1) BEGIN Select TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH;");
                    script.AppendLine();
                    script.AppendLine("END; --INSERT INTO @Recorte SELECT @RFC, '''' END");
                    script.AppendLine("ELSE IF((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo != '''') > 0) ");
                    script.AppendLine("");
                    script.AppendLine("SELECT TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH TB;");
                    script.AppendLine();
                    script.AppendLine("ELSE ");
                    script.AppendLine(" BEGIN INSERT INTO @Recorte SELECT @RFC, ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'' END;END;END;");
                    script.AppendLine();
                    script.AppendLine("Drop table #BusquedarfcH");
                    script.AppendLine();
                }

                // Returns the script, or "" when no 69B name was found.
                return script.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }

        }

        /// <summary>
        /// Gets the lista RFC general69 B.
        /// </summary>
        /// <returns></returns>
        public string GetListaRFCGeneral69B()
        {
            DataTable Dt = new DataTable();
            StringBuilder script = new StringBuilder();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // Unlike the Individual variants, this script takes no RFC filter: the dynamic
                // INSERT copies every row of the 69B table into #BusquedarfcH.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);
                string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
                string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
                string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);
                string parametrica = Maestra.GetHeaderTableName(VariableGlobales.Parame_PARAMETRICA);
                string UseSystem = LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName;

                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    script.AppendLine("USE " + "[" + UseSystem + "]");
                    script.AppendLine("GO");
                    script.AppendLine("SET NOCOUNT ON");
                    script.AppendLine();
                    // The filter variables are declared with -1 as their default, and each SET
                    // below assigns a variable to itself.
                    script.AppendLine("DECLARE");
                    script.AppendLine("@IndicePorUnidad INT = -1,");
                    script.AppendLine("@OrigenDatos INT = ''-1'',");
                    script.AppendLine("@rfc VARCHAR(13) = '''',");
                    script.AppendLine("@TipoContribuyente int =-1,");
                    script.AppendLine("@TipoArticulo int =-1,");
                    script.AppendLine("@Grupo int = -1,");
                    script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                    script.AppendLine();
                    script.AppendLine("Create table #BusquedarfcH(ID INT NULL, RFC VARCHAR(36) NULL, [TextoArticulo] VARCHAR(max) NULL, TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200))");
                    script.AppendLine();
                    script.AppendLine("SET @OrigenDatos = @OrigenDatos;");
                    script.AppendLine("SET @IndicePorUnidad = @IndicePorUnidad;");
                    script.AppendLine("SET @TipoArticulo = @TipoArticulo;");
                    script.AppendLine("SET @Grupo = @Grupo;");
                    script.AppendLine("SET @TipoContribuyente = @TipoContribuyente;");
                    script.AppendLine("SET @rfc = @rfc;");
                    script.AppendLine("SET @sqlText = '");
                    // No WHERE clause follows the SELECT *, so every row of the 69B table is
                    // copied.
                    script.AppendLine($"Insert Into #BusquedarfcH SELECT * FROM [{v_HeaderTableA69B}] (NOLOCK) ");
                    script.AppendLine($"Create table #BusquedarfcD(RFC VARCHAR(36), TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200))");
                    script.AppendLine("'");
                    script.AppendLine("EXEC sp_executesql @sqlText");
                    script.AppendLine();
                    script.AppendLine("--ADECUACIONES HECHAS DE LOS CAMPOS PARA UNA MEJOR LECTURA");
                    script.AppendLine("UPDATE #BusquedarfcH SET Num_FechaSAT_D5 = NULL, [#Num_FechaDOF_D7] = NUll, Num_FechaDOF_D7 = NUll;");
                    script.AppendLine();
                    script.AppendLine($"Update #BusquedarfcH set TipoContribuyente = tip.Tipo, TipoArticulo = Tart.TipoA, [Grupo] = Gpo.Grupo from #BusquedarfcH tb JOIN {HeaderTableConcentradoME} Maestra (NOLOCK) on maestra.[RFC] = tb.[RFC] left JOIN {HeaderTableTipoArti69B} Tart (NOLOCK) ON [Tart].[Id] = [maestra].[TipoA] left JOIN {HeaderTableGrupo69B} Gpo (NOLOCK) ON [Gpo].[Id] = [maestra].[Grupo] left join {parametrica} tip on tip.[Id] = maestra.TipoContribuyente and tip.tipo = 'Tipo Contribuyente';");
                    script.AppendLine();
                    script.AppendLine("--- Elimina campos en historial que no se emplearan para concentrado");
                    script.AppendLine("EXEC SP_Eliminadecimales");
                    script.AppendLine();
                    script.AppendLine("Update #BusquedarfcH set [#RFC] = NULL,");
                    script.AppendLine("[RFC] = NULL,--,");
                    script.AppendLine("[Nombre_D] = NULL,");
                    script.AppendLine("[Num_Fecha_D1] = NULL,");
                    script.AppendLine("[Num_Fecha_D2] = NULL,");
                    script.AppendLine("[Num_Fecha_D3] = NULL,");
                    script.AppendLine("[Num_Num_Oficio_D32] = NULL,");
                    script.AppendLine("[Num_PubSAT_D4] = NULL,");
                    script.AppendLine("[Num_PubDOF_D6] = NULL,");
                    script.AppendLine("[Num_FechaSAT_D5] = NULL,");
                    script.AppendLine("[Nombre_A4] = NULL,");
                    script.AppendLine("[Num_FechaDOF_D7] = NULL");
                    script.AppendLine();
                    // These branch tests compare TextoArticulo with 'SIN DATOS', where the
                    // Individual variants compare it with a quote-only literal. Exactly one 'SIN
                    // DATOS' row returns the first select.
                    script.AppendLine("IF ((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo = 'SIN DATOS') = 1) BEGIN Select TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo] from #BusquedarfcH;");
                    script.AppendLine();
                    script.AppendLine("END; --INSERT INTO @Recorte SELECT @RFC, '''' END");
                    script.AppendLine("");
                    script.AppendLine("ELSE IF((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo != 'SIN DATOS') > 0) ");
                    script.AppendLine("SELECT TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo] from #BusquedarfcH TB;");
                    script.AppendLine();
                    // The fallback is a single INSERT, so it needs no BEGIN ... END of its own.
                    script.AppendLine("ELSE INSERT INTO @Recorte SELECT @RFC, ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'';");
                    script.AppendLine();
                    script.AppendLine("END;");
                    script.AppendLine();
                    // The temporary table is dropped so that the next run on the connection can
                    // create it again.
                    script.AppendLine("Drop table #BusquedarfcH");
                    script.AppendLine();
                }

                return script.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }          
        }

        /// <summary>
        /// Gets the lista RFC general69 B total.
        /// </summary>
        /// <returns></returns>
        public string GetListaRFCGeneral69BTotal()
        {
             DataTable Dt = new DataTable();
            StringBuilder script = new StringBuilder();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // Same as GetListaRFCGeneral69B, plus @Counted and a Counted column. Here @Counted
                // defaults to -1, where the Individual Total variant leaves it NULL. Unlike
                // GetListaRFCGeneral69BTotalAV, this script has no step that clears [#Definitivo].
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);
                string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
                string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
                string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);
                string parametrica = Maestra.GetHeaderTableName(VariableGlobales.Parame_PARAMETRICA);
                string UseSystem = LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName;

                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    script.AppendLine("USE " + "[" + UseSystem + "]");
                    script.AppendLine("GO");
                    script.AppendLine("SET NOCOUNT ON");
                    script.AppendLine();
                    script.AppendLine("DECLARE");
                    script.AppendLine("@IndicePorUnidad INT = -1,");
                    script.AppendLine("@OrigenDatos INT = ''-1'',");
                    script.AppendLine("@rfc VARCHAR(13) = '''',");
                    script.AppendLine("@TipoContribuyente int =-1,");
                    script.AppendLine("@TipoArticulo int =-1,");
                    script.AppendLine("@Grupo int = -1,");
                    script.AppendLine("@Counted int = -1,");
                    script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                    script.AppendLine();
                    // The final selects read the Counted column declared here back as [COUNTED].
                    script.AppendLine("Create table #BusquedarfcH(ID INT NULL, RFC VARCHAR(36) NULL, [TextoArticulo] VARCHAR(max) NULL, TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), Counted int)");
                    script.AppendLine();
                    script.AppendLine("SET @OrigenDatos = @OrigenDatos;");
                    script.AppendLine("SET @IndicePorUnidad = @IndicePorUnidad;");
                    script.AppendLine("SET @TipoArticulo = @TipoArticulo;");
                    script.AppendLine("SET @Grupo = @Grupo;");
                    script.AppendLine("SET @Counted = @Counted;");
                    script.AppendLine("SET @TipoContribuyente = @TipoContribuyente;");
                    script.AppendLine("SET @rfc = @rfc;");
                    script.AppendLine("SET @sqlText = '");
                    script.AppendLine($"Insert Into #BusquedarfcH SELECT * FROM [{v_HeaderTableA69B}] (NOLOCK) ");
                    script.AppendLine($"Create table #BusquedarfcD(RFC VARCHAR(36), TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), Counted INT)");
                    script.AppendLine("'");
                    script.AppendLine("EXEC sp_executesql @sqlText");
                    script.AppendLine();
                    script.AppendLine("--ADECUACIONES HECHAS DE LOS CAMPOS PARA UNA MEJOR LECTURA");
                    script.AppendLine("UPDATE #BusquedarfcH SET Num_FechaSAT_D5 = NULL, [#Num_FechaDOF_D7] = NUll, Num_FechaDOF_D7 = NUll;");
                    script.AppendLine();
                    script.AppendLine($"Update #BusquedarfcH set TipoContribuyente = tip.Tipo, TipoArticulo = Tart.TipoA, [Grupo] = Gpo.Grupo from #BusquedarfcH tb JOIN {HeaderTableConcentradoME} Maestra (NOLOCK) on maestra.[RFC] = tb.[RFC] left JOIN {HeaderTableTipoArti69B} Tart (NOLOCK) ON [Tart].[Id] = [maestra].[TipoA] left JOIN {HeaderTableGrupo69B} Gpo (NOLOCK) ON [Gpo].[Id] = [maestra].[Grupo] left join {parametrica} tip on tip.[Id] = maestra.TipoContribuyente and tip.tipo = 'Tipo Contribuyente';");
                    script.AppendLine();
                    script.AppendLine("EXEC SP_Eliminadecimales");
                    script.AppendLine();
                    script.AppendLine("--- Elimina campos en historial que no se emplearan para concentrado");
                    // As in the other variants, this clearing must follow the enrichment UPDATE,
                    // which matches rows on [RFC] before it is set to NULL.
                    script.AppendLine("Update #BusquedarfcH set #RFC = NULL,");
                    script.AppendLine("[RFC] = NULL,-- ");
                    script.AppendLine("[Nombre_D] = NULL,");
                    script.AppendLine("[Num_Fecha_D1] = NULL,");
                    script.AppendLine("[Num_Fecha_D2] = NULL,");
                    script.AppendLine("[Num_Fecha_D3] = NULL,");
                    script.AppendLine("[Num_Num_Oficio_D32] = NULL,");
                    script.AppendLine("[Num_PubSAT_D4] = NULL,");
                    script.AppendLine("[Num_PubDOF_D6] = NULL,");
                    script.AppendLine("[Num_FechaSAT_D5] = NULL,");
                    script.AppendLine("[Nombre_A4] = NULL,");
                    script.AppendLine("[Num_FechaDOF_D7] = NULL");
                    script.AppendLine();
                    // The selects end with [COUNTED], which matches the Counted column of
                    // #BusquedarfcH; a difference in case matters only under a case-sensitive
                    // collation.
                    script.AppendLine("IF ((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo = 'SIN DATOS') = 1) BEGIN Select TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH;");
                    script.AppendLine();
                    script.AppendLine("END; --INSERT INTO @Recorte SELECT @RFC, '''' END");
                    script.AppendLine();
                    script.AppendLine("ELSE IF((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo != 'SIN DATOS') > 0) ");
                    script.AppendLine();
                    script.AppendLine("SELECT TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH TB;");
                    script.AppendLine();
                    script.AppendLine("ELSE INSERT INTO @Recorte SELECT @RFC, ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'';");
                    script.AppendLine();
                    script.AppendLine("END;");
                    script.AppendLine();
                    script.AppendLine("Drop table #BusquedarfcH");
                    script.AppendLine();
                }

                return script.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }            
        }

        /// <summary>
        /// Gets the lista RFC general69 B total av.
        /// </summary>
        /// <returns></returns>
        public string GetListaRFCGeneral69BTotalAV()
        {
            DataTable Dt = new DataTable();
            StringBuilder script = new StringBuilder();

            try
            {
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // Identical to GetListaRFCGeneral69BTotal except for the step below, which clears
                // [#Definitivo] values that contain SI.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);
                string HeaderTableConcentradoME = Maestra.GetHeaderTableName(VariableGlobales.HDR_CONCENTRADO_MAESTRO);
                string HeaderTableTipoArti69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_TIPO_ARTIC_69B);
                string HeaderTableGrupo69B = Maestra.GetHeaderTableName(VariableGlobales.HDR_GRUPO_ARTIC_69B);
                string parametrica = Maestra.GetHeaderTableName(VariableGlobales.Parame_PARAMETRICA);
                string UseSystem = LORVAVEX.PROCNASA.GLOBAL.gPARAMETRICA.gServerName;

                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    script.AppendLine("USE " + "[" + UseSystem + "]");
                    script.AppendLine("GO");
                    script.AppendLine("SET NOCOUNT ON");
                    script.AppendLine();
                    script.AppendLine("DECLARE");
                    script.AppendLine("@IndicePorUnidad INT = -1,");
                    script.AppendLine("@OrigenDatos INT = ''-1'',");
                    script.AppendLine("@rfc VARCHAR(13) = '''',");
                    script.AppendLine("@TipoContribuyente int =-1,");
                    script.AppendLine("@TipoArticulo int =-1,");
                    script.AppendLine("@Grupo int = -1,");
                    script.AppendLine("@Counted int = -1 ,");
                    script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                    script.AppendLine();
                    script.AppendLine("Create table #BusquedarfcH(ID INT NULL, RFC VARCHAR(36) NULL, [TextoArticulo] VARCHAR(max) NULL, TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), Counted int)");
                    script.AppendLine();
                    script.AppendLine("SET @OrigenDatos = @OrigenDatos;");
                    script.AppendLine("SET @IndicePorUnidad = @IndicePorUnidad;");
                    script.AppendLine("SET @TipoArticulo = @TipoArticulo;");
                    script.AppendLine("SET @Grupo = @Grupo;");
                    script.AppendLine("SET @Counted = @Counted;");
                    script.AppendLine("SET @TipoContribuyente = @TipoContribuyente;");
                    script.AppendLine("SET @rfc = @rfc;");
                    script.AppendLine("SET @sqlText = '");
                    script.AppendLine($"Insert Into #BusquedarfcH SELECT * FROM [{v_HeaderTableA69B}] (NOLOCK) ");
                    script.AppendLine($"Create table #BusquedarfcD(RFC VARCHAR(36), TipoContribuyente varchar(200), TipoArticulo varchar(200), Grupo varchar(200), Counted INT)");
                    script.AppendLine("'");
                    script.AppendLine("EXEC sp_executesql @sqlText");
                    script.AppendLine();
                    script.AppendLine("--ADECUACIONES HECHAS DE LOS CAMPOS PARA UNA MEJOR LECTURA");
                    script.AppendLine("UPDATE #BusquedarfcH SET Num_FechaSAT_D5 = NULL, [#Num_FechaDOF_D7] = NUll, Num_FechaDOF_D7 = NUll;");
                    script.AppendLine();                    
                    // As in the Individual Total variant, [#Definitivo] values containing SI
                    // become NULL, and this step comes before enrichment.
                    script.AppendLine("update #BusquedarfcH set [#Definitivo] = NULL WHERE [#Definitivo] like '%SI%'");
                    script.AppendLine();
                    script.AppendLine($"Update #BusquedarfcH set TipoContribuyente = tip.Tipo, TipoArticulo = Tart.TipoA, [Grupo] = Gpo.Grupo from #BusquedarfcH tb JOIN {HeaderTableConcentradoME} Maestra (NOLOCK) on maestra.[RFC] = tb.[RFC] left JOIN {HeaderTableTipoArti69B} Tart (NOLOCK) ON [Tart].[Id] = [maestra].[TipoA] left JOIN {HeaderTableGrupo69B} Gpo (NOLOCK) ON [Gpo].[Id] = [maestra].[Grupo] left join {parametrica} tip on tip.[Id] = maestra.TipoContribuyente and tip.tipo = 'Tipo Contribuyente';");
                    script.AppendLine();
                    script.AppendLine("EXEC SP_Eliminadecimales");
                    script.AppendLine();
                    script.AppendLine("--- Elimina campos en historial que no se emplearan para concentrado");
                    script.AppendLine("Update #BusquedarfcH set #RFC = NULL,");
                    script.AppendLine("[RFC] = NULL,--,");
                    script.AppendLine("[Nombre_D] = NULL,");
                    script.AppendLine("[Num_Fecha_D1] = NULL,");
                    script.AppendLine("[Num_Fecha_D2] = NULL,");
                    script.AppendLine("[Num_Fecha_D3] = NULL,");
                    script.AppendLine("[Num_Num_Oficio_D32] = NULL,");
                    script.AppendLine("[Num_PubSAT_D4] = NULL,");
                    script.AppendLine("[Num_PubDOF_D6] = NULL,");
                    script.AppendLine("[Num_FechaSAT_D5] = NULL,");
                    script.AppendLine("[Nombre_A4] = NULL,");
                    script.AppendLine("[Num_FechaDOF_D7] = NULL");
                    script.AppendLine();
                    script.AppendLine("IF ((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo = 'SIN DATOS') = 1) BEGIN Select TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH;");
                    script.AppendLine();
                    script.AppendLine("END; --INSERT INTO @Recorte SELECT @RFC, '''' END");
                    script.AppendLine("");
                    script.AppendLine("ELSE IF((select COUNT(*) from #BusquedarfcH TB WITH (NOLOCK) where TB.TextoArticulo != 'SIN DATOS') > 0) ");
                    script.AppendLine();
                    script.AppendLine("SELECT TOP 1 100 [Elemento], [Atributo], [Dato], [VersionSchema], [SchemaLocation], [Contratado], [No_Datos], [Total_Datos], [RFC], [TextoArticulo], [TipoContribuyente], [TipoArticulo], [Grupo], [COUNTED] from #BusquedarfcH TB;");
                    script.AppendLine();
                    script.AppendLine("ELSE INSERT INTO @Recorte SELECT @RFC, ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'', ''NO SE ENCUENTRA EN LA LISTA'';");
                    script.AppendLine();
                    script.AppendLine("END;");
                    script.AppendLine();
                    script.AppendLine("Drop table #BusquedarfcH");
                    script.AppendLine();
                }

                // Returns the script, or "" when no 69B name was found.
                return script.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }            
        }

        /// <summary>
        /// Loads the grid indidual A69B.
        /// </summary>
        /// <param name="Origen">The origen.</param>
        /// <param name="Verificar">The verificar.</param>
        /// <param name="TipoVerificacion">The tipo verificacion.</param>
        /// <param name="RFCs">The RF cs.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadGridIndidualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();               
                // Only two values reach the procedure: @IndicePorUnidad from Verificar and
                // @OrigenDatos from Origen. Convert.ToInt32 sends each enum member's underlying
                // integer; for example, a member with value 2 is sent as 2.
                Htable.Add("@IndicePorUnidad", Convert.ToInt32(Verificar));
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // The caller's SqlConnection is passed straight through, and the result table of
                // [SP_RFC_Indidual_A69BV2] is returned as is.
                return SqlHelper.GetTableFromStoredProcedure("[SP_RFC_Indidual_A69BV2]", Htable, Connection, 999);
            }
            catch (Exception exc)
            {
                // The Spanish prefix comes first and the inner message is appended after it; the
                // original exception is not attached.
                throw new Exception(string.Format("Error al Cargar los datos de Facturas de la Lista Negra 69B: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Loads the grid indidual A69B total.
        /// </summary>
        /// <param name="Origen">The origen.</param>
        /// <param name="Verificar">The verificar.</param>
        /// <param name="TipoVerificacion">The tipo verificacion.</param>
        /// <param name="RFCs">The RF cs.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadGridIndidualA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, string RFCs, SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                // The same two values as in LoadGridIndidualA69B are sent, built the same way.
                Htable.Add("@IndicePorUnidad", Convert.ToInt32(Verificar));
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // Calls [SP_RFC_Indidual_A69BTotalV2]; everything else matches
                // LoadGridIndidualA69B.
                return SqlHelper.GetTableFromStoredProcedure("[SP_RFC_Indidual_A69BTotalV2]", Htable, Connection, 999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar los datos de Facturas de la Lista Negra 69B: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Loads the grid general A69B.
        /// </summary>
        /// <param name="Verificar">The verificar.</param>
        /// <param name="TipoVerificacion">The tipo verificacion.</param>
        /// <param name="Origen">The origen.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadGridGeneralA69B( CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                // This method takes its parameters in a different order (Verificar first, Origen
                // third), yet the same two integers are sent under the same names.
                Htable.Add("@IndicePorUnidad", Convert.ToInt32(Verificar));
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // Calls [SP_RFC_General_A69BV2] with the caller's connection.
                return SqlHelper.GetTableFromStoredProcedure("[SP_RFC_General_A69BV2]", Htable, Connection, 999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Loads the grid general A69B total.
        /// </summary>
        /// <param name="Verificar">The verificar.</param>
        /// <param name="TipoVerificacion">The tipo verificacion.</param>
        /// <param name="Origen">The origen.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadGridGeneralA69BTotal(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                Htable.Add("@IndicePorUnidad", Convert.ToInt32(Verificar));
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // Calls [SP_RFC_General_A69BTotalV2] with the same two integers.
                return SqlHelper.GetTableFromStoredProcedure("[SP_RFC_General_A69BTotalV2]", Htable, Connection, 999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Loads the grid general A69B total av.
        /// </summary>
        /// <param name="Verificar">The verificar.</param>
        /// <param name="TipoVerificacion">The tipo verificacion.</param>
        /// <param name="Origen">The origen.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadGridGeneralA69BTotalAV(CLS_Enums_Info.LoadType Verificar, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.OriginType Origen, SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                Htable.Add("@IndicePorUnidad", Convert.ToInt32(Verificar));
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // Same procedure and parameters as LoadGridGeneralA69BTotal; the only difference
                // is 9999 instead of 999 as the last argument.
                return SqlHelper.GetTableFromStoredProcedure("[SP_RFC_General_A69BTotalV2]", Htable, Connection, 9999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Inserts the book A69B.
        /// </summary>
        /// <param name="Origen">The origen.</param>
        /// <param name="Usuario">The usuario.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable InsertBookA69B(CLS_Enums_Info.OriginType Origen, string Usuario,  SqlConnection Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                // The Usuario argument is sent as @P_NombreArchivo, together with the integer of
                // Origen.
                Htable.Add("@P_NombreArchivo", Usuario);
                Htable.Add("@OrigenDatos", Convert.ToInt32(Origen));

                // Runs SP_BusquedaRFC_SAT69B, the procedure whose presence
                // VerifyDefaultProceduresA69B and LoadConcentradoXDivisionA69B test, and returns
                // its result table.
                return SqlHelper.GetTableFromStoredProcedure("SP_BusquedaRFC_SAT69B", Htable, Connection, 999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Row Data de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Cambiars the estatus investigacion.
        /// </summary>
        /// <param name="ListaID">The lista unique identifier.</param>
        /// <param name="Estatus">The estatus.</param>
        /// <returns></returns>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo EstatusInvestigacion = new CLS_EstatusInvestigacionInfo();
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // The name goes into a local variable, so unlike the script builders this method
                // leaves v_HeaderTableA69B untouched.
                string HeaderTableA69B = Maestra.GetHeaderTableName(BookName);

                // When no table name is found the method returns -1 and sends nothing.
                if (!string.IsNullOrEmpty(HeaderTableA69B))
                {
                    // Single quotes are doubled so that each value stays one literal; for example,
                    // a status of O'K becomes O''K. A null status or a null login becomes an empty
                    // string, but gUsuario itself must not be null.
                    string EstatusSeguro = (Estatus ?? string.Empty).Replace("'", "''");
                    string UsuarioSeguro = (LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login ?? string.Empty).Replace("'", "''");
                    // The regex deletes every character except digits, commas, hyphens and
                    // whitespace. Example: "12, 15;x" becomes "12, 15", which produces WHERE [ID]
                    // IN (12, 15).
                    string ListaIDSegura = Regex.Replace(ListaID ?? string.Empty, @"[^0-9,\-\s]", string.Empty);

                    // The UPDATE runs through ExecuteScalar, and Convert.ToInt32 turns a null
                    // result into 0. The number returned is the converted scalar that SqlHelper
                    // reports.
                    return Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format(
                        "UPDATE [{0}] SET [#Definitivo] = '{1}', [#Usuario] = '{2}' WHERE [ID] IN ({3})", HeaderTableA69B, EstatusSeguro, UsuarioSeguro, ListaIDSegura)
                        , this.ConnectionString));
                }

                return -1;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }

        #endregion

        /// <summary>
        /// Gets the RFCs lista negra.
        /// </summary>
        /// <param name="ConexionSucursales">The conexion sucursales.</param>
        /// <param name="Empresa">The empresa.</param>
        /// <param name="Division">The division.</param>
        /// <param name="OriginType">Type of the origin.</param>
        /// <param name="DivisionOrigen">The division origen.</param>
        /// <returns></returns>
        public DataTable GetRFCSListaNegra(string ConexionSucursales, string Empresa, string Division, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType OriginType, string DivisionOrigen)
        {
            StringBuilder script = new StringBuilder();
            string Years = string.Empty;
            DataTable Dt = new DataTable();

            try
            {
                // The switch builds the WHERE fragment with @-named tokens that are replaced
                // further down. Clientes filters years from @ANIOINICIO to @ANIOFINAL, while
                // Proveedores and the default compare @ANIOINICIO with itself and so match a
                // single year. Proveedores and Clientes also filter on Division_Origen; the
                // default does not.
                switch (OriginType)
                {
                    case LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores:
                        Years = "Convert(int,Anio) between @ANIOINICIO AND @ANIOINICIO and Division = '@DIVISION' and OrigenDatos = '@ORIGENDATOS' and Division_Origen = '@DIVISIONORIGEN'";
                        break;
                    case LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes:
                        Years = "Convert(int,Anio) between @ANIOINICIO AND @ANIOFINAL and Division = '@DIVISION' and OrigenDatos = '@ORIGENDATOS' and Division_Origen = '@DIVISIONORIGEN'";
                        break;
                    default:
                        Years = "Convert(int,Anio) between @ANIOINICIO AND @ANIOINICIO and Division = '@DIVISION' and OrigenDatos = '@ORIGENDATOS'";
                        break;
                }

                // This lookup uses ConexionSucursales rather than this.ConnectionString, and its
                // result still overwrites the shared v_HeaderTableA69B.
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = ConexionSucursales
                };

                this.v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);

                // Without a table name the method returns an empty DataTable with no columns.
                if (!string.IsNullOrEmpty(v_HeaderTableA69B))
                {
                    // The three DECLAREs read the table's lowest year (2015 when it has none), the
                    // Id of ConfiguracionLN minus one, and the highest year (2021 when it has
                    // none). The ConfiguracionLN subquery must return at most one row, or SQL
                    // Server raises an error.
                    script.AppendLine("DECLARE @ANIOINICIO INT = (SELECT Convert(int,Isnull(MIN(Anio),'2015')) FROM [" + v_HeaderTableA69B + "] (NOLOCK))");
                    script.AppendLine("DECLARE @ANIORESTRINGIDO INT = (SELECT Convert(int,Isnull(Id,'2015'))-1 FROM ConfiguracionLN)");
                    script.AppendLine("DECLARE @ANIOFINAL INT = (SELECT Convert(int,Isnull(MAX(Anio),'2021')) FROM [" + v_HeaderTableA69B + "] (NOLOCK))");
                    // If no row matches the filter, rows in the year range get Anio set to the
                    // upper bound. The SELECT then returns RFC, OrigenDatos, Empresa, Division and
                    // Division_Origen for the matching rows. After the replacements below, both
                    // range bounds come from the current date and ConfiguracionLN rather than from
                    // the declared minimum and maximum.
                    script.AppendLine("IF ((SELECT COUNT(Convert(int,Anio)) from [" + v_HeaderTableA69B + "] (NOLOCK) WHERE " + Years + ") = 0) BEGIN UPDATE [" + v_HeaderTableA69B + "] SET Anio = CONVERT(INT, @ANIOFINAL) WHERE Convert(int,Anio) between @ANIOINICIO AND @ANIOFINAL END; SELECT RFC, OrigenDatos, Empresa, Division, Division_Origen from [" + v_HeaderTableA69B + "] (NOLOCK) WHERE " + Years + "");

                    string sqlCOmmand = script.ToString();
                    // Every occurrence of @ANIOINICIO outside its DECLARE is replaced by a quoted
                    // year five years before the current one. With a current year Y, the
                    // Proveedores filter reads between 'Y-5' AND 'Y-5'. The DECLARE lines keep
                    // their tokens, so each variable is still declared once.
                    sqlCOmmand = Regex.Replace(sqlCOmmand, "(?<!DECLARE )@ANIOINICIO", "'"+ DateTime.Now.AddYears(-5).Year.ToString() + "'");
                    // @ANIOFINAL follows the same lookbehind rule: outside its DECLARE it becomes
                    // @ANIORESTRINGIDO. Example for Clientes in year Y: the filter reads between
                    // 'Y-5' AND @ANIORESTRINGIDO, and the UPDATE sets Anio to @ANIORESTRINGIDO.
                    sqlCOmmand = Regex.Replace(sqlCOmmand, "(?<!DECLARE )@ANIOFINAL", "@ANIORESTRINGIDO");
                    // @ORIGENDATOS becomes the integer of the enum member, still inside the quotes
                    // of the fragment; for example, '2'.
                    sqlCOmmand = sqlCOmmand.Replace("@ORIGENDATOS", ((int)(OriginType)).ToString());
                    // @DIVISIONORIGEN must be replaced before @DIVISION, because @DIVISION is a
                    // prefix of it. In the other order, a division named D would turn
                    // '@DIVISIONORIGEN' into 'DORIGEN'. In both values single quotes are doubled
                    // and null becomes empty.
                    sqlCOmmand = sqlCOmmand.Replace("@DIVISIONORIGEN", (DivisionOrigen ?? string.Empty).Replace("'", "''"));
                    sqlCOmmand = sqlCOmmand.Replace("@DIVISION", (Division ?? string.Empty).Replace("'", "''"));
                    // The query runs on ConexionSucursales, the same connection used for the name
                    // lookup.
                    Dt = SqlHelper.ExecuteDatatable(sqlCOmmand, ConexionSucursales);
                }                    

                return Dt;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Gets the concentrado x division A69B.
        /// </summary>
        /// <returns></returns>
        public string GetConcentradoXDivisionA69B()
        {
            StringBuilder script;
            
            try
            {
                script = new StringBuilder();
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // The name is stored in v_HeaderTableA69B, but the script text keeps the
                // $PREDETERMINADA69B token. The caller has to replace it, along with
                // $UseSystemConfig and $TblAD_CFDICancelado, before the text can run. Unlike the
                // list builders, no empty-name check stops the script from being produced.
                v_HeaderTableA69B = Maestra.GetHeaderTableName(BookName);               

                // The database token is bracketed here, whereas ProcedureInsertBookA69B wraps the
                // same token in double quotes.
                script.AppendLine("USE [$UseSystemConfig]");
                script.AppendLine("GO");
                script.AppendLine("SET NOCOUNT ON");
                script.AppendLine("");                
                // @ANIOINICIO is the lowest Anio, or 2021 when the table has none. @ANIOFINAL is
                // the Id of ConfiguracionLN, or 2021 when that is null, without the minus one
                // applied in GetRFCSListaNegra. The same at-most-one-row rule applies to that
                // subquery.
                script.AppendLine("DECLARE @ANIOINICIO INT = (SELECT Convert(int,Isnull(MIN(Anio),'2021')) FROM [$PREDETERMINADA69B] (NOLOCK))");
                script.AppendLine("DECLARE @ANIOFINAL INT = (SELECT Convert(int,Isnull(Id,'2021')) FROM ConfiguracionLN)");                
                script.AppendLine("Declare");   
                script.AppendLine("@TOTALFACTURAS int,--1 = todas 2 = seleccionadas 3 = con investigaciones 4 = sin investigaciones ");
                script.AppendLine("@MODULO int = -1, --1 = a definitivos 2 = subir a satelite 3 = sin revisar ");
                script.AppendLine("@OrigenDatos int,");
                script.AppendLine("@Division Varchar(200),");
                script.AppendLine("@DivisionOrigen varchar(200),");
                script.AppendLine("@Empresa varchar(200),");
                script.AppendLine("@ConMasDetalles int = 0,");
                script.AppendLine("@TIPOARTICULO int = -1, ");
                script.AppendLine("@TIPOCONTRIBUYENTE int = -1,");
                script.AppendLine("@GRUPO int = -1,");
                script.AppendLine("@sqlText As NVARCHAR(MAX) = NULL");
                // The BEGIN opened here is closed by the last END in the script, after the second
                // EXEC.
                script.AppendLine("BEGIN");
                script.AppendLine("/*Parámetros */");
                script.AppendLine("SET @MODULO = @MODULO;");
                script.AppendLine("SET @MODULO = @MODULO");
                script.AppendLine("SET @TOTALFACTURAS = @TOTALFACTURAS;");
                script.AppendLine("SET @TIPOARTICULO = @TIPOARTICULO;");
                script.AppendLine("SET @TIPOCONTRIBUYENTE = @TIPOCONTRIBUYENTE;");
                script.AppendLine("SET @GRUPO = @GRUPO;");
                script.AppendLine("SET @OrigenDatos = @OrigenDatos");
                script.AppendLine("SET @Division = @Division");
                script.AppendLine("SET @DivisionOrigen = @DivisionOrigen");
                script.AppendLine("SET @Empresa = @Empresa");
                script.AppendLine();
                script.AppendLine("--Declaración de variables locales");
                // #NotificationsSAT is created in the outer batch so that the first EXEC can fill
                // it and the second EXEC can read it.
                script.AppendLine("Create Table #NotificationsSAT(TipoRelacion varchar(36), FechaFirma varchar(36), UUID varchar(36),  Emisor_Rfc varchar(36), Emisor_Nombre varchar(250), Receptor_Rfc varchar(36), Receptor_Nombre varchar(250), Total money, Estatus varchar(36))");
                script.AppendLine();                
                script.AppendLine("DECLARE @PARAGOBLOABL  Varchar(100) = NULL");
                script.AppendLine("-- Dada una tabla con columnas de ID, obtengo la letra de la columna que indica el registro ganador");
                script.AppendLine("DECLARE @CALCULATEFINAL Varchar(100) = NULL");
                script.AppendLine();
                // @PARAGOBLOABL receives a non-null constant here, so the IF block guarded by it
                // runs.
                script.AppendLine("SELECT @PARAGOBLOABL = 'TEMP_CALCULATE_PARAGLOBAL_69B'");
                script.AppendLine("-- Se supone que solo viene los campos de FECHAS: D1,D2,D3,D5,D7 Y LOS IDS:ID,RFC,NO CONTADO,DEFINITIVO,SUPUESTO,NO LOCALIZABLE,DESVIRTUADO,SENTENCIA FAVOR,CONDONADO,FFALSOS,FDESFASADAS,FGENERICA");
                // Each date column is normalised in place on the real table. ISDATE returns 1 only
                // for text SQL Server can read as a date, and anything else becomes NULL. These
                // UPDATEs change stored data and have no WHERE clause, so every row is touched.
                script.AppendLine("UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D1 = case WHEN isdate(#Num_Fecha_D1) = 1 then #Num_Fecha_D1 else NULL end");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D2 = case WHEN isdate(#Num_Fecha_D2) = 1 then #Num_Fecha_D2 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D3 = case WHEN isdate(#Num_Fecha_D3) = 1 then #Num_Fecha_D3 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_FechaSAT_D5 = case WHEN isdate(#Num_FechaSAT_D5) = 1 then #Num_FechaSAT_D5 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_FechaDOF_D7 = case WHEN isdate(#Num_FechaDOF_D7) = 1 then #Num_FechaDOF_D7 else NULL end ");
                script.AppendLine("  ");
                script.AppendLine("  SELECT ");
                // The CASE names the first column, in the order DIA1, DIA2, DIA3, SATDIA, DOFDIA,
                // whose per-RFC minimum equals MINIMO. MINIMO comes from COALESCE, which takes the
                // first non-null date in that same order, not the smallest of the five. Example:
                // D1 NULL, D2 '20200105' and D3 '20190101' give MINIMO '20200105' and the label
                // DIA2. When all five are NULL, MINIMO falls back to '25120101', no column matches
                // and the label is NULL. Values are compared as text.
                script.AppendLine("  IDSELECCIONADO = CASE WHEN Dato_D1 = MINIMO THEN 'DIA1' WHEN Dato_D2 = MINIMO THEN 'DIA2' WHEN Dato_D3 = MINIMO THEN 'DIA3' WHEN Dato_D5 = MINIMO THEN 'SATDIA' WHEN Dato_D7 = MINIMO THEN 'DOFDIA'END");
                script.AppendLine("  FROM (");
                script.AppendLine("      SELECT  LISTA69B.RFC, MIN(Dato_D1) AS Dato_D1, MIN(Dato_D2) AS Dato_D2, MIN(Dato_D3) AS Dato_D3 , MIN(Dato_D5) As Dato_D5 , MIN(Dato_D7) AS Dato_D7,  MINIMO =MIN(MINIMO)  FROM (");
                script.AppendLine("      SELECT DISTINCT RFC,    ");
                script.AppendLine("CONVERT(VARCHAR, #Num_Fecha_D1, 112) AS Dato_D1, ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_Fecha_D2, 112) AS Dato_D2,  ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_Fecha_D3, 112) AS Dato_D3,  ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_FechaSAT_D5, 112) AS Dato_D5, ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_FechaDOF_D7, 112) AS Dato_D7, ");
                script.AppendLine("  MIN(COALESCE(CONVERT(VARCHAR, #Num_Fecha_D1, 112), CONVERT(VARCHAR, #Num_Fecha_D2, 112), CONVERT(VARCHAR, #Num_Fecha_D3, 112), CONVERT(VARCHAR, #Num_FechaSAT_D5, 112), CONVERT(VARCHAR, #Num_FechaDOF_D7, 112), '25120101')) as MINIMO FROM [$PREDETERMINADA69B] LISTA69B");
                script.AppendLine("      --WHERE");
                script.AppendLine("      --LISTA69B.RFC ='AAA010101AAA'");
                script.AppendLine("      )LISTA69B");
                script.AppendLine(" GROUP BY LISTA69B.RFC");
                script.AppendLine(" )TEMP");
                script.AppendLine("");
                script.AppendLine("  -- Select * INTO #TEMP_CALCULATE_PARAGLOBAL_69B from [$PREDETERMINADA69B]");
                script.AppendLine("  IF(@PARAGOBLOABL IS NOT NULL)");
                script.AppendLine("  BEGIN");
                // The TRY repeats the normalisation and the selection. The empty CATCH swallows
                // any run-time error raised inside, so a failure there does not stop the rest of
                // the script.
                script.AppendLine("  BEGIN TRY  -- Se emplea la lógica secundaria");
                script.AppendLine("  -- Se supone que solo viene los campos de FECHAS: D1,D2,D3,D5,D7 Y LOS IDS:RFC,NO CONTADO,DEFINITIVO,SUPUESTO,NO LOCALIZABLE,DESVIRTUADO,SENTENCIA FAVOR,CONDONADO,FFALSOS,FDESFASADAS,FGENERICA");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D1 = case WHEN isdate(#Num_Fecha_D1) = 1 then #Num_Fecha_D1 else NULL end");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D2 = case WHEN isdate(#Num_Fecha_D2) = 1 then #Num_Fecha_D2 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_Fecha_D3 = case WHEN isdate(#Num_Fecha_D3) = 1 then #Num_Fecha_D3 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_FechaSAT_D5 = case WHEN isdate(#Num_FechaSAT_D5) = 1 then #Num_FechaSAT_D5 else NULL end ");
                script.AppendLine("  UPDATE [$PREDETERMINADA69B] SET #Num_FechaDOF_D7 = case WHEN isdate(#Num_FechaDOF_D7) = 1 then #Num_FechaDOF_D7 else NULL end ");
                script.AppendLine("  ");
                script.AppendLine("  SELECT ");
                script.AppendLine("  IDSELECCIONADO = CASE WHEN Dato_D1 = MINIMO THEN 'DIA1' WHEN Dato_D2 = MINIMO THEN 'DIA2' WHEN Dato_D3 = MINIMO THEN 'DIA3' WHEN Dato_D5 = MINIMO THEN 'SATDIA' WHEN Dato_D7 = MINIMO THEN 'DOFDIA' END");
                script.AppendLine("  FROM (");
                script.AppendLine("      SELECT  LISTA69B.RFC, MIN(Dato_D1) AS Dato_D1, MIN(Dato_D2) AS Dato_D2, MIN(Dato_D3) AS Dato_D3 , MIN(Dato_D5) As Dato_D5 , MIN(Dato_D7) AS Dato_D7,  MINIMO =MIN(MINIMO)  FROM (");
                script.AppendLine("      SELECT DISTINCT RFC,    ");
                script.AppendLine("CONVERT(VARCHAR, #Num_Fecha_D1, 112) AS Dato_D1, ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_Fecha_D2, 112) AS Dato_D2,  ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_Fecha_D3, 112) AS Dato_D3,  ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_FechaSAT_D5, 112) AS Dato_D5, ");
                script.AppendLine("  CONVERT(VARCHAR, #Num_FechaDOF_D7, 112) AS Dato_D7, ");
                script.AppendLine("  MIN(COALESCE(CONVERT(VARCHAR, #Num_Fecha_D1, 112), CONVERT(VARCHAR, #Num_Fecha_D2, 112), CONVERT(VARCHAR, #Num_Fecha_D3, 112), CONVERT(VARCHAR, #Num_FechaSAT_D5, 112), CONVERT(VARCHAR, #Num_FechaDOF_D7, 112), '25120101')) as MINIMO FROM [$PREDETERMINADA69B] LISTA69B");
                script.AppendLine("      )LISTA69B");
                script.AppendLine(" GROUP BY LISTA69B.RFC");
                script.AppendLine(" )TEMP");
                script.AppendLine("");
                script.AppendLine("   -- Select * INTO #TEMP_CALCULATE_PARAGLOBAL_69B from [$PREDETERMINADA69B]");
                script.AppendLine("  END TRY");
                script.AppendLine("  BEGIN CATCH");
                script.AppendLine("  END CATCH");
                script.AppendLine("  END");
                script.AppendLine("  ");
                script.AppendLine("  ");
                script.AppendLine("  IF(@CALCULATEFINAL IS NOT NULL)");
                script.AppendLine("  BEGIN ");
                script.AppendLine("  BEGIN TRY  EXEC('");
                script.AppendLine("   UPDATE AUREA SET AUREA.CONCILIACION = ');");
                script.AppendLine("  END TRY");
                script.AppendLine("  BEGIN CATCH");
                script.AppendLine("  END CATCH");
                script.AppendLine("END");
                script.AppendLine("");
                // The first dynamic statement fills #NotificationsSAT from the
                // $TblAD_CFDICancelado table for receptors listed in the 69B table. Quotes inside
                // it are doubled because the statement lives in a string literal.
                script.AppendLine("SET @sqlText = '");
                script.AppendLine("INSERT INTO #NotificationsSAT SELECT TipoRelacion, FechaFirma, UUID,  Emisor_Rfc, Emisor_Nombre, Receptor_Rfc, Receptor_Nombre, Total, Estatus from [$TblAD_CFDICancelado] WHERE TipoRelacion != '''' AND (Receptor_Rfc IN(SELECT DISTINCT RFC FROM [$PREDETERMINADA69B]))");
                script.AppendLine("'");
                script.AppendLine();
                script.AppendLine("EXEC(@sqlText);");
                script.AppendLine();
                script.AppendLine("SET @sqlText = '");
                script.AppendLine("--- Datos que se traeran de la tabla de facturas aut. poniendo sum o count-con base en la tabla de totales");
                // #RESULT_I_SAT69B, the name held by TableTMPART69B, is created inside the second
                // EXEC string, so it exists only while that EXEC runs. The INSERT, the SELECT that
                // returns the table and the DROP must therefore stay in the same string.
                script.AppendLine("Create table [#RESULT_I_SAT69B](");
                script.AppendLine("[RFC] varchar(13)");
                script.AppendLine(",[TOTALFACTURA]Money");
                script.AppendLine(",[OrigenDatos]int");
                script.AppendLine(",[P_Normal]int");
                script.AppendLine(",[N_Definitivo]int");
                script.AppendLine(",[N_Desvirtuado]int");
                script.AppendLine(",[N_P_Normal]int");
                script.AppendLine(",[N_P_Inexistente]int");
                script.AppendLine(",[N_P_CFDI]int");
                script.AppendLine(",[N_P_Descripcion]int");
                script.AppendLine(",[N_P_Folio]int");
                script.AppendLine(",[N_P_Definitivos]int");
                script.AppendLine(",[N_P_Desvirtuados]int");
                script.AppendLine(",[Ade69b]int");
                script.AppendLine(",[Supuesto69b]int");
                script.AppendLine(",[NotaCreditoART69B]int");
                script.AppendLine(",[Nombre_A4] varchar(36)");
                script.AppendLine(",[Nombre_D] varchar(36)");
                script.AppendLine(",[Definitivo] varchar(2)");
                script.AppendLine(",[#RFC] varchar(36)");
                script.AppendLine(",[#Nombre_D] varchar(36)");
                script.AppendLine(",[#Num_Fecha_D1] varchar(36)");
                script.AppendLine(",[#Num_Fecha_D2] varchar(36)");
                script.AppendLine(",[#Num_Fecha_D3] varchar(36)");
                script.AppendLine(",[#Num_FechaDOF_D7] varchar(36)");
                script.AppendLine(",[#Num_PubDOF_D6] varchar(36)");
                script.AppendLine(",[#Num_PubSAT_D4] varchar(36)");
                script.AppendLine(",[#Num_Num_Oficio_D32] varchar(36)");
                script.AppendLine(",[IDSELECCIONADO] varchar(200)");
                script.AppendLine(",[CONCENTRADOPRINCIPAL] int");
                script.AppendLine(",[TIPOART] varchar(200)");
                script.AppendLine(",[TIPOARTVALOR] varchar(200)");
                script.AppendLine(",[GRUPO] varchar(200)");
                script.AppendLine(",[GRUPOVALOR] varchar(200)");
                script.AppendLine(",[Condonado] int");
                script.AppendLine(",[Causa_De_Condonacion] int");
                script.AppendLine(",[Ffalsos] int");
                script.AppendLine(",[Fdesfasadas] int");
                script.AppendLine(",[FGenericas] int");
                script.AppendLine(",[NoContado] int");
                script.AppendLine(",[No_Localible] int");
                script.AppendLine(",[SentenciaFavor] int");
                script.AppendLine(",[Divisiones] varchar(36)");
                script.AppendLine(",[#Observaciones_69] Varchar(500)");
                script.AppendLine(",[TotalNotificaciones] Int");
                script.AppendLine(",[TotalNotificacionesPUE] Int");
                script.AppendLine(",[TotalNotificacionesPPD] Int");
                script.AppendLine(",[TotalNotificacionesEgreso] Int");
                script.AppendLine(",[TotalNotificacionesSustitucion] Int");
                script.AppendLine(",[TotalNotificacionesTrasladoIngreso] Int");
                script.AppendLine(",[NotificacioneTotalVigentes] Int");
                script.AppendLine(",[NotificacioneTotalCancelas] Int");
                script.AppendLine(",[MontoPUE] Money");
                script.AppendLine(",[MontoPPD] Money");
                script.AppendLine(",[MontoPPDBalance] Money");
                script.AppendLine(",[MontoEgreso] Money");
                script.AppendLine(",[MontoTrasladoIngreso] Money");
                script.AppendLine(",[MontoSustitucion] Money");
                script.AppendLine(",[MontoTotal] Money");
                script.AppendLine(");");
                script.AppendLine();
                script.AppendLine("--- Elimina todas las referencias a notificaciones");
                // Removes #TS_SOLICITUD if one is visible in tempdb; OBJECT_ID returns NULL when
                // there is none.
                script.AppendLine("IF OBJECT_ID(''tempdb..#TS_SOLICITUD'') IS NOT NULL ");
                script.AppendLine("BEGIN Drop table #TS_SOLICITUD END;");
                script.AppendLine();
                script.AppendLine("--- Traspasa los datos de acuerdo a su división respectiva");
                // The INSERT column list and the SELECT list are matched by position. A column
                // added or moved in one must be added or moved at the same place in the other and
                // in the CREATE TABLE above.
                script.AppendLine("Insert INTO #RESULT_I_SAT69B(");
                script.AppendLine("  [RFC]");
                script.AppendLine(", [TOTALFACTURA]");
                script.AppendLine(", [OrigenDatos]");
                script.AppendLine(", [P_Normal]");
                script.AppendLine(", [N_Definitivo]");
                script.AppendLine(", [N_Desvirtuado]");
                script.AppendLine(", [N_P_Normal]");
                script.AppendLine(", [N_P_Inexistente]");
                script.AppendLine(", [N_P_CFDI]");
                script.AppendLine(", [N_P_Descripcion]");
                script.AppendLine(", [N_P_Folio]");
                script.AppendLine(", [N_P_Definitivos]");
                script.AppendLine(", [N_P_Desvirtuados]");
                script.AppendLine(", [Ade69b]");
                script.AppendLine(", [Supuesto69b]");
                script.AppendLine(", [NotaCreditoART69B]");
                script.AppendLine(", [Nombre_A4]");
                script.AppendLine(", [Nombre_D]");
                script.AppendLine(", [Definitivo]");
                script.AppendLine(", [#RFC]");
                script.AppendLine(", [#Nombre_D]");
                script.AppendLine(", [#Num_Fecha_D1]");
                script.AppendLine(", [#Num_Fecha_D2]");
                script.AppendLine(", [#Num_Fecha_D3]");
                script.AppendLine(", [#Num_FechaDOF_D7]");
                script.AppendLine(", [#Num_PubDOF_D6]");
                script.AppendLine(", [#Num_PubSAT_D4]");
                script.AppendLine(", [#Num_Num_Oficio_D32]");
                script.AppendLine(", [IDSELECCIONADO]");
                script.AppendLine(", [CONCENTRADOPRINCIPAL]");
                script.AppendLine(", [TIPOART]");
                script.AppendLine(", [TIPOARTVALOR]");
                script.AppendLine(", [GRUPO]");
                script.AppendLine(", [GRUPOVALOR]");
                script.AppendLine(", [Condonado]");
                script.AppendLine(", [Causa_De_Condonacion]");
                script.AppendLine(", [Ffalsos]");
                script.AppendLine(", [Fdesfasadas]");
                script.AppendLine(", [FGenericas]");
                script.AppendLine(", [NoContado]");
                script.AppendLine(", [No_Localible]");
                script.AppendLine(", [SentenciaFavor]");
                script.AppendLine(", [Divisiones]");
                script.AppendLine(", [#Observaciones_69]");
                script.AppendLine(", [TotalNotificaciones] ");
                script.AppendLine(", [TotalNotificacionesPUE] ");
                script.AppendLine(", [TotalNotificacionesPPD] ");
                script.AppendLine(", [TotalNotificacionesEgreso] ");
                script.AppendLine(", [TotalNotificacionesSustitucion] ");
                script.AppendLine(", [TotalNotificacionesTrasladoIngreso] ");
                script.AppendLine(", [NotificacioneTotalVigentes] ");
                script.AppendLine(", [NotificacioneTotalCancelas] ");
                script.AppendLine(", [MontoPUE] ");
                script.AppendLine(", [MontoPPD] ");
                script.AppendLine(", [MontoPPDBalance] ");
                script.AppendLine(", [MontoEgreso] ");
                script.AppendLine(", [MontoTrasladoIngreso] ");
                script.AppendLine(", [MontoSustitucion] ");
                script.AppendLine(", [MontoTotal]");
                script.AppendLine(")");
                script.AppendLine("");
                script.AppendLine("--- Datos nuevos");
                script.AppendLine("Select");
                script.AppendLine(" [RFC]");
                // SUM adds up the counters across the rows of each group, and every output that is
                // not aggregated must also appear in the GROUP BY at the end.
                script.AppendLine(",[TOTALFACTURA] = SUM(TOTALFACTURA)");
                script.AppendLine(",[OrigenDatos] = OrigenDatos");
                script.AppendLine(",[P_Normal] = SUM(NormalFactura)");
                script.AppendLine(",[N_Definitivo] = SUM(CFDCondonado)");
                script.AppendLine(",[N_Desvirtuado] = SUM(Desvirtuado)");
                script.AppendLine(",[N_P_Normal] = SUM(NormalProveedor)");
                script.AppendLine(",[N_P_Inexistente] = SUM(InexistenteProveedor)");
                script.AppendLine(",[N_P_CFDI] = SUM(FacturasProveedor)");
                script.AppendLine(",[N_P_Descripcion] = SUM(TxtArticuloProveedor)");
                script.AppendLine(",[N_P_Folio] = SUM(FolioProveedor)");
                script.AppendLine(",[N_P_Definitivos] = SUM(DefinitivosArt69B)");
                script.AppendLine(",[N_P_Desvirtuados] = SUM(DesvirtuadosArt69B)");
                script.AppendLine(",[Ade69b] = SUM(ADE69B)");
                script.AppendLine(",[Supuesto69b] = SUM(Supuesto69b)");
                script.AppendLine(",[NotaCreditoART69B] = SUM(NotaCreditoART69B)");
                script.AppendLine(",[Nombre_A4] = Nombre_A4");
                script.AppendLine(",[Nombre_D] = Nombre_D");
                // Several source columns feed targets with different names: Definitivo69B feeds
                // [Definitivo], Num_RFC_D1 feeds [#RFC], and Division feeds [Divisiones].
                script.AppendLine(",[Definitivo] = Definitivo69B");
                script.AppendLine(",[#RFC] = Num_RFC_D1");
                script.AppendLine(",[#Nombre_D] = Num_Nombre_D");
                script.AppendLine(",[#Num_Fecha_D1] = Num_Fecha_D1");
                script.AppendLine(",[#Num_Fecha_D2] = Num_Fecha_D2");
                script.AppendLine(",[#Num_Fecha_D3] = Num_Fecha_D3");
                script.AppendLine(",[#Num_FechaDOF_D7] = Num_FechaDOF_D7");
                script.AppendLine(",[#Num_PubDOF_D6] = Num_PubDOF_D6");
                script.AppendLine(",[#Num_PubSAT_D4] = Num_PubSAT_D4");
                script.AppendLine(",[#Num_Num_Oficio_D32] = Num_Num_Oficio_D32");
                script.AppendLine(",[IDSELECCIONADO] = IDSELECCIONADO");
                script.AppendLine(",[CONCENTRADOPRINCIPAL] = CONCENTRADOPRINCIPAL");
                script.AppendLine(",[TIPOART] = TIPOA");
                script.AppendLine(",[TIPOARTVALOR] = TIPOARTVALOR");
                script.AppendLine(",[GRUPO] = Grupo");
                script.AppendLine(",[GRUPOVALOR] = GRUPOVALOR");
                script.AppendLine(",[Condonado] = Condonado");
                script.AppendLine(",[Causa_De_Condonacion] = Causa_De_Condonacion");
                script.AppendLine(",[Ffalsos] = Ffalsos");
                script.AppendLine(",[Fdesfasadas] = Fdesfasadas");
                script.AppendLine(",[FGenericas] = FGenericas");
                script.AppendLine(",[NoContado] = NoContado");
                script.AppendLine(",[No_Localible] = No_Localible");
                script.AppendLine(",[SentenciaFavor] = SentenciaFavor");
                script.AppendLine("--,[Anio] = CONVERT(VARCHAR,Anio)");
                script.AppendLine(",[Divisiones] = Division");
                script.AppendLine(",[#Observaciones_69] = Observaciones_69");
                // OUTER APPLY yields NULLs for an RFC with no notifications, and each ISNULL turns
                // them into 0, so such an RFC gets 0 in every notification count and amount.
                script.AppendLine(",[TotalNotificaciones] = Isnull(Tab.TotalNotificaciones,0) ");
                script.AppendLine(",[TotalNotificacionesPUE] = Isnull(Tab.TotalNotificacionesPUE,0)");
                script.AppendLine(",[TotalNotificacionesPPD] = Isnull(Tab.TotalNotificacionesPPD,0)");
                script.AppendLine(",[TotalNotificacionesEgreso] = Isnull(Tab.TotalNotificacionesEgreso,0)");
                script.AppendLine(",[TotalNotificacionesSustitucion] = Isnull(Tab.TotalNotificacionesSustitucion,0)");
                script.AppendLine(",[TotalNotificacionesTrasladoIngreso] = Isnull(Tab.TotalNotificacionesTrasladoIngreso,0)");
                script.AppendLine(",[NotificacioneTotalVigentes] = Isnull(Tab.NotificacioneTotalVigentes,0) ");
                script.AppendLine(",[NotificacioneTotalCancelas] = Isnull(Tab.NotificacioneTotalCancelas,0)");
                script.AppendLine(",[MontoPUE] = Isnull(Tab.MontoPUE,0)");
                script.AppendLine(",[MontoPPD] = Isnull(Tab.MontoPPD,0)");
                script.AppendLine(",[MontoPPDBalance] = Isnull(Tab.MontoPPDBalance,0)");
                script.AppendLine(",[MontoEgreso] = Isnull(Tab.MontoEgreso,0) ");
                script.AppendLine(",[MontoTrasladoIngreso] = Isnull(Tab.MontoTrasladoIngreso,0)");
                script.AppendLine(",[MontoSustitucion] = Isnull(Tab.MontoSustitucion,0)");
                script.AppendLine(",[MontoTotal] = Isnull(Tab.MontoTotal,0)");
                script.AppendLine("From [$PREDETERMINADA69B] TB");
                script.AppendLine("OUTER APPLY");
                script.AppendLine("(");
                script.AppendLine("");
                // The window functions are partitioned by Receptor_Rfc and the filter keeps only
                // the current RFC's rows, so every row carries the same totals and TOP 1 keeps one
                // of them. The counts are split by FormaPago (PUE, PPD), TipoRelacion ('02', '04',
                // '06') and Estatus (Vigente, Cancelado).
                script.AppendLine("    SELECT top 1");
                script.AppendLine("    TotalNotificaciones= COUNT(*) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)");
                script.AppendLine("    ,TotalNotificacionesPUE = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN FormaPago = N'PUE' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,TotalNotificacionesPPD = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN FormaPago = N'PPD' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,TotalNotificacionesEgreso = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN TipoRelacion = N'02' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,TotalNotificacionesSustitucion = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN TipoRelacion = N'04' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,TotalNotificacionesTrasladoIngreso = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN TipoRelacion = N'06' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,NotificacioneTotalVigentes = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN Estatus = N'Vigente' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,NotificacioneTotalCancelas = '+ CONVERT(VARCHAR(MAX),COUNT(CASE WHEN Estatus = N'Cancelado' THEN 1 ELSE NULL END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoPUE = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN FormaPago = N'PUE' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoPPD = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN FormaPago = N'PPD' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoPPDBalance = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN FormaPago = N'PPD-BALANCE' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoEgreso = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN TipoRelacion = N'02' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoTrasladoIngreso = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN TipoRelacion = N'06' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                script.AppendLine("    ,MontoSustitucion = '+ CONVERT(VARCHAR(MAX),SUM(CASE WHEN TipoRelacion = N'04' THEN Total ELSE 0 END)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'");
                // The last expression also carries the FROM clause and the filter Receptor_Rfc =
                // TB.RFC, which ties the APPLY to the outer row.
                script.AppendLine("    ,MontoTotal = '+ CONVERT(VARCHAR(MAX),SUM(Total)) OVER(PARTITION BY Receptor_Rfc ORDER BY Receptor_Rfc)+'from #NotificationsSAT where TipoRelacion != '''' and Receptor_Rfc = TB.RFC");
                script.AppendLine("    ");
                script.AppendLine(") Tab");
                // The GROUP BY lists every source column that is not summed plus each APPLY
                // output, so all rows sharing those values collapse into one result row.
                script.AppendLine("GROUP BY TB.[RFC], OrigenDatos, Nombre_A4, Nombre_D, Definitivo69B, Num_RFC_D1, Num_Nombre_D, Num_Fecha_D1, Num_Fecha_D2, Num_Fecha_D3, Num_FechaDOF_D7, Num_PubDOF_D6, Num_PubSAT_D4, Num_Num_Oficio_D32, IDSELECCIONADO, CONCENTRADOPRINCIPAL, TIPOA, TIPOARTVALOR, Grupo, GRUPOVALOR, Condonado, Causa_De_Condonacion, Ffalsos, Fdesfasadas, FGenericas, NoContado, No_Localible, SentenciaFavor, Division, Observaciones_69");
                script.AppendLine(", Tab.TotalNotificaciones, Tab.TotalNotificacionesPUE, Tab.TotalNotificacionesPPD, Tab.TotalNotificacionesEgreso, Tab.TotalNotificacionesSustitucion, Tab.TotalNotificacionesTrasladoIngreso, Tab.NotificacioneTotalVigentes, Tab.NotificacioneTotalCancelas, Tab.MontoPUE, Tab.MontoPPD, Tab.MontoPPDBalance, Tab.MontoEgreso, Tab.MontoTrasladoIngreso, Tab.MontoSustitucion, Tab.MontoTotal;");
                script.AppendLine("");
                // This SELECT is the result set the caller receives; the DROP after it removes the
                // table before the EXEC scope ends.
                script.AppendLine("    select * from  #RESULT_I_SAT69B;");
                script.AppendLine("");
                script.AppendLine("    Drop table  #RESULT_I_SAT69B;");
                script.AppendLine("    --Drop table #NotificationsSAT");
                script.AppendLine("'");
                script.AppendLine("EXEC(@sqlText);");
                script.AppendLine();
                script.AppendLine("END");
                
                // Returns the template text with its three tokens still in place.
                return script.ToString();
            }
            catch (Exception exc)
            {
                // Errors carry a Spanish prefix followed by the inner message only.
                throw new Exception("Error al Generar el Concentrado de la Lista Negra 69B: " + exc.Message);
            }            
        }

        #region Resultados

        /// <summary>
        /// Loads the concentrado x division A69B.
        /// </summary>
        /// <param name="TotalFacturas">The total facturas.</param>
        /// <param name="Modulo">The modulo.</param>
        /// <param name="OriginType">Type of the origin.</param>
        /// <param name="Division">The division.</param>
        /// <param name="DivisionOrigen">The division origen.</param>
        /// <param name="Empresa">The empresa.</param>
        /// <param name="Detalles">The detalles.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable LoadConcentradoXDivisionA69B(CLS_Enums_Info.TotalInvoices TotalFacturas, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.OriginType OriginType, string Division, string DivisionOrigen, string Empresa, CLS_Enums_Info.ConcentratedReport Detalles, string Connection)
        {
            try
            {
                BusinessLayer.Funciones.Funciones pFunciones = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();

                // Nothing runs when SP_BusquedaRFC_SAT69B is absent on the given connection
                // string. The method then returns null, so callers must check for null before
                // using the table.
                if (pFunciones.VerifyIfStoredExists("SP_BusquedaRFC_SAT69B", Connection))
                {

                    Hashtable Htable = new Hashtable();
                    Htable.Add("@TOTALFACTURAS", Convert.ToInt32(TotalFacturas));
                    // @MODULO receives the enum value itself, while the other enum arguments go
                    // through Convert.ToInt32.
                    Htable.Add("@MODULO", Modulo);
                    Htable.Add("@OrigenDatos", Convert.ToInt32(OriginType));
                    Htable.Add("@Division", Division);
                    Htable.Add("@DivisionOrigen", DivisionOrigen);
                    Htable.Add("@Empresa", Empresa);
                    // These seven parameter names match the variables declared in the script
                    // produced by GetConcentradoXDivisionA69B.
                    Htable.Add("@ConMasDetalles", Convert.ToInt32(Detalles));

                    // Runs the same procedure as InsertBookA69B, here with a different parameter
                    // set.
                    return SqlHelper.GetTableFromStoredProcedure("SP_BusquedaRFC_SAT69B", Htable, Connection, 999);
                }

                return null;
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Gets the report concentrated header69 B.
        /// </summary>
        /// <param name="RFC">The rfc.</param>
        /// <param name="CurrentArticle">The current article.</param>
        /// <param name="Origin">The origin.</param>
        /// <param name="Division">The division.</param>
        /// <param name="DivisionOrigen">The division origen.</param>
        /// <param name="Empresa">The empresa.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable GetReportConcentratedHeader69B(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, string Division, string DivisionOrigen, string Empresa, String Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                // @ConJoins carries the integer of CurrentArticle and @CoreOrigin the integer of
                // Origin; the string arguments are sent as given.
                Htable.Add("@RFC", RFC);
                Htable.Add("@Empresa", Empresa);
                Htable.Add("@ConJoins", Convert.ToInt32(CurrentArticle));
                Htable.Add("@CoreOrigin", Convert.ToInt32(Origin));
                Htable.Add("@Division", Division);
                Htable.Add("@DivisionOrigen", DivisionOrigen);

                // Calls SP_BusquedaRFCResumido_SAT69B with 9999 as the last argument.
                return SqlHelper.GetTableFromStoredProcedure("SP_BusquedaRFCResumido_SAT69B", Htable, Connection, 9999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Gets the report concentrated details69 B.
        /// </summary>
        /// <param name="RFC">The rfc.</param>
        /// <param name="CurrentArticle">The current article.</param>
        /// <param name="Origin">The origin.</param>
        /// <param name="Module">The module.</param>
        /// <param name="Connection">The connection.</param>
        /// <returns></returns>
        public DataTable GetReportConcentratedDetails69B(string RFC, CLS_Enums_Info.ArticleType CurrentArticle, CLS_Enums_Info.OriginType Origin, CLS_Enums_Info.InvoicesModule Module, string Connection)
        {
            try
            {
                Hashtable Htable = new Hashtable();
                Htable.Add("@RFC", RFC);
                Htable.Add("@ConJoins", Convert.ToInt32(CurrentArticle));
                Htable.Add("@CoreOrigin", Convert.ToInt32(Origin));
                // Here @MODULO goes through Convert.ToInt32, unlike in
                // LoadConcentradoXDivisionA69B.
                Htable.Add("@MODULO", Convert.ToInt32(Module));

                return SqlHelper.GetTableFromStoredProcedure("SP_BusquedaRFCResumidoDetalles_SAT69B", Htable, Connection, 9999);
            }
            catch (Exception exc)
            {
                throw new Exception(string.Format("Error al Cargar Resultados de la Lista Negra: {0}", exc.Message));
            }
        }

        /// <summary>
        /// Cambiars the estatus investigacion satgeneral.
        /// </summary>
        /// <param name="ListaRfcs">The lista RFCS.</param>
        /// <param name="Estatus">The estatus.</param>
        /// <returns></returns>
        public int CambiarEstatusInvestigacionSATGeneral(string ListaRfcs, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo EstatusInvestigacion = new CLS_EstatusInvestigacionInfo();
                CLS_MAESTRA Maestra = new CLS_MAESTRA()
                {
                    ConnectionString = this.ConnectionString
                };

                // A local name again, so v_HeaderTableA69B is not changed here.
                string HeaderTableA69B = Maestra.GetHeaderTableName(BookName);

                if (!string.IsNullOrEmpty(HeaderTableA69B))
                {
                    // Status and login have their quotes doubled the same way as in
                    // CambiarEstatusInvestigacion.
                    string EstatusSeguro = (Estatus ?? string.Empty).Replace("'", "''");
                    string UsuarioSeguro = (LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login ?? string.Empty).Replace("'", "''");

                    // Splitting on both quotes and commas strips every quote from the input. The
                    // entries are then trimmed, blanks dropped, and the rest joined with ','.
                    // Example: " X1, 'X2',," becomes X1','X2, which the UPDATE wraps as IN
                    // ('X1','X2'). Null or empty input gives IN (''), which matches only rows
                    // whose RFC is an empty string.
                    string ListaRfcsFormateada = string.Join("','", (ListaRfcs ?? string.Empty)
                        .Split(new[] { '\'', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(r => r.Trim())
                        .Where(r => r.Length > 0));

                    // The result goes through ExecuteScalar and Convert.ToInt32, exactly as in
                    // CambiarEstatusInvestigacion.
                    return Convert.ToInt32(SqlHelper.ExecuteScalar("UPDATE [" + HeaderTableA69B + "] SET [#Definitivo] = '" + EstatusSeguro + "', [#Usuario] = '" + UsuarioSeguro + "' WHERE [RFC] IN ('" + ListaRfcsFormateada + "')", this.ConnectionString));
                }

                // When no table name is found the method returns -1 and sends nothing.
                return -1;
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }

        #endregion

        #region Métodos para Versión Preservadora del Tiempo con Guardado Rapidito y Sin Agarrar Todo el Sistema WEEEEEEEEee!!

        #region Métodos para BlackList disponible

        /// <summary>
        /// Creates the table temporary art69B.
        /// </summary>
        /// <returns></returns>
        public string CreateTableTMPArt69B()
        {
            StringBuilder pStringBuilder = new StringBuilder();

            try
            {
                // Returns a text fragment without running it; the name it tests is the same as
                // TableTMPART69B.
                pStringBuilder.AppendLine("IF NOT EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME like '#RESULT_I_SAT69B') BEGIN");
                // OutputModulo69BList is filled only while it holds no rows, through INSERT ...
                // EXEC SP_SAT69BBuilder 1. The procedure's result set must match the table's
                // columns in number and order.
                pStringBuilder.AppendLine("IF (SELECT COUNT(*) FROM OutputModulo69BList) = 0 BEGIN INSERT INTO OutputModulo69BList EXEC SP_SAT69BBuilder 1 END;");

                return pStringBuilder.ToString();
            }
            catch (Exception exc)
            {
                throw new Exception(exc.Message);
            }
        }

        /// <summary>
        /// Executes the procedure TMP.
        /// </summary>
        /// <param name="procedureName">Name of the procedure.</param>
        /// <param name="Connection">The connection.</param>
        public void ExecuteProcedureTMP(string procedureName, SqlConnection Connection)
        {
            try
            {
                // The procedureName text is handed unchanged to SqlHelper.ExecuteScalar with the
                // caller's connection, and the scalar it returns is discarded.
                SqlHelper.ExecuteScalar(procedureName, Connection);
            }
            catch (Exception exc)
            {
                // Failures are rethrown with a Spanish prefix and the inner message only.
                throw new Exception(string.Format("Error al Ejecutar Procedimiento Adecuaciones a la Tabla para el Modulo 69: {0}", exc.Message));
            }
        }

        #endregion

        #endregion
    }
}
