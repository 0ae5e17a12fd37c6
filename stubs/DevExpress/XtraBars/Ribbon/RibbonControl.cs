// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon): the ribbon, shown as a ToolStrip of page tabs over a row of captioned ToolStrips (the selected page's groups).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : Control, ISupportInitialize, IDXMenuManager
    {
        private readonly ToolStrip header;
        private readonly FlowLayoutPanel body;
        private readonly BarItemLinkCollection headerLinks = new BarItemLinkCollection();
        private readonly BarItemLink expandLink;
        private readonly BarItemLink searchLink;
        private RibbonPage selectedPage;
        private int initCount;
        private bool rebuildPending;
        private bool minimized;
        private int expandedHeight;

        public RibbonControl()
        {
            Manager = new BarManager(this);
            Items = Manager.Items;
            Pages = new RibbonPageCollection(this);
            Toolbar = new RibbonQuickAccessToolbar();
            ApplicationButtonImageOptions = new BarItemImageOptions();
            SearchEditItem = new RibbonSearchEditItem();
            ExpandCollapseItem = new RibbonExpandCollapseItem();
            Items.Add(SearchEditItem);
            Items.Add(ExpandCollapseItem);

            header = new ToolStrip();
            header.GripStyle = ToolStripGripStyle.Hidden;
            header.Dock = DockStyle.Top;
            body = new FlowLayoutPanel();
            body.Dock = DockStyle.Fill;
            body.WrapContents = false;
            body.AutoScroll = true;
            body.Padding = new Padding(0);
            body.BackColor = SystemColors.ControlLightLight;
            headerLinks.RibbonProvider = () => this;
            expandLink = headerLinks.Add(ExpandCollapseItem);
            expandLink.CreateToolStripItem(false).Alignment = ToolStripItemAlignment.Right;
            searchLink = headerLinks.Add(SearchEditItem);
            searchLink.CreateToolStripItem(false);
            Controls.Add(body);
            Controls.Add(header);
            Dock = DockStyle.Top;
            Size = new Size(300, 141);
            expandedHeight = Height;
            Rebuild();
        }

        #region Properties

        public RibbonPageCollection Pages { get; private set; }

        public BarItems Items { get; private set; }

        public BarManager Manager { get; private set; }

        /// <summary>
        /// This stub's quick access toolbar has no item links and is never drawn, unlike the
        /// DevExpress ribbon, which shows it with its items.
        /// </summary>
        public RibbonQuickAccessToolbar Toolbar { get; private set; }

        /// <summary>
        /// These images are kept, but nothing draws them because the stub has no application
        /// button; the DevExpress ribbon shows them on its application button.
        /// </summary>
        public BarItemImageOptions ApplicationButtonImageOptions { get; private set; }

        public RibbonSearchEditItem SearchEditItem { get; private set; }

        public RibbonExpandCollapseItem ExpandCollapseItem { get; private set; }

        public int MaxItemId { get; set; }

        /// <summary>Small images of the items (ImageIndex).</summary>
        public ImageCollection Images
        {
            get { return Manager.Images; }
            set { Manager.Images = value; RequestRebuild(); }
        }

        /// <summary>Large images of the items (LargeImageIndex).</summary>
        public ImageCollection LargeImages
        {
            get { return Manager.LargeImages; }
            set { Manager.LargeImages = value; RequestRebuild(); }
        }

        /// <summary>The page whose groups show.</summary>
        internal RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                if (selectedPage != value)
                {
                    selectedPage = value;
                    ShowSelectedPage();
                }
            }
        }

        /// <summary>True while only the page tabs show.</summary>
        internal bool Minimized
        {
            get { return minimized; }
            set
            {
                if (minimized == value)
                {
                    return;
                }
                if (value)
                {
                    expandedHeight = Height;
                }
                minimized = value;
                body.Visible = !value;
                Height = value ? header.Height : expandedHeight;
            }
        }

        #endregion

        #region Methods

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }
            if (initCount == 0 && rebuildPending)
            {
                Rebuild();
            }
        }

        internal void RequestRebuild()
        {
            if (initCount > 0)
            {
                rebuildPending = true;
            }
            else
            {
                Rebuild();
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, height, specified);
            if (!minimized && header != null)
            {
                expandedHeight = Height;
            }
        }

        /// <summary>Shows the pages as tabs and the selected page's groups.</summary>
        private void Rebuild()
        {
            rebuildPending = false;
            header.SuspendLayout();
            header.Items.Clear();
            foreach (RibbonPage page in Pages)
            {
                if (!page.Visible)
                {
                    continue;
                }
                RibbonPage current = page;
                ToolStripButton tab = new ToolStripButton(page.Text);
                tab.Name = page.Name;
                tab.Tag = page;
                tab.Click += delegate { SelectedPage = current; };
                header.Items.Add(tab);
            }
            header.Items.Add(expandLink.ToolStripItem);
            header.Items.Add(searchLink.ToolStripItem);
            header.ResumeLayout();
            if (selectedPage == null || selectedPage.Ribbon != this || !selectedPage.Visible)
            {
                selectedPage = null;
                foreach (RibbonPage page in Pages)
                {
                    if (page.Visible)
                    {
                        selectedPage = page;
                        break;
                    }
                }
            }
            ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            foreach (ToolStripItem tab in header.Items)
            {
                ToolStripButton button = tab as ToolStripButton;
                if (button != null && button.Tag is RibbonPage)
                {
                    button.Checked = button.Tag == selectedPage;
                }
            }
            body.SuspendLayout();
            while (body.Controls.Count > 0)
            {
                Control old = body.Controls[0];
                body.Controls.RemoveAt(0);
                old.Dispose();
            }
            if (selectedPage != null)
            {
                foreach (RibbonPageGroup group in selectedPage.Groups)
                {
                    if (group.Visible)
                    {
                        body.Controls.Add(CreateGroupPanel(group));
                    }
                }
            }
            body.ResumeLayout();
        }

        /// <summary>A group: its items on a ToolStrip, its caption under them.</summary>
        private Control CreateGroupPanel(RibbonPageGroup group)
        {
            Panel panel = new Panel();
            panel.Name = group.Name;
            panel.BorderStyle = BorderStyle.FixedSingle;
            panel.Margin = new Padding(2);
            ToolStrip strip = new ToolStrip();
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Dock = DockStyle.None;
            strip.CanOverflow = false;
            strip.BackColor = SystemColors.ControlLightLight;
            strip.RenderMode = ToolStripRenderMode.System;
            strip.Location = new Point(0, 0);
            foreach (BarItemLink link in group.ItemLinks)
            {
                strip.Items.Add(link.CreateToolStripItem(false));
            }
            Label caption = new Label();
            caption.Text = group.Text;
            caption.AutoSize = false;
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.ForeColor = SystemColors.GrayText;
            panel.Controls.Add(strip);
            panel.Controls.Add(caption);
            bool fitting = false;
            LayoutEventHandler fit = delegate
            {
                if (fitting)
                {
                    return;
                }
                fitting = true;
                int captionWidth = TextRenderer.MeasureText(group.Text ?? string.Empty, caption.Font).Width + 8;
                int width = Math.Max(strip.PreferredSize.Width, captionWidth);
                // The groups fill the body's height, leaving room for the caption, the margins and a horizontal scroll bar.
                int captionHeight = caption.Font.Height + 4;
                int room = body.ClientSize.Height - panel.Margin.Vertical - 2 - captionHeight - SystemInformation.HorizontalScrollBarHeight;
                int stripHeight = Math.Max(strip.PreferredSize.Height, room);
                strip.Size = new Size(width, stripHeight);
                caption.SetBounds(0, stripHeight, width, captionHeight);
                panel.Size = new Size(width + 2, stripHeight + caption.Height + 2);
                fitting = false;
            };
            strip.AutoSize = false;
            strip.Layout += fit;
            fit(strip, null);
            return panel;
        }

        #endregion
    }
}
