/// <summary>
/// Shows the Art. 69-B list (RFCArticulo69B) in a grid whose find box the caller fills, e.g. with the RFC of the
/// row it was opened from.
/// </summary>
public class GridFilterDialog : FirstFilterForm
{
    public GridFilterDialog() : base("RFCArticulo69B")
    {
    }
}
