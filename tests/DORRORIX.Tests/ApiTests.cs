/*
 * Integration tests of fclass and Form1. xUnit builds a new instance for each test, so the
 * constructor binds a new Server to a free port and rereads data.json, and no queue or balance
 * change carries over between tests. Dispose closes the listener.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DORRORIX.Tests
{
    // fclass and Form1 against the API stand-in in stubs/ApiServer, started on a free local port with its data.json.
    public class ApiTests : IDisposable
    {
        private readonly string baseDir = AppDomain.CurrentDomain.BaseDirectory;
        private readonly ApiServer.Server server;

        public ApiTests()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped at once so the server can
            // bind that same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // HttpListener prefixes must end in a slash, and fclass uses the same string as its
            // base URL.
            fclass.APIbaseUrl = "http://localhost:" + port + "/";
            server = new ApiServer.Server(fclass.APIbaseUrl, baseDir);
            server.Start();
            Program.WA_Token = "token-1";
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void SubmitShowsTheRefusalOfTheToken()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\WA_SENDER", false);
            using (var mdi = new MDIForm())
            {
                mdi.Show();
                // Showing the MDIForm raises its Load, which opens the Form1 child. The expected
                // text is the message of the stub's RegisterMachine reply.
                Label message = Form1Tests.Submit((Form1)mdi.MdiChildren[0], "token-1");
                Assert.Equal("The token was not accepted.", message.Text);
                Assert.Equal(Color.Red, message.ForeColor);
            }
            // The call has left the process without the broken SSL 3.0 protocol.
            Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
        }

        [Fact]
        public async Task SentStatusLeavesTheQueueAndSetsTheBalance()
        {
            // The stub lists only those messages of that number whose status is still null.
            Assert.Equal(new[] { "101", "102" }, QueuedIds("15550100"));
            Assert.Equal(new[] { "201" }, QueuedIds("15550200"));

            // The stub sets the status of message 102, so it drops out of the queue. The stub also
            // returns its balance as data, one lower when the request says sent.
            await fclass.SendStatus("success", "102", "15550100");
            Assert.Equal(99, Program.MsgBal);
            Assert.Equal(new[] { "101" }, QueuedIds("15550100"));
        }

        private static string[] QueuedIds(string sender)
        {
            return ((JArray)JObject.Parse(fclass.getData(sender))["data"]).Select(m => (string)m["sms_id"]).ToArray();
        }

        [Fact]
        public void DownloadFileSavesTheServedFileInTheSendersFolderOnly()
        {
            // The saved file loses its 101_ELVARO_ prefix and lands in a folder named after the
            // sender.
            string saved = fclass.DownloadFile("101_ELVARO_invoice.txt", "15550100");
            Assert.Equal(Path.GetFullPath(Path.Combine(baseDir, "15550100", "invoice.txt")), Path.GetFullPath(saved));
            Assert.Equal(File.ReadAllText(Path.Combine(baseDir, "uploads", "101_ELVARO_invoice.txt")), File.ReadAllText(saved));

            // Served as uploads/invoice.txt, but it would be saved one folder up, outside the sender's folder.
            File.WriteAllText(Path.Combine(baseDir, "uploads", "invoice.txt"), "climbs");
            Assert.StartsWith("ELVAROError:", fclass.DownloadFile("101_ELVARO_../invoice.txt", "15550100"));
            Assert.False(File.Exists(Path.Combine(baseDir, "invoice.txt")));
            // A sender name that climbs out of the base folder is refused as well, and no folder
            // is created for it.
            Assert.StartsWith("ELVAROError:", fclass.DownloadFile("101_ELVARO_invoice.txt", "../outside"));
            Assert.False(Directory.Exists(Path.Combine(baseDir, "..", "outside")));
        }
    }
}
