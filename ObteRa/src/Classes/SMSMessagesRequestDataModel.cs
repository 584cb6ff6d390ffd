using Newtonsoft.Json;
using System.Collections.Generic;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data model representing a collection of SMS messages to be sent via the API
    /// </summary>
    internal class SMSMessagesRequestDataModel
    {
        /// <summary>
        /// SendSMS always fills this with exactly one message.
        /// </summary>
        private List<SMSRequestDataModel> _messages;

        /// <summary>
        /// Collection of one to many SMSRequestDataModel's representing a collection of messages to be sent via the API
        /// </summary>
        [JsonProperty("messages")]
        public List<SMSRequestDataModel> Messages
        {
            get { return this._messages; }
            set { this._messages = value; }
        }
    }
}
