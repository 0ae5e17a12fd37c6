// Stand-in for DevExpress (DevExpress.XtraBars): the images of a bar item (direct images or indexes into the ribbon's image collections).
using System;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public class BarItemImageOptions
    {
        private Image image, largeImage;
        private int imageIndex = -1, largeImageIndex = -1;
        private DefaultBoolean allowGlyphSkinning = DefaultBoolean.Default;

        internal event EventHandler Changed;

        public Image Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public Image LargeImage
        {
            get { return largeImage; }
            set { largeImage = value; OnChanged(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; OnChanged(); }
        }

        public int LargeImageIndex
        {
            get { return largeImageIndex; }
            set { largeImageIndex = value; OnChanged(); }
        }

        /// <summary>Whether the skin tints the glyph; there are no skins here, the value is kept.</summary>
        public DefaultBoolean AllowGlyphSkinning
        {
            get { return allowGlyphSkinning; }
            set { allowGlyphSkinning = value; OnChanged(); }
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
