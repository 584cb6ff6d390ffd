/*
 * Holds one customer's details. It fetches that customer's invoices and top products as XML from a
 * web service and exposes them to COM callers through count-and-index accessors. LoadInvoices and
 * LoadTop10Products each rebuild a private list from the base URL passed in plus the customer
 * Code. GetInvoice, InvoiceCount, GetProduct and ProductCount then read those lists, so the
 * matching load call must come first. GetInvoiceCountFast streams the invoice feed and counts
 * matching elements without building any objects. Missing child elements become empty strings
 * through GetInnerText rather than null.
 */
using ZalleNex.Classes;
using ZalleNex.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;

namespace ZalleNex.Classes
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach these members
    /// only through ICustomer.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Customer : ICustomer
    {
        #region Properties
        /// <summary>
        /// Null until LoadInvoices runs; each load replaces it, and it ends up ordered newest first
        /// once parsing completes.
        /// </summary>
        private List<Invoice> Invoices { get; set; }

        /// <summary>
        /// Null until LoadTop10Products runs; rows stay in the order the service returns them.
        /// </summary>
        private List<Top10Product> Products { get; set; }

        public int CustomerID { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// CreditAvailable, CreditLimit and the sales figures are kept as the text the service sent
        /// and are never parsed as numbers.
        /// </summary>
        public string CreditAvailable { get; set; }
        public string Name { get; set; }
        public string RegNumber { get; set; }
        public string VatRegNumber { get; set; }
        public bool Active { get; set; }
        public bool OnCreditHold { get; set; }
        public string CreditLimit { get; set; }
        public string CurrentMonthSalestoDate { get; set; }
        public string AverageSalesLast6Months { get; set; }
        public string StreetAndNumber { get; set; }
        public string Suburb { get; set; }
        public string TownCity { get; set; }
        public string AccountManager { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
        public string Fax { get; set; }
        #endregion

        /// <summary>
        /// Returns 0 before LoadInvoices has run, instead of failing on the null list.
        /// </summary>
        public int InvoiceCount
        {
            get
            {
                if (Invoices == null)
                    return 0;
                else
                    return Invoices.Count;
            }
        }

        /// <summary>
        /// Zero-based index into the newest-first list; an out-of-range index throws
        /// ArgumentOutOfRangeException, and calling this before LoadInvoices throws on the null
        /// list.
        /// </summary>
        public Invoice GetInvoice(int i)
        {
            return Invoices[i];
        }

        /// <summary>
        /// Reads the feed forward one node at a time, so no document is held in memory, and counts
        /// start elements named customerinvoices; it returns 0 if none match, and reader or network
        /// errors propagate to the caller.
        /// </summary>
        public int GetInvoiceCountFast(string umUrl)
        {
            int retVal = 0;
            using (XmlReader reader = XmlReader.Create(umUrl + "/UmbrellaWebService/customerinvoices/" + Code))
            {
                while (reader.Read())
                {
                    // Only detect start elements.
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Get element name and switch on it.
                        if (reader.Name == "customerinvoices")
                        {
                            retVal++;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// The request path is the base plus the feed name plus Code, so a base of B and Code C1
        /// request B/UmbrellaWebService/customerinvoices/C1.
        /// </summary>
        public void LoadInvoices(string umurl)
        {
            // Reset before the fetch, so a failed download leaves an empty list and InvoiceCount
            // reports 0 rather than earlier invoices.
            Invoices = new List<Invoice>();
            string invoiceUrl = umurl + "/UmbrellaWebService/customerinvoices/" + Code;
            XmlDocument doc = new XmlDocument();

            try
            {
                using (XmlReader reader = XmlReader.Create(invoiceUrl))
                {
                    doc.Load(reader);
                }
            }
            catch (Exception ex)
            {
                // Only failures whose message mentions the remote end show a message box; every
                // other load error returns silently with the empty list.
                if (ex.Message.Contains("remote"))
                {
                    System.Windows.Forms.MessageBox.Show("The remote service if offline!");
                }
                return;
            }

            // Each child of the first top-level customer element is read as one invoice, whatever
            // that child's own name is.
            XmlNode root = (doc.SelectNodes("customer")[0]);
            
            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                XmlNode childNode = root.ChildNodes[i];
                Invoice invoice = new Invoice();
                invoice.Id = GetInnerText(childNode, "InvoiceID");
                invoice.SiteName = GetInnerText(childNode, "SiteName");
                invoice.InvoiceNumber = GetInnerText(childNode, "InvoiceNumber");
                // The date is parsed with the current culture; a missing or unparseable
                // InvoiceDate makes DateTime.Parse throw, which leaves the method with Invoices
                // partly filled and unsorted.
                invoice.InvoiceDate = DateTime.Parse(GetInnerText(childNode, "InvoiceDate"));
                invoice.CustomerCode = GetInnerText(childNode, "CustomerCode");
                invoice.CustomerName = GetInnerText(childNode, "CustomerName");
                invoice.TotalExcluding = GetInnerText(childNode, "TotalExcluding");
                invoice.TotalVAT = GetInnerText(childNode, "TotalVAT");
                invoice.TotalIncluding = GetInnerText(childNode, "TotalIncluding");
                invoice.Notes = GetInnerText(childNode, "Notes");
                invoice.AccountManagerCode = GetInnerText(childNode, "AccountManagerCode");
                invoice.AccountManagerName = GetInnerText(childNode, "AccountManagerName");
                invoice.SiteCode = GetInnerText(childNode, "SiteCode");
                Invoices.Add(invoice);
            }

            // OrderByDescending is stable, so invoices on the same day keep their document order:
            // days 1, 5, 5 become 5, 5, 1, and the two day-5 rows stay in their original order.
            Invoices = Invoices.OrderByDescending(x => x.InvoiceDate).ToList();

        }

        /// <summary>
        /// Follows the same fetch-and-parse steps as LoadInvoices against the customertop10products
        /// feed, but it swallows every fetch error without a message and applies no sorting.
        /// </summary>
        public void LoadTop10Products(string umUrl)
        {
            // Reset before the fetch, so a failed download leaves ProductCount at 0.
            Products = new List<Top10Product>();
            string productURL = umUrl + "/UmbrellaWebService/customertop10products/" + Code;
            XmlDocument doc = new XmlDocument();

            try
            {
                using (XmlReader reader = XmlReader.Create(productURL))
                {
                    doc.Load(reader);
                }
            }
            catch (Exception)
            {
                return;
            }


            XmlNode root = (doc.SelectNodes("customer")[0]);

            for (int i = 0; i < root.ChildNodes.Count; i++)
            {
                XmlNode childNode = root.ChildNodes[i];
                Top10Product product = new Top10Product();
                product.StockCode = GetInnerText(childNode, "StockCode");
                product.StockDescription = GetInnerText(childNode, "StockDescription");
                product.Qty = GetInnerText(childNode, "Qty");
                product.UnitOfMeasure = GetInnerText(childNode, "UnitOfMeasure");
                product.TotalExcluding = GetInnerText(childNode, "TotalExcluding");
                product.TotalVat = GetInnerText(childNode, "TotalVAT");
                product.TotalIncluding = GetInnerText(childNode, "TotalIncluding");

                Products.Add(product);
            }

 
        }

        public Top10Product GetProduct(int i)
        {
            return Products[i];
        }

        public int ProductCount
        {
            // LoadTop10Products must run first, because Products is null until then.
            get{ return Products.Count; }
        }

        /// <summary>
        /// Evaluates nodeName as an XPath relative to node, so only the first matching child is
        /// read; an absent child yields an empty string instead of null.
        /// </summary>
        private string GetInnerText(XmlNode node,string nodeName)
        {
            XmlNode innerNode = node.SelectSingleNode(nodeName);
            if (innerNode == null)
            {
                return string.Empty;
            }
            else
            {
                return innerNode.InnerText;   
            }
        }
    }
}
