using Newtonsoft.Json;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data model used to deserialize an SMSPortal API response to an SMS balance retrieval request
    /// </summary>
    internal class BalanceDataModel
    {
        /// <summary>
        /// Holds 0 until a response is deserialized into this model.
        /// </summary>
        private float _balance;

        /// <summary>
        /// The SMS message balance for the account linked to the Auth Token provided in a balance retrieval request
        /// </summary>
        [JsonProperty("balance")]
        public float Balance
        {
            get { return this._balance; }
            set { this._balance = value; }
        }
    }
}
