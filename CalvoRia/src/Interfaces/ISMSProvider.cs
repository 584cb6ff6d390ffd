/*
 * IDispatch COM contract of SMSProvider, with fixed DispIds; SendSMS hands back the concrete
 * SMSMessageDataModel for the single recipient.
 */
using CalvoRia.Classes;
using System.Runtime.InteropServices;

namespace CalvoRia.Interfaces
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISMSProvider
    {
        [DispId(1)]
        SMSMessageDataModel SendSMS(string cellNumber, string message);

        [DispId(2)]
        bool SMSErrorOccurred();

        [DispId(3)]
        string AuthToken { get; set; }

        [DispId(4)]
        string LastSMSError { get; }
    }
}
