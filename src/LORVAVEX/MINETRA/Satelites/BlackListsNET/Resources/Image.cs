using System;
using System.Drawing;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Resources
{
    /// <summary>
    /// Stand-in for the satellite's image resources, which are not in the code: each image is a
    /// blank placeholder, like ImageResources.
    /// </summary>
    public static class Image
    {
        #region Imagenes
        /// <summary>
        /// Menu icon of the invoices-by-payments option.
        /// </summary>
        public static System.Drawing.Image Pigy
        {
            get { return new Bitmap(24, 24); }
        }
        #endregion
    }
}
