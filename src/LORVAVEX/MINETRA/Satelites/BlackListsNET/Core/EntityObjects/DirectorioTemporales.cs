namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Folders of the temporary files of the concentrated mail: DirName under the assembly folder, and
    /// Reportes under it.
    /// </summary>
    public static class DirectorioTemporales
    {
        #region Textos
        public const string DirName = "Temp";
        public const string Reportes = "\\Reportes\\";
        #endregion
    }
}
