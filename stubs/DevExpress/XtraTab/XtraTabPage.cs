// Stand-in for DevExpress (DevExpress.XtraTab): a tab page (System.Windows.Forms.TabPage) that can be hidden with PageVisible.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        private bool pageVisible = true;

        public XtraTabPage()
        {
            UseVisualStyleBackColor = true;
        }

        internal XtraTabControl TabControl { get; set; }

        /// <summary>False takes the page's tab away (the page stays in TabPages).</summary>
        public bool PageVisible
        {
            get { return pageVisible; }
            set
            {
                pageVisible = value;
                if (TabControl != null)
                {
                    TabControl.SyncPages();
                }
            }
        }
    }
}
