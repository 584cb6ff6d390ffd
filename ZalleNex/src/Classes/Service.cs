/*
 * Fetches customer and product data as XML from a web service rooted at a URL set through SetUrl,
 * and turns it into Customer and Product objects for COM callers. SetUrl must come before any
 * fetch, because every request path is appended to _umbrellaUrl. LoadCustomers fills a private
 * list that GetCustomer and CustomerCount then index. GetCustomerFromWeb and
 * GetProductInfoFromCode fetch a single record on each call and keep nothing. Some fields are read
 * directly and throw when absent, while the rest go through GetInnerText and fall back to an empty
 * string.
 */
using ZalleNex.Classes;
using ZalleNex.Interfaces;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;

namespace ZalleNex.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Service : IService
    {
        /// <summary>
        /// Base address for all requests; while it is null, concatenation yields only the relative
        /// path.
        /// </summary>
        private string _umbrellaUrl;
        /// <summary>
        /// Null until LoadCustomers runs; each load replaces the list rather than appending to it.
        /// </summary>
        private List<Customer> _customers;

        public Service (){
        }

        /// <summary>
        /// Reads every child of the top-level customers element as one customer; download and XML
        /// errors propagate to the caller.
        /// </summary>
        public void LoadCustomers()
        {
            // Assigned before the fetch, so if the download fails CustomerCount reports 0 rather
            // than an earlier result.
            _customers = new List<Customer>();
            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(_umbrellaUrl + "/UmbrellaWebService/customers"))
            {
                doc.Load(reader);
            }

            XmlNode root = doc.SelectNodes("customers")[0];

            foreach(XmlNode childNode in root.ChildNodes)
            {
                Customer c = new Customer();
                // Code, CustomerID, Active, CreditLimit and OnCreditHold are required. A missing
                // element gives a null node and a NullReferenceException, and CustomerID must also
                // parse as an int.
                c.Code = childNode.SelectSingleNode("Code").InnerText;
                c.CustomerID = int.Parse(childNode.SelectSingleNode("CustomerID").InnerText);
                c.Name = GetInnerText(childNode, "Name");
                c.RegNumber = GetInnerText(childNode, "RegNumber");
                c.VatRegNumber = GetInnerText(childNode, "VatRegNumber");
                // bool.Parse accepts True or False in any letter case, with surrounding white
                // space, but rejects 1 or 0 with a FormatException.
                c.Active = bool.Parse(childNode.SelectSingleNode("Active").InnerText);
                c.CreditLimit = childNode.SelectSingleNode("CreditLimit").InnerText;
                c.OnCreditHold = bool.Parse(childNode.SelectSingleNode("OnCreditHold").InnerText);
                c.Email = GetInnerText(childNode, "Email");
                c.AccountManager = GetInnerText(childNode, "AccountManager");
                c.AverageSalesLast6Months = GetInnerText(childNode, "AverageSalesLast6Months");
                c.CreditAvailable = GetInnerText(childNode, "CreditAvailable");
                c.CurrentMonthSalestoDate = GetInnerText(childNode, "CurrentMonthSalestoDate");
                c.Fax = GetInnerText(childNode, "Fax");
                c.StreetAndNumber = GetInnerText(childNode, "StreetAndNumber");                
                c.Suburb = GetInnerText(childNode, "Suburb");                
                c.Telephone = GetInnerText(childNode, "Telephone");
                c.TownCity = GetInnerText(childNode, "TownCity");

                _customers.Add(c);
                
            }
        }

        /// <summary>
        /// Maps only the first child of customers, with the same required and optional fields as
        /// LoadCustomers. The result is not added to the loaded list, and its invoices and products
        /// still need their own load calls.
        /// </summary>
        public Customer GetCustomerFromWeb(string code)
        {            
            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(_umbrellaUrl + "/UmbrellaWebService/customer/" + code))
            {
                doc.Load(reader);
            }

            XmlNode root = doc.SelectNodes("customers")[0];
            
                XmlNode childNode = root.ChildNodes[0];
                Customer c = new Customer();
                c.Code = childNode.SelectSingleNode("Code").InnerText;
                c.CustomerID = int.Parse(childNode.SelectSingleNode("CustomerID").InnerText);
                c.Name = GetInnerText(childNode, "Name");
                c.RegNumber = GetInnerText(childNode, "RegNumber");
                c.VatRegNumber = GetInnerText(childNode, "VatRegNumber");
                c.Active = bool.Parse(childNode.SelectSingleNode("Active").InnerText);
                c.CreditLimit = childNode.SelectSingleNode("CreditLimit").InnerText;
                c.OnCreditHold = bool.Parse(childNode.SelectSingleNode("OnCreditHold").InnerText);
                c.Email = GetInnerText(childNode, "Email");
                c.AccountManager = GetInnerText(childNode, "AccountManager");
                c.AverageSalesLast6Months = GetInnerText(childNode, "AverageSalesLast6Months");
                c.CreditAvailable = GetInnerText(childNode, "CreditAvailable");
                c.CurrentMonthSalestoDate = GetInnerText(childNode, "CurrentMonthSalestoDate");
                c.Fax = GetInnerText(childNode, "Fax");
                c.StreetAndNumber = GetInnerText(childNode, "StreetAndNumber");                
                c.Suburb = GetInnerText(childNode, "Suburb");                
                c.Telephone = GetInnerText(childNode, "Telephone");
                c.TownCity = GetInnerText(childNode, "TownCity");

                return c;
                
            
        }

        /// <summary>
        /// The product feed uses lowercase element names under products. Only its first child is
        /// read: code, description and warehouse are required, while price, uom and quantity fall
        /// back to empty strings.
        /// </summary>
        public Product GetProductInfoFromCode(string productCode)
        {
            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(_umbrellaUrl + "/UmbrellaWebService/Product/" + productCode))
            {
                doc.Load(reader);
            }

            XmlNode root = doc.SelectNodes("products")[0];

            XmlNode childNode = root.ChildNodes[0];
            Product p = new Product();
            p.Code = childNode.SelectSingleNode("code").InnerText;
            p.Description = childNode.SelectSingleNode("description").InnerText;
            p.Price = GetInnerText(childNode, "price");
            p.UOM = GetInnerText(childNode, "uom");
            p.Quantity = GetInnerText(childNode, "quantity");
            p.Warehouse = childNode.SelectSingleNode("warehouse").InnerText;

            return p;

            
        }

        

        /// <summary>
        /// Performs the same lookup as in Customer: the first match of nodeName relative to node,
        /// or an empty string when absent.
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
        
        
        /// <summary>
        /// Stores the base URL as given; a base ending in a slash produces a double slash in each
        /// request path.
        /// </summary>
        public void SetUrl(string url)
        {
            _umbrellaUrl = url;
        }

        /// <summary>
        /// Zero-based index, in feed order, into the list from the last LoadCustomers call.
        /// </summary>
        public Customer GetCustomer(int i)
        {
            return _customers[i];
        }

        /// <summary>
        /// Throws if LoadCustomers has never been called, because _customers is still null.
        /// </summary>
        public int CustomerCount
        {
            get { return _customers.Count; }
        }
    }
}
