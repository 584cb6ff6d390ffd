using System.Runtime.InteropServices;

namespace ObteRa.Interfaces
{
    /// <summary>
    ///  Interface that declares public methods and properties available through the error data model when exposed to COM
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IErrorDataModel
    {
        /// <summary>
        /// The API Response error code
        /// </summary>
        [DispId(1)]
        string ErrorCode { get; set; }

        /// <summary>
        /// The API Response error description
        /// </summary>
        [DispId(2)]
        string ErrorDescription { get; set; }

        /// <summary>
        /// The SMSPortal documentation link relating to the API error returned
        /// </summary>
        [DispId(3)]
        string DocumentationLink { get; set; }
    }
}
