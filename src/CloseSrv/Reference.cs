// The close service's proxy, laid out as a Web Reference gives it: the SOAP client and the data
// classes that the library sends and reads. The address comes from the appSettings key
// FedExWebServicesUrl of the calling program's .config.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DortaTia.CloseSrv
{
    [WebServiceBinding(Name = "CloseServiceSoapBinding", Namespace = "http://fedex.com/ws/close/v5")]
    public partial class CloseService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Reads the same appSettings key as the other proxies, so the close request goes to the
        /// same address as shipping and validation.
        /// </summary>
        public CloseService()
        {
            this.Url = ConfigurationManager.AppSettings["FedExWebServicesUrl"];
        }

        /// <summary>
        /// Literal use with Bare parameters makes the GroundCloseRequest object itself the SOAP
        /// body element.
        /// </summary>
        [SoapDocumentMethod("http://fedex.com/ws/close/v5/groundClose", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("GroundCloseReply", Namespace = "http://fedex.com/ws/close/v5")]
        public GroundCloseReply groundClose([XmlElement(Namespace = "http://fedex.com/ws/close/v5")] GroundCloseRequest GroundCloseRequest)
        {
            // Element 0 of the array Invoke returns is the deserialized GroundCloseReply.
            object[] results = this.Invoke("groundClose", new object[] { GroundCloseRequest });
            return (GroundCloseReply)results[0];
        }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class WebAuthenticationCredential
    {
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class VersionId
    {
        public string ServiceId { get; set; }
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    /// <summary>
    /// Each proxy declares its own copy of this enum and of the credential classes in its own
    /// namespace; they are separate types, so values have to be copied member by member between
    /// proxies.
    /// </summary>
    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Source { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class GroundCloseRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        /// <summary>
        /// Sent only when TimeUpToWhichShipmentsAreToBeClosedSpecified is set to true along with
        /// it.
        /// </summary>
        public DateTime TimeUpToWhichShipmentsAreToBeClosed { get; set; }
        [XmlIgnore]
        public bool TimeUpToWhichShipmentsAreToBeClosedSpecified { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class GroundCloseReply
    {
        /// <summary>
        /// Reads ERROR, the zero member, when the reply omits the element.
        /// </summary>
        public NotificationSeverityType HighestSeverity { get; set; }
        [XmlElement("Notifications")]
        public Notification[] Notifications { get; set; }
        /// <summary>
        /// Null when the reply carries no manifest.
        /// </summary>
        public ManifestFile Manifest { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/close/v5")]
    public partial class ManifestFile
    {
        public string FileName { get; set; }
        /// <summary>
        /// XmlSerializer decodes the base64 text of this element, so File holds the raw bytes of
        /// the manifest.
        /// </summary>
        public byte[] File { get; set; }
    }
}
