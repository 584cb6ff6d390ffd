/*
 * Exercises Service and Customer against the web service at UMBRELLA_URL, whose data fixes the
 * expected codes, amounts and ordering. Service needs SetUrl before any load or fetch, which
 * ConnectedService does. Customer's load methods take the URL on each call instead, so a Customer
 * built by hand can load without a Service. Amounts and quantities come back as strings with two
 * decimals. A refused connection leaves the lists empty rather than throwing.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using ZalleNex.Classes;

namespace Backend.Tests
{
    /// <summary>
    /// Against the Umbrella stand-in that build-and-test.sh starts with stubs/umbrella-data.xml.
    /// </summary>
    [TestClass]
    public class ZalleNexTests
    {
        /// <summary>
        /// Null when the variable is unset; read once for all tests.
        /// </summary>
        private static readonly string UmbrellaUrl = Environment.GetEnvironmentVariable("UMBRELLA_URL");

        /// <summary>
        /// Nothing listens there, so the connection is refused.
        /// </summary>
        private const string UnreachableUrl = "http://127.0.0.1:1";

        private static Service ConnectedService()
        {
            Service service = new Service();
            service.SetUrl(UmbrellaUrl);
            return service;
        }

        [TestMethod]
        public void LoadsTheCustomerList()
        {
            Service service = ConnectedService();
            service.LoadCustomers();

            Assert.AreEqual(3, service.CustomerCount);
            // GetCustomer takes a zero-based position: index 1 is the second customer loaded,
            // BETA02 with CustomerID 2.
            Customer customer = service.GetCustomer(1);
            Assert.AreEqual("BETA02", customer.Code);
            Assert.AreEqual(2, customer.CustomerID);
            Assert.IsTrue(customer.Active);
            Assert.AreEqual("10000.00", customer.CreditLimit);
            Assert.IsTrue(customer.OnCreditHold);
        }

        [TestMethod]
        public void FetchesOneCustomerByCodeWithMissingElementsEmpty()
        {
            Customer customer = ConnectedService().GetCustomerFromWeb("BETA02");

            Assert.AreEqual("Beta Stores", customer.Name);
            Assert.AreEqual("Johannesburg", customer.TownCity);
            // Elements absent from the reply come back as empty strings, not null.
            Assert.AreEqual("", customer.Email);
            Assert.AreEqual("", customer.Fax);
        }

        [TestMethod]
        public void FetchesAProductByCode()
        {
            Product product = ConnectedService().GetProductInfoFromCode("P07");

            Assert.AreEqual("Whiteboard", product.Description);
            Assert.AreEqual("1100.00", product.Price);
            Assert.AreEqual("EA", product.UOM);
            Assert.AreEqual("4", product.Quantity);
            Assert.AreEqual("JHB", product.Warehouse);
        }

        [TestMethod]
        public void LoadsInvoicesNewestFirst()
        {
            Customer customer = ConnectedService().GetCustomerFromWeb("ACME01");
            customer.LoadInvoices(UmbrellaUrl);

            Assert.AreEqual(3, customer.InvoiceCount);
            // The count-only call must agree with the number of invoices actually loaded.
            Assert.AreEqual(customer.InvoiceCount, customer.GetInvoiceCountFast(UmbrellaUrl));
            // Ordered by date, not by number: INV-1002, then INV-1003, then INV-1001.
            Assert.AreEqual("INV-1002", customer.GetInvoice(0).InvoiceNumber);
            Assert.AreEqual("INV-1003", customer.GetInvoice(1).InvoiceNumber);
            Assert.AreEqual("INV-1001", customer.GetInvoice(2).InvoiceNumber);

            Invoice newest = customer.GetInvoice(0);
            Assert.AreEqual(new DateTime(2026, 11, 20), newest.InvoiceDate);
            Assert.AreEqual("Acme Trading", newest.CustomerName);
            Assert.AreEqual("3400.00", newest.TotalExcluding);
            Assert.AreEqual("510.00", newest.TotalVAT);
            Assert.AreEqual("3910.00", newest.TotalIncluding);
        }

        [TestMethod]
        public void LoadsTheTopTenProductsBestFirst()
        {
            Customer customer = ConnectedService().GetCustomerFromWeb("ACME01");
            customer.LoadTop10Products(UmbrellaUrl);

            // Exactly ten products, with position 0 the best seller and position 9 the tenth.
            Assert.AreEqual(10, customer.ProductCount);
            Top10Product best = customer.GetProduct(0);
            Assert.AreEqual("P01", best.StockCode);
            Assert.AreEqual("Paper A4 box", best.StockDescription);
            Assert.AreEqual("14.00", best.Qty);
            Assert.AreEqual("3460.00", best.TotalExcluding);
            Assert.AreEqual("3979.00", best.TotalIncluding);
            Assert.AreEqual("P10", customer.GetProduct(9).StockCode);
        }

        [TestMethod]
        public void UnreachableServiceLeavesEmptyLists()
        {
            // Only Code is set and no Service is involved, since both loads take the URL directly.
            Customer customer = new Customer { Code = "ACME01" };

            customer.LoadInvoices(UnreachableUrl);
            customer.LoadTop10Products(UnreachableUrl);

            // Both failures are absorbed: the calls above return normally and leave the counts at
            // 0.
            Assert.AreEqual(0, customer.InvoiceCount);
            Assert.AreEqual(0, customer.ProductCount);
        }
    }
}
