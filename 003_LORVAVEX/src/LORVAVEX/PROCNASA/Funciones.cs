using System.IO;

namespace LORVAVEX.PROCNASA
{
    /// <summary>
    /// Small helpers of the framework.
    /// </summary>
    public static class Funciones
    {
        /// <summary>
        /// The folder with a directory separator at its end, so that a file name can be appended
        /// to it ("C:\Temp" gives "C:\Temp\"; a folder that already ends with one is returned as it
        /// is; an empty folder stays empty, i.e. the current directory).
        /// </summary>
        public static string mod_path_(string path)
        {
            if (string.IsNullOrEmpty(path) || path.EndsWith("\\") || path.EndsWith("/"))
            {
                return path ?? string.Empty;
            }
            return path + Path.DirectorySeparatorChar;
        }
    }
}
