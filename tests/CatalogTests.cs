using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The catalogue stand-in server (stubs/CatalogServer) on a free loopback port, for one test class.
public sealed class CatalogServerProcess : IDisposable
{
    readonly Process process;
    /// <summary>
    /// Every output line of the server, kept under lock because OutputDataReceived runs on another
    /// thread while Count reads.
    /// </summary>
    readonly List<string> lines = new List<string>();
    public readonly string Proxy;

    public CatalogServerProcess() : this(null)
    {
    }

    // data: a folder laid out as the server's data/ (products.xml, links.txt, Images/); null for data/ itself.
    internal CatalogServerProcess(string data)
    {
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CatalogServer.dll"));
        info.ArgumentList.Add("0");
        // With no data folder the argument is left off, and the server uses its own data/.
        if (data != null) info.ArgumentList.Add(data);
        process = Process.Start(info);
        var first = new TaskCompletionSource<string>();
        process.OutputDataReceived += (s, e) =>
        {
            // A null line marks the end of the output stream and is not stored.
            if (e.Data == null) return;
            lock (lines) lines.Add(e.Data);
            // Only the first line completes the task; TrySetResult ignores every later line
            // instead of throwing.
            first.TrySetResult(e.Data);
        };
        process.BeginOutputReadLine();
        // Waits at most 30 seconds (30000 ms) for that first line before the fixture fails.
        if (!first.Task.Wait(30000)) throw new TimeoutException("catalogue server did not start");
        Proxy = "http://127.0.0.1:" + first.Task.Result.Substring(first.Task.Result.LastIndexOf(':') + 1);
    }

    // Request lines the server answered so far.
    public int Count(string part)
    {
        // Counts matching lines, such as "/Images/" for image downloads. The server is shared, so
        // counts include requests from every test run so far.
        lock (lines) return lines.Count(l => l.Contains(part));
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree; an InvalidOperationException is ignored so that
        // Dispose still releases the Process.
        try { process.Kill(true); } catch (InvalidOperationException) { }
        process.Dispose();
    }
}

/// <summary>
/// One server for all tests of the class, so request counts build up across tests and are only
/// compared before and after within one test.
/// </summary>
public class CatalogTests : IClassFixture<CatalogServerProcess>
{
    /// <summary>
    /// Each script begins with this wait so that boot and the catalogue requests at startup can
    /// finish first.
    /// </summary>
    const string Boot = "wait 20\n";
    readonly CatalogServerProcess server;

    public CatalogTests(CatalogServerProcess server)
    {
        this.server = server;
    }

    PlayerProcess Player(string proxy = null)
    {
        var p = new PlayerProcess();
        // A given proxy wins, which lets single tests point the Player at their own server or at a
        // closed port.
        p.Env["http_proxy"] = proxy ?? server.Proxy;
        return p;
    }

    [Fact]
    public void MoreListsTheOtherProductsWithCachedIconsAndOpensTheirLinks()
    {
        using var p = Player();
        string o = p.Run(Boot + "tap more(Clone)\nwait 10\nlook\ntap product_1\ntap Back\nwait 5\nlook");
        Assert.Contains("scene: KatalogScene", o);
        Assert.Contains("_ProductImage (0,190) sprite tex swine_run.png", o);
        Assert.Contains("_ProductImage (0,50) sprite tex box_master.png", o);
        Assert.DoesNotContain("push_the_box.png", o);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.BoxMaster", o);
        // The main screen is searched for only in the output after "on Back", so it must come from
        // the Back tap and not from boot.
        Assert.Contains("scene: Main - Screen", o.Substring(o.IndexOf("on Back", StringComparison.Ordinal)));
        Assert.True(File.Exists(Path.Combine(p.DataDir, "images", "swine_run.png")));

        int downloads = server.Count("/Images/");
        // A second run with the same player keeps its data folder. The icon must load from the
        // cached file without any new "/Images/" request reaching the server.
        o = p.Run(Boot + "tap more(Clone)\nwait 10\nlook");
        Assert.Contains("_ProductImage (0,50) sprite tex box_master.png", o);
        Assert.Equal(downloads, server.Count("/Images/"));
    }

