// Stands in for the service's HTTP API, which cannot be reached here. It answers only what fclass calls, as JSON
// in RootSender's shape {status, code, message, data}, from the store in data.json (queued messages and the
// balance, kept in memory once read) and the files in uploads/ beside it. API/RegisterMachine, the service's check
// of a token for a machine, always refuses.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly JArray messages;
        private int balance;

        public Server(string prefix, string folder)
        {
            this.folder = folder;
            JObject store = JObject.Parse(File.ReadAllText(Path.Combine(folder, "data.json")));
            messages = (JArray)store["messages"];
            balance = (int)store["balance"];
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Handle(listener.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            using (HttpListenerResponse response = context.Response)
            {
                if (context.Request.HttpMethod == "GET" && path.StartsWith("/UploadFile/"))
                {
                    string file = Path.Combine(folder, "uploads", Path.GetFileName(Uri.UnescapeDataString(path.Substring("/UploadFile/".Length))));
                    if (!File.Exists(file))
                    {
                        response.StatusCode = 404;
                        return;
                    }
                    Write(response, File.ReadAllBytes(file));
                    return;
                }
                JObject request = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                JObject reply;
                switch (path)
                {
                    case "/API/RegisterMachine":
                        reply = Reply(false, "401", "The token was not accepted.", null);
                        break;
                    case "/API/GetSMS":
                        reply = Reply(true, "200", "Success", new JArray(messages.Where(m =>
                            (string)m["number"] == (string)request["sender_number"] && m["status"] == null)));
                        break;
                    case "/API/UpdateSMSStatus":
                        JToken message = messages.FirstOrDefault(m => (string)m["sms_id"] == (string)request["sms_id"]);
                        if (message == null)
                        {
                            reply = Reply(false, "404", "Unknown sms_id.", null);
                            break;
                        }
                        message["status"] = request["status"];
                        if ((bool)request["sent"])
                        {
                            balance--;
                        }
                        reply = Reply(true, "200", "Success", balance.ToString());
                        break;
                    default:
                        response.StatusCode = 404;
                        return;
                }
                response.ContentType = "application/json";
                Write(response, Encoding.UTF8.GetBytes(reply.ToString(Formatting.None)));
            }
        }

        private static JObject Reply(bool status, string code, string message, JToken data)
        {
            return new JObject { { "status", status }, { "code", code }, { "message", message }, { "data", data } };
        }

        private static void Write(HttpListenerResponse response, byte[] body)
        {
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:5080/";
            new Server(prefix, AppDomain.CurrentDomain.BaseDirectory).Start();
            Console.WriteLine("The API stand-in listens on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
