using System;

namespace DortaTia.Entities
{
    /// <summary>
    /// One shipment recorded after the courier's reply; the charges are null when the reply gave no
    /// amount.
    /// </summary>
    public class Shipment
    {
        public int Id { get; set; }
        public DateTime DateCreated { get; set; }
        public decimal? BaseCharge { get; set; }
        public decimal? Discount { get; set; }
        public string FedExNotesJson { get; set; }
        public string FedExReplyJson { get; set; }
        public decimal? Handling { get; set; }
        public string OriginatingSystem { get; set; }
        public string Reference { get; set; }
        public decimal? Surcharge { get; set; }
        public decimal? TotalCharge { get; set; }
        public string TrackingNumber { get; set; }
    }
}
