using System.Data;
using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms.eBOOK.Forms
{
    /// <summary>
    /// Report viewer: shows the data of a report (ReportSource), one tab per table, under the title of the
    /// report file (RPTPath).
    /// </summary>
    public class xEBR170010 : Form
    {
        #region Fields

        private readonly TabControl tabControl;

        #endregion

        #region Constructors

        public xEBR170010()
        {
            tabControl = new TabControl { Dock = DockStyle.Fill };
            Controls.Add(tabControl);
            ClientSize = new System.Drawing.Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            Load += (sender, e) => ShowReport();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Path of the report file.
        /// </summary>
        public string RPTPath { get; set; }

        /// <summary>
        /// Data of the report.
        /// </summary>
        public DataSet ReportSource { get; set; }

        #endregion

        #region Methods

        private void ShowReport()
        {
            Text = RPTPath ?? string.Empty;
            tabControl.TabPages.Clear();
            if (ReportSource == null)
            {
                return;
            }
            foreach (DataTable table in ReportSource.Tables)
            {
                TabPage page = new TabPage(table.TableName);
                page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = table, ReadOnly = true, AllowUserToAddRows = false });
                tabControl.TabPages.Add(page);
            }
        }

        #endregion
    }
}
