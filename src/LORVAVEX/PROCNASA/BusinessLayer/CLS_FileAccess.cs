using System.IO;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Reading and writing whole files.
    /// </summary>
    public static class CLS_FileAccess
    {
        /// <summary>
        /// Writes the bytes to the file, creating its folder when missing and replacing a file that
        /// exists.
        /// </summary>
        public static void WriteFile(string path, byte[] data)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(path, data ?? new byte[0]);
        }
    }
}
