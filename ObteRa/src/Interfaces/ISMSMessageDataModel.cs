using ObteRa.Classes;
using System;
using System.Runtime.InteropServices;

namespace ObteRa.Interfaces
{
    /// <summary>
    /// Interface that declares public methods and properties available through the SMS message data model when exposed to COM
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISMSMessageDataModel
    {
        /// <summary>
        /// Boolean flag indicating whether the SMS message was accepted by the API
        /// </summary>
        [DispId(1)]
        bool Accepted { get; set; }

        /// <summary>
        /// Cell phone number of the SMS message recipient
        /// </summary>
        [DispId(2)]
        string CellNumber { get; set; }

        /// <summary>
        /// ID that the SMSPortal API assigned to the SMS message
        /// </summary>
        [DispId(3)]
        string MessageID { get; set; }

        /// <summary>
        /// Data model indicating if any errors were returned with specific sms message
        /// </summary>
        [DispId(4)]
        ErrorDataModel MessageError { get; set; }
    }
}
