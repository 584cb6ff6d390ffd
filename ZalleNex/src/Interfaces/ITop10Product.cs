/*
 * COM dispatch interface for Top10Product; its members declare no DispId, so their dispatch ids
 * are assigned automatically rather than fixed here.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalleNex.Interfaces
{
    [ComVisible(true)]
    [Guid("3e4de6ee-3ebc-4daa-b2e3-2f964525c202")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITop10Product
    {
        string StockCode { get; set; }
        string StockDescription { get; set; }
        string Qty { get; set; }
        string UnitOfMeasure { get; set; }
        string TotalExcluding { get; set; }
        string TotalVat { get; set; }
        string TotalIncluding { get; set; }
    }
}
