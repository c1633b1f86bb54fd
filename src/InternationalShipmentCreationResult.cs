/*
 * Holds the data returned for an international shipment: the documents to print, FedEx notes and
 * messages, the reply as JSON, the tracking number, the UsedEtd flag and the highest notification
 * severity.
 */
using System.Collections.Generic;

namespace DortaTia
{
    public class InternationalShipmentCreationResult
    {
        public List<ShipmentDoument> Documents { get; set; }
        public List<string> FedExNotes { get; set; }
        /// <summary>
        /// The charge amounts are nullable, so a missing amount stays distinct from zero.
        /// </summary>
        public decimal? BaseCharge { get; set; }
        public decimal? Surcharges { get; set; }
        public decimal? Total { get; set; }
        public decimal? Handling { get; set; }
        public decimal? TotalDiscount { get; set; }

        public string FedExMessage { get; set; }
        public string FedexReplyAsJson { get; set; }
        public string TrackingNumber { get; set; }
        public bool UsedEtd { get; set; }
        public ShipServiceReference.NotificationSeverityType HighestSeverity { get; set; }
    }
}
