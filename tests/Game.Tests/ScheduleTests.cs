/*
 * Plays the main scene's schedule, fan rewards, live TV, fast forward and ad limits, each test in
 * a fresh folder. Run writes playerprefs.json from PastTutorial plus optional fragments from Int,
 * AdWindow, Boost or LowNewsAverage. Each fragment begins with a comma, so they join inside one
 * JSON object. Commands are a single string: FreeAnEpisode discards today's sixth card so an
 * archive card becomes draggable, and Claim clicks that card's selector. Checks read `show` lines
 * by text or regex, and one in-game minute passes per waited second, so `wait 60` moves the clock
 * an hour.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The schedule and live TV of the main scene, played from the start: a first launch at
/// 08:00, whose archive cards have all their episodes scheduled, so a test first throws today's
/// 11:00 programme (Evening Report, News, two hours) away to get one back on the first card.</summary>
public class ScheduleTests
{
    /// <summary>
    /// A fragment without braces, which Run adds; TutorialState is 5 and IsTutorialCompleted is not
    /// set.
    /// </summary>
    const string PastTutorial = "\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"},\"TutorialState\":{\"type\":\"int\",\"value\":5}";
    /// <summary>
    /// Waits for the scene, then drags today's sixth card (the 11:00 two-hour news show) to the
    /// bottom. This removes it and returns its episode to the first archive card.
    /// </summary>
    const string FreeAnEpisode = "wait 2\ndrag DataHandler.today_GameObjects[5] bottom\n";
    /// <summary>
    /// Clicking the card's select controller claims its reward once it has been broadcast.
    /// </summary>
    const string Claim = "click DataHandler.today_GameObjects[5].TelecastInfoController.TelecastSelectController\n";

    /// <summary>
    /// A new folder per call keeps each test's saved state apart; prefs must be empty or begin with
    /// a comma.
    /// </summary>
    static string Run(string commands, string prefs = "")
    {
        string dir = Play.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + PastTutorial + prefs + "}");
        return Play.Run(dir, commands);
    }

    /// <summary>
    /// Int("Gems", 3) gives ,"Gems":{"type":"int","value":3}.
    /// </summary>
    static string Int(string key, int value) { return ",\"" + key + "\":{\"type\":\"int\",\"value\":" + value + "}"; }

    /// <summary>A boost of 5 s (as bought speed upgrades give it).</summary>
    const string Boost = ",\"stopTimeFastForward\":{\"type\":\"float\",\"value\":5}";

    /// <summary>The start of the ad window, minutes ago.</summary>
    static string AdWindow(int minutesAgo)
    {
        // UTC now minus minutesAgo in the sortable "s" format, JSON-encoded inside the string
        // value as other string prefs are.
        return ",\"MaxAdTime\":{\"type\":\"string\",\"value\":\"\\\"" + DateTime.UtcNow.AddMinutes(-minutesAgo).ToString("s") + "\\\"\"}";
    }

    [Fact]
    public void DraggingAnArchiveCardOntoAFreeHourSchedulesIt()
    {
        // The freed episode is dropped at 14:00; a two-hour show there takes slots 14 and 15 and
        // leaves 16 free.
        string output = Run(FreeAnEpisode +
            "show Archive.ArchiveParent.children[0].tag\ndrag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[14]\n" +
            "show DataHandler.today_schedule[5].TelecastName\nshow DataHandler.today_schedule[5].StartHour\n" +
            "show PlayTelecast.TodaySlots[14]\nshow PlayTelecast.TodaySlots[15]\nshow PlayTelecast.TodaySlots[16]\n" +
            "show DataHandler.archives[3].TelecastName\nshow DataHandler.archives[3].DroppedEpisodes\nshow Archive.ArchiveParent.children[3].tag\n");
        Assert.Contains("Archive.ArchiveParent.children[0].tag: \"Dragable\"", output);
        Assert.Contains("DataHandler.today_schedule[5].TelecastName: \"Evening Report\"", output);
        Assert.Contains("DataHandler.today_schedule[5].StartHour: 14", output);
        Assert.Contains("PlayTelecast.TodaySlots[14]: inactive", output);
        Assert.Contains("PlayTelecast.TodaySlots[15]: inactive", output);
        Assert.Contains("PlayTelecast.TodaySlots[16]: active", output);
        // The last of its three episodes is out: the card goes last and cannot be dragged.
        Assert.Contains("DataHandler.archives[3].TelecastName: \"Evening Report\"", output);
        // With all three episodes out, the card moves to the last of the four archive positions
        // and is retagged so it cannot be dragged.
        Assert.Contains("DataHandler.archives[3].DroppedEpisodes: 3", output);
        Assert.Contains("Archive.ArchiveParent.children[3].tag: \"LastEpisodeDropped\"", output);
        // Exceptions are checked only from the first drag on; output printed during the start is
        // ignored.
        Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("> drag")));
    }

    [Fact]
    public void DroppedOnAnHourAlreadyAiredTheShowGoesBackWithAnAlert()
    {
        // 03:00 is already past at the 08:00 start, so this drop is refused.
        string output = Run(FreeAnEpisode +
            "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[3]\n" +
            "show NewDragAndDrop.UnDropableObject\nshow NewDragAndDrop.UnDropableText\nshow DataHandler.today_schedule.Count\n" +
            "show DataHandler.archives[0].DroppedEpisodes\nshow Archive.ArchiveParent.children[0].tag\nwait 4\nshow NewDragAndDrop.UnDropableObject\n" +
            "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[14]\nshow DataHandler.today_schedule.Count\n");
        Assert.Contains("NewDragAndDrop.UnDropableObject: active", output);
        Assert.Contains("NewDragAndDrop.UnDropableText: \"You can't put this show here.\"", output);
        // The refused show is not scheduled: five entries remain, and the card keeps its freed
        // episode and stays draggable.
        Assert.Contains("DataHandler.today_schedule.Count: 5", output);
        Assert.Contains("DataHandler.archives[0].DroppedEpisodes: 2", output);
        Assert.Contains("Archive.ArchiveParent.children[0].tag: \"Dragable\"", output);
        // The alert hides within 4 s, and a drag to a free future hour then succeeds, bringing the
        // count back to 6.
        Assert.Contains("NewDragAndDrop.UnDropableObject: inactive", output);
        // The lists' colliders are back: the next drag schedules it.
        Assert.Contains("DataHandler.today_schedule.Count: 6", output);
    }

    [Fact]
    public void AScheduledShowMovesToAnotherHourAndIsThrownAwayAtTheBottom()
    {
        // Moving a scheduled show frees its old hours 11 and 12 and fills 18 and 19 without
        // touching the archive, whose card keeps all three episodes out. Throwing it away
        // afterwards frees 18 again and returns one episode to a card that moves first.
        string output = Run("wait 2\ndrag DataHandler.today_GameObjects[5] PlayTelecast.TodaySlots[18]\n" +
            "show DataHandler.today_schedule[5].StartHour\nshow PlayTelecast.TodaySlots[11]\nshow PlayTelecast.TodaySlots[12]\n" +
            "show PlayTelecast.TodaySlots[18]\nshow PlayTelecast.TodaySlots[19]\nshow DataHandler.archives[3].DroppedEpisodes\n" +
            "drag DataHandler.today_GameObjects[5] bottom\nshow DataHandler.today_schedule.Count\nshow PlayTelecast.TodaySlots[18]\n" +
            "show DataHandler.archives[0].TelecastName\nshow DataHandler.archives[0].DroppedEpisodes\nshow Archive.ArchiveParent.children[0].tag\n");
        Assert.Contains("DataHandler.today_schedule[5].StartHour: 18", output);
        Assert.Contains("PlayTelecast.TodaySlots[11]: active", output);
        Assert.Contains("PlayTelecast.TodaySlots[12]: active", output);
        Assert.Contains("PlayTelecast.TodaySlots[18]: inactive", output);
        Assert.Contains("PlayTelecast.TodaySlots[19]: inactive", output);
        Assert.Contains("DataHandler.archives[3].DroppedEpisodes: 3", output);
        Assert.Contains("DataHandler.today_schedule.Count: 5", output);
        Assert.Contains("PlayTelecast.TodaySlots[18]: active", output);
        // Its episode is back in the archive, whose card goes first and can be dragged again.
        Assert.Contains("DataHandler.archives[0].TelecastName: \"Evening Report\"", output);
        Assert.Contains("DataHandler.archives[0].DroppedEpisodes: 2", output);
        Assert.Contains("Archive.ArchiveParent.children[0].tag: \"Dragable\"", output);
    }

    /// <summary>A player whose news shows have averaged 50 views, on a title that gives up to 25000 fans for a
    /// news show: the starter news show (350 views) earns fans, from how far it beats that average.</summary>
    public static readonly string LowNewsAverage = Int("NewsTableVer", 1) + StudioTests.Str("News", "{\"CatName\":0,\"BaseView\":3000,\"MaxView\":25000," +
        "\"MaxIncome\":1000,\"MaxFan\":25000,\"AverageView\":50,\"BaseCost\":100,\"MaxTeleViewStudio\":23625,\"UnlockLevel\":1,\"ViewSum\":50,\"BroadcastedNo\":1}");

    /// <summary>Today's plan has News at 11 to 14 and Cartoon at 9 and 10; ColoredSlotsFanFactorRightSlot is 1.5;
    /// FanBalancePercentage (title data) keeps 80 percent of the fans.</summary>
    [Theory]
    [InlineData(11, 300, 1.5)]
    [InlineData(9, 185, 1)]
    public void AShowAiredInHoursOfItsColourEarnsTheFanBonusWhenClaimed(int hour, int wait, double factor)
    {
        // Each case drops the news episode and waits until its two hours are over. From 9 it ends
        // at 11:00, 180 in-game minutes after 08:00, which 2 + 185 s pass. From 11 it ends at
        // 13:00, 300 minutes, which 2 + 300 s pass.
        string output = Run(FreeAnEpisode + "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[" + hour + "]\n" +
            "show CategorizedColoredSlots.TodaySlotsCategory\nshow CategorizedColoredSlots.FanFactorRightSlot\nwait " + wait + "\n" +
            "show DataHandler.today_GameObjects[5].tag\nshow DataHandler.today_schedule[5].FanReward\n" + Claim +
            "show DataHandler.today_GameObjects[5].TelecastInfoController.FanAmountText\nwait 3\nshow DataHandler.Fans\n" + Claim + "wait 3\nshow DataHandler.Fans\n",
            LowNewsAverage);
        // Hours 11 to 14 are news-coloured and 9 and 10 cartoon-coloured, so only the drop at 11
        // earns the 1.5 factor.
        Assert.Contains("TodaySlotsCategory: [Cartoon, Cartoon, Cartoon, Cartoon, Cooking, Cooking, Cooking, Cooking, Cooking, Cartoon, Cartoon, NEWS, NEWS, NEWS, NEWS,", output);
        Assert.Contains("CategorizedColoredSlots.FanFactorRightSlot: 1.5", output);
        Assert.Contains("DataHandler.today_GameObjects[5].tag: \"Broadcasted\"", output);
        int reward = int.Parse(Regex.Match(output, "today_schedule\\[5\\].FanReward: (\\d+)").Groups[1].Value);
        // The reward comes from beating the seeded 50-view average and must fall between 270 and
        // 300.
        Assert.InRange(reward, 270, 300);
        // Truncation happens twice. Reward 281 at factor 1.5 gives 421.5, cut to 421, and 421 * 80
        // / 100 is 336 in integer division.
        int fans = (int)(reward * factor) * 80 / 100;
        Assert.Contains("FanAmountText: \"" + fans + "\"", output);
        // Claimed once only.
        Assert.Equal(2, Regex.Matches(output, "DataHandler.Fans: " + fans + "\n").Count);
    }

    /// <summary>The starter news show (350 views) is far below its category's first average (2000 views): it earns no fans.</summary>
    [Fact]
    public void AShowBelowItsCategorysAverageEarnsNoFans()
    {
        // Without the LowNewsAverage prefs the news average is 2000 views, so reward and fans both
        // stay 0.
        string output = Run(FreeAnEpisode + "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[9]\nwait 185\n" +
            "show DataHandler.today_schedule[5].FanReward\n" + Claim + "wait 3\nshow DataHandler.Fans\n");
        Assert.Contains("DataHandler.today_schedule[5].FanReward: 0", output);
        Assert.Contains("DataHandler.Fans: 0", output);
    }

    [Fact]
    public void LiveTvPlaysTheAiringShowsClipMutesItAndTheInfoPopupPreviewsAClip()
    {
        // From 08:00 this reads the airing clip twice and mutes. It previews the second archive
        // card's clip and closes it. It then waits an hour so nothing airs, and clicks mute again.
        string output = Run("show PlayAnimation.Title_txt\nshow PlayAnimation.FrameNo\nshow PlayAnimation.FrameNo\n" +
            "click AnimationMuter.MuteAnimation\nshow AnimationMuter.muteImage\nshow AnimationMuter.IsActivated\n" +
            "click Archive.ArchiveParent.children[1].TelecastInfoController.ShowTelecastFullInfo\nshow PlayAnimationInfo.Title_txt\nshow PlayAnimationInfo.FrameNo\n" +
            "wait 2\nshow PlayAnimationInfo.FrameNo\nclick PlayAnimationInfo.EndAnimation\nshow PlayAnimationInfo.FrameNo\nwait 3\nshow PlayAnimationInfo.FrameNo\n" +
            "wait 60\nshow PlayAnimation.Background_img\nclick AnimationMuter.MuteAnimation\nshow AnimationMuter.muteImage\n");
        // 08:00: the commercial Shiny Soap is on air, a frame a second.
        Assert.Contains("PlayAnimation.Title_txt: \"Shiny Soap\"", output);
        // Echoed command lines carry no colon and number, so only printed values match; two reads
        // in a row must differ.
        var frames = Regex.Matches(output, "PlayAnimation.FrameNo: (\\d+)");
        Assert.NotEqual(frames[0].Groups[1].Value, frames[1].Groups[1].Value);
        Assert.Contains("AnimationMuter.muteImage: active", output);
        Assert.Contains("AnimationMuter.IsActivated: true", output);
        // The preview plays the card's clip with its title card, and stops on close.
        Assert.Matches("PlayAnimationInfo.Title_txt: \"[^\"]+\"", output);
        var preview = Regex.Matches(output, "PlayAnimationInfo.FrameNo: (\\d+)");
        Assert.NotEqual(preview[0].Groups[1].Value, preview[1].Groups[1].Value);
        // After EndAnimation the preview frame stays the same across 3 s.
        Assert.Equal(preview[2].Groups[1].Value, preview[3].Groups[1].Value);
        // 09:00: nothing on air; unmuted.
        Assert.Contains("PlayAnimation.Background_img: image PlayAnimation.NoAnimationSprite", output);
        Assert.Contains("AnimationMuter.muteImage: inactive", output);
    }

    [Fact]
    public void MutingBeforeAnySoundHasPlayedWorks()
    {
        // Mutes as the very first command, before any clip has played.
        string output = Run("click AnimationMuter.MuteAnimation\nshow AnimationMuter.muteImage\n");
        Assert.Contains("AnimationMuter.muteImage: active", output);
        // Only output after the click is checked for exceptions.
        Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("> click")));
    }

    [Fact]
    public void FastForwardSpendsALampAndSpeedsTheClockForItsTime()
    {
        // With the 5 s boost, one click spends the first lamp and sets the clock speed to 5. After
        // 6 s the boost is over, the speed is 1 again, and the refill timer shows under 30
        // minutes.
        string output = Run("wait 2\nshow FastForward.fastForwardLampsGO[0].Image\nclick FastForward.FastForwardClicked\n" +
            "show DataHandler.timeConvertor\nshow FastForward.FilledLampsNo\nshow FastForward.fastForwardLampsGO[0].Image\nshow FastForward.fastForwardLampsGO[1].Image\n" +
            "wait 6\nshow DataHandler.timeConvertor\nshow FastForward.FastForwardBtn_img\nshow FastForward.timerTxt\n", Boost);
        Assert.Contains("GameAnalytics: design event Live:UsedFastForward", output);
        Assert.Contains("DataHandler.timeConvertor: 5", output);
        Assert.Contains("FastForward.FilledLampsNo: 1", output);
        Assert.Contains("FastForward.fastForwardLampsGO[1].Image: image FastForward.emptyLampSprite", output);
        Assert.Contains("DataHandler.timeConvertor: 1", output);
        Assert.Contains("FastForward.FastForwardBtn_img: image FastForward.notPressedBtnSprite", output);
        Assert.Matches("FastForward.timerTxt: \"29:[0-9]{2}\"", output);
    }

    [Fact]
    public void WithNoLampLeftTheRefillAsksForGemsOrAnAdWhichFillsTheFirstEmptyLamp()
    {
        // With no boost pref, the first two clicks (each followed by 6 s) use up the lamps, so the
        // third opens the refill popup. Holding 3 gems against a price of 5, paying fails. Each ad
        // then fills the first empty lamp: lamp 0 first, lamp 1 second.
        string output = Run("wait 2\nclick FastForward.FastForwardClicked\nwait 6\nclick FastForward.FastForwardClicked\nwait 6\nclick FastForward.FastForwardClicked\n" +
            "show DialoguePopup.AdPopup\nshow DialoguePopup.AdPriceText_text\nclick DialoguePopup.OnYes\nshow DialoguePopup.noMoneyPopUp\nshow DataHandler.Gems\n" +
            "click DialoguePopup.OnAd\nshow FastForward.fastForwardLampsGO[1].Image\nclick DialoguePopup.OnAd\n" +
            "show FastForward.FilledLampsNo\nshow FastForward.fastForwardLampsGO[0].Image\nshow FastForward.fastForwardLampsGO[1].Image\n",
            Int("Gems", 3));
        Assert.Contains("DialoguePopup.AdPopup: active", output);
        Assert.Contains("DialoguePopup.AdPriceText_text: \"5\"", output);
        Assert.Contains("DialoguePopup.noMoneyPopUp: active", output);
        // Gems are unchanged after the refused purchase.
        Assert.Contains("DataHandler.Gems: 3", output);
        Assert.Contains("GameAnalytics: design event Live:RefilledFastForwardWithAd", output);
        Assert.Contains("FastForward.fastForwardLampsGO[1].Image: image FastForward.emptyLampSprite", output);
        Assert.Contains("FastForward.FilledLampsNo: 2", output);
        Assert.Contains("FastForward.fastForwardLampsGO[0].Image: image FastForward.filledLampSprite", output);
        Assert.Contains("FastForward.fastForwardLampsGO[1].Image: image FastForward.filledLampSprite", output);
    }

    [Fact]
    public void AfterTheLastAdOfTheWindowTheAdButtonWaitsForItsEnd()
    {
        // Three clicks with no pause reach the refill popup.
        const string RefillPopup = "wait 2\nclick FastForward.FastForwardClicked\nclick FastForward.FastForwardClicked\nclick FastForward.FastForwardClicked\n";
        // Four ads are seeded in a window that opened 30 min ago, so a fifth is allowed and then
        // disables the button. The button's text counts down the rest of the two hours, about 1 h
        // 29 min.
        string output = Run(RefillPopup + "show DialoguePopup.AdButton.interactable\nclick DialoguePopup.OnAd\n" +
            "show DataHandler.NumberOfWatchedAds\nshow DialoguePopup.AdButton.interactable\nshow DialoguePopup.WatchAdText_text\n",
            Int("NumberOfWatchedAds", 4) + AdWindow(30));
        Assert.Contains("DialoguePopup.AdButton.interactable: true", output);
        Assert.Contains("DataHandler.NumberOfWatchedAds: 5", output);
        Assert.Contains("DialoguePopup.AdButton.interactable: false", output);
        Assert.Matches("DialoguePopup.WatchAdText_text: \"1 : 2\\d : \\d+\"", output);

        // Two hours after the window's first ad, the counter starts over.
        output = Run(RefillPopup + "show DataHandler.NumberOfWatchedAds\nshow DialoguePopup.AdButton.interactable\nshow DialoguePopup.WatchAdText_text\n",
            Int("NumberOfWatchedAds", 5) + AdWindow(121));
        Assert.Contains("DataHandler.NumberOfWatchedAds: 0", output);
        Assert.Contains("DialoguePopup.AdButton.interactable: true", output);
        Assert.Contains("DialoguePopup.WatchAdText_text: \"Watch an ad\"", output);
    }

    [Fact]
    public void TheGainedPopupsAdsDoubleWhatTheTimeAwayEarned()
    {
        string dir = Play.NewDataDir(), file = Path.Combine(dir, "playerprefs.json");
        // This first run, with the tutorial completed, makes the game save exitTime, which the
        // test then rewinds. The indexer below throws if that pref was never written.
        File.WriteAllText(file, "{" + PastTutorial + ",\"IsTutorialCompleted\":{\"type\":\"string\",\"value\":\"true\"}}");
        Play.Run(dir, "wait 8\n");
        // Fifty minutes away are fifty in-game hours: two days air while the player is away.
        var prefs = JObject.Parse(File.ReadAllText(file));
        // Fifty minutes back, stored JSON-encoded like the other string prefs.
        prefs["exitTime"]["value"] = JsonConvert.SerializeObject(DateTime.UtcNow.AddMinutes(-50));
        File.WriteAllText(file, prefs.ToString());
        // Each ad in the gained popup raises the offer from x1.5 to x1.7 to x2, and the third ad
        // closes it. The commands then hide today's list, show yesterday's, and claim its first
        // card.
        string output = Play.Run(dir, "wait 8\nshow PlayTelecast.GainedPopUp\nshow PlayTelecast.GainedPopUpWatchAdForBoostingButtonText\n" +
            "click DialoguePopup.OnAd\nshow PlayTelecast.GainedPopUpWatchAdForBoostingButtonText\nclick DialoguePopup.OnAd\n" +
            "show PlayTelecast.GainedPopUpWatchAdForBoostingButtonText\nclick DialoguePopup.OnAd\nshow PlayTelecast.GainedPopUp\n" +
            "click NewShift.todayParent.gameObject.SetActive off\nclick NewShift.yesterdayParent.gameObject.SetActive on\n" +
            "show DataHandler.yesterday_GameObjects[0].TelecastBackAndColorSet.BoostByWatchingAdText\nshow DataHandler.yesterday_schedule[0].CoinReward\n" +
            "show DataHandler.Coins\nclick DataHandler.yesterday_GameObjects[0].TelecastInfoController.TelecastSelectController\nwait 3\nshow DataHandler.Coins\n");
        Assert.Contains("PlayTelecast.GainedPopUp: active", output);
        Assert.Contains("PlayTelecast.GainedPopUpWatchAdForBoostingButtonText: \"Watch an ad to get x1.5\"", output);
        Assert.Contains("PlayTelecast.GainedPopUpWatchAdForBoostingButtonText: \"Watch an ad to get x1.7\"", output);
        Assert.Contains("PlayTelecast.GainedPopUpWatchAdForBoostingButtonText: \"Watch an ad to get x2\"", output);
        // The third ad closes the popup; yesterday's shows, aired while away, are marked and pay twice their coins.
        Assert.Contains("PlayTelecast.GainedPopUp: inactive", output);
        Assert.Contains("DataHandler.yesterday_GameObjects[0].TelecastBackAndColorSet.BoostByWatchingAdText: \"X2\"", output);
        int reward = int.Parse(Regex.Match(output, "yesterday_schedule\\[0\\].CoinReward: (\\d+)").Groups[1].Value);
        var coins = Regex.Matches(output, "DataHandler.Coins: (\\d+)");
        Assert.True(reward > 0);
        // The claim pays twice the listed reward: CoinReward 120 would turn 5000 coins into 5240.
        Assert.Equal(int.Parse(coins[0].Groups[1].Value) + 2 * reward, int.Parse(coins[1].Groups[1].Value));
        // Exceptions are checked only from the first click on.
        Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("> click")));
    }
}
