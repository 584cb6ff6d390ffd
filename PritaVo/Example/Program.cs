using PritaVo.Classes;
using System;

namespace PritaVoExample
{
    /// <summary>
    /// Plays the COM caller's part, in Test.cs's order: appId smtpHost smtpPort fromAddress
    /// toAddress. The SMTP user is the from address; its password is read from SMTP_PASSWORD.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            ZalvoviaMailClient client = new ZalvoviaMailClient();

            try
            {
                client.InitializeMailClient(int.Parse(args[0]));
            }
            catch (UnauthorizedAccessException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }

            SmtpConnection connection = new SmtpConnection();
            connection.HostAddress = args[1];
            connection.HostPort = int.Parse(args[2]);
            connection.FromAddress = args[3];
            connection.UserName = args[3];
            connection.Password = Environment.GetEnvironmentVariable("SMTP_PASSWORD");
            client.SetSMTPConnection(connection);

            ZalvoviaMailSendResult result = client.SendTestMailMessage(args[4]);
            Console.WriteLine("Success: " + result.Success + (result.Success ? "" : ", " + result.ErrorMessage));
            return 0;
        }
    }
}
