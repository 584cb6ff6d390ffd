/*
 * Lets RestSharp write request bodies with Json.NET, so JsonProperty names such as "text", "to"
 * and "maxMessageParts" appear in the POST body; the constructor sets only ContentType.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace CalvoRia.Classes
{
    internal class CustomJSONSerializer : ISerializer
    {
        public CustomJSONSerializer()
        {
            ContentType = "application/json";
        }
        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public string RootElement { get; set; }
        public string Namespace { get; set; }
        public string DateFormat { get; set; }
        public string ContentType { get; set; }
    }
}
