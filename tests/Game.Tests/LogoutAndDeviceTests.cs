using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class LogoutAndDeviceTests
{
    [Fact]
    public void SignOutForgetsTheSavedEmailAndPassword()
    {
        string dir = Play.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"email\":{\"type\":\"string\",\"value\":\"\\\"a@example.com\\\"\"},\"password\":{\"type\":\"string\",\"value\":\"\\\"123\\\"\"}}");
        Play.Run(dir, "click ClientScript.GoOffline\nclick LogoutScript.SingOut\n");
        string prefs = File.ReadAllText(Path.Combine(dir, "playerprefs.json"));
        Assert.DoesNotContain("\"email\"", prefs);
        Assert.DoesNotContain("\"password\"", prefs);
    }

    /// <summary>No scene is known to hold PlayFabManagerServer: it runs on an object of its own.</summary>
    [Fact]
    public void TheDeviceSignsInToTheSameAccountEachRun()
    {
        Engine.SetDataDir(Play.NewDataDir());
        var log = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(log);
        try
        {
            string first = null;
            for (int run = 0; run < 2; run++)
            {
                var manager = new GameObject("PlayFabManagerServer").AddComponent<PlayFabManagerServer>();
                for (int i = 0; i < 5; i++) Engine.Frame();
                Assert.False(string.IsNullOrEmpty(manager.PlayFabId));
                Assert.True(first == null || first == manager.PlayFabId);
                first = manager.PlayFabId;
            }
        }
        finally { Console.SetOut(stdout); }
        Assert.Contains("Got PlayFabID: ", log.ToString());
        Assert.Contains("(new account)", log.ToString());
        Assert.Contains("(existing account)", log.ToString());
    }
}
