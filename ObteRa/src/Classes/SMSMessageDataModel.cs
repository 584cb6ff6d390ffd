using Newtonsoft.Json;
using ObteRa.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data Model that represents a single SMS message
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class SMSMessageDataModel: ISMSMessageDataModel
    {
        /// <summary>
        /// Deserialized from the per-message "accepted" flag; it is false when the key is absent.
        /// </summary>
        private bool _accepted;
        /// <summary>
        /// Holds the number the API echoes back under "to", which may differ from what the caller
        /// passed in before formatting.
        /// </summary>
        private string _cellNumber;
        private string _messageID;
        /// <summary>
        /// Null unless the API attached an error object to this particular message.
        /// </summary>
        private ErrorDataModel _messageError;

        /// <summary>
        /// Boolean flag indicating whether the SMS message was accepted by the API
        /// </summary>
        [JsonProperty("accepted")]
        public bool Accepted
        {
            get { return this._accepted; }
            set { this._accepted = value; }
        }

        /// <summary>
        /// Cell phone number of the SMS message recipient
        /// </summary>
        [JsonProperty("to")]
        public string CellNumber
        {
            get { return this._cellNumber; }
            set { this._cellNumber = value; }
        }

        /// <summary>
        /// ID that the SMSPortal API assigned to the SMS message
        /// </summary>
        [JsonProperty("apiMessageId")]
        public string MessageID
        {
            get { return this._messageID; }
            set { this._messageID = value; }
        }

        /// <summary>
        /// Data model indicating if any errors were returned with specific sms message
        /// </summary>
        [JsonProperty("error")]
        public ErrorDataModel MessageError
        {
            get { return this._messageError; }
            set { this._messageError = value; }
        }
    }
}
