/*
 * Reads the account balance for COM and .NET callers. GetBalance builds a fresh RestRequestHelper
 * on each call, with the balance URL and the stored AuthToken, and runs a GET. It then pulls the
 * "data" object out of the JSON reply into BalanceDataModel. Failures never throw; they leave 0 as
 * the result and a message in LastBalanceError, so callers must check BalanceErrorOccurred after
 * each call to tell a real zero balance from a failure.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalvoRia.Interfaces;
using RestSharp;
using System;
using System.Runtime.InteropServices;

namespace CalvoRia.Classes
{
    /// <summary>
    /// With no class interface, COM clients reach this class only through the members of
    /// IBalanceProvider.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class BalanceProvider : IBalanceProvider
    {
        private string _balanceError;
        private string _authToken;

        public BalanceProvider()
        {
            
        }

        public float GetBalance()
        {
            // Cleared at the start of each call, so the error state describes the latest call
            // only.
            _balanceError = "";
            BalanceDataModel balData = null;
            float balLevel = 0;

            RestRequestHelper helper = new RestRequestHelper();
            helper.BaseURL = APIURLRepository.BalanceURL;
            helper.RequestFormat = DataFormat.Json;
            helper.RequestMethod = Method.GET;
            helper.AuthToken = _authToken;

            IRestResponse response = helper.ExecuteRequest();

            if (!helper.RequestErrorOccurred())
            {
                try
                {
                    if (TryParseHelper.TryParseString(response.Content) != "")
                    {
                        JToken balDataToken = JObject.Parse(response.Content)["data"];
                        // A reply with no "data" key leaves the result at 0 and records no error.
                        if (balDataToken != null)
                        {
                            balData = JsonConvert.DeserializeObject<BalanceDataModel>(balDataToken.ToString());
                            if (balData != null)
                            {
                                balLevel = balData.Balance;
                            }
                            balDataToken = null;
                        }
                    }
                    else
                    {
                        _balanceError = "Balance Response Error: No Response Content returned from Clickatell Server";
                    }
                }
                catch (Exception ex)
                {
                    _balanceError = "Balance Response Deserialization Error: " + ex.Message;
                }
                finally
                {
                    balData = null;
                    helper = null;
                    response = null;
                }
            }
            else
            {
                // Copies the helper's transport, status or API error text, for example "No
                // Authentication Token provided." when AuthToken is empty.
                _balanceError = helper.LastRequestError;
            }

            return balLevel;
        }

        public Boolean BalanceErrorOccurred()
        {
            return TryParseHelper.TryParseString(LastBalanceError) != "";
        }

        public String AuthToken
        {
            get { return _authToken; }
            set { _authToken = value; }
        }

        public String LastBalanceError
        {
            get { return _balanceError; }
        }
    }
}
