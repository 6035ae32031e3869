// Stand-in for the point-of-sale REST server, which can't be had here. It keeps the records in
// memory as JSON objects, one collection per first path segment, and answers only the calls that
// iPosLib makes: POST /{collection}, PUT /{collection}/{id}, GET /{collection}[?field=value&...],
// GET /docs/{id}/lines and GET /orders/{id}/lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class PosServer : IDisposable
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, List<JObject>> collections = new Dictionary<string, List<JObject>>();

        public string Url { get; }

        public PosServer(string url)
        {
            Url = url;
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Starts the server on a free loopback port.</summary>
        public static PosServer StartOnFreePort()
        {
            return new PosServer(FreeUrl());
        }

        /// <summary>A loopback URL on a port that nothing listens on.</summary>
        public static string FreeUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                using (context.Response)
                {
                    JToken reply = Handle(context.Request);
                    if (reply == null)
                    {
                        context.Response.StatusCode = 404;
                        continue;
                    }
                    byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        List<JObject> Collection(string name)
        {
            if (!collections.TryGetValue(name, out var records))
            {
                collections[name] = records = new List<JObject>();
            }
            return records;
        }

        JToken Handle(HttpListenerRequest request)
        {
            string[] path = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (path.Length == 0) return null;
            List<JObject> records = Collection(path[0]);

            if (request.HttpMethod == "POST" && path.Length == 1)
            {
                JObject record = ReadBody(request);
                if (string.IsNullOrEmpty((string)record["_id"]))
                {
                    record["_id"] = Guid.NewGuid().ToString("N");
                }
                records.Add(record);
                return record;
            }
            if (request.HttpMethod == "PUT" && path.Length == 2)
            {
                int index = records.FindIndex(r => (string)r["_id"] == path[1]);
                if (index < 0) return null;
                JObject record = ReadBody(request);
                record["_id"] = path[1];
                records[index] = record;
                return record;
            }
            if (request.HttpMethod == "GET" && path.Length == 1)
            {
                var query = request.QueryString;
                return new JArray(records.Where(r => query.AllKeys.All(key => Text(r[key]) == query[key])));
            }
            if (request.HttpMethod == "GET" && path.Length == 3 && path[2] == "lines" && (path[0] == "docs" || path[0] == "orders"))
            {
                string key = path[0] == "docs" ? "document_id" : "order_id";
                return new JArray(Collection("lines").Where(r => (string)r[key] == path[1]));
            }
            return null;
        }

        static string Text(JToken token)
        {
            if (token == null) return null;
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        static JObject ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                return JsonConvert.DeserializeObject<JObject>(reader.ReadToEnd(), settings);
            }
        }

        static void Main(string[] args)
        {
            using (var server = new PosServer(args[0]))
            {
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
                Console.WriteLine("PosServer stand-in listening on " + server.Url + " (Ctrl+C stops it)");
                stop.Wait();
            }
        }
    }
}
