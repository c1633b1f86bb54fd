/*
 * Describes an address awaiting validation as settable strings, with an optional list of declared
 * customs items and no behavior of its own.
 */
using System.Collections.Generic;


namespace DortaTia
{
    public class AddressToValidate
    {
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until assigned.
        /// </summary>
        public List<CustomsDeclaredItem> CustomsDeclaredItems { get; set; }
        public AddressToValidate()
        {
            //empty constructor
        }
    }
}
