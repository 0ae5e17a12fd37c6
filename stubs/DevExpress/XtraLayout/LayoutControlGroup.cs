// Stand-in for DevExpress (DevExpress.XtraLayout): a group of layout items (the layout's root, or a group box inside it); it stretches its items to its size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : BaseLayoutItem
    {
        private DevExpress.XtraLayout.Utils.Padding? padding;
        private bool groupBordersVisible = true;
        private GroupBox border;

        public LayoutControlGroup()
        {
            Items = new LayoutGroupItemCollection(this);
        }

        public LayoutGroupItemCollection Items { get; private set; }

        /// <summary>
        /// Stored only: Arrange applies Padding whether or not the group's borders are shown, while
        /// in DevExpress this setting decides whether a borderless group keeps its indents.
        /// </summary>
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public bool GroupBordersVisible
        {
            get { return groupBordersVisible; }
            set { groupBordersVisible = value; RequestLayout(); }
        }

        /// <summary>The space between the group's edge and its items (10 on each side unless set).</summary>
        public DevExpress.XtraLayout.Utils.Padding Padding
        {
            get { return padding ?? new DevExpress.XtraLayout.Utils.Padding(10); }
            set { padding = value; RequestLayout(); }
        }

        /// <summary>The layout control whose Root this group is.</summary>
        internal LayoutControl OwnerControl { get; set; }

        internal override bool GrowsHorizontally
        {
            get
            {
                foreach (BaseLayoutItem item in Items)
                {
                    if (item.IsVisible && item.GrowsHorizontally)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal override bool GrowsVertically
        {
            get
            {
                foreach (BaseLayoutItem item in Items)
                {
                    if (item.IsVisible && item.GrowsVertically)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal override void Arrange(LayoutControl owner, Rectangle bounds)
        {
            DevExpress.XtraLayout.Utils.Padding pad = Padding;
            Rectangle content = new Rectangle(bounds.X + pad.Left, bounds.Y + pad.Top,
                Math.Max(0, bounds.Width - pad.Left - pad.Right), Math.Max(0, bounds.Height - pad.Top - pad.Bottom));
            Size design = new Size(Math.Max(0, Size.Width - pad.Left - pad.Right), Math.Max(0, Size.Height - pad.Top - pad.Bottom));
            if (groupBordersVisible && Parent != null)
            {
                if (border == null)
                {
                    border = new GroupBox();
                    owner.Controls.Add(border);
                }
                border.Text = TextVisible ? Text : string.Empty;
                border.Bounds = bounds;
                border.Visible = true;
                border.SendToBack();
                int caption = border.Font.Height + 4;
                content = new Rectangle(content.X + 2, content.Y + caption, Math.Max(0, content.Width - 4), Math.Max(0, content.Height - caption - 2));
                design = new Size(Math.Max(0, design.Width - 4), Math.Max(0, design.Height - caption - 2));
            }
            else if (border != null)
            {
                border.Visible = false;
            }
            if (Size.Width <= 0 || Size.Height <= 0)
            {
                design = content.Size;
            }
            List<BaseLayoutItem> shown = new List<BaseLayoutItem>();
            foreach (BaseLayoutItem item in Items)
            {
                if (item.IsVisible)
                {
                    shown.Add(item);
                }
                else
                {
                    item.Hide(owner);
                }
            }
            List<Span> columns = new List<Span>();
            List<Span> rows = new List<Span>();
            foreach (BaseLayoutItem item in shown)
            {
                columns.Add(new Span(item.Location.X, item.Location.X + item.Size.Width, item.GrowsHorizontally));
                rows.Add(new Span(item.Location.Y, item.Location.Y + item.Size.Height, item.GrowsVertically));
            }
            Func<int, int> mapX = BuildMap(columns, design.Width, content.Width);
            Func<int, int> mapY = BuildMap(rows, design.Height, content.Height);
            foreach (BaseLayoutItem item in shown)
            {
                int x0 = mapX(item.Location.X), x1 = mapX(item.Location.X + item.Size.Width);
                int y0 = mapY(item.Location.Y), y1 = mapY(item.Location.Y + item.Size.Height);
                int width = x1 - x0, height = y1 - y0;
                // Only MaxSize is applied here, and MinSize is never read, so an item can be
                // squeezed below its minimum; DevExpress also holds a Custom-constrained item at
                // or above its MinSize.
                if (item.SizeConstraintsType == SizeConstraintsType.Custom)
                {
                    if (item.MaxSize.Width > 0)
                    {
                        width = Math.Min(width, item.MaxSize.Width);
                    }
                    if (item.MaxSize.Height > 0)
                    {
                        height = Math.Min(height, item.MaxSize.Height);
                    }
                }
                item.Arrange(owner, new Rectangle(content.X + x0, content.Y + y0, Math.Max(0, width), Math.Max(0, height)));
            }
        }

        internal override void Hide(LayoutControl owner)
        {
            if (border != null)
            {
                border.Visible = false;
            }
            foreach (BaseLayoutItem item in Items)
            {
                item.Hide(owner);
            }
        }

        private struct Span
        {
            public Span(int start, int end, bool grows)
            {
                Start = start;
                End = end;
                Grows = grows;
            }

            public int Start;
            public int End;
            public bool Grows;
        }

        /// <summary>Maps design positions to actual ones: extra space goes to the stretches that growing items cover (nothing grows
        /// when no item can); missing space shrinks all stretches alike.</summary>
        private static Func<int, int> BuildMap(List<Span> spans, int designLength, int actualLength)
        {
            SortedSet<int> edgeSet = new SortedSet<int> { 0, Math.Max(0, designLength) };
            foreach (Span span in spans)
            {
                edgeSet.Add(Math.Max(0, Math.Min(designLength, span.Start)));
                edgeSet.Add(Math.Max(0, Math.Min(designLength, span.End)));
            }
            int[] edges = new int[edgeSet.Count];
            edgeSet.CopyTo(edges);
            int count = edges.Length - 1;
            int extra = actualLength - designLength;
            double[] lengths = new double[Math.Max(0, count)];
            bool[] grows = new bool[Math.Max(0, count)];
            double growing = 0;
            for (int i = 0; i < count; i++)
            {
                foreach (Span span in spans)
                {
                    if (span.Grows && span.Start <= edges[i] && span.End >= edges[i + 1])
                    {
                        grows[i] = true;
                        break;
                    }
                }
                lengths[i] = edges[i + 1] - edges[i];
                if (grows[i])
                {
                    growing += lengths[i];
                }
            }
            double[] mapped = new double[edges.Length];
            for (int i = 0; i < count; i++)
            {
                double length = lengths[i];
                if (extra < 0 && designLength > 0)
                {
                    length = length * actualLength / designLength;
                }
                else if (extra > 0 && grows[i] && growing > 0)
                {
                    length += extra * lengths[i] / growing;
                }
                mapped[i + 1] = mapped[i] + length;
            }
            return value =>
            {
                if (count <= 0)
                {
                    return value;
                }
                if (value >= edges[count])
                {
                    return (int)Math.Round(mapped[count] + (value - edges[count]));
                }
                int k = Array.BinarySearch(edges, value);
                if (k >= 0)
                {
                    return (int)Math.Round(mapped[k]);
                }
                k = ~k - 1;
                if (k < 0)
                {
                    return value;
                }
                double part = (double)(value - edges[k]) / (edges[k + 1] - edges[k]);
                return (int)Math.Round(mapped[k] + part * (mapped[k + 1] - mapped[k]));
            };
        }
    }

    public class LayoutGroupItemCollection : DevExpress.Utils.OwnedItemCollection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup owner;

        internal LayoutGroupItemCollection(LayoutControlGroup owner)
        {
            this.owner = owner;
        }

        public void Add(BaseLayoutItem item)
        {
            Items.Add(item);
            item.Parent = owner;
            LayoutControl control = owner.Owner;
            if (control != null)
            {
                control.RequestLayout();
            }
        }

        public void AddRange(BaseLayoutItem[] range)
        {
            foreach (BaseLayoutItem item in range)
            {
                Add(item);
            }
        }
    }
}
