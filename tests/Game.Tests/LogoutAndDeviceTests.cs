/*
 * Runs the game twice against prepared data folders and checks the account behaviour. Signing out
 * must drop the stored email and password from playerprefs.json. A folder reused across runs must
 * make device sign-in find the account that the first run created.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LogoutAndDeviceTests
{
    [Fact]
    public void SignOutForgetsTheSavedEmailAndPassword()
    {
        string dir = Play.NewDataDir();
        // Each pref holds a type and a value. String values keep JSON-encoded text, which is why
        // the quotes are escaped twice.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"email\":{\"type\":\"string\",\"value\":\"\\\"a@example.com\\\"\"},\"password\":{\"type\":\"string\",\"value\":\"\\\"123\\\"\"}}");
        Play.Run(dir, "click ClientScript.GoOffline\nclick LogoutScript.SingOut\n");
        string prefs = File.ReadAllText(Path.Combine(dir, "playerprefs.json"));
        Assert.DoesNotContain("\"email\"", prefs);
        Assert.DoesNotContain("\"password\"", prefs);
    }

    /// <summary>No scene holds PlayFabManagerServer: the start's `add` puts it on an object of its own.</summary>
    [Fact]
    public void TheDeviceSignsInToTheSameAccountEachRun()
    {
        string dir = Play.NewDataDir();
        string first = Play.Run(dir, "add PlayFabManagerServer\nshow PlayFabManagerServer.PlayFabId\n");
        string second = Play.Run(dir, "add PlayFabManagerServer\nshow PlayFabManagerServer.PlayFabId\n");
        // The first run must report a new account, and its id is captured there. The second run
        // reads the same folder and must report that id as existing, just before its own `show`
        // echoes the same value.
        string id = Regex.Match(first, "Got PlayFabID: (\\w+)\n\\(new account\\)").Groups[1].Value;
        Assert.NotEmpty(id);
        Assert.Contains("Got PlayFabID: " + id + "\n(existing account)\n> show PlayFabManagerServer.PlayFabId\nPlayFabManagerServer.PlayFabId: \"" + id + "\"", second);
    }
}
