// Stand-in for the SMSPortal REST API that ObteRa calls. Every request needs
// "Authorization: Basic base64(USERNAME:PASSWORD)" of an account given at start. GET v2/Balance
// gives the account's credit; POST BulkMessages sends {"messages":[{"content","destination"}]}.
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace Stubs
{
    class SMSPortalStub : SMSGatewayStub
    {
        public SMSPortalStub(string[] accounts) : base(accounts)
        {
        }

        protected override string GetAccount(HttpListenerRequest request)
        {
            string authorization = request.Headers["Authorization"] ?? "";

            return authorization.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))) : null;
        }

        protected override Reply Route(HttpListenerRequest request, string account, string body)
        {
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /v2/Balance":
                    return Json(200, new JObject(new JProperty("balance", Balance(account))));
                case "POST /BulkMessages":
                    return Json(200, MessageData(JObject.Parse(body)["messages"].Select(m => Send(account, (string)m["content"], (string)m["destination"])).ToList()));
                default:
                    return Error(404, "404", "The requested resource does not exist");
            }
        }
    }
}
