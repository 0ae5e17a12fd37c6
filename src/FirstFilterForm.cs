using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

/// <summary>
/// Shows a list book (the Art. 69 list, RFCArticulo69, unless a subclass names another) in a grid whose find box
/// the caller fills, e.g. with the RFC of the row it was opened from.
/// </summary>
public class FirstFilterForm : Form
{
    #region Fields

    private readonly GridControl resultsGridControl;
    private readonly string bookName;

    #endregion

    #region Constructors

    public FirstFilterForm() : this("RFCArticulo69")
    {
    }

    protected FirstFilterForm(string BookName)
    {
        bookName = BookName;
        resultsGridControl = new GridControl();
        ResultsGridView = new GridView();
        resultsGridControl.Dock = DockStyle.Fill;
        resultsGridControl.MainView = ResultsGridView;
        resultsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { ResultsGridView });
        ResultsGridView.GridControl = resultsGridControl;
        Controls.Add(resultsGridControl);
        ClientSize = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = GetType().Name;
        Load += OnFormLoad;
    }

    #endregion

    #region Properties

    /// <summary>
    /// The grid's view; its FindFilterText narrows the rows shown.
    /// </summary>
    public GridView ResultsGridView { get; private set; }

    #endregion

    #region Methods

    private void OnFormLoad(object sender, EventArgs e)
    {
        try
        {
            string table = new CLS_MAESTRA { ConnectionString = CONFIG.SystemConnectionString }.GetHeaderTableName(bookName);
            resultsGridControl.DataSource = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM [{0}]", table), CONFIG.SystemConnectionString);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion
}
