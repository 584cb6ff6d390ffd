/*
 * Holds the "message" array from the "data" object of a send reply, with one SMSMessageDataModel
 * per recipient.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace CalvoRia.Classes
{
    internal class SMSResponseDataModel
    {
        private List<SMSMessageDataModel> _messages;

        [JsonProperty("message")]
        public List<SMSMessageDataModel> Messages
        {
            get { return _messages; }
            set { _messages = value; }
        }
    }
}
