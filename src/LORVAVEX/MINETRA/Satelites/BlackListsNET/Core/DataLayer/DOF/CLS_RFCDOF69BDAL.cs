/*
 * Reads and writes rows of the table that CLS_MAESTRA resolves for the RFCDOF69B book, and builds
 * T-SQL text for the general and individual RFC lists and for a loading procedure. The resolved
 * name is kept in HeaderTableName. The constructor sets it, and the two list builders and
 * VerifyDefaultProceduresDOFA69B reassign it, while CreateTableTMP_DOF and NEWRFC_DOF use whatever
 * value it already holds. ProcedureInsertBookDOFA69B generates a procedure that loads an XML file
 * into a staging table and inserts or updates header rows from it. VerifyDefaultProceduresDOFA69B
 * fills that script's table placeholders and runs it, which must happen before InsertBookDOFA69B
 * calls the procedure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BL = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using DB = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using CoBusinessLogic = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;

using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;

using System.Data;
using System.Data.SqlClient;
using System.Text;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;


namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF
{
    /// <summary>
    /// Clase que contiene los métodos para la persistencia de la Información de RFCDOF69B
    /// </summary>
    public class CLS_RFCDOF69BDAL
    {
        #region BASE LIMS
        /// <summary>
        /// Resolver created in the constructor only when a system connection string exists;
        /// otherwise it stays null. Every other method that needs table names builds its own local
        /// CLS_MAESTRA from the current ConnectionString instead of reusing this one.
        /// </summary>
        private CLS_MAESTRA m_MAESTRA;

        /// <summary>
        /// Book key passed to CLS_MAESTRA.GetHeaderTableName and to Functions.InsertinBook and
        /// UpdateinBook. The physical header table name is never written into this class, so every
        /// query here depends on this key resolving to a non-empty name.
        /// </summary>
        public const string BookName = "RFCDOF69B";
        /// <summary>
        /// File name joined directly to DirDescargaXML inside the OPENROWSET BULK path of the
        /// generated procedure. OPENROWSET BULK opens the file from the SQL Server machine, so that
        /// folder must be reachable from the server, not only from the client. The column list read
        /// on the client comes from a different file, DOF69B.xml, in the same folder.
        /// </summary>
        public const string XMLName = "DOF_A69B_Local.xml";
        /// <summary>
        /// Temp table name used by CreateTableTMP_DOF. The generated loading procedure writes the
        /// same name as a literal rather than through this constant, so changing the constant alone
        /// puts the two out of step.
        /// </summary>
        public const string TableTMPDOF = "#RESULT_I_DOF69B";
        /// <summary>
        /// Empty until a book lookup succeeds. GetEntityObject, Insert, Update and the two list
        /// builders check it before doing anything. Delete, CreateTableTMP_DOF and NEWRFC_DOF use
        /// it as it stands. Three methods overwrite it with a fresh lookup as a side effect.
        /// </summary>
        public string HeaderTableName = String.Empty;
        #endregion
        /// <summary>
        /// Backing store for ConnectionString; null until the constructor or a caller assigns it.
        /// </summary>
        private string connString;       

        /// <summary>
        /// Takes the connection string from CONFIG.SystemConnectionString and resolves
        /// HeaderTableName once. With an empty setting nothing is assigned: ConnectionString stays
        /// null and HeaderTableName stays empty. GetEntityObject then returns null, and Insert and
        /// Update return 0, until a caller sets ConnectionString and a method that re-resolves the
        /// name runs.
        /// </summary>
        public CLS_RFCDOF69BDAL()
        {
            if (!String.IsNullOrEmpty(CONFIG.SystemConnectionString))
            {
                this.ConnectionString = CONFIG.SystemConnectionString;
                // The resolver gets the same connection string, so the name lookup runs against
                // the same database that the later queries use.
                this.m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };
                // GetHeaderTableName maps the BookName key to the physical table. If it returns an
                // empty string, the instance stays in the no-table state where the guarded methods
                // quietly do nothing.
                this.HeaderTableName = this.m_MAESTRA.GetHeaderTableName(BookName);
            }
        }

        /// <summary>
        /// Plain accessor with no side effects. Assigning a new value neither updates m_MAESTRA nor
        /// re-resolves HeaderTableName, so the table name still comes from the database used at
        /// construction until a list builder or VerifyDefaultProceduresDOFA69B refreshes it.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return this.connString;
            }
            set
            {
                this.connString = value;
            }
        }

        /// <summary>
        /// Obtener un EntityObject con los datos consulta
        /// </summary>
        /// <param name="Id">Clave primaria de la tabla EN_RFCDOF69B</param>
        public BL.DOF.CLS_RFCDOF69BInfo GetEntityObject(int Id)
        {
            // Without a resolved table the method skips the query and returns null, which is the
            // same result as an Id that matches no row.
            if (!string.IsNullOrEmpty(this.HeaderTableName))
            {
                // Id is an int, so string.Format renders it as plain digits in the WHERE clause.
                // The column list must match the names BuildEntityObject reads. A column dropped
                // here makes the DataRow indexer throw ArgumentException there.
                DataTable dt = SqlHelper.ExecuteDatatable(string.Format(@"SELECT RFC_ID, RFC, RazonSocial, Tipo, NUM_OFICIO, FechaDePublicacion, FhaNotificacionOficioPresuncion, FhaAltaDoc, URL_doc, Origen, 
                                                                      EstatusInvestigacion, UsuarioCambioEstatus, FechaValidacionRFC, EstatusInvestigacionGeneral, UsuarioCambioEstatusGeneral
                                                                      FROM {0} WHERE RFC_ID = {1}", this.HeaderTableName, Id), this.ConnectionString);

                // A null table or zero rows falls through to null. Only the first row is mapped,
                // and any further rows with the same RFC_ID are ignored.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return BuildEntityObject(dt.Rows[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Genera el Entity
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>Entity</returns>
        private BL.DOF.CLS_RFCDOF69BInfo BuildEntityObject(DataRow dr)
        {
            // Copies one DataRow into a new CLS_RFCDOF69BInfo, column by column. The row must
            // carry all fifteen columns selected by GetEntityObject, because each one is read by
            // name whether or not it holds a value.
            if (dr != null)
            {
                BL.DOF.CLS_RFCDOF69BInfo info = new BL.DOF.CLS_RFCDOF69BInfo();
                // Each column is tested against DBNull first. Without the test, Convert.ToInt32
                // and Convert.ToDateTime would throw InvalidCastException on a NULL, and the
                // string properties would receive the empty text of DBNull. With it, a NULL leaves
                // the property at its default.
                if (dr["RFC_ID"] != System.DBNull.Value)
                    info.Id = Convert.ToInt32(dr["RFC_ID"]);

                if (dr["RFC"] != System.DBNull.Value)
                    info.RFC = dr["RFC"].ToString();

                if (dr["RazonSocial"] != System.DBNull.Value)
                    info.RazonSocial = dr["RazonSocial"].ToString();

                if (dr["Tipo"] != System.DBNull.Value)
                    info.Tipo = dr["Tipo"].ToString();

                if (dr["NUM_OFICIO"] != System.DBNull.Value)
                    info.NUM_OFICIO = dr["NUM_OFICIO"].ToString();

                // The publication and notification dates are copied as text, unlike FhaAltaDoc and
                // FechaValidacionRFC, which go through Convert.ToDateTime.
                if (dr["FechaDePublicacion"] != System.DBNull.Value)
                    info.FechaDePublicacion = dr["FechaDePublicacion"].ToString();

                if (dr["FhaNotificacionOficioPresuncion"] != System.DBNull.Value)
                    info.FhaNotificacionOficioPresuncion = dr["FhaNotificacionOficioPresuncion"].ToString();

                // Convert.ToDateTime passes a DateTime value through unchanged. If the column ever
                // held text, the text is parsed with the current culture, and text that is not a
                // date throws FormatException here.
                if (dr["FhaAltaDoc"] != System.DBNull.Value)
                    info.FhaAltaDoc = Convert.ToDateTime(dr["FhaAltaDoc"]);

                if (dr["URL_doc"] != System.DBNull.Value)
                    info.URL_doc = dr["URL_doc"].ToString();

                if (dr["Origen"] != System.DBNull.Value)
                    info.Origen = dr["Origen"].ToString();

                if (dr["EstatusInvestigacion"] != System.DBNull.Value)
                    info.EstatusInvestigacion = dr["EstatusInvestigacion"].ToString();

                if (dr["UsuarioCambioEstatus"] != System.DBNull.Value)
                    info.UsuarioCambioEstatus = dr["UsuarioCambioEstatus"].ToString();

                if (dr["FechaValidacionRFC"] != System.DBNull.Value)
                    info.FechaValidacionRFC = Convert.ToDateTime(dr["FechaValidacionRFC"]);

                if (dr["EstatusInvestigacionGeneral"] != System.DBNull.Value)
                    info.EstatusInvestigacionGeneral = dr["EstatusInvestigacionGeneral"].ToString();

                if (dr["UsuarioCambioEstatusGeneral"] != System.DBNull.Value)
                    info.UsuarioCambioEstatusGeneral = dr["UsuarioCambioEstatusGeneral"].ToString();

                return info;
            }
            else
            {
                // A null row is rejected with an exception instead of a null result.
                // GetEntityObject never reaches this branch, because it only passes a row it
                // found.
                throw new ArgumentNullException("El objeto está vacío");
            }
        }

        /// <summary>
        /// Inserta un registro en la tabla EN_RFCDOF69B 
        /// </summary>
        /// <param name="RFCDOF69B"></param>
        public int Insert(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.DOF.CLS_RFCDOF69BInfo RFCDOF69B)
        {
            // Builds one CLS_FieldValues per column, fourteen in all, and hands the list with
            // BookName to Functions.InsertinBook, returning its result. RFC_ID is not in the list,
            // so the caller's Id value is not sent. A null entity or an unresolved table returns 0
            // without touching the database.
            try
            {
                if (RFCDOF69B != null)
                {
                    List<CLS_FieldValues> Fields = new List<CLS_FieldValues>();
                    Fields.Add(new CLS_FieldValues("RFC", RFCDOF69B.RFC, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("RazonSocial", RFCDOF69B.RazonSocial, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("Tipo", RFCDOF69B.Tipo, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("NUM_OFICIO", RFCDOF69B.NUM_OFICIO, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FechaDePublicacion", RFCDOF69B.FechaDePublicacion, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FhaNotificacionOficioPresuncion", RFCDOF69B.FhaNotificacionOficioPresuncion, ModEnums.FieldType.TEXTO));
                    // Dates are sent as ToString() text tagged FECHA, so for a date value their
                    // format follows the current thread culture. Trim only removes surrounding
                    // blanks.
                    Fields.Add(new CLS_FieldValues("FhaAltaDoc", RFCDOF69B.FhaAltaDoc.ToString().Trim(), ModEnums.FieldType.FECHA));
                    Fields.Add(new CLS_FieldValues("URL_doc", RFCDOF69B.URL_doc, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("Origen", RFCDOF69B.Origen, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("EstatusInvestigacion", RFCDOF69B.EstatusInvestigacion, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("UsuarioCambioEstatus", RFCDOF69B.UsuarioCambioEstatus, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FechaValidacionRFC", RFCDOF69B.FechaValidacionRFC.ToString().Trim(), ModEnums.FieldType.FECHA));
                    Fields.Add(new CLS_FieldValues("EstatusInvestigacionGeneral", RFCDOF69B.EstatusInvestigacionGeneral, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("UsuarioCambioEstatusGeneral", RFCDOF69B.UsuarioCambioEstatusGeneral, ModEnums.FieldType.TEXTO));
                    
                    if (!String.IsNullOrEmpty(this.HeaderTableName))
                    {
                        // The name check is the only gate here. InsertinBook receives the book
                        // key, not HeaderTableName.
                        return Functions.InsertinBook(BookName, Fields, null, ConnectionString);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // Rethrowing as a new Exception keeps only the message. Callers lose the caught
                // exception's type, stack trace and inner exception, so they cannot catch
                // SqlException or FormatException specifically.
                throw new Exception(ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Actualiza un registro en la Tabla EN_RFCDOF69B
        /// </summary>
        /// <param name="RFCDOF69B"></param>
        public int Update(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.DOF.CLS_RFCDOF69BInfo RFCDOF69B)
        {
            // Sends the same fourteen fields as Insert to Functions.UpdateinBook, with
            // RFCDOF69B.Id selecting the row. Id itself is not sent as a field value. A null
            // entity or an unresolved table returns 0.
            try
            {
                if (RFCDOF69B != null)
                {
                    List<CLS_FieldValues> Fields = new List<CLS_FieldValues>();
                    
                  	// Field names, order and FieldType tags mirror Insert. A column added here
                  	// also belongs in Insert, in the SELECT of GetEntityObject and in
                  	// BuildEntityObject, so that writes and reads stay symmetric.
                  	Fields.Add(new CLS_FieldValues("RFC", RFCDOF69B.RFC, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("RazonSocial", RFCDOF69B.RazonSocial, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("Tipo", RFCDOF69B.Tipo, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("NUM_OFICIO", RFCDOF69B.NUM_OFICIO, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FechaDePublicacion", RFCDOF69B.FechaDePublicacion, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FhaNotificacionOficioPresuncion", RFCDOF69B.FhaNotificacionOficioPresuncion, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FhaAltaDoc", RFCDOF69B.FhaAltaDoc.ToString().Trim(), ModEnums.FieldType.FECHA));
                    Fields.Add(new CLS_FieldValues("URL_doc", RFCDOF69B.URL_doc, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("Origen", RFCDOF69B.Origen, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("EstatusInvestigacion", RFCDOF69B.EstatusInvestigacion, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("UsuarioCambioEstatus", RFCDOF69B.UsuarioCambioEstatus, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("FechaValidacionRFC", RFCDOF69B.FechaValidacionRFC.ToString().Trim(), ModEnums.FieldType.FECHA));
                    Fields.Add(new CLS_FieldValues("EstatusInvestigacionGeneral", RFCDOF69B.EstatusInvestigacionGeneral, ModEnums.FieldType.TEXTO));
                    Fields.Add(new CLS_FieldValues("UsuarioCambioEstatusGeneral", RFCDOF69B.UsuarioCambioEstatusGeneral, ModEnums.FieldType.TEXTO));
                    
                    if (!String.IsNullOrEmpty(this.HeaderTableName))
                    {
                        return Functions.UpdateinBook(BookName, Fields, null, RFCDOF69B.Id, ConnectionString);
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
        /// Elimina un registro de lá tabla EN_RFCDOF69B
        /// </summary>
        /// <param name="Id"></param>
        public int Delete(int Id)
        {
            // Removes the rows whose RFC_ID equals Id and returns the SqlHelper.ExecuteNonQuery
            // result converted to int. Unlike Insert and Update, it does not check HeaderTableName
            // first.
            return Convert.ToInt32(SqlHelper.ExecuteNonQuery(String.Format(@"DELETE FROM {0} WHERE RFC_ID = {1}", this.HeaderTableName, Id), this.ConnectionString));
        }

        /// <summary>
        /// Genera la lista de RFC General
        /// </summary>
        /// <returns>String</returns>
        public string GetListaRFCDOFGeneral69B()
        {
            DataTable dt = new DataTable();
            // The method only assembles T-SQL text and executes nothing. The script assigns
            // @inputRFCDOF but never declares it, so whatever batch runs the text must declare
            // that variable first.
            StringBuilder sbScript = new StringBuilder();

            try
            {               
                // Name of the variable that receives the RFC list. The same name is also written
                // literally in the SELECT FINAL block below, so the two must change together.
                string strRFCDOF = "@inputRFCDOF";
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };

                // Overwrites the instance field, so after this call HeaderTableName reflects the
                // current lookup even if the constructor's lookup failed. CreateTableTMP_DOF and
                // NEWRFC_DOF later use this value.
                this.HeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);
                // The four other book tables are resolved without any check. Only HeaderTableName
                // decides whether a script is produced, and an empty name from these lookups goes
                // into the text as is.
                string strHeaderProviderInfo = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.BookName);
                string strHeaderProviderRep69B = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_ProveedoresOperacionesDAL.BookName);
                string strHeaderExtraBook = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_DOF69BComplementoDAL.BookName);
                string strHeaderDOFULTIMA = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_DOF69BDAL.BookName);

                // With no resolved RFCDOF69B table the StringBuilder stays empty, and the method
                // returns an empty string instead of throwing.
                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    // Step one keeps at most one row in #rfcDOF69BGeneralLista. It is the
                    // complement-table row whose id equals the highest RFC_ID of the general
                    // origin and whose origin matches B.DOR_CVE_GENERAL, together with the
                    // ULTIMAACTUALIZACION value. TOP 1 with ORDER BY id DESC keeps the highest id
                    // if several rows qualify.
                    sbScript.AppendLine("SELECT TOP 1 ");
                    sbScript.AppendLine("A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + ", ");
                    sbScript.AppendLine("A."+ DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen +", ");
                    // The subquery has no ORDER BY, so it takes whichever FechaActualizacion row
                    // the server returns first. With an empty complement table the subquery yields
                    // NULL, and ISNULL turns it into an empty string.
                    sbScript.AppendLine("ISNULL((SELECT TOP 1 " + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + " FROM " + strHeaderExtraBook + " ), '') AS [ULTIMAACTUALIZACION] "); //Fecha Actual
                    sbScript.AppendLine("INTO #rfcDOF69BGeneralLista ");
                    sbScript.AppendLine("FROM " + strHeaderExtraBook + " AS A ");
                    sbScript.AppendLine("JOIN " + strHeaderDOFULTIMA + " AS B "); //Dof General
                    sbScript.AppendLine("ON A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + " = B. DOR_CVE_GENERAL  ");
                    // C holds one value: the largest RFC_ID among header rows with the
                    // DOFGENERAL69B origin. Example: ids 40 and 55 with that origin give IdIni 55,
                    // and only complement row 55 can join. With no such header rows, MAX yields
                    // NULL, the join matches nothing and the temp list stays empty.
                    sbScript.AppendLine("JOIN (SELECT MAX(RFC_ID) AS IdIni FROM " + this.HeaderTableName + " where Origen=  " + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOFGENERAL69B) + " ) C "); //Ultimo registro
                    sbScript.AppendLine("ON A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + " = C.IdIni ");
                    sbScript.AppendLine("WHERE (A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + ") = B.DOR_CVE_GENERAL "); 
                    sbScript.AppendLine("ORDER BY A."+ DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + " DESC "); //Lectura de forzado de Ultimo registro

                    #region Principal General
                    // The second statement projects the temp list into the header column layout.
                    // FhaAltaDoc is replaced by ULTIMAACTUALIZACION and Origen by ORIGEN_GENERAL.
                    // Each row is stamped with VerificarRFC 'N' and a ForzadoDOF equal to the
                    // DOFGENERAL69B value.
                    sbScript.AppendLine("SELECT ");
                    sbScript.AppendLine(" RFC_ID AS [RFC_ID] ");
                    sbScript.AppendLine(",RFC AS [RFC] ");
                    sbScript.AppendLine(",UsuarioCambioEstatus AS [UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",RazonSocial AS [RazonSocial] ");
                    sbScript.AppendLine(",Tipo AS [Tipo] ");
                    sbScript.AppendLine(",NUM_OFICIO AS [NUM_OFICIO] ");
                    sbScript.AppendLine(",FechaDePublicacion AS [FechaDePublicacion] ");
                    sbScript.AppendLine(",FhaNotificacionOficioPresuncion AS [FhaNotificacionOficioPresuncion] ");
                    sbScript.AppendLine(",ULTIMAACTUALIZACION AS [FhaAltaDoc] ");
                    sbScript.AppendLine(",URL_doc AS [URL_doc] ");
                    sbScript.AppendLine(",ORIGEN_GENERAL Origen ");
                    sbScript.AppendLine(",EstatusInvestigacion AS [EstatusInvestigacion] ");
                    sbScript.AppendLine(",UsuarioCambioEstatus AS [UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",FechaValidacionRFC AS [FechaValidacionRFC] ");
                    sbScript.AppendLine(",EstatusInvestigacionGeneral AS [EstatusInvestigacionGeneral] ");
                    sbScript.AppendLine(",UsuarioCambioEstatusGeneral AS [UsuarioCambioEstatusGeneral] ");
                    sbScript.AppendLine(",'N' [VerificarRFC] "); 
                    // Convert.ToInt32 on the enum writes its numeric value inside quotes, so
                    // ForzadoDOF is a quoted number rather than an enum name. Consumers compare it
                    // as text.
                    sbScript.AppendLine(", '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOFGENERAL69B) + "' AS [ForzadoDOF] ");
                    sbScript.AppendLine(",org_id AS [ORG_ID] ");
                    sbScript.AppendLine(",org_name AS [ORG_NAME] ");
                    sbScript.AppendLine(",c.[id] AS [PI_ID] "); //ID Análisis Fiscal
                    sbScript.AppendLine(" ,c.status PI_SENDTOQA ");
                    sbScript.AppendLine(" ,c.[modifiedon] PI_FECHAANALISISFISCAL ");
                    sbScript.AppendLine(" ,c.analizador PI_ANALISTA ");
                    sbScript.AppendLine(" ,d.[mi_send_to_qa_user] PI_ARTDENY_ID "); 
                    sbScript.AppendLine(" ,d.[id] as PIID ,d.[mi_arr_deny_id] + '|' + cast(d.[id]PI_INFORMEDEPOSITOQA ");
                    sbScript.AppendLine(" INTO " + strRFCDOF + " ");
                    sbScript.AppendLine("FROM #rfcDOF69BGeneralLista t ");
                    #endregion
                    sbScript.AppendLine("");
                    #region Lectura RFC Que se publico en el A69B Individual

                    // The third statement reads the header rows themselves, enriched with provider
                    // data. Its ForzadoDOF is the Ninguno value, which differs from the rows
                    // forced in the statement above.
                    sbScript.AppendLine("SELECT ");
                    sbScript.AppendLine("dof.[RFC_ID] ");
                    sbScript.AppendLine(",dof.[RFC] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",dof.[RazonSocial] ");
                    sbScript.AppendLine(",dof.[Tipo] ");
                    sbScript.AppendLine(",dof.[NUM_OFICIO] ");
                    sbScript.AppendLine(",dof.[FechaDePublicacion] ");
                    sbScript.AppendLine(",dof.[FhaNotificacionOficioPresuncion] ");
                    sbScript.AppendLine(",dof.[FhaAltaDoc] ");
                    sbScript.AppendLine(",dof.[URL_doc] ");
                    sbScript.AppendLine(",dof.[Origen] ");
                    sbScript.AppendLine(",dof.[EstatusInvestigacion] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",dof.[FechaValidacionRFC] ");
                    sbScript.AppendLine(",dof.[EstatusInvestigacionGeneral] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatusGeneral] ");
                    // VerificarRFC carries the IdNegocio of the newest provider report for the
                    // RFC, or NULL when the OUTER APPLY below finds none.
                    sbScript.AppendLine(",RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " AS [VerificarRFC] ");
                    sbScript.AppendLine(",'" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + "' AS [ForzadoDOF] ");
                    sbScript.AppendLine(",o.[id] ORG_ID ");
                    sbScript.AppendLine(",o.[organization_name] AS [ORG_NAME] ");
                    sbScript.AppendLine(",PI.[id] PI_ID "); 
                    sbScript.AppendLine(",PI.status PI_SENDTOQA ");
                    sbScript.AppendLine(",PI.modifiedon PI_FECHAANALISISFISCAL ");
                    sbScript.AppendLine(",PI.analizador PI_ANALISTA ");
                    sbScript.AppendLine(",RP.[mi_send_to_qa_user] PI_ARTDENY_ID ");
                    sbScript.AppendLine(",RP.[id] as PIID ,RP.[mi_arr_deny_id] + '|' + cast(RP.[id] PI_INFORMEDEPOSITOQA ");
                    sbScript.AppendLine("INTO " + strRFCDOF + " ");
                    sbScript.AppendLine("FROM [" + HeaderTableName + "] dof ");
                    sbScript.AppendLine("LEFT JOIN " + strHeaderProviderRep69B + " I ");
                    sbScript.AppendLine(" ON I." + DB.Proveedores.CLS_ProveedoresOperacionesDAL.RFC_ProveedorOperacion + " = dof." + BL.DOF.CLS_RFCDOF69BInfo.ColNameRFC + " ");
                    sbScript.AppendLine(" AND I." + DB.Proveedores.CLS_ProveedoresOperacionesDAL.IdOrigenDG + "=  " + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B)+ " "); 
                    sbScript.AppendLine("OUTER APPLY ( ");
                    // OUTER APPLY with TOP 1 and ORDER BY IdNegocio DESC picks, for each header
                    // row, the report with the highest IdNegocio for that RFC. Example: reports
                    // with IdNegocio 7 and 12 for one RFC yield only 12. OUTER keeps the header
                    // row, with NULL provider columns, when no report exists.
                    sbScript.AppendLine("	SELECT TOP 1 RP68.* FROM " + strHeaderProviderInfo + " RP68 WHERE RP68." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.RFC_ProveedorOperacion + "=dof." + BL.DOF.CLS_RFCDOF69BInfo.ColNameRFC + " ORDER BY RP68." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " DESC ");
                    sbScript.AppendLine(") RP "); //Ultima revisión del proveedor
                    sbScript.AppendLine(" ");
                    // The organization is looked up from the chosen report's Id_Proveedor. A NULL
                    // report leaves o NULL, so ORG_ID and ORG_NAME come out NULL.
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sprov_organization o where RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.Id_Proveedor + " = o.id) AS o ");
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation1 PI1 where o.id = PI1.mi_organization_id AND O.id = PI.mi_organization_id AND PI1.mi_organization_id = PI.mi_organization_id ) AS PI1 ");
                    // PI is the provider-information row with the newest createdon for the
                    // report's IdNegocio, and it supplies the PI_ columns.
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation PI where RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " = PI.mi_negocio_id  ORDER BY PI.createdon DESC) AS PI "); //Informacion del proveedor
                    sbScript.AppendLine("");
                    sbScript.AppendLine("WHERE 1=1 ");
                    // Origen is compared with a quoted number, so the column's text must equal the
                    // enum's numeric value exactly. This general list filters header rows on the
                    // DOF69B value, while its forced row above used DOFGENERAL69B. The individual
                    // list does the reverse.
                    sbScript.AppendLine("AND dof.[Origen] = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + "' ");
                    // UPPER makes the exclusion case-insensitive. A NULL status also drops out,
                    // because NULL <> 'OFICIO PRESUNCION' is not true under ANSI NULL rules.
                    sbScript.AppendLine("AND UPPER([EstatusInvestigacionGeneral]) <> 'OFICIO PRESUNCION' ");
                    // ISDATE keeps only rows whose FhaAltaDoc the server can read as a date, and
                    // its result depends on the session's language and DATEFORMAT settings.
                    sbScript.AppendLine("AND ISDATE(dof.FhaAltaDoc) = 1 ");
                    #endregion

                    sbScript.AppendLine("");
                    #region SELECT FINAL
                    // Any list row whose FhaAltaDoc is 20 or more days before ULTIMAACTUALIZACION
                    // is first retagged to the Ninguno origin and then deleted. Only rows under 20
                    // days old survive. For example, day 1 against day 21 gives DATEDIFF 20 and
                    // the row is dropped; day 2 against day 21 gives 19 and the row is kept.
                    sbScript.Append(@"
IF EXISTS ( SELECT *  FROM #rfcDOF69BGeneralLista WHERE DATEDIFF(day, FhaAltaDoc, ULTIMAACTUALIZACION) >= 20 AND ORIGEN_GENERAL = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + @"')
BEGIN
    UPDATE t SET t.ORIGEN_GENERAL =  '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + @"' FROM #rfcDOF69BGeneralLista t WHERE DATEDIFF(day, FhaAltaDoc, ULTIMAACTUALIZACION) >= 20 AND ORIGEN_GENERAL = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + @"'
END
Delete from #rfcDOF69BGeneralLista where ORIGEN_GENERAL = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + @"'

    IF EXISTS (SELECT * FROM #rfcDOF69BGeneralLista X )
       BEGIN  
	  SELECT @inputRFCDOF = COALESCE(@inputRFCDOF + '','') + ''+ CAST( ''''+ RFC+'''' as varchar) + ','  FROM #rfcDOF69BGeneralLista 
	       END
     ELSE
              BEGIN
	  SELECT @inputRFCDOF = COALESCE(@inputRFCDOF + '','') + ''+ CAST( ''''+ RFC+'''' as varchar) + ','  FROM " + strHeaderProviderInfo + @"  WHERE 1=2		
             END");
                    #endregion
                }

                return sbScript.ToString();
            }
            catch (Exception ex)
            {
                // As in the other methods, only the message survives the rethrow.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Genera la lista de RFC Individual
        /// </summary>
        /// <returns>String</returns>
        public string GetListaRFCDOFIndividual69B()
        {
            DataTable dt = new DataTable();
            // Mirrors GetListaRFCDOFGeneral69B but builds #rfcDOF69BIndividualLista. The anchor
            // row joins on B.DOR_INDIV and takes the highest RFC_ID of the DOF69B origin, and the
            // enriched header read filters on DOFGENERAL69B. It also returns text only, and
            // @inputRFCDOF must be declared by the batch that runs it.
            StringBuilder sbScript = new StringBuilder();

            try
            {
                
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };

                // Same side effect as in the general builder: this lookup replaces the instance
                // HeaderTableName that later calls rely on.
                this.HeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);
                string strHeaderProviderInfo = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.BookName);
                string strHeaderProviderRep69B = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_ProveedoresOperacionesDAL.BookName);
                string strHeaderExtraBook = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_DOF69BComplementoDAL.BookName);
                string strHeaderDOFULTIMA = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_DOF69BDAL.BookName);


                // Must match the @inputRFCDOF literal written in the final block below.
                string strRFCDOF = "@inputRFCDOF";

                // An unresolved RFCDOF69B table returns an empty script. The other four table
                // names are not checked.
                if (!string.IsNullOrEmpty(HeaderTableName))
                {
                    sbScript.AppendLine("SELECT TOP 1 ");
                    sbScript.AppendLine("A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + ", ");
                    sbScript.AppendLine("A."+ DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen +", ");
                    // As in the general list, the date is taken without ORDER BY, and it is an
                    // empty string when the complement table has no rows.
                    sbScript.AppendLine("ISNULL((SELECT TOP 1 " + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + " FROM " + strHeaderExtraBook + " ), '') AS [ULTIMAACTUALIZACION] "); //Fecha Actual
                    sbScript.AppendLine("INTO #rfcDOF69BIndividualLista ");
                    sbScript.AppendLine("FROM " + strHeaderExtraBook + " AS A ");
                    sbScript.AppendLine("JOIN " + strHeaderDOFULTIMA + " AS B "); //Dof Inicial
                    sbScript.AppendLine("ON A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + " = B.DOR_INDIV ");
                    // The highest RFC_ID whose Origen is the DOF69B value. Example: ids 8, 21 and
                    // 30 with that origin give IdIni 30. With none, MAX yields NULL and no
                    // complement row joins.
                    sbScript.AppendLine("JOIN (SELECT MAX(RFC_ID) AS IdIni FROM " + this.HeaderTableName + " where Origen=  " + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) +  " ) C "); //Ultima registro
                    sbScript.AppendLine("ON A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + " = C.IdIni ");
                    sbScript.AppendLine("WHERE (A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + ") = B.DOR_INDIV ");
                    sbScript.AppendLine("ORDER BY A." + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolid + " DESC "); //Lectura de forzado de Ultimo registro


                    #region Principal Individual
                    sbScript.AppendLine("SELECT ");
                    sbScript.AppendLine(" RFC_ID AS [RFC_ID] ");
                    sbScript.AppendLine(",RFC AS [RFC] ");
                    sbScript.AppendLine(",UsuarioCambioEstatus AS [UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",RazonSocial AS [RazonSocial] ");
                    sbScript.AppendLine(",Tipo AS [Tipo] ");
                    sbScript.AppendLine(",NUM_OFICIO AS [NUM_OFICIO] ");
                    sbScript.AppendLine(",FechaDePublicacion AS [FechaDePublicacion] ");
                    sbScript.AppendLine(",FhaNotificacionOficioPresuncion AS [FhaNotificacionOficioPresuncion] ");
                    // FhaAltaDoc is again replaced by ULTIMAACTUALIZACION. Origen comes from
                    // ORIGEN_INDIV, the column that the final block retags and deletes by.
                    sbScript.AppendLine(",ULTIMAACTUALIZACION AS [FhaAltaDoc] ");
                    sbScript.AppendLine(",URL_doc AS [URL_doc] ");
                    sbScript.AppendLine(",ORIGEN_INDIV Origen ");
                    sbScript.AppendLine(",EstatusInvestigacion AS [EstatusInvestigacion] ");
                    sbScript.AppendLine(",UsuarioCambioEstatus AS [UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",FechaValidacionRFC AS [FechaValidacionRFC] ");
                    sbScript.AppendLine(",EstatusInvestigacionGeneral AS [EstatusInvestigacionGeneral] ");
                    sbScript.AppendLine(",UsuarioCambioEstatusGeneral AS [UsuarioCambioEstatusGeneral] ");
                    sbScript.AppendLine(",'N' [VerificarRFC] ");
                    // Forced rows of this list are stamped with the DOF69B value, where the
                    // general list uses DOFGENERAL69B.
                    sbScript.AppendLine(", '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + "' AS [ForzadoDOF] ");
                    sbScript.AppendLine(",org_id AS [ORG_ID] ");
                    sbScript.AppendLine(",org_name AS [ORG_NAME] ");
                    sbScript.AppendLine(",c.[id] AS [PI_ID] "); 
                    sbScript.AppendLine(" ,c.status PI_SENDTOQA ");
                    sbScript.AppendLine(" ,c.[modifiedon] PI_FECHAANALISISFISCAL ");
                    sbScript.AppendLine(" ,c.analizador PI_ANALISTA ");
                    sbScript.AppendLine(" ,d.[mi_send_to_qa_user] PI_ARTDENY_ID "); 
                    sbScript.AppendLine(" ,d.[id] as PIID ,d.[mi_arr_deny_id] + '|' + cast(d.[id] PI_INFORMEDEPOSITOQA ");
                    sbScript.AppendLine(" INTO " + strRFCDOF + " ");
                    sbScript.AppendLine("FROM #rfcDOF69BIndividualLista t ");
                    #endregion
					sbScript.AppendLine("");
                    #region Lectura RFC Que se publico en el A69B Individual


                    // Same enrichment as in the general list: the newest provider report per RFC,
                    // its organization and the newest provider information, each through OUTER
                    // APPLY, so that header rows without matches survive.
                    sbScript.AppendLine(" SELECT ");

                    sbScript.AppendLine("dof.[RFC_ID] ");
                    sbScript.AppendLine(",dof.[RFC] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",dof.[RazonSocial] ");
                    sbScript.AppendLine(",dof.[Tipo] ");
                    sbScript.AppendLine(",dof.[NUM_OFICIO] ");
                    sbScript.AppendLine(",dof.[FechaDePublicacion] ");
                    sbScript.AppendLine(",dof.[FhaNotificacionOficioPresuncion] ");
                    sbScript.AppendLine(",dof.[FhaAltaDoc] ");
                    sbScript.AppendLine(",dof.[URL_doc] ");
                    sbScript.AppendLine(",dof.[Origen] ");
                    sbScript.AppendLine(",dof.[EstatusInvestigacion] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatus] ");
                    sbScript.AppendLine(",dof.[FechaValidacionRFC] ");
                    sbScript.AppendLine(",dof.[EstatusInvestigacionGeneral] ");
                    sbScript.AppendLine(",dof.[UsuarioCambioEstatusGeneral] ");
                    sbScript.AppendLine(",RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " AS [VerificarRFC] ");
                    // Ninguno marks these rows as read from the header table rather than forced.
                    sbScript.AppendLine(",'" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + "' AS [ForzadoDOF] ");
                    sbScript.AppendLine(",o.[id] ORG_ID ");  
                    sbScript.AppendLine(",o.[organization_name] ORG_NAME ");
                    sbScript.AppendLine(",PI.[id] PI_ID "); 
                    sbScript.AppendLine(",PI.status PI_SENDTOQA ");
                    sbScript.AppendLine(",PI.modifiedon PI_FECHAANALISISFISCAL ");
                    sbScript.AppendLine(",PI.analizador PI_ANALISTA ");
                    sbScript.AppendLine(",RP.[mi_send_to_qa_user] PI_ARTDENY_ID ");
                    sbScript.AppendLine(",RP.[id] as PIID ,RP.[mi_arr_deny_id] + '|' + cast(RP.[id] PI_INFORMEDEPOSITOQA ");   
                    sbScript.AppendLine("INTO " + strRFCDOF + "  ");
                    sbScript.AppendLine("FROM [" + HeaderTableName + "] dof ");
                    sbScript.AppendLine("LEFT JOIN " + strHeaderProviderRep69B + " I ");
                    sbScript.AppendLine(" ON I." + DB.Proveedores.CLS_ProveedoresOperacionesDAL.RFC_ProveedorOperacion + " = dof." + BL.DOF.CLS_RFCDOF69BInfo.ColNameRFC + " ");
                    // The operations join uses the DOF69B origin here as well, the same as in the
                    // general list.
                    sbScript.AppendLine(" AND I." + DB.Proveedores.CLS_ProveedoresOperacionesDAL.IdOrigenDG + "=  " + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + " "); 
                    sbScript.AppendLine("OUTER APPLY ( ");
                    sbScript.AppendLine("	SELECT TOP 1 RP68.* FROM " + strHeaderProviderInfo + " RP68 WHERE RP68." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.RFC_ProveedorOperacion + "=dof." + BL.DOF.CLS_RFCDOF69BInfo.ColNameRFC + " ORDER BY RP68." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " DESC ");
                    sbScript.AppendLine(") RP ");
                    sbScript.AppendLine(" ");
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sprov_organization o where RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.Id_Proveedor + " = o.id) AS o "); 
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation1 PI1 where o.id = PI1.mi_organization_id AND O.id = PI.mi_organization_id AND PI1.mi_organization_id = PI.mi_organization_id ) AS PI1 ");
                    sbScript.AppendLine(" OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation PI where RP." + DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.IdNegocio + " = PI.mi_negocio_id  ORDER BY PI.createdon DESC) AS PI ");  
                    sbScript.AppendLine("");
                    sbScript.AppendLine("WHERE 1=1 ");
                    // This origin value is the only difference in this statement from the general
                    // list: DOFGENERAL69B instead of DOF69B.
                    sbScript.AppendLine("AND dof.[Origen] = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOFGENERAL69B) + "' ");
                    // Same exclusions as in the general list: a status of 'OFICIO PRESUNCION' in
                    // any case, a NULL status, and a FhaAltaDoc that ISDATE rejects.
                    sbScript.AppendLine("AND UPPER([EstatusInvestigacionGeneral]) <> 'OFICIO PRESUNCION' ");
                    sbScript.AppendLine("AND ISDATE(dof.FhaAltaDoc) = 1 ");
                    #endregion

                    sbScript.AppendLine("");

                    

                    #region SELECT FINAL
                    // Same 20-day rule as the general list. A row whose FhaAltaDoc is at least 20
                    // days before ULTIMAACTUALIZACION is retagged to Ninguno and deleted. An empty
                    // list leaves @inputRFCDOF untouched, because the ELSE branch reads from a
                    // WHERE 1=2 query that returns no rows.
                    sbScript.Append(@"
IF EXISTS ( SELECT *  FROM #rfcDOF69BIndividualLista WHERE DATEDIFF(day, FhaAltaDoc, ULTIMAACTUALIZACION) >= 20 AND ORIGEN_INDIV = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + @"')
BEGIN
    UPDATE t SET t.ORIGEN_INDIV =  '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + @"' FROM #rfcDOF69BIndividualLista t WHERE DATEDIFF(day, FhaAltaDoc, ULTIMAACTUALIZACION) >= 20 AND ORIGEN_INDIV = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B) + @"'
END
Delete from #rfcDOF69BIndividualLista where ORIGEN_INDIV = '" + Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.Ninguno) + @"' 

    IF EXISTS (SELECT * FROM #rfcDOF69BIndividualLista X )
       BEGIN  
	  SELECT @inputRFCDOF = COALESCE(@inputRFCDOF + '','') + ''+ CAST( ''''+ RFC+'''' as varchar) + ','  FROM #rfcDOF69BIndividualLista 
	       END
         ELSE
              BEGIN
	  SELECT @inputRFCDOF = COALESCE(@inputRFCDOF + '','') + ''+ CAST( ''''+ RFC+'''' as varchar) + ','  FROM " + strHeaderProviderInfo + @"  WHERE 1=2		
             END");
                    #endregion

                }
                return sbScript.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Genera el reporte General de a69B
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable LoadGridDOFGeneralA69B(BL.CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Calls RFC_DOF_REPORTE_RFCGENERAL_A_69B on the caller's SqlConnection. Origen goes in
            // as its int value, but Verificar is added to the Hashtable as the enum itself, so how
            // it binds is up to SqlHelper. The trailing 999 is passed through unchanged.
            try
            {
                Hashtable htPars = new Hashtable();
                htPars.Add("@Verificar", Verificar);
                htPars.Add("@Origen", Convert.ToInt32(Origen));
                return SqlHelper.GetTableFromStoredProcedure("RFC_DOF_REPORTE_RFCGENERAL_A_69B", htPars, Connection, 999);
            }
            catch (Exception ex) 
            { 
                // Errors are rethrown with a fixed English prefix and the caught message only.
                throw new Exception(String.Format("Error while retrieving Information : {0}", ex.Message)); 
            }
        }

        /// <summary>
        /// Genera el reporte Total General de a69B
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable LoadGridDOFGeneralA69BTotal(BL.CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Same call shape as LoadGridDOFGeneralA69B, aimed at RFC_DOF_CONSULTA_GENERAL.
            // Nothing in this class creates that procedure, so it must already exist on the
            // server.
            try
            {
                Hashtable htPars = new Hashtable();
                htPars.Add("@Verificar", Verificar);
                htPars.Add("@Origen", Convert.ToInt32(Origen));
                return SqlHelper.GetTableFromStoredProcedure("RFC_DOF_CONSULTA_GENERAL", htPars, Connection, 999);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error while retrieving Information : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Genera el reporte Total Antes de Verificaciones General de a69B
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable LoadGridDOFGeneralA69BTotalAV(BL.CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Same two parameters again, this time for DOF_CONSULTA_GENERAL_ANTES_VERIFICACION.
            try
            {
                Hashtable htPars = new Hashtable();
                htPars.Add("@Verificar", Verificar);
                htPars.Add("@Origen", Convert.ToInt32(Origen));
                return SqlHelper.GetTableFromStoredProcedure("DOF_CONSULTA_GENERAL_ANTES_VERIFICACION", htPars, Connection, 999);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error while retrieving Information : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Genera el reporte Individual de a69B
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable LoadGridDOFIndividualA69B(BL.CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, SqlConnection Connection)
        {
            // Individual counterpart of the general report. It calls
            // RFC_DOF_REPORTE_RFCINDIVIDUAL_A_69B with the same two parameters and the same error
            // wrapping.
            try
            {
                Hashtable htPars = new Hashtable();
                htPars.Add("@Verificar", Verificar);
                htPars.Add("@Origen", Convert.ToInt32(Origen));
                return SqlHelper.GetTableFromStoredProcedure("RFC_DOF_REPORTE_RFCINDIVIDUAL_A_69B", htPars, Connection, 999);
            }
            catch (Exception ex) 
            { 
                throw new Exception(String.Format("Error while retrieving Information : {0}", ex.Message));  
            }
        }

        /// <summary>
        /// Verifica la existencia de Procedimientos Almacenados para la Aplicación. En caso no exista, se crean en la DB.
        /// </summary>
        public void VerifyDefaultProceduresDOFA69B(bool FromCHK)
        {
            // Used only for the existence check on RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B further
            // down.
            CoBusinessLogic.Funciones.Funciones m_Funciones = new CoBusinessLogic.Funciones.Funciones();
            CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
            {
                ConnectionString = this.ConnectionString
            };

            // Refreshes the instance HeaderTableName so that the replacement below uses the
            // current table. An empty lookup result would be substituted as an empty string,
            // deleting the token from the text.
            this.HeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);
            string strHeaderProviderInfo = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_Reporte_Operacion_PDFDAL.BookName);
            string strHeaderProviderRep69B = m_MAESTRA.GetHeaderTableName(DB.Proveedores.CLS_ProveedoresOperacionesDAL.BookName);

            string procedureDefinition = string.Empty;
            // FromCHK selects the definition from CLS_ScriptsDOF. Otherwise the definition is
            // generated by ProcedureInsertBookDOFA69B from the column list in DOF69B.xml. Both go
            // through the same replacement steps.
            if (FromCHK)
            {
                procedureDefinition = CLS_ScriptsDOF.DefaultProcedureDefinitionCheck();
            }
            else
            {
                procedureDefinition = ProcedureInsertBookDOFA69B();
            }
            
           
            //Procedimiento, Creación e inserción
            procedureDefinition = procedureDefinition.Replace("#XML_HeaderTable", this.HeaderTableName); 
            // Each Replace is a plain, case-sensitive text substitution over the whole script, and
            // it changes every occurrence of its token.
            procedureDefinition = procedureDefinition.Replace("#XML_HeaderTableProviderInfo", strHeaderProviderInfo);
            
           
            procedureDefinition = procedureDefinition.Replace("#XML_HeaderProvider69B", strHeaderProviderRep69B);
            // Turns any '+@Usuario+' token into the @inputRFCDOF variable name that the list
            // scripts fill.
            procedureDefinition = procedureDefinition.Replace("'+@Usuario+'", "@inputRFCDOF");
                      
            // When the layout procedure already exists, every occurrence of RFC_DOF_VERIFICACION
            // in the script gets a _PRE suffix. This includes any longer name that contains that
            // text.
            if (m_Funciones.VerifyIfStoredExists("RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B", this.ConnectionString))
            {
                procedureDefinition = procedureDefinition.Replace("RFC_DOF_VERIFICACION", "RFC_DOF_VERIFICACION_PRE");
            }

            // The whole text is sent in one ExecuteNonQuery with the instance connection string.
            // This method has no catch, so any SQL error reaches the caller exactly as SqlHelper
            // raises it.
            SqlHelper.ExecuteNonQuery(procedureDefinition, this.ConnectionString);
        }

        /// <summary>
        /// Carga el bitácora.
        /// </summary>
        public DataTable InsertBookDOFA69B(BL.CLS_Enums_Info.OriginType Origen, string Usuario, SqlConnection Connection)
        {

            try
            {
                // Runs the procedure installed by VerifyDefaultProceduresDOFA69B, passing the user
                // name and the origin as an int. The generated procedure declares @Origen as
                // nvarchar(100), so the number arrives as text. The result is whatever table
                // SqlHelper builds from the procedure's output.
                Hashtable htPars = new Hashtable();
                htPars.Add("@Usuario", Usuario);
                htPars.Add("@Origen", Convert.ToInt32(Origen));
                return SqlHelper.GetTableFromStoredProcedure("RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B", htPars, Connection, 999); //Llamada de stored General 
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error while retrieving variables : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Procedimiento generado para la ejecución del Holding sobre el Template DOF
        /// </summary>
        public string ProcedureInsertBookDOFA69B()
        {
            try
            {
                // The general configuration supplies DirDescargaXML, which is used twice. The
                // column list is read from it here on the client, and the generated procedure
                // reads the data file from it on the server.
                CLS_ConfiguracionLNBAL m_Consulta = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo EntityCSF = new CLS_ConfiguracionLNInfo();
                EntityCSF = m_Consulta.GetGeneralConfigInfo();

                DataSet retData = new DataSet();
                // DirDescargaXML is concatenated without a separator, so it must end with a path
                // separator. ReadXml loads every table in the file, but only COLUMN_LIST is used.
                // A file without that table makes the loop below throw NullReferenceException.
                retData.ReadXml(EntityCSF.DirDescargaXML + @"DOF69B.xml");
                string strDataTypes = string.Empty;
                string strColumns = string.Empty;
                string strValues = string.Empty;
                string strDataType = string.Empty;
                string strColumnsUpdated = string.Empty;

                // Each COLUMN_LIST row adds one entry to three parallel lists: a column definition
                // to strDataTypes, an insert target to strColumns and a value expression to
                // strValues. The INSERT in the script pairs strColumns with strValues by position,
                // so every row is expected to add to each list.
                foreach (DataRow item in retData.Tables["COLUMN_LIST"].Rows)
                {
                    strDataType = string.Empty;

                    // Lengths are read only for NVARCHAR columns. 'MAX' or any number over 4000
                    // becomes MAX, because nvarchar(n) accepts at most 4000. Example: 5000 gives
                    // [nvarchar](MAX) and 200 gives [nvarchar](200). A non-numeric length other
                    // than MAX throws FormatException in Convert.ToInt32.
                    if (!string.IsNullOrEmpty(item["COLUMN_LENGTH"].ToString()) && item["DATA_TYPE"].ToString().ToUpper() == "NVARCHAR")
                    {
                        if (item["COLUMN_LENGTH"].ToString().ToUpper() == "MAX")
                        {
                            strDataType = "MAX";
                        }
                        else if (Convert.ToInt32(item["COLUMN_LENGTH"].ToString()) > 4000)
                        {
                            strDataType = "MAX";
                        }
                        else
                        {
                            strDataType = item["COLUMN_LENGTH"].ToString();
                        }
                    }

                    if (item["DATA_TYPE"].ToString().ToUpper() == "NVARCHAR")
                    {
                        strColumnsUpdated = "[nvarchar](" + strDataType + ")";
                    }
                    if (item["DATA_TYPE"].ToString().ToUpper() == "DATETIME")
                    {
                        strColumnsUpdated = "[datetime]";
                    }
                    if (item["DATA_TYPE"].ToString().ToUpper() == "DECIMAL")
                    {
                        strColumnsUpdated = "DECIMAL";
                    }
                    // VARCHAR columns always become [varchar](max), whatever COLUMN_LENGTH says.
                    if (item["DATA_TYPE"].ToString().ToUpper() == "VARCHAR")
                    {
                        strColumnsUpdated = "[varchar](max)";
                    }
                    // Every row adds its NAME_WITH_SPACE and its type here, followed by a comma
                    // that is cut off after the loop. A DATA_TYPE outside the four handled values
                    // leaves the type text empty.
                    strDataTypes = strDataTypes + "      " + item["NAME_WITH_SPACE"].ToString() + " " + strColumnsUpdated + ",";

                    // Rows with no NAME_XML, or with GUARDAR_CONSULTA 'N', get a fixed default
                    // instead of a value from the XML. NVARCHAR gets '', DATETIME gets GETDATE(),
                    // and DECIMAL and VARCHAR get NULL. The USUARIO column is exempt from this
                    // branch and always receives @Usuario.
                    if ((string.IsNullOrEmpty(item["NAME_XML"].ToString()) || item["GUARDAR_CONSULTA"].ToString() == "N")
                        && item["NAME_WITH_SPACE"].ToString().ToUpper() != "USUARIO")
                    {
                        if (item["DATA_TYPE"].ToString().ToUpper() == "NVARCHAR")
                        {
                            strValues += "'',";
                        }
                        if (item["DATA_TYPE"].ToString().ToUpper() == "DATETIME")
                        {
                            strValues += "GETDATE(),";
                        }
                        if (item["DATA_TYPE"].ToString().ToUpper() == "DECIMAL")
                        {
                            // The ROW_ID decimal column is the exception: it takes t.ROW_ID from
                            // the OPENXML row instead of NULL.
                            if (item["NAME_WITH_SPACE"].ToString().ToUpper() == "ROW_ID")
                            {
                                strValues += "t.ROW_ID,";
                            }
                            else
                            {
                                strValues += "NULL,";
                            }
                        }
                        if (item["DATA_TYPE"].ToString().ToUpper() == "VARCHAR")
                        {
                            strValues += "NULL,";
                        }
                    }
                    else if (item["NAME_WITH_SPACE"].ToString().ToUpper() == "USUARIO")
                    {
                        strValues += "@Usuario,";
                    }
                    else
                    {
                        // Mapped columns reference a variable named after NAME_XML. After the
                        // ToUpper below, this reads as @ followed by the upper-cased name.
                        strValues = strValues + "          @" + item["NAME_XML"].ToString() + ",";
                    }

                    // Only rows with a name are added to the insert column list.
                    if (!string.IsNullOrEmpty(item["NAME_WITH_SPACE"].ToString()))
                    {
                        strColumns = strColumns + " " + item["NAME_WITH_SPACE"].ToString() + ",";
                    }
                    // Reset so that a type set for this row never carries over into a later row
                    // whose DATA_TYPE matches none of the four branches.
                    strColumnsUpdated = string.Empty;
                }

                // Drops the final comma from each list and upper-cases all three, including value
                // expressions such as GETDATE() and @USUARIO. With an empty COLUMN_LIST the
                // strings are empty, Substring(0, -1) throws ArgumentOutOfRangeException, and the
                // catch rethrows it as a plain Exception.
                strDataTypes = strDataTypes.Substring(0, strDataTypes.Length - 1).ToUpper();
                strColumns = strColumns.Substring(0, strColumns.Length - 1).ToUpper();
                strValues = strValues.Substring(0, strValues.Length - 1).ToUpper();

                StringBuilder sbScript = new StringBuilder("");

                sbScript.AppendLine();
                // The script drops any existing RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B before
                // recreating it, so each run replaces the procedure body with the current column
                // list.
                sbScript.AppendLine("IF OBJECT_ID(N'RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B', 'P') IS NOT NULL");
                sbScript.AppendLine("   DROP  PROCEDURE RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B");

                sbScript.AppendLine();
                sbScript.AppendLine("SET ANSI_NULLS ON");
                sbScript.AppendLine("SET QUOTED_IDENTIFIER ON");

                sbScript.AppendLine();
                sbScript.AppendLine("/* Procedure Body */");
                sbScript.AppendLine("CREATE PROCEDURE RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B");
                sbScript.AppendLine();
                sbScript.AppendLine("@Usuario nvarchar(100),");
                sbScript.AppendLine("@Origen nvarchar(100)");


                sbScript.AppendLine();
                sbScript.AppendLine("AS");
                sbScript.AppendLine();
                // Staging table: COLUMN_ID and ROW_ID first, then the definitions built from
                // COLUMN_LIST.
                sbScript.AppendLine("CREATE TABLE #RESULT_I_DOF69B");
                sbScript.AppendLine("(");
                sbScript.AppendLine("      [COLUMN_ID] [int] NULL,");
                sbScript.AppendLine("      [ROW_ID] [int] NULL,");
                sbScript.AppendLine( strDataTypes);
                sbScript.AppendLine(");");
                sbScript.AppendLine();
                sbScript.AppendLine("/* load from xml */");
                sbScript.AppendLine("/* storing the xml data in an XML variable */");
                sbScript.AppendLine();
                sbScript.AppendLine("DECLARE @variable  xml");
                sbScript.AppendLine("        ,@handle  int;");



                sbScript.AppendLine();
                // SINGLE_BLOB reads the whole file as one binary value in BulkColumn, which is
                // converted to xml on assignment to @variable. The path is DirDescargaXML plus
                // XMLName, fixed into the procedure text when it is generated.
                sbScript.AppendLine("SELECT @variable = BulkColumn from OPENROWSET (BULK '" + EntityCSF.DirDescargaXML + XMLName + "', SINGLE_BLOB) AS XmlData ");

                sbScript.AppendLine();
                sbScript.AppendLine("/* passing the handle as parameter */");
                // sp_xml_preparedocument parses @variable and returns the handle that OPENXML uses
                // below.
                sbScript.AppendLine("EXEC sys.sp_xml_preparedocument @handle OUTPUT, @variable;");

                sbScript.AppendLine();
                sbScript.AppendLine("/* inserting the variable contents into my table */");
                sbScript.AppendLine();
                sbScript.AppendLine("DECLARE  @Column" + @"       Varchar (100)");
                sbScript.AppendLine("         ,@DataType" + @"   Varchar (100)");
                sbScript.AppendLine("         ,@Value" + @"      Varchar (Max)");

                sbScript.AppendLine();
                sbScript.AppendLine("         ,@DataSize" + @"   Varchar (100)");
                sbScript.AppendLine();
                // Work variables for one RFC at a time. @OFICIO_GENERAL and @OFICIO_INDIVIDUAL,
                // set below, hold as text the enum values that tag header rows as general or
                // individual.
                sbScript.AppendLine("DECLARE  @FhaAltaDoc      Varchar (20)");
                sbScript.AppendLine("         ,@DOF_Numero      Varchar (20)");
                sbScript.AppendLine("         ,@Origen        Varchar (100)");
                sbScript.AppendLine("         ,@RFC           Varchar (200)");
                sbScript.AppendLine("         ,@Nombre        Varchar (500)");
                sbScript.AppendLine("         ,@SCat           Varchar (50)");
                sbScript.AppendLine("         ,@TipoPersona    Varchar (200)");
                sbScript.AppendLine("         ,@NUM_OFICIO     Varchar (100)");
                sbScript.AppendLine("         ,@FechaPublicacion varchar (200)");

                sbScript.AppendLine();
                sbScript.AppendLine("DECLARE  @ConteoGeneral     Int");
                sbScript.AppendLine("         ,@ConteoIndividual      Int");

                sbScript.AppendLine();
                sbScript.AppendLine("DECLARE  @RFC_ORIGINAL     Int");
                sbScript.AppendLine("         ,@OFICIO_GENERAL      Varchar (200)");
                sbScript.AppendLine("         ,@OFICIO_INDIVIDUAL      Varchar (200)");

                sbScript.AppendLine();
                sbScript.AppendLine("DECLARE  @ID_RELOC     Varchar (200)");

                sbScript.AppendLine();
                // The nested Convert.ToInt32 calls give the same number as a single call. The
                // value is written into the script as a quoted literal.
                sbScript.AppendLine("SET  @OFICIO_GENERAL  = '" +@Convert.ToInt32( Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOFGENERAL69B))+ @"'");
                sbScript.AppendLine("SET  @OFICIO_INDIVIDUAL  = '" + @Convert.ToInt32( Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B))+ @"'");



                // Copies every OPENXML row into the staging table, pairing strColumns with
                // strValues by position.
                sbScript.AppendLine("INSERT INTO #RESULT_I_DOF69B");
                sbScript.AppendLine("(");
                sbScript.AppendLine("      [COLUMN_ID]");
                sbScript.AppendLine("   ,[ROW_ID]");
                sbScript.AppendLine("   ," + strColumns);
                sbScript.AppendLine(")");
                sbScript.AppendLine("SELECT t.COLUMN_ID");
                sbScript.AppendLine("      ,t.ROW_ID");
                sbScript.AppendLine("      ," + strValues);
                // Flag 2 selects element-centric mapping, so each value is read from a child
                // element of a ROWSET/DOF_69B node. COLUMN_ID comes from the COLUMN_NUMBER
                // element. The WITH schema reuses strDataTypes, so the element names must equal
                // the upper-cased NAME_WITH_SPACE values.
                sbScript.AppendLine("FROM   OPENXML (@handle, 'ROWSET/DOF_69B',2)");
                sbScript.AppendLine("       WITH (    COLUMN_ID" + @"          [int] 'COLUMN_NUMBER'");
                sbScript.AppendLine("                 ,ROW_ID" + @"            [int] ");
                sbScript.AppendLine("               ," + strDataTypes);
                sbScript.AppendLine(") T;");

                sbScript.AppendLine("");
                sbScript.AppendLine("SET " + @"@DataType = '" + @"'");

                sbScript.AppendLine("--3------------------------------------------------------------------------------");

                sbScript.AppendLine();
                // Reads the DOR_RFC of the COLUMN_ID 10 staging row. The scalar subquery raises an
                // error if more than one such row has a non-empty value. The next statement
                // removes tab characters.
                sbScript.AppendLine("SET @DataType = (SELECT R.DOR_RFC FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID=10 and nullif(R.DOR_RFC,'') is not null)");

                sbScript.AppendLine();
                sbScript.AppendLine("SET @DataType = REPLACE (@DataType,'	'" + @",'')");

                sbScript.AppendLine();
                // LOWSET_RFC is the loop target: the trimming steps below run again whenever the
                // '&' or 'amp' branch finds the cleaned RFC still longer than 14 characters.
                sbScript.AppendLine("LOWSET_RFC:");

                sbScript.AppendLine();
                // When DOR_RFC contains '(', @DataSize takes the text after the position PATINDEX
                // returns. It then loses ')', 'LOW', '8' and ':' before becoming @RFC_ORIGINAL and
                // the SUBSTRING start. Without '(' the CASE yields 0.
                sbScript.AppendLine("SET @DataSize = (SELECT CASE WHEN PATINDEX('%(%', R.DOR_RFC) > 0 THEN RIGHT(R.DOR_RFC,len(R.DOR_RFC)-PATINDEX('(%', R.DOR_RFC)) ELSE 0 END  FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID=10)");

                sbScript.AppendLine("SET @DataSize = REPLACE (@DataSize,')','')");
                sbScript.AppendLine("SET @DataSize = REPLACE (@DataSize,'LOW'" + @",'')");
                sbScript.AppendLine("SET @DataSize = REPLACE (@DataSize,'8'," + @"'')");
                sbScript.AppendLine("SET @DataSize = REPLACE (@DataSize,':',"+@"'')");
                sbScript.AppendLine("--SET @DataSize = @DataSize -1");
                sbScript.AppendLine("SET @RFC_ORIGINAL = @DataSize");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                // Keeps at most 14 characters, starting at @DataSize, for every COLUMN_ID 10 row.
                // With @DataSize 0, SUBSTRING counts from the position before the first character,
                // so at most 13 characters remain.
                sbScript.AppendLine("   SET DOR_RFC=SUBSTRING(DOR_RFC,@DataSize,14)");
                sbScript.AppendLine(" WHERE COLUMN_ID=10");

                sbScript.AppendLine("");
                sbScript.AppendLine("SET " +@"@Value = '"+ @"'");
                sbScript.AppendLine();
                sbScript.AppendLine("SELECT @Value = DOR_RFC FROM #RESULT_I_DOF69B WHERE COLUMN_ID=10");

                sbScript.AppendLine();
                // Only when the RFC contains '&' or 'amp' are those texts removed. Only inside
                // this branch is the length checked again and the loop repeated.
                sbScript.AppendLine("IF (@Value LIKE '%&%' OR " + @"@Value LIKE '%amp%'" + ")");
                sbScript.AppendLine("Begin");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("SET DOR_RFC=REPLACE (" + @"DOR_RFC,'amp'," + @"'')");
                sbScript.AppendLine("WHERE COLUMN_ID=10");

                sbScript.AppendLine("");
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("SET DOR_RFC=REPLACE (" + @"DOR_RFC,'&'," + @"'')");
                sbScript.AppendLine("WHERE COLUMN_ID=10");

                sbScript.AppendLine();
                sbScript.AppendLine("If (SELECT R.DOR_RFC FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID=" + @"10 AND LEN (R.DOR_RFC)>14" + ")");
                sbScript.AppendLine("begin");
                sbScript.AppendLine("SET @RFC_ORIGINAL = @RFC_ORIGINAL + 25");
                sbScript.AppendLine("--goto SACA_PALABRA");
                sbScript.AppendLine("--SACA_PALABRA_EXIT:");
                sbScript.AppendLine("GOTO LOWSET_RFC");
                sbScript.AppendLine("End");
                sbScript.AppendLine("End");

                sbScript.AppendLine();
                // Strips ' Dado de baja ', including its surrounding spaces, from the COLUMN_ID 10
                // value and left-trims the result. The CTE is joined ON 1 = 1, which pairs every
                // CTE row with every COLUMN_ID 10 row, so it is one-to-one only when a single such
                // row exists.
                sbScript.AppendLine(";WITH CTE(Column12)");
                sbScript.AppendLine("     AS (SELECT REPLACE (DOR_RFC,' Dado de baja '," + @"'') AS " + @"Column12
");
                sbScript.AppendLine("         FROM " + @"#RESULT_I_DOF69B WHERE COLUMN_ID=10)");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_RFC=" + @"ltrim(CTE.Column12)");

                sbScript.AppendLine("FROM   #RESULT_I_DOF69B");
                sbScript.AppendLine("       INNER JOIN CTE");
                sbScript.AppendLine("          ON 1 = 1");
                sbScript.AppendLine(" WHERE  COLUMN_ID=10");

                sbScript.AppendLine();
                sbScript.AppendLine("------------------------------------------------------------------------------");

                sbScript.AppendLine();
                sbScript.AppendLine("SET " + @"@DataType = '" + @"'");


                sbScript.AppendLine();
                sbScript.AppendLine("--3------------------------------------------------------------------------------");

                sbScript.AppendLine("");
                sbScript.AppendLine("SET " + @"@FechaPublicacion = ''");

                sbScript.AppendLine();
                sbScript.AppendLine("--SET @FechaPublicacion = (SELECT R.DOR_FECHA_PUBLICACION FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID=11)");
                // A SELECT assignment is used instead of SET with a subquery. Several COLUMN_ID 11
                // rows therefore leave the last value read instead of raising an error, and no
                // rows leave the '' set just above.
                sbScript.AppendLine("SELECT @FechaPublicacion = R.DOR_FECHA_PUBLICACION FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID=11");

                sbScript.AppendLine();
                // '(Publicado el' is removed and the rest is trimmed, then written back to every
                // COLUMN_ID 11 row. Example: '(Publicado el X)' becomes 'X)', because the closing
                // parenthesis is not removed here.
                sbScript.AppendLine("SET @FechaPublicacion = REPLACE (@FechaPublicacion," + @"'(Publicado el',"+@"'')");

                sbScript.AppendLine();
                sbScript.AppendLine("SET @FechaPublicacion = ltrim(rtrim(@FechaPublicacion))");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("SET DOR_FECHA_PUBLICACION= @FechaPublicacion");
                sbScript.AppendLine("WHERE COLUMN_ID=11");

                sbScript.AppendLine();
                sbScript.AppendLine("SET " + @"@Value = '""+ @""'");
                sbScript.AppendLine();
                sbScript.AppendLine("--SET @Value = (SELECT DOR_FHANOTIFICACION FROM #RESULT_I_DOF69B WHERE COLUMN_ID=12)");
                // Same SELECT-assignment pattern for the COLUMN_ID 12 notification text. The
                // cleanup that follows runs only when that value contains '&' or '('.
                sbScript.AppendLine("SELECT @Value = DOR_FHANOTIFICACION FROM #RESULT_I_DOF69B WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("IF (@Value LIKE '%&%' OR @Value LIKE '%(%')");
                sbScript.AppendLine("Begin");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                // '&Aacute;' is removed before the bare '&', so its letters do not survive as
                // 'Aacute;' once the ampersand is gone. Parentheses, '&', '-' and 'Dado de baja'
                // are removed next, in that order.
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'&Aacute;'," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'(' ," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,')' ," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'&'," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'-'," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'Dado de baja' ," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=REPLACE (DOR_FHANOTIFICACION,'Dado de baja' ," + @"'')");
                sbScript.AppendLine(" WHERE COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine(";WITH CTE(Column12)");
                sbScript.AppendLine("     AS (SELECT REPLACE (DOR_FHANOTIFICACION,' Dado de baja '," + @"'') AS " + @"Column12
");
                sbScript.AppendLine("         FROM " + @"#RESULT_I_DOF69B WHERE COLUMN_ID=12) END");

                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE #RESULT_I_DOF69B");
                sbScript.AppendLine("   SET DOR_FHANOTIFICACION=" + @"ltrim(CTE.Column12)");

                sbScript.AppendLine("FROM   #RESULT_I_DOF69B");
                sbScript.AppendLine("       INNER JOIN CTE");
                sbScript.AppendLine("          ON 1 = 1");
                sbScript.AppendLine(" WHERE  COLUMN_ID=12");

                sbScript.AppendLine();
                sbScript.AppendLine("------------------------------------------------------------------------------");

                sbScript.AppendLine();

                sbScript.AppendLine();
                // @ConteoGeneral counts COLUMN_ID 2 rows whose DOR_FECHA_PUBLICACION is exactly
                // 'General', and @ConteoIndividual counts all COLUMN_ID 2 rows. Example: 4 rows,
                // all 'General', give 4 = 4 and the load continues. One other value gives 3
                // against 4, which leads to the ROLLBACK branch. No such rows give 0 = 0, which
                // also continues.
                sbScript.AppendLine("SELECT @ConteoGeneral = COUNT (*) FROM #RESULT_I_DOF69B WHERE COLUMN_ID=" + @"2 and DOR_FECHA_PUBLICACION = '" + @"General" + "'");


                sbScript.AppendLine();
                sbScript.AppendLine("SELECT @ConteoIndividual = COUNT (*) FROM #RESULT_I_DOF69B WHERE COLUMN_ID=" + @"2");
                sbScript.AppendLine();
                sbScript.AppendLine("----------------------------------------------------------------------------------------------------");
                sbScript.AppendLine();

                sbScript.AppendLine("IF (@ConteoGeneral = @ConteoIndividual )");
                sbScript.AppendLine();
                // The header inserts and updates and the complement-table insert run inside this
                // transaction and are committed together further down.
                sbScript.AppendLine("BEGIN TRANSACTION ");

                sbScript.AppendLine();
                sbScript.AppendLine("-----------------------------GENERAL-------------------------------------------------------------");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'GENERAL'");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@FhaAltaDoc'");
                // @FhaAltaDoc gets the first DOF_FECHA_DOF in ascending order among the values
                // ISDATE accepts. Every match below compares against its YEAR, and it is reported
                // as FECHA at the end.
                sbScript.AppendLine("SELECT TOP 1 @FhaAltaDoc = (B.DOF_FECHA_DOF) FROM #RESULT_I_DOF69B AS B where ISDATE(B.DOF_FECHA_DOF)=1 ORDER BY  B.DOF_FECHA_DOF Asc");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@DOF_Numero'");
                sbScript.AppendLine("--SET @DOF_Numero = @Usuario");

                sbScript.AppendLine();
                // GENERAL block: reads the COLUMN_ID 10 staging values into the work variables and
                // writes them to the header table under the general origin.
                sbScript.AppendLine("GENERAL:");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@RFC'");
                // Each SET here reads from the COLUMN_ID 10 staging row. More than one such row
                // makes the subquery raise an error, and none makes the variable NULL.
                sbScript.AppendLine("SET @RFC = (SELECT R.DOR_RFC FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@Nombre'");
                sbScript.AppendLine("SET @Nombre = (SELECT R.DOR_NOMBRE_RAZON_SOCIAL FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@SCat'");
                sbScript.AppendLine("SET @SCat = (SELECT R.DOR_SITUACION_CONTRIBUYENTE FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@TipoPersona'");
                sbScript.AppendLine("SET @TipoPersona = (SELECT R.DOR_TIPO_PERSONA FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@NUM_OFICIO'");
                sbScript.AppendLine("SET @NUM_OFICIO = (SELECT R.DOR_NUMERO_OFICIO FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@FechaPublicacion'");
                sbScript.AppendLine("SET @FechaPublicacion = (SELECT R.DOR_FECHA_PUBLICACION FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 10)");


                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@FhaAltaDoc'");


                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@DOF_Numero'");
                sbScript.AppendLine();
                // #XML_HeaderTable is a placeholder, not a temp table:
                // VerifyDefaultProceduresDOFA69B replaces it with the resolved header table name,
                // so this method on its own returns text that still holds the tokens. A row counts
                // as already present when RFC, name, origin, oficio number, publication text and
                // FhaAltaDoc year all match.
                sbScript.AppendLine("IF NOT EXISTS (SELECT N.#XML_HeaderTable.RFC FROM #XML_HeaderTable N ");
                sbScript.AppendLine("                WHERE N.#XML_HeaderTable.RFC = @RFC AND N.#XML_HeaderTable.RazonSocial = @Nombre AND N.#XML_HeaderTable.Origen = @OFICIO_GENERAL AND N.#XML_HeaderTable.NUM_OFICIO = @NUM_OFICIO AND N.#XML_HeaderTable.FechaDePublicacion = @FechaPublicacion AND YEAR(N.#XML_HeaderTable.FhaAltaDoc) = YEAR(@FhaAltaDoc) )");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");

                sbScript.AppendLine();
                // A new RFC is inserted with 'EN ESPERA' in both investigation statuses and the
                // current server time as FhaAltaDoc and FechaValidacionRFC. The publication text
                // is also copied into FhaNotificacionOficioPresuncion.
                sbScript.AppendLine("INSERT INTO #XML_HeaderTable          (  RFC,RazonSocial, Tipo,NUM_OFICIO,FechaDePublicacion, FhaNotificacionOficioPresuncion, FhaAltaDoc,URL_doc,Origen, EstatusInvestigacion,UsuarioCambioEstatus,FechaValidacionRFC, EstatusInvestigacionGeneral, UsuarioCambioEstatusGeneral) ");
                sbScript.AppendLine("VALUES ( @RFC, @Nombre, @TipoPersona, @NUM_OFICIO, @FechaPublicacion,   @FechaPublicacion, CONVERT(datetime, GETDATE(), 102), '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"', @OFICIO_GENERAL, '" + @"EN ESPERA" + @"', '" + "+@"+@"Usuario" + "+@"+@"', CONVERT(datetime, GETDATE(), 102), 'EN ESPERA', '" + @"+'+" + @"+'Usuario'+" + @"+" + @"+'-'+'" + @"+ CONVERT(VARCHAR(8), GETDATE(), 112))");

                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                // Second case: same RFC, oficio, origin, publication and year, but a different
                // name. The new name is added as another row instead of overwriting the stored
                // one.
                sbScript.AppendLine("IF EXISTS (SELECT N.#XML_HeaderTable.RFC FROM #XML_HeaderTable N "); 
                sbScript.AppendLine("WHERE N.#XML_HeaderTable.RFC = @RFC AND N.#XML_HeaderTable.RazonSocial <> @Nombre AND N.#XML_HeaderTable.Origen = @OFICIO_GENERAL AND N.#XML_HeaderTable.NUM_OFICIO = @NUM_OFICIO AND N.#XML_HeaderTable.FechaDePublicacion = @FechaPublicacion AND YEAR(N.#XML_HeaderTable.FhaAltaDoc) = YEAR(@FhaAltaDoc))");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");

                sbScript.AppendLine();
                sbScript.AppendLine("INSERT INTO #XML_HeaderTable     (              RFC,RazonSocial, Tipo,NUM_OFICIO,FechaDePublicacion, FhaNotificacionOficioPresuncion, FhaAltaDoc,URL_doc,Origen, EstatusInvestigacion,UsuarioCambioEstatus,FechaValidacionRFC, EstatusInvestigacionGeneral, UsuarioCambioEstatusGeneral )");
                sbScript.AppendLine("VALUES ( @RFC, @Nombre, @TipoPersona, @NUM_OFICIO, @FechaPublicacion,   @FechaPublicacion, CONVERT(datetime, GETDATE(), 102), '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"', @OFICIO_GENERAL, '" + @"EN ESPERA" + @"', '" + "+@"+@"Usuario" + "+@"+@"', CONVERT(datetime, GETDATE(), 102), 'EN ESPERA', '" + @"+'+" + @"+'Usuario'+" + @"+" + @"+'-'+'" + @"+ CONVERT(VARCHAR(8), GETDATE(), 112))");
                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");


                sbScript.AppendLine();
                // This update targets general-origin rows with the same RFC, oficio, publication
                // and year but a different name. It restamps them with the freshly read values,
                // the current time and 'EN ESPERA'.
                sbScript.AppendLine("UPDATE r");
                sbScript.AppendLine("   SET r.RFC = @RFC, r.RazonSocial = @Nombre, @TipoPersona Tipo, @NUM_OFICIO NUM_OFICIO, @FechaPublicacion FechaDePublicacion  ,"+@"@FechaPublicacion FhaNotificacionOficioPresuncion, CONVERT(datetime, GETDATE(), 102) FhaAltaDoc, '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"' URL_doc, @OFICIO_GENERAL Origen");
                sbScript.AppendLine(" ," + @"'EN ESPERA' EstatusInvestigacion, '" + "+@"+@"Usuario" + "+@"+@"' UsuarioCambioEstatus, CONVERT(datetime, GETDATE(), 102) FechaValidacionRFC");
                sbScript.AppendLine(" , 'EN ESPERA' EstatusInvestigacionGeneral, '" + "+@" + @"Usuario" + "+@"+@"-" + "+CONVERT(VARCHAR(8), GETDATE(), 112) UsuarioCambioEstatusGeneral");

                sbScript.AppendLine(" FROM #XML_HeaderTable R");
                sbScript.AppendLine("  WHERE R.RFC = @RFC AND R.RazonSocial <> @Nombre AND R.Origen = @OFICIO_GENERAL AND R.NUM_OFICIO = @NUM_OFICIO AND R.FechaDePublicacion = @FechaPublicacion AND YEAR(R.FhaAltaDoc) = YEAR(@FhaAltaDoc)");

                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");


                sbScript.AppendLine();
                // This variant targets rows of another origin under the same keys and sets both
                // investigation statuses to 'ACTUALIZADO INCOMPLETO'.
                sbScript.AppendLine("UPDATE r");
                sbScript.AppendLine("SET r.RFC = @RFC, r.RazonSocial = @Nombre, @TipoPersona Tipo, @NUM_OFICIO NUM_OFICIO, @FechaPublicacion FechaDePublicacion  ," + @"@FechaPublicacion FhaNotificacionOficioPresuncion, CONVERT(datetime, GETDATE(), 102) FhaAltaDoc, '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"' URL_doc, @OFICIO_GENERAL Origen");
                sbScript.AppendLine(" ," + @"'ACTUALIZADO INCOMPLETO' EstatusInvestigacion, " + "+@"+ @"Usuario" + "+@"+@"' UsuarioCambioEstatus, CONVERT(datetime, GETDATE(), 102) FechaValidacionRFC");
                sbScript.AppendLine(" , 'ACTUALIZADO INCOMPLETO' EstatusInvestigacionGeneral, '" + "+@"+ @"Usuario" + "+@"+@"-" + "+CONVERT(VARCHAR(8), GETDATE(), 112) UsuarioCambioEstatusGeneral");

                sbScript.AppendLine(" FROM #XML_HeaderTable R");
                sbScript.AppendLine(" WHERE R.RFC = @RFC AND R.RazonSocial <> @Nombre AND R.Origen <> @OFICIO_GENERAL AND R.NUM_OFICIO = @NUM_OFICIO AND R.FechaDePublicacion = @FechaPublicacion AND YEAR(R.FhaAltaDoc) = YEAR(@FhaAltaDoc)");

                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("--------------INDIVIDUAL-----------------------------------");

                sbScript.AppendLine();
                // INDIVIDUAL block: repeats the same insert-or-update cases for the COLUMN_ID 2
                // staging row under @OFICIO_INDIVIDUAL.
                sbScript.AppendLine("INDIVIDUAL:");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'RFC'");
                // Same single-row expectation as in the general block, now for COLUMN_ID 2.
                sbScript.AppendLine("SET @RFC = (SELECT R.DOR_RFC FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'Nombre'");
                sbScript.AppendLine("SET @Nombre = (SELECT R.DOR_NOMBRE_RAZON_SOCIAL FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'SCat'");
                sbScript.AppendLine("SET @SCat = (SELECT R.DOR_SITUACION_CONTRIBUYENTE FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'TipoPersona'");
                sbScript.AppendLine("SET @TipoPersona = (SELECT R.DOR_TIPO_PERSONA FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT 'NUM_OFICIO'");
                sbScript.AppendLine("SET @NUM_OFICIO = (SELECT R.DOR_NUMERO_OFICIO FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("--PRINT '@FechaPublicacion'");
                sbScript.AppendLine("SET @FechaPublicacion = (SELECT R.DOR_FECHA_PUBLICACION FROM #RESULT_I_DOF69B R WHERE R.COLUMN_ID = 2)");

                sbScript.AppendLine();
                sbScript.AppendLine("IF NOT EXISTS (SELECT N.#XML_HeaderTable.RFC FROM #XML_HeaderTable N ");
                sbScript.AppendLine(" WHERE N.#XML_HeaderTable.RFC = @RFC AND N.#XML_HeaderTable.RazonSocial = @Nombre  AND N.#XML_HeaderTable.Origen = @OFICIO_INDIVIDUAL AND N.#XML_HeaderTable.NUM_OFICIO = @NUM_OFICIO AND N.#XML_HeaderTable.FechaDePublicacion = @FechaPublicacion AND YEAR(N.#XML_HeaderTable.FhaAltaDoc) = YEAR(@FhaAltaDoc)  )");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");


                sbScript.AppendLine();
                sbScript.AppendLine("INSERT INTO #XML_HeaderTable          (      RFC,RazonSocial, Tipo,NUM_OFICIO,FechaDePublicacion, FhaNotificacionOficioPresuncion, FhaAltaDoc,URL_doc,Origen, EstatusInvestigacion,UsuarioCambioEstatus,FechaValidacionRFC, EstatusInvestigacionGeneral, UsuarioCambioEstatusGeneral) ");
                sbScript.AppendLine("VALUES ( @RFC, @Nombre, @TipoPersona, @NUM_OFICIO, @FechaPublicacion,   @FechaPublicacion, CONVERT(datetime, GETDATE(), 102), '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"', @OFICIO_INDIVIDUAL, '" + @"EN ESPERA'" + @", '" + "+@"+@"Usuario" + "+@"+@"', CONVERT(datetime, GETDATE(), 102), 'EN ESPERA', '" + @"+'+" + @"+'Usuario'+" + @"+" + @"+'-'+'" + @"+ CONVERT(VARCHAR(8), GETDATE(), 112))");
                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                sbScript.AppendLine("IF EXISTS (SELECT N.#XML_HeaderTable.RFC FROM #XML_HeaderTable N");
                sbScript.AppendLine(" WHERE N.#XML_HeaderTable.RFC = @RFC AND N.#XML_HeaderTable.RazonSocial <> @Nombre  AND N.#XML_HeaderTable.Origen = @OFICIO_INDIVIDUAL AND N.#XML_HeaderTable.NUM_OFICIO = @NUM_OFICIO AND N.#XML_HeaderTable.FechaDePublicacion = @FechaPublicacion AND YEAR(N.#XML_HeaderTable.FhaAltaDoc) = YEAR(@FhaAltaDoc) )");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");

                sbScript.AppendLine();
                sbScript.AppendLine("INSERT INTO #XML_HeaderTable          (      RFC,RazonSocial, Tipo,NUM_OFICIO,FechaDePublicacion, FhaNotificacionOficioPresuncion, FhaAltaDoc,URL_doc,Origen, EstatusInvestigacion,UsuarioCambioEstatus,FechaValidacionRFC, EstatusInvestigacionGeneral, UsuarioCambioEstatusGeneral) ");
                sbScript.AppendLine("VALUES ( @RFC, @Nombre, @TipoPersona, @NUM_OFICIO, @FechaPublicacion,   @FechaPublicacion, CONVERT(datetime, GETDATE(), 102), '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"', @OFICIO_INDIVIDUAL, '" + @"EN ESPERA" + @"', '" + "+@"+@"Usuario" + "+@"+@"', CONVERT(datetime, GETDATE(), 102), 'EN ESPERA', '" + @"+'+" + @"+'Usuario'+" + @"+" + @"+'-'+'" + @"+ CONVERT(VARCHAR(8), GETDATE(), 112))");
                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");


                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE r");
                sbScript.AppendLine("   SET r.RFC = @RFC, r.RazonSocial = @Nombre, @TipoPersona Tipo, @NUM_OFICIO NUM_OFICIO, @FechaPublicacion FechaDePublicacion, "+@"@FechaPublicacion FhaNotificacionOficioPresuncion, CONVERT(datetime, GETDATE(), 102) FhaAltaDoc, '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"' URL_doc, @OFICIO_INDIVIDUAL Origen");
                sbScript.AppendLine(" ," + @"'ACTUALIZADO INCOMPLETO' EstatusInvestigacion, '" + "+@"+ @"Usuario" + "+@"+@"', CONVERT(datetime, GETDATE(), 102) FechaValidacionRFC");
                sbScript.AppendLine(" , 'ACTUALIZADO INCOMPLETO' EstatusInvestigacionGeneral, '" + "+@" + @"Usuario" + "+@"+@"-" + "+ CONVERT(VARCHAR(8), GETDATE(), 112) UsuarioCambioEstatusGeneral");
                sbScript.AppendLine(" FROM #XML_HeaderTable R");
                sbScript.AppendLine("WHERE R.RFC = @RFC AND R.RazonSocial <> @Nombre  AND R.Origen <> @OFICIO_INDIVIDUAL AND R.NUM_OFICIO = @NUM_OFICIO AND R.FechaDePublicacion = @FechaPublicacion AND YEAR(R.FhaAltaDoc) = YEAR(@FhaAltaDoc)");
                sbScript.AppendLine("END");

                sbScript.AppendLine();
                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                sbScript.AppendLine("BEGIN");


                sbScript.AppendLine();
                sbScript.AppendLine("UPDATE r");
                sbScript.AppendLine("   SET r.RFC = @RFC, r.RazonSocial = @Nombre, @TipoPersona Tipo, @NUM_OFICIO NUM_OFICIO, @FechaPublicacion FechaDePublicacion,"+@"@FechaPublicacion FhaNotificacionOficioPresuncion, CONVERT(datetime, GETDATE(), 102) FhaAltaDoc, '" + @"http://omawww.sat.gob.mx/DescargaMasiva/Paginas/AccesoListados.aspx" + @"' URL_doc, @OFICIO_INDIVIDUAL Origen");
                sbScript.AppendLine(" ," + @"'ACTUALIZADO INCOMPLETO' EstatusInvestigacion, " + "+@"+ @"Usuario" + "+@"+@"' UsuarioCambioEstatus, CONVERT(datetime, GETDATE(), 102) FechaValidacionRFC");
                sbScript.AppendLine(" , 'ACTUALIZADO INCOMPLETO' EstatusInvestigacionGeneral, '" + "+@"+@"Usuario" + "+@"+@"-" + "+CONVERT(VARCHAR(8), GETDATE(), 112) UsuarioCambioEstatusGeneral");
                sbScript.AppendLine(" FROM #XML_HeaderTable R");
                sbScript.AppendLine("WHERE R.RFC = @RFC AND R.RazonSocial <> @Nombre  AND R.Origen <> @OFICIO_INDIVIDUAL AND R.NUM_OFICIO = @NUM_OFICIO AND R.FechaDePublicacion = @FechaPublicacion AND YEAR(R.FhaAltaDoc) = YEAR(@FhaAltaDoc)");
                sbScript.AppendLine("END");

                sbScript.AppendLine();
                // TERMINA_GENERAL: empties the staging table once both blocks have run.
                sbScript.AppendLine("TERMINA_GENERAL:");

                sbScript.AppendLine();
                sbScript.AppendLine("DELETE FROM #RESULT_I_DOF69B");
                sbScript.AppendLine();


                // #XML_HeaderTableExtra uses the CLS_DOF69BComplementoDAL column names. If it has
                // rows, the row with the latest valid FechaActualizacion is copied, with its URL
                // column set to @OFICIO_GENERAL and its origin set to @Origen. If it is empty, a
                // first row is inserted with GETDATE().
                sbScript.AppendLine("IF EXISTS(SELECT 1 FROM #XML_HeaderTableExtra)");
			sbScript.AppendLine("BEGIN");
                sbScript.AppendLine("--PRINT 'Existe Info'");
                sbScript.AppendLine("INSERT INTO #XML_HeaderTableExtra ([" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolURL_Doc + @"]");
                sbScript.AppendLine("      ,[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"]");
                sbScript.AppendLine("      ,[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen +@"])");
                sbScript.AppendLine("SELECT TOP 1 @OFICIO_GENERAL [" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolURL_Doc + @"],");
                sbScript.AppendLine("(B.[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"]) [" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"], @Origen  [" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + @"]");
                // TOP 1 with ORDER BY FechaActualizacion Desc picks the newest date. Rows that
                // ISDATE rejects are ignored.
                sbScript.AppendLine("FROM #XML_HeaderTableExtra AS B where ISDATE(B.[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"])=1 ORDER BY  B.[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"] Desc");


                sbScript.AppendLine("");
                sbScript.AppendLine("END");
                sbScript.AppendLine("ELSE");
                sbScript.AppendLine("BEGIN");
                sbScript.AppendLine("--PRINT 'NO EXISTE INFO'");
                sbScript.AppendLine("		INSERT INTO #XML_HeaderTableExtra");
                sbScript.AppendLine("           ([" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolURL_Doc + @"]");
                sbScript.AppendLine("           ,[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolFechaActualizacion + @"]");
                sbScript.AppendLine("           ,[" + DB.DOF.CLS_DOF69BComplementoDAL.xmlcolOrigen + @"])");
                sbScript.AppendLine("		 VALUES(@OFICIO_GENERAL, GETDATE(), @Origen)");
                sbScript.AppendLine("	  END");
                sbScript.AppendLine(" ");
                sbScript.AppendLine("------------------------------");

                // Commits everything done since BEGIN TRANSACTION. The SELECT that follows returns
                // one summary row: title, both origin values, both counts and @FhaAltaDoc.
                sbScript.AppendLine("COMMIT TRANSACTION;");

                sbScript.AppendLine();
                sbScript.AppendLine("--SELECT 'DESCARGA DOF69B' AS TITULO, @OFICIO_GENERAL AS TPO, @OFICIO_INDIVIDUAL AS Origen, @ConteoGeneral AS GNRS, @ConteoIndividual AS INV  , CASE WHEN @ConteoGeneral = '" + @"0" + "' THEN 'NO HAY INFORMACION' ELSE @FhaAltaDoc END AS FECHA ");

                sbScript.AppendLine();
                sbScript.AppendLine("SELECT 'DESCARGA DOF69B' AS TITULO, @OFICIO_GENERAL AS TPO, @OFICIO_INDIVIDUAL AS Origen, @ConteoGeneral AS GNRS, @ConteoIndividual AS INV  , @FhaAltaDoc AS FECHA ");

                sbScript.AppendLine();
                sbScript.AppendLine("END");
                sbScript.AppendLine();

                sbScript.AppendLine("ELSE");

                sbScript.AppendLine();
                // ROLLBACK is written as the ELSE of the count check.
                sbScript.AppendLine("ROLLBACK;");

                sbScript.AppendLine();
                sbScript.AppendLine("--Verificar General");


                sbScript.AppendLine();
                // Verification pass for general-origin header rows. N joins each row with the
                // newest provider report for its RFC, that report's organization and its provider
                // information. It keeps rows with the fixed SIGLADOG and ORIGEN literals, an
                // organization id, a non-blank business id, a status other than 'OFICIO
                // PRESUNCION' and the same year as @FhaAltaDoc. VERIFICAR is set to 'SQA' through
                // N.
                sbScript.AppendLine("UPDATE N");
                sbScript.AppendLine("SET VERIFICAR = 'SQA'");
                sbScript.AppendLine("FROM (");
                sbScript.AppendLine("	   SELECT PROCNASA_SPROV_REPORTEINFDOGRAL.OPERATION_ID,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.RFC,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ACCOUNT_ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.mi_negocio_id,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ORIGEN,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.SIGLADOG,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO,");
                sbScript.AppendLine("	   PROCNASA_SPROV_ORGANIZATION.ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.id AS PI_ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.status,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.modifiedon,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.analizador,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.mi_send_to_qa_user,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.id AS PIID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.mi_arr_deny_id + '|' + cast(procnasa_sfb_providerinformation1.id AS VARCHAR(10)) AS QAU_ENCONTRADOS,");
                sbScript.AppendLine("	   @FhaAltaDoc AS FhaAltaDoc,");
                sbScript.AppendLine("	   RFCDOF69B.EstatusInvestigacion,");
                sbScript.AppendLine("	   RFCDOF69B.UsuarioCambioEstatus,");
                sbScript.AppendLine("	   RFCDOF69B.RFC_ID");
                sbScript.AppendLine("FROM [#XML_HeaderTable] RFCDOF69B WITH (NOLOCK)");
                sbScript.AppendLine("LEFT JOIN #XML_HeaderTableProviderInfo E ON E.RFC = RFCDOF69B.RFC");
                sbScript.AppendLine("	AND E.ORIGEN = @OFICIO_INDIVIDUAL");
                sbScript.AppendLine("AND E.SIGLADOG = 'DOF'");
                // Newest report per RFC, by ID descending. OUTER APPLY lets RFCs without a report
                // through, but the WHERE then requires a matching report RFC, so those rows drop
                // out.
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from PROCNASA_SPROV_REPORTEINFDOGRAL where RFC=RFCDOF69B.RFC ORDER BY ID Desc) AS PROCNASA_SPROV_REPORTEINFDOGRAL ");
		        sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from PROCNASA_SPROV_ORGANIZATION where PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID=ID) as PROCNASA_SPROV_ORGANIZATION ");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation1 where PROCNASA_SPROV_ORGANIZATION.ID = procnasa_sfb_providerinformation1.mi_organization_id) as procnasa_sfb_providerinformation1");
                sbScript.AppendLine("	AND PROCNASA_SPROV_ORGANIZATION.ID = procnasa_sfb_providerinformation.mi_organization_id AND procnasa_sfb_providerinformation1.mi_organization_id = procnasa_sfb_providerinformation.mi_organization_id");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 mi_estatus_investigado_id from procnasa_sfb_providerinformation1 X");
                sbScript.AppendLine("WHERE PROCNASA_SPROV_ORGANIZATION.id = X.mi_organization_id ORDER BY X.createdon DESC) as procnasa_sfb_providerinformation1X");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation where PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO=procnasa_sfb_providerinformation.mi_negocio_id ORDER BY procnasa_sfb_providerinformation.createdon Desc) as procnasa_sfb_providerinformation");
                sbScript.AppendLine("WHERE 	(PROCNASA_SPROV_REPORTEINFDOGRAL.RFC = NULIF(RFCDOF69B.RFC, ''))");
                sbScript.AppendLine("AND PROCNASA_SPROV_REPORTEINFDOGRAL.SIGLADOG = 'DOF'");
                sbScript.AppendLine(" AND PROCNASA_SPROV_REPORTEINFDOGRAL.ORIGEN='SAT'");

                
                // General-origin rows only; the individual pass below uses the DOF69B value
                // instead.
                sbScript.AppendLine("AND RFCDOF69B.Origen =  '" + @Convert.ToInt32(Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOFGENERAL69B))+ @"'");
                sbScript.AppendLine("AND (PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID IS NOT NULL)");
                sbScript.AppendLine("AND isnull(PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO, '') <> ''");
                sbScript.AppendLine("AND UPPER(RFCDOF69B.[EstatusInvestigacionGeneral]) <> 'OFICIO PRESUNCION'");
                sbScript.AppendLine("AND ISDATE(FhaAltaDoc) = 1");
                sbScript.AppendLine("AND YEAR(RFCDOF69B.FhaAltaDoc) = (YEAR(@FhaAltaDoc))");
                sbScript.AppendLine(") N");


                sbScript.AppendLine("");
                sbScript.AppendLine("--Verificar Individual");

                sbScript.AppendLine();
                // Same selection for individual-origin rows, which get VERIFICAR 'QEXTEMPORAL'
                // instead.
                sbScript.AppendLine("UPDATE N ");
                sbScript.AppendLine("SET VERIFICAR = 'QEXTEMPORAL'");
                sbScript.AppendLine("FROM (");
                sbScript.AppendLine("	   SELECT PROCNASA_SPROV_REPORTEINFDOGRAL.OPERATION_ID,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.RFC,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ACCOUNT_ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.mi_negocio_id,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ORIGEN,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.SIGLADOG,");
                sbScript.AppendLine("	   PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO,");
                sbScript.AppendLine("	   PROCNASA_SPROV_ORGANIZATION.ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.id AS PI_ID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.status,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.modifiedon,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation.analizador,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.mi_send_to_qa_user,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.id AS PIID,");
                sbScript.AppendLine("	   procnasa_sfb_providerinformation1.mi_arr_deny_id + '|' + cast(procnasa_sfb_providerinformation1.id AS VARCHAR(10)) AS QAU_ENCONTRADOS,");
                sbScript.AppendLine("	   @FhaAltaDoc AS FhaAltaDoc,");
                sbScript.AppendLine("	   RFCDOF69B.EstatusInvestigacion,");
                sbScript.AppendLine("	   RFCDOF69B.UsuarioCambioEstatus,");
                sbScript.AppendLine("	   RFCDOF69B.RFC_ID");
                sbScript.AppendLine("FROM [#XML_HeaderTable] RFCDOF69B WITH (NOLOCK)");
                sbScript.AppendLine("LEFT JOIN #XML_HeaderTableProviderInfo E ON E.RFC = RFCDOF69B.RFC");
                sbScript.AppendLine("	AND E.ORIGEN = @OFICIO_INDIVIDUAL");
                sbScript.AppendLine("	AND E.SIGLADOG = 'DOF'");

                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from PROCNASA_SPROV_REPORTEINFDOGRAL where RFC=RFCDOF69B.RFC ORDER BY ID Desc) AS PROCNASA_SPROV_REPORTEINFDOGRAL ");
				sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from PROCNASA_SPROV_ORGANIZATION where PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID=ID) as PROCNASA_SPROV_ORGANIZATION ");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation1 where PROCNASA_SPROV_ORGANIZATION.ID = procnasa_sfb_providerinformation1.mi_organization_id) as procnasa_sfb_providerinformation1");
                sbScript.AppendLine("	AND PROCNASA_SPROV_ORGANIZATION.ID = procnasa_sfb_providerinformation.mi_organization_id AND procnasa_sfb_providerinformation1.mi_organization_id = procnasa_sfb_providerinformation.mi_organization_id");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 mi_estatus_investigado_id from procnasa_sfb_providerinformation1 X");
                sbScript.AppendLine("WHERE PROCNASA_SPROV_ORGANIZATION.id = X.mi_organization_id ORDER BY X.createdon DESC) as procnasa_sfb_providerinformation1X");
                sbScript.AppendLine("OUTER APPLY (SELECT TOP 1 * from procnasa_sfb_providerinformation where PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO=procnasa_sfb_providerinformation.mi_negocio_id ORDER BY procnasa_sfb_providerinformation.createdon Desc) as procnasa_sfb_providerinformation");
                sbScript.AppendLine("WHERE 	(PROCNASA_SPROV_REPORTEINFDOGRAL.RFC = NULIF(RFCDOF69B.RFC, ''))");
                sbScript.AppendLine("AND PROCNASA_SPROV_REPORTEINFDOGRAL.SIGLADOG = 'DOF'");
                sbScript.AppendLine("AND PROCNASA_SPROV_REPORTEINFDOGRAL.ORIGEN = 'SAT'");
                
                
                sbScript.AppendLine("AND RFCDOF69B.Origen =  '" + @Convert.ToInt32(Convert.ToInt32(EntityObjects.CLS_Enums_Info.ArticleType.DOF69B))+ @"'");
                sbScript.AppendLine("AND (PROCNASA_SPROV_REPORTEINFDOGRAL.ORGANIZATION_ID IS NOT NULL)");
                sbScript.AppendLine("AND isnull(PROCNASA_SPROV_REPORTEINFDOGRAL.ID_NEGOCIO, '') <> ''");
                sbScript.AppendLine("AND UPPER(RFCDOF69B.[EstatusInvestigacionGeneral]) <> 'OFICIO PRESUNCION'");
                sbScript.AppendLine("AND ISDATE(FhaAltaDoc) = 1");
                sbScript.AppendLine("AND YEAR(RFCDOF69B.FhaAltaDoc) = (YEAR(@FhaAltaDoc))");
                sbScript.AppendLine(") N");


                // Returns the script with its placeholders still in place;
                // VerifyDefaultProceduresDOFA69B fills them before execution.
                return sbScript.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Actualiza el Estatus de Investigación en los casos que corresponda
        /// </summary>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo m_Info = new CLS_EstatusInvestigacionInfo();
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };
                // The table is looked up into a local variable, so HeaderTableName is left
                // untouched.
                string strHeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);

                if (!string.IsNullOrEmpty(strHeaderTableName))
                {
                    List<string> lstIds = new List<string>();
                    // ListaID is a comma-separated list of ids. Blank pieces are skipped, and each
                    // remaining piece goes through Convert.ToInt64 and back to text, so only
                    // numbers reach the IN list. Example: ' 12, 7,,' becomes '12,7'. A piece such
                    // as 'x' throws FormatException, and a value beyond the Int64 range throws
                    // OverflowException.
                    foreach (string strId in (ListaID ?? string.Empty).Split(','))
                    {
                        if (!string.IsNullOrWhiteSpace(strId))
                            lstIds.Add(Convert.ToInt64(strId.Trim()).ToString());
                    }

                    // Status and user are bound as parameters. Only the converted ids and the
                    // resolved table name are placed into the command text.
                    using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                    using (SqlCommand cmd = new SqlCommand(string.Format(@"UPDATE T SET T.EstatusInvestigacionGeneral = @Estatus, T.UsuarioCambioEstatusGeneral = @Usuario FROM {0} T WHERE T.RFC_ID in ({1})"
                        , strHeaderTableName, string.Join(",", lstIds)), conn))
                    {
                        cmd.Parameters.AddWithValue("@Estatus", Estatus ?? string.Empty);
                        // The acting user is GLOBAL.gUsuario.Login, replaced by an empty string
                        // when null. gUsuario itself must be set, or this line throws
                        // NullReferenceException.
                        cmd.Parameters.AddWithValue("@Usuario", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login ?? string.Empty);
                        conn.Open();
                        // ExecuteScalar returns null when the UPDATE produces no result set, and
                        // Convert.ToInt32(null) gives 0. A completed update therefore normally
                        // returns 0 rather than a row count. The -1 below means the table name
                        // could not be resolved.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Obtiene las URL y fechas de alta de los documentos descargados
        /// </summary>
        public DataTable GetListURL()
        {
            try
            {
                // Starts as an empty DataTable, so an unresolved table yields zero rows instead of
                // null.
                DataTable retTable = new DataTable();
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };

                string strHeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);
                

                if (!string.IsNullOrEmpty(strHeaderTableName))
                {
                    // GROUP BY over all three selected columns returns each distinct combination
                    // of Origen, URL_doc and FhaAltaDoc once.
                    retTable = SqlHelper.ExecuteDatatable(@"SELECT Origen, URL_doc, FhaAltaDoc FROM " + strHeaderTableName + " GROUP BY Origen, URL_doc,FhaAltaDoc", this.ConnectionString);
                }
                return retTable;
            }
            catch (Exception ex)
            {
                throw new Exception("No se pudo realizar la operacion. Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Obtiene el historial de descargas del DOF desde el servicio de validación
        /// </summary>
        public DataTable GetListURLNASA()
        {
            try
            {
                DataTable retTable = new DataTable();

                ValidacionWebService m_BllWebService = new ValidacionWebService();
                
                // Timeout.Infinite removes the client-side time limit, so the call waits as long
                // as the service takes and blocks the calling thread meanwhile.
                m_BllWebService.Timeout = System.Threading.Timeout.Infinite;

                // The web service table is returned as is. Failures are rethrown with a Spanish
                // prefix and the caught message.
                retTable = m_BllWebService.GetDOFDownloadHistory();

                return retTable;
            }
            catch (Exception ex)
            {
                throw new Exception("No se pudo realizar la operacion. Error: " + ex.Message);
            }
        }

        public void GetDifferenceDateDOFFunction()
        {            

            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones m_Funcion = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones.Funciones();               
                string procedureDefinition = CLS_ScriptsDOF.DefaultFunctionDefinition().ToString();

                // If GetDifferenceDateDOF already exists, every 'CREATE FUNCTION' in the text
                // becomes 'ALTER FUNCTION'. The definition can then be applied again without a
                // duplicate-object error, and otherwise the function is created.
                if (m_Funcion.VerifyIfStoredExists("GetDifferenceDateDOF", this.ConnectionString))
                {
                    procedureDefinition = procedureDefinition.Replace("CREATE FUNCTION", "ALTER FUNCTION");
                }

                SqlHelper.ExecuteNonQuery(procedureDefinition, this.ConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Actualiza el Estatus de Investigación en los casos que corresponda
        /// </summary>
        public int CambiarEstatusInvestigacionDOFGeneral(string ListaRfcs, string Estatus)
        {
            try
            {
                CLS_EstatusInvestigacionInfo m_Info = new CLS_EstatusInvestigacionInfo();
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA
                {
                    ConnectionString = this.ConnectionString
                };
                string strHeaderTableName = m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);

                if (!string.IsNullOrEmpty(strHeaderTableName))
                {
                    using (SqlConnection conn = new SqlConnection(this.ConnectionString))
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        // Each RFC becomes its own parameter, named @rfc0, @rfc1 and so on from
                        // the running count. Names never collide, and the RFC text itself never
                        // enters the SQL string.
                        List<string> lstParams = new List<string>();
                        foreach (string strRfc in (ListaRfcs ?? string.Empty).Split(','))
                        {
                            if (string.IsNullOrWhiteSpace(strRfc))
                                continue;
                            string strParam = "@rfc" + lstParams.Count;
                            lstParams.Add(strParam);
                            // Trim followed by Trim('\'') strips blanks and the single quotes that
                            // the list scripts put around each RFC. Example: input 'AAA','BBB',
                            // yields @rfc0 = AAA and @rfc1 = BBB, the trailing empty piece is
                            // skipped, and the text becomes IN (@rfc0,@rfc1).
                            cmd.Parameters.AddWithValue(strParam, strRfc.Trim().Trim('\''));
                        }
                        cmd.Parameters.AddWithValue("@Estatus", Estatus ?? string.Empty);
                        cmd.Parameters.AddWithValue("@Usuario", LORVAVEX.PROCNASA.GLOBAL.gUsuario.Login ?? string.Empty);
                        // The command text is built after the loop, because it needs the collected
                        // parameter names.
                        cmd.CommandText = @"UPDATE T SET T.EstatusInvestigacionGeneral = @Estatus, T.UsuarioCambioEstatusGeneral = @Usuario from " + strHeaderTableName + " T WHERE T.RFC in (" + string.Join(",", lstParams) + ")";
                        cmd.Connection = conn;
                        conn.Open();
                        // Same return convention as CambiarEstatusInvestigacion: the ExecuteScalar
                        // result converted with Convert.ToInt32, and -1 when the table is
                        // unresolved.
                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
                return -1;

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Modifica temporales
        /// </summary>
        public string CreateTableTMP_DOF()
        {
            StringBuilder sbScript = new StringBuilder();
            try
            {
                // SELECT INTO with the always-false WHERE 1 <> 1 copies the header table's columns
                // into #RESULT_I_DOF69B without any rows. Only the text is returned. It depends on
                // HeaderTableName having been resolved earlier, and a local temp table exists only
                // in the session that runs it.
                sbScript.AppendLine("	SELECT * INTO " + TableTMPDOF + " FROM [" + HeaderTableName + "] WHERE 1 <> 1;");

                return sbScript.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Ejecuta procedimientos
        /// </summary>
        /// <param name="procedureName"></param>
        /// <param name="Connection"></param>
        public void ExecuteProcedureTMP(string procedureName, SqlConnection Connection)
        {

            try
            {
                // Runs procedureName through SqlHelper.ExecuteScalar on the caller's connection
                // with no parameters and discards the result. Opening and closing the connection
                // stay with the caller.
                SqlHelper.ExecuteScalar(procedureName, Connection, null);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("No se pudo ejecutar : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Obtiene los RFC publicados en el DOF
        /// </summary>
        public DataTable NEWRFC_DOF(BL.CLS_Enums_Info.OriginType Origin)
        {
            
            try
            {
                CLS_MAESTRA m_MAESTRA = new CLS_MAESTRA();
                m_MAESTRA.GetHeaderTableName(DB.DOF.CLS_RFCDOF69BDAL.BookName);

                string strOrigen = string.Empty;
                if (Origin != EntityObjects.CLS_Enums_Info.OriginType.Todos)
                    strOrigen = string.Format(@"AND Origen='{0}'", Convert.ToInt32(Origin));

                // WHERE 0=0 lets every condition that follows start with AND, including the
                // optional origin clause. The aliases rename RazonSocial to NAME and FhaAltaDoc to
                // isActive for the caller. The table name comes from the HeaderTableName field as
                // it stands when the method runs.
                return SqlHelper.ExecuteDatatable(@"
                 --------------------------------
                        SELECT  RFC_ID AS id, RFC AS RFC, RazonSocial AS NAME, FhaAltaDoc AS isActive,Origen AS ORIGEN
                        FROM [" + HeaderTableName + @"] 
                        WHERE 0=0
                        AND UPPER(EstatusInvestigacionGeneral) <> 'OFICIO PRESUNCION' "
                        + strOrigen +
                        @" AND ISDATE(FhaAltaDoc) = 1 ", this.ConnectionString);   
                
                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }
}
