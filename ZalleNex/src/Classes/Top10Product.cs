/*
 * Plain data holder for one row of a customer's top-products feed, filled by
 * Customer.LoadTop10Products; every value, including quantity and totals, stays as received text.
 */
using ZalleNex.Interfaces;
using System.Runtime.InteropServices;

namespace ZalleNex.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Top10Product : ITop10Product
    {
        public string StockCode { get; set; }
        public string StockDescription { get; set; }
        public string Qty { get; set; }
        public string UnitOfMeasure { get; set; }
        public string TotalExcluding { get; set; }
        public string TotalVat { get; set; }
        public string TotalIncluding { get; set; }
    }
}
