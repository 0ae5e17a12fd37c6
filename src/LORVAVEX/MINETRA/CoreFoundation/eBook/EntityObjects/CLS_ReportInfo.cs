namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A report of the report catalogue (table Reports): its name, the SQL the report engine runs
    /// and whether the module's installer may rewrite it.
    /// </summary>
    public class CLS_ReportInfo
    {
        #region Enumeraciones
        public enum eReportType
        {
            Desconocido = 0
        }
        #endregion

        #region Propiedades
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public eReportType ReportType { get; set; }
        public string SQLStatement { get; set; }
        /// <summary>
        /// True while the report follows the module's installer. A user who edits the report in
        /// the host clears it, and the installer then leaves the stored report alone. A report not
        /// yet stored starts as true.
        /// </summary>
        public bool ActualizarPorChk { get; set; } = true;
        #endregion
    }
}
