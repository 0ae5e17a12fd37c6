// Stand-in for the MINETRA licence web service client: the project data it returns (see Service.cs).
namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class CLS_ProjectInfo
    {
        public int Id { get; set; }
        public string ConfigurationName { get; set; }
        public string LicenseObjectId { get; set; }
        public string EbookServer { get; set; }
        public string EbookDatabase { get; set; }
        public string EbookUser { get; set; }
        public string EbookPassword { get; set; }
        public string EstuderServer { get; set; }
        public string EstuderDatabsase { get; set; }
        public string EstuderUser { get; set; }
        public string EstuderPassword { get; set; }
        public string PasswordServer { get; set; }
        public string PasswordDatabase { get; set; }
        public string PasswordUser { get; set; }
        public string PasswordPassword { get; set; }
    }
}
