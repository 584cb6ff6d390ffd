/*
 * Runs the balance and SMS providers against a test account and checks crediting, sending, refusal
 * and the error state each provider keeps. Balance and Send build a fresh provider per call and
 * fail the test if it records an error, so tests that expect a failure build their own providers.
 * The charging test reads the balance before and after a send, so another send on the account in
 * between would break it.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ObteRa.Classes;
using System;

namespace Backend.Tests
{
    /// <summary>
    /// Against the SMSPortal stand-in that build-and-test.sh starts with the account
    /// "obtera" / "secret".
    /// </summary>
    [TestClass]
    public class ObteRaTests
    {
        /// <summary>
        /// Username and password joined by a bar; the tests below show that a wrong password gives
        /// a recorded error and that a token with no bar throws.
        /// </summary>
        private const string Token = "obtera|secret";

        private static float Balance()
        {
            BalanceProvider provider = new BalanceProvider { AuthToken = Token };
            float balance = provider.GetBalance();
            // LastBalanceError is passed as the assertion message, so a failure shows the
            // provider's own error text.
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
            Assert.IsTrue(Balance() > 0);
        }

        [TestMethod]
        public void SentSMSIsAcceptedAndCharged()
        {
            float before = Balance();

            // A 200-character message to a local number written with spaces; the provider is
            // expected to turn 082 123 4567 into 27821234567.
            SMSMessageDataModel sms = Send("082 123 4567", new string('a', 200));

            Assert.IsTrue(sms.Accepted);
            Assert.AreEqual("27821234567", sms.CellNumber);
            Assert.IsFalse(string.IsNullOrEmpty(sms.MessageID));
            // Compared exactly as floats: the balance must drop by exactly 2 credits for this
            // message.
            Assert.AreEqual(before - 2, Balance());
        }

        [TestMethod]
        public void RefusedDestinationCarriesItsError()
        {
            // Written with a leading plus, the number keeps it once spaces are removed
            // (+27821234567). That destination is refused with code 105 without the call failing,
            // so Send's error check still passes.
            SMSMessageDataModel sms = Send("+27 82 123 4567", "Hello");

            Assert.IsFalse(sms.Accepted);
            Assert.AreEqual("+27821234567", sms.CellNumber);
            Assert.AreEqual("105", sms.MessageError.ErrorCode);
        }

        [TestMethod]
        public void TokenMustBeUsernameBarPassword()
        {
            BalanceProvider wrongPassword = new BalanceProvider { AuthToken = "obtera|wrong" };
            // An authentication failure returns 0 instead of throwing, and the combined status and
            // API error text goes into LastBalanceError.
            Assert.AreEqual(0, wrongPassword.GetBalance());
            Assert.AreEqual("Response Status: Unauthorized - Request Authentication failed. Please ensure that a valid Authentication Token has been created and/or verify your SMSPortal IP Lockdown settings; SMSPortal API Error: 001 - Authentication failed", wrongPassword.LastBalanceError);

            // With no bar in the token, the call throws IndexOutOfRangeException rather than
            // recording an error.
            Assert.ThrowsExactly<IndexOutOfRangeException>(() => new BalanceProvider { AuthToken = "obtera" }.GetBalance());
        }

        [TestMethod]
        public void LaterSuccessClearsTheEarlierError()
        {
            BalanceProvider balanceProvider = new BalanceProvider { AuthToken = "obtera|wrong" };
            balanceProvider.GetBalance();
            Assert.IsTrue(balanceProvider.BalanceErrorOccurred());
            balanceProvider.AuthToken = Token;
            Assert.IsTrue(balanceProvider.GetBalance() > 0);
            Assert.IsFalse(balanceProvider.BalanceErrorOccurred(), balanceProvider.LastBalanceError);

            SMSProvider smsProvider = new SMSProvider { AuthToken = "obtera|wrong" };
            // A failed send returns null, unlike a refused destination, which still returns a
            // model.
            Assert.IsNull(smsProvider.SendSMS("082 123 4567", "Hello"));
            Assert.IsTrue(smsProvider.SMSErrorOccurred());
            smsProvider.AuthToken = Token;
            Assert.IsTrue(smsProvider.SendSMS("082 123 4567", "Hello").Accepted);
            Assert.IsFalse(smsProvider.SMSErrorOccurred(), smsProvider.LastSMSError);
        }
    }
}
