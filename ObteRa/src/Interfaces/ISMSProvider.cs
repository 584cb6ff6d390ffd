using ObteRa.Classes;
using System.Runtime.InteropServices;

namespace ObteRa.Interfaces
{
    /// <summary>
    /// Interface that declares public methods and properties available through the SMS provider when exposed to COM
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISMSProvider
    {
        /// <summary>
        /// Send an SMS message to the supplied cell number
        /// </summary>
        /// <returns>SMSMessageDataModel</returns>
        [DispId(1)]
        SMSMessageDataModel SendSMS(string cellNumber, string message);

        /// <summary>
        /// Check if any errors have occured whilst processing the SMS request
        /// </summary>
        /// <returns>bool</returns>
        [DispId(2)]
        bool SMSErrorOccurred();

        /// <summary>
        /// Authorisation header for the SMSPortal REST API
        /// </summary>
        [DispId(3)]
        string AuthToken { get; set; }

        /// <summary>
        /// Error that occurred during the last SMS send attempt
        /// </summary>
        [DispId(4)]
        string LastSMSError { get; }
    }
}
