/*
 * Tests contracts, the special chain, daily quests, the daily reward calendar, achievements and
 * viewer comments by running the game. Player writes the base prefs, then AddPref writes each
 * extra key in the form the game reads it back. Contract, Daily and Calendar build saved objects
 * in the game's shapes. Board fills the four contract slots, with the special commercial in slot 0
 * and the contract under test in slot 1. OneMinuteToMidnight does a first run, then sets the saved
 * server clock to 23:59 so that an offline run crosses midnight. Shown returns every value printed
 * for a path; Line returns only the last.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static Quest;

/// <summary>Contracts, the special chain, daily quests, the daily reward, achievements and viewer
/// comments, played from the start (a player past the tutorial, through the loading scene).</summary>
public class QuestTests
{
    /// <summary>A data folder with a player past the tutorial and these saved PlayerPrefs, each in
    /// its reader's form (ints as ints, the rest as the JSON DataAccessManager writes).</summary>
    static string Player(params (string key, object value)[] saved)
    {
        string dir = Play.NewDataDir();
        var prefs = new JObject
        {
            ["username"] = new JObject { ["type"] = "string", ["value"] = "\"alice\"" },
            ["TutorialState"] = new JObject { ["type"] = "int", ["value"] = 5 },
            ["IsTutorialCompleted"] = new JObject { ["type"] = "string", ["value"] = "true" },
        };
        // The base prefs are written first. The extra keys follow through AddPref, so a saved key
        // can replace a base one.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), prefs.ToString());
        // Each tuple is deconstructed into the pref's key and its value.
        foreach (var (key, value) in saved)
            AddPref(dir, key, value);
        return dir;
    }

    /// <summary>A contract as the game saves it (QuestType and RewardsCurrencies as numbers).</summary>
    static object Contract(QuestType type, float count, int reward, RewardsCurrencies currency, string text, bool special = false, float counted = 0)
    {
        // The enums are cast to int because the game reads them back as numbers. FinalValue1 is
        // the goal and ValueCounter1 the progress. The second counter pair is zero, so only one
        // goal counts. The anonymous object is serialized to JSON by AddPref.
        return new { IsSpecialQuest = special, XPReward = 20, Reward_Amount = reward, RewardCurrency = (int)currency, Discription = text,
            ValueCounter1 = counted, FinalValue1 = count, ValueCounter2 = 0f, FinalValue2 = 0f, CType = (int)type,
            CategoryType = (int)Category.CategoryName.nothing, Chance = 100, ExcelIndex = 0 };
    }

    /// <summary>
    /// This object is shared by many tests, but it is only serialized and never changed.
    /// </summary>
    static readonly object AirACommercial = Contract(QuestType.AcceptCommercial, 1, 200, RewardsCurrencies.Coin, "Air a commercial", special: true);
    /// <summary>
    /// Four false flags, one for each contract slot.
    /// </summary>
    static readonly bool[] None = new bool[4];

    /// <summary>A board with slot 1 holding this contract.</summary>
    static string Board(object slot1, bool[] done = null, bool[] claimed = null)
    {
        // HasSpecialQuest true with SpecialQuestIndex 0 marks slot 0's contract as the special
        // one. QuestsTimerDate is set to now so the board counts as dealt today. The next-day case
        // moves it back a day.
        return Player(("ActiveQuests", new[] { AirACommercial, slot1, Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times"), Contract(QuestType.BuyTeleFromAgency, 1, 150, RewardsCurrencies.Coin, "Buy 1 shows from the agency") }),
            ("QuestsIsDone", done ?? None), ("QuestsIsClaimed", claimed ?? None), ("HasSpecialQuest", true), ("SpecialQuestIndex", 0),
            ("QuestsTimerDate", DateTime.UtcNow));
    }

    /// <summary>The values shown for this path, in order.</summary>
    static string[] Shown(string output, string shown)
    {
        // A line counts only if it begins with the exact path followed by ": ". Trim removes a
        // trailing CR and spaces. If the path was never printed, the result is an empty array.
        return output.Split('\n').Where(l => l.StartsWith(shown + ": ")).Select(l => l.Substring(shown.Length + 2).Trim()).ToArray();
    }

    static string Line(string output, string shown)
    {
        // Last throws if the path was never printed.
        return output.Split('\n').Last(l => l.StartsWith(shown + ": ")).Substring(shown.Length + 2).Trim();
    }

    [Fact]
    public void AContractIsDealtAdvancedByItsHookAndPaidInItsOwnCurrency()
    {
        string fresh = Play.Run(Player(), "show QuestsController.VarHolders[1].Description_txt\nshow QuestsController.VarHolders[1].ProgressText_txt\n" +
            "show QuestsController._availableQuestsList[10].Discription\nshow QuestsController._availableQuestsList[11].Discription\n");
        // A newly dealt contract's text must begin with one of the listed verbs.
        Assert.Matches("\"(Tap|Make|Win|Use|Buy|Air|Activate) .+\"", Line(fresh, "QuestsController.VarHolders[1].Description_txt"));
        Assert.StartsWith("\"0 / ", Line(fresh, "QuestsController.VarHolders[1].ProgressText_txt"));
        // The length and episode contracts name the length and episode count that they ask for.
        Assert.Equal("\"Make 1 shows 2 hours long\"", Line(fresh, "QuestsController._availableQuestsList[10].Discription"));
        Assert.Equal("\"Make 1 shows with 5 episodes\"", Line(fresh, "QuestsController._availableQuestsList[11].Discription"));

        // A saved gem contract: claimed before it is done, nothing is paid.
        string output = Play.Run(Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times")),
            "show QuestsController.VarHolders[1].RewardCurrency_img\nclick QuestsController.OnClaimBtnClicked 1\nshow DataHandler.Gems\n" +
            "click FriendListButtonsController.SelectTrend\nshow QuestsController.VarHolders[1].ProgressText_txt\nclick FriendListButtonsController.SelectTrend\n" +
            "show QuestsController.VarHolders[1].ClaimButton_go\nclick QuestsController.OnClaimBtnClicked 1\nshow DataHandler.Gems\nshow DataHandler.Coins\n" +
            "show QuestsController.VarHolders[1].QuestDoneParent_go\nclick QuestsController.OnClaimBtnClicked 1\nshow DataHandler.Gems\n");
        Assert.Contains("RewardCurrency_img: image QuestsController.Gem_spt", output);
        Assert.Equal(new[] { "50", "55", "55" }, Shown(output, "DataHandler.Gems"));
        Assert.Equal(new[] { "1000" }, Shown(output, "DataHandler.Coins"));
        Assert.Contains("ProgressText_txt: \"1 / 2\"", output);
        Assert.Contains("ClaimButton_go: active", output);
        Assert.Contains("QuestDoneParent_go: active", output);
    }

    [Fact]
    public void DiscardingAContractAsksThenEmptiesItsSlotWithoutPay()
    {
        // Discarding opens a confirmation first. The done overlay appears only after Yes. A claim
        // on the emptied slot then pays nothing, leaving 50 gems and 1000 coins.
        string output = Play.Run(Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times")),
            "click QuestsController.OnDiscardBtnClicked 1\nshow DialoguePopup.DiscriptionText_txt\nshow QuestsController.VarHolders[1].QuestDoneParent_go\n" +
            "click DialoguePopup.OnYes\nshow QuestsController.VarHolders[1].QuestDoneParent_go\nshow QuestsController.VarHolders[1].ActiveQuestPerent_go\n" +
            "click QuestsController.OnClaimBtnClicked 1\nshow DataHandler.Gems\nshow DataHandler.Coins\n");
        Assert.Contains("DiscriptionText_txt: \"Drop this quest?\"", output);
        Assert.Equal(new[] { "inactive", "active" }, Shown(output, "QuestsController.VarHolders[1].QuestDoneParent_go"));
        Assert.Contains("ActiveQuestPerent_go: inactive", output);
        Assert.Contains("DataHandler.Gems: 50", output);
        Assert.Contains("DataHandler.Coins: 1000", output);
    }

    [Fact]
    public void AnEmptySlotIsRefilledForGemsOrTheNoMoneyPopupTellsTheShortfall()
    {
        // Slot 1 is marked both done and claimed, so it starts as an empty slot waiting for a
        // refill.
        var empty = new[] { false, true, false, false };
        string output = Play.Run(Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times"), empty, empty),
            "show QuestsController.VarHolders[1].RefillGem_txt\nclick QuestsController.OnResetBtnClicked 1\nshow DialoguePopup.DiscriptionText_txt\n" +
            "click DialoguePopup.OnYes\nshow DataHandler.Gems\nshow QuestsController.VarHolders[1].ActiveQuestPerent_go\nshow QuestsController.VarHolders[1].ProgressText_txt\n");
        // A refill costs 10 gems, so a player holding 50 is left with 40.
        Assert.Contains("RefillGem_txt: \"10\"", output);
        Assert.Contains("DiscriptionText_txt: \"", output);
        Assert.Contains("DataHandler.Gems: 40", output);
        Assert.Contains("ActiveQuestPerent_go: active", output);
        Assert.StartsWith("\"0 / ", Line(output, "QuestsController.VarHolders[1].ProgressText_txt"));

        // A second board with the same empty slot is made, but this time with only 3 gems.
        string poorDir = Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times"), empty, empty);
        AddPref(poorDir, "Gems", 3);
        string poor = Play.Run(poorDir,
            "click QuestsController.OnResetBtnClicked 1\nshow DataHandler.NoMoneyPopup\nshow DataHandler.NoMoneyPrice_txt\nshow DataHandler.Gems\n" +
            "show QuestsController.VarHolders[1].QuestDoneParent_go\n");
        Assert.Contains("DataHandler.NoMoneyPopup: active", poor);
        // The shortfall is the price minus the gems held, 10 - 3 = 7. Nothing is taken and the
        // slot stays empty.
        Assert.Contains("DataHandler.NoMoneyPrice_txt: \"7\"", poor);
        Assert.Contains("DataHandler.Gems: 3", poor);
        Assert.Contains("QuestDoneParent_go: active", poor);
    }

    /// <summary>A player whose tables the loading scene has stored, then offline (GoOffline) with the
    /// saved server clock at 23:59 and these saved PlayerPrefs.</summary>
    static string OneMinuteToMidnight(params (string key, object value)[] saved)
    {
        string dir = Player();
        // A first run that quits at once lets the loading scene store its tables in the folder.
        Play.Run(dir, "quit\n");
        string file = Path.Combine(dir, "playerprefs.json");
        var prefs = JObject.Parse(File.ReadAllText(file));
        // The username entry is removed before the clock and the extra prefs are written.
        prefs.Remove("username");
        File.WriteAllText(file, prefs.ToString());
        // The saved server clock is set to 23:59 UTC today, one minute before the midnight refill.
        AddPref(dir, "TimeFromServer", DateTime.UtcNow.Date.AddHours(23).AddMinutes(59));
        foreach (var (key, value) in saved)
            AddPref(dir, key, value);
        return dir;
    }

    [Fact]
    public void AtTheServersMidnightEmptySlotsAreRefilledFree()
    {
        var empty = new[] { false, true, false, false };
        // Slot 1 is left empty, and the timer date is today's UTC midnight.
        string dir = OneMinuteToMidnight(("ActiveQuests", new[] { AirACommercial, Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times"),
            Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times"), Contract(QuestType.BuyTeleFromAgency, 1, 150, RewardsCurrencies.Coin, "Buy 1 shows from the agency") }),
            ("QuestsIsDone", empty), ("QuestsIsClaimed", empty), ("HasSpecialQuest", true), ("SpecialQuestIndex", 0), ("QuestsTimerDate", DateTime.UtcNow.Date));
        // The first read, after 40, still comes before midnight, so the slot is empty. The second
        // read, 30 later, comes after midnight, so the slot has been refilled.
        string output = Play.Run(dir, "click ClientScript.GoOffline\nwait 40\nshow QuestsController.VarHolders[1].QuestDoneParent_go\n" +
            "wait 30\nshow QuestsController.VarHolders[1].QuestDoneParent_go\nshow QuestsController.VarHolders[1].ProgressText_txt\nshow DataHandler.Gems\n" +
            "show QuestsController.VarHolders[2].Description_txt\n");
        Assert.Equal(new[] { "active", "inactive" }, Shown(output, "QuestsController.VarHolders[1].QuestDoneParent_go"));
        Assert.StartsWith("\"0 / ", Line(output, "QuestsController.VarHolders[1].ProgressText_txt"));
        // Gems stay at 50, so the midnight refill costs nothing. Slot 2 keeps its contract.
        Assert.Equal("50", Line(output, "DataHandler.Gems"));
        Assert.Equal("\"Use fast forward 2 times\"", Line(output, "QuestsController.VarHolders[2].Description_txt"));

        // Back the next day: the slot left empty yesterday shows a new contract.
        string yesterday = Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times"), empty, empty);
        // Moving the timer date back a day makes the load treat the board as yesterday's, so the
        // empty slot is dealt again.
        AddPref(yesterday, "QuestsTimerDate", DateTime.UtcNow.AddDays(-1));
        string nextDay = Play.Run(yesterday,
            "show QuestsController.VarHolders[1].ActiveQuestPerent_go\nshow QuestsController.VarHolders[1].Description_txt\nshow QuestsController.VarHolders[1].ProgressText_txt\n");
        Assert.StartsWith("active", Line(nextDay, "QuestsController.VarHolders[1].ActiveQuestPerent_go"));
        Assert.Matches("\".+\"", Line(nextDay, "QuestsController.VarHolders[1].Description_txt"));
        Assert.StartsWith("\"0 / ", Line(nextDay, "QuestsController.VarHolders[1].ProgressText_txt"));
    }

    [Fact]
    public void TheSpecialChainWalksOneMilestoneAtATimeAndStopsAfterTheLast()
    {
        // The special contract in slot 0 is already counted 1 of 1 and marked done. The chain is
        // at index 16, next to its end.
        string dir = Player(("ActiveQuests", new[] { Contract(QuestType.SpecialQuest, 1, 1300, RewardsCurrencies.Coin, "Add a friend", special: true, counted: 1),
            Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times"), Contract(QuestType.BuyTeleFromAgency, 1, 150, RewardsCurrencies.Coin, "Buy 1 shows from the agency"), Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times") }),
            ("QuestsIsDone", new[] { true, false, false, false }), ("QuestsIsClaimed", None), ("HasSpecialQuest", true), ("SpecialQuestIndex", 16),
            ("QuestsTimerDate", DateTime.UtcNow));
        string output = Play.Run(dir, "show QuestsController.VarHolders[0].DiscardQuest_btn.gameObject\nclick QuestsController.OnClaimBtnClicked 0\nshow DataHandler.Coins\n" +
            "show QuestsController.VarHolders[0].Description_txt\nshow QuestsController.VarHolders[0].ProgressText_txt\n" +
            "click FriendListButtonsController.SelectTrend\nshow QuestsController.VarHolders[0].ClaimButton_go\nclick QuestsController.OnClaimBtnClicked 0\n" +
            "show DataHandler.Gems\nshow QuestsController.HasSpecialQuest\nshow QuestsController.ActiveQuests[0].IsSpecialQuest\n" +
            "show QuestsController.VarHolders[0].DiscardQuest_btn.gameObject\nshow QuestsController.VarHolders[0].ProgressText_txt\n");
        // The discard button is hidden on the special contract. After the chain ends, slot 0 holds
        // an ordinary contract whose discard button is shown.
        Assert.Equal(new[] { "inactive", "active" }, Shown(output, "QuestsController.VarHolders[0].DiscardQuest_btn.gameObject"));
        // Claiming the done milestone pays 1300 coins: 1000 + 1300 = 2300.
        Assert.Contains("DataHandler.Coins: 2300", output);
        Assert.Contains("Description_txt: \"Watch the trends\"", output);
        Assert.Contains("ProgressText_txt: \"0 / 1\"", output);
        Assert.Contains("ClaimButton_go: active", output);
        // The next milestone, one trend tap, pays 30 gems: 50 + 30 = 80. After that claim the
        // chain flag goes false.
        Assert.Contains("DataHandler.Gems: 80", output);
        Assert.Contains("QuestsController.HasSpecialQuest: false", output);
        Assert.Contains("ActiveQuests[0].IsSpecialQuest: false", output);
        Assert.StartsWith("\"0 / ", Line(output, "QuestsController.VarHolders[0].ProgressText_txt"));
    }

    static object Daily(int count, int produced, string type, int reward, int row, bool active = true)
    {
        // IsDone is derived from the counts. For example, 3 produced of 3 gives true, and 1 of 2
        // gives false.
        return new { IsActive = active, IsDone = produced >= count, CategoryToProduce = 7, AmountOfTelecastsToProduce = count,
            AmountOfTelecastsProduced = produced, TypeOfReward = type, AmountOfReward = reward, QuestType = row };
    }

    [Fact]
    public void DailyQuestsAreDealtAtTheFirstStartPaidOnceAndDealtAgainAtMidnight()
    {
        // On a first start, quest 0 is not yet done, so claiming it pays nothing and coins stay at
        // 1000.
        string first = Play.Run(Player(), "show DailyQuest.Description[0]\nshow DailyQuest.TotalToProduceText[3]\nshow DailyQuest.Reward[2]\n" +
            "show DailyQuest.MyQuests[0].IsActive\nclick DailyQuest.ClaimTheReward 0\nshow DataHandler.Coins\n");
        Assert.Contains("DailyQuest.Description[0]: \"Make 1 show today\"", first);
        Assert.Contains("DailyQuest.TotalToProduceText[3]: \"4\"", first);
        Assert.Contains("DailyQuest.Reward[2]: \"5\"", first);
        Assert.Contains("DailyQuest.MyQuests[0].IsActive: true", first);
        Assert.Contains("DataHandler.Coins: 1000", first);

        // Quest 0 is done for 100 coins. Quest 1 is at 1 of 2. Quest 2 is done for 5 gems. Quest 3
        // is at 0 of 4.
        var today = new[] { Daily(1, 1, "c", 100, 0), Daily(2, 1, "c", 200, 1), Daily(3, 3, "g", 5, 2), Daily(4, 0, "c", 400, 3) };
        // ResetTime is set to the next UTC midnight, so no reset happens during the run.
        string claims = Play.Run(Player(("MyQuests", today), ("ResetTime", DateTime.UtcNow.Date.AddDays(1))),
            "show DailyQuest.TotalProducedText[1]\nshow DailyQuest.DoneQuest[1]\nshow DailyQuest.ClaimTexts[1]\nclick DailyQuest.ClaimTheReward 0\nshow DataHandler.Coins\nshow DailyQuest.DoneQuest[0]\n" +
            "click DailyQuest.ClaimTheReward 0\nclick DailyQuest.ClaimTheReward 1\nshow DataHandler.Coins\nclick DailyQuest.ClaimTheReward 2\nshow DataHandler.Gems\n");
        Assert.Contains("DailyQuest.TotalProducedText[1]: \"1\"", claims);
        Assert.Equal("inactive inactive", Line(claims, "DailyQuest.DoneQuest[1]") + " " + Line(claims, "DailyQuest.ClaimTexts[1]"));
        // Coins are 1100 after the first claim. They are still 1100 after claiming quest 0 again
        // and claiming the unfinished quest 1.
        Assert.Equal(new[] { "1100", "1100" }, Shown(claims, "DataHandler.Coins"));
        Assert.Contains("DailyQuest.DoneQuest[0]: active", claims);
        // Quest 2 pays in gems: 50 + 5 = 55.
        Assert.Equal("55", Line(claims, "DataHandler.Gems"));

        // Quest 0 is saved as claimed (inactive). The midnight run should make it active again
        // with a fresh count.
        today[0] = Daily(1, 1, "c", 100, 0, active: false);
        string midnight = Play.Run(OneMinuteToMidnight(("MyQuests", today)), "click ClientScript.GoOffline\nshow DailyQuest.DoneQuest[0]\nwait 70\n" +
            "show DailyQuest.DoneQuest[0]\nshow DailyQuest.MyQuests[0].IsActive\nshow DailyQuest.TotalProducedText[2]\n");
        Assert.Equal(new[] { "active", "inactive" }, Shown(midnight, "DailyQuest.DoneQuest[0]"));
        Assert.Contains("DailyQuest.MyQuests[0].IsActive: true", midnight);
        Assert.Contains("DailyQuest.TotalProducedText[2]: \"0\"", midnight);
    }

    static (string, object)[] Calendar(double hoursAgo, bool claimed, int days)
    {
        // The three calendar prefs: the last claim time, set the given number of hours back;
        // whether that day was claimed; and the streak counter.
        return new (string, object)[] { ("DailyRewardLastRewardTime", DateTime.UtcNow.AddHours(-hoursAgo)), ("DailyRewardClaimedLastDailyReward", claimed), ("DailyRewardBonusCounter", days) };
    }

    [Fact]
    public void TheDailyRewardCalendarPaysTheReadyDayOnce()
    {
        // Closing the popup before claiming leaves it shown. Claiming pays day one's 100 coins,
        // giving 1100, then hides the popup and disables its button.
        string first = Play.Run(Player(), "show DailyReward.gameObject\nshow DailyReward.DailyRewardsText[0]\nclick DailyReward.CloseDailyRewardPopup\n" +
            "show DailyReward.gameObject\npress DailyReward.ClaimDailyRewardButton\nshow DataHandler.Coins\nshow DailyReward.gameObject\n" +
            "show DailyReward.ClaimDailyRewardButton.interactable\nshow DailyReward.LastRewardTime\n");
        Assert.Equal(new[] { "active", "active", "inactive" }, Shown(first, "DailyReward.gameObject"));
        Assert.Contains("DailyReward.DailyRewardsText[0]: \"100\"", first);
        Assert.Contains("DataHandler.Coins: 1100", first);
        Assert.Contains("ClaimDailyRewardButton.interactable: false", first);
        // The first day starts now: the second unlocks a day later, not two.
        Assert.StartsWith(DateTime.UtcNow.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), Line(first, "DailyReward.LastRewardTime"));

        // Claimed today: the calendar stays hidden and its button off.
        string again = Play.Run(Player(Calendar(1, true, 1)), "show DailyReward.gameObject\nshow DailyReward.ClaimDailyRewardButton.interactable\n");
        Assert.Contains("DailyReward.gameObject: inactive", again);
        Assert.Contains("ClaimDailyRewardButton.interactable: false", again);

        // Claimed 25 hours ago with one day done, so day two is ready. It pays 100, giving 1200.
        string nextDay = Play.Run(Player(Calendar(25, true, 1)), "show DailyReward.gameObject\nshow DailyReward.DailyRewardsButton[1].gameObject\n" +
            "press DailyReward.ClaimDailyRewardButton\nshow DataHandler.Coins\n");
        Assert.Contains("DailyReward.gameObject: active", nextDay);
        Assert.Contains("DailyRewardsButton[1].gameObject: active", nextDay);
        Assert.Contains("DataHandler.Coins: 1200", nextDay);
    }

    [Fact]
    public void AMissedDayRestartsTheStreakAtDayOne()
    {
        // The last claim was 50 hours ago, so a day was missed. The counter drops from 3 to 1, the
        // day-three button stays hidden and the claim pays day one's 100.
        string output = Play.Run(Player(Calendar(50, true, 3)), "show DailyReward.gameObject\nshow DailyReward.BonusCounter\n" +
            "show DailyReward.DailyRewardsButton[2].gameObject\npress DailyReward.ClaimDailyRewardButton\nshow DataHandler.Coins\n");
        Assert.Contains("DailyReward.gameObject: active", output);
        Assert.Contains("DailyReward.BonusCounter: 1", output);
        Assert.Contains("DailyRewardsButton[2].gameObject: inactive", output);
        Assert.Contains("DataHandler.Coins: 1100", output);
    }

    [Fact]
    public void AnAchievementWhoseGoalIsMetIsPaidOnce()
    {
        // Level 50 meets the ReachLevel50 goal but not Record100Videoes.
        string dir = Player(("Level", 50));
        // The unmet achievement is opened and claimed first. Then the met one is claimed twice,
        // reopened and checked for its button.
        string output = Play.Run(dir, "click AchivementsInUI.SetPopup Record100Videoes\nshow AchivementsInUI.ProgressText\n" +
            "show AchivementsInUI.ClaimButton\nclick AchivementsInUI.ClaimAchievment\nshow DataHandler.Coins\n" +
            "click AchivementsInUI.SetPopup ReachLevel50\nshow AchivementsInUI.AchievmentText\nshow AchivementsInUI.ProgressText\nshow AchivementsInUI.AchievmentCoinRewardText\n" +
            "show AchivementsInUI.ClaimButton\nclick AchivementsInUI.ClaimAchievment\nshow DataHandler.Coins\nshow DataHandler.Gems\nshow AchivementsInUI.ClaimButton\n" +
            "click AchivementsInUI.ClaimAchievment\nclick AchivementsInUI.SetPopup ReachLevel50\nshow AchivementsInUI.ClaimButton\nshow DataHandler.Coins\n");
        Assert.Equal(new[] { "\"0/100\"", "\"50/50\"" }, Shown(output, "AchivementsInUI.ProgressText"));
        // The claim button is shown only while the met achievement is unclaimed, and it stays
        // hidden after reopening.
        Assert.Equal(new[] { "inactive", "active", "inactive", "inactive" }, Shown(output, "AchivementsInUI.ClaimButton"));
        // The claim pays 1000 coins and 10 gems once: 1000 → 2000 coins and 50 → 60 gems.
        Assert.Equal(new[] { "1000", "2000", "2000" }, Shown(output, "DataHandler.Coins"));
        Assert.Equal(new[] { "60" }, Shown(output, "DataHandler.Gems"));
        Assert.Contains("AchivementsInUI.AchievmentText: \"Reach level 50\"", output);
        Assert.Contains("AchivementsInUI.AchievmentCoinRewardText: \"1000\"", output);
        // The achievement's own pref is read back as an int after the claim.
        Assert.Equal(2, (int)JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json")))["ReachLevel50"]["value"]);
    }

    /// <summary>Yesterday's schedule as saved: one cooking show aired at 10:00.</summary>
    static readonly object AiredYesterday = new[] { new { TelecastName = "Morning Kitchen", TotalEpisodes = 3, BroadcastedEpisodes = 1, Stars = 3f,
        category = new { CatName = 1, BaseView = 3500, MaxView = 25000, MaxIncome = 1100, MaxFan = 220, AverageView = 2200, BaseCost = 150,
            MaxTeleViewStudio = 23625, UnlockLevel = 1, ViewSum = 2200, BroadcastedNo = 1 },
        StudioView = 1000, Length = 1, Cost = 150, StartHour = 10, UniqueIndex = 1, Broadcasted = true } };

    [Fact]
    public void ViewerCommentsComeOnAiredShowsAndATapPaysCoins()
    {
        // Slot 1 holds a one-tap comment contract, so tapping a comment completes it.
        string dir = Board(Contract(QuestType.CommentClick, 1, 100, RewardsCurrencies.Coin, "Tap 1 viewer comments"));
        AddPref(dir, "YesterdayScheduleList", AiredYesterday);
        // Nothing on today's schedule and in the archive: the aired show of yesterday is the only one a comment can come on.
        AddPref(dir, "TodayScheduleList", new object[0]);
        AddPref(dir, "ArchiveList", new object[0]);
        // The player turns to yesterday's page (a button wired to GameObject.SetActive, where the scene has that page).
        string output = Play.Run(dir, "click NewShift.yesterdayParent.gameObject.SetActive on\n" +
            "wait 50\nshow Comments._comment_go\nwait 10\nshow Comments._comment_go\nshow Comments._text\nshow Comments.CommentsNo\nshow Comments.YesterdayCommentsNo\n" +
            "click CommentBTN.GainCoin\nshow DataHandler.Coins\nshow Comments._comment_go\nshow Comments.CommentsNo\nshow Comments.YesterdayCommentsNo\nshow QuestsController.VarHolders[1].ClaimButton_go\n");
        Assert.Contains("Comments._comment_go: null", output);
        // The comment's colour is either full green or full red, with full alpha.
        Assert.Matches("Comments._comment_go: active color=RGBA\\((0.000, 1.000|1.000, 0.000), 0.000, 1.000\\)", output);
        Assert.Matches("Comments._text: \".+\"", output);
        Assert.Contains("Comments.CommentsNo: 1", output);
        Assert.Equal(new[] { "1", "0" }, Shown(output, "Comments.YesterdayCommentsNo"));
        int coins = int.Parse(Line(output, "DataHandler.Coins"));
        // A tap pays from 5 to 19 coins on top of the starting 1000.
        Assert.InRange(coins, 1005, 1019);
        Assert.StartsWith("inactive", Line(output, "Comments._comment_go"));
        Assert.Equal("0", Line(output, "Comments.CommentsNo"));
        // The tap also counts toward the slot 1 contract, which becomes claimable.
        Assert.Contains("ClaimButton_go: active", output);
    }

    [Fact]
    public void AContractPastItsCountFinishesAndAnEndedChainStaysEnded()
    {
        // Progress is 3 against a goal of 2. The claim button is still off until the next trend
        // tap, which finishes the contract.
        string past = Play.Run(Board(Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times", counted: 3)),
            "show QuestsController.VarHolders[1].ClaimButton_go\nclick FriendListButtonsController.SelectTrend\nshow QuestsController.VarHolders[1].ClaimButton_go\n");
        Assert.Equal(new[] { "inactive", "active" }, Shown(past, "QuestsController.VarHolders[1].ClaimButton_go"));

        // The chain is marked over at index 18, so slot 0 keeps an ordinary contract and is not
        // turned back into a special one.
        string ended = Play.Run(Player(("ActiveQuests", new[] { Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times"), Contract(QuestType.BuyTeleFromAgency, 1, 150, RewardsCurrencies.Coin, "Buy 1 shows from the agency"),
            Contract(QuestType.FastForwardClick, 2, 100, RewardsCurrencies.Coin, "Use fast forward 2 times"), Contract(QuestType.WatchTrends, 2, 5, RewardsCurrencies.Gem, "Watch the trends 2 times") }),
            ("QuestsIsDone", None), ("QuestsIsClaimed", None), ("HasSpecialQuest", false), ("SpecialQuestIndex", 18), ("QuestsTimerDate", DateTime.UtcNow)),
            "show QuestsController.VarHolders[0].Description_txt\nshow QuestsController.VarHolders[0].DiscardQuest_btn.gameObject\nshow QuestsController.VarHolders[3].RewardCurrency_img\n");
        Assert.Contains("VarHolders[0].Description_txt: \"Use fast forward 2 times\"", ended);
        Assert.Contains("DiscardQuest_btn.gameObject: active", ended);
        Assert.Contains("VarHolders[3].RewardCurrency_img: image QuestsController.Gem_spt", ended);
    }

    static void AddPref(string dir, string key, object value)
    {
        string file = Path.Combine(dir, "playerprefs.json");
        var prefs = JObject.Parse(File.ReadAllText(file));
        // Ints are stored with the int type. Everything else, including bools, dates, arrays and
        // anonymous objects, is JSON-serialized into a string value. An existing key is replaced.
        prefs[key] = value is int n ? new JObject { ["type"] = "int", ["value"] = n } : new JObject { ["type"] = "string", ["value"] = JsonConvert.SerializeObject(value) };
        File.WriteAllText(file, prefs.ToString());
    }
}
