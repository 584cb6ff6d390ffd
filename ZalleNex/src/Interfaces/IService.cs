/*
 * COM dispatch interface for Service. Callers set the URL first, then either load the customer
 * list and index it or fetch single records; DispId 5 is not assigned.
 */
using ZalleNex.Classes;
using System;
using System.Runtime.InteropServices;

namespace ZalleNex.Interfaces
{
    [ComVisible(true)]
    [Guid("af15b233-670a-41d5-992e-85d220724a6f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IService
    {
        [DispId(1)]
        void SetUrl(string url);

        [DispId(2)]
        void LoadCustomers();

        [DispId(3)]
        Customer GetCustomer(int i);

        [DispId(4)]
        int CustomerCount { get; }

        [DispId(6)]
        Customer GetCustomerFromWeb(string code);

        [DispId(7)]
        Product GetProductInfoFromCode(string productCode);
    }

    
}
