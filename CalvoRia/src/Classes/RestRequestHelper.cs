/*
 * Runs one REST call against the gateway and turns any failure into a single text message. The
 * caller sets BaseURL, AuthToken, RequestMethod and RequestFormat, plus JsonData for POST/PUT or
 * URL parameters for GET. It then calls ExecuteRequest and checks RequestErrorOccurred and
 * LastRequestError. ExecuteRequest builds a RestClient on the full URL and a request with version
 * and bearer headers, then asks RequestFailed whether to gather error text from the transport, the
 * HTTP status and the JSON "error" object. Errors are kept in a field rather than thrown.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.Net;

namespace CalvoRia.Classes
{
    internal class RestRequestHelper
    {
        private string _baseURL;
        private string _requestError;
        private string _authToken;
        private DataFormat _requestFormat;
        private Method _requestMethod;
        private List<URLParameter> _urlParams;
        private Object _jsonData;

        /// <summary>
        /// Adds the version and Authorization headers for every method; GET also gets the stored
        /// URL parameters, POST and PUT the JSON body, and other methods neither.
        /// </summary>
        private RestRequest PrepareRestRequest()
        {
            RestRequest request = new RestRequest();
            request.RequestFormat = _requestFormat;
            request.Method = _requestMethod;
            SetAPIVersionHeader(request);
            SetTokenHeader(request);

            switch (_requestMethod)
            {
                case Method.GET:

                    if (_urlParams != null)
                    {
                        SetURLParameters(request);
                    }

                    break;
                case Method.POST:
                case Method.PUT:

                    if (_jsonData != null)
                    {
                        // The serializer is assigned before AddJsonBody so that the body goes
                        // through CustomJSONSerializer and its Json.NET property names.
                        request.JsonSerializer = new CustomJSONSerializer();
                        request.AddJsonBody(_jsonData);
                    }
                    
                    break;
            }

            return request;
        }

        private void SetAPIVersionHeader(RestRequest request)
        {
            request.AddParameter("X-Version", "1", ParameterType.HttpHeader);
        }

        private void SetTokenHeader(RestRequest request)
        {
            // A null or empty token would still give "Bearer ", but ExecuteRequest stops before
            // building the request in that case.
            request.AddParameter("Authorization", "Bearer " + _authToken, ParameterType.HttpHeader);
        }

        private void SetURLParameters(RestRequest request)
        {
            if (_urlParams.Count > 0)
            {
                foreach (URLParameter urlParam in _urlParams)
                {
                    request.AddParameter(urlParam.ParamName, urlParam.ParamValue, urlParam.RestParamType);
                }
            }
        }

        /// <summary>
        /// Resets the message, then appends the transport error, the HTTP status text and the API's
        /// JSON error in that order, so with all three present it reads "Response Error: ...;
        /// Response Status: ...; Clickatell API Error: ...".
        /// </summary>
        private void BuildResponseErrorMessage(IRestResponse response)
        {
            _requestError = "";

            LogResponseErrorMessage(response);
            LogResponseStatusDescription(response);
            LogClickatellAPIError(response);
        }

        private void LogResponseErrorMessage(IRestResponse response)
        {
            if (TryParseHelper.TryParseString(response.ErrorMessage) != "")
            {
                UpdateResponseErrorMessage("Response Error: " + response.ErrorMessage);
            }
        }

        private void LogResponseStatusDescription(IRestResponse response)
        {
            // Skipped for 200 and 202, the two codes RequestFailed accepts as success.
            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Accepted && TryParseHelper.TryParseString(response.StatusDescription) != "")
            {
                UpdateResponseErrorMessage("Response Status: " + response.StatusDescription + " - " + HTTPStatusCodeRepository.GetHTTPStatusCodeDesc(response.StatusCode));
            }
        }

        private void LogClickatellAPIError(IRestResponse response)
        {
            // Content that is not a JSON object, such as an HTML error page, makes the parse
            // throw; the catch appends that as one more message and keeps the earlier ones.
            try
            {
                if (TryParseHelper.TryParseString(response.Content) != "")
                {
                    JToken errorToken = JObject.Parse(response.Content)["error"];
                    if (errorToken != null)
                    {
                        ErrorDataModel errData = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorDataModel>(errorToken.ToString());
                        if (errData != null)
                        {
                            UpdateResponseErrorMessage("Clickatell API Error: " + errData.ErrorCode + " - " + errData.ErrorDescription);
                        }
                        errData = null;
                    }
                }
            }
            catch (Exception ex)
            {
                UpdateResponseErrorMessage("Clickatell API Response Error Deserialization Failed: " + ex.Message);
            }
        }

        /// <summary>
        /// Joins messages with "; ", so adding "B" after "A" leaves "A; B".
        /// </summary>
        private void UpdateResponseErrorMessage(String errorText)
        {
            if (TryParseHelper.TryParseString(_requestError) != "")
            {
                _requestError += "; ";
            }

            _requestError += errorText;
        }

        /// <summary>
        /// Counts as failed when the status is not 200 or 202, the transport did not complete, the
        /// body is empty, or the body is a JSON object with a top-level "error" key. A JSON array
        /// body casts to null, so it passes. Invalid JSON throws here and is caught by
        /// ExecuteRequest.
        /// </summary>
        private Boolean RequestFailed(IRestResponse response)
        {
            Boolean failed = false;

            if ((response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Accepted) || response.ResponseStatus != ResponseStatus.Completed)
            {
                failed = true;
            }
            else
            {
                if (TryParseHelper.TryParseString(response.Content) != "")
                {
                    JToken content = JToken.Parse(response.Content) as JObject;
                    if (content?["error"] != null)
                    {
                        failed = true;
                    }
                }
                else
                {
                    failed = true;
                }
            }

            return failed;
        }

        public IRestResponse ExecuteRequest()
        {
            // Reset so that errors from an earlier call do not show up in this call's result.
            _requestError = "";
            IRestResponse response = null;

            // Without a URL or a token no request is sent and null is returned, so callers must
            // check RequestErrorOccurred before touching the response.
            if (TryParseHelper.TryParseString(_baseURL).Length > 0)
            {
                if (TryParseHelper.TryParseString(_authToken).Length > 0)
                {
                    // The full endpoint URL serves as the client base, and the request adds no
                    // resource path to it.
                    RestClient client = new RestClient(_baseURL);
                    RestRequest request = PrepareRestRequest();

                    try
                    {
                        // Assigned before RequestFailed runs, so even when that parse throws, the
                        // caller still gets the response along with the "Request Execution Error"
                        // text.
                        response = client.Execute(request);

                        if (RequestFailed(response))
                        {
                            BuildResponseErrorMessage(response);
                        }
                    }
                    catch (Exception ex)
                    {
                        _requestError = "Request Execution Error: " + ex.Message;
                    }
                    finally
                    {
                        client = null;
                        request = null;
                    }
                }
                else
                {
                    _requestError = "No Authentication Token provided.";
                }
            }
            else
            {
                _requestError = "No API Base URL Specified.";
            }

            return response;
        }

        /// <summary>
        /// Creates the list on first use and keeps duplicates; the parameters are applied only to
        /// GET requests.
        /// </summary>
        public void AddURLParameter(String name, String value, ParameterType paramType)
        {
            if (_urlParams == null)
            {
                _urlParams = new List<URLParameter>();
            }

            URLParameter newURLParam = new URLParameter();
            newURLParam.ParamName = name;
            newURLParam.ParamValue = value;
            newURLParam.RestParamType = paramType;

            _urlParams.Add(newURLParam);
        }

        public Boolean RequestErrorOccurred()
        {
            return TryParseHelper.TryParseString(_requestError) != "";
        }

        public String BaseURL
        {
            get { return _baseURL; }
            set { _baseURL = value; }
        }

        public String LastRequestError
        {
            get { return _requestError; }
        }

        public String AuthToken
        {
            get { return _authToken; }
            set { _authToken = value; }
        }

        public DataFormat RequestFormat
        {
            get { return _requestFormat; }
            set { _requestFormat = value; }
        }

        public Method RequestMethod
        {
            get { return _requestMethod; }
            set { _requestMethod = value; }
        }

        public Object JsonData
        {
            get { return _jsonData; }
            set {  _jsonData = value; }
        }
    }
}
