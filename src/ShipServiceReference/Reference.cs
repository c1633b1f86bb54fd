// The ship service's proxy, laid out as a Web Reference gives it: the SOAP client and the data
// classes that the library sends and reads. The address comes from the appSettings key
// FedExWebServicesUrl of the calling program's .config.
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace DortaTia.ShipServiceReference
{
    [WebServiceBinding(Name = "ShipServiceSoapBinding", Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Same FedExWebServicesUrl key as the other proxies, read once at construction, so
        /// processShipment and deleteShipment post to the one configured address.
        /// </summary>
        public ShipService()
        {
            this.Url = ConfigurationManager.AppSettings["FedExWebServicesUrl"];
        }

        /// <summary>
        /// Literal use with Bare parameters makes the ProcessShipmentRequest object itself the SOAP
        /// body element.
        /// </summary>
        [SoapDocumentMethod("http://fedex.com/ws/ship/v17/processShipment", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ProcessShipmentReply", Namespace = "http://fedex.com/ws/ship/v17")]
        public ProcessShipmentReply processShipment([XmlElement(Namespace = "http://fedex.com/ws/ship/v17")] ProcessShipmentRequest ProcessShipmentRequest)
        {
            // Invoke serializes the request, posts it and deserializes the reply; element 0 of the
            // returned array is the ProcessShipmentReply.
            object[] results = this.Invoke("processShipment", new object[] { ProcessShipmentRequest });
            return (ProcessShipmentReply)results[0];
        }

        /// <summary>
        /// The reply root here is ShipmentReply, not an element named after the operation; the
        /// return XmlElement name must match it for the reply to be read.
        /// </summary>
        [SoapDocumentMethod("http://fedex.com/ws/ship/v17/deleteShipment", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("ShipmentReply", Namespace = "http://fedex.com/ws/ship/v17")]
        public ShipmentReply deleteShipment([XmlElement(Namespace = "http://fedex.com/ws/ship/v17")] DeleteShipmentRequest DeleteShipmentRequest)
        {
            object[] results = this.Invoke("deleteShipment", new object[] { DeleteShipmentRequest });
            return (ShipmentReply)results[0];
        }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class WebAuthenticationDetail
    {
        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class WebAuthenticationCredential
    {
        /// <summary>
        /// The web credential's key and password, nested under WebAuthenticationDetail.
        /// </summary>
        public string Key { get; set; }
        public string Password { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ClientDetail
    {
        public string AccountNumber { get; set; }
        public string MeterNumber { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class VersionId
    {
        public string ServiceId { get; set; }
        /// <summary>
        /// These three ints have no Specified flag and are always written, as 0 when unset.
        /// </summary>
        public int Major { get; set; }
        public int Intermediate { get; set; }
        public int Minor { get; set; }
    }

    /// <summary>
    /// Serialized by member name; the order also fixes the default, so a severity missing from a
    /// reply reads ERROR.
    /// </summary>
    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum NotificationSeverityType
    {
        ERROR,
        FAILURE,
        NOTE,
        SUCCESS,
        WARNING
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Notification
    {
        public NotificationSeverityType Severity { get; set; }
        public string Source { get; set; }
        public string Code { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class TrackingId
    {
        /// <summary>
        /// Sent only when TrackingIdTypeSpecified is true, even though FEDEX, the only member, is
        /// also the default value.
        /// </summary>
        public TrackingIdType TrackingIdType { get; set; }
        [XmlIgnore]
        public bool TrackingIdTypeSpecified { get; set; }
        public string FormId { get; set; }
        /// <summary>
        /// The number a delete request names; in a shipment reply it is read from the TrackingIds
        /// under each CompletedPackageDetail.
        /// </summary>
        public string TrackingNumber { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum TrackingIdType
    {
        FEDEX
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class DeleteShipmentRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        public TrackingId TrackingId { get; set; }
        /// <summary>
        /// No Specified flag, so DELETE_ALL_PACKAGES, the only member and the default, is always
        /// sent.
        /// </summary>
        public DeletionControlType DeletionControl { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum DeletionControlType
    {
        DELETE_ALL_PACKAGES
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipmentReply
    {
        /// <summary>
        /// XmlSerializer skips elements that have no matching property, so from a delete reply only
        /// the highest severity is read and anything else in it is ignored.
        /// </summary>
        public NotificationSeverityType HighestSeverity { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ProcessShipmentRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
        public ClientDetail ClientDetail { get; set; }
        public TransactionDetail TransactionDetail { get; set; }
        public VersionId Version { get; set; }
        /// <summary>
        /// Everything about the shipment itself; the other four properties carry credentials,
        /// client, transaction and version details, as in each request class of the proxies.
        /// </summary>
        public RequestedShipment RequestedShipment { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class RequestedShipment
    {
        /// <summary>
        /// XmlSerializer writes a DateTime by its Kind: a local time carries its UTC offset, a UTC
        /// time ends in Z and an unspecified one has no offset.
        /// </summary>
        public DateTime ShipTimestamp { get; set; }
        /// <summary>
        /// Single-member enums with no Specified flag are always written, so REGULAR_PICKUP is sent
        /// even when never set.
        /// </summary>
        public DropoffType DropoffType { get; set; }
        public ServiceType ServiceType { get; set; }
        /// <summary>
        /// No Specified flag, and FEDEX_LARGE_BOX is the zero member, so a shipment whose packaging
        /// is never set goes out as a large box.
        /// </summary>
        public PackagingType PackagingType { get; set; }
        public Party Shipper { get; set; }
        public Party Recipient { get; set; }
        public Payment ShippingChargesPayment { get; set; }
        public ShipmentSpecialServicesRequested SpecialServicesRequested { get; set; }
        /// <summary>
        /// Customs detail, label settings and document specification are nested objects; one left
        /// null is left out of the XML.
        /// </summary>
        public CustomsClearanceDetail CustomsClearanceDetail { get; set; }
        public LabelSpecification LabelSpecification { get; set; }
        public ShippingDocumentSpecification ShippingDocumentSpecification { get; set; }
        public string PackageCount { get; set; }
        /// <summary>
        /// One RequestedPackageLineItems element is written per array entry, with no wrapper
        /// element.
        /// </summary>
        [XmlElement("RequestedPackageLineItems")]
        public RequestedPackageLineItem[] RequestedPackageLineItems { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum DropoffType
    {
        REGULAR_PICKUP
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum ServiceType
    {
        FEDEX_GROUND,
        INTERNATIONAL_GROUND
    }

    /// <summary>
    /// Members run large to small while FedExBox runs SmallBox, MediumBox, LargeBox, so converting
    /// one to the other by numeric cast maps SmallBox to FEDEX_LARGE_BOX; map them by name.
    /// </summary>
    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum PackagingType
    {
        FEDEX_LARGE_BOX,
        FEDEX_MEDIUM_BOX,
        FEDEX_SMALL_BOX,
        YOUR_PACKAGING
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Party
    {
        public string AccountNumber { get; set; }
        public Contact Contact { get; set; }
        /// <summary>
        /// This Address is this namespace's own type, separate from the validation proxy's Address,
        /// which has no urbanization code or residential flag.
        /// </summary>
        public Address Address { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Contact
    {
        public string PersonName { get; set; }
        public string PhoneNumber { get; set; }
        public string EMailAddress { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Address
    {
        [XmlElement("StreetLines")]
        public string[] StreetLines { get; set; }
        /// <summary>
        /// One StreetLines element per line with no wrapper, so three lines become three sibling
        /// StreetLines elements.
        /// </summary>
        public string City { get; set; }
        public string StateOrProvinceCode { get; set; }
        public string PostalCode { get; set; }
        public string UrbanizationCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Residential is written only when ResidentialSpecified is true, so without the flag
        /// neither true nor false is sent.
        /// </summary>
        public bool Residential { get; set; }
        [XmlIgnore]
        public bool ResidentialSpecified { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Payment
    {
        public PaymentType PaymentType { get; set; }
        public Payor Payor { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum PaymentType
    {
        /// <summary>
        /// SENDER is the only member and is always sent, so any Payment built from this proxy names
        /// the sender as payer.
        /// </summary>
        SENDER
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Payor
    {
        public Party ResponsibleParty { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipmentSpecialServicesRequested
    {
        /// <summary>
        /// One SpecialServiceTypes element per entry; ELECTRONIC_TRADE_DOCUMENTS is the only value
        /// this proxy can request.
        /// </summary>
        [XmlElement("SpecialServiceTypes")]
        public ShipmentSpecialServiceType[] SpecialServiceTypes { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum ShipmentSpecialServiceType
    {
        ELECTRONIC_TRADE_DOCUMENTS
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CustomsClearanceDetail
    {
        public Payment DutiesPayment { get; set; }
        public Money CustomsValue { get; set; }
        public CommercialInvoice CommercialInvoice { get; set; }
        [XmlElement("Commodities")]
        public Commodity[] Commodities { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Money
    {
        public string Currency { get; set; }
        /// <summary>
        /// A decimal has no Specified flag here, so Amount is always written and an unset amount is
        /// sent as 0.
        /// </summary>
        public decimal Amount { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CommercialInvoice
    {
        public string DeclarationStatement { get; set; }
        public PurposeOfShipmentType Purpose { get; set; }
        [XmlIgnore]
        public bool PurposeSpecified { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum PurposeOfShipmentType
    {
        SOLD
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Commodity
    {
        public string Name { get; set; }
        /// <summary>
        /// NumberOfPieces is a string, while Quantity is a decimal sent only with QuantitySpecified
        /// true; QuantityUnits is free text.
        /// </summary>
        public string NumberOfPieces { get; set; }
        public string Description { get; set; }
        public string CountryOfManufacture { get; set; }
        public string HarmonizedCode { get; set; }
        public Weight Weight { get; set; }
        public decimal Quantity { get; set; }
        [XmlIgnore]
        public bool QuantitySpecified { get; set; }
        public string QuantityUnits { get; set; }
        public Money UnitPrice { get; set; }
        /// <summary>
        /// UnitPrice and CustomsValue are separate Money values; nothing in this class derives one
        /// from the other.
        /// </summary>
        public Money CustomsValue { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Weight
    {
        public WeightUnits Units { get; set; }
        /// <summary>
        /// Value is a decimal in the units named, and LB is the only WeightUnits member, so every
        /// weight here is in pounds.
        /// </summary>
        public decimal Value { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum WeightUnits
    {
        LB
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Dimensions
    {
        /// <summary>
        /// Length, width and height are strings written exactly as given, in inches since IN is the
        /// only LinearUnits member.
        /// </summary>
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public LinearUnits Units { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum LinearUnits
    {
        IN
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class LabelSpecification
    {
        /// <summary>
        /// LabelFormatType is always written; ImageType, LabelStockType and
        /// LabelPrintingOrientation are each left out unless their Specified flag is set to true.
        /// </summary>
        public LabelFormatType LabelFormatType { get; set; }
        public ShippingDocumentImageType ImageType { get; set; }
        [XmlIgnore]
        public bool ImageTypeSpecified { get; set; }
        public LabelStockType LabelStockType { get; set; }
        [XmlIgnore]
        public bool LabelStockTypeSpecified { get; set; }
        public LabelPrintingOrientationType LabelPrintingOrientation { get; set; }
        [XmlIgnore]
        public bool LabelPrintingOrientationSpecified { get; set; }
        public CustomerSpecifiedLabelDetail CustomerSpecifiedDetail { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum LabelFormatType
    {
        COMMON2D
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum ShippingDocumentImageType
    {
        PDF,
        ZPLII
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum LabelStockType
    {
        /// <summary>
        /// XmlEnum gives the member its wire text, which contains a dot that a C# identifier can't
        /// hold; the XmlEnum text, not the member name, is what is sent and read.
        /// </summary>
        [XmlEnum("STOCK_4X6.75_LEADING_DOC_TAB")]
        STOCK_4X675_LEADING_DOC_TAB
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum LabelPrintingOrientationType
    {
        TOP_EDGE_OF_TEXT_FIRST
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CustomerSpecifiedLabelDetail
    {
        public DocTabContent DocTabContent { get; set; }
        /// <summary>
        /// One MaskedData element per entry; SHIPPER_ACCOUNT_NUMBER is the only field that can be
        /// masked here.
        /// </summary>
        [XmlElement("MaskedData")]
        public LabelMaskableDataType[] MaskedData { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum LabelMaskableDataType
    {
        SHIPPER_ACCOUNT_NUMBER
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class DocTabContent
    {
        public DocTabContentType DocTabContentType { get; set; }
        /// <summary>
        /// XmlArrayItem writes a Zone001 wrapper element holding one DocTabZoneSpecifications
        /// element per entry, and IsNullable false leaves null entries out instead of writing them
        /// as nil.
        /// </summary>
        [XmlArrayItem("DocTabZoneSpecifications", IsNullable = false)]
        public DocTabZoneSpecification[] Zone001 { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum DocTabContentType
    {
        ZONE001
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class DocTabZoneSpecification
    {
        public string ZoneNumber { get; set; }
        public string Header { get; set; }
        public string DataField { get; set; }
        public string LiteralValue { get; set; }
        /// <summary>
        /// Justification has no Specified flag, so LEFT, its only member, is always written.
        /// </summary>
        public DocTabZoneJustificationType Justification { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum DocTabZoneJustificationType
    {
        LEFT
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShippingDocumentSpecification
    {
        /// <summary>
        /// One ShippingDocumentTypes element per requested document; COMMERCIAL_INVOICE is the only
        /// type.
        /// </summary>
        [XmlElement("ShippingDocumentTypes")]
        public RequestedShippingDocumentType[] ShippingDocumentTypes { get; set; }
        public CommercialInvoiceDetail CommercialInvoiceDetail { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum RequestedShippingDocumentType
    {
        COMMERCIAL_INVOICE
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CommercialInvoiceDetail
    {
        public ShippingDocumentFormat Format { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShippingDocumentFormat
    {
        public ShippingDocumentImageType ImageType { get; set; }
        [XmlIgnore]
        public bool ImageTypeSpecified { get; set; }
        public ShippingDocumentStockType StockType { get; set; }
        [XmlIgnore]
        public bool StockTypeSpecified { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum ShippingDocumentStockType
    {
        PAPER_LETTER
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class RequestedPackageLineItem
    {
        public string SequenceNumber { get; set; }
        public Weight Weight { get; set; }
        public Dimensions Dimensions { get; set; }
        public string ItemDescriptionForClearance { get; set; }
        /// <summary>
        /// One CustomerReferences element per entry; each pairs a reference type with its value.
        /// </summary>
        [XmlElement("CustomerReferences")]
        public CustomerReference[] CustomerReferences { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CustomerReference
    {
        public CustomerReferenceType CustomerReferenceType { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public enum CustomerReferenceType
    {
        /// <summary>
        /// CUSTOMER_REFERENCE is the zero member, so a reference whose type is never set is sent as
        /// a customer reference.
        /// </summary>
        CUSTOMER_REFERENCE,
        DEPARTMENT_NUMBER
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ProcessShipmentReply
    {
        /// <summary>
        /// HighestSeverity reads ERROR when absent, and CompletedShipmentDetail is null when the
        /// reply carries none, so it needs a check before going deeper.
        /// </summary>
        public NotificationSeverityType HighestSeverity { get; set; }
        [XmlElement("Notifications")]
        public Notification[] Notifications { get; set; }
        public CompletedShipmentDetail CompletedShipmentDetail { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CompletedShipmentDetail
    {
        public ShipmentOperationalDetail OperationalDetail { get; set; }
        public ShipmentRating ShipmentRating { get; set; }
        /// <summary>
        /// One CompletedPackageDetails element per package, with no wrapper element.
        /// </summary>
        [XmlElement("CompletedPackageDetails")]
        public CompletedPackageDetail[] CompletedPackageDetails { get; set; }
        [XmlElement("ShipmentDocuments")]
        public ShippingDocument[] ShipmentDocuments { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipmentOperationalDetail
    {
        public string UrsaPrefixCode { get; set; }
        public string UrsaSuffixCode { get; set; }
        public string AirportId { get; set; }
        public string DestinationLocationId { get; set; }
        public string DeliveryDay { get; set; }
        [XmlIgnore]
        public bool DeliveryDaySpecified { get; set; }
        /// <summary>
        /// DataType "date" reads and writes the date without a time part; DeliveryDateSpecified is
        /// true only when the reply carried the element.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DeliveryDate { get; set; }
        [XmlIgnore]
        public bool DeliveryDateSpecified { get; set; }
        public string TransitTime { get; set; }
        [XmlIgnore]
        public bool TransitTimeSpecified { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipmentRating
    {
        /// <summary>
        /// One entry per rate detail; each holds base charge, freight discounts, surcharges, net
        /// charge and handling as Money.
        /// </summary>
        [XmlElement("ShipmentRateDetails")]
        public ShipmentRateDetail[] ShipmentRateDetails { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShipmentRateDetail
    {
        public Money TotalBaseCharge { get; set; }
        public Money TotalFreightDiscounts { get; set; }
        public Money TotalSurcharges { get; set; }
        public Money TotalNetChargeWithDutiesAndTaxes { get; set; }
        public VariableHandlingCharges VariableHandlingCharges { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class VariableHandlingCharges
    {
        /// <summary>
        /// Handling sits one level deeper than the other charges, under VariableHandlingCharges, so
        /// it is null whenever that wrapper is missing.
        /// </summary>
        public Money VariableHandlingCharge { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CompletedPackageDetail
    {
        /// <summary>
        /// Tracking ids come as repeated TrackingIds elements, so one package can carry more than
        /// one.
        /// </summary>
        [XmlElement("TrackingIds")]
        public TrackingId[] TrackingIds { get; set; }
        public PackageRating PackageRating { get; set; }
        public PackageOperationalDetail OperationalDetail { get; set; }
        /// <summary>
        /// The package label is a single ShippingDocument, while PackageDocuments is an array of
        /// further documents; CodReturnDetail holds a label of its own.
        /// </summary>
        public ShippingDocument Label { get; set; }
        [XmlElement("PackageDocuments")]
        public ShippingDocument[] PackageDocuments { get; set; }
        public CodReturnPackageDetail CodReturnDetail { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class PackageOperationalDetail
    {
        public string AstraHandlingText { get; set; }
        public PackageBarcodes Barcodes { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class CodReturnPackageDetail
    {
        public ShippingDocument Label { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class PackageRating
    {
        [XmlElement("PackageRateDetails")]
        public PackageRateDetail[] PackageRateDetails { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class PackageRateDetail
    {
        public Weight BillingWeight { get; set; }
        public Money BaseCharge { get; set; }
        public Money TotalSurcharges { get; set; }
        /// <summary>
        /// Surcharges lists each surcharge with its type and amount, while TotalSurcharges is a
        /// separate Money; nothing here sums the list.
        /// </summary>
        [XmlElement("Surcharges")]
        public Surcharge[] Surcharges { get; set; }
        public Money NetCharge { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class Surcharge
    {
        public string SurchargeType { get; set; }
        /// <summary>
        /// Each surcharge amount is a Money: currency text plus a decimal amount.
        /// </summary>
        public Money Amount { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class PackageBarcodes
    {
        /// <summary>
        /// Binary barcodes expose only their Type here, while string barcodes carry both Type and
        /// Value.
        /// </summary>
        [XmlElement("BinaryBarcodes")]
        public BinaryBarcode[] BinaryBarcodes { get; set; }
        [XmlElement("StringBarcodes")]
        public StringBarcode[] StringBarcodes { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class BinaryBarcode
    {
        public string Type { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class StringBarcode
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShippingDocument
    {
        /// <summary>
        /// A document's content comes as one or more Parts elements, each carrying its own Image.
        /// </summary>
        [XmlElement("Parts")]
        public ShippingDocumentPart[] Parts { get; set; }
    }

    [XmlType(Namespace = "http://fedex.com/ws/ship/v17")]
    public partial class ShippingDocumentPart
    {
        /// <summary>
        /// XmlSerializer decodes the base64 text of Image, so the property holds raw bytes.
        /// </summary>
        public byte[] Image { get; set; }
    }
}
