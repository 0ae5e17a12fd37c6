// Stand-in for DevExpress (DevExpress.XtraBars): a bar item that shows a caption only (a ToolStripLabel).
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            return new ToolStripLabel();
        }
    }
}
