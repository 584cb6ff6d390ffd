using Newtonsoft.Json;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data model used to serialize an SMS message to be sent to an SMSPortal API
    /// </summary>
    internal class SMSRequestDataModel
    {
        /// <summary>
        /// Serialized as "content" and sent as given.
        /// </summary>
        private string _messageText;
        /// <summary>
        /// Serialized as "destination"; SendSMS has already removed spaces and swapped a leading 0
        /// for 27.
        /// </summary>
        private string _cellNumber;

        /// <summary>
        /// Message to be sent in the SMS
        /// </summary>
        [JsonProperty("content")]
        public string MessageText
        {
            get { return this._messageText; }
            set { this._messageText = value; }
        }

        /// <summary>
        /// Cell Number the SMS will be sent to
        /// </summary>
        [JsonProperty("destination")]
        public string CellNumber
        {
            get { return this._cellNumber; }
            set { this._cellNumber = value; }
        }
    }
}
