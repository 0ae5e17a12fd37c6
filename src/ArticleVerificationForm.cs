/*
 * Shows a small status panel of verification dates and a total, and colours dates green when they
 * fall on today's local date. A caller supplies the date strings and article type through the Set
 * methods before the form is shown. On Load the form also fetches the submitted and review dates
 * from a SOAP validation service and the title from a download process. It then formats these
 * values into a three-column, four-row grid of labels.
 */
using BlackListsNET;
using BlackListsNET.WebServiceValidation;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;
using LORVAVEX.MINETRA.WinForms;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

  /// <summary>
  /// The get and set pairs only read and write plain fields, with no validation. Only the Load
  /// handler reads them, so any value set after Load has run never reaches the labels.
  /// </summary>
  public sealed class ArticleVerificationForm : eBookGeneralRibbonForm
  {
    /// <summary>
    /// Dates are kept as raw strings and parsed only during load. A caller must set LastUpdate, and
    /// for the Articulo69 article type also StartDate and ExpirationDate, before the form is shown. A null
    /// value parses to DateTime.MinValue and shows red; text that cannot be parsed makes the load
    /// fail.
    /// </summary>
    private string vTitle;
    private string vLastUpdate;
    private string vStartDate;
    private string vReviewDate;
    private string vExpirationDate;
    private string vSubmittedDate;
    private CLS_Enums_Info.ArticleType vArticleType;
    private CLS_Enums_Info.VerificationType vVerificationType;
    private IContainer components;
    private LayoutControl LayoutControl1Local;
    private LayoutControlGroup DefaultLayoutControlGroup;
    private LayoutControlItem BaseSoLayoutControlItem;
    private LayoutControlItem ExternoLayoutControlItem;
    private LayoutControlItem BaseVeriLayoutControlItem;
    private LayoutControlItem WebServiceFhaLayoutControlItem;
    private LayoutControlItem WebServiceFpaLayoutControlItem;
    private LayoutControlItem CantidadExternoLayoutControlItem;
    private LayoutControlItem BDFhaLayoutControlItem;
    private LayoutControlItem UpdateFhaLayoutControlItem;
    private LayoutControlItem CantidadFhaLayoutControlItem;
    private LayoutControlItem CantidadFpaLayoutControlItem;
    private LayoutControlItem FhaVeriWebServiceLayoutControlItem;
    private LayoutControlItem FpaVeriWebServiceLayoutControlItem;
    private LabelControl lblInformationFhaVeriWebService;
    private LabelControl lblInformationFpaVeriWebService;
    private LabelControl lblInformationCountRowsFhaInformationWebService;
    private LabelControl lblInformationCountRowsFpaInformationWebService;
    private LabelControl lblInformationLastUpdateFhaFile;
    private LabelControl lblInformationFhaSo;
    private LabelControl lblCountRowsFhaInformationWebService;
    private LabelControl lblCountRowsFpaInformationWebService;
    private LabelControl lblLastUpdateFhaFile;
    private LabelControl lblFhaSo;
    private LabelControl lblFhaVeriWebService;
    private LabelControl lblFpaVeriWebService;
    public ArticleVerificationForm() => this.InitializeComponent();

    public string GetTitle() => this.vTitle;

    public void SetTitle(string value) => this.vTitle = value;

    public string GetLastUpdate() => this.vLastUpdate;

    public void SetLastUpdate(string value) => this.vLastUpdate = value;

    public string GetStartDate() => this.vStartDate;

    public void SetStartDate(string value) => this.vStartDate = value;

    public string GetReviewDate() => this.vReviewDate;

    public void SetReviewDate(string value) => this.vReviewDate = value;

    public string GetExpirationDate() => this.vExpirationDate;

    public void SetExpirationDate(string value) => this.vExpirationDate = value;

    public string GetSubmittedDate() => this.vSubmittedDate;

    public void SetSubmittedDate(string value) => this.vSubmittedDate = value;

    public CLS_Enums_Info.ArticleType GetArticleType() => this.vArticleType;

    public void SetArticleType(CLS_Enums_Info.ArticleType value) => this.vArticleType = value;

    public CLS_Enums_Info.VerificationType GetVerificationType() => this.vVerificationType;

    public void SetVerificationType(CLS_Enums_Info.VerificationType value) => this.vVerificationType = value;

    private void ArticleVerificationForm_Load(object sender, EventArgs e)
    {
      try
      {
        this.FormNameBarStaticItem.Caption = this.Name;
        DateTime dateTime;
        // Every call on this client depends on the credentials header, which is assigned before
        // the first request.
        ValidationServiceClient validationService = new ValidationServiceClient();
        AuthSoapHd authHeader = new AuthSoapHd();
        authHeader.UserName = "bmNof6t41TQ=";
        authHeader.Password = "ChTbGE/qN74=";
        validationService.AuthSoapHdValue = authHeader;
        // Each loop overwrites its field on every row, so only the last row's UltimaActualizacion
        // is kept. An empty table leaves the earlier value in place; if that is null, it later
        // parses to DateTime.MinValue and shows red.
        foreach (DataRow row in validationService.GetFhaBitacoraVerification("A53BE3D00BB08DC32D280B0637E71200").Rows)
          this.SetSubmittedDate(row["UltimaActualizacion"].ToString());
        foreach (DataRow row in validationService.GetFhaBitacoraVerification("F4C0FAE9E09DC186").Rows)
          this.SetReviewDate(row["UltimaActualizacion"].ToString());
        // The title ends up as the Total column of the last row returned by GetFhaUpdate69. An
        // empty table leaves the title unchanged.
        foreach (DataRow row in new CLS_DownloadBL().GetFhaUpdate69().Rows)
        {
          if (this.GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
            this.SetTitle(row["Total"].ToString());
          else
            this.SetTitle(row["Total"].ToString());
        }
        this.lblInformationLastUpdateFhaFile.Text = this.GetTitle();
        // The LastUpdate value is parsed twice, once for display and once for the today check.
        // Comparing yyyy-MM-dd strings ignores the time of day, so any time on today's local date
        // counts as a match.
        dateTime = Convert.ToDateTime(this.GetLastUpdate());
        this.lblInformationFhaSo.Text = dateTime.ToString("yyyy-MM-dd");
        dateTime = Convert.ToDateTime(this.GetLastUpdate());
        string lastUpdateDay = dateTime.ToString("yyyy-MM-dd");
        dateTime = DateTime.Now;
        this.lblInformationFhaSo.ForeColor = lastUpdateDay == dateTime.ToString("yyyy-MM-dd") ? Color.Green : Color.Red;
        // Only the Articulo69 article type shows the start, review, expiration and submitted rows. Other
        // types blank or hide them.
        if (this.GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
        {
          // The start and expiration labels are built from five pieces: year with a dash, month
          // with a dash, day, a space, then the hh:mm:ss time. Each piece reformats the same
          // parsed value.
          string[] startParts = new string[5];
          dateTime = Convert.ToDateTime(this.GetStartDate());
          startParts[0] = dateTime.ToString("yyyy-");
          startParts[1] = dateTime.ToString("MM-");
          dateTime = Convert.ToDateTime(this.GetStartDate());
          startParts[2] = dateTime.ToString("dd");
          startParts[3] = " ";
          dateTime = Convert.ToDateTime(this.GetStartDate());
          startParts[4] = dateTime.ToString("hh:mm:ss");
          this.lblCountRowsFpaInformationWebService.Text = string.Concat(startParts);
          // Unlike start and expiration, the review and submitted dates are displayed as the raw
          // service strings. They are parsed only for the green or red check, so their shown
          // format is whatever the service returned.
          this.lblLastUpdateFhaFile.Text = this.GetReviewDate();
          dateTime = Convert.ToDateTime(this.GetReviewDate());
          string reviewDay = dateTime.ToString("yyyy-MM-dd");
          dateTime = DateTime.Now;
          this.lblLastUpdateFhaFile.ForeColor = reviewDay == dateTime.ToString("yyyy-MM-dd") ? Color.Green : Color.Red;
          string[] expirationParts = new string[5];
          dateTime = Convert.ToDateTime(this.GetExpirationDate());
          expirationParts[0] = dateTime.ToString("yyyy-");
          expirationParts[1] = dateTime.ToString("MM-");
          dateTime = Convert.ToDateTime(this.GetExpirationDate());
          expirationParts[2] = dateTime.ToString("dd");
          expirationParts[3] = " ";
          dateTime = Convert.ToDateTime(this.GetExpirationDate());
          expirationParts[4] = dateTime.ToString("hh:mm:ss");
          this.lblFhaVeriWebService.Text = string.Concat(expirationParts);
          this.lblFpaVeriWebService.Text = this.GetSubmittedDate();
          dateTime = Convert.ToDateTime(this.GetSubmittedDate());
          string submittedDay = dateTime.ToString("yyyy-MM-dd");
          dateTime = DateTime.Now;
          this.lblFpaVeriWebService.ForeColor = submittedDay == dateTime.ToString("yyyy-MM-dd") ? Color.Green : Color.Red;
        }
        else
        {
          // Blanking the two caption labels (Sanos: and FHA Base:) and hiding the four value
          // labels beside them leaves the two lower grid rows visually empty. The layout items
          // still reserve their space.
          this.lblFhaSo.Text = (string) null;
          this.lblFhaVeriWebService.Visible = false;
          this.lblFpaVeriWebService.Visible = false;
          this.lblCountRowsFhaInformationWebService.Text = (string) null;
          this.lblCountRowsFpaInformationWebService.Visible = false;
          this.lblLastUpdateFhaFile.Visible = false;
        }
      }
      catch (Exception ex)
      {
        // Any failure ends up here, including a failed service call or a date string that
        // Convert.ToDateTime cannot parse. It is rethrown as a new Exception carrying only the
        // original message text after a handler-name prefix.
        throw new Exception("BlackListsNET.InformationViewer.InformationViewer_Load: " + ex.Message);
      }
    }

    /// <summary>
    /// Releases the components container when disposing explicitly and one exists, then lets the
    /// base form release its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds twelve labels in a grid at x 0, 74 and 235 and y 0, 17, 34 and 51, each positioned by
    /// its own LayoutControlItem. The bottom row is 25 high while the others are 17, giving 76
    /// pixels of content inside the 96-high panel. Every BeginInit and SuspendLayout is matched by
    /// an EndInit and ResumeLayout at the end, after the Load handler is attached.
    /// </summary>
    private void InitializeComponent()
    {
            var resources = new ComponentResourceManager(typeof(ArticleVerificationForm));
            this.LayoutControl1Local = new LayoutControl();
            this.lblInformationFhaVeriWebService = new LabelControl();
            this.lblInformationFpaVeriWebService = new LabelControl();
            this.lblInformationCountRowsFhaInformationWebService = new LabelControl();
            this.lblInformationCountRowsFpaInformationWebService = new LabelControl();
            this.lblInformationLastUpdateFhaFile = new LabelControl();
            this.lblInformationFhaSo = new LabelControl();
            this.lblCountRowsFhaInformationWebService = new LabelControl();
            this.lblCountRowsFpaInformationWebService = new LabelControl();
            this.lblLastUpdateFhaFile = new LabelControl();
            this.lblFhaSo = new LabelControl();
            this.lblFhaVeriWebService = new LabelControl();
            this.lblFpaVeriWebService = new LabelControl();
            this.DefaultLayoutControlGroup = new LayoutControlGroup();
            this.BaseSoLayoutControlItem = new LayoutControlItem();
            this.ExternoLayoutControlItem = new LayoutControlItem();
            this.BaseVeriLayoutControlItem = new LayoutControlItem();
            this.WebServiceFhaLayoutControlItem = new LayoutControlItem();
            this.WebServiceFpaLayoutControlItem = new LayoutControlItem();
            this.CantidadExternoLayoutControlItem = new LayoutControlItem();
            this.BDFhaLayoutControlItem = new LayoutControlItem();
            this.UpdateFhaLayoutControlItem = new LayoutControlItem();
            this.CantidadFhaLayoutControlItem = new LayoutControlItem();
            this.CantidadFpaLayoutControlItem = new LayoutControlItem();
            this.FhaVeriWebServiceLayoutControlItem = new LayoutControlItem();
            this.FpaVeriWebServiceLayoutControlItem = new LayoutControlItem();
            ((ISupportInitialize) this.RibbonControl).BeginInit();
            ((ISupportInitialize) this.ClientPanel).BeginInit();
            this.ClientPanel.SuspendLayout();
            ((ISupportInitialize) this.GeneralSmallImageCollection).BeginInit();
            ((ISupportInitialize) this.RepositoryItemProgressBar1).BeginInit();
            ((ISupportInitialize) this.LayoutControl1Local).BeginInit();
            this.LayoutControl1Local.SuspendLayout();
            ((ISupportInitialize) this.DefaultLayoutControlGroup).BeginInit();
            ((ISupportInitialize) this.BaseSoLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.ExternoLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.BaseVeriLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.WebServiceFhaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.WebServiceFpaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.CantidadExternoLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.BDFhaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.UpdateFhaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.CantidadFhaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.CantidadFpaLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.FhaVeriWebServiceLayoutControlItem).BeginInit();
            ((ISupportInitialize) this.FpaVeriWebServiceLayoutControlItem).BeginInit();
            this.SuspendLayout();
            this.RibbonControl.ApplicationButtonImageOptions.Image =
                ((Image) resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image"));
            this.RibbonControl.ExpandCollapseItem.Id = 0;
            this.RibbonControl.SearchEditItem.Alignment = BarItemLinkAlignment.Right;
            this.RibbonControl.SearchEditItem.EditWidth = 150;
            this.RibbonControl.SearchEditItem.Id = -5000;
            this.RibbonControl.SearchEditItem.ImageOptions.AllowGlyphSkinning = DefaultBoolean.True;
            this.RibbonControl.Size = new Size(400, 32);
            this.RibbonControl.Toolbar.ShowCustomizeItem = false;
            this.ClientPanel.Controls.Add((Control) this.LayoutControl1Local);
            this.ClientPanel.Location = new Point(0, 32);
            this.ClientPanel.Size = new Size(400, 96);
            this.GeneralSmallImageCollection.ImageStream =
                ((DevExpress.Utils.ImageCollectionStreamer) resources.GetObject(
                    "GeneralSmallImageCollection.ImageStream"));
            this.GeneralSmallImageCollection.Images.SetKeyName(0, "ReportSmall");
            this.GeneralSmallImageCollection.Images.SetKeyName(1, "NewsSmall");
            this.GeneralSmallImageCollection.Images.SetKeyName(2, "DeleteSmall");
            this.GeneralSmallImageCollection.Images.SetKeyName(3, "ClearSmall");
            this.GeneralSmallImageCollection.Images.SetKeyName(4, "GeneralSmall");
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationFhaVeriWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationFpaVeriWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationCountRowsFhaInformationWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationCountRowsFpaInformationWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationLastUpdateFhaFile);
            this.LayoutControl1Local.Controls.Add((Control) this.lblInformationFhaSo);
            this.LayoutControl1Local.Controls.Add((Control) this.lblCountRowsFhaInformationWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblCountRowsFpaInformationWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblLastUpdateFhaFile);
            this.LayoutControl1Local.Controls.Add((Control) this.lblFhaSo);
            this.LayoutControl1Local.Controls.Add((Control) this.lblFhaVeriWebService);
            this.LayoutControl1Local.Controls.Add((Control) this.lblFpaVeriWebService);
            this.LayoutControl1Local.Dock = DockStyle.Fill;
            this.LayoutControl1Local.Location = new Point(0, 0);
            this.LayoutControl1Local.Name = "LayoutControl1";
            this.LayoutControl1Local.Root = this.DefaultLayoutControlGroup;
            this.LayoutControl1Local.Size = new Size(400, 96);
            this.LayoutControl1Local.TabIndex = 0;
            this.LayoutControl1Local.Text = "LayoutControl1";
            this.lblInformationFhaVeriWebService.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lblInformationFhaVeriWebService.Location = new Point(247, 12);
            this.lblInformationFhaVeriWebService.Name = "lblInformationFhaVeriWebService";
            this.lblInformationFhaVeriWebService.Size = new Size(116, 13);
            this.lblInformationFhaVeriWebService.StyleController = this.LayoutControl1Local;
            this.lblInformationFhaVeriWebService.TabIndex = 6;
            this.lblInformationFhaVeriWebService.Text = "00000000000000000";
            this.lblInformationFpaVeriWebService.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            this.lblInformationFpaVeriWebService.Location = new Point(86, 12);
            this.lblInformationFpaVeriWebService.Name = "lblInformationFpaVeriWebService";
            this.lblInformationFpaVeriWebService.Size = new Size(157, 13);
            this.lblInformationFpaVeriWebService.StyleController = this.LayoutControl1Local;
            this.lblInformationFpaVeriWebService.TabIndex = 5;
            this.lblInformationFpaVeriWebService.Text = "000000000000000000";
            this.lblInformationCountRowsFhaInformationWebService.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblInformationCountRowsFhaInformationWebService.Location = new Point(12, 12);
            this.lblInformationCountRowsFhaInformationWebService.Name = "lblInformationCountRowsFhaInformationWebService";
            this.lblInformationCountRowsFhaInformationWebService.Size = new Size(70, 13);
            this.lblInformationCountRowsFhaInformationWebService.StyleController = this.LayoutControl1Local;
            this.lblInformationCountRowsFhaInformationWebService.TabIndex = 4;
            this.lblInformationCountRowsFhaInformationWebService.Text = "00000";
            this.lblInformationCountRowsFpaInformationWebService.Location = new Point(12, 29);
            this.lblInformationCountRowsFpaInformationWebService.Name = "lblInformationCountRowsFpaInformationWebService";
            this.lblInformationCountRowsFpaInformationWebService.Size = new Size(35, 13);
            this.lblInformationCountRowsFpaInformationWebService.StyleController = this.LayoutControl1Local;
            this.lblInformationCountRowsFpaInformationWebService.TabIndex = 4;
            this.lblInformationCountRowsFpaInformationWebService.Text = "000000";
            this.lblInformationLastUpdateFhaFile.Location = new Point(86, 29);
            this.lblInformationLastUpdateFhaFile.Name = "lblInformationLastUpdateFhaFile";
            this.lblInformationLastUpdateFhaFile.Size = new Size(157, 13);
            this.lblInformationLastUpdateFhaFile.StyleController = this.LayoutControl1Local;
            this.lblInformationLastUpdateFhaFile.TabIndex = 5;
            this.lblInformationFhaSo.Location = new Point(247, 29);
            this.lblInformationFhaSo.Name = "lblInformationFhaSo";
            this.lblInformationFhaSo.Size = new Size(141, 13);
            this.lblInformationFhaSo.StyleController = this.LayoutControl1Local;
            this.lblInformationFhaSo.TabIndex = 6;
            this.lblCountRowsFhaInformationWebService.Location = new Point(12, 46);
            this.lblCountRowsFhaInformationWebService.Name = "lblCountRowsFhaInformationWebService";
            this.lblCountRowsFhaInformationWebService.Size = new Size(25, 13);
            this.lblCountRowsFhaInformationWebService.StyleController = this.LayoutControl1Local;
            this.lblCountRowsFhaInformationWebService.TabIndex = 4;
            this.lblCountRowsFhaInformationWebService.Text = "Sanos:";
            this.lblCountRowsFpaInformationWebService.Location = new Point(86, 46);
            this.lblCountRowsFpaInformationWebService.Name = "lblCountRowsFpaInformationWebService";
            this.lblCountRowsFpaInformationWebService.Size = new Size(157, 13);
            this.lblCountRowsFpaInformationWebService.StyleController = this.LayoutControl1Local;
            this.lblCountRowsFpaInformationWebService.TabIndex = 5;
            this.lblLastUpdateFhaFile.Location = new Point(247, 46);
            this.lblLastUpdateFhaFile.Name = "lblLastUpdateFhaFile";
            this.lblLastUpdateFhaFile.Size = new Size(141, 13);
            this.lblLastUpdateFhaFile.StyleController = this.LayoutControl1Local;
            this.lblLastUpdateFhaFile.TabIndex = 6;
            this.lblFhaSo.Location = new Point(12, 63);
            this.lblFhaSo.Name = "lblFhaSo";
            this.lblFhaSo.Size = new Size(70, 13);
            this.lblFhaSo.StyleController = this.LayoutControl1Local;
            this.lblFhaSo.TabIndex = 4;
            this.lblFhaSo.Text = "FHA Base:";
            this.lblFhaVeriWebService.Location = new Point(86, 63);
            this.lblFhaVeriWebService.Name = "lblFhaVeriWebService";
            this.lblFhaVeriWebService.Size = new Size(157, 13);
            this.lblFhaVeriWebService.StyleController = this.LayoutControl1Local;
            this.lblFhaVeriWebService.TabIndex = 5;
            this.lblFpaVeriWebService.Location = new Point(247, 63);
            this.lblFpaVeriWebService.Name = "lblFpaVeriWebService";
            this.lblFpaVeriWebService.Size = new Size(141, 13);
            this.lblFpaVeriWebService.StyleController = this.LayoutControl1Local;
            this.lblFpaVeriWebService.TabIndex = 6;
            this.DefaultLayoutControlGroup.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.DefaultLayoutControlGroup.GroupBordersVisible = false;
            this.DefaultLayoutControlGroup.Items.AddRange(new BaseLayoutItem[12]
            {
                (BaseLayoutItem) this.BaseSoLayoutControlItem,
                (BaseLayoutItem) this.ExternoLayoutControlItem,
                (BaseLayoutItem) this.BaseVeriLayoutControlItem,
                (BaseLayoutItem) this.WebServiceFhaLayoutControlItem,
                (BaseLayoutItem) this.WebServiceFpaLayoutControlItem,
                (BaseLayoutItem) this.CantidadExternoLayoutControlItem,
                (BaseLayoutItem) this.BDFhaLayoutControlItem,
                (BaseLayoutItem) this.UpdateFhaLayoutControlItem,
                (BaseLayoutItem) this.CantidadFhaLayoutControlItem,
                (BaseLayoutItem) this.CantidadFpaLayoutControlItem,
                (BaseLayoutItem) this.FhaVeriWebServiceLayoutControlItem,
                (BaseLayoutItem) this.FpaVeriWebServiceLayoutControlItem
            });
            this.DefaultLayoutControlGroup.Name = "Root";
            this.DefaultLayoutControlGroup.Size = new Size(400, 96);
            this.DefaultLayoutControlGroup.TextVisible = false;
            this.BaseSoLayoutControlItem.Control = (Control) this.lblInformationCountRowsFhaInformationWebService;
            this.BaseSoLayoutControlItem.Location = new Point(0, 0);
            this.BaseSoLayoutControlItem.Name = "BaseSoLayoutControlItem";
            this.BaseSoLayoutControlItem.Size = new Size(74, 17);
            this.BaseSoLayoutControlItem.TextSize = new Size(0, 0);
            this.BaseSoLayoutControlItem.TextVisible = false;
            this.ExternoLayoutControlItem.Control = (Control) this.lblInformationFpaVeriWebService;
            this.ExternoLayoutControlItem.Location = new Point(74, 0);
            this.ExternoLayoutControlItem.Name = "ExternoLayoutControlItem";
            this.ExternoLayoutControlItem.Size = new Size(161, 17);
            this.ExternoLayoutControlItem.TextSize = new Size(0, 0);
            this.ExternoLayoutControlItem.TextVisible = false;
            this.BaseVeriLayoutControlItem.Control = (Control) this.lblInformationFhaVeriWebService;
            this.BaseVeriLayoutControlItem.Location = new Point(235, 0);
            this.BaseVeriLayoutControlItem.Name = "BaseVeriLayoutControlItem";
            this.BaseVeriLayoutControlItem.Size = new Size(145, 17);
            this.BaseVeriLayoutControlItem.TextSize = new Size(0, 0);
            this.BaseVeriLayoutControlItem.TextVisible = false;
            this.WebServiceFhaLayoutControlItem.Control = (Control) this.lblInformationCountRowsFpaInformationWebService;
            this.WebServiceFhaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.WebServiceFhaLayoutControlItem.CustomizationFormText = "BaseSoLayoutControlItem";
            this.WebServiceFhaLayoutControlItem.Location = new Point(0, 17);
            this.WebServiceFhaLayoutControlItem.Name = "WebServiceFhaLayoutControlItem";
            this.WebServiceFhaLayoutControlItem.Size = new Size(74, 17);
            this.WebServiceFhaLayoutControlItem.Text = "BaseSoLayoutControlItem";
            this.WebServiceFhaLayoutControlItem.TextSize = new Size(0, 0);
            this.WebServiceFhaLayoutControlItem.TextVisible = false;
            this.WebServiceFpaLayoutControlItem.Control = (Control) this.lblInformationLastUpdateFhaFile;
            this.WebServiceFpaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.WebServiceFpaLayoutControlItem.CustomizationFormText = "ExternoLayoutControlItem";
            this.WebServiceFpaLayoutControlItem.Location = new Point(74, 17);
            this.WebServiceFpaLayoutControlItem.Name = "WebServiceFpaLayoutControlItem";
            this.WebServiceFpaLayoutControlItem.Size = new Size(161, 17);
            this.WebServiceFpaLayoutControlItem.TextSize = new Size(0, 0);
            this.WebServiceFpaLayoutControlItem.TextVisible = false;
            this.CantidadExternoLayoutControlItem.Control = (Control) this.lblInformationFhaSo;
            this.CantidadExternoLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.CantidadExternoLayoutControlItem.CustomizationFormText = "BaseVeriLayoutControlItem";
            this.CantidadExternoLayoutControlItem.Location = new Point(235, 17);
            this.CantidadExternoLayoutControlItem.Name = "CantidadExternoLayoutControlItem";
            this.CantidadExternoLayoutControlItem.Size = new Size(145, 17);
            this.CantidadExternoLayoutControlItem.Text = "BaseVeriLayoutControlItem";
            this.CantidadExternoLayoutControlItem.TextSize = new Size(0, 0);
            this.CantidadExternoLayoutControlItem.TextVisible = false;
            this.BDFhaLayoutControlItem.Control = (Control) this.lblCountRowsFhaInformationWebService;
            this.BDFhaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.BDFhaLayoutControlItem.CustomizationFormText = "BaseSoLayoutControlItem";
            this.BDFhaLayoutControlItem.Location = new Point(0, 34);
            this.BDFhaLayoutControlItem.Name = "BDFhaLayoutControlItem";
            this.BDFhaLayoutControlItem.Size = new Size(74, 17);
            this.BDFhaLayoutControlItem.Text = "BaseSoLayoutControlItem";
            this.BDFhaLayoutControlItem.TextSize = new Size(0, 0);
            this.BDFhaLayoutControlItem.TextVisible = false;
            this.UpdateFhaLayoutControlItem.Control = (Control) this.lblCountRowsFpaInformationWebService;
            this.UpdateFhaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.UpdateFhaLayoutControlItem.CustomizationFormText = "ExternoLayoutControlItem";
            this.UpdateFhaLayoutControlItem.Location = new Point(74, 34);
            this.UpdateFhaLayoutControlItem.Name = "UpdateFhaLayoutControlItem";
            this.UpdateFhaLayoutControlItem.Size = new Size(161, 17);
            this.UpdateFhaLayoutControlItem.Text = "ExternoLayoutControlItem";
            this.UpdateFhaLayoutControlItem.TextSize = new Size(0, 0);
            this.UpdateFhaLayoutControlItem.TextVisible = false;
            this.CantidadFhaLayoutControlItem.Control = (Control) this.lblLastUpdateFhaFile;
            this.CantidadFhaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.CantidadFhaLayoutControlItem.CustomizationFormText = "BaseVeriLayoutControlItem";
            this.CantidadFhaLayoutControlItem.Location = new Point(235, 34);
            this.CantidadFhaLayoutControlItem.Name = "CantidadFhaLayoutControlItem";
            this.CantidadFhaLayoutControlItem.Size = new Size(145, 17);
            this.CantidadFhaLayoutControlItem.Text = "BaseVeriLayoutControlItem";
            this.CantidadFhaLayoutControlItem.TextSize = new Size(0, 0);
            this.CantidadFhaLayoutControlItem.TextVisible = false;
            this.CantidadFpaLayoutControlItem.Control = (Control) this.lblFhaSo;
            this.CantidadFpaLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.CantidadFpaLayoutControlItem.CustomizationFormText = "BaseSoLayoutControlItem";
            this.CantidadFpaLayoutControlItem.Location = new Point(0, 51);
            this.CantidadFpaLayoutControlItem.Name = "CantidadFpaLayoutControlItem";
            this.CantidadFpaLayoutControlItem.Size = new Size(74, 25);
            this.CantidadFpaLayoutControlItem.Text = "BaseSoLayoutControlItem";
            this.CantidadFpaLayoutControlItem.TextSize = new Size(0, 0);
            this.CantidadFpaLayoutControlItem.TextVisible = false;
            this.FhaVeriWebServiceLayoutControlItem.Control = (Control) this.lblFhaVeriWebService;
            this.FhaVeriWebServiceLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.FhaVeriWebServiceLayoutControlItem.CustomizationFormText = "ExternoLayoutControlItem";
            this.FhaVeriWebServiceLayoutControlItem.Location = new Point(74, 51);
            this.FhaVeriWebServiceLayoutControlItem.Name = "FhaVeriWebServiceLayoutControlItem";
            this.FhaVeriWebServiceLayoutControlItem.Size = new Size(161, 25);
            this.FhaVeriWebServiceLayoutControlItem.Text = "ExternoLayoutControlItem";
            this.FhaVeriWebServiceLayoutControlItem.TextSize = new Size(0, 0);
            this.FhaVeriWebServiceLayoutControlItem.TextVisible = false;
            this.FpaVeriWebServiceLayoutControlItem.Control = (Control) this.lblFpaVeriWebService;
            this.FpaVeriWebServiceLayoutControlItem.ControlAlignment = ContentAlignment.TopLeft;
            this.FpaVeriWebServiceLayoutControlItem.CustomizationFormText = "BaseVeriLayoutControlItem";
            this.FpaVeriWebServiceLayoutControlItem.Location = new Point(235, 51);
            this.FpaVeriWebServiceLayoutControlItem.Name = "FpaVeriWebServiceLayoutControlItem";
            this.FpaVeriWebServiceLayoutControlItem.Size = new Size(145, 25);
            this.FpaVeriWebServiceLayoutControlItem.Text = "BaseVeriLayoutControlItem";
            this.FpaVeriWebServiceLayoutControlItem.TextSize = new Size(0, 0);
            this.FpaVeriWebServiceLayoutControlItem.TextVisible = false;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(400, 152);
            this.IconOptions.Icon = (Icon) resources.GetObject("$this.IconOptions.Icon");
            this.Name = "InformationViewer";
            this.Text = "Aero Mode Settings";
            this.Load += new EventHandler(this.ArticleVerificationForm_Load);
            ((ISupportInitialize) this.RibbonControl).EndInit();
            ((ISupportInitialize) this.ClientPanel).EndInit();
            this.ClientPanel.ResumeLayout(false);
            ((ISupportInitialize) this.GeneralSmallImageCollection).EndInit();
            ((ISupportInitialize) this.RepositoryItemProgressBar1).EndInit();
            ((ISupportInitialize) this.LayoutControl1Local).EndInit();
            this.LayoutControl1Local.ResumeLayout(false);
            ((ISupportInitialize) this.DefaultLayoutControlGroup).EndInit();
            ((ISupportInitialize) this.BaseSoLayoutControlItem).EndInit();
            ((ISupportInitialize) this.ExternoLayoutControlItem).EndInit();
            ((ISupportInitialize) this.BaseVeriLayoutControlItem).EndInit();
            ((ISupportInitialize) this.WebServiceFhaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.WebServiceFpaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.CantidadExternoLayoutControlItem).EndInit();
            ((ISupportInitialize) this.BDFhaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.UpdateFhaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.CantidadFhaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.CantidadFpaLayoutControlItem).EndInit();
            ((ISupportInitialize) this.FhaVeriWebServiceLayoutControlItem).EndInit();
            ((ISupportInitialize) this.FpaVeriWebServiceLayoutControlItem).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
  }
