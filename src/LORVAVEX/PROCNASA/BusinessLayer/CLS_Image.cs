using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    public static class CLS_Image
    {
        /// <summary>
        /// The image encoded in that format; null for no image.
        /// </summary>
        public static byte[] ConvertImageToByteArray(Image Image, ImageFormat Format)
        {
            if (Image == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                Image.Save(ms, Format);
                return ms.ToArray();
            }
        }
    }
}
