// Stand-in for DevExpress (DevExpress.XtraLayout): the layout control, a panel that places its controls by the items of its Root group.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// This stub only places controls from its items; DevExpress's LayoutControl also lets users
    /// open a customization menu and form at run time to move, hide and restore items, which this
    /// stub lacks.
    /// </summary>
    public class LayoutControl : Panel, ISupportInitialize, IStyleController
    {
        private LayoutControlGroup root;
        private int initCount;
        private bool arranging;

        public LayoutControl()
        {
            OptionsCustomizationForm = new OptionsCustomizationForm();
            Root = new LayoutControlGroup();
            Root.Name = "Root";
            Root.GroupBordersVisible = false;
            Root.TextVisible = false;
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; private set; }

        /// <summary>The top group; its items place the controls.</summary>
        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                if (root != null)
                {
                    root.OwnerControl = null;
                }
                root = value;
                if (root != null)
                {
                    root.OwnerControl = this;
                }
                RequestLayout();
            }
        }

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
            RequestLayout();
        }

        internal void RequestLayout()
        {
            if (initCount == 0 && IsHandleCreated)
            {
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (arranging || initCount > 0 || root == null)
            {
                return;
            }
            arranging = true;
            try
            {
                root.Arrange(this, ClientRectangle);
            }
            finally
            {
                arranging = false;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            PerformLayout();
        }
    }

    public class OptionsCustomizationForm
    {
        /// <summary>Where the designer last put the customization window; kept, there is no customization window here.</summary>
        public Rectangle? DesignTimeCustomizationFormPositionAndSize { get; set; }
    }
}
