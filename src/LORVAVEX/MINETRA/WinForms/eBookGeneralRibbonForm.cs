using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace LORVAVEX.MINETRA.WinForms
{
    /// <summary>
    /// Base of the eBook screens: a form with a ribbon on top, a client panel under it that holds the
    /// screen's controls, a small image collection for the ribbon items, a progress-bar editor and a
    /// status item that shows the form's name.
    /// </summary>
    public class eBookGeneralRibbonForm : Form
    {
        #region Fields

        /// <summary>
        /// Busy gate of the screens: false while a long action runs, so a second click is ignored.
        /// </summary>
        public bool bEnableEvents = true;

        private IContainer baseComponents;

        #endregion

        #region Constructors

        public eBookGeneralRibbonForm()
        {
            baseComponents = new Container();
            RibbonControl = new RibbonControl();
            ClientPanel = new PanelControl();
            GeneralSmallImageCollection = new ImageCollection(baseComponents);
            RepositoryItemProgressBar1 = new RepositoryItemProgressBar();
            FormNameBarStaticItem = new BarStaticItem();
            IconOptions = new FormIconOptions(this);
            SuspendLayout();
            RibbonControl.Dock = DockStyle.Top;
            ClientPanel.Dock = DockStyle.Fill;
            // Docking runs from the first added control: the ribbon takes the top, the panel the rest.
            Controls.Add(RibbonControl);
            Controls.Add(ClientPanel);
            ClientPanel.BringToFront();
            ResumeLayout(false);
        }

        #endregion

        #region Properties

        public RibbonControl RibbonControl { get; private set; }

        public PanelControl ClientPanel { get; private set; }

        public ImageCollection GeneralSmallImageCollection { get; private set; }

        public RepositoryItemProgressBar RepositoryItemProgressBar1 { get; private set; }

        public BarStaticItem FormNameBarStaticItem { get; private set; }

        public FormIconOptions IconOptions { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes an investigation status into the row's status column.
        /// </summary>
        protected void SetRowInvestigationStatus(DataRow row, string status)
        {
            string column = ResourceStrings.GetString(-136602446).ToUpper();
            if (row.Table.Columns.Contains(column))
            {
                row[column] = status;
            }
        }

        /// <summary>
        /// Sets the row's investigation mark.
        /// </summary>
        protected void SetRowInvestigationFlag(DataRow row)
        {
            string column = ResourceStrings.GetString(-136602480).ToUpper();
            if (row.Table.Columns.Contains(column))
            {
                row[column] = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && baseComponents != null)
            {
                baseComponents.Dispose();
                baseComponents = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
