// Starts one of the stand-ins for the outside services on 127.0.0.1 and answers its requests one
// at a time until the process is stopped:
//   Stubs.exe clickatell PORT TOKEN=BALANCE ...          (ClickatellStub.cs)
//   Stubs.exe smsportal PORT USERNAME:PASSWORD=BALANCE ... (SMSPortalStub.cs)
//   Stubs.exe umbrella PORT [DATAFILE]                    (UmbrellaStub.cs, umbrella-data.xml)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Stubs
{
    class Reply
    {
        public int Status;
        public string ContentType;
        public string Body;

        public Reply(int status, string contentType, string body)
        {
            Status = status;
            ContentType = contentType;
            Body = body;
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            string[] accounts = args.Skip(2).ToArray();
            Func<HttpListenerRequest, string, Reply> handle;

            switch (args[0])
            {
                case "clickatell": handle = new ClickatellStub(accounts).Handle; break;
                case "smsportal": handle = new SMSPortalStub(accounts).Handle; break;
                case "umbrella": handle = new UmbrellaStub(accounts.Length > 0 ? accounts[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "umbrella-data.xml")).Handle; break;
                default: throw new ArgumentException("Unknown stand-in: " + args[0]);
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
            listener.Start();
            Console.WriteLine(args[0] + " stand-in listening on http://127.0.0.1:" + args[1] + "/");

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Reply reply = handle(context.Request, body);
                byte[] bytes = Encoding.UTF8.GetBytes(reply.Body);

                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
