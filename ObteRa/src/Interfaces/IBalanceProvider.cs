using System.Runtime.InteropServices;

namespace ObteRa.Interfaces
{
    /// <summary>
    ///  Interface that declares public methods and properties available through the balance provider when exposed to COM
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBalanceProvider
    {
        /// <summary>
        /// Retrieve the SMS balance for the Auth Token set in the AuthToken property of the balance provider
        /// </summary>
        /// <returns>float</returns>
        [DispId(1)]
        float GetBalance();

        /// <summary>
        /// Check if any errors have occured whilst processing the balance request
        /// </summary>
        /// <returns>bool</returns>
        [DispId(2)]
        bool BalanceErrorOccurred();

        /// <summary>
        /// Authorisation header for the SMSPortal REST API
        /// </summary>
        [DispId(3)]
        string AuthToken { get; set; }

        /// <summary>
        /// Error that occurred during the last balance retrieval attempt
        /// </summary>
        [DispId(4)]
        string LastBalanceError { get; }
    }
}
