/*
 * Plain data holder for one product looked up by code through Service.GetProductInfoFromCode;
 * quantity and price are kept as the text received.
 */
using ZalleNex.Interfaces;
using System.Runtime.InteropServices;

namespace ZalleNex.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Product : IProduct
    {
        public string Warehouse { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public string UOM { get; set; }
        public string Quantity { get; set; }
        public string Price { get; set; }
    }
}
