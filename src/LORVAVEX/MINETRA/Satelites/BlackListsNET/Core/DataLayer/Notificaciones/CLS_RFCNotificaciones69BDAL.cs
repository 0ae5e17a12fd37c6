/*
 * Reads and writes records of one notification book whose physical table name is looked up by book
 * name, and builds T-SQL scripts over that table. Single-record work runs through GetEntityObject,
 * Insert, Update and Delete, with DataRowToEntityObject mapping a row to the entity. The GetLista
 * methods only return script text for the caller to run. The LoadGrid methods and
 * InsertBookNOTA69B call stored procedures. VerifyDefaultProceduresNOTA69B builds and runs a
 * script, taken either from ProcedureInsertBookNOTA69B or from CLS_69B.CHK_(), after substituting
 * placeholders. The public HeaderTableName field is shared state: the constructor sets it and
 * several methods overwrite it, so Delete and NEWRFC_NOT depend on it having been set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using static LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones
{
    /// <summary>
    /// Data-access class for one book. Every query targets the physical table that
    /// CLS_MAESTRA.GetHeaderTableName returns for BookName. Mutating methods either build SQL text
    /// by string concatenation or go through the Functions.InsertinBook/UpdateinBook helpers.
    /// </summary>
    public class CLS_RFCNotificaciones69BDAL
    {
        #region Private Members

        /// <summary>
        /// Logical book key. It is passed to GetHeaderTableName to find the physical table, and to
        /// InsertinBook/UpdateinBook, which take the book name rather than the table name.
        /// </summary>
        public const string BookName = "RFCNotificaciones69B";
        /// <summary>
        /// File name only. ProcedureInsertBookNOTA69B joins it with the configured DirDescargaXML
        /// folder using a backslash, and the file must contain a table named dtColumnsXSQL.
        /// </summary>
        public const string XMLName = "Notificaciones_A69B_Local.xml";
        public const string TableTMPNot = "#RESULT_I_NOT69B";
        /// <summary>
        /// Created only by the constructor, and only when a system connection string is configured.
        /// The other methods create their own local CLS_MAESTRA instances and do not use this
        /// field.
        /// </summary>
        private CLS_MAESTRA objMaestra;
        /// <summary>
        /// Backing store for ConnectionString; it stays null when the configuration supplies none.
        /// </summary>
        private string _ConnectionString;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Physical name of the book's table. It stays empty until a lookup succeeds, and
        /// GetEntityObject, Insert and Update do nothing while it is empty. The GetLista methods
        /// and VerifyDefaultProceduresNOTA69B assign it again on every call, so its value after any
        /// of them is the latest lookup.
        /// </summary>
        public string HeaderTableName = string.Empty;

        #endregion Public Members

        #region Constructors

        /// <summary>
        /// Constructor Default
        /// </summary>
        public CLS_RFCNotificaciones69BDAL()
        {
            // With no configured connection string the object is still built, but ConnectionString
            // is null and HeaderTableName stays empty. Reads then return null and Insert/Update
            // return 0 instead of reaching the database.
            if (!string.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                // Copied once at construction. Later changes to the configuration do not reach an
                // existing instance.
                ConnectionString = CONFIG.SystemConnectionString;

                // The lookup helper needs the same connection string to find the book's table.
                objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                // Resolved once here. Setting ConnectionString later does not repeat this lookup,
                // so HeaderTableName keeps pointing at whatever the original connection returned.
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);
            }


        }



        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Plain get/set with no side effects. Assigning a new value leaves HeaderTableName
        /// unchanged, so the two can refer to different databases unless a method that re-resolves
        /// the name is called.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _ConnectionString;
            }

            set
            {
                _ConnectionString = value;
            }
        }




        #endregion Public Properties

        #region Methods

        #region GeneralMethods

        /// <summary>
        /// Metodo para Obtener Objeto de RFCNotificaciones69B
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public CLS_RFCNotificaciones69BInfo GetEntityObject(int Id)
        {
            // Without a resolved table name no query is sent and the method falls through to
            // return null.
            if (!string.IsNullOrEmpty(HeaderTableName))
            {
                // Id is an int, so its interpolated text is always a plain number. NOLOCK lets the
                // read return rows from uncommitted transactions. SELECT * must supply every
                // column that DataRowToEntityObject indexes, or that method throws.
                var dtData = SqlHelper.ExecuteDatatable($"SELECT * FROM {HeaderTableName} WITH(NOLOCK) WHERE header_id = {Id}", ConnectionString);
                if (dtData != null)
                {
                    // Only the first returned row is mapped; any further rows with the same
                    // header_id are ignored.
                    if (dtData.Rows.Count > 0)
                        return DataRowToEntityObject(dtData.Rows[0]);
                }
            }

            // Null covers three cases: no resolved table, a null DataTable from SqlHelper, and
            // zero matching rows.
            return null;

        }

        /// <summary>
        /// Copies one row into a new entity. A column holding DBNull leaves the matching property
        /// at its default. A column missing from the row's table makes the DataRow indexer throw
        /// ArgumentException, so the SELECT feeding this method must include all fifteen columns
        /// read below.
        /// </summary>
        private CLS_RFCNotificaciones69BInfo DataRowToEntityObject(DataRow row)
        {
            if (row != null)
            {
                CLS_RFCNotificaciones69BInfo Notificaciones69BInfo = new CLS_RFCNotificaciones69BInfo();

                if (row["header_id"] != DBNull.Value) Notificaciones69BInfo.Id = Convert.ToInt32(row["header_id"]);
                if (row["RFC"] != DBNull.Value) Notificaciones69BInfo.RFC = row["RFC"].ToString();
                if (row["RazonSocial"] != DBNull.Value) Notificaciones69BInfo.RazonSocial = row["RazonSocial"].ToString();
                if (row["Tipo"] != DBNull.Value) Notificaciones69BInfo.Tipo = row["Tipo"].ToString();
                if (row["NUM_OFICIO"] != DBNull.Value) Notificaciones69BInfo.NUM_OFICIO = row["NUM_OFICIO"].ToString();
                // Both publication and notification dates are kept as the database's text form via
                // ToString(), unlike FhaAltaDoc and FechaValidacionRFC, which are converted to
                // DateTime.
                if (row["FechaDePublicacion"] != DBNull.Value) Notificaciones69BInfo.FechaDePublicacion = row["FechaDePublicacion"].ToString();
                if (row["FhaNotificacionOficioPresuncion"] != DBNull.Value) Notificaciones69BInfo.FhaNotificacionOficioPresuncion = row["FhaNotificacionOficioPresuncion"].ToString();
                // Convert.ToDateTime works directly on a DateTime column value. On a text column
                // it parses with the current culture, so a mismatched format throws
                // FormatException.
                if (row["FhaAltaDoc"] != DBNull.Value) Notificaciones69BInfo.FhaAltaDoc = Convert.ToDateTime(row["FhaAltaDoc"]);
                if (row["URL_doc"] != DBNull.Value) Notificaciones69BInfo.URL_doc = row["URL_doc"].ToString();
                if (row["Origen"] != DBNull.Value) Notificaciones69BInfo.Origen = row["Origen"].ToString();
                if (row["EstatusInvestigacion"] != DBNull.Value) Notificaciones69BInfo.EstatusInvestigacion = row["EstatusInvestigacion"].ToString();
                if (row["UsuarioCambioEstatus"] != DBNull.Value) Notificaciones69BInfo.UsuarioCambioEstatus = row["UsuarioCambioEstatus"].ToString();
                if (row["FechaValidacionRFC"] != DBNull.Value) Notificaciones69BInfo.FechaValidacionRFC = Convert.ToDateTime(row["FechaValidacionRFC"]);
                if (row["EstatusInvestigacionGeneral"] != DBNull.Value) Notificaciones69BInfo.EstatusInvestigacionGeneral = row["EstatusInvestigacionGeneral"].ToString();
                if (row["UsuarioCambioEstatusGeneral"] != DBNull.Value) Notificaciones69BInfo.UsuarioCambioEstatusGeneral = row["UsuarioCambioEstatusGeneral"].ToString();



                return Notificaciones69BInfo;
            }

            // A null row is reported as ArgumentNullException instead of returning null, which
            // GetEntityObject never triggers because it passes an existing row.
            throw new ArgumentNullException("row");
        }

        /// <summary>
        /// Metodo para insertar un registro en el libro RFCNotificaciones69B 
        /// </summary>
        /// <param name="RFCNotificaciones69B">RFCNotificaciones69B Object</param>
        /// <returns>True si No hay Errores al Insertar</returns>
        public int Insert(CLS_RFCNotificaciones69BInfo RFCNotificaciones69B)
        {
            try
            {
                // A null entity skips all work and the method returns 0 without an error.
                if (RFCNotificaciones69B != null)
                {
                    // Fourteen name/value/type triples in table-column order. header_id is not
                    // included, so the helper is left to produce the key.
                    List<CLS_FieldValues> RFC69BValues = new List<CLS_FieldValues>();
                    RFC69BValues.Add(new CLS_FieldValues("RFC", RFCNotificaciones69B.RFC, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("RazonSocial", RFCNotificaciones69B.RazonSocial, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("Tipo", RFCNotificaciones69B.Tipo, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("NUM_OFICIO", RFCNotificaciones69B.NUM_OFICIO, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FechaDePublicacion", RFCNotificaciones69B.FechaDePublicacion, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FhaNotificacionOficioPresuncion", RFCNotificaciones69B.FhaNotificacionOficioPresuncion, ModEnums.FieldType.String));
                    // DateTime values travel as text marked FieldType.DateTime. ToString() uses
                    // the thread's current culture, so the string the helper has to interpret
                    // changes with regional settings.
                    RFC69BValues.Add(new CLS_FieldValues("FhaAltaDoc", RFCNotificaciones69B.FhaAltaDoc.ToString().Trim(), ModEnums.FieldType.DateTime));
                    RFC69BValues.Add(new CLS_FieldValues("URL_doc", RFCNotificaciones69B.URL_doc, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("Origen", RFCNotificaciones69B.Origen, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("EstatusInvestigacion", RFCNotificaciones69B.EstatusInvestigacion, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("UsuarioCambioEstatus", RFCNotificaciones69B.UsuarioCambioEstatus, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FechaValidacionRFC", RFCNotificaciones69B.FechaValidacionRFC.ToString().Trim(), ModEnums.FieldType.DateTime));
                    RFC69BValues.Add(new CLS_FieldValues("EstatusInvestigacionGeneral", RFCNotificaciones69B.EstatusInvestigacionGeneral, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("UsuarioCambioEstatusGeneral", RFCNotificaciones69B.UsuarioCambioEstatusGeneral, ModEnums.FieldType.String));
                    // The insert goes through Functions.InsertinBook, keyed by BookName rather
                    // than by the physical table name; this check only ensures the name could be
                    // resolved at construction.
                    if (!string.IsNullOrEmpty(HeaderTableName))
                        return Functions.InsertinBook(BookName, RFC69BValues, null, ConnectionString);
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception carrying only the message; the original
                // exception type and inner exception are not kept.
                throw new Exception(ex.Message);
            }

            // Zero is returned for a null entity or an unresolved table name. Otherwise the
            // helper's own return value is passed through.
            return 0;


        }


        /// <summary>
        /// Metodo para Actualizar un registro en el libro RFCNotificaciones69B 
        /// </summary>
        /// <param name="RFCNotificaciones69B">RFCNotificaciones69B Object</param>
        /// <returns>True si No hay Errores al Actualizar</returns>
        public int Update(CLS_RFCNotificaciones69BInfo RFCNotificaciones69B)
        {
            try
            {
                // As in Insert, a null entity simply leads to a return of 0.
                if (RFCNotificaciones69B != null)
                {
                    // Same fourteen fields as Insert, so every column is overwritten with the
                    // entity's current values, including empty or default ones.
                    List<CLS_FieldValues> RFC69BValues = new List<CLS_FieldValues>();

                    RFC69BValues.Add(new CLS_FieldValues("RFC", RFCNotificaciones69B.RFC, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("RazonSocial", RFCNotificaciones69B.RazonSocial, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("Tipo", RFCNotificaciones69B.Tipo, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("NUM_OFICIO", RFCNotificaciones69B.NUM_OFICIO, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FechaDePublicacion", RFCNotificaciones69B.FechaDePublicacion, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FhaNotificacionOficioPresuncion", RFCNotificaciones69B.FhaNotificacionOficioPresuncion, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FhaAltaDoc", RFCNotificaciones69B.FhaAltaDoc.ToString().Trim(), ModEnums.FieldType.DateTime));
                    RFC69BValues.Add(new CLS_FieldValues("URL_doc", RFCNotificaciones69B.URL_doc, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("Origen", RFCNotificaciones69B.Origen, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("EstatusInvestigacion", RFCNotificaciones69B.EstatusInvestigacion, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("UsuarioCambioEstatus", RFCNotificaciones69B.UsuarioCambioEstatus, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("FechaValidacionRFC", RFCNotificaciones69B.FechaValidacionRFC.ToString().Trim(), ModEnums.FieldType.DateTime));
                    RFC69BValues.Add(new CLS_FieldValues("EstatusInvestigacionGeneral", RFCNotificaciones69B.EstatusInvestigacionGeneral, ModEnums.FieldType.String));
                    RFC69BValues.Add(new CLS_FieldValues("UsuarioCambioEstatusGeneral", RFCNotificaciones69B.UsuarioCambioEstatusGeneral, ModEnums.FieldType.String));

                    // The row to change is identified by the entity's Id, which maps to header_id
                    // when the record was read through GetEntityObject.
                    if (!string.IsNullOrEmpty(HeaderTableName))
                        return Functions.UpdateinBook(BookName, RFC69BValues, null, RFCNotificaciones69B.Id, ConnectionString);
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as Insert: only the message of the original exception survives.
                throw new Exception(ex.Message);
            }

            // Zero when nothing was attempted; otherwise the value comes from UpdateinBook.
            return 0;


        }





        /// <summary>
        /// Metodo para Eliminar un registro en el libro RFCNotificaciones69B 
        /// </summary>
        /// <param name="Id">Identificador RFCNotificaciones69B</param>
        /// <returns></returns>
        public int Delete(int Id)
        {
            // Uses HeaderTableName as it currently stands and does not check it first, unlike
            // Insert and Update. Id is an int, so the WHERE clause text is always numeric.
            // SqlHelper's result is passed through Convert.ToInt32.
            return Convert.ToInt32(SqlHelper.ExecuteNonQuery($"DELETE FROM {HeaderTableName} WHERE header_id = {Id}", ConnectionString));
        }


        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT General 69B
        /// </summary>
        /// <returns></returns>

        public string GetListaRFCNOTGeneral69B()
        {

            // Builds and returns SQL text without executing it. When the table name cannot be
            // resolved, the method returns an empty string.
            DataTable dt = new DataTable();
            StringBuilder sqlbInsert = new StringBuilder();
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                // Overwrites the shared HeaderTableName field with a fresh lookup, so later calls
                // to Delete or NEWRFC_NOT on this instance use this value.
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);

                string HBookRECORDS_A69B_Rel = objMaestra.GetHeaderTableName("RECORDS_A69B_Rel");
                string HBookRECORDS_A69B = objMaestra.GetHeaderTableName("RECORDS_A69B");
                // Fixed table identifier used as a bracketed name in the status join below. It is
                // not looked up through CLS_MAESTRA.
                string HBookA69BSTAT = "D61E9258-E01E-4108-86CF-3BA62040B43C";
                string HBookA69B = objMaestra.GetHeaderTableName("RFCNotificaciones69B");


                if (!string.IsNullOrEmpty(HeaderTableName))
                {

                    // Drops a leftover temp table from an earlier run on the same session, so the
                    // CREATE that follows does not fail.
                    sqlbInsert.AppendLine("IF OBJECT_ID('tempdb..#Table_NOT69B') is not null DROP TABLE #Table_NOT69B");
                    sqlbInsert.AppendLine("CREATE TABLE #Table_NOT69B (RFC varchar(500))");
                    // Duplicat groups the book's rows per RFC, validation flag, validation date
                    // and FhaAltaDoc, and numbers each RFC's groups from newest FhaAltaDoc down.
                    // For example, an RFC with two distinct FhaAltaDoc values yields two rows with
                    // Nivel 1 and 2; the later SELECT DISTINCT still collapses them to one RFC.
                    sqlbInsert.AppendLine(";WITH Duplicat AS(SELECT Arco.RFC, Arco.Validado, Arco.FechaValidado ");
                    sqlbInsert.AppendLine(", COUNT(*)  AS Contador");
                    // The format string uses only {0}, so the table name is inserted and the
                    // second argument does not appear in the text.
                    sqlbInsert.AppendLine(string.Format(", ROW_NUMBER () OVER(PARTITION BY Arco.RFC ORDER BY FhaAltaDoc DESC ) Nivel FROM [{0}] As Arco", HBookA69B, Convert.ToInt32(CLS_Enums_Info.ArticleType.DOF69B)));
                    sqlbInsert.AppendLine("GROUP By Arco.RFC, Arco.Validado, Arco.FechaValidado,FhaAltaDoc )");
                    sqlbInsert.AppendLine();
                    // Only RFCs that also exist in CO_PROVEEDORES survive the INNER JOIN. Each RFC
                    // is stored once because of DISTINCT.
                    sqlbInsert.AppendLine("INSERT INTO #Table_NOT69B(RFC)");
                    sqlbInsert.AppendLine("SELECT Distinct [RFC]");
                    sqlbInsert.AppendLine("From Duplicat As Arco");
                    sqlbInsert.AppendLine("INNER JOIN [CO_PROVEEDORES] As Prov ON Prov.rfc=Arco.rfc");
                    sqlbInsert.AppendLine();
                    // Left joins keep a provider even when it has no record or status row. A
                    // missing status row makes EsVigente NULL, and the WHERE clause then reads
                    // that as 'False'.
                    sqlbInsert.AppendLine("LEFT JOIN [RECORDS_A69B] As A69B WITH(NOLOCK) ");
                    sqlbInsert.AppendLine("ON Prov.IdEmpresa = A69B.IdEmpresa AND Prov.Id_Prov = A69B.Id_Prov");
                    sqlbInsert.AppendLine("AND Prov.RFC=A69B.RFC");
                    sqlbInsert.AppendLine($"LEFT JOIN [{HBookA69BSTAT}] As A69BStat");
                    sqlbInsert.AppendLine("ON A69BStat.IDESTATUSA69B = A69B.STATUS_A69B");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("LEFT JOIN [RFC_SAT] As SAT");
                    sqlbInsert.AppendLine("ON Arco.RFC = SAT.RFC AND Prov.RFC = SAT.RFC");
                    sqlbInsert.AppendLine();
                    // A provider is kept when its status is not current (or missing) and its
                    // trimmed RFC is not among the records whose Field_5081 equals the fixed
                    // identifier.
                    sqlbInsert.AppendLine($"WHERE ISNULL(A69BStat.EsVigente,'False') = 'False' AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [{HBookRECORDS_A69B}]");
                    sqlbInsert.AppendLine("Where Field_5081 = 'D95F5E40-BC26-4D9F-BB0A-5C3BC99542DB')");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT RFC FROM #Table_NOT69B)");
                    // Only RFCs with no recorded taxpayer situation, or with the exact text 'No
                    // localizado', pass. Any other situation value drops the RFC.
                    sqlbInsert.AppendLine("AND (ISNULL(sat.situacionContribuyente,'') = '' OR sat.situacionContribuyente = 'No localizado') ");
                    // These lines are emitted as SQL comments, so the filter they contain is never
                    // applied.
                    sqlbInsert.AppendLine("--AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [" + HeaderTableName + "] ");
                    sqlbInsert.AppendLine("--WHERE OriginRFC = 1)");
                    sqlbInsert.AppendLine();
                    // For every RFC collected in the temp table, clears the general status and
                    // user and stamps FechaCambioEstatusGeneral with the server time.
                    sqlbInsert.AppendLine("UPDATE [" + HeaderTableName + "] ");
                    sqlbInsert.AppendLine("SET EstatusInvestigacionGeneral = '' ");
                    sqlbInsert.AppendLine(",UsuarioCambioEstatusGeneral = '' ");
                    sqlbInsert.AppendLine(", FechaCambioEstatusGeneral = GETDATE()");
                    sqlbInsert.AppendLine("FROM RFCNotificaciones69B Notificaciones");
                    sqlbInsert.AppendLine("INNER JOIN #Table_NOT69B Prov");
                    sqlbInsert.AppendLine("ON Notificaciones.RFC = Prov.rfc");
                    sqlbInsert.AppendLine();

                    // The temp table is dropped at the end of the script, so every run starts
                    // empty.
                    sqlbInsert.AppendLine("DROP TABLE #Table_NOT69B");
                }

                // An empty string is returned when HeaderTableName could not be resolved, because
                // nothing was appended.
                return sqlbInsert.ToString();

            }
            catch (Exception ex)
            {
                // Only the message of the original error is kept.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT Total General 69B
        /// </summary>
        /// <returns></returns>

        public string GetListaRFCNOTGeneral69BTotal()
        {

            // Same RFC selection as GetListaRFCNOTGeneral69B. The difference is the final step:
            // the matched rows are inserted again as new rows instead of being updated in place.
            DataTable dt = new DataTable();
            StringBuilder sqlbInsert = new StringBuilder();
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                // Like the other list builders, this refreshes the shared HeaderTableName field.
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);

                string HBookRECORDS_A69B_Rel = objMaestra.GetHeaderTableName("RECORDS_A69B_Rel");
                string HBookRECORDS_A69B = objMaestra.GetHeaderTableName("RECORDS_A69B");
                string HBookA69BSTAT = "D61E9258-E01E-4108-86CF-3BA62040B43C";
                string HBookA69B = objMaestra.GetHeaderTableName("RFCNotificaciones69B");


                if (!string.IsNullOrEmpty(HeaderTableName))
                {

                    // Identical temp-table setup and filtering to GetListaRFCNOTGeneral69B; a
                    // change to the filter here must be repeated there to keep both lists
                    // consistent.
                    sqlbInsert.AppendLine("IF OBJECT_ID('tempdb..#Table_NOT69B') is not null DROP TABLE #Table_NOT69B");
                    sqlbInsert.AppendLine("CREATE TABLE #Table_NOT69B (RFC varchar(500))");
                    sqlbInsert.AppendLine(";WITH Duplicat AS(SELECT Arco.RFC, Arco.Validado, Arco.FechaValidado ");
                    sqlbInsert.AppendLine(", COUNT(*)  AS Contador");
                    sqlbInsert.AppendLine(string.Format(", ROW_NUMBER () OVER(PARTITION BY Arco.RFC ORDER BY FhaAltaDoc DESC ) Nivel FROM [{0}] As Arco", HBookA69B, Convert.ToInt32(CLS_Enums_Info.ArticleType.DOF69B)));
                    sqlbInsert.AppendLine("GROUP By Arco.RFC, Arco.Validado, Arco.FechaValidado,FhaAltaDoc )");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("INSERT INTO #Table_NOT69B(RFC)");
                    sqlbInsert.AppendLine("SELECT Distinct [RFC]");
                    sqlbInsert.AppendLine("From Duplicat As Arco");
                    sqlbInsert.AppendLine("INNER JOIN [CO_PROVEEDORES] As Prov ON Prov.rfc=Arco.rfc");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("LEFT JOIN [RECORDS_A69B] As A69B WITH(NOLOCK) ");
                    sqlbInsert.AppendLine("ON Prov.IdEmpresa = A69B.IdEmpresa AND Prov.Id_Prov = A69B.Id_Prov");
                    sqlbInsert.AppendLine("AND Prov.RFC=A69B.RFC");
                    sqlbInsert.AppendLine($"LEFT JOIN [{HBookA69BSTAT}] As A69BStat");
                    sqlbInsert.AppendLine("ON A69BStat.IDESTATUSA69B = A69B.STATUS_A69B");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("LEFT JOIN [RFC_SAT] As SAT");
                    sqlbInsert.AppendLine("ON Arco.RFC = SAT.RFC AND Prov.RFC = SAT.RFC");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine($"WHERE ISNULL(A69BStat.EsVigente,'False') = 'False' AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [{HBookRECORDS_A69B}]");
                    sqlbInsert.AppendLine("Where Field_5081 = 'D95F5E40-BC26-4D9F-BB0A-5C3BC99542DB')");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT RFC FROM #Table_NOT69B)");
                    sqlbInsert.AppendLine("AND (ISNULL(sat.situacionContribuyente,'') = '' OR sat.situacionContribuyente = 'No localizado') ");
                    sqlbInsert.AppendLine("--AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [" + HeaderTableName + "] ");
                    sqlbInsert.AppendLine("--WHERE OriginRFC = 1)");
                    sqlbInsert.AppendLine();
                    // Copies the matched RFCs' rows back into the header table as new rows. The
                    // column list must stay aligned with the SELECT list below it, position by
                    // position.
                    sqlbInsert.AppendLine("INSERT INTO [" + HeaderTableName + "] ");

                    
                    sqlbInsert.AppendLine("([RFC]");
                    sqlbInsert.AppendLine(",[RazonSocial]");
                    sqlbInsert.AppendLine(",[Tipo]");
                    sqlbInsert.AppendLine(",[NUM_OFICIO]");
                    sqlbInsert.AppendLine(",[FechaDePublicacion]");
                    sqlbInsert.AppendLine(",[FhaNotificacionOficioPresuncion]");
                    sqlbInsert.AppendLine(",[FhaAltaDoc]");
                    sqlbInsert.AppendLine(",[URL_doc]");
                    sqlbInsert.AppendLine(",[Origen]");
                    sqlbInsert.AppendLine(",[EstatusInvestigacion]");
                    sqlbInsert.AppendLine(",[UsuarioCambioEstatus]");
                    sqlbInsert.AppendLine(",[FechaCambioEstatus]");
                    sqlbInsert.AppendLine(",[FechaValidacionRFC]");
                    sqlbInsert.AppendLine(",[EstatusInvestigacionGeneral]");
                    sqlbInsert.AppendLine(",[UsuarioCambioEstatusGeneral]");
                    sqlbInsert.AppendLine(", [FechaCambioEstatusGeneral])");

                    // DISTINCT applies to the whole projected row, so an RFC with several
                    // differing rows is copied once per distinct combination. Both GETDATE()
                    // values are the same for all rows of the statement.
                    sqlbInsert.AppendLine("SELECT DISTINCT Notificaciones.RFC ");
                    sqlbInsert.AppendLine(",Notificaciones.RazonSocial ");
                    sqlbInsert.AppendLine(",Notificaciones.Tipo ");
                    sqlbInsert.AppendLine(",Notificaciones.NUM_OFICIO ");
                    sqlbInsert.AppendLine(",Notificaciones.FechaDePublicacion ");
                    sqlbInsert.AppendLine(",Notificaciones.FhaNotificacionOficioPresuncion ");
                    sqlbInsert.AppendLine(",Notificaciones.FhaAltaDoc ");
                    sqlbInsert.AppendLine(",Notificaciones.URL_doc ");
                    sqlbInsert.AppendLine(",Notificaciones.Origen ");
                    sqlbInsert.AppendLine(",Notificaciones.EstatusInvestigacion ");
                    sqlbInsert.AppendLine(",Notificaciones.UsuarioCambioEstatus ");
                    sqlbInsert.AppendLine(",GETDATE() FechaCambioEstatus ");
                    sqlbInsert.AppendLine(",Notificaciones.FechaValidacionRFC ");
                    // Copies start with the general status and its user set to empty strings. The
                    // per-record status and user are copied from the source row.
                    sqlbInsert.AppendLine(",'' EstatusInvestigacionGeneral ");
                    sqlbInsert.AppendLine(",'' UsuarioCambioEstatusGeneral ");
                    sqlbInsert.AppendLine(", GETDATE() AS FechaCambioEstatusGeneral");
                    sqlbInsert.AppendLine("FROM RFCNotificaciones69B Notificaciones");
                    sqlbInsert.AppendLine("INNER JOIN #Table_NOT69B Prov");
                    sqlbInsert.AppendLine("ON Notificaciones.RFC = Prov.rfc");
                    sqlbInsert.AppendLine();

                    sqlbInsert.AppendLine();

                    // Dropped so that repeated runs on the same session do not see the previous
                    // run's RFCs.
                    sqlbInsert.AppendLine("DROP TABLE #Table_NOT69B");
                }

                // Empty string when the header table is unknown.
                return sqlbInsert.ToString();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT Individual 69B
        /// </summary>
        /// <returns></returns>

        public string GetListaRFNOTIndividual69B()
        {

            // Builds a per-RFC script. It ranks by FechaValidado instead of FhaAltaDoc, keeps RFCs
            // through a LEFT JOIN to providers, and inserts new rows marked Origen '0'.
            DataTable dt = new DataTable();
            StringBuilder sqlbInsert = new StringBuilder();
            try
            {
                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                // Refreshes the shared HeaderTableName field, like the other list builders.
                HeaderTableName = objMaestra.GetHeaderTableName(BookName);

                string HBookRECORDS_A69B_Rel = objMaestra.GetHeaderTableName("RECORDS_A69B_Rel");
                string HBookRECORDS_A69B = objMaestra.GetHeaderTableName("RECORDS_A69B");
                string HBookA69BSTAT = "D61E9258-E01E-4108-86CF-3BA62040B43C";
                string HBookA69B = objMaestra.GetHeaderTableName("RFCNotificaciones69B");


                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    sqlbInsert.AppendLine("IF OBJECT_ID('tempdb..#table_B69') is not null DROP TABLE #table_B69");
                    sqlbInsert.AppendLine("CREATE TABLE #table_B69 (RFC varchar(500) )");
                    sqlbInsert.AppendLine(";WITH Duplicat AS(SELECT Arco.RFC, Arco.Validado, Arco.FechaValidado ");
                    sqlbInsert.AppendLine(", COUNT(*)  AS Contador");
                    // Here ROW_NUMBER orders by FechaValidado descending, and the trailing comma
                    // after the CTE leads into the second CTE, RFC_A69, within the same WITH.
                    sqlbInsert.AppendLine(string.Format(", ROW_NUMBER () OVER(PARTITION BY Arco.RFC ORDER BY FechaValidado DESC ) Nivel FROM [{0}] As Arco ", HBookA69B, Convert.ToInt32(CLS_Enums_Info.ArticleType.DOF69B)));
                    sqlbInsert.AppendLine("GROUP By Arco.RFC, Arco.Validado, Arco.FechaValidado,FhaAltaDoc ), ");
                    sqlbInsert.AppendLine();
                    // RFC_A69 projects the notice fields per RFC, plus a constant EsSegundoA69B of
                    // '0'.
                    sqlbInsert.AppendLine("RFC_A69 As(SELECT ");
                    sqlbInsert.AppendLine("ANot.RFC rfc, ");
                    sqlbInsert.AppendLine("[Tipo], ANot.RazonSocial,");
                    sqlbInsert.AppendLine("NUM_OFICIO, FechaDePublicacion, URL_doc ");
                    sqlbInsert.AppendLine(",'0'AS [EsSegundoA69B]");
                    sqlbInsert.AppendLine("FROM Duplicat As Anot");
                    // A LEFT JOIN, unlike the INNER JOIN in the general scripts, so the join
                    // itself does not drop RFCs missing from CO_PROVEEDORES.
                    sqlbInsert.AppendLine("LEFT JOIN [CO_PROVEEDORES] AS Prov ON Prov.rfc=Anot.rfc");
                    sqlbInsert.AppendLine();

                    sqlbInsert.AppendLine("LEFT JOIN [RECORDS_A69B] As A69B WITH(NOLOCK) ");
                    sqlbInsert.AppendLine("ON Prov.IdEmpresa = A69B.IdEmpresa AND Prov.Id_Prov = A69B.Id_Prov");
                    sqlbInsert.AppendLine("AND Prov.RFC=A69B.RFC");
                    sqlbInsert.AppendLine($"LEFT JOIN [{HBookA69BSTAT}] As A69BStat");
                    sqlbInsert.AppendLine("ON A69BStat.IDESTATUSA69B = A69B.STATUS_A69B");
                    sqlbInsert.AppendLine();

                    sqlbInsert.AppendLine("LEFT JOIN [RFC_SAT] As SAT");
                    sqlbInsert.AppendLine("ON Anot.RFC = SAT.RFC AND Prov.RFC = SAT.RFC");
                    sqlbInsert.AppendLine();


                    // WHERE is followed by a SQL line comment, so the rest of this line, including
                    // the interpolated table name, and the next line are ignored. The effective
                    // predicate begins at the LTRIM(RTRIM(prov.rfc)) line.
                    sqlbInsert.AppendLine($"WHERE --ISNULL(A69BStat.EsVigente,'False') = 'False' AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [{HBookRECORDS_A69B}]");
                    sqlbInsert.AppendLine("--Where Field_5081 = 'D95F5E40-BC26-4D9F-BB0A-5C3BC99542DB')");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("LTRIM(RTRIM(prov.rfc)) ");
                    // This subquery names [RECORDS_A69B] literally rather than the resolved
                    // HBookRECORDS_A69B name used in the general scripts.
                    sqlbInsert.AppendLine($"NOT IN (SELECT rfc FROM [RECORDS_A69B]");
                    sqlbInsert.AppendLine("Where Field_5081 = 'D95F5E40-BC26-4D9F-BB0A-5C3BC99542DB')");

                    sqlbInsert.AppendLine("AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT RFC FROM #table_B69)");
                    sqlbInsert.AppendLine("--AND LTRIM(RTRIM(prov.rfc)) NOT IN (SELECT rfc FROM [" + HeaderTableName + "] WHERE OriginRFC = 1)");
                    sqlbInsert.AppendLine("--AND LTRIM(RTRIM(prov.rfc)) ");
                    sqlbInsert.AppendLine("--NOT IN (SELECT rfc FROM [" + HeaderTableName + "] WHERE OriginRFC = 2) ");

                    sqlbInsert.AppendLine(")");
                    // Materialises the CTE into #RFC_A69, because a CTE can be referenced only by
                    // the single statement that follows it and the result is read twice below.
                    sqlbInsert.AppendLine("SELECT * INTO #RFC_A69 FROM RFC_A69");
                    sqlbInsert.AppendLine();
                    // Nine target columns are matched by nine SELECT values: six copied fields,
                    // the literal Origen '0', and two empty status strings.
                    sqlbInsert.AppendLine("INSERT INTO [" + HeaderTableName + "] (RFC, RazonSocial, ");
                    sqlbInsert.AppendLine("[Tipo] ");
                    sqlbInsert.AppendLine(",NUM_OFICIO ");
                    sqlbInsert.AppendLine(",FechaDePublicacion ");
                    sqlbInsert.AppendLine(",URL_doc ");
                    sqlbInsert.AppendLine(",Origen ");
                    sqlbInsert.AppendLine(",EstatusInvestigacion ");
                    sqlbInsert.AppendLine(",EstatusInvestigacionGeneral ");
                    sqlbInsert.AppendLine(") ");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("SELECT RFC, RazonSocial,");
                    sqlbInsert.AppendLine("[Tipo], NUM_OFICIO, FechaDePublicacion, URL_doc ");
                    sqlbInsert.AppendLine(",'0' Origen");
                    sqlbInsert.AppendLine(",'' ");
                    sqlbInsert.AppendLine(",''");
                    sqlbInsert.AppendLine("From #RFC_A69");
                    sqlbInsert.AppendLine();
                    // Records the inserted RFCs in #table_B69; the table is dropped at the end of
                    // the same script.
                    sqlbInsert.AppendLine("INSERT INTO #table_B69");
                    sqlbInsert.AppendLine("SELECT DISTINCT [RFC] ");
                    sqlbInsert.AppendLine("From #RFC_A69");
                    sqlbInsert.AppendLine();
                    sqlbInsert.AppendLine("DROP TABLE #table_B69");
                    sqlbInsert.AppendLine("DROP TABLE #RFC_A69");
                }

                // Empty string when no header table was resolved.
                return sqlbInsert.ToString();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }




        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT General 69B
        /// </summary>
        /// <param name="Origen">Origen(Gasto o Comprobante)</param>
        /// <param name="Verificar">Verificar(Solo Vigente o Ignoradas)</param>
        /// <param name="Connection"> Conexion Activa a la BD</param>
        /// <returns></returns>

        public DataTable LoadGridNOTGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            try
            {
                // The stored procedure receives TypeSelect as the enum value itself, while Origin
                // is converted to its integer value.
                Hashtable htParams = new Hashtable();
                htParams.Add("TypeSelect", Verificar);
                htParams.Add("Origin", Convert.ToInt32(Origen));
                // The last argument, 9999, is passed to SqlHelper together with the caller's open
                // connection. The connection is not opened or closed here.
                return SqlHelper.GetTableFromStoredProcedure("LOAD69B_RFCSNEW", htParams, Connection, 9999);
            }
            catch (Exception ex)
            {
                // The prefix in the message names a different method, so search for this exact
                // text when tracing errors from this loader.
                throw new Exception(string.Format("Funciones.GetListA69RFC ({0})", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT Total General 69B
        /// </summary>
        /// <param name="Origen">Origen(Gasto o Comprobante)</param>
        /// <param name="Verificar">Verificar(Solo Vigente o Ignoradas)</param>
        /// <param name="Connection"> Conexion Activa a la BD</param>
        /// <returns></returns>

        public DataTable LoadGridNOTGeneralA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            try
            {
                // Same parameters as LoadGridNOTGeneralA69B, sent to a different procedure that
                // returns the total list.
                Hashtable htParams = new Hashtable();
                htParams.Add("TypeSelect", Verificar);
                htParams.Add("Origin", Convert.ToInt32(Origen));
                // Runs on the caller's connection with the same 9999 argument as the general
                // loader.
                return SqlHelper.GetTableFromStoredProcedure("LOAD69B_RFCSKLTotal", htParams, Connection, 9999);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Error en LoadGridNOTGeneralA69BTotal ({0})", ex.Message));
            }
        }

        /// <summary>
        /// Metodo para Generar la lista de RFC_NOT Individual 69B
        /// </summary>
        /// <param name="Origen">Origen(Gasto o Comprobante)</param>
        /// <param name="Verificar">Verificar(Solo Vigente o Ignoradas)</param>
        /// <param name="Connection"> Conexion Activa a la BD</param>
        /// <returns></returns>

        public DataTable LoadGridNOTIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            try
            {
                // Same parameter shape as the general loaders.
                Hashtable htParams = new Hashtable();
                htParams.Add("TypeSelect", Verificar);
                htParams.Add("Origin", Convert.ToInt32(Origen));
                // This loader passes 999 where the other loaders pass 9999.
                return SqlHelper.GetTableFromStoredProcedure("LOAD69B_RFCSINDNEW", htParams, Connection, 999);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Funciones.GetListA69RFC ({0})", ex.Message));
            }
        }

        /// <summary>
        /// Builds a script, substitutes placeholders, and executes it on ConnectionString. The
        /// script comes from CLS_69B.CHK_() when FromCHK is true and from
        /// ProcedureInsertBookNOTA69B otherwise. Nothing is returned; errors from SqlHelper
        /// propagate unwrapped.
        /// </summary>
        public void VerifyDefaultProceduresNOTA69B(bool FromCHK)
        {
            Funciones objBL = new Funciones();
            CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
            // Overwrites the shared HeaderTableName field before it is used as the #TXTHEADERNAME#
            // replacement.
            HeaderTableName = objMaestra.GetHeaderTableName(BookName);

            string HBookRECORDS_A69B_Rel = objMaestra.GetHeaderTableName("RECORDS_A69B_Rel");
            string HBookRECORDS_A69B = objMaestra.GetHeaderTableName("RECORDS_A69B");

            string query = string.Empty;
            if (FromCHK)
                query = CLS_69B.CHK_();
            else
                query = ProcedureInsertBookNOTA69B();

            // Replace is ordinal and replaces every occurrence. An empty table-name lookup
            // therefore leaves an empty bracket name in the script.
            query = query.Replace("#TXTHEADERNAME#", HeaderTableName);
            // #TXTHEADERRECORDS_A69B_Rel# is replaced before #TXTHEADERRECORDS_A69B#. The shorter
            // token is not a prefix of the longer one, because it ends with '#' where the longer
            // one continues, so each replaces only its own occurrences.
            query = query.Replace("#TXTHEADERRECORDS_A69B_Rel#", HBookRECORDS_A69B_Rel);
            query = query.Replace("#TXTHEADERRECORDS_A69B#", HBookRECORDS_A69B);
            // {TabArticle} receives the same fixed table identifier used in the GetLista scripts.
            query = query.Replace("{TabArticle}", "D61E9258-E01E-4108-86CF-3BA62040B43C");
            // {ContDrop} is replaced only when the INSERT_RFC_NOTNEW procedure already exists;
            // otherwise the placeholder text stays in the script as written.
            if (objBL.VerifyIfStoredExists("INSERT_RFC_NOTNEW", ConnectionString))
                query = query.Replace("{ContDrop}", "ContDropp");

            // Executed as one batch with no parameters.
            SqlHelper.ExecuteNonQuery(query, ConnectionString);
        }


        /// <summary>
        /// Metodo para Insertar Libro NOT A69B Cruzado
        /// </summary>
        /// <param name="Origen">Origen (Gasto o Comprobante)</param>

        public DataTable InsertBookNOTA69B(CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {
            try
            {
                // The procedure receives the user name as given and the origin as its integer
                // value.
                Hashtable htParams = new Hashtable();
                htParams.Add("usuario", Usuario);
                htParams.Add("Origin", Convert.ToInt32(Origen));
                // Uses the caller's open connection with the 9999 argument, like the grid loaders.
                return SqlHelper.GetTableFromStoredProcedure("INSERT_RFC_NOTNEW", htParams, Connection, 9999);


            }
            catch (Exception ex)
            {
                // Wraps the error with this method's name as a prefix.
                throw new Exception(string.Format("Funciones.InsertBookNOTA69B ({0})", ex.Message));
            }
        }

        public string ProcedureInsertBookNOTA69B()
        {
            try
            {
                // Reads the general configuration only to find the folder where the column-layout
                // XML is stored.
                CLS_ConfiguracionLNBAL objBAL = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo objInfo = new CLS_ConfiguracionLNInfo();
                objInfo = objBAL.GetGeneralConfigInfo();
                DataSet ds = new DataSet();
                // ReadXml fails if the folder or file is missing. The file must contain a
                // dtColumnsXSQL table with the columns isize, datatype, SColumnName, sTableJoin
                // and fColumnID.
                ds.ReadXml(objInfo.DirDescargaXML + @"\" + XMLName);

                // Four comma lists are built per XML row: strtColumn holds column definitions,
                // strTemporalColumn holds TA.fColumnID for rows joined as "A", strSelectColumn
                // holds the values to insert, and strTemporalWhere holds TA.SColumnName for the
                // insert's column list.
                string strSelectColumn = string.Empty;
                string strColumn = string.Empty;
                string strtColumn = string.Empty;
                string strTemporalColumn = string.Empty;
                string strTemporalWhere = string.Empty;
                foreach (DataRow r in ds.Tables["dtColumnsXSQL"].Rows)
                {
                    string nvarchar = string.Empty;
                    // Size is applied only to NVARCHAR. For example, isize "250" gives
                    // NVARCHAR(250), while "8000" or "MAX" gives NVARCHAR(MAX). A non-numeric size
                    // other than MAX makes Convert.ToInt32 throw.
                    if (!string.IsNullOrEmpty(r["isize"].ToString()) && r["datatype"].ToString().ToUpper() == "NVARCHAR")
                    {
                        if (r["isize"].ToString().ToUpper() == "MAX")
                            nvarchar = "MAX";
                        else if (Convert.ToInt32(r["isize"].ToString()) > 4000)
                            nvarchar = "MAX";
                        else
                            nvarchar = r["isize"].ToString();
                    }
                    // If isize is empty, nvarchar stays empty and the definition becomes
                    // NVARCHAR(), which SQL Server rejects.
                    if (r["datatype"].ToString().ToUpper() == "NVARCHAR")
                        strColumn = "NVARCHAR(" + nvarchar + ")";
                    // NCHAR always becomes NCHAR(10), whatever isize says.
                    if (r["datatype"].ToString().ToUpper() == "NCHAR")
                        strColumn = "NCHAR(10)";
                    if (r["datatype"].ToString().ToUpper() == "INT")
                        strColumn = "INT";
                    if (r["datatype"].ToString().ToUpper() == "DATETIME")
                        strColumn = "DATETIME";
                    // A datatype outside NVARCHAR, NCHAR, INT and DATETIME leaves strColumn empty,
                    // so the column is written with no type.
                    strtColumn = strtColumn + "[" + r["SColumnName"].ToString() + "] " + strColumn + ",";
                    // Only rows whose sTableJoin is exactly "A" (case-sensitive) add to
                    // strTemporalColumn.
                    if (r["sTableJoin"].ToString() == "A")
                        strTemporalColumn = strTemporalColumn + "TA." + r["fColumnID"].ToString() + ",";

                    // A column gets a literal default when it has no source column or comes from
                    // the PROV join. USUARIOCREO never does; it always takes the user parameter
                    // instead.
                    bool defaultValue = (string.IsNullOrEmpty(r["fColumnID"].ToString()) || r["sTableJoin"].ToString() == "PROV")
                        && r["SColumnName"].ToString().ToUpper() != "USUARIOCREO";
                    if (defaultValue)
                    {
                        // Defaults by type: NVARCHAR gets '', NCHAR gets '0', DATETIME gets NULL,
                        // and INT gets NULL except ESTATUSINVESTIGACION, which gets 1.
                        if (r["datatype"].ToString().ToUpper() == "NVARCHAR")
                            strSelectColumn += "'',";
                        if (r["datatype"].ToString().ToUpper() == "NCHAR")
                            strSelectColumn += "'0',";
                        if (r["datatype"].ToString().ToUpper() == "INT")
                        {
                            if (r["SColumnName"].ToString().ToUpper() == "ESTATUSINVESTIGACION")
                                strSelectColumn += "1,";
                            else
                                strSelectColumn += "NULL,";
                        }
                        if (r["datatype"].ToString().ToUpper() == "DATETIME")
                            strSelectColumn += "NULL,";
                    }
                    else if (r["SColumnName"].ToString().ToUpper() == "USUARIOCREO")
                        strSelectColumn += "UPPER(TRIM(@Usuario)),";
                    else
                        strSelectColumn = strSelectColumn + "TA." + r["fColumnID"].ToString() + ",";

                    // Rows with an empty SColumnName still add a value to strSelectColumn but no
                    // name here, so the two lists can differ in length.
                    if (!string.IsNullOrEmpty(r["SColumnName"].ToString()))
                        strTemporalWhere = strTemporalWhere + "TA." + r["SColumnName"].ToString() + ",";
                    // Reset so that a row with an unrecognised datatype does not inherit the
                    // previous row's type.
                    strColumn = string.Empty;
                }

                // Removes the trailing comma and uppercases each list. If a list is empty, Length
                // - 1 is -1 and Substring throws, so the XML must yield at least one entry for
                // each of the four lists. For example, "[RFC] NVARCHAR(13)," becomes "[RFC]
                // NVARCHAR(13)".
                strtColumn = strtColumn.Substring(0, strtColumn.Length - 1).ToUpper();
                strTemporalColumn = strTemporalColumn.Substring(0, strTemporalColumn.Length - 1).ToUpper();
                strTemporalWhere = strTemporalWhere.Substring(0, strTemporalWhere.Length - 1).ToUpper();
                strSelectColumn = strSelectColumn.Substring(0, strSelectColumn.Length - 1).ToUpper();

                // The column-definition list is embedded as an N'' literal in @sTABLA. A quote
                // inside an XML column name would end the literal early.
                StringBuilder sb = new StringBuilder(@"DECLARE @sTABLA VARCHAR(MAX);
				DECLARE @VersionH bigint;DECLARE @VersionA69B bigint;
SET @sTABLA = N'" + strtColumn + "'");
                sb.AppendLine("");

                // Keeps, for each SColumnName of window @HID, only the row with the highest
                // Id_Version, via ROW_NUMBER partitioned by name with Niveles = 1.
                sb.AppendLine("CREATE TABLE #TRIBUTocMPANTERIOR([IdVentana] int, Id_Version int, IdColumna int, SColumnName varchar(MAX))");
                sb.AppendLine("INSERT INTO #TRIBUTocMPANTERIOR SELECT IdVentana,Id_Version,Id_Columna,SColumnName FROM ");
                sb.AppendLine("(SELECT IdVentana,Id_Version,Id_Columna,SColumnName,Row_Number() OVER (PARTITION BY SColumnName ORDER BY Id_version DESC) Niveles FROM HEAD_TABLE AS CO_Company WHERE IdVentana = @HID) AS SUBQ1 WHERE Niveles = 1");
                sb.AppendLine("");

                // Lists the report columns of RECORDS_A69B through ListColReportinBook, joins them
                // to the latest versions, and concatenates "[version]," pairs with FOR XML PATH.
                // The SUBSTRING then strips the final comma.
                sb.AppendLine("DECLARE @TABLAVERSIONAC69BVAPara VARCHAR(250)='RECORDS_A69B';");
                sb.AppendLine("CREATE TABLE #TABLEVERSIONAC69BP(SColumnName VARCHAR(250)) ");
                sb.AppendLine("INSERT INTO #TABLEVERSIONAC69BP EXEC [ListColReportinBook] @TABLAVERSIONAC69BVAPara ");
                sb.AppendLine("DECLARE @COLUMNVERSIONAC69BVAPara VARCHAR(MAX)= ");
                sb.AppendLine("(SELECT '[' + CONVERT(VARCHAR(250),la.Id_Version)+']' + ',' from #TABLEVERSIONAC69BP llc");
                sb.AppendLine("INNER JOIN #TRIBUTocMPANTERIOR la on llc.SColumnName = la.SColumnName  And SubString(la.SColumnName,1,5) = 'Field'");
                sb.AppendLine("FOR XML PATH(''));  DROP TABLE #TABLEVERSIONAC69BP ");
                sb.AppendLine("SET @COLUMNVERSIONAC69BVAPara = SUBSTRING(@COLUMNVERSIONAC69BVAPara,1,LEN(@COLUMNVERSIONAC69BVAPara)-1)");

                // Looks up the header whose table name and version-column list match the values
                // just computed, and stores its id in @HID.
                sb.AppendLine("SELECT @HID = hco.header_id FROM #TRIBUTocMPANTERIOR atr");
                sb.AppendLine("INNER JOIN gLogicDev00.dbo.HEAD_TABLE hco on atr.IdVentana = hco.header_id ");
                sb.AppendLine("AND atr.Id_Version = hco.Id_Version");
                sb.AppendLine("WHERE ");
                sb.AppendLine("HCO.TABLE_NAME = @TABLAVERSIONAC69BVAPara");
                sb.AppendLine("AND HCO.COLUMNS_ID = @COLUMNVERSIONAC69BVAPara;");

                sb.AppendLine("");
                sb.AppendLine("");

                // Same version-list construction, repeated for the notification book. The result
                // is kept in @COLUMNVERSIONAC69BVA for the second filter in the insert below.
                sb.AppendLine("DECLARE @TABLAVERSIONAC69BVA VARCHAR(250)='RFCNotificaciones69B';");
                sb.AppendLine("CREATE TABLE #TABLEVERSIONAC69BV(SColumnName VARCHAR(250)) ");
                sb.AppendLine("INSERT INTO #TABLEVERSIONAC69BV EXEC [ListColReportinBook] @TABLAVERSIONAC69BVA ");
                sb.AppendLine("DECLARE @COLUMNVERSIONAC69BVA VARCHAR(MAX)= ");
                sb.AppendLine("(SELECT '[' + CONVERT(VARCHAR(250),la.Id_Version)+']' + ',' from #TABLEVERSIONAC69BV llc");
                sb.AppendLine("INNER JOIN #TRIBUTocMPANTERIOR la on llc.SColumnName = la.SColumnName  And SubString(la.SColumnName,1,5) = 'Field'");
                sb.AppendLine("FOR XML PATH(''));  DROP TABLE #TABLEVERSIONAC69BV ");
                sb.AppendLine("SET @COLUMNVERSIONAC69BVA = SUBSTRING(@COLUMNVERSIONAC69BVA,1,LEN(@COLUMNVERSIONAC69BVA)-1)");
                sb.AppendLine("DROP TABLE #TRIBUTocMPANTERIOR");

                sb.AppendLine("");

                // TEMPORALA69BREL is a permanent table rebuilt on each run from @sTABLA by
                // GENERATE_TABLE_FROM_STRING, and it is dropped again at the end of the script.
                sb.AppendLine("IF OBJECT_ID('TEMPORALA69BREL') is not null DROP TABLE TEMPORALA69BREL");
                sb.AppendLine(@"DECLARE @X VARCHAR(MAX); SET @X = @sTABLA");
                sb.AppendLine(@"EXEC GENERATE_TABLE_FROM_STRING @X,@HID,'TEMPORALA69BREL'");

                sb.AppendLine("");

                // The insert's column list is strTemporalWhere with the "TA." prefixes removed.
                // #TXTHEADERNAME# is replaced with the physical table name by
                // VerifyDefaultProceduresNOTA69B.
                sb.AppendLine("EXEC('INSERT INTO [#TXTHEADERNAME#]('" + strTemporalWhere.Replace("TA.", string.Empty) + ")");
                // The value list is strSelectColumn followed by the constants 1 and 2 and
                // @VersionA69B, drawn from the records and notification tables joined once per
                // field plus the provider lookup.
                sb.AppendLine("SELECT " + strSelectColumn + ",1,2,@VersionA69B'" + @"
+ ' FROM '+'
(
SELECT 
X.header_id IdEmpresa
,D.Value RFC
,I.Value Tipo
,C.Value NUM_OFICIO
,H.Value FechaDePublicacion
,G.Value FECHA_NOTIFICACION_OFICIO_PRESUNCION
,B.Value FECHA_ALTA_DOC
,F.Value URL_doc
FROM RECORDS_A69B A ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B B ON A.header_id = B.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B C ON A.header_id = C.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B D ON A.header_id = D.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B F ON A.header_id = F.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B G ON A.header_id = G.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B  H ON A.header_id = H.header_id ' +
'INNER JOIN RECORDS_A69B_REL_NOT_69B I ON A.header_id = I.header_id ' +
'INNER JOIN HEAD_TABLE X ON '''+cast(@HID as varchar(50))+''' = X.IdVentana ' +
'INNER JOIN BODY_TABLE Z ON A.header_id = Z.IdCabecero ' +
'AND X.Id_Version = Z.Id_Version ' +
'WHERE 1=1 ' +
'AND X.IdVentana = '+cast(@HID as varchar(50))+' ' +
'AND X.Id_Version = '+cast(@VersionH as varchar(50))+' ' +
'AND X.TABLE_NAME = '''+cast(@TABLAVERSIONAC69BVAPara as varchar(50))+''' ' +
'AND X.COLUMNS_ID = '''+cast(@COLUMNVERSIONAC69BVAPara as varchar(max))+''' ' +
'--AND ISNULL(B.Value, '''') <> '''' ' +
'--AND ISNULL(C.Value, '''') <> '''' ' +
'--AND ISNULL(D.Value, '''') <> '''' ' +
'--AND ISNULL(E.Value, '''') <> '''' ' +
'--AND ISNULL(F.Value, '''') <> '''' ' +
'--AND ISNULL(G.Value, '''') <> '''' ' +
'--AND ISNULL(H.Value, '''') <> '''' ' +
'--AND ISNULL(I.Value, '''') <> '''' ' +
') A ' +

'LEFT JOIN  ' +

'(SELECT ' +
'A.header_id IdEmpresa,A.RFC RFC_PROV ' +
'FROM RECORDS_A69B A ' +
'INNER JOIN RECORDS_A69B_REL B ON A.header_id = B.header_id ' +
'INNER JOIN HEAD_TABLE C ON ''' + @HID +''' = C.IdVentana ' +
'INNER JOIN '+CHAR(39) +
'+ QUOTENAME(ISNULL('TEMPORALA69BREL',''),'''') ++ '
+'TEMP1 ON B.Header_id = TEMP1.Header_id AND A.Header_id = TEMP1.Header_id ' +
'INNER JOIN BODY_TABLE D ON A.header_id = D.IdCabecero ' +
'AND C.Id_Version = D.Id_Version ' +
'WHERE 1=1 ' +
'AND C.IdVentana = ''' + @HID +''' ' +
'AND C.Id_Version = '''+cast(@VersionA69B as varchar(50))+''' ' +
'AND C.TABLE_NAME = '''+cast(@TABLAVERSIONAC69BVA as varchar(50))+''' ' +
'AND C.COLUMNS_ID = '''+cast(@COLUMNVERSIONAC69BVA as varchar(max))+''' ' +
'AND ISNULL(TEMP1.Value,'0') = '+'''' + '{Origin}' + '''' + ' ) B ' +
'ON A.IdEmpresa = B.IdEmpresa ' +
'LEFT JOIN CO_PROVEEDORES C ON B.RFC_PROV = C.rfc'");
                sb.AppendLine(@"EXEC(@Query1)");

                sb.AppendLine("--SP para dejar el historial de las descargas Efolder");
                sb.AppendLine(".'IF OBJECT_ID('+'''TEMP69BNEW'''+' , '+''' U'''+') IS  NULL '");
                sb.AppendLine("+'BEGIN ");
                sb.AppendLine("CREATE TABLE TEMP69BNEW (RFC VARCHAR(250))");
                sb.AppendLine("END;");
                sb.AppendLine("INSERT INTO TEMP69BNEW (RFC)'");
                sb.AppendLine("+'SELECT '");
                sb.AppendLine("+'RFC '");
                sb.AppendLine("+'FROM [RFCNotificaciones69B] '");
                sb.AppendLine(@"EXEC(@Query2)");
                sb.AppendLine(" ");

                sb.AppendLine(".'DECLARE @USUARIO VARCHAR(256);'");
                sb.AppendLine("+'SELECT @USUARIO ='''+@Usuario+''';'");

                sb.AppendLine("+'DECLARE @IdEmpresa INT;'");
                sb.AppendLine("+'DECLARE @Id_Prov VARCHAR(250);'");
                sb.AppendLine("+'DECLARE @RFC VARCHAR(250);'");
                sb.AppendLine("+'DECLARE @RazonSocial VARCHAR(500);'");
                sb.AppendLine("");

                sb.AppendLine("+'DECLARE @EstatusProveedorMelvotec INT;'");
                sb.AppendLine("+'DECLARE @EstatusProovedor INT;'");
                sb.AppendLine("+'DECLARE @NumOperations INT;'");
                sb.AppendLine("+'DECLARE @AutoBloquear BIT;'");
                sb.AppendLine("+'DECLARE @DiasPlazo INT;'");
                sb.AppendLine("");

                sb.AppendLine("+'DECLARE @Rec169b INT;'");
                sb.AppendLine("+'DECLARE @TipoNot CHAR(1);'");
                sb.AppendLine("+'DECLARE @ListaId_Ent INT;'");
                sb.AppendLine("+'DECLARE @CNTEntidades INT;'");
                sb.AppendLine("");

                sb.AppendLine("+'DECLARE @CntOnes INT;'");
                sb.AppendLine("+'DECLARE @Validado CHAR(5);'");
                sb.AppendLine("+'DECLARE @EstatusSAT CHAR(5);'");
                sb.AppendLine("+'DECLARE @NuevoEdo INT;'");
                sb.AppendLine("+'DECLARE @Nuevo VARCHAR(1);'");
                sb.AppendLine("+'DECLARE @CntA69 INT;'");
                sb.AppendLine("+'DECLARE @ErrNum INT;'");
                sb.AppendLine("+'DECLARE @ErrMssg NVARCHAR(MAX);'");
                sb.AppendLine("");

                sb.AppendLine("+'CREATE TABLE #Tabla160 ('");
                sb.AppendLine("+'IdEmpresa INT,'");
                sb.AppendLine("+'Id_Prov VARCHAR(250),'");
                sb.AppendLine("+'RFC VARCHAR(250),'");
                sb.AppendLine("+'RazonSocial VARCHAR(500),'");
                sb.AppendLine("+'EstatusProveedorMelvotec INT,'");
                sb.AppendLine("+'EstatusProovedor INT,'");
                sb.AppendLine("+'NumOperations INT,'");
                sb.AppendLine("+'AutoBloquear BIT,'");
                sb.AppendLine("+'DiasPlazo INT,'");
                sb.AppendLine("+'Rec169b INT,'");
                sb.AppendLine("+'Ent1_** INT );'");
                sb.AppendLine("");

                sb.AppendLine("+'CREATE TABLE #BORRAR_OPERACIONES (RowN INT, IdEmpresa INT, Id_Prov VARCHAR(250), RFC VARCHAR(250), RazonSocial VARCHAR(500));'");
                sb.AppendLine("");

                sb.AppendLine(".'DECLARE @COUNTEROPERACIONES INT ;'");
                sb.AppendLine("+'DECLARE @CONTEO INT;'");
                sb.AppendLine("+'DECLARE @TRANSACION INT;'");
                sb.AppendLine("");

                // The generated text declares a cursor over records with non-empty values and
                // updates the notification status per fetched RFC, using the status value found
                // for @NuevoEdo.
                sb.AppendLine("+'DECLARE cur_NOT69B_1 CURSOR FORWARD_ONLY FOR'");
                sb.AppendLine("+'SELECT X.header_id IdEmpresa,'");
                sb.AppendLine("+'D.Value Id_Prov,'");
                sb.AppendLine("+'E.Value RFC,'");
                sb.AppendLine("+'E.Value RazonSocial'");
                sb.AppendLine("+'FROM RECORDS_A69B A '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B B ON A.header_id = B.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B C ON A.header_id = C.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B D ON A.header_id = D.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B F ON A.header_id = F.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B G ON A.header_id = G.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B H ON A.header_id = H.header_id '");
                sb.AppendLine("+'INNER JOIN RECORDS_A69B_REL_NOT_69B I ON A.header_id = I.header_id ");
                sb.AppendLine("+'INNER JOIN HEAD_TABLE X ON '''+cast(@HID as varchar(50))+''' = X.IdVentana '");
                sb.AppendLine("+'INNER JOIN BODY_TABLE Z ON A.header_id = Z.IdCabecero '");
                sb.AppendLine("+'AND X.Id_Version = Z.Id_Version '");
                sb.AppendLine("+'WHERE 1=1 '");
                sb.AppendLine("+'AND X.IdVentana = '''+cast(@HID as varchar(50))+''' '");
                sb.AppendLine("+'AND X.Id_Version = '''+cast(@VersionH as varchar(50))+''' '");
                sb.AppendLine("+'AND X.TABLE_NAME = '''+cast(@TABLAVERSIONAC69BVAPara as varchar(50))+'''  '");
                sb.AppendLine("+'AND X.COLUMNS_ID = '''+cast(@COLUMNVERSIONAC69BVAPara as varchar(max))+'''  '");
                sb.AppendLine("+'AND ISNULL(B.Value,'''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(C.Value,'''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(D.Value,'''')  <> '''' '");
                sb.AppendLine("+'AND ISNULL(E.Value, '''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(F.Value, '''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(G.Value, '''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(H.Value, '''') <> '''' '");
                sb.AppendLine("+'AND ISNULL(I.Value, '''') <> '''' ';");
                sb.AppendLine("");

                sb.AppendLine("+'SELECT @TRANSACION= 0;'");
                sb.AppendLine("+'SET NOCOUNT ON;'");
                sb.AppendLine("+'SELECT @NuevoEdo = 39;'+''");
                sb.AppendLine("+'--FORMATEO DE LOS NOT EN A69B LEIDOS EN DOF'+''");
                sb.AppendLine("+'SELECT @Nuevo = to_nvar.StatusA69B FROM RFCNotificaciones69B to_nvar'");
                sb.AppendLine("+'WHERE to_nvar.IDESTATUSA69B = @NuevoEdo;'");
                sb.AppendLine("");

                // Uppercases and trims every stored value of the matching relation rows before
                // they are compared by RFC.
                sb.AppendLine("+'UPDATE RECORDS_A69B_REL_NOT_69B '");
                sb.AppendLine("+'SET Value = LTRIM(RTRIM(UPPER(Value))) '");
                sb.AppendLine("+'FROM RECORDS_A69B_REL_NOT_69B a '");
                sb.AppendLine("+'INNER JOIN BODY_TABLE B ON a.Header_id = B.IdCabecero '");
                sb.AppendLine("+'INNER JOIN HEAD_TABLE C ON B.Id_version = C.Id_Version '");
                sb.AppendLine("+'WHERE C.TABLE_NAME = '''+cast(@TABLAVERSIONAC69BVAPara as varchar(50))+''' '");
                sb.AppendLine("+'AND C.COLUMNS_ID = '''+cast(@COLUMNVERSIONAC69BVAPara as varchar(max) )+''' '");
                sb.AppendLine("");
                sb.AppendLine("+'CREATE CLUSTERED INDEX cx_key ON RECORDS_A69B_REL_NOT_69B (RowId)'");
                sb.AppendLine(".'SELECT DISTINCT (Value) tipo1 INTO #Tipo FROM RECORDS_A69B_REL_NOT_69B Vags '");
                sb.AppendLine("+'WHERE SUBSTRING(Vags.Field_4988,1,5) = ''Field'''+'");
                sb.AppendLine("");
                sb.AppendLine(".'OPEN cur_NOT69B_1; '");
                sb.AppendLine("+'FETCH FROM cur_NOT69B_1 INTO @IdEmpresa,@Id_Prov,@RFC,@RazonSocial; '");
                sb.AppendLine("+'WHILE @@FETCH_STATUS = 0 '");
                sb.AppendLine("+'BEGIN'");
                sb.AppendLine("+'SELECT DISTINCT(D.Value) FROM RECORDS_A69B A '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B B ON A.header_id = B.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B C ON A.header_id = C.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B D ON A.header_id = D.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B F ON A.header_id = F.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B G ON A.header_id = G.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B H ON A.header_id = H.header_id '");
                sb.AppendLine("+'	INNER JOIN RECORDS_A69B_REL_NOT_69B I ON A.header_id = I.header_id'");
                sb.AppendLine("+'	INNER JOIN HEAD_TABLE X ON '''+cast(@HID as varchar(50))+''' = X.IdVentana '");
                sb.AppendLine("+' 	INNER JOIN BODY_TABLE Z ON A.header_id = Z.IdCabecero '");
                sb.AppendLine("+' 	AND X.Id_Version = Z.Id_Version '");
                sb.AppendLine("+' WHERE 1=1 '");
                sb.AppendLine("+' 	AND X.IdVentana = '''+cast(@HID as varchar(50))+''' '");
                sb.AppendLine("+' 	AND X.Id_Version = '''+cast(@VersionH as varchar(50))+'''  '");
                sb.AppendLine("+' 	AND X.TABLE_NAME ='''+cast(@TABLAVERSIONAC69BVAPara as varchar(50))+''' '");
                sb.AppendLine("+' 	AND X.COLUMNS_ID = '''+cast(@COLUMNVERSIONAC69BVAPara as varchar(max))+''' '");
                sb.AppendLine("+' 	AND ISNULL(B.Value, '''') <> '''' '");
                sb.AppendLine("+' 	AND ISNULL(C.Value, '''') <> '''' '");
                sb.AppendLine("+' 	AND ISNULL(D.Value, '''') <> '''' '");
                sb.AppendLine("+' 	AND ISNULL(E.Value, '''') <> '''' '");
                sb.AppendLine("+'	AND ISNULL(F.Value, '''') <> '''' '");
                sb.AppendLine("+'	AND ISNULL(G.Value, '''') <> '''' '");
                sb.AppendLine("+'	AND ISNULL(H.Value, '''') <> '''' ");
                sb.AppendLine("+'	AND ISNULL(I.Value, '''') <> '''' '");
                sb.AppendLine("+'	AND D.Value = '''+@ID_PROV+''' '");

                sb.AppendLine("+'SELECT @EstatusSAT = MAX(RFC_EstatusSAT) FROM [RFC_SAT]  '");
                sb.AppendLine("+'WHERE RFC = '+CHAR(39)+ ''''+@RFC+'''' ++'; '");
                sb.AppendLine("+'SELECT @EstatusSAT = ISNULL(@EstatusSAT,''NO'');  '");
                sb.AppendLine("");
                sb.AppendLine("+'--EXEC [MINETRA_NOTIFICA69B_POS] @Usuario,@IdEmpresa,@Id_Prov,@RFC,@RazonSocial,@TipoNot,@ListaId_Ent,@AutoBloquear '");
                // For each fetched RFC, sets EstatusInvestigacion, the changing user and the
                // current time on the notification rows whose RFC matches a record.
                sb.AppendLine("+' UPDATE RFCNotificaciones69B '");
                sb.AppendLine("+' SET EstatusInvestigacion = @Nuevo '");
                sb.AppendLine("+' , UsuarioCambioEstatus = @Usuario  '");
                sb.AppendLine("+' , FechaCambioEstatus = GETDATE() '");
                sb.AppendLine("+' FROM RFCNotificaciones69B U'");
                sb.AppendLine("+' INNER JOIN [RECORDS_A69B] V ON U.RFC = V.RFC'");
                sb.AppendLine("+' WHERE ISNULL(V.RFC,'''') = '''+@RFC+'''; '");
                sb.AppendLine("+' '");
                sb.AppendLine("+'FETCH FROM cur_NOT69B_1 INTO @IdEmpresa,@Id_Prov,@RFC,@RazonSocial; '");
                sb.AppendLine("+'END; '");
                sb.AppendLine("+'--EXEC SP_SELECT_MINETRA_OPERACIONES_POS @Usuario,@IdEmpresa,@Id_Prov '");
                sb.AppendLine("+'--SELECT * FROM #BORRAR_OPERACIONES'");
                // Collects RFCs of Rec_69B with ID_TABLA = 4 that are absent from TEMP69BNEW, the
                // RFC list built earlier in the script.
                sb.AppendLine("+'SELECT * INTO #COUNT_NODOF FROM(SELECT Distinct RFC FROM Rec_69B WHERE ID_TABLA = 4 '");
                sb.AppendLine("+'AND RFC NOT IN(SELECT RFC FROM TEMP69BNEW WITH(NOLOCK)))AS TEMP '");
                sb.AppendLine("+'SELECT A.Value RFC'" + @"
+' ,B.Value RazonSocial'+' INTO #COUNT_NODOF2 FROM '+'#COUNT_NODOF'+' A WITH(NOLOCK)'
+' INNER JOIN RECORDS_A69B_REL_NOT_69B B WITH(NOLOCK) ON A.RFC = B.Value'
+' INNER JOIN BODY_TABLE C WITH(NOLOCK) ON B.Header_id = C.IdCabecero'
+' WHERE Field_4988 = ''Field_4988'' SELECT RFC,RazonSocial'
+' FROM '+
'''+{ContDrop}+''+Alter'+' TABLE #COUNT_NODOF2 DROP COLUMN RFC2'
+' SELECT RFC'
+' FROM '+'#COUNT_NODOF2'+' WITH(NOLOCK)'+''");
                sb.AppendLine("");

                sb.AppendLine(".'SELECT *'");
                sb.AppendLine("+',''' + '{Origin}' + '''' + ',6'" + @"
+' FROM '+CHAR(39)+'+'+'['+'#Table_69B' +']'+ '+'+CHAR(39)+'
INSERT INTO TRAZA_REVISION_NOTY_EST(IdEmpresa,Id_Prov,RFC,RazonSocial,UsuarioCambioEstatus,FechaCambioEstatus,EstatusInvestigacion'
' , OrigenPeticion , QuienPidio '
' , FechaPeticion '
' , VecesAgregado )'
' SELECT IdEmpresa,Id_Prov,RFC,RazonSocial,UsuarioCambioEstatus,FechaCambioEstatus'
' , EstatusInvestigacion'
' , ''NordeZa (SQL)'' OrigenPeticion'
',UsuarioCambioEstatus QuienPidio'
' , CONVERT(CHAR(10), GETDATE(), 126) FechaPeticion'
' , ''There is no record'' VecesAgregado'
' FROM #Table_69B'");
                sb.AppendLine(".');");
                #region ExecuteAndDrop
                // Closing statements drop a fixed set of columns from the header table through
                // dynamic ALTER TABLE, then remove TEMP69BNEW and TEMPORALA69BREL if they exist.
                sb.AppendLine("EXEC('ALTER TABLE [#TXTHEADERNAME#] DROP COLUMN FhaCreacion,UsuarioCreo,BaseImp,Validado,FechaValidado,OrigenRFC,EstatusInvestigacion,FechaCambioEstatus,UsuarioCambioEstatus,QuienInactivo,FechaInactivo,MotivoInactivar,StopOk,FhaImportacion,NoRegImportacion,CalificacionRFC,TipoEmpresaDoF,FechaValidacionRFC,UsuarioValidoRFC,CveUnica')");
                sb.AppendLine("EXEC('ALTER table [#TXTHEADERNAME#] drop column FhaImportacion,Anexo1A,Anexo1B,FhaRegAsig,FechaCambioEstatus,ContrlStat,NoRegImportacion')");
                sb.AppendLine("IF OBJECT_ID('TEMP69BNEW') IS NOT NULL");
                sb.AppendLine("DROP TABLE TEMP69BNEW");
                sb.AppendLine("IF OBJECT_ID('TEMPORALA69BREL') is not null DROP TABLE TEMPORALA69BREL");
                #endregion
                // Returns the text only; VerifyDefaultProceduresNOTA69B substitutes the
                // placeholders and executes it.
                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #endregion GeneralMethods

        #region OperationMethods

        /// <summary>
        /// Sets the per-record investigation status for the given header ids and stamps the current
        /// login and the server time. It returns -1 when the table name cannot be resolved;
        /// otherwise it returns SqlHelper.ExecuteScalar's result through Convert.ToInt32.
        /// </summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo objInfo = new CLS_EstatusInvestigacionInfo();

                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                // Resolved into a local variable, so this method does not change the shared
                // HeaderTableName field.
                string headerTable = objMaestra.GetHeaderTableName(BookName);
                if (!string.IsNullOrEmpty(headerTable))
                {
                    // Single quotes are doubled for the SQL literal, and null becomes an empty
                    // string; for example, O'Neil becomes O''Neil.
                    string estatusSql = (Estatus ?? string.Empty).Replace("'", "''");
                    // The login comes from the static gUsuario imported from GLOBAL and is escaped
                    // the same way as the status.
                    string loginSql = (gUsuario.Login ?? string.Empty).Replace("'", "''");
                    // Produces a comma list of canonical integers, for example "1, '2',,3" becomes
                    // "1,2,3". An empty input yields an empty string, which leaves IN () with
                    // nothing inside.
                    string idsSql = BuildIdList(ListaID);
                    return Convert.ToInt32(SqlHelper.ExecuteScalar(String.Format("UPDATE [{0}] SET EstatusInvestigacion='{1}',UsuarioCambioEstatus='{2}',FechaCambioEstatus=GETDATE() WHERE header_id IN ({3})", headerTable, estatusSql, loginSql, idsSql), ConnectionString));

                }
                return -1;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the distinct document URLs published within the last 45 days. An empty DataTable
        /// is returned when the table name cannot be resolved.
        /// </summary>
        public DataTable GetListURL()
        {
            try
            {
                DataTable listtable = new DataTable();
                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                string headerTable = objMaestra.GetHeaderTableName(BookName);
                if (!string.IsNullOrEmpty(headerTable))
                {
                    // FechaDePublicacion is converted as style 103 (dd/mm/yyyy). Both sides are
                    // then formatted as yyyyMMdd text, so string comparison matches date order. A
                    // value that does not parse under style 103 makes the query fail.
                    listtable = SqlHelper.ExecuteDatatable("SELECT DISTINCT(Url_Doc) Url_Doc FROM [" + headerTable + "] WITH(NOLOCK) Where FORMAT(CONVERT(DateTime,FechaDePublicacion, 103), 'yyyyMMdd')  >= FORMAT(CONVERT(DateTime,GETDATE()-45,103), 'yyyyMMdd') ORDER BY Url_Doc ASC", ConnectionString);
                }
                return listtable;
            }
            catch (Exception ex)
            {

                throw new Exception("Funciones.GetListURL: " + ex.Message);
            }
        }

        public DataTable GetListURLNASA()
        {
            try
            {
                DataTable listtable = new DataTable();
                ValidacionWebService validWsr = new ValidacionWebService();
                validWsr.Timeout = -1;
                // Returns the download history straight from the web service call; the local table
                // above is not used.
                return validWsr.GetNOTDownloadHistory();

            }
            catch (Exception ex)
            {

                // Only the message is kept, prefixed with a label that names another class.
                throw new Exception("Funciones.GetListURLNASA: " + ex.Message);
            }
        }


        /// <summary>
        /// Like CambiarEstatusInvestigacion, but it matches rows by RFC and writes the general
        /// status fields, so every row sharing an RFC is updated. It returns -1 when no table name
        /// is resolved.
        /// </summary>
        public int CambiarEstatusInvestigacionNOTGeneral(string ListaRfcs, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo objInfo = new CLS_EstatusInvestigacionInfo();

                CLS_MAESTRA objMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                string headerTable = objMaestra.GetHeaderTableName(BookName);
                if (!string.IsNullOrEmpty(headerTable))
                {
                    // Quote doubling and null handling are the same as in
                    // CambiarEstatusInvestigacion.
                    string estatusSql = (Estatus ?? string.Empty).Replace("'", "''");
                    string loginSql = (gUsuario.Login ?? string.Empty).Replace("'", "''");
                    // The RFC list is rebuilt as quoted SQL literals by BuildRfcList before it is
                    // placed in the IN clause.
                    string rfcsSql = BuildRfcList(ListaRfcs);
                    return Convert.ToInt32(SqlHelper.ExecuteScalar("UPDATE [" + headerTable + "] SET EstatusInvestigacionGeneral='" + estatusSql + "',UsuarioCambioEstatusGeneral='" + loginSql + "',FechaCambioEstatusGeneral=GETDATE() WHERE RFC IN (" + rfcsSql + ")", ConnectionString));

                }
                return -1;
            }
            catch (Exception ex)
            {
                throw new Exception("Error en CambiarEstatusInvestigacionNOTGeneral." + ex.Message);
            }
        }

        /// <summary>
        /// Splits on commas, trims spaces and single quotes from each item, and parses each item as
        /// a long with the invariant culture. For example, "007" becomes "7" and "+5" becomes "5".
        /// A non-numeric item throws FormatException, and a value outside the long range throws
        /// OverflowException.
        /// </summary>
        private static string BuildIdList(string lista)
        {
            return string.Join(",", (lista ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim().Trim('\'').Trim())
                .Where(s => s.Length > 0)
                .Select(s => long.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Splits on commas and trims each item. An item already wrapped in single quotes is
        /// unwrapped and its doubled quotes restored; then every quote is doubled and the item
        /// re-wrapped. For example, "'AB''C', XYZ" becomes "'AB''C','XYZ'". A comma inside a value
        /// always splits it.
        /// </summary>
        private static string BuildRfcList(string lista)
        {
            return string.Join(",", (lista ?? string.Empty)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .Where(s => s.Length > 0)
                .Select(s =>
                {
                    if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                        s = s.Substring(1, s.Length - 2).Replace("''", "'");
                    return "'" + s.Replace("'", "''") + "'";
                }));
        }

        /// <summary>
        /// Returns a one-statement script that only drops TEMPORALA69BREL when it exists; it does
        /// not create anything.
        /// </summary>
        public string CreateTableTMPNotificaciones()
        {
            DataTable dt = new DataTable();
            StringBuilder sqlbInsert = new StringBuilder();
            try
            {

                sqlbInsert.AppendLine("IF OBJECT_ID('TEMPORALA69BREL') is not null DROP TABLE TEMPORALA69BREL");

                return sqlbInsert.ToString();

            }
            catch (Exception ex)
            {


                throw new Exception(ex.Message);
            }

        }

        public void ExecuteProcedureTMP(string procedureName, SqlConnection Connection)
        {
            try
            {
                // The given text is executed through ExecuteScalar on the caller's connection with
                // null parameters, and any result is discarded.
                SqlHelper.ExecuteScalar(procedureName, Connection, null);
            }
            catch (Exception ex)
            {

                // Errors are rethrown with the "Error en CHK." prefix, which identifies this path
                // in logs.
                throw new Exception(string.Format("Error en CHK. {0}", ex.Message));
            }


        }

        public DataTable NEWRFC_NOT(CLS_Enums_Info.OriginType Origin)
        {
            try
            {
                // This instance has no connection string and its lookup result is not stored. The
                // query below uses the HeaderTableName field, which must already hold the resolved
                // name.
                CLS_MAESTRA objMaestra = new CLS_MAESTRA();
                objMaestra.GetHeaderTableName(BookName);
                string strOrigin = string.Empty;
                if (Origin != CLS_Enums_Info.OriginType.Todos)
                    strOrigin = string.Format(" WHERE OriginRFC = {0}", Convert.ToInt32(Origin));

                // Reads with NOLOCK, so the result can include rows from uncommitted transactions.
                return SqlHelper.ExecuteDatatable("SELECT * FROM [" + HeaderTableName + "] WITH (NOLOCK) " + strOrigin + "", ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion OperationMethods

        #endregion Methods

    }
}
