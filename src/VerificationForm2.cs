/*
 * Runs a verification process in the background and shows its results in four grids: a General
 * list, an Article 69-B list, a Preliminary list and a Definitive list. The caller sets the
 * configuration through the Set methods before the form loads. VerificationForm2_Load builds the
 * status menus, the checkbox row selectors, the loading splash and Core_VerificationLNBL, and
 * attaches EA_AsyncVerification to its OnCallback. The Authorize button starts a run, and the
 * business object then reports back through the callback one step at a time. Each step is keyed by
 * StepCustom and fills a grid, a label or the splash, or re-enables buttons. The ribbon handlers
 * act on the checked rows of the selected tab, using the DataTables that the callback steps last
 * stored, so none of them works before Load has run.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.eBOOK;
using LORVAVEX.MINETRA.WinForms.eBOOK.Forms;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using ArticleType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType;
using OriginType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType;
using VerificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType;
using GeneralOrIndividual = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.GeneralOrIndividual;
using SaveInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals;
using InvoicesModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule;
using OriginVerification = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginVerification;
using CLS_ButtonInfo = LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo;
using eMinetraElement = LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_OptionTypeInfo.eMinetraElement;

public sealed partial class VerificationForm2 : eBookGeneralRibbonForm
{
    #region  ATRIBUTOS DE CLASES

    /// <summary>
    /// Created in Load with this form as owner. Only EA_AsyncVerification shows it, moves its
    /// progress and hides it.
    /// </summary>
    private CTRL_LoadingSplash LoadingSplash;
    /// <summary>
    /// Created in Load and used by every action that starts a run, sends results, acknowledges rows
    /// or changes a status. It is null until Load has run.
    /// </summary>
    private CLS_VerificationLNBL Core_VerificationLNBL;

    /// <summary>
    /// Checkbox selectors for the four grids, created in Load: this one for Article69BGridView, 2
    /// for PreliminaryGridView, 3 for DefinitiveGridView and 4 for GeneralGridView. Handlers choose
    /// one of them by the selected tab.
    /// </summary>
    private GridCheckBoxRowSelector GridCheckBoxRowSelector;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector2;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector3;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector4;
    /// <summary>
    /// Assigned only in ChangeInvestigationGeneral. Each one then refers to the same selector
    /// instance as its numbered counterpart, set when a general status change is confirmed on that
    /// tab.
    /// </summary>
    private GridCheckBoxRowSelector GridCheckBoxRowSelector_1;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector_2;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector_3;
    private GridCheckBoxRowSelector GridCheckBoxRowSelector_4;

    /// <summary>
    /// True from StartVerification until EnableAfterProcess or a failed start. It lets
    /// EnableAfterProcess run its body only once per run.
    /// </summary>
    private bool isProcessRunning;
    /// <summary>
    /// Filled by a callback step. When it is positive it replaces the history id that
    /// SendResultBarButtonItem_ItemClick looks up.
    /// </summary>
    private int LastHistoryModify;
    /// <summary>
    /// Only ever set to true in this class. Once a run has produced output, every switch to a
    /// non-General tab enables SendBarButtonItem again.
    /// </summary>
    private bool GeneratedProccessExecution;
    /// <summary>
    /// Configuration values that the caller sets before showing the form. Load reads the article
    /// type, the verification type and the origin verification, and StartVerification copies the
    /// rest into Core_VerificationLNBL.
    /// </summary>
    private ArticleType articulo;
    private bool hasOriginFilter;
    private OriginType Origin;
    private VerificationType verificationType;
    private GeneralOrIndividual StyleType;
    private bool AutoSend;
    private SaveInvoiceTotals SaveInvoice;
    private InvoicesModule InvoiceMod;
    private OriginVerification OriginVer;

    /// <summary>
    /// These start as empty tables, so MarkRowsByRfc can test their columns before any result
    /// arrives. Callback steps replace each one as a whole, and the handlers pass them to the
    /// business object.
    /// </summary>
    private DataTable dtArticle69 = new DataTable();
    /// <summary>
    /// Status catalog loaded in Load. It supplies the captions of the two status menus, and
    /// GetSelectedStatus maps a clicked caption back through it.
    /// </summary>
    private DataTable dtListEstatus = new DataTable();
    private DataTable dtArticle = new DataTable();
    private DataTable dtArticleCompleted = new DataTable();
    private DataTable dtArticleGeneral = new DataTable();

    #endregion ATRIBUTOS DE CLASES

    /// <summary>
    /// Only the designer controls are built here. Everything that depends on the Set values is
    /// deferred to Load, so setters called between construction and showing the form still take
    /// effect.
    /// </summary>
    public VerificationForm2()
    {
        InitializeComponent();
    }

    #region "PROPIEDADES GET SET"

    /// <summary>
    /// Load reads this value to decide which tabs stay visible and which article code to pass to
    /// LoadDefaultValues, so it must be set before the form is shown.
    /// </summary>
    public ArticleType GetArticleType() {
        return this.articulo;
    }

    public void SetArticleType(ArticleType value) {
        this.articulo = value;
    }

    public bool GetHasOriginFilter() {
        return this.hasOriginFilter;
    }

    public void SetHasOriginFilter(bool value) {
        this.hasOriginFilter = value;
    }

    /// <summary>
    /// StartVerification overwrites this with OriginType.Ninguno before it reads it, so a run
    /// always uses Ninguno.
    /// </summary>
    public OriginType GetOriginType()
    {
        return this.Origin;
    }

    public void SetOriginType(OriginType value) {
        this.Origin = value;
    }

    /// <summary>
    /// Besides being passed to the run, this value chooses between two caption texts whenever a
    /// label step arrives: one for WebService and another for every other type.
    /// </summary>
    public VerificationType GetVerificationType() {
        return this.verificationType;
    }

    public void SetVerificationType(VerificationType value) {
        this.verificationType = value;
    }

    /// <summary>
    /// StartVerification sets this to Individual before each run, and
    /// SendResultBarButtonItem_ItemClick uses General on its own.
    /// </summary>
    public GeneralOrIndividual GetStyleType() {
        return this.StyleType;
    }

    public void SetStyleType(GeneralOrIndividual value) {
        this.StyleType = value;
    }

    /// <summary>
    /// Copied into the business object when a run starts. SendResultBarButtonItem_ItemClick turns
    /// it off only while a manual send is in progress.
    /// </summary>
    public bool GetAutoSend() {
        return this.AutoSend;
    }

    public void SetAutoSend(bool value) {
        this.AutoSend = value;
    }

    public SaveInvoiceTotals GetSaveInvoiceTotals() {
        return this.SaveInvoice;
    }

    public void SetSaveInvoiceTotals(SaveInvoiceTotals value) {
        this.SaveInvoice = value;
    }

    public InvoicesModule GetInvoicesModule()
    {
        return this.InvoiceMod;
    }

    public void SetInvoicesModule(InvoicesModule value)
    {
        this.InvoiceMod = value;
    }

    /// <summary>
    /// Read once in Load to initialise Core_VerificationLNBL. StartVerification then sets
    /// OriginVerification.SAT on the business object for every run.
    /// </summary>
    public OriginVerification GetOriginVerification()
    {
        return this.OriginVer;
    }

    public void SetOriginVerification(OriginVerification value)
    {
        this.OriginVer = value;
    }

    #endregion

    #region "COUNTERS & INITIALIZATIONS"

    /// <summary>
    /// Builds the process descriptor given to Core_VerificationLNBL in Load. ISAUTO false, SERVER0
    /// false and FORM true describe a manual run hosted in a form, and the same three settings are
    /// applied again through the setters before each run and each export.
    /// </summary>
    private CLS_LorvavexProcess_Info GetVerificationLORVAVEXProcess() {
        return new CLS_LorvavexProcess_Info {
            Id = 1,
            PROCESSID = ResourceStrings.acb(-136590363),
            MODULE = ResourceStrings.acb(-136590384),
            NAME = ResourceStrings.acb(-136606056),
            DESCRIPTION = ResourceStrings.acb(-136605957),
            ISAUTO = false,
            SERVER0 = false,
            FORM = true,
            SERVER0IP = ResourceStrings.acb(-136590515),
            SERVER0PORT = 3578
        };
    }

    #endregion

    #region Functions

    /// <summary>
    /// Copies the form's settings into Core_VerificationLNBL and starts it. All results come back
    /// later through EA_AsyncVerification, not from this method.
    /// </summary>
    private void StartVerification()
    {
        try
        {
            if (bEnableEvents)
            {
                // The flag is cleared here, and the callback step that hides the splash, or a
                // failed start below, sets it back. Further clicks do nothing while a run is in
                // progress.
                bEnableEvents = false;
                // The caller's style and origin are replaced here, so every run from this button
                // is Individual with origin Ninguno. The getters below then read back these forced
                // values.
                SetStyleType(GeneralOrIndividual.Individual);
                SetOriginType(OriginType.Ninguno);
                isProcessRunning = true;
                AuthorizeBarButtonItem.Enabled = false;
                // Empties the rows of whatever table dtArticle69 holds at the moment. Its columns
                // are kept, so the column checks in MarkRowsByRfc still see them.
                dtArticle69.Clear();

                ArticleType selectedArticle = GetArticleType();
                OriginType selectedOrigin = GetOriginType();
                VerificationType selectedVerification = GetVerificationType();
                GeneralOrIndividual selectedStyle = GetStyleType();
                // The text box content is passed unparsed. An empty box is sent as an empty
                // string, and how it is split is left to the business object.
                string rfcs = RfcTextBox.Text;

                // These three flags match the descriptor from GetVerificationLORVAVEXProcess.
                Core_VerificationLNBL.SetIsAuto(false);
                Core_VerificationLNBL.SetWithForm(true);
                Core_VerificationLNBL.SetWithServer0(false);
                // Every run property is assigned before Start, because Start reads them. Changing
                // this order would start a run with the values of the previous run.
                Core_VerificationLNBL.VerifyType = selectedVerification;
                Core_VerificationLNBL.ArtType = selectedArticle;
                Core_VerificationLNBL.OriginType = selectedOrigin;
                Core_VerificationLNBL.StyleType = selectedStyle;
                Core_VerificationLNBL.RFCs = rfcs;
                Core_VerificationLNBL.AutoSend = GetAutoSend();
                Core_VerificationLNBL.InvoiceMod = GetInvoicesModule();
                Core_VerificationLNBL.SaveInvoice = GetSaveInvoiceTotals();
                // Forced on every run, whatever value was set in Load from GetOriginVerification.
                Core_VerificationLNBL.OriginVer = OriginVerification.SAT;
                Core_VerificationLNBL.Start();
            }
        }
        catch (Exception ex)
        {
            // A run that fails to start gives the buttons and events back, as its end steps do.
            bEnableEvents = true;
            // Authorize becomes clickable again. isProcessRunning is cleared so that a late
            // finishing step does not call EnableAfterProcess a second time.
            isProcessRunning = false;
            AuthorizeBarButtonItem.Enabled = true;
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Looks for the check-field column by name. If it is present, adds a new check-edit repository
    /// item with user-defined checked and unchecked images, binds it to that column and appends a
    /// text to its caption. It is called every time a result table is bound, and each call adds
    /// another repository item and appends to the caption again.
    /// </summary>
    private void ConfigureCheckColumn(GridControl gridControl, GridView gridView)
    {
        foreach (GridColumn column in gridView.Columns)
        {
            // Exact, case-sensitive match on FieldName. If the column is missing, the grid is left
            // unchanged.
            if (column.FieldName == ResourceStrings.acb(-136606108))
            {
                RepositoryItemCheckEdit checkEdit = (RepositoryItemCheckEdit)gridControl.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                checkEdit.ImageOptions.ImageChecked = ImageResources.bmi();
                checkEdit.ImageOptions.ImageUnchecked = ImageResources.bml();
                checkEdit.CheckStyle = CheckStyles.UserDefined;
                // Looked up by the same name used in the test above, so this is the same column
                // the loop just matched.
                GridColumn checkColumn = gridView.Columns[ResourceStrings.acb(-136606108)];
                checkColumn.ColumnEdit = checkEdit;
                checkColumn.Caption = checkColumn.Caption + ResourceStrings.acb(-136606108);
            }
        }
    }

    /// <summary>
    /// Thin wrappers so each result step can configure its own grid. Each passes the matching
    /// control and view pair.
    /// </summary>
    private void ConfigureArticle69BCheckColumn()
    {
        ConfigureCheckColumn(Article69BGridControl, Article69BGridView);
    }

    private void ConfigurePreliminaryCheckColumn()
    {
        ConfigureCheckColumn(PreliminaryGridControl, PreliminaryGridView);
    }

    private void ConfigureDefinitiveCheckColumn()
    {
        ConfigureCheckColumn(DefinitiveGridControl, DefinitiveGridView);
    }

    /// <summary>
    /// Handles the General grid, which can have up to three check columns, each with its own image
    /// pair. Any failure is swallowed, so a column that cannot be configured just shows its raw
    /// value.
    /// </summary>
    private void ConfigureGeneralCheckColumns()
    {
        try
        {
            // For every grid column the three field names are tested, so each check column found
            // gets its own repository item.
            string[] checkFields = { ResourceStrings.acb(-136586715), ResourceStrings.acb(-136586749), ResourceStrings.acb(-136586727) };
            foreach (GridColumn column in GeneralGridView.Columns)
            {
                foreach (string checkField in checkFields)
                {
                    if (column.FieldName == checkField)
                    {
                        RepositoryItemCheckEdit checkEdit = (RepositoryItemCheckEdit)GeneralGridControl.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                        checkEdit.ImageOptions.ImageChecked = ImageResources.bmq();
                        checkEdit.ImageOptions.ImageUnchecked = ImageResources.bmr();
                        checkEdit.CheckStyle = CheckStyles.UserDefined;
                        GeneralGridView.Columns[checkField].ColumnEdit = checkEdit;
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Groups the view by CRITERIO first and Recurrencia second. Existing groups are cleared first,
    /// so repeated result steps do not stack group levels. If either column is missing the view
    /// stays ungrouped.
    /// </summary>
    private void GroupByCriteria(GridView gridView)
    {
        gridView.ClearGrouping();
        GridColumn gColumn1 = gridView.Columns["CRITERIO"];
        GridColumn gColumn2 = gridView.Columns["Recurrencia"];
        if (gColumn1 != null && gColumn2 != null)
        {
            // BeginSort and EndSort apply both group indexes together, so the data is regrouped
            // once rather than after each assignment.
            gridView.BeginSort();
            gColumn1.GroupIndex = 0;
            gColumn2.GroupIndex = 1;
            gridView.EndSort();
            gridView.ExpandAllGroups();
        }
    }

    /// <summary>
    /// Adds a count of RFC values to the column footer and to every group row. A view without an
    /// RFC column is left unchanged. Each call adds new summary items and does not replace the
    /// previous ones.
    /// </summary>
    private void AddRfcCountSummary(GridView gridView)
    {
        GridColumn rfcColumn = gridView.Columns["RFC"];
        if (rfcColumn == null)
        {
            return;
        }
        GridColumnSummaryItem item1 = new GridColumnSummaryItem();
        item1.FieldName = "RFC";
        item1.SummaryType = SummaryItemType.Count;
        item1.DisplayFormat = ResourceStrings.acb(-136607560);
        rfcColumn.Summary.Add(item1);
        GridGroupSummaryItem item2 = new GridGroupSummaryItem();
        item2.FieldName = "RFC";
        item2.SummaryType = SummaryItemType.Count;
        item2.DisplayFormat = ResourceStrings.acb(-136607603);
        gridView.GroupSummary.Add(item2);
    }

    /// <summary>
    /// Runs only while the General tab is selected. For each checked General row it finds the rows
    /// with the same RFC in all four tables and updates them through per-row actions, then
    /// refreshes the four grids. On any other tab it does nothing.
    /// </summary>
    private void MarkRowsByRfc(string rfcList)
    {
        // A new context is made for each call and carries rfcList to its status-setting methods.
        // Its delegates are therefore bound to this call's list.
        ProcessingContext context = new ProcessingContext();
        context.rfcList = rfcList;
        try
        {
            string firstColumn = ResourceStrings.acb(-136602446).ToUpper();
            string secondColumn = ResourceStrings.acb(-136602480).ToUpper();
            // The column checks are done once, before the loop. A table without a column is
            // skipped for every selected row, so a result set without those columns is left
            // untouched.
            bool article69HasFirst = dtArticle69.Columns.Contains(firstColumn);
            bool article69HasSecond = dtArticle69.Columns.Contains(secondColumn);
            bool preliminaryHasFirst = dtArticle.Columns.Contains(firstColumn);
            bool preliminaryHasSecond = dtArticle.Columns.Contains(secondColumn);
            bool generalHasFirst = dtArticleGeneral.Columns.Contains(firstColumn);
            bool definitiveHasFirst = dtArticleCompleted.Columns.Contains(firstColumn);
            bool definitiveHasSecond = dtArticleCompleted.Columns.Contains(secondColumn);

            if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                // SelectedCount counts the checked rows, not the focused one. GetSelectedRow(i)
                // gives the DataRowView, and its Row supplies the RFC value.
                for (int i = 0; i < GridCheckBoxRowSelector4.SelectedCount; i++)
                {
                    string Cadena = (GridCheckBoxRowSelector4.GetSelectedRow(i) as DataRowView).Row["RFC"].ToString();
                    // The same filter is run separately for each table and column flag, so a table
                    // that has both columns is searched twice for one RFC.
                    string filter = ResourceStrings.acb(-136602378) + Cadena + ResourceStrings.acb(-136585258);

                    if (article69HasFirst)
                    {
                        // The `??=` pattern binds the delegate on the first matching row and
                        // reuses it for later rows within this call.
                        dtArticle69.Select(filter).ToList().ForEach(context.article69Action ?? (context.article69Action = context.SetArticle69Status));
                    }
                    if (article69HasSecond)
                    {
                        // These cached delegates are static and target RowActionCache.Instance, so
                        // they are created once and shared by every call and every form instance.
                        dtArticle69.Select(filter).ToList().ForEach(RowActionCache.article69MarkAction ?? (RowActionCache.article69MarkAction = RowActionCache.Instance.MarkArticle69));
                    }
                    if (preliminaryHasFirst)
                    {
                        dtArticle.Select(filter).ToList().ForEach(context.articleAction ?? (context.articleAction = context.SetArticleStatus));
                    }
                    if (preliminaryHasSecond)
                    {
                        dtArticle.Select(filter).ToList().ForEach(RowActionCache.articleMarkAction ?? (RowActionCache.articleMarkAction = RowActionCache.Instance.MarkArticle));
                    }
                    if (definitiveHasFirst)
                    {
                        dtArticleCompleted.Select(filter).ToList().ForEach(context.articleCompletedAction ?? (context.articleCompletedAction = context.SetArticleCompletedStatus));
                    }
                    if (definitiveHasSecond)
                    {
                        dtArticleCompleted.Select(filter).ToList().ForEach(RowActionCache.articleCompletedMarkAction ?? (RowActionCache.articleCompletedMarkAction = RowActionCache.Instance.MarkArticleCompleted));
                    }
                    // The General table only gets the first-column action. No second-column action
                    // exists for it.
                    if (generalHasFirst)
                    {
                        dtArticleGeneral.Select(filter).ToList().ForEach(context.articleGeneralAction ?? (context.articleGeneralAction = context.SetArticleGeneralStatus));
                    }
                }
                // The refreshes run once after all rows are updated, so every grid shows the
                // edited tables together.
                GeneralGridControl.RefreshDataSource();
                PreliminaryGridControl.RefreshDataSource();
                Article69BGridControl.RefreshDataSource();
                DefinitiveGridControl.RefreshDataSource();
            }
        }
        catch (Exception ex)
        {
            // The failure is rethrown as a plain Exception with a fixed prefix. The marking step
            // in EA_AsyncVerification catches it and shows the message in a dialog.
            throw new Exception(ResourceStrings.acb(-136602426) + ex.Message);
        }
    }

    /// <summary>
    /// Up to three callback steps (finished, informational and error) can call this. The first one
    /// re-enables Authorize, Send Result and Send and clears isProcessRunning, and any later call
    /// in the same run does nothing.
    /// </summary>
    private void EnableAfterProcess()
    {
        if (isProcessRunning)
        {
            AuthorizeBarButtonItem.Enabled = true;
            isProcessRunning = false;
            SendResultBarButtonItem.Enabled = true;
            SendBarButtonItem.Enabled = true;
            // Remembered so that MainTabControl_SelectedPageChanged keeps enabling
            // SendBarButtonItem on non-General tabs.
            GeneratedProccessExecution = true;
        }
    }

    /// <summary>
    /// Atiende las respuestas asincronas del proceso de verificacion.
    /// </summary>
    private void EA_AsyncVerification(object Sender, CLS_BackgroundResponseInfo BackgroundResponseInfo)
    {
        // Each response is compared in turn against fixed step keys, and only the first match
        // runs. An unknown key does nothing. An exception in any branch is shown in a dialog and
        // ends that step only, so later callbacks are still handled.
        try
        {
            string StepCustom = BackgroundResponseInfo.StepCustom;

            // Splash step: events are blocked while the splash is up. Authorize is also disabled
            // when this form started the run, that is, when isProcessRunning is set.
            if (StepCustom == ResourceStrings.acb(-136591023))
            {
                bEnableEvents = false;
                LoadingSplash.Show(BackgroundResponseInfo.MssgGral, BackgroundResponseInfo.MssgDet);
                if (isProcessRunning)
                {
                    AuthorizeBarButtonItem.Enabled = false;
                    GeneratedProccessExecution = true;
                }
            }
            else if (StepCustom == ResourceStrings.acb(-136591193))
            {
                // This step binds the response table to the 69-B grid only. dtArticle69 keeps its
                // previous table, unlike the 69-B result step further down, which replaces it.
                Article69BGridControl.DataSource = BackgroundResponseInfo.TableValue;
                Article69BGridControl.RefreshDataSource();
            }
            else if (StepCustom == ResourceStrings.acb(-136591180))
            {
                // Fills the bar to 100, repaints, and holds the UI thread for one second before
                // the completion message. The buttons come back only after that dialog is closed.
                LoadingSplash.SetProgressValue(100);
                LoadingSplash.Refresh();
                System.Threading.Thread.Sleep(1000);
                MessageBox.Show(ResourceStrings.acb(-136591151), "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                EnableAfterProcess();
            }
            else if (StepCustom == ResourceStrings.acb(-136591225))
            {
                bEnableEvents = true;
                LoadingSplash.Hide();
            }
            else if (StepCustom == ResourceStrings.acb(-136591211))
            {
                // Informational end of a run. The message comes from the process, and the buttons
                // are re-enabled as in the finishing step.
                MessageBox.Show(BackgroundResponseInfo.MssgGral, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                EnableAfterProcess();
            }
            else if (StepCustom == ResourceStrings.acb(-136591132))
            {
                MessageBox.Show(BackgroundResponseInfo.MssgGral, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                EnableAfterProcess();
            }
            else if (StepCustom == ResourceStrings.acb(-136606143))
            {
                // Replaces dtArticle69, so later marking, acknowledgement and status changes work
                // on this table. The check column is configured after binding because the view's
                // columns only exist once the source is set.
                dtArticle69 = BackgroundResponseInfo.TableValue;
                Article69BGridControl.DataSource = dtArticle69;
                Article69BGridControl.RefreshDataSource();
                Article69BGridView.ExpandAllGroups();
                Article69BGridView.BestFitColumns();
                ConfigureArticle69BCheckColumn();
            }
            else if (StepCustom == ResourceStrings.acb(-136607360))
            {
                ProcessInfoLabel.Text = BackgroundResponseInfo.StrValue;
            }
            else if (StepCustom == ResourceStrings.acb(-136578765))
            {
                // The caption depends on the verification type at the time the step arrives, and a
                // null value is shown as an empty label.
                StatusCaptionLabel.Text = GetVerificationType() == VerificationType.WebService ? ResourceStrings.acb(-136599746) : ResourceStrings.acb(-136599803);
                StatusLabel.Text = BackgroundResponseInfo.StrValue ?? string.Empty;
            }
            else if (StepCustom == ResourceStrings.acb(-136587118))
            {
                // The field that gets the custom display format depends on the article type. The
                // loop only checks that the column exists before formatting it, and then the grid
                // is grouped and summed.
                string formatFieldName = GetArticleType() == ArticleType.Articulo69B ? ResourceStrings.acb(-136607472) : ResourceStrings.acb(-136607411);
                foreach (GridColumn column in Article69BGridView.Columns)
                {
                    if (column.FieldName == formatFieldName)
                    {
                        Article69BGridView.Columns[formatFieldName].DisplayFormat.FormatString = ResourceStrings.acb(-136607364);
                        Article69BGridView.Columns[formatFieldName].DisplayFormat.FormatType = FormatType.Custom;
                    }
                }
                GroupByCriteria(Article69BGridView);
                AddRfcCountSummary(Article69BGridView);
            }
            else if (StepCustom == ResourceStrings.acb(-136607262))
            {
                LastHistoryModify = BackgroundResponseInfo.IntValue;
            }
            else if (StepCustom == ResourceStrings.acb(-136607245))
            {
                // Opens a modal report with the DataSet and report path from the response. If Obj
                // is not a DataSet, the cast throws and the catch below shows the error.
                xEBR170010 reportForm = new xEBR170010 { ReportSource = (DataSet)BackgroundResponseInfo.Obj, RPTPath = BackgroundResponseInfo.StrValue };
                reportForm.ShowDialog();
            }
            else if (StepCustom == ResourceStrings.acb(-136607289))
            {
                // Replaces the form's MenuBarSubItem reference with the object sent by the
                // process. The status buttons that Load added belong to the previous object, and
                // later Enabled changes in the tab handler apply to this one.
                MenuBarSubItem = (BarSubItem)BackgroundResponseInfo.Obj;
            }
            else if (StepCustom == ResourceStrings.acb(-136599566))
            {
                // Preliminary results replace dtArticle, which later status changes and
                // acknowledgements on that tab use. The steps follow the same binding order as the
                // 69-B step.
                dtArticle = BackgroundResponseInfo.TableValue;
                PreliminaryGridControl.DataSource = dtArticle;
                PreliminaryGridControl.RefreshDataSource();
                PreliminaryGridView.ExpandAllGroups();
                PreliminaryGridView.BestFitColumns();
                ConfigurePreliminaryCheckColumn();
            }
            else if (StepCustom == ResourceStrings.acb(-136599588))
            {
                // Definitive results replace dtArticleCompleted, with the same binding order.
                dtArticleCompleted = BackgroundResponseInfo.TableValue;
                DefinitiveGridControl.DataSource = dtArticleCompleted;
                DefinitiveGridControl.RefreshDataSource();
                DefinitiveGridView.ExpandAllGroups();
                DefinitiveGridView.BestFitColumns();
                ConfigureDefinitiveCheckColumn();
            }
            else if (StepCustom == ResourceStrings.acb(-136602597))
            {
                // Separate steps group and sum the Preliminary and Definitive grids after their
                // tables are bound, using the same CRITERIO and Recurrencia levels as the 69-B
                // grid.
                GroupByCriteria(PreliminaryGridView);
                AddRfcCountSummary(PreliminaryGridView);
            }
            else if (StepCustom == ResourceStrings.acb(-136602513))
            {
                GroupByCriteria(DefinitiveGridView);
                AddRfcCountSummary(DefinitiveGridView);
            }
            else if (StepCustom == ResourceStrings.acb(-136602509))
            {
                // The caption and the value are updated together. Unlike the status step, a null
                // StrValue is assigned as it is.
                DefinitiveCaptionLabel.Text = GetVerificationType() == VerificationType.WebService ? ResourceStrings.acb(-136601729) : ResourceStrings.acb(-136601766);
                DefinitiveValueLabel.Text = BackgroundResponseInfo.StrValue;
            }
            else if (StepCustom == ResourceStrings.acb(-136602530))
            {
                PreliminaryCaptionLabel.Text = GetVerificationType() == VerificationType.WebService ? ResourceStrings.acb(-136601933) : ResourceStrings.acb(-136601963);
                PreliminaryValueLabel.Text = BackgroundResponseInfo.StrValue;
            }
            else if (StepCustom == ResourceStrings.acb(-136601724))
            {
                // General results replace dtArticleGeneral. The check columns are configured
                // before BestFitColumns here, so the widths are measured with the check editors
                // already attached.
                dtArticleGeneral = BackgroundResponseInfo.TableValue;
                GeneralGridControl.DataSource = dtArticleGeneral;
                GeneralGridControl.RefreshDataSource();
                GeneralGridView.ExpandAllGroups();
                ConfigureGeneralCheckColumns();
                GeneralGridView.BestFitColumns();
            }
            else if (StepCustom == ResourceStrings.acb(-136601620))
            {
                // The process sends the RFC list as StrValue. MarkRowsByRfc keeps it in its
                // context and applies it to the rows checked on the General grid.
                MarkRowsByRfc(BackgroundResponseInfo.StrValue);
            }
            else if (StepCustom == ResourceStrings.acb(-136601616))
            {
                // The General grid is grouped by CRITERIO only. Without that column it stays flat,
                // but it still gets the RFC count.
                GeneralGridView.ClearGrouping();
                GridColumn gColumn1 = GeneralGridView.Columns["CRITERIO"];
                if (gColumn1 != null)
                {
                    GeneralGridView.BeginSort();
                    gColumn1.GroupIndex = 0;
                    GeneralGridView.EndSort();
                    GeneralGridView.ExpandAllGroups();
                }
                AddRfcCountSummary(GeneralGridView);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Finishes setting up after the caller's Set calls. In order it adapts the layout to the
    /// article type, checks the configuration, builds the status menus, creates the selectors and
    /// the business object, and asks the process for default values.
    /// </summary>
    private void VerificationForm2_Load(object Sender, EventArgs EventArgs)
    {
        //Accesos
        if (GetArticleType() == ArticleType.Articulo69B)
        {
            // By the order in which the designer adds the tabs, indexes 0, 2 and 3 are General,
            // Preliminary and Definitive. An Article 69-B form therefore shows only its own tab,
            // and the filter, folio menu and Preliminary/Definitive labels are hidden.
            MainTabControl.TabPages[0].PageVisible = false;
            MainTabControl.TabPages[2].PageVisible = false;
            MainTabControl.TabPages[3].PageVisible = false;
            PreliminaryCaptionLabel.Visible = false;
            FilterBarButtonItem.Enabled = false;
            DefinitiveCaptionLayoutItem.Visibility = LayoutVisibility.Never;
            PreliminaryValueLayoutItem.Visibility = LayoutVisibility.Never;
            PreliminaryCaptionLayoutItem.Visibility = LayoutVisibility.Never;
            DefinitiveValueLayoutItem.Visibility = LayoutVisibility.Never;
            FoliosBarSubItem.Visibility = BarItemVisibility.Never;
        }

        CLS_ConfiguracionLNInfo CLS_ConfiguracionLNInfo = new CLS_ConfiguracionLNInfo();
        CLS_ConfiguracionLNInfo = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
        ConfigurationForm configurationForm = new ConfigurationForm();

        // When the configuration is missing, or either download directory is empty, the
        // configuration dialog opens modally. Its result is not checked, and Load continues either
        // way.
        if (CLS_ConfiguracionLNInfo == null)
        {
            configurationForm.ShowDialog();
        }
        else if (string.IsNullOrEmpty(CLS_ConfiguracionLNInfo.DirDescargaCSV) || string.IsNullOrEmpty(CLS_ConfiguracionLNInfo.DirDescargaXML))
        {
            configurationForm.ShowDialog();
        }

        //Catalogo estatus
        CLS_EstatusInvestigacionBAL CLS_EstatusInvestigacionBAL = new CLS_EstatusInvestigacionBAL();
        dtListEstatus = CLS_EstatusInvestigacionBAL.ListaEstatusInvestigacion();
        BarButtonItem barButtonmenu;
        // Each catalog row becomes two buttons with the same caption and Id: one in MenuBarSubItem
        // for changes per list, one in FoliosBarSubItem for general changes. A non-numeric ID
        // makes Convert.ToInt32 throw during Load.
        foreach (DataRow dr in dtListEstatus.Rows)
        {
            barButtonmenu = new BarButtonItem(RibbonControl.Manager, dr["ESTATUSINVESTIGACION"].ToString());
            barButtonmenu.Id = Convert.ToInt32(dr["ID"]);
            barButtonmenu.ItemClick += ChangeInvestigation;
            MenuBarSubItem.AddItem(barButtonmenu);

            barButtonmenu = new BarButtonItem(RibbonControl.Manager, dr["ESTATUSINVESTIGACION"].ToString());
            barButtonmenu.Id = Convert.ToInt32(dr["ID"]);
            barButtonmenu.ItemClick += ChangeInvestigationGeneral;
            FoliosBarSubItem.AddItem(barButtonmenu);
        }

        // The selectors wrap the views before any data is bound. They stay attached when the
        // callback steps later replace the data sources.
        GridCheckBoxRowSelector = new GridCheckBoxRowSelector(Article69BGridView);
        GridCheckBoxRowSelector2 = new GridCheckBoxRowSelector(PreliminaryGridView);
        GridCheckBoxRowSelector3 = new GridCheckBoxRowSelector(DefinitiveGridView);
        GridCheckBoxRowSelector4 = new GridCheckBoxRowSelector(GeneralGridView);

        FormNameBarStaticItem.Caption = this.Name;
        LoadingSplash = new CTRL_LoadingSplash(this);

        CLS_LorvavexProcess_Info CLS_VerificationLNInfo = GetVerificationLORVAVEXProcess();
        Core_VerificationLNBL = new CLS_VerificationLNBL(CLS_VerificationLNInfo, string.Empty)
        {
            OriginVer = GetOriginVerification(),
            StyleType = GeneralOrIndividual.Individual
        };
        // The handler is attached before LoadDefaultValues is called, so any callback raised while
        // the defaults load reaches EA_AsyncVerification.
        Core_VerificationLNBL.OnCallback += new CLS_VerificationLNBL.Callback(EA_AsyncVerification);

        // The article code is passed as an int. Articulo69B keeps its own code, and every other
        // article type loads the Articulo69 defaults.
        if (GetArticleType() == ArticleType.Articulo69B)
        {
            Core_VerificationLNBL.LoadDefaultValues(OriginType.Ninguno, Convert.ToInt32(ArticleType.Articulo69B), GetVerificationType());
            return;
        }
        Core_VerificationLNBL.LoadDefaultValues(OriginType.Ninguno, Convert.ToInt32(ArticleType.Articulo69), GetVerificationType());
    }

    private void AuthorizeBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        StartVerification();
    }

    private void ClearSimpleButton_Click(object Sender, EventArgs EventArgs)
    {
        RfcTextBox.Text = string.Empty;
    }

    /// <summary>
    /// Exports only the grid of the selected tab and opens the file. The grid control is passed
    /// directly, so the export follows what the grid displays.
    /// </summary>
    private void ExcelBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            Core_VerificationLNBL.SetIsAuto(false);
            Core_VerificationLNBL.SetWithForm(true);
            Core_VerificationLNBL.SetWithServer0(false);

            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                CLS_Excel.ExportAndOpenExcelFile(Article69BGridControl);
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                CLS_Excel.ExportAndOpenExcelFile(PreliminaryGridControl);
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                CLS_Excel.ExportAndOpenExcelFile(DefinitiveGridControl);
            }
            else if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                CLS_Excel.ExportAndOpenExcelFile(GeneralGridControl);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion

    #region Botones de menú principal

    /// <summary>
    /// Builds a program-launch descriptor with fixed Id 10000, order 1 and configuration 1. Only
    /// the subset id, description, program name and prompt vary between the two ribbon buttons that
    /// use it.
    /// </summary>
    private CLS_ButtonInfo CreateButtonInfo(CLS_SubsetInfo subsetInfo, string description, string programName, string prompt)
    {
        CLS_ButtonInfo buttonInfo = new CLS_ButtonInfo();
        buttonInfo.MinetraOptionType = eMinetraElement.Program;
        buttonInfo.MinetraParameters = ResourceStrings.acb(-136607738);
        buttonInfo.Description = description;
        buttonInfo.Enabled = true;
        buttonInfo.Id = 10000;
        buttonInfo.IdConfiguracion = 1;
        buttonInfo.OptionTypeId = subsetInfo.Id.ToString();
        buttonInfo.Order = 1;
        buttonInfo.ProcessType = CLS_ButtonInfo.eType.Program;
        buttonInfo.ProgramName = programName;
        buttonInfo.ProgramSectionName = string.Empty;
        buttonInfo.Prompt = prompt;
        return buttonInfo;
    }

    /// <summary>
    /// Needs exactly one checked row. Zero rows, more than one row or a null selector all lead to
    /// the same prompt. The RFC and a second column of that row are passed by name to the launched
    /// program.
    /// </summary>
    private void ExecuteProcessForSelection(CLS_ButtonInfo buttonInfo, GridCheckBoxRowSelector selector)
    {
        if (selector != null && selector.SelectedCount == 1)
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add(ResourceStrings.acb(-136606821), (selector.GetSelectedRow(0) as DataRowView)["RFC"].ToString());
            hashtable.Add(ResourceStrings.acb(-136606737), (selector.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString());
            CLS_Process CLS_Process = new CLS_Process();
            CLS_Process.ExecuteProcess(buttonInfo, hashtable);
        }
        else
        {
            MessageBox.Show("You must select a record. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Before launching, this checks that a satellite entry exists and that its subset
    /// configuration can be read. Either lookup failing ends the click with a message.
    /// </summary>
    private void MenuMinetraBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
    {
        LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL CLS_SatelliteBAL = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL();

        if (CLS_SatelliteBAL.GetSatellite(ResourceStrings.acb(-136586373)) != null)
        {
            CLS_SubsetInfo cLS_SubsetInfo = new CLS_SubSet().GetSubSetConfiguration(ResourceStrings.acb(-136607593));
            if (cLS_SubsetInfo == null)
            {
                MessageBox.Show("An error occurred while making the query. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CLS_ButtonInfo buttonInfo = CreateButtonInfo(cLS_SubsetInfo, ResourceStrings.acb(-136607631), ResourceStrings.acb(-136607658), ResourceStrings.acb(-136606785));

            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector);
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector2);
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector3);
            }
            else
            {
                // Any tab other than the first three, which means the General tab, uses the
                // General selector.
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector4);
            }
        }
        else
        {
            MessageBox.Show("The Sender46 program is not installed on the current computer. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // When the satellite is missing, the checks on the 69-B, Preliminary and Definitive
            // grids are cleared. The General grid keeps its checks.
            GridCheckBoxRowSelector.ClearSelection();
            GridCheckBoxRowSelector2.ClearSelection();
            GridCheckBoxRowSelector3.ClearSelection();
        }
    }

    /// <summary>
    /// Sends the current results by email after a confirmation. The four tables are read back from
    /// the grids, the last history id is looked up, and Core_VerificationLNBL.SendResult is called.
    /// bEnableEvents blocks a second click meanwhile.
    /// </summary>
    private void SendResultBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                GeneralOrIndividual ST = GeneralOrIndividual.General;
                DataTable dtArticleinsert = new DataTable();

                ST = GeneralOrIndividual.General;
                // The grid data sources are cast back to DataTable. A null source is passed on as
                // null, and any other source type throws.
                dtArticleinsert = (DataTable)Article69BGridControl.DataSource;
                dtArticle = (DataTable)PreliminaryGridControl.DataSource;
                dtArticleCompleted = (DataTable)DefinitiveGridControl.DataSource;
                dtArticleGeneral = (DataTable)GeneralGridControl.DataSource;

                int UltimoHistorial = InsertHistoryOfUltimoHistorialModify(ST);

                // An id of 0 means GetLastHistorial found nothing. The send stops and events are
                // allowed again.
                if (UltimoHistorial == 0)
                {
                    MessageBox.Show("Historywas not found.");
                    bEnableEvents = true;
                    return;
                }
                // A positive id from the history callback step wins over the looked-up one. For
                // example, a lookup of 12 with LastHistoryModify at 15 sends 15.
                if (LastHistoryModify > 0)
                {
                    UltimoHistorial = LastHistoryModify;
                }

                if (MessageBox.Show(ResourceStrings.acb(-136588470), ResourceStrings.acb(-136588618), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    EmailConfigForm emailConfigForm = new EmailConfigForm();
                    emailConfigForm.ShowDialog();
                    // EmailCC is read from RecipientsTextEdit and is the field that must not be
                    // empty. It is passed fourth to SendResult, and EmailTo, read from
                    // CopyRecipientsTextEdit, fifth.
                    string EmailCC = emailConfigForm.RecipientsTextEdit.Text;
                    string EmailTo = emailConfigForm.CopyRecipientsTextEdit.Text;

                    if (emailConfigForm.Cancelled)
                    {
                        MessageBox.Show(ResourceStrings.acb(-136588648), ResourceStrings.acb(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        bEnableEvents = true;
                        return;
                    }

                    if (string.IsNullOrEmpty(EmailCC))
                    {
                        MessageBox.Show(ResourceStrings.acb(-136588574), ResourceStrings.acb(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        bEnableEvents = true;
                        return;
                    }

                    // AutoSend is saved, turned off for this manual send, and restored afterwards,
                    // so later runs keep the caller's setting.
                    bool AutoLastRun = Core_VerificationLNBL.AutoSend;
                    Core_VerificationLNBL.AutoSend = false;
                    // On this path bEnableEvents stays cleared after the call returns. Only the
                    // callback step that hides the splash sets it back.
                    Core_VerificationLNBL.SendResult(UltimoHistorial, GetArticleType(), dtArticleinsert, EmailCC, EmailTo, dtArticle, dtArticleCompleted, dtArticleGeneral, false);
                    Core_VerificationLNBL.AutoSend = AutoLastRun;
                }
                else
                {
                    bEnableEvents = true;
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Returns the Id of the newest history record for the form's article type and the given style,
    /// or 0 when there is none. The caller treats 0 as "not found".
    /// </summary>
    private int InsertHistoryOfUltimoHistorialModify(GeneralOrIndividual styleType)
    {
        CLS_HistorialVerificacionArticulo69Info Core_HistorialVerificacionArticulo69 = new CLS_HistorialVerificacionArticulo69Info();
        Core_HistorialVerificacionArticulo69 = new CLS_HistorialVerificacionArticulo69BAL().GetLastHistorial(GetArticleType(), styleType);
        if (Core_HistorialVerificacionArticulo69 != null)
        {
            return Core_HistorialVerificacionArticulo69.Id;
        }
        return 0;
    }

    /// <summary>
    /// Acknowledges the checked rows of the selected list, passing that tab's table and the text
    /// currently in StatusLabel. On the General tab the click only disables the Send button.
    /// </summary>
    private void SendAdministrationBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                if (GridCheckBoxRowSelector.SelectedCount > 0)
                {
                    Core_VerificationLNBL.AcuseVerificacion(dtArticle69, GetArticleType(), GridCheckBoxRowSelector, StatusLabel.Text);
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                if (GridCheckBoxRowSelector2.SelectedCount > 0)
                {
                    Core_VerificationLNBL.AcuseVerificacion(dtArticle, GetArticleType(), GridCheckBoxRowSelector2, StatusLabel.Text);
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                if (GridCheckBoxRowSelector3.SelectedCount > 0)
                {
                    Core_VerificationLNBL.AcuseVerificacion(dtArticleCompleted, GetArticleType(), GridCheckBoxRowSelector3, StatusLabel.Text);
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                SendBarButtonItem.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Maps a menu caption back to a catalog status. One catalog entry maps to an empty string, and
    /// an unknown caption also gives an empty string, which BuildStatusChangeMessage treats as "no
    /// status".
    /// </summary>
    private string GetSelectedStatus(string caption)
    {
        foreach (DataRow dr in dtListEstatus.Rows)
        {
            if (caption == dr["ESTATUSINVESTIGACION"].ToString())
            {
                return string.Equals(dr["ESTATUSINVESTIGACION"].ToString(), ResourceStrings.acb(-136607057)) ? string.Empty : dr["ESTATUSINVESTIGACION"].ToString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Builds the confirmation text from fixed pieces. A blank status uses the opening without the
    /// status. The count picks the singular or plural wording, and only the plural form includes
    /// the number, so for 3 rows the number 3 is placed between the last two pieces.
    /// </summary>
    private string BuildStatusChangeMessage(string Estatus, int selectedCount)
    {
        if (string.IsNullOrWhiteSpace(Estatus))
        {
            return ResourceStrings.acb(-136607055) + (selectedCount == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) +
                (selectedCount == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + selectedCount + ResourceStrings.acb(-136606989));
        }
        return ResourceStrings.acb(-136607196) + Estatus + ResourceStrings.acb(-136607206) + (selectedCount == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) +
            (selectedCount == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + selectedCount.ToString() + ResourceStrings.acb(-136606989));
    }

    /// <summary>
    /// Per-list status change. Article 69-B passes the form's own article type. Preliminary and
    /// Definitive map to Articulo69 and Articulo69, and change only when the form's
    /// article type is General. The General tab has no branch here.
    /// </summary>
    private void ChangeInvestigation(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            // Resolved once from the clicked button's caption and used by whichever tab branch
            // runs.
            string Estatus = GetSelectedStatus(EventArgs.Item.Caption);

            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                if (GridCheckBoxRowSelector.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The 69-B list uses the form's own article type and its current
                        // dtArticle69.
                        Core_VerificationLNBL.CambiarEstatusInvestigacion(GridCheckBoxRowSelector, Estatus, GetArticleType(), GeneralOrIndividual.Individual, dtArticle69);
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                if (GridCheckBoxRowSelector2.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector2.SelectedCount);
                    // The && evaluates the dialog first, so the user is always asked. The change
                    // then happens only when the answer is Yes and the form's article type is
                    // Articulo69; otherwise the dialog closes with no effect.
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && GetArticleType() == ArticleType.Articulo69)
                    {
                        Core_VerificationLNBL.CambiarEstatusInvestigacion(GridCheckBoxRowSelector2, Estatus, ArticleType.Articulo69, GeneralOrIndividual.Individual, dtArticle);
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                if (GridCheckBoxRowSelector3.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector3.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && GetArticleType() == ArticleType.Articulo69)
                    {
                        Core_VerificationLNBL.CambiarEstatusInvestigacion(GridCheckBoxRowSelector3, Estatus, ArticleType.Articulo69, GeneralOrIndividual.Individual, dtArticleCompleted);
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Same flow as the other program button, with different satellite and subset keys. This one
    /// lists the General tab explicitly, and when the satellite is missing it clears the checks on
    /// all four grids.
    /// </summary>
    private void ImportBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL CLS_SatelliteBAL = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL();

        if (CLS_SatelliteBAL.GetSatellite(ResourceStrings.acb(-136586368)) != null)
        {
            CLS_SubsetInfo cLS_SubsetInfo = new CLS_SubSet().GetSubSetConfiguration(ResourceStrings.acb(-136607106));
            if (cLS_SubsetInfo == null)
            {
                MessageBox.Show("An error occurred while making the query. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CLS_ButtonInfo buttonInfo = CreateButtonInfo(cLS_SubsetInfo, ResourceStrings.acb(-136607139), ResourceStrings.acb(-136604274), ResourceStrings.acb(-136604266));

            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector);
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector2);
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector3);
            }
            else if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                ExecuteProcessForSelection(buttonInfo, GridCheckBoxRowSelector4);
            }
        }
        else
        {
            MessageBox.Show("Sender46 is not installed on the current computer. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
            GridCheckBoxRowSelector.ClearSelection();
            GridCheckBoxRowSelector2.ClearSelection();
            GridCheckBoxRowSelector3.ClearSelection();
            GridCheckBoxRowSelector4.ClearSelection();
        }
    }

    /// <summary>
    /// Traced cases: one checked row with an origin returns true. One row with an empty origin
    /// warns and returns false. Zero rows shows a warning and then the final message, and returns
    /// false. More than one row, or a null selector, shows only the final message and returns
    /// false.
    /// </summary>
    private bool ReadDetailSelection(GridCheckBoxRowSelector selector, out string rfc, out string origin)
    {
        rfc = string.Empty;
        origin = string.Empty;
        if (selector != null && selector.SelectedCount == 0)
        {
            MessageBox.Show(ResourceStrings.acb(-136604374), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        if (selector != null && selector.SelectedCount == 1)
        {
            rfc = (selector.GetSelectedRow(0) as DataRowView)["RFC"].ToString();
            origin = (selector.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString();
            if (!string.IsNullOrEmpty(origin))
            {
                return true;
            }
            MessageBox.Show(ResourceStrings.acb(-136604292), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        MessageBox.Show(ResourceStrings.acb(-136604502), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
    }

    /// <summary>
    /// Opens the detail dialog for one checked row. The Preliminary and Definitive tabs force
    /// Articulo69, and any other origin text than the two recognised values leaves the origin as
    /// Ninguno.
    /// </summary>
    private void DetailBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        string rfc = string.Empty;
        string origin = string.Empty;
        OriginType originType = OriginType.Ninguno;
        ArticleType articleType = GetArticleType();
        try
        {
            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                if (!ReadDetailSelection(GridCheckBoxRowSelector, out rfc, out origin))
                {
                    return;
                }
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                if (!ReadDetailSelection(GridCheckBoxRowSelector2, out rfc, out origin))
                {
                    return;
                }
                // Set only after a successful read, so a failed selection returns before the type
                // is changed.
                articleType = ArticleType.Articulo69;
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                if (!ReadDetailSelection(GridCheckBoxRowSelector3, out rfc, out origin))
                {
                    return;
                }
                articleType = ArticleType.Articulo69;
            }

            // The origin is upper-cased before comparing, so it matches regardless of the case
            // used in the grid.
            if (!string.IsNullOrEmpty(origin))
            {
                if (origin.ToUpper() == ResourceStrings.acb(-136604385))
                {
                    originType = OriginType.Proveedores;
                }
                if (origin.ToUpper() == ResourceStrings.acb(-136604307))
                {
                    originType = OriginType.Clientes;
                }
            }

            // On the General tab no branch above runs, so the dialog opens with an empty RFC and
            // origin Ninguno. The ribbon disables this button on that tab.
            DetailForm detailForm = new DetailForm();
            detailForm.SetCaptionFormulario(rfc);
            detailForm.SetOrigenVerId(originType);
            detailForm.SetVerificationType(articleType);
            detailForm.ShowDialog();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ResourceStrings.acb(-136604446) + ex.Message);
        }
    }

    /// <summary>
    /// Available only on the Preliminary and Definitive tabs, and only with exactly one checked
    /// row. The row's value, wrapped in the same text on both sides, becomes the find text of the
    /// filter dialog that opens.
    /// </summary>
    private void FilterBarButtonItem_ItemClick(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            if (MainTabControl.SelectedTabPage == PreliminaryTabPage || MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
                {
                    if (GridCheckBoxRowSelector2 != null && GridCheckBoxRowSelector2.SelectedCount == 1)
                    {
                        FirstFilterForm firstFilterForm = new FirstFilterForm();
                        firstFilterForm.ResultsGridView.FindFilterText = ResourceStrings.acb(-136602010) + (GridCheckBoxRowSelector2.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136601986)].ToString() + ResourceStrings.acb(-136602010);
                        firstFilterForm.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("You must select a record. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
                {
                    if (GridCheckBoxRowSelector3 != null && GridCheckBoxRowSelector3.SelectedCount == 1)
                    {
                        GridFilterDialog gridFilterDialog = new GridFilterDialog();
                        gridFilterDialog.ResultsGridView.FindFilterText = ResourceStrings.acb(-136602010) + (GridCheckBoxRowSelector3.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136601986)].ToString() + ResourceStrings.acb(-136602010);
                        gridFilterDialog.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show("You must select a record. ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                MessageBox.Show(ResourceStrings.acb(-136602037), "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ResourceStrings.acb(-136603214) + ex.Message, ResourceStrings.acb(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion

    #region Pestañas

    /// <summary>
    /// Keeps the ribbon in step with the tab. General disables Detail, Send and the status menu.
    /// Other tabs enable Detail and the menu, and enable Send only after a run has completed.
    /// </summary>
    private void MainTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    {
        try
        {
            if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                DetailBarButtonItem.Enabled = false;
                SendBarButtonItem.Enabled = false;
                MenuBarSubItem.Enabled = false;
                return;
            }

            DetailBarButtonItem.Enabled = true;
            if (GeneratedProccessExecution)
            {
                SendBarButtonItem.Enabled = true;
            }
            MenuBarSubItem.Enabled = true;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ResourceStrings.acb(-136603161) + ex.Message, ResourceStrings.acb(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Like ChangeInvestigation but goes through CambiarEstatusInvestigacionGeneral and covers the
    /// General tab as well. The 69-B tab always applies the change; the other tabs apply it only
    /// when the form's article type is Articulo69.
    /// </summary>
    private void ChangeInvestigationGeneral(object Sender, ItemClickEventArgs EventArgs)
    {
        try
        {
            string Estatus = GetSelectedStatus(EventArgs.Item.Caption);

            if (MainTabControl.SelectedTabPage == Article69BTabPage)
            {
                if (GridCheckBoxRowSelector.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        GridCheckBoxRowSelector_1 = GridCheckBoxRowSelector;
                        Core_VerificationLNBL.CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector, Estatus);
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == PreliminaryTabPage)
            {
                if (GridCheckBoxRowSelector2.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector2.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The selector is stored after the Yes answer and before the article-type
                        // test, so it is recorded even when no change is made.
                        GridCheckBoxRowSelector_2 = GridCheckBoxRowSelector2;
                        if (GetArticleType() == ArticleType.Articulo69)
                        {
                            Core_VerificationLNBL.CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector2, Estatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == DefinitiveTabPage)
            {
                if (GridCheckBoxRowSelector3.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector3.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        GridCheckBoxRowSelector_3 = GridCheckBoxRowSelector3;
                        if (GetArticleType() == ArticleType.Articulo69)
                        {
                            Core_VerificationLNBL.CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector3, Estatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (MainTabControl.SelectedTabPage == GeneralTabPage)
            {
                if (GridCheckBoxRowSelector4.SelectedCount > 0)
                {
                    string Mensa = BuildStatusChangeMessage(Estatus, GridCheckBoxRowSelector4.SelectedCount);
                    if (MessageBox.Show(Mensa, "Do you sure ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        GridCheckBoxRowSelector_4 = GridCheckBoxRowSelector4;
                        if (GetArticleType() == ArticleType.Articulo69)
                        {
                            Core_VerificationLNBL.CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector4, Estatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please select an option ", "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, "Dialog", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion

    [Serializable]
    private sealed partial class RowActionCache
    {
        /// <summary>
        /// Static delegate slots that MarkRowsByRfc fills on first use, bound to the single shared
        /// Instance. They stay set for the life of the process and are shared by every form
        /// instance.
        /// </summary>
        public static Action<DataRow> article69MarkAction;
        public static Action<DataRow> articleMarkAction;
        public static Action<DataRow> articleCompletedMarkAction;
        public static readonly RowActionCache Instance = new RowActionCache();
    }

    private sealed partial class ProcessingContext
    {
        /// <summary>
        /// Created for each MarkRowsByRfc call. Its rfcList is the list sent by the process, and
        /// its four delegates target this instance, so they are reused only within that call.
        /// </summary>
        public string rfcList;
        public Action<DataRow> article69Action;
        public Action<DataRow> articleAction;
        public Action<DataRow> articleCompletedAction;
        public Action<DataRow> articleGeneralAction;
    }
}
