/*
 * Typed SOAP client for a list validation service. The constructor points Url at the service file
 * under the configured web-services address. Each method sends one document/literal wrapped call
 * through Invoke and casts the first returned value to DataTable. Every call carries the
 * AuthSoapHdValue header, so the caller sets that property first; while it is null no header is
 * written. Eight methods take no arguments and six send an XmlNode in the request.
 */
using System;
using System.Data;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateRFCNASA
{
    /// <summary>
    /// SOAP client of the tax authority's list validation service (ValidacionWebService.asmx).
    /// The address is the UrlWebServices of the general settings (book ConfiguracionLN) followed
    /// by the service file; the caller's credentials travel in the AuthSoapHd header.
    /// </summary>
    [WebServiceBinding(Name = "ValidacionWebServiceSoap", Namespace = ValidacionWebService.ServiceNamespace)]
    public class ValidacionWebService : SoapHttpClientProtocol
    {
        #region Constants
        public const string ServiceNamespace = "http://tempuri.org/";
        /// <summary>
        /// Resolved relative to UrlWebServices in the constructor, so a base address without a
        /// trailing slash loses its last path segment.
        /// </summary>
        public const string ServiceFile = "ValidacionWebService.asmx";
        #endregion

        #region Variables
        /// <summary>
        /// Backing field of the AuthSoapHdValue property, which the framework reads through the
        /// name given in each SoapHeader attribute.
        /// </summary>
        private AuthSoapHd authSoapHdValue;
        #endregion

        #region Constructores
        public ValidacionWebService()
        {
            // The settings are read on each construction, so a changed UrlWebServices reaches only
            // clients created afterwards; an existing instance keeps its Url.
            CLS_ConfiguracionLNInfo Info = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
            // With no settings object or an empty address, Url is not assigned here and calls go
            // to whatever Url the instance already holds.
            if (Info != null && !string.IsNullOrEmpty(Info.UrlWebServices))
            {
                this.Url = new Uri(new Uri(Info.UrlWebServices), ServiceFile).ToString();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Keep this exact name, because every SoapHeader attribute below refers to it by string.
        /// The header's direction is the default (In), so it is sent and not read back from the
        /// response.
        /// </summary>
        public AuthSoapHd AuthSoapHdValue
        {
            get { return authSoapHdValue; }
            set { authSoapHdValue = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Pattern shared by all calls: the attribute gives the SOAPAction and wraps the request in
        /// an element named after the method, in the service namespace, with any parameters as
        /// child elements.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetDownloadSummaryHeader", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetDownloadSummaryHeader()
        {
            // Invoke finds the attribute metadata by this method name, so the string must match
            // the C# method name. It blocks until the response arrives and throws SoapException on
            // a SOAP fault or WebException on a transport error.
            object[] results = this.Invoke("GetDownloadSummaryHeader", new object[0]);
            // Element 0 is the return value, deserialized to the declared type; the cast yields
            // the returned DataTable, or null if none came back.
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetDownloadSummaryHeaderNOT", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetDownloadSummaryHeaderNOT()
        {
            object[] results = this.Invoke("GetDownloadSummaryHeaderNOT", new object[0]);
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetSummaryDownload", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetSummaryDownload()
        {
            object[] results = this.Invoke("GetSummaryDownload", new object[0]);
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetDownloadSummaryHeaderDOF", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetDownloadSummaryHeaderDOF()
        {
            object[] results = this.Invoke("GetDownloadSummaryHeaderDOF", new object[0]);
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetDOFDownloadHistory", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetDOFDownloadHistory()
        {
            object[] results = this.Invoke("GetDOFDownloadHistory", new object[0]);
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetNOTDownloadHistory", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetNOTDownloadHistory()
        {
            object[] results = this.Invoke("GetNOTDownloadHistory", new object[0]);
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetSummaryDetDownloadDOF", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetSummaryDetDownloadDOF()
        {
            object[] results = this.Invoke("GetSummaryDetDownloadDOF", new object[0]);
            return (DataTable)results[0];
        }

        /// <summary>
        /// Same no-argument pattern as GetDownloadSummaryHeader; only the operation name and
        /// SOAPAction differ.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetSummaryDetDownloadNOT", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetSummaryDetDownloadNOT()
        {
            object[] results = this.Invoke("GetSummaryDetDownloadNOT", new object[0]);
            return (DataTable)results[0];
        }

        /// <summary>
        /// First of the XmlNode calls: in the wrapped style the node is written inside an element
        /// named Xml, after the parameter, so renaming the parameter changes the message.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "ValidateListArticle69BDOF", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable ValidateListArticle69BDOF(XmlNode Xml)
        {
            // The node is the only argument and is sent without any check here.
            object[] results = this.Invoke("ValidateListArticle69BDOF", new object[] { Xml });
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "ValidateListArticle69BNOT", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable ValidateListArticle69BNOT(XmlNode Xml)
        {
            object[] results = this.Invoke("ValidateListArticle69BNOT", new object[] { Xml });
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "ValidateListArticle69B_V2", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable ValidateListArticle69B_V2(XmlNode Xml)
        {
            object[] results = this.Invoke("ValidateListArticle69B_V2", new object[] { Xml });
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "ValidateListArticle69_V2", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable ValidateListArticle69_V2(XmlNode Xml)
        {
            object[] results = this.Invoke("ValidateListArticle69_V2", new object[] { Xml });
            return (DataTable)results[0];
        }

        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetHistoryRFCs69", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetHistoryRFCs69(XmlNode Xml)
        {
            object[] results = this.Invoke("GetHistoryRFCs69", new object[] { Xml });
            return (DataTable)results[0];
        }

        /// <summary>
        /// Last of the XmlNode calls; like the others it returns the first result cast to
        /// DataTable.
        /// </summary>
        [SoapHeader("AuthSoapHdValue")]
        [SoapDocumentMethod(ServiceNamespace + "GetHistoryRFCs69B", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable GetHistoryRFCs69B(XmlNode Xml)
        {
            object[] results = this.Invoke("GetHistoryRFCs69B", new object[] { Xml });
            return (DataTable)results[0];
        }

        #endregion
    }
}
