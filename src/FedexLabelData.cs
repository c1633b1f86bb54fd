/*
 * Carries the recipient, package, reference and customs details for a shipping label request as
 * plain settable properties with no logic of their own.
 */
using System.Collections.Generic;

namespace DortaTia
{
    public class FedexLabelData
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string ReferenceID { get; set; }
        /// <summary>
        /// Weight and dimensions are stored as strings, so parsing and range checks fall to
        /// whatever code reads them.
        /// </summary>
        public string WeightInPounds { get; set; }
        public string LengthInches { get; set; }
        public string WidthInches { get; set; }
        public string HeightInches { get; set; }
        public string Inumber { get; set; }
        public string Email { get; set; }
        public bool ShipOut { get; set; }
        public string PoNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string Department { get; set; }
        public decimal InsuredValue { get; set; }
        
        /// <summary>
        /// Left null by the constructor, so callers must assign a list before adding customs items.
        /// </summary>
        public List<CustomsDeclaredItem> CustomsDeclaredItems { get; set; }

        public FedexLabelData()
        {
        }
    }
}
