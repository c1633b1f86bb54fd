// Part of the carrier stand-in (see CarrierServer.cs): the rules of each operation, written from
// what the library sends and reads, and the in-memory store of shipments that they share.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ship = DortaTia.ShipServiceReference;
using Validation = DortaTia.AddressValidationServiceRef;
using Close = DortaTia.CloseSrv;

namespace FedExServices
{
    internal class Carrier
    {
        /// <summary>
        /// Shipments live only in this list, so they are gone when the process stops, whereas the
        /// carrier keeps its shipments on its own side; the ship, delete and close operations all
        /// read and change this one list.
        /// </summary>
        private readonly List<StoredShipment> shipments = new List<StoredShipment>();
        private readonly Random random = new Random();
        private int closes;

        private class StoredShipment
        {
            public string Account;
            public string TrackingNumber;
            public Ship.ServiceType ServiceType;
            public DateTime ShipTime;
            public string Recipient;
            public decimal Weight;
            public decimal NetCharge;
            public bool Closed;
        }

        /// <summary>
        /// The reason a request is refused for its credentials, or null when all four are given.
        /// </summary>
        private static string Refusal(string key, string password, string account, string meter)
        {
            // Credentials are only checked for being present, so any non-empty key, password,
            // account and meter pass here; the carrier's service checks the key and password
            // against registered credentials and refuses unknown ones.
            return new[] { key, password, account, meter }.Any(string.IsNullOrEmpty)
                ? "Authentication failed: key, password, account number and meter number are all required"
                : null;
        }

        public Validation.AddressValidationReply ValidateAddresses(Validation.AddressValidationRequest request)
        {
            Func<Validation.NotificationSeverityType, string, string, Validation.AddressValidationReply> answer = (severity, code, message) =>
                new Validation.AddressValidationReply
                {
                    HighestSeverity = severity,
                    Notifications = new[] { new Validation.Notification { Severity = severity, Source = "addr", Code = code, Message = message } }
                };
            string refusal = Refusal(request.WebAuthenticationDetail?.UserCredential?.Key, request.WebAuthenticationDetail?.UserCredential?.Password,
                request.ClientDetail?.AccountNumber, request.ClientDetail?.MeterNumber);
            if (refusal != null)
            {
                return answer(Validation.NotificationSeverityType.ERROR, "1000", refusal);
            }
            Validation.AddressToValidate[] addresses = request.AddressesToValidate ?? new Validation.AddressToValidate[0];
            if (addresses.Any(x => string.IsNullOrWhiteSpace(x.Address?.CountryCode)))
            {
                return answer(Validation.NotificationSeverityType.ERROR, "2010", "Country code is required for every address");
            }
            Validation.AddressValidationReply reply = answer(Validation.NotificationSeverityType.SUCCESS, "0000", "Success");
            reply.AddressResults = addresses.Select(x => Validate(x.Address)).ToArray();
            return reply;
        }

        private static readonly Dictionary<string, string> postalForms = new Dictionary<string, string>
        {
            { "US", @"^\d{5}(-\d{4})?$" },
            { "CA", @"^[A-Z]\d[A-Z] ?\d[A-Z]\d$" }
        };

