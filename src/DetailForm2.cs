using System.Data;
using System.Windows.Forms;

/// <summary>
/// Shows the detail rows of one company of the concentrated report.
/// </summary>
public class DetailForm2 : Form
{
    #region Fields

    private readonly DataGridView grid;

    #endregion

    #region Constructors

    public DetailForm2()
    {
        grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };
        Controls.Add(grid);
        ClientSize = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(DetailForm2);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The rows to show.
    /// </summary>
    public void SetTablaData(DataTable table)
    {
        grid.DataSource = table;
    }

    #endregion
}
