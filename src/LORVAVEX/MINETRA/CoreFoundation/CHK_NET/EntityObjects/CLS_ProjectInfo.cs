namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// A project (company configuration) of the host: its licence data and the server, database
    /// and credentials of its eBook (System), Estuder and Password databases. One row of the
    /// Projects table.
    /// </summary>
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public int IdSerial { get; set; }
        public string ConfigurationName { get; set; }
        public string LicenseObjectId { get; set; }
        public string LicenseSerial { get; set; }
        public string EbookServer { get; set; }
        public string EbookDatabase { get; set; }
        public string EbookUser { get; set; }
        public string EbookPassword { get; set; }
        public string EstuderServer { get; set; }
        public string EstuderDatabase { get; set; }
        public string EstuderUser { get; set; }
        public string EstuderPassword { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordDatabase { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
    }
}
