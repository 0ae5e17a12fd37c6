using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;

/// <summary>
/// Shows the Art. 69 list (RFCArticulo69) in a grid whose find box the caller fills, e.g. with the RFC of the
/// row it was opened from.
/// </summary>
public class FirstFilterForm : Form
{
    #region Fields

    private readonly GridControl resultsGridControl;

    #endregion

    #region Constructors

    public FirstFilterForm()
    {
        resultsGridControl = new GridControl();
        ResultsGridView = new GridView();
        resultsGridControl.Dock = DockStyle.Fill;
        resultsGridControl.MainView = ResultsGridView;
        resultsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { ResultsGridView });
        ResultsGridView.GridControl = resultsGridControl;
        Controls.Add(resultsGridControl);
        ClientSize = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(FirstFilterForm);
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
            resultsGridControl.DataSource = SqlHelper.ExecuteDatatable("SELECT * FROM RFCArticulo69", CONFIG.SystemConnectionString);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion
}
