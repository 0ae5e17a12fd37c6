/*
 * Registers the BlackListsNET module with the host platform and installs its database and
 * user-interface pieces. GetDefaultBookStruct collects book structures from the module's business
 * classes. ExecuteAssemblyBookStructure runs the whole installation between opening
 * CLS_CHKConnections and committing it. It first calls the base installation, then sets up
 * integrators, reports, a SQL function, menus, ribbon, background image, book alterations, stored
 * procedures, subset buttons, configuration and mail templates. Any exception rolls back when
 * SqlHelper.CHKConnections is set and is rethrown with the method name prefixed. The menu helpers
 * reuse an existing menu whenever its caption is in the list that CreateMenus reads once at its
 * start.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
    using LORVAVEX.PROCNASA.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
    using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
    using LORVAVEX.PROCNASA.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Connects to the host through CLS_AssemblyStructure overrides. It holds no instance state
    /// beyond a constant, so each method builds the business objects it needs afresh, and no call
    /// depends on an earlier call on the same instance.
    /// </summary>
    public class CHKBlackListsNET : CLS_AssemblyStructure
    {
        /// <summary>
        /// Passed as the assembly name to every GetBookStructure call below. CreateMenus and
        /// CreateRibbon repeat the same text as string literals rather than using this constant, so
        /// renaming the constant alone does not change the program code stored with menus and
        /// ribbon items.
        /// </summary>
        public const string m_AssemblyName = "BlackListsNET";
        public CHKBlackListsNET()
        {
        }

        /// <summary>
        /// Name, description and icon all come from ArtifactAssemblyBookStructure, not from
        /// m_AssemblyName, so the two names can differ.
        /// </summary>
        public override string GetAssemblyName() => 
            ArtifactAssemblyBookStructure.AssemblyName;

        public override string GetAssemblyDescription() => 
            ArtifactAssemblyBookStructure.AssemblyDescription;

        public override Image GetAssemblyIcon() => 
            ArtifactAssemblyBookStructure.ICO_AssemblyIcon;

        /// <summary>
        /// No documentation URL is offered; callers get an empty string, never null.
        /// </summary>
        public override string GetAssemblyUrl() => 
            string.Empty;

        /// <summary>
        /// Builds a new list on each call, with one entry per request below and none filtered out,
        /// so a null returned by a callee is added as it is. The order is fixed: downloads,
        /// configuration, control log, articles 69 and 69-B, history, investigation status,
        /// company, clients, suppliers, digitizer, notifications, DOF, their logs, RFC books,
        /// concentrated sends, summaries, and last the voucher subset.
        /// </summary>
        public override List<CLS_BookStructure> GetDefaultBookStruct()
        {
            List<CLS_BookStructure> source = new List<CLS_BookStructure>();
            // CHK is set to true on the download, 69, 69-B, notification, DOF and RFC objects
            // before their structure is requested. The configuration, log, history, status,
            // company, client, supplier, digitizer and summary objects are built without setting
            // it.
            CLS_DowloadBAL downloadBal = new CLS_DowloadBAL {
                CHK = true
            };
            // One download object supplies two entries, first the 69 structure and then the 69-B
            // one, each called with an empty second argument.
            source.Add(downloadBal.GetBookStructure69(m_AssemblyName, string.Empty));
            source.Add(downloadBal.GetBookStructure69B(m_AssemblyName, string.Empty));
            CLS_ConfiguracionLNBAL configuracionBal = new CLS_ConfiguracionLNBAL();
            source.Add(configuracionBal.GetBookStructure(m_AssemblyName));
            CLS_BitacoraControl_LN_BAL bitacoraControlBal = new CLS_BitacoraControl_LN_BAL();
            source.Add(bitacoraControlBal.GetBookStructure(m_AssemblyName));
            CLS_Articulo69BAL articulo69Bal = new CLS_Articulo69BAL {
                CHK = true
            };
            source.Add(articulo69Bal.GetBookStructure(m_AssemblyName));
            CLS_Articulo69B_BAL articulo69BBal = new CLS_Articulo69B_BAL {
                CHK = true
            };
            source.Add(articulo69BBal.GetBookStructure(m_AssemblyName));
            CLS_HistorialVerificacionArticulo69BAL historialBal = new CLS_HistorialVerificacionArticulo69BAL();
            source.Add(historialBal.GetBookStructure(m_AssemblyName));
            CLS_EstatusInvestigacionBAL estatusInvestigacionBal = new CLS_EstatusInvestigacionBAL();
            source.Add(estatusInvestigacionBal.GetBookStructure(m_AssemblyName));
            CLS_CompaniaBAL companiaBal = new CLS_CompaniaBAL();
            source.Add(companiaBal.GetCompanyInfoBookStructure(m_AssemblyName));
            // Client is named through the eBOOK namespace, which differs in case from the eBook
            // namespaces imported at the top. C# namespaces are case-sensitive, so these are
            // distinct namespaces and the using directives do not cover this type.
            LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client client = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client();
            source.Add(client.GetClientsBookStructure(m_AssemblyName));
            CLS_SupplierBAL supplierBal = new CLS_SupplierBAL();
            source.Add(supplierBal.GetBookStructure(m_AssemblyName));
            CLS_Digitalizador_BAL digitalizadorBal = new CLS_Digitalizador_BAL();
            source.Add(digitalizadorBal.GetBookStructure(m_AssemblyName));
            CLS_LN69BNOTIFICACIONESBAL notificacionesBal = new CLS_LN69BNOTIFICACIONESBAL {
                CHK = true
            };
            source.Add(notificacionesBal.GetBookStructure(m_AssemblyName, string.Empty));
            CLS_LN69BDOFBAL dofBal = new CLS_LN69BDOFBAL {
                CHK = true
            };
            source.Add(dofBal.GetBookStructure(m_AssemblyName, string.Empty));
            CLS_BitacoraDOFBAL bitacoraDofBal = new CLS_BitacoraDOFBAL();
            source.Add(bitacoraDofBal.GetBookStructure(m_AssemblyName));
            CLS_BitacoraNotificacionesBAL bitacoraNotificacionesBal = new CLS_BitacoraNotificacionesBAL();
            source.Add(bitacoraNotificacionesBal.GetBookStructure(m_AssemblyName));
            CLS_RFCDOF69BBAL rfcDofBal = new CLS_RFCDOF69BBAL {
                CHK = true
            };
            source.Add(rfcDofBal.GetBookStructure(m_AssemblyName));
            CLS_RFCNotificaciones69BBAL rfcNotificacionesBal = new CLS_RFCNotificaciones69BBAL {
                CHK = true
            };
            source.Add(rfcNotificacionesBal.GetBookStructure(m_AssemblyName));
            CLS_EnviosConcentradoBAL enviosConcentradoBal = new CLS_EnviosConcentradoBAL();
            source.Add(enviosConcentradoBal.GetBookStructure(m_AssemblyName));
            CLS_BitacoraResumenLNBAL bitacoraResumenBal = new CLS_BitacoraResumenLNBAL();
            source.Add(bitacoraResumenBal.GetBookStructure(m_AssemblyName));
            CLS_ResumenGenLNBAL resumenGenBal = new CLS_ResumenGenLNBAL();
            source.Add(resumenGenBal.GetBookStructure(m_AssemblyName));
            // The last entry is whatever CreateNewSubsetIfNecessary returns for this assembly
            // name, so on a repeat install the list carries that call's result for an existing
            // subset.
            LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.Comprobante comprobante = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks.Comprobante();
            source.Add(comprobante.CreateNewSubsetIfNecessary(m_AssemblyName));
            return source;
        }

        /// <summary>
        /// Returns the base installation result when the install block runs and commits. Returns 0
        /// when the property check skips the block. On any exception it throws instead of
        /// returning.
        /// </summary>
        public override int ExecuteAssemblyBookStructure()
        {
            // Every later step runs between StartConnectionsAndTransactions and CloseWithCommit,
            // so the whole install is bracketed by what trsDB opens here.
            CLS_CHKConnections trsDB = new CLS_CHKConnections();
            try
            {
                trsDB.StartConnectionsAndTransactions();
                // Uses reflection to compare the runtime type name of each public property value
                // on trsDB with the type name of SqlHelper.CHKConnections. The install runs only
                // when at least one name differs. If every name matches, or trsDB has no public
                // properties, All returns true and control falls through to return 0 without a
                // commit. A null property value, or a null SqlHelper.CHKConnections, makes GetType
                // throw, and that exception goes to the catch below.
                if (!trsDB.GetType().GetProperties().All<System.Reflection.PropertyInfo>(delegate (System.Reflection.PropertyInfo pi) {
                    return SqlHelper.CHKConnections.GetType().Name == pi.GetValue(trsDB, null).GetType().Name;
                }))
                {
                    new CLS_DowloadBAL();
                    // The base installation runs before anything this class adds. Its result is
                    // held in result and returned only after the commit succeeds.
                    int result = base.ExecuteAssemblyBookStructure();
                    // The default supplier and client integrators, with their verification
                    // buttons, are set up before reports and menus are created.
                    this.CreateDefaultIntegradores();
                    this.Reportes();
                    this.Funciones();
                    this.CreateMenus();
                    // CreateRibbon lists items whose captions are the option captions created by
                    // CreateMenus on the line before, so the two calls run in that order.
                    this.CreateRibbon();
                    this.InstallBackgroundImage();
                    // AlaterBook69, AlaterBook69B and AlaterBookHistorial run on new instances
                    // built without the CHK flag that GetDefaultBookStruct sets.
                    CLS_Articulo69BAL articulo69Bal = new CLS_Articulo69BAL();
                    articulo69Bal.AlaterBook69();
                    CLS_Articulo69B_BAL articulo69BBal = new CLS_Articulo69B_BAL();
                    articulo69BBal.AlaterBook69B();
                    CLS_HistorialVerificacionArticulo69BAL historialBal = new CLS_HistorialVerificacionArticulo69BAL();
                    historialBal.AlaterBookHistorial();
                    CLS_EstatusInvestigacionBAL estatusInvestigacionBal = new CLS_EstatusInvestigacionBAL();
                    estatusInvestigacionBal.InstallDefaultValues();
                    // Stored procedures are set up only after the 69, 69-B and history books have
                    // been altered on the lines above.
                    this.ProceduresDefault();
                    this.AddSubsetButtons();
                    CLS_ConfiguracionLNBAL configuracionBal = new CLS_ConfiguracionLNBAL();
                    configuracionBal.InsertDefaultConfig();
                    CLS_Digitalizador_BAL digitalizadorBal = new CLS_Digitalizador_BAL();
                    digitalizadorBal.AlterBook();
                    // Mail templates are installed last, after the default configuration and the
                    // digitizer book change.
                    this.InstallDefaultValues();
                    // Reached only when every step above has returned. An exception from any step
                    // skips the commit and goes straight to the catch.
                    trsDB.CloseWithCommit();
                    return result;
                }
            }
            catch (Exception exception)
            {
                // Rollback is attempted only when SqlHelper.CHKConnections is not null. Otherwise
                // the exception is rethrown with no rollback call on trsDB.
                if (SqlHelper.CHKConnections != null)
                {
                    trsDB.CloseWithRollBack();
                }
                // The new exception carries only the original message, prefixed with
                // "Metodo:[ExecuteAssemblyBookStructure] : ". The original exception is not
                // attached as the inner exception, so its type and stack trace do not reach the
                // caller.
                throw new Exception(string.Format("Metodo:[ExecuteAssemblyBookStructure] : {0}", exception.Message));
            }
            // Reached only when the property check above found every type name equal.
            return 0;
        }

        /// <summary>
        /// GetOrCreateDefaultIntegrador is called twice per integrator. The first result is
        /// discarded, and the Id from the second call is what addButonIntegrador receives. The
        /// supplier integrator is handled before the client one, and both buttons go through the
        /// same CLS_VerificationBAL instance.
        /// </summary>
        private void CreateDefaultIntegradores()
        {
            CLS_VerificationBAL verificationBal = new CLS_VerificationBAL();
            CLS_SupplierBAL supplierBal = new CLS_SupplierBAL();
            supplierBal.GetOrCreateDefaultIntegrador();
            verificationBal.addButonIntegrador(supplierBal.GetOrCreateDefaultIntegrador().Id);
            LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client client = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks.Client();
            client.GetOrCreateDefaultIntegrador();
            verificationBal.addButonIntegrador(client.GetOrCreateDefaultIntegrador().Id);
        }

        /// <summary>
        /// The verification calls with true run first for 69, 69-B, DOF and notifications. The 69-B
        /// summary procedure follows, and then the TMP-table procedures for 69-B, DOF and
        /// notifications. The method is public, so code outside this class can also call it,
        /// outside the install transaction.
        /// </summary>
        public void ProceduresDefault()
        {
            CLS_Articulo69BAL articulo69Bal = new CLS_Articulo69BAL();
            CLS_Articulo69B_BAL articulo69BBal = new CLS_Articulo69B_BAL();
            CLS_RFCDOF69BBAL rfcDofBal = new CLS_RFCDOF69BBAL();
            CLS_RFCNotificaciones69BBAL rfcNotificacionesBal = new CLS_RFCNotificaciones69BBAL();
            CLS_ResumenGenLNBAL resumenGenBal = new CLS_ResumenGenLNBAL();
            articulo69Bal.VerifyDefaultProceduresA69(true);
            articulo69BBal.VerifyDefaultProceduresA69B(true);
            rfcDofBal.VerifyDefaultProceduresDOFA69B(true);
            rfcNotificacionesBal.VerifyDefaultProceduresNOTA69B(true);
            resumenGenBal.CreateStoredProcedureResumen69B();
            articulo69BBal.CreateStoredProcedureTableTMP();
            rfcDofBal.CreateStoredProcedureTableTMP();
            rfcNotificacionesBal.CreateStoredProcedureTableTMP();
        }

        /// <summary>
        /// Installs one database function, the DOF date-difference function, through a
        /// CLS_RFCDOF69BBAL instance that is not kept.
        /// </summary>
        public void Funciones()
        {
            new CLS_RFCDOF69BBAL().GetDifferenceDateDOFFunction();
        }

        /// <summary>
        /// Each call is a get-or-create on one shared CLS_ReportsBAL, covering verification results
        /// for 69, 69-B, DOF and notifications, acknowledgements, AuditaNET and Guardata invoices
        /// and payments, concentrated reports, the verification log and 69-B summaries. An
        /// exception in any call stops the remaining ones and, through
        /// ExecuteAssemblyBookStructure, rolls back the install.
        /// </summary>
        public void Reportes()
        {
            CLS_ReportsBAL reportsBal = new CLS_ReportsBAL();
            reportsBal.getOrCreateReportVerificationResultIndivisual69();
            reportsBal.getOrCreateReportVerificationResultGeneral69();
            reportsBal.getOrCreateReportVerificationResultGeneral69AndTotal();
            reportsBal.getOrCreateReportVerificationResultGeneral69AndTotalAV();
            reportsBal.getOrCreateReportVerificationResultGeneral69BAndTotalAV();
            reportsBal.getOrCreateReportVerificationResultIndivisual69BAndTotal();
            reportsBal.getOrCreateReportVerificationResultIndivisual69AndTotal();
            reportsBal.getOrCreateReportVerificationResultGeneral69B();
            reportsBal.getOrCreateReportVerificationResultIndivisual69B();
            reportsBal.getOrCreateReportAcuseVerificacionArt69();
            reportsBal.getOrCreateReportAcuseVerificacionArt69B();
            reportsBal.GetOrCreateReporteFacturasAuditaNET();
            reportsBal.GetOrCreateReportePagosAuditaNET();
            reportsBal.GetOrCreateReporteFacturasGuardata();
            reportsBal.GetOrCreateReportePagosGuardata();
            reportsBal.GetOrCreateReportConcentradoXDivisionArticulo69();
            reportsBal.GetOrCreateReportConcentradoXDivisionArticulo69B();
            reportsBal.GetOrCreateReporteDetalleFacturaAuditaNET();
            reportsBal.getOrCreateReportVerificationResultGeneralDOF69B();
            reportsBal.getOrCreateReportVerificationResultGeneralDOF69BTotal();
            reportsBal.getOrCreateReportVerificationResultGeneralNOT69B();
            reportsBal.getOrCreateReportVerificationResultGeneralNOT69BTotal();
            reportsBal.getOrCreateReportVerificationResultIndividualDOF69B();
            reportsBal.getOrCreateReportVerificationResultIndividualNOT69B();
            reportsBal.GetOrCreateReportConcentradoXDivisionArticulo69And69BHeader();
            reportsBal.GetOrCreateReportConcentradoXDivisionArticulo69And69BDetails();
            reportsBal.GetOrCreateReportConcentradoXDivisionHeaderAndDetails();
            reportsBal.GetOrCreateReportBitacoraVerification69And69B();
            reportsBal.getOrCreateReportSummaryGeneral69B();
            reportsBal.getOrCreateReportSummaryGeneral69BTotal();
            reportsBal.getOrCreateReportSummaryGeneral69BTotalAV();
            reportsBal.getOrCreateReportSummaryIndividual69B();
        }

        /// <summary>
        /// Installs mail templates on four business objects. The base 69-B and 69 templates come
        /// first, then the verification templates, then the SAT, notification and DOF download
        /// templates, and last the new-RFC verification templates for 69-B and 69.
        /// </summary>
        private void InstallDefaultValues()
        {
            CLS_Articulo69BAL articulo69Bal = new CLS_Articulo69BAL();
            CLS_Articulo69B_BAL articulo69BBal = new CLS_Articulo69B_BAL();
            CLS_RFCDOF69BBAL rfcDofBal = new CLS_RFCDOF69BBAL();
            CLS_RFCNotificaciones69BBAL rfcNotificacionesBal = new CLS_RFCNotificaciones69BBAL();
            articulo69BBal.MailTemplateArt69B();
            articulo69Bal.MailTemplateArt69();
            articulo69Bal.MailTemplateVerificationArticle69();
            articulo69BBal.MailTemplateVerificationArticle69B();
            articulo69BBal.MailTemplateDownloadSAT();
            rfcNotificacionesBal.MailTemplateDownloadNOT69B();
            rfcDofBal.MailTemplateDownloadDOF69B();
            articulo69BBal.MailTemplateVerificationArticle69BNewRFC();
            articulo69Bal.MailTemplateVerificationArticle69NewRFC();
        }

        private void CreateMenus()
        {
            try
            {
                CLS_MENU bal = new CLS_MENU();
                // menus is read once here and never refreshed. Items that this method creates are
                // not added to it, so on a first install every lookup misses and each call creates
                // a row. On a rerun, a caption already in the list returns its stored Id instead.
                List<LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> menus = bal.FindBy(new CLS_MenuInfo { ParentId = 0, ProgramCode = "BlackListsNET" });
                LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book book = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book();
                new LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.CLS_BookInfo();
                book.GetBook("LORVAVEX.MINETRA.Satelites.BlackListsNET.Book");
                // Each returned Id becomes the parent of the next level. For example, rootId holds
                // Verificación, which holds Art. 69, which holds the two Art. 69 options below.
                int rootId = this.CreateMenuItem(bal, menus, 0, "BlackListsNET", "", "BlackListsNET");
                int verificationId = this.CreateMenuItem(bal, menus, rootId, "Verificación", "", "BlackListsNET");
                int art69Id = this.CreateMenuItem(bal, menus, verificationId, "Art. 69", "", "BlackListsNET");
                // Options use the overload that takes the assembly name and the form's type name
                // as strings. The icon is a resource image converted to PNG bytes, and empty
                // strings fill the description and documentation URL.
                this.CreateMenuOption(bal, menus, art69Id, "Verificar Art. 69", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69.Frm_Verification69", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.CircleX24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, art69Id, "Mostrar Resultado de Verificacion", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69.Frm_ReportVerification69", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int art69BId = this.CreateMenuItem(bal, menus, verificationId, "Art. 69-B", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, art69BId, "Verificar Art. 69-B", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69B.Frm_Verification69B_All", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.CircleX24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // This caption equals the one added under Art. 69. Lookups match on caption only,
                // so on a rerun with that caption in the list, both calls return the same Id and
                // nothing new is created under Art. 69-B.
                this.CreateMenuOption(bal, menus, art69BId, "Mostrar Resultado de Verificacion", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69.Frm_ReportVerification69", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, art69BId, "Verificar Art. 69-B Individual", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69B.Frm_Verification69B", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.DropActive24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, art69BId, "Mostrar Resultado de Verificacion Individual", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69B.Frm_Report", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.DropActive24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int networksId = this.CreateMenuItem(bal, menus, rootId, "Redes de información", "", "BlackListsNET");
                // Parcial Gral sits under Redes de información, and most of the download,
                // national, historic and account branches below hang from it.
                int partialId = this.CreateMenuItem(bal, menus, networksId, "Parcial Gral", "", "BlackListsNET");
                int partial69Id = this.CreateMenuItem(bal, menus, partialId, "Redes Parciales Art. 69", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, partial69Id, "Descargar al Internet Redes Parciales Art. 69", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Download24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, partial69Id, "Validación Redes Parciales Art. 69", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69Revision", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, partial69Id, "Resumen Parcial", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Summary.Frm_Buscar", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Copy24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // The Art. 69-B partial networks and the national 69 item are nested under
                // partial69Id, not directly under partialId.
                int partial69BId = this.CreateMenuItem(bal, menus, partial69Id, "Redes Parciales Art. 69-B", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, partial69BId, "Descargar Redes de Información Art. 69-B", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69B", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, partial69BId, "Validar Redes de Información Art. 69-B", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69BRevision", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int national69Id = this.CreateMenuItem(bal, menus, partial69Id, "Redes Nacionales 69", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, national69Id, "Descargar Redes de Información X-USB", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.TemporalUSB.Frm_USB", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Icons_USBPendrive, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, national69Id, "Revisando Redes de Información X-USB", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.TemporalUSB.Frm_Descargas69BRevisionUSB", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Icons_USBPendrive, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // Redes Nacionales is a sibling of the Art. 69 partial networks under partialId,
                // and it holds the DOF-notification and national 69B branches.
                int nationalId = this.CreateMenuItem(bal, menus, partialId, "Redes Nacionales", "", "BlackListsNET");
                int dofNotificationsId = this.CreateMenuItem(bal, menus, nationalId, "Redes Generales DOF-NOTIFICACIONES", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, dofNotificationsId, "Descargar Redes de Información", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69BDOFNOTIFICACIONES", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, dofNotificationsId, "Revisar Redes de Información", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Frm_Descargas69BDOFNOTIFICACIONESRevision", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int national69BId = this.CreateMenuItem(bal, menus, nationalId, "Redes Nacionales 69B", "", "BlackListsNET");
                // The caption repeats the one under national69Id but opens a different USB form.
                // With caption-only matching, a rerun that finds the first caption returns its Id
                // here as well.
                this.CreateMenuOption(bal, menus, national69BId, "Descargar Redes de Información X-USB", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.TemporalUSB.Frm_USB69B", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Icons_USBPendrive, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, national69BId, "Revisando Redes de Información X-USB", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.TemporalUSB.Frm_Descargas69BUSBRevision", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Icons_USBPendrive, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // Históricos DOF holds the invoice and payment options directly, plus the summary
                // and extractor sub-items.
                int historicId = this.CreateMenuItem(bal, menus, partialId, "Históricos DOF", "", "BlackListsNET");
                // This icon comes from the module's own resources, while every other icon in this
                // method comes from the Plataforma resources.
                this.CreateMenuOption(bal, menus, historicId, "Factura", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Comprobantes.Invoices.Frm_InvoicesByPayments", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(Satelites.BlackListsNET.Resources.Image.Pigy, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, historicId, "Pagos", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Comprobantes.Payments.Frm_PaymentsByInvoices", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.pay20, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int summaryId = this.CreateMenuItem(bal, menus, historicId, "Resumen General de Redes Nacionales", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, summaryId, "Parcial General", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Summary.Frm_ParcialGeneral", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Salary24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int extractorsId = this.CreateMenuItem(bal, menus, historicId, "Extractores", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, extractorsId, "Extractor ZIP", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Download.Extraction.Frm_Extractor", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.Add24, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int edosId = this.CreateMenuItem(bal, menus, partialId, "EDOS Cuenta", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, edosId, "Verificacion EDOS Cuenta", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69B.Frm_EDOS_Cuenta", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, edosId, "Mostrar Resultado de Verificacion EDOS Cuenta", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Verification69B.Frm_ShowResultVerificacionEDOSCUENTA", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // Same caption as the item at dofNotificationsId, but placed under networksId, and
                // its Id is not kept. With caption-only matching, a rerun returns the existing
                // item wherever its parent is.
                this.CreateMenuItem(bal, menus, networksId, "Redes Generales DOF-NOTIFICACIONES", "", "BlackListsNET");
                int configurationId = this.CreateMenuItem(bal, menus, rootId, "Configuración", "", "BlackListsNET");
                // Ambiente de Verificación is created with no options under it.
                this.CreateMenuItem(bal, menus, configurationId, "Ambiente de Verificación", "", "BlackListsNET");
                int clientsId = this.CreateMenuItem(bal, menus, configurationId, "Catálogo de Clientes", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, clientsId, "Reporte de Catálogo de Clientes", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Clientes.Frm_Clientes_ListadoClientes", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.People16, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, clientsId, "Catálogo de Clientes", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Clientes.Frm_Clientes_CatalogoClientes", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.People16, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // The supplier catalog nests under clientsId. Its first two options reuse the
                // client captions with supplier forms, so on a rerun caption matching returns the
                // client options' Ids and the supplier forms are not added.
                int suppliersId = this.CreateMenuItem(bal, menus, clientsId, "Catálogo de Proveedores", "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, suppliersId, "Reporte de Catálogo de Clientes", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Proveedores.Frm_Proveedores_ListadoProveedores", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.People16, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                this.CreateMenuOption(bal, menus, suppliersId, "Catálogo de Clientes", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Proveedores.Frm_Proveedores_CatalogoProveedores", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.People16, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                // The integrator catalog opens the same supplier catalog form as the option above,
                // with a different caption and icon.
                this.CreateMenuOption(bal, menus, suppliersId, "Catálogo de Integradores", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.Proveedores.Frm_Proveedores_CatalogoProveedores", LORVAVEX.PROCNASA.BusinessLayer.CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.MinetraBITIcon, System.Drawing.Imaging.ImageFormat.Png), "", "BlackListsNET");
                int digitalizerId = this.CreateMenuItem(bal, menus, rootId, "Calculo Digitalizador", "", "BlackListsNET");
                // The icon is null here; this is the only option in the method created with no
                // image.
                this.CreateMenuOption(bal, menus, digitalizerId, "Registros de Facturación para hacer el Calculo de la Digitalización", "", "Option", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Core", "LORVAVEX.MINETRA.Satelites.BlackListsNET.Form.CalculoDigitalizador.Frm_DetalleFactura", null, "", "BlackListsNET");
            }
            catch (Exception exception)
            {
                // Rethrows with the message only, and ExecuteAssemblyBookStructure's catch then
                // wraps that message a second time.
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Builds a ribbon page for the program with two groups. The captions listed are exactly
        /// option captions created in CreateMenus.
        /// </summary>
        private void CreateRibbon()
        {
            int pageId;
            List<string> list;
            CLS_RibbonConfiguration ribbonConfiguration = new CLS_RibbonConfiguration();
            try
            {
                // The page is created, or obtained, for program code BlackListsNET, and its Id is
                // used for the group-code fix, both groups and the final empty-group removal.
                pageId = ribbonConfiguration.RibbonAddPage("BlackListsNET", "BlackListsNET");
                ribbonConfiguration.RibbonFixGroupProgramCode(pageId, "BlackListsNET");
                // Groups are added with 0 for Factura and 1 for Descargar ZIP as the second
                // argument. The returned Id is reused in groupId for the second group.
                int groupId = ribbonConfiguration.RibbonAddGroup(pageId, 0, "Factura", "BlackListsNET");
                list = new List<string> {
                    "Descargar Redes de Información",
                    "Revisar Redes de Información",
                    "Descargar Redes de Información X-USB",
                    "Revisando Redes de Información X-USB"
                };
                // The same list goes to RibbonAddItems and RibbonRemoveMissingItems, so a caption
                // change made in the list affects both calls.
                ribbonConfiguration.RibbonAddItems(groupId, list, "BlackListsNET");
                ribbonConfiguration.RibbonRemoveMissingItems(groupId, list);
                groupId = ribbonConfiguration.RibbonAddGroup(pageId, 1, "Descargar ZIP", "BlackListsNET");
                list = new List<string> {
                    "Mostrar Resultado de Verificacion Individual",
                    "Verificar Art. 69-B Individual"
                };
                ribbonConfiguration.RibbonAddItems(groupId, list, "BlackListsNET");
                ribbonConfiguration.RibbonRemoveMissingItems(groupId, list);
                // Runs once, after both groups have been filled, and acts on the whole page.
                ribbonConfiguration.RibbonRemoveEmptyGroups(pageId);
            }
            catch (Exception exception)
            {
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Requests three subsets: invoices by payments for AuditaNET and Guardata, and invoices by
        /// detail for AuditaNET. Buttons are added only to subsets that come back non-null, each
        /// with the same module value used to request it.
        /// </summary>
        private void AddSubsetButtons()
        {
            LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes.ComprobantesBAL comprobantesbal = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes.ComprobantesBAL();
            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo subsetInfo = comprobantesbal.GetCreateSubsetFacturasByPagos(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET);
            if (subsetInfo != null)
            {
                comprobantesbal.AddBotonesVisualesToSubsetFacturas(subsetInfo.Id, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET);
            }
            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo guardataSubset = comprobantesbal.GetCreateSubsetFacturasByPagos(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata);
            if (guardataSubset != null)
            {
                comprobantesbal.AddBotonesVisualesToSubsetFacturas(guardataSubset.Id, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata);
            }
            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo detalleSubset = comprobantesbal.GetCreateSubsetFacturasByDetalle(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET);
            if (detalleSubset != null)
            {
                comprobantesbal.AddBotonesVisualesToSubsetFacturas(detalleSubset.Id, LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET);
            }
        }

        /// <summary>
        /// Creates a menu item
        /// </summary>
        /// <param name="MenuBAL">The various businesses to create menu items in the database.</param>
        /// <param name="Menus">This represent a menu list stored in the database if at leat one menu already was created </param>
        /// <param name="MenuConfig">Represent the properties of the menú to create</param>
        /// <param name="OptionConfig">This his property is optional default is EmptyValue</param>
        /// <returns>Menu Id that was created.</returns>
        public int CreateMenuItem(LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL,
            List<LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus,
            LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo MenuConfig,
            LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuOptionInfo OptionConfig)
        {
            // Unlike the other helpers, this overload matches on both Caption and ParentId, so an
            // existing menu with the same caption under another parent does not count as found.
            LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo menu_i = MenuConfig;
            // With a null list nothing is looked up and the item is always created. The same holds
            // for the three overloads below.
            if (Menus != null)
            {
                // Find returns the first match in list order, so when duplicates are stored only
                // the earliest Id is reused.
                var foundMenu = Menus.Find(x => x.Caption == menu_i.Caption && x.ParentId == menu_i.ParentId);
                if (foundMenu != null)
                {
                    return foundMenu.Id;
                }
            }
            // OptionConfig is passed through unchanged, including when it is null.
            return MenuBAL.CreateMenuItem(menu_i, OptionConfig);
        }

        /// <summary>
        /// Creates a menu item.
        /// </summary>
        /// <param name="MenuBAL">The business to create menu in the database._</param>
        /// <param name="Menus">This represent a menu list stored in the database if at leat one menu already was created</param>
        /// <param name="ParentId">Menu Container Identifies</param>
        /// <param name="Caption">Display menu name</param>
        /// <param name="Description">Short description about the execution of the menu</param>
        /// <param name="ProgramCode">Idenfifies to the owner software</param>
        /// <returns>Menu Id that was created.</returns>
        public int CreateMenuItem(LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL,
            List<LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus,
            int ParentId, string Caption, string Description, string ProgramCode)
        {
            if (Menus != null)
            {
                // Matches on Caption only and ignores ParentId. For example, if "Art. 69" is
                // already listed under any parent, a call for "Art. 69" under a new parent returns
                // the old Id.
                var foundMenu = Menus.Find(x => x.Caption == Caption);
                if (foundMenu != null)
                {
                    return foundMenu.Id;
                }
            }
            // When no match is found, the Id that MenuBAL.CreateMenuItem returns is handed back to
            // the caller as the parent for the next level.
            return MenuBAL.CreateMenuItem(ParentId, Caption, Description, ProgramCode);
        }

        /// <summary>
        /// Creates a menu option pointing to an existing value.
        /// </summary>
        /// <param name="MenuBAL">The business to create menu in the database._</param>
        /// <param name="Menus">This represent a menu list stored in the database if at leat one menu already was created</param>
        /// <param name="ParentId">Menu Container Identifies</param>
        /// <param name="Caption">Display menu name</param>
        /// <param name="Description">Short description about the execution of the menu</param>
        /// <param name="OptionType">The respective type of menu option assigned</param>
        /// <param name="OptionId">Link to given id of existing menu option</param>
        /// <param name="Icon">Byte array that corresponds to the image displayed with the menu</param>
        /// <param name="UrlDocumentation">URL to the documentation for this feature o menu</param>
        /// <param name="ProgramCode">Idenfifies to the owner software</param>
        /// <returns>Menu Id that was created.</returns>
        public int CreateMenuOption(LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL,
            List<LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus,
            int ParentId, string Caption, string Description,
            string OptionType, int OptionId, byte[] Icon,
            string UrlDocumentation, string ProgramCode)
        {
            if (Menus != null)
            {
                // Matches on Caption only, so a menu item and a menu option with equal captions
                // are treated as the same entry.
                var foundMenu = Menus.Find(x => x.Caption == Caption);
                if (foundMenu != null)
                {
                    return foundMenu.Id;
                }
            }
            // Adds string.Empty as the final argument after ProgramCode.
            return MenuBAL.CreateMenuOption(ParentId, Caption, Description,
                OptionType, OptionId, Icon, UrlDocumentation,
                ProgramCode, string.Empty);
        }

        /// <summary>
        /// Creates a menu option pointing to a new value.
        /// </summary>
        /// <param name="MenuBAL">The business to create menu in the database._</param>
        /// <param name="Menus">This represent a menu list stored in the database if at leat one menu already was created</param>
        /// <param name="ParentId">Menu Container Identifies</param>
        /// <param name="Caption">Display menu name</param>
        /// <param name="Description">Short description about the execution of the menu</param>
        /// <param name="OptionType">The respective type of menu option assigned</param>
        /// <param name="AssemblyPath">AssemblyPath Path to tool .Net</param>
        /// <param name="Parameters">Event to be executed in the tool</param>
        /// <param name="Icon">Byte array that corresponds to the image displayed with the menu</param>
        /// <param name="UrlDocumentacion">URL to the documentation for this feature o menu</param>
        /// <param name="ProgramCode">Idenfifies to the owner software</param>
        /// <returns>Menu Id that was created.</returns>
        public int CreateMenuOption(LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_MENU MenuBAL,
            List<LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_MenuInfo> Menus,
            int ParentId, string Caption, string Description, string OptionType,
            string AssemblyPath, string Parameters, byte[] Icon,
            string UrlDocumentacion, string ProgramCode)
        {
            if (Menus != null)
            {
                // Caption-only match, as in the other overloads. CreateMenus uses this overload
                // for every option, so its reuse rule decides which options a rerun recreates.
                var foundMenu = Menus.Find(x => x.Caption == Caption);
                if (foundMenu != null)
                {
                    return foundMenu.Id;
                }
            }
            // Adds string.Empty as the final argument after ProgramCode.
            return MenuBAL.CreateMenuOption(ParentId, Caption, Description,
                OptionType, AssemblyPath, Parameters, Icon,
                UrlDocumentacion, ProgramCode, string.Empty);
        }

        /// <summary>
        /// Writes the background PNG under Environment.CurrentDirectory, which is the process
        /// working directory and not necessarily the assembly's folder. An existing file is left
        /// untouched, so a changed resource image only reaches machines where the file is missing.
        /// </summary>
        private bool InstallBackgroundImage()
        {
            string fileName = "CuentaMinetraLogoBack.png";
            string path = System.IO.Path.Combine(Environment.CurrentDirectory, fileName);
            if (!System.IO.File.Exists(path))
            {
                byte[] value = CLS_Image.ConvertImageToByteArray(LORVAVEX.MINETRA.Satelites.Plataforma.Resources.Image.BackgorundMinetra,
                    System.Drawing.Imaging.ImageFormat.Png);
                CLS_FileAccess.WriteFile(path, value);
            }
            // Checked again after the write, so the image is registered only if the file is
            // actually present on disk.
            if (System.IO.File.Exists(path))
            {
                CLS_ClientConfiguration ClientConfig = new CLS_ClientConfiguration();
                ClientConfig.InstallBackgroundImage(path);
            }
            // Returns true on every path that does not throw, and ExecuteAssemblyBookStructure
            // ignores the result.
            return true;
        }
    }
}
