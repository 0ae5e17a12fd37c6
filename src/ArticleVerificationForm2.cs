/*
 * Shows a ribbon window that gathers pending tax-ID records, verifies them through
 * CLS_VerificationLNBL and sends the results. OnFormLoad builds the verification object and
 * subscribes OnVerificationCallback. From then on the background process drives the grids through
 * named steps: it fills DataSource, groups the rows and shows the splash. The load button starts a
 * new verification. The send button reads the three grids back and passes them, with the
 * recipients, to SendResultNewRFC. The inherited bEnableEvents flag is shared by both buttons and
 * the callback, so a button only acts when it is true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.Controls;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

/// <summary>
/// Screen that loads pending tax-ID records, runs the verification in the background through
/// CLS_VerificationLNBL, and shows the results in three grids. It can also run unattended, loading
/// and sending with no prompts.
/// </summary>
public sealed class ArticleVerificationForm2 : eBookGeneralRibbonForm
{
	/// <summary>
	/// Created in OnFormLoad before the callback is attached, so the steps that show, update or
	/// hide it always find an instance.
	/// </summary>
	private CTRL_LoadingSplash loadingSplash;
	/// <summary>
	/// Replaced on each load click; the send button and AutoSend toggling act on whichever instance
	/// is current.
	/// </summary>
	private CLS_VerificationLNBL verification;
	/// <summary>
	/// Built again on every direct load that returns rows, wrapping pendingGridView before its
	/// DataSource is set.
	/// </summary>
	private GridCheckBoxRowSelector rowSelector;
	private CLS_BackgroundCallBack backgroundCallBack;
	private CTRL_LoadingSplash secondaryLoadingSplash;
	/// <summary>
	/// Result of the last direct SQL load, bound to the pending grid only when it has rows.
	/// </summary>
	private DataTable pendingTable;
	/// <summary>
	/// These three values are read in OnFormLoad and by both buttons, so the caller sets them
	/// through the setters before the form is shown.
	/// </summary>
	private CLS_Enums_Info.ArticleType articleType;
	private bool automatic;
	private CLS_Enums_Info.OriginType originType;
	private IContainer components;
	private DevExpress.XtraBars.Ribbon.RibbonPage verificationRibbonPage;
	private DevExpress.XtraBars.Ribbon.RibbonPageGroup verificationRibbonPageGroup;
	private DevExpress.XtraBars.BarButtonItem loadBarButtonItem;
	private DevExpress.XtraBars.BarButtonItem sendBarButtonItem;
	private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
	private DevExpress.XtraLayout.LayoutControlGroup mainLayoutControlGroup;
	private DevExpress.XtraTab.XtraTabControl resultTabControl;
	private DevExpress.XtraTab.XtraTabPage pendingTabPage;
	private DevExpress.XtraTab.XtraTabPage secondResultTabPage;
	private DevExpress.XtraLayout.LayoutControlItem resultTabControlLayoutItem;
	private DevExpress.XtraTab.XtraTabPage thirdResultTabPage;
	private DevExpress.XtraDataLayout.DataLayoutControl pendingDataLayoutControl;
	private DevExpress.XtraLayout.LayoutControlGroup pendingLayoutControlGroup;
	private DevExpress.XtraGrid.GridControl pendingGridControl;
	private DevExpress.XtraGrid.Views.Grid.GridView pendingGridView;
	private DevExpress.XtraLayout.LayoutControlItem pendingGridLayoutItem;
	private DevExpress.XtraLayout.LayoutControl secondResultLayoutControl;
	private DevExpress.XtraGrid.GridControl secondResultGridControl;
	private DevExpress.XtraGrid.Views.Grid.GridView secondResultGridView;
	private DevExpress.XtraLayout.LayoutControlGroup secondResultLayoutControlGroup;
	private DevExpress.XtraLayout.LayoutControlItem secondResultGridLayoutItem;
	private DevExpress.XtraLayout.LayoutControl thirdResultLayoutControl;
	private DevExpress.XtraGrid.GridControl thirdResultGridControl;
	private DevExpress.XtraGrid.Views.Grid.GridView thirdResultGridView;
	private DevExpress.XtraLayout.LayoutControlGroup thirdResultLayoutControlGroup;
	private DevExpress.XtraLayout.LayoutControlItem thirdResultGridLayoutItem;
	/// <summary>
	/// Only builds the controls; no verification object exists until the Load event runs
	/// OnFormLoad.
	/// </summary>
	public ArticleVerificationForm2()
	{
		this.InitializeComponent();
	}
	public CLS_Enums_Info.ArticleType GetArticleType()
	{
		return this.articleType;
	}
	public void SetArticleType(CLS_Enums_Info.ArticleType value)
	{
		this.articleType = value;
	}
	public bool IsAutomatic()
	{
		return this.automatic;
	}
	public void SetAutomatic(bool value)
	{
		this.automatic = value;
	}
	public CLS_Enums_Info.OriginType GetOriginType()
	{
		return this.originType;
	}
	public void SetOriginType(CLS_Enums_Info.OriginType value)
	{
		this.originType = value;
	}
	/// <summary>
	/// Wired to Load in InitializeComponent, so it runs once, before the user can click either
	/// button.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		if (this.GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
		{
			// Subproducts use only the pending tab. The two result tabs are hidden by index, so
			// the tab order set in InitializeComponent must stay the same.
			this.resultTabControl.TabPages[1].PageVisible = false;
			this.resultTabControl.TabPages[2].PageVisible = false;
		}
		this.verification = new CLS_VerificationLNBL();
		this.FormNameBarStaticItem.Caption = this.Name;
		this.loadingSplash = new CTRL_LoadingSplash(this);
		CLS_LorvavexProcess_Info lorvavexProcess_Info = this.CreateProcessInfo();
		// This instance replaces the one created above. Only this one has the callback attached,
		// and the load button replaces it again.
		this.verification = new CLS_VerificationLNBL(lorvavexProcess_Info, string.Empty);
		this.verification.OnCallback += this.OnVerificationCallback;
		this.backgroundCallBack = new CLS_BackgroundCallBack();
		// The load must run before the send click. The send handler does nothing unless
		// bEnableEvents is true, and only LoadPendingRecords sets it here.
		if (this.IsAutomatic())
		{
			this.LoadPendingRecords();
			this.sendBarButtonItem.PerformClick();
		}
	}
	/// <summary>
	/// Returns a fresh object on every call, so each verification instance gets its own process
	/// info. SERVER0 and ISAUTO are false and FORM is true.
	/// </summary>
	private CLS_LorvavexProcess_Info CreateProcessInfo()
	{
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
	/// <summary>
	/// Starts the background verification; its results reach the grids only through
	/// OnVerificationCallback steps, not through a return value.
	/// </summary>
	private void OnLoadBarButtonItemClick(object sender, ItemClickEventArgs e)
	{
		try
		{
			// The flag blocks re-entry. It is cleared here and is not set back in this method; the
			// closing verification step sets it back.
			if (this.bEnableEvents)
			{
				this.bEnableEvents = false;
				CLS_LorvavexProcess_Info lorvavexProcess_Info = this.CreateProcessInfo();
				// Each click builds a new instance and attaches the handler to it, so the handler
				// is subscribed once per instance.
				this.verification = new CLS_VerificationLNBL(lorvavexProcess_Info, string.Empty);
				this.verification.OnCallback += this.OnVerificationCallback;
				this.verification.ArtType = this.GetArticleType();
				// The article type goes in through ArtType. The second argument is always the
				// Articulo69 value.
				this.verification.LoadDefaulValuesNewRFC(this.GetOriginType(), Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69));
			}
		}
		catch (Exception ex)
		{
			// Only the original message is kept, appended to a fixed prefix; the original
			// exception is not passed as the inner exception.
			throw new Exception(ResourceStrings.acb(-136623100) + ex.Message);
		}
	}
	/// <summary>
	/// Direct SQL load. In this class it is called only from OnFormLoad in automatic mode, where
	/// the send click follows at once.
	/// </summary>
	private void LoadPendingRecords()
	{
		this.pendingTable = new DataTable();
		// In automatic mode, and whenever no rows are found, the closing message is skipped. Only
		// a manual load that returns rows shows it.
		bool replaceOperation = this.IsAutomatic();
		if (this.GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
		{
			// Articulo69B loads subproduct rows; every other article type loads product rows.
			this.pendingTable = this.LoadSubproductRecords();
		}
		else
		{
			this.pendingTable = this.LoadProductRecords();
		}
		// With no rows, the grid keeps whatever DataSource it had before, and no row selector is
		// created.
		if (this.pendingTable.Rows.Count > 0)
		{
			this.rowSelector = new GridCheckBoxRowSelector(this.pendingGridView);
			this.pendingGridControl.DataSource = this.pendingTable;
			// These column lookups have no catch around them here, unlike the callback's copy, so
			// a failure propagates out of OnFormLoad.
			GridColumn gridColumn = this.pendingGridView.Columns[ResourceStrings.acb(-136586313)];
			GridColumn gridColumn2 = this.pendingGridView.Columns[ResourceStrings.acb(-136607571)];
			// Groups by two columns, outer index 0 and inner index 1, and expands every group so
			// the rows show.
			this.pendingGridView.BeginSort();
			gridColumn.GroupIndex = 0;
			gridColumn2.GroupIndex = 1;
			this.pendingGridView.EndSort();
			this.pendingGridView.ExpandAllGroups();
			// Two columns are hidden after grouping; the same pair is hidden in each result grid's
			// formatting step.
			this.pendingGridView.Columns[ResourceStrings.acb(-136587848)].Visible = false;
			this.pendingGridView.Columns[ResourceStrings.acb(-136623000)].Visible = false;
			// Auto width is off so that BestFitColumns sizes each column to its content instead of
			// squeezing all columns into the grid width.
			this.pendingGridView.OptionsView.ColumnAutoWidth = false;
			this.pendingGridView.BestFitColumns();
			this.pendingGridControl.Refresh();
		}
		else
		{
			if (!this.IsAutomatic())
			{
				MessageBox.Show(ResourceStrings.acb(-136622983));
			}
			replaceOperation = true;
		}
		if (!replaceOperation)
		{
			MessageBox.Show(ResourceStrings.acb(-136623009));
		}
		// Set on both the rows and no-rows paths, so the send click issued right after this call
		// in automatic mode is not ignored.
		this.bEnableEvents = true;
	}
	private DataTable LoadSubproductRecords()
	{
		string text = string.Empty;
		// Todos adds no origin filter, so every origin is loaded. Other values are formatted
		// into the SQL text by their enum name.
		if (this.GetOriginType() != CLS_Enums_Info.OriginType.Todos)
		{
			text = string.Format(ResourceStrings.acb(-136622172), this.GetOriginType());
		}
		// Only the first fragment differs from the product query. The filter and the closing
		// fragment are shared.
		return SqlHelper.ExecuteDatatable(ResourceStrings.acb(-136622208) + ResourceStrings.acb(-136622269) + text + ResourceStrings.acb(-136622424), CONFIG.SystemConnectionString);
	}
	private DataTable LoadProductRecords()
	{
		string text = string.Empty;
		if (this.GetOriginType() != CLS_Enums_Info.OriginType.Todos)
		{
			text = string.Format(ResourceStrings.acb(-136622172), this.GetOriginType());
		}
		// Runs against the system connection string from CONFIG, which the host must have read
		// before the form opens.
		return SqlHelper.ExecuteDatatable(ResourceStrings.acb(-136622372) + ResourceStrings.acb(-136622269) + text + ResourceStrings.acb(-136622424), CONFIG.SystemConnectionString);
	}
	/// <summary>
	/// Sends what the three grids show now, whether it came from the direct load or from callback
	/// steps.
	/// </summary>
	private void OnSendBarButtonItemClick(object sender, ItemClickEventArgs e)
	{
		try
		{
			if (this.bEnableEvents)
			{
				this.bEnableEvents = false;
				DataTable dataTable = new DataTable();
				DataTable dataTable2 = new DataTable();
				DataTable dataTable3 = new DataTable();
				// The second and third grids may still be null if no result step has filled them.
				// They are passed on as they are. A DataSource that is not a DataTable makes the
				// cast throw.
				dataTable = (DataTable)this.pendingGridControl.DataSource;
				dataTable2 = (DataTable)this.secondResultGridControl.DataSource;
				dataTable3 = (DataTable)this.thirdResultGridControl.DataSource;
				// Nothing is sent when the pending grid is empty or unset, but the flag is still
				// restored.
				if (dataTable != null && dataTable.Rows.Count > 0)
				{
					// Starts as Yes so that automatic runs skip the confirmation and go straight
					// to sending.
					DialogResult dialogResult = DialogResult.Yes;
					if (!this.IsAutomatic())
					{
						dialogResult = MessageBox.Show(ResourceStrings.acb(-136588470), ResourceStrings.acb(-136588618), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					}
					if (dialogResult == DialogResult.Yes || this.IsAutomatic())
					{
						string text;
						string text2;
						if (!this.IsAutomatic())
						{
							// Shown modally. Cancelling restores the flag and returns before any
							// recipients are read or anything is sent.
							EmailConfigForm emailConfigForm = new EmailConfigForm();
							emailConfigForm.ShowDialog();
							if (emailConfigForm.Cancelled)
							{
								this.bEnableEvents = true;
								return;
							}
							// text2 holds the recipients and text the copy recipients, passed to
							// SendResultNewRFC in that order.
							text2 = emailConfigForm.RecipientsTextEdit.Text;
							text = emailConfigForm.CopyRecipientsTextEdit.Text;
						}
						else
						{
							// Unattended runs send to the configured administrator address with an
							// empty second value.
							CLS_EstuderConfigurationInfo config = new CLS_ClientConfiguration().GetConfig();
							// Read from CLS_ClientConfiguration each time automatic sending runs.
							text2 = config.AdministratorEmail;
							text = string.Empty;
						}
						// AutoSend is off only for this call. If the send throws, neither AutoSend
						// nor bEnableEvents is restored, and the exception propagates.
						bool autoSend = this.verification.AutoSend;
						this.verification.AutoSend = false;
						// Receives the current article type and the three tables; the second and
						// third may be null.
						this.verification.SendResultNewRFC(this.GetArticleType(), dataTable, dataTable2, dataTable3, text2, text);
						this.verification.AutoSend = autoSend;
					}
				}
				// Reached on the declined, empty and successful paths alike, so any of them
				// re-enables both buttons.
				this.bEnableEvents = true;
			}
		}
		catch (Exception)
		{
			// throw; rethrows the same exception with its original stack trace.
			throw;
		}
	}
	/// <summary>
	/// Handles progress steps from the verification, keyed by StepCustom. Steps that match no
	/// branch are ignored. Exceptions are shown in a message box and not rethrown, so a bad step
	/// never reaches the background caller.
	/// </summary>
	private void OnVerificationCallback(object sender, CLS_BackgroundResponseInfo response)
	{
		try
		{
			// Compared against each step key in turn; the first match wins and only one branch
			// runs per callback.
			string stepCustom = response.StepCustom;
			if (stepCustom == ResourceStrings.acb(-136591023))
			{
				// Events stay disabled from this step until the closing step below turns them back
				// on.
				this.bEnableEvents = false;
				// Shows the general and detail messages that the step carries.
				this.loadingSplash.Show(response.MssgGral, response.MssgDet);
			}
			else if (stepCustom == ResourceStrings.acb(-136591180))
			{
				// Holds the calling thread for one second with the bar at 100 before the
				// completion message appears.
				this.loadingSplash.SetProgressValue(100);
				this.loadingSplash.Refresh();
				Thread.Sleep(1000);
				MessageBox.Show(ResourceStrings.acb(-136591151), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (stepCustom == ResourceStrings.acb(-136591225))
			{
				// This closing step is what re-enables the buttons after a load click, which
				// leaves the flag false.
				this.bEnableEvents = true;
				this.loadingSplash.Hide();
			}
			else if (stepCustom == ResourceStrings.acb(-136607322))
			{
				// The table steps only replace DataSource. Grouping and column hiding come in
				// separate steps that look up columns by name, so those steps must arrive after
				// the matching table. A missing column ends in the catch below.
				this.pendingGridControl.DataSource = response.TableValue;
			}
			else if (stepCustom == ResourceStrings.acb(-136602589))
			{
				// The second and third grids are filled only here, so before these steps their
				// DataSource is still unset.
				this.secondResultGridControl.DataSource = response.TableValue;
			}
			else if (stepCustom == ResourceStrings.acb(-136602569))
			{
				this.thirdResultGridControl.DataSource = response.TableValue;
			}
			else if (stepCustom == ResourceStrings.acb(-136591211))
			{
				// Information dialog. The next branch uses the same caption with an error icon.
				MessageBox.Show(response.MssgGral, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (stepCustom == ResourceStrings.acb(-136591132))
			{
				MessageBox.Show(response.MssgGral, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (stepCustom == ResourceStrings.acb(-136587118))
			{
				// Same grouping, hiding and sizing as the direct load, applied to the table a
				// pending-table step has already bound.
				GridColumn pendingGroupColumn = this.pendingGridView.Columns[ResourceStrings.acb(-136586313)];
				GridColumn pendingSubGroupColumn = this.pendingGridView.Columns[ResourceStrings.acb(-136607571)];
				this.pendingGridView.BeginSort();
				pendingGroupColumn.GroupIndex = 0;
				pendingSubGroupColumn.GroupIndex = 1;
				this.pendingGridView.EndSort();
				this.pendingGridView.ExpandAllGroups();
				this.pendingGridView.Columns[ResourceStrings.acb(-136587848)].Visible = false;
				this.pendingGridView.Columns[ResourceStrings.acb(-136623000)].Visible = false;
				this.pendingGridView.OptionsView.ColumnAutoWidth = false;
				this.pendingGridView.BestFitColumns();
				this.pendingGridControl.Refresh();
			}
			else if (stepCustom == ResourceStrings.acb(-136602597))
			{
				// Uses the same column keys as the pending grid, so each result table must contain
				// those columns.
				GridColumn secondGroupColumn = this.secondResultGridView.Columns[ResourceStrings.acb(-136586313)];
				GridColumn secondSubGroupColumn = this.secondResultGridView.Columns[ResourceStrings.acb(-136607571)];
				this.secondResultGridView.BeginSort();
				secondGroupColumn.GroupIndex = 0;
				secondSubGroupColumn.GroupIndex = 1;
				this.secondResultGridView.EndSort();
				this.secondResultGridView.ExpandAllGroups();
				this.secondResultGridView.Columns[ResourceStrings.acb(-136587848)].Visible = false;
				this.secondResultGridView.Columns[ResourceStrings.acb(-136623000)].Visible = false;
				this.secondResultGridView.OptionsView.ColumnAutoWidth = false;
				this.secondResultGridView.BestFitColumns();
				this.secondResultGridControl.Refresh();
			}
			else if (stepCustom == ResourceStrings.acb(-136602513))
			{
				// Third result grid, formatted exactly like the second.
				GridColumn thirdGroupColumn = this.thirdResultGridView.Columns[ResourceStrings.acb(-136586313)];
				GridColumn thirdSubGroupColumn = this.thirdResultGridView.Columns[ResourceStrings.acb(-136607571)];
				this.thirdResultGridView.BeginSort();
				thirdGroupColumn.GroupIndex = 0;
				thirdSubGroupColumn.GroupIndex = 1;
				this.thirdResultGridView.EndSort();
				this.thirdResultGridView.ExpandAllGroups();
				this.thirdResultGridView.Columns[ResourceStrings.acb(-136587848)].Visible = false;
				this.thirdResultGridView.Columns[ResourceStrings.acb(-136623000)].Visible = false;
				this.thirdResultGridView.OptionsView.ColumnAutoWidth = false;
				this.thirdResultGridView.BestFitColumns();
				this.thirdResultGridControl.Refresh();
			}
		}
		catch (Exception ex)
		{
			// Errors from any step end up here as a dialog, so the form stays open.
			MessageBox.Show(ex.Message, ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}
	/// <summary>
	/// Disposes the designer container when present, then the base form, which also disposes its
	/// child controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Builds the ribbon with its two buttons, the three tab pages in the order OnFormLoad hides by
	/// index, and the handler wiring. Each BeginInit and SuspendLayout is paired with an EndInit or
	/// ResumeLayout at the end.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ArticleVerificationForm2));
		this.verificationRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
		this.verificationRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
		this.loadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
		this.sendBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
		this.mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
		this.resultTabControl = new DevExpress.XtraTab.XtraTabControl();
		this.pendingTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.pendingDataLayoutControl = new DevExpress.XtraDataLayout.DataLayoutControl();
		this.pendingGridControl = new DevExpress.XtraGrid.GridControl();
		this.pendingGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.pendingLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.pendingGridLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
		this.secondResultTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.secondResultLayoutControl = new DevExpress.XtraLayout.LayoutControl();
		this.secondResultGridControl = new DevExpress.XtraGrid.GridControl();
		this.secondResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.secondResultLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.secondResultGridLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
		this.thirdResultTabPage = new DevExpress.XtraTab.XtraTabPage();
		this.thirdResultLayoutControl = new DevExpress.XtraLayout.LayoutControl();
		this.thirdResultGridControl = new DevExpress.XtraGrid.GridControl();
		this.thirdResultGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
		this.thirdResultLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.thirdResultGridLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
		this.mainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
		this.resultTabControlLayoutItem = new DevExpress.XtraLayout.LayoutControlItem();
		((ISupportInitialize)this.RibbonControl).BeginInit();
		((ISupportInitialize)this.ClientPanel).BeginInit();
		this.ClientPanel.SuspendLayout();
		((ISupportInitialize)this.GeneralSmallImageCollection).BeginInit();
		((ISupportInitialize)this.RepositoryItemProgressBar1).BeginInit();
		((ISupportInitialize)this.mainLayoutControl).BeginInit();
		this.mainLayoutControl.SuspendLayout();
		((ISupportInitialize)this.resultTabControl).BeginInit();
		this.resultTabControl.SuspendLayout();
		this.pendingTabPage.SuspendLayout();
		((ISupportInitialize)this.pendingDataLayoutControl).BeginInit();
		this.pendingDataLayoutControl.SuspendLayout();
		((ISupportInitialize)this.pendingGridControl).BeginInit();
		((ISupportInitialize)this.pendingGridView).BeginInit();
		((ISupportInitialize)this.pendingLayoutControlGroup).BeginInit();
		((ISupportInitialize)this.pendingGridLayoutItem).BeginInit();
		this.secondResultTabPage.SuspendLayout();
		((ISupportInitialize)this.secondResultLayoutControl).BeginInit();
		this.secondResultLayoutControl.SuspendLayout();
		((ISupportInitialize)this.secondResultGridControl).BeginInit();
		((ISupportInitialize)this.secondResultGridView).BeginInit();
		((ISupportInitialize)this.secondResultLayoutControlGroup).BeginInit();
		((ISupportInitialize)this.secondResultGridLayoutItem).BeginInit();
		this.thirdResultTabPage.SuspendLayout();
		((ISupportInitialize)this.thirdResultLayoutControl).BeginInit();
		this.thirdResultLayoutControl.SuspendLayout();
		((ISupportInitialize)this.thirdResultGridControl).BeginInit();
		((ISupportInitialize)this.thirdResultGridView).BeginInit();
		((ISupportInitialize)this.thirdResultLayoutControlGroup).BeginInit();
		((ISupportInitialize)this.thirdResultGridLayoutItem).BeginInit();
		((ISupportInitialize)this.mainLayoutControlGroup).BeginInit();
		((ISupportInitialize)this.resultTabControlLayoutItem).BeginInit();
		base.SuspendLayout();
		this.RibbonControl.ApplicationButtonImageOptions.Image = ((Image)componentResourceManager.GetObject(ResourceStrings.acb(-136609252)));
		this.RibbonControl.ExpandCollapseItem.Id = 0;
		this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[]
		{
			this.loadBarButtonItem,
			this.sendBarButtonItem
		});
		this.RibbonControl.MaxItemId = 11;
		this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[]
		{
			this.verificationRibbonPage
		});
		this.RibbonControl.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.RibbonControl.SearchEditItem.EditWidth = 150;
		this.RibbonControl.SearchEditItem.Id = -5000;
		this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.True;
		this.RibbonControl.Size = new System.Drawing.Size(887, 141);
		this.RibbonControl.Toolbar.ShowCustomizeItem = false;
		this.ClientPanel.Controls.Add(this.mainLayoutControl);
		this.ClientPanel.Location = new System.Drawing.Point(0, 141);
		this.ClientPanel.Size = new System.Drawing.Size(887, 394);
		this.GeneralSmallImageCollection.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)componentResourceManager.GetObject(ResourceStrings.acb(-136590499));
		this.GeneralSmallImageCollection.Images.SetKeyName(0, ResourceStrings.acb(-136590705));
		this.GeneralSmallImageCollection.Images.SetKeyName(1, ResourceStrings.acb(-136590703));
		this.GeneralSmallImageCollection.Images.SetKeyName(2, ResourceStrings.acb(-136590617));
		this.GeneralSmallImageCollection.Images.SetKeyName(3, ResourceStrings.acb(-136590648));
		this.GeneralSmallImageCollection.Images.SetKeyName(4, ResourceStrings.acb(-136590629));
		this.verificationRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[]
		{
			this.verificationRibbonPageGroup
		});
		this.verificationRibbonPage.Name = ResourceStrings.acb(-136585883);
		this.verificationRibbonPage.Text = ResourceStrings.acb(-136587357);
		this.verificationRibbonPageGroup.ItemLinks.Add(this.loadBarButtonItem);
		this.verificationRibbonPageGroup.ItemLinks.Add(this.sendBarButtonItem);
		this.verificationRibbonPageGroup.Name = ResourceStrings.acb(-136585909);
		this.verificationRibbonPageGroup.Text = ResourceStrings.acb(-136587357);
		this.loadBarButtonItem.Caption = ResourceStrings.acb(-136606161);
		this.loadBarButtonItem.Id = 9;
		this.loadBarButtonItem.ImageOptions.Image = ((Image)componentResourceManager.GetObject(ResourceStrings.acb(-136623811)));
		this.loadBarButtonItem.ImageOptions.LargeImage = ((Image)componentResourceManager.GetObject(ResourceStrings.acb(-136623763)));
		this.loadBarButtonItem.Name = ResourceStrings.acb(-136623786);
		this.loadBarButtonItem.ItemClick += new ItemClickEventHandler(this.OnLoadBarButtonItemClick);
		this.sendBarButtonItem.Caption = ResourceStrings.acb(-136623949);
		this.sendBarButtonItem.Id = 10;
		this.sendBarButtonItem.ImageOptions.Image = ((Image)componentResourceManager.GetObject(ResourceStrings.acb(-136623994)));
		this.sendBarButtonItem.ImageOptions.LargeImage = ((Image)componentResourceManager.GetObject(ResourceStrings.acb(-136623886)));
		this.sendBarButtonItem.Name = ResourceStrings.acb(-136624093);
		this.sendBarButtonItem.ItemClick += new ItemClickEventHandler(this.OnSendBarButtonItemClick);
		this.mainLayoutControl.Controls.Add(this.resultTabControl);
		this.mainLayoutControl.Dock = DockStyle.Fill;
		this.mainLayoutControl.Location = new System.Drawing.Point(0, 0);
		this.mainLayoutControl.Name = ResourceStrings.acb(-136589032);
		this.mainLayoutControl.Root = this.mainLayoutControlGroup;
		this.mainLayoutControl.Size = new System.Drawing.Size(887, 394);
		this.mainLayoutControl.TabIndex = 0;
		this.mainLayoutControl.Text = ResourceStrings.acb(-136589032);
		this.resultTabControl.Location = new System.Drawing.Point(12, 12);
		this.resultTabControl.Name = ResourceStrings.acb(-136605345);
		this.resultTabControl.SelectedTabPage = this.pendingTabPage;
		this.resultTabControl.Size = new System.Drawing.Size(863, 370);
		this.resultTabControl.TabIndex = 0;
		this.resultTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[]
		{
			this.pendingTabPage,
			this.secondResultTabPage,
			this.thirdResultTabPage
		});
		this.pendingTabPage.Controls.Add(this.pendingDataLayoutControl);
		this.pendingTabPage.Name = ResourceStrings.acb(-136624120);
		this.pendingTabPage.Size = new System.Drawing.Size(861, 345);
		this.pendingTabPage.Text = ResourceStrings.acb(-136586715);
		this.pendingDataLayoutControl.Controls.Add(this.pendingGridControl);
		this.pendingDataLayoutControl.Dock = DockStyle.Fill;
		this.pendingDataLayoutControl.Location = new System.Drawing.Point(0, 0);
		this.pendingDataLayoutControl.Name = ResourceStrings.acb(-136624097);
		this.pendingDataLayoutControl.Root = this.pendingLayoutControlGroup;
		this.pendingDataLayoutControl.Size = new System.Drawing.Size(861, 345);
		this.pendingDataLayoutControl.TabIndex = 0;
		this.pendingDataLayoutControl.Text = ResourceStrings.acb(-136624097);
		this.pendingGridControl.Location = new System.Drawing.Point(12, 12);
		this.pendingGridControl.MainView = this.pendingGridView;
		this.pendingGridControl.MenuManager = this.RibbonControl;
		this.pendingGridControl.Name = ResourceStrings.acb(-136624028);
		this.pendingGridControl.Size = new System.Drawing.Size(837, 321);
		this.pendingGridControl.TabIndex = 4;
		this.pendingGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
		{
			this.pendingGridView
		});
		this.pendingGridView.GridControl = this.pendingGridControl;
		this.pendingGridView.Name = ResourceStrings.acb(-136624055);
		this.pendingLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.pendingLayoutControlGroup.GroupBordersVisible = false;
		this.pendingLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
		{
			this.pendingGridLayoutItem
		});
		this.pendingLayoutControlGroup.Name = ResourceStrings.acb(-136586837);
		this.pendingLayoutControlGroup.Size = new System.Drawing.Size(861, 345);
		this.pendingLayoutControlGroup.TextVisible = false;
		this.pendingGridLayoutItem.Control = this.pendingGridControl;
		this.pendingGridLayoutItem.Location = new System.Drawing.Point(0, 0);
		this.pendingGridLayoutItem.Name = ResourceStrings.acb(-136589212);
		this.pendingGridLayoutItem.Size = new System.Drawing.Size(841, 325);
		this.pendingGridLayoutItem.TextSize = new System.Drawing.Size(0, 0);
		this.pendingGridLayoutItem.TextVisible = false;
		this.secondResultTabPage.Controls.Add(this.secondResultLayoutControl);
		this.secondResultTabPage.Name = ResourceStrings.acb(-136624033);
		this.secondResultTabPage.Size = new System.Drawing.Size(861, 345);
		this.secondResultTabPage.Text = ResourceStrings.acb(-136586749);
		this.secondResultLayoutControl.Controls.Add(this.secondResultGridControl);
		this.secondResultLayoutControl.Dock = DockStyle.Fill;
		this.secondResultLayoutControl.Location = new System.Drawing.Point(0, 0);
		this.secondResultLayoutControl.Name = ResourceStrings.acb(-136584742);
		this.secondResultLayoutControl.Root = this.secondResultLayoutControlGroup;
		this.secondResultLayoutControl.Size = new System.Drawing.Size(861, 345);
		this.secondResultLayoutControl.TabIndex = 0;
		this.secondResultLayoutControl.Text = ResourceStrings.acb(-136584742);
		this.secondResultGridControl.Location = new System.Drawing.Point(12, 12);
		this.secondResultGridControl.MainView = this.secondResultGridView;
		this.secondResultGridControl.MenuManager = this.RibbonControl;
		this.secondResultGridControl.Name = ResourceStrings.acb(-136623198);
		this.secondResultGridControl.Size = new System.Drawing.Size(837, 321);
		this.secondResultGridControl.TabIndex = 4;
		this.secondResultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
		{
			this.secondResultGridView
		});
		this.secondResultGridView.GridControl = this.secondResultGridControl;
		this.secondResultGridView.Name = ResourceStrings.acb(-136623177);
		this.secondResultLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.secondResultLayoutControlGroup.GroupBordersVisible = false;
		this.secondResultLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
		{
			this.secondResultGridLayoutItem
		});
		this.secondResultLayoutControlGroup.Name = ResourceStrings.acb(-136601525);
		this.secondResultLayoutControlGroup.Size = new System.Drawing.Size(861, 345);
		this.secondResultLayoutControlGroup.TextVisible = false;
		this.secondResultGridLayoutItem.Control = this.secondResultGridControl;
		this.secondResultGridLayoutItem.Location = new System.Drawing.Point(0, 0);
		this.secondResultGridLayoutItem.Name = ResourceStrings.acb(-136589232);
		this.secondResultGridLayoutItem.Size = new System.Drawing.Size(841, 325);
		this.secondResultGridLayoutItem.TextSize = new System.Drawing.Size(0, 0);
		this.secondResultGridLayoutItem.TextVisible = false;
		this.thirdResultTabPage.Controls.Add(this.thirdResultLayoutControl);
		this.thirdResultTabPage.Name = ResourceStrings.acb(-136623227);
		this.thirdResultTabPage.Size = new System.Drawing.Size(861, 345);
		this.thirdResultTabPage.Text = ResourceStrings.acb(-136623128);
		this.thirdResultLayoutControl.Controls.Add(this.thirdResultGridControl);
		this.thirdResultLayoutControl.Dock = DockStyle.Fill;
		this.thirdResultLayoutControl.Location = new System.Drawing.Point(0, 0);
		this.thirdResultLayoutControl.Name = ResourceStrings.acb(-136584723);
		this.thirdResultLayoutControl.Root = this.thirdResultLayoutControlGroup;
		this.thirdResultLayoutControl.Size = new System.Drawing.Size(861, 345);
		this.thirdResultLayoutControl.TabIndex = 0;
		this.thirdResultLayoutControl.Text = ResourceStrings.acb(-136584723);
		this.thirdResultGridControl.Location = new System.Drawing.Point(12, 12);
		this.thirdResultGridControl.MainView = this.thirdResultGridView;
		this.thirdResultGridControl.MenuManager = this.RibbonControl;
		this.thirdResultGridControl.Name = ResourceStrings.acb(-136623105);
		this.thirdResultGridControl.Size = new System.Drawing.Size(837, 321);
		this.thirdResultGridControl.TabIndex = 4;
		this.thirdResultGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
		{
			this.thirdResultGridView
		});
		this.thirdResultGridView.GridControl = this.thirdResultGridControl;
		this.thirdResultGridView.Name = ResourceStrings.acb(-136623168);
		this.thirdResultLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.thirdResultLayoutControlGroup.GroupBordersVisible = false;
		this.thirdResultLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
		{
			this.thirdResultGridLayoutItem
		});
		this.thirdResultLayoutControlGroup.Name = ResourceStrings.acb(-136601360);
		this.thirdResultLayoutControlGroup.Size = new System.Drawing.Size(861, 345);
		this.thirdResultLayoutControlGroup.TextVisible = false;
		this.thirdResultGridLayoutItem.Control = this.thirdResultGridControl;
		this.thirdResultGridLayoutItem.Location = new System.Drawing.Point(0, 0);
		this.thirdResultGridLayoutItem.Name = ResourceStrings.acb(-136588408);
		this.thirdResultGridLayoutItem.Size = new System.Drawing.Size(841, 325);
		this.thirdResultGridLayoutItem.TextSize = new System.Drawing.Size(0, 0);
		this.thirdResultGridLayoutItem.TextVisible = false;
		this.mainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		this.mainLayoutControlGroup.GroupBordersVisible = false;
		this.mainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
		{
			this.resultTabControlLayoutItem
		});
		this.mainLayoutControlGroup.Name = ResourceStrings.acb(-136589257);
		this.mainLayoutControlGroup.Size = new System.Drawing.Size(887, 394);
		this.mainLayoutControlGroup.TextVisible = false;
		this.resultTabControlLayoutItem.Control = this.resultTabControl;
		this.resultTabControlLayoutItem.Location = new System.Drawing.Point(0, 0);
		this.resultTabControlLayoutItem.Name = ResourceStrings.acb(-136589310);
		this.resultTabControlLayoutItem.Size = new System.Drawing.Size(867, 374);
		this.resultTabControlLayoutItem.TextSize = new System.Drawing.Size(0, 0);
		this.resultTabControlLayoutItem.TextVisible = false;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(887, 559);
		base.IconOptions.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(ResourceStrings.acb(-136623146));
		base.Name = ResourceStrings.acb(-136623308);
		this.Text = ResourceStrings.acb(-136623308);
		base.Load += new EventHandler(this.OnFormLoad);
		((ISupportInitialize)this.RibbonControl).EndInit();
		((ISupportInitialize)this.ClientPanel).EndInit();
		this.ClientPanel.ResumeLayout(false);
		((ISupportInitialize)this.GeneralSmallImageCollection).EndInit();
		((ISupportInitialize)this.RepositoryItemProgressBar1).EndInit();
		((ISupportInitialize)this.mainLayoutControl).EndInit();
		this.mainLayoutControl.ResumeLayout(false);
		((ISupportInitialize)this.resultTabControl).EndInit();
		this.resultTabControl.ResumeLayout(false);
		this.pendingTabPage.ResumeLayout(false);
		((ISupportInitialize)this.pendingDataLayoutControl).EndInit();
		this.pendingDataLayoutControl.ResumeLayout(false);
		((ISupportInitialize)this.pendingGridControl).EndInit();
		((ISupportInitialize)this.pendingGridView).EndInit();
		((ISupportInitialize)this.pendingLayoutControlGroup).EndInit();
		((ISupportInitialize)this.pendingGridLayoutItem).EndInit();
		this.secondResultTabPage.ResumeLayout(false);
		((ISupportInitialize)this.secondResultLayoutControl).EndInit();
		this.secondResultLayoutControl.ResumeLayout(false);
		((ISupportInitialize)this.secondResultGridControl).EndInit();
		((ISupportInitialize)this.secondResultGridView).EndInit();
		((ISupportInitialize)this.secondResultLayoutControlGroup).EndInit();
		((ISupportInitialize)this.secondResultGridLayoutItem).EndInit();
		this.thirdResultTabPage.ResumeLayout(false);
		((ISupportInitialize)this.thirdResultLayoutControl).EndInit();
		this.thirdResultLayoutControl.ResumeLayout(false);
		((ISupportInitialize)this.thirdResultGridControl).EndInit();
		((ISupportInitialize)this.thirdResultGridView).EndInit();
		((ISupportInitialize)this.thirdResultLayoutControlGroup).EndInit();
		((ISupportInitialize)this.thirdResultGridLayoutItem).EndInit();
		((ISupportInitialize)this.mainLayoutControlGroup).EndInit();
		((ISupportInitialize)this.resultTabControlLayoutItem).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
