namespace ObteRa.Classes
{
    /// <summary>
    /// Class used to store all the URLs used to interact with the SMSPortal REST API
    /// </summary>
    internal static class APIURLRepository
    {
        /// <summary>
        /// Kept without a trailing path so that the send URL below can be built by appending a
        /// resource name.
        /// </summary>
        private const string _baseURL = "https://rest.smsportal.com/";
        /// <summary>
        /// Written out in full rather than built from the base URL because this endpoint sits under
        /// the v2 path.
        /// </summary>
        private const string _balanceURL = "https://rest.smsportal.com/v2/Balance";
        /// <summary>
        /// Resolves to the base URL followed by "BulkMessages", with no version segment.
        /// </summary>
        private const string _sendSMSURL = _baseURL + "BulkMessages";
        /// <summary>
        /// Base URL for the SMSPortal REST API
        /// </summary>
        public static string APIBaseURL
        {
            get { return _baseURL; }
        }

        /// <summary>
        /// URL to retrieve the balance for the account linked to a particular Authentication Token or IP Address
        /// </summary>
        public static string BalanceURL
        {
            get { return _balanceURL; }
        }

        /// <summary>
        /// URL used to send SMS messages via the SMSPortal REST Bulk SMS Messages API
        /// </summary>
        public static string SendSMSURL
        {
            get { return _sendSMSURL; }
        }
    }
}
