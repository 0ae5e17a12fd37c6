// Stand-in for DevExpress (DevExpress.XtraTab): a tab control (System.Windows.Forms.TabControl) whose pages can be hidden (PageVisible) and that raises SelectedPageChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }

        public XtraTabPage Page { get; private set; }
    }

    /// <summary>
    /// DevExpress's XtraTabControl is not a WinForms TabControl, but this stub derives from one.
    /// Only the shown pages are kept in base.TabPages, while the new TabPages property holds every
    /// page, hidden ones included.
    /// </summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private readonly XtraTabPageCollection pages;
        private XtraTabPage lastSelected;
        private bool syncing;
        private int initCount;

        public XtraTabControl()
        {
            pages = new XtraTabPageCollection(this);
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>All pages, shown or hidden.</summary>
        public new XtraTabPageCollection TabPages
        {
            get { return pages; }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set
            {
                if (value != null && value.PageVisible && base.TabPages.Contains(value))
                {
                    SelectedTab = value;
                }
            }
        }

        /// <summary>Between BeginInit and EndInit (the designer's set-up) the page changes raise no event.</summary>
        public void BeginInit()
        {
            initCount++;
            SuspendLayout();
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }
            if (initCount == 0)
            {
                lastSelected = SelectedTabPage;
            }
            ResumeLayout(true);
        }

        /// <summary>Shows the visible pages in the collection's order.</summary>
        internal void SyncPages()
        {
            syncing = true;
            try
            {
                XtraTabPage selected = SelectedTabPage;
                int shown = 0;
                foreach (XtraTabPage page in pages)
                {
                    if (page.PageVisible)
                    {
                        if (shown >= base.TabPages.Count || base.TabPages[shown] != page)
                        {
                            if (base.TabPages.Contains(page))
                            {
                                base.TabPages.Remove(page);
                            }
                            base.TabPages.Insert(shown, page);
                        }
                        shown++;
                    }
                    else if (base.TabPages.Contains(page))
                    {
                        base.TabPages.Remove(page);
                    }
                }
                while (base.TabPages.Count > shown)
                {
                    base.TabPages.RemoveAt(shown);
                }
                if (selected != null && base.TabPages.Contains(selected))
                {
                    SelectedTab = selected;
                }
            }
            finally
            {
                syncing = false;
            }
            RaiseIfChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!syncing)
            {
                RaiseIfChanged();
            }
        }

        private void RaiseIfChanged()
        {
            XtraTabPage current = SelectedTabPage;
            if (current == lastSelected || initCount > 0)
            {
                return;
            }
            XtraTabPage previous = lastSelected;
            lastSelected = current;
            TabPageChangedEventHandler handler = SelectedPageChanged;
            if (handler != null)
            {
                handler(this, new TabPageChangedEventArgs(previous, current));
            }
        }
    }

    public class XtraTabPageCollection : DevExpress.Utils.OwnedItemCollection<XtraTabPage>
    {
        private readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public void AddRange(XtraTabPage[] range)
        {
            foreach (XtraTabPage page in range)
            {
                Items.Add(page);
                page.TabControl = owner;
            }
            owner.SyncPages();
        }
    }
}
