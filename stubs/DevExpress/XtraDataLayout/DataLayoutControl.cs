// Stand-in for DevExpress (DevExpress.XtraDataLayout): a layout control for data-bound editors (a LayoutControl with a data source).
using DevExpress.XtraLayout;

namespace DevExpress.XtraDataLayout
{
    public class DataLayoutControl : LayoutControl
    {
    }
}
