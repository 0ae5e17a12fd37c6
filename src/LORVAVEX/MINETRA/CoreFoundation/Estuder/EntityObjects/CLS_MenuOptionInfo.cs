namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// What a menu option runs: an existing option (OptionId) or a type of a .NET assembly
    /// (AssemblyPath + Parameters), with its icon and documentation.
    /// </summary>
    public class CLS_MenuOptionInfo
    {
        #region Propiedades
        public string OptionType { get; set; }
        public int OptionId { get; set; }
        public string AssemblyPath { get; set; }
        public string Parameters { get; set; }
        public byte[] Icon { get; set; }
        public string UrlDocumentation { get; set; }
        public string Shortcut { get; set; }
        #endregion
    }
}
