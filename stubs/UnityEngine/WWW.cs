// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm (HttpClient, file://), written for this project's console Player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly string address;
        readonly System.Threading.ManualResetEventSlim finished = new System.Threading.ManualResetEventSlim();
        int pacedFrame = -1;
        volatile bool done;
        string err;
        byte[] data;
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, null, null, form)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null)
        {
        }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, WWWForm form)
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
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Fail("Cannot resolve destination host");
                return;
            }
            HttpRequestMessage req = new HttpRequestMessage(form != null || postData != null ? HttpMethod.Post : HttpMethod.Get, address);
            if (form != null)
            {
                req.Content = new FormUrlEncodedContent(form.fields);
            }
            else if (postData != null)
            {
                req.Content = new ByteArrayContent(postData);
                req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            if (headers != null)
            {
                foreach (KeyValuePair<string, string> h in headers)
                {
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                    {
                        req.Content.Headers.Remove(h.Key);
                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage resp = await client.SendAsync(req).ConfigureAwait(false))
                    {
                        byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        Dictionary<string, string> hs = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers)
                        {
                            hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers)
                        {
                            hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        }
                        respHeaders = hs;
                        data = body;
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
            if (path.Length > 2 && path[0] == '/' && path[2] == ':')
            {
                path = path.Substring(1);
            }
            if (!File.Exists(path))
            {
                string unescaped = Uri.UnescapeDataString(path);
                if (File.Exists(unescaped))
                {
                    path = unescaped;
                }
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

        public string url
        {
            get { return address; }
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

        public float progress
        {
            get { return done ? 1f : 0f; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public string error
        {
            get { return done ? err : null; }
        }

        public byte[] bytes
        {
            get { return done && data != null ? data : new byte[0]; }
        }

        public string text
        {
            get { return done ? TextAsset.DecodeText(data) : ""; }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return respHeaders; }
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

        public void LoadImageIntoTexture(Texture2D tex)
        {
            if (tex != null && done && err == null && data != null)
            {
                tex.LoadImage(data);
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s ?? "");
        }

        public static string UnEscapeURL(string s)
        {
            return Uri.UnescapeDataString(s ?? "");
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

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> kv in fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }
}
