// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm (HttpClient, file://), written for this project's console Player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        // http and https go only through the proxy that http_proxy names (the catalogue stand-in on this machine);
        // without one a request fails as it would offline.
        static readonly string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
        static readonly HttpClient client = string.IsNullOrEmpty(proxy) ? null
            : new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true }) { Timeout = TimeSpan.FromSeconds(20) };
        readonly string address;
        readonly System.Threading.ManualResetEventSlim finished = new System.Threading.ManualResetEventSlim();
        int pacedFrame = -1;
        volatile bool done;
        string err;
        byte[] data;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            address = url ?? "";
            if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                ReadFile(address.Substring(7));
                return;
            }
            if (!address.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !address.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Fail("Unsupported URL: " + address);
                return;
            }
            if (client == null || Application.internetReachability == NetworkReachability.NotReachable)
            {
                Fail("Cannot resolve destination host");
                return;
            }
            HttpRequestMessage req = new HttpRequestMessage(form != null ? HttpMethod.Post : HttpMethod.Get, address);
            if (form != null)
            {
                req.Content = new FormUrlEncodedContent(form.fields);
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
                    {
                        data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!resp.IsSuccessStatusCode)
                        {
                            err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                    err = "Request timeout";
                }
                catch (Exception e)
                {
                    err = e.InnerException != null ? e.InnerException.Message : e.Message;
                    if (string.IsNullOrEmpty(err))
                    {
                        err = "Cannot connect to destination host";
                    }
                }
                finally
                {
                    done = true;
                    finished.Set();
                    req.Dispose();
                }
            });
        }

        void ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                path = Uri.UnescapeDataString(path);
            }
            try
            {
                data = File.ReadAllBytes(path);
            }
            catch (Exception)
            {
                err = "Couldn't open file " + path;
            }
            done = true;
        }

        void Fail(string message)
        {
            err = message;
            done = true;
        }

        // The Player's frames run faster than real time; while a request is in flight each frame that asks about it
        // lasts up to one frame step of real time, so game-time timeouts (15 s) match what a device would see.
        public bool isDone
        {
            get
            {
                if (!done && pacedFrame != Time.frameCount)
                {
                    pacedFrame = Time.frameCount;
                    finished.Wait(TimeSpan.FromSeconds(EngineHost.FrameStep));
                }
                return done;
            }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return done ? err : null; }
        }

        public string text
        {
            get { return done ? TextAsset.DecodeText(data) : ""; }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                t.name = Path.GetFileName(address.Split('?')[0]); // stand-in: named after the file, so look can tell images apart
                if (done && err == null && data != null)
                {
                    t.LoadImage(data);
                }
                return t;
            }
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }
    }
}
