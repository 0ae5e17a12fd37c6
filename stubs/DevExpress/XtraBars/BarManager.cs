// Stand-in for DevExpress (DevExpress.XtraBars): the bar manager component that owns bar items.
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize, IDXMenuManager
    {
        public BarManager()
        {
            Items = new BarItems(item =>
            {
                item.Manager = this;
                if (Ribbon != null && item.Ribbon == null)
                {
                    item.Ribbon = Ribbon;
                }
            });
        }

        public BarManager(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        internal BarManager(RibbonControl ribbon) : this()
        {
            Ribbon = ribbon;
        }

        public BarItems Items { get; private set; }

        /// <summary>
        /// Indexes resolve only through a ribbon, so without one these images never show;
        /// DevExpress uses them for ImageIndex.
        /// </summary>
        public ImageCollection Images { get; set; }

        public ImageCollection LargeImages { get; set; }

        internal RibbonControl Ribbon { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
