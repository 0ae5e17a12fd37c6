// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): editor enumerations.
namespace DevExpress.XtraEditors.Controls
{
    public enum CheckStyles
    {
        Standard,
        Radio,
        UserDefined,
        Style1,
        Style2,
        Style3,
        Style4,
        Style5,
        Style6,
        Style7,
        Style8,
        Style9,
        Style10,
        Style11,
        Style12,
        Style13,
        Style14,
        Style15,
        Style16
    }

    public enum ButtonPredefines
    {
        Glyph,
        Close,
        Right,
        Left,
        Up,
        Down,
        Ellipsis,
        Combo,
        Plus,
        Minus,
        Delete,
        OK,
        Search,
        Clear
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    public enum PaintStyles
    {
        Default,
        Light
    }
}
