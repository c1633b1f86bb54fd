// The address validation service's proxy, laid out as a Web Reference gives it: the SOAP client
// and the data classes that the library sends and reads. The address comes from the appSettings
// key FedExWebServicesUrl of the calling program's .config.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DortaTia.AddressValidationServiceRef
{
    [WebServiceBinding(Name = "AddressValidationServiceSoapBinding", Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressValidationService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Every proxy in the library reads the same FedExWebServicesUrl key, so all services post
        /// to one configured address; the key is read once, when the proxy is constructed.
        /// </summary>
        public AddressValidationService()
        {
            this.Url = ConfigurationManager.AppSettings["FedExWebServicesUrl"];
        }

        /// <summary>
        /// Literal use with Bare parameters sends the request object itself as the SOAP body
        /// element instead of wrapping it in an element named after the operation; the return
        /// element name must match the reply's root for the result to be read.
        /// </summary>
        [SoapDocumentMethod("http://fedex.com/ws/addressvalidation/v4/addressValidation", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("AddressValidationReply", Namespace = "http://fedex.com/ws/addressvalidation/v4")]
        public AddressValidationReply addressValidation([XmlElement(Namespace = "http://fedex.com/ws/addressvalidation/v4")] AddressValidationRequest AddressValidationRequest)
        {
            // Invoke serializes the argument, posts it and deserializes the reply; element 0 of
            // the returned array is the return value.
            object[] results = this.Invoke("addressValidation", new object[] { AddressValidationRequest });
            return (AddressValidationReply)results[0];
        }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class WebAuthenticationCredential
    {
        /// <summary>
        /// The key and password of the web credential, nested under WebAuthenticationDetail in each
        /// request.
        /// </summary>
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class VersionId
    {
        public string ServiceId { get; set; }
        /// <summary>
        /// Major, Intermediate and Minor have no Specified flag, so they are always written, as 0
        /// when left unset.
        /// </summary>
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    /// <summary>
    /// XmlSerializer writes and reads these members by name, so renaming one changes the text on
    /// the wire.
    /// </summary>
    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Source { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressValidationRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        /// <summary>
        /// Written only when InEffectAsOfTimestampSpecified is true; XmlIgnore keeps the flag
        /// itself out of the XML, so setting the timestamp alone sends nothing.
        /// </summary>
        public DateTime InEffectAsOfTimestamp { get; set; }
        [XmlIgnore]
        public bool InEffectAsOfTimestampSpecified { get; set; }
        /// <summary>
        /// XmlElement on an array writes one AddressesToValidate element per entry, with no
        /// wrapping element around them.
        /// </summary>
        [XmlElement("AddressesToValidate")]
        public AddressToValidate[] AddressesToValidate { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressToValidate
    {
        public string ClientReferenceId { get; set; }
        public Address Address { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class Address
    {
        [XmlElement("StreetLines")]
        public string[] StreetLines { get; set; }
        public string City { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressValidationReply
    {
        /// <summary>
        /// When the reply has no HighestSeverity element the property keeps its default, which is
        /// ERROR, the member with value 0.
        /// </summary>
        public NotificationSeverityType HighestSeverity { get; set; }
        [XmlElement("Notifications")]
        public Notification[] Notifications { get; set; }
        [XmlElement("AddressResults")]
        public AddressValidationResult[] AddressResults { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public partial class AddressValidationResult
    {
        /// <summary>
        /// Check StateSpecified first: without a State element in the reply, StateSpecified stays
        /// false and State reads NORMALIZED, the zero member.
        /// </summary>
        public OperationalAddressStateType State { get; set; }
        [XmlIgnore]
        public bool StateSpecified { get; set; }
        /// <summary>
        /// Null when the reply omits the effective address.
        /// </summary>
        public Address EffectiveAddress { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/addressvalidation/v4")]
    public enum OperationalAddressStateType
    {
        NORMALIZED,
        RAW,
        STANDARDIZED
    }
}
