/*
 * Plays the main scene through Play.Run and judges it only by the printed output and the saved
 * playerprefs.json. Most tests seed a folder with ReturningPlayer and SetPref, so the start skips
 * sign-up and the tutorial. The first-launch test signs up through Register instead. Assertions
 * read `show` lines, and NoExceptionIn rejects stack frames from the core game classes. Timing
 * follows the game's clock of one in-game hour per real minute, so each waited second is an
 * in-game minute.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The main scene's jobs: the game lives in it, and its state lasts between runs.</summary>
public class MainSceneTests
{
    /// <summary>
    /// Fills the sign-up form with matching passwords, checks the details, names the player and
    /// registers. It then waits 8 so the main scene is loaded before any `show` command.
    /// </summary>
    const string Register =
        "type ClientScript.UsernameBox alice.smith\ntype ClientScript.EmailBox alice@example.com\n" +
        "type ClientScript.PasswordBox1 Secret123\ntype ClientScript.PasswordBox2 Secret123\n" +
        "click ClientScript.CheckDetail\ntype ClientScript.DisplaynameBox Alice\nclick ClientScript.register\nwait 8\n";

    /// <summary>A player who signed in before and finished the tutorial: the start goes through Loading to the main scene.</summary>
    static string ReturningPlayer()
    {
        // Seeds the username (JSON-encoded, as string prefs are stored), tutorial state 6 and the
        // completion flag, so no sign-in command is needed afterwards.
        string dir = Play.NewDataDir();
        SetPref(dir, "username", "string", JsonConvert.SerializeObject("alice.smith"));
        SetPref(dir, "TutorialState", "int", 6);
        SetPref(dir, "IsTutorialCompleted", "string", "true");
        return dir;
    }

    /// <summary>
    /// Read-modify-write of the prefs file. It creates the file when missing, replaces an existing
    /// key and keeps every other entry, so several calls can build up one folder.
    /// </summary>
    static void SetPref(string dir, string key, string type, object value)
    {
        string file = Path.Combine(dir, "playerprefs.json");
        var prefs = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        prefs[key] = new JObject { ["type"] = type, ["value"] = JToken.FromObject(value) };
        File.WriteAllText(file, prefs.ToString());
    }

    static JToken Pref(string dir, string key)
    {
        // Returns null when the key is absent, otherwise the raw value token; string prefs come
        // back still JSON-encoded.
        return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json")))[key]?["value"];
    }

    /// <summary>No exception comes from the clock, the broadcast, the graph, the day's shift or the saved state.</summary>
    static void NoExceptionIn(string output)
    {
        // Matches stack-frame text, so an exception inside any of these classes fails the test
        // even if the game keeps running. Play.Run appends stderr to the output, so those frames
        // are seen too.
        foreach (var part in new[] { "at TimeManager.", "at PlayTelecast.", "at graph.", "at NewShift.", "at DataHandler.", "at SaveList.", "at Archive.", "at FirstInitial." })
            Assert.DoesNotContain(part, output);
    }

    [Fact]
    public void FirstLaunchSeedsTheStarterScheduleAndStartsTheClock()
    {
        // A first launch: after sign-up, the schedule, archive, coins and clock must hold the
        // game's starting values.
        string output = Play.Run(Play.NewDataDir(), Register +
            "show DataHandler.today_schedule.Count\nshow DataHandler.archives.Count\nshow DataHandler.yesterday_schedule[0].TelecastName\n" +
            "show DataHandler.Coins\nshow TimeManager.clock_txt\n");
        Assert.Contains("scene loaded: Main Scene", output);
        Assert.Contains("DataHandler.today_schedule.Count: 6", output);
        Assert.Contains("DataHandler.archives.Count: 4", output);
        Assert.Contains("DataHandler.yesterday_schedule[0].TelecastName: \"Kitchen Cooking\"", output);
        Assert.Contains("DataHandler.Coins: 1000", output);
        // Only the hour is fixed; the minutes depend on how long sign-up and loading took.
        Assert.Contains("TimeManager.clock_txt: \"08:", output);
        NoExceptionIn(output);
    }

    [Fact]
    public void TwoDaysAirTheScheduleAndRollItOver()
    {
        // The first read comes 8 s in, when one broadcast has aired. Each `wait 1440` then covers
        // one full in-game day.
        string output = Play.Run(ReturningPlayer(),
            "wait 8\nshow DataHandler.TotalBroadcastedTeles\nwait 1440\nshow DataHandler.yesterday_schedule.Count\nshow DataHandler.yesterday_schedule[5].FinalView\n" +
            "show graph.ChildCounter\nwait 1440\nshow DataHandler.time_day\nshow TimeManager.today_btn_txt\nshow DataHandler.yesterday_schedule.Count\n" +
            "show DataHandler.TotalBroadcastedTeles\n");
        Assert.Contains("DataHandler.TotalBroadcastedTeles: 1\n", output);
        // Today's six shows became yesterday's, then tomorrow's four.
        Assert.Contains("DataHandler.yesterday_schedule.Count: 6", output);
        // The sixth of yesterday's shows must not end on zero views, and the graph must have
        // children, so the finished day fed in its results.
        Assert.DoesNotContain("DataHandler.yesterday_schedule[5].FinalView: 0\n", output);
        Assert.DoesNotContain("graph.ChildCounter: 0\n", output);
        // Starting on day 1, two days later the day is 3 and the day button shows it. Yesterday
        // now holds the four shows planned for day 2.
        Assert.Contains("DataHandler.time_day: 3", output);
        Assert.Contains("TimeManager.today_btn_txt: \"3\"", output);
        Assert.Contains("DataHandler.yesterday_schedule.Count: 4", output);
        // The count read after two days must exceed the one read 8 s in.
        var aired = System.Text.RegularExpressions.Regex.Matches(output, @"TotalBroadcastedTeles: (\d+)");
        Assert.True(int.Parse(aired[1].Groups[1].Value) > int.Parse(aired[0].Groups[1].Value));
        NoExceptionIn(output);
    }

    /// <summary>Months have 30 days and years 12 months.</summary>
    [Fact]
    public void TheThirtiethDayOfTheTwelfthMonthIsFollowedByTheFirstDayOfANewYear()
    {
        string dir = ReturningPlayer();
        // Day 30 of month 12 is the last day of the year.
        SetPref(dir, "time_day", "int", 30);
        SetPref(dir, "time_mounth", "int", 12);
        // 968 s are 16 h 8 min of game time, enough to carry the clock from its 08:00 start past
        // midnight.
        string output = Play.Run(dir, "wait 968\nshow DataHandler.time_day\nshow DataHandler.time_mounth\nshow DataHandler.time_year\nshow TimeManager.today_btn_txt\n");
        Assert.Contains("DataHandler.time_day: 1\n", output);
        Assert.Contains("DataHandler.time_mounth: 1\n", output);
        Assert.Contains("DataHandler.time_year: 2\n", output);
        Assert.Contains("TimeManager.today_btn_txt: \"1\"", output);
    }

    [Fact]
    public void ARestartFindsTheGameAsItWasAndCatchesUpTheTimeAway()
    {
        string dir = ReturningPlayer();
        // The first run grants the cheat's money, names the channel and picks the second logo. It
        // then plays on until 8 + 320 s after 08:00, which is 13:28, and exits.
        Play.Run(dir, "wait 8\nclick CheatCodes.MoneyMakerBtn_onClicked\ntype SetChannelLogoAndName.ChannelNameInputField Alice TV\n" +
            "click SetChannelLogoAndName.SetChannelName\nclick SetChannelLogoAndName.LogosPsarent.children[1].ChannelLogo.SetThisIcon\n" +
            "click SetChannelLogoAndName.AcceptChannelLogo\nwait 320\n");
        // The saved exit hour is the whole hour, 13, and today's schedule has been stored.
        Assert.Equal(13f, Pref(dir, "InGameExitHour").Value<float>(), 0);
        Assert.NotNull(Pref(dir, "TodayScheduleList"));
        // Five minutes away are five in-game hours.
        SetPref(dir, "exitTime", "string", JsonConvert.SerializeObject(DateTime.UtcNow.AddMinutes(-5)));
        string output = Play.Run(dir, "wait 8\nshow DataHandler.Coins\nshow DataHandler.Gems\nshow DataHandler.Level\nshow DataHandler.ChannelName\n" +
            "show DataHandler.archives.Count\nshow DataHandler.today_schedule.Count\nshow DataHandler.time_hour\n" +
            "show DataHandler.ChannelName_txt\nshow DataHandler.ChannelLogo_img\nshow SetChannelLogoAndName.LogoOnTV\n");
        // Coins and gems keep the cheat's gain from the first run, and the schedule and archive
        // still hold 6 and 4 entries.
        Assert.Contains("DataHandler.Coins: 1000001000", output);
        Assert.Contains("DataHandler.Gems: 1000050", output);
        Assert.Contains("DataHandler.Level: 1", output);
        Assert.Contains("DataHandler.ChannelName: \"Alice TV\"", output);
        Assert.Contains("DataHandler.archives.Count: 4", output);
        Assert.Contains("DataHandler.today_schedule.Count: 6", output);
        Assert.Contains("DataHandler.time_hour: 18", output);
        // The header and the TV show the channel's name and logo.
        Assert.Contains("DataHandler.ChannelName_txt: \"Alice TV\"", output);
        Assert.Contains("DataHandler.ChannelLogo_img: image SetChannelLogoAndName.AllChanelsLogo[1]", output);
        Assert.Contains("SetChannelLogoAndName.LogoOnTV: image SetChannelLogoAndName.AllChanelsLogo[1]", output);
        NoExceptionIn(output);
    }

    [Fact]
    public void OfflineShowsTheInternetErrorAndTheLoadingOverlayTimesOut()
    {
        string dir = ReturningPlayer();
        // Sharing shows the loading overlay and nothing hides it but its own timeout.
        string online = Play.Run(dir, "wait 8\nclick PlayAnimationInfo.OnShareInGameBtnClicked\nclick DialoguePopup.OnYes\n" +
            "show InGameLoadingTimeOut.gameObject\nwait 8\nshow InGameLoadingTimeOut.gameObject\nshow StatisticsScript.NoInternetAccess\n");
        Assert.Contains("InGameLoadingTimeOut.gameObject: active", online);
        Assert.Contains("InGameLoadingTimeOut.gameObject: inactive", online);
        Assert.Contains("StatisticsScript.NoInternetAccess: inactive", online);
        // offline: true sets GAME_OFFLINE for this run only; two seconds are enough for the error
        // and its text to appear.
        string offline = Play.Run(dir, "click ClientScript.GoOffline\nwait 2\nshow StatisticsScript.NoInternetAccess\nshow StatisticsScript.NoInternetAccessTxt\n", offline: true);
        Assert.Contains("StatisticsScript.NoInternetAccess: active", offline);
        Assert.Contains("No internet connection.", offline);
    }

    [Fact]
    public void TheNotificationsSavedAtExitAreCancelledAtStart()
    {
        string dir = ReturningPlayer();
        // The ids are stored as a JSON array inside a string pref.
        SetPref(dir, "NotificationsID", "string", "[3,4]");
        string output = Play.Run(dir, "wait 8\n");
        // Each stored id is cancelled, yet the pref still reads [3,4] after the run.
        Assert.Contains("LocalNotification: cancel 3", output);
        Assert.Contains("LocalNotification: cancel 4", output);
        Assert.Equal("[3,4]", Pref(dir, "NotificationsID").Value<string>());
    }

    [Fact]
    public void AGainedLevelIsSentToAnalytics()
    {
        // Five XP cheat clicks take the level from 1 to 2, and analytics must receive the new
        // level as the event's value.
        string output = Play.Run(ReturningPlayer(), "wait 8\n" + string.Concat(System.Linq.Enumerable.Repeat("click CheatCodes.XPMaker_onClicked\n", 5)) +
            "show DataHandler.Level\n");
        Assert.Contains("DataHandler.Level: 2", output);
        Assert.Contains("GameAnalytics: design event PlayerInformation:LevelUped = 2", output);
    }

    /// <summary>The boosters' percentages are saved as ints and both their readers read ints.</summary>
    [Fact]
    public void TheBoostPercentagesAreReadInTheFormTheyAreSaved()
    {
        // Both boosts are seeded as int prefs. The run must print 20 and 10 and leave the stored
        // coin boost readable as an int.
        string dir = ReturningPlayer();
        SetPref(dir, "GainCoinPercentage", "int", 20);
        SetPref(dir, "GainFanPercentage", "int", 10);
        string output = Play.Run(dir, "wait 8\nshow PlayTelecast.GainCoinPercentage\nshow PlayTelecast.GainFanPercentage\n");
        Assert.Contains("PlayTelecast.GainCoinPercentage: 20", output);
        Assert.Contains("PlayTelecast.GainFanPercentage: 10", output);
        Assert.Equal(20, Pref(dir, "GainCoinPercentage").Value<int>());
    }

    /// <summary>The categories come from the tables the loading scene stored; without them (offline from the start)
    /// from the sheet, which also holds the commercials.</summary>
    [Fact]
    public void CategoriesComeFromTheStoredTablesElseFromTheSheet()
    {
        // A fresh folder with no username and only a News table: going offline from the start
        // leaves the sheet to supply every other category.
        string dir = Play.NewDataDir();
        SetPref(dir, "News", "string", "{\"CatName\":0,\"BaseView\":3000,\"MaxView\":25000,\"MaxIncome\":1000,\"MaxFan\":200,\"AverageView\":2000," +
            "\"BaseCost\":777,\"MaxTeleViewStudio\":23625,\"UnlockLevel\":1,\"ViewSum\":2000,\"BroadcastedNo\":1}");
        string output = Play.Run(dir, "click ClientScript.GoOffline\nshow DataHandler.Categories\n");
        // 777 can only come from the stored News table. 150 and category 6 are not in it, so they
        // must come from the sheet, and no DataHandler frame may appear.
        Assert.Contains("\"BaseCost\":777", output);
        Assert.Contains("\"BaseCost\":150", output);
        Assert.Contains("\"CatName\":6", output);
        Assert.DoesNotContain("at DataHandler.", output);
    }
}
