using System;

namespace CalvoRia.Classes
{
    /// <summary>
    /// Endpoint addresses for the gateway's REST API; every request in this library is built
    /// from one of these full URLs. The base address is the environment variable
    /// CLICKATELL_API_URL when it is set, else the fixed address.
    /// </summary>
    internal static class APIURLRepository
    {
        private static readonly string _baseURL = Environment.GetEnvironmentVariable("CLICKATELL_API_URL") ?? "https://api.clickatell.com/rest/";
        private static readonly string _balanceURL = _baseURL + "account/balance";
        private static readonly string _sendSMSURL = _baseURL + "message";

        /// <summary>
        /// Not used by the requests of this library, which pass the full balance or message URL as
        /// the client base.
        /// </summary>
        public static string APIBaseURL
        {
            get { return _baseURL; }
        }

        public static string BalanceURL
        {
            get { return _balanceURL; }
        }

        public static string SendSMSURL
        {
            get { return _sendSMSURL; }
        }
    }
}
