using System.Collections.Generic;

namespace DortaTia
{
    /// <summary>
    /// ValidationDetails is created in the constructor, so callers can add to it without checking
    /// for null.
    /// </summary>
    public class AddressValidationResponse
    {
        public AddressValidationResponse()
        {
            ValidationDetails = new List<KeyValuePair<string, string>>();
        }
        /// <summary>
        /// This defines how good the validated address is based on the chance that FedEx can deliver a package there
        /// </summary>
        public int AddressValidationResponseType { get; set; }

        /// <summary>
        /// This is the address that was validated by FedEx. You should use this value if you are wanting
        /// to use fedex to ship to that address
        /// </summary>
        public StandardizedValidAddress StandardizedValidAddress { get; set; }

        /// <summary>
        /// These are the details as to why FedEx came up with the above respons type
        /// </summary>
        public List<KeyValuePair<string, string>> ValidationDetails{ get; set; }
    }

    /// <summary>
    /// Copied from the effective address of the first result; the fields are null when the service
    /// leaves them out.
    /// </summary>
    public class StandardizedValidAddress
    {
        public List<string> AddressLines { get; set; }
        public string City { get; set; }
        public string StateProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
    }
}
