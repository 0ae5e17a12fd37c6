/*
 * Queries one blacklist table, chosen by CurrentArticle, for rows added or changed on the database
 * server's current day, optionally limited to one origin. The result is shown in a grid grouped by
 * origin and type and can be passed to the verification layer to be mailed. Load builds the
 * verification object and subscribes to its progress callback. In auto mode, Load then runs the
 * query and the email step in turn with no prompts. Both ribbon buttons share the bEnableEvents
 * flag as a busy guard, and the email step mails whatever table the grid has bound, so a query
 * must run first. Progress steps from the verification layer drive a loading splash, message boxes
 * and a report viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.eBOOK.Forms;

using LORVAVEX.PROCNASA;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using System.Threading;

namespace BlackListsNET.Forms
{
    /// <summary>
    /// This screen lists taxpayer IDs added or changed today in one blacklist table, grouped by
    /// source and type, and emails them. Set CurrentArticle, Origin and isAuto before Load.
    /// </summary>
    public class xLNP120001 : eBookGeneralRibbonForm
    {
        #region Private Members

        /// <summary>
        /// Created in Load for this form and driven by DownloadLS_OnCallback. It is null until Load
        /// runs.
        /// </summary>
        CTRL_LoadingSplash splash;
        /// <summary>
        /// Built from GetProcess(). Its OnCallback feeds DownloadLS_OnCallback, and its
        /// SendResultNewRFC does the mailing.
        /// </summary>
        CLS_VerificationLNBL VerificationBAL;
        /// <summary>
        /// Checkbox row selector attached to ResultGridView on each query run that returns rows.
        /// </summary>
        GridCheckBoxRowSelector TempGridCheckMark;
        CLS_BackgroundCallBack CallBack;
        CTRL_LoadingSplash LoadingSplash;
        /// <summary>
        /// Holds the last query result. process() replaces it on every run, even one that finds
        /// nothing, while the grid then keeps its earlier source.
        /// </summary>
        DataTable dt;
        #endregion

        #region Public Members

        /// <summary>
        /// Picks the table that is queried. It is also passed to SendResultNewRFC with the mailed
        /// table.
        /// </summary>
        public CLS_Enums_Info.ArticleType CurrentArticle { get; set; }
        /// <summary>
        /// When true, Load runs the query and the send at once, and the email step skips both the
        /// confirmation and the recipients dialog.
        /// </summary>
        public bool isAuto { get; set; }
        public CLS_Enums_Info.OriginType Origin { get; set; }
        #endregion

        public xLNP120001()
        {
            // Builds the ribbon and grid and wires the Load handler, which does the rest of the
            // setup.
            InitializeComponent();
        }

        private void xLNP120001_Load(object sender, System.EventArgs e)
        {
            VerificationBAL = new CLS_VerificationLNBL();
            FormNameBarStaticItem.Caption = this.Name;

            // Created before the callback subscription, so a step that arrives later finds the
            // splash already set.
            splash = new CTRL_LoadingSplash(this);
            CLS_LorvavexProcess_Info oProcess = GetProcess();
            VerificationBAL = new CLS_VerificationLNBL(oProcess, "");
            // Subscribed once per Load. Every progress step from the verification layer arrives in
            // DownloadLS_OnCallback.
            VerificationBAL.OnCallback += new CLS_VerificationLNBL.Callback(DownloadLS_OnCallback);


            CallBack = new CLS_BackgroundCallBack();

            // Auto mode queries and then clicks Email straight away. PerformClick raises
            // ItemClick, so the bEnableEvents guard applies. process() sets the flag back to true
            // first, which lets the email handler run.
            if (isAuto)
            {
                process();
                EmailBarButtonItem.PerformClick();
            }
        }

        /// <summary>
        /// This fixed process descriptor is given to the verification layer. Every instance of this
        /// screen uses the same values.
        /// </summary>
        CLS_LorvavexProcess_Info GetProcess()
        {
            // All values are literals, so changing the process identity, host or port means
            // editing this initializer.
            return new CLS_LorvavexProcess_Info
            {
                Id = 1,
                PROCESSID = "9f4085dd-1ccf-4bfe-814b-fc3456cb38AB",
                MODULE = "ListasNegras",
                NAME = "VerificacionListasNegras",
                DESCRIPTION = "Verifica los RFC en las listas negras de Lorvavex",
                ISAUTO = false,
                SERVER0 = false,
                FORM = true,
                SERVER0IP = "localhost",
                SERVER0PORT = 3578
            };
        }

        private void VerificarBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // bEnableEvents blocks re-entry while a query runs. process() sets it back to true
                // at the end.
                if (bEnableEvents)
                {
                    bEnableEvents = false;
                    process();
                }
            }
            catch (Exception ex)
            {
                // Resets the guard so the button works again, then throws a new exception. Only
                // the message text is carried over, not the original exception object.
                bEnableEvents = true;
                throw new Exception("Verificar(): " + ex.Message);
            }
        }

        private void process()
        {
            dt = new DataTable();
            // isAudit starts as isAuto and becomes true when nothing is found. So "Proceso
            // finalizado" only appears in manual mode when rows were loaded.
            bool isAudit = isAuto;
            // Article69 reads RFCArticulo69. Any other article value reads RFCArticulo69B.
            if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
            {
                dt = GetNewRFC69();
            }
            else
            {
                dt = GetNewRFC69B();
            }
            // Example: with three rows found, the grid is rebound and grouped, and in manual mode
            // "Proceso finalizado" follows. With zero rows, only "No Se Encontraron Registros"
            // appears and the earlier grid content stays.
            if (dt.Rows.Count > 0)
            {
                // Adds checkbox row selection to the view before the new table is bound.
                TempGridCheckMark = new GridCheckBoxRowSelector(ResultGridView);
                ResultGridControl.DataSource = dt;
                // Both queries select ORIGEN and TIPO. Grouping is by source first, then by type,
                // so any change to either SELECT must keep these columns and FHA_ALTA/FHA_CAMBIO.
                GridColumn oGrupoOrigen = ResultGridView.Columns["ORIGEN"];
                GridColumn oGrupoTipo = ResultGridView.Columns["TIPO"];
                // BeginSort and EndSort batch both GroupIndex changes, so the view regroups once
                // rather than after each assignment.
                ResultGridView.BeginSort();
                oGrupoOrigen.GroupIndex = 0;
                oGrupoTipo.GroupIndex = 1;
                ResultGridView.EndSort();
                // Grid groups start collapsed, so this shows every row without the user opening
                // each origin and type.
                ResultGridView.ExpandAllGroups();
                // The date columns are only hidden in the view. They stay in the DataTable that is
                // bound and later emailed.
                ResultGridView.Columns["FHA_ALTA"].Visible = false;
                ResultGridView.Columns["FHA_CAMBIO"].Visible = false;

                // With auto width off, BestFitColumns can make columns wider than the grid, and a
                // horizontal scrollbar appears instead of squeezed columns.
                ResultGridView.OptionsView.ColumnAutoWidth = false;
                ResultGridView.BestFitColumns();

                ResultGridControl.Refresh();
            }
            else
            {
                // On an empty result the grid's DataSource is not replaced.
                MessageBox.Show("No Se Encontraron Registros");
                isAudit = true;
            }
            if (!isAudit)
                MessageBox.Show("Proceso finalizado");

            // Reached on both the empty and the populated path. An exception earlier leaves the
            // flag false unless the caller resets it, as VerificarBarButtonItem_ItemClick does.
            bEnableEvents = true;
        }

        private DataTable GetNewRFC69()
        {
            string strOrigin = "";
            // With OriginType.Todos no origin condition is added. Otherwise the enum member name is
            // written into the query as the ORIGEN value, so the member names must match the
            // stored ORIGEN text.
            if (Origin != CLS_Enums_Info.OriginType.Todos)
                strOrigin = string.Format(" and A.ORIGEN = '{0}'", Origin);
            // Selects eleven columns, among them the two date columns hidden later and the ORIGEN
            // and TIPO columns used for grouping. The trailing space keeps the alias apart from
            // the WHERE appended next.
            string sSQL = "SELECT  A.FHA_ALTA,A.FHA_CAMBIO, A.RFC, A.RAZONSOCIAL, A.TIPO, A.ESTATUSINVESTIGACION,A.PERSONA,A.FECHAINICIAL,A.FECHAPUBLICACION,A.ORIGEN,A.FECHAINICIALCORREGIDA FROM RFCArticulo69 A ";
            // Rows qualify when either the add date or the change date falls on the database
            // server's current day. CAST AS DATE drops the time, so a row added yesterday at 23:59
            // but changed today at 08:00 is still listed.
            sSQL = sSQL + "WHERE NUM_DOC > 0 " + strOrigin + " AND (CAST(FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            // Runs on the system connection string from CONFIG. The returned table is what
            // process() binds and what the email step later sends.
            return SqlHelper.ExecuteDatatable(sSQL, CONFIG.SystemConnectionString);
        }

        private DataTable GetNewRFC69B()
        {
            string strOrigin = "";
            // Same origin rule as GetNewRFC69. The enum name must equal the ORIGEN text stored in
            // RFCArticulo69B.
            if (Origin != CLS_Enums_Info.OriginType.Todos)
                strOrigin = string.Format(" and A.ORIGEN = '{0}'", Origin);
            // The column set differs from the 69 query: it has no PERSONA or FECHAINICIAL and adds
            // the INFO and FECHA status columns. It still has FHA_ALTA, FHA_CAMBIO, ORIGEN and
            // TIPO, which process() needs.
            string sSQL = "SELECT A.FHA_ALTA,A.FHA_CAMBIO, A.RFC,A.RAZONSOCIAL ,A.TIPO,A.INFOSATPRESUNTO ,A.FECHASATPRESUNTO ,A.INFODOFPRESUNTO ,A.FECHADOFPRESUNTO ,A.INFODESVIRTUARON ,A.FECHASATDESVIRTUARON ,A.FECHADOFDESVIRTUARON ,A.INFODEFINITIVO, A.FECHASATDEFINITIVO ,A.FECHADOFDEFINITIVO ,A.INFOSENTENCIAFAVORABLE ,A.INFOSENTENCIAFAVORABLE2 ,A.FECHASATSENTENCIAFAVORABLE ,A.FECHADOFSENTENCIAFAVORABLE ,A.ESTATUSINVESTIGACION ,A.ORIGEN , A.FECHASATPRESUNTOCORREGIDA FROM RFCArticulo69B A ";
            // Same NUM_DOC and current-day filter as the 69 query, applied to RFCArticulo69B.
            sSQL = sSQL + "WHERE NUM_DOC > 0 " + strOrigin + " AND (CAST(FHA_ALTA AS DATE) = CAST(GETDATE() AS DATE) OR CAST(FHA_CAMBIO AS DATE) = CAST(GETDATE() AS DATE))";

            return SqlHelper.ExecuteDatatable(sSQL, CONFIG.SystemConnectionString);
        }

        private void EmailBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try {
                if (bEnableEvents)
                {
                    // Blocks repeated clicks while the mail is prepared and sent.
                    bEnableEvents = false;

                    DataTable table = new DataTable();
                    // This is the table bound by the last query that returned rows. It is null
                    // until one has run, and then no mail is sent.
                    table = (DataTable)ResultGridControl.DataSource;
                    // With no bound table, or one without rows, nothing is sent and no message
                    // appears. The guard is still reset further down.
                    if (table != null) { 
                        if (table.Rows.Count > 0) { 
                            DialogResult question = DialogResult.Yes;
                            // In auto mode there is no confirmation. The recipient is the
                            // configured administrator and CC is empty.
                            if (!isAuto)
                                question = MessageBox.Show(text: "¿Desea enviar el correo electrónico al administrador?", caption: "Envío de Correo", buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Question);
                            if (question == DialogResult.Yes || isAuto)
                            {
                                string strCC,strPara;
                                bool bdisable;
                                if (!isAuto)
                                {
                                    EmailConfigForm form = new EmailConfigForm();
                                    form.ShowDialog();
                                    // Returning here skips the reset at the end of the block, so
                                    // the guard is set back first. Without that, both buttons
                                    // would stay dead.
                                    if (form.Cancelled)
                                    {
                                        bEnableEvents = true;
                                        return;
                                    }
                                    // The recipients are read from the dialog's text boxes after
                                    // it closes.
                                    strPara = form.RecipientsTextEdit.Text;
                                    strCC = form.CopyRecipientsTextEdit.Text;
                                }
                                else {
                                    LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo config = new LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_EstuderConfigurationInfo();
                                    LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration cConfigure = new LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer.CLS_ClientConfiguration();
                                     // The administrator address is read from the client
                                     // configuration on every auto send, so a change there takes
                                     // effect on the next run.
                                     config = cConfigure.GetConfig();
                                    strPara = config.AdministratorEmail;
                                    strCC = "";
                                }
                                // AutoSend is saved, forced to false for this send, and then
                                // restored. Only the send itself sees false.
                                bdisable = VerificationBAL.AutoSend;
                                VerificationBAL.AutoSend = false;
                                try
                                {
                                    // Receives the same DataTable the grid shows, including the
                                    // date columns that are hidden only in the view.
                                    VerificationBAL.SendResultNewRFC(CurrentArticle, table, strPara, strCC);
                                }
                                finally
                                {
                                    VerificationBAL.AutoSend = bdisable;
                                }
                            }
                        }
                    }
                    // Reached whether or not a mail went out, so a declined confirmation also
                    // frees the buttons.
                    bEnableEvents = true;
                }
                }
            catch (Exception) {
                // Resets the guard and rethrows with throw;, which keeps the original exception
                // and its stack trace.
                bEnableEvents = true;
                throw;
            }
        }

        /// <summary>
        /// This handles progress steps raised by the verification layer. Unknown step names are
        /// ignored. Exceptions are shown to the user rather than rethrown, so a failing step does
        /// not escape the event.
        /// </summary>
        void DownloadLS_OnCallback(object sender, CLS_BackgroundResponseInfo e)
        {
            try
            {
                // The switch on a string compares the exact text, case included, so a step name
                // must match these labels exactly.
                switch (e.StepCustom)
                {
                    case "SHOWLOADING":
                        // Buttons stay blocked between SHOWLOADING and HIDELOADING.
                        bEnableEvents = false;
                        // Shows the splash with the two message texts carried by the response.
                        splash.Show(e.MssgGral, e.MssgDet);
                        break;
                    case "FINISHED":
                        // FINISHED neither hides the splash nor resets bEnableEvents. Both are
                        // left to a later HIDELOADING step.
                        splash.SetProgressValue(100);
                        splash.Refresh();
                        // The one-second pause keeps the full progress bar visible before the
                        // message box blocks.
                        Thread.Sleep(1000);
                        // Shows only after the pause above, so the finished bar stays in view
                        // while this box blocks.
                        MessageBox.Show("Proceso finalizado.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "HIDELOADING":
                        bEnableEvents = true;
                        splash.Hide();
                        break;
                    case "SHOWMSSG":
                        // SHOWMSSG and SHOWERROR differ only in the icon. Both use the same
                        // caption and show MssgGral.
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case "SHOWERROR":
                        MessageBox.Show(e.MssgGral, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case "LOADREPORTRPT":

                        // A new report form is created for each LOADREPORTRPT step and shown
                        // modally, so the callback returns only after it closes.
                        xEBR170010 frm = new xEBR170010();
                        // e.Obj must be a DataSet for this step. Any other type throws and ends up
                        // in the catch below.
                        frm.ReportSource = (DataSet)e.Obj;
                        // StrValue carries the report path for this step.
                        frm.RPTPath = e.StrValue;
                        frm.ShowDialog();

                        break;
                }
            }
            catch (Exception ex)
            {
                // Shows the exception text with an error icon instead of letting it leave the
                // event handler.
                MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container. Dispose releases it only when disposing is true and it was created.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem VerificarBarButtonItem;
        private BarButtonItem EmailBarButtonItem;
        private LayoutControl layoutControl1;
        private GridControl ResultGridControl;
        private GridView DetalleGridView;
        private GridView ResultGridView;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem1;

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the ribbon page holding the two buttons and the layout holding the grid. It wires
        /// both ItemClick handlers and Load. DetalleGridView is registered as a child level under
        /// the Detalle relation, and both views count UUID in their group summaries.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xLNP120001));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.VerificarBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EmailBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ResultGridControl = new DevExpress.XtraGrid.GridControl();
            this.DetalleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetalleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // RibbonControl
            // 
            this.RibbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.VerificarBarButtonItem,
            this.EmailBarButtonItem});
            this.RibbonControl.MaxItemId = 11;
            this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.RibbonControl.SearchEditItem.EditWidth = 150;
            this.RibbonControl.SearchEditItem.Id = -5000;
            this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
            this.RibbonControl.Size = new System.Drawing.Size(887, 141);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.layoutControl1);
            this.ClientPanel.Location = new System.Drawing.Point(0, 141);
            this.ClientPanel.Size = new System.Drawing.Size(887, 394);
            // 
            // GeneralSmallImageCollection
            // 
            this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "exit_24_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "user_32.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "win_32_hot.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "Help.png");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "1412975925_Revert.png");
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Herramientas";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.VerificarBarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.EmailBarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "Herramientas";
            // 
            // VerificarBarButtonItem
            // 
            this.VerificarBarButtonItem.Caption = "Verificar";
            this.VerificarBarButtonItem.Id = 9;
            this.VerificarBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("VerificarBarButtonItem.ImageOptions.Image")));
            this.VerificarBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("VerificarBarButtonItem.ImageOptions.LargeImage")));
            this.VerificarBarButtonItem.Name = "VerificarBarButtonItem";
            this.VerificarBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.VerificarBarButtonItem_ItemClick);
            // 
            // EmailBarButtonItem
            // 
            this.EmailBarButtonItem.Caption = "Enviar Email";
            this.EmailBarButtonItem.Id = 10;
            this.EmailBarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("EmailBarButtonItem.ImageOptions.Image")));
            this.EmailBarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("EmailBarButtonItem.ImageOptions.LargeImage")));
            this.EmailBarButtonItem.Name = "EmailBarButtonItem";
            this.EmailBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EmailBarButtonItem_ItemClick);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ResultGridControl);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(887, 394);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(887, 394);
            this.Root.TextVisible = false;
            // 
            // ResultGridControl
            // 
            gridLevelNode1.LevelTemplate = this.DetalleGridView;
            gridLevelNode1.RelationName = "Detalle";
            this.ResultGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.ResultGridControl.Location = new System.Drawing.Point(12, 12);
            this.ResultGridControl.MainView = this.ResultGridView;
            this.ResultGridControl.Name = "ResultGridControl";
            this.ResultGridControl.Size = new System.Drawing.Size(863, 370);
            this.ResultGridControl.TabIndex = 6;
            this.ResultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.DetalleGridView,
            this.ResultGridView});
            // 
            // DetalleGridView
            // 
            this.DetalleGridView.GridControl = this.ResultGridControl;
            this.DetalleGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "UUID", null, "")});
            this.DetalleGridView.Name = "DetalleGridView";
            // 
            // ResultGridView
            // 
            this.ResultGridView.GridControl = this.ResultGridControl;
            this.ResultGridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Count, "UUID", null, "")});
            this.ResultGridView.Name = "ResultGridView";
            this.ResultGridView.OptionsMenu.ShowFooterItem = true;
            this.ResultGridView.OptionsView.ShowFooter = true;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ResultGridControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(867, 374);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // xLNP120001
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(887, 559);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("xLNP120001.IconOptions.Icon")));
            this.Name = "xLNP120001";
            this.Text = "xLNP120001";
            this.Load += new System.EventHandler(this.xLNP120001_Load);
            ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DetalleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ResultGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
