/*
 * Turns an HTTP status code into a readable explanation that is appended to request error
 * messages.
 */
using System.Net;

namespace CalvoRia.Classes
{
    internal static class HTTPStatusCodeRepository
    {
        /// <summary>
        /// Matches on the numeric value of the code; any status not listed, such as 500, returns an
        /// empty string, so the caller's text then ends with " - " and nothing after it.
        /// </summary>
        public static string GetHTTPStatusCodeDesc(HttpStatusCode statusCode)
        {
            string statusDesc = "";

            switch ((int)statusCode)
            {
                // RestRequestHelper asks only for codes other than 200 and 202, so the first two
                // entries are not reached from there.
                case 200: statusDesc = "The request was completed successfully"; break;
                case 202: statusDesc = "The request was accepted and the message(s) will be processed"; break;
                case 207: statusDesc = "More than one message was submitted to the Clickatell API. However, not all messages have the same status"; break;
                case 400: statusDesc = "Request Validation failure (missing/invalid parameters or headers)"; break;
                case 401: statusDesc = "Request Authentication failed. Please ensure that a valid Authentication Token has been created and/or verify your Clickatell IP Lockdown settings"; break;
                case 402: statusDesc = "Request could not be processed due to insufficient credits. Please ensure that you have enough credits to send message(s) and try again"; break;
                case 404: statusDesc = "The requested resource does not exist"; break;
                case 405: statusDesc = "The requested resource does not support the requested method"; break;
                case 410: statusDesc = "The mobile number is blocked, delisted or cannot be routed"; break;
                case 429: statusDesc = "Generic rate limiting error. Too many requests issued within the given time limit"; break;
                case 503: statusDesc = "A temporary error has occurred on the Clickatell platform. Please try again later"; break;
            }

            return statusDesc;
        }
    }
}
