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

            // ID 7 is Relations, so this needs a LastAuth value within the current or previous
            // month under that application's registry key, or it throws
            // UnauthorizedAccessException.
            client.InitializeMailClient(7);

            SmtpConnection sc;
            SmtpConnection _SMTPConnection = new SmtpConnection();
            _SMTPConnection.FromAddress = "sender@mail.example";
            _SMTPConnection.HostAddress = "203.0.113.10";
            _SMTPConnection.HostPort = 25;
            _SMTPConnection.Password = "YOUR_SMTP_PASSWORD";
            _SMTPConnection.UserName = "mailuser@mail.example";
            _SMTPConnection.UseSSL = false;
            sc = _SMTPConnection;

            client.SetSMTPConnection(sc);

            // The result is not asserted, so this test only fails on exceptions, not on a failed
            // send.
            ZalvoviaMailSendResult result = client.SendTestMailMessage("mailuser@mail.example");
        }
    }
}
