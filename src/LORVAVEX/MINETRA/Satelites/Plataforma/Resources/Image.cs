using System.Drawing;

namespace LORVAVEX.MINETRA.Satelites.Plataforma.Resources
{
    /// <summary>
    /// Stand-in for the platform's image resources: the pictures themselves are not in the code,
    /// so each is a blank (transparent) bitmap of the size its name gives (24, 20 or 16 pixels;
    /// the background 800 x 600), made once.
    /// </summary>
    public static class Image
    {
        #region Campos
        private static System.Drawing.Image _Backgorund, _CircleX24, _MinetraBITIcon, _DropActive24, _Download24, _Copy24, _Icons_USBPendrive, _pay20, _Salary24, _Add24, _People16;
        #endregion

        #region Propiedades
        public static System.Drawing.Image BackgorundMinetra => _Backgorund ?? (_Backgorund = new Bitmap(800, 600));
        public static System.Drawing.Image CircleX24 => _CircleX24 ?? (_CircleX24 = new Bitmap(24, 24));
        public static System.Drawing.Image MinetraBITIcon => _MinetraBITIcon ?? (_MinetraBITIcon = new Bitmap(24, 24));
        public static System.Drawing.Image DropActive24 => _DropActive24 ?? (_DropActive24 = new Bitmap(24, 24));
        public static System.Drawing.Image Download24 => _Download24 ?? (_Download24 = new Bitmap(24, 24));
        public static System.Drawing.Image Copy24 => _Copy24 ?? (_Copy24 = new Bitmap(24, 24));
        public static System.Drawing.Image Icons_USBPendrive => _Icons_USBPendrive ?? (_Icons_USBPendrive = new Bitmap(24, 24));
        public static System.Drawing.Image pay20 => _pay20 ?? (_pay20 = new Bitmap(20, 20));
        public static System.Drawing.Image Salary24 => _Salary24 ?? (_Salary24 = new Bitmap(24, 24));
        public static System.Drawing.Image Add24 => _Add24 ?? (_Add24 = new Bitmap(24, 24));
        public static System.Drawing.Image People16 => _People16 ?? (_People16 = new Bitmap(16, 16));
        #endregion
    }
}
