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

    public class RibbonPageCollection : IEnumerable<RibbonPage>
    {
        private readonly RibbonControl owner;
        private readonly List<RibbonPage> pages = new List<RibbonPage>();

        internal RibbonPageCollection(RibbonControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public RibbonPage this[int index]
        {
            get { return pages[index]; }
        }

        public void AddRange(RibbonPage[] range)
        {
            foreach (RibbonPage page in range)
            {
                pages.Add(page);
                page.Ribbon = owner;
            }
            owner.RequestRebuild();
        }

        public IEnumerator<RibbonPage> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return pages.GetEnumerator();
        }
    }

    public class RibbonPageGroupCollection : IEnumerable<RibbonPageGroup>
    {
        private readonly RibbonPage owner;
        private readonly List<RibbonPageGroup> groups = new List<RibbonPageGroup>();

        internal RibbonPageGroupCollection(RibbonPage owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return groups.Count; }
        }

        public RibbonPageGroup this[int index]
        {
            get { return groups[index]; }
        }

        public void AddRange(RibbonPageGroup[] range)
        {
            foreach (RibbonPageGroup group in range)
            {
                groups.Add(group);
                group.Page = owner;
            }
            owner.OnChanged();
        }

        public IEnumerator<RibbonPageGroup> GetEnumerator()
        {
            return groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }
}
