/*
 * Exercises deleting shipments and closing the day's ground shipments against the shared carrier
 * service. Each test first ships the Canadian request built by InternationalShipmentHelperTests,
 * so there is a shipment to delete or close. Closing also writes the manifest to a file, which the
 * tests read back and then remove.
 */
using System.IO;
using System.Text;
using DortaTia.Requests;
using Xunit;

namespace DortaTia.Tests
{
    [Collection("Carrier")]
    public class DeleteAndCloseTests
    {
        [Fact]
        public void DeletesAShipmentJustMade()
        {
            var helper = new InternationalShipmentHelper(InternationalShipmentHelperTests.CanadianRequest());
            string trackingNumber = helper.GetShipmentWithAllCustomsDocuments().TrackingNumber;

            Assert.True(helper.DeleteShipment(trackingNumber));
            // The second delete of the same number must fail because that shipment no longer
            // exists at the carrier.
            Assert.False(helper.DeleteShipment(trackingNumber));
        }

        [Fact]
        public void ClosesGroundShipmentsAndSavesTheManifest()
        {
            InternationalShipmentRequest request = InternationalShipmentHelperTests.CanadianRequest();
            string trackingNumber = new InternationalShipmentHelper(request).GetShipmentWithAllCustomsDocuments().TrackingNumber;

            CloseSrv.GroundCloseReply reply = new CloseHelper().CloseGround();

            Assert.Equal(CloseSrv.NotificationSeverityType.SUCCESS, reply.HighestSeverity);
            // The path the code names is a file of that literal name in the working folder here.
            string manifest = "e:\\shipclerk\\" + reply.Manifest.FileName + ".txt";
            try
            {
                Assert.Equal(reply.Manifest.File, File.ReadAllBytes(manifest));
                // The manifest lists the tracking number, then two spaces, then the recipient's
                // name from the request.
                Assert.Contains(trackingNumber + "  Jean Tremblay", Encoding.ASCII.GetString(reply.Manifest.File));
            }
            finally
            {
                File.Delete(manifest);
            }
        }

        [Fact]
        public void RefusesAnUnknownTrackingNumberAndAnEmptyClose()
        {
            Assert.False(new InternationalShipmentHelper(InternationalShipmentHelperTests.CanadianRequest()).DeleteShipment("000000000000"));

            // Shipments left by earlier tests are closed first and their manifest is removed, so
            // the second close has nothing to close. The file count taken next lets the test show
            // that an empty close writes no manifest.
            CloseSrv.GroundCloseReply first = new CloseHelper().CloseGround();
            if (first.Manifest != null)
            {
                File.Delete("e:\\shipclerk\\" + first.Manifest.FileName + ".txt");
            }
            int files = Directory.GetFiles(".").Length;
            CloseSrv.GroundCloseReply reply = new CloseHelper().CloseGround();

            Assert.Equal(CloseSrv.NotificationSeverityType.ERROR, reply.HighestSeverity);
            Assert.Null(reply.Manifest);
            Assert.Equal("There are no shipments to close", reply.Notifications[0].Message);
            Assert.Equal(files, Directory.GetFiles(".").Length);
        }
    }
}
