using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ObteRa.Interfaces;

namespace ObteRa.Classes
{
    /// <summary>
    /// Class that provides SMS services via the SMSPortal REST API
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SMSProvider: ISMSProvider
    {
        /// <summary>
        /// Only GetSMSConcatType reads these limits: messages up to 160 characters count as one
        /// part, and longer ones are counted in 153-character parts.
        /// </summary>
        private const int MSG_MAX_LENGTH = 160;
        /// <summary>
        /// Example: a 200-character message leaves 47 characters after the first 153, giving 2
        /// parts; a 400-character one leaves 247, giving 3, which is also the cap.
        /// </summary>
        private const int MSG_PART_LENGTH = 153;

        /// <summary>
        /// Set from the helper's error or from local parsing failures; null means no error recorded
        /// yet.
        /// </summary>
        private string _smsError;
        /// <summary>
        /// Kept in raw "username|password" form and encoded only when it is handed to the request
        /// helper.
        /// </summary>
        private string _authToken;

        /// <summary>
        /// Default constructor used to create a new SMS Provider class
        /// </summary>
        public SMSProvider()
        {
        }

        /// <summary>
        /// Calculate the number of SMS message parts required based on the total message length
        /// </summary>
        /// <param name="message"></param>
        /// <returns>int</returns>
        private int GetSMSConcatType(string message)
        {
            // set default concat value to 1
            int concat = 1;
            // check if the message was longer than the max allowed 1 part message
            if (message.Length > MSG_MAX_LENGTH)
            {
                // check if the remaining message length was greater than the max character length per message again
                if (message.Substring(MSG_PART_LENGTH).Length > MSG_PART_LENGTH)
                {
                    // the message will be sent in three parts, so set that flag value
                    concat = 3;
                }
                else
                {
                    // the message will be sent in two parts, so set that flag value
                    concat = 2;
                }
            }
            // return the flag value
            return concat;
        }

        /// <summary>
        /// Format the cell phone number to a valid number for South Africa
        /// </summary>
        /// <param name="cellNumber"></param>
        /// <returns>str</returns>
        private string FormatCellNumber(string cellNumber)
        {
            // set a default return value
            string formattedCell = cellNumber;
            // remove any spaces from the cell number
            formattedCell = formattedCell.Replace(" ", "");
            // check if the cell starts with a 0
            if (formattedCell.StartsWith("0"))
            {
                // replace the leading 0 with 27
                formattedCell = "27" + formattedCell.Substring(1);
            }
            // return the formatted cell number
            return formattedCell;
        }

        /// <summary>
        /// Send an SMS message to the supplied cell number
        /// </summary>
        /// <param name="cellNumber"></param>
        /// <param name="message"></param>
        /// <returns>SMSMessageDataModel</returns>
        public SMSMessageDataModel SendSMS(string cellNumber, string message)
        {
            // clear the error from any earlier send
            this._smsError = "";
            // set response data objects
            SMSResponseDataModel sendResponseData = null;
            // Stays null unless the response carries a non-empty data.message array, so callers
            // must check for null.
            SMSMessageDataModel messageData = null;
            // determine number of concatenated messages required for the message
            this.GetSMSConcatType(message);
            // format cell number
            cellNumber = this.FormatCellNumber(cellNumber);
            // prepare json data object for request
            SMSRequestDataModel request = new SMSRequestDataModel()
            {
                MessageText = message, 
                CellNumber = cellNumber
            };
            // The API expects a list of messages, so the single message is wrapped in one.
            List<SMSRequestDataModel> requests = new List<SMSRequestDataModel>();
            requests.Add(request);
            SMSMessagesRequestDataModel requestData = new SMSMessagesRequestDataModel()
            {
                Messages = requests
            };
            // declare SMSPortal REST Helper object
            RestRequestHelper restHelper = new RestRequestHelper();
            // set request properties
            restHelper.BaseURL = ObteRa.Classes.APIURLRepository.SendSMSURL;
            restHelper.RequestFormat = RestSharp.DataFormat.Json;
            restHelper.RequestMethod = RestSharp.Method.POST;
            // Throws before any request if the token is null or has no '|'; that exception is not
            // caught in this method.
            restHelper.AuthToken = this._authToken;
            restHelper.JsonData = requestData;
            // execute the request
            RestSharp.IRestResponse response = restHelper.ExecuteRequest();
            try
            {
                // first check if a global error occurred
                if (restHelper.RequestErrorOccurred() == true)
                {
                    // Not an early return: the body is still parsed, because a failed send can
                    // carry per-message detail as well.
                    this._smsError = restHelper.LastRequestError;
                }
                // check if some data was returned from the server
                if (ObteRa.Classes.TryParseHelper.TryParseString(response.Content) != "")
                {
                    // Deserialize the response data
                    JObject jObj = JObject.Parse(response.Content);
                    // get message data
                    JToken jData = jObj["data"];
                    // check if the message data was found within the API response
                    if (jData != null)
                    {
                        // check if the message was nested within the data object
                        if (jData["message"] != null)
                        {
                            // deserialize the response data
                            sendResponseData = Newtonsoft.Json.JsonConvert.DeserializeObject<SMSResponseDataModel>(jData.ToString());
                            // dispose of unecessary data objects
                            jData = null;
                            // check if any data was provided in the response
                            if (sendResponseData.Messages.Count > 0)
                            {
                                // get the first message in the array
                                messageData = sendResponseData.Messages[0];
                            }
                        }
                    }
                }
                else
                {
                    // Replaces any helper error recorded above, so only the empty-content message
                    // is kept.
                    this._smsError = "SMS Response Error: No Response Content returned from SMSPortal Server";
                }
            }
            catch (Exception ex)
            {
                // A null response also ends up here, since reading its content throws, and this
                // replaces the helper's own message.
                this._smsError = "SMS Response Deserialization Error: " + ex.Message;
            }
            finally
            {
                // dispose of unecessary objets
                request = null;
                // The returned message model stays valid because it is referenced separately from
                // this container.
                sendResponseData = null;
                restHelper = null;
                response = null;
            }
            // return the data of the sent message
            return messageData;
        }

        /// <summary>
        /// Check if any errors have occured whilst processing the SMS request
        /// </summary>
        /// <returns>bool</returns>
        public bool SMSErrorOccurred()
        {
            // Null and empty both count as no error.
            return (ObteRa.Classes.TryParseHelper.TryParseString(this._smsError) != "");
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
        /// Error that occurred during the last SMS send attempt
        /// </summary>
        public string LastSMSError
        {
            get { return this._smsError; }
        }
    }
}
