// Stand-in for DevExpress (DevExpress.XtraBars): a bar item that opens a menu of other items (a ToolStripDropDownButton).
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.RibbonProvider = () => Ribbon;
            ItemLinks.Changed += delegate { RebuildMenus(); };
        }

        /// <summary>The items of the sub menu.</summary>
        public BarItemLinkCollection ItemLinks { get; private set; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripDropDownItem toolItem = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            FillMenu(toolItem);
            return toolItem;
        }

        private void FillMenu(ToolStripDropDownItem toolItem)
        {
            toolItem.DropDownItems.Clear();
            foreach (BarItemLink sub in ItemLinks)
            {
                toolItem.DropDownItems.Add(sub.CreateToolStripItem(true));
            }
        }

        private void RebuildMenus()
        {
            foreach (BarItemLink link in Links)
            {
                ToolStripDropDownItem toolItem = link.ToolStripItem as ToolStripDropDownItem;
                if (toolItem != null)
                {
                    FillMenu(toolItem);
                }
            }
        }
    }
}
