/*
 * COM dispatch interface for Product; it sits in the ZalleNex namespace, and Product in
 * ZalleNex.Classes resolves it through the enclosing namespace.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalleNex
{
    [ComVisible(true)]
    [Guid("c2b43243-3b1a-41fa-8eb7-ea831565d858")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IProduct
    {
        string Warehouse { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        string UOM { get; set; }
        string Quantity { get; set; }
        string Price { get; set; }

    }
}
