// Stand-in for DevExpress (DevExpress.XtraLayout): the base of layout items (a rectangle of the layout, in design units) and the size constraint kinds.
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        SupportHorzAlignment,
        Custom
    }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        private Point location;
        private Size size;
        private string text;
        private bool textVisible = true;
        private Size textSize;
        private LayoutVisibility visibility = LayoutVisibility.Always;

        protected BaseLayoutItem()
        {
            AppearanceItemCaption = new AppearanceObject();
            AppearanceItemCaption.Changed += delegate { RequestLayout(); };
        }

        public string Name { get; set; }

        public string CustomizationFormText { get; set; }

        public bool AllowHotTrack { get; set; }

        /// <summary>The group that holds the item.</summary>
        internal LayoutControlGroup Parent { get; set; }

        public AppearanceObject AppearanceItemCaption { get; private set; }

        public Point Location
        {
            get { return location; }
            set { location = value; RequestLayout(); }
        }

        public Size Size
        {
            get { return size; }
            set { size = value; RequestLayout(); }
        }

        public string Text
        {
            get { return text; }
            set { text = value; RequestLayout(); }
        }

        public bool TextVisible
        {
            get { return textVisible; }
            set { textVisible = value; RequestLayout(); }
        }

        public Size TextSize
        {
            get { return textSize; }
            set { textSize = value; RequestLayout(); }
        }

        public Size MinSize { get; set; }

        public Size MaxSize { get; set; }

        public SizeConstraintsType SizeConstraintsType { get; set; }

        public virtual LayoutVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; RequestLayout(); }
        }

        /// <summary>True when the item takes part in the layout at run time.</summary>
        internal bool IsVisible
        {
            get
            {
                bool shown = visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;
                return shown && (Parent == null || Parent.IsVisible);
            }
        }

        /// <summary>The layout control that shows the item.</summary>
        internal LayoutControl Owner
        {
            get
            {
                BaseLayoutItem item = this;
                while (item.Parent != null)
                {
                    item = item.Parent;
                }
                LayoutControlGroup root = item as LayoutControlGroup;
                return root == null ? null : root.OwnerControl;
            }
        }

        protected void RequestLayout()
        {
            LayoutControl owner = Owner;
            if (owner != null)
            {
                owner.RequestLayout();
            }
        }

        /// <summary>True when the item takes extra width (not held to a fixed maximum).</summary>
        internal virtual bool GrowsHorizontally
        {
            get { return !(SizeConstraintsType == SizeConstraintsType.Custom && MaxSize.Width > 0 && MaxSize.Width <= size.Width); }
        }

        /// <summary>True when the item takes extra height.</summary>
        internal virtual bool GrowsVertically
        {
            get { return false; }
        }

        /// <summary>Places what the item shows inside its bounds (client coordinates of the layout control).</summary>
        internal abstract void Arrange(LayoutControl owner, Rectangle bounds);

        /// <summary>Hides what the item shows (the item or its group is hidden).</summary>
        internal abstract void Hide(LayoutControl owner);

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
            RequestLayout();
        }
    }
}
