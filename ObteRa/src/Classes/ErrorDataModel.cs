using Newtonsoft.Json;
using ObteRa.Interfaces;
using System.Runtime.InteropServices;

namespace ObteRa.Classes
{
    /// <summary>
    /// Data model used to deserialize an SMSPortal API response with an error
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ErrorDataModel: IErrorDataModel
    {
        /// <summary>
        /// All three fields are filled only from the "error" object of an API response; any key
        /// that is absent stays null.
        /// </summary>
        private string _errorCode;
        private string _errorDescription;
        /// <summary>
        /// Filled from the "documentation" key; the request helper's error text uses only the code
        /// and description.
        /// </summary>
        private string _documentationLink;

        /// <summary>
        /// The API Response error code
        /// </summary>
        [JsonProperty("code")]
        public string ErrorCode
        {
            get { return this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// The API Response error description
        /// </summary>
        [JsonProperty("description")]
        public string ErrorDescription 
        {
            get { return this._errorDescription; }
            set { this._errorDescription = value; }
        }

        /// <summary>
        /// The SMSPortal documentation link relating to the API error returned
        /// </summary>
        [JsonProperty("documentation")]
        public string DocumentationLink 
        {
            get { return this._documentationLink; }
            set { this._documentationLink = value; }
        }
    }
}
