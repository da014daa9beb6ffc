// Stand-in for the game platform's servers: the HTTP proxy on 127.0.0.1 that the program's
// http_proxy/https_proxy point at. This file holds the settings, the proxy with CONNECT and TLS,
// and a small HTTP/1.1 parser; GamePlatform.cs holds the answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Settings of the stand-in server; the answers read them on each request.
    /// </summary>
    public class ServerSettings
    {
        public int Port { get; set; } = 8089;
        public string CertificatePath { get; set; } = "server-cert.pem";
        public string LatestVersion { get; set; } = "2.9";
        public int UpdateType { get; set; } = 99;
        public string BrowserVersion { get; set; } = "4.4";
        public int Maintenance { get; set; }
        public int ServiceStatus { get; set; }
        public string ServiceMessage { get; set; } = "";
        public int[] Popups { get; set; } = { 1, 2 };
    }

    /// <summary>
    /// One parsed request: absolute URL, headers, cookies and the query and form parameters.
    /// </summary>
    class Request
    {
        public string Method;
        public Uri Url;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<KeyValuePair<string, string>> Cookies = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> Params = new Dictionary<string, string>();

        public string this[string name] => Params.TryGetValue(name, out var v) ? v : "";
    }

    /// <summary>
    /// One answer; Headers holds extra lines such as Location and Set-Cookie.
    /// </summary>
    class Response
    {
        public int Code = 200;
        public string Type = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];
        public List<string> Headers = new List<string>();
    }

    public partial class StandInServer : IDisposable
    {
        public ServerSettings Settings { get; }
        public int Port { get; private set; }
        public string CertificatePath { get; private set; }

        TcpListener listener;
        X509Certificate2 certificate;
        readonly HashSet<TcpClient> clients = new HashSet<TcpClient>();

        public StandInServer(ServerSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Makes the certificate, writes it as PEM, binds to 127.0.0.1 and starts accepting.
        /// </summary>
        public void Start()
        {
            CertificatePath = Path.GetFullPath(Settings.CertificatePath);
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            {
                var req = new CertificateRequest("CN=gameplatform.example", key, HashAlgorithmName.SHA256);
                var san = new SubjectAlternativeNameBuilder();
                foreach (var name in new[] { "mainte.gameplatform.example", "*.gameplatform.example", "*.example" })
                    san.AddDnsName(name);
                req.CertificateExtensions.Add(san.Build());
                req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                using (var made = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    File.WriteAllText(CertificatePath, made.ExportCertificatePem());
                    // Re-imported through PKCS#12 so that SslStream can use the private key on Linux.
                    certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
                }
            }

            listener = new TcpListener(IPAddress.Loopback, Settings.Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            Console.WriteLine($"[server] listening on 127.0.0.1:{Port}");
        }

        public void Stop()
        {
            listener?.Stop();
            lock (clients)
            {
                foreach (var c in clients)
                    c.Dispose();
                clients.Clear();
            }
        }

        public void Dispose() => Stop();

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// Answers requests on one connection until it closes; a CONNECT turns it into a TLS tunnel.
        /// </summary>
        void Serve(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                string scheme = "http", tunnelHost = null;
                while (true)
                {
                    var lines = ReadHead(stream);
                    if (lines == null)
                        break;
                    var first = lines[0].Split(' ');
                    if (first[0] == "CONNECT")
                    {
                        Console.WriteLine($"[server] CONNECT {first[1]}");
                        var ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n");
                        stream.Write(ok, 0, ok.Length);
                        var ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(certificate);
                        stream = ssl;
                        scheme = "https";
                        tunnelHost = first[1];
                        continue;
                    }

                    var request = Parse(first, lines, stream, scheme, tunnelHost);
                    var url = request.Url.ToString();
                    Console.WriteLine($"[server] {request.Method} {(url.Length > 100 ? url.Substring(0, 100) + "..." : url)}");
                    Response response;
                    lock (this)
                    {
                        response = Handle(request) ?? NotFound();
                    }
                    var close = request.Headers.TryGetValue("Connection", out var conn) && conn.Equals("close", StringComparison.OrdinalIgnoreCase);
                    Write(stream, response, close);
                    if (close)
                        break;
                }
                stream.Dispose();
            }
            catch (Exception)
            {
                // The client went away.
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
                client.Dispose();
            }
        }

        /// <summary>
        /// Reads the head byte by byte, so nothing past it is taken from the stream.
        /// </summary>
        static List<string> ReadHead(Stream stream)
        {
            var lines = new List<string>();
            var line = new StringBuilder();
            for (int b; (b = stream.ReadByte()) >= 0;)
            {
                if (b == '\r')
                    continue;
                if (b != '\n')
                {
                    line.Append((char)b);
                    continue;
                }
                if (line.Length == 0 && lines.Count > 0)
                    return lines;
                if (line.Length > 0)
                    lines.Add(line.ToString());
                line.Clear();
            }
            return null;
        }

        static Request Parse(string[] first, List<string> lines, Stream stream, string scheme, string tunnelHost)
        {
            var r = new Request { Method = first[0] };
            foreach (var line in lines.Skip(1))
            {
                var i = line.IndexOf(':');
                if (i > 0)
                {
                    var name = line.Substring(0, i).Trim();
                    var value = line.Substring(i + 1).Trim();
                    r.Headers[name] = r.Headers.TryGetValue(name, out var old) ? old + "; " + value : value;
                }
            }
            var target = first.Length > 1 ? first[1] : "/";
            if (target.StartsWith("/"))
            {
                var host = r.Headers.TryGetValue("Host", out var h) ? h : tunnelHost ?? "localhost";
                target = $"{scheme}://{host}{target}";
            }
            r.Url = new Uri(target);

            if (r.Headers.TryGetValue("Cookie", out var cookie))
            {
                foreach (var part in cookie.Split(';'))
                {
                    var i = part.IndexOf('=');
                    if (i > 0)
                        r.Cookies.Add(new KeyValuePair<string, string>(part.Substring(0, i).Trim(), part.Substring(i + 1).Trim()));
                }
            }

            var body = new byte[r.Headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
            for (int read = 0, n; read < body.Length; read += n)
            {
                n = stream.Read(body, read, body.Length - read);
                if (n <= 0)
                    throw new EndOfStreamException();
            }
            AddParams(r.Params, r.Url.Query.TrimStart('?'));
            if (r.Headers.TryGetValue("Content-Type", out var type) && type.StartsWith("application/x-www-form-urlencoded"))
            {
                AddParams(r.Params, Encoding.UTF8.GetString(body));
            }
            return r;
        }

        static void AddParams(Dictionary<string, string> to, string text)
        {
            foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var i = pair.IndexOf('=');
                var name = WebUtility.UrlDecode(i < 0 ? pair : pair.Substring(0, i));
                to[name] = i < 0 ? "" : WebUtility.UrlDecode(pair.Substring(i + 1));
            }
        }

        static void Write(Stream stream, Response r, bool close)
        {
            var head = new StringBuilder($"HTTP/1.1 {r.Code} {(r.Code == 302 ? "Found" : r.Code == 404 ? "Not Found" : "OK")}\r\n");
            head.Append($"Content-Type: {r.Type}\r\nContent-Length: {r.Body.Length}\r\n");
            foreach (var h in r.Headers)
                head.Append(h).Append("\r\n");
            head.Append(close ? "Connection: close\r\n\r\n" : "\r\n");
            var bytes = Encoding.UTF8.GetBytes(head.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(r.Body, 0, r.Body.Length);
            stream.Flush();
        }
    }
}
