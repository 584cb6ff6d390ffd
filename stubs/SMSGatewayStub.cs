// Shared part of the two SMS gateway stand-ins (ClickatellStub, SMSPortalStub): the accounts and
// their credit given at start, the parts a text needs, the check of each destination number and
// the charge for each accepted message.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;

namespace Stubs
{
    abstract class SMSGatewayStub
    {
        private Dictionary<string, decimal> _balances = new Dictionary<string, decimal>();

        /// <summary>
        /// Each account is "CREDENTIAL=BALANCE".
        /// </summary>
        protected SMSGatewayStub(string[] accounts)
        {
            foreach (string account in accounts)
            {
                int split = account.LastIndexOf('=');
                _balances[account.Substring(0, split)] = decimal.Parse(account.Substring(split + 1), CultureInfo.InvariantCulture);
            }
        }

        public Reply Handle(HttpListenerRequest request, string body)
        {
            try
            {
                string account = GetAccount(request);

                if (account == null || !_balances.ContainsKey(account))
                {
                    return Error(401, "001", "Authentication failed");
                }

                return Route(request, account, body);
            }
            catch (Exception)
            {
                return Error(400, "101", "Invalid or missing parameters");
            }
        }

        /// <summary>
        /// The account's credential as the request gives it, or null.
        /// </summary>
        protected abstract string GetAccount(HttpListenerRequest request);

        protected abstract Reply Route(HttpListenerRequest request, string account, string body);

        protected decimal Balance(string account)
        {
            return _balances[account];
        }

        /// <summary>
        /// 160 characters fit in one part; a longer text goes in parts of 153.
        /// </summary>
        protected static int Parts(string text)
        {
            return text.Length <= 160 ? 1 : (text.Length + 152) / 153;
        }

        /// <summary>
        /// Refuses a number that is not in international form (digits only, no leading 0);
        /// otherwise charges the account a credit a part and gives the message a new id.
        /// </summary>
        protected JObject Send(string account, string text, string to)
        {
            JObject result = new JObject(new JProperty("accepted", false), new JProperty("to", to), new JProperty("apiMessageId", ""), new JProperty("error", null));

            if (Regex.IsMatch(to, "^[1-9][0-9]*$"))
            {
                _balances[account] -= Parts(text);
                result["accepted"] = true;
                result["apiMessageId"] = Guid.NewGuid().ToString("N");
            }
            else
            {
                result["error"] = ErrorObject("105", "Invalid destination address");
            }

            return result;
        }

        protected static Reply Json(int status, JObject body)
        {
            return new Reply(status, "application/json", body.ToString(Formatting.None));
        }

        protected static Reply Error(int status, string code, string description)
        {
            return Json(status, new JObject(new JProperty("error", ErrorObject(code, description))));
        }

        /// <summary>
        /// The wrapper around a list of per-message results: {"data":{"message":[...]}}.
        /// </summary>
        protected static JObject MessageData(IEnumerable<JObject> results)
        {
            return new JObject(new JProperty("data", new JObject(new JProperty("message", new JArray(results)))));
        }

        private static JObject ErrorObject(string code, string description)
        {
            return new JObject(new JProperty("code", code), new JProperty("description", description), new JProperty("documentation", "Error " + code + " of the stand-in"));
        }
    }
}
