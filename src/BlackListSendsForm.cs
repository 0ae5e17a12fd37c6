/*
 * A window for keeping a list of email sends tied to a group, user or job. It lets the user add
 * entries through a capture panel and delete rows ticked in a grid. Every request goes through
 * permisosBL, and before each call the form sets the same three flags on it. All results come back
 * through PermisosBL_OnCallback, keyed by a step name. Those results fill the combo boxes, the
 * grid and the email lookup table, and they show or hide the loading splash. The Load handler must
 * run first, because it creates permisosBL, the splash and the grid-bound row selector that the
 * other handlers use.
 */
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using System;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class BlackListSendsForm : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
{
    
    /// <summary>
    /// Created in the Load handler, so callbacks that show or hide it need Load to have run first.
    /// </summary>
    private LORVAVEX.PROCNASA.Controls.CTRL_LoadingSplash loadingSplash;
    
    private CLS_PermisosBL permisosBL;
    
    /// <summary>
    /// Built with the form; nothing in this class calls into it.
    /// </summary>
    private CLS_EnviosConcentradoBAL enviosConcentradoBAL = new CLS_EnviosConcentradoBAL();
    
    private DataTable auxiliaryTable = new DataTable();
    
    private DataTable secondaryTable = new DataTable();
    
    /// <summary>
    /// Starts as an empty table and is replaced whenever a callback carries the matching step.
    /// Until then, SearchEmail offers no rows.
    /// </summary>
    private DataTable emailsTable = new DataTable();
    
    /// <summary>
    /// This first instance is bound to no grid. Load swaps it for one bound to sendsGridView, and
    /// DeleteButton_Click passes that one to permisosBL.
    /// </summary>
    private GridCheckBoxRowSelector rowSelector = new GridCheckBoxRowSelector();
    
    private System.ComponentModel.IContainer components;
    
    private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
    
    private DevExpress.XtraEditors.GroupControl mainGroupControl;
    
    private DevExpress.XtraEditors.GroupControl captureGroupControl;
    
    private DevExpress.XtraLayout.LayoutControlGroup mainLayoutGroup;
    
    private DevExpress.XtraLayout.LayoutControlItem mainGroupItem;
    
    private DevExpress.XtraLayout.LayoutControl sendsLayoutControl;
    
    private DevExpress.XtraEditors.TextEdit emailTextEdit;
    
    private DevExpress.XtraEditors.ComboBoxEdit userOrGroupComboBox;
    
    private DevExpress.XtraGrid.GridControl sendsGridControl;
    
    private DevExpress.XtraGrid.Views.Grid.GridView sendsGridView;
    
    private DevExpress.XtraLayout.LayoutControlGroup sendsLayoutGroup;
    
    private DevExpress.XtraLayout.LayoutControlItem sendsGridItem;
    
    private DevExpress.XtraLayout.LayoutControl captureLayoutControl;
    
    private DevExpress.XtraEditors.ComboBoxEdit moduleComboBox;
    
    private DevExpress.XtraEditors.ComboBoxEdit typeComboBox;
    
    private DevExpress.XtraLayout.LayoutControlGroup captureLayoutGroup;
    
    private DevExpress.XtraLayout.LayoutControlItem typeItem;
    
    private DevExpress.XtraLayout.LayoutControlItem moduleItem;
    
    private DevExpress.XtraEditors.SimpleButton deleteButton;
    
    private DevExpress.Utils.ImageCollection buttonImages;
    
    private DevExpress.XtraEditors.SimpleButton newButton;
    
    private DevExpress.XtraLayout.EmptySpaceItem rightEmptySpace;
    
    private DevExpress.XtraLayout.LayoutControlItem newButtonItem;
    
    private DevExpress.XtraLayout.LayoutControlItem deleteButtonItem;
    
    private DevExpress.XtraLayout.EmptySpaceItem topEmptySpace;
    
    private DevExpress.XtraEditors.SimpleButton saveButton;
    
    private DevExpress.XtraEditors.SimpleButton cancelButton;
    
    private DevExpress.XtraGrid.Columns.GridColumn thirdColumn;
    
    private DevExpress.XtraGrid.Columns.GridColumn fourthColumn;
    
    private DevExpress.XtraLayout.LayoutControlItem userOrGroupItem;
    
    private DevExpress.XtraLayout.LayoutControlItem emailItem;
    
    private DevExpress.XtraLayout.EmptySpaceItem buttonsEmptySpace;
    
    private DevExpress.XtraLayout.LayoutControlItem saveButtonItem;
    
    private DevExpress.XtraLayout.LayoutControlItem cancelButtonItem;
    
    private DevExpress.XtraLayout.LayoutControlItem captureGroupItem;
    
    private DevExpress.XtraGrid.Columns.GridColumn secondColumn;
    
    private DevExpress.XtraGrid.Columns.GridColumn firstColumn;
    
    public BlackListSendsForm()
    {
     InitializeComponent();
    }
    
    /// <summary>
    /// Loads the group list before the type list. Clearing userOrGroupComboBox happens only in the
    /// type handler.
    /// </summary>
    private void BlackListSendsForm_Load(object sender, EventArgs e)
    {
     FormNameBarStaticItem.Caption = base.Name;
     // Binding the selector here, after InitializeComponent has built sendsGridView, is what makes
     // ticked rows countable in DeleteButton_Click.
     rowSelector = new GridCheckBoxRowSelector(sendsGridView);
     loadingSplash = new LORVAVEX.PROCNASA.Controls.CTRL_LoadingSplash(this);
     CLS_LorvavexProcess_Info processInfo = CreateProcessInfo();
     permisosBL = new CLS_PermisosBL(processInfo, string.Empty);
     // The handler is attached before any request, so no response step is missed.
     permisosBL.OnCallback += new CLS_PermisosBL.Callback(PermisosBL_OnCallback);
     permisosBL.SetIsAuto(false);
     permisosBL.SetWithForm(true);
     permisosBL.SetWithServer0(false);
     // Ordering the type names comes from Enum.GetNames, which sorts by the enum's underlying
     // values. So index 0 and index 1 below are its first two members by value.
     permisosBL.GetDefaultValues();
     moduleComboBox.SelectedIndex = 0;
     userOrGroupComboBox.SelectedIndex = 0;
        foreach (string typeName in Enum.GetNames(typeof(CLS_Enums_Info.TypeSends)))
        {
            typeComboBox.Properties.Items.Add(typeName);
        }
        // Setting index 0 raises SelectedIndexChanged, which triggers the first list request in
        // TypeComboBox_SelectedIndexChanged.
        typeComboBox.SelectedIndex = 0;
    }
    
    /// <summary>
    /// Relabels the second combo box and asks permisosBL for the matching list. The callback later
    /// clears and refills the combo with the returned rows.
    /// </summary>
    private void TypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
     permisosBL.SetIsAuto(false);
     permisosBL.SetWithForm(true);
     permisosBL.SetWithServer0(false);
        // The first two choices are picked by position. The third is picked by matching the text
        // against the Puesto enum name, so any other enum member makes no request.
        if (typeComboBox.SelectedIndex == 0)
        {
            userOrGroupItem.Text = ResourceStrings.GetString(-136583222);
            userOrGroupComboBox.Properties.Items.Clear();
            userOrGroupComboBox.SelectedIndex = 0;
            permisosBL.GetGroupsLN();
        }
        else
        {
            if (typeComboBox.SelectedIndex == 1)
            {
                userOrGroupItem.Text = ResourceStrings.GetString(-136583225);
                userOrGroupComboBox.Properties.Items.Clear();
                userOrGroupComboBox.SelectedIndex = 0;
                permisosBL.GetUsersLN();
            }
            else
            {
                if (typeComboBox.Text == CLS_Enums_Info.TypeSends.Puesto.ToString())
                {
                    userOrGroupItem.Text = ResourceStrings.GetString(-136583210);
                    userOrGroupComboBox.Properties.Items.Clear();
                    userOrGroupComboBox.SelectedIndex = 0;
                    permisosBL.GetJobLN();
                }
            }
        }
    }
    
    /// <summary>
    /// Shows the hidden capture panel and locks New and Delete until the entry is saved or
    /// cancelled.
    /// </summary>
    private void NewButton_Click(object sender, EventArgs e)
    {
        captureGroupItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        deleteButton.Enabled = false;
        newButton.Enabled = false;
    }
    
    /// <summary>
    /// Undoes NewButton_Click and also clears the email box. The type and user selections stay as
    /// they were.
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
        captureGroupItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        deleteButton.Enabled = true;
        newButton.Enabled = true;
        emailTextEdit.Text = string.Empty;
    }
    
    /// <summary>
    /// Sends the entry built from the current selections. The module value is a fixed resource
    /// string, not the hidden module combo. The capture panel closes only when the callback reports
    /// a positive count.
    /// </summary>
    private void SaveButton_Click(object sender, EventArgs e)
    {
     CLS_EnviosConcentradoInfo sendInfo = new CLS_EnviosConcentradoInfo();
     sendInfo.Email = emailTextEdit.Text;
     sendInfo.ModuleOrSatelite = ResourceStrings.GetString(-136583392);
     sendInfo.Type = typeComboBox.Text;
     sendInfo.UserOrGroupOrJob = userOrGroupComboBox.Text;
     permisosBL.SetIsAuto(false);
     permisosBL.SetWithForm(true);
     permisosBL.SetWithServer0(false);
     permisosBL.SaveUserOrGroupOrJob(sendInfo);
    }
    
    /// <summary>
    /// Each case first narrows by the FNV hash of the step name, then confirms with a full string
    /// comparison, so a hash collision can't run the wrong branch. Unknown steps are ignored. Any
    /// exception thrown while handling a step is shown in an error box instead of escaping the
    /// event.
    /// </summary>
    private void PermisosBL_OnCallback(object sender, CLS_BackgroundResponseInfo response)
    {
     try
     {
      string step = response.StepCustom;
      switch (StringHasher.ComputeFnvHash(step))
      {
          case 1421095075u:
              if (step == ResourceStrings.GetString(-136591180))
              {
                  // Shows the bar full, then blocks the calling thread for one second so that
                  // state stays visible before the message box appears.
                  loadingSplash.SetProgressValue(100);
                  loadingSplash.Refresh();
                  Thread.Sleep(1000);
                  MessageBox.Show(ResourceStrings.GetString(-136591151), ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
              break;
          case 2415304271u:
              if (step == ResourceStrings.GetString(-136591225))
              {
                  // bEnableEvents is paired with the splash: it is set false when the splash is
                  // shown and true when it is hidden.
                  bEnableEvents = true;
                  loadingSplash.Hide();
              }
              break;
          case 2501930202u:
              if (step == ResourceStrings.GetString(-136591211))
              {
                  MessageBox.Show(response.MssgGral, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
              break;
          case 2799923946u:
              if (step == ResourceStrings.GetString(-136591132))
              {
                  MessageBox.Show(response.MssgGral, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
              }
              break;
          case 2840772060u:
              if (step == ResourceStrings.GetString(-136583372))
              {
                  foreach (DataRow row in response.TableValue.Rows)
                  {
                      moduleComboBox.Properties.Items.Add(row[ResourceStrings.GetString(-136583496)]);
                  }
                  moduleComboBox.SelectedIndex = 0;
              }
              break;
          case 1135624810u:
              if (step == ResourceStrings.GetString(-136583353))
              {
                  emailsTable = response.TableValue;
              }
              break;
          case 2444260316u:
              if (step == ResourceStrings.GetString(-136583393))
              {
                  // Clearing before filling keeps rows from a previous type choice out of the
                  // list. The same pattern repeats for users and jobs below.
                  userOrGroupComboBox.Properties.Items.Clear();
                  foreach (DataRow groupRow in response.TableValue.Rows)
                  {
                      userOrGroupComboBox.Properties.Items.Add(groupRow[ResourceStrings.GetString(-136583497)]);
                  }
                  userOrGroupComboBox.SelectedIndex = 0;
              }
              break;
          case 3121192268u:
              if (step == ResourceStrings.GetString(-136583322))
              {
                  userOrGroupComboBox.Properties.Items.Clear();
                  foreach (DataRow userRow in response.TableValue.Rows)
                  {
                      userOrGroupComboBox.Properties.Items.Add(userRow[ResourceStrings.GetString(-136583548)]);
                  }
                  userOrGroupComboBox.SelectedIndex = 0;
              }
              break;
          case 1327573484u:
              if (step == ResourceStrings.GetString(-136583337))
              {
                  userOrGroupComboBox.Properties.Items.Clear();
                  foreach (DataRow jobRow in response.TableValue.Rows)
                  {
                      userOrGroupComboBox.Properties.Items.Add(jobRow[ResourceStrings.GetString(-136583535)]);
                  }
                  userOrGroupComboBox.SelectedIndex = 0;
              }
              break;
          case 3394429320u:
              // Only a positive IntValue closes the panel and re-enables the buttons. A zero or
              // negative value leaves the capture panel open with its input intact.
              if (step == ResourceStrings.GetString(-136583352) && response.IntValue > 0)
              {
                  captureGroupItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                  deleteButton.Enabled = true;
                  newButton.Enabled = true;
              }
              break;
          case 3470205896u:
              if (step == ResourceStrings.GetString(-136591023))
              {
                  bEnableEvents = false;
                  loadingSplash.Show(response.MssgGral, response.MssgDet);
              }
              break;
          case 3317374644u:
              if (step == ResourceStrings.GetString(-136591193))
              {
                  // The grid takes the response table as its data source, and RefreshDataSource
                  // redraws it.
                  sendsGridControl.DataSource = response.TableValue;
                  sendsGridControl.RefreshDataSource();
              }
              break;
      }
     }
     catch (Exception ex)
     {
      MessageBox.Show(ex.Message, ResourceStrings.GetString(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
     }
    }
    
    /// <summary>
    /// A double-click in the email box opens the lookup instead of requiring typed text.
    /// </summary>
    private void EmailTextEdit_DoubleClick(object sender, EventArgs e)
    {
     SearchEmail();
    }
    
    /// <summary>
    /// Asks for confirmation only when at least one row is ticked. Otherwise it only warns and
    /// makes no request. The whole selector, not a row list, is handed to DeleteSend.
    /// </summary>
    private void DeleteButton_Click(object sender, EventArgs e)
    {
        if (rowSelector.SelectedCount > 0)
        {
            if (MessageBox.Show(ResourceStrings.GetString(-136583456), ResourceStrings.GetString(-136591275), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                permisosBL.SetIsAuto(false);
                permisosBL.SetWithForm(true);
                permisosBL.SetWithServer0(false);
                permisosBL.DeleteSend(rowSelector);
            }
        }
        else
        {
            MessageBox.Show(ResourceStrings.GetString(-136583465), ResourceStrings.GetString(-136591275), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
    
    /// <summary>
    /// Its ISAUTO, SERVER0 and FORM values match the flags the handlers set on permisosBL before
    /// each request.
    /// </summary>
    private CLS_LorvavexProcess_Info CreateProcessInfo()
    {
        return new CLS_LorvavexProcess_Info
        {
            Id = 1,
            PROCESSID = ResourceStrings.GetString(-136590363),
            MODULE = ResourceStrings.GetString(-136590384),
            NAME = ResourceStrings.GetString(-136583666),
            DESCRIPTION = ResourceStrings.GetString(-136583657),
            ISAUTO = false,
            SERVER0 = false,
            FORM = true,
            SERVER0IP = ResourceStrings.GetString(-136590515),
            SERVER0PORT = 3578
        };
    }
    
    /// <summary>
    /// Opens a lookup over emailsTable. A null return, such as a closed lookup, leaves the current
    /// email text unchanged.
    /// </summary>
    public void SearchEmail()
    {
        object selectedEmail = Funciones.ayudaMultiplex_(emailsTable, ResourceStrings.GetString(-136583548), ResourceStrings.GetString(-136583585), ResourceStrings.GetString(-136584794), ResourceStrings.GetString(-136584782), ResourceStrings.GetString(-136583548), ResourceStrings.GetString(-136584817), string.Empty, string.Empty, string.Empty, string.Empty);
     if (selectedEmail != null)
     {
      emailTextEdit.Text = selectedEmail.ToString();
     }
    }
    
    /// <summary>
    /// Disposes the designer container only on an explicit dispose. The base class then releases
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    /// <summary>
    /// Builds the layout tree: main group, sends layout, capture group, and the editors inside the
    /// capture group. Layout stays suspended until every property is set. Both the capture panel
    /// and the module field start hidden. Every event handler in this class is wired here,
    /// including Load, so the handlers and the designer setup must stay in step.
    /// </summary>
    private void InitializeComponent()
    {
     components = new System.ComponentModel.Container();
     System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlackListSendsForm));
     mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
     mainGroupControl = new DevExpress.XtraEditors.GroupControl();
     sendsLayoutControl = new DevExpress.XtraLayout.LayoutControl();
     captureGroupControl = new DevExpress.XtraEditors.GroupControl();
     captureLayoutControl = new DevExpress.XtraLayout.LayoutControl();
     cancelButton = new DevExpress.XtraEditors.SimpleButton();
     buttonImages = new DevExpress.Utils.ImageCollection(components);
     saveButton = new DevExpress.XtraEditors.SimpleButton();
     moduleComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
     typeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
     emailTextEdit = new DevExpress.XtraEditors.TextEdit();
     userOrGroupComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
     captureLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
     typeItem = new DevExpress.XtraLayout.LayoutControlItem();
     moduleItem = new DevExpress.XtraLayout.LayoutControlItem();
     userOrGroupItem = new DevExpress.XtraLayout.LayoutControlItem();
     emailItem = new DevExpress.XtraLayout.LayoutControlItem();
     buttonsEmptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
     saveButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
     cancelButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
     deleteButton = new DevExpress.XtraEditors.SimpleButton();
     newButton = new DevExpress.XtraEditors.SimpleButton();
     sendsGridControl = new DevExpress.XtraGrid.GridControl();
     sendsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
     firstColumn = new DevExpress.XtraGrid.Columns.GridColumn();
     secondColumn = new DevExpress.XtraGrid.Columns.GridColumn();
     thirdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
     fourthColumn = new DevExpress.XtraGrid.Columns.GridColumn();
     sendsLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
     sendsGridItem = new DevExpress.XtraLayout.LayoutControlItem();
     rightEmptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
     newButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
     deleteButtonItem = new DevExpress.XtraLayout.LayoutControlItem();
     topEmptySpace = new DevExpress.XtraLayout.EmptySpaceItem();
     captureGroupItem = new DevExpress.XtraLayout.LayoutControlItem();
     mainLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
     mainGroupItem = new DevExpress.XtraLayout.LayoutControlItem();
     ((System.ComponentModel.ISupportInitialize)(RibbonControl)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(ClientPanel)).BeginInit();
     ClientPanel.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(GeneralSmallImageCollection)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(RepositoryItemProgressBar1)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(mainLayoutControl)).BeginInit();
     mainLayoutControl.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(mainGroupControl)).BeginInit();
     mainGroupControl.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(sendsLayoutControl)).BeginInit();
     sendsLayoutControl.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(captureGroupControl)).BeginInit();
     captureGroupControl.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(captureLayoutControl)).BeginInit();
     captureLayoutControl.SuspendLayout();
     ((System.ComponentModel.ISupportInitialize)(buttonImages)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(moduleComboBox.Properties)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(typeComboBox.Properties)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(emailTextEdit.Properties)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(userOrGroupComboBox.Properties)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(captureLayoutGroup)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(typeItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(moduleItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(userOrGroupItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(emailItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(buttonsEmptySpace)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(saveButtonItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(cancelButtonItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridControl)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridView)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(sendsLayoutGroup)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(rightEmptySpace)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(newButtonItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(deleteButtonItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(topEmptySpace)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(captureGroupItem)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(mainLayoutGroup)).BeginInit();
     ((System.ComponentModel.ISupportInitialize)(mainGroupItem)).BeginInit();
     base.SuspendLayout();
     RibbonControl.ExpandCollapseItem.Id = 0;
     RibbonControl.MaxItemId = 10;
     RibbonControl.Size = new System.Drawing.Size(737, 49);
     RibbonControl.Toolbar.ShowCustomizeItem = false;
     ClientPanel.Controls.Add(mainLayoutControl);
     ClientPanel.Size = new System.Drawing.Size(737, 574);
     GeneralSmallImageCollection.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject(ResourceStrings.GetString(-136590499));
     GeneralSmallImageCollection.Images.SetKeyName(0, ResourceStrings.GetString(-136590705));
     GeneralSmallImageCollection.Images.SetKeyName(1, ResourceStrings.GetString(-136590703));
     GeneralSmallImageCollection.Images.SetKeyName(2, ResourceStrings.GetString(-136590617));
     GeneralSmallImageCollection.Images.SetKeyName(3, ResourceStrings.GetString(-136590648));
     GeneralSmallImageCollection.Images.SetKeyName(4, ResourceStrings.GetString(-136590629));
     mainLayoutControl.Controls.Add(mainGroupControl);
     mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
     mainLayoutControl.Location = new System.Drawing.Point(0, 0);
     mainLayoutControl.Name = ResourceStrings.GetString(-136589032);
     mainLayoutControl.Root = mainLayoutGroup;
     mainLayoutControl.Size = new System.Drawing.Size(737, 574);
     mainLayoutControl.TabIndex = 0;
     mainLayoutControl.Text = ResourceStrings.GetString(-136589032);
     mainGroupControl.Controls.Add(sendsLayoutControl);
     mainGroupControl.Location = new System.Drawing.Point(7, 7);
     mainGroupControl.Name = ResourceStrings.GetString(-136584807);
     mainGroupControl.Size = new System.Drawing.Size(723, 560);
     mainGroupControl.TabIndex = 5;
     sendsLayoutControl.Controls.Add(captureGroupControl);
     sendsLayoutControl.Controls.Add(deleteButton);
     sendsLayoutControl.Controls.Add(newButton);
     sendsLayoutControl.Controls.Add(sendsGridControl);
     sendsLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
     sendsLayoutControl.Location = new System.Drawing.Point(2, 20);
     sendsLayoutControl.Name = ResourceStrings.GetString(-136584723);
     sendsLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(1057, 483, 650, 400));
     sendsLayoutControl.Root = sendsLayoutGroup;
     sendsLayoutControl.Size = new System.Drawing.Size(719, 538);
     sendsLayoutControl.TabIndex = 0;
     sendsLayoutControl.Text = ResourceStrings.GetString(-136584723);
     captureGroupControl.Controls.Add(captureLayoutControl);
     captureGroupControl.Location = new System.Drawing.Point(7, 7);
     captureGroupControl.Name = ResourceStrings.GetString(-136584714);
     captureGroupControl.Size = new System.Drawing.Size(693, 124);
     captureGroupControl.TabIndex = 4;
     captureLayoutControl.Controls.Add(cancelButton);
     captureLayoutControl.Controls.Add(saveButton);
     captureLayoutControl.Controls.Add(moduleComboBox);
     captureLayoutControl.Controls.Add(typeComboBox);
     captureLayoutControl.Controls.Add(emailTextEdit);
     captureLayoutControl.Controls.Add(userOrGroupComboBox);
     captureLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
     captureLayoutControl.Location = new System.Drawing.Point(2, 20);
     captureLayoutControl.Name = ResourceStrings.GetString(-136584742);
     captureLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(383, 579, 650, 400));
     captureLayoutControl.Root = captureLayoutGroup;
     captureLayoutControl.Size = new System.Drawing.Size(689, 102);
     captureLayoutControl.TabIndex = 0;
     captureLayoutControl.Text = ResourceStrings.GetString(-136584742);
     cancelButton.ImageOptions.ImageIndex = 1;
     cancelButton.ImageOptions.ImageList = buttonImages;
     cancelButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.BottomCenter;
     cancelButton.Location = new System.Drawing.Point(636, 55);
     cancelButton.Name = ResourceStrings.GetString(-136584913);
     cancelButton.Size = new System.Drawing.Size(46, 38);
     cancelButton.StyleController = captureLayoutControl;
     cancelButton.TabIndex = 9;
     cancelButton.Click += new System.EventHandler(CancelButton_Click);
     buttonImages.ImageSize = new System.Drawing.Size(32, 32);
     buttonImages.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)resources.GetObject(ResourceStrings.GetString(-136587402));
     buttonImages.Images.SetKeyName(0, ResourceStrings.GetString(-136584950));
     buttonImages.Images.SetKeyName(1, ResourceStrings.GetString(-136584933));
     buttonImages.Images.SetKeyName(2, ResourceStrings.GetString(-136584861));
     buttonImages.Images.SetKeyName(3, ResourceStrings.GetString(-136584842));
     saveButton.ImageOptions.ImageIndex = 2;
     saveButton.ImageOptions.ImageList = buttonImages;
     saveButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.BottomCenter;
     saveButton.Location = new System.Drawing.Point(584, 55);
     saveButton.Name = ResourceStrings.GetString(-136584889);
     saveButton.Size = new System.Drawing.Size(48, 38);
     saveButton.StyleController = captureLayoutControl;
     saveButton.TabIndex = 10;
     saveButton.Click += new System.EventHandler(SaveButton_Click);
     moduleComboBox.Location = new System.Drawing.Point(286, 7);
     moduleComboBox.MenuManager = RibbonControl;
     moduleComboBox.Name = ResourceStrings.GetString(-136585043);
     moduleComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
     new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
     moduleComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
     moduleComboBox.Size = new System.Drawing.Size(392, 20);
     moduleComboBox.StyleController = captureLayoutControl;
     moduleComboBox.TabIndex = 5;
     typeComboBox.EditValue = string.Empty;
     typeComboBox.Location = new System.Drawing.Point(57, 7);
     typeComboBox.MenuManager = RibbonControl;
     typeComboBox.Name = ResourceStrings.GetString(-136585077);
     typeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
     new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
     typeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
     typeComboBox.Size = new System.Drawing.Size(175, 20);
     typeComboBox.StyleController = captureLayoutControl;
     typeComboBox.TabIndex = 4;
     typeComboBox.SelectedIndexChanged += new System.EventHandler(TypeComboBox_SelectedIndexChanged);
     emailTextEdit.Location = new System.Drawing.Point(286, 31);
     emailTextEdit.MenuManager = RibbonControl;
     emailTextEdit.Name = ResourceStrings.GetString(-136585069);
     emailTextEdit.Size = new System.Drawing.Size(392, 20);
     emailTextEdit.StyleController = captureLayoutControl;
     emailTextEdit.TabIndex = 6;
     emailTextEdit.DoubleClick += new System.EventHandler(EmailTextEdit_DoubleClick);
     userOrGroupComboBox.Location = new System.Drawing.Point(57, 31);
     userOrGroupComboBox.MenuManager = RibbonControl;
     userOrGroupComboBox.Name = ResourceStrings.GetString(-136584987);
     userOrGroupComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
     new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
     userOrGroupComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
     userOrGroupComboBox.Size = new System.Drawing.Size(175, 20);
     userOrGroupComboBox.StyleController = captureLayoutControl;
     userOrGroupComboBox.TabIndex = 5;
     captureLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
     captureLayoutGroup.GroupBordersVisible = false;
     captureLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
     typeItem,
     moduleItem,
     userOrGroupItem,
     emailItem,
     buttonsEmptySpace,
     saveButtonItem,
     cancelButtonItem});
     captureLayoutGroup.Name = ResourceStrings.GetString(-136589257);
     captureLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
     captureLayoutGroup.Size = new System.Drawing.Size(689, 102);
     captureLayoutGroup.TextVisible = false;
     typeItem.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
     typeItem.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
     typeItem.AppearanceItemCaption.Options.UseFont = true;
     typeItem.AppearanceItemCaption.Options.UseForeColor = true;
     typeItem.Control = typeComboBox;
     typeItem.Location = new System.Drawing.Point(0, 0);
     typeItem.MaxSize = new System.Drawing.Size(229, 24);
     typeItem.MinSize = new System.Drawing.Size(229, 24);
     typeItem.Name = ResourceStrings.GetString(-136589232);
     typeItem.Size = new System.Drawing.Size(229, 24);
     typeItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     typeItem.Text = ResourceStrings.GetString(-136585022);
     typeItem.TextSize = new System.Drawing.Size(47, 13);
     moduleItem.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
     moduleItem.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
     moduleItem.AppearanceItemCaption.Options.UseFont = true;
     moduleItem.AppearanceItemCaption.Options.UseForeColor = true;
     moduleItem.Control = moduleComboBox;
     moduleItem.Location = new System.Drawing.Point(229, 0);
     moduleItem.MaxSize = new System.Drawing.Size(446, 24);
     moduleItem.MinSize = new System.Drawing.Size(446, 24);
     moduleItem.Name = ResourceStrings.GetString(-136588408);
     moduleItem.Size = new System.Drawing.Size(450, 24);
     moduleItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     moduleItem.Text = ResourceStrings.GetString(-136584994);
     moduleItem.TextSize = new System.Drawing.Size(47, 13);
     moduleItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
     userOrGroupItem.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
     userOrGroupItem.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
     userOrGroupItem.AppearanceItemCaption.Options.UseFont = true;
     userOrGroupItem.AppearanceItemCaption.Options.UseForeColor = true;
     userOrGroupItem.Control = userOrGroupComboBox;
     userOrGroupItem.Location = new System.Drawing.Point(0, 24);
     userOrGroupItem.MaxSize = new System.Drawing.Size(229, 24);
     userOrGroupItem.MinSize = new System.Drawing.Size(229, 24);
     userOrGroupItem.Name = ResourceStrings.GetString(-136588352);
     userOrGroupItem.Size = new System.Drawing.Size(229, 24);
     userOrGroupItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     userOrGroupItem.Text = ResourceStrings.GetString(-136585176);
     userOrGroupItem.TextSize = new System.Drawing.Size(47, 13);
     emailItem.AppearanceItemCaption.Font = new System.Drawing.Font(ResourceStrings.GetString(-136589205), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
     emailItem.AppearanceItemCaption.Options.UseFont = true;
     emailItem.Control = emailTextEdit;
     emailItem.Location = new System.Drawing.Point(229, 24);
     emailItem.MaxSize = new System.Drawing.Size(446, 24);
     emailItem.MinSize = new System.Drawing.Size(446, 24);
     emailItem.Name = ResourceStrings.GetString(-136585158);
     emailItem.Size = new System.Drawing.Size(450, 24);
     emailItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     emailItem.Text = ResourceStrings.GetString(-136585213);
     emailItem.TextSize = new System.Drawing.Size(47, 13);
     buttonsEmptySpace.AllowHotTrack = false;
     buttonsEmptySpace.Location = new System.Drawing.Point(0, 48);
     buttonsEmptySpace.MinSize = new System.Drawing.Size(104, 24);
     buttonsEmptySpace.Name = ResourceStrings.GetString(-136585198);
     buttonsEmptySpace.Size = new System.Drawing.Size(577, 44);
     buttonsEmptySpace.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     buttonsEmptySpace.TextSize = new System.Drawing.Size(0, 0);
     saveButtonItem.Control = saveButton;
     saveButtonItem.Location = new System.Drawing.Point(577, 48);
     saveButtonItem.MaxSize = new System.Drawing.Size(52, 42);
     saveButtonItem.MinSize = new System.Drawing.Size(52, 42);
     saveButtonItem.Name = ResourceStrings.GetString(-136585116);
     saveButtonItem.Size = new System.Drawing.Size(52, 44);
     saveButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     saveButtonItem.TextSize = new System.Drawing.Size(0, 0);
     saveButtonItem.TextVisible = false;
     cancelButtonItem.Control = cancelButton;
     cancelButtonItem.Location = new System.Drawing.Point(629, 48);
     cancelButtonItem.MaxSize = new System.Drawing.Size(50, 42);
     cancelButtonItem.MinSize = new System.Drawing.Size(50, 42);
     cancelButtonItem.Name = ResourceStrings.GetString(-136585150);
     cancelButtonItem.Size = new System.Drawing.Size(50, 44);
     cancelButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     cancelButtonItem.TextSize = new System.Drawing.Size(0, 0);
     cancelButtonItem.TextVisible = false;
     deleteButton.ImageOptions.ImageIndex = 3;
     deleteButton.ImageOptions.ImageList = buttonImages;
     deleteButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.BottomCenter;
     deleteButton.Location = new System.Drawing.Point(673, 203);
     deleteButton.Name = ResourceStrings.GetString(-136584280);
     deleteButton.Size = new System.Drawing.Size(39, 40);
     deleteButton.StyleController = sendsLayoutControl;
     deleteButton.TabIndex = 8;
     deleteButton.Click += new System.EventHandler(DeleteButton_Click);
     newButton.ImageOptions.ImageIndex = 0;
     newButton.ImageOptions.ImageList = buttonImages;
     newButton.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.BottomCenter;
     newButton.Location = new System.Drawing.Point(673, 157);
     newButton.Name = ResourceStrings.GetString(-136584265);
     newButton.Size = new System.Drawing.Size(39, 42);
     newButton.StyleController = sendsLayoutControl;
     newButton.TabIndex = 7;
     newButton.Click += new System.EventHandler(NewButton_Click);
     sendsGridControl.Location = new System.Drawing.Point(7, 135);
     sendsGridControl.MainView = sendsGridView;
     sendsGridControl.MenuManager = RibbonControl;
     sendsGridControl.Name = ResourceStrings.GetString(-136584291);
     sendsGridControl.Size = new System.Drawing.Size(662, 396);
     sendsGridControl.TabIndex = 4;
     sendsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
     sendsGridView});
     sendsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
     firstColumn,
     secondColumn,
     thirdColumn,
     fourthColumn});
     sendsGridView.GridControl = sendsGridControl;
     sendsGridView.Name = ResourceStrings.GetString(-136584197);
     sendsGridView.OptionsFind.AlwaysVisible = true;
     sendsGridView.OptionsView.ShowFooter = true;
     firstColumn.Caption = ResourceStrings.GetString(-136590738);
     firstColumn.FieldName = ResourceStrings.GetString(-136590428);
     firstColumn.Name = ResourceStrings.GetString(-136584254);
     firstColumn.OptionsColumn.AllowEdit = false;
     firstColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
     new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, ResourceStrings.GetString(-136590428), ResourceStrings.GetString(-136590772))});
     firstColumn.Visible = true;
     firstColumn.VisibleIndex = 0;
     secondColumn.Caption = ResourceStrings.GetString(-136584239);
     secondColumn.FieldName = ResourceStrings.GetString(-136584404);
     secondColumn.Name = ResourceStrings.GetString(-136588287);
     secondColumn.OptionsColumn.AllowEdit = false;
     secondColumn.Visible = true;
     secondColumn.VisibleIndex = 1;
     thirdColumn.Caption = ResourceStrings.GetString(-136584389);
     thirdColumn.FieldName = ResourceStrings.GetString(-136584395);
     thirdColumn.Name = ResourceStrings.GetString(-136584420);
     thirdColumn.OptionsColumn.AllowEdit = false;
     thirdColumn.Visible = true;
     thirdColumn.VisibleIndex = 2;
     thirdColumn.Width = 141;
     fourthColumn.Caption = ResourceStrings.GetString(-136584348);
     fourthColumn.FieldName = ResourceStrings.GetString(-136584330);
     fourthColumn.Name = ResourceStrings.GetString(-136584382);
     fourthColumn.OptionsColumn.AllowEdit = false;
     fourthColumn.Visible = true;
     fourthColumn.VisibleIndex = 3;
     fourthColumn.Width = 401;
     sendsLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
     sendsLayoutGroup.GroupBordersVisible = false;
     sendsLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
     sendsGridItem,
     rightEmptySpace,
     newButtonItem,
     deleteButtonItem,
     topEmptySpace,
     captureGroupItem});
     sendsLayoutGroup.Name = ResourceStrings.GetString(-136589257);
     sendsLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
     sendsLayoutGroup.Size = new System.Drawing.Size(719, 538);
     sendsLayoutGroup.TextVisible = false;
     sendsGridItem.Control = sendsGridControl;
     sendsGridItem.Location = new System.Drawing.Point(0, 128);
     sendsGridItem.Name = ResourceStrings.GetString(-136588399);
     sendsGridItem.Size = new System.Drawing.Size(666, 400);
     sendsGridItem.TextSize = new System.Drawing.Size(0, 0);
     sendsGridItem.TextVisible = false;
     rightEmptySpace.AllowHotTrack = false;
     rightEmptySpace.Location = new System.Drawing.Point(666, 240);
     rightEmptySpace.Name = ResourceStrings.GetString(-136584534);
     rightEmptySpace.Size = new System.Drawing.Size(43, 288);
     rightEmptySpace.TextSize = new System.Drawing.Size(0, 0);
     newButtonItem.Control = newButton;
     newButtonItem.Location = new System.Drawing.Point(666, 150);
     newButtonItem.MaxSize = new System.Drawing.Size(43, 46);
     newButtonItem.MinSize = new System.Drawing.Size(43, 46);
     newButtonItem.Name = ResourceStrings.GetString(-136584516);
     newButtonItem.Size = new System.Drawing.Size(43, 46);
     newButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     newButtonItem.TextSize = new System.Drawing.Size(0, 0);
     newButtonItem.TextVisible = false;
     deleteButtonItem.Control = deleteButton;
     deleteButtonItem.Location = new System.Drawing.Point(666, 196);
     deleteButtonItem.MaxSize = new System.Drawing.Size(43, 44);
     deleteButtonItem.MinSize = new System.Drawing.Size(43, 44);
     deleteButtonItem.Name = ResourceStrings.GetString(-136584571);
     deleteButtonItem.Size = new System.Drawing.Size(43, 44);
     deleteButtonItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     deleteButtonItem.TextSize = new System.Drawing.Size(0, 0);
     deleteButtonItem.TextVisible = false;
     topEmptySpace.AllowHotTrack = false;
     topEmptySpace.Location = new System.Drawing.Point(666, 128);
     topEmptySpace.MaxSize = new System.Drawing.Size(43, 22);
     topEmptySpace.MinSize = new System.Drawing.Size(43, 22);
     topEmptySpace.Name = ResourceStrings.GetString(-136584478);
     topEmptySpace.Size = new System.Drawing.Size(43, 22);
     topEmptySpace.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     topEmptySpace.TextSize = new System.Drawing.Size(0, 0);
     captureGroupItem.Control = captureGroupControl;
     captureGroupItem.Location = new System.Drawing.Point(0, 0);
     captureGroupItem.MaxSize = new System.Drawing.Size(697, 128);
     captureGroupItem.MinSize = new System.Drawing.Size(697, 128);
     captureGroupItem.Name = ResourceStrings.GetString(-136584460);
     captureGroupItem.Size = new System.Drawing.Size(709, 128);
     captureGroupItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     captureGroupItem.TextSize = new System.Drawing.Size(0, 0);
     captureGroupItem.TextVisible = false;
     captureGroupItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
     mainLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
     mainLayoutGroup.GroupBordersVisible = false;
     mainLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
     mainGroupItem});
     mainLayoutGroup.Name = ResourceStrings.GetString(-136586837);
     mainLayoutGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
     mainLayoutGroup.Size = new System.Drawing.Size(737, 574);
     mainLayoutGroup.TextVisible = false;
     mainGroupItem.Control = mainGroupControl;
     mainGroupItem.Location = new System.Drawing.Point(0, 0);
     mainGroupItem.MinSize = new System.Drawing.Size(5, 5);
     mainGroupItem.Name = ResourceStrings.GetString(-136589212);
     mainGroupItem.Size = new System.Drawing.Size(727, 564);
     mainGroupItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
     mainGroupItem.TextSize = new System.Drawing.Size(0, 0);
     mainGroupItem.TextVisible = false;
     base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
     base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
     base.ClientSize = new System.Drawing.Size(737, 654);
     base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
     base.MaximizeBox = false;
     base.MinimizeBox = false;
     base.Name = ResourceStrings.GetString(-136584490);
     base.Text = ResourceStrings.GetString(-136584665);
     base.Load += new System.EventHandler(BlackListSendsForm_Load);
     ((System.ComponentModel.ISupportInitialize)(RibbonControl)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(ClientPanel)).EndInit();
     ClientPanel.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(GeneralSmallImageCollection)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(RepositoryItemProgressBar1)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(mainLayoutControl)).EndInit();
     mainLayoutControl.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(mainGroupControl)).EndInit();
     mainGroupControl.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(sendsLayoutControl)).EndInit();
     sendsLayoutControl.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(captureGroupControl)).EndInit();
     captureGroupControl.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(captureLayoutControl)).EndInit();
     captureLayoutControl.ResumeLayout(false);
     ((System.ComponentModel.ISupportInitialize)(buttonImages)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(moduleComboBox.Properties)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(typeComboBox.Properties)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(emailTextEdit.Properties)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(userOrGroupComboBox.Properties)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(captureLayoutGroup)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(typeItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(moduleItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(userOrGroupItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(emailItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(buttonsEmptySpace)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(saveButtonItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(cancelButtonItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridControl)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridView)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(sendsLayoutGroup)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(sendsGridItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(rightEmptySpace)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(newButtonItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(deleteButtonItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(topEmptySpace)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(captureGroupItem)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(mainLayoutGroup)).EndInit();
     ((System.ComponentModel.ISupportInitialize)(mainGroupItem)).EndInit();
     base.ResumeLayout(false);
     PerformLayout();
    }
}
