/*
 * Forms the JSON body of a send request: the message text, the recipient list and the part limit,
 * serialized as "text", "to" and "maxMessageParts".
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CalvoRia.Classes
{
    internal class SMSRequestDataModel
    {
        private String _messageText;
        private List<String> _cellNumbers;
        private int _concatType;

        /// <summary>
        /// Creates the list on first use and skips a number already present by exact string match,
        /// so "27821234567" added twice is sent once.
        /// </summary>
        public void AddCellRecipient(String cellNumber)
        {
            if (_cellNumbers == null)
            {
                _cellNumbers = new List<String>();
            }

            if (!_cellNumbers.Contains(cellNumber))
            {
                _cellNumbers.Add(cellNumber);
            }
        }

        [JsonProperty("text")]
        public String MessageText
        {
            get { return _messageText; }
            set { _messageText = value; }
        }

        /// <summary>
        /// Null until the first recipient is added.
        /// </summary>
        [JsonProperty("to")]
        public List<String> CellNumbers
        {
            get { return _cellNumbers; }
            set { _cellNumbers = value; }
        }

        [JsonProperty("maxMessageParts")]
        public int ConcatType
        {
            get { return _concatType; }
            set { _concatType = value; }
        }
    }
}
