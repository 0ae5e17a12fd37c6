partial class VerificationForm2
{
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) { components.Dispose(); }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(VerificationForm2));
        this.ApplicationRibbonPage = new global::DevExpress.XtraBars.Ribbon.RibbonPage();
        this.ApplicationRibbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.AuthorizeBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.OpenApplicationBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.EndApplicationBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.SendResultBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.SendBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.FilterBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.ImportRibbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ImportBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.MinetraMenuOptions = new global::DevExpress.XtraBars.BarButtonItem();
        this.DetailRibbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.DetailBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.MenuRibbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.MenuBarSubItem = new global::DevExpress.XtraBars.BarSubItem();
        this.FoliosBarSubItem = new global::DevExpress.XtraBars.BarSubItem();
        this.ExportRibbonPageGroup = new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.ExcelBarButtonItem = new global::DevExpress.XtraBars.BarButtonItem();
        this.AdministrationEmails = new global::DevExpress.XtraBars.BarButtonItem();
        this.AdministrationImageCollection = new global::DevExpress.Utils.ImageCollection(this.components);
        this.MainLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
        this.PreliminaryCaptionLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.PreliminaryValueLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.DefinitiveCaptionLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.DefinitiveValueLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.RfcPanelControl = new global::DevExpress.XtraEditors.PanelControl();
        this.RfcLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
        this.RfcTextBox = new global::System.Windows.Forms.TextBox();
        this.ClearSimpleButton = new global::DevExpress.XtraEditors.SimpleButton();
        this.RfcCaptionLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.RfcLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
        this.RfcCaptionLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.rfcEmptySpaceItem1 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.rfcEmptySpaceItem2 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.ClearButtonLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.rfcEmptySpaceItem3 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.rfcEmptySpaceItem4 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.RfcTextBoxLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.TitleLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.ProcessInfoLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.StatusLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.MainTabControl = new global::DevExpress.XtraTab.XtraTabControl();
        this.GeneralTabPage = new global::DevExpress.XtraTab.XtraTabPage();
        this.GeneralGridControl = new global::DevExpress.XtraGrid.GridControl();
        this.GeneralGridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
        this.Article69BTabPage = new global::DevExpress.XtraTab.XtraTabPage();
        this.Article69BGridControl = new global::DevExpress.XtraGrid.GridControl();
        this.Article69BGridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
        this.Article69BCheckEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.Article69BCheckEdit2 = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
        this.PreliminaryTabPage = new global::DevExpress.XtraTab.XtraTabPage();
        this.PreliminaryLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
        this.PreliminaryGridControl = new global::DevExpress.XtraGrid.GridControl();
        this.PreliminaryGridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
        this.PreliminaryLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
        this.PreliminaryGridLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.DefinitiveTabPage = new global::DevExpress.XtraTab.XtraTabPage();
        this.DefinitiveLayoutControl = new global::DevExpress.XtraLayout.LayoutControl();
        this.DefinitiveGridControl = new global::DevExpress.XtraGrid.GridControl();
        this.DefinitiveGridView = new global::DevExpress.XtraGrid.Views.Grid.GridView();
        this.DefinitiveLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
        this.DefinitiveGridLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.StatusCaptionLabel = new global::DevExpress.XtraEditors.LabelControl();
        this.MainLayoutGroup = new global::DevExpress.XtraLayout.LayoutControlGroup();
        this.MainTabLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceItem1 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.StatusCaptionLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceItem2 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.StatusLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.ProcessInfoLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.TitleLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.RfcPanelLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.emptySpaceItem3 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.emptySpaceItem4 = new global::DevExpress.XtraLayout.EmptySpaceItem();
        this.DefinitiveValueLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.DefinitiveCaptionLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.PreliminaryValueLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.PreliminaryCaptionLayoutItem = new global::DevExpress.XtraLayout.LayoutControlItem();
        this.checkedComboBoxEdit = new global::DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit();
        this.simpleSeparator1 = new global::DevExpress.XtraLayout.SimpleSeparator();
        this.AdministrationImageCollectionLarge = new global::DevExpress.Utils.ImageCollection(this.components);
        ((global::System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
        this.ClientPanel.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.AdministrationImageCollection)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainLayoutControl)).BeginInit();
        this.MainLayoutControl.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcPanelControl)).BeginInit();
        this.RfcPanelControl.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcLayoutControl)).BeginInit();
        this.RfcLayoutControl.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcLayoutGroup)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcCaptionLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem2)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ClearButtonLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem3)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem4)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcTextBoxLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainTabControl)).BeginInit();
        this.MainTabControl.SuspendLayout();
        this.GeneralTabPage.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGridControl)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGridView)).BeginInit();
        this.Article69BTabPage.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BGridControl)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BGridView)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BCheckEdit)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BCheckEdit2)).BeginInit();
        this.PreliminaryTabPage.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryLayoutControl)).BeginInit();
        this.PreliminaryLayoutControl.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridControl)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridView)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryLayoutGroup)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridLayoutItem)).BeginInit();
        this.DefinitiveTabPage.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveLayoutControl)).BeginInit();
        this.DefinitiveLayoutControl.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridControl)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridView)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveLayoutGroup)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainLayoutGroup)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainTabLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.StatusCaptionLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.StatusLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ProcessInfoLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.TitleLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcPanelLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveValueLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveCaptionLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryValueLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryCaptionLayoutItem)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.AdministrationImageCollectionLarge)).BeginInit();
        this.SuspendLayout();
        // 
        // RibbonControl
        // 
        this.RibbonControl.ApplicationButtonImageOptions.Image = ((global::System.Drawing.Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
        this.RibbonControl.ExpandCollapseItem.Id = 0;
        this.RibbonControl.Items.AddRange(new global::DevExpress.XtraBars.BarItem[] {
        this.OpenApplicationBarButtonItem,
        this.AuthorizeBarButtonItem,
        this.ExcelBarButtonItem,
        this.EndApplicationBarButtonItem,
        this.SendResultBarButtonItem,
        this.DetailBarButtonItem,
        this.AdministrationEmails,
        this.MenuBarSubItem,
        this.ImportBarButtonItem,
        this.MinetraMenuOptions,
        this.SendBarButtonItem,
        this.FilterBarButtonItem,
        this.FoliosBarSubItem});
        this.RibbonControl.LargeImages = this.AdministrationImageCollectionLarge;
        this.RibbonControl.MaxItemId = 30;
        this.RibbonControl.Pages.AddRange(new global::DevExpress.XtraBars.Ribbon.RibbonPage[] {
        this.ApplicationRibbonPage});
        this.RibbonControl.SearchEditItem.Alignment = global::DevExpress.XtraBars.BarItemLinkAlignment.Right;
        this.RibbonControl.SearchEditItem.EditWidth = 150;
        this.RibbonControl.SearchEditItem.Id = -5000;
        this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = global::DevExpress.Utils.DefaultBoolean.True;
        this.RibbonControl.Size = new global::System.Drawing.Size(865, 141);
        this.RibbonControl.Toolbar.ShowCustomizeItem = false;
        // 
        // ClientPanel
        // 
        this.ClientPanel.Controls.Add(this.MainLayoutControl);
        this.ClientPanel.Location = new global::System.Drawing.Point(0, 141);
        this.ClientPanel.Size = new global::System.Drawing.Size(865, 434);
        // 
        // GeneralSmallImageCollection
        // 
        this.GeneralSmallImageCollection.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
        this.GeneralSmallImageCollection.Images.SetKeyName(0, "grupos16x16.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(1, "elige16x16.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(2, "task_new16x16.gif");
        this.GeneralSmallImageCollection.Images.SetKeyName(3, "filemarker_edit16x16.gif");
        this.GeneralSmallImageCollection.Images.SetKeyName(4, "cancel16x16.gif");
        // 
        // ApplicationRibbonPage
        // 
        this.ApplicationRibbonPage.Groups.AddRange(new global::DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
        this.ApplicationRibbonPageGroup,
        this.ImportRibbonPageGroup,
        this.DetailRibbonPageGroup,
        this.MenuRibbonPageGroup,
        this.ExportRibbonPageGroup});
        this.ApplicationRibbonPage.Name = "ApplicationRibbonPage";
        this.ApplicationRibbonPage.Text = "Administración";
        // 
        // ApplicationRibbonPageGroup
        // 
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.AuthorizeBarButtonItem);
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.OpenApplicationBarButtonItem);
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.EndApplicationBarButtonItem);
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.SendResultBarButtonItem);
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.SendBarButtonItem);
        this.ApplicationRibbonPageGroup.ItemLinks.Add(this.FilterBarButtonItem);
        this.ApplicationRibbonPageGroup.Name = "ApplicationRibbonPageGroup";
        this.ApplicationRibbonPageGroup.Text = ResourceStrings.acb(-136606161);
        // 
        // AuthorizeBarButtonItem
        // 
        this.AuthorizeBarButtonItem.Caption = ResourceStrings.acb(-136606161);
        this.AuthorizeBarButtonItem.Id = 10;
        this.AuthorizeBarButtonItem.ImageOptions.LargeImageIndex = 1;
        this.AuthorizeBarButtonItem.Name = "AuthorizeBarButtonItem";
        this.AuthorizeBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.AuthorizeBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.AuthorizeBarButtonItem_ItemClick);
        // 
        // OpenApplicationBarButtonItem
        // 
        this.OpenApplicationBarButtonItem.Caption = "Abrir";
        this.OpenApplicationBarButtonItem.Id = 9;
        this.OpenApplicationBarButtonItem.ImageOptions.LargeImageIndex = 0;
        this.OpenApplicationBarButtonItem.Name = "OpenApplicationBarButtonItem";
        this.OpenApplicationBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.OpenApplicationBarButtonItem.Visibility = global::DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
        // 
        // EndApplicationBarButtonItem
        // 
        this.EndApplicationBarButtonItem.Caption = "Cancelar";
        this.EndApplicationBarButtonItem.Id = 12;
        this.EndApplicationBarButtonItem.ImageOptions.LargeImageIndex = 5;
        this.EndApplicationBarButtonItem.Name = "EndApplicationBarButtonItem";
        this.EndApplicationBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.EndApplicationBarButtonItem.Visibility = global::DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
        // 
        // SendResultBarButtonItem
        // 
        this.SendResultBarButtonItem.Caption = ResourceStrings.acb(-136588749);
        this.SendResultBarButtonItem.Id = 13;
        this.SendResultBarButtonItem.ImageOptions.LargeImageIndex = 4;
        this.SendResultBarButtonItem.Name = ResourceStrings.acb(-136604546);
        this.SendResultBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.SendResultBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.SendResultBarButtonItem_ItemClick);
        // 
        // SendBarButtonItem
        // 
        this.SendBarButtonItem.Caption = "Enviar";
        this.SendBarButtonItem.Enabled = false;
        this.SendBarButtonItem.Id = 26;
        this.SendBarButtonItem.ImageOptions.LargeImageIndex = 2;
        this.SendBarButtonItem.Name = "SendBarButtonItem";
        this.SendBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.SendBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.SendAdministrationBarButtonItem_ItemClick);
        // 
        // FilterBarButtonItem
        // 
        this.FilterBarButtonItem.Caption = ResourceStrings.acb(-136603381);
        this.FilterBarButtonItem.Id = 27;
        this.FilterBarButtonItem.ImageOptions.LargeImageIndex = 3;
        this.FilterBarButtonItem.Name = ResourceStrings.acb(-136603376);
        this.FilterBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.FilterBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.FilterBarButtonItem_ItemClick);
        // 
        // ImportRibbonPageGroup
        // 
        this.ImportRibbonPageGroup.ItemLinks.Add(this.ImportBarButtonItem);
        this.ImportRibbonPageGroup.ItemLinks.Add(this.MinetraMenuOptions);
        this.ImportRibbonPageGroup.Name = ResourceStrings.acb(-136585909);
        this.ImportRibbonPageGroup.Text = ResourceStrings.acb(-136603722);
        // 
        // ImportBarButtonItem
        // 
        this.ImportBarButtonItem.Caption = ResourceStrings.acb(-136588439);
        this.ImportBarButtonItem.Id = 24;
        this.ImportBarButtonItem.ImageOptions.LargeImageIndex = 9;
        this.ImportBarButtonItem.Name = ResourceStrings.acb(-136603751);
        this.ImportBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.ImportBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.ImportBarButtonItem_ItemClick);
        // 
        // MinetraMenuOptions
        // 
        this.MinetraMenuOptions.Caption = ResourceStrings.acb(-136586715);
        this.MinetraMenuOptions.Id = 25;
        this.MinetraMenuOptions.ImageOptions.LargeImageIndex = 8;
        this.MinetraMenuOptions.Name = ResourceStrings.acb(-136603663);
        this.MinetraMenuOptions.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.MinetraMenuOptions.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.MenuMinetraBarButtonItem_ItemClick);
        // 
        // DetailRibbonPageGroup
        // 
        this.DetailRibbonPageGroup.ItemLinks.Add(this.DetailBarButtonItem);
        this.DetailRibbonPageGroup.Name = ResourceStrings.acb(-136603858);
        this.DetailRibbonPageGroup.Text = "RFC";
        // 
        // DetailBarButtonItem
        // 
        this.DetailBarButtonItem.Caption = ResourceStrings.acb(-136603849);
        this.DetailBarButtonItem.Enabled = false;
        this.DetailBarButtonItem.Id = 18;
        this.DetailBarButtonItem.ImageOptions.LargeImageIndex = 7;
        this.DetailBarButtonItem.Name = ResourceStrings.acb(-136603877);
        this.DetailBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.DetailBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.DetailBarButtonItem_ItemClick);
        // 
        // MenuRibbonPageGroup
        // 
        this.MenuRibbonPageGroup.ItemLinks.Add(this.MenuBarSubItem);
        this.MenuRibbonPageGroup.ItemLinks.Add(this.FoliosBarSubItem);
        this.MenuRibbonPageGroup.Name = "MenuRibbonPageGroup";
        this.MenuRibbonPageGroup.Text = "Menú";
        // 
        // MenuBarSubItem
        // 
        this.MenuBarSubItem.Caption = ResourceStrings.acb(-136604734);
        this.MenuBarSubItem.Enabled = false;
        this.MenuBarSubItem.Id = 23;
        this.MenuBarSubItem.ImageOptions.LargeImageIndex = 6;
        this.MenuBarSubItem.Name = "MenuBarSubItem";
        this.MenuBarSubItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        // 
        // FoliosBarSubItem
        // 
        this.FoliosBarSubItem.Caption = ResourceStrings.acb(-136579023);
        this.FoliosBarSubItem.Id = 29;
        this.FoliosBarSubItem.ImageOptions.LargeImageIndex = 11;
        this.FoliosBarSubItem.Name = ResourceStrings.acb(-136603512);
        this.FoliosBarSubItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        // 
        // ExportRibbonPageGroup
        // 
        this.ExportRibbonPageGroup.ItemLinks.Add(this.ExcelBarButtonItem);
        this.ExportRibbonPageGroup.ItemLinks.Add(this.AdministrationEmails);
        this.ExportRibbonPageGroup.Name = ResourceStrings.acb(-136582402);
        this.ExportRibbonPageGroup.Text = ResourceStrings.acb(-136588699);
        // 
        // ExcelBarButtonItem
        // 
        this.ExcelBarButtonItem.Caption = ResourceStrings.acb(-136583240);
        this.ExcelBarButtonItem.Id = 11;
        this.ExcelBarButtonItem.ImageOptions.LargeImageIndex = 10;
        this.ExcelBarButtonItem.Name = ResourceStrings.acb(-136587243);
        this.ExcelBarButtonItem.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.ExcelBarButtonItem.ItemClick += new global::DevExpress.XtraBars.ItemClickEventHandler(this.ExcelBarButtonItem_ItemClick);
        // 
        // AdministrationEmails
        // 
        this.AdministrationEmails.Caption = ResourceStrings.acb(-136603996);
        this.AdministrationEmails.Id = 20;
        this.AdministrationEmails.ImageOptions.LargeImageIndex = 16;
        this.AdministrationEmails.Name = ResourceStrings.acb(-136604021);
        this.AdministrationEmails.RibbonStyle = global::DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.AdministrationEmails.Visibility = global::DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
        // 
        // AdministrationImageCollection
        // 
        this.AdministrationImageCollection.ImageSize = new global::System.Drawing.Size(32, 32);
        this.AdministrationImageCollection.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(ResourceStrings.acb(-136587402))));
        this.AdministrationImageCollection.Images.SetKeyName(0, ResourceStrings.acb(-136586796));
        this.AdministrationImageCollection.Images.SetKeyName(1, ResourceStrings.acb(-136604012));
        this.AdministrationImageCollection.Images.SetKeyName(2, ResourceStrings.acb(-136603953));
        this.AdministrationImageCollection.Images.SetKeyName(3, ResourceStrings.acb(-136604098));
        this.AdministrationImageCollection.Images.SetKeyName(4, ResourceStrings.acb(-136606429));
        this.AdministrationImageCollection.Images.SetKeyName(5, ResourceStrings.acb(-136587542));
        this.AdministrationImageCollection.Images.SetKeyName(6, ResourceStrings.acb(-136604078));
        this.AdministrationImageCollection.Images.SetKeyName(7, ResourceStrings.acb(-136605250));
        this.AdministrationImageCollection.Images.SetKeyName(8, ResourceStrings.acb(-136583872));
        this.AdministrationImageCollection.Images.SetKeyName(9, ResourceStrings.acb(-136583822));
        this.AdministrationImageCollection.Images.SetKeyName(10, ResourceStrings.acb(-136583283));
        this.AdministrationImageCollection.Images.SetKeyName(11, ResourceStrings.acb(-136599641));
        // 
        // MainLayoutControl
        // 
        this.MainLayoutControl.Controls.Add(this.PreliminaryCaptionLabel);
        this.MainLayoutControl.Controls.Add(this.PreliminaryValueLabel);
        this.MainLayoutControl.Controls.Add(this.DefinitiveCaptionLabel);
        this.MainLayoutControl.Controls.Add(this.DefinitiveValueLabel);
        this.MainLayoutControl.Controls.Add(this.RfcPanelControl);
        this.MainLayoutControl.Controls.Add(this.TitleLabel);
        this.MainLayoutControl.Controls.Add(this.ProcessInfoLabel);
        this.MainLayoutControl.Controls.Add(this.StatusLabel);
        this.MainLayoutControl.Controls.Add(this.MainTabControl);
        this.MainLayoutControl.Controls.Add(this.StatusCaptionLabel);
        this.MainLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.MainLayoutControl.Location = new global::System.Drawing.Point(0, 0);
        this.MainLayoutControl.Name = "layoutControl1";
        this.MainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new global::System.Drawing.Rectangle(1045, 416, 650, 400);
        this.MainLayoutControl.Root = this.MainLayoutGroup;
        this.MainLayoutControl.Size = new global::System.Drawing.Size(865, 434);
        this.MainLayoutControl.TabIndex = 0;
        this.MainLayoutControl.Text = "layoutControl1";
        // 
        // PreliminaryCaptionLabel
        // 
        this.PreliminaryCaptionLabel.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.PreliminaryCaptionLabel.Appearance.Options.UseFont = true;
        this.PreliminaryCaptionLabel.Location = new global::System.Drawing.Point(223, 19);
        this.PreliminaryCaptionLabel.Name = ResourceStrings.acb(-136602829);
        this.PreliminaryCaptionLabel.Size = new global::System.Drawing.Size(177, 13);
        this.PreliminaryCaptionLabel.StyleController = this.MainLayoutControl;
        this.PreliminaryCaptionLabel.TabIndex = 16;
        this.PreliminaryCaptionLabel.Text = ResourceStrings.acb(-136601933);
        // 
        // PreliminaryValueLabel
        // 
        this.PreliminaryValueLabel.Location = new global::System.Drawing.Point(404, 19);
        this.PreliminaryValueLabel.Name = ResourceStrings.acb(-136602711);
        this.PreliminaryValueLabel.Size = new global::System.Drawing.Size(162, 13);
        this.PreliminaryValueLabel.StyleController = this.MainLayoutControl;
        this.PreliminaryValueLabel.TabIndex = 15;
        this.PreliminaryValueLabel.Text = ResourceStrings.acb(-136602737);
        // 
        // DefinitiveCaptionLabel
        // 
        this.DefinitiveCaptionLabel.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.DefinitiveCaptionLabel.Appearance.Options.UseFont = true;
        this.DefinitiveCaptionLabel.Location = new global::System.Drawing.Point(570, 19);
        this.DefinitiveCaptionLabel.Name = ResourceStrings.acb(-136602665);
        this.DefinitiveCaptionLabel.Size = new global::System.Drawing.Size(121, 13);
        this.DefinitiveCaptionLabel.StyleController = this.MainLayoutControl;
        this.DefinitiveCaptionLabel.TabIndex = 14;
        this.DefinitiveCaptionLabel.Text = ResourceStrings.acb(-136601729);
        // 
        // DefinitiveValueLabel
        // 
        this.DefinitiveValueLabel.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.None;
        this.DefinitiveValueLabel.Location = new global::System.Drawing.Point(695, 19);
        this.DefinitiveValueLabel.Name = ResourceStrings.acb(-136602849);
        this.DefinitiveValueLabel.Size = new global::System.Drawing.Size(168, 13);
        this.DefinitiveValueLabel.StyleController = this.MainLayoutControl;
        this.DefinitiveValueLabel.TabIndex = 13;
        this.DefinitiveValueLabel.Text = ResourceStrings.acb(-136599694);
        // 
        // RfcPanelControl
        // 
        this.RfcPanelControl.Controls.Add(this.RfcLayoutControl);
        this.RfcPanelControl.Location = new global::System.Drawing.Point(2, 56);
        this.RfcPanelControl.Name = ResourceStrings.acb(-136604717);
        this.RfcPanelControl.Size = new global::System.Drawing.Size(200, 376);
        this.RfcPanelControl.TabIndex = 6;
        // 
        // RfcLayoutControl
        // 
        this.RfcLayoutControl.Controls.Add(this.RfcTextBox);
        this.RfcLayoutControl.Controls.Add(this.ClearSimpleButton);
        this.RfcLayoutControl.Controls.Add(this.RfcCaptionLabel);
        this.RfcLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.RfcLayoutControl.Location = new global::System.Drawing.Point(2, 2);
        this.RfcLayoutControl.Name = "layoutControl2";
        this.RfcLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new global::System.Drawing.Rectangle(1012, 381, 650, 400);
        this.RfcLayoutControl.Root = this.RfcLayoutGroup;
        this.RfcLayoutControl.Size = new global::System.Drawing.Size(196, 372);
        this.RfcLayoutControl.TabIndex = 0;
        this.RfcLayoutControl.Text = "layoutControl2";
        // 
        // RfcTextBox
        // 
        this.RfcTextBox.Location = new global::System.Drawing.Point(7, 50);
        this.RfcTextBox.MaxLength = 16000000;
        this.RfcTextBox.Multiline = true;
        this.RfcTextBox.Name = ResourceStrings.acb(-136604920);
        this.RfcTextBox.ScrollBars = global::System.Windows.Forms.ScrollBars.Both;
        this.RfcTextBox.Size = new global::System.Drawing.Size(182, 315);
        this.RfcTextBox.TabIndex = 6;
        // 
        // ClearSimpleButton
        // 
        this.ClearSimpleButton.Location = new global::System.Drawing.Point(33, 24);
        this.ClearSimpleButton.Name = ResourceStrings.acb(-136604898);
        this.ClearSimpleButton.Size = new global::System.Drawing.Size(134, 22);
        this.ClearSimpleButton.StyleController = this.RfcLayoutControl;
        this.ClearSimpleButton.TabIndex = 5;
        this.ClearSimpleButton.Text = ResourceStrings.acb(-136604828);
        this.ClearSimpleButton.Click += new global::System.EventHandler(this.ClearSimpleButton_Click);
        // 
        // RfcCaptionLabel
        // 
        this.RfcCaptionLabel.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.RfcCaptionLabel.Appearance.Options.UseFont = true;
        this.RfcCaptionLabel.Location = new global::System.Drawing.Point(59, 7);
        this.RfcCaptionLabel.Name = ResourceStrings.acb(-136604810);
        this.RfcCaptionLabel.Size = new global::System.Drawing.Size(74, 13);
        this.RfcCaptionLabel.StyleController = this.RfcLayoutControl;
        this.RfcCaptionLabel.TabIndex = 4;
        this.RfcCaptionLabel.Text = ResourceStrings.acb(-136604838);
        // 
        // RfcLayoutGroup
        // 
        this.RfcLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
        this.RfcLayoutGroup.GroupBordersVisible = false;
        this.RfcLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
        this.RfcCaptionLayoutItem,
        this.rfcEmptySpaceItem1,
        this.rfcEmptySpaceItem2,
        this.ClearButtonLayoutItem,
        this.rfcEmptySpaceItem3,
        this.rfcEmptySpaceItem4,
        this.RfcTextBoxLayoutItem});
        this.RfcLayoutGroup.Name = "Root";
        this.RfcLayoutGroup.Padding = new global::DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
        this.RfcLayoutGroup.Size = new global::System.Drawing.Size(196, 372);
        this.RfcLayoutGroup.TextVisible = false;
        // 
        // RfcCaptionLayoutItem
        // 
        this.RfcCaptionLayoutItem.Control = this.RfcCaptionLabel;
        this.RfcCaptionLayoutItem.Location = new global::System.Drawing.Point(52, 0);
        this.RfcCaptionLayoutItem.MaxSize = new global::System.Drawing.Size(78, 17);
        this.RfcCaptionLayoutItem.MinSize = new global::System.Drawing.Size(78, 17);
        this.RfcCaptionLayoutItem.Name = ResourceStrings.acb(-136585158);
        this.RfcCaptionLayoutItem.Size = new global::System.Drawing.Size(78, 17);
        this.RfcCaptionLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.RfcCaptionLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.RfcCaptionLayoutItem.TextVisible = false;
        // 
        // rfcEmptySpaceItem1
        // 
        this.rfcEmptySpaceItem1.AllowHotTrack = false;
        this.rfcEmptySpaceItem1.Location = new global::System.Drawing.Point(0, 0);
        this.rfcEmptySpaceItem1.MaxSize = new global::System.Drawing.Size(52, 17);
        this.rfcEmptySpaceItem1.MinSize = new global::System.Drawing.Size(52, 17);
        this.rfcEmptySpaceItem1.Name = ResourceStrings.acb(-136588290);
        this.rfcEmptySpaceItem1.Size = new global::System.Drawing.Size(52, 17);
        this.rfcEmptySpaceItem1.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.rfcEmptySpaceItem1.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // rfcEmptySpaceItem2
        // 
        this.rfcEmptySpaceItem2.AllowHotTrack = false;
        this.rfcEmptySpaceItem2.Location = new global::System.Drawing.Point(130, 0);
        this.rfcEmptySpaceItem2.MaxSize = new global::System.Drawing.Size(56, 17);
        this.rfcEmptySpaceItem2.MinSize = new global::System.Drawing.Size(56, 17);
        this.rfcEmptySpaceItem2.Name = ResourceStrings.acb(-136584478);
        this.rfcEmptySpaceItem2.Size = new global::System.Drawing.Size(56, 17);
        this.rfcEmptySpaceItem2.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.rfcEmptySpaceItem2.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // ClearButtonLayoutItem
        // 
        this.ClearButtonLayoutItem.Control = this.ClearSimpleButton;
        this.ClearButtonLayoutItem.Location = new global::System.Drawing.Point(26, 17);
        this.ClearButtonLayoutItem.MaxSize = new global::System.Drawing.Size(138, 26);
        this.ClearButtonLayoutItem.MinSize = new global::System.Drawing.Size(138, 26);
        this.ClearButtonLayoutItem.Name = ResourceStrings.acb(-136584516);
        this.ClearButtonLayoutItem.Size = new global::System.Drawing.Size(138, 26);
        this.ClearButtonLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.ClearButtonLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.ClearButtonLayoutItem.TextVisible = false;
        // 
        // rfcEmptySpaceItem3
        // 
        this.rfcEmptySpaceItem3.AllowHotTrack = false;
        this.rfcEmptySpaceItem3.Location = new global::System.Drawing.Point(0, 17);
        this.rfcEmptySpaceItem3.MaxSize = new global::System.Drawing.Size(26, 26);
        this.rfcEmptySpaceItem3.MinSize = new global::System.Drawing.Size(26, 26);
        this.rfcEmptySpaceItem3.Name = ResourceStrings.acb(-136585198);
        this.rfcEmptySpaceItem3.Size = new global::System.Drawing.Size(26, 26);
        this.rfcEmptySpaceItem3.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.rfcEmptySpaceItem3.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // rfcEmptySpaceItem4
        // 
        this.rfcEmptySpaceItem4.AllowHotTrack = false;
        this.rfcEmptySpaceItem4.Location = new global::System.Drawing.Point(164, 17);
        this.rfcEmptySpaceItem4.MaxSize = new global::System.Drawing.Size(22, 26);
        this.rfcEmptySpaceItem4.MinSize = new global::System.Drawing.Size(22, 26);
        this.rfcEmptySpaceItem4.Name = ResourceStrings.acb(-136605010);
        this.rfcEmptySpaceItem4.Size = new global::System.Drawing.Size(22, 26);
        this.rfcEmptySpaceItem4.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.rfcEmptySpaceItem4.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // RfcTextBoxLayoutItem
        // 
        this.RfcTextBoxLayoutItem.Control = this.RfcTextBox;
        this.RfcTextBoxLayoutItem.Location = new global::System.Drawing.Point(0, 43);
        this.RfcTextBoxLayoutItem.MaxSize = new global::System.Drawing.Size(186, 0);
        this.RfcTextBoxLayoutItem.MinSize = new global::System.Drawing.Size(186, 24);
        this.RfcTextBoxLayoutItem.Name = ResourceStrings.acb(-136584571);
        this.RfcTextBoxLayoutItem.Size = new global::System.Drawing.Size(186, 319);
        this.RfcTextBoxLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.RfcTextBoxLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.RfcTextBoxLayoutItem.TextVisible = false;
        // 
        // TitleLabel
        // 
        this.TitleLabel.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.TitleLabel.Appearance.Options.UseFont = true;
        this.TitleLabel.Appearance.Options.UseTextOptions = true;
        this.TitleLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Far;
        this.TitleLabel.ImageAlignToText = global::DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
        this.TitleLabel.Location = new global::System.Drawing.Point(215, 2);
        this.TitleLabel.Name = ResourceStrings.acb(-136602952);
        this.TitleLabel.Size = new global::System.Drawing.Size(168, 13);
        this.TitleLabel.StyleController = this.MainLayoutControl;
        this.TitleLabel.TabIndex = 12;
        this.TitleLabel.Text = ResourceStrings.acb(-136602211);
        // 
        // ProcessInfoLabel
        // 
        this.ProcessInfoLabel.Location = new global::System.Drawing.Point(387, 2);
        this.ProcessInfoLabel.Name = ResourceStrings.acb(-136602937);
        this.ProcessInfoLabel.Size = new global::System.Drawing.Size(148, 13);
        this.ProcessInfoLabel.StyleController = this.MainLayoutControl;
        this.ProcessInfoLabel.TabIndex = 11;
        // 
        // StatusLabel
        // 
        this.StatusLabel.Location = new global::System.Drawing.Point(710, 2);
        this.StatusLabel.Name = ResourceStrings.acb(-136603078);
        this.StatusLabel.Size = new global::System.Drawing.Size(122, 13);
        this.StatusLabel.StyleController = this.MainLayoutControl;
        this.StatusLabel.TabIndex = 10;
        // 
        // MainTabControl
        // 
        this.MainTabControl.Location = new global::System.Drawing.Point(206, 56);
        this.MainTabControl.Name = ResourceStrings.acb(-136605345);
        this.MainTabControl.SelectedTabPage = this.GeneralTabPage;
        this.MainTabControl.Size = new global::System.Drawing.Size(657, 376);
        this.MainTabControl.TabIndex = 4;
        this.MainTabControl.TabPages.AddRange(new global::DevExpress.XtraTab.XtraTabPage[] {
        this.GeneralTabPage,
        this.Article69BTabPage,
        this.PreliminaryTabPage,
        this.DefinitiveTabPage});
        this.MainTabControl.SelectedPageChanged += new global::DevExpress.XtraTab.TabPageChangedEventHandler(this.MainTabControl_SelectedPageChanged);
        // 
        // GeneralTabPage
        // 
        this.GeneralTabPage.Controls.Add(this.GeneralGridControl);
        this.GeneralTabPage.Name = ResourceStrings.acb(-136603130);
        this.GeneralTabPage.Size = new global::System.Drawing.Size(655, 351);
        this.GeneralTabPage.Text = ResourceStrings.acb(-136603025);
        // 
        // GeneralGridControl
        // 
        this.GeneralGridControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.GeneralGridControl.Location = new global::System.Drawing.Point(0, 0);
        this.GeneralGridControl.MainView = this.GeneralGridView;
        this.GeneralGridControl.MenuManager = this.RibbonControl;
        this.GeneralGridControl.Name = ResourceStrings.acb(-136603015);
        this.GeneralGridControl.Size = new global::System.Drawing.Size(655, 351);
        this.GeneralGridControl.TabIndex = 0;
        this.GeneralGridControl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.GeneralGridView});
        // 
        // GeneralGridView
        // 
        this.GeneralGridView.GridControl = this.GeneralGridControl;
        this.GeneralGridView.Name = ResourceStrings.acb(-136608121);
        this.GeneralGridView.OptionsBehavior.Editable = false;
        this.GeneralGridView.OptionsFind.AlwaysVisible = true;
        this.GeneralGridView.OptionsView.ShowFooter = true;
        // 
        // Article69BTabPage
        // 
        this.Article69BTabPage.Controls.Add(this.Article69BGridControl);
        this.Article69BTabPage.Name = ResourceStrings.acb(-136603066);
        this.Article69BTabPage.Size = new global::System.Drawing.Size(655, 351);
        this.Article69BTabPage.Text = ResourceStrings.acb(-136586715);
        // 
        // Article69BGridControl
        // 
        this.Article69BGridControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.Article69BGridControl.Location = new global::System.Drawing.Point(0, 0);
        this.Article69BGridControl.MainView = this.Article69BGridView;
        this.Article69BGridControl.MenuManager = this.RibbonControl;
        this.Article69BGridControl.Name = ResourceStrings.acb(-136605008);
        this.Article69BGridControl.RepositoryItems.AddRange(new global::DevExpress.XtraEditors.Repository.RepositoryItem[] {
        this.Article69BCheckEdit,
        this.Article69BCheckEdit2});
        this.Article69BGridControl.Size = new global::System.Drawing.Size(655, 351);
        this.Article69BGridControl.TabIndex = 6;
        this.Article69BGridControl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.Article69BGridView});
        // 
        // Article69BGridView
        // 
        this.Article69BGridView.GridControl = this.Article69BGridControl;
        this.Article69BGridView.Name = ResourceStrings.acb(-136605028);
        this.Article69BGridView.OptionsBehavior.Editable = false;
        this.Article69BGridView.OptionsFind.AlwaysVisible = true;
        this.Article69BGridView.OptionsPrint.AutoWidth = false;
        this.Article69BGridView.OptionsView.ColumnAutoWidth = false;
        this.Article69BGridView.OptionsView.ShowFooter = true;
        // 
        // Article69BCheckEdit
        // 
        this.Article69BCheckEdit.AutoHeight = false;
        this.Article69BCheckEdit.CheckStyle = global::DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
        this.Article69BCheckEdit.ImageOptions.ImageChecked = ImageResources.bmp();
        this.Article69BCheckEdit.ImageOptions.ImageGrayed = ImageResources.bml();
        this.Article69BCheckEdit.ImageOptions.ImageUnchecked = ImageResources.bml();
        this.Article69BCheckEdit.Name = ResourceStrings.acb(-136604955);
        // 
        // Article69BCheckEdit2
        // 
        this.Article69BCheckEdit2.AutoHeight = false;
        this.Article69BCheckEdit2.Name = ResourceStrings.acb(-136604972);
        // 
        // PreliminaryTabPage
        // 
        this.PreliminaryTabPage.Controls.Add(this.PreliminaryLayoutControl);
        this.PreliminaryTabPage.Name = ResourceStrings.acb(-136600190);
        this.PreliminaryTabPage.Size = new global::System.Drawing.Size(655, 351);
        this.PreliminaryTabPage.Text = ResourceStrings.acb(-136600169);
        // 
        // PreliminaryLayoutControl
        // 
        this.PreliminaryLayoutControl.Controls.Add(this.PreliminaryGridControl);
        this.PreliminaryLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.PreliminaryLayoutControl.Location = new global::System.Drawing.Point(0, 0);
        this.PreliminaryLayoutControl.Name = ResourceStrings.acb(-136599875);
        this.PreliminaryLayoutControl.Root = this.PreliminaryLayoutGroup;
        this.PreliminaryLayoutControl.Size = new global::System.Drawing.Size(655, 351);
        this.PreliminaryLayoutControl.TabIndex = 0;
        this.PreliminaryLayoutControl.Text = ResourceStrings.acb(-136599875);
        // 
        // PreliminaryGridControl
        // 
        this.PreliminaryGridControl.Location = new global::System.Drawing.Point(2, 2);
        this.PreliminaryGridControl.MainView = this.PreliminaryGridView;
        this.PreliminaryGridControl.MenuManager = this.RibbonControl;
        this.PreliminaryGridControl.Name = ResourceStrings.acb(-136600125);
        this.PreliminaryGridControl.Size = new global::System.Drawing.Size(651, 347);
        this.PreliminaryGridControl.TabIndex = 4;
        this.PreliminaryGridControl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.PreliminaryGridView});
        // 
        // PreliminaryGridView
        // 
        this.PreliminaryGridView.GridControl = this.PreliminaryGridControl;
        this.PreliminaryGridView.Name = ResourceStrings.acb(-136600108);
        this.PreliminaryGridView.OptionsBehavior.Editable = false;
        this.PreliminaryGridView.OptionsFind.AlwaysVisible = true;
        this.PreliminaryGridView.OptionsPrint.AutoWidth = false;
        this.PreliminaryGridView.OptionsView.ColumnAutoWidth = false;
        this.PreliminaryGridView.OptionsView.ShowFooter = true;
        // 
        // PreliminaryLayoutGroup
        // 
        this.PreliminaryLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
        this.PreliminaryLayoutGroup.GroupBordersVisible = false;
        this.PreliminaryLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
        this.PreliminaryGridLayoutItem});
        this.PreliminaryLayoutGroup.Name = ResourceStrings.acb(-136599930);
        this.PreliminaryLayoutGroup.Padding = new global::DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.PreliminaryLayoutGroup.Size = new global::System.Drawing.Size(655, 351);
        this.PreliminaryLayoutGroup.TextVisible = false;
        // 
        // PreliminaryGridLayoutItem
        // 
        this.PreliminaryGridLayoutItem.Control = this.PreliminaryGridControl;
        this.PreliminaryGridLayoutItem.Location = new global::System.Drawing.Point(0, 0);
        this.PreliminaryGridLayoutItem.Name = ResourceStrings.acb(-136588408);
        this.PreliminaryGridLayoutItem.Size = new global::System.Drawing.Size(655, 351);
        this.PreliminaryGridLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.PreliminaryGridLayoutItem.TextVisible = false;
        // 
        // DefinitiveTabPage
        // 
        this.DefinitiveTabPage.Controls.Add(this.DefinitiveLayoutControl);
        this.DefinitiveTabPage.Name = ResourceStrings.acb(-136600262);
        this.DefinitiveTabPage.Size = new global::System.Drawing.Size(655, 351);
        this.DefinitiveTabPage.Text = ResourceStrings.acb(-136583930);
        // 
        // DefinitiveLayoutControl
        // 
        this.DefinitiveLayoutControl.Controls.Add(this.DefinitiveGridControl);
        this.DefinitiveLayoutControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.DefinitiveLayoutControl.Location = new global::System.Drawing.Point(0, 0);
        this.DefinitiveLayoutControl.Name = ResourceStrings.acb(-136599828);
        this.DefinitiveLayoutControl.Root = this.DefinitiveLayoutGroup;
        this.DefinitiveLayoutControl.Size = new global::System.Drawing.Size(655, 351);
        this.DefinitiveLayoutControl.TabIndex = 0;
        this.DefinitiveLayoutControl.Text = ResourceStrings.acb(-136599828);
        // 
        // DefinitiveGridControl
        // 
        this.DefinitiveGridControl.Location = new global::System.Drawing.Point(2, 2);
        this.DefinitiveGridControl.MainView = this.DefinitiveGridView;
        this.DefinitiveGridControl.MenuManager = this.RibbonControl;
        this.DefinitiveGridControl.Name = ResourceStrings.acb(-136600305);
        this.DefinitiveGridControl.Size = new global::System.Drawing.Size(651, 347);
        this.DefinitiveGridControl.TabIndex = 4;
        this.DefinitiveGridControl.ViewCollection.AddRange(new global::DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.DefinitiveGridView});
        // 
        // DefinitiveGridView
        // 
        this.DefinitiveGridView.GridControl = this.DefinitiveGridControl;
        this.DefinitiveGridView.Name = ResourceStrings.acb(-136600209);
        this.DefinitiveGridView.OptionsBehavior.Editable = false;
        this.DefinitiveGridView.OptionsFind.AlwaysVisible = true;
        this.DefinitiveGridView.OptionsPrint.AutoWidth = false;
        this.DefinitiveGridView.OptionsView.ColumnAutoWidth = false;
        this.DefinitiveGridView.OptionsView.ShowFooter = true;
        // 
        // DefinitiveLayoutGroup
        // 
        this.DefinitiveLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
        this.DefinitiveLayoutGroup.GroupBordersVisible = false;
        this.DefinitiveLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
        this.DefinitiveGridLayoutItem});
        this.DefinitiveLayoutGroup.Name = ResourceStrings.acb(-136599823);
        this.DefinitiveLayoutGroup.Padding = new global::DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.DefinitiveLayoutGroup.Size = new global::System.Drawing.Size(655, 351);
        this.DefinitiveLayoutGroup.TextVisible = false;
        // 
        // DefinitiveGridLayoutItem
        // 
        this.DefinitiveGridLayoutItem.Control = this.DefinitiveGridControl;
        this.DefinitiveGridLayoutItem.Location = new global::System.Drawing.Point(0, 0);
        this.DefinitiveGridLayoutItem.Name = ResourceStrings.acb(-136589212);
        this.DefinitiveGridLayoutItem.Size = new global::System.Drawing.Size(655, 351);
        this.DefinitiveGridLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.DefinitiveGridLayoutItem.TextVisible = false;
        // 
        // StatusCaptionLabel
        // 
        this.StatusCaptionLabel.Appearance.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.StatusCaptionLabel.Appearance.Options.UseFont = true;
        this.StatusCaptionLabel.Location = new global::System.Drawing.Point(539, 2);
        this.StatusCaptionLabel.Name = ResourceStrings.acb(-136600248);
        this.StatusCaptionLabel.Size = new global::System.Drawing.Size(167, 13);
        this.StatusCaptionLabel.StyleController = this.MainLayoutControl;
        this.StatusCaptionLabel.TabIndex = 9;
        this.StatusCaptionLabel.Text = ResourceStrings.acb(-136607425);
        // 
        // MainLayoutGroup
        // 
        this.MainLayoutGroup.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
        this.MainLayoutGroup.GroupBordersVisible = false;
        this.MainLayoutGroup.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
        this.MainTabLayoutItem,
        this.emptySpaceItem1,
        this.StatusCaptionLayoutItem,
        this.emptySpaceItem2,
        this.StatusLayoutItem,
        this.ProcessInfoLayoutItem,
        this.TitleLayoutItem,
        this.RfcPanelLayoutItem,
        this.emptySpaceItem3,
        this.emptySpaceItem4,
        this.DefinitiveValueLayoutItem,
        this.DefinitiveCaptionLayoutItem,
        this.PreliminaryValueLayoutItem,
        this.PreliminaryCaptionLayoutItem});
        this.MainLayoutGroup.Name = "Root";
        this.MainLayoutGroup.Padding = new global::DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
        this.MainLayoutGroup.Size = new global::System.Drawing.Size(865, 434);
        this.MainLayoutGroup.TextVisible = false;
        // 
        // MainTabLayoutItem
        // 
        this.MainTabLayoutItem.Control = this.MainTabControl;
        this.MainTabLayoutItem.Location = new global::System.Drawing.Point(204, 54);
        this.MainTabLayoutItem.Name = ResourceStrings.acb(-136589310);
        this.MainTabLayoutItem.Size = new global::System.Drawing.Size(661, 380);
        this.MainTabLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.MainTabLayoutItem.TextVisible = false;
        // 
        // emptySpaceItem1
        // 
        this.emptySpaceItem1.AllowHotTrack = false;
        this.emptySpaceItem1.Location = new global::System.Drawing.Point(0, 0);
        this.emptySpaceItem1.Name = ResourceStrings.acb(-136602120);
        this.emptySpaceItem1.Size = new global::System.Drawing.Size(213, 17);
        this.emptySpaceItem1.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // StatusCaptionLayoutItem
        // 
        this.StatusCaptionLayoutItem.Control = this.StatusCaptionLabel;
        this.StatusCaptionLayoutItem.Location = new global::System.Drawing.Point(537, 0);
        this.StatusCaptionLayoutItem.Name = ResourceStrings.acb(-136585116);
        this.StatusCaptionLayoutItem.Size = new global::System.Drawing.Size(171, 17);
        this.StatusCaptionLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.StatusCaptionLayoutItem.TextVisible = false;
        // 
        // emptySpaceItem2
        // 
        this.emptySpaceItem2.AllowHotTrack = false;
        this.emptySpaceItem2.Location = new global::System.Drawing.Point(834, 0);
        this.emptySpaceItem2.MaxSize = new global::System.Drawing.Size(31, 17);
        this.emptySpaceItem2.MinSize = new global::System.Drawing.Size(31, 17);
        this.emptySpaceItem2.Name = ResourceStrings.acb(-136602174);
        this.emptySpaceItem2.Size = new global::System.Drawing.Size(31, 17);
        this.emptySpaceItem2.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem2.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // StatusLayoutItem
        // 
        this.StatusLayoutItem.Control = this.StatusLabel;
        this.StatusLayoutItem.Location = new global::System.Drawing.Point(708, 0);
        this.StatusLayoutItem.Name = ResourceStrings.acb(-136585150);
        this.StatusLayoutItem.Size = new global::System.Drawing.Size(126, 17);
        this.StatusLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.StatusLayoutItem.TextVisible = false;
        // 
        // ProcessInfoLayoutItem
        // 
        this.ProcessInfoLayoutItem.Control = this.ProcessInfoLabel;
        this.ProcessInfoLayoutItem.Location = new global::System.Drawing.Point(385, 0);
        this.ProcessInfoLayoutItem.MaxSize = new global::System.Drawing.Size(152, 17);
        this.ProcessInfoLayoutItem.MinSize = new global::System.Drawing.Size(152, 17);
        this.ProcessInfoLayoutItem.Name = ResourceStrings.acb(-136608912);
        this.ProcessInfoLayoutItem.Size = new global::System.Drawing.Size(152, 17);
        this.ProcessInfoLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.ProcessInfoLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.ProcessInfoLayoutItem.TextVisible = false;
        // 
        // TitleLayoutItem
        // 
        this.TitleLayoutItem.Control = this.TitleLabel;
        this.TitleLayoutItem.Location = new global::System.Drawing.Point(213, 0);
        this.TitleLayoutItem.MaxSize = new global::System.Drawing.Size(172, 17);
        this.TitleLayoutItem.MinSize = new global::System.Drawing.Size(172, 17);
        this.TitleLayoutItem.Name = ResourceStrings.acb(-136608930);
        this.TitleLayoutItem.Size = new global::System.Drawing.Size(172, 17);
        this.TitleLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.TitleLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.TitleLayoutItem.TextVisible = false;
        // 
        // RfcPanelLayoutItem
        // 
        this.RfcPanelLayoutItem.Control = this.RfcPanelControl;
        this.RfcPanelLayoutItem.Location = new global::System.Drawing.Point(0, 54);
        this.RfcPanelLayoutItem.MaxSize = new global::System.Drawing.Size(204, 0);
        this.RfcPanelLayoutItem.MinSize = new global::System.Drawing.Size(204, 85);
        this.RfcPanelLayoutItem.Name = ResourceStrings.acb(-136589232);
        this.RfcPanelLayoutItem.Size = new global::System.Drawing.Size(204, 380);
        this.RfcPanelLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.RfcPanelLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.RfcPanelLayoutItem.TextVisible = false;
        // 
        // emptySpaceItem3
        // 
        this.emptySpaceItem3.AllowHotTrack = false;
        this.emptySpaceItem3.Location = new global::System.Drawing.Point(0, 17);
        this.emptySpaceItem3.Name = ResourceStrings.acb(-136599841);
        this.emptySpaceItem3.Size = new global::System.Drawing.Size(221, 17);
        this.emptySpaceItem3.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // emptySpaceItem4
        // 
        this.emptySpaceItem4.AllowHotTrack = false;
        this.emptySpaceItem4.Location = new global::System.Drawing.Point(0, 34);
        this.emptySpaceItem4.MaxSize = new global::System.Drawing.Size(865, 20);
        this.emptySpaceItem4.MinSize = new global::System.Drawing.Size(865, 20);
        this.emptySpaceItem4.Name = ResourceStrings.acb(-136584534);
        this.emptySpaceItem4.Size = new global::System.Drawing.Size(865, 20);
        this.emptySpaceItem4.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.emptySpaceItem4.TextSize = new global::System.Drawing.Size(0, 0);
        // 
        // DefinitiveValueLayoutItem
        // 
        this.DefinitiveValueLayoutItem.Control = this.DefinitiveValueLabel;
        this.DefinitiveValueLayoutItem.Location = new global::System.Drawing.Point(693, 17);
        this.DefinitiveValueLayoutItem.MaxSize = new global::System.Drawing.Size(172, 17);
        this.DefinitiveValueLayoutItem.MinSize = new global::System.Drawing.Size(172, 17);
        this.DefinitiveValueLayoutItem.Name = ResourceStrings.acb(-136588352);
        this.DefinitiveValueLayoutItem.Size = new global::System.Drawing.Size(172, 17);
        this.DefinitiveValueLayoutItem.SizeConstraintsType = global::DevExpress.XtraLayout.SizeConstraintsType.Custom;
        this.DefinitiveValueLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.DefinitiveValueLayoutItem.TextVisible = false;
        // 
        // DefinitiveCaptionLayoutItem
        // 
        this.DefinitiveCaptionLayoutItem.Control = this.DefinitiveCaptionLabel;
        this.DefinitiveCaptionLayoutItem.Location = new global::System.Drawing.Point(568, 17);
        this.DefinitiveCaptionLayoutItem.Name = ResourceStrings.acb(-136609014);
        this.DefinitiveCaptionLayoutItem.Size = new global::System.Drawing.Size(125, 17);
        this.DefinitiveCaptionLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.DefinitiveCaptionLayoutItem.TextVisible = false;
        // 
        // PreliminaryValueLayoutItem
        // 
        this.PreliminaryValueLayoutItem.Control = this.PreliminaryValueLabel;
        this.PreliminaryValueLayoutItem.Location = new global::System.Drawing.Point(402, 17);
        this.PreliminaryValueLayoutItem.Name = ResourceStrings.acb(-136600031);
        this.PreliminaryValueLayoutItem.Size = new global::System.Drawing.Size(166, 17);
        this.PreliminaryValueLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.PreliminaryValueLayoutItem.TextVisible = false;
        // 
        // PreliminaryCaptionLayoutItem
        // 
        this.PreliminaryCaptionLayoutItem.Control = this.PreliminaryCaptionLabel;
        this.PreliminaryCaptionLayoutItem.Location = new global::System.Drawing.Point(221, 17);
        this.PreliminaryCaptionLayoutItem.Name = ResourceStrings.acb(-136600049);
        this.PreliminaryCaptionLayoutItem.Size = new global::System.Drawing.Size(181, 17);
        this.PreliminaryCaptionLayoutItem.TextSize = new global::System.Drawing.Size(0, 0);
        this.PreliminaryCaptionLayoutItem.TextVisible = false;
        // 
        // checkedComboBoxEdit
        // 
        this.checkedComboBoxEdit.Buttons.AddRange(new global::DevExpress.XtraEditors.Controls.EditorButton[] {
        new global::DevExpress.XtraEditors.Controls.EditorButton(global::DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
        this.checkedComboBoxEdit.Name = ResourceStrings.acb(-136602156);
        // 
        // simpleSeparator1
        // 
        this.simpleSeparator1.AllowHotTrack = false;
        this.simpleSeparator1.Location = new global::System.Drawing.Point(0, 46);
        this.simpleSeparator1.Name = ResourceStrings.acb(-136602362);
        this.simpleSeparator1.Size = new global::System.Drawing.Size(865, 2);
        // 
        // AdministrationImageCollectionLarge
        // 
        this.AdministrationImageCollectionLarge.ImageSize = new global::System.Drawing.Size(32, 32);
        this.AdministrationImageCollectionLarge.ImageStream = ((global::DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject(ResourceStrings.acb(-136600325))));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(0, ResourceStrings.acb(-136600354));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(1, ResourceStrings.acb(-136605718));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(2, ResourceStrings.acb(-136600532));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(3, ResourceStrings.acb(-136600567));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(4, ResourceStrings.acb(-136606429));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(5, ResourceStrings.acb(-136587542));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(6, ResourceStrings.acb(-136604078));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(7, ResourceStrings.acb(-136600555));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(8, ResourceStrings.acb(-136600451));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(9, ResourceStrings.acb(-136600488));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(10, ResourceStrings.acb(-136603500));
        this.AdministrationImageCollectionLarge.Images.SetKeyName(11, ResourceStrings.acb(-136599641));
        // 
        // VerificationForm2
        // 
        this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new global::System.Drawing.Size(865, 599);
        this.IconOptions.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.IconOptions.Icon")));
        this.Name = ResourceStrings.acb(-136599989);
        this.Text = string.Empty;
        this.Load += new global::System.EventHandler(this.VerificationForm2_Load);
        ((global::System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
        this.ClientPanel.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.AdministrationImageCollection)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainLayoutControl)).EndInit();
        this.MainLayoutControl.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcPanelControl)).EndInit();
        this.RfcPanelControl.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcLayoutControl)).EndInit();
        this.RfcLayoutControl.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcLayoutGroup)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcCaptionLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem1)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem2)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ClearButtonLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem3)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.rfcEmptySpaceItem4)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcTextBoxLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainTabControl)).EndInit();
        this.MainTabControl.ResumeLayout(false);
        this.GeneralTabPage.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGridControl)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.GeneralGridView)).EndInit();
        this.Article69BTabPage.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BGridControl)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BGridView)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BCheckEdit)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.Article69BCheckEdit2)).EndInit();
        this.PreliminaryTabPage.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryLayoutControl)).EndInit();
        this.PreliminaryLayoutControl.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridControl)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridView)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryLayoutGroup)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryGridLayoutItem)).EndInit();
        this.DefinitiveTabPage.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveLayoutControl)).EndInit();
        this.DefinitiveLayoutControl.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridControl)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridView)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveLayoutGroup)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveGridLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainLayoutGroup)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.MainTabLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.StatusCaptionLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.StatusLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.ProcessInfoLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.TitleLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.RfcPanelLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveValueLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.DefinitiveCaptionLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryValueLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.PreliminaryCaptionLayoutItem)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.simpleSeparator1)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.AdministrationImageCollectionLarge)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private global::DevExpress.XtraBars.BarButtonItem OpenApplicationBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem AuthorizeBarButtonItem;
    private global::DevExpress.XtraBars.Ribbon.RibbonPage ApplicationRibbonPage;
    private global::DevExpress.XtraBars.Ribbon.RibbonPageGroup ApplicationRibbonPageGroup;
    private global::DevExpress.XtraBars.BarButtonItem ExcelBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem EndApplicationBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem SendResultBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem DetailBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem AdministrationEmails;
    private global::DevExpress.XtraBars.BarSubItem MenuBarSubItem;
    private global::DevExpress.XtraBars.Ribbon.RibbonPageGroup ImportRibbonPageGroup;
    private global::DevExpress.Utils.ImageCollection AdministrationImageCollection;
    private global::DevExpress.XtraBars.Ribbon.RibbonPageGroup ExportRibbonPageGroup;
    private global::DevExpress.XtraLayout.LayoutControl MainLayoutControl;
    private global::DevExpress.XtraLayout.LayoutControlGroup MainLayoutGroup;
    private global::DevExpress.XtraTab.XtraTabControl MainTabControl;
    private global::DevExpress.XtraTab.XtraTabPage GeneralTabPage;
    private global::DevExpress.XtraLayout.LayoutControlItem MainTabLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl StatusCaptionLabel;
    private global::DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    private global::DevExpress.XtraLayout.LayoutControlItem StatusCaptionLayoutItem;
    private global::DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private global::DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
    private global::DevExpress.XtraEditors.Repository.RepositoryItemCheckedComboBoxEdit checkedComboBoxEdit;
    private global::DevExpress.XtraEditors.PanelControl RfcPanelControl;
    private global::DevExpress.XtraLayout.LayoutControl RfcLayoutControl;
    private global::System.Windows.Forms.TextBox RfcTextBox;
    private global::DevExpress.XtraEditors.SimpleButton ClearSimpleButton;
    private global::DevExpress.XtraEditors.LabelControl RfcCaptionLabel;
    private global::DevExpress.XtraLayout.LayoutControlGroup RfcLayoutGroup;
    private global::DevExpress.XtraLayout.LayoutControlItem RfcCaptionLayoutItem;
    private global::DevExpress.XtraLayout.EmptySpaceItem rfcEmptySpaceItem1;
    private global::DevExpress.XtraLayout.EmptySpaceItem rfcEmptySpaceItem2;
    private global::DevExpress.XtraLayout.LayoutControlItem ClearButtonLayoutItem;
    private global::DevExpress.XtraLayout.EmptySpaceItem rfcEmptySpaceItem3;
    private global::DevExpress.XtraLayout.EmptySpaceItem rfcEmptySpaceItem4;
    private global::DevExpress.XtraLayout.LayoutControlItem RfcTextBoxLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl StatusLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem StatusLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl TitleLabel;
    private global::DevExpress.XtraEditors.LabelControl ProcessInfoLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem ProcessInfoLayoutItem;
    private global::DevExpress.XtraLayout.LayoutControlItem TitleLayoutItem;
    private global::DevExpress.XtraBars.BarButtonItem ImportBarButtonItem;
    private global::DevExpress.XtraBars.BarButtonItem MinetraMenuOptions;
    private global::DevExpress.XtraBars.BarButtonItem SendBarButtonItem;
    private global::DevExpress.XtraBars.Ribbon.RibbonPageGroup DetailRibbonPageGroup;
    private global::DevExpress.XtraTab.XtraTabPage PreliminaryTabPage;
    private global::DevExpress.XtraTab.XtraTabPage DefinitiveTabPage;
    private global::DevExpress.XtraLayout.LayoutControl PreliminaryLayoutControl;
    private global::DevExpress.XtraLayout.LayoutControlGroup PreliminaryLayoutGroup;
    private global::DevExpress.XtraLayout.LayoutControl DefinitiveLayoutControl;
    private global::DevExpress.XtraLayout.LayoutControlGroup DefinitiveLayoutGroup;
    private global::DevExpress.XtraGrid.GridControl PreliminaryGridControl;
    private global::DevExpress.XtraGrid.Views.Grid.GridView PreliminaryGridView;
    private global::DevExpress.XtraLayout.LayoutControlItem PreliminaryGridLayoutItem;
    private global::DevExpress.XtraGrid.GridControl DefinitiveGridControl;
    private global::DevExpress.XtraGrid.Views.Grid.GridView DefinitiveGridView;
    private global::DevExpress.XtraLayout.LayoutControlItem DefinitiveGridLayoutItem;
    private global::DevExpress.XtraLayout.LayoutControlItem RfcPanelLayoutItem;
    private global::DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private global::DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
    private global::DevExpress.XtraEditors.LabelControl DefinitiveValueLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem DefinitiveValueLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl DefinitiveCaptionLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem DefinitiveCaptionLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl PreliminaryValueLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem PreliminaryValueLayoutItem;
    private global::DevExpress.XtraEditors.LabelControl PreliminaryCaptionLabel;
    private global::DevExpress.XtraLayout.LayoutControlItem PreliminaryCaptionLayoutItem;
    private global::DevExpress.XtraBars.BarButtonItem FilterBarButtonItem;
    private global::DevExpress.Utils.ImageCollection AdministrationImageCollectionLarge;
    private global::DevExpress.XtraBars.Ribbon.RibbonPageGroup MenuRibbonPageGroup;
    private global::DevExpress.XtraTab.XtraTabPage Article69BTabPage;
    private global::DevExpress.XtraGrid.GridControl Article69BGridControl;
    private global::DevExpress.XtraGrid.Views.Grid.GridView Article69BGridView;
    private global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit Article69BCheckEdit;
    private global::DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit Article69BCheckEdit2;
    private global::DevExpress.XtraGrid.GridControl GeneralGridControl;
    private global::DevExpress.XtraGrid.Views.Grid.GridView GeneralGridView;
    private global::DevExpress.XtraBars.BarSubItem FoliosBarSubItem;
}
