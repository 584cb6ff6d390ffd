/*
 * COM dispatch interface through which late-bound clients use Customer, since that class exposes
 * no class interface of its own. Each member has a fixed DispId from 1 to 25. Collection access is
 * by count plus zero-based index rather than by enumeration.
 */
using ZalleNex.Classes;
using System;
using System.Runtime.InteropServices;

namespace ZalleNex.Interfaces
{
     [ComVisible(true)]
    [Guid("13FE42AD-4BF8-885f-AB4D-6D61BD163BA4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICustomer
    {  
        [DispId(1)]
        int CustomerID { get; set; }
        [DispId(2)]
        string Code { get; set; }
        [DispId(3)]
        string CreditAvailable { get; set; }
        [DispId(4)]
        string Name { get; set; }
        [DispId(5)]
        string RegNumber { get; set; }
        [DispId(6)]
        string VatRegNumber { get; set; }
        [DispId(7)]
        bool Active { get; set; }
        [DispId(8)]
        bool OnCreditHold { get; set; }
        [DispId(9)]
        string CreditLimit { get; set; }
        [DispId(10)]
        string CurrentMonthSalestoDate { get; set; }
        [DispId(11)]
        string AverageSalesLast6Months { get; set; }
        [DispId(12)]
        string StreetAndNumber { get; set; }
        [DispId(13)]
        string Suburb { get; set; }
        [DispId(14)]
        string TownCity { get; set; }
        [DispId(15)]
        string AccountManager { get; set; }
        [DispId(16)]
        string Email { get; set; }
        [DispId(17)]
        string Telephone { get; set; }
        [DispId(18)]
        string Fax { get; set; }
        /// <summary>
        /// InvoiceCount, GetInvoice, ProductCount and GetProduct only show data after the matching
        /// load method has run with the service base URL.
        /// </summary>
        [DispId(19)]
        int InvoiceCount { get; }
        [DispId(20)]
        Invoice GetInvoice(int i);
        [DispId(21)]
        void LoadInvoices(string umbrellaUrl);
        /// <summary>
        /// Counts the invoice feed without loading it, so it leaves InvoiceCount unchanged.
        /// </summary>
        [DispId(22)]
        int GetInvoiceCountFast(string umUrl);
        [DispId(23)]
        void LoadTop10Products(string umUrl);
        [DispId(24)]
        Top10Product GetProduct(int i);
        [DispId(25)]
        int ProductCount { get; }
    }
}
