/*
 * CatalogServer: stands in for the catalogue server at http://www.catalog-server.example/pageDbMobile/ that the game's
 * Katalog_Base / KatalogUpdate / KatalogPrefab / KatalogScene / TipsDialog / GetLink scripts talk to. A plain HTTP/1.1
 * server on 127.0.0.1 that also takes proxy-style absolute request URIs, so the game reaches it unchanged through
 * http_proxy=http://127.0.0.1:<port>. Everything it answers comes from data/.
 *   usage: CatalogServer <port, 0 = any free one> [data dir, default: data/ next to the program]
 *   POST /pageDbMobile/createXML.php   Request=checkUpdate&Lang&Store -> SHA-1 hex of products<Lang><Store>.txt
 *   GET  /pageDbMobile/v.2.1/products<Lang><Store>.txt -> the product file, built from data/products.xml
 *   GET  /pageDbMobile/Images/<name>   -> data/Images/<name>
 *   POST /pageDbMobile/getLink.php     Task=getLink&KeyName&Store -> buy URL from data/links.txt, else "none"
 *   GET  <path of a URL in data/links.txt> -> a small store page (the game probes the buy link before opening it)
 * Anything else is 404 (405 for a known path with the wrong method). Each request line is logged to stdout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

static class Program
{
    const string Base = "/pageDbMobile/";
    static readonly string[] Fields = { "textField01", "textField02", "textField03", "productNews", "productDate", "productLink", "iconId", "iconLink" };
    static string data;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 0;
        data = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data"));
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            // Each accepted connection runs on its own thread-pool task, so a client that holds a
            // keep-alive connection open does not block the accept loop.
            Task.Run(() => Serve(client));
        }
    }

    // One connection: requests one after another (keep-alive) until the client closes or asks to.
    static void Serve(TcpClient client)
    {
        using (client)
        {
            var conn = new Conn(client.GetStream());
            try
            {
                while (true)
                {
                    string line = conn.ReadLine();
                    if (line == null) return;
                    if (line.Length == 0) continue;
                    var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string h; !string.IsNullOrEmpty(h = conn.ReadLine());)
                    {
                        int i = h.IndexOf(':');
                        if (i > 0) headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
                    }
                    if (headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        conn.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    byte[] body = conn.ReadBody(headers);
                    string[] parts = line.Split(' ');
                    (int code, string type, byte[] content) = (400, "text/plain; charset=utf-8", null);
                    // A request line that does not split on spaces into exactly method, target and
                    // version keeps the preset 400. An exception from a handler, for example
                    // XDocument.Load failing on a malformed products.xml, becomes a 500 whose body
                    // is "500 " plus the exception message.
                    try { if (parts.Length == 3) (code, type, content) = Handle(parts[0], parts[1], body); }
                    catch (Exception e) { (code, type, content) = (500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("500 " + e.Message)); }
                    content ??= Encoding.UTF8.GetBytes(code == 404 ? "404 Not Found" : code == 405 ? "405 Method Not Allowed" : "400 Bad Request");
                    Console.WriteLine(line + " -> " + code);
                    string connection = headers.TryGetValue("Connection", out string c) ? c : headers.TryGetValue("Proxy-Connection", out c) ? c : "";
                    // Only a header value of exactly "close" (in any case) ends the connection. An
                    // HTTP/1.0 request line ends it too, unless its value is exactly "keep-alive".
                    // HTTP/1.1 clients therefore stay connected by default, as the standard has
                    // it.
                    bool close = connection.Equals("close", StringComparison.OrdinalIgnoreCase)
                        || (line.EndsWith("HTTP/1.0") && !connection.Equals("keep-alive", StringComparison.OrdinalIgnoreCase));
                    string reason = code == 200 ? "OK" : code == 404 ? "Not Found" : code == 405 ? "Method Not Allowed" : code == 500 ? "Internal Server Error" : "Bad Request";
                    conn.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + code + " " + reason + "\r\nContent-Type: " + type + "\r\nContent-Length: "
                        + content.Length + "\r\nConnection: " + (close ? "close" : "keep-alive") + "\r\n\r\n"));
                    // HEAD gets the same status line and Content-Length as GET would, but no body,
                    // as HTTP requires.
                    if (parts[0] != "HEAD") conn.Write(content);
                    if (close) return;
                }
            }
            catch (IOException) { }
        }
    }

    static (int, string, byte[]) Handle(string method, string target, byte[] body)
    {
        // Proxy-style "http://host/path" or origin-style "/path"; routing is by path, whatever the host.
        if (!Uri.TryCreate(target.StartsWith("/") ? "http://localhost" + target : target, UriKind.Absolute, out Uri uri)) return (400, "text/plain", null);
        string path = Uri.UnescapeDataString(uri.AbsolutePath);
        bool get = method == "GET" || method == "HEAD", post = method == "POST";
        var form = ParseForm(uri.Query.TrimStart('?'));
        // Body fields override query fields of the same name. The body is parsed as a form
        // whatever the method or Content-Type.
        foreach (var kv in ParseForm(Encoding.UTF8.GetString(body))) form[kv.Key] = kv.Value;
        string Field(string name) => form.TryGetValue(name, out string v) ? v : "";
        const string text = "text/plain; charset=utf-8";

        if (path == Base + "createXML.php")
        {
            if (!post) return (405, text, null);
            if (Field("Request") != "checkUpdate") return (400, text, null);
            byte[] file = ProductFile(Field("Lang"), Field("Store"));
            // The hash is 40 lowercase hex digits, computed over the same bytes that the products
            // route builds from products.xml at the time of the request.
            return file == null ? (404, text, null) : (200, text, Encoding.ASCII.GetBytes(Convert.ToHexStringLower(SHA1.HashData(file))));
        }
        if (path == Base + "getLink.php")
        {
            if (!post) return (405, text, null);
            if (Field("Task") != "getLink") return (400, text, null);
            string[] link = Links().FirstOrDefault(l => l[0] == Field("KeyName") && l[1] == Field("Store"));
            return (200, text, Encoding.UTF8.GetBytes(link != null ? link[2] : "none")); // verbatim: no newline
        }
        if (path.StartsWith(Base + "v.2.1/"))
        {
            string name = path.Substring((Base + "v.2.1/").Length);
            var catalog = Catalog();
            foreach (string lang in List(catalog, "langs"))
                foreach (string store in List(catalog, "stores"))
                    if (name == "products" + lang + store + ".txt")
                        return get ? (200, "text/xml; charset=utf-8", ProductFile(lang, store)) : (405, text, null);
            return (404, text, null);
        }
        if (path.StartsWith(Base + "Images/"))
        {
            string name = path.Substring((Base + "Images/").Length);
            string file = Path.Combine(data, "Images", name);
            if (name.Length == 0 || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.StartsWith(".") || !File.Exists(file)) return (404, text, null);
            if (!get) return (405, text, null);
            string ext = Path.GetExtension(name).ToLowerInvariant();
            return (200, ext == ".png" ? "image/png" : ext == ".jpg" || ext == ".jpeg" ? "image/jpeg" : "application/octet-stream", File.ReadAllBytes(file));
        }
        // Any other path is looked up among the links.txt URLs by path and query only. The host of
        // the URL plays no part, as with every other route.
        string[] page = Links().FirstOrDefault(l => Uri.TryCreate(l[2], UriKind.Absolute, out Uri u) && u.AbsolutePath == uri.AbsolutePath && u.Query == uri.Query);
        if (page != null)
            return get ? (200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes("<html><body><h1>" + WebUtility.HtmlEncode(page[0])
                + " full version</h1><p>Store: " + WebUtility.HtmlEncode(page[1]) + "</p></body></html>")) : (405, text, null);
        return (404, text, null);
    }

    static XElement Catalog() => XDocument.Load(Path.Combine(data, "products.xml")).Root;

    // Space/comma separated list attribute; an absent attribute means "any".
    static string[] List(XElement e, string attr) => e.Attribute(attr)?.Value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
    static bool Allows(XElement e, string attr, string value) => List(e, attr)?.Contains(value) ?? true;

    // products<Lang><Store>.txt in the shape XmlSerializer(Katalog_SaveStructure.StoreApp) reads; null for an unknown lang/store.
    static byte[] ProductFile(string lang, string store)
    {
        XElement catalog = Catalog();
        if (!(List(catalog, "langs") ?? new string[0]).Contains(lang) || !(List(catalog, "stores") ?? new string[0]).Contains(store)) return null;
        var list = new XElement("productList");
        var products = catalog.Elements("product").Where(p => Allows(p, "lang", lang) && Allows(p, "store", store))
            .OrderBy(p => IsNews(p) ? 0 : 1); // stable: news first, as the game's news-date bookkeeping expects
        foreach (XElement p in products)
        {
            var item = new XElement("product");
            foreach (string f in Fields)
            {
                string v = ((string)p.Element(f) ?? "").Trim();
                if (f == "productNews") v = IsNews(p) ? "true" : "false";
                else if (f.StartsWith("textField") && IsNews(p) && v.Length < 2) v = "R|"; // captions need a 2-char style prefix
                else if (f == "iconId" && v.Length == 0) v = Path.GetFileName(((string)p.Element("iconLink") ?? "").Trim());
                item.Add(new XElement(f, v));
            }
            list.Add(item);
        }
        XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance", xsd = "http://www.w3.org/2001/XMLSchema";
        var root = new XElement("StoreApp", new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", xsd), list);
        var ms = new MemoryStream();
        using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            root.WriteTo(w);
        return ms.ToArray();
    }

    static bool IsNews(XElement p) => ((string)p.Element("productNews") ?? "").Trim().ToLowerInvariant() is "true" or "1";

    // data/links.txt: "KeyName Store URL" per line, '#' comments.
    static List<string[]> Links() => File.ReadAllLines(Path.Combine(data, "links.txt")).Select(l => l.Trim())
        .Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries))
        .Where(a => a.Length == 3).ToList();

    static Dictionary<string, string> ParseForm(string s)
    {
        var form = new Dictionary<string, string>();
        foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int i = pair.IndexOf('=');
            string Decode(string x) => Uri.UnescapeDataString(x.Replace('+', ' '));
            form[Decode(i < 0 ? pair : pair.Substring(0, i))] = i < 0 ? "" : Decode(pair.Substring(i + 1));
        }
        return form;
    }

    // Buffered reads of request lines and bodies on a socket stream; writes go straight through.
    sealed class Conn
    {
        readonly Stream s;
        readonly byte[] buf = new byte[8192];
        int pos, len;
        public Conn(Stream s) { this.s = s; }
        int ReadByte()
        {
            // A Read that returns 0 means the peer has closed. len is reset to 0 so that every
            // later call also returns -1 instead of replaying old buffer bytes.
            if (pos == len) { len = s.Read(buf, 0, buf.Length); pos = 0; if (len <= 0) { len = 0; return -1; } }
            return buf[pos++];
        }
        public string ReadLine()
        {
            var sb = new StringBuilder();
            for (int b; (b = ReadByte()) != '\n';)
            {
                if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
                if (b != '\r') sb.Append((char)b);
            }
            return sb.ToString();
        }
        byte[] Read(int n)
        {
            var r = new byte[n];
            for (int i = 0; i < n; i++) { int b = ReadByte(); if (b < 0) throw new IOException("truncated body"); r[i] = (byte)b; }
            return r;
        }
        public byte[] ReadBody(Dictionary<string, string> headers)
        {
            if (headers.TryGetValue("Transfer-Encoding", out string te) && te.Contains("chunked", StringComparison.OrdinalIgnoreCase))
            {
                var body = new MemoryStream();
                // The size line is hex, and any ";extension" is dropped: "1a;x" gives 26 bytes.
                // The ReadLine in the loop's step consumes the CRLF after each chunk's data. An
                // end of stream reads as "0" and ends the loop.
                for (int n; (n = Convert.ToInt32((ReadLine() ?? "0").Split(';')[0].Trim(), 16)) > 0; ReadLine())
                    body.Write(Read(n));
                while (!string.IsNullOrEmpty(ReadLine())) { } // trailers
                return body.ToArray();
            }
            return headers.TryGetValue("Content-Length", out string cl) && int.TryParse(cl, out int length) ? Read(length) : new byte[0];
        }
        public void Write(byte[] b) => s.Write(b, 0, b.Length);
    }
}
