using System;
using ch = DevExpress.XtraEditors.Repository;

public sealed partial class VerificationMainForm2 : LORVAVEX.MINETRA.WinForms.eBookGeneralRibbonForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerificationMainForm2));
        this.RibbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
        this.ToolsRibbonPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.btnOpcObtenerLisNegras = new DevExpress.XtraBars.BarButtonItem();
        this.btnOpcVerificarLisNegras = new DevExpress.XtraBars.BarButtonItem();
        this.btnOpcCSV = new DevExpress.XtraBars.BarButtonItem();
        this.RibbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.btnOpcVerLisNegras = new DevExpress.XtraBars.BarButtonItem();
        this.btnOpcVerResLisNegras = new DevExpress.XtraBars.BarButtonItem();
        this.RibbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        this.btnOpcMailTodosBen = new DevExpress.XtraBars.BarButtonItem();
        this.btnOpcOpcGrals = new DevExpress.XtraBars.BarButtonItem();
        this.btnOpcAdicional = new DevExpress.XtraBars.BarButtonItem();
        this.ImageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
        this.GridControl1 = new DevExpress.XtraGrid.GridControl();
        this.GridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
        ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).BeginInit();
        this.ClientPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ImageCollection1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.GridView1)).BeginInit();
        this.SuspendLayout();
        // 
        // RibbonControl
        // 
        this.RibbonControl.ExpandCollapseItem.Id = 0;
        this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
        this.btnOpcObtenerLisNegras,
        this.btnOpcVerificarLisNegras,
        this.btnOpcCSV,
        this.btnOpcVerLisNegras,
        this.btnOpcVerResLisNegras,
        this.btnOpcMailTodosBen,
        this.btnOpcOpcGrals,
        this.btnOpcAdicional});
        this.RibbonControl.LargeImages = this.ImageCollection1;
        this.RibbonControl.MaxItemId = 17;
        this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
        this.RibbonPage1});
        this.RibbonControl.Size = new System.Drawing.Size(1066, 130);
        this.RibbonControl.Toolbar.ShowCustomizeItem = false;
        // 
        // ClientPanel
        // 
        this.ClientPanel.Controls.Add(this.GridControl1);
        this.ClientPanel.Location = new System.Drawing.Point(0, 130);
        this.ClientPanel.Size = new System.Drawing.Size(1066, 526);
        // 
        // GeneralSmallImageCollection
        // 
        this.GeneralSmallImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("GeneralSmallImageCollection.ImageStream")));
        this.GeneralSmallImageCollection.Images.SetKeyName(0, "Key.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(1, "text.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(2, "table.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(3, "SearchAlt.png");
        this.GeneralSmallImageCollection.Images.SetKeyName(4, "Gear.png");
        // 
        // RibbonPage1
        // 
        this.RibbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
        this.ToolsRibbonPageGroup,
        this.RibbonPageGroup3,
        this.RibbonPageGroup2});
        this.RibbonPage1.Name = "RibbonPage1";
        this.RibbonPage1.Text = "Opciones";
        // 
        // ToolsRibbonPageGroup
        // 
        this.ToolsRibbonPageGroup.ItemLinks.Add(this.btnOpcObtenerLisNegras);
        this.ToolsRibbonPageGroup.ItemLinks.Add(this.btnOpcVerificarLisNegras);
        this.ToolsRibbonPageGroup.ItemLinks.Add(this.btnOpcCSV);
        this.ToolsRibbonPageGroup.Name = "ToolsRibbonPageGroup";
        this.ToolsRibbonPageGroup.Text = "Herramientas";
        // 
        // btnOpcObtenerLisNegras
        // 
        this.btnOpcObtenerLisNegras.Caption = "Abrir Documentos";
        this.btnOpcObtenerLisNegras.Id = 9;
        this.btnOpcObtenerLisNegras.ImageOptions.LargeImageIndex = 0;
        this.btnOpcObtenerLisNegras.Name = "btnOpcObtenerLisNegras";
        this.btnOpcObtenerLisNegras.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcObtenerLisNegras.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpcObtenerLisNegras_ItemClick);
        // 
        // btnOpcVerificarLisNegras
        // 
        this.btnOpcVerificarLisNegras.Caption = "Verificar";
        this.btnOpcVerificarLisNegras.Id = 10;
        this.btnOpcVerificarLisNegras.ImageOptions.LargeImageIndex = 1;
        this.btnOpcVerificarLisNegras.Name = "btnOpcVerificarLisNegras";
        this.btnOpcVerificarLisNegras.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcVerificarLisNegras.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpcVerificarLisNegras_ItemClick);
        // 
        // btnOpcCSV
        // 
        this.btnOpcCSV.Caption = "Exportar a CSV";
        this.btnOpcCSV.Id = 11;
        this.btnOpcCSV.ImageOptions.LargeImageIndex = 2;
        this.btnOpcCSV.Name = "btnOpcCSV";
        this.btnOpcCSV.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcCSV.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpcCSV_ItemClick);
        // 
        // RibbonPageGroup3
        // 
        this.RibbonPageGroup3.ItemLinks.Add(this.btnOpcVerLisNegras);
        this.RibbonPageGroup3.ItemLinks.Add(this.btnOpcVerResLisNegras);
        this.RibbonPageGroup3.Name = "RibbonPageGroup3";
        this.RibbonPageGroup3.Text = "Consulta Lista Negra";
        // 
        // btnOpcVerLisNegras
        // 
        this.btnOpcVerLisNegras.Caption = "Ver Lista";
        this.btnOpcVerLisNegras.Id = 12;
        this.btnOpcVerLisNegras.ImageOptions.LargeImageIndex = 3;
        this.btnOpcVerLisNegras.Name = "btnOpcVerLisNegras";
        this.btnOpcVerLisNegras.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcVerLisNegras.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        this.btnOpcVerLisNegras.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpcVerLisNegras_ItemClick);
        // 
        // btnOpcVerResLisNegras
        // 
        this.btnOpcVerResLisNegras.Caption = "Ver Resultados Lista";
        this.btnOpcVerResLisNegras.Id = 13;
        this.btnOpcVerResLisNegras.ImageOptions.LargeImageIndex = 4;
        this.btnOpcVerResLisNegras.Name = "btnOpcVerResLisNegras";
        this.btnOpcVerResLisNegras.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcVerResLisNegras.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        this.btnOpcVerResLisNegras.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpcVerResLisNegras_ItemClick);
        // 
        // RibbonPageGroup2
        // 
        this.RibbonPageGroup2.ItemLinks.Add(this.btnOpcMailTodosBen);
        this.RibbonPageGroup2.ItemLinks.Add(this.btnOpcOpcGrals);
        this.RibbonPageGroup2.ItemLinks.Add(this.btnOpcAdicional);
        this.RibbonPageGroup2.Name = "RibbonPageGroup2";
        this.RibbonPageGroup2.Text = "Otros";
        this.RibbonPageGroup2.Visible = false;
        // 
        // btnOpcMailTodosBen
        // 
        this.btnOpcMailTodosBen.Caption = "E-mail Todos";
        this.btnOpcMailTodosBen.Id = 14;
        this.btnOpcMailTodosBen.ImageOptions.LargeImageIndex = 5;
        this.btnOpcMailTodosBen.Name = "btnOpcMailTodosBen";
        this.btnOpcMailTodosBen.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcMailTodosBen.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        // 
        // btnOpcOpcGrals
        // 
        this.btnOpcOpcGrals.Caption = "Opciones Generales";
        this.btnOpcOpcGrals.Id = 15;
        this.btnOpcOpcGrals.ImageOptions.LargeImageIndex = 6;
        this.btnOpcOpcGrals.Name = "btnOpcOpcGrals";
        this.btnOpcOpcGrals.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcOpcGrals.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        // 
        // btnOpcAdicional
        // 
        this.btnOpcAdicional.Caption = "Adicional";
        this.btnOpcAdicional.Id = 16;
        this.btnOpcAdicional.ImageOptions.LargeImageIndex = 7;
        this.btnOpcAdicional.Name = "btnOpcAdicional";
        this.btnOpcAdicional.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
        this.btnOpcAdicional.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        // 
        // ImageCollection1
        // 
        this.ImageCollection1.ImageSize = new System.Drawing.Size(32, 32);
        this.ImageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImageCollection1.ImageStream")));
        this.ImageCollection1.Images.SetKeyName(0, "Key_32x32.png");
        this.ImageCollection1.Images.SetKeyName(1, "text_32x32.png");
        this.ImageCollection1.InsertImage(ImageResources.EXCEL32, "EXCEL32.png", typeof(ImageResources), 2);
        this.ImageCollection1.Images.SetKeyName(2, "EXCEL32.png");
        this.ImageCollection1.Images.SetKeyName(3, "table_32x32.png");
        this.ImageCollection1.Images.SetKeyName(4, "SearchAlt_32x32.png");
        this.ImageCollection1.Images.SetKeyName(5, "Gear_32x32.png");
        this.ImageCollection1.Images.SetKeyName(6, "Image6_32x32.png");
        this.ImageCollection1.Images.SetKeyName(7, "Image7_32x32.png");
        // 
        // GridControl1
        // 
        this.GridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.GridControl1.Location = new System.Drawing.Point(0, 0);
        this.GridControl1.MainView = this.GridView1;
        this.GridControl1.MenuManager = this.RibbonControl;
        this.GridControl1.Name = "GridControl1";
        this.GridControl1.Size = new System.Drawing.Size(1066, 526);
        this.GridControl1.TabIndex = 0;
        this.GridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.GridView1});
        // 
        // GridView1
        // 
        this.GridView1.GridControl = this.GridControl1;
        this.GridView1.Name = "GridView1";
        this.GridView1.OptionsBehavior.Editable = false;
        this.GridView1.OptionsFind.AlwaysVisible = true;
        this.GridView1.OptionsPrint.AutoWidth = false;
        this.GridView1.OptionsView.ColumnAutoWidth = false;
        this.GridView1.OptionsView.ShowFooter = true;
        // 
        // VerificationMainForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(1066, 687);
        this.Name = "CLS_Verify_Main_Form";
        this.Text = "Verificación de Etiquetas e Imágenes - Minetra";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FSP_Verify_Main_Form_FormClosing);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FSP_Verify_Main_Form_FormClosed);
        this.Load += new EventHandler(FSP_Verify_Main_Form_Load_1);
        ((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ClientPanel)).EndInit();
        this.ClientPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.GeneralSmallImageCollection)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.RepositoryItemProgressBar1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ImageCollection1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GridControl1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.GridView1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private DevExpress.XtraBars.Ribbon.RibbonPage RibbonPage1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ToolsRibbonPageGroup;
    private DevExpress.XtraBars.BarButtonItem btnOpcObtenerLisNegras;
    private DevExpress.XtraBars.BarButtonItem btnOpcVerificarLisNegras;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup RibbonPageGroup2;
    private DevExpress.XtraBars.BarButtonItem btnOpcOpcGrals;
    private DevExpress.Utils.ImageCollection ImageCollection1;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup RibbonPageGroup3;
    private DevExpress.XtraBars.BarButtonItem btnOpcVerLisNegras;
    private DevExpress.XtraBars.BarButtonItem btnOpcVerResLisNegras;
    private DevExpress.XtraBars.BarButtonItem btnOpcMailTodosBen;
    private DevExpress.XtraBars.BarButtonItem btnOpcCSV;
    private DevExpress.XtraBars.BarButtonItem btnOpcAdicional;
    private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialog1;
    private DevExpress.XtraGrid.GridControl GridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView GridView1;
}
