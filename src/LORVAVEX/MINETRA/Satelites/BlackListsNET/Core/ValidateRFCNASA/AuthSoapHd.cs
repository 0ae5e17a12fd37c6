/*
 * Credential header attached to the calls of ValidacionWebService; the XmlSerializer writes its
 * public UserName and Password as child elements in the service namespace.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA
{
    /// <summary>
    /// SOAP header with the credentials the validation service checks.
    /// </summary>
    [XmlRoot(Namespace = ValidacionWebService.ServiceNamespace, IsNullable = false)]
    public class AuthSoapHd : SoapHeader
    {
        #region PROPIEDADES
        private string userName;
        private string password;

        public string UserName { get => userName; set => userName = value; }
        public string Password { get => password; set => password = value; }
        #endregion
    }
}
