/*
 * Carries the recipient's contact and address, the ship date, the package's weight and size, the
 * packaging choice and the customs items; the example program fills it from a JSON file by
 * property name.
 */
using System;
using System.Collections.Generic;

namespace DortaTia.Requests
{
    /// <summary>
    /// What the caller sends to create one shipment of one package. The dimensions are strings, as
    /// the courier's Dimensions takes them.
    /// </summary>
    public class InternationalShipmentRequest
    {
        public string ReferenceId { get; set; }
        public string DepartmentName { get; set; }
        /// <summary>
        /// Left at DateTime's default when the JSON omits it; the example program then substitutes
        /// the current local time.
        /// </summary>
        public DateTime ShipDate { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public decimal WeightInPounds { get; set; }
        public string LengthInches { get; set; }
        public string WidthInches { get; set; }
        public string HeightInches { get; set; }
        public bool UsingFedexPackaging { get; set; }
        /// <summary>
        /// An unset value reads SmallBox, the enum's zero member.
        /// </summary>
        public FedExBox FedExBoxType { get; set; }
        public List<CustomsDeclaredItem> DeclaredItems { get; set; }
    }
}
