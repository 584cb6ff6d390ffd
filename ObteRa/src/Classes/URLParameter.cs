namespace ObteRa.Classes
{
    /// <summary>
    /// Class to represent a URL parameter that will be sent to the server via a REST request
    /// </summary>
    internal class URLParameter
    {
        /// <summary>
        /// The name is passed to RestSharp as given; how it is placed depends on RestParamType.
        /// </summary>
        private string _name;
        private string _val;
        /// <summary>
        /// Decides where RestSharp puts the value, such as query string or header.
        /// </summary>
        private RestSharp.ParameterType _paramType;

        /// <summary>
        /// Name of the URL parameter
        /// </summary>
        public string ParamName
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Value for the provided paramater
        /// </summary>
        public string ParamValue
        {
            get { return this._val; }
            set { this._val = value; }
        }

        /// <summary>
        /// Parameter type to be set for the URL Parameter
        /// </summary>
        public RestSharp.ParameterType RestParamType
        {
            get { return this._paramType; }
            set { this._paramType = value; }
        }
    }
}
