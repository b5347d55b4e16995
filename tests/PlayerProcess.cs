using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

// Runs the console Player as a user would: a fresh process, commands on stdin, what it prints on stdout.
public sealed class PlayerProcess : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("ptb-test-").FullName;
    // Extra environment for every Run, e.g. http_proxy.
    public readonly System.Collections.Generic.Dictionary<string, string> Env = new System.Collections.Generic.Dictionary<string, string>();

    public string Run(string commands, string scene = null)
    {
        var info = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        if (scene != null)
        {
            info.ArgumentList.Add(scene);
        }
        foreach (string name in new[] { "http_proxy", "HTTP_PROXY", "all_proxy", "ALL_PROXY", "PTB_ONLINE", "PTB_LEVEL", "PTB_RESOURCES" })
        {
            info.Environment.Remove(name);
        }
        info.Environment["PTB_DATA"] = DataDir;
        foreach (var kv in Env)
        {
            info.Environment[kv.Key] = kv.Value;
        }
        using var process = Process.Start(info);
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(commands + "\nquit\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(120000))
        {
            process.Kill(true);
            throw new TimeoutException("Player did not finish: " + output.Result);
        }
        return output.Result + error.Result;
    }

    // Progress as the game saves it: a first run writes GameDataPTB.txt, then levels up to n count as unlocked and
    // levels 1..stars.Length as played with those stars, the last of them the last played.
    public void UnlockLevels(int n, int[] stars = null, Action<XElement> more = null)
    {
        Run("wait 1", "Main - Screen");
        string file = Path.Combine(DataDir, "GameDataPTB.txt");
        XElement data = XDocument.Load(file).Root;
        XElement all = data.Element("dataAllLevel");
        all.Element("unlocked").Value = n.ToString();
        if (stars != null)
        {
            all.Element("lastLevelPlay").Value = stars.Length.ToString();
            XElement[] levels = all.Element("dataLevelInfo").Elements("LevelInfo").ToArray();
            for (int i = 0; i < stars.Length; i++)
            {
                levels[i].Element("star").Value = stars[i].ToString();
                levels[i].Element("score").Value = (stars[i] * 1000 + 1500).ToString();
                levels[i].Element("sudahMain").Value = "true";
            }
        }
        more?.Invoke(data);
        data.Document.Save(file);
    }

    // The full version, as if bought: set in the test's own data folder, by the tests alone.
    public void FullVersion()
    {
        File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.txt"), "IsFree=s0\n");
    }

    // Arrow steps, "Rx3 U D2 wait2" (Rx3 or R3: three steps right): one key per step, a second apart; "waitN" waits N s.
    public static string Keys(string steps)
    {
        var sb = new StringBuilder();
        foreach (string s in steps.Split(' '))
        {
            if (s.StartsWith("wait"))
            {
                sb.Append("wait " + s.Substring(4) + "\n");
                continue;
            }
            string key = s[0] == 'R' ? "RightArrow" : s[0] == 'L' ? "LeftArrow" : s[0] == 'U' ? "UpArrow" : "DownArrow";
            string count = s.Substring(1).TrimStart('x');
            int n = count.Length > 0 ? int.Parse(count) : 1;
            for (int i = 0; i < n; i++)
            {
                sb.Append("key " + key + "\nwait 1\n");
            }
        }
        return sb.ToString();
    }

    // The output of each `look`, in order: from its "scene: " line to the next one (every scene has a Main Camera).
    public static string[] Looks(string output)
    {
        return Regex.Split(output, "(?m)^(?=scene: )").Where(b => b.Contains("\nMain Camera (")).ToArray();
    }

    public void Dispose()
    {
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
