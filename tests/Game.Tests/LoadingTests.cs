/*
 * Each test writes a data folder of saved PlayerPrefs, hands Play.Run a script of typed commands
 * and checks the text it returns together with the playerprefs.json and playfab-server.json files
 * left behind. The static helpers share that file layout: Player writes the prefs, Prefs and
 * Server parse the two files, Data reads one saved player value and SetPref edits one key between
 * runs. Several tests run the game more than once on the same folder, so what one run saves is
 * where the next one starts. The offline test instead drives Engine and Program directly from the
 * loading scene.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine.StandIn;
using Xunit;

/// <summary>The loading scene's jobs (and the e-mail account panel of the main scene), played from the start.</summary>
public class LoadingTests
{
    /// <summary>
    /// Each saved pref is an object with a type of int, float or string and a value; a
    /// TutorialState of 5 is what these tests use for a player past the tutorial.
    /// </summary>
    const string PastTutorial = "\"TutorialState\":{\"type\":\"int\",\"value\":5}";
    /// <summary>
    /// The username value keeps its quote marks inside the string, as the game's own email pref
    /// does in the e-mail panel test. The entries are joined by commas without braces, so Player
    /// can append more.
    /// </summary>
    const string SignedIn = "\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"}," + PastTutorial;

    /// <summary>A data folder with these saved PlayerPrefs. A player past the tutorial: the loading
    /// scene wipes the PlayerPrefs of a player still in it.</summary>
    static string Player(string prefs = SignedIn, string dir = null)
    {
        // Without a folder a new one is made; passing one rewrites the prefs of an existing
        // player, which the backup test uses to imitate the game being installed again.
        dir = dir ?? Play.NewDataDir();
        // The braces turn the comma-separated entries into one JSON object, and the whole file is
        // replaced, not merged.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + prefs + "}");
        return dir;
    }

    static JObject Prefs(string dir) { return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json"))); }
    static JObject Server(string dir) { return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playfab-server.json"))); }
    /// <summary>
    /// The ?. gives null when the first player has no value under key, so a test can assert that
    /// nothing was backed up.
    /// </summary>
    static JToken Data(string dir, string key) { return Server(dir)["Players"][0]["Data"][key]?["Value"]; }

    /// <summary>
    /// Reads the prefs file, replaces one key and writes the whole file back, so the next run
    /// starts with that value.
    /// </summary>
    static void SetPref(string dir, string key, string type, JToken value)
    {
        var prefs = Prefs(dir);
        prefs[key] = new JObject { ["type"] = type, ["value"] = value };
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), prefs.ToString());
    }

    [Fact]
    public void LoadingSignsInStoresTheChangedTablesAndOpensTheMainScene()
    {
        string dir = Player();
        // A fresh player's first run: quit ends it once the loading scene has made the account,
        // fetched the News table and opened the main scene.
        string first = Play.Run(dir, "quit\n");
        Assert.Contains("scene loaded: Loading Scene", first);
        Assert.Contains("(new account)", first);
        Assert.Contains("Has not News table", first);
        Assert.Contains("scene loaded: Main Scene", first);
        var prefs = Prefs(dir);
        // The PlayFabID pref must equal the id of the first player in the server file, tying the
        // local prefs to that account.
        Assert.Equal(Server(dir)["Players"][0]["PlayFabId"].ToString(), prefs["PlayFabID"]["value"].ToString());
        Assert.True(prefs["TimeFromServer"] != null);
        // The News pref holds the table as JSON text, so it is parsed a second time to read
        // BaseView.
        Assert.Equal(3000, (int)JObject.Parse(prefs["News"]["value"].ToString())["BaseView"]);
        Assert.Equal("1.0", prefs["timeConvertor"]["value"].ToString());
        Assert.Equal(1, (int)prefs["ShopVer"]["value"]);

        // The server's shop table has a new version: only that table is downloaded again.
        SetPref(dir, "ShopVer", "int", 0);
        // The second run on the same folder finds the account and the News table that the first
        // run saved; the logged FunctionName shows ShopParameters was called and NewsTable was
        // not.
        string second = Play.Run(dir, "quit\n");
        Assert.Contains("(existing account)", second);
        Assert.Contains("Has News table", second);
        Assert.Contains("Getting ShopVer table", second);
        Assert.Contains("\"FunctionName\":\"ShopParameters\"", second);
        Assert.DoesNotContain("\"FunctionName\":\"NewsTable\"", second);
        Assert.Contains("scene loaded: Main Scene", second);
        // After the download the local ShopVer is back at 1, the version the first run stored.
        Assert.Equal(1, (int)Prefs(dir)["ShopVer"]["value"]);
    }

    /// <summary>A launch with GAME_OFFLINE=1 stops at the login scene's no-internet page; the loading
    /// scene's own offline way is met when the network is gone by the time it starts.</summary>
    [Fact]
    public void OfflineTheLoadingSceneGoesStraightToTheMainScene()
    {
        string dir = Player();
        var log = new StringWriter();
        var stdout = Console.Out;
        // GAME_OFFLINE is process-wide and Console is redirected to capture the log, so the
        // finally block must undo both even when an assert fails.
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        Console.SetOut(log);
        try
        {
            Engine.SetDataDir(dir);
            Engine.SceneLoader = Scenes.Load;
            // Starting at Loading Scene skips the login scene, which would stop at its no-internet
            // page when offline.
            Scenes.Load("Loading Scene");
            // By the time Program.Run(1f) returns, the scene must already have changed to Main
            // Scene.
            Program.Run(1f);
            Assert.Equal("Main Scene", Engine.SceneName);
        }
        finally
        {
            Engine.Quit();
            Console.SetOut(stdout);
            Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        }
        Assert.Contains("(Offline)Loading", log.ToString());
        Assert.DoesNotContain("CheckTables", log.ToString());
        // No server file is written, so the offline path never reached the server; CheckTables is
        // absent from the log too.
        Assert.False(File.Exists(Path.Combine(dir, "playfab-server.json")));
    }

    /// <summary>The popup holds the loading past its 45 s timeout: only updating goes on.</summary>
    [Fact]
    public void ANewerTitleVersionShowsTheForcePopupWhichQuits()
    {
        string dir = Player();
        // The server file is seeded only with a title Version of 1.0.1, the newer version the test
        // name speaks of.
        File.WriteAllText(Path.Combine(dir, "playfab-server.json"), "{\"TitleData\":{\"Version\":\"1.0.1\"}}");
        // wait 5 lets the version check run before the popup, texts and bar are shown; wait 45
        // passes the timeout, after which the scene is still Loading Scene.
        string output = Play.Run(dir,
            "wait 5\nshow GetInfoFromServer.ForcePopUp\nshow ChangeLoadingTexts.ForceUpdateTxt\nshow ChangeLoadingTexts.txt\n" +
            "show GetInfoFromServer.LoadingProgressBar\nwait 45\nscene\nclick GetInfoFromServer.OnVersionRecive\nscene\n");
        Assert.Contains("App Version is not valid", output);
        Assert.Contains("GetInfoFromServer.ForcePopUp: active", output);
        Assert.Contains("ChangeLoadingTexts.ForceUpdateTxt: \"A new version of the game is available. Please update the game to keep playing.\"", output);
        Assert.Matches("ChangeLoadingTexts.txt: \"Tip: [^\"]+\"", output);
        // The bar has no image and its fill has stopped at 0.8.
        Assert.Matches("LoadingProgressBar: image none fill=0\\.8", output);
        Assert.Contains("scene: Loading Scene", output);
        // Exactly one echoed scene command: the run ends on the OnVersionRecive click, so the last
        // scene command never runs.
        Assert.Single(Regex.Matches(output, "> scene\n"));
        Assert.DoesNotContain("scene loaded: Main Scene", output);
    }

    /// <summary>An earlier run of this player buys an investment and backs up its progress from the main scene.</summary>
    static string BackedUp()
    {
        // The extra exitTime string pref is what lets SaveDataToServer back up. The script gets
        // money through a cheat button, buys an investment, confirms the dialogue and then saves.
        string dir = Player(SignedIn + ",\"exitTime\":{\"type\":\"string\",\"value\":\"\\\"2024-01-01T10:00:00\\\"\"}");
        Play.Run(dir, "click CheatCodes.MoneyMakerBtn_onClicked\nclick InvestmentsControl.gameObject.SetActive on\nclick InvestmentsControl.BuyBtnClick\n" +
            "press DialoguePopup.Yes_btn\nclick OnlineDataManagmentScript.SaveDataToServer\n");
        return dir;
    }

    [Fact]
    public void SaveDataToServerBacksUpTheProgressOnlyOnceThereIsAnExitTime()
    {
        string dir = Player();
        // Without exitTime the same click stores no datas value on the server.
        Play.Run(dir, "click OnlineDataManagmentScript.SaveDataToServer\n");
        Assert.Null(Data(dir, "datas"));

        dir = BackedUp();
        // datas is JSON text inside the server value and is parsed again. Its Coins must match the
        // local pref, and the saved id must match the trimmed device-id file.
        var datas = JObject.Parse(Data(dir, "datas").ToString());
        Assert.Equal((int)Prefs(dir)["Coins"]["value"], (int)datas["Coins"]);
        Assert.True((bool)datas["Coins_flag"]);
        Assert.Equal(File.ReadAllText(Path.Combine(dir, "device-id")).Trim(), Data(dir, "id").ToString());
    }

    [Fact]
    public void TheNextLoadingOffersTheBackupYesRestoresItNoKeepsTheLocalValues()
    {
        string dir = BackedUp();
        int saved = (int)JObject.Parse(Data(dir, "datas").ToString())["Coins"];
        // Only the prefs are rewritten, with 50 coins; the server file and device-id stay, so the
        // local coins differ from the backup.
        Player(SignedIn + ",\"Coins\":{\"type\":\"int\",\"value\":50}", dir);  // the game installed again on this device

        // No keeps the local 50 coins and goes on to Main Scene.
        string no = Play.Run(dir, "show GetInfoFromServer.DataPopUp\nshow ChangeLoadingTexts.SaveDataTxt\nclick GetInfoFromServer.OnNoData\nscene\n");
        Assert.Contains("GetInfoFromServer.DataPopUp: active", no);
        Assert.Contains("ChangeLoadingTexts.SaveDataTxt: \"A saved game was found on the server. Do you want to load it?\"", no);
        Assert.Contains("scene: Main Scene", no);
        Assert.Equal(50, (int)Prefs(dir)["Coins"]["value"]);

        // The No run left the backup on offer, so the popup shows again; Yes copies the saved
        // coins and investment flag into the prefs and sets the server's id to none.
        string yes = Play.Run(dir, "show GetInfoFromServer.DataPopUp\nclick GetInfoFromServer.OnYesData\nscene\n");
        Assert.Contains("GetInfoFromServer.DataPopUp: active", yes);
        Assert.Contains("data has been set", yes);
        Assert.Contains("scene: Main Scene", yes);
        Assert.Equal(saved, (int)Prefs(dir)["Coins"]["value"]);
        Assert.Equal("true", (string)Prefs(dir)["InvestmentItems0"]["value"]);
        Assert.Equal("none", Data(dir, "id").ToString());

        // A restored backup is offered no more.
        string again = Play.Run(dir, "scene\n");
        // No popup button is clicked in this run, so reaching Main Scene shows that nothing held
        // the loading.
        Assert.Contains("scene: Main Scene", again);
    }

    /// <summary>
    /// GoOffline leaves the login scene for the main one, whose e-mail panel gets an address and
    /// two matching passwords; each test decides the display name.
    /// </summary>
    const string SignUp =
        "click ClientScript.GoOffline\n" +
        "type LoginScript.SingUpEmail bob@example.com\ntype LoginScript.SingUpPass Secret123\ntype LoginScript.SingUpPassAgain Secret123\n";

    [Fact]
    public void TheEmailPanelRegistersSignsInAndSignsInByItselfNextLaunch()
    {
        // No username is saved, so the run starts at the login scene, where SignUp's GoOffline
        // click applies.
        string dir = Player(PastTutorial);
        string output = Play.Run(dir, SignUp +
            "type LoginScript.SingUpDisplayname Bob\nclick LoginScript.Register\nshow LoginScript.SingupForm\n" +
            "type LoginScript.SingInEmail bob@example.com\ntype LoginScript.SingInPass Secret123\nclick LoginScript.FinalLogin\nshow LoginScript.SinginForm\n");
        // The display name typed as Bob is logged in lower case.
        Assert.Contains("user with email:bob@example.com and displayname:bob created!!", output);
        Assert.Contains("LoginScript.SingupForm: inactive", output);
        Assert.Contains("LoginScript.SinginForm: inactive", output);
        Assert.Equal(2, Regex.Matches(output, "\\(existing account singin\\)").Count);
        // The server's first player gets the e-mail and the prefs keep it, quote marks included,
        // for the next launch.
        Assert.Equal("bob@example.com", (string)Server(dir)["Players"][0]["Email"]);
        Assert.Equal("\"bob@example.com\"", Prefs(dir)["email"]["value"].ToString());

        // A second run with only the scene command reaches Main Scene and signs in again without
        // any typing.
        string next = Play.Run(dir, "scene\n");
        Assert.Contains("scene: Main Scene", next);
        Assert.Contains("(existing account singin)", next);
    }

    [Fact]
    public void TheEmailPanelRefusesAnEmptyDisplayName()
    {
        // A new folder with no prefs file, unlike the other tests here.
        string dir = Play.NewDataDir();
        string output = Play.Run(dir, SignUp + "click LoginScript.Register\nshow LoginScript.ErrorPUP\nshow LoginScript.ErrorPage\n");
        // The error text ends with a newline inside the quotes.
        Assert.Contains("LoginScript.ErrorPUP: active text=\"*DisplayName incorrect*\n\"", output);
        Assert.Contains("LoginScript.ErrorPage: active", output);
        // The server file may not exist; either way the typed address must not be stored in it.
        Assert.DoesNotContain("bob@example.com", File.Exists(Path.Combine(dir, "playfab-server.json")) ? File.ReadAllText(Path.Combine(dir, "playfab-server.json")) : "");
    }
}
