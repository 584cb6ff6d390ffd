/*
 * Lists every customer from the service at the base URL. Given a customer code, it then prints
 * that customer's details, invoices and top products. Given a product code as well, it prints that
 * product's details. SetUrl comes before any load or lookup on the service, while the Customer
 * load methods take the base URL again as their argument.
 */
using System;
using ZalleNex.Classes;

namespace ZalleNexExample
{
    /// <summary>
    /// Plays the COM caller's part: baseUrl [customerCode [productCode]].
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Service service = new Service();
            service.SetUrl(args[0]);
            service.LoadCustomers();

            // Indexes run from 0 to CustomerCount - 1, the range handed to GetCustomer here.
            for (int i = 0; i < service.CustomerCount; i++)
            {
                Customer listed = service.GetCustomer(i);
                Console.WriteLine(listed.Code + "  " + listed.Name + "  active: " + listed.Active + "  credit limit: " + listed.CreditLimit + "  on hold: " + listed.OnCreditHold);
            }

            if (args.Length > 1)
            {
                Customer customer = service.GetCustomerFromWeb(args[1]);
                Console.WriteLine("Customer " + customer.Code + ": " + customer.Name + ", " + customer.TownCity + ", " + customer.Email);

                // The invoices are loaded before InvoiceCount and GetInvoice are read. The fast
                // count is printed beside the loaded count so the two can be compared.
                customer.LoadInvoices(args[0]);
                Console.WriteLine("Invoices: " + customer.InvoiceCount + " (fast count " + customer.GetInvoiceCountFast(args[0]) + ")");

                for (int i = 0; i < customer.InvoiceCount; i++)
                {
                    Invoice invoice = customer.GetInvoice(i);
                    // Each line prints excluding + VAT = including, so the three totals can be
                    // checked against each other.
                    Console.WriteLine("  " + invoice.InvoiceNumber + "  " + invoice.InvoiceDate.ToString("yyyy-MM-dd") + "  " + invoice.TotalExcluding + " + " + invoice.TotalVAT + " = " + invoice.TotalIncluding);
                }

                // Like the invoices, the top products are loaded before ProductCount and
                // GetProduct are read.
                customer.LoadTop10Products(args[0]);
                Console.WriteLine("Top products: " + customer.ProductCount);

                for (int i = 0; i < customer.ProductCount; i++)
                {
                    Top10Product product = customer.GetProduct(i);
                    Console.WriteLine("  " + product.StockCode + "  " + product.StockDescription + "  " + product.Qty + " " + product.UnitOfMeasure + "  " + product.TotalIncluding);
                }
            }

            // The product code is the third argument, so a customer code must come before it even
            // when only the product is wanted.
            if (args.Length > 2)
            {
                Product product = service.GetProductInfoFromCode(args[2]);
                Console.WriteLine("Product " + product.Code + ": " + product.Description + ", " + product.Price + " per " + product.UOM + ", " + product.Quantity + " in " + product.Warehouse);
            }
        }
    }
}
