using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RestSharp;
using RestSharp.Serializers;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json;
using System.Net;
using Newtonsoft.Json.Linq;

namespace ObteRa.Classes
{
    /// <summary>
    /// Class that provides functions and properties to send requests to the SMSPortal REST API via RestSharp and handle the reponse data
    /// </summary>
    internal class RestRequestHelper
    {
        /// <summary>
        /// Must be non-empty before ExecuteRequest, or the request is never sent.
        /// </summary>
        private string _baseURL;
        /// <summary>
        /// Cleared at the start of ExecuteRequest and of BuildResponseErrorMessage; the early-exit
        /// paths and the exception path overwrite it instead of appending.
        /// </summary>
        private string _requestError;
        private string _authToken;
        private DataFormat _requestFormat;
        private Method _requestMethod;
        /// <summary>
        /// Stays null until AddURLParameter is first called, and is read only for GET requests.
        /// </summary>
        private List<URLParameter> _urlParams;
        /// <summary>
        /// Used only for POST and PUT; any other method ignores it.
        /// </summary>
        private object _jsonData;

        /// <summary>
        /// Function used to prepare and return a RestRequest object based on the data format and request type
        /// </summary>
        /// <returns></returns>
        private RestRequest PrepareRestRequest()
        {
            // declare the request object
            RestRequest request = new RestRequest();
            // set the format for the request
            request.RequestFormat = _requestFormat;
            // set the method for the request
            request.Method = _requestMethod;
            // set the latest API version to be used during the request
            this.SetAPIVersionHeader(request);
            // set the authorisation token for the request
            this.SetTokenHeader(request);
            // check the method to be used to perform the request
            switch (_requestMethod)
            {
                // URL parameters are applied only to GET; for other methods they are silently left
                // out.
                case Method.GET:
                    // check if any URL paramaters have been set
                    if (_urlParams != null)
                    {
                        // set parameters for the request
                        this.SetURLParameters(request);
                    }
                    break;
                // POST and PUT share this branch, so both send a JSON body when JsonData is set.
                case Method.POST:
                case Method.PUT:
                    // check if any JSON data was provided in the request
                    if (_jsonData != null)
                    {
                        // set JSON data serializer
                        request.JsonSerializer = new CustomJSONSerializer();
                        // set the request body data
                        request.AddJsonBody(JObject.Parse(new CustomJSONSerializer().Serialize(_jsonData)));
                    }
                    // The object is turned into JSON text and parsed back into a JObject, so the
                    // body must serialize to a JSON object; a list or plain value makes
                    // JObject.Parse throw.
                    break;
            }
            // return the prepared request
            return request;
        }

        /// <summary>
        /// Set the latest API version as an HTTP header
        /// </summary>
        /// <param name="request"></param>
        private void SetAPIVersionHeader(RestRequest request)
        {
            // add API version header
            request.AddParameter("X-Version", "1", ParameterType.HttpHeader);
        }

        /// <summary>
        /// Set the Auth Token as an HTTP header
        /// </summary>
        /// <param name="request"></param>
        private void SetTokenHeader(RestRequest request)
        {
            // Sends the already encoded "Basic ..." value; if the token was never set, the header
            // value is null.
            request.AddParameter("Authorization", this.AuthToken, ParameterType.HttpHeader);
        }

        /// <summary>
        /// Set all URL parameters for the request
        /// </summary>
        /// <param name="request"></param>
        private void SetURLParameters(RestRequest request)
        {
            // check if any parameters were added to the helper
            if (_urlParams.Count > 0)
            {
                // loop through all of the parameters that were added on helepr creation
                foreach (URLParameter param in _urlParams)
                {
                    // add each parameter to the request
                    request.AddParameter(param.ParamName, param.ParamValue, param.RestParamType);
                }
            }
        }

        /// <summary>
        /// Take the data from the REST Response and generate a representative error message to be logged
        /// </summary>
        /// <param name="response"></param>
        private void BuildResponseErrorMessage(IRestResponse response)
        {
            // clear the last error from the helper
            this._requestError = "";
            // log error message
            this.LogResponseErrorMessage(response);
            // log status description
            this.LogResponseStatusDescription(response);
            // log API error
            this.LogSMSPortalAPIError(response);
        }

