/*
 * Ribbon form that runs a manual verification through one CLS_VerificationLNBL object and shows
 * its results in four grids: monitored, valid, incomplete and unreachable. The caller sets article
 * type, total/AV flags, verification type and origin verification through the setters. Load then
 * reads configuration, builds the status submenus, creates the row selectors, splash and process
 * object, subscribes OnCallback and loads defaults. Execute starts a run, and every result, label
 * value and progress change comes back through OnCallback, which swaps in the delivered tables and
 * rebinds the grids. Ribbon handlers act on rows checked in the selected tab, and the inherited
 * bEnableEvents flag blocks re-entry while a run or send is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

public sealed partial class VerificationMainForm : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
{
    #region $ CLS_Utilities Propiertes &

    /// <summary>
    /// Scratch reference reused while Load builds the status items. Afterwards it holds only the
    /// last item added to the general submenu.
    /// </summary>
    private DevExpress.XtraBars.BarButtonItem btEstatusInvestigacion = new DevExpress.XtraBars.BarButtonItem();

    /// <summary>
    /// Both are created in Load. Execute and the button handlers assume Load has run.
    /// </summary>
    LORVAVEX.PROCNASA.Controls.CTRL_LoadingSplash m_LoadingSplash;
    /// <summary>
    /// The one process object of the form. Execute, the export, the email handler, acknowledgement
    /// and both status-change handlers all call into this same instance. Values one handler sets on
    /// it, such as OriginVer or the IsAuto, WithForm and WithServer0 flags, are still in place when
    /// the next handler calls it.
    /// </summary>
    LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL m_ProcessSearch;

    /// <summary>
    /// Created in Load over the matching grid views. The handlers read checked rows through
    /// SelectedCount and GetSelectedRow.
    /// </summary>
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_ValidasGrid;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_IncompletasGrid;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_SinConexionGrid;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_EnMonitoreoGrid;

    /// <summary>
    /// Each of these four is assigned only after the user confirms a change in
    /// OnBtnEstatusInvestigacionGeneralItemClick, from the selector of the same tab. They then
    /// refer to the very same selector object as the matching field above, not to a copy, so later
    /// checks and unchecks show through them too.
    /// </summary>
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_ValidasGridGeneral;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_IncompletasGridGeneral;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_SinConexionGridGeneral;
    LORVAVEX.MINETRA.WinForms.Common.GridCheckBoxRowSelector m_EnMonitoreoGridGeneral;

    /// <summary>
    /// Set by Execute and cleared by the finish, message or error step. Only a run with this flag
    /// set re-enables Send, Email and Acknowledge when it ends.
    /// </summary>
    private bool blnProcessBusy;
    /// <summary>
    /// History id reported by the current run. It is 0 until reported, and barBtnEmail_ItemClick
    /// prefers it whenever it is greater than 0.
    /// </summary>
    private int intIdHistorial;

    /// <summary>
    /// Starts as an empty table with no columns, so Execute's Clear and the Columns.Contains checks
    /// in UpdateInvestigationStatus have an object to work on before the first data step delivers a
    /// real table.
    /// </summary>
    private DataTable dtblRespuestasValidasGeneral = new DataTable();
    /// <summary>
    /// Cleared together with the result tables at the start of each run in Execute.
    /// </summary>
    private DataTable dtblRespuestasGeneral = new DataTable();
    /// <summary>
    /// The investigation status list loaded in Load. The status click handlers look up the clicked
    /// caption in it.
    /// </summary>
    private DataTable dtvlInvestigacion = new DataTable();
    /// <summary>
    /// Same empty start as the valid table. The incomplete and unreachable data steps replace these
    /// fields, and the acknowledgement and per-row status handlers pass whichever table was
    /// delivered last.
    /// </summary>
    private DataTable dtblRespuestasIncompletasGeneral = new DataTable();
    private DataTable dtblRespuestasSinConexionGeneral = new DataTable();
    /// <summary>
    /// Replaced by the monitored data step. UpdateInvestigationStatus both reads keys from the grid
    /// bound to it and writes the status into it.
    /// </summary>
    private DataTable dtblRespuestasEnMonitoreoGeneral = new DataTable();

    /// <summary>
    /// Set when a run starts or ends and never cleared.
    /// xtabConsultasAutomaticas_SelectedPageChanged re-enables Acknowledge only once it is true.
    /// </summary>
    private bool blnIsEnableToExport;

    #endregion

    #region $ Designer Fields &

    /// <summary>
    /// Designer container that owns the two image collections created with it. Dispose releases it,
    /// and the collections with it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraBars.BarButtonItem barBtnPrintDetail;
    private DevExpress.XtraBars.BarButtonItem barSend;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageVerification;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgProcess;
    private DevExpress.XtraBars.BarButtonItem barBtnExportExcel;
    private DevExpress.XtraBars.BarButtonItem barBtnReport;
    private DevExpress.XtraBars.BarButtonItem barBtnEmail;
    private DevExpress.XtraBars.BarButtonItem barOpenOriginRespond;
    /// <summary>
    /// The per-row status submenu. Load adds one item per status to it, and the tab-change handler
    /// enables or disables it. Both act on whatever object the field refers to at that moment.
    /// </summary>
    private DevExpress.XtraBars.BarSubItem btsEstatusInvestigacion;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgIntegration;
    private DevExpress.Utils.ImageCollection imageCollectionLarge;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgExport;
    private DevExpress.XtraLayout.LayoutControl layoutControlMain;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupRoot;
    /// <summary>
    /// The selected page of this control decides which grid, table and selector almost every ribbon
    /// handler uses. Each handler compares SelectedTabPage against the four page fields in turn,
    /// and a page that matches no branch makes the handler do nothing.
    /// </summary>
    private DevExpress.XtraTab.XtraTabControl xtabConsultasAutomaticas;
    private DevExpress.XtraTab.XtraTabPage tpgEnMonitoreo;
    private DevExpress.XtraLayout.LayoutControlItem lytTabControl;
    private DevExpress.XtraEditors.LabelControl lblMotivo;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceLeft;
    private DevExpress.XtraLayout.LayoutControlItem lytMotivo;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceRightTop;
    private DevExpress.XtraLayout.SimpleSeparator simpleSeparator;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEstatus;
    private DevExpress.XtraEditors.LabelControl lblEspecifVerify;
    private DevExpress.XtraLayout.LayoutControlItem lytEspecifVerify;
    private DevExpress.XtraEditors.LabelControl lblDateLastVerifyCaption;
    private DevExpress.XtraEditors.LabelControl lblDateLastVerify;
    private DevExpress.XtraLayout.LayoutControlItem lytDateLastVerify;
    private DevExpress.XtraLayout.LayoutControlItem lytDateLastVerifyCaption;
    private DevExpress.XtraBars.BarButtonItem barBtnIntegrationProcess;
    private DevExpress.XtraBars.BarButtonItem barBtnIntegrationHistorial;
    private DevExpress.XtraBars.BarButtonItem barBtnAcknowledge;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgResponses;
    private DevExpress.XtraTab.XtraTabPage tpgIncompletas;
    private DevExpress.XtraTab.XtraTabPage tpgSinConexion;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceIndent;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceSeparator;
    private DevExpress.XtraEditors.LabelControl lblStartDate;
    private DevExpress.XtraLayout.LayoutControlItem lytStartDate;
    private DevExpress.XtraEditors.LabelControl lblExpirationCaption;
    private DevExpress.XtraLayout.LayoutControlItem lytExpirationCaption;
    private DevExpress.XtraEditors.LabelControl lblExpirationDate;
    private DevExpress.XtraEditors.LabelControl lblStartCaption;
    private DevExpress.XtraLayout.LayoutControlItem lytStartCaption;
    private DevExpress.XtraLayout.LayoutControlItem lytExpirationDate;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceRightBottom;
    private DevExpress.XtraBars.BarButtonItem barBtnClamarResponse;
    private DevExpress.XtraBars.BarButtonItem barBtnAlertProveedores;
    private DevExpress.XtraTab.XtraTabPage tpgValidas;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup rpgInvestigationStatus;
    private DevExpress.XtraGrid.GridControl dgvEnMonitoreo;
    private DevExpress.XtraGrid.Views.Grid.GridView grdVwEnMonitoreo;
    private DevExpress.XtraGrid.GridControl dgvValidas;
    private DevExpress.XtraGrid.Views.Grid.GridView grdVwValidas;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditSelected;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
    private DevExpress.XtraGrid.GridControl dgvIncompletas;
    private DevExpress.XtraGrid.Views.Grid.GridView grdVwIncompletas;
    private DevExpress.XtraGrid.GridControl dgvSinConexion;
    private DevExpress.XtraGrid.Views.Grid.GridView grdVwSinConexion;
    private DevExpress.Utils.ImageCollection imageCollectionRibbon;
    /// <summary>
    /// General status submenu. Load fills it alongside the per-row one and hides it for
    /// Articulo69B. The tab-change handler never enables or disables it, so it stays usable on the
    /// monitored tab.
    /// </summary>
    private DevExpress.XtraBars.BarSubItem btsEstatusInvestigacionGeneral;
    private DevExpress.XtraEditors.SimpleButton btnShowDetail;
    private DevExpress.XtraLayout.LayoutControlItem lytShowDetail;
    private DevExpress.XtraEditors.LabelControl lblTitle;
    private DevExpress.XtraLayout.LayoutControlItem lytTitle;

    #endregion

    #region $ Constructors &

    /// <summary>
    /// Only builds the designer controls. The process object, selectors, splash and status items
    /// are created later in Load, so the setters for article type and the other options have to be
    /// called between construction and the first show of the form.
    /// </summary>
    public VerificationMainForm()
    {
        InitializeComponent();
    }

    #endregion

    #region $ Implement Propiertes &

    /// <summary>
    /// Article type chosen by the caller. Load uses it to hide tabs and to choose the
    /// default-values variant. The email, acknowledgement and status handlers pass it on, although
    /// some of them substitute Articulo69 on the incomplete and unreachable tabs.
    /// </summary>
    private ArticleType intTipoVerificacion;
    public ArticleType GetArticleType()
    {
        return intTipoVerificacion;
    }
    public void SetArticleType(ArticleType value)
    {
        intTipoVerificacion = value;
    }

    /// <summary>
    /// Kept for callers through GetAutoMode and SetAutoMode. Execute does not read it and always
    /// calls SetIsAuto(false) on the process object.
    /// </summary>
    private bool blnAutoMode;
    public bool GetAutoMode()
    {
        return blnAutoMode;
    }
    public void SetAutoMode(bool value)
    {
        blnAutoMode = value;
    }

    /// <summary>
    /// Overwritten by AskOriginType each time Execute reaches the dialog, so the value handed to
    /// the process object is the user's choice. A cancelled dialog leaves the previous value here.
    /// </summary>
    private OriginType intTipoOrigen;
    public OriginType GetOriginType()
    {
        return intTipoOrigen;
    }
    public void SetOriginType(OriginType value)
    {
        intTipoOrigen = value;
    }

    /// <summary>
    /// Decides between the WebService and Local captions in OnCallback. It is also passed to the
    /// LoadDefaultValues variant in Load and to the process object's VerifyType in Execute.
    /// </summary>
    private VerificationType intTipoOperacion;
    public VerificationType GetVerificationType()
    {
        return intTipoOperacion;
    }
    public void SetVerificationType(VerificationType value)
    {
        intTipoOperacion = value;
    }

    /// <summary>
    /// Style handed to the process object. The form reads it only in Execute, right after setting
    /// it.
    /// </summary>
    private GeneralOrIndividual intTipoEstilo;
    public GeneralOrIndividual GetStyleType()
    {
        return intTipoEstilo;
    }
    public void SetStyleType(GeneralOrIndividual value)
    {
        intTipoEstilo = value;
    }

    /// <summary>
    /// Copied into the process object's AutoSend by Execute. barBtnEmail_ItemClick turns AutoSend
    /// off around SendResult and then restores the value it found, which after a run started here
    /// is this one.
    /// </summary>
    private bool blnAutoEnvio;
    public bool GetAutoSend()
    {
        return blnAutoEnvio;
    }
    public void SetAutoSend(bool value)
    {
        blnAutoEnvio = value;
    }

    /// <summary>
    /// Copied to the process object's SaveInvoice in Execute. Nothing else in the form reads it.
    /// </summary>
    private SaveInvoiceTotals intSaveInvoiceTotals;
    public SaveInvoiceTotals GetSaveInvoice()
    {
        return intSaveInvoiceTotals;
    }
    public void SetSaveInvoice(SaveInvoiceTotals value)
    {
        intSaveInvoiceTotals = value;
    }

    /// <summary>
    /// Copied to InvoiceMod in Execute. It is not read anywhere else in the form.
    /// </summary>
    private InvoicesModule intInvoiceModule;
    public InvoicesModule GetInvoiceModule()
    {
        return intInvoiceModule;
    }
    public void SetInvoiceModule(InvoicesModule value)
    {
        intInvoiceModule = value;
    }

    /// <summary>
    /// Read only by Load, which hands it to the process object before the defaults load. Execute
    /// then replaces the process object's OriginVer with SAT, so this value affects the default
    /// load and anything before the first run.
    /// </summary>
    private OriginVerification intOriginVer;
    public OriginVerification GetOriginVerification()
    {
        return intOriginVer;
    }
    public void SetOriginVerification(OriginVerification value)
    {
        intOriginVer = value;
    }

    /// <summary>
    /// Read directly by both Load and Execute, with no copy kept. Changing it after Load makes
    /// Execute pick a Start variant that differs from the default-values variant already loaded.
    /// </summary>
    private bool blnTotalFormValue;
    public bool GetIsTotal()
    {
        return blnTotalFormValue;
    }
    public void SetIsTotal(bool value)
    {
        blnTotalFormValue = value;
    }

    /// <summary>
    /// Besides choosing the TotalAV variants in Load and Execute, this flag switches the history
    /// button between opening ArticleDetailForm and running an external program with the row's key.
    /// </summary>
    private bool blnWithAV;
    public bool GetIsTotalAv()
    {
        return blnWithAV;
    }
    public void SetIsTotalAv(bool value)
    {
        blnWithAV = value;
    }

    #endregion

    #region $ Implement Methods $

    /// <summary>
    /// Fixed process descriptor for a form-driven run, passed to the CLS_VerificationLNBL
    /// constructor in Load.
    /// </summary>
    private LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process.CLS_LorvavexProcess_Info GetProcessSelected()
    {
        // A new descriptor is built on every call. Load calls it once and hands the result to the
        // process object's constructor.
        return new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process.CLS_LorvavexProcess_Info
        {
            Id = 1,
            PROCESSID = ResourceStrings.GetString(-136590363),
            MODULE = ResourceStrings.GetString(-136590384),
            NAME = ResourceStrings.GetString(-136606056),
            DESCRIPTION = ResourceStrings.GetString(-136605957),
            ISAUTO = false,
            SERVER0 = false,
            FORM = true,
            SERVER0IP = ResourceStrings.GetString(-136590515),
            SERVER0PORT = 3578
        };
    }

    /// <summary>
    /// Starts a manual verification run. bEnableEvents blocks re-entry: it is cleared here and set
    /// again only by OnCallback's end step, or right away if the origin dialog is cancelled.
    /// Results are not returned. They arrive as OnCallback steps that fill the tables and grids.
    /// </summary>
    private void Execute()
    {
        try
        {
            // bEnableEvents is inherited from the base form. While a run or send is pending it is
            // false, and a Send click is dropped here without any message.
            if (bEnableEvents)
            {
                this.bEnableEvents = false;
                // Set before the dialog and read back below through GetStyleType, so the process
                // object always receives General for a run started from this form.
                SetStyleType(GeneralOrIndividual.General);
                if (AskOriginType() == false)
                {
                    this.bEnableEvents = true;
                    return;
                }

                // This has to be set before Start. The start step checks it to disable Send, and
                // without it the finish, message or error step would leave Send, Email and
                // Acknowledge in their current state.
                this.blnProcessBusy = true;
                // The grids are unbound before their tables are cleared, so clearing the rows does
                // not redraw a grid that is still bound to them.
                dgvValidas.DataSource = null;
                dgvIncompletas.DataSource = null;
                dgvSinConexion.DataSource = null;
                // Send is disabled here before any callback arrives. It stays disabled until this
                // run's finish, message or error step.
                barSend.Enabled = false;

                // The fields are cleared in place. Any data step that arrived earlier replaced
                // them with tables delivered by the process object, so these calls clear those
                // delivered tables.
                dtblRespuestasValidasGeneral.Clear();
                dtblRespuestasGeneral.Clear();
                dtblRespuestasIncompletasGeneral.Clear();
                dtblRespuestasSinConexionGeneral.Clear();

                //ASIGNAR PARAMETROS *******

                ArticleType tipoVerificacion = this.GetArticleType();
                OriginType tipoOrigen = this.GetOriginType();
                VerificationType tipoOperacion = this.GetVerificationType();
                GeneralOrIndividual tipoEstilo = this.GetStyleType();

                // These flags mark a form-driven run without server 0, matching the ISAUTO, FORM
                // and SERVER0 values in GetProcessSelected.
                m_ProcessSearch.SetIsAuto(false);
                m_ProcessSearch.SetWithForm(true);
                m_ProcessSearch.SetWithServer0(false);

                // The four run parameters are copied onto the process object before the Start call
                // below. The form has no other way to pass them to the run.
                m_ProcessSearch.VerifyType = tipoOperacion;
                m_ProcessSearch.ArtType = tipoVerificacion;
                m_ProcessSearch.OriginType = tipoOrigen;
                m_ProcessSearch.StyleType = tipoEstilo;

                // These three come straight from the caller's setters, unchanged.
                m_ProcessSearch.AutoSend = this.GetAutoSend();
                m_ProcessSearch.InvoiceMod = this.GetInvoiceModule();
                m_ProcessSearch.SaveInvoice = GetSaveInvoice();
                // A manual run always uses SAT. This overrides the value Load copied from
                // GetOriginVerification.
                m_ProcessSearch.OriginVer = CLS_Enums_Info.OriginVerification.SAT;

                // Same three-way choice as in Load. Not total calls Start, total with AV calls
                // StartTotalAV, and total without AV calls StartTotal. Each Start variant should
                // match the LoadDefaultValues variant Load used.
                if (!blnTotalFormValue)
                {
                    // Example: with blnTotalFormValue false, the AV flag is not read at all and
                    // the plain Start runs.
                    m_ProcessSearch.Start();
                }
                else
                {
                    if(blnWithAV)
                    {
                        m_ProcessSearch.StartTotalAV();
                    }
                    else
                    {
                        m_ProcessSearch.StartTotal();
                    }
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// The combo lists the OriginType names in declaration order, and the chosen index is cast
    /// straight back to OriginType. This only works while the enum's values run 0, 1, 2… in the
    /// order they are declared; an explicit or skipped value would map the selection to the wrong
    /// member. Index 0 is preselected. Cancel, or an empty selection (index -1), returns false so
    /// Execute can back out.
    /// </summary>
    private bool AskOriginType()
    {
        // A fresh dialog on each call. Its combo is filled from the enum every time, so the list
        // matches the current OriginType members.
        LORVAVEX.PROCNASA.Forms.Generic.xFrmSimpleComboSelector askOriginType = new LORVAVEX.PROCNASA.Forms.Generic.xFrmSimpleComboSelector();

        askOriginType.Text = ResourceStrings.GetString(-136606161);
        askOriginType.InstructionsLabelControl.Text = ResourceStrings.GetString(-136606145);
        askOriginType.LabelControl.Text = ResourceStrings.GetString(-136606102);
        askOriginType.StartPosition = FormStartPosition.CenterScreen;

        foreach (string origenReporte in Enum.GetNames(typeof(OriginType)))
        {
            askOriginType.ComboBoxEdit.Properties.Items.Add(origenReporte);
        }

        // OK pressed without touching the combo sends index 0 through the cast below.
        askOriginType.ComboBoxEdit.SelectedIndex = 0;

        // The index check guards a combo left with no selection. A choice is stored only when OK
        // and a valid index come together.
        if (askOriginType.ShowDialog() == DialogResult.OK && askOriginType.ComboBoxEdit.SelectedIndex >= 0)
        {
            this.SetOriginType((OriginType)askOriginType.ComboBoxEdit.SelectedIndex);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Gives the verified column a check editor with custom checked/unchecked images. It must run
    /// after each bind, because the error step drops all columns. If the column is absent, nothing
    /// changes.
    /// </summary>
    private void AddValidasGridCheckBoxDevExpress()
    {
        // Runs after each valid data step. The loop only tests whether the column exists; inside,
        // the column is fetched again by field name from the same collection.
        RepositoryItemCheckEdit repositoryitemcheckEdit;
        foreach (GridColumn gridColumn in grdVwValidas.Columns)
        {
            if (gridColumn.FieldName == ResourceStrings.GetString(-136606108))
            {
                // The cast assumes the repository item created for this name is a
                // RepositoryItemCheckEdit. Any other type throws, and OnCallback's catch reports
                // the error after the grid is already bound.
                repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvValidas.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetCheckedImage();
                repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetUncheckedImage();
                // UserDefined makes the editor draw the two images assigned above instead of the
                // standard check box.
                repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                GridColumn myColumnVerified = this.grdVwValidas.Columns[ResourceStrings.GetString(-136606108)];
                myColumnVerified.ColumnEdit = repositoryitemcheckEdit;
                // The caption keeps its current text, and the same string as the field name is
                // added after it.
                myColumnVerified.Caption = myColumnVerified.Caption + ResourceStrings.GetString(-136606108);
            }
        }
    }

    /// <summary>
    /// Same steps as the valid-grid version, for the incomplete grid. The incomplete data step
    /// calls it right after binding, since the columns only exist from then on.
    /// </summary>
    private void AddIncompletasGridCheckBoxDevExpress()
    {
        RepositoryItemCheckEdit repositoryitemcheckEdit;
        foreach (GridColumn gridColumn in grdVwIncompletas.Columns)
        {
            if (gridColumn.FieldName == ResourceStrings.GetString(-136606108))
            {
                repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvIncompletas.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetCheckedImage();
                repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetUncheckedImage();
                repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                GridColumn myColumnVerified = this.grdVwIncompletas.Columns[ResourceStrings.GetString(-136606108)];
                myColumnVerified.ColumnEdit = repositoryitemcheckEdit;
                myColumnVerified.Caption = myColumnVerified.Caption + ResourceStrings.GetString(-136606108);
            }
        }
    }

    /// <summary>
    /// Same steps again, for the unreachable grid. Its data step calls it after binding.
    /// </summary>
    private void AddSinConexionGridCheckBoxDevExpress()
    {
        RepositoryItemCheckEdit repositoryitemcheckEdit;
        foreach (GridColumn gridColumn in grdVwSinConexion.Columns)
        {
            if (gridColumn.FieldName == ResourceStrings.GetString(-136606108))
            {
                repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvSinConexion.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetCheckedImage();
                repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetUncheckedImage();
                repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                GridColumn myColumnVerified = this.grdVwSinConexion.Columns[ResourceStrings.GetString(-136606108)];
                myColumnVerified.ColumnEdit = repositoryitemcheckEdit;
                myColumnVerified.Caption = myColumnVerified.Caption + ResourceStrings.GetString(-136606108);
            }
        }
    }

    /// <summary>
    /// Returns the id of the last stored history for the current article type and the given style.
    /// 0 means none exists, and barBtnEmail_ItemClick stops on 0.
    /// </summary>
    private int GetHistoryGeneralOrIndividual(GeneralOrIndividual ident)
    {
        // The object created here is discarded at once. The lookup's result replaces it, and only
        // a non-null result yields an Id.
        var objHist = new CLS_HistorialVerificacionArticulo69Info();

        // Looks up by the form's own article type, not by any subtype a tab uses elsewhere.
        // barBtnEmail_ItemClick passes General as the style.
        objHist = new CLS_HistorialVerificacionArticulo69BAL().GetLastHistorial(GetArticleType(), ident);
        if (objHist != null)
            return objHist.Id;

        return 0;
    }

    /// <summary>
    /// The three flag columns of the monitored grid share the same flag on/off images. Any
    /// exception here is swallowed, so the grid still shows with its default editors.
    /// </summary>
    private void AddEnMonitoreoGridCheckBoxDevExpress()
    {
        // Unlike the other three grids, no caption is changed here, and each of the three columns
        // gets its own new repository item.
        try
        {
            RepositoryItemCheckEdit repositoryitemcheckEdit;

            foreach (GridColumn gridColumn in grdVwEnMonitoreo.Columns)
            {
                // The three tests are independent, so every listed flag column present in the view
                // gets its editor in the same pass.
                if (gridColumn.FieldName == ResourceStrings.GetString(-136586715))
                {
                    repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvEnMonitoreo.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                    repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetFlagOnImage();
                    repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetFlagOffImage();
                    repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                    this.grdVwEnMonitoreo.Columns[ResourceStrings.GetString(-136586715)].ColumnEdit = repositoryitemcheckEdit;
                }

                if (gridColumn.FieldName == ResourceStrings.GetString(-136586749))
                {
                    repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvEnMonitoreo.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                    repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetFlagOnImage();
                    repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetFlagOffImage();
                    repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                    this.grdVwEnMonitoreo.Columns[ResourceStrings.GetString(-136586749)].ColumnEdit = repositoryitemcheckEdit;

                }

                if (gridColumn.FieldName == ResourceStrings.GetString(-136586727))
                {
                    repositoryitemcheckEdit = (RepositoryItemCheckEdit)this.dgvEnMonitoreo.RepositoryItems.Add(ResourceStrings.GetString(-136586701));
                    repositoryitemcheckEdit.ImageOptions.ImageChecked = ImageResources.GetFlagOnImage();
                    repositoryitemcheckEdit.ImageOptions.ImageUnchecked = ImageResources.GetFlagOffImage();
                    repositoryitemcheckEdit.CheckStyle = CheckStyles.UserDefined;
                    this.grdVwEnMonitoreo.Columns[ResourceStrings.GetString(-136586727)].ColumnEdit = repositoryitemcheckEdit;

                }
            }
        }
        catch { }

    }

    /// <summary>
    /// Copies an investigation status to every row with the same key as a row selected on the
    /// monitored tab. It acts only when that tab is selected. For each selected row it filters the
    /// valid, incomplete, unreachable and monitored tables by key. The status is written where the
    /// status column exists, and the mark is set where the mark column exists. The monitored table
    /// only ever gets the status.
    /// </summary>
    private void UpdateInvestigationStatus(string estatus)
    {
        try
        {
            // Holds the key of the checked row being processed. It is reassigned for each row in
            // the loop below.
            string rfc;
            int i;
            bool validasStatus = false;
            bool validasMark = false;
            bool incompletasStatus = false;
            bool incompletasMark = false;
            bool sinConexionStatus = false;
            bool sinConexionMark = false;
            bool enMonitoreoStatus = false;

            // Column presence is checked once, before the loop, using upper-case names. A table
            // whose columns are named in another case is skipped without error.
            if (dtblRespuestasValidasGeneral.Columns.Contains(ResourceStrings.GetString(-136602446).ToUpper()))
                validasStatus = true;
            if (dtblRespuestasValidasGeneral.Columns.Contains(ResourceStrings.GetString(-136602480).ToUpper()))
                validasMark = true;
            if (dtblRespuestasIncompletasGeneral.Columns.Contains(ResourceStrings.GetString(-136602446).ToUpper()))
                incompletasStatus = true;
            if (dtblRespuestasIncompletasGeneral.Columns.Contains(ResourceStrings.GetString(-136602480).ToUpper()))
                incompletasMark = true;
            if (dtblRespuestasEnMonitoreoGeneral.Columns.Contains(ResourceStrings.GetString(-136602446).ToUpper()))
                enMonitoreoStatus = true;
            if (dtblRespuestasSinConexionGeneral.Columns.Contains(ResourceStrings.GetString(-136602446).ToUpper()))
                sinConexionStatus = true;
            if (dtblRespuestasSinConexionGeneral.Columns.Contains(ResourceStrings.GetString(-136602480).ToUpper()))
                sinConexionMark = true;

            // On any other tab the column checks above still run, but nothing is written and no
            // grid is refreshed.
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                // i runs from 0 to SelectedCount - 1 over the selector's checked rows. Example:
                // three checked rows give three filters, and each filter is applied to every table
                // whose column flag is set.
                for (i = 0; i < m_EnMonitoreoGrid.SelectedCount; i++)
                {
                    // The key is read from the underlying DataRow of the checked row. If
                    // GetSelectedRow returns something other than a DataRowView, the as-cast gives
                    // null and the resulting exception goes to the catch below.
                    rfc = (m_EnMonitoreoGrid.GetSelectedRow(i) as DataRowView).Row[ResourceStrings.GetString(-136586349)].ToString();
                    // The same filter text is used for all four tables, so a row matches in any of
                    // them by key alone.
                    string filter = ResourceStrings.GetString(-136602378) + rfc + ResourceStrings.GetString(-136585258);

                    // Select returns an array of matching rows, and ToList copies it into a list
                    // so ForEach can apply the change row by row. A table with no match gives an
                    // empty list, and nothing changes in it.
                    if (validasStatus)
                        dtblRespuestasValidasGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationStatus(row, estatus));
                    if (validasMark)
                        dtblRespuestasValidasGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationFlag(row));
                    if (incompletasStatus)
                        dtblRespuestasIncompletasGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationStatus(row, estatus));
                    if (incompletasMark)
                        dtblRespuestasIncompletasGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationFlag(row));
                    if (sinConexionStatus)
                        dtblRespuestasSinConexionGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationStatus(row, estatus));
                    if (sinConexionMark)
                        dtblRespuestasSinConexionGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationFlag(row));
                    // The monitored table is filtered by the same key, so the checked row and any
                    // other monitored row with that key get the status.
                    if (enMonitoreoStatus)
                        dtblRespuestasEnMonitoreoGeneral.Select(filter).ToList().ForEach(row => SetRowInvestigationStatus(row, estatus));
                }

                // All four grids are refreshed because matching rows can sit in any of the tables,
                // not only the monitored one.
                dgvEnMonitoreo.RefreshDataSource();
                dgvIncompletas.RefreshDataSource();
                dgvValidas.RefreshDataSource();
                dgvSinConexion.RefreshDataSource();
            }
        }
        catch (Exception pException)
        {
            // The error is rethrown as a new exception whose text is a prefix plus the original
            // message. OnCallback catches it and shows it.
            throw new Exception(ResourceStrings.GetString(-136602426) + pException.Message);
        }
    }

    #endregion

    #region $ Events Callers $

    /// <summary>
    /// The article type, the total/AV flags, the verification type and the origin verification must
    /// be set before the form loads; they decide the visible tabs and how defaults load. The
    /// selectors, the splash and m_ProcessSearch are created here, and every handler relies on
    /// them.
    /// </summary>
    private void VerificationMainForm_Load(object sender, EventArgs e)
    {
        if (GetArticleType() == ArticleType.Articulo69B)
        {
            // The indexes follow the TabPages order set in InitializeComponent: 0 monitored, 1
            // valid, 2 incomplete, 3 unreachable. For Articulo69B only the valid tab stays visible.
            // Reordering the pages in the designer changes which tabs these lines hide.
            this.xtabConsultasAutomaticas.TabPages[0].PageVisible = false;
            this.xtabConsultasAutomaticas.TabPages[2].PageVisible = false;
            this.xtabConsultasAutomaticas.TabPages[3].PageVisible = false;
            // For Articulo69B the start and expiration labels, their layout items and the
            // separator space are collapsed as well. The row under the top line then keeps only
            // the title, the detail button and the empty spaces.
            this.lblExpirationCaption.Visible = false;
            // Disabled for Articulo69B. Nothing in the form enables it again.
            this.barBtnClamarResponse.Enabled = false;
            this.lytExpirationCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lytExpirationDate.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lytStartCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.lytStartDate.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.emptySpaceSeparator.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            this.btsEstatusInvestigacionGeneral.Visibility = BarItemVisibility.Never;
        }

        // The configuration dialog opens modally when there is no general configuration or either
        // download folder is empty. Load continues after it closes, whatever the user did in it.
        var objConfigNational = new CLS_ConfiguracionLNInfo();

        // A null result means no general configuration is stored yet.
        objConfigNational = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();

        // The dialog is created every time but shown only in the cases below.
        var frmConfigInicio = new ConfigurationForm();
        
        if(objConfigNational == null)
        {
            frmConfigInicio.ShowDialog();
        }
        else
        {
            if (string.IsNullOrEmpty(objConfigNational.DirDescargaCSV) || string.IsNullOrEmpty(objConfigNational.DirDescargaXML))
            {
                frmConfigInicio.ShowDialog();
            }
        }

        // The status list is read once per load, and the click handlers search this same table
        // later. A status added afterwards gets no menu item until the form is opened again.
        CLS_EstatusInvestigacionBAL clsBalEstatusInvestigacion = new CLS_EstatusInvestigacionBAL();
        dtvlInvestigacion = clsBalEstatusInvestigacion.ListaEstatusInvestigacion();
        foreach (DataRow rowr in dtvlInvestigacion.Rows)
        {

            // Each status row yields two separate items with the same caption and the Id from the
            // row. One goes to the per-row submenu and one to the general submenu, each with its
            // own handler. Both click handlers find the status by caption again, so captions in
            // the status list must be unique.
            btEstatusInvestigacion = new BarButtonItem(RibbonControl.Manager, rowr[ResourceStrings.GetString(-136606089)].ToString());

            // Both items get the Id from the same row. Convert.ToInt32 throws on a value that is
            // not numeric, and Load then stops before the selectors and the process object are
            // created.
            btEstatusInvestigacion.Id = Convert.ToInt32(rowr[ResourceStrings.GetString(-136590428)]);

            btEstatusInvestigacion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnBtnEstatusInvestigacionItemClick);

            // The first item of the pair goes to the per-row submenu, wired to
            // OnBtnEstatusInvestigacionItemClick.
            this.btsEstatusInvestigacion.AddItem(btEstatusInvestigacion);

            // The second item for the same row reuses the variable. From here on, the first item
            // is reachable only through the submenu.
            btEstatusInvestigacion = new BarButtonItem(RibbonControl.Manager, rowr[ResourceStrings.GetString(-136606089)].ToString());

            btEstatusInvestigacion.Id = Convert.ToInt32(rowr[ResourceStrings.GetString(-136590428)]);

            btEstatusInvestigacion.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnBtnEstatusInvestigacionGeneralItemClick);

            this.btsEstatusInvestigacionGeneral.AddItem(btEstatusInvestigacion);
        }


        // Created after the status items and before the process object, so all four selectors
        // exist before the first callback can arrive during the default load.
        this.m_ValidasGrid = new GridCheckBoxRowSelector(grdVwValidas);
        this.m_IncompletasGrid = new GridCheckBoxRowSelector(grdVwIncompletas);
        this.m_SinConexionGrid = new GridCheckBoxRowSelector(grdVwSinConexion);
        this.m_EnMonitoreoGrid = new GridCheckBoxRowSelector(grdVwEnMonitoreo);

        // The status-bar caption shows the form's Name, which InitializeComponent set.
        this.FormNameBarStaticItem.Caption = this.Name;
        // The splash is tied to this form. OnCallback's start step shows it, and the end step
        // hides it.
        this.m_LoadingSplash = new LORVAVEX.PROCNASA.Controls.CTRL_LoadingSplash(this);


        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process.CLS_LorvavexProcess_Info processInfo = this.GetProcessSelected();
        // Created once per form and reused by every run. The handler that receives its steps is
        // attached next.
        this.m_ProcessSearch = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(
            processInfo, string.Empty);
        // The callback is subscribed before any LoadDefaultValues call, so steps raised while the
        // defaults load already reach OnCallback. blnProcessBusy is still false at this point, so
        // those steps fill grids and labels but never enable Send, Email or Acknowledge.
        this.m_ProcessSearch.OnCallback += new CLS_VerificationLNBL.Callback(OnCallback);

        // This value lasts only until the first Execute, which sets SAT on the same object.
        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginVerification originVer = this.GetOriginVerification();
        this.m_ProcessSearch.OriginVer = originVer;

        // The defaults always load with OriginType.Todos. Any article type other than Articulo69B is
        // loaded as Articulo69. The Load/Total/TotalAV choice mirrors the one in Execute.
        if (!blnTotalFormValue)
        {
            if (this.GetArticleType() == ArticleType.Articulo69B)
            {
                // The article type is handed over as the int value of the enum member, not as the
                // enum itself.
                this.m_ProcessSearch.LoadDefaultValues(
                    LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                    Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B),
                    this.GetVerificationType());
            }
            else
            {
                this.m_ProcessSearch.LoadDefaultValues(
                    LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                    Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69),
                    this.GetVerificationType());
            }
        }
        else
        {
            // AV matters only in the total branch. A form that is not total never reads it here.
            if (this.blnWithAV)
            {
                if (this.GetArticleType() == ArticleType.Articulo69B)
                {
                    this.m_ProcessSearch.LoadDefaultValuesTotalAV(
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                        Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B),
                        this.GetVerificationType());
                }
                else
                {
                    this.m_ProcessSearch.LoadDefaultValuesTotalAV(
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                        Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69),
                        this.GetVerificationType());
                }


            }
            else
            {
                if (this.GetArticleType() == ArticleType.Articulo69B)
                {
                    this.m_ProcessSearch.LoadDefaultValuesTotal(
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                        Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B),
                        this.GetVerificationType());
                }
                else
                {
                    this.m_ProcessSearch.LoadDefaultValuesTotal(
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos,
                        Convert.ToInt32(LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69),
                        this.GetVerificationType());
                }
            }
        }
    }

    /// <summary>
    /// Wired to Shown in InitializeComponent but has no body, so all setup happens in Load.
    /// </summary>
    private void VerificationMainForm_Shown(object sender, EventArgs e)
    {
    }

    private void barSend_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // Send just calls Execute. The guard there drops the click while a run or send is pending.
        this.Execute();
    }

    /// <summary>
    /// Exports the grid of the selected tab, bound or not. Errors are shown rather than rethrown.
    /// </summary>
    private void OnBarButtonItemEXCEL_ExportClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            // The same three flags Execute sets are applied to the shared process object before
            // exporting. The export itself is given the grid control.
            m_ProcessSearch.SetIsAuto(false);
            m_ProcessSearch.SetWithForm(true);
            m_ProcessSearch.SetWithServer0(false);

            // Only the grid of the selected page is exported. If no page matches, nothing happens
            // and no message shows.
            if (xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                CLS_Excel.ExportAndOpenExcelFile(dgvValidas);
            }
            else if (xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                CLS_Excel.ExportAndOpenExcelFile(dgvIncompletas);
            }
            else if (xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                CLS_Excel.ExportAndOpenExcelFile(dgvSinConexion);
            }
            else if (xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                CLS_Excel.ExportAndOpenExcelFile(dgvEnMonitoreo);
            }
        }
        catch (Exception pException)
        {
            // The caption is the same fixed title used by most message boxes in this form.
            MessageBox.Show(pException.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// The single entry point for progress and results from m_ProcessSearch, dispatched on
    /// e.StepCustom. It sets grids, labels and ribbon items directly, so it must run on the UI
    /// thread. Any exception from a step ends only that step and is shown in a message box. It is
    /// never rethrown.
    /// </summary>
    private void OnCallback(object sender, CLS_BackgroundResponseInfo e)
    {
        try
        {
            // StepCustom is compared, branch by branch, against fixed resource strings. A step
            // that matches none is ignored without a message.
            string step = e.StepCustom;

            if (step == ResourceStrings.GetString(-136591023))
            {
                // Events are blocked on every start step, including those raised during Load's
                // default load, not only for runs started with Send.
                this.bEnableEvents = false;
                // The splash gets the general and detail messages carried by this step.
                m_LoadingSplash.Show(e.MssgGral, e.MssgDet);
                if (this.blnProcessBusy == true)
                {
                    this.barSend.Enabled = false;
                    // blnIsEnableToExport becomes true as soon as a form-started run begins.
                    // Acknowledge can therefore be enabled on a tab change even before results
                    // arrive.
                    this.blnIsEnableToExport = true;
                }
            }
            else if (step == ResourceStrings.GetString(-136591180))
            {
                // The bar is forced to 100 and kept on screen for one second (a blocking 1000 ms
                // sleep on this thread) before the completion message appears.
                m_LoadingSplash.SetProgressValue(100);
                // Refresh repaints the splash before the blocking sleep, because the UI thread
                // cannot paint while it sleeps.
                m_LoadingSplash.Refresh();
                Thread.Sleep(1000);
                // The completion message appears on every finish step, whether Send started the
                // run or not. Only the block below depends on blnProcessBusy.
                MessageBox.Show(ResourceStrings.GetString(-136591151), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Send, Email and Acknowledge are re-enabled only for a run started from Execute,
                // which set blnProcessBusy. The flag is cleared here, so a later finish, message
                // or error step in the same run finds it false and skips this block.
                if (this.blnProcessBusy == true)
                {
                    this.barSend.Enabled = true;
                    this.blnProcessBusy = false;
                    this.barBtnEmail.Enabled = true;
                    this.barBtnAcknowledge.Enabled = true;
                    this.blnIsEnableToExport = true;
                }
            }
            else if (step == ResourceStrings.GetString(-136591225))
            {
                // Only this step sets bEnableEvents back to true after a run or a send. Until it
                // arrives, the guards in Execute, barBtnEmail_ItemClick and btnShowDetail_Click
                // ignore clicks.
                this.bEnableEvents = true;
                // The splash is hidden only here, right after events are re-enabled.
                this.m_LoadingSplash.Hide();
            }
            else if (step == ResourceStrings.GetString(-136591211))
            {
                // The message step shows the process's own text, then ends a form-started run the
                // same way as the finish step.
                MessageBox.Show(e.MssgGral, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (this.blnProcessBusy == true)
                {
                    this.barSend.Enabled = true;
                    this.blnProcessBusy = false;
                    this.barBtnEmail.Enabled = true;
                    this.barBtnAcknowledge.Enabled = true;
                    this.blnIsEnableToExport = true;
                }
            }
            else if (step == ResourceStrings.GetString(-136591132))
            {
                // The error step unbinds all four grids and drops their columns so no results from
                // an earlier run stay visible. Columns are rebuilt by the next data step, and the
                // last-verification label shows its error text in red.
                this.dgvIncompletas.DataSource = null;
                // Columns are cleared right after unbinding, so each grid shows neither rows nor
                // headers until its next data step.
                this.grdVwIncompletas.Columns.Clear();

                this.dgvEnMonitoreo.DataSource = null;
                this.grdVwEnMonitoreo.Columns.Clear();

                this.dgvSinConexion.DataSource = null;
                this.grdVwSinConexion.Columns.Clear();

                this.dgvValidas.DataSource = null;
                this.grdVwValidas.Columns.Clear();

                // The error text and red colour stay until a later date step writes a new value
                // and colour.
                this.lblDateLastVerify.Text = ResourceStrings.GetString(-136601640);
                this.lblDateLastVerify.ForeColor = System.Drawing.Color.Red;


                // The message shows after the grids are emptied, so the empty tabs are already
                // visible behind it.
                MessageBox.Show(e.MssgGral, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (this.blnProcessBusy == true)
                {
                    this.barSend.Enabled = true;
                    this.blnProcessBusy = false;
                    this.barBtnEmail.Enabled = true;
                    this.barBtnAcknowledge.Enabled = true;
                    this.blnIsEnableToExport = true;
                }
            }
            else if (step == ResourceStrings.GetString(-136607322))
            {
                // The field is replaced by the table from the callback rather than filled in
                // place. Later status updates, acknowledgements and the earlier Clear in Execute
                // all work on whatever table this step last delivered.
                this.dtblRespuestasValidasGeneral = e.TableValue;
                // The grid is bound to the same object as the field, so later status changes made
                // on the field appear after RefreshDataSource.
                dgvValidas.DataSource = dtblRespuestasValidasGeneral;
                dgvValidas.RefreshDataSource();

                // Grouping itself is set only by the valid format step, not here.
                grdVwValidas.ExpandAllGroups();
                // The check-box editor is attached after binding because the grid's columns are
                // only created when the DataSource is set. Best-fit runs last so the widths
                // account for the new editor.
                AddValidasGridCheckBoxDevExpress();
                grdVwValidas.BestFitColumns();
            }
            else if (step == ResourceStrings.GetString(-136607360))
            {
                // This first conversion throws on a value that is not a date. The label then keeps
                // its old text, and the catch shows the error.
                string strValue = e.StrValue;
                Convert.ToDateTime(strValue);

                // The label shows the received text unchanged. A null StrValue does not throw
                // above, because Convert.ToDateTime returns DateTime.MinValue for null, which
                // never formats equal to today, so the colour turns red.
                lblDateLastVerify.Text = e.StrValue;

                // The text turns green only when the date equals today after both sides are
                // formatted with the same format string. The comparison is therefore exactly as
                // fine as that format.
                lblDateLastVerify.ForeColor = Convert.ToDateTime(strValue).ToString(ResourceStrings.GetString(-136607364)) ==
                                              DateTime.Now.ToString(ResourceStrings.GetString(-136607364)) ?
                                              Color.Green : Color.Red;
            }
            else if (step == ResourceStrings.GetString(-136578765))
            {
                // The caption depends only on the verification type. Every type other than
                // WebService gets the second caption.
                if (this.GetVerificationType() == VerificationType.WebService)
                    lblMotivo.Text = ResourceStrings.GetString(-136601820);
                else
                    lblMotivo.Text = ResourceStrings.GetString(-136601856);

                // A null value becomes an empty string. This label text is later passed to
                // AcuseVerificacion and to ArticleVerificationForm.SetLastUpdate.
                lblEspecifVerify.Text = e.StrValue is null? string.Empty : e.StrValue;
            }
            else if (step == ResourceStrings.GetString(-136587118))
            {
                // The date column to format depends on the article type: one field name for
                // Articulo69B and another for every other type. Both get the same custom format
                // string that the date step uses to compare with today.
                if (this.GetArticleType() == ArticleType.Articulo69B)
                {
                    foreach (GridColumn gridColumn in grdVwValidas.Columns)
                    {
                        if (gridColumn.FieldName == ResourceStrings.GetString(-136607472))
                        {
                            grdVwValidas.Columns[ResourceStrings.GetString(-136607472)].DisplayFormat.FormatString = ResourceStrings.GetString(-136607364);
                            grdVwValidas.Columns[ResourceStrings.GetString(-136607472)].DisplayFormat.FormatType = FormatType.Custom;
                        }
                    }
                }
                else
                {
                    foreach (GridColumn gridColumn in grdVwValidas.Columns)
                    {
                        if (gridColumn.FieldName == ResourceStrings.GetString(-136607411))
                        {
                            grdVwValidas.Columns[ResourceStrings.GetString(-136607411)].DisplayFormat.FormatString = ResourceStrings.GetString(-136607364);
                            grdVwValidas.Columns[ResourceStrings.GetString(-136607411)].DisplayFormat.FormatType = FormatType.Custom;
                        }
                    }
                }

                // Grouping is cleared before being set again, so a repeated format step does not
                // stack groupings. The two-column grouping is applied only when both columns
                // exist.
                grdVwValidas.ClearGrouping();

                // The outer loop finds the first grouping column, and the inner loop checks that
                // the second exists. break leaves only the inner loop, so the outer loop goes on
                // scanning the remaining columns.
                foreach (GridColumn gridColumn in grdVwValidas.Columns)
                {
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586313))
                    {

                        foreach (GridColumn gridColumn2 in grdVwValidas.Columns)
                        {

                            if (gridColumn2.FieldName == ResourceStrings.GetString(-136607571))
                            {
                                GridColumn myFirstColumn = this.grdVwValidas.Columns[ResourceStrings.GetString(-136586313)];
                                GridColumn mySecondColumn = this.grdVwValidas.Columns[ResourceStrings.GetString(-136607571)];

                                // BeginSort/EndSort batch both GroupIndex changes into one
                                // regrouping pass.
                                this.grdVwValidas.BeginSort();

                                // Example: with both columns present, rows are grouped first by
                                // the first column and then, inside each group, by the second.
                                myFirstColumn.GroupIndex = 0;
                                mySecondColumn.GroupIndex = 1;
                                this.grdVwValidas.EndSort();
                                grdVwValidas.ExpandAllGroups();
                                break;
                            }
                        }

                    }
                }

                foreach (GridColumn gridColumn in grdVwValidas.Columns)
                {
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586349))
                    {
                        // Row counts on the key column: one summary in the footer and one in each
                        // group row.
                        GridColumnSummaryItem item1 = new GridColumnSummaryItem();
                        item1.FieldName = ResourceStrings.GetString(-136586349);
                        item1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item1.DisplayFormat = ResourceStrings.GetString(-136607560);
                        this.grdVwValidas.Columns[ResourceStrings.GetString(-136586349)].Summary.Add(item1);

                        GridGroupSummaryItem item2 = new GridGroupSummaryItem();
                        item2.FieldName = ResourceStrings.GetString(-136586349);
                        item2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item2.DisplayFormat = ResourceStrings.GetString(-136607603);

                        this.grdVwValidas.GroupSummary.Add(item2);
                        break;
                    }
                }
            }
            else if (step == ResourceStrings.GetString(-136607262))
            {
                // Stored for barBtnEmail_ItemClick. Nothing in the form resets it, so once a run
                // reports an id it stays until a later run reports another.
                this.intIdHistorial = e.IntValue;
            }
            else if (step == ResourceStrings.GetString(-136607245))
            {
                // e.Obj must be a DataSet and e.StrValue the report path. Any other object type
                // fails the cast and is reported by the catch.
                var frmReport = new LORVAVEX.MINETRA.WinForms.eBOOK.Forms.xEBR170010();
                // The report form is modal, so this step does not finish until the user closes it.
                frmReport.ReportSource = (DataSet)e.Obj;
                frmReport.RPTPath = e.StrValue;
                frmReport.ShowDialog();
            }
            else if (step == ResourceStrings.GetString(-136607289))
            {
                // From here on the field refers to the submenu passed in e.Obj, not the one built
                // in InitializeComponent. Enable/disable calls in
                // xtabConsultasAutomaticas_SelectedPageChanged then act on that object. A
                // non-BarSubItem value throws and is reported by the catch.
                this.btsEstatusInvestigacion = new BarSubItem();
                this.btsEstatusInvestigacion = (BarSubItem)e.Obj;
            }
            else if (step == ResourceStrings.GetString(-136602589))
            {
                // Same sequence as the valid data step: replace the field, bind, refresh, expand,
                // attach the editor, then best-fit.
                this.dtblRespuestasIncompletasGeneral = e.TableValue;
                dgvIncompletas.DataSource = dtblRespuestasIncompletasGeneral;
                dgvIncompletas.RefreshDataSource();

                grdVwIncompletas.ExpandAllGroups();
                AddIncompletasGridCheckBoxDevExpress();
                grdVwIncompletas.BestFitColumns();
            }
            else if (step == ResourceStrings.GetString(-136602569))
            {
                // Same sequence again, for the unreachable grid and table.
                this.dtblRespuestasSinConexionGeneral = e.TableValue;
                dgvSinConexion.DataSource = dtblRespuestasSinConexionGeneral;
                dgvSinConexion.RefreshDataSource();

                grdVwSinConexion.ExpandAllGroups();
                AddSinConexionGridCheckBoxDevExpress();
                grdVwSinConexion.BestFitColumns();
            }
            else if (step == ResourceStrings.GetString(-136602597))
            {
                // Same grouping and counts as the valid grid. Here the summaries are added within
                // the same column loop, with no early exit after them.
                this.grdVwIncompletas.ClearGrouping();

                foreach (GridColumn gridColumn in grdVwIncompletas.Columns)
                {
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586313))
                    {

                        foreach (GridColumn gridColumn2 in grdVwIncompletas.Columns)
                        {

                            if (gridColumn2.FieldName == ResourceStrings.GetString(-136607571))
                            {
                                GridColumn myFirstColumn = this.grdVwIncompletas.Columns[ResourceStrings.GetString(-136586313)];
                                GridColumn mySecondColumn = this.grdVwIncompletas.Columns[ResourceStrings.GetString(-136607571)];

                                this.grdVwIncompletas.BeginSort();

                                myFirstColumn.GroupIndex = 0;
                                mySecondColumn.GroupIndex = 1;
                                this.grdVwIncompletas.EndSort();
                                grdVwIncompletas.ExpandAllGroups();
                                break;
                            }
                        }

                    }

                    // Checked for every column, separately from the grouping check above, so the
                    // summaries are added when the loop reaches the key column.
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586349))
                    {
                        GridColumnSummaryItem item1 = new GridColumnSummaryItem();
                        item1.FieldName = ResourceStrings.GetString(-136586349);
                        item1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item1.DisplayFormat = ResourceStrings.GetString(-136607560);
                        this.grdVwIncompletas.Columns[ResourceStrings.GetString(-136586349)].Summary.Add(item1);

                        GridGroupSummaryItem item2 = new GridGroupSummaryItem();
                        item2.FieldName = ResourceStrings.GetString(-136586349);
                        item2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item2.DisplayFormat = ResourceStrings.GetString(-136607603);
                        this.grdVwIncompletas.GroupSummary.Add(item2);
                    }
                }
            }
            else if (step == ResourceStrings.GetString(-136602513))
            {
                // Same grouping and counts as the incomplete format step, applied to the
                // unreachable grid.
                this.grdVwSinConexion.ClearGrouping();
                foreach (GridColumn gridColumn in grdVwSinConexion.Columns)
                {
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586313))
                    {

                        foreach (GridColumn gridColumn2 in grdVwSinConexion.Columns)
                        {

                            if (gridColumn2.FieldName == ResourceStrings.GetString(-136607571))
                            {
                                GridColumn myFirstColumn = this.grdVwSinConexion.Columns[ResourceStrings.GetString(-136586313)];
                                GridColumn mySecondColumn = this.grdVwSinConexion.Columns[ResourceStrings.GetString(-136607571)];

                                this.grdVwSinConexion.BeginSort();

                                myFirstColumn.GroupIndex = 0;
                                mySecondColumn.GroupIndex = 1;
                                this.grdVwSinConexion.EndSort();
                                grdVwSinConexion.ExpandAllGroups();
                                break;
                            }
                        }
                    }

                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586349))
                    {
                        GridColumnSummaryItem item1 = new GridColumnSummaryItem();
                        item1.FieldName = ResourceStrings.GetString(-136586349);
                        item1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item1.DisplayFormat = ResourceStrings.GetString(-136607560);
                        this.grdVwSinConexion.Columns[ResourceStrings.GetString(-136586349)].Summary.Add(item1);

                        GridGroupSummaryItem item2 = new GridGroupSummaryItem();
                        item2.FieldName = ResourceStrings.GetString(-136586349);
                        item2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item2.DisplayFormat = ResourceStrings.GetString(-136607603);
                        this.grdVwSinConexion.GroupSummary.Add(item2);
                    }
                }
            }
            else if (step == ResourceStrings.GetString(-136602509))
            {
                // The caption is chosen by verification type. The start date itself is shown as
                // received, without parsing.
                if (this.GetVerificationType() == VerificationType.WebService)
                    lblStartCaption.Text = ResourceStrings.GetString(-136601729);
                else
                    lblStartCaption.Text = ResourceStrings.GetString(-136601766);

                lblStartDate.Text = e.StrValue;
            }
            else if (step == ResourceStrings.GetString(-136602530))
            {
                // The caption is chosen by verification type, and the expiration date is shown as
                // received, without parsing.
                if (this.GetVerificationType() == VerificationType.WebService)
                    lblExpirationCaption.Text = ResourceStrings.GetString(-136601933);
                else
                    lblExpirationCaption.Text = ResourceStrings.GetString(-136601963);

                lblExpirationDate.Text = e.StrValue;
                // The tooltip title is fixed text. The tooltip body is replaced with the current
                // time each time this step arrives.
                lblExpirationDate.ToolTipTitle = ResourceStrings.GetString(-136601895);
                // The tooltip records the local time at which this value arrived.
                lblExpirationDate.ToolTip = DateTime.Now.ToString();
            }
            else if (step == ResourceStrings.GetString(-136601691))
            {
                // Only for the Local verification type is the caption reset here. The tooltip
                // time is refreshed for every type.
                if (this.GetVerificationType() == VerificationType.Local)
                    lblExpirationCaption.Text = ResourceStrings.GetString(-136601933);

                lblExpirationDate.ToolTip = DateTime.Now.ToString();
            }
            else if (step == ResourceStrings.GetString(-136601724))
            {
                // Same sequence as the other data steps, except that the editor helper swallows
                // its own errors.
                this.dtblRespuestasEnMonitoreoGeneral = e.TableValue;
                dgvEnMonitoreo.DataSource = dtblRespuestasEnMonitoreoGeneral;
                dgvEnMonitoreo.RefreshDataSource();

                grdVwEnMonitoreo.ExpandAllGroups();
                AddEnMonitoreoGridCheckBoxDevExpress();
                grdVwEnMonitoreo.BestFitColumns();
            }
            else if (step == ResourceStrings.GetString(-136601620))
            {
                // UpdateInvestigationStatus acts only if the monitored tab is selected when this
                // step arrives. On any other tab the status is not applied to the tables.
                UpdateInvestigationStatus(e.StrValue);
            }
            else if (step == ResourceStrings.GetString(-136601616))
            {
                // The monitored grid is grouped by a single column only.
                this.grdVwEnMonitoreo.ClearGrouping();
                foreach (GridColumn gridColumn in grdVwEnMonitoreo.Columns)
                {
                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586313))
                    {

                        foreach (GridColumn gridColumn2 in grdVwEnMonitoreo.Columns)
                        {

                            // The inner loop searches for the same field as the outer one, so it
                            // matches on its first hit and the single grouping is applied.
                            if (gridColumn2.FieldName == ResourceStrings.GetString(-136586313))
                            {
                                GridColumn myFirstColumn = this.grdVwEnMonitoreo.Columns[ResourceStrings.GetString(-136586313)];

                                this.grdVwEnMonitoreo.BeginSort();

                                myFirstColumn.GroupIndex = 0;
                                this.grdVwEnMonitoreo.EndSort();
                                grdVwEnMonitoreo.ExpandAllGroups();
                                break;
                            }
                        }
                    }

                    if (gridColumn.FieldName == ResourceStrings.GetString(-136586349))
                    {
                        GridColumnSummaryItem item1 = new GridColumnSummaryItem();
                        item1.FieldName = ResourceStrings.GetString(-136586349);
                        item1.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item1.DisplayFormat = ResourceStrings.GetString(-136607560);
                        this.grdVwEnMonitoreo.Columns[ResourceStrings.GetString(-136586349)].Summary.Add(item1);

                        GridGroupSummaryItem item2 = new GridGroupSummaryItem();
                        item2.FieldName = ResourceStrings.GetString(-136586349);
                        item2.SummaryType = DevExpress.Data.SummaryItemType.Count;
                        item2.DisplayFormat = ResourceStrings.GetString(-136607603);
                        this.grdVwEnMonitoreo.GroupSummary.Add(item2);
                    }
                }

                // The monitored grid is refreshed after its summaries are added. The other format
                // steps do not refresh their grids.
                dgvEnMonitoreo.RefreshDataSource();
            }
        }
        catch (Exception pException)
        {
            // The catch wraps the whole dispatch of this call only, so a failure in one step does
            // not stop later steps from being handled.
            MessageBox.Show(pException.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Two preconditions apply. The satellite must be registered under its key, and the subset
    /// configuration must exist. If the satellite is missing, all four selections are cleared. With
    /// AV, the single checked row opens ArticleDetailForm. Without AV, an external process runs
    /// with the row's key and company name. Every branch needs exactly one checked row.
    /// </summary>
    private void OnBarButtonIntegrationHistorial_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        // The satellite lookup below replaces this object. A null result means the satellite is
        // not registered under that key.
        var clsSatelliteBal = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL();

        var clsSatelliteInfo = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_SatelliteInfo();

        clsSatelliteInfo = clsSatelliteBal.GetSatellite(ResourceStrings.GetString(-136586373));

        if(clsSatelliteInfo != null)
        {
            var subSetBal = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_SubSet();
            // The subset configuration is looked up by a fixed name. A null result shows a
            // message, and the if/else then ends the handler with no return.
            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo subSetInfo =
                subSetBal.GetSubSetConfiguration(ResourceStrings.GetString(-136602109));
            if (subSetInfo == null)
            {
                MessageBox.Show(ResourceStrings.GetString(-136607541),
                    ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (blnWithAV)
                {
                    // The detail form is created before the tab check, even when no single row is
                    // checked and nothing is shown.
                    var frmArticleDetail = new ArticleDetailForm();
                    if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
                    {
                        // The null check covers a click before Load created the selectors. Exactly
                        // one checked row is required, so two checked rows show the same message
                        // as none.
                        if (this.m_ValidasGrid != null && this.m_ValidasGrid.SelectedCount == 1)
                        {
                            // The key and company name come from the same checked row through the
                            // DataRowView indexer. A DBNull value becomes an empty string through
                            // ToString.
                            frmArticleDetail.SetRfc((this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            frmArticleDetail.SetCompanyName((this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            frmArticleDetail.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
                    {
                        if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 1)
                        {
                            frmArticleDetail.SetRfc((this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            frmArticleDetail.SetCompanyName((this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            frmArticleDetail.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
                    {
                        if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 1)
                        {
                            frmArticleDetail.SetRfc((this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            frmArticleDetail.SetCompanyName((this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            frmArticleDetail.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
                    {
                        if (this.m_EnMonitoreoGrid != null && this.m_EnMonitoreoGrid.SelectedCount == 1)
                        {
                            frmArticleDetail.SetRfc((this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            frmArticleDetail.SetCompanyName((this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            frmArticleDetail.ShowDialog();
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    
                }
                else
                {
                    // The button descriptor uses fixed values. Only OptionTypeId comes from the
                    // subset configuration that was found.
                    var objButtonInfo = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo();

                    objButtonInfo.MinetraOptionType = LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_OptionTypeInfo.eMinetraElement.ProgramExecution;
                    objButtonInfo.MinetraParameters = ResourceStrings.GetString(-136607738);
                    objButtonInfo.Description = ResourceStrings.GetString(-136607631);
                    objButtonInfo.Enabled = true;
                    objButtonInfo.Id = 10000;
                    objButtonInfo.IdConfiguracion = 1;
                    objButtonInfo.OptionTypeId = subSetInfo.Id.ToString();
                    objButtonInfo.Order = 1;
                    objButtonInfo.ProcessType = LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo.eType.MinetraBusinesProcess;
                    objButtonInfo.ProgramName = ResourceStrings.GetString(-136607658);
                    objButtonInfo.ProgramSectionName = string.Empty;
                    objButtonInfo.Prompt = ResourceStrings.GetString(-136606785);

                    if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
                    {
                        if (this.m_ValidasGrid != null && this.m_ValidasGrid.SelectedCount == 1)
                        {
                            // The table carries two named values to ExecuteProcess: the checked
                            // row's key and its company name, both as text.
                            var txtHashKeys = new Hashtable();
                            txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                             ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
                    {
                        if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 1)
                        {
                            var txtHashKeys = new Hashtable();
                            txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                             ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
                    {
                        if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 1)
                        {
                            var txtHashKeys = new Hashtable();
                            txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
                    {
                        if (this.m_EnMonitoreoGrid != null && this.m_EnMonitoreoGrid.SelectedCount == 1)
                        {
                            var txtHashKeys = new Hashtable();
                            txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                            txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                            new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                        }
                        else
                        {
                            MessageBox.Show(ResourceStrings.GetString(-136606772),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                   
            }
        }
        else
        {
            // For a missing satellite, the message shows and the checked rows of all four tabs are
            // cleared, not only the selected one.
            MessageBox.Show(ResourceStrings.GetString(-136606913),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.m_ValidasGrid.ClearSelection();
            this.m_IncompletasGrid.ClearSelection();
            this.m_SinConexionGrid.ClearSelection();
            this.m_EnMonitoreoGrid.ClearSelection();

        }
                   
    }

    /// <summary>
    /// Sends the current results by email. The tables are read back from the grids' DataSource, so
    /// they are whatever the grids show now; an unbound grid gives null. Nothing is sent without a
    /// stored history. A history id reported by the current run (intIdHistorial &gt; 0) replaces
    /// the stored one. After SendResult, bEnableEvents stays false until OnCallback's end step.
    /// </summary>
    private void barBtnEmail_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            if (bEnableEvents)
            {
                this.bEnableEvents = false;
                // The style is fixed to General, matching the style Execute uses for runs started
                // here.
                GeneralOrIndividual tipoEstilo = GeneralOrIndividual.General;
                DataTable dtblValidas = new DataTable();

                // The DataTable created on the line above is discarded here. Each DataSource cast
                // throws if a grid was bound to something other than a DataTable.
                dtblValidas = (DataTable)dgvValidas.DataSource;
                DataTable dtblIncompletas = (DataTable)dgvIncompletas.DataSource;
                DataTable dtblSinConexion = (DataTable)dgvSinConexion.DataSource;
                DataTable dtblEnMonitoreo = (DataTable)dgvEnMonitoreo.DataSource;

                // Example: a stored id of 0 stops here even when intIdHistorial is 7, because the
                // stored history is checked first.
                int idHistorial = GetHistoryGeneralOrIndividual(tipoEstilo);
                if (idHistorial == 0)
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606955));
                    this.bEnableEvents = true;
                    return;
                }

                // Example: with a stored id of 12 and intIdHistorial 15, the send uses 15. With
                // intIdHistorial still 0, it uses 12.
                if (intIdHistorial > 0)
                {
                    idHistorial = intIdHistorial;
                }

                // Answering No only re-enables events. The email dialog is not opened.
                if (MessageBox.Show(ResourceStrings.GetString(-136588470), ResourceStrings.GetString(-136588618),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    var frmEmail = new EmailConfigForm();
                    // The recipient texts are read only after the modal dialog closes.
                    frmEmail.ShowDialog();

                    string destinatarios = frmEmail.RecipientsTextEdit.Text;
                    string copias = frmEmail.CopyRecipientsTextEdit.Text;

                    // Cancel is checked after the texts are read. A cancelled dialog or an empty
                    // recipient list re-enables events and stops before anything is sent.
                    if (frmEmail.Cancelled)
                    {
                        this.bEnableEvents = true;
                        MessageBox.Show(ResourceStrings.GetString(-136588648), ResourceStrings.GetString(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        return;
                    }

                    if (string.IsNullOrEmpty(destinatarios))
                    {
                        this.bEnableEvents = true;
                        MessageBox.Show(ResourceStrings.GetString(-136588574), ResourceStrings.GetString(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        return;
                    }

                    // AutoSend is switched off only for this call, so SendResult does not also
                    // send automatically. The previous value is restored afterwards.
                    bool autoSend = m_ProcessSearch.AutoSend;
                    m_ProcessSearch.AutoSend = false;
                    // The tables passed are the ones read from the grids above, and the last
                    // argument is passed as true.
                    m_ProcessSearch.SendResult(idHistorial, GetArticleType(), dtblValidas, destinatarios, copias,
                                               dtblIncompletas, dtblSinConexion,
                                               dtblEnMonitoreo, true);
                    m_ProcessSearch.AutoSend = autoSend;
                }
                else
                {
                    this.bEnableEvents = true;
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Acknowledges the checked rows of the selected tab. It passes that tab's table and selector
    /// and the text received for lblEspecifVerify. On the monitored tab it only disables the
    /// button.
    /// </summary>
    private void barBtnAcknowledge_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                // Any number of checked rows above zero is accepted here, unlike the integration
                // buttons, which need exactly one.
                if (this.m_ValidasGrid.SelectedCount > 0)
                {
                    // The form's article type is passed on every tab. On the incomplete and
                    // unreachable tabs the status handlers substitute Articulo69 instead.
                    m_ProcessSearch.AcuseVerificacion(dtblRespuestasValidasGeneral, GetArticleType(), m_ValidasGrid, lblEspecifVerify.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                if (this.m_IncompletasGrid.SelectedCount > 0)
                {
                    m_ProcessSearch.AcuseVerificacion(dtblRespuestasIncompletasGeneral, GetArticleType(), m_IncompletasGrid, lblEspecifVerify.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.m_SinConexionGrid.SelectedCount > 0)
                {
                    m_ProcessSearch.AcuseVerificacion(dtblRespuestasSinConexionGeneral, GetArticleType(), m_SinConexionGrid, lblEspecifVerify.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                // On the monitored tab the click only disables the button. The tab-change handler
                // enables it again when another tab is chosen and blnIsEnableToExport is true.
                this.barBtnAcknowledge.Enabled = false;
            }
        }
        catch (Exception pException)
        {
            MessageBox.Show(pException.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Sets the clicked investigation status on the rows checked in the selected grid, after a
    /// Yes/No confirmation. The status is matched to the clicked item by caption. There is no
    /// branch for the monitored tab, where xtabConsultasAutomaticas_SelectedPageChanged disables
    /// this submenu.
    /// </summary>
    private void OnBtnEstatusInvestigacionItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        new CLS_EstatusInvestigacionBAL();

        try
        {
            // txtComentario holds the confirmation text. boolComentario holds the status text that
            // is passed to the process object.
            string txtComentario = string.Empty;
            string boolComentario = string.Empty;

            // If no status row has the clicked caption, boolComentario stays empty and the first
            // prompt wording is used, the same as for the reserved caption.
            foreach (DataRow rowr in dtvlInvestigacion.Rows)
            {
                if (e.Item.Caption == rowr[ResourceStrings.GetString(-136606089)].ToString())
                {
                    // One reserved caption becomes an empty status. The prompt then takes the
                    // first wording, without the status name.
                    boolComentario = string.Equals(rowr[ResourceStrings.GetString(-136606089)].ToString(), ResourceStrings.GetString(-136607057)) ?
                        string.Empty : rowr[ResourceStrings.GetString(-136606089)].ToString();
                    break;
                }

            }

            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                if (this.m_ValidasGrid.SelectedCount > 0)
                {
                    // IsNullOrWhiteSpace also treats a status made only of spaces as empty, so it
                    // gets the first wording.
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        // The prompt is assembled from fixed pieces. With 1 row checked the
                        // singular pieces are used. With, say, 3 checked, the count "3" is
                        // inserted between two fixed pieces.
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                   (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                   (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                    ResourceStrings.GetString(-136606981) + this.m_ValidasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                   (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                   (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                    ResourceStrings.GetString(-136606981) + this.m_ValidasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                    {
                        // On the valid tab, the form's own article type and the valid table are
                        // passed, with no article-type check.
                        m_ProcessSearch.CambiarEstatusInvestigacion(m_ValidasGrid, boolComentario, GetArticleType(), GeneralOrIndividual.General, dtblRespuestasValidasGeneral);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                if (this.m_IncompletasGrid.SelectedCount > 0)
                {
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_IncompletasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_IncompletasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    // On the incomplete and unreachable tabs, the status is changed only when the
                    // article type is Articulo69. It is passed as that tab's own article
                    // subtype, and the matching table is given. For other types the prompt still
                    // appears, and Yes changes nothing.
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes && GetArticleType() == ArticleType.Articulo69)
                    {
                        m_ProcessSearch.CambiarEstatusInvestigacion(m_IncompletasGrid, boolComentario, ArticleType.Articulo69, GeneralOrIndividual.General, dtblRespuestasIncompletasGeneral);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.m_SinConexionGrid.SelectedCount > 0)
                {
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_SinConexionGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_SinConexionGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes && GetArticleType() == ArticleType.Articulo69)
                    {
                        m_ProcessSearch.CambiarEstatusInvestigacion(m_SinConexionGrid, boolComentario, ArticleType.Articulo69, GeneralOrIndividual.General, dtblRespuestasSinConexionGeneral);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }
        catch (Exception pException)
        {
            MessageBox.Show(pException.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Same flow as the history button but for the integration process. It uses another satellite
    /// key, another subset and another program, and has no AV branch.
    /// </summary>
    private void barBtnIntegrationProcess_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        var clsSatelliteBal = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_SatelliteBAL();

        var clsSatelliteInfo = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_SatelliteInfo();

        // Same lookup pattern as the history button, with its own satellite key.
        clsSatelliteInfo = clsSatelliteBal.GetSatellite(ResourceStrings.GetString(-136586368));

        if (clsSatelliteInfo != null)
        {
            var objSubsetConfigurationBal = new LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_SubSet();
            LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks.CLS_SubsetInfo objSubsetInfoInternal =
                objSubsetConfigurationBal.GetSubSetConfiguration(ResourceStrings.GetString(-136607106));
            // Unlike the history button, a missing subset returns at once.
            if (objSubsetInfoInternal == null)
            {
                MessageBox.Show(ResourceStrings.GetString(-136607541),
                    ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var objButtonInfo = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo();

            objButtonInfo.MinetraOptionType = LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_OptionTypeInfo.eMinetraElement.ProgramExecution;
            objButtonInfo.MinetraParameters = ResourceStrings.GetString(-136607738);
            objButtonInfo.Description = ResourceStrings.GetString(-136607139);
            objButtonInfo.Enabled = true;
            objButtonInfo.Id = 10000;
            objButtonInfo.IdConfiguracion = 1;
            objButtonInfo.OptionTypeId = objSubsetInfoInternal.Id.ToString();
            objButtonInfo.Order = 1;
            objButtonInfo.ProcessType = LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks.CLS_ButtonInfo.eType.MinetraBusinesProcess;
            objButtonInfo.ProgramName = ResourceStrings.GetString(-136604274);
            objButtonInfo.ProgramSectionName = string.Empty;
            objButtonInfo.Prompt = ResourceStrings.GetString(-136604266);

            // Each tab branch builds the same two-entry table from the one checked row and hands
            // it, with the descriptor above, to a new CLS_Process.
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                if (this.m_ValidasGrid != null && this.m_ValidasGrid.SelectedCount == 1)
                {
                    var txtHashKeys = new Hashtable();
                    txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                    txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                    new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606772),
                        ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 1)
                {
                    var txtHashKeys = new Hashtable();
                    txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                    txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                    new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606772),
                        ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 1)
                {
                    var txtHashKeys = new Hashtable();
                    txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                    txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                    new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606772),
                        ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                if (this.m_EnMonitoreoGrid != null && this.m_EnMonitoreoGrid.SelectedCount == 1)
                {
                    var txtHashKeys = new Hashtable();
                    txtHashKeys.Add(ResourceStrings.GetString(-136606821), (this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString());
                    txtHashKeys.Add(ResourceStrings.GetString(-136606737), (this.m_EnMonitoreoGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString());
                    new LORVAVEX.MINETRA.WinForms.eBOOK.CLS_Process().ExecuteProcess(objButtonInfo, txtHashKeys);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606772),
                        ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        else
        {
            // Same clearing of all four selections as the history button, with its own message.
            MessageBox.Show(ResourceStrings.GetString(-136604163),
                     ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.m_ValidasGrid.ClearSelection();
            this.m_IncompletasGrid.ClearSelection();
            this.m_SinConexionGrid.ClearSelection();
            this.m_EnMonitoreoGrid.ClearSelection();
        }
    }

    #endregion

    /// <summary>
    /// Opens the response detail for exactly one checked row. The origin is Proveedores or
    /// Clientes when the company name, upper-cased, equals one of two reserved values, and Todos
    /// otherwise. The incomplete and unreachable tabs switch the article type to their own subtype.
    /// The monitored tab has no branch. This button is disabled there by
    /// xtabConsultasAutomaticas_SelectedPageChanged.
    /// </summary>
    private void barOpenFRM_OriginRespond_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        string sRFC = string.Empty;
        string sRazonSocial = string.Empty;
        OriginType iOrigin = OriginType.Todos;
        ArticleType sTipoVerifica;

        // Starts as the form's article type. The incomplete and unreachable branches replace it.
        sTipoVerifica = GetArticleType();
        

        try
        {
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                // With no checked row this warning shows, then the count check below fails too and
                // a second warning shows before the handler returns. Example: zero rows give two
                // messages, and two rows give one.
                if (this.m_ValidasGrid != null && this.m_ValidasGrid.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604374), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (this.m_ValidasGrid != null && this.m_ValidasGrid.SelectedCount == 1)
                {
                    sRFC = (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString();
                    sRazonSocial = (this.m_ValidasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString();

                    if (!string.IsNullOrEmpty(sRazonSocial))
                    {
                        // Only the row side is upper-cased, so a reserved string can match only if
                        // it is upper case itself.
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604385))
                        {
                            iOrigin = OriginType.Proveedores;
                        }
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604307))
                        {
                            iOrigin = OriginType.Clientes;
                        }


                    }
                    else
                    {
                        // An empty company name stops the handler before the detail form is
                        // created.
                        MessageBox.Show(ResourceStrings.GetString(-136604292), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604502), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604374), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 1)
                {
                    sRFC = (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString();
                    sRazonSocial = (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString();

                    if (!string.IsNullOrEmpty(sRazonSocial))
                    {
                        // The article type is switched only once the company name is known not to
                        // be empty. An empty name returns in the else branch.
                        sTipoVerifica = ArticleType.Articulo69;
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604385))
                        {
                            iOrigin = OriginType.Proveedores;
                        }
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604307))
                        {
                            iOrigin = OriginType.Clientes;
                        }

                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.GetString(-136604292), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604502), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604374), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 1)
                {
                    sRFC = (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136586349)].ToString();
                    sRazonSocial = (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136606733)].ToString();

                    if (!string.IsNullOrEmpty(sRazonSocial))
                    {
                        sTipoVerifica = ArticleType.Articulo69;
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604385))
                        {
                            iOrigin = OriginType.Proveedores;
                        }
                        if (sRazonSocial.ToUpper() == ResourceStrings.GetString(-136604307))
                        {
                            iOrigin = OriginType.Clientes;
                        }

                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.GetString(-136604292), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136604502), ResourceStrings.GetString(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            var xRespSat = new DetailForm();

            xRespSat.SetCaptionFormulario(sRFC);
            xRespSat.SetOrigenVerId(iOrigin);
            xRespSat.SetVerificationType(sTipoVerifica);

            xRespSat.ShowDialog();
        }
        catch (Exception ex)
        {
            // This error box has no title or icon, unlike the error boxes in the other handlers.
            MessageBox.Show(ResourceStrings.GetString(-136604446) + ex.Message);
        }
    }

    /// <summary>
    /// Works only on the incomplete and unreachable tabs, with exactly one checked row. The row's
    /// value, wrapped on both sides by the same delimiter string, becomes the find text of the
    /// dialog for that tab.
    /// </summary>
    private void barBtnClamarResponse_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            // The tab is tested twice: once here to pick the message for other tabs, and once in
            // each block below to pick the dialog.
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas || this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
                {
                    if (this.m_IncompletasGrid != null && this.m_IncompletasGrid.SelectedCount == 1)
                    {
                        var frmFirstFilter = new FirstFilterForm();
                        frmFirstFilter.ResultsGridView.FindFilterText = ResourceStrings.GetString(-136602010) +
                            (this.m_IncompletasGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136601986)].ToString() +
                            ResourceStrings.GetString(-136602010);
                        frmFirstFilter.ShowDialog();
                    }
                    else
                    {
                        // Zero checked rows and several checked rows show the same message.
                        MessageBox.Show(ResourceStrings.GetString(-136606772), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
                {
                    if (this.m_SinConexionGrid != null && this.m_SinConexionGrid.SelectedCount == 1)
                    {
                        // The unreachable tab opens a different dialog type from the incomplete
                        // tab, with the same find-text pattern.
                        var frmGridFilter = new GridFilterDialog();
                        frmGridFilter.ResultsGridView.FindFilterText = ResourceStrings.GetString(-136602010) +
                            (this.m_SinConexionGrid.GetSelectedRow(0) as DataRowView)[ResourceStrings.GetString(-136601986)].ToString() +
                            ResourceStrings.GetString(-136602010);
                        frmGridFilter.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.GetString(-136606772), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                // On the valid or monitored tab, this message is all that happens.
                MessageBox.Show(ResourceStrings.GetString(-136602037), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        catch (Exception pException)
        {
            MessageBox.Show(ResourceStrings.GetString(-136603214) + pException.Message, ResourceStrings.GetString(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// On the monitored tab, origin response, acknowledgement and the per-row status submenu are
    /// disabled. Their handlers have no branch for that tab, or only disable the button. On other
    /// tabs origin response and the status submenu are enabled. Acknowledge is enabled only once a
    /// run has set blnIsEnableToExport. The form opens on the monitored tab, and this handler only
    /// runs on a change. So items disabled in InitializeComponent stay disabled until the user
    /// first switches tabs.
    /// </summary>
    private void xtabConsultasAutomaticas_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
    {
        try
        {
            // The return skips the enabling below, so on the monitored tab all three items stay
            // disabled until another tab is chosen.
            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                this.barOpenOriginRespond.Enabled = false;
                this.barBtnAcknowledge.Enabled = false;
                this.btsEstatusInvestigacion.Enabled = false;
                return;
            }

            this.barOpenOriginRespond.Enabled = true;
            // Example: before any run blnIsEnableToExport is false, so switching to the valid tab
            // enables the other two items but leaves Acknowledge as it was.
            if (this.blnIsEnableToExport)
            {
                this.barBtnAcknowledge.Enabled = true;
            }
            this.btsEstatusInvestigacion.Enabled = true;
        }
        catch (Exception pException)
        {
            MessageBox.Show(ResourceStrings.GetString(-136603161) + pException.Message, ResourceStrings.GetString(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// General counterpart of the per-row status change. It works on all four tabs, including the
    /// monitored one, and passes only the selector and the status. On every tab except the valid
    /// one it acts only for Articulo69. Load hides this submenu for Articulo69B.
    /// </summary>
    private void OnBtnEstatusInvestigacionGeneralItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        var objEstatusInvestigacionBal = new CLS_EstatusInvestigacionBAL();

        try
        {
            string txtComentario = string.Empty;
            string boolComentario = string.Empty;

            // Same caption lookup as the per-row handler. An unmatched caption leaves the status
            // empty.
            foreach (DataRow rowr in dtvlInvestigacion.Rows)
            {
                if (e.Item.Caption == rowr[ResourceStrings.GetString(-136606089)].ToString())
                {
                    boolComentario = string.Equals(rowr[ResourceStrings.GetString(-136606089)].ToString(), ResourceStrings.GetString(-136607057)) ? 
                        string.Empty : rowr[ResourceStrings.GetString(-136606089)].ToString();
                    break;
                }
            }

            if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgValidas)
            {
                if (this.m_ValidasGrid.SelectedCount  > 0)
                {
                    if(string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                            (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                            (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                             ResourceStrings.GetString(-136606981) + this.m_ValidasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                            (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                            (this.m_ValidasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                             ResourceStrings.GetString(-136606981) + this.m_ValidasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }

                    // Unlike the other three tabs, the valid tab sends the change for every
                    // article type that reaches this handler.
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                    {
                        // The selector used for the confirmed change is kept in the matching
                        // ...GridGeneral field. It is assigned even when the article-type check
                        // below skips the call.
                        m_ValidasGridGeneral = this.m_ValidasGrid;
                        m_ProcessSearch.CambiarEstatusInvestigacionGeneral(m_ValidasGrid, boolComentario);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgIncompletas)
            {
                if (this.m_IncompletasGrid.SelectedCount  > 0)
                {
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_IncompletasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_IncompletasGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_IncompletasGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }

                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                    {
                        m_IncompletasGridGeneral = this.m_IncompletasGrid;
                        // Example: Load hides this submenu for Articulo69B, so only other types
                        // reach here. Of those, only Articulo69 gets the change, and for any other
                        // type Yes only stores the selector.
                        if(this.GetArticleType() == ArticleType.Articulo69)
                        {
                            m_ProcessSearch.CambiarEstatusInvestigacionGeneral(m_IncompletasGrid, boolComentario);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgSinConexion)
            {
                if (this.m_SinConexionGrid.SelectedCount > 0)
                {
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_SinConexionGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_SinConexionGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_SinConexionGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                    {
                        m_SinConexionGridGeneral = this.m_SinConexionGrid;
                        if(this.GetArticleType() == ArticleType.Articulo69)
                        {
                            m_ProcessSearch.CambiarEstatusInvestigacionGeneral(m_SinConexionGrid, boolComentario);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else if (this.xtabConsultasAutomaticas.SelectedTabPage == tpgEnMonitoreo)
            {
                // The monitored tab has a branch here, unlike in the per-row handler, because the
                // tab-change handler never disables this submenu.
                if (this.m_EnMonitoreoGrid.SelectedCount > 0)
                {
                    if (string.IsNullOrWhiteSpace(boolComentario))
                    {
                        txtComentario = ResourceStrings.GetString(-136607055) +
                                (this.m_EnMonitoreoGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_EnMonitoreoGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_EnMonitoreoGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    else
                    {
                        txtComentario = ResourceStrings.GetString(-136607196) + boolComentario + ResourceStrings.GetString(-136607206) +
                                (this.m_EnMonitoreoGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136606996) : ResourceStrings.GetString(-136607088)) +
                                (this.m_EnMonitoreoGrid.SelectedCount == 1 ? ResourceStrings.GetString(-136607009) :
                                 ResourceStrings.GetString(-136606981) + this.m_EnMonitoreoGrid.SelectedCount.ToString() + ResourceStrings.GetString(-136606989));
                    }
                    if (MessageBox.Show(txtComentario, ResourceStrings.GetString(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                    {
                        m_EnMonitoreoGridGeneral = this.m_EnMonitoreoGrid;
                        if (this.GetArticleType() == ArticleType.Articulo69)
                        {
                            m_ProcessSearch.CambiarEstatusInvestigacionGeneral(m_EnMonitoreoGrid, boolComentario);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.GetString(-136606898), 
                        ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        catch (Exception pException)
        {
            MessageBox.Show(pException.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Guarded by bEnableEvents like Execute. Events are restored as soon as the modal form closes.
    /// The label texts are passed as they are displayed.
    /// </summary>
    private void btnShowDetail_Click(object sender, EventArgs e)
    {
        if (bEnableEvents)
        {
            // Events stay blocked for as long as the modal form is open, so Send and Email clicks
            // are ignored meanwhile.
            this.bEnableEvents = false;
            var frmArticleVerification = new ArticleVerificationForm();
            // The four values are set before ShowDialog. The label texts still hold their designer
            // defaults if no step has written them yet.
            frmArticleVerification.SetArticleType(GetArticleType());
            frmArticleVerification.SetLastUpdate(lblEspecifVerify.Text);
            frmArticleVerification.SetStartDate(lblStartDate.Text);
            frmArticleVerification.SetExpirationDate(lblExpirationDate.Text);
            frmArticleVerification.ShowDialog();
            this.bEnableEvents = true;
            return;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // Only the designer container is released here. base.Dispose runs in both cases
        // afterwards.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-built layout. It creates the ribbon items and groups, the four tab pages each
    /// holding one grid and view, and the label rows above them, and wires the click, tab-change,
    /// Load and Shown handlers. The TabPages order set here is what Load's index-based hiding
    /// relies on, and the monitored page is selected first.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerificationMainForm));
        this.ribbonPageVerification = new DevExpress.XtraBars.Ribbon.RibbonPage();
        this.rpgProcess = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.barSend = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnPrintDetail = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnReport = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnEmail = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnAcknowledge = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnClamarResponse = new DevExpress.XtraBars.BarButtonItem();
        this.rpgIntegration = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.barBtnIntegrationProcess = new DevExpress.XtraBars.BarButtonItem();
        this.barBtnIntegrationHistorial = new DevExpress.XtraBars.BarButtonItem();
        this.rpgResponses = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.barOpenOriginRespond = new DevExpress.XtraBars.BarButtonItem();
        this.rpgInvestigationStatus = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.btsEstatusInvestigacion = new DevExpress.XtraBars.BarSubItem();
        this.btsEstatusInvestigacionGeneral = new DevExpress.XtraBars.BarSubItem();
        this.rpgExport = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.barBtnExportExcel = new DevExpress.XtraBars.BarButtonItem();
        this.imageCollectionLarge = new DevExpress.Utils.ImageCollection(this.components);
        this.layoutControlMain = new DevExpress.XtraLayout.LayoutControl();
        this.lblTitle = new DevExpress.XtraEditors.LabelControl();
        this.btnShowDetail = new DevExpress.XtraEditors.SimpleButton();
        this.lblExpirationDate = new DevExpress.XtraEditors.LabelControl();
        this.lblStartCaption = new DevExpress.XtraEditors.LabelControl();
        this.lblExpirationCaption = new DevExpress.XtraEditors.LabelControl();
        this.lblStartDate = new DevExpress.XtraEditors.LabelControl();
        this.lblDateLastVerifyCaption = new DevExpress.XtraEditors.LabelControl();
        this.lblDateLastVerify = new DevExpress.XtraEditors.LabelControl();
        this.lblEspecifVerify = new DevExpress.XtraEditors.LabelControl();
        this.xtabConsultasAutomaticas = new DevExpress.XtraTab.XtraTabControl();
        this.tpgEnMonitoreo = new DevExpress.XtraTab.XtraTabPage();
        this.dgvEnMonitoreo = new DevExpress.XtraGrid.GridControl();
        this.grdVwEnMonitoreo = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.tpgValidas = new DevExpress.XtraTab.XtraTabPage();
        this.dgvValidas = new DevExpress.XtraGrid.GridControl();
        this.grdVwValidas = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.repositoryItemCheckedComboBoxEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
        this.repositoryItemCheckEditSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.tpgIncompletas = new DevExpress.XtraTab.XtraTabPage();
        this.dgvIncompletas = new DevExpress.XtraGrid.GridControl();
        this.grdVwIncompletas = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.tpgSinConexion = new DevExpress.XtraTab.XtraTabPage();
        this.dgvSinConexion = new DevExpress.XtraGrid.GridControl();
        this.grdVwSinConexion = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.lblMotivo = new DevExpress.XtraEditors.LabelControl();
        this.layoutControlGroupRoot = new DevExpress.XtraLayout.LayoutControlGroup();
        this.lytTabControl = new DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceLeft = new DevExpress.XtraLayout.EmptySpaceItem();
        this.lytMotivo = new DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceRightTop = new DevExpress.XtraLayout.EmptySpaceItem();
        this.lytEspecifVerify = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytDateLastVerify = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytDateLastVerifyCaption = new DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceIndent = new DevExpress.XtraLayout.EmptySpaceItem();
        this.emptySpaceSeparator = new DevExpress.XtraLayout.EmptySpaceItem();
        this.lytStartDate = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytExpirationCaption = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytStartCaption = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytExpirationDate = new DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceRightBottom = new DevExpress.XtraLayout.EmptySpaceItem();
        this.lytTitle = new DevExpress.XtraLayout.LayoutControlItem();
        this.lytShowDetail = new DevExpress.XtraLayout.LayoutControlItem();
        this.repositoryItemCheckedComboBoxEstatus = new DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
        this.simpleSeparator = new DevExpress.XtraLayout.SimpleSeparator();
        this.barBtnAlertProveedores = new DevExpress.XtraBars.BarButtonItem();
        this.imageCollectionRibbon = new DevExpress.Utils.ImageCollection(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
        this.ClientPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCollectionLarge)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).BeginInit();
        this.layoutControlMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.xtabConsultasAutomaticas)).BeginInit();
        this.xtabConsultasAutomaticas.SuspendLayout();
        this.tpgEnMonitoreo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvEnMonitoreo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwEnMonitoreo)).BeginInit();
        this.tpgValidas.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvValidas)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwValidas)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
        this.tpgIncompletas.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvIncompletas)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwIncompletas)).BeginInit();
        this.tpgSinConexion.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvSinConexion)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwSinConexion)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytTabControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytMotivo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRightTop)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytEspecifVerify)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytDateLastVerify)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytDateLastVerifyCaption)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceIndent)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceSeparator)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytStartDate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytExpirationCaption)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytStartCaption)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytExpirationDate)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRightBottom)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytTitle)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytShowDetail)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEstatus)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCollectionRibbon)).BeginInit();
        this.SuspendLayout();
        // 
        // RibbonControl
        // 
        this.RibbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(-136609252))));
        this.RibbonControl.ExpandCollapseItem.Id = 0;
        this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnPrintDetail,
            this.barSend,
            this.barBtnExportExcel,
            this.barBtnReport,
            this.barBtnEmail,
            this.barOpenOriginRespond,
            this.btsEstatusInvestigacion,
            this.barBtnIntegrationProcess,
            this.barBtnIntegrationHistorial,
            this.barBtnAcknowledge,
            this.barBtnClamarResponse,
            this.barBtnAlertProveedores,
            this.btsEstatusInvestigacionGeneral});
        this.RibbonControl.LargeImages = this.imageCollectionRibbon;
        this.RibbonControl.MaxItemId = 32;
        this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageVerification});
        this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
        this.RibbonControl.SearchEditItem.EditWidth = 150;
        this.RibbonControl.SearchEditItem.Id = -5000;
        this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
        this.RibbonControl.Size = new System.Drawing.Size(981, 141);
        this.RibbonControl.Toolbar.ShowCustomizeItem = false;
        // 
        // ClientPanel
        // 
        this.ClientPanel.Controls.Add(this.layoutControlMain);
        this.ClientPanel.Location = new System.Drawing.Point(0, 141);
        this.ClientPanel.Size = new System.Drawing.Size(981, 434);
        // 
        // GeneralSmallImageCollection
        // 
        this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(ResourceStrings.GetString(-136590499))));
        this.GeneralSmallImageCollection.Images.SetKeyName(0, ResourceStrings.GetString(-136590705));
        this.GeneralSmallImageCollection.Images.SetKeyName(1, ResourceStrings.GetString(-136590703));
        this.GeneralSmallImageCollection.Images.SetKeyName(2, ResourceStrings.GetString(-136590617));
        this.GeneralSmallImageCollection.Images.SetKeyName(3, ResourceStrings.GetString(-136590648));
        this.GeneralSmallImageCollection.Images.SetKeyName(4, ResourceStrings.GetString(-136590629));
        this.GeneralSmallImageCollection.Images.SetKeyName(5, ResourceStrings.GetString(-136603182));
        this.GeneralSmallImageCollection.Images.SetKeyName(6, ResourceStrings.GetString(-136603353));
        // 
        // ribbonPageVerification
        // 
        this.ribbonPageVerification.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.rpgProcess,
            this.rpgIntegration,
            this.rpgResponses,
            this.rpgInvestigationStatus,
            this.rpgExport});
        this.ribbonPageVerification.Name = ResourceStrings.GetString(-136604463);
        this.ribbonPageVerification.Text = ResourceStrings.GetString(-136587376);
        // 
        // rpgProcess
        // 
        this.rpgProcess.ItemLinks.Add(this.barSend);
        this.rpgProcess.ItemLinks.Add(this.barBtnPrintDetail);
        this.rpgProcess.ItemLinks.Add(this.barBtnReport);
        this.rpgProcess.ItemLinks.Add(this.barBtnEmail);
        this.rpgProcess.ItemLinks.Add(this.barBtnAcknowledge);
        this.rpgProcess.ItemLinks.Add(this.barBtnClamarResponse);
        this.rpgProcess.Name = ResourceStrings.GetString(-136587338);
        this.rpgProcess.Text = ResourceStrings.GetString(-136606161);
        // 
        // barSend
        // 
        this.barSend.Caption = ResourceStrings.GetString(-136606161);
        this.barSend.Id = 10;
        this.barSend.ImageOptions.LargeImageIndex = 1;
        this.barSend.Name = ResourceStrings.GetString(-136604622);
        this.barSend.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
        this.barSend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barSend_ItemClick);
        // 
        // barBtnPrintDetail
        // 
        this.barBtnPrintDetail.Caption = ResourceStrings.GetString(-136589170);
        this.barBtnPrintDetail.Id = 9;
        this.barBtnPrintDetail.ImageOptions.LargeImageIndex = 0;
        this.barBtnPrintDetail.Name = ResourceStrings.GetString(-136586778);
        this.barBtnPrintDetail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnPrintDetail.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
        // 
        // barBtnReport
        // 
        this.barBtnReport.Caption = ResourceStrings.GetString(-136587293);
        this.barBtnReport.Id = 12;
        this.barBtnReport.ImageOptions.LargeImageIndex = 5;
        this.barBtnReport.Name = ResourceStrings.GetString(-136604641);
        this.barBtnReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnReport.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
        // 
        // barBtnEmail
        // 
        this.barBtnEmail.Caption = ResourceStrings.GetString(-136588749);
        this.barBtnEmail.Id = 13;
        this.barBtnEmail.ImageOptions.LargeImageIndex = 4;
        this.barBtnEmail.Name = ResourceStrings.GetString(-136604546);
        this.barBtnEmail.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnEmail.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnEmail_ItemClick);
        // 
        // barBtnAcknowledge
        // 
        this.barBtnAcknowledge.Caption = ResourceStrings.GetString(-136604595);
        this.barBtnAcknowledge.Enabled = false;
        this.barBtnAcknowledge.Id = 26;
        this.barBtnAcknowledge.ImageOptions.LargeImageIndex = 2;
        this.barBtnAcknowledge.Name = ResourceStrings.GetString(-136603735);
        this.barBtnAcknowledge.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnAcknowledge.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnAcknowledge_ItemClick);
        // 
        // barBtnClamarResponse
        // 
        this.barBtnClamarResponse.Caption = ResourceStrings.GetString(-136603381);
        this.barBtnClamarResponse.Id = 27;
        this.barBtnClamarResponse.ImageOptions.LargeImageIndex = 3;
        this.barBtnClamarResponse.Name = ResourceStrings.GetString(-136603376);
        this.barBtnClamarResponse.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnClamarResponse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnClamarResponse_ItemClick);
        // 
        // rpgIntegration
        // 
        this.rpgIntegration.ItemLinks.Add(this.barBtnIntegrationProcess);
        this.rpgIntegration.ItemLinks.Add(this.barBtnIntegrationHistorial);
        this.rpgIntegration.Name = ResourceStrings.GetString(-136585909);
        this.rpgIntegration.Text = ResourceStrings.GetString(-136603722);
        // 
        // barBtnIntegrationProcess
        // 
        this.barBtnIntegrationProcess.Caption = ResourceStrings.GetString(-136588439);
        this.barBtnIntegrationProcess.Id = 24;
        this.barBtnIntegrationProcess.ImageOptions.LargeImageIndex = 9;
        this.barBtnIntegrationProcess.Name = ResourceStrings.GetString(-136603751);
        this.barBtnIntegrationProcess.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnIntegrationProcess.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnIntegrationProcess_ItemClick);
        // 
        // barBtnIntegrationHistorial
        // 
        this.barBtnIntegrationHistorial.Caption = ResourceStrings.GetString(-136586715);
        this.barBtnIntegrationHistorial.Id = 25;
        this.barBtnIntegrationHistorial.ImageOptions.LargeImageIndex = 8;
        this.barBtnIntegrationHistorial.Name = ResourceStrings.GetString(-136603663);
        this.barBtnIntegrationHistorial.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnIntegrationHistorial.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBarButtonIntegrationHistorial_ItemClick);
        // 
        // rpgResponses
        // 
        this.rpgResponses.ItemLinks.Add(this.barOpenOriginRespond);
        this.rpgResponses.Name = ResourceStrings.GetString(-136603858);
        this.rpgResponses.Text = ResourceStrings.GetString(-136586349);
        // 
        // barOpenOriginRespond
        // 
        this.barOpenOriginRespond.Caption = ResourceStrings.GetString(-136603849);
        this.barOpenOriginRespond.Enabled = false;
        this.barOpenOriginRespond.Id = 18;
        this.barOpenOriginRespond.ImageOptions.LargeImageIndex = 7;
        this.barOpenOriginRespond.Name = ResourceStrings.GetString(-136603877);
        this.barOpenOriginRespond.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barOpenOriginRespond.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barOpenFRM_OriginRespond_ItemClick);
        // 
        // rpgInvestigationStatus
        // 
        this.rpgInvestigationStatus.ItemLinks.Add(this.btsEstatusInvestigacion);
        this.rpgInvestigationStatus.ItemLinks.Add(this.btsEstatusInvestigacionGeneral);
        this.rpgInvestigationStatus.Name = ResourceStrings.GetString(-136603278);
        this.rpgInvestigationStatus.Text = ResourceStrings.GetString(-136603297);
        // 
        // btsEstatusInvestigacion
        // 
        this.btsEstatusInvestigacion.Caption = ResourceStrings.GetString(-136603461);
        this.btsEstatusInvestigacion.Enabled = false;
        this.btsEstatusInvestigacion.Id = 23;
        this.btsEstatusInvestigacion.ImageOptions.LargeImageIndex = 6;
        this.btsEstatusInvestigacion.Name = ResourceStrings.GetString(-136603810);
        this.btsEstatusInvestigacion.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        // 
        // btsEstatusInvestigacionGeneral
        // 
        this.btsEstatusInvestigacionGeneral.Caption = ResourceStrings.GetString(-136579023);
        this.btsEstatusInvestigacionGeneral.Id = 31;
        this.btsEstatusInvestigacionGeneral.ImageOptions.LargeImageIndex = 11;
        this.btsEstatusInvestigacionGeneral.Name = ResourceStrings.GetString(-136603512);
        this.btsEstatusInvestigacionGeneral.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        // 
        // rpgExport
        // 
        this.rpgExport.ItemLinks.Add(this.barBtnExportExcel);
        this.rpgExport.Name = ResourceStrings.GetString(-136582402);
        this.rpgExport.Text = ResourceStrings.GetString(-136588699);
        // 
        // barBtnExportExcel
        // 
        this.barBtnExportExcel.Caption = ResourceStrings.GetString(-136583240);
        this.barBtnExportExcel.Id = 11;
        this.barBtnExportExcel.ImageOptions.LargeImageIndex = 10;
        this.barBtnExportExcel.Name = ResourceStrings.GetString(-136587243);
        this.barBtnExportExcel.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.barBtnExportExcel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBarButtonItemEXCEL_ExportClick);
        // 
        // imageCollectionLarge
        // 
        this.imageCollectionLarge.ImageSize = new System.Drawing.Size(32, 32);
        this.imageCollectionLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(ResourceStrings.GetString(-136587402))));
        this.imageCollectionLarge.Images.SetKeyName(0, ResourceStrings.GetString(-136586796));
        this.imageCollectionLarge.Images.SetKeyName(1, ResourceStrings.GetString(-136604012));
        this.imageCollectionLarge.Images.SetKeyName(2, ResourceStrings.GetString(-136603953));
        this.imageCollectionLarge.Images.SetKeyName(3, ResourceStrings.GetString(-136604098));
        this.imageCollectionLarge.Images.SetKeyName(4, ResourceStrings.GetString(-136606429));
        this.imageCollectionLarge.Images.SetKeyName(5, ResourceStrings.GetString(-136587542));
        this.imageCollectionLarge.Images.SetKeyName(6, ResourceStrings.GetString(-136604078));
        this.imageCollectionLarge.Images.SetKeyName(7, ResourceStrings.GetString(-136605250));
        this.imageCollectionLarge.Images.SetKeyName(8, ResourceStrings.GetString(-136583872));
        this.imageCollectionLarge.Images.SetKeyName(9, ResourceStrings.GetString(-136583822));
        this.imageCollectionLarge.Images.SetKeyName(10, ResourceStrings.GetString(-136603500));
        this.imageCollectionLarge.Images.SetKeyName(11, ResourceStrings.GetString(-136603397));
        // 
        // layoutControlMain
        // 
        this.layoutControlMain.Controls.Add(this.lblTitle);
        this.layoutControlMain.Controls.Add(this.btnShowDetail);
        this.layoutControlMain.Controls.Add(this.lblExpirationDate);
        this.layoutControlMain.Controls.Add(this.lblStartCaption);
        this.layoutControlMain.Controls.Add(this.lblExpirationCaption);
        this.layoutControlMain.Controls.Add(this.lblStartDate);
        this.layoutControlMain.Controls.Add(this.lblDateLastVerifyCaption);
        this.layoutControlMain.Controls.Add(this.lblDateLastVerify);
        this.layoutControlMain.Controls.Add(this.lblEspecifVerify);
        this.layoutControlMain.Controls.Add(this.xtabConsultasAutomaticas);
        this.layoutControlMain.Controls.Add(this.lblMotivo);
        this.layoutControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
        this.layoutControlMain.Location = new System.Drawing.Point(0, 0);
        this.layoutControlMain.Name = ResourceStrings.GetString(-136589032);
        this.layoutControlMain.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1045, 416, 650, 400);
        this.layoutControlMain.Root = this.layoutControlGroupRoot;
        this.layoutControlMain.Size = new System.Drawing.Size(981, 434);
        this.layoutControlMain.TabIndex = 0;
        this.layoutControlMain.Text = ResourceStrings.GetString(-136589032);
        // 
        // lblTitle
        // 
        this.lblTitle.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
        this.lblTitle.Appearance.Options.UseFont = true;
        this.lblTitle.Appearance.Options.UseTextOptions = true;
        this.lblTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lblTitle.Location = new System.Drawing.Point(644, 19);
        this.lblTitle.Margin = new System.Windows.Forms.Padding(3, 100, 3, 3);
        this.lblTitle.Name = ResourceStrings.GetString(-136607980);
        this.lblTitle.Size = new System.Drawing.Size(285, 22);
        this.lblTitle.StyleController = this.layoutControlMain;
        this.lblTitle.TabIndex = 22;
        this.lblTitle.Text = ResourceStrings.GetString(-136603430);
        // 
        // btnShowDetail
        // 
        this.btnShowDetail.AutoWidthInLayoutControl = true;
        this.btnShowDetail.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.GetString(-136603648))));
        this.btnShowDetail.Location = new System.Drawing.Point(933, 19);
        this.btnShowDetail.Name = ResourceStrings.GetString(-136603574);
        this.btnShowDetail.PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light;
        this.btnShowDetail.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
        this.btnShowDetail.Size = new System.Drawing.Size(22, 22);
        this.btnShowDetail.StyleController = this.layoutControlMain;
        this.btnShowDetail.TabIndex = 21;
        this.btnShowDetail.Click += new System.EventHandler(this.btnShowDetail_Click);
        // 
        // lblExpirationDate
        // 
        this.lblExpirationDate.Location = new System.Drawing.Point(193, 19);
        this.lblExpirationDate.Name = ResourceStrings.GetString(-136602711);
        this.lblExpirationDate.Size = new System.Drawing.Size(162, 13);
        this.lblExpirationDate.StyleController = this.layoutControlMain;
        this.lblExpirationDate.TabIndex = 19;
        this.lblExpirationDate.Text = ResourceStrings.GetString(-136602737);
        this.lblExpirationDate.ToolTip = ResourceStrings.GetString(-136602680);
        // 
        // lblStartCaption
        // 
        this.lblStartCaption.Appearance.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblStartCaption.Appearance.Options.UseFont = true;
        this.lblStartCaption.Location = new System.Drawing.Point(359, 19);
        this.lblStartCaption.Name = ResourceStrings.GetString(-136602665);
        this.lblStartCaption.Size = new System.Drawing.Size(121, 13);
        this.lblStartCaption.StyleController = this.layoutControlMain;
        this.lblStartCaption.TabIndex = 18;
        this.lblStartCaption.Text = ResourceStrings.GetString(-136601729);
        // 
        // lblExpirationCaption
        // 
        this.lblExpirationCaption.Appearance.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblExpirationCaption.Appearance.Options.UseFont = true;
        this.lblExpirationCaption.Location = new System.Drawing.Point(12, 19);
        this.lblExpirationCaption.Name = ResourceStrings.GetString(-136602829);
        this.lblExpirationCaption.Size = new System.Drawing.Size(177, 13);
        this.lblExpirationCaption.StyleController = this.layoutControlMain;
        this.lblExpirationCaption.TabIndex = 17;
        this.lblExpirationCaption.Text = ResourceStrings.GetString(-136601933);
        // 
        // lblStartDate
        // 
        this.lblStartDate.Location = new System.Drawing.Point(484, 19);
        this.lblStartDate.Name = ResourceStrings.GetString(-136602849);
        this.lblStartDate.Size = new System.Drawing.Size(156, 22);
        this.lblStartDate.StyleController = this.layoutControlMain;
        this.lblStartDate.TabIndex = 16;
        this.lblStartDate.Text = ResourceStrings.GetString(-136602755);
        // 
        // lblDateLastVerifyCaption
        // 
        this.lblDateLastVerifyCaption.Appearance.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblDateLastVerifyCaption.Appearance.Options.UseFont = true;
        this.lblDateLastVerifyCaption.Appearance.Options.UseTextOptions = true;
        this.lblDateLastVerifyCaption.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
        this.lblDateLastVerifyCaption.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
        this.lblDateLastVerifyCaption.Location = new System.Drawing.Point(282, 2);
        this.lblDateLastVerifyCaption.Name = ResourceStrings.GetString(-136602952);
        this.lblDateLastVerifyCaption.Size = new System.Drawing.Size(186, 13);
        this.lblDateLastVerifyCaption.StyleController = this.layoutControlMain;
        this.lblDateLastVerifyCaption.TabIndex = 12;
        this.lblDateLastVerifyCaption.Text = ResourceStrings.GetString(-136602982);
        // 
        // lblDateLastVerify
        // 
        this.lblDateLastVerify.Location = new System.Drawing.Point(472, 2);
        this.lblDateLastVerify.Name = ResourceStrings.GetString(-136602937);
        this.lblDateLastVerify.Size = new System.Drawing.Size(148, 13);
        this.lblDateLastVerify.StyleController = this.layoutControlMain;
        this.lblDateLastVerify.TabIndex = 11;
        // 
        // lblEspecifVerify
        // 
        this.lblEspecifVerify.Location = new System.Drawing.Point(795, 2);
        this.lblEspecifVerify.Name = ResourceStrings.GetString(-136603078);
        this.lblEspecifVerify.Size = new System.Drawing.Size(160, 13);
        this.lblEspecifVerify.StyleController = this.layoutControlMain;
        this.lblEspecifVerify.TabIndex = 10;
        this.lblEspecifVerify.Visible = false;
        // 
        // xtabConsultasAutomaticas
        // 
        this.xtabConsultasAutomaticas.Location = new System.Drawing.Point(2, 65);
        this.xtabConsultasAutomaticas.Name = ResourceStrings.GetString(-136605345);
        this.xtabConsultasAutomaticas.SelectedTabPage = this.tpgEnMonitoreo;
        this.xtabConsultasAutomaticas.Size = new System.Drawing.Size(984, 350);
        this.xtabConsultasAutomaticas.TabIndex = 4;
        this.xtabConsultasAutomaticas.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpgEnMonitoreo,
            this.tpgValidas,
            this.tpgIncompletas,
            this.tpgSinConexion});
        this.xtabConsultasAutomaticas.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtabConsultasAutomaticas_SelectedPageChanged);
        // 
        // tpgEnMonitoreo
        // 
        this.tpgEnMonitoreo.Controls.Add(this.dgvEnMonitoreo);
        this.tpgEnMonitoreo.Name = ResourceStrings.GetString(-136603130);
        this.tpgEnMonitoreo.Size = new System.Drawing.Size(982, 325);
        this.tpgEnMonitoreo.Text = ResourceStrings.GetString(-136603025);
        // 
        // dgvEnMonitoreo
        // 
        this.dgvEnMonitoreo.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgvEnMonitoreo.Location = new System.Drawing.Point(0, 0);
        this.dgvEnMonitoreo.MainView = this.grdVwEnMonitoreo;
        this.dgvEnMonitoreo.MenuManager = this.RibbonControl;
        this.dgvEnMonitoreo.Name = ResourceStrings.GetString(-136603015);
        this.dgvEnMonitoreo.Size = new System.Drawing.Size(982, 325);
        this.dgvEnMonitoreo.TabIndex = 1;
        this.dgvEnMonitoreo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdVwEnMonitoreo});
        // 
        // grdVwEnMonitoreo
        // 
        this.grdVwEnMonitoreo.GridControl = this.dgvEnMonitoreo;
        this.grdVwEnMonitoreo.Name = ResourceStrings.GetString(-136608121);
        this.grdVwEnMonitoreo.OptionsBehavior.Editable = false;
        this.grdVwEnMonitoreo.OptionsFind.AlwaysVisible = true;
        this.grdVwEnMonitoreo.OptionsPrint.AutoWidth = false;
        this.grdVwEnMonitoreo.OptionsView.ColumnAutoWidth = false;
        this.grdVwEnMonitoreo.OptionsView.ShowFooter = true;
        // 
        // tpgValidas
        // 
        this.tpgValidas.Controls.Add(this.dgvValidas);
        this.tpgValidas.Name = ResourceStrings.GetString(-136603066);
        this.tpgValidas.Size = new System.Drawing.Size(982, 325);
        this.tpgValidas.Text = ResourceStrings.GetString(-136586715);
        // 
        // dgvValidas
        // 
        this.dgvValidas.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgvValidas.Location = new System.Drawing.Point(0, 0);
        this.dgvValidas.MainView = this.grdVwValidas;
        this.dgvValidas.MenuManager = this.RibbonControl;
        this.dgvValidas.Name = ResourceStrings.GetString(-136600149);
        this.dgvValidas.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckedComboBoxEdit,
            this.repositoryItemCheckEditSelected,
            this.repositoryItemCheckEdit});
        this.dgvValidas.Size = new System.Drawing.Size(982, 325);
        this.dgvValidas.TabIndex = 6;
        this.dgvValidas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdVwValidas});
        // 
        // grdVwValidas
        // 
        this.grdVwValidas.GridControl = this.dgvValidas;
        this.grdVwValidas.Name = ResourceStrings.GetString(-136600132);
        this.grdVwValidas.OptionsBehavior.Editable = false;
        this.grdVwValidas.OptionsFind.AlwaysVisible = true;
        this.grdVwValidas.OptionsPrint.AutoWidth = false;
        this.grdVwValidas.OptionsView.ColumnAutoWidth = false;
        this.grdVwValidas.OptionsView.ShowFooter = true;
        // 
        // repositoryItemCheckedComboBoxEdit
        // 
        this.repositoryItemCheckedComboBoxEdit.Name = ResourceStrings.GetString(-136605448);
        // 
        // repositoryItemCheckEditSelected
        // 
        this.repositoryItemCheckEditSelected.AutoHeight = false;
        this.repositoryItemCheckEditSelected.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
        this.repositoryItemCheckEditSelected.ImageOptions.ImageChecked = ImageResources.GetSelectedImage();
        this.repositoryItemCheckEditSelected.ImageOptions.ImageGrayed = ImageResources.GetUncheckedImage();
        this.repositoryItemCheckEditSelected.ImageOptions.ImageUnchecked = ImageResources.GetUncheckedImage();
        this.repositoryItemCheckEditSelected.Name = ResourceStrings.GetString(-136605656);
        // 
        // repositoryItemCheckEdit
        // 
        this.repositoryItemCheckEdit.AutoHeight = false;
        this.repositoryItemCheckEdit.Name = ResourceStrings.GetString(-136605669);
        // 
        // tpgIncompletas
        // 
        this.tpgIncompletas.Controls.Add(this.dgvIncompletas);
        this.tpgIncompletas.Name = ResourceStrings.GetString(-136600190);
        this.tpgIncompletas.Size = new System.Drawing.Size(982, 325);
        this.tpgIncompletas.Text = ResourceStrings.GetString(-136600169);
        // 
        // dgvIncompletas
        // 
        this.dgvIncompletas.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgvIncompletas.Location = new System.Drawing.Point(0, 0);
        this.dgvIncompletas.MainView = this.grdVwIncompletas;
        this.dgvIncompletas.MenuManager = this.RibbonControl;
        this.dgvIncompletas.Name = ResourceStrings.GetString(-136600125);
        this.dgvIncompletas.Size = new System.Drawing.Size(982, 325);
        this.dgvIncompletas.TabIndex = 5;
        this.dgvIncompletas.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdVwIncompletas});
        // 
        // grdVwIncompletas
        // 
        this.grdVwIncompletas.GridControl = this.dgvIncompletas;
        this.grdVwIncompletas.Name = ResourceStrings.GetString(-136600108);
        this.grdVwIncompletas.OptionsBehavior.Editable = false;
        this.grdVwIncompletas.OptionsFind.AlwaysVisible = true;
        this.grdVwIncompletas.OptionsView.ColumnAutoWidth = false;
        this.grdVwIncompletas.OptionsView.ShowFooter = true;
        // 
        // tpgSinConexion
        // 
        this.tpgSinConexion.Controls.Add(this.dgvSinConexion);
        this.tpgSinConexion.Name = ResourceStrings.GetString(-136600262);
        this.tpgSinConexion.Size = new System.Drawing.Size(982, 325);
        this.tpgSinConexion.Text = ResourceStrings.GetString(-136583930);
        // 
        // dgvSinConexion
        // 
        this.dgvSinConexion.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgvSinConexion.Location = new System.Drawing.Point(0, 0);
        this.dgvSinConexion.MainView = this.grdVwSinConexion;
        this.dgvSinConexion.MenuManager = this.RibbonControl;
        this.dgvSinConexion.Name = ResourceStrings.GetString(-136600305);
        this.dgvSinConexion.Size = new System.Drawing.Size(982, 325);
        this.dgvSinConexion.TabIndex = 5;
        this.dgvSinConexion.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdVwSinConexion});
        // 
        // grdVwSinConexion
        // 
        this.grdVwSinConexion.GridControl = this.dgvSinConexion;
        this.grdVwSinConexion.Name = ResourceStrings.GetString(-136600209);
        this.grdVwSinConexion.OptionsBehavior.Editable = false;
        this.grdVwSinConexion.OptionsFind.AlwaysVisible = true;
        this.grdVwSinConexion.OptionsView.ColumnAutoWidth = false;
        this.grdVwSinConexion.OptionsView.ShowFooter = true;
        // 
        // lblMotivo
        // 
        this.lblMotivo.Appearance.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMotivo.Appearance.Options.UseFont = true;
        this.lblMotivo.Location = new System.Drawing.Point(624, 2);
        this.lblMotivo.Name = ResourceStrings.GetString(-136600248);
        this.lblMotivo.Size = new System.Drawing.Size(167, 13);
        this.lblMotivo.StyleController = this.layoutControlMain;
        this.lblMotivo.TabIndex = 9;
        this.lblMotivo.Text = ResourceStrings.GetString(-136607425);
        // 
        // layoutControlGroupRoot
        // 
        this.layoutControlGroupRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
        this.layoutControlGroupRoot.GroupBordersVisible = false;
        this.layoutControlGroupRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lytTabControl,
            this.emptySpaceLeft,
            this.lytMotivo,
            this.emptySpaceRightTop,
            this.lytEspecifVerify,
            this.lytDateLastVerify,
            this.lytDateLastVerifyCaption,
            this.emptySpaceIndent,
            this.emptySpaceSeparator,
            this.lytStartDate,
            this.lytExpirationCaption,
            this.lytStartCaption,
            this.lytExpirationDate,
            this.emptySpaceRightBottom,
            this.lytTitle,
            this.lytShowDetail});
        this.layoutControlGroupRoot.Name = ResourceStrings.GetString(-136589257);
        this.layoutControlGroupRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.layoutControlGroupRoot.Size = new System.Drawing.Size(988, 417);
        this.layoutControlGroupRoot.TextVisible = false;
        // 
        // lytTabControl
        // 
        this.lytTabControl.Control = this.xtabConsultasAutomaticas;
        this.lytTabControl.Location = new System.Drawing.Point(0, 63);
        this.lytTabControl.Name = ResourceStrings.GetString(-136589310);
        this.lytTabControl.Size = new System.Drawing.Size(988, 354);
        this.lytTabControl.TextSize = new System.Drawing.Size(0, 0);
        this.lytTabControl.TextVisible = false;
        // 
        // emptySpaceLeft
        // 
        this.emptySpaceLeft.AllowHotTrack = false;
        this.emptySpaceLeft.Location = new System.Drawing.Point(0, 0);
        this.emptySpaceLeft.Name = ResourceStrings.GetString(-136602120);
        this.emptySpaceLeft.Size = new System.Drawing.Size(280, 17);
        this.emptySpaceLeft.TextSize = new System.Drawing.Size(0, 0);
        // 
        // lytMotivo
        // 
        this.lytMotivo.Control = this.lblMotivo;
        this.lytMotivo.Location = new System.Drawing.Point(622, 0);
        this.lytMotivo.Name = ResourceStrings.GetString(-136585116);
        this.lytMotivo.Size = new System.Drawing.Size(171, 17);
        this.lytMotivo.TextSize = new System.Drawing.Size(0, 0);
        this.lytMotivo.TextVisible = false;
        this.lytMotivo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // emptySpaceRightTop
        // 
        this.emptySpaceRightTop.AllowHotTrack = false;
        this.emptySpaceRightTop.Location = new System.Drawing.Point(957, 0);
        this.emptySpaceRightTop.MaxSize = new System.Drawing.Size(31, 17);
        this.emptySpaceRightTop.MinSize = new System.Drawing.Size(31, 17);
        this.emptySpaceRightTop.Name = ResourceStrings.GetString(-136602174);
        this.emptySpaceRightTop.Size = new System.Drawing.Size(31, 17);
        this.emptySpaceRightTop.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceRightTop.TextSize = new System.Drawing.Size(0, 0);
        // 
        // lytEspecifVerify
        // 
        this.lytEspecifVerify.Control = this.lblEspecifVerify;
        this.lytEspecifVerify.Location = new System.Drawing.Point(793, 0);
        this.lytEspecifVerify.MaxSize = new System.Drawing.Size(164, 17);
        this.lytEspecifVerify.MinSize = new System.Drawing.Size(164, 17);
        this.lytEspecifVerify.Name = ResourceStrings.GetString(-136585150);
        this.lytEspecifVerify.Size = new System.Drawing.Size(164, 17);
        this.lytEspecifVerify.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lytEspecifVerify.TextSize = new System.Drawing.Size(0, 0);
        this.lytEspecifVerify.TextVisible = false;
        this.lytEspecifVerify.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // lytDateLastVerify
        // 
        this.lytDateLastVerify.Control = this.lblDateLastVerify;
        this.lytDateLastVerify.Location = new System.Drawing.Point(470, 0);
        this.lytDateLastVerify.MaxSize = new System.Drawing.Size(152, 17);
        this.lytDateLastVerify.MinSize = new System.Drawing.Size(152, 17);
        this.lytDateLastVerify.Name = ResourceStrings.GetString(-136608912);
        this.lytDateLastVerify.Size = new System.Drawing.Size(152, 17);
        this.lytDateLastVerify.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lytDateLastVerify.TextSize = new System.Drawing.Size(0, 0);
        this.lytDateLastVerify.TextVisible = false;
        // 
        // lytDateLastVerifyCaption
        // 
        this.lytDateLastVerifyCaption.Control = this.lblDateLastVerifyCaption;
        this.lytDateLastVerifyCaption.Location = new System.Drawing.Point(280, 0);
        this.lytDateLastVerifyCaption.MinSize = new System.Drawing.Size(112, 17);
        this.lytDateLastVerifyCaption.Name = ResourceStrings.GetString(-136608930);
        this.lytDateLastVerifyCaption.Size = new System.Drawing.Size(190, 17);
        this.lytDateLastVerifyCaption.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lytDateLastVerifyCaption.TextSize = new System.Drawing.Size(0, 0);
        this.lytDateLastVerifyCaption.TextVisible = false;
        // 
        // emptySpaceIndent
        // 
        this.emptySpaceIndent.AllowHotTrack = false;
        this.emptySpaceIndent.Location = new System.Drawing.Point(0, 17);
        this.emptySpaceIndent.Name = ResourceStrings.GetString(-136588290);
        this.emptySpaceIndent.Size = new System.Drawing.Size(10, 26);
        this.emptySpaceIndent.TextSize = new System.Drawing.Size(0, 0);
        // 
        // emptySpaceSeparator
        // 
        this.emptySpaceSeparator.AllowHotTrack = false;
        this.emptySpaceSeparator.Location = new System.Drawing.Point(0, 43);
        this.emptySpaceSeparator.MaxSize = new System.Drawing.Size(868, 20);
        this.emptySpaceSeparator.MinSize = new System.Drawing.Size(868, 20);
        this.emptySpaceSeparator.Name = ResourceStrings.GetString(-136584534);
        this.emptySpaceSeparator.Size = new System.Drawing.Size(988, 20);
        this.emptySpaceSeparator.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceSeparator.TextSize = new System.Drawing.Size(0, 0);
        // 
        // lytStartDate
        // 
        this.lytStartDate.Control = this.lblStartDate;
        this.lytStartDate.Location = new System.Drawing.Point(482, 17);
        this.lytStartDate.MinSize = new System.Drawing.Size(160, 17);
        this.lytStartDate.Name = ResourceStrings.GetString(-136584516);
        this.lytStartDate.Size = new System.Drawing.Size(160, 26);
        this.lytStartDate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lytStartDate.TextSize = new System.Drawing.Size(0, 0);
        this.lytStartDate.TextVisible = false;
        this.lytStartDate.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // lytExpirationCaption
        // 
        this.lytExpirationCaption.Control = this.lblExpirationCaption;
        this.lytExpirationCaption.Location = new System.Drawing.Point(10, 17);
        this.lytExpirationCaption.Name = ResourceStrings.GetString(-136588352);
        this.lytExpirationCaption.Size = new System.Drawing.Size(181, 26);
        this.lytExpirationCaption.TextSize = new System.Drawing.Size(0, 0);
        this.lytExpirationCaption.TextVisible = false;
        this.lytExpirationCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // lytStartCaption
        // 
        this.lytStartCaption.Control = this.lblStartCaption;
        this.lytStartCaption.Location = new System.Drawing.Point(357, 17);
        this.lytStartCaption.Name = ResourceStrings.GetString(-136584571);
        this.lytStartCaption.Size = new System.Drawing.Size(125, 26);
        this.lytStartCaption.TextSize = new System.Drawing.Size(0, 0);
        this.lytStartCaption.TextVisible = false;
        this.lytStartCaption.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // lytExpirationDate
        // 
        this.lytExpirationDate.Control = this.lblExpirationDate;
        this.lytExpirationDate.Location = new System.Drawing.Point(191, 17);
        this.lytExpirationDate.Name = ResourceStrings.GetString(-136588399);
        this.lytExpirationDate.Size = new System.Drawing.Size(166, 26);
        this.lytExpirationDate.TextSize = new System.Drawing.Size(0, 0);
        this.lytExpirationDate.TextVisible = false;
        this.lytExpirationDate.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        // 
        // emptySpaceRightBottom
        // 
        this.emptySpaceRightBottom.AllowHotTrack = false;
        this.emptySpaceRightBottom.Location = new System.Drawing.Point(957, 17);
        this.emptySpaceRightBottom.MaxSize = new System.Drawing.Size(30, 17);
        this.emptySpaceRightBottom.MinSize = new System.Drawing.Size(30, 17);
        this.emptySpaceRightBottom.Name = ResourceStrings.GetString(-136584478);
        this.emptySpaceRightBottom.Size = new System.Drawing.Size(31, 26);
        this.emptySpaceRightBottom.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceRightBottom.TextSize = new System.Drawing.Size(0, 0);
        // 
        // lytTitle
        // 
        this.lytTitle.Control = this.lblTitle;
        this.lytTitle.Location = new System.Drawing.Point(642, 17);
        this.lytTitle.MinSize = new System.Drawing.Size(289, 17);
        this.lytTitle.Name = ResourceStrings.GetString(-136589232);
        this.lytTitle.Size = new System.Drawing.Size(289, 26);
        this.lytTitle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.lytTitle.TextSize = new System.Drawing.Size(0, 0);
        this.lytTitle.TextVisible = false;
        // 
        // lytShowDetail
        // 
        this.lytShowDetail.Control = this.btnShowDetail;
        this.lytShowDetail.Location = new System.Drawing.Point(931, 17);
        this.lytShowDetail.Name = ResourceStrings.GetString(-136600237);
        this.lytShowDetail.Size = new System.Drawing.Size(26, 26);
        this.lytShowDetail.TextSize = new System.Drawing.Size(0, 0);
        this.lytShowDetail.TextVisible = false;
        // 
        // repositoryItemCheckedComboBoxEstatus
        // 
        this.repositoryItemCheckedComboBoxEstatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.repositoryItemCheckedComboBoxEstatus.Name = ResourceStrings.GetString(-136602156);
        // 
        // simpleSeparator
        // 
        this.simpleSeparator.AllowHotTrack = false;
        this.simpleSeparator.Location = new System.Drawing.Point(0, 46);
        this.simpleSeparator.Name = ResourceStrings.GetString(-136602362);
        this.simpleSeparator.Size = new System.Drawing.Size(865, 2);
        // 
        // barBtnAlertProveedores
        // 
        this.barBtnAlertProveedores.Caption = ResourceStrings.GetString(-136600398);
        this.barBtnAlertProveedores.Id = 28;
        this.barBtnAlertProveedores.ImageOptions.LargeImageIndex = 23;
        this.barBtnAlertProveedores.Name = ResourceStrings.GetString(-136600422);
        this.barBtnAlertProveedores.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        // 
        // imageCollectionRibbon
        // 
        this.imageCollectionRibbon.ImageSize = new System.Drawing.Size(32, 32);
        this.imageCollectionRibbon.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(ResourceStrings.GetString(-136600325))));
        this.imageCollectionRibbon.Images.SetKeyName(0, ResourceStrings.GetString(-136600354));
        this.imageCollectionRibbon.Images.SetKeyName(1, ResourceStrings.GetString(-136605718));
        this.imageCollectionRibbon.Images.SetKeyName(2, ResourceStrings.GetString(-136600532));
        this.imageCollectionRibbon.Images.SetKeyName(3, ResourceStrings.GetString(-136600567));
        this.imageCollectionRibbon.Images.SetKeyName(4, ResourceStrings.GetString(-136606429));
        this.imageCollectionRibbon.Images.SetKeyName(5, ResourceStrings.GetString(-136587542));
        this.imageCollectionRibbon.Images.SetKeyName(6, ResourceStrings.GetString(-136604078));
        this.imageCollectionRibbon.Images.SetKeyName(7, ResourceStrings.GetString(-136600555));
        this.imageCollectionRibbon.Images.SetKeyName(8, ResourceStrings.GetString(-136600451));
        this.imageCollectionRibbon.Images.SetKeyName(9, ResourceStrings.GetString(-136600488));
        this.imageCollectionRibbon.Images.SetKeyName(10, ResourceStrings.GetString(-136603500));
        this.imageCollectionRibbon.Images.SetKeyName(11, ResourceStrings.GetString(-136599641));
        // 
        // VerificationMainForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(981, 599);
        this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.GetString(-136599665))));
        this.Name = ResourceStrings.GetString(-136599571);
        this.Text = string.Empty;
        this.Load += new System.EventHandler(this.VerificationMainForm_Load);
        this.Shown += new System.EventHandler(this.VerificationMainForm_Shown);
        ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
        this.ClientPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCollectionLarge)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).EndInit();
        this.layoutControlMain.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.xtabConsultasAutomaticas)).EndInit();
        this.xtabConsultasAutomaticas.ResumeLayout(false);
        this.tpgEnMonitoreo.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dgvEnMonitoreo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwEnMonitoreo)).EndInit();
        this.tpgValidas.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dgvValidas)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwValidas)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEdit)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
        this.tpgIncompletas.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dgvIncompletas)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwIncompletas)).EndInit();
        this.tpgSinConexion.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.dgvSinConexion)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.grdVwSinConexion)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupRoot)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytTabControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytMotivo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRightTop)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytEspecifVerify)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytDateLastVerify)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytDateLastVerifyCaption)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceIndent)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceSeparator)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytStartDate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytExpirationCaption)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytStartCaption)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytExpirationDate)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRightBottom)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytTitle)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lytShowDetail)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckedComboBoxEstatus)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.simpleSeparator)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.imageCollectionRibbon)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
