// Stand-in for DevExpress (DevExpress.XtraEditors): a push button (System.Windows.Forms.Button) with DevExpress image options.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        private PaintStyles paintStyle = PaintStyles.Default;

        public SimpleButton()
        {
            ImageOptions = new SimpleButtonImageOptions();
            ImageOptions.Changed += delegate { ApplyImage(); };
        }

        public SimpleButtonImageOptions ImageOptions { get; private set; }

        public IStyleController StyleController { get; set; }

        /// <summary>
        /// This value is only stored, and nothing here sizes the button, whereas DevExpress fits
        /// the button's width to its content in a layout control.
        /// </summary>
        public bool AutoWidthInLayoutControl { get; set; }

        public DefaultBoolean ShowFocusRectangle { get; set; }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRectangle != DefaultBoolean.False && base.ShowFocusCues; }
        }

        /// <summary>Light: a flat button.</summary>
        public PaintStyles PaintStyle
        {
            get { return paintStyle; }
            set
            {
                paintStyle = value;
                FlatStyle = value == PaintStyles.Light ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        private void ApplyImage()
        {
            Image image = ImageOptions.Image;
            // A WinForms ImageList set as ImageList is ignored here, since only an ImageCollection
            // is read, whereas DevExpress takes images from either kind.
            ImageCollection list = ImageOptions.ImageList as ImageCollection;
            if (image == null && list != null)
            {
                image = list.GetImage(ImageOptions.ImageIndex);
            }
            Image = image;
            TextImageRelation = ImageOptions.ImageToTextAlignment.ToRelation();
        }
    }

    public class SimpleButtonImageOptions
    {
        private Image image;
        private object imageList;
        private int imageIndex = -1;
        private ImageAlignToText imageToTextAlignment = ImageAlignToText.LeftCenter;

        internal event EventHandler Changed;

        public Image Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public object ImageList
        {
            get { return imageList; }
            set { imageList = value; OnChanged(); }
        }

        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; OnChanged(); }
        }

        public ImageAlignToText ImageToTextAlignment
        {
            get { return imageToTextAlignment; }
            set { imageToTextAlignment = value; OnChanged(); }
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