        /// <summary>
        /// Addresses are only reshaped, never checked against postal data as the carrier's
        /// validation does: trimmed, upper-cased, empty street lines dropped, and the state chosen
        /// from which fields are present. Example: street "1 main st", city "ottawa", province
        /// "on", postal "k1a 0b1", country "ca" gives "K1A 0B1", which fits the CA form, so the
        /// result is STANDARDIZED; the same address with no province is NORMALIZED, and one with no
        /// city is RAW.
        /// </summary>
        private static Validation.AddressValidationResult Validate(Validation.Address given)
        {
            Func<string, string> clean = text => (text ?? "").Trim().ToUpperInvariant();
            var address = new Validation.Address
            {
                StreetLines = (given.StreetLines ?? new string[0]).Select(clean).Where(x => x.Length > 0).ToArray(),
                City = clean(given.City),
                StateOrProvinceCode = clean(given.StateOrProvinceCode),
                PostalCode = clean(given.PostalCode),
                CountryCode = clean(given.CountryCode)
            };
            try
            {
                address.CountryName = new RegionInfo(address.CountryCode).EnglishName;
            }
            catch (ArgumentException)
            {
                // Not a country the framework knows: the name stays empty.
            }
            bool postalCodeFits = postalForms.ContainsKey(address.CountryCode)
                ? Regex.IsMatch(address.PostalCode, postalForms[address.CountryCode])
                : address.PostalCode.Length > 0;
            bool streetAndCity = address.StreetLines.Length > 0 && address.City.Length > 0;
            Validation.OperationalAddressStateType state = !streetAndCity ? Validation.OperationalAddressStateType.RAW
                : address.StateOrProvinceCode.Length > 0 && postalCodeFits ? Validation.OperationalAddressStateType.STANDARDIZED
                : Validation.OperationalAddressStateType.NORMALIZED;
            return new Validation.AddressValidationResult { State = state, StateSpecified = true, EffectiveAddress = address };
        }

        private static readonly Dictionary<Ship.PackagingType, decimal> packagingCharges = new Dictionary<Ship.PackagingType, decimal>
        {
            { Ship.PackagingType.YOUR_PACKAGING, 0m },
            { Ship.PackagingType.FEDEX_SMALL_BOX, 0.75m },
            { Ship.PackagingType.FEDEX_MEDIUM_BOX, 1.50m },
            { Ship.PackagingType.FEDEX_LARGE_BOX, 3.00m }
        };

        private static Ship.ProcessShipmentReply ShipAnswer(Ship.NotificationSeverityType severity, string code, string message)
        {
            return new Ship.ProcessShipmentReply
            {
                HighestSeverity = severity,
                Notifications = new[] { new Ship.Notification { Severity = severity, Source = "ship", Code = code, Message = message } }
            };
        }

        private static Ship.Money Usd(decimal amount)
        {
            return new Ship.Money { Currency = "USD", Amount = amount };
        }

        private static Ship.ShippingDocument Document(byte[] image)
        {
            return new Ship.ShippingDocument { Parts = new[] { new Ship.ShippingDocumentPart { Image = image } } };
        }

