// Stand-in for DevExpress (DevExpress.XtraBars): a clickable bar/ribbon button (a ToolStripButton, or a menu item inside a sub menu).
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption) : base(manager, caption)
        {
        }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            if (inMenu)
            {
                return new ToolStripMenuItem();
            }
            return new ToolStripButton();
        }
    }
}
