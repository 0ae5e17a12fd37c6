// Stand-in for DevExpress (DevExpress.XtraEditors): editor enumerations and the style controller contract.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None,
        LeftTop,
        LeftCenter,
        LeftBottom,
        RightTop,
        RightCenter,
        RightBottom,
        TopLeft,
        TopCenter,
        TopRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    /// <summary>What gives editors their common look (a layout control).</summary>
    public interface IStyleController
    {
    }

    internal static class ImageAlignToTextExtensions
    {
        /// <summary>The WinForms text/image relation of an alignment.</summary>
        internal static TextImageRelation ToRelation(this ImageAlignToText align)
        {
            // Only the side of the image is kept: LeftTop and LeftBottom fall, like LeftCenter, to
            // the default (image before text), whereas DevExpress also aligns the image along its
            // side.
            switch (align)
            {
                case ImageAlignToText.TopLeft:
                case ImageAlignToText.TopCenter:
                case ImageAlignToText.TopRight:
                    return TextImageRelation.ImageAboveText;
                case ImageAlignToText.BottomLeft:
                case ImageAlignToText.BottomCenter:
                case ImageAlignToText.BottomRight:
                    return TextImageRelation.TextAboveImage;
                case ImageAlignToText.RightTop:
                case ImageAlignToText.RightCenter:
                case ImageAlignToText.RightBottom:
                    return TextImageRelation.TextBeforeImage;
                case ImageAlignToText.None:
                    return TextImageRelation.Overlay;
                default:
                    return TextImageRelation.ImageBeforeText;
            }
        }
    }
}