    [Fact]
    public void NewsPanelListsTheNewsAndClearsTheNewBadge()
    {
        using var p = Player();
        string o = p.Run(Boot + "scene Main - Screen\nwait 1\nlook\ntap tombolNews\nwait 3\nlook\ntap product_0\nscene Main - Screen\nwait 1\nlook");
        Assert.Contains("newsUpdate (-260,328) button\n", o);
        Assert.Contains("_TextField01 (-290,370) \"New level pack\"", o);
        Assert.Contains("_TextField03 (-290,285) \"Faster menus and bug fixes\"", o);
        Assert.Contains("_ProductImage (-500,353) sprite tex news_levels.png", o);
        // The product file is the Eng one, so text in the other language must not be shown.
        Assert.DoesNotContain("Paket level baru", o);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.PushTheBox", o);
        // The badge is first shown plainly and later reported as "behind", after the news panel
        // was opened.
        Assert.True(o.LastIndexOf("newsUpdate (-260,328) button behind", StringComparison.Ordinal) > o.IndexOf("newsUpdate (-260,328) button\n", StringComparison.Ordinal));
    }

    [Fact]
    public void TipsDialogShowsATipAndAProductAfterFivePlayedLevelsAndCloses()
    {
        using var p = Player();
        p.UnlockLevels(6, new int[5]);
        string o = p.Run(Boot + "look\ntap product\ntap close\nwait 2\nlook");
        Assert.Matches("TipsContent \\(0,240\\) \"[^\"]+\"", o);
        // The tips dialog shows one of two products, so the regex accepts either icon. The next
        // assertion then expects the store link that belongs to whichever icon was shown.
        Match icon = Regex.Match(o, "_ProductImage \\(0,83\\) sprite tex (swine_run|box_master).png");
        Assert.True(icon.Success, o);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example." + (icon.Groups[1].Value == "swine_run" ? "SwineRun" : "BoxMaster"), o);
        // After "on close" no tips object may remain in the output.
        Assert.DoesNotContain("Maximize_Tips", o.Substring(o.IndexOf("on close", StringComparison.Ordinal)));
    }

    [Fact]
    public void KatalogUpdateRefreshesTheProductFile()
    {
        using var p = Player();
        string file = Path.Combine(p.DataDir, "productsEngPlayStore.txt");
        File.WriteAllText(file, "<StoreApp><productList><product><textField01>R|Old news</textField01></product></productList></StoreApp>");
        Directory.CreateDirectory(Path.Combine(p.DataDir, "images"));
        // A stale product file and a 600-byte old image are seeded. The update must replace the
        // file with the server's version and delete the image.
        File.WriteAllBytes(Path.Combine(p.DataDir, "images", "old.png"), new byte[600]);
        string o = p.Run(Boot + "scene Main - Screen\nwait 1\nlook");
        Assert.Contains("Version 2.1", File.ReadAllText(file));
        Assert.DoesNotContain("Old news", File.ReadAllText(file));
        Assert.False(File.Exists(Path.Combine(p.DataDir, "images", "old.png")));
        Assert.Contains("newsUpdate (-260,328) button\n", o);
    }

    // A catalogue with no news: the main screen shows no new-news badge.
    [Fact]
    public void WithoutNewsTheNewsBadgeStaysHidden()
    {
        using var p = Player();
        string data = Directory.CreateDirectory(Path.Combine(p.DataDir, "server")).FullName;
        File.WriteAllText(Path.Combine(data, "products.xml"), "<catalog langs=\"Eng\" stores=\"PlayStore\"><product><textField01>CG_SWINE_RUN_FREE</textField01></product></catalog>");
        // A second server on a custom catalogue without news. It is disposed with the test, and
        // the shared server is not used here.
        using var noNews = new CatalogServerProcess(data);
        p.Env["http_proxy"] = noNews.Proxy;
        string o = p.Run(Boot + "scene Main - Screen\nwait 1\nlook");
        Assert.Contains("CG_SWINE_RUN_FREE", File.ReadAllText(Path.Combine(p.DataDir, "productsEngPlayStore.txt")));
        Assert.Contains("newsUpdate (-260,328) button behind", o);
    }

