using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game from its start, as a player would, with typed commands.</summary>
public static class Play
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>Starts Game.exe with its own data folder, types the commands, and returns what it printed.</summary>
    public static string Run(string dataDir, string commands, bool offline = false)
    {
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Game.exe") + "\"")
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.EnvironmentVariables["GAME_DATA_DIR"] = dataDir;
        if (offline) psi.EnvironmentVariables["GAME_OFFLINE"] = "1";
        else psi.EnvironmentVariables.Remove("GAME_OFFLINE");
        using (var p = Process.Start(psi))
        {
            var error = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands.Replace("\r", ""));
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output + error.Result;
        }
    }
}
