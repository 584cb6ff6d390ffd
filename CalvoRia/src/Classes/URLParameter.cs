/*
 * Holds one name, value and RestSharp parameter type queued by RestRequestHelper.AddURLParameter
 * and added to GET requests when the request is built.
 */
using RestSharp;
using System;

namespace CalvoRia.Classes
{
    internal class URLParameter
    {
        private String _name;
        private String _val;
        private ParameterType _paramType;

        public String ParamName
        {
            get { return _name; }
            set { _name = value; }
        }

        public String ParamValue
        {
            get { return _val; }
            set { _val = value; }
        }

        public ParameterType RestParamType
        {
            get { return _paramType; }
            set { _paramType = value; }
        }
    }
}
