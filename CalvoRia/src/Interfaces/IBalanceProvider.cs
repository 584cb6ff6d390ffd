/*
 * Late-bound COM contract of BalanceProvider; the fixed DispIds keep each member's dispatch number
 * stable for IDispatch callers.
 */
using System.Runtime.InteropServices;

namespace CalvoRia.Interfaces
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBalanceProvider
    {
        [DispId(1)]
        float GetBalance();

        [DispId(2)]
        bool BalanceErrorOccurred();

        [DispId(3)]
        string AuthToken { get; set; }

        [DispId(4)]
        string LastBalanceError { get; }
    }
}
