using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Net;
using ObteRa.Interfaces;

namespace ObteRa.Classes
{
    /// <summary>
    /// Provides functions required to retrieve the SMS balance for an Auth Token passed to the provider via a Rest API
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class BalanceProvider: IBalanceProvider
    {
        /// <summary>
        /// Cleared at the start of each GetBalance; BalanceErrorOccurred treats null and empty alike
        /// as no error.
        /// </summary>
        private string _balanceError;
        /// <summary>
        /// Expected in "username|password" form, because the request helper splits it on '|' when
        /// it is assigned.
        /// </summary>
        private string _authToken;

        /// <summary>
        /// Default constructor used to create a new balance provider
        /// </summary>
        public BalanceProvider()
        {
        }
        /// <summary>
        /// Retrieve the SMS balance for the Auth Token set in the AuthToken property of the balance provider
        /// </summary>
        /// <returns>float</returns>
        public float GetBalance()
        {
            // clear the error from any earlier balance request
            this._balanceError = "";
            // set default balance value
            float balance = 0;
            // declare SMSPortal REST Helper object
            RestRequestHelper restHelper = new RestRequestHelper();
            // set request properties
            restHelper.BaseURL = ObteRa.Classes.APIURLRepository.BalanceURL;
            // A GET sends no body, so the format only sets the request's declared format.
            restHelper.RequestFormat = RestSharp.DataFormat.Json;
            restHelper.RequestMethod = RestSharp.Method.GET;
            // Assigning here runs the helper's encoding setter, which throws if the token is null
            // or holds no '|', before any request is made.
            restHelper.AuthToken = this._authToken;
            // handle TLS 1.2 secure connection
            ServicePointManager.Expect100Continue = true;
            // Set process-wide before the request runs; this replaces the protocol list for every
            // other connection in the process, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // execute the request
            RestSharp.IRestResponse response = restHelper.ExecuteRequest();
            // Parsing errors are caught here, but ExecuteRequest has already run outside this
            // block, so nothing it throws reaches this handler.
            try
            {
                // check if connection and authentication were successful
                if (restHelper.RequestErrorOccurred() == false)
                {
                    // check that some data was returned from the server
                    if (ObteRa.Classes.TryParseHelper.TryParseString(response.Content) != "")
                    {
                        // Deserialize the response data
                        JObject jObj = JObject.Parse(response.Content);
                        // get balance data
                        JToken jData = jObj["balance"];
                        // check if the balance could be found in the response object
                        if (jData != null)
                        {
                            // convert the balance value to a float
                            balance = (float)jData;
                        }
                    }
                    else
                    {
                        // Reached when the helper reports no error but the server returned no
                        // body; the balance stays 0.
                        this._balanceError = "Balance Response Error: No Response Content returned from SMSPortal Server";
                    }
                }
                else
                {
                    // Passes on the helper's message, which may join several causes separated by
                    // "; ".
                    this._balanceError = restHelper.LastRequestError;
                }
            }
            catch (Exception ex)
            {
                // Invalid JSON or a balance value that cannot convert to float ends up here, and
                // the balance returned is 0.
                this._balanceError = "Balance Response Deserialization Error: " + ex.Message;
            }
            finally
            {
                // dispose of unecessary objects
                restHelper = null;
                // A 0 return means a zero balance only when BalanceErrorOccurred is false.
                response = null;
            }
            // return the SMS balance
            return balance;
        }

        /// <summary>
        /// Check if any errors have occured whilst processing the balance request
        /// </summary>
        /// <returns>bool</returns>
        public bool BalanceErrorOccurred()
        {
            // Null and empty both count as no error, since TryParseString turns null into "".
            return (ObteRa.Classes.TryParseHelper.TryParseString(this.LastBalanceError) != "");
        }

        /// <summary>
        /// Authorisation header for the SMSPortal REST API
        /// </summary>
        public string AuthToken
        {
            get { return this._authToken; }
            set { this._authToken = value; }
        }

        /// <summary>
        /// Error that occurred during the last balance retrieval attempt
        /// </summary>
        public string LastBalanceError
        {
            get { return this._balanceError; }
        }
    }
}
