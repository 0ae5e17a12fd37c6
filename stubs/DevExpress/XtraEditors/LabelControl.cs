// Stand-in for DevExpress (DevExpress.XtraEditors): a label (System.Windows.Forms.Label) with DevExpress appearance settings.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        private static readonly ToolTip toolTips = new ToolTip();
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private ImageAlignToText imageAlignToText = ImageAlignToText.None;
        private string toolTip;

        public LabelControl()
        {
            AutoSize = false;
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { ApplyAppearance(); };
        }

        public AppearanceObject Appearance { get; private set; }

        public IStyleController StyleController { get; set; }

        /// <summary>Horizontal: the label grows with its text; None/Default: it keeps the size it is given.</summary>
        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Horizontal;
            }
        }

        /// <summary>Where the label's image sits beside its text.</summary>
        public ImageAlignToText ImageAlignToText
        {
            get { return imageAlignToText; }
            set
            {
                imageAlignToText = value;
                // Only LeftCenter moves the image here; other values leave ImageAlign as it was,
                // unlike DevExpress, which places the image at each of its positions.
                if (value == ImageAlignToText.LeftCenter)
                {
                    ImageAlign = ContentAlignment.MiddleLeft;
                }
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                toolTips.SetToolTip(this, value);
            }
        }

        /// <summary>
        /// The title is only stored here and is never shown with the tooltip, unlike DevExpress,
        /// which shows it as the tooltip's title.
        /// </summary>
        public string ToolTipTitle { get; set; }

        /// <summary>Draws the text on one line even when the label is lower than the font (the designer's sizes are for Tahoma 8.25;
        /// a plain Label then draws nothing).</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Image != null || AutoSize)
            {
                base.OnPaint(e);
                return;
            }
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoClipping | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            switch (TextAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Right;
                    break;
            }
            flags |= TextFormatFlags.VerticalCenter;
            Color color = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, color, flags);
        }

        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            TextAlign = Appearance.GetTextAlignment(ContentAlignment.TopLeft);
        }
    }
}
