namespace CalvoRia.Classes
{
    /// <summary>
    /// Fixed endpoint addresses for the gateway's REST API; every request in this library is built
    /// from one of these full URLs.
    /// </summary>
    internal static class APIURLRepository
    {
        private const string _baseURL = "https://api.clickatell.com/rest/";
        private const string _balanceURL = "https://api.clickatell.com/rest/account/balance";
        private const string _sendSMSURL = "https://api.clickatell.com/rest/message";

        /// <summary>
        /// Not used by the shown request paths, which pass the full balance or message URL as the
        /// client base.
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
