/*
 * Typed SOAP client for a settings service. Its constructor builds Url the same way as
 * ValidacionWebService, from UrlWebServices plus the service file. Each of its ten methods sends
 * an argument-free document/literal wrapped call through Invoke and casts the first returned value
 * to string. No SOAP header is declared, so no credentials travel with these calls. Any parsing of
 * the returned text is left to the caller.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN
{
    /// <summary>
    /// SOAP client of the tax authority's settings service (ConsultaConfiguracionesWS.asmx):
    /// the current layouts of the lists (XML text) and the addresses they are downloaded from.
    /// The address is the UrlWebServices of the general settings (book ConfiguracionLN) followed
    /// by the service file.
    /// </summary>
    [WebServiceBinding(Name = "ConsultaConfiguracionesWSSoap", Namespace = ConsultaConfiguracionesWS.ServiceNamespace)]
    public class ConsultaConfiguracionesWS : SoapHttpClientProtocol
    {
        #region Constants
        public const string ServiceNamespace = "http://tempuri.org/";
        /// <summary>
        /// Appended by relative Uri resolution, so the configured address needs a trailing slash to
        /// keep its last path segment.
        /// </summary>
        public const string ServiceFile = "ConsultaConfiguracionesWS.asmx";
        #endregion

        #region Constructores
        public ConsultaConfiguracionesWS()
        {
            // Each new client reads the general settings again, so clients already built keep
            // their old Url.
            CLS_ConfiguracionLNInfo Info = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
            // A missing settings object or an empty address leaves Url unassigned rather than
            // failing here.
            if (Info != null && !string.IsNullOrEmpty(Info.UrlWebServices))
            {
                this.Url = new Uri(new Uri(Info.UrlWebServices), ServiceFile).ToString();
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Unlike the validation client, these methods have no SoapHeader attribute, so the request
        /// carries no header at all.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "GetStructureVersionFileSatLocal69", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocal69()
        {
            // The name passed to Invoke must match the C# method so the attribute metadata is
            // found. Faults surface as SoapException and network failures as WebException.
            object[] results = this.Invoke("GetStructureVersionFileSatLocal69", new object[0]);
            // Element 0 is the deserialized return value; casting null to string keeps it null, so
            // callers must handle null as well as an empty string.
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetStructureVersionFileSatLocal69B", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocal69B()
        {
            object[] results = this.Invoke("GetStructureVersionFileSatLocal69B", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetStructureLastVersionLayoutRFCDOF69B", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureLastVersionLayoutRFCDOF69B()
        {
            object[] results = this.Invoke("GetStructureLastVersionLayoutRFCDOF69B", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetStructureLastVersionLayoutBlackList69", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureLastVersionLayoutBlackList69()
        {
            object[] results = this.Invoke("GetStructureLastVersionLayoutBlackList69", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetStructureLastVersionLayoutBlackList69B", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureLastVersionLayoutBlackList69B()
        {
            object[] results = this.Invoke("GetStructureLastVersionLayoutBlackList69B", new object[0]);
            return (string)results[0];
        }

        /// <summary>
        /// The DOF and Notifications variants follow the same pattern; only the operation name and
        /// SOAPAction change.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "GetStructureVersionFileSatLocalDOF", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocalDOF()
        {
            object[] results = this.Invoke("GetStructureVersionFileSatLocalDOF", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "GetStructureVersionFileSatLocalNotifications", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string GetStructureVersionFileSatLocalNotifications()
        {
            object[] results = this.Invoke("GetStructureVersionFileSatLocalNotifications", new object[0]);
            return (string)results[0];
        }

        /// <summary>
        /// The three Verificar calls also return only a string; its content comes from the server,
        /// and nothing here interprets it.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "VerificarURLCVS", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string VerificarURLCVS()
        {
            object[] results = this.Invoke("VerificarURLCVS", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "VerificarURLDOF", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string VerificarURLDOF()
        {
            object[] results = this.Invoke("VerificarURLDOF", new object[0]);
            return (string)results[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "VerificarURLNotifications", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string VerificarURLNotifications()
        {
            // Last operation. Like the others, it blocks the calling thread until the response
            // arrives, since only the synchronous Invoke is used.
            object[] results = this.Invoke("VerificarURLNotifications", new object[0]);
            return (string)results[0];
        }

        #endregion
    }
}
