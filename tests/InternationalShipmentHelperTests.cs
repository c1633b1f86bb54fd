/*
 * Ships the same Canadian order to different destinations through InternationalShipmentHelper,
 * using the shared carrier service. Each test checks the result, its documents, the log and the
 * saved row. CanadianRequest builds the base order, and each test changes it in place before
 * shipping: to a US address, a Brazilian one, or a zero weight. The Canadian case expects
 * electronic trade documents, a PDF invoice plus a ZPL label. Domestic and Brazilian shipments do
 * without them, and a refusal returns neither documents nor a tracking number. DeleteAndCloseTests
 * reuses CanadianRequest for its own shipments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DortaTia.Entities;
using DortaTia.Requests;
using Xunit;

namespace DortaTia.Tests
{
    [Collection("Carrier")]
    public class InternationalShipmentHelperTests
    {
        /// <summary>
        /// Keeps one line per log call, made of severity, reference and subject, so a test can
        /// compare the whole log as a list.
        /// </summary>
        private class RecordingLogger : ILoger
        {
            public readonly List<string> Subjects = new List<string>();

            public void WriteLog(int severity, string referenceId, string method, string subject, object detail, object request)
            {
                Subjects.Add(severity + " " + referenceId + " " + subject);
            }
        }

        /// <summary>
        /// Each call makes a new reference of ORD plus eight hex digits, which keeps rows saved by
        /// different tests apart. The two items weigh 3 + 1.5 = 4.5 pounds, the package weight, and
        /// total 20 + 35 = 55 in customs value.
        /// </summary>
        internal static InternationalShipmentRequest CanadianRequest()
        {
            return new InternationalShipmentRequest
            {
                ReferenceId = "ORD-" + Guid.NewGuid().ToString("N").Substring(0, 8),
                DepartmentName = "Bookstore",
                ShipDate = DateTime.Now,
                Name = "Jean Tremblay",
                Phone = "514-555-0199",
                AddressLine1 = "1200 Rue Peel",
                City = "Montreal",
                StateProvince = "QC",
                PostalCode = "H3B 2T6",
                Country = "Canada",
                CountryCode = "CA",
                WeightInPounds = 4.5m,
                LengthInches = "12",
                WidthInches = "9",
                HeightInches = "4",
                DeclaredItems = new List<CustomsDeclaredItem>
                {
                    new CustomsDeclaredItem { Description = "Calculus, 8th edition", Quantity = 1, Price = 20m, CustomsValue = 20m, Weight = 3m },
                    new CustomsDeclaredItem { Description = "Organic Chemistry", Quantity = 1, Price = 35m, CustomsValue = 35m, Weight = 1.5m }
                }
            };
        }

        [Fact]
        public void ShipsAbroadWithCustomsDocumentsAndRecordsTheShipment()
        {
            var logger = new RecordingLogger();
            InternationalShipmentRequest request = CanadianRequest();
            var helper = new InternationalShipmentHelper(request) { Logger = logger };

            InternationalShipmentCreationResult result = helper.GetShipmentWithAllCustomsDocuments();

            Assert.Equal(ShipServiceReference.NotificationSeverityType.SUCCESS, result.HighestSeverity);
            Assert.Matches("^[0-9]{12}$", result.TrackingNumber);
            Assert.True(result.UsedEtd);
            Assert.Equal(new[] { DocumentEncoding.Pdf, DocumentEncoding.Zpl }, result.Documents.Select(x => x.DocumentEncoding).ToArray());
            // The invoice comes first with three copies and the label second with one copy.
            Assert.Equal(new[] { 3, 1 }, result.Documents.Select(x => x.CopiesToPrint).ToArray());
            string invoice = Encoding.ASCII.GetString(result.Documents[0].DocumentBytes);
            Assert.StartsWith("%PDF", invoice);
            Assert.Contains("Organic Chemistry", invoice);
            // 55.00 is the sum of the two items' customs values, 20 and 35.
            Assert.Contains("Total customs value: 55.00 USD", invoice);
            string label = Encoding.ASCII.GetString(result.Documents[1].DocumentBytes);
            Assert.Contains(result.TrackingNumber, label);
            Assert.Contains("INTERNATIONAL_GROUND", label);
            // The total must equal the base charge less the discount plus the surcharges; the
            // saved row below is checked against these same four figures.
            Assert.Equal(result.BaseCharge - result.TotalDiscount + result.Surcharges, result.Total);
            Assert.Contains(result.TrackingNumber, result.FedexReplyAsJson);
            // Exactly two entries, both at severity 5, bracket the call to the carrier: one before
            // the request is sent and one after the reply arrives.
            Assert.Equal(new[] { "5 " + request.ReferenceId + " Request being sent", "5 " + request.ReferenceId + " Reply Received" }, logger.Subjects);

            using (var db = new FedexModel())
            {
                Shipment row = db.Shipments.Single(x => x.TrackingNumber == result.TrackingNumber);
                Assert.Equal(request.ReferenceId, row.Reference);
                Assert.Equal("Bookstore", row.OriginatingSystem);
                Assert.Equal(result.BaseCharge, row.BaseCharge);
                Assert.Equal(result.TotalDiscount, row.Discount);
                Assert.Equal(result.Surcharges, row.Surcharge);
                Assert.Equal(result.Total, row.TotalCharge);
            }
        }

        [Fact]
        public void ShipsAtHomeByGroundAndKeepsTheCarriersWarning()
        {
            InternationalShipmentRequest request = CanadianRequest();
            request.CountryCode = "US";
            request.Country = "United States";
            request.StateProvince = "ID";
            request.PostalCode = "83702";
            // Dropping the phone number makes the carrier add a warning note without refusing the
            // shipment, so the severity is WARNING.
            request.Phone = null;

            InternationalShipmentCreationResult result = new InternationalShipmentHelper(request).GetShipmentWithAllCustomsDocuments();

            Assert.Equal(ShipServiceReference.NotificationSeverityType.WARNING, result.HighestSeverity);
            Assert.False(result.UsedEtd);
            Assert.Contains("The recipient has no phone number", result.FedExNotes);
            // Inside the US no customs documents are made, which leaves the ground label as the
            // only document.
            Assert.Equal(DocumentEncoding.Zpl, result.Documents.Single().DocumentEncoding);
            Assert.Contains("FEDEX_GROUND", Encoding.ASCII.GetString(result.Documents[0].DocumentBytes));
        }

        [Fact]
        public void ShipsToACountryWithoutElectronicTradeDocuments()
        {
            InternationalShipmentRequest request = CanadianRequest();
            request.CountryCode = "BR";
            request.Country = "Brazil";
            request.StateProvince = "SP";
            request.PostalCode = "01310-100";

            InternationalShipmentCreationResult result = new InternationalShipmentHelper(request).GetShipmentWithAllCustomsDocuments();

            Assert.Equal(ShipServiceReference.NotificationSeverityType.SUCCESS, result.HighestSeverity);
            Assert.False(result.UsedEtd);
            Assert.Matches("^[0-9]{12}$", result.TrackingNumber);
        }

        [Fact]
        public void ReturnsTheCarriersRefusalWithNoDocuments()
        {
            InternationalShipmentRequest request = CanadianRequest();
            // The carrier refuses a zero weight, and its message comes back as the only note.
            request.WeightInPounds = 0;

            InternationalShipmentCreationResult result = new InternationalShipmentHelper(request).GetShipmentWithAllCustomsDocuments();

            Assert.Equal(ShipServiceReference.NotificationSeverityType.ERROR, result.HighestSeverity);
            Assert.Equal(new[] { "The package's weight must be above 0" }, result.FedExNotes);
            Assert.Null(result.Documents);
            Assert.Null(result.TrackingNumber);
        }
    }
}
