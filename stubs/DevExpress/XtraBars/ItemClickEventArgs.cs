// Stand-in for DevExpress (DevExpress.XtraBars): the ItemClick event of bar and ribbon items.
using System;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        /// <summary>The item that was clicked.</summary>
        public BarItem Item { get; private set; }

        /// <summary>The link (place on a page group or sub menu) that was clicked; null for PerformClick.</summary>
        public BarItemLink Link { get; private set; }
    }
}
