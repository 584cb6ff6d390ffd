using System;

namespace ObteRa.Classes
{
    /// <summary>
    /// Class used to store all the URLs used to interact with the SMSPortal REST API
    /// </summary>
    internal static class APIURLRepository
    {
        /// <summary>
        /// The environment variable SMSPORTAL_API_URL when it is set, else the fixed address. Kept
        /// without a trailing path so that the URLs below can be built by appending a resource name.
        /// </summary>
        private static readonly string _baseURL = Environment.GetEnvironmentVariable("SMSPORTAL_API_URL") ?? "https://rest.smsportal.com/";
        /// <summary>
        /// This endpoint sits under the v2 path.
        /// </summary>
        private static readonly string _balanceURL = _baseURL + "v2/Balance";
        /// <summary>
        /// Resolves to the base URL followed by "BulkMessages", with no version segment.
        /// </summary>
        private static readonly string _sendSMSURL = _baseURL + "BulkMessages";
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
