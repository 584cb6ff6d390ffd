using System;
using System.Linq;

namespace ObteRa.Classes
{
    /// <summary>
    /// Class used to format null values returned from REST requests so that checks for validating whether a particular response string is empty does not fail when NullReferenceExceptions are detected
    /// </summary>
    internal static class TryParseHelper
    {
        /// <summary>
        /// Try parse a string that has the possibility to contained null values so that error checking on empty string response values does not cause a NullReferenceException to occur
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TryParseString(string value)
        {
            // check if the string is null
            if (value == null) 
            {
                // if the provided string is null, rather make it empty so that function's that do check for empty strings does not cause a NullReferenceException
                return ""; 
            }
            else 
            {
                // just return the string already
                return value;
            }
        }
    }
}
