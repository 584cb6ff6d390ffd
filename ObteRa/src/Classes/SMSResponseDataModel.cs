using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data model to represent a collection of SMSMessageDataModels returned by the SMSPortal API
    /// </summary>
    internal class SMSResponseDataModel
    {
        /// <summary>
        /// Bound to the "message" key of the response's "data" object; SendSMS reads only the first
        /// entry.
        /// </summary>
        private List<SMSMessageDataModel> _messages;

        /// <summary>
        /// Collection of messages that were delivered or not delivered via the SMSPortal API
        /// </summary>
        [JsonProperty("message")]
        public List<SMSMessageDataModel> Messages
        {
            get { return this._messages; }
            set { this._messages = value; }
        }
    }
}
