// Stand-in for DevExpress (DevExpress.Utils): an image collection component (images with key names) and its designer stream.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageCollectionImages images;
        private Size imageSize = new Size(16, 16);

        public ImageCollection()
        {
            images = new ImageCollectionImages(this);
        }

        public ImageCollection(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public ImageCollectionImages Images
        {
            get { return images; }
        }

        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }

        /// <summary>The designer's serialized images; setting it loads them into the collection (null: none).</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(images.ToList(), imageSize); }
            set
            {
                images.Clear();
                if (value != null)
                {
                    foreach (Image image in value.Images)
                    {
                        images.Add(image);
                    }
                }
            }
        }

        /// <summary>Inserts an image under a key name at an index (appended when the index is past the end).</summary>
        public void InsertImage(Image image, string name, Type resourceType, int index)
        {
            images.Insert(index, image, name);
        }

        /// <summary>The image at an index, or null when there is none.</summary>
        public Image GetImage(int index)
        {
            return index >= 0 && index < images.Count ? images[index] : null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ImageCollectionImages : IEnumerable
    {
        private readonly ImageCollection owner;
        private readonly List<Image> images = new List<Image>();
        private readonly List<string> keys = new List<string>();

        internal ImageCollectionImages(ImageCollection owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return images.Count; }
        }

        public Image this[int index]
        {
            get { return images[index]; }
        }

        public void Add(Image image)
        {
            images.Add(image);
            keys.Add(null);
        }

        internal void Insert(int index, Image image, string key)
        {
            if (index < 0 || index > images.Count)
            {
                index = images.Count;
            }
            images.Insert(index, image);
            keys.Insert(index, key);
        }

        public void Clear()
        {
            images.Clear();
            keys.Clear();
        }

        /// <summary>Names the image at an index; an index past the images (their stream is not in the resources) gets a blank placeholder.</summary>
        public void SetKeyName(int index, string name)
        {
            while (images.Count <= index)
            {
                Add(new Bitmap(Math.Max(1, owner.ImageSize.Width), Math.Max(1, owner.ImageSize.Height)));
            }
            keys[index] = name;
        }

        internal List<Image> ToList()
        {
            return new List<Image>(images);
        }

        public IEnumerator GetEnumerator()
        {
            return images.GetEnumerator();
        }
    }

    /// <summary>The serialized form of an image collection, as the designer stores it in the form's resources.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(IList<Image> images, Size imageSize)
        {
            Images = new List<Image>(images ?? new Image[0]);
            ImageSize = imageSize;
        }

        public List<Image> Images { get; private set; }

        public Size ImageSize { get; private set; }
    }
}
