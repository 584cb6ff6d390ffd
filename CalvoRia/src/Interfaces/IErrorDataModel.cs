/*
 * Exposes ErrorDataModel's three error fields to COM clients through IDispatch, with a fixed
 * DispId for each.
 */
using System.Runtime.InteropServices;

namespace CalvoRia.Interfaces
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IErrorDataModel
    {
        [DispId(1)]
        string ErrorCode { get; set; }

        [DispId(2)]
        string ErrorDescription { get; set; }

        [DispId(3)]
        string DocumentationLink { get; set; }
    }
}
