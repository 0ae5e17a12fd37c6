// Stand-in for DevExpress (DevExpress.Utils.Menu): what an editor's or grid's MenuManager is (the ribbon or a bar manager).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
