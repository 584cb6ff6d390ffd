/*
 * Holds the "balance" value read from the "data" object of a balance reply.
 */
using Newtonsoft.Json;

namespace CalvoRia.Classes
{
    internal class BalanceDataModel
    {
        private float _balance;

        [JsonProperty("balance")]
        public float Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
    }
}
