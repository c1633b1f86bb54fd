/*
 * Checks address validation against the carrier service that the shared Carrier fixture starts. A
 * full address comes back standardized with type 2, one lacking city, state and postal code comes
 * back with type 1, and one lacking a country code is refused with type 0. The Validate helper
 * fills only Street1, so every case here is a single-line address.
 */
using System.Linq;
using Xunit;

namespace DortaTia.Tests
{
    /// <summary>
    /// Joining the Carrier collection starts the fixture's service before these tests and keeps
    /// them from running beside the other carrier tests.
    /// </summary>
    [Collection("Carrier")]
    public class AddressValidationHelperTests
    {
        private static AddressValidationResponse Validate(string street, string city, string state, string postalCode, string countryCode)
        {
            var address = new AddressToValidate { Street1 = street, City = city, State = state, PostalCode = postalCode, CountryCode = countryCode };
            return new AddressValidationHelper(address).ValidateAddress();
        }

        [Fact]
        public void StandardizesAFullUsAddress()
        {
            // The padded, lowercase input shows that the street and city are trimmed and
            // uppercased, the ZIP+4 postal code is kept whole and the code US comes back as the
            // country name.
            AddressValidationResponse response = Validate(" 500 main st ", "boise", "id", "83702-1234", "US");

            Assert.Equal(2, response.AddressValidationResponseType);
            Assert.Equal(new[] { "500 MAIN ST" }, response.StandardizedValidAddress.AddressLines);
            Assert.Equal("BOISE", response.StandardizedValidAddress.City);
            Assert.Equal("ID", response.StandardizedValidAddress.StateProvince);
            Assert.Equal("83702-1234", response.StandardizedValidAddress.PostalCode);
            Assert.Equal("United States", response.StandardizedValidAddress.Country);
        }

        [Fact]
        public void EachHelperValidatesItsOwnAddress()
        {
            var first = new AddressValidationHelper(new AddressToValidate { Street1 = "500 Main St", City = "Boise", State = "ID", PostalCode = "83702", CountryCode = "US" });
            // Both helpers are built before either validates, so a result that mixed up their
            // addresses would show in the cities.
            var second = new AddressValidationHelper(new AddressToValidate { Street1 = "1 Elm St", City = "Denver", State = "CO", PostalCode = "80202", CountryCode = "US" }, false);

            Assert.Equal("BOISE", first.ValidateAddress().StandardizedValidAddress.City);
            Assert.Equal("DENVER", second.ValidateAddress().StandardizedValidAddress.City);
        }

        [Fact]
        public void RatesAnUnmatchedAddressOneAndARefusedOneZero()
        {
            AddressValidationResponse raw = Validate("500 Main St", null, null, null, "US");
            Assert.Equal(1, raw.AddressValidationResponseType);
            Assert.Equal(new[] { "500 MAIN ST" }, raw.StandardizedValidAddress.AddressLines);

            // Leaving out only the country code is enough for a refusal, which carries no
            // standardized address and exactly one detail.
            AddressValidationResponse refused = Validate("500 Main St", "Boise", "ID", "83702", null);
            Assert.Equal(0, refused.AddressValidationResponseType);
            Assert.Null(refused.StandardizedValidAddress);
            Assert.Contains("Country code is required", refused.ValidationDetails.Single().Value);
        }
    }
}
