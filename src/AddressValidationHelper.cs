using System;
using System.Collections.Generic;
using System.Linq;
using DortaTia.AddressValidationServiceRef;

namespace DortaTia
{
    /// <summary>
    /// Validates one address per instance against the courier service and rates how deliverable it
    /// is.
    /// </summary>
    public class AddressValidationHelper
    {
        private AddressValidationRequest request;

        /// <summary>
        /// Each instance keeps its own address and account.
        /// </summary>
        private AccountDetails account;
        private AddressToValidate Address;

        /// <summary>
        /// create the validation helper to be able to validate the given address
        /// </summary>
        /// <param name="address"></param>
        public AddressValidationHelper(AddressToValidate address)
        {
            Address = address;
            // This constructor always targets production.
            account = new AccountDetails(true);
        }

        /// <summary>
        /// create the psudo validator for either the test environment or the production environment
        /// </summary>
        /// <param name="address"></param>
        /// <param name="production"></param>
        public AddressValidationHelper(AddressToValidate address, bool production)
        {
            Address = address;
            account = new AccountDetails(production);
        }

        /// <summary>
        /// Call FedEx to have it validate the address
        /// </summary>
        /// <returns></returns>
        public AddressValidationResponse ValidateAddress()
        {
            // The request is built from this helper's address and account at call time.
            request = CreateAddressValidationRequest();

            //Initialize the service
            AddressValidationService service = new AddressValidationService();

            AddressValidationResponse response = new AddressValidationResponse();
            try
            {
                //This is the call to the Fedex service
                AddressValidationReply reply = service.addressValidation(request);

                //fill the logging system with what fedex says.
                foreach (var detail in reply.Notifications)
                {
                    // Every notification is copied, whatever its severity, so callers can see why
                    // the rating came out as it did.
                    response.ValidationDetails.Add(new KeyValuePair<string,string>(detail.Code, detail.Message));
                }

                //check if there are any major errors
                if (reply.HighestSeverity == NotificationSeverityType.SUCCESS || 
                    reply.HighestSeverity == NotificationSeverityType.NOTE ||
                    reply.HighestSeverity == NotificationSeverityType.WARNING)
                {        
                    //rate the address details if we have any address results.
                    if (reply.AddressResults.Any())
                    {
                        // Only the first result is rated, even if the service returns several.
                        AddressValidationResult result = reply.AddressResults.First();
                        if (result.StateSpecified)
                        {
                            // A normalized or standardized state scores 2; any other state, or no
                            // state at all, scores 1.
                            if (result.State == OperationalAddressStateType.NORMALIZED || result.State == OperationalAddressStateType.STANDARDIZED)
                            {
                                response.AddressValidationResponseType = 2;
                            }
                            else
                            {
                            
                                response.AddressValidationResponseType = 1;
                            }
                        }
                        else
                        {
                       
                            response.AddressValidationResponseType = 1;
                        }

                    }
                    else
                    {
             
                        // A successful reply with no results scores 0 and returns early, so the
                        // standardized address stays null.
                        response.AddressValidationResponseType = 0;
                        return response;
                    }
                }
                else
                {
             
                    // Any severity above WARNING scores 0 and returns early with no standardized
                    // address.
                    response.AddressValidationResponseType = 0;
                    return response;
                }
                // Reached only when at least one result exists, so First() cannot throw here.
                AddressValidationResult res = reply.AddressResults.First();
                response.StandardizedValidAddress = new StandardizedValidAddress()
                {
                    AddressLines = res.EffectiveAddress.StreetLines.ToList(),
                    City = res.EffectiveAddress.City,
                    Country = res.EffectiveAddress.CountryName,
                    CountryCode = res.EffectiveAddress.CountryCode,
                    PostalCode = res.EffectiveAddress.PostalCode,
                    StateProvince = res.EffectiveAddress.StateOrProvinceCode
                };
                return response;
            }
            catch (Exception exception)
            {
                // Any failure, including a null member of the reply, is turned into a score of 0
                // and an "Error" detail instead of being thrown to the caller.
                Console.WriteLine(exception.Message);
                response.AddressValidationResponseType = 0;
                
                response.ValidationDetails.Add(new KeyValuePair<string, string>("Error", exception.Message));
                return response;
            }
        }

        /// <summary>
        /// A helper function to wrap the authentication details in the correct wrapper needed by FedEx
        /// </summary>
        /// <returns></returns>
        private WebAuthenticationDetail SetWebAuthenticationDetail()
        {
            WebAuthenticationDetail detail = new WebAuthenticationDetail();
            detail.UserCredential = new WebAuthenticationCredential();
            detail.UserCredential.Key = account.Key;
            detail.UserCredential.Password = account.Password;
            return detail;
        }

        /// <summary>
        /// create the request to give to fedex to give the details of the request.
        /// </summary>
        /// <returns></returns>
        private AddressValidationRequest CreateAddressValidationRequest()
        {
            AddressValidationRequest request = new AddressValidationRequest();

            request.WebAuthenticationDetail = SetWebAuthenticationDetail();
            request.ClientDetail = new AddressValidationServiceRef.ClientDetail();
            request.ClientDetail.AccountNumber = account.Account;
            request.ClientDetail.MeterNumber = account.Meter;
            request.TransactionDetail = new TransactionDetail();
            // A fixed id is sent, so replies cannot be told apart by transaction id.
            request.TransactionDetail.CustomerTransactionId = "***Address Validation Request***";
            request.Version = new VersionId();
            // Local time is sent as the effective timestamp; the Specified flag must be true or
            // the timestamp is left out of the request.
            request.InEffectAsOfTimestamp = System.DateTime.Now;
            request.InEffectAsOfTimestampSpecified = true;
            SetAddress(request);
            return request;
        }


        /// <summary>
        /// Use the given address and add it to the request.
        /// </summary>
        /// <param name="request"></param>
        private void SetAddress(AddressValidationRequest request)
        {
            // Exactly one address is sent per request, which matches the single result rated
            // above.
            request.AddressesToValidate = new AddressValidationServiceRef.AddressToValidate[1];

            request.AddressesToValidate[0] = new AddressValidationServiceRef.AddressToValidate()
            {
                ClientReferenceId = "FedExLibrary Validation",
                Address = new AddressValidationServiceRef.Address()
                {
                    StreetLines = new string[] {Address.Street1, Address.Street2},
                    PostalCode = Address.PostalCode,
                    City = Address.City,
                    StateOrProvinceCode = Address.State,
                    CountryCode = Address.CountryCode

                }
            };


        }
    }
}
