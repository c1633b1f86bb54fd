namespace DortaTia
{
    /// <summary>
    /// Holds the four values every courier request needs; each constructor fills all four, so none
    /// start null.
    /// </summary>
    public class AccountDetails
    {
        /// <summary>
        /// FedEx account number
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// key to call FedEx methods
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Password to call FedEx methods
        /// </summary>
        public string Password { get; set; }


        /// <summary>
        /// Meter used to meter tranactions
        /// </summary>
        public string Meter { get; set; }


        /// <summary>
        /// static versions of the account detials
        /// </summary>
        private static string TEST_ACCOUNT = "YOUR_TEST_ACCOUNT_NUMBER";
        private static string TEST_KEY = "YOUR_TEST_KEY";
        private static string TEST_PASSWORD = "YOUR_TEST_PASSWORD";
        private static string TEST_METER = "YOUR_TEST_METER_NUMBER";


        private static string ACCOUNT = "YOUR_ACCOUNT_NUMBER";
        private static string KEY = "YOUR_KEY";
        private static string PASSWORD = "YOUR_PASSWORD";
        private static string METER = "YOUR_METER_NUMBER";

        /// <summary>
        /// How to create the info based on the environment we are using
        /// </summary>
        /// <param name="production"></param>
        public AccountDetails(bool production)
        {
            // A false flag selects the test set; anything else falls through to the production
            // values below.
            if (!production)
            {
                this.Account = TEST_ACCOUNT;
                this.Key = TEST_KEY;
                this.Password = TEST_PASSWORD;
                this.Meter = TEST_METER;
                return;
            }
            this.Account = ACCOUNT;
            this.Key = KEY;
            this.Password = PASSWORD;
            this.Meter = METER;
        }

        /// <summary>
        /// create the account details with our original account number
        /// </summary>
        public AccountDetails()
        {
            // The parameterless form always uses the production values, the same as passing true.
            this.Account = ACCOUNT;
            this.Key = KEY;
            this.Password = PASSWORD;
            this.Meter = METER;
        }


        /// <summary>
        /// Builds a fresh credential wrapper on each call from the current Key and Password, so
        /// later property changes show up in new requests.
        /// </summary>
        internal OpenShipSrv.WebAuthenticationDetail GetWebAuthenticationDetail()
        {
            OpenShipSrv.WebAuthenticationDetail detail = new OpenShipSrv.WebAuthenticationDetail();
            detail.UserCredential = new OpenShipSrv.WebAuthenticationCredential();
            detail.UserCredential.Key = this.Key;
            detail.UserCredential.Password = this.Password;

            return detail;
        }

        /// <summary>
        /// Pairs the account and meter numbers the service expects together in every request.
        /// </summary>
        internal OpenShipSrv.ClientDetail GetClientDetail()
        {
            OpenShipSrv.ClientDetail detail = new OpenShipSrv.ClientDetail();
            detail.AccountNumber = Account;
            detail.MeterNumber = Meter;
            return detail;
        }
    }
}
