// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon): the ribbon's own items (search box, expand/collapse button) and its quick access toolbar.
namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>The ribbon's search box, shown at the right (or left) of the page tabs.</summary>
    public class RibbonSearchEditItem : BarEditItem
    {
        public RibbonSearchEditItem()
        {
            Alignment = BarItemLinkAlignment.Right;
            EditWidth = 150;
        }
    }

    /// <summary>The ribbon's button that folds the page groups away or shows them again.</summary>
    public class RibbonExpandCollapseItem : BarButtonItem
    {
        internal RibbonExpandCollapseItem()
        {
            Caption = "^";
        }

        protected internal override void OnClick(BarItemLink link)
        {
            if (Ribbon != null)
            {
                Ribbon.Minimized = !Ribbon.Minimized;
            }
            base.OnClick(link);
        }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
    }
}
