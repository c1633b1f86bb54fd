//references under this same namespace
using DortaTia.OpenShipSrv;

namespace DortaTia
{
    /// <summary>
    /// Holds the label request's results. OriginalReply keeps the full service reply for any fields
    /// not copied out here.
    /// </summary>
    public class FedexLabelResults
    {
        public string Password { get; set; }
        public string EmailLabelUrl { get; set; }
        public string UserId { get; set; }
        public NotificationSeverityType HighestSeverity { get; set; }
        public string TrackingNumber { get; set; }
        public string JobId { get; set; }
        public string[] Message { get; set; }
        //this is the reply that comes back from the request
        public CreateOpenShipmentReply OriginalReply { get; set; }

        public FedexLabelResults()
        {
        }       
    }
}
