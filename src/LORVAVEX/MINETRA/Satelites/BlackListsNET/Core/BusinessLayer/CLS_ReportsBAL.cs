using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using Resources = global::BlackListCore.Properties.Resources;
    /// <summary>
    /// Registers or updates the stored report definitions (name, description, type, SQL text and
    /// filter questions) through CLS_ReportBAL, one method per report. Every get-or-create method
    /// finds its definition by the name string alone. Changing a name leaves the old row where it
    /// is, and the next call creates a new definition under the new name.
    /// </summary>
    public class CLS_ReportsBAL
    {
        #region Constantes Nombre de los reportes 

        /// <summary>
        /// A const string is copied into every assembly that reads it at build time, so a new value
        /// here reaches other projects only after they are rebuilt against this one.
        /// </summary>
        public const string ReportNameFact_AuditaNET = "GetFacturasLN_AuditaNET";
        public const string ReportNamePag_AuditaNET = "GetPagosLN_AuditaNET";
        public const string ReportNameFact_Guardata = "GetFacturasLN_Guardata";
        public const string ReportNamePag_Guardata = "GetPagosLN_Guardata";
        public const string ReportDetFac = "GetDetFAc";
        public const string ReportNameDetPag_Guardata = "GetPagosDETLN_Guardata";
        public const string ReportNameDetPag_AuditaNET = "GetPagosDETLN_AuditaNET";


        /// <summary>
        /// This is the same string GetOrCreateReportBitacoraVerification69And69B registers under,
        /// so a lookup by this constant finds that definition.
        /// </summary>
        public const string ReportNameBitacoras = "GetBitacoraVerification69And69B";
        /// <summary>
        /// The ResumenLN methods take their names from these four constants. Renaming one makes the
        /// next call create a new definition instead of updating the stored one.
        /// </summary>
        public const string ReportSummaryGeneral69B = "GetLoadSummaryGeneralA69B";
        /// <summary>
        /// getOrCreateReportSummaryGeneral69BTotal assigns this value as its report name, so the
        /// stored row carries exactly this text.
        /// </summary>
        public const string ReportSummaryGeneral69BTotal = "GetLoadSummaryGeneralA69BTotal";
        /// <summary>
        /// getOrCreateReportSummaryGeneral69BTotalAV assigns this value as its report name.
        /// </summary>
        public const string ReportSummaryGeneral69BTotalAV = "GetLoadSummaryGeneralA69BTotalAV";
        /// <summary>
        /// getOrCreateReportSummaryIndividual69B assigns this value as its report name.
        /// </summary>
        public const string ReportSummaryIndividual69B = "GetLoadSummaryIndividualA69B";

        #endregion

        #region Variables Globales 

        /// <summary>
        /// Backing store for ConnectionString. The DOF methods read it each time they build a
        /// CLS_MAESTRA, so a value set after construction applies from the next DOF call on.
        /// </summary>
        private string _ConnectionString;

        #endregion

        #region Propiedades 

        /// <summary>
        /// Writable from outside, so a caller can point the DOF table-name lookups at another
        /// database after construction. No other method of this class reads it.
        /// </summary>
        public String ConnectionString { get { return _ConnectionString; } set { _ConnectionString = value; } }

        #endregion 

        #region Constructores

        /// <summary>
        /// Reads the connection string from global configuration once per instance. Only the DOF
        /// methods pass it on, to CLS_MAESTRA, so their table names are resolved against this
        /// database.
        /// </summary>
        public CLS_ReportsBAL()
        {
            // The global value is copied once, here. A later change to SystemConnectionString does
            // not reach an instance that already exists unless ConnectionString is assigned again.
            ConnectionString = PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
        }

        #endregion

        #region Funciones Reportes Art 69

        public Int32 getOrCreateReportVerificationResultIndivisual69()
        {
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            // result changes at most twice, first by Save and then by a stored Id. A final 0
            // therefore means there was neither a stored row nor a save in this call.
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            // Used here only for the SQL text that one of its methods returns. A new DAL object is
            // created on every call.
            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            // GetReport and Save both go through this one instance, which is created fresh for
            // each call.
            BALReports = new CLS_ReportBAL();
            // The name is written as a literal rather than taken from a class constant, so any
            // other code that looks this report up has to repeat the same text.
            ReportName = "GetVerificationIndividualResults69";
            // GetReport may return null or an object without a valid Id. Both cases are treated as
            // "not stored yet".
            infoReport = BALReports.GetReport(ReportName);


            // Starting from an empty object means no earlier field carries over for a new report.
            // For a stored report, the loaded object is kept, so its Id and ActualizarPorChk reach
            // Save.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            // Name, description, type and SQL are overwritten on every call, so a saved definition
            // always follows this code.
            infoReport.Name = ReportName;
            // GetVerificationIndividualResults69AndTotal saves the same description, so the two
            // rows differ only in name and SQL.
            infoReport.Description = "Individual de Resultados Verificación Artículo 69";
            // Every definition registered by this class uses eReportType.Desconocido.
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The SQL is fetched on each call, even when the ActualizarPorChk check below turns
            // out false and the text is never saved.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCIndividual69();

            // The questions are rebuilt from scratch on each call, @EJERCICIO first and then
            // @PERIODO, both numeric with an equality operator.
            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            // New question objects are built on each call, so nothing from the questions stored
            // with an earlier definition is reused.
            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // FilterName is stored with its @ prefix, exactly as written.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            // In this class the numeric type string is always spelled "Numerico" without an
            // accent, while the text type is "Alfanumérico" with one.
            infoReportQuestion1.FieldType = "Numerico";
            // Every question registered by this class compares with "=".
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            // Because it is added second, @PERIODO follows @EJERCICIO in the list that Save
            // receives.
            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Nothing is written unless ActualizarPorChk is set on the loaded or new object. When
            // it is false, the stored row keeps its previous SQL and questions, and the values set
            // above exist only in memory.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // An existing Id overrides whatever Save returned, so for a stored report the result
            // is always its Id. With ActualizarPorChk false and no stored row, the method returns
            // 0.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Example: a stored row with Id 14 and ActualizarPorChk true is saved, and 14 is
            // returned whatever Save gave back. The same row with the flag false returns 14
            // without writing anything. A report with no stored row whose new object has the flag
            // false returns 0.
            return result;
        }

        /// <summary>
        /// Same flow as the individual Article 69 report, registered as
        /// GetVerificationIndividualResults69AndTotal with SQL from GetListaRFCIndividual69Total.
        /// </summary>
        public Int32 getOrCreateReportVerificationResultIndivisual69AndTotal()
        {
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            BALReports = new CLS_ReportBAL();
            ReportName = "GetVerificationIndividualResults69AndTotal";
            // Looked up under its own name, so this definition is a separate row from
            // GetVerificationIndividualResults69 even though the two share a description.
            infoReport = BALReports.GetReport(ReportName);


            // A lookup result with Id 0 or below is discarded together with whatever
            // ActualizarPorChk it carried, and only the blank object's flag is checked later.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            infoReport.Description = "Individual de Resultados Verificación Artículo 69";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The totals query comes from another method of the same DAL class that the individual
            // report uses.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCIndividual69Total();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // The stored FilterName is "@EJERCICIO;" with the semicolon inside the string. That is
            // one character longer than the "@EJERCICIO" of the individual report, and nothing
            // here trims it.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            // "@PERIODO;" carries the same trailing semicolon, so both questions of this
            // definition use the suffixed spelling.
            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // With ActualizarPorChk false, the totals SQL and the suffixed questions built above
            // are dropped, and the stored row keeps what it had.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id when there is one, otherwise Save's return, otherwise 0.
            return result;
        }

        /// <summary>
        /// Registers the general Article 69 result report with the same two numeric filters and the
        /// same save-and-return rules as the individual report.
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneral69()
        {
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69, a separate row from the individual
            // report.
            ReportName = "GetResultVerificationGeneral69";
            infoReport = BALReports.GetReport(ReportName);


            // A returned object with Id 0 or below is replaced, so its ActualizarPorChk value
            // never reaches the save check below. Only the new object's value counts.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            infoReport.Description = "Resultado General Verificación Artículo 69";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The general list query comes from GetListaRFCGeneral69 on CLS_Articulo69DAL.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain "@EJERCICIO", without the semicolon that the totals variants store.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            // Plain "@PERIODO", matching the individual report rather than the totals variants.
            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Save receives the report and both questions in one call, and when the flag is false
            // neither is written.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // For a row that already exists, its Id takes precedence over Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            return result;
        }

        /// <summary>
        /// General Article 69 report with totals. As in the other AndTotal variants, its filter
        /// names end with a semicolon.
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneral69AndTotal()
        {
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69AndTotal.
            ReportName = "GetResultVerificationGeneral69AndTotal";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // GetResultVerificationGeneral69 and the AV variant save this same description, so
            // three rows share the text and differ only in name and SQL.
            infoReport.Description = "Resultado General Verificación Artículo 69";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The totals SQL comes from GetListaRFCGeneral69AndTotal.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69AndTotal();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // The semicolon is part of the stored name, as in every AndTotal method of this class.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under the ActualizarPorChk flag of the loaded or new object.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's return for a new row, or 0.
            return result;
        }

        /// <summary>
        /// AV variant of the general totals report. It reuses the Article 69 description unchanged
        /// and keeps the semicolon-suffixed filter names.
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneral69AndTotalAV()
        {
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69AndTotalAV, a third row beside the
            // general and totals reports.
            ReportName = "GetResultVerificationGeneral69AndTotalAV";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            infoReport.Description = "Resultado General Verificación Artículo 69";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Apart from the name, this SQL call is the only line that differs from the totals
            // method.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69AndTotalAV();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Uses the same semicolon-suffixed names as the totals method, stored as written.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // With the flag false, the AV SQL fetched above is not saved.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id when one exists, otherwise Save's return or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o crea un nuevo registro para el reporte de acuse de Artículo 69
        /// </summary>
        public Int32 getOrCreateReportAcuseVerificacionArt69()
        {
            // Registers the Article 69 acknowledgement report. It holds the fixed SQL in Script,
            // no filter questions, and the template attached to the report row. The report is
            // saved first because the attachment is keyed by the report's Id.
            CLS_ReportInfo infoReport;
            // Filled only inside the ActualizarPorChk block further down, and never read when the
            // flag is false.
            CLS_FileAttachInfo infoAttach;
            // Ends up holding the report Id or 0, and is then reused as the attachment's IdSec, so
            // the report save and the attachment save share one key.
            int result = 0;
            CLS_MAESTRA DALMaestra = new CLS_MAESTRA();
            // Created after Script is built. GetReport and Save for the report both run through
            // it.
            CLS_ReportBAL BALReports;
            string ReportName;
            // Two SELECTs joined by UNION. The first half reads payments from SP_PurchasePayment,
            // with result keys starting 'PPURCHASE'. The second half reads purchases from
            // SP_Purchase, with keys starting 'PURCHASE'. UNION drops rows that are identical in
            // every column across the two halves.
            string Script = "select RTRIM(T1.C_RFC) + '-' + T1.G_RAZONSOCIAL + '-' + T2.REPORTNAME AS NOMBREINFORME," +
                                            "FECHAINFORME = convert(varchar, h.FECHAPAC, 103)," +
                                            "EJERCICIO = CONVERT(VARCHAR(4), D.EJERCICIO)," +
                                            "PERIODO = case When d.PERIODO = '17' then datepart(quarter, DP3.FECHAPAC) else DP2.CONTROLGROUP02 end," +
                                            "F1 = qt4.QuestionText," +
                                            "ANSWERF1 = qt4.Answer," +
                                            "F2 = qt3.QuestionText ," +
                                            "ANSWERF2 = qt3.Answer," +
                                            "F3 = qt2.QuestionText ," +
                                            "ANSWERF3 = qt2.Answer," +
                                            "F4 = qt1.QuestionText," +
                                            "ANSWERF4 = qt1.Answer," +
                                            "COLUMNAF4 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END," +
                                            "F5 = qt7.QuestionText," +
                                            "ANSWERF5 = qt7.Answer," +
                                            "ANSWERF6 = qt6.Answer," +
                                            "ANSWERF7 = qt5.Answer," +
                                            "COLUMNAF7 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END," +
                                            "ANSWERF8 = qt9.Answer," +
                                            "ANSWERF9 = qt8.Answer " +
                                     "FROM v_Art69Det_LN D " +
                                               "inner JOIN V_20_Empresa t1(NoLock) ON D.RFC=T1.C_RFC " +
                                               "inner JOIN REPORT R(NoLock) ON R.REPORTCODE = 'R69_REASONNOT69A' " +
                                               "INNER JOIN dbo.SP_PurchasePayment AS pag(NoLock)ON d.RFC = pag.RFC AND d.Ejercicio = YEAR(pag.TransactionDate) AND CASE WHEN d.Periodo = '17' THEN DATEPART(quarter, pag.TransactionDate)  ELSE  CASE WHEN d.periodo IN('16', '15', '05', '60', '01', '02', '03', '04', '05', '06', '07', '08', '09', '10', '11', '12') THEN MONTH(pag.TransactionDate) END END = CASE WHEN d.Periodo <> '17' THEN CONVERT(INT, d.Periodo) END " +
                                               "inner JOIN ReportQuestionResult c (NoLock)ON 'PPURCHASE' + convert(VARCHAR, pag.PPurchaseId) + '|' + convert(VARCHAR, pag.p_LayoutDetails_437Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id) = C.Keyxreg AND ReportId =  @REPORTID 	and answergroup = 'groupPrevioReasonNotReported' " +
                                               "inner join ReportQuestionResult qt1(NoLock)on  qt1.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id)+ '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt1.ReportId =  @REPORTID  and qt1.Serial = 'F4' " +
                                               "inner join ReportQuestionResult qt2(NoLock)on  qt2.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt2.ReportId = @REPORTID  and qt2.Serial = 'F3' " +
                                               "inner join ReportQuestionResult qt3(NoLock)on  qt3.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt3.ReportId = @REPORTID  and qt3.Serial = 'F2' " +
                                               "inner join ReportQuestionResult qt4(NoLock)on  qt4.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt4.ReportId = @REPORTID  and qt4.Serial = 'F1' " +
                                               "LEFT JOIN ReportQuestionResult qt5(NoLock)on  qt5.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt5.ReportId = @REPORTID  and qt5.Serial = 'F7' " +
                                               "LEFT JOIN ReportQuestionResult qt6(NoLock)on  qt6.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt6.ReportId = @REPORTID  and qt6.Serial = 'F6' " +
                                               "LEFT JOIN ReportQuestionResult qt7(NoLock)on  qt7.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id)+ '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt7.ReportId = @REPORTID  and qt7.Serial = 'F5' " +
                                               "LEFT JOIN ReportQuestionResult qt8(NoLock)on  qt8.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt8.ReportId = @REPORTID  and qt8.Serial = 'F8' " +
                                               "LEFT JOIN ReportQuestionResult qt9(NoLock)on  qt9.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT( varchar, pag.p_LayoutDetails_501Id)+ '|' + CONVERT( varchar, pag.p_LayoutDetails_471Id) and qt9.ReportId = @REPORTID  and qt9.Serial = 'F9' " +
                                               "left join $(HeaderBase)..SAT_BL_Header H on H.RFC = d.RFC and YEAR(H.FECHAPAC) = D.EJERCICIO AND H.P_LAYOUTDETAILS_501ID = 4168 " +                                                
                                               "left join $(HeaderBase)..SAT_BL_Details DP2 ON DP2.HEADERID = H.HEADERID AND DP2.P_LAYOUTDETAILS_501ID = 4168 AND DP2.CONTROLGROUP01 = 'PERIODO' " +
                                               "left join $(HeaderBase)..SAT_BL_Details DP3 ON DP3.HEADERID = H.HEADERID AND DP3.P_LAYOUTDETAILS_501ID = 4170 AND DP3.CONTROLGROUP01 = 'FECHAPAGO' " +
                                               "where ISNULL(T2.NOTRETURNREPORT, 0) = 0 and D.EJERCICIO = 2020 and qt4.Answer is not null " +
                                               "union " +
                                               "SELECT RTRIM(T1.C_RFC) + '-' + T1.G_RAZONSOCIAL  + '-' + T2.REPORTNAME as NOMBREINFORME," +
                                                "FECHAINFORME = convert(varchar, h.FECHAPAC, 103)," +
                                                "EJERCICIO = CONVERT(VARCHAR(4), D.EJERCICIO)," +
                                                "PERIODO = CASE WHEN d.PERIODO = '17'  THEN datepart(quarter, DP3.FECHAPAC) ELSE DP2.CONTROLGROUP02 END," +
                                                "F1 = qt4.QuestionText," +
                                                "ANSWERF1 = qt4.Answer," +
                                                "F2 = qt3.QuestionText ," +
                                                "ANSWERF2 = qt3.Answer," +
                                                "F3 = qt2.QuestionText ," +
                                                "ANSWERF3 = qt2.Answer," +
                                                "F4 = qt1.QuestionText," +
                                                "ANSWERF4 = qt1.Answer," +
                                                "COLUMNAF4 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END," +
                                                "F5 = qt7.QuestionText," +
                                                "ANSWERF5 = qt7.Answer," +
                                                "ANSWERF6 = qt6.Answer," +
                                                "ANSWERF7 = qt5.Answer," +
                                                "COLUMNAF7 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END," +
                                                 "ANSWERF8 = qt9.Answer," +
                                                "ANSWERF9 = qt8.Answer " +
                                       "FROM V_Art69Det_LN D " +
                                              "inner JOIN V_20_Empresa t1 (NoLock) ON D.RFC=T1.C_RFC " +
                                              "inner JOIN REPORT R(NoLock) ON R.REPORTCODE = 'R69_REASONNOT69A' " +
                                              "inner JOIN dbo.SP_Purchase AS sp(NoLock) ON d.RFC = SP.RFC AND d.Ejercicio = year(sp.OperationDate) AND CASE WHEN D.Periodo = '17' THEN  DATEPART(quarter, sp.OperationDate)  ELSE  CASE WHEN d.periodo IN('16', '15', '05', '60', '01', '02', '03', '04', '05', '06', '07', '08', '09', '10', '11', '12') THEN MONTH(sp.OperationDate) END END = CASE WHEN d.Periodo <> '17' THEN CONVERT(INT, d.Periodo) END " + 
                                              "inner join ReportQuestionResult c (NoLock)on 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|'  + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) = C.Keyxreg and ReportId = @REPORTID 	and answergroup = 'groupPrevioReasonNotReported' " +
                                              "inner join ReportQuestionResult qt1 (NoLock) on  qt1.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id)  + '|' +  convert(varchar, sp.p_LayoutDetails_501Id)+ '|'  + convert(varchar, sp.p_LayoutDetails_471Id) and qt1.ReportId = @REPORTID and qt1.Serial = 'F4' " +
                                              "inner join ReportQuestionResult qt2 (NoLock) on  qt2.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert(varchar,  sp.p_LayoutDetails_501Id)+ '|'  + convert(varchar, sp.p_LayoutDetails_471Id) and qt2.ReportId =@REPORTID   and qt2.Serial = 'F3' " +
                                              "inner join ReportQuestionResult qt3 (NoLock) on  qt3.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId)+ '|'   + convert(varchar, sp.p_LayoutDetails_437Id ) + '|' +  convert(varchar, sp.p_LayoutDetails_501Id)+ '|'  + convert(varchar, sp.p_LayoutDetails_471Id) and qt3.ReportId = @REPORTID  and qt3.Serial = 'F2' " +
                                              "inner join ReportQuestionResult qt4 (NoLock) on  qt4.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' +  convert(varchar,  sp.p_LayoutDetails_501Id) + '|' + convert(varchar, sp.p_LayoutDetails_471Id) and qt4.ReportId = @REPORTID  and qt4.Serial = 'F1' " +
                                              "LEFT JOIN ReportQuestionResult qt5 (NoLock) on  qt5.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' +  convert(varchar,  sp.p_LayoutDetails_501Id)+ '|' + convert(varchar, sp.p_LayoutDetails_471Id) and qt5.ReportId = @REPORTID and qt5.Serial = 'F7' " +
                                              "LEFT JOIN ReportQuestionResult qt6 (NoLock) on  qt6.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert( varchar, sp.p_LayoutDetails_501Id) + '|' + convert(varchar, sp.p_LayoutDetails_471Id) and qt6.ReportId = @REPORTID and qt6.Serial = 'F6' " +
                                              "LEFT JOIN ReportQuestionResult qt7 (NoLock) on  qt7.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert( varchar, sp.p_LayoutDetails_501Id) + '|' + convert(varchar, sp.p_LayoutDetails_471Id) and qt7.ReportId = @REPORTID and qt7.Serial = 'F5' " +
                                              "LEFT JOIN ReportQuestionResult qt8 (NoLock) on  qt8.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert( varchar, sp.p_LayoutDetails_501Id) + '|' + convert(varchar, sp.p_LayoutDetails_471Id) and qt8.ReportId = @REPORTID and qt8.Serial = 'F8' " +
                                              "LEFT JOIN ReportQuestionResult qt9 (NoLock) on  qt9.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert( varchar, sp.p_LayoutDetails_501Id) + '|'  + convert(varchar, sp.p_LayoutDetails_471Id) and qt9.ReportId = @REPORTID  and qt9.Serial = 'F9' " +
                                              "left join $(HeaderBase)..SAT_BL_Header H on H.RFC = d.RFC and YEAR(H.FECHAPAC) = D.EJERCICIO AND H.P_LAYOUTDETAILS_501ID = 4168 " +
                                                "left join $(HeaderBase)..SAT_BL_Details DP2 ON DP2.HEADERID = H.HEADERID AND DP2.P_LAYOUTDETAILS_501ID = 4168 AND DP2.CONTROLGROUP01 = 'PERIODO' " +
                                                "left join $(HeaderBase)..SAT_BL_Details DP3 ON DP3.HEADERID = H.HEADERID AND DP3.P_LAYOUTDETAILS_501ID = 4170 AND DP3.CONTROLGROUP01 = 'FECHAPAGO' " +
                                              "where ISNULL(T2.NOTRETURNREPORT, 0) = 0 and D.EJERCICIO = 2020 and qt4.Answer is not null ";

            // The fragments of Script are joined with +, and most of them end in a space or a
            // comma. That trailing character is what separates one SQL clause from the next, so
            // dropping it would fuse two tokens.
            BALReports = new CLS_ReportBAL();
            // Keys in ReportQuestionResult.Keyxreg are a prefix plus four ids joined by '|'. A
            // payment with PPurchaseId 12 and layout ids 3, 7 and 9 matches 'PPURCHASE12|3|7|9',
            // and a purchase with PurchaseId 12 and the same ids matches 'PURCHASE12|3|7|9'.
            ReportName = "GetReasonNotVerificationResultGeneral69";
            // In Script, the inner joins to qt1 through qt4 (serials F4, F3, F2 and F1) keep a
            // payment or purchase only when all four answers exist for @REPORTID, and the WHERE
            // clause also requires the F1 answer to be non-null. qt5 to qt9 are left joins, so
            // missing later answers come back as NULL columns.
            infoReport = BALReports.GetReport(ReportName);


            // Script names its output by serial rather than by alias: F1 and ANSWERF1 come from
            // qt4, F2 from qt3, F3 from qt2, F4 from qt1, F5 from qt7, ANSWERF6 from qt6 and
            // ANSWERF7 from qt5.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            // COLUMNAF4 and COLUMNAF7 both come from the c row's Columna. Columna 5 gives
            // '(Columna : 5)' in each, while 0, a negative value or NULL gives an empty string.
            infoReport.Name = ReportName;
            // In Script, dates are matched by year and, for a numbered period, by month. With
            // Ejercicio 2020 and Periodo '03', a payment joins when its TransactionDate falls in
            // March 2020, and a purchase joins when its OperationDate does.
            infoReport.Description = "Motivo General no Verificación Artículo 69";
            // FECHAINFORME formats the header's FECHAPAC with style 103, dd/mm/yyyy. PERIODO is
            // the quarter of DP3's FECHAPAC for Periodo '17' and DP2's CONTROLGROUP02 otherwise.
            // All three come from left joins, so they are NULL when no header row matches.
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The REPORT join in Script is tied only to the report code and not to any column of
            // D, so every REPORT row with that code pairs with every detail row. $(HeaderBase)
            // stays in the saved text, because this method replaces nothing in Script, unlike the
            // DOF methods, which fill their brace placeholders before saving.
            infoReport.SQLStatement = Script;

            // The question list is saved empty. @REPORTID, the only parameter Script uses, gets no
            // question here.
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            // The empty question list is passed to Save as it is, so a stored definition ends up
            // with no questions.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // For a stored report this replaces Save's return with the row's Id. The attachment
            // below relies on result holding that Id.
            if (infoReport.Id > 0)
                result = infoReport.Id;


            // Runs under the same flag as the report save, so the template is attached only in a
            // call that also saved the report.
            if (infoReport.ActualizarPorChk)
            {
                // Image1 is read only in a call that also saved the report definition.
                byte[] data = Resources.Image1;
                // GetFileAttach and Save for the attachment both go through this one instance.
                CLS_FileAttach infoAttachBAL = new CLS_FileAttach();
                // The attachment is found by the program key "CLS_Report" plus the report Id. Any
                // other ProgramSec text would not find it.
                infoAttach = infoAttachBAL.GetFileAttach("CLS_Report", result, false);

                // A missing or unsaved attachment starts as a new object. ProgramSec and IdSec are
                // set again below, so an existing attachment stays linked to this report.
                if (infoAttach == null || infoAttach.Id <= 0)
                    infoAttach = new CLS_FileAttachInfo { ProgramSec = "CLS_Report", IdSec = result };

                infoAttach.ProgramSec = "CLS_Report";
                infoAttach.IdSec = result;
                // AttachDate is refreshed on every run, even when the template bytes have not
                // changed.
                infoAttach.AttachDate = DateTime.Now;
                // The bytes from Resources.Image1 are stored under this file name, replacing
                // whatever the attachment held before.
                infoAttach.FileName = "RPT_ACUSE_ART_69.rpt";
                infoAttach.FileData = data;

                // Runs after the report save, so by the time this call is made the report
                // definition has already been written.
                infoAttachBAL.Save(infoAttach);
            }

            // Returns the report Id, never the attachment's Id.
            return result;
        }



        /// <summary>
        /// Obtiene o crea un nuevo registro para el reporte de acuse de Artículo 69B
        /// </summary>
        public Int32 getOrCreateReportAcuseVerificacionArt69B()
        {
            // Registers the Article 69 B acknowledgement report. It holds the fixed SQL in Script,
            // no filter questions, and the Resources.Image2 template stored as
            // RPT_ACUSE_ART_69B.rpt. As in the Article 69 version, the report is saved before the
            // attachment that points to it.
            CLS_ReportInfo infoReport;
            // Touched only inside the ActualizarPorChk block at the end of the method.
            CLS_FileAttachInfo infoAttach;
            // Becomes the report Id or 0, and then serves as the attachment's IdSec.
            int result = 0;
            CLS_MAESTRA DALMaestra = new CLS_MAESTRA();
            // GetReport and Save for the 69 B report go through the instance that is created after
            // Script.
            CLS_ReportBAL BALReports;
            string ReportName;
            // This script has the same shape as the Article 69 one, but reads V_Art69BDet_LN and
            // report code 'R69B_REASONNOT69B'. The key layout, the reversed alias mapping, the F1
            // to F4 inner joins, the 2020 filter and the $(HeaderBase) token are all identical.
            string Script = "select RTRIM(T1.C_RFC) + '-' + T1.G_RAZONSOCIAL + '-' + T2.REPORTNAME AS NOMBREINFORME,  " +
                                        "FECHAINFORME = convert(varchar, h.FECHAPAC, 103), " +
                                        "EJERCICIO = CONVERT(VARCHAR(4), D.EJERCICIO), " +
                                        "PERIODO = case When d.PERIODO = '17' then datepart(quarter, DP3.FECHAPAC) else DP2.CONTROLGROUP02 end, " +
                                        "F1 = qt4.QuestionText, " +
                                        "ANSWERF1 = qt4.Answer, " +
                                        "F2 = qt3.QuestionText , " +
                                        "ANSWERF2 = qt3.Answer, " +
                                        "F3 = qt2.QuestionText , " +
                                        "ANSWERF3 = qt2.Answer, " +
                                        "F4 = qt1.QuestionText, " +
                                        "ANSWERF4 = qt1.Answer, " +
                                        "COLUMNAF4 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END, " +
                                        "F5 = qt7.QuestionText, " +
                                        "ANSWERF5 = qt7.Answer, " +
                                        "ANSWERF6 = qt6.Answer, " +
                                        "ANSWERF7 = qt5.Answer, " +
                                        "COLUMNAF7 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END, " +
                                        "ANSWERF8 = qt9.Answer, " +
                                        "ANSWERF9 = qt8.Answer " +
                                "FROM V_Art69BDet_LN D " +
                                    "inner JOIN V_20_Empresa t1(NoLock) ON D.RFC=T1.C_RFC " +
                                    "inner JOIN REPORT R(NoLock) ON R.REPORTCODE = 'R69B_REASONNOT69B' " +
                                    "INNER JOIN dbo.SP_PurchasePayment AS pag(NoLock)ON d.RFC = pag.RFC AND d.Ejercicio = YEAR(pag.TransactionDate) AND CASE WHEN d.Periodo = '17' THEN DATEPART(quarter, pag.TransactionDate) ELSE  CASE WHEN d.periodo IN('16', '15', '05', '60', '01', '02', '03', '04', '05', '06', '07', '08', '09', '10', '11', '12') THEN MONTH(pag.TransactionDate) END END = CASE WHEN d.Periodo <> '17' THEN CONVERT(INT, d.Periodo) END " +
                                    "inner join ReportQuestionResult c (NoLock)on 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|'  + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + convert(varchar, pag.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id) = C.Keyxreg and ReportId = @REPORTID " +
                                    "inner join ReportQuestionResult qt1 (NoLock) on  qt1.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id)  and qt1.ReportId = @REPORTID and qt1.Serial = 'F4' " +
                                    "inner join ReportQuestionResult qt2 (NoLock) on  qt2.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_501Id)+ '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id) and qt2.ReportId = @REPORTID  and qt2.Serial = 'F3' " +
                                    "inner join ReportQuestionResult qt3 (NoLock) on  qt3.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id) and qt3.ReportId = @REPORTID and qt3.Serial = 'F2' " +
                                    "inner join ReportQuestionResult qt4 (NoLock) on  qt4.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, pag.p_LayoutDetails_471Id) and qt4.ReportId = @REPORTID  and qt4.Serial = 'F1' " +
                                    "LEFT JOIN ReportQuestionResult qt5 (NoLock) on  qt5.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_471Id) and qt5.ReportId = @REPORTID and qt5.Serial = 'F7' " +
                                    "LEFT JOIN ReportQuestionResult qt6 (NoLock) on  qt6.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_471Id) and qt6.ReportId = @REPORTID  and qt6.Serial = 'F6' " +
                                    "LEFT JOIN ReportQuestionResult qt7 (NoLock) on  qt7.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_471Id) and qt7.ReportId = @REPORTID  and qt7.Serial = 'F5' " +
                                    "LEFT JOIN ReportQuestionResult qt8 (NoLock) on  qt8.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id)  + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_471Id) and qt8.ReportId = @REPORTID  and qt8.Serial = 'F8' " +
                                    "LEFT JOIN ReportQuestionResult qt9 (NoLock) on  qt9.Keyxreg = 'PPURCHASE' + convert(varchar, pag.PPurchaseId) + '|' + convert(varchar, pag.p_LayoutDetails_437Id) + '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_501Id)+ '|' + CONVERT(VARCHAR, pag.p_LayoutDetails_471Id) and qt9.ReportId = @REPORTID and qt9.Serial = 'F9' " +
                                    "left join $(HeaderBase)..SAT_BL_Header H on H.RFC = d.RFC and YEAR(H.FECHAPAC) = D.EJERCICIO AND H.P_LAYOUTDETAILS_501ID = 4168 " +
                                             "left join $(HeaderBase)..SAT_BL_Details DP2 ON DP2.HEADERID = H.HEADERID AND DP2.P_LAYOUTDETAILS_501ID = 4168 AND DP2.CONTROLGROUP01 = 'PERIODO' " +
                                             "left join $(HeaderBase)..SAT_BL_Details DP3 ON DP3.HEADERID = H.HEADERID AND DP3.P_LAYOUTDETAILS_501ID = 4170 AND DP3.CONTROLGROUP01 = 'FECHAPAGO' " +
                                    "where ISNULL(T2.NOTRETURNREPORT, 0) = 0 and D.EJERCICIO = 2020 and qt4.Answer is not null " +
                                "union " +
                                "SELECT RTRIM(T1.C_RFC) + '-' + T1.G_RAZONSOCIAL  + '-' + T2.REPORTNAME as NOMBREINFORME, " +
                                    "FECHAINFORME = convert(varchar, h.FECHAPAC, 103), " +
                                    "EJERCICIO = CONVERT(VARCHAR(4), D.EJERCICIO), " +
                                    "PERIODO = CASE WHEN d.PERIODO = '17' THEN  datepart(quarter, DP3.FECHAPAC)  ELSE DP2.CONTROLGROUP02 END, " +
                                    "F1 = qt4.QuestionText, " +
                                    "ANSWERF1 = qt4.Answer, " +
                                    "F2 = qt3.QuestionText , " +
                                    "ANSWERF2 = qt3.Answer, " +
                                    "F3 = qt2.QuestionText , " +
                                    "ANSWERF3 = qt2.Answer, " +
                                    "F4 = qt1.QuestionText, " +
                                    "ANSWERF4 = qt1.Answer, " +
                                    "COLUMNAF4 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END, " +
                                    "F5 = qt7.QuestionText, " +
                                    "ANSWERF5 = qt7.Answer, " +
                                    "ANSWERF6 = qt6.Answer, " +
                                    "ANSWERF7 = qt5.Answer, " +
                                    "COLUMNAF7 = CASE WHEN C.Columna > 0 THEN '(Columna : '+ CONVERT(VARCHAR(2000),C.Columna) + ')' ELSE '' END, " +
                                     "ANSWERF8 = qt9.Answer, " +
                                    "ANSWERF9 = qt8.Answer " +
                            "FROM V_Art69BDet_LN D " +
                                 "inner JOIN V_20_Empresa t1(NoLock) ON D.RFC=T1.C_RFC " +
                                "inner JOIN REPORT R (NoLock) ON R.REPORTCODE = 'R69B_REASONNOT69B' " +
                                "inner JOIN dbo.SP_Purchase AS sp(NoLock) ON d.RFC = SP.RFC AND d.Ejercicio = year(sp.OperationDate) AND CASE WHEN D.Periodo = '17' THEN  DATEPART(quarter, sp.OperationDate) ELSE  CASE WHEN d.periodo IN('16', '15', '05', '60', '01', '02', '03', '04', '05', '06', '07', '08', '09', '10', '11', '12') THEN MONTH(sp.OperationDate) END END = CASE WHEN d.Periodo <> '17' THEN CONVERT(INT, d.Periodo) END " +
                                "inner join ReportQuestionResult c(NoLock) on  'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id)  + '|' + convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id)= C.Keyxreg and ReportId = @REPORTID " +
                                "inner join ReportQuestionResult qt1 (NoLock)on  qt1.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert(varchar, sp.p_LayoutDetails_501Id)+ '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt1.ReportId = @REPORTID  and qt1.Serial = 'F4' " +
                                "inner join ReportQuestionResult qt2 (NoLock)on  qt2.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id)  + '|' + convert(varchar, sp.p_LayoutDetails_501Id) + '|'+ CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt2.ReportId = @REPORTID and qt2.Serial = 'F3' " +
                                "inner join ReportQuestionResult qt3 (NoLock)on  qt3.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' + convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt3.ReportId = @REPORTID  and qt3.Serial = 'F2' " +
                                "inner join ReportQuestionResult qt4 (NoLock) on qt4.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' +  convert(varchar, sp.p_LayoutDetails_501Id) +  '|'+ CONVERT (VARCHAR, sp.p_LayoutDetails_471Id)   and qt4.ReportId = @REPORTID  and qt4.Serial = 'F1' " +
                                "LEFT JOIN ReportQuestionResult qt5 (NoLock)on   qt5.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id)  + '|' +  convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt5.ReportId = @REPORTID and qt5.Serial = 'F7' " +
                                "LEFT JOIN ReportQuestionResult qt6 (NoLock) on  qt6.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) +  '|' +  convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt6.ReportId = @REPORTID and qt6.Serial = 'F6' " +
                                "LEFT JOIN ReportQuestionResult qt7 (NoLock) on  qt7.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) +  '|' +  convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id)  and qt7.ReportId = @REPORTID and qt7.Serial = 'F5' " +
                                "LEFT JOIN ReportQuestionResult qt8 (NoLock) on  qt8.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id)  + '|' +   convert(varchar, sp.p_LayoutDetails_501Id)+ '|'  + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt8.ReportId = @REPORTID and qt8.Serial = 'F8' " +
                                "LEFT JOIN ReportQuestionResult qt9 (NoLock) on  qt9.Keyxreg = 'PURCHASE' + convert(varchar, sp.PurchaseId) + '|' + convert(varchar, sp.p_LayoutDetails_437Id) + '|' +  convert(varchar, sp.p_LayoutDetails_501Id) + '|' + CONVERT (VARCHAR, sp.p_LayoutDetails_471Id) and qt9.ReportId = @REPORTID and qt9.Serial = 'F9' " +
                                "left join $(HeaderBase)..SAT_BL_Header H on H.RFC = d.RFC and YEAR(H.FECHAPAC) = D.EJERCICIO AND H.P_LAYOUTDETAILS_501ID = 4168 " +
                                "left join $(HeaderBase)..SAT_BL_Details DP2 ON DP2.HEADERID = H.HEADERID AND DP2.P_LAYOUTDETAILS_501ID = 4168 AND DP2.CONTROLGROUP01 = 'PERIODO' " +
                                "left join $(HeaderBase)..SAT_BL_Details DP3 ON DP3.HEADERID = H.HEADERID AND DP3.P_LAYOUTDETAILS_501ID = 4170 AND DP3.CONTROLGROUP01 = 'FECHAPAGO' " +
                            "where ISNULL(T2.NOTRETURNREPORT, 0) = 0 and D.EJERCICIO = 2020 and qt4.Answer is not null ";


            // In this script the c join matches on Keyxreg and ReportId alone, without the
            // answergroup condition of the Article 69 script. Any result row stored under the key
            // for @REPORTID therefore joins as c.
            BALReports = new CLS_ReportBAL();
            // Registered as GetReasonNotVerificationResultGeneral69B, separate from the Article 69
            // acknowledgement row.
            ReportName = "GetReasonNotVerificationResultGeneral69B";
            infoReport = BALReports.GetReport(ReportName);


            // A result with Id 0 or below is replaced by a blank object, and so is its flag.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Differs from the Article 69 description only in its 69B ending.
            infoReport.Description = "Motivo General no Verificación Artículo 69B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The script is stored as it was built, so @REPORTID and $(HeaderBase) stay in the
            // saved text.
            infoReport.SQLStatement = Script;

            // The question list is saved empty, as in the Article 69 acknowledgement; @REPORTID
            // gets no question.
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // result must hold the report's Id before the attachment lookup that follows.
            if (infoReport.Id > 0)
                result = infoReport.Id;


            // The template is written only when the report itself was saved in this call.
            if (infoReport.ActualizarPorChk)
            {
                // Image2 rather than Image1, so each acknowledgement report keeps its own template
                // bytes.
                byte[] data = Resources.Image2;
                // One instance serves both the lookup and the save of the attachment.
                CLS_FileAttach infoAttachBAL = new CLS_FileAttach();
                // Same key pair as the Article 69 acknowledgement, so each report row has its own
                // attachment.
                infoAttach = infoAttachBAL.GetFileAttach("CLS_Report", result, false);

                // A new attachment object starts already keyed to this report.
                if (infoAttach == null || infoAttach.Id <= 0)
                    infoAttach = new CLS_FileAttachInfo { ProgramSec = "CLS_Report", IdSec = result };

                infoAttach.ProgramSec = "CLS_Report";
                infoAttach.IdSec = result;
                // The date is refreshed on every run.
                infoAttach.AttachDate = DateTime.Now;
                // The file name distinguishes this template from RPT_ACUSE_ART_69.rpt.
                infoAttach.FileName = "RPT_ACUSE_ART_69B.rpt";
                infoAttach.FileData = data;

                // Written after the report row, which has already been saved by the time this
                // runs.
                infoAttachBAL.Save(infoAttach);
            }


            // Returns the report Id, not the attachment's Id.
            return result;
        }

        /// <summary>
        /// Obtiene la ruta del archivo RPT del reporte especificado
        /// </summary>
        public string LookForReportRPT(string ReportName)
        {


            // Every exception from GetReport, from GetRPTFilePath or from the null check below
            // leaves the method through the catch block.
            try
            {
                // Resolves the template file path for a report name, with the application startup
                // folder as the base. Only a null lookup raises the "not configured" exception;
                // any returned object has its Id passed on as it is.
                string PathReport = System.Windows.Forms.Application.StartupPath;
                // Starts as null, and only an explicit null from GetReport reaches the "not
                // configured" exception.
                CLS_ReportInfo infoReportInfoAttach = null;
                // A separate CLS_ReportBAL instance that is only used to read. Nothing in this
                // method creates or updates a definition.
                CLS_ReportBAL BALReport = new CLS_ReportBAL();

                infoReportInfoAttach = BALReport.GetReport(ReportName);

                if (infoReportInfoAttach == null)
                    throw new Exception("No se encontró el reporte configurado");

                // The path is built by CLS_ReportBAL from the startup folder and the report Id, so
                // it depends on the stored report row, not on the name.
                return BALReport.GetRPTFilePath(PathReport, infoReportInfoAttach.Id);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }



        /// <summary>
        /// Obtiene o Crea Reporte Facturacion AuditaNet
        /// </summary>

        public int GetOrCreateReporteFacturasAuditaNET()
        {

            // Registers the AuditaNET invoice report only when the AuditaNET satellite is
            // registered. Otherwise nothing is read or written, and 0 is returned.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            // Declared outside the satellite check but assigned only inside it.
            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;
            // Stays 0 when the satellite is missing, and also when nothing is stored and nothing
            // is saved.
            int savedPortfolioId = 0;

            // Only a null answer skips the work. Any satellite object that comes back counts as
            // registered.
            if (objSatelite.GetSatellite(SateliteKeyValueName.AuditaNET) != null)
            {

                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                // Created only after the satellite check passes, so nothing reaches the report
                // store when AuditaNET is absent.
                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Registered as GetResultIndividualFacturacionAuditaNET.
                ReportName = "GetResultIndividualFacturacionAuditaNET";
                infoPortfolio = BALReports.GetReport(ReportName);


                // A stored object with Id 0 or below is replaced with a blank one.
                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                // The description names AuditaNET. The Guardata invoice report stores the matching
                // Guardata text.
                infoPortfolio.Description = "Reporte de Facturación AuditaNET";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                // ComprobantesDAL supplies the SQL for every AuditaNET and Guardata report in this
                // class.
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // The SQL comes from the shared invoice query, selected by
                // InvoicesModule.AuditaNET. The Guardata invoice report calls the same method with
                // the other module value.
                infoPortfolio.SQLStatement = DALReport.GetFacturasGuardataAndAuditaNET(InvoicesModule.AuditaNET);

                // Rebuilt on each call, so only these two questions are saved with the definition.
                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                // Both filters are mandatory and stored as alphanumeric, @PERIODO included. This
                // differs from the numeric period filters of the verification reports.
                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                // The prompt asks the user to select a header. The value is stored under the
                // @P_LAYOUTDETAILS_437ID filter name.
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                // Obligatorio marks the question as required. The Article 69 verification, DOF,
                // notification and summary methods leave it unset.
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                // Same "Alfanumérico" type as the header filter, so the period is entered as text.
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // The same flag rule applies: with ActualizarPorChk false, an existing definition
                // keeps its stored SQL and questions.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id replaces Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // Returns 0 when the AuditaNET satellite is missing.
            return savedPortfolioId;

        }

        /// <summary>
        /// Obtiene o Crea Reporte Pagos AuditaNET
        /// </summary>

        public int GetOrCreateReportePagosAuditaNET()
        {

            // Registers the AuditaNET payments report, gated on the AuditaNET satellite. When the
            // satellite is not registered, the result is 0.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            // Remains 0 if AuditaNET is not registered.
            int savedPortfolioId = 0;

            // Checks the same AuditaNET key as the invoice report, so both are registered together
            // or not at all.
            if (objSatelite.GetSatellite(SateliteKeyValueName.AuditaNET) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Registered as GetResultIndividualPagosAuditaNET.
                ReportName = "GetResultIndividualPagosAuditaNET";
                infoPortfolio = BALReports.GetReport(ReportName);


                // Id 0 or below starts a blank definition.
                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                // Description of the AuditaNET payments report.
                infoPortfolio.Description = "Reporte de Pagos AuditaNET";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                // Created only inside the satellite branch.
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // The payments SQL is shared with Guardata and selected by InvoicesModule.
                infoPortfolio.SQLStatement = DALReport.GetPagosGuardataAndAuditaNET(InvoicesModule.AuditaNET);

                // Holds the same two mandatory text questions as the invoice report, rebuilt on
                // each call.
                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                // @P_LAYOUTDETAILS_437ID is asked first, then @PERIODO.
                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only when ActualizarPorChk is set.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id overrides Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when the satellite is absent, or when nothing is stored and nothing is saved.
            return savedPortfolioId;


        }


        public int GetOrCreateReporteDetalleFacturaAuditaNET()
        {

            // Registers the AuditaNET invoice detail report, gated on the AuditaNET satellite. Its
            // SQL comes from GetDetFacdAuditaNET, which takes no module argument.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            // Stays 0 when the AuditaNET satellite is not registered.
            int savedPortfolioId = 0;

            // Same AuditaNET gate as the invoice and payment reports.
            if (objSatelite.GetSatellite(SateliteKeyValueName.AuditaNET) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Registered as GetResultIndividualDetFacturaAuditaNET, a name distinct from the
                // invoice report's.
                ReportName = "GetResultIndividualDetFacturaAuditaNET";
                infoPortfolio = BALReports.GetReport(ReportName);


                // A lookup with Id 0 or below starts a blank definition.
                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                // Detail-level description for AuditaNET invoices.
                infoPortfolio.Description = "Reporte de Detalles Factura AuditaNET";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // Unlike the invoice and payment queries, this SQL is requested without an
                // InvoicesModule argument.
                infoPortfolio.SQLStatement = DALReport.GetDetFacdAuditaNET();

                // The question list is rebuilt on every call.
                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                // Same two mandatory alphanumeric filters as the AuditaNET invoice and payment
                // reports.
                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                // @PERIODO is mandatory and typed as text here, as in the other AuditaNET reports.
                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only under the loaded or new object's ActualizarPorChk.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored row's Id wins over Save's value.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when AuditaNET is not registered.
            return savedPortfolioId;


        }



        /// <summary>
        /// Obtiene o Crea Reporte Facturacion Guardata
        /// </summary>

        public int GetOrCreateReporteFacturasGuardata()
        {

            // Registers the Guardata invoice report, gated on the Guardata satellite. When the
            // satellite is not registered, it returns 0 without touching any definition.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            // Returns 0 unless the Guardata satellite exists.
            int savedPortfolioId = 0;

            // The gate uses the Guardata key, not AuditaNET, so the two groups of reports are
            // registered independently of each other.
            if (objSatelite.GetSatellite(SateliteKeyValueName.Guardata) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Registered as GetResultIndividualFacturacionGuardata.
                ReportName = "GetResultIndividualFacturacionGuardata";
                infoPortfolio = BALReports.GetReport(ReportName);

                // Id 0 or below starts a blank definition.
                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                // The Guardata counterpart of the AuditaNET invoice description.
                infoPortfolio.Description = "Reporte de Facturación Guardata";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // Same invoice query as AuditaNET, selected here by InvoicesModule.Guardata.
                infoPortfolio.SQLStatement = DALReport.GetFacturasGuardataAndAuditaNET(InvoicesModule.Guardata);

                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                // Same header filter name as the AuditaNET reports.
                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only when ActualizarPorChk is set.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id replaces Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when the Guardata satellite is missing.
            return savedPortfolioId;


        }

        /// <summary>
        /// Obtiene o Crea Reporte Pagos Guardata
        /// </summary>

        public int GetOrCreateReportePagosGuardata()
        {

            // Registers the Guardata payments report, gated on the Guardata satellite.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            // Stays 0 when Guardata is not registered.
            int savedPortfolioId = 0;

            // Same Guardata gate as the invoice report.
            if (objSatelite.GetSatellite(SateliteKeyValueName.Guardata) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Registered as GetResultIndividualPagosGuardata.
                ReportName = "GetResultIndividualPagosGuardata";
                infoPortfolio = BALReports.GetReport(ReportName);


                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                infoPortfolio.Description = "Reporte de Pagos Guardata";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // Same payments method as the AuditaNET report, here given
                // InvoicesModule.Guardata.
                infoPortfolio.SQLStatement = DALReport.GetPagosGuardataAndAuditaNET(InvoicesModule.Guardata);

                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                // Mandatory text header filter, shared by all the AuditaNET and Guardata reports.
                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only under ActualizarPorChk.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id overrides Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when the Guardata satellite is missing.
            return savedPortfolioId;

        }


        public int GetOrCreateReporteDetallesPagosGuardata()
        {

            // Gated on the Guardata satellite. It registers under
            // "GetResultIndividualPagosGuardata" with the Guardata payments SQL and the same two
            // mandatory filters.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            // Stays 0 when Guardata is not registered.
            int savedPortfolioId = 0;

            if (objSatelite.GetSatellite(SateliteKeyValueName.Guardata) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // GetOrCreateReportePagosGuardata looks up and writes this same name with the same
                // values, so whichever of the two runs leaves the stored definition in the same
                // state.
                ReportName = "GetResultIndividualPagosGuardata";
                infoPortfolio = BALReports.GetReport(ReportName);


                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                // Same description as the Guardata payments report.
                infoPortfolio.Description = "Reporte de Pagos Guardata";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                ComprobantesDAL DALReport = new ComprobantesDAL();
                // Same SQL call and module as the Guardata payments report.
                infoPortfolio.SQLStatement = DALReport.GetPagosGuardataAndAuditaNET(InvoicesModule.Guardata);

                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only under ActualizarPorChk.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id overrides Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when the Guardata satellite is missing.
            return savedPortfolioId;


        }



        public int GetOrCreateReporteDetallesPagosAuditaNET()
        {

            // Gated on the AuditaNET satellite. It registers under
            // "GetResultIndividualPagosAuditaNET" with the AuditaNET payments SQL and the same two
            // mandatory filters.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();
            int savedPortfolioId = 0;

            // Same AuditaNET gate as the other AuditaNET reports.
            if (objSatelite.GetSatellite(SateliteKeyValueName.AuditaNET) != null)
            {
                CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

                CLS_ReportInfo infoPortfolio;
                CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;

                CLS_ReportBAL BALReports = new CLS_ReportBAL();
                string ReportName;

                // Uses the same name, description, SQL and questions as
                // GetOrCreateReportePagosAuditaNET, so both calls resolve to one stored
                // definition.
                ReportName = "GetResultIndividualPagosAuditaNET";
                infoPortfolio = BALReports.GetReport(ReportName);


                if (infoPortfolio == null || infoPortfolio.Id <= 0)
                    infoPortfolio = new CLS_ReportInfo();

                infoPortfolio.Name = ReportName;
                infoPortfolio.Description = "Reporte de Pagos AuditaNET";
                infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
                ComprobantesDAL DALReport = new ComprobantesDAL();
                infoPortfolio.SQLStatement = DALReport.GetPagosGuardataAndAuditaNET(InvoicesModule.AuditaNET);

                List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

                infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
                infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

                infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
                infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado a consultar";
                infoPortfolioQuestion1.FieldType = "Alfanumérico";
                infoPortfolioQuestion1.CompareOperator = "=";
                infoPortfolioQuestion1.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

                infoPortfolioQuestion2.FilterName = "@PERIODO";
                infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
                infoPortfolioQuestion2.FieldType = "Alfanumérico";
                infoPortfolioQuestion2.CompareOperator = "=";
                infoPortfolioQuestion2.Obligatorio = true;
                ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

                // Saved only under ActualizarPorChk.
                if (infoPortfolio.ActualizarPorChk)
                    savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


                // A stored Id overrides Save's return.
                if (infoPortfolio.Id > 0)
                    savedPortfolioId = infoPortfolio.Id;
            }

            // 0 when AuditaNET is not registered.
            return savedPortfolioId;


        }


        /// <summary>
        /// Obtiene o Crea Reporte para exportar articulo 69 por división a Excel
        /// </summary>

        public int GetOrCreateReportConcentradoXDivisionArticulo69()
        {

            // Registers the Article 69 per-division summary used for the Excel export, with seven
            // mandatory filters. Unlike the AuditaNET and Guardata reports, no satellite check is
            // made, so the definition is registered whichever satellites exist.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2, infoPortfolioQuestion3, infoPortfolioQuestion4, infoPortfolioQuestion5, infoPortfolioQuestion6, infoPortfolioQuestion7;
            // With no satellite branch in this method, it stays 0 only when nothing is stored and
            // nothing is saved.
            int savedPortfolioId = 0;

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // Registered as GetResultIndividualConcentradoXdivision69.
            ReportName = "GetResultIndividualConcentradoXdivision69";
            infoPortfolio = BALReports.GetReport(ReportName);


            // Id 0 or below starts a blank definition.
            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the Article 69 per-division summary.
            infoPortfolio.Description = "Reporte Concentrado X Division 69";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // SQL from CLS_Articulo69DAL.GetConcentradoXDivisionA69.
            infoPortfolio.SQLStatement = objArt69DAL.GetConcentradoXDivisionA69();

            // Seven questions, all mandatory, rebuilt on each call.
            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            // Each question gets its own object. Adding one object twice would put the same
            // reference in two list entries, and the last assignments would show in both.
            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion3 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion4 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion5 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion6 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion7 = new CLS_ReportQuestionInfo();

            // The filters are stored in this order: ejercicio, periodo, report key, RFC, then the
            // three C_NOTIN_69 exact-match fields.
            infoPortfolioQuestion1.FilterName = "@EJERCICIO";
            infoPortfolioQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            // Numeric ejercicio as in the verification reports, but mandatory here.
            infoPortfolioQuestion1.FieldType = "Numerico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            infoPortfolioQuestion2.FilterName = "@PERIODO";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            // Numeric periodo, unlike the text periodo of the AuditaNET and Guardata reports.
            infoPortfolioQuestion2.FieldType = "Numerico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            // The prompt names the REPORTKEY value the user is asked to type, 'GF69'. The 69B
            // variant asks for 'NST69B_GF'.
            infoPortfolioQuestion3.FilterName = "@REPORTKEY";
            infoPortfolioQuestion3.FilterPrompt = "Ingrese el REPORTKEY igual 'GF69'";
            infoPortfolioQuestion3.FieldType = "Numerico";
            infoPortfolioQuestion3.CompareOperator = "=";
            infoPortfolioQuestion3.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion3);

            infoPortfolioQuestion4.FilterName = "@RFCPRODUCTIVO";
            // The RFC filter is text.
            infoPortfolioQuestion4.FilterPrompt = "Ingrese el RFC Productivo";
            infoPortfolioQuestion4.FieldType = "Alfanumérico";
            infoPortfolioQuestion4.CompareOperator = "=";
            infoPortfolioQuestion4.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion4);

            // The three NOTIN filters all compare with "=", matching the "Coincidencia exacta" the
            // prompts announce.
            infoPortfolioQuestion5.FilterName = "@EJERCICIONOTIN";
            // The prompt ties this value to the Ejercicio field of C_NOTIN_69.
            infoPortfolioQuestion5.FilterPrompt = "Ingrese el campo Ejercicio en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion5.FieldType = "Alfanumérico";
            infoPortfolioQuestion5.CompareOperator = "=";
            infoPortfolioQuestion5.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion5);

            infoPortfolioQuestion6.FilterName = "@PERIODONOTIN";
            infoPortfolioQuestion6.FilterPrompt = "Ingrese el campo Periodo en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion6.FieldType = "Alfanumérico";
            infoPortfolioQuestion6.CompareOperator = "=";
            infoPortfolioQuestion6.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion6);

            infoPortfolioQuestion7.FilterName = "@FORMULARIONOTIN";
            infoPortfolioQuestion7.FilterPrompt = "Ingrese el campo Formulario en tabla C_NOTIN_69 (Coincidencia exacta)";
            // Formulario is the only one of the three NOTIN questions typed as numeric.
            infoPortfolioQuestion7.FieldType = "Numerico";
            infoPortfolioQuestion7.CompareOperator = "=";
            infoPortfolioQuestion7.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion7);


            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value for a new row, or 0.
            return savedPortfolioId;
        }


        /// <summary>
        /// Obtiene o Crea Reporte para exportar articulo 69B por división a Excel
        /// </summary>

        public int GetOrCreateReportConcentradoXDivisionArticulo69B()
        {

            // Registers the Article 69 B per-division summary with the same seven mandatory
            // filters as the Article 69 one. Its SQL comes from CLS_Articulo69BDAL, and no
            // satellite check is made.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2, infoPortfolioQuestion3, infoPortfolioQuestion4, infoPortfolioQuestion5, infoPortfolioQuestion6, infoPortfolioQuestion7;
            // Stays 0 only when nothing is stored and nothing is saved.
            int savedPortfolioId = 0;

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // Registered as GetResultIndividualConcentradoXdivision69B.
            ReportName = "GetResultIndividualConcentradoXdivision69B";
            infoPortfolio = BALReports.GetReport(ReportName);


            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the Article 69 B per-division summary.
            infoPortfolio.Description = "Reporte Concentrado X Division 69B";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The SQL comes from a CLS_Articulo69BDAL created inline, not from the
            // CLS_Articulo69DAL object created earlier in the method.
            infoPortfolio.SQLStatement = new CLS_Articulo69BDAL().GetConcentradoXDivisionA69B();

            // Rebuilt with the same seven mandatory questions as the Article 69 version.
            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion3 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion4 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion5 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion6 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion7 = new CLS_ReportQuestionInfo();

            infoPortfolioQuestion1.FilterName = "@EJERCICIO";
            infoPortfolioQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoPortfolioQuestion1.FieldType = "Numerico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            infoPortfolioQuestion2.FilterName = "@PERIODO";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoPortfolioQuestion2.FieldType = "Numerico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            infoPortfolioQuestion3.FilterName = "@REPORTKEY";
            // The only question whose prompt differs from the Article 69 version.
            infoPortfolioQuestion3.FilterPrompt = "Ingrese el REPORTKEY igual 'NST69B_GF'";
            infoPortfolioQuestion3.FieldType = "Numerico";
            infoPortfolioQuestion3.CompareOperator = "=";
            infoPortfolioQuestion3.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion3);

            infoPortfolioQuestion4.FilterName = "@RFCPRODUCTIVO";
            infoPortfolioQuestion4.FilterPrompt = "Ingrese el RFC Productivo";
            infoPortfolioQuestion4.FieldType = "Alfanumérico";
            infoPortfolioQuestion4.CompareOperator = "=";
            infoPortfolioQuestion4.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion4);

            infoPortfolioQuestion5.FilterName = "@EJERCICIONOTIN";
            // Even in the 69 B report, the prompt names the C_NOTIN_69 table.
            infoPortfolioQuestion5.FilterPrompt = "Ingrese el campo Ejercicio en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion5.FieldType = "Alfanumérico";
            infoPortfolioQuestion5.CompareOperator = "=";
            infoPortfolioQuestion5.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion5);

            infoPortfolioQuestion6.FilterName = "@PERIODONOTIN";
            infoPortfolioQuestion6.FilterPrompt = "Ingrese el campo Periodo en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion6.FieldType = "Alfanumérico";
            infoPortfolioQuestion6.CompareOperator = "=";
            infoPortfolioQuestion6.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion6);

            infoPortfolioQuestion7.FilterName = "@FORMULARIONOTIN";
            infoPortfolioQuestion7.FilterPrompt = "Ingrese el campo Formulario en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion7.FieldType = "Numerico";
            infoPortfolioQuestion7.CompareOperator = "=";
            infoPortfolioQuestion7.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion7);


            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value, or 0.
            return savedPortfolioId;
        }


        /// <summary>
        /// Obtiene o Crea Reporte General DOF Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneralDOF69B()
        {
            // Registers the detailed DOF Article 69 B report. The SQL comes from the embedded
            // resource when it has text, after its table placeholders are filled; otherwise it
            // falls back to the DAL query.
            CLS_ReportInfo infoReport;
            // Stays 0 unless a save runs or a stored row exists.
            int result = 0;
            CLS_ReportBAL BALReports;
            string ReportName;
            // Given this instance's connection string, so the table names are resolved against the
            // configured database.
            CLS_MAESTRA DALMaestra = new CLS_MAESTRA
            { ConnectionString = ConnectionString };
            // ToString() returns the resource text itself. If the property returned null, this
            // call would throw before the empty check, so that check only catches an empty
            // resource.
            string ScriptFormatedDOF = Resources.ScriptDOFGeneral69B.ToString();

            // Created on every call, but read only in the fallback branch.
            CLS_RFCDOF69BDAL objArt69DAL = new CLS_RFCDOF69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNDOFGeneral69B.
            ReportName = "GetListaRFCLNDOFGeneral69B";
            infoReport = BALReports.GetReport(ReportName);

            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Description of the detailed DOF report.
            infoReport.Description = "Resultados Resumen Detallado de Resultados Verificación Artículo 69 B Detallado";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;

            // An empty resource selects the DAL query instead. A resource that contains only
            // whitespace is not empty, so it is still used.
            if (!string.IsNullOrEmpty(ScriptFormatedDOF))
            {
                // Each logical table name is resolved through GetHeaderTableName before it
                // replaces its placeholder. The four lookups run only when the resource script is
                // used.
                string FormattedNameHeaderTable = DALMaestra.GetHeaderTableName("tbEncDOF");
                // The four lookups follow the order of the replacements below, and each one goes
                // through CLS_MAESTRA with this instance's connection string.
                string FormattedNameDetailTable = DALMaestra.GetHeaderTableName("tbDetRFPDOF");
                string FormattedNameLNTable = DALMaestra.GetHeaderTableName("tbDefDOFLN");
                string FormattedNameHeaderirektur = DALMaestra.GetHeaderTableName("SAT_BL_Header_Archivo_Irektur");

                // Replace is ordinal and case-sensitive and replaces every occurrence. A
                // placeholder spelled any other way in the script stays in the saved SQL
                // unchanged.
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFEncabezado}", FormattedNameHeaderTable);
                // Example: if GetHeaderTableName("tbEncDOF") returned HDR1, a fragment 'FROM
                // {BLDOFEncabezado} E' would become 'FROM HDR1 E'. Each Replace works on the text
                // already edited by the one before it.
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFDETRFP}", FormattedNameDetailTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{RFCSDOFLN}", FormattedNameLNTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLEncabezadoPublicoGralIrektur}", FormattedNameHeaderirektur);

                // The text saved here carries concrete table names as resolved during this call.
                infoReport.SQLStatement = ScriptFormatedDOF;
            }
            else
                infoReport.SQLStatement = objArt69DAL.GetListaRFCDOFGeneral69B();

            // Numeric @EJERCICIO and @PERIODO filters without the semicolon suffix, and not
            // mandatory.
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            // Two numeric questions with Obligatorio left unset, rebuilt on each call.
            CLS_ReportQuestionInfo infoReportQuestion1 = new CLS_ReportQuestionInfo();
            CLS_ReportQuestionInfo infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain @EJERCICIO without a semicolon.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte General Total DOF Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneralDOF69BTotal()
        {
            // Same resolution as the detailed DOF report, but with the Total resource. When that
            // resource is empty, the fallback is the same GetListaRFCDOFGeneral69B text the
            // detailed report uses.
            CLS_ReportInfo infoReport;
            int result = 0;
            CLS_ReportBAL BALReports;
            string ReportName;
            // Built with this instance's connection string, as in the detailed DOF method.
            CLS_MAESTRA DALMaestra = new CLS_MAESTRA
            { ConnectionString = ConnectionString };
            // Reads the Total script. An empty resource sends the method to the fallback below.
            string ScriptFormatedDOF = Resources.ScriptDOFGeneral69BTotal.ToString();

            // Read only in the fallback branch.
            CLS_RFCDOF69BDAL objArt69DAL = new CLS_RFCDOF69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNDOFGeneral69BTotal.
            ReportName = "GetListaRFCLNDOFGeneral69BTotal";
            infoReport = BALReports.GetReport(ReportName);

            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Description of the general DOF summary.
            infoReport.Description = "Resultados Resumen General de Resultados Verificación Artículo 69 B Detallado";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;

            if (!string.IsNullOrEmpty(ScriptFormatedDOF))
            {
                // The lookups run on every call that uses the resource, so each save reflects the
                // table names current at that time.
                string FormattedNameHeaderTable = DALMaestra.GetHeaderTableName("tbEncDOF");
                string FormattedNameDetailTable = DALMaestra.GetHeaderTableName("tbDetRFPDOF");
                string FormattedNameLNTable = DALMaestra.GetHeaderTableName("tbDefDOFLN");
                string FormattedNameHeaderirektur = DALMaestra.GetHeaderTableName("SAT_BL_Header_Archivo_Irektur");

                // Same four placeholders as the detailed report; each resource must use these
                // exact spellings.
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFEncabezado}", FormattedNameHeaderTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFDETRFP}", FormattedNameDetailTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{RFCSDOFLN}", FormattedNameLNTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLEncabezadoPublicoGralIrektur}", FormattedNameHeaderirektur);

                // Saves the resolved Total script.
                infoReport.SQLStatement = ScriptFormatedDOF;
            }
            else
                infoReport.SQLStatement = objArt69DAL.GetListaRFCDOFGeneral69B();

            // Plain numeric @EJERCICIO and @PERIODO questions, rebuilt on each call.
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            CLS_ReportQuestionInfo infoReportQuestion1 = new CLS_ReportQuestionInfo();
            CLS_ReportQuestionInfo infoReportQuestion2 = new CLS_ReportQuestionInfo();

            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte General Total AV DOF Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneralDOF69BTotalAV()
        {
            // AV variant of the DOF totals report. It resolves placeholders the same way, and when
            // its resource is empty it falls back to GetListaRFCDOFGeneral69B.
            CLS_ReportInfo infoReport;
            int result = 0;
            CLS_ReportBAL BALReports;
            string ReportName;
            // Built with this instance's connection string.
            CLS_MAESTRA DALMaestra = new CLS_MAESTRA
            { ConnectionString = ConnectionString };
            // Reads the AV script. An empty resource leads to the fallback.
            string ScriptFormatedDOF = Resources.ScriptDOFGeneral69BTotalAV.ToString();

            // Same type as the DAL object in the other DOF methods, and read only in the fallback.
            CLS_RFCDOF69BDAL DAO69B = new CLS_RFCDOF69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNDOFGeneral69BTotalAV.
            ReportName = "GetListaRFCLNDOFGeneral69BTotalAV";
            infoReport = BALReports.GetReport(ReportName);

            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // The longest description in this class, naming the case of RFCs missing from the
            // credit titles base.
            infoReport.Description = "Resultados Resumen General (A Falta de RFCS en la Base de Títulos de Crédito) de Resultados Verificación Artículo 69 B Detallado";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;

            if (!string.IsNullOrEmpty(ScriptFormatedDOF))
            {
                // Same four lookups, in the same order as in the other DOF methods.
                string FormattedNameHeaderTable = DALMaestra.GetHeaderTableName("tbEncDOF");
                string FormattedNameDetailTable = DALMaestra.GetHeaderTableName("tbDetRFPDOF");
                string FormattedNameLNTable = DALMaestra.GetHeaderTableName("tbDefDOFLN");
                string FormattedNameHeaderirektur = DALMaestra.GetHeaderTableName("SAT_BL_Header_Archivo_Irektur");

                // Same four placeholders and the same ordinal replacement as the other DOF
                // scripts.
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFEncabezado}", FormattedNameHeaderTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLDOFDETRFP}", FormattedNameDetailTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{RFCSDOFLN}", FormattedNameLNTable);
                ScriptFormatedDOF = ScriptFormatedDOF.Replace("{BLEncabezadoPublicoGralIrektur}", FormattedNameHeaderirektur);

                // Saves the resolved AV script.
                infoReport.SQLStatement = ScriptFormatedDOF;
            }
            else
                infoReport.SQLStatement = DAO69B.GetListaRFCDOFGeneral69B();

            // Two numeric questions, rebuilt on each call.
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            CLS_ReportQuestionInfo infoReportQuestion1 = new CLS_ReportQuestionInfo();
            CLS_ReportQuestionInfo infoReportQuestion2 = new CLS_ReportQuestionInfo();

            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte General de Notificaciones Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneralNOT69B()
        {
            // Registers the general Article 69 B notifications report, with its SQL from
            // CLS_RFCNotificaciones69BDAL and two numeric filters. No placeholder replacement is
            // done here.
            CLS_ReportInfo infoReport;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            // The SQL source for this report is the notifications DAL.
            CLS_RFCNotificaciones69BDAL objArt69DAL = new CLS_RFCNotificaciones69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNNOTGeneral69B.
            ReportName = "GetListaRFCLNNOTGeneral69B";
            infoReport = BALReports.GetReport(ReportName);


            // Id 0 or below starts a blank definition.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // The description ends with "Emisores Retenedores", as the totals notification
            // report's does.
            infoReport.Description = "Resultados Generales de Resultados Verificación Artículo 69B Detallado / Emisores Retenedores";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Taken as returned, with no placeholder step.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCNOTGeneral69B();

            // The question list is rebuilt on each call.
            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            CLS_ReportQuestionInfo infoReportQuestion1 = new CLS_ReportQuestionInfo();
            CLS_ReportQuestionInfo infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain @EJERCICIO, with Obligatorio left unset.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte General Total de Notificaciones Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultGeneralNOT69BTotal()
        {
            // Totals version of the notifications report. Same filters and save rules as the
            // general one.
            CLS_ReportInfo infoReport;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // Same notifications DAL class as the general report.
            CLS_RFCNotificaciones69BDAL objArt69DAL = new CLS_RFCNotificaciones69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNNOTGeneral69BTotal.
            ReportName = "GetListaRFCLNNOTGeneral69BTotal";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // The description says "Total" where the general report says "Detallado".
            infoReport.Description = "Resultados Generales de Resultados Verificación Artículo 69B Total / Emisores Retenedores";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The totals query from the notifications DAL.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCNOTGeneral69BTotal();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            CLS_ReportQuestionInfo infoReportQuestion1 = new CLS_ReportQuestionInfo();
            CLS_ReportQuestionInfo infoReportQuestion2 = new CLS_ReportQuestionInfo();

            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte Individual DOF Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultIndividualDOF69B()
        {
            // Registers the individual DOF Article 69 B report. Its SQL is taken straight from
            // CLS_RFCDOF69BDAL, with no resource or placeholder step.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            // The DOF DAL supplies the individual query.
            CLS_RFCDOF69BDAL objArt69DAL = new CLS_RFCDOF69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNDOFIndividual69B.
            ReportName = "GetListaRFCLNDOFIndividual69B";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Description of the individual DOF results.
            infoReport.Description = "Resultados Individuales de Verificación Artículo 69 B DOF";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Taken straight from the DAL, with no resource step.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCDOFIndividual69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain numeric @EJERCICIO with Obligatorio left unset.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte Individual de Notificaciones Artículo 69 B
        /// </summary>
        public Int32 getOrCreateReportVerificationResultIndividualNOT69B()
        {
            // Registers the individual Article 69 B notifications report, with its SQL from
            // GetListaRFNOTIndividual69B and two numeric filters.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            // The notifications DAL supplies the individual query.
            CLS_RFCNotificaciones69BDAL objArt69DAL = new CLS_RFCNotificaciones69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetListaRFCLNNOTIndividual69B.
            ReportName = "GetListaRFCLNNOTIndividual69B";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Same description as GetVerificationIndividualResults69B, so only the name and SQL
            // tell the two rows apart.
            infoReport.Description = "Resultados Individuales de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Individual notifications query as returned by the DAL.
            infoReport.SQLStatement = objArt69DAL.GetListaRFNOTIndividual69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);

            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o Crea Reporte Concentrado por división (encabezado) de Artículo 69 y 69B
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69And69BHeader()
        {

            // Registers the header part of the Article 69 and 69 B per-division summary, with six
            // mandatory filters. No satellite check is made.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2, infoPortfolioQuestion3, infoPortfolioQuestion4, infoPortfolioQuestion5, infoPortfolioQuestion6;
            // Stays 0 only when nothing is stored and nothing is saved.
            int savedPortfolioId = 0;

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // Registered as GetResultConcentradoXDivision69And69BHeader.
            ReportName = "GetResultConcentradoXDivision69And69BHeader";
            infoPortfolio = BALReports.GetReport(ReportName);


            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the header part of the summary.
            infoPortfolio.Description = "Reporte Concentrado X Division 69 y 69B Encabezado";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The SQL comes from ComprobantesDAL, not from an Article 69 DAL.
            infoPortfolio.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedHeader();

            // Six mandatory questions, rebuilt on each call.
            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion3 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion4 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion5 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion6 = new CLS_ReportQuestionInfo();

            // Filters are stored in this order: encabezado, periodo, ejercicio, formulario, report
            // key, then the C_NOTIN_69 ejercicio.
            infoPortfolioQuestion1.FilterName = "@ENCABEZADO";
            // The prompt refers to the header of the summary.
            infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado del concentrado a consultar";
            infoPortfolioQuestion1.FieldType = "Alfanumérico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            // Here @PERIODO is text and mandatory, and its prompt refers to the header's period.
            infoPortfolioQuestion2.FilterName = "@PERIODO";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo del encabezado a consultar";
            infoPortfolioQuestion2.FieldType = "Alfanumérico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            // @EJERCICIOCONCENTRADO, not @EJERCICIO. The detail and combined reports use this same
            // name.
            infoPortfolioQuestion3.FilterName = "@EJERCICIOCONCENTRADO";
            infoPortfolioQuestion3.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoPortfolioQuestion3.FieldType = "Numerico";
            infoPortfolioQuestion3.CompareOperator = "=";
            infoPortfolioQuestion3.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion3);

            // @FORMULARIO appears here and in the detail report.
            infoPortfolioQuestion4.FilterName = "@FORMULARIO";
            infoPortfolioQuestion4.FilterPrompt = "Ingrese el formulario a consultar";
            infoPortfolioQuestion4.FieldType = "Numerico";
            infoPortfolioQuestion4.CompareOperator = "=";
            infoPortfolioQuestion4.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion4);

            // Unlike in the per-division 69 and 69 B reports, this REPORTKEY question is typed as
            // text and its prompt names no value.
            infoPortfolioQuestion5.FilterName = "@REPORTKEY";
            infoPortfolioQuestion5.FilterPrompt = "Ingrese el REPORTKEY del concentrado";
            infoPortfolioQuestion5.FieldType = "Alfanumérico";
            infoPortfolioQuestion5.CompareOperator = "=";
            infoPortfolioQuestion5.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion5);

            // This filter is named @EJERCICIONOTINHEADER, not @EJERCICIONOTIN, so it is a separate
            // filter name from the one the per-division reports store.
            infoPortfolioQuestion6.FilterName = "@EJERCICIONOTINHEADER";
            infoPortfolioQuestion6.FilterPrompt = "Ingrese el campo Ejercicio en tabla C_NOTIN_69 (Coincidencia exacta)";
            infoPortfolioQuestion6.FieldType = "Alfanumérico";
            infoPortfolioQuestion6.CompareOperator = "=";
            infoPortfolioQuestion6.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion6);

            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value, or 0.
            return savedPortfolioId;
        }

        /// <summary>
        /// Obtiene o Crea Reporte Concentrado por división (detalles) de Artículo 69 y 69B
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionArticulo69And69BDetails()
        {

            // Registers the detail part of the per-division summary, with four mandatory filters.
            // Its ejercicio and periodo filters carry the CONCENTRADO suffix.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2, infoPortfolioQuestion3, infoPortfolioQuestion4;
            // Stays 0 only when nothing is stored and nothing is saved.
            int savedPortfolioId = 0;

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // Registered as GetResultConcentradoXDivision69And69BDetails.
            ReportName = "GetResultConcentradoXDivision69And69BDetails";
            infoPortfolio = BALReports.GetReport(ReportName);


            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the detail part of the summary.
            infoPortfolio.Description = "Reporte Concentrado X Division 69 y 69B Detalles";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Detail script from ComprobantesDAL.
            infoPortfolio.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedDetails();

            // Four mandatory questions, rebuilt on each call.
            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion3 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion4 = new CLS_ReportQuestionInfo();

            // Uses the same @P_LAYOUTDETAILS_437ID name as the AuditaNET and Guardata reports,
            // with a prompt about the summary.
            infoPortfolioQuestion1.FilterName = "@P_LAYOUTDETAILS_437ID";
            infoPortfolioQuestion1.FilterPrompt = "Seleccione el encabezado del concentrado a consultar";
            infoPortfolioQuestion1.FieldType = "Alfanumérico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            // Same @EJERCICIOCONCENTRADO name as the header report.
            infoPortfolioQuestion2.FilterName = "@EJERCICIOCONCENTRADO";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoPortfolioQuestion2.FieldType = "Numerico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            // Numeric formulario, as in the header report.
            infoPortfolioQuestion3.FilterName = "@FORMULARIO";
            infoPortfolioQuestion3.FilterPrompt = "Ingrese el formulario a consultar";
            infoPortfolioQuestion3.FieldType = "Numerico";
            infoPortfolioQuestion3.CompareOperator = "=";
            infoPortfolioQuestion3.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion3);

            // @PERIODOCONCENTRADO is numeric, while the header report's @PERIODO is text.
            infoPortfolioQuestion4.FilterName = "@PERIODOCONCENTRADO";
            infoPortfolioQuestion4.FilterPrompt = "Ingrese el periodo a consultar";
            infoPortfolioQuestion4.FieldType = "Numerico";
            infoPortfolioQuestion4.CompareOperator = "=";
            infoPortfolioQuestion4.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion4);

            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value, or 0.
            return savedPortfolioId;
        }

        /// <summary>
        /// Obtiene o Crea Reporte Concentrado por división con encabezado y detalles
        /// </summary>
        public int GetOrCreateReportConcentradoXDivisionHeaderAndDetails()
        {

            // Registers the combined header-and-detail summary. Only ejercicio and división are
            // asked, and both are mandatory.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2;
            // Stays 0 only when nothing is stored and nothing is saved.
            int savedPortfolioId = 0;

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // Registered as GetResultConcentradoXDivisionHeaderAndDetails.
            ReportName = "GetResultConcentradoXDivisionHeaderAndDetails";
            infoPortfolio = BALReports.GetReport(ReportName);


            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the combined header and detail summary.
            infoPortfolio.Description = "Reporte Concentrado X Division Encabezado y Detalles";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Combined script from ComprobantesDAL.
            infoPortfolio.SQLStatement = new ComprobantesDAL().GetScriptsConcentratedHeaderAndDetails();

            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();

            // Shares @EJERCICIOCONCENTRADO with the header and detail reports.
            infoPortfolioQuestion1.FilterName = "@EJERCICIOCONCENTRADO";
            infoPortfolioQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoPortfolioQuestion1.FieldType = "Numerico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            // Among the definitions registered here, only this one has @DIVISION.
            infoPortfolioQuestion2.FilterName = "@DIVISION";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese la división a consultar";
            infoPortfolioQuestion2.FieldType = "Alfanumérico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value, or 0.
            return savedPortfolioId;
        }

        #endregion


        #region Reportes Art 69 y 69B 

        public Int32 getOrCreateReportVerificationResultIndivisual69B()
        {
            // Registers the individual Article 69 B results report, using the SQL from
            // CLS_Articulo69BDAL and two numeric, non-mandatory filters.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // The Article 69 B DAL supplies this query.
            CLS_Articulo69BDAL objArt69DAL = new CLS_Articulo69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetVerificationIndividualResults69B.
            ReportName = "GetVerificationIndividualResults69B";
            infoReport = BALReports.GetReport(ReportName);


            // Id 0 or below starts a blank definition.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // The GetListaRFCLNNOTIndividual69B row stores this same description.
            infoReport.Description = "Resultados Individuales de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Individual 69 B query as returned.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCIndividual69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain @EJERCICIO without a semicolon.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public Int32 getOrCreateReportVerificationResultIndivisual69BAndTotal()
        {
            // Totals version of the individual 69 B report. Its filter names end with a semicolon,
            // like the other AndTotal variants.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // Same 69 B DAL as the individual report.
            CLS_Articulo69BDAL objArt69DAL = new CLS_Articulo69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetVerificationIndividualResults69BAndTotal.
            ReportName = "GetVerificationIndividualResults69BAndTotal";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Same description as the individual 69 B report.
            infoReport.Description = "Resultados Individuales de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The totals query from the 69 B DAL.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCIndividual69BTotal();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // The semicolon is stored inside the filter name.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public Int32 getOrCreateReportVerificationResultGeneral69B()
        {
            // Registers the general Article 69 B result report with the plain @EJERCICIO and
            // @PERIODO filters.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69BDAL objArt69DAL = new CLS_Articulo69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69B.
            ReportName = "GetResultVerificationGeneral69B";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Shared with the totals and AV general 69 B reports.
            infoReport.Description = "Resultado General de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // General 69 B query as returned.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Numeric filter with Obligatorio left unset.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);

            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public Int32 getOrCreateReportVerificationResultGeneral69BAndTotal()
        {
            // General 69 B report with totals. Its stored filter names include the trailing
            // semicolon.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69BDAL objArt69DAL = new CLS_Articulo69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69BAndTotal.
            ReportName = "GetResultVerificationGeneral69BAndTotal";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Same description as the general 69 B report.
            infoReport.Description = "Resultado General de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The general totals query from the 69 B DAL.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69BTotal();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Semicolon-suffixed name, stored as written.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public Int32 getOrCreateReportVerificationResultGeneral69BAndTotalAV()
        {
            // AV variant of the general 69 B totals report. It uses the same description and the
            // semicolon-suffixed filter names.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;
            CLS_ReportBAL BALReports;
            string ReportName;

            CLS_Articulo69BDAL objArt69DAL = new CLS_Articulo69BDAL();

            BALReports = new CLS_ReportBAL();
            // Registered as GetResultVerificationGeneral69BAndTotalAV.
            ReportName = "GetResultVerificationGeneral69BAndTotalAV";
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Same description as the general and totals 69 B reports.
            infoReport.Description = "Resultado General de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The AV totals query is the only call that differs from the totals method.
            infoReport.SQLStatement = objArt69DAL.GetListaRFCGeneral69BTotalAV();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Semicolon-suffixed name, stored as written.
            infoReportQuestion1.FilterName = "@EJERCICIO;";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO;";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        /// <summary>
        /// Obtiene o crea un nuevo registro para la bitacora de verificación Art 69 y 69B
        /// </summary>
        public Int32 GetOrCreateReportBitacoraVerification69And69B()
        {

            // Registers the Article 69 / 69 B verification log under the ReportNameBitacoras
            // string, with four mandatory filters. No satellite check is made.
            CLS_SatelliteBAL objSatelite = new CLS_SatelliteBAL();
            CLS_SatelliteInfo fileSatelite = new CLS_SatelliteInfo();

            CLS_Articulo69DAL objArt69DAL = new CLS_Articulo69DAL();

            CLS_ReportInfo infoPortfolio;
            CLS_ReportQuestionInfo infoPortfolioQuestion1, infoPortfolioQuestion2, infoPortfolioQuestion3, infoPortfolioQuestion4;
            // Stays 0 only when nothing is stored and nothing is saved.
            int savedPortfolioId = 0;

            CLS_ReportBAL BALReports = new CLS_ReportBAL();
            string ReportName;

            // The literal equals ReportNameBitacoras, but the method does not read the constant,
            // so the two have to be changed together.
            ReportName = "GetBitacoraVerification69And69B";
            infoPortfolio = BALReports.GetReport(ReportName);


            if (infoPortfolio == null || infoPortfolio.Id <= 0)
                infoPortfolio = new CLS_ReportInfo();

            infoPortfolio.Name = ReportName;
            // Description of the verification log report.
            infoPortfolio.Description = "Reporte de Bitacora Verificación Artículo 69 / 69 B";
            infoPortfolio.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The SQL comes from a second CLS_Articulo69DAL created inline.
            infoPortfolio.SQLStatement = new CLS_Articulo69DAL().GetBitacoraVerification69And69B();

            List<CLS_ReportQuestionInfo> ListInfoPortfolioQuestion = new List<CLS_ReportQuestionInfo>();

            infoPortfolioQuestion1 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion2 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion3 = new CLS_ReportQuestionInfo();
            infoPortfolioQuestion4 = new CLS_ReportQuestionInfo();

            // Mandatory numeric ejercicio.
            infoPortfolioQuestion1.FilterName = "@EJERCICIO";
            infoPortfolioQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoPortfolioQuestion1.FieldType = "Numerico";
            infoPortfolioQuestion1.CompareOperator = "=";
            infoPortfolioQuestion1.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion1);

            // Here @PERIODO is alphanumeric while @EJERCICIO is numeric.
            infoPortfolioQuestion2.FilterName = "@PERIODO";
            infoPortfolioQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoPortfolioQuestion2.FieldType = "Alfanumérico";
            infoPortfolioQuestion2.CompareOperator = "=";
            infoPortfolioQuestion2.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion2);

            infoPortfolioQuestion3.FilterName = "@REPORTKEY";
            // The prompt names the REPORTKEY value to enter, 'NST69B_BITACORA'.
            infoPortfolioQuestion3.FilterPrompt = "Ingrese el REPORTKEY igual 'NST69B_BITACORA'";
            // REPORTKEY is typed as text here.
            infoPortfolioQuestion3.FieldType = "Alfanumérico";
            infoPortfolioQuestion3.CompareOperator = "=";
            infoPortfolioQuestion3.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion3);

            infoPortfolioQuestion4.FilterName = "@RFCPRODUCTIVO";
            infoPortfolioQuestion4.FilterPrompt = "Ingrese el RFC Productivo";
            infoPortfolioQuestion4.FieldType = "Numerico";
            infoPortfolioQuestion4.CompareOperator = "=";
            infoPortfolioQuestion4.Obligatorio = true;
            ListInfoPortfolioQuestion.Add(infoPortfolioQuestion4);

            // Saved only under ActualizarPorChk.
            if (infoPortfolio.ActualizarPorChk)
                savedPortfolioId = BALReports.Save(infoPortfolio, ListInfoPortfolioQuestion);


            // A stored Id overrides Save's return.
            if (infoPortfolio.Id > 0)
                savedPortfolioId = infoPortfolio.Id;

            // Returns the stored Id, Save's value, or 0.
            return savedPortfolioId;
        }

        #endregion 

        #region Reportes ResumenLN
        public int getOrCreateReportSummaryGeneral69B()
        {
            // The name comes from the ReportSummaryGeneral69B constant, so the stored definition
            // always carries that public name. Its SQL comes from CLS_ResumenGenLNBAL.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // CLS_ResumenGenLNBAL supplies the SQL for all four summary reports.
            CLS_ResumenGenLNBAL objArt69DAL = new CLS_ResumenGenLNBAL();

            BALReports = new CLS_ReportBAL();
            ReportName = ReportSummaryGeneral69B;
            infoReport = BALReports.GetReport(ReportName);


            // Id 0 or below starts a blank definition.
            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Description of the general summary.
            infoReport.Description = "Resultados Resumen General de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // The script is taken as returned, with no placeholder replacement.
            infoReport.SQLStatement = objArt69DAL.ScriptsLoadResumenGeneral69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain numeric @EJERCICIO with Obligatorio left unset.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public int getOrCreateReportSummaryGeneral69BTotal()
        {
            // Registers under ReportSummaryGeneral69BTotal, with the totals script and the same
            // two numeric filters.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // Same summary source as the general report.
            CLS_ResumenGenLNBAL objArt69DAL = new CLS_ResumenGenLNBAL();

            BALReports = new CLS_ReportBAL();
            // Taking the name from the constant keeps the stored name equal to the public value.
            ReportName = ReportSummaryGeneral69BTotal;
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Shares this text with the TotalAV summary.
            infoReport.Description = "Resultados Resumen General Total de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Totals summary script as returned.
            infoReport.SQLStatement = objArt69DAL.ScriptsLoadResumenGeneral69BTotal();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain numeric filter names.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public int getOrCreateReportSummaryGeneral69BTotalAV()
        {
            // Registers under ReportSummaryGeneral69BTotalAV. It shares its description text with
            // the totals summary, so only the name tells the two apart.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // Same summary source as the other summaries.
            CLS_ResumenGenLNBAL objArt69DAL = new CLS_ResumenGenLNBAL();

            BALReports = new CLS_ReportBAL();
            // Name taken from ReportSummaryGeneral69BTotalAV.
            ReportName = ReportSummaryGeneral69BTotalAV;
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            infoReport.Description = "Resultados Resumen General Total de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // TotalAV summary script as returned.
            infoReport.SQLStatement = objArt69DAL.ScriptsLoadResumenGeneral69BTotalAV();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain numeric filter names.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        public int getOrCreateReportSummaryIndividual69B()
        {
            // Registers under ReportSummaryIndividual69B, with the individual summary script and
            // the same two numeric filters.
            CLS_ReportInfo infoReport;
            CLS_ReportQuestionInfo infoReportQuestion1, infoReportQuestion2;
            int result = 0;
            List<CLS_ReportQuestionInfo> ListInfoReportQuestion;

            CLS_ReportBAL BALReports;
            string ReportName;

            // Same summary source as the general summaries.
            CLS_ResumenGenLNBAL objArt69DAL = new CLS_ResumenGenLNBAL();

            BALReports = new CLS_ReportBAL();
            // Name taken from ReportSummaryIndividual69B.
            ReportName = ReportSummaryIndividual69B;
            infoReport = BALReports.GetReport(ReportName);


            if (infoReport == null || infoReport.Id <= 0)
                infoReport = new CLS_ReportInfo();

            infoReport.Name = ReportName;
            // Description of the individual summary.
            infoReport.Description = "Resultados Resumen Individual de Verificación Artículo 69 B";
            infoReport.ReportType = CLS_ReportInfo.eReportType.Desconocido;
            // Individual summary script as returned.
            infoReport.SQLStatement = objArt69DAL.ScriptsLoadResumenIndividual69B();

            ListInfoReportQuestion = new List<CLS_ReportQuestionInfo>();

            infoReportQuestion1 = new CLS_ReportQuestionInfo();
            infoReportQuestion2 = new CLS_ReportQuestionInfo();

            // Plain numeric @EJERCICIO with Obligatorio left unset.
            infoReportQuestion1.FilterName = "@EJERCICIO";
            infoReportQuestion1.FilterPrompt = "Ingrese el ejercicio a consultar";
            infoReportQuestion1.FieldType = "Numerico";
            infoReportQuestion1.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion1);

            infoReportQuestion2.FilterName = "@PERIODO";
            infoReportQuestion2.FilterPrompt = "Ingrese el periodo a consultar";
            infoReportQuestion2.FieldType = "Numerico";
            infoReportQuestion2.CompareOperator = "=";
            ListInfoReportQuestion.Add(infoReportQuestion2);


            // Saved only under ActualizarPorChk.
            if (infoReport.ActualizarPorChk)
                result = BALReports.Save(infoReport, ListInfoReportQuestion);


            // A stored Id overrides Save's return.
            if (infoReport.Id > 0)
                result = infoReport.Id;

            // Returns the stored Id, Save's value, or 0.
            return result;
        }

        #endregion 

    }
}
