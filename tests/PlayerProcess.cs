using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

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

    // Progress as the game saves it: a first run writes GameDataPTB.txt, then levels up to n count as unlocked.
    public void UnlockLevels(int n)
    {
        Run("wait 1", "Main - Screen");
        string path = Path.Combine(DataDir, "GameDataPTB.txt");
        string data = File.ReadAllText(path);
        File.WriteAllText(path, Regex.Replace(data, "<unlocked>\\d+</unlocked>", "<unlocked>" + n + "</unlocked>"));
    }

    public void Dispose()
    {
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
