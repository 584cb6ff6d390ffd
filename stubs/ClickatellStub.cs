// Stand-in for the Clickatell REST API that CalvoRia calls. Every request needs "X-Version: 1"
// and "Authorization: Bearer TOKEN" of an account given at start. GET account/balance gives the
// account's credit; POST message sends {"text","to":[...],"maxMessageParts"} to each number.
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Net;

namespace Stubs
{
    class ClickatellStub : SMSGatewayStub
    {
        public ClickatellStub(string[] accounts) : base(accounts)
        {
        }

        protected override string GetAccount(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"] ?? "";

            return authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
        }

        protected override Reply Route(HttpListenerRequest request, string account, string body)
        {
            if (request.Headers["X-Version"] != "1")
            {
                return Error(400, "101", "Invalid or missing X-Version header");
            }

            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /account/balance":
                    return Json(200, new JObject(new JProperty("data", new JObject(new JProperty("balance", Balance(account))))));
                case "POST /message":
                    JObject message = JObject.Parse(body);
                    string text = (string)message["text"];

                    if (Parts(text) > (int)message["maxMessageParts"])
                    {
                        return Error(400, "113", "Maximum message parts exceeded");
                    }

                    return Json(202, MessageData(message["to"].Select(to => Send(account, text, (string)to)).ToList()));
                default:
                    return Error(404, "404", "The requested resource does not exist");
            }
        }
    }
}
