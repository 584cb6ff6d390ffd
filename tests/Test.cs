/*
 * Sends a test message through the mail client over an SMTP connection to localhost, then checks
 * that sending succeeded and that the text returned for the expected subject line holds the
 * recipient and body.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using PritaVo.Classes;

namespace PritaVo.Classes
{
    [TestClass]
    public class Test
    {

        [TestMethod]
        public void TestSMTP()
        {
            ZalvoviaMailClient client = new ZalvoviaMailClient();

            SmtpConnection smtpConnection = new SmtpConnection();
            smtpConnection.FromAddress = "sender@mail.example";
            smtpConnection.HostAddress = "localhost";
            smtpConnection.HostPort = Backend.Tests.MailTests.SmtpPort;
            smtpConnection.Password = "YOUR_SMTP_PASSWORD";
            smtpConnection.UserName = "mailuser@mail.example";
            // SSL is off, so the connection to the local port is plain.
            smtpConnection.UseSSL = false;

            client.SetSMTPConnection(smtpConnection);

            ZalvoviaMailSendResult result = client.SendTestMailMessage("mailuser@mail.example");
            // The error message is shown only when sending fails.
            Assert.IsTrue(result.Success, result.ErrorMessage);
            string mail = Backend.Tests.MailTests.Arrived("Subject: PritaVo Test Message");
            StringAssert.Contains(mail, "To: mailuser@mail.example");
            StringAssert.Contains(mail, "Test Email sent from PritaVo.");
        }
    }
}
