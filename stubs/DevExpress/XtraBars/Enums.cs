// Stand-in for DevExpress (DevExpress.XtraBars): bar item enumerations.
namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }
}