    // The update check answers but the product file download fails (404): the saved file and its hash stay as they were.
    [Fact]
    public void AFailedProductFileDownloadKeepsTheSavedFile()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The loop never ends by itself; once listener.Stop runs, AcceptTcpClient throws and the
        // task ends with that exception.
        Task.Run(() =>
        {
            while (true)
            {
                using TcpClient c = listener.AcceptTcpClient();
                var r = new StreamReader(c.GetStream());
                string request = r.ReadLine(), h;
                int n = 0;
                while (!string.IsNullOrEmpty(h = r.ReadLine()))
                    if (h.StartsWith("Content-Length:")) n = int.Parse(h.Substring(15));
                // The request body is read and discarded, so the whole request is consumed before
                // the reply is written.
                r.ReadBlock(new char[n], 0, n);
                // A POST, the update check, gets a 4-byte body of "abcd", while every GET gets
                // 404. Connection: close is added by rewriting the blank line that ends the
                // headers.
                string reply = request.StartsWith("POST") ? "200 OK\r\nContent-Length: 4\r\n\r\nabcd" : "404 Not Found\r\nContent-Length: 0\r\n\r\n";
                c.GetStream().Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 " + reply.Replace("\r\n\r\n", "\r\nConnection: close\r\n\r\n")));
            }
        });
        using var p = Player("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        string file = Path.Combine(p.DataDir, "productsEngPlayStore.txt");
        string saved = "<StoreApp><productList><product><textField01>R|Old news</textField01></product></productList></StoreApp>";
        File.WriteAllText(file, saved);
        p.Run(Boot);
        listener.Stop();
        Assert.Equal(saved, File.ReadAllText(file));
        // A failed download must not record a new product file hash in PlayerPrefs.
        Assert.DoesNotContain("_ProductFile_HashCode", File.ReadAllText(Path.Combine(p.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void GetLinkFetchesTheBuyLink()
    {
        using var p = Player();
        string o = p.Run(Boot + "look");
        Assert.Contains("log: buy link: http://www.catalog-server.example/pageDbMobile/store/CG_PUSH_THE_BOX_FULL", o);
        // The GetLink object must be gone by the time of the look.
        Assert.DoesNotContain("GetLink (0,0)", o);
        Assert.Contains("IsFree=s1", File.ReadAllText(Path.Combine(p.DataDir, "PlayerPrefs.txt")));
    }

    // No server behind the proxy: each catalogue shows the notice, GetLink keeps the default link, nothing is cached.
    [Fact]
    public void WithoutTheServerTheCataloguesShowTheConnectionNotice()
    {
        // Takes a free port and closes it at once, so every request through this proxy address is
        // refused.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string closed = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        using var p = Player(closed);
        p.UnlockLevels(6, new int[5]);
        string o = p.Run(Boot + "look\ntap close\nwait 2\ntap tombolNews\nwait 3\nlook\ntap more(Clone)\nwait 10\nlook");
        // There is one notice for each look, in the tips dialog, the news panel and the catalogue
        // scene, and each is told apart by its indentation and position.
        Assert.Contains("  ConnectionProblem (0,-100) \"No Internet Connection.\"", o);
        Assert.Contains("    ConnectionProblem (-305,295) \"No Internet Connection.\"", o);
        Assert.Contains("  ConnectionProblem (0,-20) \"No Internet Connection.\"", o);
        Assert.DoesNotContain("product_", o);
        // With the server unreachable, the buy link keeps the default store address.
        Assert.Contains("log: buy link: https://play.google.com/store/apps/details?id=com.example.PushTheBox&feature=more_from_developer", o);
        Assert.False(File.Exists(Path.Combine(p.DataDir, "productsEngPlayStore.txt")));
    }
}
