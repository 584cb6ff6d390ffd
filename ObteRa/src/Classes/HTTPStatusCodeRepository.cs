/*
 * Maps an HTTP status code to a fixed description, which RestRequestHelper adds after the server's
 * own status text when a response is neither OK nor Accepted.
 */
using System.Net;

namespace ObteRa.Classes
{
    /// <summary>
    /// Class used to store HTTP status code descriptions
    /// </summary>
    internal static class HTTPStatusCodeRepository
    {
        /// <summary>
        /// Get the description for the HTTP Status Code passed to the function
        /// </summary>
        /// <param name="statusCode"></param>
        /// <returns></returns>
        public static string GetHTTPStatusCodeDesc(System.Net.HttpStatusCode statusCode)
        {
            // Stays empty for any code without a case below, such as 403 or 502, so callers get an
            // empty string and never null; the status message built by RestRequestHelper then ends
            // in a bare " - ".
            string desc = "";
            // Casting to int lets each case be written as a plain number.
            switch ((int)statusCode)
            {
                // 200 and 202 are never looked up by RestRequestHelper, because it logs a status
                // description only when the status is neither OK nor Accepted.
                case 200:
                    desc = "The request was completed successfully";
                    break;
                case 202:
                    desc = "The request was accepted and the message(s) will be processed";
                    break;
                // RestRequestHelper treats only 200 and 202 as success, so a 207 counts as a
                // failure and this text is logged for it.
                case 207:
                    desc = "More than one message was submitted to the SMSPortal API. However, not all messages have the same status";
                    break;
                case 400:
                    desc = "Request Validation failure (missing/invalid parameters or headers)";
                    break;
                case 401:
                    desc = "Request Authentication failed. Please ensure that a valid Authentication Token has been created and/or verify your SMSPortal IP Lockdown settings";
                    break;
                case 402:
                    desc = "Request could not be processed due to insufficient credits. Please ensure that you have enough credits to send message(s) and try again";
                    break;
                case 404:
                    desc = "The requested resource does not exist";
                    break;
                case 405:
                    desc = "The requested resource does not support the requested method";
                    break;
                case 410:
                    desc = "The mobile number is blocked, delisted or cannot be routed";
                    break;
                case 429:
                    desc = "Generic rate limiting error. Too many requests issued within the given time limit";
                    break;
                case 500:
                    desc = "An Internal Server Error has occurred";
                    break;
                case 503:
                    desc = "A temporary error has occurred on the SMSPortal platform. Please try again later";
                    break;
            }
            return desc;
        }
    }
}
