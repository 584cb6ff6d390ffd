/*
 * Maps the API's error object ("code", "description", "documentation") to properties.
 * RestRequestHelper reads one from a top-level "error" key to build its error text, and
 * SMSMessageDataModel carries one per recipient. COM clients see it only through IErrorDataModel.
 */
using Newtonsoft.Json;
using CalvoRia.Interfaces;
using System.Runtime.InteropServices;

namespace CalvoRia.Classes
{
    [ClassInterface(ClassInterfaceType.None)]
    public class ErrorDataModel : IErrorDataModel
    {
        private string _errorCode;
        private string _errorDescription;
        private string _documentationLink;

        [JsonProperty("code")]
        public string ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        [JsonProperty("description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
            set { _errorDescription = value; }
        }

        [JsonProperty("documentation")]
        public string DocumentationLink
        {
            get { return _documentationLink; }
            set { _documentationLink = value; }
        }
    }
}
