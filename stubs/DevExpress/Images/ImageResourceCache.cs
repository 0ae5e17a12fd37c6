// Stand-in for DevExpress (DevExpress.Images): the icon library is not served, so each named icon is a blank placeholder of its size.
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace DevExpress.Images
{
    public class ImageResourceCache
    {
        private static readonly ImageResourceCache defaultCache = new ImageResourceCache();
        private readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        public static ImageResourceCache Default
        {
            get { return defaultCache; }
        }

        /// <summary>The image of a library path such as "images/find/find_16x16.png" (blank, sized from its name).</summary>
        public Image GetImage(string uri)
        {
            string key = uri ?? string.Empty;
            lock (images)
            {
                Image image;
                if (!images.TryGetValue(key, out image))
                {
                    int width = 16, height = 16;
                    Match m = Regex.Match(key, @"_(\d+)x(\d+)\.");
                    if (m.Success)
                    {
                        width = int.Parse(m.Groups[1].Value);
                        height = int.Parse(m.Groups[2].Value);
                    }
                    image = new Bitmap(width, height);
                    images[key] = image;
                }
                return image;
            }
        }
    }
}
