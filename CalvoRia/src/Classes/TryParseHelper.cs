/*
 * Turns a null string into an empty one, so callers can compare with "" or read Length without a
 * null check.
 */
namespace CalvoRia.Classes
{
    static class TryParseHelper
    {
        public static string TryParseString(string value)
        {
            if (value == null)
            {
                return "";
            }
            else
            {
                return value;
            }
        }
    }
}