        /// <summary>
        /// Log error message from response
        /// </summary>
        /// <param name="response"></param>
        private void LogResponseErrorMessage(IRestResponse response)
        {
            // check if an error message was provided in response
            if (TryParseHelper.TryParseString(response.ErrorMessage) != "")
            {
                // log error
                this.UpdateResponseErrorMessage("Response Error: " + response.ErrorMessage);
            }
        }

        /// <summary>
        /// Log status description of the response
        /// </summary>
        /// <param name="response"></param>
        private void LogResponseStatusDescription(IRestResponse response)
        {
            // check if an error message was provided in response
            if (((response.StatusCode != HttpStatusCode.OK) && (response.StatusCode != HttpStatusCode.Accepted)) && (TryParseHelper.TryParseString(response.StatusDescription) != ""))
            {
                // log error
                this.UpdateResponseErrorMessage("Response Status: " + response.StatusDescription + " - " + HTTPStatusCodeRepository.GetHTTPStatusCodeDesc(response.StatusCode));
            }
        }

        /// <summary>
        /// Deserialize and log API error
        /// </summary>
        /// <param name="response"></param>
        private void LogSMSPortalAPIError(IRestResponse response)
        {
            // Any parse failure is turned into part of the error text instead of being thrown, so
            // the earlier messages survive.
            try
            {
                // check that some content was returned from the server
                if (ObteRa.Classes.TryParseHelper.TryParseString(response.Content) != "")
                {
                    // Deserialize the response data
                    JObject jObj = JObject.Parse(response.Content);
                    // get error data from response
                    JToken jError = jObj["error"];
                    // check that the error was found within the API response
                    if (jError != null)
                    {
                        // deserialze error data
                        ErrorDataModel errorData = JsonConvert.DeserializeObject<ErrorDataModel>(jError.ToString());
                        // check that the error was deserialized
                        if (errorData != null)
                        {
                            // set the last error to the received error from the API
                            this.UpdateResponseErrorMessage("SMSPortal API Error: " + errorData.ErrorCode + " - " + errorData.ErrorDescription);
                        }
                        // The error code and description are joined as written; a missing key
                        // leaves an empty part in the text.
                        errorData = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // log error
                this.UpdateResponseErrorMessage("SMSPortal API Response Error Deserialization Failed: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Function used to update the request error message
        /// </summary>
        /// <param name="errorText"></param>
        private void UpdateResponseErrorMessage(string errorText)
        {
            // check if an error message already exists for the current request
            if (ObteRa.Classes.TryParseHelper.TryParseString(this._requestError) != "")
            {
                // add a semi colon, space and error to end of current error list
                this._requestError += "; " + errorText;
            } 
            else 
            {
                // set the last error to the provided error text
                this._requestError = errorText;
            }
        }

        /// <summary>
        /// Check whether the REST Request failed based on provided helper methods
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool RequestFailed(IRestResponse response)
        {
            // define default response value of false
            bool error = false;
            // define helper flags for blocked status codes
            bool statusCodeFlag = ((response.StatusCode != HttpStatusCode.OK) && (response.StatusCode != HttpStatusCode.Accepted));
            // check if the status defines an error
            if (statusCodeFlag || (response.ResponseStatus != ResponseStatus.Completed))
            {
                // at least one bit in the reponse status flags are true, so consider that an error occurred
                error = true;
            }
            // try and deserialzied the response content
            else if (ObteRa.Classes.TryParseHelper.TryParseString(response.Content) != "")
            {
                // Deserialize the response data; only an object can carry an error
                JObject jObj = JToken.Parse(response.Content) as JObject;
                // get error data from response
                JToken jError = jObj?["error"];
                // check that the error was found within the API response
                if (jError != null)
                {
                    // the deserialized content contains an error flag
                    error = true;
                }
            }
            // no content was returned, so consider that an error occurred
            else { error = true; }
            // finally return the value of the error flag
            return error;
        }
        /// <summary>
        /// Function used to execute the request that was build for the Restsharp helper class
        /// </summary>
        public IRestResponse ExecuteRequest()
        {
            // clear the error from any earlier request
            this._requestError = "";
            // create default response object
            IRestResponse response = null;
            // check if a base URL was specified
            if (ObteRa.Classes.TryParseHelper.TryParseString(_baseURL).Length > 0)
            {
                // check if an Auth Token was specified
                if (ObteRa.Classes.TryParseHelper.TryParseString(this.AuthToken).Length > 0)
                {
                    // create new rest client
                    RestClient client = new RestClient(_baseURL);
                    // prepare the request details and build request object
                    RestRequest request = this.PrepareRestRequest();
                    // perform the request and try get response
                    try
                    {
                        // execute the request we just prepared
                        response = client.Execute(request);
                        // check if an error occurred whilst executing the request
                        if (this.RequestFailed(response))
                        {
                            // build a response error description and update the request error message
                            this.BuildResponseErrorMessage(response);
                        }
                    }
                    catch (Exception ex)
                    {
                        // set the last error to the execution error
                        this._requestError = "Request Execution Error: " + ex.Message;
                    }
                    finally
                    {
                        // dispose of unused objects
                        client = null;
                        // A thrown exception replaces any earlier error text instead of being
                        // appended to it.
                        request = null;
                    }
                }
                else
                {
                    // set the last error to the missing token error
                    this._requestError = "No Authentication Token provided.";
                }
            }
            else
            {
                // set the last error to the missing base URL error
                this._requestError = "No API Base URL Specified.";
            }
            // return the response from the server
            return response;
        }

        /// <summary>
        /// Add a parameter to the URL for the request we are going to make
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="paramType"></param>
        public void AddURLParameter(string name, string value, ParameterType paramType)
        {
            // check if the URL params collection object was created
            if (_urlParams == null)
            {
                // create the URL params collection object
                _urlParams = new List<URLParameter>();
            }
            // add the parameter provided to the collection
            _urlParams.Add(
                // create a new URL parameter using the provided information
                new URLParameter
                {
                    // set name of the parameter
                    ParamName = name,
                    // set value of the parameter
                    ParamValue = value,
                    // set rest param type of the parameter
                    RestParamType = paramType
                }
            );
        }

        /// <summary>
        /// A bool value indicating whether the last transaction error was detected
        /// </summary>
        /// <returns></returns>
        public bool RequestErrorOccurred()
        {
            // return bool value indicated whether an error occured 
            return (ObteRa.Classes.TryParseHelper.TryParseString(this._requestError) != "");
        }

        /// <summary>
        /// Base URL of the SMSPortal REST API
        /// </summary>
        public string BaseURL
        {
            get { return this._baseURL; }
            set { this._baseURL = value; }
        }

        /// <summary>
        /// String containing the last transaction error description
        /// </summary>
        public string LastRequestError
        {
            get { return this._requestError; }
        }

        /// <summary>
        /// Authorisation header for the SMSPortal REST API
        /// </summary>
        /// <value>
        /// User credentials - username|password
        /// </value>
        public string AuthToken
        {
            // Returns the encoded header value, not the "username|password" text that was
            // assigned.
            get
            {
                return this._authToken;
            }
            // Precondition: the value is "username|password". A null value throws
            // NullReferenceException, and a value with no '|' throws IndexOutOfRangeException.
            set 
            {
                // split the creds based on | key
                string username = value.Split('|')[0];
                // Only the first two parts are used, so a password that itself contains '|' is cut
                // at that character.
                string password = value.Split('|')[1];
                // perform base64 encoding on the credentials
                string base64Encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                // prepend Basic to string and store it
                _authToken = "Basic " + base64Encoded; 
            }
        }

        /// <summary>
        /// Format of the request data
        /// </summary>
        public DataFormat RequestFormat
        {
            get { return this._requestFormat; }
            set { this._requestFormat = value; }
        }

        /// <summary>
        /// Method to use to perform the HTTP request
        /// </summary>
        public Method RequestMethod
        {
            get { return this._requestMethod; }
            set { this._requestMethod = value; }
        }

        /// <summary>
        /// JSON data sent as part of a POST, PUT request
        /// </summary>
        public object JsonData
        {
            get { return this._jsonData; }
            set { this._jsonData = value; }
        }
    }
}
