/*
 * Reads invoice headers, details, stored XML and SAT seals from billing tables, and builds SQL
 * text for callers to finish and run. Each query method creates a CLS_MAESTRA on the current
 * connection and asks it for a real table name by a short key. It then picks the local dbo schema
 * for the Guardata module, or the minetra-audit-viewer database for any other module value. It
 * runs the text through SqlHelper and maps the first row. ConnectionString is the shared state,
 * and GetRelatedInvoicesCallBack is the one query method that takes its own connection string
 * instead. The script builders return text that uses @TipoDeComprobante, @EmisorRFC or a ?dDetails
 * placeholder, which the caller must declare or replace before running it.
 */
using System;
using System.Collections;
using System.Data;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using System.Linq;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes
{
    /// <summary>
    /// Data access for invoice headers, details, payments and related documents in the billing
    /// database (dbo) and the minetra-audit-viewer database. Some methods run queries against
    /// ConnectionString; others only return SQL text for callers to complete and run.
    /// </summary>
    public class ComprobantesDAL
    {
        #region Constructors
        /// <summary>
        /// Default contructor
        /// </summary>
        public ComprobantesDAL()
        {
            // When the configured system connection string is null or empty, the property keeps
            // its default null value. In that case a caller must assign ConnectionString before
            // calling any method that runs a query against it.
            if (!string.IsNullOrEmpty(PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
            {
                this.ConnectionString = PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Backing field for ConnectionString. Every method that runs a query reads it, except
        /// GetRelatedInvoicesCallBack, which takes its connection from the NewConnexion argument.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// Created once per ComprobantesDAL and shared by the three GetScriptsConcentrated methods.
        /// Each of them returns this helper's text unchanged.
        /// </summary>
        private CLS_ComprobantesScripts cHelper = new CLS_ComprobantesScripts();
        public string ConnectionString
        {
            get { return this._ConnectionString; }
            set { this._ConnectionString = value; }
        }
        #endregion

        #region Constants
        /// <summary>
        /// These constants are used only as keys for CLS_MAESTRA.GetHeaderTableName, never as SQL
        /// text themselves. Changing a value changes which table each method reads, not the aliases
        /// that appear in the generated SQL.
        /// </summary>
        private const string cFurnAlias = "FR";
        private const string cClntAlias = "CL";
        private const string cClnt = "ClientView";
        private const string cFurn = "FurnisherView";
        private const string cAuditDetailsAlias = "DA";
        private const string cDetailsAlias = "DC";
        private const string cPaymentsAlias = "DP";
        private const string cRelatedDocsAlias = "DR";

        #endregion

        /// <summary>
        /// Runs two stored procedures with the same parameters, one for header rows and one for
        /// detail rows. It returns them in a DataSet linked by a relation from header UUID to
        /// detail ParentUUID. Guardata uses the plain procedures; any other module value uses the
        /// Consolidados procedures. Any failure returns null instead of throwing, so callers must
        /// check for null. That includes a failed procedure call or a missing UUID or ParentUUID
        /// column.
        /// </summary>
        public DataSet GetRelatedInvoicesByRFCAandOrigin(string RFC, string Origin, InvoicesModule Module)
        {
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;

                DataTable _dHeader = new DataTable();
                _dHeader.TableName = "Invoice";

                DataTable _dDetails = new DataTable();
                _dDetails.TableName = "InvoiceDetails";

                // Both procedures receive the same Hashtable. This keeps the header and detail
                // result sets filtered by the same RFC and origin, so the relation can match them.
                Hashtable parametros = new Hashtable();
                parametros.Add("PRM_RFC", RFC);
                parametros.Add("PRM_Origen", Origin);
                if (Module == InvoicesModule.Guardata)
                {
                    _dHeader = SqlHelper.GetTableFromStoredProcedure("USP_Comprobantes_GetRelatedInvoicesByRFCAndOrigin", parametros, this.ConnectionString, 999);
                    _dDetails = SqlHelper.GetTableFromStoredProcedure("USP_Comprobantes_GetRelatedInvoicesDetailsByRFCAndOrigin", parametros, this.ConnectionString, 999);
                }
                else
                {
                    _dHeader = SqlHelper.GetTableFromStoredProcedure("USP_Comprobantes_GetRelatedInvoicesConsolidadosByRFCAndOrigin", parametros, this.ConnectionString, 999);
                    _dDetails = SqlHelper.GetTableFromStoredProcedure("USP_Comprobantes_GetRelatedInvoicesConsolidadosDetailsByRFCAndOrigin", parametros, this.ConnectionString, 999);

                }

                // The initializer adds the header table first and the details table second. Adding
                // a DataTable that already belongs to another DataSet throws, and that lands in
                // the catch that returns null.
                DataSet _dResult = new DataSet
                {
                    Tables =
                    {
                        _dHeader,
                        _dDetails
                    }
                };

                // The last argument false creates the relation without a unique constraint on UUID
                // or a foreign key on ParentUUID. Duplicate header UUIDs and orphan detail rows
                // are kept rather than rejected. A null column from a missing name makes the
                // constructor throw, which returns null.
                DataRelation _dRel =
                    new DataRelation(
                        "Invoice",
                        _dHeader.Columns["UUID"],
                        _dDetails.Columns["ParentUUID"],
                        false);

                _dResult.Relations.Add(_dRel);
                return _dResult;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Se obtiene el XML del comprobate para su validacion en relaciones de facturacion
        /// </summary>
        /// <param name="ID">ID del comprobante</param>
        /// <param name="Module">Modulo de facturacion</param>
        public CLS_ResultInfo GetResult(int ID, InvoicesModule Module)
        {
            // Every exception raised inside, including the missing-XML one below, is rethrown as a
            // new plain Exception that carries only the original message text.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;

                string _HeaderTableName = string.Empty;
                string _cSchema = string.Empty;
                CLS_ResultInfo _ResultSet = new CLS_ResultInfo();

                // Facturacion reads the header table in the connection's own dbo schema; every
                // other module value reads it from the minetra-audit-viewer database.
                if (Module == InvoicesModule.Guardata)
                {
                    // GetHeaderTableName resolves the real table name from the key. If it returns
                    // null or empty, the query block is skipped and the method falls through to
                    // return null.
                    _HeaderTableName = objTable.GetHeaderTableName(cFurnAlias);
                    _cSchema = "dbo.";
                }
                else
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cClntAlias);
                    _cSchema = "[minetra-audit-viewer].dbo.";
                }


                if (!string.IsNullOrEmpty(_HeaderTableName))
                {
                    #region Get xml

                    DataTable _dt = new DataTable();

                    // ID is an int, so it is formatted as plain digits into the WHERE clause. For
                    // example, ID 42 in the Guardata branch with header table H gives "... FROM
                    // dbo.H where ID = 42". Only one row per ID is expected, because only the
                    // first row is read.
                    _dt = SqlHelper.ExecuteDatatable(string.Format("SELECT XMLGENERATED,Folio,Serie,UUID,emisor,ReceptorRFC,ReceptorRFC,EmisorRFC,VersionCFDI,Total,TipoCambio,ID FROM {0}{1} where ID = {2}", _cSchema, _HeaderTableName, ID), this.ConnectionString, 999);
                    if (_dt != null)
                    {
                        if (_dt.Rows.Count > 0)
                        {
                            _ResultSet.XML = _dt.Rows[0]["XMLGENERATED"].ToString();
                            _ResultSet.Folio = _dt.Rows[0]["Folio"].ToString();
                            _ResultSet.Serie = _dt.Rows[0]["Serie"].ToString();
                            _ResultSet.UUID = _dt.Rows[0]["UUID"].ToString();
                            // RFC takes the emisor column, while RFCEmisor takes the separate
                            // EmisorRFC column. The two are read independently and are not assumed
                            // to be equal.
                            _ResultSet.RFC = _dt.Rows[0]["emisor"].ToString();
                            _ResultSet.RFCEmisor = _dt.Rows[0]["EmisorRFC"].ToString();
                            _ResultSet.RFCReceptor = _dt.Rows[0]["ReceptorRFC"].ToString();
                            _ResultSet.VersionCFDI = _dt.Rows[0]["VersionCFDI"].ToString();
                            // The value is turned into text and parsed back, both under the
                            // current culture, so the decimal separator is the same on both sides
                            // of the round trip.
                            _ResultSet.Total = Convert.ToDouble(_dt.Rows[0]["Total"].ToString());
                            _ResultSet.TipoDeCambio = Convert.ToDouble(_dt.Rows[0]["TipoCambio"].ToString());
                            _ResultSet.Id = Convert.ToInt32(_dt.Rows[0]["ID"].ToString());

                        }
                    }
                    // An empty result and a matching row with an empty XMLGENERATED both end here.
                    // The caller receives this message as an exception rather than a partly filled
                    // CLS_ResultInfo.
                    if (string.IsNullOrEmpty(_ResultSet.XML))
                    {
                        throw new System.Exception("No se puede relacionar el comprobante si no existe el XML");
                    }

                    #endregion

                    return _ResultSet;
                }
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }

            // Reached only when the header table name did not resolve. Every other path returns
            // the filled result or throws.
            return null;
        }

        /// <summary>
        /// Description:Metodo para obtiene el sellado SAT del comprobante
        /// </summary>
        /// <param name="ID">ID del comprobante</param>
        /// <param name="Module">Modulo de facturacion</param>
        public string GetSelloSAT(int ID, InvoicesModule Module)
        {
            // As in GetResult, any failure is rethrown as a plain Exception that keeps only the
            // message.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;
                string _Result = string.Empty;
                string _HeaderTableName = string.Empty;
                string _CampoSelloSAT = string.Empty;
                string _Condicion = string.Empty;
                // This method resolves the table with the cFurn and cClnt keys, not the alias keys
                // GetResult uses. It also adds no schema or database prefix, so both branches
                // query the default database of ConnectionString. Only the seal column differs:
                // selloSAT or SATQRSeal. Both branches match on ID.
                if (Module == InvoicesModule.Guardata)
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cFurn);
                    _CampoSelloSAT = "selloSAT";
                    _Condicion = "ID";

                }
                else
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cClnt);
                    _CampoSelloSAT = "SATQRSeal";
                    _Condicion = "ID";
                }


                if (!string.IsNullOrEmpty(_HeaderTableName))
                {
                    #region Get xml

                    DataTable _dt = new DataTable();
                    // For example, ID 7 in the Guardata branch with table T builds "SELECT
                    // selloSAT FROM T where ID = 7".
                    _dt = SqlHelper.ExecuteDatatable(string.Format("SELECT {0} FROM {1} where {2} = {3}", _CampoSelloSAT, _HeaderTableName, _Condicion, ID), this.ConnectionString, 999);
                    if (_dt != null)
                    {
                        if (_dt.Rows.Count > 0)
                        {
                            // The seal column is read by the same name that was selected. A
                            // missing row or a null seal leaves the result as an empty string.
                            _Result = _dt.Rows[0][_CampoSelloSAT].ToString();
                        }
                    }
                    #endregion

                    // The empty string means no seal was found. The null return below happens only
                    // when the table name did not resolve.
                    return _Result;
                }
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }

            return null;
        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente de facturas y consolidados guardados en AuditaNET
        /// </summary>
        /// <param name="Module">Modulo de facturacion a consultar (Facturacion, AuditaNET, Ambos)</param>
        public string GetFacturasGuardataAndAuditaNET(InvoicesModule Module)
        {
            // Builds SQL text only and runs nothing. Any exception makes the method return null,
            // so callers must check for it before appending filters.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;


                string _HeaderTableName = string.Empty;
                string _Headercfd = string.Empty;
                string _ArticulosTableName = string.Empty;
                string _ArticulosCFDSchema = string.Empty;
                string _JoinCFD2 = string.Empty;

                // Both branches emit the same @TipoDeComprobante column, which the caller must
                // declare and set before running the text. Facturacion reads from dbo; any other
                // module reads from minetra-audit-viewer, with the complement, payment and
                // related-document tables listed ahead of the header.
                if (Module == InvoicesModule.Guardata)
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cFurnAlias);
                    // For Guardata with header table H, the FROM part comes out as "[dbo]." on its
                    // own line, followed by "[DC].[CFD],   H AS [COMP]" on a later line. No
                    // trailing join is added.
                    _ArticulosCFDSchema = "[DC].[CFD],";
                    _Headercfd = "    ,@TipoDeComprobante AS [TipoDeComprobante]";
                    _ArticulosTableName = "   [dbo].";
                }
                else
                {
                    // For the other modules, the FROM part lists the complement, payment and
                    // related-document tables before the header. The header then gets the trailing
                    // CFD2 join text on UUID.
                    _HeaderTableName = objTable.GetHeaderTableName(cClntAlias);
                    _ArticulosCFDSchema = " ";
                    _Headercfd = "    ,@TipoDeComprobante AS [TipoDeComprobante]";
                    _ArticulosTableName = "   [minetra-audit-viewer].[dbo].";
                    _ArticulosCFDSchema += "   [minetra-audit-viewer].[dbo].cfdi_complementos AS [CFD],";
                    _ArticulosCFDSchema += "   [minetra-audit-viewer].[dbo].DocumentoPago AS [DP],";
                    _ArticulosCFDSchema += "   [minetra-audit-viewer].[dbo].DoctoRelacionado AS [DR],";
                    _ArticulosCFDSchema += "   ";
                    _JoinCFD2 = " as [CFD2] On COMP.UUID = CFD2.UUID";
                }

                StringBuilder _sb = new StringBuilder();
                DataTable _dt = new DataTable();
                // This first line is a SQL line comment, so it has no effect when the text runs.
                _sb.AppendLine("-- CFD's revisar la forma en la que nos funciona esta funcionalidad con respecto a los listados de factura que hay que elegir ");
                _sb.AppendLine("SELECT ");
                _sb.AppendLine("    [COMP].*");
                _sb.AppendLine(_Headercfd);
                _sb.AppendLine("");
                _sb.AppendLine("FROM");
                _sb.AppendLine(_ArticulosTableName);
                _sb.AppendLine("");
                _sb.AppendLine("   ");
                _sb.AppendLine("   " + _ArticulosCFDSchema + "   " + _HeaderTableName + @" AS [COMP]" + _JoinCFD2 + " ");
                _sb.AppendLine();
                // The text ends with WHERE 1=1 so that callers can append any number of
                // conditions, each starting with AND, without checking whether a condition came
                // before.
                _sb.AppendLine("WHERE 1=1");
                return _sb.ToString();
            }
            catch (System.Exception _exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente de pagos guardados en AuditaNET
        /// </summary>
        /// <param name="Module">Modulo de facturacion a consultar (Facturacion, AuditaNET, Ambos)</param>
        public string GetPagosGuardataAndAuditaNET(InvoicesModule Module)
        {
            // Builds payment-query text only. Any exception makes the method return null.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;
                string _Cpr = string.Empty;
                string _DcDp = string.Empty;
                string _DpDr = string.Empty;
                string _HeaderTableName = string.Empty;
                string _Columns = string.Empty;
                string _Schema = string.Empty;
                string _CamposPagos = string.Empty;
                StringBuilder _sbJoins = new StringBuilder();

                // The branches differ only in the keys used to resolve the header, payment detail
                // and related-document tables, the schema prefix, and the column name used in the
                // filter: UUID for Guardata, UUIDRelation otherwise. The join text has the same
                // shape in both branches.
                if (Module == InvoicesModule.Guardata)
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cFurnAlias);
                    _DcDp = objTable.GetHeaderTableName(cDetailsAlias);
                    _DpDr = objTable.GetHeaderTableName(cPaymentsAlias);
                    _Cpr = "UUID";
                    _Columns = "    ,@TipoDeComprobante AS [TipoDeComprobante]";
                    _Schema = "   [dbo].";

                    // DCDP must be joined first, because the DPDR join and the CN join both read
                    // DCDP columns. Reordering these lines would reference DCDP before it is in
                    // scope.
                    _sbJoins.AppendLine("  LEFT JOIN "+_DcDp +" as [DCDP] with(nolock) on DCDP.UUIDPago = COMP.UUID ");
                    _sbJoins.AppendLine("  LEFT JOIN " +_DpDr +" as [DPDR] with(nolock) on DPDR.ID = DCDP.DocumentoPagoID");
                    _sbJoins.AppendLine("  Left Join [CN] with(nolock) on CN.UUID = DCDP.UUIDFactura");
                    _CamposPagos = "UUID";
                }
                else
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cClntAlias);
                    _DcDp = objTable.GetHeaderTableName(cAuditDetailsAlias);
                    _DpDr = objTable.GetHeaderTableName(cRelatedDocsAlias);
                    _Cpr = "UUIDRelation";
                    _Columns = "    ,@TipoDeComprobante AS [TipoDeComprobante]";
                    _Schema = "   [minetra-audit-viewer].[dbo].";

                    _sbJoins.AppendLine("  LEFT JOIN " + _DcDp + " as [DCDP] with(nolock) on DCDP.UUIDPago = COMP.UUID ");
                    _sbJoins.AppendLine("  LEFT JOIN " + _DpDr + " as [DPDR] with(nolock) on DPDR.ID = DCDP.DocumentoPagoID");
                    _sbJoins.AppendLine("  Left Join [CN] with(nolock) on CN.UUID = DCDP.UUIDFactura");
                    _CamposPagos = "UUIDRelation";
                }

                StringBuilder _sb = new StringBuilder();
                DataTable _dt = new DataTable();
                _sb.AppendLine("-- CFD's revisar la forma en la que nos funciona esta funcionalidad con respecto a los listados de factura que hay que elegir ");
                _sb.AppendLine("SELECT ");
                _sb.AppendLine("    [COMP].*");
                _sb.AppendLine(_Columns);
                // The filter column is selected a second time, after COMP.*, so the result has it
                // at a known position. It is UUID for Guardata and UUIDRelation otherwise.
                _sb.AppendLine("    ,COMP." + _CamposPagos + " ");
                _sb.AppendLine("");
                _sb.AppendLine("FROM");
                // Only this FROM reference carries the schema prefix. The subquery in the IN
                // filter uses the bare table name, which resolves against the default database of
                // the connection that runs the text.
                _sb.AppendLine(_Schema + _HeaderTableName + " as [COMP] with(nolock)");
                _sb.AppendLine(_sbJoins.ToString());
                _sb.AppendLine("");
                _sb.AppendLine();
                // These two markers are SQL block comments. They have no effect when run as they
                // are, but they mark points in the text around the WHERE clause.
                _sb.AppendLine("/*POST66EXECUTE */ ");
                _sb.AppendLine();
                _sb.AppendLine();
                _sb.AppendLine("WHERE 1=1");
                // Keeps only payments whose UUID or UUIDRelation is among header UUIDs received by
                // @EmisorRFC. The caller must declare @EmisorRFC and @TipoDeComprobante. Example
                // for Guardata with table H: " and COMP.UUID IN (Select [CN].[UUID] FROM H as CN
                // with(nolock) Where [CN].[ReceptorRFC] = @EmisorRFC)".
                _sb.AppendLine(" and COMP." + _Cpr + " IN (Select [CN].[UUID] FROM " + _HeaderTableName + " as CN with(nolock) Where [CN].[ReceptorRFC] = @EmisorRFC) ");
                _sb.AppendLine();
                _sb.AppendLine("/*POST66GROUPING*/");

                return _sb.ToString();
            }
            catch (System.Exception _exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente de detalles de facturas y consolidados guardados en AuditaNET
        /// </summary>
        public string GetDetFacdAuditaNET()
        {
            // Takes no module or connection, so every call returns the same text.
            try
            {
                // The constructor puts the SQL line comment in the buffer without a newline. The
                // AppendLine() right after it ends that comment line; without it, the SELECT would
                // be swallowed into the comment.
                StringBuilder _sb = new StringBuilder("-- CFD's revisar la forma en la que nos funciona esta funcionalidad con respecto a los listados de factura que hay que elegir ");
                _sb.AppendLine();
                _sb.AppendLine("SELECT ");
                _sb.AppendLine("    [CFD].*");
                // The caller's replacement for ?dDetails must also bring in a CFD2 source, because
                // nothing else in this text defines that alias.
                _sb.AppendLine("    ,[CFD2].Description");
                _sb.AppendLine("  /* CNA_PreciosConIva Precios,__PRECIOSCONVIVA");
                _sb.AppendLine("  CNA_iva PctIVA,_PORCENTAJEVA */");
                _sb.AppendLine("");
                _sb.AppendLine("FROM");
                // ?dDetails is a placeholder, and the text cannot run until the caller replaces it
                // with a table reference. That table then takes the CFD alias from the line after
                // the blank one.
                _sb.AppendLine("?dDetails");
                _sb.AppendLine("");
                _sb.AppendLine("   as [CFD] with(nolock)");
                _sb.AppendLine("  /* CNA_PreciosCIEPS Precios,_PRECIOSCONIEPS");
                _sb.AppendLine("  CNA_IEPS PctIEPS,_PORCENTAJEIEPS");
                _sb.AppendLine("  CNA_ISH PctISH,_PORCENTAJEISH */");
                _sb.AppendLine("WHERE 1=1");
                return _sb.ToString();
            }
            catch (System.Exception _exception)
            {
                // Returns null on any exception, like the other script builders in this class.
                return null;
            }

        }

        /// <summary>
        /// Description:Metodo para obtener las facturas y consolidados relacionados
        /// </summary>
        /// <param name="Modulo">Modulo de facturacion a consultar (Facturacion, AuditaNET, Ambos)</param>
        public DataTable GetRelatedInvoicesCallBack(ArticleType CurrentArticle, OriginType OriginType, InvoicesModule Modulo, string NewConnexion)
        {
            // Builds one batch and runs it on NewConnexion, not on ConnectionString. The batch
            // declares @TipoDeComprobante, assigns it from the CN or AR table, adds a Guardata
            // SELECT and/or an audit SELECT joined by UNION, then adds a tail chosen by module.
            // Failures are rethrown with a Spanish prefix.
            string _HeaderTableCFdNET = string.Empty;

            try
            {
                var _sbBuilder = new StringBuilder();
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                // The table names are resolved through NewConnexion, so they come from the same
                // database the batch will run on.
                objTable.ConnectionString = NewConnexion;


                // All eight names are resolved up front, and each may come back empty. The blocks
                // below are gated only on _htFurn and _htRcr; the other names are inserted into
                // the text as returned.
                string _htFurn = objTable.GetHeaderTableName(cFurnAlias);
                string _htRcr = objTable.GetHeaderTableName(cClntAlias);
                string _FuDetAlias = objTable.GetHeaderTableName(cDetailsAlias);
                string _RcrDetAlias = objTable.GetHeaderTableName(cAuditDetailsAlias);
                string _CFDetAlias = objTable.GetHeaderTableName(cPaymentsAlias);
                string _DADetAlias = objTable.GetHeaderTableName(cRelatedDocsAlias);
                string _htCmr = objTable.GetHeaderTableName(cFurn);
                string _htClnt = objTable.GetHeaderTableName(cClnt);
                // Conceptos reads the CN-key table and every other article type reads the AR-key
                // table. This is the table that supplies the value of @TipoDeComprobante.
                _HeaderTableCFdNET = (CurrentArticle == ArticleType.Conceptos) ? objTable.GetHeaderTableName("CN") : objTable.GetHeaderTableName("AR");
                string _EmisorRFC = String.Empty;
                string _ReceptorRFC = String.Empty;
                string _SubQTotal = String.Empty;
                string _Declarations = String.Empty;
                string _TipoDeComprobante = String.Empty;
                string _EmptyResult = String.Empty;
                // _EmptyResult is used in the tail when no invoice block applies. In that case the
                // batch still returns a single TipoDeComprobante column instead of no SELECT at
                // all.
                _TipoDeComprobante = "@TipoDeComprobante";
                _EmptyResult = "@TipoDeComprobante AS [TipoDeComprobante]";
                // The DECLARE is placed ahead of every SELECT, so the assignment and both invoice
                // blocks can reference the variable. If no assignment SELECT is emitted, the
                // variable stays NULL.
                _Declarations = Environment.NewLine + "DECLARE @TipoDeComprobante nvarchar(400)" + Environment.NewLine;
                // TotalEncontrado shows XMLTotal only when it differs from Total. For example,
                // Total 100 and XMLTotal 98 gives 98, while both equal to 100 gives 0.0. The
                // string contains no "[dbo]", so the later Replace calls leave it unchanged.
                _SubQTotal = "		,(case  when Total != XMLTotal\r\n			Then XMLTotal\r\n			Else 0.0\r\n			End\r\n         )AS [TotalEncontrado]";
                _sbBuilder.AppendLine();
                _sbBuilder.AppendLine("-- Relate Invoices");
                _sbBuilder.AppendLine(_Declarations);
                // All three cases emit the same assignment SELECT. They differ only in the columns
                // that become EmisorRFC and ReceptorRFC: Proveedores uses p.pvn_RFC and
                // cmp.cmp_TaxID, Clientes uses cmp.cmp_TaxID and c.cus_RFC, and any other origin
                // uses cmp.cmp_TaxID for both.
                switch (OriginType)
                {
                    case OriginType.Proveedores:

                        // The assignment is emitted when at least one header table resolved. With
                        // both names empty, it is skipped and the tail later returns the NULL
                        // variable.
                        if (!string.IsNullOrEmpty(_htFurn) || !string.IsNullOrEmpty(_htRcr))
                        {
                            if (CurrentArticle == ArticleType.Conceptos)
                            {
                                // Conceptos assigns from the TipoDeComprobante column; any other
                                // article type assigns from cmr_Comprobacfd.
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].TipoDeComprobante");
                            }
                            else
                            {
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].cmr_Comprobacfd");
                            }
                        }

                        _EmisorRFC = " ,[p].[pvn_RFC] as [EmisorRFC] ";
                        _ReceptorRFC = " ,[cmp].[cmp_TaxID] as [ReceptorRFC]";
                        break;


                    case OriginType.Clientes:
                        if (!string.IsNullOrEmpty(_htFurn) || !string.IsNullOrEmpty(_htRcr))
                        {
                            if (CurrentArticle == ArticleType.Conceptos)
                            {
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].TipoDeComprobante");
                            }
                            else
                            {
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].cmr_Comprobacfd");
                            }
                        }

                        _EmisorRFC = " ,[cmp].[cmp_TaxID] as [EmisorRFC] ";
                        _ReceptorRFC = " ,[c].[cus_RFC] as [ReceptorRFC] ";
                        break;

                    default:
                        if (!string.IsNullOrEmpty(_htFurn) || !string.IsNullOrEmpty(_htRcr))
                        {
                            if (CurrentArticle == ArticleType.Conceptos)
                            {
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].TipoDeComprobante");
                            }
                            else
                            {
                                _sbBuilder.AppendLine("SELECT " + _TipoDeComprobante + " = [dbo].[" + _HeaderTableCFdNET + "].cmr_Comprobacfd");
                            }
                        }

                        _EmisorRFC = " ,[cmp].[cmp_TaxID] as [EmisorRFC] ";
                        _ReceptorRFC = " ,[cmp].[cmp_TaxID] as [ReceptorRFC]";
                        break;
                }

                // The Guardata block is emitted only when its header name resolved and the module
                // is Guardata or Ambos. All of its tables are read from dbo in the database of
                // NewConnexion.
                if (!string.IsNullOrEmpty(_htFurn))
                {
                    if (Modulo == InvoicesModule.Guardata || Modulo == InvoicesModule.Ambos)
                    {
                        // UNION pairs columns by position, not by name. Any column added, removed
                        // or moved in this list has to be mirrored in the audit block's list
                        // below, or the combined query will not line up.
                        _sbBuilder.AppendLine("SELECT DISTINCT ");
                        _sbBuilder.AppendLine("");
                        _sbBuilder.AppendLine("   [" + _htFurn + @"].Selected");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].UUID");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].Folio");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + "].Series as [Serie]");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].PostedTo");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].Date as [FechaRelacionado] ");
                        _sbBuilder.AppendLine(" ,@TipoDeComprobante as [TipoDeComprobante]");
                        _sbBuilder.AppendLine(_EmisorRFC.Replace("[dbo]", string.Empty));
                        _sbBuilder.AppendLine(_ReceptorRFC);

                        _sbBuilder.AppendLine(" ,[CC].City  as [EmisorCiudad] ");
                        _sbBuilder.AppendLine(" ,[CS].State  as [EmisorEstado] ");
                        _sbBuilder.AppendLine(" ,[CCN].Country  as [EmisorPais] ");
                        _sbBuilder.AppendLine(" ,[CCPR].Name  as [EmisorReferencia] ");
                        _sbBuilder.AppendLine(" ,NULL  as [RerceptorCiudad] ");
                        _sbBuilder.AppendLine(" ,NULL  as [RerceptorEstado] ");
                        _sbBuilder.AppendLine(" ,NULL  as [RerceptorPais] ");
                        _sbBuilder.AppendLine(" ,NULL  as [ReceptorReferencia] ");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].Total as [Total] ");
                        _sbBuilder.AppendLine(" ,[" + _htCmr + @"].PostedAt as [FechaAlta] ");
                        // CONVERT style 108 formats the time as hh:mi:ss, which fits in
                        // VARCHAR(10). For example, a PostedAt of 14:05:09 on any date gives
                        // "14:05:09".
                        _sbBuilder.AppendLine(@" ,CONVERT(VARCHAR(10), [" + _htCmr + @"].PostedAt, 108) AS [HoraAlta] ");
                        // The WHERE clause keeps only Pending = 1, so in this block Pendiente
                        // always comes out as 'YES'.
                        _sbBuilder.AppendLine(@" ,(CASE WHEN [" + _htFurn + @"].Pending = 0 THEN 'NO' ELSE 'YES' END) AS [Pendiente] ");
                        // Guardata rows get the constants 0 and 1 for Guardada and Nuevo, while
                        // the audit block derives both from Pending.
                        _sbBuilder.AppendLine(" ,0 AS [Guardada] ");
                        _sbBuilder.AppendLine(" ,1 as [Nuevo] ");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].XMLGENERATED AS [XML]");
                        _sbBuilder.AppendLine(" ,NULL AS [EmisorId]");
                        _sbBuilder.AppendLine(" ,NULL AS [ReceptorId]");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].CurrencyID as [Currency] ");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].SerialNumber as [SN]");
                        _sbBuilder.AppendLine(" ,[" + _htFurn + @"].TICKETS as [Tickets]");
                        _sbBuilder.AppendLine(" ,[rpad].[pad_County] as [EmisorEstadoID]");
                        _sbBuilder.AppendLine(" ,[cpad].[pad_County] as [ReceptorEstadoID]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr1] as [EmisorDomicilio1]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr1] as [ReceptorDomicilio1]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr2] as [EmisorDomicilio2]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr2] as [ReceptorDomicilio2]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr3] as [EmisorDomicilio3]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr3] as [ReceptorDomicilio3]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr4] as [EmisorDomicilio4]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr4] as [ReceptorDomicilio4]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr5] as [EmisorDomicilio5]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr5] as [ReceptorDomicilio5]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Addr6] as [EmisorColonia]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Addr6] as [ReceptorColonia]");
                        _sbBuilder.AppendLine(" ,[p].[pvn_Zip] as [EmisorCodigoPostal]");
                        _sbBuilder.AppendLine(" ,[c].[cus_Zip] as [ReceptorCodigoPostal]");
                        _sbBuilder.AppendLine(_SubQTotal.Replace("[dbo]", string.Empty));
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine("		,[" + _htFurn + @"].Line as [Secuencia]");

                        _sbBuilder.AppendLine();
                        // Header and details are joined on ID with an INNER JOIN, so headers that
                        // have no detail row are left out of the result.
                        _sbBuilder.AppendLine("FROM dbo." + _htFurn + " as [" + _htFurn + "] with(nolock)");
                        _sbBuilder.AppendLine("INNER JOIN dbo." + _FuDetAlias + " as [" + _FuDetAlias + "] with(nolock) ON "+ _htFurn + @".ID = " + _FuDetAlias + @".ID");
                        _sbBuilder.AppendLine("LEFT JOIN dbo.CFD_Pais [CP] with(nolock) ON [p].pad_Pais_ID = [CP].CFD_PaisID");
                        _sbBuilder.AppendLine("LEFT JOIN dbo.CFD_CountryTokens as [CCPR] with(nolock) ON ([CCPR].CFD_CountryID = [CP].CFD_PaisID and [" + _htFurn + @"].LanguageID = [CCPR].CFD_SupportedLanguageID)                    ");

                        _sbBuilder.AppendLine(" LEFT JOIN dbo.CFD_City [CC] with(nolock) ON  [rpad].[pad_City] = [CC].CFD_CityID");
                        _sbBuilder.AppendLine(" LEFT JOIN dbo.CFD_State [CS] with(nolock) ON  [rpad].[pad_Country] = [CS].CFD_StateID");
                        _sbBuilder.AppendLine(" LEFT JOIN dbo.CFD_Country [CCN] with(nolock) ON  [rpad].[pad_Pais_ID] = [CCN].CFD_CountryID");

                        _sbBuilder.AppendLine(" LEFT JOIN dbo.CFD_MetododePago [CMP] with(nolock) ON  [" + _htFurn + @"].MetodoPago_ID = [CMP].CFD_MetododePagoID");
                        _sbBuilder.AppendLine("LEFT JOIN dbo.CFD_Supported_Language  [CSL] with(nolock) ON  [" + _htFurn + @"].LanguageID = [CSL].CFD_SupportedLanguageID ");
                        _sbBuilder.AppendLine("LEFT JOIN dbo.CFD_Formasdepago  [CF] with(nolock) ON  [" + _htFurn + @"].FormaPago = [CF].CFD_FormasdepagoID ");

                        // The terms join depends on the origin: Proveedores matches
                        // TMU_CFD_Termino_ID, Clientes matches TVU_CFD_Termino_ID, and any other
                        // origin adds an empty line instead of a join.
                        if (OriginType == OriginType.Proveedores)
                        {
                            _sbBuilder.AppendLine("	LEFT JOIN [dbo].[CFD_Termino] as [FT] with(nolock) ON [FT].CFD_TerminoID =  [TM].TMU_CFD_Termino_ID ");
                        }
                        else if (OriginType == OriginType.Clientes)
                        {
                            _sbBuilder.AppendLine("	LEFT JOIN [dbo].[CFD_Termino] as [FT] with(nolock) ON [FT].CFD_TerminoID =  [TM].TVU_CFD_Termino_ID ");
                        }
                        else
                        {
                            _sbBuilder.AppendLine("");
                        }
                        // Conceptos joins the cPaymentsAlias table on CFD_ID. Other article types
                        // join the cRelatedDocsAlias table on art_id, then the cFurn table on
                        // cmr_id.
                        if (CurrentArticle == ArticleType.Conceptos)
                        {
                            _sbBuilder.AppendLine("		LEFT JOIN dbo." + _CFDetAlias + " as [" + _CFDetAlias + "] with(nolock) on "+ _FuDetAlias + @".CFD_ID = " + _CFDetAlias + @".ID");
                        }
                        else
                        {
                            _sbBuilder.AppendLine("		LEFT JOIN dbo." + _DADetAlias + " as [" + _DADetAlias + "] with(nolock) on "+ _FuDetAlias + @".art_id = " + _DADetAlias + @".ART_ID ");
                            _sbBuilder.AppendLine("		LEFT JOIN dbo.[" + _htCmr + "] on " + _htCmr + ".cmr_id = " + _DADetAlias + ".TipoDeComprobante ");
                        }
                        // The Guardata rows are limited to the given @ComercerID and Pending = 1.
                        // The status and tax-type values are excluded as written.
                        _sbBuilder.AppendLine("WHERE 1=1 AND ("+ _htFurn + @".Status <> 2)");
                        _sbBuilder.AppendLine("	AND ("+ _htFurn + @".TaxType <> 11)");
                        _sbBuilder.AppendLine("	AND ("+ _htFurn + @".ComercerID = @ComercerID)");
                        _sbBuilder.AppendLine("	AND ("+ _htFurn + @".Pending = 1) ");
                    }
                }
                // The audit block is added only when its header table resolves and the module is
                // AuditaNET or Ambos. Its tables are read from the minetra-audit-viewer database.
                if (!string.IsNullOrEmpty(_htRcr))
                {
                    if (Modulo == InvoicesModule.AuditaNET || Modulo == InvoicesModule.Ambos)
                    {
                        _sbBuilder.AppendLine("");
                        // UNION without ALL also removes rows that are duplicated across the two
                        // blocks, on top of the DISTINCT inside each block.
                        _sbBuilder.AppendLine("UNION");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine("SELECT DISTINCT ");
                        _sbBuilder.AppendLine("   [" + _htRcr + @"].Selected");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + @"].UUID");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + @"].Folio");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + @"].Serie");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + @"].PostedTo");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + @"].FechaRelacionado ");
                        _sbBuilder.AppendLine(" ,@TipoDeComprobante as [TipoDeComprobante]");
                        _sbBuilder.AppendLine(_EmisorRFC.Replace("[dbo]", "[minetra-audit-viewer].[dbo]"));
                        _sbBuilder.AppendLine(_ReceptorRFC);


                        _sbBuilder.AppendLine(@" ,EmisorCiudad");
                        _sbBuilder.AppendLine(@" ,EmisorEstado");
                        _sbBuilder.AppendLine(@" ,EmisorPais");
                        _sbBuilder.AppendLine(@" ,ReceptorCiudad");
                        _sbBuilder.AppendLine(@" ,ReceptorEstado");
                        _sbBuilder.AppendLine(@" ,ReceptorPais");
                        _sbBuilder.AppendLine(@"		,[p].[Name] AS [EmisorReferencia]");
                        _sbBuilder.AppendLine(@"		,[c].[Name] AS [ReceptorReferencia]");
                        _sbBuilder.AppendLine(" ," + _htRcr + ".Total as [Total] ");
                        _sbBuilder.AppendLine(" ,[" + _htClnt + "].PostedAt as [FechaAlta] ");
                        _sbBuilder.AppendLine(" ,CONVERT(VARCHAR(10), [" + _htClnt + @"].PostedAt, 108) AS [HoraAlta] ");
                        _sbBuilder.AppendLine(" ,(CASE WHEN [" + _htRcr + @"].Pending = 0 THEN 'NO' ELSE 'YES' END) AS [Pendiente] ");
                        // Guardada is 'YES' when Pending = 0 and Nuevo is '0' in the same case.
                        // With the WHERE keeping Pending = 1, audit rows come out as Guardada 'NO'
                        // and Nuevo '1'.
                        _sbBuilder.AppendLine(" ,(CASE WHEN [" + _htRcr + "].Pending = 0 THEN 'YES'");
                        _sbBuilder.AppendLine(" ELSE ('NO')");
                        _sbBuilder.AppendLine(" END ) AS [Guardada] ");
                        _sbBuilder.AppendLine(" ,(CASE WHEN "+ _htRcr + @".Pending = 0 THEN '0' ELSE '1' END) AS [Nuevo] ");
                        _sbBuilder.AppendLine(" ," + _htRcr + ".XMLGENERATED AS [XML]");
                        _sbBuilder.AppendLine(" ,NULL AS [EmisorId]");
                        _sbBuilder.AppendLine(" ,NULL AS [ReceptorId]");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + "].CurrencyID as [Currency] ");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + "].SerialNumber as [SN]");
                        _sbBuilder.AppendLine(" ,[" + _htRcr + "].TICKETS as [Tickets]");
                        _sbBuilder.AppendLine(" ,[rpad].[pad_County] as [EmisorEstadoID]");
                        _sbBuilder.AppendLine(" ,[cpad].[pad_County] as [ReceptorEstadoID]");
                        _sbBuilder.AppendLine(" ,[p].[Addr1] as [EmisorDomicilio1]");
                        _sbBuilder.AppendLine(" ,[c].[Addr1] as [ReceptorDomicilio1]");
                        _sbBuilder.AppendLine(" ,[p].[Addr2] as [EmisorDomicilio2]");
                        _sbBuilder.AppendLine(" ,[c].[Addr2] as [ReceptorDomicilio2]");
                        _sbBuilder.AppendLine(" ,[p].[Addr3] as [EmisorDomicilio3]");
                        _sbBuilder.AppendLine(" ,[c].[Addr3] as [ReceptorDomicilio3]");
                        _sbBuilder.AppendLine(" ,[p].[Addr4] as [EmisorDomicilio4]");
                        _sbBuilder.AppendLine(" ,[c].[Addr4] as [ReceptorDomicilio4]");
                        _sbBuilder.AppendLine(" ,[p].[Addr5] as [EmisorDomicilio5]");
                        _sbBuilder.AppendLine(" ,[c].[Addr5] as [ReceptorDomicilio5]");
                        _sbBuilder.AppendLine(" ,[p].[Addr6] as [EmisorColonia]");
                        _sbBuilder.AppendLine(" ,[c].[Addr6] as [ReceptorColonia]");
                        _sbBuilder.AppendLine(" ,[p].[Zip] as [EmisorCodigoPostal]");
                        _sbBuilder.AppendLine(" ,[c].[Zip] as [ReceptorCodigoPostal]");
                        // Productos with the Proveedores or Clientes origin selects the TICKETS
                        // column directly. Every other combination selects StatusDescription under
                        // the name TICKETS.
                        if (CurrentArticle == ArticleType.Productos && (OriginType == OriginType.Proveedores || OriginType == OriginType.Clientes))
                        {
                            _sbBuilder.AppendLine(@" ,TICKETS    ");
                        }
                        else
                        {
                            _sbBuilder.AppendLine(@" ,StatusDescription as TICKETS    ");
                        }

                        _sbBuilder.AppendLine(_SubQTotal.Replace("[dbo]", "[minetra-audit-viewer].[dbo]"));
                        _sbBuilder.AppendLine("");
                        _sbBuilder.AppendLine("		,[" + _htRcr + @"].Line as [Secuencia]");
                        _sbBuilder.AppendLine();
                        // The audit header and details are read from the minetra-audit-viewer
                        // database on the server of NewConnexion. They are joined on ID with an
                        // INNER JOIN, as in the Guardata block.
                        _sbBuilder.AppendLine("from\r\n	[minetra-audit-viewer].dbo.[" + _htRcr + "] as [" + _htRcr + @"] with(nolock)");
                        _sbBuilder.AppendLine("inner join [minetra-audit-viewer].dbo.[" + _RcrDetAlias + "] as [" + _RcrDetAlias + @"] with(nolock) ON " + _htRcr + @".ID = " + _RcrDetAlias + @".ID");
                        if (OriginType == OriginType.Proveedores)
                        {
                            _sbBuilder.AppendLine("	LEFT JOIN [minetra-audit-viewer].[dbo].[CFD_Termino] as [FT] with(nolock) ON [FT].CFD_TerminoID =  [TM].TMU_CFD_Termino_ID ");
                        }
                        else if (OriginType == OriginType.Clientes)
                        {
                            _sbBuilder.AppendLine("	LEFT JOIN [minetra-audit-viewer].[dbo].[CFD_Termino] as [FT] with(nolock) ON [FT].CFD_TerminoID =  [TM].TVU_CFD_Termino_ID ");
                        }
                        else
                        {
                            _sbBuilder.AppendLine("");
                        }
                        // The article-type split mirrors the Guardata block: the cPaymentsAlias
                        // table is joined on CFD_ID for Conceptos, and the cRelatedDocsAlias table
                        // is joined on art_id otherwise, here with the minetra-audit-viewer
                        // prefix.
                        if (CurrentArticle == ArticleType.Conceptos)
                        {
                            _sbBuilder.AppendLine("		LEFT JOIN [minetra-audit-viewer].dbo." + _CFDetAlias + " as [" + _CFDetAlias + "] with(nolock) on "+ _RcrDetAlias +".CFD_ID = " + _CFDetAlias + @".ID");
                        }
                        else
                        {
                            _sbBuilder.AppendLine("		LEFT JOIN [minetra-audit-viewer].dbo." + _DADetAlias + " as [" + _DADetAlias + "] with(nolock) on "+ _RcrDetAlias +".art_id = "+ _DADetAlias + ".ART_ID ");
                        }
                        _sbBuilder.AppendLine("WHERE 1=1 AND ("+ _htRcr + ".Status <> 2)");
                        _sbBuilder.AppendLine("	AND ("+ _htRcr + ".TaxType <> 11)");
                        // Audit rows are filtered by ReceptorRFC = @EmisorRFC rather than by
                        // @ComercerID, and again only Pending = 1 rows are kept.
                        _sbBuilder.AppendLine("	AND ("+ _htRcr + ".ReceptorRFC = @EmisorRFC) ");
                        _sbBuilder.AppendLine("	AND ("+ _htRcr + ".Pending =1)");
                        _sbBuilder.AppendLine();
                    }



                }

                // The tail depends on the module and on which header names resolved. When no block
                // for the module could be built, it adds "SELECT @TipoDeComprobante AS
                // [TipoDeComprobante]"; otherwise it adds blank lines and a closing semicolon. For
                // example, Guardata with an empty _htFurn ends with the fallback SELECT.
                if (Modulo == InvoicesModule.Ambos)
                {
                    if (string.IsNullOrEmpty(_htFurn) && string.IsNullOrEmpty(_htRcr))
                    {
                        _sbBuilder.AppendLine(@"SELECT " + _EmptyResult);
                    }
                    else if (!string.IsNullOrEmpty(_htFurn) && !string.IsNullOrEmpty(_htRcr))
                    {
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@";");
                    }
                    else if (!string.IsNullOrEmpty(_htFurn))
                    {
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@";");
                    }
                    else
                    {
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@";");
                    }
                }
                else if (Modulo == InvoicesModule.Guardata)
                {
                    if (string.IsNullOrEmpty(_htFurn))
                    {
                        _sbBuilder.AppendLine(@"SELECT " + _EmptyResult);
                    }
                    else
                    {
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@";");
                    }
                }
                else if (Modulo == InvoicesModule.AuditaNET)
                {
                    if (string.IsNullOrEmpty(_htRcr))
                    {
                        _sbBuilder.AppendLine(@"SELECT " + _EmptyResult);
                    }
                    else
                    {
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine();
                        _sbBuilder.AppendLine(@"");
                        _sbBuilder.AppendLine(@";");
                    }
                }

                // The assembled text runs as one batch on NewConnexion, and SqlHelper's DataTable
                // result is returned directly.
                return SqlHelper.ExecuteDatatable(_sbBuilder.ToString(), NewConnexion, 9999999);
            }
            catch (System.Exception _exception)
            {
                // The prefix and the original message are joined with no separator. For example, a
                // message "Timeout" produces "Ocurrio un error al construir el queryTimeout".
                throw new System.Exception(string.Format(
                        "Ocurrio un error al construir el query{0}",
                        _exception.Message));
            }
        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente para los consolidados (Encabezado)
        /// </summary>
        public string GetScriptsConcentratedHeader()
        {
            // Passes through the shared cHelper's text. Any exception is rethrown as a plain
            // Exception that keeps only its message.
            try
            {
                return cHelper.GetScriptsConcentratedHeader();
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }
        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente para los consolidados (Detalles)
        /// </summary>
        public string GetScriptsConcentratedDetails()
        {
            // Same pass-through as the header script, here for the details text from cHelper.
            try
            {
                return cHelper.GetScriptsConcentratedDetails();
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }
        }

        /// <summary>
        /// Description:Metodo para construir query dinamicamente para los consolidados (Encabezado y Detalles)
        /// </summary>
        public string GetScriptsConcentratedHeaderAndDetails()
        {
            // Same pass-through again, here for the combined header-and-details text from cHelper.
            try
            {
                return cHelper.GetScriptsConcentratedHeaderAndDetails();
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }
        }

        /// <summary>
        /// Se obtiene el XML del comprobate para su validacion en relaciones de facturacion
        /// </summary>
        /// <param name="UUID">UUID del comprobante</param>
        public CLS_ResultInfo GetResultbyUUID(string UUID, InvoicesModule Module)
        {
            // Mirrors GetResult, but matches the row by UUID text instead of by numeric ID. The
            // mapping, the missing-XML exception and the message-only rethrow are the same.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;

                string _HeaderTableName = string.Empty;
                string _cSchema = string.Empty;
                CLS_ResultInfo _ResultSet = new CLS_ResultInfo();

                if (Module == InvoicesModule.Guardata)
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cFurnAlias);
                    _cSchema = "dbo.";
                }
                else
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cClntAlias);
                    _cSchema = "[minetra-audit-viewer].dbo.";
                }


                if (!string.IsNullOrEmpty(_HeaderTableName))
                {
                    #region Get xml

                    DataTable _dt = new DataTable();

                    string _query = string.Empty;
                    // Null becomes an empty string so that Replace cannot throw. Doubling each
                    // single quote keeps the value inside the SQL literal; for example, ab'c
                    // becomes 'ab''c'.
                    string _uuid = (UUID ?? string.Empty).Replace("'", "''");

                    // Both branches build the same text. The schema and table were already chosen
                    // above by module. with(nolock) reads without shared locks, so rows from
                    // uncommitted transactions can be returned.
                    if (Module == InvoicesModule.Guardata)
                    {
                        _query = "SELECT XMLGENERATED,Folio,Serie,UUID,emisor,ReceptorRFC,ReceptorRFC,EmisorRFC,VersionCFDI,Total,TipoCambio,ID FROM " + _cSchema + _HeaderTableName + @" with(nolock) 
                                 where UUID = '" + _uuid + "' ";
                    }
                    else
                    {
                        _query = "SELECT XMLGENERATED,Folio,Serie,UUID,emisor,ReceptorRFC,ReceptorRFC,EmisorRFC,VersionCFDI,Total,TipoCambio,ID FROM " + _cSchema + _HeaderTableName + @" with(nolock) 
                                 where UUID = '" + _uuid + "' ";
                    }

                    // If more than one row has the same UUID, only the first returned row is
                    // mapped below.
                    _dt = SqlHelper.ExecuteDatatable(_query, this.ConnectionString, 999);
                    if (_dt != null)
                    {
                        if (_dt.Rows.Count > 0)
                        {
                            _ResultSet.XML = _dt.Rows[0]["XMLGENERATED"].ToString();
                            _ResultSet.Folio = _dt.Rows[0]["Folio"].ToString();
                            _ResultSet.Serie = _dt.Rows[0]["Serie"].ToString();
                            _ResultSet.UUID = _dt.Rows[0]["UUID"].ToString();
                            _ResultSet.RFC = _dt.Rows[0]["emisor"].ToString();
                            _ResultSet.RFCEmisor = _dt.Rows[0]["EmisorRFC"].ToString();
                            _ResultSet.RFCReceptor = _dt.Rows[0]["ReceptorRFC"].ToString();
                            _ResultSet.VersionCFDI = _dt.Rows[0]["VersionCFDI"].ToString();
                            _ResultSet.Total = Convert.ToDouble(_dt.Rows[0]["Total"].ToString());
                            _ResultSet.TipoDeCambio = Convert.ToDouble(_dt.Rows[0]["TipoCambio"].ToString());
                            _ResultSet.Id = Convert.ToInt32(_dt.Rows[0]["ID"].ToString());

                        }
                    }
                    if (string.IsNullOrEmpty(_ResultSet.XML))
                    {
                        throw new System.Exception("No se puede relacionar el comprobante si no existe el XML");
                    }

                    #endregion

                    return _ResultSet;
                }
            }
            catch (System.Exception _exception)
            {
                throw new System.Exception(_exception.Message);
            }

            // Returned only when the header table name did not resolve for the chosen module.
            return null;
        }

        /// <summary>
        /// Description:Metodo para obtiene el ID del comprobante por UUID
        /// </summary>
        /// <param name="Module">Modulo de facturacion</param>
        public string GetIDByUUID(string UUID, InvoicesModule Module)
        {
            // Returns every ID whose row has the given UUID, joined with "||". For example,
            // matching rows with IDs 5 and 9 give "5||9", and no match gives an empty string.
            try
            {
                CLS_MAESTRA objTable = new CLS_MAESTRA();
                objTable.ConnectionString = this.ConnectionString;
                string _ID = string.Empty;
                string _HeaderTableName = string.Empty;
                string _query = string.Empty;
                // The same null handling and quote doubling as in GetResultbyUUID, so the UUID
                // stays inside its SQL literal.
                string _uuid = (UUID ?? string.Empty).Replace("'", "''");


                if (Module == InvoicesModule.Guardata)
                {
                    // The Guardata branch uses the bare table name, while the other branch adds
                    // the minetra-audit-viewer database and dbo schema before it.
                    _HeaderTableName = objTable.GetHeaderTableName(cFurnAlias);

                    // The table name carries no schema or database prefix, so it resolves against
                    // the default database of ConnectionString.
                    _query = @"SELECT ID FROM "+ _HeaderTableName + @" with(nolock) 
                                where UUID = '" + _uuid + "' " ;
                }
                else
                {
                    _HeaderTableName = objTable.GetHeaderTableName(cClntAlias);
                    _query = @"SELECT ID FROM [minetra-audit-viewer].dbo." + _HeaderTableName + @" with(nolock) 
                                where UUID = '" + _uuid + "' " ;
                }

                if (!string.IsNullOrEmpty(_query))
                {
                    #region Get ID

                    DataTable _dt = SqlHelper.ExecuteDatatable(_query, this.ConnectionString, 999);
                    if (_dt.Rows.Count > 0)
                    {
                        // IDs are concatenated in the order the rows come back. The query has no
                        // ORDER BY, so that order is whatever the database returns.
                        foreach (DataRow _dRow in _dt.Rows)
                        {
                            if (string.IsNullOrEmpty(_ID))
                            {
                                // A null ID gives empty text here, so the next row would start the
                                // string again instead of appending to it.
                                _ID = _dRow["ID"].ToString() ?? string.Empty;
                            }
                            else
                            {
                                // Each later ID is appended after a "||" separator. Callers that
                                // need the single values must split on it.
                                _ID = _ID + "||" + _dRow["ID"].ToString();
                            }
                        }
                    }
                    return _ID;
                    #endregion

                }
                return string.Empty;
            }
            catch (System.Exception)
            {
                // A bare throw rethrows the original exception with its type and stack trace,
                // unlike the other methods here, which wrap only the message.
                throw;
            }

        }
    }
}
