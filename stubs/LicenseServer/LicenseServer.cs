// Stand-in for the vendor's licence and update server, which cannot be had here. It listens on
// 127.0.0.1:8585 (AppStatic.ServerPort) and answers one message a connection, in one write:
// the server-date request with its own current date, the licence request by closing the connection
// with no answer (a licence server stand-in always refuses), and the soft report by printing it and
// answering the latest version and package address given on its command line.
// Usage: mono LicenseServer.exe <latest version> <package address>
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace RennoNo.Stubs
{
    public class LicenseServer
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("LicenseServer stand-in on 127.0.0.1:8585, latest version " + args[0]);
            Start(args[0], args[1]).Join();
        }

        /// <summary>
        /// Starts listening and answers on a background thread.
        /// </summary>
        public static Thread Start(string version, string upGrade)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 8585);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    using (Socket client = listener.AcceptSocket())
                    {
                        Answer(client, version, upGrade);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        private static void Answer(Socket client, string version, string upGrade)
        {
            byte[] buffer = new byte[8192];
            string message = Encoding.Default.GetString(buffer, 0, client.Receive(buffer));
            string answer;
            if (message == "$$##SysVersion$$")
            {
                answer = new JObject(new JProperty("Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))).ToString();
            }
            else
            {
                JObject request = JObject.Parse(message);
                if (request["regcode"] != null)
                {
                    Console.WriteLine("licence request from " + request["soft"] + " with code \"" + request["regcode"] + "\": refused");
                    return;
                }
                Console.WriteLine("report: soft " + request["soft"] + ", ide " + request["ide"] + ", version " + request["version"]
                    + ", promotion " + request["promotion"] + "\nsystem: " + request["system"] + "\nhardware: " + request["hardware"]);
                answer = new JObject(new JProperty("Version", version), new JProperty("UpGrade", upGrade)).ToString();
            }
            client.Send(Encoding.Default.GetBytes(answer));
        }
    }
}
