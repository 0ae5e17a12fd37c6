using System.Data;
using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Progress window of a book-structure build: shows the build's progress table, which the build fills
    /// step by step while the window is open.
    /// </summary>
    public class xFrmProgress : Form
    {
        #region Constructors

        public xFrmProgress(DataTable progressTable)
        {
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = progressTable };
            Controls.Add(grid);
            ClientSize = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterScreen;
            Text = Name = nameof(xFrmProgress);
            if (progressTable != null)
            {
                progressTable.RowChanged += (sender, e) => grid.Refresh();
            }
        }

        #endregion
    }
}
