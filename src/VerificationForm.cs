/*
 * A DevExpress ribbon form that runs a verification process through a CLS_VerificationLNBL object
 * and shows its results in four tabbed grids: not found, verified, pending payment and pending
 * SAT. The caller supplies the run settings through the Get and Set pairs before showing the form.
 * Load builds the status submenus, the row selectors, the splash and the verification object,
 * subscribes DoTask_Callback, and then loads default values. A verify click goes through
 * StartProcess, which configures the object and starts it. The object reports each step through
 * DoTask_Callback, which rebinds the result tables, formats the grids, fills the labels and
 * re-enables buttons. The ribbon handlers read the active tab to decide which grid, table and
 * selector to act on, and bEnableEvents keeps a second run or send from starting while one is in
 * progress.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.WinForms.eBOOK;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.Forms.Generic;

/// <summary>
/// Token Blacklist Network - Verification Form - Root.
/// </summary>
public sealed partial class VerificationForm : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
{
    #region Instance Fields

    /// <summary>
    /// Panel with the progress bar.
    /// </summary>
    private CTRL_LoadingSplash _fixedLoadingSplash;

    /// <summary>
    /// Client Logic of the Token Blacklist Network.
    /// </summary>
    private CLS_VerificationLNBL _verificationBLL;

    /// <summary>
    /// Row selectors for the four grids. They are created in Load and stay null until then; the
    /// handlers that test for null guard against use before Load.
    /// </summary>
    private GridCheckBoxRowSelector gvVerified;
    private GridCheckBoxRowSelector gvPendingsPayment;
    private GridCheckBoxRowSelector gvPendingsSat;
    private GridCheckBoxRowSelector gvNotFound;
    /// <summary>
    /// The _selected fields are assigned only by CambiarEstatusGeneral, each after a confirmed
    /// change on its own tab. Each keeps a reference to the selector used for the last such change
    /// on that tab, and stays null until then.
    /// </summary>
    private GridCheckBoxRowSelector _selectedVerified;
    private GridCheckBoxRowSelector _selectedPendingPayment;
    private GridCheckBoxRowSelector _selectedPendingSat;
    private GridCheckBoxRowSelector _selectedNotFound;

    /// <summary>
    /// True from StartProcess until a finish, information or error step clears it. While it is
    /// false, callback steps leave the ribbon buttons as they are.
    /// </summary>
    private bool _bStartProcess;
    /// <summary>
    /// History id reported by the callback. Zero means none, and BtnSendRequest then uses the last
    /// stored history.
    /// </summary>
    private int _selectedHistoryId;
    /// <summary>
    /// Lets the tab-change handler enable the acknowledgement button again. It becomes true once a
    /// run started here reaches the callback.
    /// </summary>
    private bool _acuseAllowed;

    /// <summary>
    /// Run settings supplied through the Get and Set pairs below. Load and StartProcess read them,
    /// so they must be set before the form is shown.
    /// </summary>
    private CLS_Enums_Info.ArticleType _articleType;
    private bool _showAllOrigins;
    /// <summary>
    /// Replaced by RecepcionPagos each time the user confirms the origin dialog in StartProcess. A
    /// value given earlier through SetOriginType therefore lasts only until the next confirmed run.
    /// </summary>
    private CLS_Enums_Info.OriginType _originType;
    /// <summary>
    /// Chooses between two title texts in the request, balance and SAT label steps. It is also
    /// passed to LoadDefaultValues in Load and copied to VerifyType on every run.
    /// </summary>
    private CLS_Enums_Info.VerificationType _verificationType;
    /// <summary>
    /// StartProcess always sets this to General before reading it back, so a run from this form
    /// never uses the value the caller gave.
    /// </summary>
    private CLS_Enums_Info.GeneralOrIndividual _generalOrIndividual;
    /// <summary>
    /// Copied to the verification object's AutoSend at every StartProcess.
    /// </summary>
    private bool _autoSend;
    /// <summary>
    /// Copied to the verification object's SaveInvoice at every StartProcess.
    /// </summary>
    private CLS_Enums_Info.SaveInvoiceTotals _saveInvoiceTotals;
    /// <summary>
    /// Copied to the verification object's InvoiceMod at every StartProcess.
    /// </summary>
    private CLS_Enums_Info.InvoicesModule _invoicesModule;
    /// <summary>
    /// Read only in Load, where it becomes the initial OriginVer of the verification object built
    /// there.
    /// </summary>
    private CLS_Enums_Info.OriginVerification _originVerification;

    /// <summary>
    /// Indica si los totales se consultan desde Atributos de Visualizacion.
    /// </summary>
    private bool _totalAv;

    /// <summary>
    /// Container for the designer components that have no parent control, such as the two image
    /// collections. Dispose releases it.
    /// </summary>
    private IContainer components;
    private BarButtonItem beLNSave;
    private BarButtonItem beLNVerificar;
    private RibbonPage rpVerification;
    private RibbonPageGroup rpgVerification;
    private BarButtonItem BeLNXLSXEstatus;
    private BarButtonItem beLNQuery;
    /// <summary>
    /// Enabled again by the finish, information and error steps of a run that began in
    /// StartProcess.
    /// </summary>
    private BarButtonItem btnSendRequest;
    private BarButtonItem barValForE;
    /// <summary>
    /// Holds the status items that Load wires to ChangeEstatus. A callback step can replace this
    /// reference with another sub item, and the tab handler then enables or disables that one.
    /// </summary>
    private BarSubItem barSubItem1;
    private RibbonPageGroup rpgSatellite;
    private ImageCollection imageCollectionLarge;
    private RibbonPageGroup rpgExport;
    private LayoutControl layoutControl;
    private LayoutControlGroup layoutRoot;
    /// <summary>
    /// Its SelectedTabPage is compared with the four tab pages to decide which grid, table and
    /// selector each ribbon handler uses.
    /// </summary>
    private XtraTabControl xtcArticle69B;
    private XtraTabPage tpNotFound;
    private LayoutControlItem lciTabs;
    private LabelControl lblRequestTitle;
    private EmptySpaceItem esiTopLeft;
    private LayoutControlItem lciRequestTitle;
    private EmptySpaceItem esiTopRight;
    private SimpleSeparator simpleSeparator;
    private RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit2;
    private LabelControl lblRequestValue;
    private LayoutControlItem lciRequestValue;
    private LabelControl lblTotalsTitle;
    private LabelControl lblTotalsValue;
    private LayoutControlItem lciTotalsValue;
    private LayoutControlItem lciTotalsTitle;
    private BarButtonItem btnRunProcess;
    private BarButtonItem BYSSatTotal;
    /// <summary>
    /// Starts disabled in the designer. It becomes usable through the callback steps or the tab
    /// handler once _acuseAllowed is set.
    /// </summary>
    private BarButtonItem beLNAcuseVerificados;
    private RibbonPageGroup rpgDetail;
    private XtraTabPage tpPendingPayment;
    private XtraTabPage tpPendingSat;
    private EmptySpaceItem esiMiddleLeft;
    private EmptySpaceItem esiSpacer;
    private LabelControl lblBalanceValue;
    private LayoutControlItem lciBalanceValue;
    private LabelControl lblSatTitle;
    private LayoutControlItem lciSatTitle;
    private LabelControl lblSatValue;
    private LabelControl lblBalanceTitle;
    private LayoutControlItem lciBalanceTitle;
    private LayoutControlItem lciSatValue;
    private EmptySpaceItem esiMiddleRight;
    /// <summary>
    /// Disabled in Load for Articulo69B, where only the verified tab remains visible.
    /// </summary>
    private BarButtonItem btnOpenFilter;
    private BarButtonItem btnSatInform;
    private XtraTabPage tpVerified;
    private RibbonPageGroup rpgStatus;
    /// <summary>
    /// Each gc grid control is bound to one result table. Its cv view is searched by column field
    /// name whenever a callback step formats it.
    /// </summary>
    private GridControl gcNotFound;
    private GridView cvNotFound;
    private GridControl gcVerified;
    private GridView cvVerified;
    private RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit1;
    private RepositoryItemCheckEdit repositoryItemCheckEdit1;
    private RepositoryItemCheckEdit repositoryItemCheckEdit2;
    private GridControl gcPendingsPayment;
    private GridView cvPendingsPayment;
    private GridControl gcPendingsSat;
    private GridView cvPendingsSat;
    private ImageCollection imageCollectionRibbon;
    /// <summary>
    /// Holds the status items that Load wires to CambiarEstatusGeneral. Load hides it for
    /// Articulo69B.
    /// </summary>
    private BarSubItem barCambiarEstatus;

    /// <summary>
    /// Reused for every status menu item built in Load, so it holds the last one created.
    /// </summary>
    private BarButtonItem consultoEstatus = new BarButtonItem();
    /// <summary>
    /// These start as empty tables so that Clear, Columns.Contains and Select work before any
    /// result arrives. Callback steps replace them with the tables they report.
    /// </summary>
    private DataTable dtVerificados = new DataTable();
    private DataTable dtPendientes = new DataTable();
    /// <summary>
    /// Replaced in Load by the status list. ChangeEstatus and CambiarEstatusGeneral search it by
    /// caption to turn a clicked menu item back into a status text.
    /// </summary>
    private DataTable dtEstatusInvestigacion = new DataTable();
    /// <summary>
    /// Bound to the pending-payment grid. It is passed to the acknowledgement and to the status
    /// change for that tab, and it is rebound by the pending-payment step.
    /// </summary>
    private DataTable dtPendientesCuenta = new DataTable();
    private DataTable dtPendientesSat = new DataTable();
    /// <summary>
    /// Bound to the not-found grid. UpdateRowsStatus reads it, and StartProcess does not clear it.
    /// </summary>
    private DataTable dtNoEncontrados = new DataTable();

    #endregion Instance Fields

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="VerificationForm" /> class.
    /// </summary>
    public VerificationForm()
    {
        // Builds the controls and wires the click, tab-change and Load handlers. No run setting is
        // read here, so the setters may be called any time after construction and before the form
        // is shown.
        InitializeComponent();
    }

    #endregion Constructor

    #region Métodos Públicos

    /// <summary>
    /// Gets the type of the artículo.
    /// </summary>
    public CLS_Enums_Info.ArticleType GetArticleType()
    {
        return _articleType;
    }

    /// <summary>
    /// Sets the type of the artículo.
    /// </summary>
    public void SetArticleType(CLS_Enums_Info.ArticleType value)
    {
        // Read in Load to hide tabs and pick the LoadDefaultValues variant. It is also read in
        // StartProcess, the send, the acknowledgement and the status changes, so changing it after
        // Load mixes two article types in one session.
        _articleType = value;
    }

    /// <summary>
    /// Gets whether all the origins are shown.
    /// </summary>
    public bool GetShowAllOrigins()
    {
        return _showAllOrigins;
    }

    /// <summary>
    /// Sets whether all the origins are shown.
    /// </summary>
    public void SetShowAllOrigins(bool value)
    {
        _showAllOrigins = value;
    }

    /// <summary>
    /// Gets the type origen.
    /// </summary>
    public CLS_Enums_Info.OriginType GetOriginType()
    {
        return _originType;
    }

    /// <summary>
    /// Sets the type origen.
    /// </summary>
    public void SetOriginType(CLS_Enums_Info.OriginType value)
    {
        _originType = value;
    }

    /// <summary>
    /// Gets the type of the verificacion.
    /// </summary>
    public CLS_Enums_Info.VerificationType GetVerificationType()
    {
        return _verificationType;
    }

    /// <summary>
    /// Sets the type of the verificacion.
    /// </summary>
    public void SetVerificationType(CLS_Enums_Info.VerificationType value)
    {
        _verificationType = value;
    }

    /// <summary>
    /// Gets the type of the estilo.
    /// </summary>
    public CLS_Enums_Info.GeneralOrIndividual GetGeneralOrIndividual()
    {
        return _generalOrIndividual;
    }

    /// <summary>
    /// Sets the type of the estilo.
    /// </summary>
    public void SetGeneralOrIndividual(CLS_Enums_Info.GeneralOrIndividual value)
    {
        _generalOrIndividual = value;
    }

    /// <summary>
    /// Gets the autoenvio.
    /// </summary>
    public bool GetAutoSend()
    {
        return _autoSend;
    }

    /// <summary>
    /// Sets the autoenvio.
    /// </summary>
    public void SetAutoSend(bool value)
    {
        _autoSend = value;
    }

    /// <summary>
    /// Gets the type guarda totales comprobante.
    /// </summary>
    public CLS_Enums_Info.SaveInvoiceTotals GetSaveInvoiceTotals()
    {
        return _saveInvoiceTotals;
    }

    /// <summary>
    /// Sets the type guarda totales comprobante.
    /// </summary>
    public void SetSaveInvoiceTotals(CLS_Enums_Info.SaveInvoiceTotals value)
    {
        _saveInvoiceTotals = value;
    }

    /// <summary>
    /// Gets the type of the module call
    /// </summary>
    public CLS_Enums_Info.InvoicesModule GetInvoicesModule()
    {
        return _invoicesModule;
    }

    /// <summary>
    /// Sets the type of the modulo call.
    /// </summary>
    public void SetInvoicesModule(CLS_Enums_Info.InvoicesModule value)
    {
        _invoicesModule = value;
    }

    /// <summary>
    /// Gets the type of the origen verification.
    /// </summary>
    public CLS_Enums_Info.OriginVerification GetOriginVerification()
    {
        return _originVerification;
    }

    /// <summary>
    /// Sets the type origen verificacion.
    /// </summary>
    public void SetOriginVerification(CLS_Enums_Info.OriginVerification value)
    {
        _originVerification = value;
    }

    /// <summary>
    /// Gets the tot av.
    /// </summary>
    public bool GetTotalAv()
    {
        return _totalAv;
    }

    /// <summary>
    /// Sets the tot av.
    /// </summary>
    public void SetTotalAv(bool value)
    {
        _totalAv = value;
    }

    #endregion Métodos Públicos

    #region Events

    /// <summary>
    /// Loads the with form process info.
    /// </summary>
    private CLS_LorvavexProcess_Info LoadWithFormLorvavexProcessInfo()
    {
        // Describes a run made from this form: not automatic and without server0. This matches the
        // SetIsAuto, SetWithForm and SetWithServer0 calls made before each run and export.
        return new CLS_LorvavexProcess_Info
        {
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

    #region Inicio - Finalización

    /// <summary>
    /// Starts the verification process.
    /// </summary>
    private void StartProcess()
    {
        // The catch rethrows unchanged. Nothing set earlier in this method, such as bEnableEvents
        // or _bStartProcess, is restored on the way out.
        try
        {
            // bEnableEvents works as a busy gate: while it is false, another click on this button
            // or on the send button does nothing. It is cleared here and set back by the callback
            // step that hides the splash, or below when the user cancels the origin choice.
            if (bEnableEvents)
            {
                bEnableEvents = false;

                // Runs from this form are always general; the value is read back below into
                // StyleType.
                SetGeneralOrIndividual(CLS_Enums_Info.GeneralOrIndividual.General);

                // A cancelled origin dialog must reopen the gate here; otherwise every later click
                // would be ignored.
                if (!RecepcionPagos())
                {
                    bEnableEvents = true;
                    return;
                }
                // Marks the run as started from this form, so the callback steps toggle the ribbon
                // buttons. It must be set before Start, because steps are reported through the
                // callback.
                _bStartProcess = true;

                // Only the verified and pending grids are emptied here. The not-found grid and its
                // table keep the earlier results until the callback delivers a new table.
                gcVerified.DataSource = null;
                gcPendingsPayment.DataSource = null;
                gcPendingsSat.DataSource = null;

                // Enabled again by the finish, information or error steps while _bStartProcess is
                // true.
                beLNVerificar.Enabled = false;

                // The current table objects are emptied in place. A handler that reads them before
                // the next result step, such as the acknowledgement or a status change, finds no
                // rows.
                dtVerificados.Clear();
                dtPendientes.Clear();
                dtPendientesCuenta.Clear();
                dtPendientesSat.Clear();

                // The settings are read through the getters after RecepcionPagos, so origenType
                // already holds the origin just chosen in the dialog.
                var tipoArticulo = GetArticleType();
                var origenType = GetOriginType();
                var verificacionType = GetVerificationType();
                var estiloType = GetGeneralOrIndividual();

                // The flags and settings must be on the verification object before Start or
                // StartTotalAV reads them.
                _verificationBLL.SetIsAuto(false);
                _verificationBLL.SetWithForm(true);
                _verificationBLL.SetWithServer0(false);
                _verificationBLL.VerifyType = verificacionType;
                _verificationBLL.ArtType = tipoArticulo;
                _verificationBLL.OriginType = origenType;
                _verificationBLL.StyleType = estiloType;
                // AutoSend follows the form setting on each run. BtnSendRequest changes it only
                // for the length of its own send.
                _verificationBLL.AutoSend = GetAutoSend();
                _verificationBLL.InvoiceMod = GetInvoicesModule();
                _verificationBLL.SaveInvoice = GetSaveInvoiceTotals();
                // This overrides, on every run, the OriginVer given when the verification object
                // was built in Load.
                _verificationBLL.OriginVer = CLS_Enums_Info.OriginVerification.SAT;

                // The same _totalAv flag picks the matching LoadDefaultValues variant in Load.
                if (!GetTotalAv())
                {
                    // Start does not return the results. They arrive as steps through
                    // DoTask_Callback, which Load subscribed.
                    _verificationBLL.Start();
                }
                else
                {
                    _verificationBLL.StartTotalAV();
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Asks the user for the origin type to query.
    /// </summary>
    /// <returns><c>true</c> if an origin was chosen; otherwise, <c>false</c>.</returns>
    private bool RecepcionPagos()
    {
        // A new selector dialog is built for every run, so no earlier choice is remembered. Its
        // title, instructions and label come from resource strings.
        var consultartodosltos = new xFrmSimpleComboSelector();
        consultartodosltos.Text = ResourceStrings.acb(-136606161);
        consultartodosltos.InstructionsLabelControl.Text = ResourceStrings.acb(-136606145);
        consultartodosltos.LabelControl.Text = ResourceStrings.acb(-136606102);
        consultartodosltos.StartPosition = FormStartPosition.CenterScreen;

        // Items are the enum names in declaration order, and the chosen index is cast straight
        // back to OriginType. This relies on the enum values running 0, 1, 2 in that same order.
        // For example, picking the third name sets the OriginType whose value is 2.
        foreach (string strName in Enum.GetNames(typeof(CLS_Enums_Info.OriginType)))
        {
            // Adding the names, not the values, means the combo shows the enum identifiers as they
            // are declared.
            consultartodosltos.ComboBoxEdit.Properties.Items.Add(strName);
        }

        // Preselects the first origin, so pressing OK without touching the combo picks the value
        // 0.
        consultartodosltos.ComboBoxEdit.SelectedIndex = 0;
        // Any result other than OK returns false and leaves the current origin type unchanged.
        if (consultartodosltos.ShowDialog() == DialogResult.OK && consultartodosltos.ComboBoxEdit.SelectedIndex >= 0)
        {
            // The SelectedIndex >= 0 test in the condition keeps a cleared combo, with index -1,
            // from being cast to an origin.
            SetOriginType((CLS_Enums_Info.OriginType)consultartodosltos.ComboBoxEdit.SelectedIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sets the repository grid check box.
    /// </summary>
    private void SetRepositoryGridCheckBox()
    {
        // Declared outside the loop and assigned only when the column matches, so a result without
        // that column leaves the grid's editors untouched.
        RepositoryItemCheckEdit repositoryItemCheckEdit;

        // Gives one column a check editor with two images. The column is looked up only after
        // confirming it exists, because a result may arrive without it.
        foreach (GridColumn col in cvVerified.Columns)
        {
            if (col.FieldName == ResourceStrings.acb(-136606108))
            {
                // A new check editor is added to the grid's repository every time this runs. Each
                // verified step therefore adds another repository item rather than reusing an
                // earlier one.
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcVerified.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmi();
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bml();
                repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                GridColumn col1 = cvVerified.Columns[ResourceStrings.acb(-136606108)];
                col1.ColumnEdit = repositoryItemCheckEdit;
                // The caption is extended by appending the same resource text used as the field
                // name, not replaced by it.
                col1.Caption = col1.Caption + ResourceStrings.acb(-136606108);
            }
        }
    }

    /// <summary>
    /// Sets the repository grid check box2.
    /// </summary>
    private void SetRepositoryGridCheckBox2()
    {
        // Same as SetRepositoryGridCheckBox, for the pending-payment grid.
        RepositoryItemCheckEdit repositoryItemCheckEdit;

        // Runs after the pending-payment step binds its table, so the columns searched here come
        // from that table.
        foreach (GridColumn col in cvPendingsPayment.Columns)
        {
            if (col.FieldName == ResourceStrings.acb(-136606108))
            {
                // As in the verified grid, every call adds another editor to this grid's
                // repository.
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcPendingsPayment.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmi();
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bml();
                repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                GridColumn col2 = cvPendingsPayment.Columns[ResourceStrings.acb(-136606108)];
                col2.ColumnEdit = repositoryItemCheckEdit;
                col2.Caption = col2.Caption + ResourceStrings.acb(-136606108);
            }
        }
    }

    /// <summary>
    /// Sets the repository grid check box3.
    /// </summary>
    private void SetRepositoryGridCheckBox3()
    {
        // Same as SetRepositoryGridCheckBox, for the pending-SAT grid.
        RepositoryItemCheckEdit repositoryItemCheckEdit;

        // Runs after the pending-SAT step binds its table, so the columns searched here come from
        // that table.
        foreach (GridColumn col in cvPendingsSat.Columns)
        {
            if (col.FieldName == ResourceStrings.acb(-136606108))
            {
                // As in the other grids, every call adds another editor to this grid's repository.
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcPendingsSat.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmi();
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bml();
                repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                GridColumn col3 = cvPendingsSat.Columns[ResourceStrings.acb(-136606108)];
                col3.ColumnEdit = repositoryItemCheckEdit;
                col3.Caption = col3.Caption + ResourceStrings.acb(-136606108);
            }
        }
    }

    /// <summary>
    /// Method to get the Last id of the Historial
    /// </summary>
    private int GetLastHistorial(CLS_Enums_Info.GeneralOrIndividual gralOrInd)
    {
        // Zero is returned when no history exists for this article type and style. Callers treat
        // zero as nothing to send.
        CLS_HistorialVerificacionArticulo69Info historial = new CLS_HistorialVerificacionArticulo69Info();
        // The business call returns the last history for the form's article type and the given
        // style. The empty object built on the line above is replaced at once.
        historial = new CLS_HistorialVerificacionArticulo69BAL().GetLastHistorial(GetArticleType(), gralOrInd);

        if (historial != null)
        {
            // Any history id is returned as it is, so a stored id of zero would also read as no
            // history to the callers.
            return historial.Id;
        }
        return 0;
    }

    /// <summary>
    /// Sets the red green indicator.
    /// </summary>
    private void SetRedGreenIndicator()
    {
        // Three status columns share the same pair of check images, each set only if that column
        // is present. Any exception is swallowed, leaving the editors as they were.
        try
        {
            // All three matching columns get their own editor instance, each added under the same
            // repository key and given the same image pair.
            RepositoryItemCheckEdit repositoryItemCheckEdit;

            foreach (GridColumn col in cvNotFound.Columns)
            {
                // The three tests are independent ifs, so each column is checked against all three
                // field names.
                if (col.FieldName == ResourceStrings.acb(-136586715))
                {
                    repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcNotFound.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                    repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmq();
                    repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bmr();
                    repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                    cvNotFound.Columns[ResourceStrings.acb(-136586715)].ColumnEdit = repositoryItemCheckEdit;
                }
                if (col.FieldName == ResourceStrings.acb(-136586749))
                {
                    repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcNotFound.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                    repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmq();
                    repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bmr();
                    repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                    cvNotFound.Columns[ResourceStrings.acb(-136586749)].ColumnEdit = repositoryItemCheckEdit;
                }
                if (col.FieldName == ResourceStrings.acb(-136586727))
                {
                    repositoryItemCheckEdit = (RepositoryItemCheckEdit)gcNotFound.RepositoryItems.Add(ResourceStrings.acb(-136586701));
                    repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.bmq();
                    repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bmr();
                    repositoryItemCheckEdit.CheckStyle = CheckStyles.Style16;
                    cvNotFound.Columns[ResourceStrings.acb(-136586727)].ColumnEdit = repositoryItemCheckEdit;
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Applies the status to the rows that share the ids selected in the not found tab.
    /// </summary>
    /// <param name="statusText">The status text.</param>
    private void UpdateRowsStatus(string statusText)
    {
        // Per-call state: the handlers bound below belong to this instance, which carries the
        // status text passed in.
        RowFilterState state = new RowFilterState();
        // FilterText is set before any handler is bound, because the Set methods bound below are
        // instance methods of this state object.
        state.FilterText = statusText;

        try
        {
            // Column presence is checked once per call, not per row. A table that lacks either
            // column skips that update.
            bool verifiedHasFirst = dtVerificados.Columns.Contains(ResourceStrings.acb(-136602446).ToUpper());
            // Both field names are upper-cased before the lookup. DataColumnCollection.Contains
            // ignores case, so a table whose column names differ only in case still passes.
            bool verifiedHasSecond = dtVerificados.Columns.Contains(ResourceStrings.acb(-136602480).ToUpper());
            bool pendingHasFirst = dtPendientesCuenta.Columns.Contains(ResourceStrings.acb(-136602446).ToUpper());
            bool pendingHasSecond = dtPendientesCuenta.Columns.Contains(ResourceStrings.acb(-136602480).ToUpper());
            bool notFoundHasFirst = dtNoEncontrados.Columns.Contains(ResourceStrings.acb(-136602446).ToUpper());
            bool satHasFirst = dtPendientesSat.Columns.Contains(ResourceStrings.acb(-136602446).ToUpper());
            bool satHasSecond = dtPendientesSat.Columns.Contains(ResourceStrings.acb(-136602480).ToUpper());

            // Acts only while the not-found tab is active. On any other tab the call changes
            // nothing, the grid refresh included.
            if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                // With zero selected rows the loop body never runs, but the four grids below are
                // still refreshed.
                for (int i = 0; i < gvNotFound.SelectedCount; i++)
                {
                    // Each selected not-found row supplies an id, and rows with that id are
                    // updated in all four tables. One selected row can therefore change several
                    // rows across the tabs.
                    string id = (gvNotFound.GetSelectedRow(i) as DataRowView).Row[ResourceStrings.acb(-136586349)].ToString();
                    // The filter is the id placed between two fixed strings, forming a
                    // DataTable.Select expression. Select throws on an expression it cannot parse,
                    // and the catch below wraps that error.
                    string filter = ResourceStrings.acb(-136602378) + id + ResourceStrings.acb(-136585258);

                    if (verifiedHasFirst)
                    {
                        // Each handler is created on first use and reused for the remaining
                        // selected rows. The state handlers live for this call, while the
                        // DelegateCache handlers are static and shared by every call and form
                        // instance.
                        dtVerificados.Select(filter).ToList().ForEach(state.VerifiedRowHandler ?? (state.VerifiedRowHandler = state.SetVerifiedStatus));
                    }
                    if (verifiedHasSecond)
                    {
                        // ToList supplies List.ForEach; DataTable.Select already returns its
                        // matches as an array.
                        dtVerificados.Select(filter).ToList().ForEach(DelegateCache.VerifiedRowAction ?? (DelegateCache.VerifiedRowAction = DelegateCache.SharedInstance.MarkVerified));
                    }
                    if (pendingHasFirst)
                    {
                        dtPendientesCuenta.Select(filter).ToList().ForEach(state.PendingPaymentRowHandler ?? (state.PendingPaymentRowHandler = state.SetPendingPaymentStatus));
                    }
                    if (pendingHasSecond)
                    {
                        dtPendientesCuenta.Select(filter).ToList().ForEach(DelegateCache.PendingPaymentRowAction ?? (DelegateCache.PendingPaymentRowAction = DelegateCache.SharedInstance.MarkPendingPayment));
                    }
                    if (satHasFirst)
                    {
                        dtPendientesSat.Select(filter).ToList().ForEach(state.PendingSatRowHandler ?? (state.PendingSatRowHandler = state.SetPendingSatStatus));
                    }
                    if (satHasSecond)
                    {
                        dtPendientesSat.Select(filter).ToList().ForEach(DelegateCache.PendingSatRowAction ?? (DelegateCache.PendingSatRowAction = DelegateCache.SharedInstance.MarkPendingSat));
                    }
                    if (notFoundHasFirst)
                    {
                        // The not-found table is updated only through its per-call handler, with
                        // no static counterpart.
                        dtNoEncontrados.Select(filter).ToList().ForEach(state.NotFoundRowHandler ?? (state.NotFoundRowHandler = state.SetNotFoundStatus));
                    }
                }

                // The grids are refreshed once, after all selected rows are handled, so the change
                // appears on all four tabs together.
                gcNotFound.RefreshDataSource();
                // RefreshDataSource makes each grid show the row values changed in its bound
                // table, which is the same table object the Select calls above worked on.
                gcPendingsPayment.RefreshDataSource();
                gcVerified.RefreshDataSource();
                gcPendingsSat.RefreshDataSource();
            }
        }
        catch (Exception ex)
        {
            // Rethrown as a plain Exception whose text is a fixed prefix plus the original
            // message. The original type and stack are not kept, and DoTask_Callback shows that
            // text in a message box.
            throw new Exception(ResourceStrings.acb(-136602426) + ex.Message);
        }
    }

    /// <summary>
    /// Handles the Load event of the form.
    /// </summary>
    private void VerificationForm_Load(object sender, EventArgs e)
    {
        // The designer adds the tabs in the order NotFound, Verified, PendingPayment, PendingSat.
        // Hiding indexes 0, 2 and 3 therefore leaves only the Verified tab for Articulo69B.
        // Reordering the tabs in InitializeComponent changes which tab survives.
        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
        {
            // TabPages indexes follow the AddRange order in InitializeComponent: 0 not found, 1
            // verified, 2 pending payment, 3 pending SAT.
            xtcArticle69B.TabPages[0].PageVisible = false;
            xtcArticle69B.TabPages[2].PageVisible = false;
            xtcArticle69B.TabPages[3].PageVisible = false;
            lblSatTitle.Visible = false;
            // The filter button is disabled because its handler only works on the two pending
            // tabs, which are hidden here.
            btnOpenFilter.Enabled = false;

            // Hiding the layout items, not just the labels, also removes the space they take in
            // the layout.
            lciSatTitle.Visibility = LayoutVisibility.Never;
            lciSatValue.Visibility = LayoutVisibility.Never;
            lciBalanceTitle.Visibility = LayoutVisibility.Never;
            lciBalanceValue.Visibility = LayoutVisibility.Never;
            esiSpacer.Visibility = LayoutVisibility.Never;
            barCambiarEstatus.Visibility = BarItemVisibility.Never;
        }

        // A missing configuration, or an empty CSV or XML download directory, opens the
        // configuration form modally before the form continues. The configuration is not read
        // again afterwards.
        var generalConfigInfo = new CLS_ConfiguracionLNInfo();
        var generalConfigBll = new CLS_ConfiguracionLNBAL();
        // The business object returns null when no general configuration is stored, and the branch
        // below treats that case first.
        generalConfigInfo = generalConfigBll.GetGeneralConfigInfo();

        var xFrmInicialConfig = new ConfigurationForm();

        if (generalConfigInfo == null)
        {
            // Load waits for the configuration dialog to close and then carries on whatever the
            // user did there.
            xFrmInicialConfig.ShowDialog();
        }
        else if (string.IsNullOrEmpty(generalConfigInfo.DirDescargaCSV) || string.IsNullOrEmpty(generalConfigInfo.DirDescargaXML))
        {
            xFrmInicialConfig.ShowDialog();
        }

        // The status list is loaded once per form. Statuses added later appear only in a newly
        // opened form.
        CLS_EstatusInvestigacionBAL estatusInvestigacionBll = new CLS_EstatusInvestigacionBAL();
        // Each status row yields two menu items with the same caption and id, one handled by
        // ChangeEstatus and one by CambiarEstatusGeneral. Both handlers find the row again by
        // caption, so two statuses sharing a caption both resolve to the first row.
        dtEstatusInvestigacion = estatusInvestigacionBll.ListaEstatusInvestigacion();

        // An empty status list leaves both submenus without items, and nothing else changes.
        foreach (DataRow fila in dtEstatusInvestigacion.Rows)
        {
            // The item is created with the ribbon's bar manager, which registers it so it can be
            // linked into the submenu. Its caption comes from the row's name column.
            consultoEstatus = new BarButtonItem(RibbonControl.Manager, fila[ResourceStrings.acb(-136606089)].ToString());
            // Convert.ToInt32 throws on a null or non-numeric id. Nothing in Load catches that, so
            // the exception leaves the Load handler.
            consultoEstatus.Id = Convert.ToInt32(fila[ResourceStrings.acb(-136590428)]);
            consultoEstatus.ItemClick += new ItemClickEventHandler(ChangeEstatus);
            barSubItem1.AddItem(consultoEstatus);

            // A second item is created instead of reusing the first, because one BarButtonItem
            // carries a single set of handlers and is meant for its own submenu link.
            consultoEstatus = new BarButtonItem(RibbonControl.Manager, fila[ResourceStrings.acb(-136606089)].ToString());
            consultoEstatus.Id = Convert.ToInt32(fila[ResourceStrings.acb(-136590428)]);
            consultoEstatus.ItemClick += new ItemClickEventHandler(CambiarEstatusGeneral);
            barCambiarEstatus.AddItem(consultoEstatus);
        }

        // The selectors must exist before any callback arrives, because UpdateRowsStatus and the
        // ribbon handlers read them.
        gvVerified = new GridCheckBoxRowSelector(cvVerified);
        // Each selector wraps one view. The handlers call SelectedCount, GetSelectedRow and
        // ClearSelection on these selectors, not on the views.
        gvPendingsPayment = new GridCheckBoxRowSelector(cvPendingsPayment);
        gvPendingsSat = new GridCheckBoxRowSelector(cvPendingsSat);
        gvNotFound = new GridCheckBoxRowSelector(cvNotFound);

        // The status bar shows the form's Name, which InitializeComponent sets from a resource
        // string.
        FormNameBarStaticItem.Caption = Name;

        // The splash and the callback are wired before LoadDefaultValues, so any step raised while
        // loading defaults already reaches DoTask_Callback.
        _fixedLoadingSplash = new CTRL_LoadingSplash(this);
        // The process description is rebuilt on every Load. Nothing here changes it after the
        // verification object is created.
        CLS_LorvavexProcess_Info lorvavexProcessInfo = LoadWithFormLorvavexProcessInfo();
        // The second constructor argument is string.Empty. OriginVer is set in the initializer
        // from the setting as it stands at Load time.
        _verificationBLL = new CLS_VerificationLNBL(lorvavexProcessInfo, string.Empty) { OriginVer = GetOriginVerification() };
        // The subscription happens once per Load on this form's own verification object.
        // StartProcess and the send reuse that object.
        _verificationBLL.OnCallback += new CLS_VerificationLNBL.Callback(DoTask_Callback);

        if (!GetTotalAv())
        {
            if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
            {
                // The article type is passed as its int value through Convert.ToInt32. The return
                // after each call keeps the later branches from running a second load.
                _verificationBLL.LoadDefaultValues(CLS_Enums_Info.OriginType.Todos, Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69B), GetVerificationType());
                return;
            }
            _verificationBLL.LoadDefaultValues(CLS_Enums_Info.OriginType.Todos, Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69), GetVerificationType());
            return;
        }

        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
        {
            // Same choice of article type as above, for the totals-from-attributes variant.
            _verificationBLL.LoadDefaultValuesTotalAV(CLS_Enums_Info.OriginType.Todos, Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69B), GetVerificationType());
            return;
        }
        _verificationBLL.LoadDefaultValuesTotalAV(CLS_Enums_Info.OriginType.Todos, Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69), GetVerificationType());
    }

    /// <summary>
    /// Handles the ItemClick event of the beLNVerificar control.
    /// </summary>
    private void BtoQueryHistory_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The click does nothing else. StartProcess's busy gate decides whether a run actually
        // begins.
        StartProcess();
    }

    #endregion Inicio - Finalización

    #region Ribbon Buttons

    /// <summary>
    /// Handles the ItemClick event of the BeLNXLSXEstatus control.
    /// </summary>
    private void BeLNXLSXEstatus_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            // The process flags are set the same way as for a run before the export. The export
            // itself receives only the grid control.
            _verificationBLL.SetIsAuto(false);
            _verificationBLL.SetWithForm(true);
            _verificationBLL.SetWithServer0(false);

            // Exports the grid of the active tab. Errors are shown in a message box instead of
            // propagating.
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // Only the grid on the active tab is exported. A tab page that matches none of the
                // four tests exports nothing and shows no message.
                CLS_Excel.ExportAndOpenExcelFile(gcVerified);
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                CLS_Excel.ExportAndOpenExcelFile(gcPendingsPayment);
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                CLS_Excel.ExportAndOpenExcelFile(gcPendingsSat);
            }
            else if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                CLS_Excel.ExportAndOpenExcelFile(gcNotFound);
            }
        }
        catch (Exception ex)
        {
            // The message box uses the same caption key as the other error boxes in the form.
            MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Receives the steps reported by the verification process.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="backgroundResponse">The background response.</param>
    private void DoTask_Callback(object sender, CLS_BackgroundResponseInfo backgroundResponse)
    {
        // Dispatches on StepCustom compared with resource strings, and a step that matches none
        // does nothing. Every branch runs inside one try, so a failure in any step is shown in a
        // message box instead of propagating.
        try
        {
            // StepCustom is compared by ordinal string equality with each resource key in turn.
            // The else-if chain stops at the first match.
            string step = backgroundResponse.StepCustom;

            // Start step: blocks further ribbon actions and shows the splash. The button state
            // changes only for a run begun in StartProcess.
            if (step == ResourceStrings.acb(-136591023))
            {
                bEnableEvents = false;
                // The splash exists here because Load creates it before subscribing the callback,
                // so even steps raised by LoadDefaultValues can show it.
                _fixedLoadingSplash.Show(backgroundResponse.MssgGral, backgroundResponse.MssgDet);
                if (_bStartProcess)
                {
                    beLNVerificar.Enabled = false;
                    _acuseAllowed = true;
                }
            }
            else if (step == ResourceStrings.acb(-136591180))
            {
                // Finish step: fills the bar and repaints it, then blocks the calling thread for
                // 1000 ms so the full bar is seen before the message box.
                _fixedLoadingSplash.SetProgressValue(100);
                _fixedLoadingSplash.Refresh();
                // Thread.Sleep runs on whatever thread raised the step. If that is the UI thread,
                // the form does not respond for that second.
                Thread.Sleep(1000);
                MessageBox.Show(ResourceStrings.acb(-136591151), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The finish, information and error steps all end a user-started run in the same
                // way. They reopen the verify, send and acknowledgement buttons and differ only in
                // the message and icon shown.
                if (_bStartProcess)
                {
                    beLNVerificar.Enabled = true;
                    _bStartProcess = false;
                    btnSendRequest.Enabled = true;
                    beLNAcuseVerificados.Enabled = true;
                    _acuseAllowed = true;
                }
            }
            else if (step == ResourceStrings.acb(-136591225))
            {
                // This step is where bEnableEvents is set back after StartProcess or
                // BtnSendRequest cleared it.
                bEnableEvents = true;
                // Hiding the splash and reopening the gate happen together, so the buttons respond
                // again only after the splash is gone.
                _fixedLoadingSplash.Hide();
            }
            else if (step == ResourceStrings.acb(-136591211))
            {
                // The information step shows the general message with the information icon. The
                // error step below shows it with the hand icon.
                MessageBox.Show(backgroundResponse.MssgGral, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (_bStartProcess)
                {
                    beLNVerificar.Enabled = true;
                    _bStartProcess = false;
                    btnSendRequest.Enabled = true;
                    beLNAcuseVerificados.Enabled = true;
                    _acuseAllowed = true;
                }
            }
            else if (step == ResourceStrings.acb(-136591132))
            {
                MessageBox.Show(backgroundResponse.MssgGral, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (_bStartProcess)
                {
                    beLNVerificar.Enabled = true;
                    _bStartProcess = false;
                    btnSendRequest.Enabled = true;
                    beLNAcuseVerificados.Enabled = true;
                    _acuseAllowed = true;
                }
            }
            else if (step == ResourceStrings.acb(-136607322))
            {
                // The callback's table replaces dtVerificados, so later status changes,
                // acknowledgements and sends work on the latest result. The check editor is set
                // after binding because the columns exist only once the table is bound.
                dtVerificados = backgroundResponse.TableValue;
                gcVerified.DataSource = dtVerificados;
                gcVerified.RefreshDataSource();
                // Groups are expanded right after binding, so any grouping already set on the view
                // shows opened for the new rows.
                cvVerified.ExpandAllGroups();
                SetRepositoryGridCheckBox();
                // Widths are fitted last, after the column editor is assigned.
                cvVerified.BestFitColumns();
            }
            else if (step == ResourceStrings.acb(-136607360))
            {
                // The totals value is shown as reported. Unlike the request step, no empty-text
                // fallback is applied.
                lblTotalsValue.Text = backgroundResponse.StrValue;
            }
            else if (step == ResourceStrings.acb(-136578765))
            {
                // The title depends on the verification type; the value falls back to empty text
                // when none is given.
                if (GetVerificationType() == CLS_Enums_Info.VerificationType.WebService)
                {
                    // The title text is chosen again on every request step, so a change of
                    // verification type between runs takes effect on the next step.
                    lblRequestTitle.Text = ResourceStrings.acb(-136599746);
                }
                else
                {
                    lblRequestTitle.Text = ResourceStrings.acb(-136599803);
                }
                lblRequestValue.Text = backgroundResponse.StrValue ?? string.Empty;
            }
            else if (step == ResourceStrings.acb(-136587118))
            {
                // The column that gets the custom format differs by article type, and it is
                // formatted only if present.
                if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
                {
                    foreach (GridColumn col in cvVerified.Columns)
                    {
                        if (col.FieldName == ResourceStrings.acb(-136607472))
                        {
                            // FormatType.Custom makes the view apply this format string to the
                            // column's values. The column is looked up again by field name rather
                            // than through the loop variable.
                            cvVerified.Columns[ResourceStrings.acb(-136607472)].DisplayFormat.FormatString = ResourceStrings.acb(-136607364);
                            cvVerified.Columns[ResourceStrings.acb(-136607472)].DisplayFormat.FormatType = FormatType.Custom;
                        }
                    }
                }
                else
                {
                    foreach (GridColumn col in cvVerified.Columns)
                    {
                        if (col.FieldName == ResourceStrings.acb(-136607411))
                        {
                            cvVerified.Columns[ResourceStrings.acb(-136607411)].DisplayFormat.FormatString = ResourceStrings.acb(-136607364);
                            cvVerified.Columns[ResourceStrings.acb(-136607411)].DisplayFormat.FormatType = FormatType.Custom;
                        }
                    }
                }

                // Grouping is cleared first so that repeating this step does not nest groups.
                // Grouping by two columns happens only when both columns exist in the result.
                cvVerified.ClearGrouping();

                // Grouping by two columns needs both field names. If only the first is present,
                // the view stays ungrouped after ClearGrouping.
                foreach (GridColumn column in cvVerified.Columns)
                {
                    if (column.FieldName == ResourceStrings.acb(-136586313))
                    {
                        foreach (GridColumn columnDos in cvVerified.Columns)
                        {
                            if (columnDos.FieldName == ResourceStrings.acb(-136607571))
                            {
                                // Both columns are fetched by field name, and the two loops have
                                // already shown that both exist.
                                GridColumn colOne = cvVerified.Columns[ResourceStrings.acb(-136586313)];
                                GridColumn colTwo = cvVerified.Columns[ResourceStrings.acb(-136607571)];

                                // BeginSort and EndSort apply both group indexes in a single
                                // regroup instead of two.
                                cvVerified.BeginSort();
                                // Group index 0 is the outer level and 1 the inner. Rows are
                                // grouped first by the first column and, inside each group, by the
                                // second.
                                colOne.GroupIndex = 0;
                                colTwo.GroupIndex = 1;
                                cvVerified.EndSort();
                                cvVerified.ExpandAllGroups();
                                // The break ends only the inner loop. The outer loop keeps
                                // scanning the remaining columns.
                                break;
                            }
                        }
                    }
                }

                // Adds a count of the id column to the footer and to every group. The break stops
                // after the first matching column.
                foreach (GridColumn column in cvVerified.Columns)
                {
                    if (column.FieldName == ResourceStrings.acb(-136586349))
                    {
                        // The column summary appears in the footer, which the designer turns on
                        // with ShowFooter for this view.
                        GridColumnSummaryItem myCol1 = new GridColumnSummaryItem();
                        myCol1.FieldName = ResourceStrings.acb(-136586349);
                        myCol1.SummaryType = SummaryItemType.Count;
                        myCol1.DisplayFormat = ResourceStrings.acb(-136607560);
                        cvVerified.Columns[ResourceStrings.acb(-136586349)].Summary.Add(myCol1);
                        // The group summary counts rows per group. Its field name ties it to the
                        // same id column as the footer count.
                        GridGroupSummaryItem myGroup1 = new GridGroupSummaryItem();
                        myGroup1.FieldName = ResourceStrings.acb(-136586349);
                        myGroup1.SummaryType = SummaryItemType.Count;
                        myGroup1.DisplayFormat = ResourceStrings.acb(-136607603);
                        cvVerified.GroupSummary.Add(myGroup1);
                        break;
                    }
                }
            }
            else if (step == ResourceStrings.acb(-136607262))
            {
                // Kept for BtnSendRequest, which prefers a positive value over the last stored
                // history.
                _selectedHistoryId = backgroundResponse.IntValue;
            }
            else if (step == ResourceStrings.acb(-136607245))
            {
                // The object must be a DataSet. Any other type throws an invalid cast, which the
                // catch below shows.
                new LORVAVEX.MINETRA.WinForms.eBOOK.Forms.xEBR170010
                {
                    ReportSource = (DataSet)backgroundResponse.Obj,
                    RPTPath = backgroundResponse.StrValue
                }.ShowDialog();
            }
            else if (step == ResourceStrings.acb(-136607289))
            {
                // Replaces the field with the item from the callback. Tab changes then enable or
                // disable that item instead of the designer one.
                barSubItem1 = (BarSubItem)backgroundResponse.Obj;
            }
            else if (step == ResourceStrings.acb(-136602589))
            {
                // Same as the verified step: the table replaces dtPendientesCuenta, and the editor
                // is set after binding.
                dtPendientesCuenta = backgroundResponse.TableValue;
                // The pending-payment table is bound the same way as the verified one, and
                // dtPendientesCuenta then refers to the reported table.
                gcPendingsPayment.DataSource = dtPendientesCuenta;
                gcPendingsPayment.RefreshDataSource();
                cvPendingsPayment.ExpandAllGroups();
                SetRepositoryGridCheckBox2();
                cvPendingsPayment.BestFitColumns();
            }
            else if (step == ResourceStrings.acb(-136602569))
            {
                // Same as the verified step: the table replaces dtPendientesSat, and the editor is
                // set after binding.
                dtPendientesSat = backgroundResponse.TableValue;
                gcPendingsSat.DataSource = dtPendientesSat;
                gcPendingsSat.RefreshDataSource();
                cvPendingsSat.ExpandAllGroups();
                SetRepositoryGridCheckBox3();
                cvPendingsSat.BestFitColumns();
            }
            else if (step == ResourceStrings.acb(-136602597))
            {
                // Same grouping and count summaries as the verified grid, with the summary check
                // merged into the grouping loop.
                cvPendingsPayment.ClearGrouping();
                // This loop has no outer break. It groups when it reaches the first field name and
                // adds the summaries when it reaches the id column, in one pass.
                foreach (GridColumn column in cvPendingsPayment.Columns)
                {
                    if (column.FieldName == ResourceStrings.acb(-136586313))
                    {
                        foreach (GridColumn columnDos in cvPendingsPayment.Columns)
                        {
                            if (columnDos.FieldName == ResourceStrings.acb(-136607571))
                            {
                                GridColumn colOne = cvPendingsPayment.Columns[ResourceStrings.acb(-136586313)];
                                GridColumn colTwo = cvPendingsPayment.Columns[ResourceStrings.acb(-136607571)];

                                // BeginSort and EndSort apply both group indexes in a single
                                // regroup, as in the verified step.
                                cvPendingsPayment.BeginSort();
                                colOne.GroupIndex = 0;
                                colTwo.GroupIndex = 1;
                                cvPendingsPayment.EndSort();
                                cvPendingsPayment.ExpandAllGroups();
                                break;
                            }
                        }
                    }
                    // This test runs for every column, independent of the grouping test above it.
                    if (column.FieldName == ResourceStrings.acb(-136586349))
                    {
                        GridColumnSummaryItem myCol1 = new GridColumnSummaryItem();
                        myCol1.FieldName = ResourceStrings.acb(-136586349);
                        myCol1.SummaryType = SummaryItemType.Count;
                        myCol1.DisplayFormat = ResourceStrings.acb(-136607560);
                        cvPendingsPayment.Columns[ResourceStrings.acb(-136586349)].Summary.Add(myCol1);
                        GridGroupSummaryItem myGroup1 = new GridGroupSummaryItem();
                        myGroup1.FieldName = ResourceStrings.acb(-136586349);
                        myGroup1.SummaryType = SummaryItemType.Count;
                        myGroup1.DisplayFormat = ResourceStrings.acb(-136607603);
                        cvPendingsPayment.GroupSummary.Add(myGroup1);
                    }
                }
            }
            else if (step == ResourceStrings.acb(-136602513))
            {
                // Same grouping and count summaries as the pending-payment step, applied to the
                // pending-SAT grid.
                cvPendingsSat.ClearGrouping();
                foreach (GridColumn column in cvPendingsSat.Columns)
                {
                    if (column.FieldName == ResourceStrings.acb(-136586313))
                    {
                        foreach (GridColumn columnDos in cvPendingsSat.Columns)
                        {
                            if (columnDos.FieldName == ResourceStrings.acb(-136607571))
                            {
                                GridColumn colOne = cvPendingsSat.Columns[ResourceStrings.acb(-136586313)];
                                GridColumn colTwo = cvPendingsSat.Columns[ResourceStrings.acb(-136607571)];

                                cvPendingsSat.BeginSort();
                                colOne.GroupIndex = 0;
                                colTwo.GroupIndex = 1;
                                cvPendingsSat.EndSort();
                                cvPendingsSat.ExpandAllGroups();
                                break;
                            }
                        }
                    }
                    if (column.FieldName == ResourceStrings.acb(-136586349))
                    {
                        GridColumnSummaryItem myCol1 = new GridColumnSummaryItem();
                        myCol1.FieldName = ResourceStrings.acb(-136586349);
                        myCol1.SummaryType = SummaryItemType.Count;
                        myCol1.DisplayFormat = ResourceStrings.acb(-136607560);
                        cvPendingsSat.Columns[ResourceStrings.acb(-136586349)].Summary.Add(myCol1);
                        GridGroupSummaryItem myGroup1 = new GridGroupSummaryItem();
                        myGroup1.FieldName = ResourceStrings.acb(-136586349);
                        myGroup1.SummaryType = SummaryItemType.Count;
                        myGroup1.DisplayFormat = ResourceStrings.acb(-136607603);
                        cvPendingsSat.GroupSummary.Add(myGroup1);
                    }
                }
            }
            else if (step == ResourceStrings.acb(-136602509))
            {
                // The title depends on the verification type, and the value is taken as given.
                if (GetVerificationType() == CLS_Enums_Info.VerificationType.WebService)
                {
                    // Same title choice as the request step: WebService picks one resource text
                    // and any other verification type the other.
                    lblBalanceTitle.Text = ResourceStrings.acb(-136601729);
                }
                else
                {
                    lblBalanceTitle.Text = ResourceStrings.acb(-136601766);
                }
                // The balance value is shown as reported, with no empty-text fallback.
                lblBalanceValue.Text = backgroundResponse.StrValue;
            }
            else if (step == ResourceStrings.acb(-136602530))
            {
                // The title depends on the verification type, and the value is taken as given.
                if (GetVerificationType() == CLS_Enums_Info.VerificationType.WebService)
                {
                    // The SAT title is chosen the same way. For Articulo69B the label's layout
                    // item is hidden in Load, so this text is not shown there.
                    lblSatTitle.Text = ResourceStrings.acb(-136601933);
                }
                else
                {
                    lblSatTitle.Text = ResourceStrings.acb(-136601963);
                }
                lblSatValue.Text = backgroundResponse.StrValue;
            }
            else if (step == ResourceStrings.acb(-136601724))
            {
                // The table replaces dtNoEncontrados, which UpdateRowsStatus reads and
                // BtnSendRequest reads back from the grid.
                dtNoEncontrados = backgroundResponse.TableValue;
                // The not-found table is rebound the same way as the others, and dtNoEncontrados
                // then refers to the reported table.
                gcNotFound.DataSource = dtNoEncontrados;
                gcNotFound.RefreshDataSource();
                cvNotFound.ExpandAllGroups();
                SetRedGreenIndicator();
                // Widths are fitted after the three indicator editors are assigned.
                cvNotFound.BestFitColumns();
            }
            else if (step == ResourceStrings.acb(-136601620))
            {
                // Applied through UpdateRowsStatus, which does anything only while the not-found
                // tab is active.
                UpdateRowsStatus(backgroundResponse.StrValue);
            }
            else if (step == ResourceStrings.acb(-136601616))
            {
                // Not-found results are grouped on a single column.
                cvNotFound.ClearGrouping();
                // Not-found results are grouped by the first field name only. The id count
                // summaries are added in the same loop.
                foreach (GridColumn column in cvNotFound.Columns)
                {
                    if (column.FieldName == ResourceStrings.acb(-136586313))
                    {
                        foreach (GridColumn columnDos in cvNotFound.Columns)
                        {
                            if (columnDos.FieldName == ResourceStrings.acb(-136586313))
                            {
                                // Only one group level is set, so rows are grouped by that one
                                // column.
                                GridColumn colOne = cvNotFound.Columns[ResourceStrings.acb(-136586313)];

                                cvNotFound.BeginSort();
                                colOne.GroupIndex = 0;
                                cvNotFound.EndSort();
                                cvNotFound.ExpandAllGroups();
                                break;
                            }
                        }
                    }
                    // This test runs for every column, independent of the grouping test above it.
                    if (column.FieldName == ResourceStrings.acb(-136586349))
                    {
                        GridColumnSummaryItem myCol1 = new GridColumnSummaryItem();
                        myCol1.FieldName = ResourceStrings.acb(-136586349);
                        myCol1.SummaryType = SummaryItemType.Count;
                        myCol1.DisplayFormat = ResourceStrings.acb(-136607560);
                        cvNotFound.Columns[ResourceStrings.acb(-136586349)].Summary.Add(myCol1);
                        GridGroupSummaryItem myGroup1 = new GridGroupSummaryItem();
                        myGroup1.FieldName = ResourceStrings.acb(-136586349);
                        myGroup1.SummaryType = SummaryItemType.Count;
                        myGroup1.DisplayFormat = ResourceStrings.acb(-136607603);
                        cvNotFound.GroupSummary.Add(myGroup1);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors from any step, including invalid casts of TableValue or Obj, end up in this
            // one message box. The step that failed is not named.
            MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Handles the ItemClick event of the BYSSatTotal control.
    /// </summary>
    private void ConsultBYSSatTotal_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The satellite is looked up by a fixed resource key. A null result means no satellite
        // exists for that key and sends control to the else branch below.
        CLS_SatelliteBAL sateliteBLL = new CLS_SatelliteBAL();
        CLS_SatelliteInfo satelliteBLLInfo = new CLS_SatelliteInfo();
        satelliteBLLInfo = sateliteBLL.GetSatellite(ResourceStrings.acb(-136586373));
        // Without the satellite, all four selections are cleared after the message.
        if (satelliteBLLInfo != null)
        {
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // Exactly one selected row is required; zero or several rows show the same
                // message.
                if (gvVerified != null && gvVerified.SelectedCount == 1)
                {
                    // On the verified tab a detail form is opened. It receives the selected row's
                    // id and second value, and Show opens it modeless, so this form stays usable.
                    ArticleDetailForm bys = new ArticleDetailForm();
                    // The cast with as gives null if the selected row is not a DataRowView, and
                    // the indexer would then throw. The handler has no try.
                    bys.SetRfc((gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString());
                    bys.SetCompanyName((gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString());
                    bys.Show();
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                if (gvPendingsPayment != null && gvPendingsPayment.SelectedCount == 1)
                {
                    var hashSys = new Hashtable();
                    hashSys.Add(ResourceStrings.acb(-136606821), (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString());
                    hashSys.Add(ResourceStrings.acb(-136606737), (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString());
                    new CLS_Process();
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                if (gvPendingsSat != null && gvPendingsSat.SelectedCount == 1)
                {
                    var hashSys = new Hashtable();
                    hashSys.Add(ResourceStrings.acb(-136606821), (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString());
                    hashSys.Add(ResourceStrings.acb(-136606737), (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString());
                    new CLS_Process();
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The not-found branch is the last test. On any other page the handler ends without a
            // message.
            if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                if (gvNotFound != null && gvNotFound.SelectedCount == 1)
                {
                    var hashSys = new Hashtable();
                    hashSys.Add(ResourceStrings.acb(-136606821), (gvNotFound.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString());
                    hashSys.Add(ResourceStrings.acb(-136606737), (gvNotFound.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString());
                    new CLS_Process();
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        else
        {
            // The four selectors are used here without the null checks made above. They exist once
            // Load has run, and the ribbon can only be clicked after that.
            MessageBox.Show(ResourceStrings.acb(-136606913), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            gvVerified.ClearSelection();
            gvPendingsPayment.ClearSelection();
            gvPendingsSat.ClearSelection();
            gvNotFound.ClearSelection();
        }
    }

    /// <summary>
    /// Sends the verification results by e-mail.
    /// </summary>
    private void BtnSendRequest_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The catch only rethrows, so an exception here leaves bEnableEvents false until a
        // callback step sets it back.
        try
        {
            // Same busy gate as StartProcess: a click while a run or send is in progress does
            // nothing.
            if (bEnableEvents)
            {
                // Closing the gate first means a second click during the dialogs below is ignored.
                bEnableEvents = false;
                CLS_Enums_Info.GeneralOrIndividual tipoEstilo = CLS_Enums_Info.GeneralOrIndividual.General;

                DataTable dtConsultaEstatusComprobante = new DataTable();
                tipoEstilo = CLS_Enums_Info.GeneralOrIndividual.General;

                // The tables are taken back from the grids' DataSource at send time, so whatever
                // is bound now is what gets sent. A grid with no DataSource gives null.
                dtConsultaEstatusComprobante = (DataTable)gcVerified.DataSource;
                // These assignments also replace the form's own table fields. After a send,
                // UpdateRowsStatus and the acknowledgement work on the tables taken back from the
                // grids.
                dtPendientesCuenta = (DataTable)gcPendingsPayment.DataSource;
                dtPendientesSat = (DataTable)gcPendingsSat.DataSource;
                dtNoEncontrados = (DataTable)gcNotFound.DataSource;

                // A stored history must exist even when the callback has already supplied an id.
                // Zero means none, and nothing is sent.
                int idValue = GetLastHistorial(tipoEstilo);
                // With no stored history the send stops here, even when the callback has already
                // reported a history id.
                if (idValue == 0)
                {
                    MessageBox.Show(ResourceStrings.acb(-136606955));
                    bEnableEvents = true;
                    return;
                }

                // An id reported by the callback overrides the last stored history.
                if (_selectedHistoryId > 0)
                {
                    // For example, if the last stored history is 12 and the callback reported 15,
                    // history 15 is sent. If the callback reported 0, history 12 is sent.
                    idValue = _selectedHistoryId;
                }

                // Answering No goes to the else branch, which only reopens the gate.
                if (MessageBox.Show(ResourceStrings.acb(-136588470), ResourceStrings.acb(-136588618), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The e-mail dialog is modal. Its text boxes are read after it closes,
                    // whichever way it was closed.
                    EmailConfigForm conexionRegistro = new EmailConfigForm();
                    conexionRegistro.ShowDialog();
                    string destinatario = conexionRegistro.RecipientsTextEdit.Text;
                    // The copy-recipients text is passed to SendResult in the position right after
                    // the recipients.
                    string asunto = conexionRegistro.CopyRecipientsTextEdit.Text;

                    // When the dialog's blq flag is set, nothing is sent.
                    if (conexionRegistro.Cancelled)
                    {
                        MessageBox.Show(ResourceStrings.acb(-136588648), ResourceStrings.acb(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        bEnableEvents = true;
                        return;
                    }

                    // A recipient is required, but the subject may be empty.
                    if (string.IsNullOrEmpty(destinatario))
                    {
                        // Every early exit in this handler reopens the gate itself, because no
                        // process was started that could report the splash-hidden step.
                        MessageBox.Show(ResourceStrings.acb(-136588574), ResourceStrings.acb(-136588618), MessageBoxButtons.OK, MessageBoxIcon.Question);
                        bEnableEvents = true;
                        return;
                    }

                    // AutoSend is switched off just for this explicit send and then restored, so
                    // the stored setting survives the call.
                    bool autoSend = _verificationBLL.AutoSend;
                    // The flag is changed on the shared verification object, so the send runs with
                    // AutoSend off whatever the form setting is.
                    _verificationBLL.AutoSend = false;
                    // bEnableEvents is not reset on this path; the callback's splash-hidden step
                    // sets it back.
                    _verificationBLL.SendResult(idValue, GetArticleType(), dtConsultaEstatusComprobante, destinatario, asunto, dtPendientesCuenta, dtPendientesSat, dtNoEncontrados, true);
                    // The restore runs only when SendResult returns normally. If SendResult
                    // throws, the catch rethrows with AutoSend still false.
                    _verificationBLL.AutoSend = autoSend;
                }
                else
                {
                    // No process was started, so the gate is reopened here and not by the
                    // callback.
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
    /// Handles the ItemClick event of the beLNAcuseVerificados control.
    /// </summary>
    private void btnPrintAcuse_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            // Each tab needs at least one selected row. The selector itself is passed so the
            // process reads the selection, along with the current request value text.
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // gvVerified is read without a null check because Load creates it before any click
                // can reach this handler.
                if (gvVerified.SelectedCount > 0)
                {
                    // dtVerificados is the last verified table reported by the callback, or the
                    // grid table taken back by a send, and it is passed together with its
                    // selector.
                    _verificationBLL.AcuseVerificacion(dtVerificados, GetArticleType(), gvVerified, lblRequestValue.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                if (gvPendingsPayment.SelectedCount > 0)
                {
                    // The pending-payment acknowledgement uses dtPendientesCuenta and that tab's
                    // selector.
                    _verificationBLL.AcuseVerificacion(dtPendientesCuenta, GetArticleType(), gvPendingsPayment, lblRequestValue.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                if (gvPendingsSat.SelectedCount > 0)
                {
                    // The pending-SAT acknowledgement uses dtPendientesSat and that tab's
                    // selector.
                    _verificationBLL.AcuseVerificacion(dtPendientesSat, GetArticleType(), gvPendingsSat, lblRequestValue.Text);
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                // The not-found tab has no acknowledgement, so a click there disables the button.
                // The tab-change handler enables it again on another tab.
                beLNAcuseVerificados.Enabled = false;
            }
        }
        catch (Exception ex)
        {
            // Errors from the acknowledgement are shown and not rethrown, so the button stays as
            // it was.
            MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Changes the estatus.
    /// </summary>
    private void ChangeEstatus(object sender, ItemClickEventArgs e)
    {
        CLS_EstatusInvestigacionBAL estatusInvestigacionBll = new CLS_EstatusInvestigacionBAL();

        try
        {
            // Both strings start empty. If no status row matches the clicked caption, the wording
            // without a status name is used.
            string mensaje = string.Empty;
            string textEstatus = string.Empty;

            // Finds the status by the clicked item's caption. One specific status name maps to
            // empty text, which selects the other confirmation wording. If no row matches, the
            // text also stays empty.
            foreach (DataRow fila in dtEstatusInvestigacion.Rows)
            {
                // The caption is compared by ordinal equality with each row's name column. The
                // first equal row wins and the loop stops.
                if (e.Item.Caption == fila[ResourceStrings.acb(-136606089)].ToString())
                {
                    textEstatus = string.Equals(fila[ResourceStrings.acb(-136606089)].ToString(), ResourceStrings.acb(-136607057)) ? string.Empty : fila[ResourceStrings.acb(-136606089)].ToString();
                    break;
                }
            }

            // The not-found tab has no branch here; this submenu is disabled while that tab is
            // active.
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // SelectedCount comes from the row selector, so it counts the rows checked in that
                // selector.
                int count = gvVerified.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        // Singular or plural wording. With count 1 the singular strings are used;
                        // otherwise the count is placed between two fixed strings, so 3 rows give
                        // the plural text with 3 inside it.
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        // Named status: the status text sits between two fixed strings and is
                        // followed by the same singular or plural tail. With one selected row the
                        // tail is the two singular strings.
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    // The change is applied only when the user answers Yes. No ends the handler
                    // with nothing changed.
                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The form's article type is passed, with the style fixed to General and
                        // dtVerificados as the table whose rows belong to the selection.
                        _verificationBLL.CambiarEstatusInvestigacion(gvVerified, textEstatus, GetArticleType(), CLS_Enums_Info.GeneralOrIndividual.General, dtVerificados);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                // Same count, wording and confirmation as the verified tab, applied to the
                // pending-payment selector.
                int count = gvPendingsPayment.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    // On the pending tabs a confirmed change is applied only for Articulo69,
                    // with the article type replaced by the pending-specific value. For any other
                    // type, answering Yes does nothing.
                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
                    {
                        // The pending-payment selector and table are passed, with the article type
                        // fixed to Articulo69 because the condition above required it.
                        _verificationBLL.CambiarEstatusInvestigacion(gvPendingsPayment, textEstatus, CLS_Enums_Info.ArticleType.Articulo69, CLS_Enums_Info.GeneralOrIndividual.General, dtPendientesCuenta);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                // Same count, wording and confirmation as the verified tab, applied to the
                // pending-SAT selector.
                int count = gvPendingsSat.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
                    {
                        // The pending-SAT selector and table are passed, again only when the
                        // form's article type is Articulo69.
                        _verificationBLL.CambiarEstatusInvestigacion(gvPendingsSat, textEstatus, CLS_Enums_Info.ArticleType.Articulo69, CLS_Enums_Info.GeneralOrIndividual.General, dtPendientesSat);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors from the status change are shown here and not rethrown.
            MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Runs the satellite process for the selected row.
    /// </summary>
    private void lcbCloseSat_ItemClick(object sender, ItemClickEventArgs e)
    {
        // The satellite is looked up by its own fixed resource key, not the one used by the
        // BYSSatTotal button.
        CLS_SatelliteBAL sateliteBLL = new CLS_SatelliteBAL();
        CLS_SatelliteInfo satelliteBLLInfo = new CLS_SatelliteInfo();
        // The satellite must exist. Otherwise all four selections are cleared after the message.
        satelliteBLLInfo = sateliteBLL.GetSatellite(ResourceStrings.acb(-136586368));

        if (satelliteBLLInfo != null)
        {
            // A subset configuration is required; its id becomes the OptionTypeId of the button
            // built below.
            CLS_SubsetInfo subsetInfo = new CLS_SubSet().GetSubSetConfiguration(ResourceStrings.acb(-136607106));
            // A missing subset configuration stops the handler before anything is built. The
            // selections are left as they are.
            if (subsetInfo == null)
            {
                MessageBox.Show(ResourceStrings.acb(-136607541), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The button description is built here from fixed values rather than read from
            // configuration.
            CLS_ButtonInfo buttonInfo = new CLS_ButtonInfo();
            // The button is described as a satellite element of program type. Its parameters,
            // description, program name and prompt come from resource strings.
            buttonInfo.MinetraOptionType = CLS_OptionTypeInfo.eMinetraElement.Satellite;
            buttonInfo.MinetraParameters = ResourceStrings.acb(-136607738);
            buttonInfo.Description = ResourceStrings.acb(-136607139);
            buttonInfo.Enabled = true;
            buttonInfo.Id = 10000;
            buttonInfo.IdConfiguracion = 1;
            // OptionTypeId holds text, so the subset id is converted with ToString.
            buttonInfo.OptionTypeId = subsetInfo.Id.ToString();
            buttonInfo.Order = 1;
            buttonInfo.ProcessType = CLS_ButtonInfo.eType.Program;
            buttonInfo.ProgramName = ResourceStrings.acb(-136604274);
            buttonInfo.ProgramSectionName = string.Empty;
            buttonInfo.Prompt = ResourceStrings.acb(-136604266);

            // Each tab needs exactly one selected row; zero or several show the same message. The
            // row's id and second value go into the hashtable under fixed keys.
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                if (gvVerified != null && gvVerified.SelectedCount == 1)
                {
                    // The two keys come from resource strings. Their values are the selected row's
                    // id column and second value column, both turned to text.
                    Hashtable hashSys = new Hashtable
                    {
                        { ResourceStrings.acb(-136606821), (gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString() },
                        { ResourceStrings.acb(-136606737), (gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString() }
                    };
                    // A new process object runs the button for this row, and the handler returns
                    // at once. Any exception propagates, because this handler has no try.
                    new CLS_Process().ExecuteProcess(buttonInfo, hashSys);
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Same one-row rule and hashtable for the pending-payment tab.
            if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                if (gvPendingsPayment != null && gvPendingsPayment.SelectedCount == 1)
                {
                    Hashtable hashSys = new Hashtable
                    {
                        { ResourceStrings.acb(-136606821), (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString() },
                        { ResourceStrings.acb(-136606737), (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString() }
                    };
                    new CLS_Process().ExecuteProcess(buttonInfo, hashSys);
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Same one-row rule and hashtable for the pending-SAT tab.
            if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                if (gvPendingsSat != null && gvPendingsSat.SelectedCount == 1)
                {
                    Hashtable hashSys = new Hashtable
                    {
                        { ResourceStrings.acb(-136606821), (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString() },
                        { ResourceStrings.acb(-136606737), (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString() }
                    };
                    new CLS_Process().ExecuteProcess(buttonInfo, hashSys);
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The not-found tab is handled too. On any other page the handler ends without a
            // message.
            if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                if (gvNotFound != null && gvNotFound.SelectedCount == 1)
                {
                    Hashtable hashSys = new Hashtable
                    {
                        { ResourceStrings.acb(-136606821), (gvNotFound.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString() },
                        { ResourceStrings.acb(-136606737), (gvNotFound.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString() }
                    };
                    new CLS_Process().ExecuteProcess(buttonInfo, hashSys);
                    return;
                }
                MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        else
        {
            // This message uses a different resource key from the one in ConsultBYSSatTotal,
            // although both report a missing satellite.
            MessageBox.Show(ResourceStrings.acb(-136604163), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // As in ConsultBYSSatTotal, the selectors are used without null checks because Load
            // has created them.
            gvVerified.ClearSelection();
            gvPendingsPayment.ClearSelection();
            gvPendingsSat.ClearSelection();
            gvNotFound.ClearSelection();
        }
    }

    /// <summary>
    /// Handles the ItemClick event of the barValForE control.
    /// </summary>
    private void BtnRevForCertificate_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Both values start empty and are filled only when exactly one row is selected.
        string noCertificado = string.Empty;
        string rfcBaja69B = string.Empty;
        CLS_Enums_Info.OriginType typeO = CLS_Enums_Info.OriginType.Todos;
        // The article type starts as the form setting. The two pending tabs replace it with
        // Articulo69 when the row has a second value.
        CLS_Enums_Info.ArticleType typeArticleType = GetArticleType();

        try
        {
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // A zero selection shows this message and then also falls into the else branch
                // below, which shows a second message and returns.
                if (gvVerified != null && gvVerified.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.acb(-136604374), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Exactly one row continues. For example, two selected rows skip the message above
                // and get only the one in the else branch.
                if (gvVerified != null && gvVerified.SelectedCount == 1)
                {
                    noCertificado = (gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString();
                    rfcBaja69B = (gvVerified.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString();

                    // An empty second value stops the handler with a message, before DetailForm is
                    // built.
                    if (!string.IsNullOrEmpty(rfcBaja69B))
                    {
                        // Only the row value is upper-cased before the comparison. The resource
                        // text is compared as it is.
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604385))
                        {
                            typeO = CLS_Enums_Info.OriginType.Proveedores;
                        }
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604307))
                        {
                            typeO = CLS_Enums_Info.OriginType.Clientes;
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.acb(-136604292), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136604502), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                if (gvPendingsPayment != null && gvPendingsPayment.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.acb(-136604374), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                if (gvPendingsPayment != null && gvPendingsPayment.SelectedCount == 1)
                {
                    noCertificado = (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString();
                    rfcBaja69B = (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString();

                    if (!string.IsNullOrEmpty(rfcBaja69B))
                    {
                        // On the pending tabs the article type becomes Articulo69 whatever the
                        // form setting is.
                        typeArticleType = CLS_Enums_Info.ArticleType.Articulo69;
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604385))
                        {
                            typeO = CLS_Enums_Info.OriginType.Proveedores;
                        }
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604307))
                        {
                            typeO = CLS_Enums_Info.OriginType.Clientes;
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.acb(-136604292), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136604502), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                if (gvPendingsSat != null && gvPendingsSat.SelectedCount == 0)
                {
                    MessageBox.Show(ResourceStrings.acb(-136604374), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                if (gvPendingsSat != null && gvPendingsSat.SelectedCount == 1)
                {
                    noCertificado = (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136586349)].ToString();
                    rfcBaja69B = (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136606733)].ToString();

                    if (!string.IsNullOrEmpty(rfcBaja69B))
                    {
                        typeArticleType = CLS_Enums_Info.ArticleType.Articulo69;
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604385))
                        {
                            typeO = CLS_Enums_Info.OriginType.Proveedores;
                        }
                        if (rfcBaja69B.ToUpper() == ResourceStrings.acb(-136604307))
                        {
                            typeO = CLS_Enums_Info.OriginType.Clientes;
                        }
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.acb(-136604292), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136604502), ResourceStrings.acb(-136604407), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // The not-found tab matches no branch and would reach this point with empty values,
            // but barValForE is disabled while that tab is active.
            DetailForm frm = new DetailForm();
            // The id becomes the caption of DetailForm, and the chosen origin and article type are
            // passed with it before the modal dialog opens.
            frm.SetCaptionFormulario(noCertificado);
            frm.SetOrigenVerId(typeO);
            frm.SetVerificationType(typeArticleType);
            frm.ShowDialog();
        }
        catch (Exception ex)
        {
            // The error text is shown after a fixed prefix, in a message box with no caption or
            // icon.
            MessageBox.Show(ResourceStrings.acb(-136604446) + ex.Message);
        }
    }

    /// <summary>
    /// Opens the filter form of the selected pending row.
    /// </summary>
    private void BtnOpenFilter_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            // Only the two pending tabs have a filter form; each uses its own dialog type.
            if (xtcArticle69B.SelectedTabPage == tpPendingPayment || xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
                {
                    if (gvPendingsPayment != null && gvPendingsPayment.SelectedCount == 1)
                    {
                        // The pending-payment tab opens FirstFilterForm. The pending-SAT tab below
                        // opens GridFilterDialog.
                        FirstFilterForm filterForm = new FirstFilterForm();
                        // The selected row's value is wrapped on both sides in the same resource
                        // string before it goes into the find text.
                        filterForm.ResultsGridView.FindFilterText = ResourceStrings.acb(-136602010) + (gvPendingsPayment.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136601986)].ToString() + ResourceStrings.acb(-136602010);
                        // Both filter dialogs are modal and receive only the find text. Nothing
                        // from them is read back.
                        filterForm.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                if (xtcArticle69B.SelectedTabPage == tpPendingSat)
                {
                    if (gvPendingsSat != null && gvPendingsSat.SelectedCount == 1)
                    {
                        // The find text is built the same way as for the pending-payment tab, from
                        // the same column of the selected row.
                        GridFilterDialog filterDialog = new GridFilterDialog();
                        filterDialog.ResultsGridView.FindFilterText = ResourceStrings.acb(-136602010) + (gvPendingsSat.GetSelectedRow(0) as DataRowView)[ResourceStrings.acb(-136601986)].ToString() + ResourceStrings.acb(-136602010);
                        filterDialog.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.acb(-136606772), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                // Any tab other than the two pending ones gets this message.
                MessageBox.Show(ResourceStrings.acb(-136602037), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        catch (Exception ex)
        {
            // Errors are shown with a fixed prefix and a caption different from the other message
            // boxes.
            MessageBox.Show(ResourceStrings.acb(-136603214) + ex.Message, ResourceStrings.acb(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    #endregion Ribbon Buttons

    /// <summary>
    /// Handles the SelectedPageChanged event of the XtcArticle69B control.
    /// </summary>
    private void XtcArticle69B_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
    {
        try
        {
            // The detail button, the acknowledgement button and the status submenu start disabled
            // in the designer, and the form opens on the not-found tab. They become usable only
            // after the user moves to another tab.
            if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                // The detail button and the acknowledgement button have no branch for the
                // not-found tab, so both are disabled there.
                barValForE.Enabled = false;
                beLNAcuseVerificados.Enabled = false;
                // barSubItem1 may be the sub item received from a callback step rather than the
                // designer one. In that case this toggles the received item.
                barSubItem1.Enabled = false;
                return;
            }

            // The detail button is enabled on every other tab, whether or not a run has happened.
            barValForE.Enabled = true;
            // The acknowledgement button comes back only after a run started from this form has
            // reported through the callback.
            if (_acuseAllowed)
            {
                beLNAcuseVerificados.Enabled = true;
            }
            // The ChangeEstatus submenu is enabled on every tab except not found. The
            // CambiarEstatusGeneral submenu is never toggled here.
            barSubItem1.Enabled = true;
        }
        catch (Exception ex)
        {
            // Errors here are shown with their own prefix and are not rethrown.
            MessageBox.Show(ResourceStrings.acb(-136603161) + ex.Message, ResourceStrings.acb(-136603160), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Handles the ItemClick event of the status items of barCambiarEstatus.
    /// </summary>
    private void CambiarEstatusGeneral(object sender, ItemClickEventArgs e)
    {
        CLS_EstatusInvestigacionBAL estatusInvestigacionBll = new CLS_EstatusInvestigacionBAL();

        try
        {
            string mensaje = string.Empty;
            string textEstatus = string.Empty;

            // The clicked caption is resolved to a status text the same way as in ChangeEstatus,
            // including the one name that maps to empty text.
            foreach (DataRow fila in dtEstatusInvestigacion.Rows)
            {
                if (e.Item.Caption == fila[ResourceStrings.acb(-136606089)].ToString())
                {
                    textEstatus = string.Equals(fila[ResourceStrings.acb(-136606089)].ToString(), ResourceStrings.acb(-136607057)) ? string.Empty : fila[ResourceStrings.acb(-136606089)].ToString();
                    break;
                }
            }

            // Unlike ChangeEstatus, this handler also covers the not-found tab. The verified tab
            // applies the change for any article type, and the other three only for
            // Articulo69.
            if (xtcArticle69B.SelectedTabPage == tpVerified)
            {
                // Same count, wording and confirmation as ChangeEstatus, but a confirmed change
                // goes to CambiarEstatusInvestigacionGeneral, which receives only the selector and
                // the status text.
                int count = gvVerified.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The selector is recorded before the change is sent. On the other tabs it
                        // is recorded even when the article-type check then skips the change.
                        _selectedVerified = gvVerified;
                        // No table or article type is passed. The general change works from the
                        // selector's selection.
                        _verificationBLL.CambiarEstatusInvestigacionGeneral(gvVerified, textEstatus);
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingPayment)
            {
                // Same count, wording and confirmation for the pending-payment selector.
                int count = gvPendingsPayment.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _selectedPendingPayment = gvPendingsPayment;

                        // The article-type check comes after the selector is recorded, so a
                        // non-Articulo69 form records the selector and sends nothing.
                        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            _verificationBLL.CambiarEstatusInvestigacionGeneral(gvPendingsPayment, textEstatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpPendingSat)
            {
                int count = gvPendingsSat.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        _selectedPendingSat = gvPendingsSat;

                        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            _verificationBLL.CambiarEstatusInvestigacionGeneral(gvPendingsSat, textEstatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else if (xtcArticle69B.SelectedTabPage == tpNotFound)
            {
                // Same count, wording and confirmation for the not-found selector, which
                // ChangeEstatus has no branch for.
                int count = gvNotFound.SelectedCount;
                if (count > 0)
                {
                    if (string.IsNullOrWhiteSpace(textEstatus))
                    {
                        mensaje = ResourceStrings.acb(-136607055) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }
                    else
                    {
                        mensaje = ResourceStrings.acb(-136607196) + textEstatus + ResourceStrings.acb(-136607206) + (count == 1 ? ResourceStrings.acb(-136606996) : ResourceStrings.acb(-136607088)) + (count == 1 ? ResourceStrings.acb(-136607009) : ResourceStrings.acb(-136606981) + count + ResourceStrings.acb(-136606989));
                    }

                    if (MessageBox.Show(mensaje, ResourceStrings.acb(-136607214), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // As on the pending tabs, the selector is recorded before the Articulo69
                        // check.
                        _selectedNotFound = gvNotFound;

                        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            _verificationBLL.CambiarEstatusInvestigacionGeneral(gvNotFound, textEstatus);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceStrings.acb(-136606898), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors from the general status change are shown here and not rethrown.
            MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    #endregion Events

    #region Designer

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only managed designer components are released when disposing is true. Finalizer calls
        // leave them alone.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        // The base form releases its own ribbon and panels after this form's container.
        base.Dispose(disposing);
    }

    /// <summary>
    /// The tab order set here is what the TabPages indexes in Load depend on.
    /// RibbonControl.MaxItemId 32 stays above the highest designer item id, 31.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(VerificationForm));
        rpVerification = new RibbonPage();
        rpgVerification = new RibbonPageGroup();
        beLNVerificar = new BarButtonItem();
        beLNSave = new BarButtonItem();
        beLNQuery = new BarButtonItem();
        btnSendRequest = new BarButtonItem();
        beLNAcuseVerificados = new BarButtonItem();
        btnOpenFilter = new BarButtonItem();
        rpgSatellite = new RibbonPageGroup();
        btnRunProcess = new BarButtonItem();
        BYSSatTotal = new BarButtonItem();
        rpgDetail = new RibbonPageGroup();
        barValForE = new BarButtonItem();
        rpgStatus = new RibbonPageGroup();
        barSubItem1 = new BarSubItem();
        barCambiarEstatus = new BarSubItem();
        rpgExport = new RibbonPageGroup();
        BeLNXLSXEstatus = new BarButtonItem();
        imageCollectionLarge = new ImageCollection(components);
        layoutControl = new LayoutControl();
        lblSatValue = new LabelControl();
        lblBalanceTitle = new LabelControl();
        lblSatTitle = new LabelControl();
        lblBalanceValue = new LabelControl();
        lblTotalsTitle = new LabelControl();
        lblTotalsValue = new LabelControl();
        lblRequestValue = new LabelControl();
        xtcArticle69B = new XtraTabControl();
        tpNotFound = new XtraTabPage();
        gcNotFound = new GridControl();
        cvNotFound = new GridView();
        tpVerified = new XtraTabPage();
        gcVerified = new GridControl();
        cvVerified = new GridView();
        repositoryItemCheckedComboBoxEdit1 = new RepositoryItemCheckedComboBoxEdit();
        repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
        repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
        tpPendingPayment = new XtraTabPage();
        gcPendingsPayment = new GridControl();
        cvPendingsPayment = new GridView();
        tpPendingSat = new XtraTabPage();
        gcPendingsSat = new GridControl();
        cvPendingsSat = new GridView();
        lblRequestTitle = new LabelControl();
        layoutRoot = new LayoutControlGroup();
        lciTabs = new LayoutControlItem();
        esiTopLeft = new EmptySpaceItem();
        lciRequestTitle = new LayoutControlItem();
        esiTopRight = new EmptySpaceItem();
        lciRequestValue = new LayoutControlItem();
        lciTotalsValue = new LayoutControlItem();
        lciTotalsTitle = new LayoutControlItem();
        esiMiddleLeft = new EmptySpaceItem();
        esiSpacer = new EmptySpaceItem();
        lciBalanceValue = new LayoutControlItem();
        lciSatTitle = new LayoutControlItem();
        lciBalanceTitle = new LayoutControlItem();
        lciSatValue = new LayoutControlItem();
        esiMiddleRight = new EmptySpaceItem();
        repositoryItemCheckedComboBoxEdit2 = new RepositoryItemCheckedComboBoxEdit();
        simpleSeparator = new SimpleSeparator();
        btnSatInform = new BarButtonItem();
        imageCollectionRibbon = new ImageCollection(components);
        ((ISupportInitialize)RibbonControl).BeginInit();
        ((ISupportInitialize)ClientPanel).BeginInit();
        ClientPanel.SuspendLayout();
        ((ISupportInitialize)GeneralSmallImageCollection).BeginInit();
        ((ISupportInitialize)RepositoryItemProgressBar1).BeginInit();
        ((ISupportInitialize)imageCollectionLarge).BeginInit();
        ((ISupportInitialize)layoutControl).BeginInit();
        layoutControl.SuspendLayout();
        ((ISupportInitialize)xtcArticle69B).BeginInit();
        xtcArticle69B.SuspendLayout();
        tpNotFound.SuspendLayout();
        ((ISupportInitialize)gcNotFound).BeginInit();
        ((ISupportInitialize)cvNotFound).BeginInit();
        tpVerified.SuspendLayout();
        ((ISupportInitialize)gcVerified).BeginInit();
        ((ISupportInitialize)cvVerified).BeginInit();
        ((ISupportInitialize)repositoryItemCheckedComboBoxEdit1).BeginInit();
        ((ISupportInitialize)repositoryItemCheckEdit1).BeginInit();
        ((ISupportInitialize)repositoryItemCheckEdit2).BeginInit();
        tpPendingPayment.SuspendLayout();
        ((ISupportInitialize)gcPendingsPayment).BeginInit();
        ((ISupportInitialize)cvPendingsPayment).BeginInit();
        tpPendingSat.SuspendLayout();
        ((ISupportInitialize)gcPendingsSat).BeginInit();
        ((ISupportInitialize)cvPendingsSat).BeginInit();
        ((ISupportInitialize)layoutRoot).BeginInit();
        ((ISupportInitialize)lciTabs).BeginInit();
        ((ISupportInitialize)esiTopLeft).BeginInit();
        ((ISupportInitialize)lciRequestTitle).BeginInit();
        ((ISupportInitialize)esiTopRight).BeginInit();
        ((ISupportInitialize)lciRequestValue).BeginInit();
        ((ISupportInitialize)lciTotalsValue).BeginInit();
        ((ISupportInitialize)lciTotalsTitle).BeginInit();
        ((ISupportInitialize)esiMiddleLeft).BeginInit();
        ((ISupportInitialize)esiSpacer).BeginInit();
        ((ISupportInitialize)lciBalanceValue).BeginInit();
        ((ISupportInitialize)lciSatTitle).BeginInit();
        ((ISupportInitialize)lciBalanceTitle).BeginInit();
        ((ISupportInitialize)lciSatValue).BeginInit();
        ((ISupportInitialize)esiMiddleRight).BeginInit();
        ((ISupportInitialize)repositoryItemCheckedComboBoxEdit2).BeginInit();
        ((ISupportInitialize)simpleSeparator).BeginInit();
        ((ISupportInitialize)imageCollectionRibbon).BeginInit();
        SuspendLayout();
        // 
        // RibbonControl
        // 
        RibbonControl.ApplicationButtonImageOptions.Image = (Image)resources.GetObject(ResourceStrings.acb(-136609252));
        RibbonControl.ExpandCollapseItem.Id = 0;
        RibbonControl.Items.AddRange(new BarItem[] {
            beLNSave,
            beLNVerificar,
            BeLNXLSXEstatus,
            beLNQuery,
            btnSendRequest,
            barValForE,
            barSubItem1,
            btnRunProcess,
            BYSSatTotal,
            beLNAcuseVerificados,
            btnOpenFilter,
            btnSatInform,
            barCambiarEstatus});
        RibbonControl.LargeImages = imageCollectionRibbon;
        RibbonControl.MaxItemId = 32;
        RibbonControl.Pages.AddRange(new RibbonPage[] { rpVerification });
        RibbonControl.SearchEditItem.Alignment = BarItemLinkAlignment.Right;
        RibbonControl.SearchEditItem.EditWidth = 150;
        RibbonControl.SearchEditItem.Id = -5000;
        RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
        RibbonControl.Size = new Size(868, 141);
        RibbonControl.Toolbar.ShowCustomizeItem = false;
        // 
        // ClientPanel
        // 
        ClientPanel.Controls.Add(layoutControl);
        ClientPanel.Location = new Point(0, 141);
        ClientPanel.Size = new Size(868, 434);
        // 
        // GeneralSmallImageCollection
        // 
        GeneralSmallImageCollection.ImageStream = (ImageCollectionStreamer)resources.GetObject(ResourceStrings.acb(-136590499));
        GeneralSmallImageCollection.Images.SetKeyName(0, ResourceStrings.acb(-136590705));
        GeneralSmallImageCollection.Images.SetKeyName(1, ResourceStrings.acb(-136590703));
        GeneralSmallImageCollection.Images.SetKeyName(2, ResourceStrings.acb(-136590617));
        GeneralSmallImageCollection.Images.SetKeyName(3, ResourceStrings.acb(-136590648));
        GeneralSmallImageCollection.Images.SetKeyName(4, ResourceStrings.acb(-136590629));
        GeneralSmallImageCollection.Images.SetKeyName(5, ResourceStrings.acb(-136603182));
        GeneralSmallImageCollection.Images.SetKeyName(6, ResourceStrings.acb(-136603353));
        // 
        // rpVerification
        // 
        rpVerification.Groups.AddRange(new RibbonPageGroup[] {
            rpgVerification,
            rpgSatellite,
            rpgDetail,
            rpgStatus,
            rpgExport});
        rpVerification.Name = ResourceStrings.acb(-136604463);
        rpVerification.Text = ResourceStrings.acb(-136587376);
        // 
        // rpgVerification
        // 
        rpgVerification.ItemLinks.Add(beLNVerificar);
        rpgVerification.ItemLinks.Add(beLNSave);
        rpgVerification.ItemLinks.Add(beLNQuery);
        rpgVerification.ItemLinks.Add(btnSendRequest);
        rpgVerification.ItemLinks.Add(beLNAcuseVerificados);
        rpgVerification.ItemLinks.Add(btnOpenFilter);
        rpgVerification.Name = ResourceStrings.acb(-136587338);
        rpgVerification.Text = ResourceStrings.acb(-136606161);
        // 
        // beLNVerificar
        // 
        beLNVerificar.Caption = ResourceStrings.acb(-136606161);
        beLNVerificar.Id = 10;
        beLNVerificar.ImageOptions.LargeImageIndex = 1;
        beLNVerificar.Name = ResourceStrings.acb(-136604622);
        beLNVerificar.RibbonStyle = RibbonItemStyles.All;
        beLNVerificar.ItemClick += new ItemClickEventHandler(BtoQueryHistory_ItemClick);
        // 
        // beLNSave
        // 
        beLNSave.Caption = ResourceStrings.acb(-136589170);
        beLNSave.Id = 9;
        beLNSave.ImageOptions.LargeImageIndex = 0;
        beLNSave.Name = ResourceStrings.acb(-136586778);
        beLNSave.RibbonStyle = RibbonItemStyles.Large;
        beLNSave.Visibility = BarItemVisibility.OnlyInCustomizing;
        // 
        // beLNQuery
        // 
        beLNQuery.Caption = ResourceStrings.acb(-136587293);
        beLNQuery.Id = 12;
        beLNQuery.ImageOptions.LargeImageIndex = 5;
        beLNQuery.Name = ResourceStrings.acb(-136604641);
        beLNQuery.RibbonStyle = RibbonItemStyles.Large;
        beLNQuery.Visibility = BarItemVisibility.OnlyInCustomizing;
        // 
        // btnSendRequest
        // 
        btnSendRequest.Caption = ResourceStrings.acb(-136588749);
        btnSendRequest.Id = 13;
        btnSendRequest.ImageOptions.LargeImageIndex = 4;
        btnSendRequest.Name = ResourceStrings.acb(-136604546);
        btnSendRequest.RibbonStyle = RibbonItemStyles.Large;
        btnSendRequest.ItemClick += new ItemClickEventHandler(BtnSendRequest_ItemClick);
        // 
        // beLNAcuseVerificados
        // 
        beLNAcuseVerificados.Caption = ResourceStrings.acb(-136604595);
        beLNAcuseVerificados.Enabled = false;
        beLNAcuseVerificados.Id = 26;
        beLNAcuseVerificados.ImageOptions.LargeImageIndex = 2;
        beLNAcuseVerificados.Name = ResourceStrings.acb(-136603735);
        beLNAcuseVerificados.RibbonStyle = RibbonItemStyles.Large;
        beLNAcuseVerificados.ItemClick += new ItemClickEventHandler(btnPrintAcuse_ItemClick);
        // 
        // btnOpenFilter
        // 
        btnOpenFilter.Caption = ResourceStrings.acb(-136603381);
        btnOpenFilter.Id = 27;
        btnOpenFilter.ImageOptions.LargeImageIndex = 3;
        btnOpenFilter.Name = ResourceStrings.acb(-136603376);
        btnOpenFilter.RibbonStyle = RibbonItemStyles.Large;
        btnOpenFilter.ItemClick += new ItemClickEventHandler(BtnOpenFilter_ItemClick);
        // 
        // rpgSatellite
        // 
        rpgSatellite.ItemLinks.Add(btnRunProcess);
        rpgSatellite.ItemLinks.Add(BYSSatTotal);
        rpgSatellite.Name = ResourceStrings.acb(-136585909);
        rpgSatellite.Text = ResourceStrings.acb(-136603722);
        // 
        // btnRunProcess
        // 
        btnRunProcess.Caption = ResourceStrings.acb(-136588439);
        btnRunProcess.Id = 24;
        btnRunProcess.ImageOptions.LargeImageIndex = 9;
        btnRunProcess.Name = ResourceStrings.acb(-136603751);
        btnRunProcess.RibbonStyle = RibbonItemStyles.Large;
        btnRunProcess.ItemClick += new ItemClickEventHandler(lcbCloseSat_ItemClick);
        // 
        // BYSSatTotal
        // 
        BYSSatTotal.Caption = ResourceStrings.acb(-136586715);
        BYSSatTotal.Id = 25;
        BYSSatTotal.ImageOptions.LargeImageIndex = 8;
        BYSSatTotal.Name = ResourceStrings.acb(-136603663);
        BYSSatTotal.RibbonStyle = RibbonItemStyles.Large;
        BYSSatTotal.ItemClick += new ItemClickEventHandler(ConsultBYSSatTotal_ItemClick);
        // 
        // rpgDetail
        // 
        rpgDetail.ItemLinks.Add(barValForE);
        rpgDetail.Name = ResourceStrings.acb(-136603858);
        rpgDetail.Text = ResourceStrings.acb(-136586349);
        // 
        // barValForE
        // 
        barValForE.Caption = ResourceStrings.acb(-136603849);
        barValForE.Enabled = false;
        barValForE.Id = 18;
        barValForE.ImageOptions.LargeImageIndex = 7;
        barValForE.Name = ResourceStrings.acb(-136603877);
        barValForE.RibbonStyle = RibbonItemStyles.Large;
        barValForE.ItemClick += new ItemClickEventHandler(BtnRevForCertificate_ItemClick);
        // 
        // rpgStatus
        // 
        rpgStatus.ItemLinks.Add(barSubItem1);
        rpgStatus.ItemLinks.Add(barCambiarEstatus);
        rpgStatus.Name = ResourceStrings.acb(-136603278);
        rpgStatus.Text = ResourceStrings.acb(-136603297);
        // 
        // barSubItem1
        // 
        barSubItem1.Caption = ResourceStrings.acb(-136603461);
        barSubItem1.Enabled = false;
        barSubItem1.Id = 23;
        barSubItem1.ImageOptions.LargeImageIndex = 6;
        barSubItem1.Name = ResourceStrings.acb(-136603810);
        barSubItem1.RibbonStyle = RibbonItemStyles.Large;
        // 
        // barCambiarEstatus
        // 
        barCambiarEstatus.Caption = ResourceStrings.acb(-136579023);
        barCambiarEstatus.Id = 31;
        barCambiarEstatus.ImageOptions.LargeImageIndex = 11;
        barCambiarEstatus.Name = ResourceStrings.acb(-136603512);
        barCambiarEstatus.RibbonStyle = RibbonItemStyles.Large;
        // 
        // rpgExport
        // 
        rpgExport.ItemLinks.Add(BeLNXLSXEstatus);
        rpgExport.Name = ResourceStrings.acb(-136582402);
        rpgExport.Text = ResourceStrings.acb(-136588699);
        // 
        // BeLNXLSXEstatus
        // 
        BeLNXLSXEstatus.Caption = ResourceStrings.acb(-136583240);
        BeLNXLSXEstatus.Id = 11;
        BeLNXLSXEstatus.ImageOptions.LargeImageIndex = 10;
        BeLNXLSXEstatus.Name = ResourceStrings.acb(-136587243);
        BeLNXLSXEstatus.RibbonStyle = RibbonItemStyles.Large;
        BeLNXLSXEstatus.ItemClick += new ItemClickEventHandler(BeLNXLSXEstatus_ItemClick);
        // 
        // imageCollectionLarge
        // 
        imageCollectionLarge.ImageSize = new Size(32, 32);
        imageCollectionLarge.ImageStream = (ImageCollectionStreamer)resources.GetObject(ResourceStrings.acb(-136587402));
        imageCollectionLarge.Images.SetKeyName(0, ResourceStrings.acb(-136586796));
        imageCollectionLarge.Images.SetKeyName(1, ResourceStrings.acb(-136604012));
        imageCollectionLarge.Images.SetKeyName(2, ResourceStrings.acb(-136603953));
        imageCollectionLarge.Images.SetKeyName(3, ResourceStrings.acb(-136604098));
        imageCollectionLarge.Images.SetKeyName(4, ResourceStrings.acb(-136606429));
        imageCollectionLarge.Images.SetKeyName(5, ResourceStrings.acb(-136587542));
        imageCollectionLarge.Images.SetKeyName(6, ResourceStrings.acb(-136604078));
        imageCollectionLarge.Images.SetKeyName(7, ResourceStrings.acb(-136605250));
        imageCollectionLarge.Images.SetKeyName(8, ResourceStrings.acb(-136583872));
        imageCollectionLarge.Images.SetKeyName(9, ResourceStrings.acb(-136583822));
        imageCollectionLarge.Images.SetKeyName(10, ResourceStrings.acb(-136603500));
        imageCollectionLarge.Images.SetKeyName(11, ResourceStrings.acb(-136603397));
        // 
        // layoutControl
        // 
        layoutControl.Controls.Add(lblSatValue);
        layoutControl.Controls.Add(lblBalanceTitle);
        layoutControl.Controls.Add(lblSatTitle);
        layoutControl.Controls.Add(lblBalanceValue);
        layoutControl.Controls.Add(lblTotalsTitle);
        layoutControl.Controls.Add(lblTotalsValue);
        layoutControl.Controls.Add(lblRequestValue);
        layoutControl.Controls.Add(xtcArticle69B);
        layoutControl.Controls.Add(lblRequestTitle);
        layoutControl.Dock = DockStyle.Fill;
        layoutControl.Location = new Point(0, 0);
        layoutControl.Name = ResourceStrings.acb(-136589032);
        layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1045, 416, 650, 400);
        layoutControl.Root = layoutRoot;
        layoutControl.Size = new Size(868, 434);
        layoutControl.TabIndex = 0;
        layoutControl.Text = ResourceStrings.acb(-136589032);
        // 
        // lblSatValue
        // 
        lblSatValue.Location = new Point(389, 19);
        lblSatValue.Name = ResourceStrings.acb(-136602711);
        lblSatValue.Size = new Size(162, 13);
        lblSatValue.StyleController = layoutControl;
        lblSatValue.TabIndex = 19;
        lblSatValue.Text = ResourceStrings.acb(-136602737);
        // 
        // lblBalanceTitle
        // 
        lblBalanceTitle.Appearance.Font = new Font(ResourceStrings.acb(-136589205), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblBalanceTitle.Appearance.Options.UseFont = true;
        lblBalanceTitle.Location = new Point(555, 19);
        lblBalanceTitle.Name = ResourceStrings.acb(-136602665);
        lblBalanceTitle.Size = new Size(121, 13);
        lblBalanceTitle.StyleController = layoutControl;
        lblBalanceTitle.TabIndex = 18;
        lblBalanceTitle.Text = ResourceStrings.acb(-136601729);
        // 
        // lblSatTitle
        // 
        lblSatTitle.Appearance.Font = new Font(ResourceStrings.acb(-136589205), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblSatTitle.Appearance.Options.UseFont = true;
        lblSatTitle.Location = new Point(208, 19);
        lblSatTitle.Name = ResourceStrings.acb(-136602829);
        lblSatTitle.Size = new Size(177, 13);
        lblSatTitle.StyleController = layoutControl;
        lblSatTitle.TabIndex = 17;
        lblSatTitle.Text = ResourceStrings.acb(-136601933);
        // 
        // lblBalanceValue
        // 
        lblBalanceValue.Location = new Point(680, 19);
        lblBalanceValue.Name = ResourceStrings.acb(-136602849);
        lblBalanceValue.Size = new Size(156, 13);
        lblBalanceValue.StyleController = layoutControl;
        lblBalanceValue.TabIndex = 16;
        lblBalanceValue.Text = ResourceStrings.acb(-136602755);
        // 
        // lblTotalsTitle
        // 
        lblTotalsTitle.Appearance.Font = new Font(ResourceStrings.acb(-136589205), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblTotalsTitle.Appearance.Options.UseFont = true;
        lblTotalsTitle.Appearance.Options.UseTextOptions = true;
        lblTotalsTitle.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        lblTotalsTitle.ImageAlignToText = ImageAlignToText.LeftCenter;
        lblTotalsTitle.Location = new Point(180, 2);
        lblTotalsTitle.Name = ResourceStrings.acb(-136602952);
        lblTotalsTitle.Size = new Size(168, 13);
        lblTotalsTitle.StyleController = layoutControl;
        lblTotalsTitle.TabIndex = 12;
        lblTotalsTitle.Text = ResourceStrings.acb(-136602211);
        // 
        // lblTotalsValue
        // 
        lblTotalsValue.Location = new Point(352, 2);
        lblTotalsValue.Name = ResourceStrings.acb(-136602937);
        lblTotalsValue.Size = new Size(148, 13);
        lblTotalsValue.StyleController = layoutControl;
        lblTotalsValue.TabIndex = 11;
        // 
        // lblRequestValue
        // 
        lblRequestValue.Location = new Point(675, 2);
        lblRequestValue.Name = ResourceStrings.acb(-136603078);
        lblRequestValue.Size = new Size(160, 13);
        lblRequestValue.StyleController = layoutControl;
        lblRequestValue.TabIndex = 10;
        // 
        // xtcArticle69B
        // 
        xtcArticle69B.Location = new Point(2, 56);
        xtcArticle69B.Name = ResourceStrings.acb(-136605345);
        xtcArticle69B.SelectedTabPage = tpNotFound;
        xtcArticle69B.Size = new Size(864, 376);
        xtcArticle69B.TabIndex = 4;
        xtcArticle69B.TabPages.AddRange(new XtraTabPage[] {
            tpNotFound,
            tpVerified,
            tpPendingPayment,
            tpPendingSat});
        xtcArticle69B.SelectedPageChanged += new TabPageChangedEventHandler(XtcArticle69B_SelectedPageChanged);
        // 
        // tpNotFound
        // 
        tpNotFound.Controls.Add(gcNotFound);
        tpNotFound.Name = ResourceStrings.acb(-136603130);
        tpNotFound.Size = new Size(862, 351);
        tpNotFound.Text = ResourceStrings.acb(-136603025);
        // 
        // gcNotFound
        // 
        gcNotFound.Dock = DockStyle.Fill;
        gcNotFound.Location = new Point(0, 0);
        gcNotFound.MainView = cvNotFound;
        gcNotFound.MenuManager = RibbonControl;
        gcNotFound.Name = ResourceStrings.acb(-136603015);
        gcNotFound.Size = new Size(862, 351);
        gcNotFound.TabIndex = 1;
        gcNotFound.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { cvNotFound });
        // 
        // cvNotFound
        // 
        cvNotFound.GridControl = gcNotFound;
        cvNotFound.Name = ResourceStrings.acb(-136608121);
        cvNotFound.OptionsBehavior.Editable = false;
        cvNotFound.OptionsFind.AlwaysVisible = true;
        cvNotFound.OptionsPrint.AutoWidth = false;
        cvNotFound.OptionsView.ColumnAutoWidth = false;
        cvNotFound.OptionsView.ShowFooter = true;
        // 
        // tpVerified
        // 
        tpVerified.Controls.Add(gcVerified);
        tpVerified.Name = ResourceStrings.acb(-136603066);
        tpVerified.Size = new Size(862, 351);
        tpVerified.Text = ResourceStrings.acb(-136586715);
        // 
        // gcVerified
        // 
        gcVerified.Dock = DockStyle.Fill;
        gcVerified.Location = new Point(0, 0);
        gcVerified.MainView = cvVerified;
        gcVerified.MenuManager = RibbonControl;
        gcVerified.Name = ResourceStrings.acb(-136600149);
        gcVerified.RepositoryItems.AddRange(new RepositoryItem[] {
            repositoryItemCheckedComboBoxEdit1,
            repositoryItemCheckEdit1,
            repositoryItemCheckEdit2});
        gcVerified.Size = new Size(862, 351);
        gcVerified.TabIndex = 6;
        gcVerified.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { cvVerified });
        // 
        // cvVerified
        // 
        cvVerified.GridControl = gcVerified;
        cvVerified.Name = ResourceStrings.acb(-136600132);
        cvVerified.OptionsBehavior.Editable = false;
        cvVerified.OptionsFind.AlwaysVisible = true;
        cvVerified.OptionsPrint.AutoWidth = false;
        cvVerified.OptionsView.ColumnAutoWidth = false;
        cvVerified.OptionsView.ShowFooter = true;
        // 
        // repositoryItemCheckedComboBoxEdit1
        // 
        repositoryItemCheckedComboBoxEdit1.Name = ResourceStrings.acb(-136605448);
        // 
        // repositoryItemCheckEdit1
        // 
        repositoryItemCheckEdit1.AutoHeight = false;
        repositoryItemCheckEdit1.CheckStyle = CheckStyles.Style16;
        repositoryItemCheckEdit1.ImageOptions.ImageChecked = ImageResources.bmp();
        repositoryItemCheckEdit1.ImageOptions.ImageGrayed = ImageResources.bml();
        repositoryItemCheckEdit1.ImageOptions.ImageUnchecked = ImageResources.bml();
        repositoryItemCheckEdit1.Name = ResourceStrings.acb(-136605656);
        // 
        // repositoryItemCheckEdit2
        // 
        repositoryItemCheckEdit2.AutoHeight = false;
        repositoryItemCheckEdit2.Name = ResourceStrings.acb(-136605669);
        // 
        // tpPendingPayment
        // 
        tpPendingPayment.Controls.Add(gcPendingsPayment);
        tpPendingPayment.Name = ResourceStrings.acb(-136600190);
        tpPendingPayment.Size = new Size(862, 351);
        tpPendingPayment.Text = ResourceStrings.acb(-136600169);
        // 
        // gcPendingsPayment
        // 
        gcPendingsPayment.Dock = DockStyle.Fill;
        gcPendingsPayment.Location = new Point(0, 0);
        gcPendingsPayment.MainView = cvPendingsPayment;
        gcPendingsPayment.MenuManager = RibbonControl;
        gcPendingsPayment.Name = ResourceStrings.acb(-136600125);
        gcPendingsPayment.Size = new Size(862, 351);
        gcPendingsPayment.TabIndex = 5;
        gcPendingsPayment.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { cvPendingsPayment });
        // 
        // cvPendingsPayment
        // 
        cvPendingsPayment.GridControl = gcPendingsPayment;
        cvPendingsPayment.Name = ResourceStrings.acb(-136600108);
        cvPendingsPayment.OptionsBehavior.Editable = false;
        cvPendingsPayment.OptionsFind.AlwaysVisible = true;
        cvPendingsPayment.OptionsView.ColumnAutoWidth = false;
        cvPendingsPayment.OptionsView.ShowFooter = true;
        // 
        // tpPendingSat
        // 
        tpPendingSat.Controls.Add(gcPendingsSat);
        tpPendingSat.Name = ResourceStrings.acb(-136600262);
        tpPendingSat.Size = new Size(862, 351);
        tpPendingSat.Text = ResourceStrings.acb(-136583930);
        // 
        // gcPendingsSat
        // 
        gcPendingsSat.Dock = DockStyle.Fill;
        gcPendingsSat.Location = new Point(0, 0);
        gcPendingsSat.MainView = cvPendingsSat;
        gcPendingsSat.MenuManager = RibbonControl;
        gcPendingsSat.Name = ResourceStrings.acb(-136600305);
        gcPendingsSat.Size = new Size(862, 351);
        gcPendingsSat.TabIndex = 5;
        gcPendingsSat.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { cvPendingsSat });
        // 
        // cvPendingsSat
        // 
        cvPendingsSat.GridControl = gcPendingsSat;
        cvPendingsSat.Name = ResourceStrings.acb(-136600209);
        cvPendingsSat.OptionsBehavior.Editable = false;
        cvPendingsSat.OptionsFind.AlwaysVisible = true;
        cvPendingsSat.OptionsView.ColumnAutoWidth = false;
        cvPendingsSat.OptionsView.ShowFooter = true;
        // 
        // lblRequestTitle
        // 
        lblRequestTitle.Appearance.Font = new Font(ResourceStrings.acb(-136589205), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblRequestTitle.Appearance.Options.UseFont = true;
        lblRequestTitle.Location = new Point(504, 2);
        lblRequestTitle.Name = ResourceStrings.acb(-136600248);
        lblRequestTitle.Size = new Size(167, 13);
        lblRequestTitle.StyleController = layoutControl;
        lblRequestTitle.TabIndex = 9;
        lblRequestTitle.Text = ResourceStrings.acb(-136607425);
        // 
        // layoutRoot
        // 
        layoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
        layoutRoot.GroupBordersVisible = false;
        layoutRoot.Items.AddRange(new BaseLayoutItem[] {
            lciTabs,
            esiTopLeft,
            lciRequestTitle,
            esiTopRight,
            lciRequestValue,
            lciTotalsValue,
            lciTotalsTitle,
            esiMiddleLeft,
            esiSpacer,
            lciBalanceValue,
            lciSatTitle,
            lciBalanceTitle,
            lciSatValue,
            esiMiddleRight});
        layoutRoot.Name = ResourceStrings.acb(-136589257);
        layoutRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        layoutRoot.Size = new Size(868, 434);
        layoutRoot.TextVisible = false;
        // 
        // lciTabs
        // 
        lciTabs.Control = xtcArticle69B;
        lciTabs.Location = new Point(0, 54);
        lciTabs.Name = ResourceStrings.acb(-136589310);
        lciTabs.Size = new Size(868, 380);
        lciTabs.TextSize = new Size(0, 0);
        lciTabs.TextVisible = false;
        // 
        // esiTopLeft
        // 
        esiTopLeft.AllowHotTrack = false;
        esiTopLeft.Location = new Point(0, 0);
        esiTopLeft.Name = ResourceStrings.acb(-136602120);
        esiTopLeft.Size = new Size(178, 17);
        esiTopLeft.TextSize = new Size(0, 0);
        // 
        // lciRequestTitle
        // 
        lciRequestTitle.Control = lblRequestTitle;
        lciRequestTitle.Location = new Point(502, 0);
        lciRequestTitle.Name = ResourceStrings.acb(-136585116);
        lciRequestTitle.Size = new Size(171, 17);
        lciRequestTitle.TextSize = new Size(0, 0);
        lciRequestTitle.TextVisible = false;
        // 
        // esiTopRight
        // 
        esiTopRight.AllowHotTrack = false;
        esiTopRight.Location = new Point(837, 0);
        esiTopRight.MaxSize = new Size(31, 17);
        esiTopRight.MinSize = new Size(31, 17);
        esiTopRight.Name = ResourceStrings.acb(-136602174);
        esiTopRight.Size = new Size(31, 17);
        esiTopRight.SizeConstraintsType = SizeConstraintsType.Custom;
        esiTopRight.TextSize = new Size(0, 0);
        // 
        // lciRequestValue
        // 
        lciRequestValue.Control = lblRequestValue;
        lciRequestValue.Location = new Point(673, 0);
        lciRequestValue.MaxSize = new Size(164, 17);
        lciRequestValue.MinSize = new Size(164, 17);
        lciRequestValue.Name = ResourceStrings.acb(-136585150);
        lciRequestValue.Size = new Size(164, 17);
        lciRequestValue.SizeConstraintsType = SizeConstraintsType.Custom;
        lciRequestValue.TextSize = new Size(0, 0);
        lciRequestValue.TextVisible = false;
        // 
        // lciTotalsValue
        // 
        lciTotalsValue.Control = lblTotalsValue;
        lciTotalsValue.Location = new Point(350, 0);
        lciTotalsValue.MaxSize = new Size(152, 17);
        lciTotalsValue.MinSize = new Size(152, 17);
        lciTotalsValue.Name = ResourceStrings.acb(-136608912);
        lciTotalsValue.Size = new Size(152, 17);
        lciTotalsValue.SizeConstraintsType = SizeConstraintsType.Custom;
        lciTotalsValue.TextSize = new Size(0, 0);
        lciTotalsValue.TextVisible = false;
        // 
        // lciTotalsTitle
        // 
        lciTotalsTitle.Control = lblTotalsTitle;
        lciTotalsTitle.Location = new Point(178, 0);
        lciTotalsTitle.MaxSize = new Size(172, 17);
        lciTotalsTitle.MinSize = new Size(172, 17);
        lciTotalsTitle.Name = ResourceStrings.acb(-136608930);
        lciTotalsTitle.Size = new Size(172, 17);
        lciTotalsTitle.SizeConstraintsType = SizeConstraintsType.Custom;
        lciTotalsTitle.TextSize = new Size(0, 0);
        lciTotalsTitle.TextVisible = false;
        // 
        // esiMiddleLeft
        // 
        esiMiddleLeft.AllowHotTrack = false;
        esiMiddleLeft.Location = new Point(0, 17);
        esiMiddleLeft.Name = ResourceStrings.acb(-136588290);
        esiMiddleLeft.Size = new Size(206, 17);
        esiMiddleLeft.TextSize = new Size(0, 0);
        // 
        // esiSpacer
        // 
        esiSpacer.AllowHotTrack = false;
        esiSpacer.Location = new Point(0, 34);
        esiSpacer.MaxSize = new Size(868, 20);
        esiSpacer.MinSize = new Size(868, 20);
        esiSpacer.Name = ResourceStrings.acb(-136584534);
        esiSpacer.Size = new Size(868, 20);
        esiSpacer.SizeConstraintsType = SizeConstraintsType.Custom;
        esiSpacer.TextSize = new Size(0, 0);
        // 
        // lciBalanceValue
        // 
        lciBalanceValue.Control = lblBalanceValue;
        lciBalanceValue.Location = new Point(678, 17);
        lciBalanceValue.MaxSize = new Size(160, 17);
        lciBalanceValue.MinSize = new Size(160, 17);
        lciBalanceValue.Name = ResourceStrings.acb(-136584516);
        lciBalanceValue.Size = new Size(160, 17);
        lciBalanceValue.SizeConstraintsType = SizeConstraintsType.Custom;
        lciBalanceValue.TextSize = new Size(0, 0);
        lciBalanceValue.TextVisible = false;
        // 
        // lciSatTitle
        // 
        lciSatTitle.Control = lblSatTitle;
        lciSatTitle.Location = new Point(206, 17);
        lciSatTitle.Name = ResourceStrings.acb(-136588352);
        lciSatTitle.Size = new Size(181, 17);
        lciSatTitle.TextSize = new Size(0, 0);
        lciSatTitle.TextVisible = false;
        // 
        // lciBalanceTitle
        // 
        lciBalanceTitle.Control = lblBalanceTitle;
        lciBalanceTitle.Location = new Point(553, 17);
        lciBalanceTitle.Name = ResourceStrings.acb(-136584571);
        lciBalanceTitle.Size = new Size(125, 17);
        lciBalanceTitle.TextSize = new Size(0, 0);
        lciBalanceTitle.TextVisible = false;
        // 
        // lciSatValue
        // 
        lciSatValue.Control = lblSatValue;
        lciSatValue.Location = new Point(387, 17);
        lciSatValue.Name = ResourceStrings.acb(-136588399);
        lciSatValue.Size = new Size(166, 17);
        lciSatValue.TextSize = new Size(0, 0);
        lciSatValue.TextVisible = false;
        // 
        // esiMiddleRight
        // 
        esiMiddleRight.AllowHotTrack = false;
        esiMiddleRight.Location = new Point(838, 17);
        esiMiddleRight.MaxSize = new Size(30, 17);
        esiMiddleRight.MinSize = new Size(30, 17);
        esiMiddleRight.Name = ResourceStrings.acb(-136584478);
        esiMiddleRight.Size = new Size(30, 17);
        esiMiddleRight.SizeConstraintsType = SizeConstraintsType.Custom;
        esiMiddleRight.TextSize = new Size(0, 0);
        // 
        // repositoryItemCheckedComboBoxEdit2
        // 
        repositoryItemCheckedComboBoxEdit2.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
        repositoryItemCheckedComboBoxEdit2.Name = ResourceStrings.acb(-136602156);
        // 
        // simpleSeparator
        // 
        simpleSeparator.AllowHotTrack = false;
        simpleSeparator.Location = new Point(0, 46);
        simpleSeparator.Name = ResourceStrings.acb(-136602362);
        simpleSeparator.Size = new Size(865, 2);
        // 
        // btnSatInform
        // 
        btnSatInform.Caption = ResourceStrings.acb(-136600398);
        btnSatInform.Id = 28;
        btnSatInform.ImageOptions.LargeImageIndex = 23;
        btnSatInform.Name = ResourceStrings.acb(-136600422);
        btnSatInform.RibbonStyle = RibbonItemStyles.Large;
        // 
        // imageCollectionRibbon
        // 
        imageCollectionRibbon.ImageSize = new Size(32, 32);
        imageCollectionRibbon.ImageStream = (ImageCollectionStreamer)resources.GetObject(ResourceStrings.acb(-136600325));
        imageCollectionRibbon.Images.SetKeyName(0, ResourceStrings.acb(-136600354));
        imageCollectionRibbon.Images.SetKeyName(1, ResourceStrings.acb(-136605718));
        imageCollectionRibbon.Images.SetKeyName(2, ResourceStrings.acb(-136600532));
        imageCollectionRibbon.Images.SetKeyName(3, ResourceStrings.acb(-136600567));
        imageCollectionRibbon.Images.SetKeyName(4, ResourceStrings.acb(-136606429));
        imageCollectionRibbon.Images.SetKeyName(5, ResourceStrings.acb(-136587542));
        imageCollectionRibbon.Images.SetKeyName(6, ResourceStrings.acb(-136604078));
        imageCollectionRibbon.Images.SetKeyName(7, ResourceStrings.acb(-136600555));
        imageCollectionRibbon.Images.SetKeyName(8, ResourceStrings.acb(-136600451));
        imageCollectionRibbon.Images.SetKeyName(9, ResourceStrings.acb(-136600488));
        imageCollectionRibbon.Images.SetKeyName(10, ResourceStrings.acb(-136603500));
        imageCollectionRibbon.Images.SetKeyName(11, ResourceStrings.acb(-136599641));
        // 
        // VerificationForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(868, 599);
        IconOptions.Icon = (Icon)resources.GetObject(ResourceStrings.acb(-136599976));
        Name = ResourceStrings.acb(-136601153);
        Text = string.Empty;
        Load += new EventHandler(VerificationForm_Load);
        ((ISupportInitialize)RibbonControl).EndInit();
        ((ISupportInitialize)ClientPanel).EndInit();
        ClientPanel.ResumeLayout(false);
        ((ISupportInitialize)GeneralSmallImageCollection).EndInit();
        ((ISupportInitialize)RepositoryItemProgressBar1).EndInit();
        ((ISupportInitialize)imageCollectionLarge).EndInit();
        ((ISupportInitialize)layoutControl).EndInit();
        layoutControl.ResumeLayout(false);
        ((ISupportInitialize)xtcArticle69B).EndInit();
        xtcArticle69B.ResumeLayout(false);
        tpNotFound.ResumeLayout(false);
        ((ISupportInitialize)gcNotFound).EndInit();
        ((ISupportInitialize)cvNotFound).EndInit();
        tpVerified.ResumeLayout(false);
        ((ISupportInitialize)gcVerified).EndInit();
        ((ISupportInitialize)cvVerified).EndInit();
        ((ISupportInitialize)repositoryItemCheckedComboBoxEdit1).EndInit();
        ((ISupportInitialize)repositoryItemCheckEdit1).EndInit();
        ((ISupportInitialize)repositoryItemCheckEdit2).EndInit();
        tpPendingPayment.ResumeLayout(false);
        ((ISupportInitialize)gcPendingsPayment).EndInit();
        ((ISupportInitialize)cvPendingsPayment).EndInit();
        tpPendingSat.ResumeLayout(false);
        ((ISupportInitialize)gcPendingsSat).EndInit();
        ((ISupportInitialize)cvPendingsSat).EndInit();
        ((ISupportInitialize)layoutRoot).EndInit();
        ((ISupportInitialize)lciTabs).EndInit();
        ((ISupportInitialize)esiTopLeft).EndInit();
        ((ISupportInitialize)lciRequestTitle).EndInit();
        ((ISupportInitialize)esiTopRight).EndInit();
        ((ISupportInitialize)lciRequestValue).EndInit();
        ((ISupportInitialize)lciTotalsValue).EndInit();
        ((ISupportInitialize)lciTotalsTitle).EndInit();
        ((ISupportInitialize)esiMiddleLeft).EndInit();
        ((ISupportInitialize)esiSpacer).EndInit();
        ((ISupportInitialize)lciBalanceValue).EndInit();
        ((ISupportInitialize)lciSatTitle).EndInit();
        ((ISupportInitialize)lciBalanceTitle).EndInit();
        ((ISupportInitialize)lciSatValue).EndInit();
        ((ISupportInitialize)esiMiddleRight).EndInit();
        ((ISupportInitialize)repositoryItemCheckedComboBoxEdit2).EndInit();
        ((ISupportInitialize)simpleSeparator).EndInit();
        ((ISupportInitialize)imageCollectionRibbon).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion Designer

    [Serializable]
    private sealed partial class DelegateCache
    {
        /// <summary>
        /// Static delegates built lazily in UpdateRowsStatus and reused by every call and every
        /// form instance.
        /// </summary>
        public static Action<DataRow> VerifiedRowAction;
        /// <summary>
        /// Like VerifiedRowAction, this is bound once in UpdateRowsStatus and kept for the life of
        /// the process.
        /// </summary>
        public static Action<DataRow> PendingPaymentRowAction;
        /// <summary>
        /// Bound once in UpdateRowsStatus for the pending-SAT table and kept for the life of the
        /// process.
        /// </summary>
        public static Action<DataRow> PendingSatRowAction;
        /// <summary>
        /// The single instance whose Mark methods the three static delegates are bound to. Being
        /// static readonly, it is created once per process.
        /// </summary>
        public static readonly DelegateCache SharedInstance = new DelegateCache();
    }

    private sealed partial class RowFilterState
    {
        /// <summary>
        /// Carries the status text for the handlers bound to this instance during one
        /// UpdateRowsStatus call.
        /// </summary>
        public string FilterText;
        /// <summary>
        /// Null until UpdateRowsStatus first needs it. It is then bound to this instance's Set
        /// method and reused for the rest of the call.
        /// </summary>
        public Action<DataRow> VerifiedRowHandler;
        /// <summary>
        /// Bound on first use to SetPendingPaymentStatus of this instance.
        /// </summary>
        public Action<DataRow> PendingPaymentRowHandler;
        /// <summary>
        /// Bound on first use to SetPendingSatStatus of this instance.
        /// </summary>
        public Action<DataRow> PendingSatRowHandler;
        /// <summary>
        /// Bound on first use to SetNotFoundStatus of this instance. Unlike the other three tables,
        /// the not-found table has no static counterpart.
        /// </summary>
        public Action<DataRow> NotFoundRowHandler;
    }
}
