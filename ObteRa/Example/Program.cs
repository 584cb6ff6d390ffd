/*
 * Reads the balance with the "username|password" credential and, when a cell number and message
 * follow it, sends one SMS with that same credential. It prints the per-recipient result and any
 * request-level error.
 */
using ObteRa.Classes;
using System;

namespace ObteRaExample
{
    /// <summary>
    /// Plays the COM caller's part: "username|password" [cellNumber message].
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            BalanceProvider balanceProvider = new BalanceProvider();
            // args[0] is required, so with no arguments this index throws before any request is
            // made.
            balanceProvider.AuthToken = args[0];
            float balance = balanceProvider.GetBalance();
            // The returned value is printed only when no balance error is recorded.
            Console.WriteLine(balanceProvider.BalanceErrorOccurred() ? "Balance error: " + balanceProvider.LastBalanceError : "Balance: " + balance);

            // Sending needs both the cell number and the message; one extra argument alone skips
            // it.
            if (args.Length > 2)
            {
                SMSProvider smsProvider = new SMSProvider();
                smsProvider.AuthToken = args[0];
                SMSMessageDataModel sms = smsProvider.SendSMS(args[1], args[2]);

                // A refused request can give null, so message fields are read only after this
                // check, and the request error is still checked below.
                if (sms != null)
                {
                    Console.WriteLine("Accepted: " + sms.Accepted + ", CellNumber: " + sms.CellNumber + ", MessageID: " + sms.MessageID);

                    if (sms.MessageError != null)
                    {
                        Console.WriteLine("Message error: " + sms.MessageError.ErrorCode + " - " + sms.MessageError.ErrorDescription);
                    }
                }

                if (smsProvider.SMSErrorOccurred())
                {
                    Console.WriteLine("SMS error: " + smsProvider.LastSMSError);
                }
            }
        }
    }
}
