// Stand-in for the Umbrella web service that ZalleNex reads. It answers, under
// /UmbrellaWebService/, customers, customer/{code}, customerinvoices/{code},
// customertop10products/{code} and Product/{code} with XML built from one data file
// (umbrella-data.xml: customers, products, and invoices with their lines). Anything else is 404.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Stubs
{
    class UmbrellaStub
    {
        private XElement _data;
        private decimal _vatRate;

        public UmbrellaStub(string dataFile)
        {
            _data = XElement.Load(dataFile);
            _vatRate = (decimal)_data.Attribute("vatRate");
        }

        public Reply Handle(HttpListenerRequest request, string body)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            XElement answer = null;

            if (path[0] == "UmbrellaWebService" && path.Length == 2 && path[1] == "customers")
            {
                answer = new XElement("customers", _data.Element("customers").Elements());
            }
            else if (path[0] == "UmbrellaWebService" && path.Length == 3)
            {
                XElement customer = _data.Element("customers").Elements().FirstOrDefault(c => (string)c.Element("Code") == path[2]);
                XElement product = Product(path[2]);

                if (path[1] == "customer" && customer != null)
                {
                    answer = new XElement("customers", customer);
                }
                else if (path[1] == "customerinvoices" && customer != null)
                {
                    answer = new XElement("customer", Invoices(customer).Select(i => InvoiceElement(i, customer)));
                }
                else if (path[1] == "customertop10products" && customer != null)
                {
                    answer = new XElement("customer", Top10Products(customer));
                }
                else if (path[1] == "Product" && product != null)
                {
                    answer = new XElement("products", product);
                }
            }

            return answer == null ? new Reply(404, "text/plain", "Not found") : new Reply(200, "text/xml", answer.ToString());
        }

        private IEnumerable<XElement> Invoices(XElement customer)
        {
            return _data.Element("invoices").Elements().Where(i => (string)i.Element("CustomerCode") == (string)customer.Element("Code"));
        }

        /// <summary>
        /// The invoice's own elements (but its lines), its customer's name and its totals.
        /// </summary>
        private XElement InvoiceElement(XElement invoice, XElement customer)
        {
            decimal excluding = invoice.Elements("line").Sum(l => LineTotal(l));

            return new XElement("customerinvoices",
                invoice.Elements().Where(e => e.Name != "line"),
                new XElement("CustomerName", (string)customer.Element("Name")),
                Totals(excluding));
        }

        /// <summary>
        /// The customer's invoice lines summed by stock code, best (highest total) first, ten at most.
        /// </summary>
        private IEnumerable<XElement> Top10Products(XElement customer)
        {
            return Invoices(customer).SelectMany(i => i.Elements("line"))
                .GroupBy(l => (string)l.Attribute("StockCode"))
                .Select(g => new { StockCode = g.Key, Product = Product(g.Key), Qty = g.Sum(l => (decimal)l.Attribute("Qty")), Excluding = g.Sum(l => LineTotal(l)) })
                .OrderByDescending(p => p.Excluding)
                .Take(10)
                .Select(p => new XElement("product",
                    new XElement("StockCode", p.StockCode),
                    new XElement("StockDescription", (string)p.Product.Element("description")),
                    new XElement("Qty", Amount(p.Qty)),
                    new XElement("UnitOfMeasure", (string)p.Product.Element("uom")),
                    Totals(p.Excluding)));
        }

        private XElement Product(string code)
        {
            return _data.Element("products").Elements().FirstOrDefault(p => (string)p.Element("code") == code);
        }

        private static decimal LineTotal(XElement line)
        {
            return (decimal)line.Attribute("Qty") * (decimal)line.Attribute("UnitPrice");
        }

        private XElement[] Totals(decimal excluding)
        {
            decimal vat = decimal.Round(excluding * _vatRate, 2);

            return new[] { new XElement("TotalExcluding", Amount(excluding)), new XElement("TotalVAT", Amount(vat)), new XElement("TotalIncluding", Amount(excluding + vat)) };
        }

        private static string Amount(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
