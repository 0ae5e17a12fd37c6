// Stand-in for the MINETRA licence web service client (MinetraLicenseService, a SOAP proxy). The licence
// service cannot be reached from here, and a licence check must stay in force: this client refuses every
// request. GetProject answers "no such project" (null), which its callers treat as a refused project.
using System.ComponentModel;

namespace LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService
{
    /// <summary>
    /// The licence service client. It refuses every project.
    /// </summary>
    public class Service : Component
    {
        /// <summary>
        /// The credentials header sent with each call.
        /// </summary>
        public AuthSoapHd AuthSoapHdValue { get; set; }

        /// <summary>
        /// The licence data of a project, or null when the service does not grant it. This
        /// stand-in grants none.
        /// </summary>
        public CLS_ProjectInfo GetProject(int IdProject)
        {
            return null;
        }
    }
}
