// Stand-in for the MINETRA licence web service client: the SOAP credentials header (see Service.cs).
namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    public class AuthSoapHd
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
