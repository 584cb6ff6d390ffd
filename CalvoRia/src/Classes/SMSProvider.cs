/*
 * Sends one SMS to a single number for COM and .NET callers. SendSMS picks the allowed part count
 * from the message length and normalises the number. It wraps both in SMSRequestDataModel and
 * POSTs them through a fresh RestRequestHelper with the stored AuthToken. The first entry of the
 * reply's "data.message" array becomes the result. Failures do not throw; they leave a message in
 * LastSMSError, checked with SMSErrorOccurred.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalvoRia.Interfaces;
using RestSharp;
using System;
using System.Runtime.InteropServices;

namespace CalvoRia.Classes
{
    [ClassInterface(ClassInterfaceType.None)]
    public class SMSProvider : ISMSProvider
    {
        /// <summary>
        /// A message of up to 160 characters is sent as one part; longer ones are measured in
        /// 153-character parts.
        /// </summary>
        private const int MSG_MAX_LENGTH = 160;
        private const int MSG_PART_LENGTH = 153;
        private string _smsError;
        private string _authToken;

        public SMSProvider()
        {
            
        }

        /// <summary>
        /// Returns the maxMessageParts value, from 1 to 3: 160 characters gives 1, 200 leaves 47
        /// after the first 153 and gives 2, and 400 leaves 247 and gives 3. Anything longer is
        /// still 3, and a null message throws to the caller before any request is made.
        /// </summary>
        private int GetSMSConcatType(string message)
        {
            int concatVal = 1;

            if (message.Length > MSG_MAX_LENGTH)
            {
                if (message.Substring(MSG_PART_LENGTH).Length > MSG_PART_LENGTH)
                {
                    concatVal = 3;
                }
                else
                {
                    concatVal = 2;
                }
            }

            return concatVal;
        }

        /// <summary>
        /// Removes spaces and turns a leading 0 into country code 27, so "082 123 4567" becomes
        /// "27821234567". A null number throws.
        /// </summary>
        private String FormatCellNumber(String cellNumber)
        {
            String newNumber = cellNumber;

            newNumber = newNumber.Replace(" ", "");

            if (newNumber.StartsWith("0"))
            {
                newNumber = "27" + newNumber.Substring(1);
            }

            return newNumber;
        }

        /// <summary>
        /// Sends to a single recipient and returns that recipient's result, or null. A null
        /// response from the helper makes response.Content throw inside the try block, which
        /// records it as an SMS Response Deserialization Error.
        /// </summary>
        public SMSMessageDataModel SendSMS(string cellNumber, string message)
        {
            // Cleared first so the error state covers only this call.
            _smsError = "";
            SMSResponseDataModel smsResp = null;
            SMSMessageDataModel smsMsg = null;

            int concatVal = GetSMSConcatType(message);
            cellNumber = FormatCellNumber(cellNumber);

            SMSRequestDataModel dataModel = new SMSRequestDataModel();
            dataModel.MessageText = message;
            dataModel.AddCellRecipient(cellNumber);
            dataModel.ConcatType = concatVal;

            RestRequestHelper helper = new RestRequestHelper();
            helper.BaseURL = APIURLRepository.SendSMSURL;
            helper.RequestFormat = DataFormat.Json;
            helper.RequestMethod = Method.POST;
            helper.AuthToken = _authToken;
            helper.JsonData = dataModel;

            IRestResponse response = helper.ExecuteRequest();
                            
            try
            {
                // The helper error is copied but the body is still read, so a reply carrying both
                // an error and a "data" entry returns that entry with the error set.
                if (helper.RequestErrorOccurred())
                {
                    _smsError = helper.LastRequestError;
                }

                // An empty body overwrites any copied helper error with the no-content message.
                if (TryParseHelper.TryParseString(response.Content) != "")
                {
                    JToken content = JObject.Parse(response.Content);
                    JToken smsRespToken = content["data"];

                    if (smsRespToken != null)
                    {
                        if (smsRespToken["message"] != null)
                        {
                            smsResp = JsonConvert.DeserializeObject<SMSResponseDataModel>(smsRespToken.ToString());
                            smsRespToken = null;

                            // Only the first entry is returned; an empty list leaves the result
                            // null.
                            if (smsResp.Messages.Count > 0)
                            {
                                smsMsg = smsResp.Messages[0];
                            }
                        }
                    }
                }
                else
                {
                    _smsError = "SMS Response Error: No Response Content returned from Clickatell Server";
                }
            }
            catch (Exception ex)
            {
                _smsError = "SMS Response Deserialization Error: " + ex.Message;
            }
            finally
            {
                dataModel = null;
                smsResp = null;
                helper = null;
                response = null;
            }

            return smsMsg;
        }
        
        public Boolean SMSErrorOccurred()
        {
            return TryParseHelper.TryParseString(_smsError)  != "";
        }

        public String AuthToken
        {
            get { return _authToken; }
            set { _authToken = value; }
        }

        public String LastSMSError
        {
            get { return _smsError; }
        }
    }
}
