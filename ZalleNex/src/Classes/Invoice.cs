/*
 * Plain data holder for one invoice, filled by Customer.LoadInvoices from the service feed and
 * read by COM clients through IInvoice. Every field is text as received except InvoiceDate, which
 * is parsed to a DateTime. Amounts such as TotalVAT stay strings, and elements absent from the
 * feed arrive as empty strings.
 */
using ZalleNex.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace ZalleNex.Classes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Invoice : IInvoice
    {
        public string TotalVAT
        {
            get;
            set;
        }

        public string Id
        {
            get;
            set;
        }

        public string SiteName
        {
            get;
            set;
        }

        public string SiteCode
        {
            get;
            set;
        }

        public string InvoiceNumber
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only typed field, and Customer sorts its invoice list on it, newest first.
        /// </summary>
        public DateTime InvoiceDate
        {
            get;
            set;
        }

        public string CustomerCode
        {
            get;
            set;
        }

        public string CustomerName
        {
            get;
            set;
        }

        public string TotalExcluding
        {
            get;
            set;
        }

        public string TotalIncluding
        {
            get;
            set;
        }

        public string Notes
        {
            get;
            set;
        }

        public string AccountManagerCode
        {
            get;
            set;
        }

        public string AccountManagerName
        {
            get;
            set;
        }
    }
}
