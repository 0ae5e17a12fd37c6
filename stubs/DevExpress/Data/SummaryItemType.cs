// Stand-in for DevExpress (DevExpress.Data): the summary kinds a grid summary item computes.
namespace DevExpress.Data
{
    public enum SummaryItemType
    {
        Sum,
        Min,
        Max,
        Count,
        Average,
        Custom,
        None
    }
}
