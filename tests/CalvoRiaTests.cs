using CalvoRia.Classes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Backend.Tests
{
    /// <summary>
    /// Against the Clickatell stand-in that build-and-test.sh starts with the account
    /// "calvoria-token".
    /// </summary>
    [TestClass]
    public class CalvoRiaTests
    {
        private const string Token = "calvoria-token";

        private static float Balance()
        {
            BalanceProvider provider = new BalanceProvider { AuthToken = Token };
            float balance = provider.GetBalance();
            Assert.IsFalse(provider.BalanceErrorOccurred(), provider.LastBalanceError);
            return balance;
        }

        private static SMSMessageDataModel Send(string cellNumber, string message)
        {
            SMSProvider provider = new SMSProvider { AuthToken = Token };
            SMSMessageDataModel sms = provider.SendSMS(cellNumber, message);
            Assert.IsFalse(provider.SMSErrorOccurred(), provider.LastSMSError);
            return sms;
        }

        [TestMethod]
        public void BalanceIsTheAccountsCredit()
        {
            // This holds only while the account keeps credit after the charges made by the other
            // tests.
            Assert.IsTrue(Balance() > 0);
        }

        [TestMethod]
        public void SentSMSIsAcceptedAndCharged()
        {
            float before = Balance();

            SMSMessageDataModel sms = Send("082 123 4567", "Your order is ready");

            Assert.IsTrue(sms.Accepted);
            Assert.AreEqual("27821234567", sms.CellNumber);
            Assert.IsFalse(string.IsNullOrEmpty(sms.MessageID));
            Assert.IsNull(sms.MessageError);
            Assert.AreEqual(before - 1, Balance());
        }

        [TestMethod]
        public void LongTextIsSentInTwoOrThreeParts()
        {
            float before = Balance();
            Send("27821234567", new string('a', 160));
            Send("27821234567", new string('b', 161));
            Send("27821234567", new string('c', 400));
            Assert.AreEqual(before - 6, Balance());

            SMSProvider provider = new SMSProvider { AuthToken = Token };
            Assert.IsNull(provider.SendSMS("27821234567", new string('d', 460)));
            Assert.AreEqual("Response Status: Bad Request - Request Validation failure (missing/invalid parameters or headers); Clickatell API Error: 113 - Maximum message parts exceeded", provider.LastSMSError);
        }

        [TestMethod]
        public void RefusedRecipientCarriesItsError()
        {
            SMSMessageDataModel sms = Send("+27 82 123 4567", "Hello");

            Assert.IsFalse(sms.Accepted);
            Assert.AreEqual("+27821234567", sms.CellNumber);
            Assert.AreEqual("105", sms.MessageError.ErrorCode);
            Assert.AreEqual("Invalid destination address", sms.MessageError.ErrorDescription);
        }

        [TestMethod]
        public void MissingOrRefusedTokenIsReported()
        {
            BalanceProvider missing = new BalanceProvider();
            // Without a token the expected text carries no response status, unlike the refused
            // case below.
            Assert.AreEqual(0, missing.GetBalance());
            Assert.AreEqual("No Authentication Token provided.", missing.LastBalanceError);

            BalanceProvider refused = new BalanceProvider { AuthToken = "wrong-token" };
            Assert.AreEqual(0, refused.GetBalance());
            Assert.IsTrue(refused.BalanceErrorOccurred());
            Assert.AreEqual("Response Status: Unauthorized - Request Authentication failed. Please ensure that a valid Authentication Token has been created and/or verify your Clickatell IP Lockdown settings; Clickatell API Error: 001 - Authentication failed", refused.LastBalanceError);
        }

        [TestMethod]
        public void LaterSuccessClearsTheEarlierError()
        {
            // Shows that the error state follows the latest call: once given the right token, the
            // same provider object reports no error after a successful call.
            BalanceProvider balanceProvider = new BalanceProvider { AuthToken = "wrong-token" };
            balanceProvider.GetBalance();
            Assert.IsTrue(balanceProvider.BalanceErrorOccurred());
            balanceProvider.AuthToken = Token;
            Assert.IsTrue(balanceProvider.GetBalance() > 0);
            Assert.IsFalse(balanceProvider.BalanceErrorOccurred(), balanceProvider.LastBalanceError);

            SMSProvider smsProvider = new SMSProvider { AuthToken = "wrong-token" };
            Assert.IsNull(smsProvider.SendSMS("082 123 4567", "Hello"));
            Assert.IsTrue(smsProvider.SMSErrorOccurred());
            smsProvider.AuthToken = Token;
            Assert.IsTrue(smsProvider.SendSMS("082 123 4567", "Hello").Accepted);
            Assert.IsFalse(smsProvider.SMSErrorOccurred(), smsProvider.LastSMSError);
        }
    }
}
