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

            SmtpConnection sc;
            SmtpConnection _SMTPConnection = new SmtpConnection();
            _SMTPConnection.FromAddress = "sender@mail.example";
            _SMTPConnection.HostAddress = "localhost";
            _SMTPConnection.HostPort = Backend.Tests.MailTests.SmtpPort;
            _SMTPConnection.Password = "YOUR_SMTP_PASSWORD";
            _SMTPConnection.UserName = "mailuser@mail.example";
            _SMTPConnection.UseSSL = false;
            sc = _SMTPConnection;

            client.SetSMTPConnection(sc);

            ZalvoviaMailSendResult result = client.SendTestMailMessage("mailuser@mail.example");
            Assert.IsTrue(result.Success, result.ErrorMessage);
            string mail = Backend.Tests.MailTests.Arrived("Subject: PritaVo Test Message");
            StringAssert.Contains(mail, "To: mailuser@mail.example");
            StringAssert.Contains(mail, "Test Email sent from PritaVo.");
        }
    }
}
