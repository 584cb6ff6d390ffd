/*
 * COM dispatch interface for Invoice with fixed DispIds 1 to 13. The ids follow the declaration
 * order here, not the property order in the class, so late-bound callers depend on these numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalleNex.Interfaces
{
    [ComVisible(true)]
    [Guid("6c03e016-d3f4-4be9-b27b-e79d22b918ac")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IInvoice
    {

        [DispId(1)]
        string TotalVAT { get; set; }
        [DispId(2)]
        string Id { get; set; }
        [DispId(3)]
        string SiteName { get; set; }
        [DispId(4)]
        string InvoiceNumber { get; set; }
        /// <summary>
        /// The only member that is not a string; it crosses COM as a date value.
        /// </summary>
        [DispId(5)]
        DateTime InvoiceDate { get; set; }
        [DispId(6)]
        string CustomerCode { get; set; }
        [DispId(7)]
        string CustomerName { get; set; }
        [DispId(8)]
        string TotalExcluding { get; set; }
        [DispId(9)]
        string TotalIncluding { get; set; }
        [DispId(10)]
        string Notes { get; set; }
        [DispId(11)]
        string AccountManagerCode { get; set; }
        [DispId(12)]
        string AccountManagerName { get; set; }
        [DispId(13)]
        string SiteCode { get; set; }
    }
}
