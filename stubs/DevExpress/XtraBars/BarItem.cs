// Stand-in for DevExpress (DevExpress.XtraBars): the bar item base and its links, each link shown as a ToolStrip item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public abstract class BarItem : Component
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility = BarItemVisibility.Always;
        private RibbonItemStyles ribbonStyle = RibbonItemStyles.All;

        protected BarItem()
        {
            ImageOptions = new BarItemImageOptions();
            ImageOptions.Changed += delegate { UpdateLinks(); };
        }

        protected BarItem(BarManager manager, string caption) : this()
        {
            this.caption = caption ?? string.Empty;
            if (manager != null)
            {
                manager.Items.Add(this);
            }
        }

        public event ItemClickEventHandler ItemClick;

        public int Id { get; set; }

        public string Name { get; set; }

        internal BarManager Manager { get; set; }

        /// <summary>The ribbon the item belongs to (its indexed images come from the ribbon's collections).</summary>
        internal RibbonControl Ribbon { get; set; }

        public BarItemImageOptions ImageOptions { get; private set; }

        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; UpdateLinks(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; UpdateLinks(); }
        }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; UpdateLinks(); }
        }

        public RibbonItemStyles RibbonStyle
        {
            get { return ribbonStyle; }
            set { ribbonStyle = value; UpdateLinks(); }
        }

        /// <summary>The places where the item is shown.</summary>
        internal IList<BarItemLink> Links
        {
            get { return links.AsReadOnly(); }
        }

        /// <summary>Raises ItemClick as a click by the user does.</summary>
        public void PerformClick()
        {
            OnClick(null);
        }

        protected internal virtual void OnClick(BarItemLink link)
        {
            if (!enabled)
            {
                return;
            }
            ItemClickEventHandler handler = ItemClick;
            if (handler != null)
            {
                handler(this, new ItemClickEventArgs(this, link));
            }
        }

        internal void AddLink(BarItemLink link)
        {
            links.Add(link);
        }

        internal void RemoveLink(BarItemLink link)
        {
            links.Remove(link);
        }

        protected void UpdateLinks()
        {
            foreach (BarItemLink link in links.ToArray())
            {
                link.Update();
            }
        }

        /// <summary>True when the item shows at run time.</summary>
        internal bool IsVisibleAtRuntime
        {
            get { return visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime; }
        }

        /// <summary>True when the item is drawn large (image above caption).</summary>
        internal bool IsLarge
        {
            get { return (ribbonStyle & RibbonItemStyles.Large) != 0; }
        }

        /// <summary>The image to show for a link: large or small, direct or from the ribbon's collections.</summary>
        internal Image ResolveImage(RibbonControl ribbon, bool inMenu)
        {
            ribbon = ribbon ?? Ribbon;
            if (IsLarge && !inMenu)
            {
                if (ImageOptions.LargeImage != null)
                {
                    return ImageOptions.LargeImage;
                }
                if (ImageOptions.LargeImageIndex >= 0 && ribbon != null && ribbon.LargeImages != null)
                {
                    Image image = ribbon.LargeImages.GetImage(ImageOptions.LargeImageIndex);
                    if (image != null)
                    {
                        return image;
                    }
                }
            }
            if (ImageOptions.Image != null)
            {
                return ImageOptions.Image;
            }
            if (ImageOptions.ImageIndex >= 0 && ribbon != null && ribbon.Images != null)
            {
                return ribbon.Images.GetImage(ImageOptions.ImageIndex);
            }
            return inMenu ? null : ImageOptions.LargeImage;
        }

        /// <summary>Creates the ToolStrip item that shows a link of this item.</summary>
        protected internal abstract ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu);

        /// <summary>Copies the item's state onto the ToolStrip item of a link.</summary>
        protected internal virtual void ApplyTo(ToolStripItem toolItem, BarItemLink link)
        {
            toolItem.Text = caption;
            toolItem.Name = Name;
            toolItem.Enabled = enabled;
            toolItem.Visible = IsVisibleAtRuntime;
            toolItem.ToolTipText = caption;
            Image image = ResolveImage(link.Ribbon, link.InMenu);
            toolItem.Image = image;
            toolItem.DisplayStyle = image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
            if (!link.InMenu && IsLarge)
            {
                toolItem.TextImageRelation = TextImageRelation.ImageAboveText;
                toolItem.ImageScaling = ToolStripItemImageScaling.None;
            }
            else
            {
                toolItem.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    /// <summary>One place where a bar item is shown (a ribbon page group, a sub menu, the ribbon's header).</summary>
    public class BarItemLink
    {
        private ToolStripItem toolItem;

        internal BarItemLink(BarItem item, BarItemLinkCollection owner)
        {
            Item = item;
            Owner = owner;
        }

        public BarItem Item { get; private set; }

        internal BarItemLinkCollection Owner { get; private set; }

        internal RibbonControl Ribbon
        {
            get { return Owner == null ? Item.Ribbon : (Owner.Ribbon ?? Item.Ribbon); }
        }

        internal bool InMenu { get; private set; }

        /// <summary>The ToolStrip item that shows the link now (null until its container is shown).</summary>
        internal ToolStripItem ToolStripItem
        {
            get { return toolItem; }
        }

        /// <summary>Makes (again) the ToolStrip item of the link.</summary>
        internal ToolStripItem CreateToolStripItem(bool inMenu)
        {
            InMenu = inMenu;
            toolItem = Item.CreateToolStripItem(this, inMenu);
            toolItem.Click += delegate { Item.OnClick(this); };
            Item.ApplyTo(toolItem, this);
            return toolItem;
        }

        internal void Update()
        {
            if (toolItem != null)
            {
                Item.ApplyTo(toolItem, this);
            }
        }
    }

    /// <summary>The links of a container (ribbon page group, sub menu).</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();

        internal BarItemLinkCollection()
        {
        }

        /// <summary>Raised when links are added or removed, so the container shows them.</summary>
        internal event EventHandler Changed;

        internal Func<RibbonControl> RibbonProvider { get; set; }

        internal RibbonControl Ribbon
        {
            get { return RibbonProvider == null ? null : RibbonProvider(); }
        }

        public int Count
        {
            get { return links.Count; }
        }

        public BarItemLink this[int index]
        {
            get { return links[index]; }
        }

        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = new BarItemLink(item, this);
            links.Add(link);
            item.AddLink(link);
            OnChanged();
            return link;
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public IEnumerator<BarItemLink> GetEnumerator()
        {
            return links.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return links.GetEnumerator();
        }
    }

    /// <summary>The items of a bar manager or ribbon.</summary>
    public class BarItems : IEnumerable<BarItem>
    {
        private readonly List<BarItem> items = new List<BarItem>();
        private readonly Action<BarItem> onAdd;

        internal BarItems(Action<BarItem> onAdd)
        {
            this.onAdd = onAdd;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public BarItem this[int index]
        {
            get { return items[index]; }
        }

        public void Add(BarItem item)
        {
            if (item != null && !items.Contains(item))
            {
                items.Add(item);
                onAdd(item);
            }
        }

        public void AddRange(BarItem[] range)
        {
            foreach (BarItem item in range)
            {
                Add(item);
            }
        }

        public IEnumerator<BarItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
