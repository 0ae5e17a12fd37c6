using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA;

namespace BlackListsNET.WebServiceValidation
{
    /// <summary>
    /// SOAP client of the validation service's log of list updates (ValidationService.asmx). The address
    /// is the UrlWebServices of the general settings (book ConfiguracionLN) followed by the service file,
    /// as for ValidacionWebService; the caller's credentials travel in the AuthSoapHd header.
    /// </summary>
    [WebServiceBinding(Name = "ValidationServiceSoap", Namespace = ValidationServiceClient.ServiceNamespace)]
    public class ValidationServiceClient : SoapHttpClientProtocol
    {
        #region Constants
        public const string ServiceNamespace = "http://tempuri.org/";
        public const string ServiceFile = "ValidationService.asmx";
        #endregion

        #region Constructors
        public ValidationServiceClient()
        {
            CLS_ConfiguracionLNInfo info = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
            if (info != null && !string.IsNullOrEmpty(info.UrlWebServices))
            {
                this.Url = new Uri(new Uri(info.UrlWebServices), ServiceFile).ToString();
            }
        }
        #endregion

        #region Properties
        public AuthSoapHd AuthSoapHdValue { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The log entries (with their UltimaActualizacion) of the list identified by the key.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetFhaBitacoraVerification", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetFhaBitacoraVerification(string key)
        {
            object[] results = this.Invoke("GetFhaBitacoraVerification", new object[] { key });
            return (DataTable)results[0];
        }
        #endregion
    }
}
