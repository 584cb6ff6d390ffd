namespace ObteRa.Classes
{
    /// <summary>
    /// Custom serializer that uses Newtonsoft.Json to serialize RestSharp request bodies to JSON
    /// </summary>
    internal class CustomJSONSerializer : RestSharp.Serializers.ISerializer
    {
        /// <summary>
        /// Default constructor to set the content type for the custom serializer
        /// </summary>
        public CustomJSONSerializer()
        {
            // Set in the constructor because RestSharp reads ContentType from the serializer when
            // it writes the body.
            ContentType = "application/json";
        }

        /// <summary>
        /// Serializes the object passed to the serializer to JSON
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Serialize(object obj)
        {
            // serialize the object to JSON
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }

        #region ISerializer Members
        /// <summary>
        /// These members exist only to satisfy RestSharp's ISerializer; Serialize does not read
        /// them.
        /// </summary>
        public string RootElement { get; set; }

        public string Namespace { get; set; }

        public string DateFormat { get; set; }

        public string ContentType {get; set; }
        #endregion
    }
}
