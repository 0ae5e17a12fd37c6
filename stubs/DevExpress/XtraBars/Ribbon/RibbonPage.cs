// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon): ribbon pages (tabs) and page groups (captioned item strips), with their collections.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component
    {
        private string text = string.Empty;
        private bool visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; OnChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnChanged(); }
        }

        public RibbonPageGroupCollection Groups { get; private set; }

        internal RibbonControl Ribbon { get; set; }

        internal void OnChanged()
        {
            if (Ribbon != null)
            {
                Ribbon.RequestRebuild();
            }
        }
    }

    public class RibbonPageGroup : Component
    {
        private string text = string.Empty;
        private bool visible = true;

        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection();
            ItemLinks.RibbonProvider = () => Page == null ? null : Page.Ribbon;
            ItemLinks.Changed += delegate { OnChanged(); };
        }

        public string Name { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? string.Empty; OnChanged(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; OnChanged(); }
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        internal RibbonPage Page { get; set; }

        private void OnChanged()
        {
            if (Page != null)
            {
                Page.OnChanged();
            }
        }
    }

    public class RibbonPageCollection : DevExpress.Utils.OwnedItemCollection<RibbonPage>
    {
        private readonly RibbonControl owner;

        internal RibbonPageCollection(RibbonControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(RibbonPage[] range)
        {
            foreach (RibbonPage page in range)
            {
                Items.Add(page);
                page.Ribbon = owner;
            }
            owner.RequestRebuild();
        }
    }

    public class RibbonPageGroupCollection : DevExpress.Utils.OwnedItemCollection<RibbonPageGroup>
    {
        private readonly RibbonPage owner;

        internal RibbonPageGroupCollection(RibbonPage owner)
        {
            this.owner = owner;
        }

        public void AddRange(RibbonPageGroup[] range)
        {
            foreach (RibbonPageGroup group in range)
            {
                Items.Add(group);
                group.Page = owner;
            }
            owner.OnChanged();
        }
    }
}
