/*
 * Builds a shipment request from one InternationalShipmentRequest, sends it to the carrier's ship
 * web service, turns the reply into an InternationalShipmentCreationResult, and stores a Shipment
 * row through FedexModel. A constructor stores the request data and picks the credentials held in
 * account, and the request builders read both. GetShipmentWithAllCustomsDocuments drives the main
 * path: CreateShipmentRequest runs the Set steps in a fixed order, the reply is checked by
 * severity, GetAllDocuments collects invoice and label images, and the charges are copied out.
 * DeleteShipment cancels a shipment by tracking number with the same credentials. The Show helpers
 * and SaveLabel print reply details to the console and write label files to disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DortaTia.Entities;
using DortaTia.Requests;
using DortaTia.ShipServiceReference;
using Newtonsoft.Json;

namespace DortaTia
{
    /// <summary>
    /// Each instance serves one shipment: the data passed to the constructor is read by every step
    /// that builds or records the request. The instance keeps no per-call state beyond that, so
    /// GetShipmentWithAllCustomsDocuments and DeleteShipment can each run on it.
    /// </summary>
    public class InternationalShipmentHelper
    {
        #region Variables

        /// <summary>
        /// Credential set used for every call: its Account and Meter go into ClientDetail and the
        /// payor parties, and its Key and Password go into WebAuthenticationDetail. Each
        /// constructor sets it, and may then overwrite all four values with the INT_ constants
        /// below.
        /// </summary>
        private AccountDetails account;
        /// <summary>
        /// The four INT_ constants replace all four fields of account together, so an account
        /// number is never paired with another set's key, password or meter.
        /// </summary>
        internal const string INT_ACCOUNT_NUMBER = "YOUR_ACCOUNT_NUMBER";
        internal const string INT_METER = "YOUR_METER_NUMBER";
        internal const string INT_PASSWORD = "YOUR_PASSWORD";
        internal const string INT_KEY = "YOUR_KEY";

        #endregion

        #region Methods
        

        /// <summary>
        /// Runs last in CreateShipmentRequest, so replacing SpecialServicesRequested here discards
        /// nothing set by the earlier steps.
        /// </summary>
        private void SetEtd(ProcessShipmentRequest request)
        {
            // check if submitted country is ETD enabled                       
            if (!EtdEnabledInboundCountries.ContainsKey(shipmentData.CountryCode)) { return; }
            
            // For a listed destination, such as "CA", the shipment requests exactly one special
            // service, electronic trade documents; any other country code leaves
            // SpecialServicesRequested unset.
            request.RequestedShipment.SpecialServicesRequested = new ShipmentSpecialServicesRequested();

            request.RequestedShipment.SpecialServicesRequested.SpecialServiceTypes = new[]
                                                                                         {
                                                                                             ShipmentSpecialServiceType
                                                                                                 .ELECTRONIC_TRADE_DOCUMENTS
                                                                                         };

        }

        #endregion

        /// <summary>
        /// The credentials depend on the destination. account starts from AccountDetails(true), and
        /// a CountryCode other than "US" swaps in the INT_ set. The comparison is exact and
        /// case-sensitive: "us" or a null code also takes the INT_ set.
        /// </summary>
        public InternationalShipmentHelper(InternationalShipmentRequest data)
        {
            // Must be set before anything else, because every builder and WriteLog read
            // shipmentData.ReferenceId and the other fields from it.
            shipmentData = data;
            account = new AccountDetails(true);
            if (shipmentData.CountryCode != "US")
            {
                account.Account = INT_ACCOUNT_NUMBER;
                account.Key = INT_KEY;
                account.Password = INT_PASSWORD;
                account.Meter = INT_METER;
            }
        }

        /// <summary>
        /// Here the production flag decides the credentials instead of the destination. With
        /// production false, the INT_ set replaces whatever AccountDetails(false) supplied. With
        /// production true, the AccountDetails values stay, even for non-US destinations.
        /// </summary>
        public InternationalShipmentHelper(InternationalShipmentRequest data, bool production)
        {
            shipmentData = data;
            account = new AccountDetails(production);
            if (!production)
            {
                account.Account = INT_ACCOUNT_NUMBER;
                account.Key = INT_KEY;
                account.Password = INT_PASSWORD;
                account.Meter = INT_METER;
            }
        }

        #region Properties

        /// <summary>
        /// Holds the caller's shipment data. It is private and is set only by the constructors.
        /// </summary>
        private InternationalShipmentRequest shipmentData { get; set; }

        /// <summary>
        /// Optional sink for WriteLog. When it is left null, the logging calls do nothing and the
        /// shipment still proceeds.
        /// </summary>
        public ILoger Logger { get; set; }
        #endregion

        /// <summary>
        /// Returns true when the reply's HighestSeverity is at or above SUCCESS in the enum's value
        /// order, and false otherwise. An exception thrown by the service call passes straight to
        /// the caller.
        /// </summary>
        public bool DeleteShipment(string trackingNumber)
        {
            // A new service proxy is made for each call. It shares nothing with
            // GetShipmentWithAllCustomsDocuments except the account credentials.
            var shipService = new ShipService();
            var clientDetail = new ClientDetail
                                   {
                                       AccountNumber = account.Account,
                                       MeterNumber = account.Meter
                                   };

            // TrackingIdTypeSpecified must be true for the serializer to send TrackingIdType.
            // Without it, the type would be left out of the request.
            TrackingId trackingId = new TrackingId {TrackingNumber = trackingNumber, TrackingIdType = TrackingIdType.FEDEX, TrackingIdTypeSpecified = true};

            // Build the DeleteShipment request


            var versionId = new VersionId()
                                {
                                    Major = 17,
                                    ServiceId = "ship",
                                    Intermediate = 0,
                                    Minor = 0,
                                };
            

            // Every package under the tracking number is deleted. The customer transaction id
            // reuses the constructor's ReferenceId, so a delete can be matched to the create that
            // used the same reference.
            DeleteShipmentRequest deleteRequest = new DeleteShipmentRequest
                                                      {
                                                          TrackingId = trackingId,
                                                          WebAuthenticationDetail = SetWebAuthenticationDetail(),
                                                          DeletionControl = DeletionControlType.DELETE_ALL_PACKAGES,
                                                          ClientDetail = clientDetail,
                                                          Version = versionId,
                                                          TransactionDetail = new TransactionDetail() 
                                                              {CustomerTransactionId = shipmentData.ReferenceId}
                                                      };



            // A null reply would throw at the severity check below rather than return false.
            ShipmentReply deleteReply = shipService.deleteShipment(deleteRequest);

            Console.WriteLine("HighestSeverity");

            // The result depends only on the severity comparison. Notification messages are not
            // returned to the caller.
            if (deleteReply.HighestSeverity >= NotificationSeverityType.SUCCESS)
                return true;
            return false;
        }

        
        /// <summary>
        /// On success this returns a result filled with documents, charges and a tracking number.
        /// On an error severity it returns a result whose only details are the notification
        /// messages. The database save is attempted in both cases, and its failures are only
        /// written to the console. Any other exception is logged at severity 1 and rethrown.
        /// </summary>
        public InternationalShipmentCreationResult GetShipmentWithAllCustomsDocuments()
        {
            // The context is created before the try block so that the finally clause can always
            // dispose it, even when building the request throws.
            FedexModel db = new FedexModel();

            var result = new InternationalShipmentCreationResult();
            // The request is built outside the try block, so an exception here (for example a null
            // DeclaredItems) is not logged through WriteLog. It still reaches the caller, and db
            // is still disposed.
            var request = CreateShipmentRequest();
            var service = new ShipService();
            ProcessShipmentReply reply = null;

            try
            {
                

                // Severity 5 is used for the request and reply trace, and 1 for exceptions. The
                // request object is passed along with each entry.
                WriteLog(5, "GetShipmentWithAllCustomsDocuments", "Request being sent", "", request);

                reply = service.processShipment(request);

                // HighestSeverity is copied before any branching, so the caller sees it even on an
                // error reply, where charges and documents stay null.
                result.HighestSeverity = reply.HighestSeverity;
                WriteLog(5, "GetShipmentWithAllCustomsDocuments", "Reply Received", reply, request);
                

                // SUCCESS, NOTE and WARNING count as a created shipment. Any other severity falls
                // to the else branch and only the notification messages are kept.
                if (reply.HighestSeverity == NotificationSeverityType.SUCCESS
                    || reply.HighestSeverity == NotificationSeverityType.NOTE
                    || reply.HighestSeverity == NotificationSeverityType.WARNING)
                {
                    // GetAllDocuments rethrows its own failures, and those go to the outer catch
                    // here.
                    result.Documents = GetAllDocuments(reply);
                    // A shipment counts as ETD when the destination is in the static list or when
                    // the first package's handling text, if any, mentions ETD. This expects the
                    // reply to hold at least one completed package with operational detail.
                    if (EtdEnabledInboundCountries.ContainsKey(shipmentData.CountryCode) 
                        || reply.CompletedShipmentDetail.CompletedPackageDetails[0].OperationalDetail.AstraHandlingText?.Contains("ETD") == true)
                    {
                        result.UsedEtd = true;
                    }

                    // Only the first shipment rate detail is read. If there are none, the index
                    // throws into the outer catch. Each charge below stays null when its field is
                    // missing. For example, a missing VariableHandlingCharges leaves Handling null
                    // rather than failing.
                    var rateDetail = reply.CompletedShipmentDetail.ShipmentRating.ShipmentRateDetails[0];
                    
                    result.BaseCharge = rateDetail.TotalBaseCharge?.Amount;
                    result.Handling = rateDetail.VariableHandlingCharges?.VariableHandlingCharge.Amount;
                    result.Surcharges = rateDetail.TotalSurcharges?.Amount;
                    result.Total = rateDetail.TotalNetChargeWithDutiesAndTaxes?.Amount;
                    result.TotalDiscount = rateDetail.TotalFreightDiscounts?.Amount;
                    result.FedExMessage = reply.HighestSeverity.ToString();
                    // The null-conditionals guard a null first package or a null first tracking
                    // id, but not empty arrays, which throw.
                    result.TrackingNumber = reply.CompletedShipmentDetail.CompletedPackageDetails[0]?.TrackingIds[0]?.TrackingNumber;

                    if (reply.HighestSeverity == NotificationSeverityType.WARNING)
                    {
                        // On WARNING the shipment is kept, and the warning texts are attached so
                        // the caller can show them.
                        result.FedExNotes = reply.Notifications.Select(x => x.Message).ToList();
                    }

                }
                else
                {
                    result.FedExNotes = reply.Notifications.Select(x => x.Message).ToList();

                }

                // The whole reply is serialized in both branches, so the stored JSON is the full
                // record even when the result fields are empty.
                result.FedexReplyAsJson = JsonConvert.SerializeObject(reply);

                // This inner try keeps a database failure from discarding a shipment the carrier
                // already created. The error is written to the console, and the result is still
                // returned.
                try
                {
                    if (db != null)
                    {
                        // On an error reply, the row is saved with null charges and a null
                        // tracking number. The reply and notes JSON still hold the detail.
                        var dbShipment = new Shipment
                        {
                            DateCreated = DateTime.Now,
                            BaseCharge = result.BaseCharge,
                            Discount = result.TotalDiscount,
                            FedExNotesJson = JsonConvert.SerializeObject(result.FedExNotes),
                            FedExReplyJson = result.FedexReplyAsJson,
                            Handling = result.Handling,
                            OriginatingSystem = shipmentData.DepartmentName,
                            Reference = shipmentData.ReferenceId,
                            Surcharge = result.Surcharges,
                            TotalCharge = result.Total,
                            TrackingNumber = result.TrackingNumber
                        };

                        // SaveChanges writes the row, and DateCreated is local time from
                        // DateTime.Now.
                        db.Shipments.Add(dbShipment);

                        db.SaveChanges();
                    }
                    else
                    {
                        Console.WriteLine("db not creadted");
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }

                return result;
            }
            catch (Exception ex)
            {
                // The exception is logged with the request that caused it. The rethrow with throw
                // keeps the original stack trace.
                WriteLog(1, "GetShipmentWithAllCustomsDocuments", "Exception", ex, request);
                throw;
            }
            finally
            {
                // The context is released whether or not the shipment was saved.
                db.Dispose();
            }
            
        }

        /// <summary>
        /// Every entry is tagged with the shipment's ReferenceId, so entries from one request can
        /// be grouped.
        /// </summary>
        private void WriteLog(int severity, string method, string subject, object detail, object request)
        {
            Logger?.WriteLog(severity, shipmentData.ReferenceId, method, subject, detail, request);
        }

        private void SaveShipment(InternationalShipmentCreationResult result)
        {
        }


        /// <summary>
        /// The list keeps this order: every shipment-level document (the commercial invoice, as a
        /// PDF with 3 copies), then the first package's documents (ZPL, 3 copies each), then the
        /// first package's label (ZPL, 1 copy). For example, one invoice and no package documents
        /// gives two entries: PDF ×3, then the label ×1.
        /// </summary>
        private List<ShipmentDoument> GetAllDocuments(ProcessShipmentReply reply)
        {
            try
            {
                var resultDoc = new List<ShipmentDoument>();
                // Only the first part's image of each document is taken. Documents sent in several
                // parts keep just that part.
                if (reply.CompletedShipmentDetail?.ShipmentDocuments != null) //Commercial Invoice
                    foreach (var doc in reply.CompletedShipmentDetail.ShipmentDocuments)
                    {
                        resultDoc.Add(new ShipmentDoument
                        {
                            DocumentEncoding = DocumentEncoding.Pdf,
                            DocumentBytes = doc.Parts[0]?.Image,
                            CopiesToPrint = 3
                        });
                    }
                // The null-conditional only protects against a missing CompletedShipmentDetail,
                // and in that case every package entry is skipped. An empty
                // CompletedPackageDetails array still throws on [0] and is rethrown below.
                var packageDetailsDocuments = reply.CompletedShipmentDetail?.CompletedPackageDetails[0];
                if (packageDetailsDocuments != null)
                {
                    if (reply.CompletedShipmentDetail.CompletedPackageDetails[0]?.PackageDocuments != null)
                        foreach (var doc in reply.CompletedShipmentDetail.CompletedPackageDetails[0]?.PackageDocuments)
                        {
                            resultDoc.Add(new ShipmentDoument
                            {
                                DocumentEncoding = DocumentEncoding.Zpl,
                                CopiesToPrint = 3,
                                DocumentBytes = doc.Parts[0]?.Image
                            });
                        }
                    // The label is read without null checks, so a package without a label or label
                    // parts makes the whole call fail instead of returning a partial list.
                    resultDoc.Add(new ShipmentDoument
                    {
                        DocumentBytes = reply.CompletedShipmentDetail.CompletedPackageDetails[0].Label.Parts[0].Image,
                        CopiesToPrint = 1,
                        DocumentEncoding = DocumentEncoding.Zpl
                    });
                }

                return resultDoc;
            }
            catch (Exception e)
            {
                // The failure is logged with the reply, then rethrown, and the caller's catch logs
                // it again.
                WriteLog(1, "GetAllDocuments", "Failed to get Documents", e, reply);
                throw;
            }
        }

        /// <summary>
        /// Both the create and delete requests call this, so a change to the credentials in account
        /// affects both.
        /// </summary>
        private WebAuthenticationDetail SetWebAuthenticationDetail()
        {
            var wad = new WebAuthenticationDetail();

            wad.UserCredential = new WebAuthenticationCredential();
            wad.UserCredential.Key = account.Key;
            wad.UserCredential.Password = account.Password;
            return wad;
        }

        /// <summary>
        /// Sets up the request object to pass to Fedex for shipment
        /// </summary>
        private ProcessShipmentRequest CreateShipmentRequest()
        {
            // SetShipmentDetails has to run first because it creates RequestedShipment, which
            // every later Set step writes into. SetPayment has to run before SetCommodityDetails
            // because SetPayment creates the CustomsClearanceDetail that SetCommodityDetails
            // fills.
            ProcessShipmentRequest request = new ProcessShipmentRequest();
            request.WebAuthenticationDetail = SetWebAuthenticationDetail();

            request.ClientDetail = new ClientDetail();
            request.ClientDetail.AccountNumber = account.Account;
            request.ClientDetail.MeterNumber = account.Meter;

            request.TransactionDetail = new TransactionDetail();
            // ReferenceId is echoed back as the customer transaction id, the same value
            // DeleteShipment sends.
            request.TransactionDetail.CustomerTransactionId = shipmentData.ReferenceId;

            // The version here is left at its default-constructed values. The delete request, by
            // contrast, sets the service id and the major version.
            request.Version = new VersionId();

            SetShipmentDetails(request);
            SetSender(request);
            SetRecipient(request);
            SetPayment(request);
            SetLabelDetails(request);
            SetPackageLineItems(request);
            SetCommodityDetails(request);
            SetEtd(request);

            return request;
        }

        /// <summary>
        /// Exact, case-sensitive comparison with "US". Any other value, including "us" or null, is
        /// treated as international and gets INTERNATIONAL_GROUND below.
        /// </summary>
        public bool isConus()
        {
            return shipmentData.CountryCode == "US";
        }

        /// <summary>
        /// Sets the shippment details for the request to fedex
        /// </summary>
        private void SetShipmentDetails(ProcessShipmentRequest request)
        {
            request.RequestedShipment = new RequestedShipment();
            request.RequestedShipment.ShipTimestamp = shipmentData.ShipDate;
            request.RequestedShipment.DropoffType = DropoffType.REGULAR_PICKUP;
            // The service type is chosen only by destination: FEDEX_GROUND for "US",
            // INTERNATIONAL_GROUND for every other code.
            request.RequestedShipment.ServiceType = isConus() ? ServiceType.FEDEX_GROUND : ServiceType.INTERNATIONAL_GROUND;
            request.RequestedShipment.PackagingType = PackagingType.YOUR_PACKAGING; //can be specifically set to use fedex provided packaging
            // The carrier packaging is used only when UsingFedexPackaging is true and FedExBoxType
            // is one of the three handled sizes. Any other box value keeps YOUR_PACKAGING.
            if (shipmentData.UsingFedexPackaging)
            {
                switch (shipmentData.FedExBoxType)
                {
                    case FedExBox.SmallBox:
                        request.RequestedShipment.PackagingType = PackagingType.FEDEX_SMALL_BOX;
                        break;
                    case FedExBox.MediumBox:
                        request.RequestedShipment.PackagingType = PackagingType.FEDEX_MEDIUM_BOX;
                        break;
                    case FedExBox.LargeBox:
                        request.RequestedShipment.PackagingType = PackagingType.FEDEX_LARGE_BOX;
                        break;

                }
            }
            // "1" matches the single line item that SetPackageLineItems builds. The two must
            // change together if more packages are added.
            request.RequestedShipment.PackageCount = "1"; //this will need to be set at a later time if multiple boxes are to be used
        }

        /// <summary>
        /// The shipper contact and address are fixed and ignore shipmentData, so every shipment
        /// leaves from the same origin.
        /// </summary>
        private void SetSender(ProcessShipmentRequest request)
        {
            request.RequestedShipment.Shipper = new Party();
            request.RequestedShipment.Shipper.Contact = new Contact
                                                            {
                                                                PhoneNumber = "555-010-0100",
                                                                PersonName = "Sample Campus Shop"
                                                            };
            // The shipper country stays "US", which together with the payor country in SetPayment
            // marks every shipment as outbound from the US.
            request.RequestedShipment.Shipper.Address =
                new Address
                    {
                        StreetLines = new[] {"100 Example Way"},
                        City = "Sampleton",
                        StateOrProvinceCode = "ID",
                        PostalCode = "00000-0000",
                        CountryCode = "US",
                        CountryName = "United States"
                    };
        }

        private void SetRecipient(ProcessShipmentRequest request)
        {

            // The recipient comes entirely from shipmentData. The contact and address fields are
            // copied as given, with no validation here.
            request.RequestedShipment.Recipient = new Party();
            request.RequestedShipment.Recipient.Contact =
                new Contact
                    {
                        PersonName = shipmentData.Name,
                        PhoneNumber = shipmentData.Phone,
                        EMailAddress = shipmentData.Email
                    };
            // StreetLines always has three entries. An empty second or third address line goes out
            // as a null element rather than being dropped.
            request.RequestedShipment.Recipient.Address =
                new Address
                    {
                        StreetLines = new[]
                                          {
                                              shipmentData.AddressLine1,
                                              shipmentData?.AddressLine2,
                                              shipmentData?.AddressLine3
                                          },
                        City = shipmentData.City,
                        StateOrProvinceCode = shipmentData.StateProvince,
                        PostalCode = shipmentData.PostalCode,
                        CountryCode = shipmentData.CountryCode,
                        Residential = true,
                        ResidentialSpecified = true,
                        CountryName = shipmentData.Country,
                        UrbanizationCode = ""
                    };
        }

        /// <summary>
        /// The sender's account pays both the transport charges and the customs duties, so no
        /// recipient billing details are needed.
        /// </summary>
        private void SetPayment(ProcessShipmentRequest request)
        {
            request.RequestedShipment.ShippingChargesPayment = new Payment();
            request.RequestedShipment.ShippingChargesPayment.PaymentType =
                PaymentType.SENDER;


            request.RequestedShipment.ShippingChargesPayment.Payor = new Payor
                                                                         {
                                                                             ResponsibleParty = new Party
                                                                                                    {
                                                                                                        AccountNumber =
                                                                                                            account
                                                                                                            .
                                                                                                            Account
                                                                                                    }
                                                                         };
            request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Contact = new Contact();
            request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address = new Address();
            request.RequestedShipment.ShippingChargesPayment.Payor.ResponsibleParty.Address.CountryCode = "US";

            // CustomsClearanceDetail is created here rather than in SetCommodityDetails. That
            // method assumes it exists and sets CustomsValue, CommercialInvoice and Commodities on
            // it.
            request.RequestedShipment.CustomsClearanceDetail = new CustomsClearanceDetail();
            request.RequestedShipment.CustomsClearanceDetail.DutiesPayment = new Payment
                                                                                 {
                                                                                     PaymentType = PaymentType.SENDER,
                                                                                     Payor = new Payor()
                                                                                                 {
                                                                                                     ResponsibleParty =
                                                                                                         new Party()
                                                                                                             {
                                                                                                                 AccountNumber
                                                                                                                     =
                                                                                                                     account
                                                                                                                     .
                                                                                                                     Account
                                                                                                             }
                                                                                                 }
                                                                                 };
        }

        /// <summary>
        /// Asks for a ZPLII thermal label with a leading doc tab, and a commercial invoice as a
        /// letter-size PDF. GetAllDocuments relies on these formats when it tags the invoice as Pdf
        /// and the package images as Zpl.
        /// </summary>
        private void SetLabelDetails(ProcessShipmentRequest request)
        {
            // Set LabelSpecification object
            request.RequestedShipment.LabelSpecification = new LabelSpecification
                                                               {
                                                                   ImageType = ShippingDocumentImageType.ZPLII,
                                                                   ImageTypeSpecified = true,
                                                                   LabelFormatType = LabelFormatType.COMMON2D,
                                                                   LabelStockType
                                                                       =
                                                                       LabelStockType.STOCK_4X675_LEADING_DOC_TAB,
                                                                                              //set thermal size,
                                                                   LabelStockTypeSpecified = true,
                                                                   LabelPrintingOrientation =
                                                                       LabelPrintingOrientationType.TOP_EDGE_OF_TEXT_FIRST,
                                                                   LabelPrintingOrientationSpecified = true
                                                               };

            request.RequestedShipment.ShippingDocumentSpecification = new ShippingDocumentSpecification();
            request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail =
                new CommercialInvoiceDetail();
            request.RequestedShipment.ShippingDocumentSpecification.CommercialInvoiceDetail.Format =
                new ShippingDocumentFormat
                    {
                        ImageType = ShippingDocumentImageType.PDF,
                        ImageTypeSpecified = true,
                        StockType = ShippingDocumentStockType.PAPER_LETTER,
                        StockTypeSpecified = true
                    };


            // The doc tab uses custom zone content, and the zones come from GetDocTabValues.
            DocTabContent docTab = new DocTabContent() {DocTabContentType = DocTabContentType.ZONE001,Zone001=GetDocTabValues(request)};
            // The shipper account number is masked on the printed label.
            var dataToMask = new LabelMaskableDataType[] {LabelMaskableDataType.SHIPPER_ACCOUNT_NUMBER};

            request.RequestedShipment.LabelSpecification.CustomerSpecifiedDetail =
                new CustomerSpecifiedLabelDetail
                                                                                           {
                                                                                               DocTabContent = docTab,
                                                                                               MaskedData = dataToMask
                                                                                           };

            //set Customs doc types
            request.RequestedShipment.ShippingDocumentSpecification.ShippingDocumentTypes =
                new[] {RequestedShippingDocumentType.COMMERCIAL_INVOICE};

        }


        /// <summary>
        /// The request parameter is not read. Zones 1 and 2 pull from the two customer references
        /// that SetPackageLineItems adds, so their reference types must stay CUSTOMER_REFERENCE and
        /// DEPARTMENT_NUMBER for these paths to find a value. Zones 5 and 6 print literals computed
        /// now, and the other zones are filled from request or reply paths.
        /// </summary>
        private DocTabZoneSpecification[] GetDocTabValues(ProcessShipmentRequest request)
        {
            var docTabZoneSpecificationReference = new DocTabZoneSpecification
                    {
                        ZoneNumber = "1",
                        Header = "Ref",
                        DataField = "REQUEST/PACKAGE/CustomerReferences[CustomerReferenceType=\"CUSTOMER_REFERENCE\"]/value",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationDepartment = new DocTabZoneSpecification
                    {
                        ZoneNumber = "2",
                        Header = "Dep",
                        DataField = "REQUEST/PACKAGE/CustomerReferences[CustomerReferenceType=\"DEPARTMENT_NUMBER\"]/value",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationShippingDate = new DocTabZoneSpecification
                    {
                        ZoneNumber = "5",
                        Header = "Date",
                        LiteralValue = shipmentData.ShipDate.ToString("ddMMMyy"),
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationWeight = new DocTabZoneSpecification
                    {
                        ZoneNumber = "6",
                        Header = "Wgt",
                        LiteralValue = shipmentData.WeightInPounds + " LBS",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationDeclaredValue = new DocTabZoneSpecification
                    {
                        ZoneNumber = "8",
                        Header = "DV",
                        DataField = "REQUEST/PACKAGE/InsuredValue/Amount",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationShippingCharges = new DocTabZoneSpecification
                    {
                        ZoneNumber = "9",
                        Header = "SHIPPING",
                        DataField = "REPLY/PACKAGE/RATE/ACTUAL/NetCharge/Amount",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationHandlingCharges = new DocTabZoneSpecification
                    {
                        ZoneNumber = "11",
                        Header = "HANDLING",
                        DataField = "REPLY/PACKAGE/RATE/ACTUAL/HandlingCharge/Amount",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationSpecialCharges = new DocTabZoneSpecification
                    {
                        ZoneNumber = "10",
                        Header = "SPECIAL",
                        DataField =
                            "REPLY/PackageRating/PackageRateDetail/BaseCharge/Amount/Value",
                        Justification = DocTabZoneJustificationType.LEFT
                    };
            var docTabZoneSpecificationTotalCharge = new DocTabZoneSpecification
                    {
                        ZoneNumber = "12",
                        Header = "TOTAL",
                        DataField =
                            "REPLY/PackageRating/PackageRateDetail/TotalNetCharge/Amount/Value",
                        Justification = DocTabZoneJustificationType.LEFT
                    };

            // The zones are listed by their ZoneNumber values, except zone 11, which comes last.
            // Each zone is identified by its ZoneNumber, not by its position in the array.
            return new DocTabZoneSpecification[]
                       {
                           docTabZoneSpecificationReference,
                           docTabZoneSpecificationDepartment,
                           docTabZoneSpecificationShippingDate,
                           docTabZoneSpecificationWeight,
                           docTabZoneSpecificationDeclaredValue,
                           docTabZoneSpecificationShippingCharges,
                           docTabZoneSpecificationSpecialCharges,
                           docTabZoneSpecificationTotalCharge,
                           docTabZoneSpecificationHandlingCharges
                       };
        }

        /// <summary>
        /// Builds exactly one package line item. Its weight is in pounds and its dimensions are in
        /// inches, taken directly from shipmentData.
        /// </summary>
        private void SetPackageLineItems(ProcessShipmentRequest request)
        {
            // Passing individual pieces rates
            request.RequestedShipment.RequestedPackageLineItems = new RequestedPackageLineItem[1];
            RequestedPackageLineItem[] requestedPackageLineItemsArray = request.RequestedShipment.RequestedPackageLineItems;
            requestedPackageLineItemsArray[0] = new RequestedPackageLineItem();
            requestedPackageLineItemsArray[0].SequenceNumber = "1";
            requestedPackageLineItemsArray[0].Weight = new Weight
            {
                Value = shipmentData.WeightInPounds,
                Units = WeightUnits.LB
            };
            requestedPackageLineItemsArray[0].Dimensions = new Dimensions
            {
                Length = shipmentData.LengthInches,
                Width = shipmentData.WidthInches,
                Height = shipmentData.HeightInches,
                Units = LinearUnits.IN
            };
            // Two customer references are always created, and they are filled in by index below.
            // The doc tab zones 1 and 2 read them by reference type.
            requestedPackageLineItemsArray[0].CustomerReferences = new[]
            {
                new CustomerReference(),
                new CustomerReference()
            };

            // Every package is described for clearance with the same fixed text, whatever the
            // declared items are.
            requestedPackageLineItemsArray[0].ItemDescriptionForClearance = "Textbooks";

            request.RequestedShipment.RequestedPackageLineItems[0].CustomerReferences[0].CustomerReferenceType
                = CustomerReferenceType.CUSTOMER_REFERENCE;
            request.RequestedShipment.RequestedPackageLineItems[0].CustomerReferences[0].Value
                =shipmentData.ReferenceId ?? "";
            request.RequestedShipment.RequestedPackageLineItems[0].CustomerReferences[1].CustomerReferenceType
                = CustomerReferenceType.DEPARTMENT_NUMBER;
            request.RequestedShipment.RequestedPackageLineItems[0].CustomerReferences[1].Value
                = shipmentData.DepartmentName??"";
        }

        private void SetCommodityDetails(ProcessShipmentRequest request)
        {
            // The shipment customs value is the sum of every item's CustomsValue, in USD. For
            // example, items of 12.50 and 30.00 give 42.50. An empty list gives 0, and a null
            // DeclaredItems throws.
            request.RequestedShipment.CustomsClearanceDetail.CustomsValue
                = new Money
                      {
                          Amount = shipmentData.DeclaredItems.Sum(x => x.CustomsValue),
                          Currency = "USD"
                      };

            // The declaration text and the SOLD purpose are fixed for every shipment.
            // PurposeSpecified has to be true for Purpose to be sent.
            request.RequestedShipment.CustomsClearanceDetail.CommercialInvoice
                = new CommercialInvoice
                      {
                          DeclarationStatement = "Course Materials for Sample College courses",
                          Purpose = PurposeOfShipmentType.SOLD,
                          PurposeSpecified = true
                      };

            //set the list of commodities sent by the caller
            request.RequestedShipment.CustomsClearanceDetail.Commodities = new Commodity[shipmentData.DeclaredItems.Count];
            // Each declared item becomes one commodity at the same index, so the order of the
            // commodities follows DeclaredItems.
            for (int i = 0; i < shipmentData.DeclaredItems.Count; i++)
            {
                var declaredItem = shipmentData.DeclaredItems[i];

                // Each commodity takes its name, value, unit price, weight and quantity from the
                // item. Its description, tariff code, country of manufacture and units are fixed.
                // NumberOfPieces is the quantity as text: a Quantity of 3 gives "3".
                request.RequestedShipment.CustomsClearanceDetail.Commodities[i]
                    = new Commodity
                          {
                              Name = declaredItem.Description,
                              Description = "Textbook",
                              CustomsValue = new Money
                                                 {
                                                     Amount = declaredItem.CustomsValue,
                                                     Currency = "USD"
                                                 },
                              UnitPrice = new Money
                                              {
                                                  Amount = declaredItem.Price,
                                                  Currency = "USD"
                                              },
                              Weight = new Weight
                                           {
                                               Units = WeightUnits.LB,
                                               Value = declaredItem.Weight
                                           },
                              HarmonizedCode = "4901.99.0010",
                              CountryOfManufacture = "US",
                              Quantity = declaredItem.Quantity,
                              QuantitySpecified = true,
                              QuantityUnits = "EA",
                              NumberOfPieces = declaredItem.Quantity.ToString()
                          };
            }
        }

        /// <summary>
        /// Prints tracking, rate, barcode and label details for each completed package, then the
        /// shipment's routing details once. A missing PackageRating or OperationalDetail on a
        /// package throws.
        /// </summary>
        private void ShowShipmentReply(bool isCodShipment, ProcessShipmentReply reply)
        {
            Console.WriteLine("Shipment Reply details:");
            Console.WriteLine("Package details\n");
            // Labels are saved for each package inside this loop, so each one is written and
            // opened through SaveLabel.
            foreach (var completedPackageDetail in reply.CompletedShipmentDetail.CompletedPackageDetails)
            {
                ShowTrackingDetails(completedPackageDetail.TrackingIds);
                ShowPackageRateDetails(completedPackageDetail.PackageRating.PackageRateDetails);
                ShowBarcodeDetails(completedPackageDetail.OperationalDetail.Barcodes);
                ShowShipmentLabels(isCodShipment, reply.CompletedShipmentDetail, completedPackageDetail);
            }
            ShowPackageRouteDetails(reply.CompletedShipmentDetail.OperationalDetail);
        }

        private void ShowShipmentLabels(bool isCodShipment, CompletedShipmentDetail completedShipmentDetail, CompletedPackageDetail packageDetail)
        {
            // The path is built from the first tracking number of this package. For example,
            // tracking number 123 gives "123.txt" in the labels folder. The file is saved only
            // when the first label part has an image.
            if (packageDetail.Label.Parts[0].Image != null)
            {
                string labelPath = "c:\\labels\\";
                string labelFileName = labelPath + packageDetail.TrackingIds[0].TrackingNumber + ".txt";
                SaveLabel(labelFileName, packageDetail.Label.Parts[0].Image);
                // For COD shipments, the return label is taken from the first package of the
                // shipment rather than from packageDetail. Its file name adds "CR" and a .pdf
                // extension.
                if (isCodShipment)
                {
                    labelFileName = labelPath + completedShipmentDetail.CompletedPackageDetails[0].TrackingIds[0].TrackingNumber + "CR" + ".pdf";
                    SaveLabel(labelFileName, completedShipmentDetail.CompletedPackageDetails[0].CodReturnDetail.Label.Parts[0].Image);
                }
            }
        }

        /// <summary>
        /// A null array prints only the heading. Each id prints its tracking number and form id.
        /// </summary>
        private void ShowTrackingDetails(TrackingId[] TrackingIds)
        {
            System.Console.WriteLine("Tracking details");
            if (TrackingIds != null)
            {
                for (int i = 0; i < TrackingIds.Length; i++)
                {
                    System.Console.WriteLine("Tracking # {0} Form ID {1}", TrackingIds[i].TrackingNumber, TrackingIds[i].FormId);
                }
            }
        }

        /// <summary>
        /// The array itself must not be null. Each charge line is printed only when its field is
        /// present.
        /// </summary>
        private void ShowPackageRateDetails(PackageRateDetail[] PackageRateDetails)
        {
            foreach (PackageRateDetail packageRateDetail in PackageRateDetails)
            {
                Console.WriteLine("\nRate details");

                if (packageRateDetail.BillingWeight != null)
                {
                    Console.WriteLine("Billing weight {0} {1}",
                    packageRateDetail.BillingWeight.Value,
                    packageRateDetail.BillingWeight.Units);
                }

                if (packageRateDetail.BaseCharge != null)
                {
                    Console.WriteLine("Base charge {0} {1}",
                    packageRateDetail.BaseCharge.Amount,
                    packageRateDetail.BaseCharge.Currency);
                }

                if (packageRateDetail.TotalSurcharges != null)
                {
                    Console.WriteLine("Total surcharge {0} {1}",
                    packageRateDetail.TotalSurcharges.Amount,
                    packageRateDetail.TotalSurcharges.Currency);
                }

                if (packageRateDetail.Surcharges != null)
                {
                    foreach (Surcharge surcharge in packageRateDetail.Surcharges)
                    {
                        Console.WriteLine(" {0} surcharge {1} {2}",
                        surcharge.SurchargeType,
                        surcharge.Amount.Amount,
                        surcharge.Amount.Currency);
                    }
                }

                if (packageRateDetail.NetCharge != null)
                {
                    Console.WriteLine("Net charge {0} {1}",
                    packageRateDetail.NetCharge.Amount,
                    packageRateDetail.NetCharge.Currency);
                }
            }
        }

        /// <summary>
        /// Both barcode lists are optional. Binary barcodes print only their type, because their
        /// content is not text.
        /// </summary>
        private void ShowBarcodeDetails(PackageBarcodes barcodes)
        {
            Console.WriteLine("\nBarcode details");
            if (barcodes != null)
            {
                if (barcodes.StringBarcodes != null)
                {
                    for (int i = 0; i < barcodes.StringBarcodes.Length; i++)
                    {
                        
                        Console.WriteLine("String barcode {0} Type {1}",
                                          barcodes.StringBarcodes[i].Value,
                                          barcodes.StringBarcodes[i].Type);
                    }
                }
                if (barcodes.BinaryBarcodes != null)
                {
                    for (int i = 0; i < barcodes.BinaryBarcodes.Length; i++)
                    {
                        Console.WriteLine("Binary barcode Type {0}",
                                          barcodes.BinaryBarcodes[i].Type);
                    }
                }
            }
        }

        /// <summary>
        /// Delivery day, date and transit time are printed only when their Specified flag is set.
        /// That flag tells a real value apart from the type's default.
        /// </summary>
        private void ShowPackageRouteDetails(ShipmentOperationalDetail routingDetail)
        {
            Console.WriteLine("\nRouting details");
            Console.WriteLine("URSA prefix {0} suffix {1}",
                              routingDetail.UrsaPrefixCode,
                              routingDetail.UrsaSuffixCode);

            Console.WriteLine("Service commitment {0} Airport ID {1}",
                              routingDetail.DestinationLocationId,
                              routingDetail.AirportId);
            if (routingDetail.DeliveryDaySpecified)
            {
                Console.WriteLine("Delivery day " + routingDetail.DeliveryDay);
            }
            if (routingDetail.DeliveryDateSpecified)
            {
                Console.WriteLine("Delivery date " + routingDetail.DeliveryDate.ToShortDateString());
            }
            if (routingDetail.TransitTimeSpecified)
            {
                Console.WriteLine("Transit time " + routingDetail.TransitTime);
            }
        }

        /// <summary>
        /// FileMode.Create replaces an existing file of the same name, so saving the same tracking
        /// number again overwrites the earlier label.
        /// </summary>
        private void SaveLabel(string labelFileName, byte[] labelBuffer)
        {
            // Write the label to a file.
            FileStream labelFile = new FileStream(labelFileName, FileMode.Create);
            labelFile.Write(labelBuffer, 0, labelBuffer.Length);
            labelFile.Close();
            // The file is closed before DisplayLabel opens it, so the opening program sees the
            // complete content.
            DisplayLabel(labelFileName);
        }
        /// <summary>
        /// With UseShellExecute and the "open" verb, the program registered for the file extension
        /// opens the file. If no program is registered, Process.Start throws.
        /// </summary>
        private void DisplayLabel(String labelFileName)
        {
            ProcessStartInfo info = new ProcessStartInfo(labelFileName);
            info.UseShellExecute = true;
            info.Verb = "open";
            Process.Start(info);
        }

        /// <summary>
        /// Notifications are numbered from 0 in the output. A null Notifications array throws.
        /// </summary>
        private void ShowNotifications(ProcessShipmentReply reply)
        {
            Console.WriteLine("Notifications");
            for (int i = 0; i < reply.Notifications.Length; i++)
            {
                Notification notification = reply.Notifications[i];
                Console.WriteLine("Notification no. {0}", i);
                Console.WriteLine(" Severity: {0}", notification.Severity);
                Console.WriteLine(" Code: {0}", notification.Code);
                Console.WriteLine(" Message: {0}", notification.Message);
                Console.WriteLine(" Source: {0}", notification.Source);
            }
        }

        //---------------------------------------------------------------------------------------------------------------------------------
        //Code below not necessary unless executing from DOS command line 

        private bool usePropertyFile()
        {
            // Always false, so nothing on the path shown switches to reading properties from the
            // file.
            return false;
        }

        /// <summary>
        /// Reads a comma-separated file line by line and returns the second field of the first line
        /// whose first field equals propertyname and that has exactly two fields. For example,
        /// "key,abc" returns "abc", while "key,a,b" is skipped.
        /// </summary>
        private string getProperty(string propertyname)
        {
            try
            {
                string filename = @"C:\filepath\filename.txt"; //update path to file here 
                if (File.Exists(filename))
                {
                    StreamReader r = new StreamReader(filename);
                    // The do-while reads a line before it checks EndOfStream. On an empty file
                    // ReadLine returns null and Split throws, which the catch turns into the "XXX"
                    // default.
                    do
                    {
                        String[] prop = r.ReadLine().Split(',');
                        if (prop[0].Equals(propertyname) && prop.Length == 2)
                        {
                            return prop[1];
                        }
                    } while (!r.EndOfStream);
                }
                // A missing file or no matching line gets the same default as a read failure, so a
                // caller cannot tell these cases apart.
                Console.WriteLine("Property {0} set to default 'XXX'", propertyname);
                return "XXX"; //this value will trigger an error when used
            }
            catch (Exception)
            {
                Console.WriteLine("Property {0} set to default 'XXX'", propertyname);
                return "XXX"; //this value will trigger an error when used
            }
        }

        #region Constants

        /// <summary>
        /// Keys are country codes compared with the default case-sensitive comparer, so "ca" does
        /// not match "CA". Only the keys are read, by SetEtd and by the UsedEtd check. The country
        /// names are not used in the code shown.
        /// </summary>
        public static Dictionary<string, string> EtdEnabledInboundCountries = new Dictionary<string, string>
        {
           {  "AF", "Afghanistan"},
            {
                "AL",
                "Albania"
            },
            {
                "AW",
                "Aruba"
            },
            {
                "AU",
                "Australia"
            },
            {
                "AT",
                "Austria"
            },
            {
                "BH",
                "Bahrain"
            },
            {
                "BB",
                "Barbados"
            },
            {
                "BE",
                "Belgium"
            },
            {
                "BM",
                "Bermuda"
            },
            {
                "CA",
                "Canada"
            },
            {
                "CN",
                "China"
            },
            {
                "HR",
                "Croatia"
            },
            {
                "CY",
                "Cyprus"
            },
            {
                "CZ",
                "Czech Republic"
            },
            {
                "DK",
                "Denmark"
            },
            {
                "GB",
                "Great Britain"
            },
            {
                "EE",
                "Estonia"
            },
            {
                "FI",
                "Finland"
            },
            {
                "FR",
                "France"
            },
            {
                "DE",
                "Germany"
            },
            {
                "GU",
                "Guam"
            },
            {
                "HK",
                "Hong Kong"
            },
            {
                "HU",
                "Hungary"
            },
            {
                "IS",
                "Iceland"
            },
            {
                "IN",
                "India"
            },
            {
                "ID",
                "Indonesia"
            },
            {
                "IE",
                "Ireland"
            },
            {
                "IL",
                "Israel"
            },
            {
                "IT",
                "Italy"
            },
            {
                "JM",
                "Jamaica"
            },
            {
                "JP",
                "Japan"
            },
            {
                "KR",
                "Korea, South"
            },
            {
                "LV",
                "Latvia"
            },
            {
                "LI",
                "Liechtenstein"
            },
            {
                "LT",
                "Lithuania"
            },
            {
                "LU",
                "Luxembourg"
            },
            {
                "MO",
                "Macau"
            },
            {
                "MY",
                "Malaysia"
            },
            {
                "MH",
                "Marshall Islands"
            },
            {
                "MX",
                "Mexico"
            },
            {
                "FM",
                "Micronesia"
            },
            {
                "MC",
                "Monaco"
            },
            {
                "NL",
                "Netherlands"
            },
            {
                "NZ",
                "New Zealand"
            },
            {
                "MP",
                "Northern Mariana Islands"
            },
            {
                "NO",
                "Norway"
            },
            {
                "PS",
                "Palestine Autonomous"
            },
            {
                "PW",
                "Palau"
            },
            {
                "PH",
                "Philippines"
            },
            {
                "PL",
                "Poland"
            },
            {
                "PT",
                "Portugal"
            },
            {
                "PR",
                "Puerto Rico"
            },
            {
                "LC",
                "Saint Lucia"
            },
            {
                "SM",
                "San Marino"
            },
            {
                "SG",
                "Singapore"
            },
            {
                "SK",
                "Slovak Republic"
            },
            {
                "SI",
                "Slovenia"
            },
            {
                "ZA",
                "South Africa"
            },
            {
                "ES",
                "Spain"
            },
            {
                "LK",
                "Sri Lanka"
            },
            {
                "SW",
                "Sweden"
            },
            {
                "SE",
                "Sweden"
            },
            {
                "CH",
                "Switzerland"
            },
            {
                "TH",
                "Thailand"
            },
            {
                "TW",
                "Taiwan"
            }
        };
        #endregion
    }
}