        private static string Describe(Ship.Party party)
        {
            Ship.Address address = party?.Address ?? new Ship.Address();
            return string.Join(", ", new[] { party?.Contact?.PersonName }.Concat(address.StreetLines ?? new string[0])
                .Concat(new[] { address.City, address.StateOrProvinceCode, address.PostalCode, address.CountryCode })
                .Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        public Ship.ProcessShipmentReply ProcessShipment(Ship.ProcessShipmentRequest request)
        {
            Ship.RequestedShipment shipment = request.RequestedShipment ?? new Ship.RequestedShipment();
            Ship.RequestedPackageLineItem package = shipment.RequestedPackageLineItems?.FirstOrDefault();
            Ship.Address recipient = shipment.Recipient?.Address ?? new Ship.Address();
            bool international = recipient.CountryCode != shipment.Shipper?.Address?.CountryCode;
            string refusal = Refusal(request.WebAuthenticationDetail?.UserCredential?.Key, request.WebAuthenticationDetail?.UserCredential?.Password,
                request.ClientDetail?.AccountNumber, request.ClientDetail?.MeterNumber);
            if (refusal == null && (package?.Weight == null || package.Weight.Value <= 0))
            {
                refusal = "The package's weight must be above 0";
            }
            if (refusal == null && ((recipient.StreetLines ?? new string[0]).All(string.IsNullOrWhiteSpace)
                || string.IsNullOrWhiteSpace(recipient.City) || string.IsNullOrWhiteSpace(recipient.CountryCode)))
            {
                refusal = "The recipient's street line, city and country code are required";
            }
            Ship.Commodity[] commodities = shipment.CustomsClearanceDetail?.Commodities ?? new Ship.Commodity[0];
            if (refusal == null && international && commodities.Length == 0)
            {
                refusal = "Commodities are required for an international shipment";
            }
            if (refusal != null)
            {
                return ShipAnswer(Ship.NotificationSeverityType.ERROR, "3000", refusal);
            }

            Ship.ProcessShipmentReply reply = string.IsNullOrWhiteSpace(shipment.Recipient.Contact?.PhoneNumber)
                ? ShipAnswer(Ship.NotificationSeverityType.WARNING, "3050", "The recipient has no phone number")
                : ShipAnswer(Ship.NotificationSeverityType.SUCCESS, "0000", "Success");
            string trackingNumber;
            do
            {
                // The tracking number is twelve random digits, six from each call, drawn again
                // until no stored shipment has it.
                trackingNumber = random.Next(100000, 1000000).ToString() + random.Next(0, 1000000).ToString("D6");
            }
            while (shipments.Any(x => x.TrackingNumber == trackingNumber));

            bool ground = shipment.ServiceType == Ship.ServiceType.FEDEX_GROUND;
            decimal billingWeight = Math.Max(1, Math.Ceiling(package.Weight.Value));
            // Charges come from one fixed formula rather than the carrier's rate tables, which
            // depend on origin, destination and account. Example: FEDEX_GROUND, 2.3 lb in
            // FEDEX_SMALL_BOX, not residential: billing weight 3, base 9.50 + 0.85 × 3 + 0.75 =
            // 12.80, fuel 0.96, discount 1.28, net 12.80 − 1.28 + 0.96 = 12.48. The packaging
            // lookup throws for any packaging type missing from the table.
            decimal baseCharge = (ground ? 9.50m : 18.00m) + (ground ? 0.85m : 1.60m) * billingWeight + packagingCharges[shipment.PackagingType];
            var surcharges = new List<Ship.Surcharge>();
            if (recipient.ResidentialSpecified && recipient.Residential)
            {
                surcharges.Add(new Ship.Surcharge { SurchargeType = "RESIDENTIAL_DELIVERY", Amount = Usd(4.15m) });
            }
            surcharges.Add(new Ship.Surcharge { SurchargeType = "FUEL", Amount = Usd(Math.Round(baseCharge * 0.075m, 2)) });
            decimal surchargeTotal = surcharges.Sum(x => x.Amount.Amount);
            decimal discount = Math.Round(baseCharge * 0.10m, 2);
            decimal netCharge = baseCharge - discount + surchargeTotal;
            bool etd = shipment.SpecialServicesRequested?.SpecialServiceTypes?.Contains(Ship.ShipmentSpecialServiceType.ELECTRONIC_TRADE_DOCUMENTS) == true;
            bool invoice = international && shipment.ShippingDocumentSpecification?.ShippingDocumentTypes?.Contains(Ship.RequestedShippingDocumentType.COMMERCIAL_INVOICE) == true;

            reply.CompletedShipmentDetail = new Ship.CompletedShipmentDetail
            {
                ShipmentRating = new Ship.ShipmentRating
                {
                    ShipmentRateDetails = new[]
                    {
                        new Ship.ShipmentRateDetail
                        {
                            TotalBaseCharge = Usd(baseCharge),
                            TotalFreightDiscounts = Usd(discount),
                            TotalSurcharges = Usd(surchargeTotal),
                            TotalNetChargeWithDutiesAndTaxes = Usd(netCharge)
                        }
                    }
                },
                CompletedPackageDetails = new[]
                {
                    new Ship.CompletedPackageDetail
                    {
                        TrackingIds = new[] { new Ship.TrackingId { TrackingIdType = Ship.TrackingIdType.FEDEX, TrackingIdTypeSpecified = true, TrackingNumber = trackingNumber } },
                        PackageRating = new Ship.PackageRating
                        {
                            PackageRateDetails = new[]
                            {
                                new Ship.PackageRateDetail
                                {
                                    BillingWeight = new Ship.Weight { Units = Ship.WeightUnits.LB, Value = billingWeight },
                                    BaseCharge = Usd(baseCharge),
                                    TotalSurcharges = Usd(surchargeTotal),
                                    Surcharges = surcharges.ToArray(),
                                    NetCharge = Usd(netCharge)
                                }
                            }
                        },
                        OperationalDetail = new Ship.PackageOperationalDetail { AstraHandlingText = ground ? "GROUND" + (etd ? " ETD" : "") : etd ? "INTL GROUND ETD" : null },
                        Label = Document(Label(shipment, trackingNumber, package.Weight.Value))
                    }
                },
                ShipmentDocuments = invoice ? new[] { Document(Invoice(shipment, trackingNumber, commodities)) } : null
            };
            shipments.Add(new StoredShipment
            {
                Account = request.ClientDetail.AccountNumber,
                TrackingNumber = trackingNumber,
                ServiceType = shipment.ServiceType,
                ShipTime = shipment.ShipTimestamp,
                Recipient = Describe(shipment.Recipient),
                Weight = package.Weight.Value,
                NetCharge = netCharge
            });
            return reply;
        }

        /// <summary>
        /// The thermal label in ZPL: shipper, recipient, tracking number, weight and service, the
        /// doc tab zones that carry a literal value, and the tracking number as a barcode.
        /// </summary>
        private static byte[] Label(Ship.RequestedShipment shipment, string trackingNumber, decimal weight)
        {
            var lines = new List<string>
            {
                "FROM: " + Describe(shipment.Shipper),
                "TO: " + Describe(shipment.Recipient),
                "TRK# " + trackingNumber,
                shipment.ServiceType + " " + weight.ToString(CultureInfo.InvariantCulture) + " LB"
            };
            Ship.DocTabZoneSpecification[] zones = shipment.LabelSpecification?.CustomerSpecifiedDetail?.DocTabContent?.Zone001 ?? new Ship.DocTabZoneSpecification[0];
            lines.AddRange(zones.Where(x => x.LiteralValue != null).Select(x => x.Header + ": " + x.LiteralValue));
            var zpl = new StringBuilder("^XA\n^CF0,28\n");
            for (int i = 0; i < lines.Count; i++)
            {
                // The label holds only these text lines and a Code 128 barcode, far less than a
                // carrier label; each line sits 40 dots below the one before, and ^ and ~ are
                // stripped so text cannot be read as ZPL commands.
                zpl.AppendFormat("^FO40,{0}^FD{1}^FS\n", 40 + 40 * i, lines[i].Replace("^", "").Replace("~", ""));
            }
            zpl.AppendFormat("^FO40,{0}^BCN,120,Y,N,N^FD{1}^FS\n^XZ\n", 80 + 40 * lines.Count, trackingNumber);
            return Encoding.ASCII.GetBytes(zpl.ToString());
        }

        /// <summary>
        /// The commercial invoice: a one-page PDF listing each commodity and the total customs value.
        /// </summary>
        private static byte[] Invoice(Ship.RequestedShipment shipment, string trackingNumber, Ship.Commodity[] commodities)
        {
            var lines = new List<string>
            {
                "COMMERCIAL INVOICE",
                "Tracking number: " + trackingNumber + "    Date: " + shipment.ShipTimestamp.ToString("yyyy-MM-dd"),
                "Shipper: " + Describe(shipment.Shipper),
                "Recipient: " + Describe(shipment.Recipient),
                "Purpose: " + shipment.CustomsClearanceDetail.CommercialInvoice?.Purpose + "    " + shipment.CustomsClearanceDetail.CommercialInvoice?.DeclarationStatement,
                "",
                "Name / Quantity / Unit price / Customs value"
            };
            lines.AddRange(commodities.Select(x => string.Format(CultureInfo.InvariantCulture, "{0} / {1} {2} / {3:0.00} / {4:0.00} USD",
                x.Name, x.Quantity, x.QuantityUnits, x.UnitPrice?.Amount, x.CustomsValue?.Amount)));
            lines.Add(string.Format(CultureInfo.InvariantCulture, "Total customs value: {0:0.00} USD", commodities.Sum(x => x.CustomsValue?.Amount ?? 0)));

            var text = new StringBuilder("BT /F1 11 Tf 50 740 Td 16 TL\n");
            foreach (string line in lines)
            {
                text.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
            }
            text.Append("ET");
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // The cross-reference table needs each object's byte offset, which equals its
            // character offset here only because the text is encoded as ASCII.
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            offsets.ForEach(x => pdf.Append(x.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        public Ship.ProcessShipmentReply DeleteShipment(Ship.DeleteShipmentRequest request)
        {
            string refusal = Refusal(request.WebAuthenticationDetail?.UserCredential?.Key, request.WebAuthenticationDetail?.UserCredential?.Password,
                request.ClientDetail?.AccountNumber, request.ClientDetail?.MeterNumber);
            if (refusal != null)
            {
                return ShipAnswer(Ship.NotificationSeverityType.ERROR, "1000", refusal);
            }
            StoredShipment shipment = shipments.FirstOrDefault(x => x.Account == request.ClientDetail.AccountNumber
                && x.TrackingNumber == request.TrackingId?.TrackingNumber && !x.Closed);
            if (shipment == null)
            {
                return ShipAnswer(Ship.NotificationSeverityType.ERROR, "3100", "Invalid tracking number: " + request.TrackingId?.TrackingNumber);
            }
            shipments.Remove(shipment);
            return ShipAnswer(Ship.NotificationSeverityType.SUCCESS, "0000", "Success");
        }

        public Close.GroundCloseReply GroundClose(Close.GroundCloseRequest request)
        {
            Func<Close.NotificationSeverityType, string, string, Close.GroundCloseReply> answer = (severity, code, message) =>
                new Close.GroundCloseReply
                {
                    HighestSeverity = severity,
                    Notifications = new[] { new Close.Notification { Severity = severity, Source = "clos", Code = code, Message = message } }
                };
            string refusal = Refusal(request.WebAuthenticationDetail?.UserCredential?.Key, request.WebAuthenticationDetail?.UserCredential?.Password,
                request.ClientDetail?.AccountNumber, request.ClientDetail?.MeterNumber);
            if (refusal != null)
            {
                return answer(Close.NotificationSeverityType.ERROR, "1000", refusal);
            }
            DateTime upTo = request.TimeUpToWhichShipmentsAreToBeClosedSpecified ? request.TimeUpToWhichShipmentsAreToBeClosed : DateTime.Now;
            // Only ground and international ground shipments of the same account that are not yet
            // closed and were shipped by the cut-off time are closed.
            List<StoredShipment> closing = shipments.Where(x => x.Account == request.ClientDetail.AccountNumber && !x.Closed && x.ShipTime <= upTo
                && (x.ServiceType == Ship.ServiceType.FEDEX_GROUND || x.ServiceType == Ship.ServiceType.INTERNATIONAL_GROUND)).ToList();
            if (closing.Count == 0)
            {
                return answer(Close.NotificationSeverityType.ERROR, "9804", "There are no shipments to close");
            }
            // Manifests are numbered from 1 on each run, since the counter lives only in this
            // object.
            closes++;
            var manifest = new StringBuilder();
            manifest.AppendLine("GROUND CLOSE " + closes + "  ACCOUNT " + request.ClientDetail.AccountNumber + "  UP TO " + upTo.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (StoredShipment shipment in closing)
            {
                shipment.Closed = true;
                manifest.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}  {1}  {2:0.0} LB  {3:0.00} USD", shipment.TrackingNumber, shipment.Recipient, shipment.Weight, shipment.NetCharge));
            }
            manifest.AppendLine(string.Format(CultureInfo.InvariantCulture, "COUNT {0}  TOTAL {1:0.00} USD", closing.Count, closing.Sum(x => x.NetCharge)));
            Close.GroundCloseReply reply = answer(Close.NotificationSeverityType.SUCCESS, "0000", "Success");
            reply.Manifest = new Close.ManifestFile
            {
                FileName = "GroundClose_" + closes + "_" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                File = Encoding.ASCII.GetBytes(manifest.ToString())
            };
            return reply;
        }
    }
}
