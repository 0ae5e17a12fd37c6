using System.IO;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Files on disk.
    /// </summary>
    public static class CLS_FileAccess
    {
        #region Metodos
        /// <summary>
        /// Writes the bytes to the file at that path, replacing it; creates its folder when
        /// missing.
        /// </summary>
        public static void WriteFile(string Path, byte[] Data)
        {
            string folder = System.IO.Path.GetDirectoryName(Path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllBytes(Path, Data);
        }
        #endregion
    }
}
