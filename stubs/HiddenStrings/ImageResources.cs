// Stand-in for the obfuscator's resource accessor (ImageResources). The real images and strings are not in
// the code: each image is a blank 16x16 placeholder, and the one string member (brt) returns its own name.
using System.Drawing;

public static class ImageResources
{
    #region Methods

    private static Image Blank()
    {
        return new Bitmap(16, 16);
    }

    public static Image bmi() { return Blank(); }
    public static Image bml() { return Blank(); }
    public static Image bmp() { return Blank(); }
    public static Image bmq() { return Blank(); }
    public static Image bmr() { return Blank(); }
    public static Image GetCheckedImage() { return Blank(); }
    public static Image GetUncheckedImage() { return Blank(); }
    public static Image GetFlagOnImage() { return Blank(); }
    public static Image GetFlagOffImage() { return Blank(); }
    public static Image GetSelectedImage() { return Blank(); }

    /// <summary>A hidden string of the resource accessor: returns its own name, nothing decoded.</summary>
    public static string brt() { return nameof(brt); }

    #endregion

    #region Properties

    public static Image ok { get { return Blank(); } }
    public static Image error { get { return Blank(); } }
    public static Image EXCEL32 { get { return Blank(); } }

    #endregion
}
