/*
 * Exposes a recipient's send result to COM through IDispatch; MessageError is typed as the
 * concrete ErrorDataModel, which COM reaches through IErrorDataModel.
 */
using CalvoRia.Classes;
using System.Runtime.InteropServices;

namespace CalvoRia.Interfaces
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISMSMessageDataModel
    {
        [DispId(1)]
        bool Accepted { get; set; }

        [DispId(2)]
        string CellNumber { get; set; }

        [DispId(3)]
        string MessageID { get; set; }

        [DispId(4)]
        ErrorDataModel MessageError { get; set; }
    }
}
