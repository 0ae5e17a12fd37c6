// Stand-in for DevExpress (DevExpress.XtraLayout): layout items that host a control with its caption, empty space, and separator lines.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : BaseLayoutItem
    {
        /// <summary>Space between an item's edge and its control.</summary>
        private const int ItemPadding = 2;

        /// <summary>Space between the caption and the control.</summary>
        private const int TextToControlDistance = 5;

        private Control control;
        private Label caption;
        private bool hiddenByLayout;

        public Control Control
        {
            get { return control; }
            set { control = value; RequestLayout(); }
        }

        /// <summary>
        /// Stored only: Arrange stretches the control over the whole item, while DevExpress uses
        /// this alignment to place a control that is smaller than its item.
        /// </summary>
        public ContentAlignment ControlAlignment { get; set; }

        public override LayoutVisibility Visibility
        {
            get { return base.Visibility; }
            set
            {
                base.Visibility = value;
                LayoutControl owner = Owner;
                if (owner != null && !IsVisible)
                {
                    Hide(owner);
                }
            }
        }

        /// <summary>Grids, tabs, panels and multi-line boxes take extra height; labels, buttons and one-line editors do not.</summary>
        internal override bool GrowsVertically
        {
            get
            {
                if (SizeConstraintsType == SizeConstraintsType.Custom && MaxSize.Height > 0 && MaxSize.Height <= Size.Height)
                {
                    return false;
                }
                if (control == null || control is Label || control is ButtonBase || control is ComboBox)
                {
                    return false;
                }
                TextBoxBase box = control as TextBoxBase;
                return box == null || box.Multiline;
            }
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            Rectangle inner = new Rectangle(bounds.X + ItemPadding, bounds.Y + ItemPadding,
                Math.Max(0, bounds.Width - 2 * ItemPadding), Math.Max(0, bounds.Height - 2 * ItemPadding));
            // The caption is always put at the item's left with the control to its right;
            // DevExpress can also place the caption above, to the right of or below the control
            // through the item's text location setting.
            if (TextVisible && !string.IsNullOrEmpty(Text))
            {
                if (caption == null)
                {
                    caption = new Label();
                    caption.AutoSize = false;
                    caption.TextAlign = ContentAlignment.MiddleLeft;
                    owner.Controls.Add(caption);
                }
                caption.Text = Text;
                AppearanceItemCaption.ApplyTo(caption);
                int width = TextSize.Width > 0 ? TextSize.Width : TextRenderer.MeasureText(Text, caption.Font).Width;
                int height = control == null ? inner.Height : Math.Min(inner.Height, Math.Max(control.Height, caption.Font.Height + 4));
                caption.SetBounds(inner.X, inner.Y, width, height);
                caption.Visible = true;
                int shift = width + TextToControlDistance;
                inner = new Rectangle(inner.X + shift, inner.Y, Math.Max(0, inner.Width - shift), inner.Height);
            }
            else if (caption != null)
            {
                caption.Visible = false;
            }
            if (control != null)
            {
                if (control.Parent == null)
                {
                    owner.Controls.Add(control);
                }
                control.Bounds = inner;
                if (hiddenByLayout)
                {
                    control.Visible = true;
                    hiddenByLayout = false;
                }
            }
        }

        internal override void Hide(LayoutControl owner)
        {
            if (caption != null)
            {
                caption.Visible = false;
            }
            if (control != null && control.Visible)
            {
                control.Visible = false;
                hiddenByLayout = true;
            }
        }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem()
        {
            TextVisible = false;
        }

        /// <summary>A tall filler takes extra height; a gap in a row of fixed items does not.</summary>
        internal override bool GrowsVertically
        {
            get
            {
                if (SizeConstraintsType == SizeConstraintsType.Custom && MaxSize.Height > 0 && MaxSize.Height <= Size.Height)
                {
                    return false;
                }
                return Size.Height > 26;
            }
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
        }

        internal override void Hide(LayoutControl owner)
        {
        }
    }

    /// <summary>A thin line across the layout (horizontal or vertical by its shape).</summary>
    public class SimpleSeparator : BaseLayoutItem
    {
        private Label line;

        public SimpleSeparator()
        {
            TextVisible = false;
        }

        internal override bool GrowsHorizontally
        {
            get { return Size.Width >= Size.Height; }
        }

        internal override bool GrowsVertically
        {
            get { return Size.Height > Size.Width; }
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            if (line == null)
            {
                line = new Label();
                line.BorderStyle = BorderStyle.Fixed3D;
                line.AutoSize = false;
                owner.Controls.Add(line);
            }
            if (bounds.Width >= bounds.Height)
            {
                line.SetBounds(bounds.X, bounds.Y + bounds.Height / 2 - 1, bounds.Width, 2);
            }
            else
            {
                line.SetBounds(bounds.X + bounds.Width / 2 - 1, bounds.Y, 2, bounds.Height);
            }
            line.Visible = true;
        }

        internal override void Hide(LayoutControl owner)
        {
            if (line != null)
            {
                line.Visible = false;
            }
        }
    }
}
