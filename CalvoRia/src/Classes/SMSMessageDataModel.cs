/*
 * Holds one recipient's entry from a send reply: whether it was accepted, the number it went to,
 * the message ID and an error object. SendSMS returns it to COM callers through
 * ISMSMessageDataModel.
 */
using Newtonsoft.Json;
using CalvoRia.Interfaces;
using System.Runtime.InteropServices;

namespace CalvoRia.Classes
{
    [ClassInterface(ClassInterfaceType.None)]
    public class SMSMessageDataModel : ISMSMessageDataModel
    {
        private bool _accepted;
        private string _cellNumber;
        private string _messageID;
        private ErrorDataModel _messageError;

        [JsonProperty("accepted")]
        public bool Accepted
        {
            get { return _accepted; }
            set { _accepted = value; }
        }

        [JsonProperty("to")]
        public string CellNumber
        {
            get { return _cellNumber; }
            set { _cellNumber = value; }
        }

        [JsonProperty("apiMessageId")]
        public string MessageID
        {
            get { return _messageID; }
            set { _messageID = value; }
        }

        /// <summary>
        /// Null when the reply entry has no "error" key.
        /// </summary>
        [JsonProperty("error")]
        public ErrorDataModel MessageError
        {
            get { return _messageError; }
            set { _messageError = value; }
        }
    }
}
