/*
 * Drives the game end to end through Play.Run: each test seeds a player-prefs file in a data
 * directory, runs a newline-separated script of click, press, show, wait and quit commands, and
 * checks the printed "Name: value" lines, sometimes reading the saved prefs back afterwards.
 * Player writes the base prefs object and accepts extra members built by Int and Str, which must
 * begin with a comma because they are appended inside that object. Produce is a shared script that
 * walks the whole new-telecast wizard, and tests splice it with string Replace to vary studio,
 * category, episodes or inserted steps. Tests that reuse one directory across runs check that what
 * an earlier run saved before quit is loaded by the next.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The studio floor and the archive of the main scene, played from the start.</summary>
public class StudioTests
{
    /// <summary>A player past the tutorial, signed in: the loading scene opens the main scene.</summary>
    static string Player(string prefs = "")
    {
        // The directory is returned so that later Play.Run calls and Pref all work on the same
        // prefs file.
        string dir = Play.NewDataDir();
        // Each pref is an object of type and value; the username value is itself a quoted JSON
        // string, so it is escaped twice. prefs is spliced in before the closing brace, so an
        // empty string leaves just the two base keys and any other value must start with a comma.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"},\"TutorialState\":{\"type\":\"int\",\"value\":5}" + prefs + "}");
        return dir;
    }

    static JToken Pref(string dir, string key)
    {
        // Reads back what a run saved and unwraps its value field; the null-conditional yields
        // null when the key was never written.
        return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json")))[key]?["value"];
    }

    /// <summary>The new-telecast wizard in studio 1: a Cooking show of 5 episodes of length 2 (262 coins, about 7.5 minutes).</summary>
    const string Produce =
        "click EachStudioStat.ChoseStudio 1\n" +
        "click Studio.FirstInitialize\n" +
        "click CreateTelePagesBtns.StartingNewVideo\n" +
        "click Studio.SetCatagory Cooking\n" +
        "click CreateTelePagesBtns.nextPagePressed\n" +
        "click Studio.SetNumberOfEpisodes 5\n" +
        "click CreateTelePagesBtns.nextPagePressed\n" +
        "click Studio.SetLengthOfEachEpisodes 2\n" +
        "click CreateTelePagesBtns.nextPagePressed\n" +
        "click CreateTelePagesBtns.nextPagePressed\n" +
        "click AnimationEditor.OnPopupEnabled\n" +
        "show Studio.CostText\n" +
        "click Studio.SaveAndCreatNewTelecast\n";

    /// <summary>
    /// The Cooking wizard costs 262, so the default 1000 coins fall to 738, studio 1's button hides
    /// and its busy card shows the remaining time.
    /// </summary>
    [Fact]
    public void ProduceATelecastPaysCoinsAndTheStudioIsBusy()
    {
        string output = Play.Run(Player(), Produce +
            "show DataHandler.Coins\nshow Studio.StudioTelecstsList[0].NumberofEpisodes\nshow Studio.Studios[0]\nshow BusySudio[0].gameObject\nshow BusySudio[0].MyHourText\n");
        Assert.Contains("Studio.CostText: \"262\"", output);
        Assert.Contains("DataHandler.Coins: 738", output);
        Assert.Contains("NumberofEpisodes: 5", output);
        Assert.Contains("Studio.Studios[0]: inactive", output);
        Assert.Contains("BusySudio[0].gameObject: active", output);
        // Only hours and minutes are pinned because the seconds keep ticking during the run; 7.5
        // minutes reads as 0 : 7 : and some seconds.
        Assert.Matches("BusySudio\\[0\\].MyHourText: \"0 : 7 : \\d+\"", output);
    }

    [Fact]
    public void ProduceATelecastCostingMoreThanTheCoinsShowsTheNoMoneyPopupAndMakesNothing()
    {
        // Replace puts the popup check where the cost would be shown, before the save click; with
        // 200 coins against a 262 cost, the coins, the telecast list and the busy card must all
        // stay as they were.
        string output = Play.Run(Player(",\"Coins\":{\"type\":\"int\",\"value\":200}"), Produce.Replace("show Studio.CostText", "show Studio.NoMoneyPopUp") +
            "show DataHandler.Coins\nshow Studio.StudioTelecstsList.Count\nshow BusySudio[0].gameObject\n");
        Assert.Contains("Studio.NoMoneyPopUp: active", output);
        Assert.Contains("DataHandler.Coins: 200", output);
        Assert.Contains("Studio.StudioTelecstsList.Count: 0", output);
        Assert.Contains("BusySudio[0].gameObject: inactive", output);
    }

    [Fact]
    public void FinishAProductionWithGemsOrAnAd()
    {
        // The first production is finished with gems through the yes button and archived to free
        // the studio, then a second production is finished through the ad button instead.
        string output = Play.Run(Player(), Produce +
            "press BusySudio[0].WatchAdButton\nshow BusySudio[0].FinishCost\npress DialoguePopup.Yes_btn\nshow DataHandler.Gems\nshow ReadyToArchiveStudio[0].gameObject\n" +
            "click ReadyToArchiveStudio.SaveFinalTelecast\n" + Produce +
            "press BusySudio[0].WatchAdButton\npress DialoguePopup.AdButton\nshow DataHandler.Gems\nshow ReadyToArchiveStudio[0].gameObject\n");
        Assert.Contains("BusySudio[0].FinishCost: 4", output);
        // The 50 starting gems less the 4-gem finish cost give 46.
        Assert.Contains("DataHandler.Gems: 46", output);
        Assert.Contains("Tapsell: showing ad", output);
        // The ad takes 30 minutes off a 7.5 minute production: it is ready, and no gems are taken.
        Assert.DoesNotContain("DataHandler.Gems: 42", output);
        // One active ready card is printed per finish path, so exactly two matches.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "ReadyToArchiveStudio\\[0\\].gameObject: active").Count);
    }

    [Fact]
    public void SendAFinishedShowToTheArchive()
    {
        // The new card goes first in the archive.
        string output = Play.Run(Player(), Produce + "show Studio.StudioTelecstsList[0].VideoName\nwait 460\nshow ReadyToArchiveStudio[0].gameObject\nshow DataHandler.XP\n" +
            "click ReadyToArchiveStudio.SaveFinalTelecast\nshow DataHandler.XP\nshow DataHandler.archives[0].TelecastName\nshow Archive.ArchiveParent.children[0].TelecastBackAndColorSet.TelecastName\n" +
            "show ReadyToArchiveStudio[0].gameObject\nshow Studio.Studios[0]\n");
        // Group 1 keeps the quotes around the name, so the later Contains checks match the quoted
        // form printed for string values.
        string name = System.Text.RegularExpressions.Regex.Match(output, "VideoName: (\"[^\"]+\")").Groups[1].Value;
        Assert.NotEmpty(name);
        Assert.Contains("DataHandler.archives[0].TelecastName: " + name, output);
        Assert.Contains("Archive.ArchiveParent.children[0].TelecastBackAndColorSet.TelecastName: " + name, output);
        // wait 460 outlasts the roughly 450-second production, so the ready card is active before
        // the save and inactive after it.
        Assert.Contains("ReadyToArchiveStudio[0].gameObject: active", output);
        Assert.Contains("DataHandler.XP: 0", output);
        // XP is granted by archiving: 0 before the save and 35 after it.
        Assert.Contains("DataHandler.XP: 35", output);
        Assert.Contains("Studio.Studios[0]: active", output);
        Assert.Contains("ReadyToArchiveStudio[0].gameObject: inactive", output);
    }

    [Fact]
    public void BuyAStudioItIsBuiltByTimeAndShown()
    {
        string dir = Player();
        // Buying opens a price dialog; OnYes confirms it and starts construction, during which the
        // buy button is hidden.
        string output = Play.Run(dir, "click BuyStudio.BuyNewStudio\nshow DialoguePopup.PriceText_text\nclick DialoguePopup.OnYes\nshow DataHandler.Coins\n" +
            "show UnderConstructionStudio.gameObject\nshow UnderConstructionStudio.RemainedTimeText\nshow BuyStudio.gameObject\nwait 60\n" +
            "show UnderConstructionStudio.gameObject\nshow EachStudioStat[1].gameObject\nshow BuyStudio.gameObject\n");
        Assert.Contains("DialoguePopup.PriceText_text: \"500\"", output);
        // The default 1000 coins less the 500 price.
        Assert.Contains("DataHandler.Coins: 500", output);
        Assert.Contains("UnderConstructionStudio.gameObject: active", output);
        // A prefix match fixes only the leading seconds digit, so a remaining time in the fifties
        // passes and the later wait 60 lets construction finish.
        Assert.Contains("UnderConstructionStudio.RemainedTimeText: \"0 : 0 : 5", output);
        Assert.Contains("BuyStudio.gameObject: inactive", output);
        Assert.Contains("UnderConstructionStudio.gameObject: inactive", output);
        Assert.Contains("EachStudioStat[1].gameObject: active", output);
        // After construction the new studio card shows and the buy button returns.
        Assert.Contains("BuyStudio.gameObject: active", output);
        // The count is persisted: the starting studio plus the one just built.
        Assert.Equal(2, (int)Pref(dir, "NumberOfStudios"));
    }

    [Fact]
    public void FinishAStudiosConstructionWithGemsOrAnAd()
    {
        // 5000 coins are enough for two purchases in one run.
        string dir = Player(Int("Coins", 5000));
        // The first construction is finished with gems through the yes button, the second through
        // the ad button.
        string output = Play.Run(dir, "click BuyStudio.BuyNewStudio\nclick DialoguePopup.OnYes\npress UnderConstructionStudio.WatchAdButton\nshow UnderConstructionStudio.FinishCost\n" +
            "press DialoguePopup.Yes_btn\nshow DataHandler.Gems\nshow EachStudioStat[1].gameObject\n" +
            "click BuyStudio.BuyNewStudio\nclick DialoguePopup.OnYes\nshow DataHandler.Coins\npress UnderConstructionStudio.WatchAdButton\npress DialoguePopup.AdButton\n" +
            "show DataHandler.Gems\nshow EachStudioStat[2].gameObject\nshow UnderConstructionStudio.gameObject\n");
        Assert.Contains("UnderConstructionStudio.FinishCost: 1", output);
        // The 50 starting gems less the 1-gem finish cost.
        Assert.Contains("DataHandler.Gems: 49", output);
        Assert.Contains("EachStudioStat[1].gameObject: active", output);
        // Checked after the second purchase: the two purchases together took 2000 of the 5000
        // coins.
        Assert.Contains("DataHandler.Coins: 3000", output);
        Assert.Contains("Tapsell: showing ad", output);
        Assert.Contains("EachStudioStat[2].gameObject: active", output);
        Assert.Contains("UnderConstructionStudio.gameObject: inactive", output);
        // The starting studio plus two built.
        Assert.Equal(3, (int)Pref(dir, "NumberOfStudios"));
    }

    [Fact]
    public void TheHalfHourAnAdTakesOffAConstructionIsKeptOverARestart()
    {
        // Four studios are owned, so this purchase builds the fifth.
        string dir = Player(Int("NumberOfStudios", 4));
        string output = Play.Run(dir, "click BuyStudio.BuyNewStudio\nclick DialoguePopup.OnYes\npress UnderConstructionStudio.WatchAdButton\npress DialoguePopup.AdButton\n" +
            "wait 1\nshow UnderConstructionStudio.RemainedTimeText\n");
        // After the ad, twenty-nine and some minutes remain.
        Assert.Contains("UnderConstructionStudio.RemainedTimeText: \"0 : 29 : ", output);
        // The second run on the same directory issues no purchase and still reads 29 minutes, so
        // the shortened time is read back from what the first run saved.
        output = Play.Run(dir, "wait 2\nshow UnderConstructionStudio.RemainedTimeText\n");
        Assert.Contains("UnderConstructionStudio.RemainedTimeText: \"0 : 29 : ", output);
    }

    [Fact]
    public void UpgradeAStudioItIsOneLevelHigherAfterItsConstruction()
    {
        string dir = Player();
        // UpgradeStudio 1 acts on the studio shown as EachStudioStat[0]; its card hides while it
        // is rebuilt and returns after wait 60.
        string output = Play.Run(dir, "show EachStudioStat[0].Stars[1]\nclick EachStudioStat.UpgradeStudio 1\nshow DialoguePopup.PriceText_text\nclick DialoguePopup.OnYes\n" +
            "show DataHandler.Coins\nshow EachStudioStat[0].gameObject\nshow UnderConstructionStudio.gameObject\nwait 60\n" +
            "show UnderConstructionStudio.gameObject\nshow EachStudioStat[0].gameObject\nshow EachStudioStat[0].Stars[1]\nshow EachStudioStat[0].Stars[2]\n");
        Assert.Contains("EachStudioStat[0].Stars[1]: inactive", output);
        Assert.Contains("DialoguePopup.PriceText_text: \"400\"", output);
        // The default 1000 coins less the 400 upgrade price.
        Assert.Contains("DataHandler.Coins: 600", output);
        Assert.Contains("EachStudioStat[0].gameObject: inactive", output);
        Assert.Contains("EachStudioStat[0].gameObject: active", output);
        // At level 2 Stars[1] lights while Stars[2] stays dark, so one more star shows.
        Assert.Contains("EachStudioStat[0].Stars[1]: active", output);
        Assert.Contains("EachStudioStat[0].Stars[2]: inactive", output);
        Assert.Equal(2, (int)Pref(dir, "Studio1Level"));
        // An upgrade rebuilds the studio in place and adds nothing to the studio count.
        Assert.Equal(1, (int)Pref(dir, "NumberOfStudios"));
    }

    /// <summary>The five equipments bought, each at level 1.</summary>
    static string AllEquipmentAtLevel1()
    {
        // Appends a bought flag and a level of 1 for each equipment index from 0 to 4.
        string owned = "";
        for (int i = 0; i < 5; i++) owned += Str("EquipmentItemsIsBought" + i, "true") + Int("EquipmentItemsLevel" + i, 1);
        return owned;
    }

    /// <summary>
    /// Returns a comma-led member with a numeric value for Player's prefs object, e.g. Int("Coins",
    /// 300) gives ,"Coins":{"type":"int","value":300}.
    /// </summary>
    static string Int(string key, int value) { return ",\"" + key + "\":{\"type\":\"int\",\"value\":" + value + "}"; }
    /// <summary>
    /// Embedded quotes are escaped so that a value which is itself a quoted string, stored the way
    /// the username is, stays valid JSON; a plain value such as true is stored as the string true.
    /// </summary>
    internal static string Str(string key, string value) { return ",\"" + key + "\":{\"type\":\"string\",\"value\":\"" + value.Replace("\"", "\\\"") + "\"}"; }

    [Fact]
    public void BuyAnArchiveSlotRaisesTheCapacity()
    {
        // Buying a slot goes through the same price dialog as buying a studio.
        string output = Play.Run(Player(), "click Archive.BuyNewSlotForArchive\nshow DialoguePopup.PriceText_text\nclick DialoguePopup.OnYes\n" +
            "show DataHandler.Coins\nshow DataHandler.archieveCap\nshow OpenCloseArchive.CapacityText\n");
        Assert.Contains("DialoguePopup.PriceText_text: \"200\"", output);
        Assert.Contains("DataHandler.Coins: 800", output);
        // One slot added to the default of 6 gives 7; the capacity text pairs it with the four
        // starter shows as 4/7.
        Assert.Contains("DataHandler.archieveCap: 7", output);
        Assert.Contains("OpenCloseArchive.CapacityText: \"4/7\"", output);
    }

    [Fact]
    public void DeleteAShowRemovesItsCardAndItsFutureTiles()
    {
        // Archive card 1 ("Family Recipes") has aired today and is on tomorrow's schedule once.
        string output = Play.Run(Player(), "show DataHandler.archives[1].TelecastName\nclick DeleteTelecast[1].SelectThis\nshow DialoguePopup.gameObject\n" +
            "click DialoguePopup.OnYes\nshow DataHandler.archives.Count\nshow DataHandler.tomorrow_schedule.Count\nshow DataHandler.today_schedule.Count\nshow OpenCloseArchive.CapacityText\n" +
            "show DataHandler.archives[1].TelecastName\n");
        Assert.Contains("DataHandler.archives[1].TelecastName: \"Family Recipes\"", output);
        Assert.Contains("DialoguePopup.gameObject: active", output);
        Assert.Contains("DataHandler.archives.Count: 3", output);
        // One tomorrow entry is removed, while today's six entries stay because the show's airing
        // there is already past.
        Assert.Contains("DataHandler.tomorrow_schedule.Count: 3", output);
        Assert.Contains("DataHandler.today_schedule.Count: 6", output);
        Assert.Contains("OpenCloseArchive.CapacityText: \"3/6\"", output);
        // The name is printed once, before the delete, and not again, so the card now at index 1
        // is a different show.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "TelecastName: \"Family Recipes\""));
    }

    /// <summary>Card 3 (Evening Report) aired at 00:00 and airs again at 11:00, five entries later in today's list.</summary>
    [Fact]
    public void DeleteAShowRemovesItsTileNotYetAiredWhereverItSits()
    {
        // Deleting card 3 removes its unaired 11:00 entry, dropping today's list from 6 to 5,
        // while its aired 00:00 entry stays.
        string output = Play.Run(Player(), "click DeleteTelecast[3].SelectThis\nclick DialoguePopup.OnYes\nshow DataHandler.today_schedule.Count\n" +
            "show PlayTelecast.TodaySlots[11]\nwait 200\n");
        Assert.Contains("DataHandler.today_schedule.Count: 5", output);
        Assert.Contains("PlayTelecast.TodaySlots[11]: active", output);
        // The wait plays the day on past the removed entry; the output must carry no out-of-range
        // error from the shifted positions.
        Assert.DoesNotContain("ArgumentOutOfRange", output);
    }

    [Fact]
    public void ReturnAScheduledEpisodeToTheArchiveButNotAnAiredOne()
    {
        // Today's tiles are TelecastInfoController[10..15]: the first four have aired, the last is at 11:00.
        string output = Play.Run(Player(), "show DataHandler.archives[3].DroppedEpisodes\nclick TelecastInfoController[10].ArchiveThisTelecast\nshow DataHandler.today_schedule.Count\n" +
            "click TelecastInfoController[15].ArchiveThisTelecast\nshow DataHandler.today_schedule.Count\nshow DataHandler.archives[3].DroppedEpisodes\nshow TelecastInfoController[3].tag\n");
        Assert.Contains("DataHandler.archives[3].DroppedEpisodes: 3", output);
        Assert.Contains("DataHandler.today_schedule.Count: 6", output);
        Assert.Contains("DataHandler.today_schedule.Count: 5", output);
        Assert.Contains("DataHandler.archives[3].DroppedEpisodes: 2", output);
        Assert.Contains("TelecastInfoController[3].tag: \"Dragable\"", output);
    }

    [Fact]
    public void ViewAShowsDetails()
    {
        // Opening a tile's full info fills the popup from its archived show and also sets the
        // clip's title card.
        string output = Play.Run(Player(), "click TelecastInfoController[1].ShowTelecastFullInfo\nshow NewDragAndDrop.TelecastFullInformationPopup\n" +
            "show NewDragAndDrop.TelecastInfoNameText\nshow NewDragAndDrop.TelecastInfoRemaindEpisodesText\nshow NewDragAndDrop.TelecastInfoLengthText\n" +
            "show NewDragAndDrop.TelecastInfoStars[1]\nshow NewDragAndDrop.TelecastInfoStars[2]\nshow PlayAnimationInfo.Title_txt\n");
        Assert.Contains("NewDragAndDrop.TelecastFullInformationPopup: active", output);
        Assert.Contains("NewDragAndDrop.TelecastInfoNameText: \"Family Recipes\"", output);
        Assert.Contains("NewDragAndDrop.TelecastInfoRemaindEpisodesText: \"Episodes left: 0\"", output);
        Assert.Matches("TelecastInfoLengthText: \"\\w+", output);
        // Star images are read as fill amounts: Stars[1] full and Stars[2] empty.
        Assert.Contains("NewDragAndDrop.TelecastInfoStars[1]: image none fill=1", output);
        Assert.Contains("NewDragAndDrop.TelecastInfoStars[2]: image none fill=0", output);
        // Its clip's title card names it too.
        Assert.Contains("PlayAnimationInfo.Title_txt: \"Family Recipes\"", output);
    }

    /// <summary>Today's 11:00 show (Evening Report) airs by 13:00; its claim adds coins, XP and fans (its views beat the news average) once. A tile not aired opens its small info popup.</summary>
    [Fact]
    public void ClaimingAnAiredShowAddsItsRewardsOnceOnly()
    {
        // Clicking an aired tile claims it; the wait lets the claim apply before the totals are
        // shown. The script is used twice, the second time to prove nothing more is added.
        const string Claim = "click DataHandler.today_GameObjects[5].TelecastInfoController.TelecastSelectController\nwait 3\nshow DataHandler.Coins\nshow DataHandler.XP\nshow DataHandler.Fans\n";
        // Clicking the unaired 11:00 tile only opens its info popup; wait 310 lets it air, after
        // which its tag reads Broadcasted.
        string output = Play.Run(Player(ScheduleTests.LowNewsAverage), "click TelecastInfoController[15].TelecastSelectController\nshow TelecastInfoController[15].MyInfoPopup\n" +
            "wait 310\nshow DataHandler.today_GameObjects[5].tag\n" + Claim + "show DataHandler.today_GameObjects[5].TelecastInfoController.CoinAmountText\n" +
            "show DataHandler.today_GameObjects[5].TelecastInfoController.XpAmountText\nshow DataHandler.today_GameObjects[5].TelecastInfoController.FanAmountText\n" + Claim +
            "show DataHandler.today_schedule[5].FanReward\nclick AchivementsInUI.gameObject.SetActive on\nshow AchivementsInUI.MostFans\n");
        Assert.Contains("TelecastInfoController[15].MyInfoPopup: active", output);
        Assert.Contains("DataHandler.today_GameObjects[5].tag: \"Broadcasted\"", output);
        // A new player has 1000 coins, no XP and no fans; the claim adds what the tile shows, and the second claim nothing.
        foreach (var (total, shown, before) in new[] { ("Coins", "CoinAmountText", 1000), ("XP", "XpAmountText", 0), ("Fans", "FanAmountText", 0) })
        {
            // The reward is read from the tile's amount text, printed between the two claims.
            int amount = int.Parse(System.Text.RegularExpressions.Regex.Match(output, shown + ": \"(\\d+)\"").Groups[1].Value);
            Assert.True(amount > 0);
            // Each total must read before plus amount exactly twice, once per claim: coins shown
            // as 120 must print "DataHandler.Coins: 1120" twice. The trailing newline keeps a
            // longer number with the same leading digits from matching.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "DataHandler." + total + ": " + (before + amount) + "\n").Count);
        }
        // The profile's most fans are the best show's.
        Assert.Contains("AchivementsInUI.MostFans: \"" + System.Text.RegularExpressions.Regex.Match(output, "today_schedule\\[5\\].FanReward: (\\d+)").Groups[1].Value + "\"", output);
    }

    [Fact]
    public void OpenAndCloseTheArchiveDrawer()
    {
        // Opening sets IsDown false and shows the content; closing hides the content again.
        string output = Play.Run(Player(), "show OpenCloseArchive.IsDown\nclick OpenCloseArchive.ArchiveHead\nshow OpenCloseArchive.IsDown\nshow OpenCloseArchive.ArchiveContentRect.gameObject\n" +
            "click OpenCloseArchive.CloseArcive\nshow OpenCloseArchive.IsDown\nshow OpenCloseArchive.ArchiveContentRect.gameObject\n");
        // Line endings are normalised so the pattern's newlines match; the pattern pins the true
        // reading to the first show by allowing only log lines of one prefix between it and the
        // echoed click.
        Assert.Matches("OpenCloseArchive.IsDown: true\n(FMOD: .*\n)*> click OpenCloseArchive.ArchiveHead", output.Replace("\r", ""));
        Assert.Contains("OpenCloseArchive.IsDown: false", output);
        Assert.Contains("OpenCloseArchive.ArchiveContentRect.gameObject: active", output);
        Assert.Contains("OpenCloseArchive.ArchiveContentRect.gameObject: inactive", output);
    }

    [Fact]
    public void TheStudioFloorComesBackAfterARestart()
    {
        string dir = Player();
        // This run starts a production, buys a studio and quits, so the next run on the same
        // directory must rebuild the floor from saved state.
        Play.Run(dir, Produce + "click BuyStudio.BuyNewStudio\nclick DialoguePopup.OnYes\nquit\n");
        string output = Play.Run(dir, "show Studio.Studios[0]\nshow BusySudio[0].gameObject\nshow UnderConstructionStudio.gameObject\nshow BuyStudio.gameObject\n" +
            "show EachStudioStat[1].gameObject\nwait 90\nshow EachStudioStat[1].gameObject\n");
        Assert.Contains("Studio.Studios[0]: inactive", output);
        Assert.Contains("BusySudio[0].gameObject: active", output);
        Assert.Contains("UnderConstructionStudio.gameObject: active", output);
        Assert.Contains("BuyStudio.gameObject: inactive", output);
        // Before the wait the new studio's card is hidden by construction; wait 90 lets the
        // construction finish in the second run.
        Assert.Contains("EachStudioStat[1].gameObject: inactive", output);
        Assert.Contains("EachStudioStat[1].gameObject: active", output);
    }

    [Fact]
    public void AnUpgradeUnderConstructionComesBackAfterARestart()
    {
        string dir = Player();
        // The upgrade is confirmed and the run quits, so the next run must show studio 1 still
        // under construction.
        Play.Run(dir, "click EachStudioStat.UpgradeStudio 1\nclick DialoguePopup.OnYes\nquit\n");
        string output = Play.Run(dir, "show EachStudioStat[0].gameObject\nshow UnderConstructionStudio.gameObject\nshow BuyStudio.gameObject\nwait 70\n" +
            "show EachStudioStat[0].gameObject\nshow EachStudioStat[0].Stars[1]\nshow EachStudioStat[1].gameObject\n");
        Assert.Contains("EachStudioStat[0].gameObject: inactive", output);
        Assert.Contains("UnderConstructionStudio.gameObject: active", output);
        Assert.Contains("BuyStudio.gameObject: inactive", output);
        Assert.Contains("EachStudioStat[0].gameObject: active", output);
        Assert.Contains("EachStudioStat[0].Stars[1]: active", output);
        // The finished upgrade adds no second studio card.
        Assert.Contains("EachStudioStat[1].gameObject: inactive", output);
        Assert.Equal(2, (int)Pref(dir, "Studio1Level"));
    }

    [Fact]
    public void ShortOfMoneyTheNoMoneyPopupTellsTheShortfallAndNothingIsBought()
    {
        // 100 coins and no gems: a studio costs 500 coins, an archive slot 200 coins, finishing the production 4 gems.
        string output = Play.Run(Player(Int("Coins", 300) + Int("Gems", 0)), Produce.Replace("show Studio.CostText\n", "") +
            "press BusySudio[0].WatchAdButton\npress DialoguePopup.Yes_btn\nshow DataHandler.NoMoneyPrice_txt\nshow BusySudio[0].gameObject\n" +
            "click BuyStudio.BuyNewStudio\nclick DialoguePopup.OnYes\nshow DataHandler.NoMoneyPrice_txt\nshow UnderConstructionStudio.gameObject\n" +
            "click Archive.BuyNewSlotForArchive\nclick DialoguePopup.OnYes\nshow DataHandler.NoMoneyPrice_txt\nshow DataHandler.archieveCap\nshow DataHandler.Coins\n");
        // From 300 coins the 262 production leaves 38; with no gems the 4-gem finish is short by
        // 4, the 500 studio by 462 and the 200 slot by 162, and each refusal leaves the busy card,
        // the construction, the capacity of 6 and the 38 coins as they were.
        Assert.Contains("DataHandler.NoMoneyPrice_txt: \"4\"", output);
        Assert.Contains("BusySudio[0].gameObject: active", output);
        Assert.Contains("DataHandler.NoMoneyPrice_txt: \"462\"", output);
        Assert.Contains("UnderConstructionStudio.gameObject: inactive", output);
        Assert.Contains("DataHandler.NoMoneyPrice_txt: \"162\"", output);
        Assert.Contains("DataHandler.archieveCap: 6", output);
        Assert.Contains("DataHandler.Coins: 38", output);
    }

    [Fact]
    public void AFullArchiveRefusesTheFinishedShow()
    {
        // Four starter shows fill an archive of four.
        string output = Play.Run(Player(Int("ArchieveCap", 4)), Produce + "press BusySudio[0].WatchAdButton\npress DialoguePopup.Yes_btn\n" +
            "click ReadyToArchiveStudio.SaveFinalTelecast\nshow ReadyToArchiveStudio[0].ArchiveIsFullPopup\nshow ReadyToArchiveStudio[0].ArchiveIsFullText\n" +
            "show DataHandler.archives.Count\nshow DataHandler.XP\nwait 4\nshow ReadyToArchiveStudio[0].ArchiveIsFullPopup\n");
        // With a cap of 4 and four cards the save shows the full popup, the count stays 4 and no
        // XP is granted; after wait 4, with no click, the popup has closed.
        Assert.Contains("ArchiveIsFullPopup: active", output);
        Assert.Contains("ArchiveIsFullText: \"Your archive is full. Make room or buy a new archive slot.\"", output);
        Assert.Contains("DataHandler.archives.Count: 4", output);
        Assert.Contains("DataHandler.XP: 0", output);
        Assert.Contains("ArchiveIsFullPopup: inactive", output);
    }

    /// <summary>An equipment's effect (one more episode) is for the telecast it was chosen for only.</summary>
    [Fact]
    public void EquipmentEffectsAreNotCarriedIntoTheNextTelecast()
    {
        // Equipment 4 is chosen just before the animation step, and only in the first production.
        string output = Play.Run(Player(AllEquipmentAtLevel1()), Produce.Replace("click AnimationEditor", "click SelectEquipment[4].SelectThisEquipment\nclick AnimationEditor") +
            "show Studio.StudioTelecstsList[0].NumberofEpisodes\npress BusySudio[0].WatchAdButton\npress DialoguePopup.Yes_btn\nclick ReadyToArchiveStudio.SaveFinalTelecast\n" +
            Produce + "show Studio.StudioTelecstsList[0].NumberofEpisodes\nshow DataHandler.Coins\n");
        // The extra episode (6 against 5) puts the cost 50 above the plain 262; the second, plain
        // run costs 262 again, so 1000 - 312 - 262 = 426.
        Assert.Contains("Studio.CostText: \"312\"", output);
        Assert.Contains("NumberofEpisodes: 6", output);
        Assert.Contains("NumberofEpisodes: 5", output);
        Assert.Contains("DataHandler.Coins: 426", output);
    }

    /// <summary>A cost-cutting equipment (type 4) chosen under News and dropped under Game Show leaves Game Show's cost as it was.</summary>
    [Fact]
    public void ACostCuttingEquipmentDroppedUnderAnotherCategoryLeavesItsCostAsItWas()
    {
        string output = Play.Run(Player(AllEquipmentAtLevel1()),
            "click EachStudioStat.ChoseStudio 1\nclick Studio.FirstInitialize\nclick Studio.SetCatagory Gameshow\nshow Studio.CostText\n" +
            "click Studio.SetCatagory NEWS\nclick SelectEquipment[3].SelectThisEquipment\nclick Studio.SetCatagory Gameshow\nshow Studio.CostText\n" +
            "click SelectEquipment[3].SelectThisEquipment\nshow Studio.CostText\n");
        // Collects every printed cost in order: Game Show alone, Game Show with the equipment
        // chosen under News, and after the second click drops it.
        var costs = Regex.Matches(output, "Studio.CostText: \"(\\d+)\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        // Its 10 percent of Game Show's 500 less its use cost of 10, while chosen.
        Assert.Equal(new[] { costs[0], costs[0] - 40, costs[0] }, costs);
    }

    /// <summary>The seventh studio, built by time while the game was closed: the buy button stays hidden.</summary>
    [Fact]
    public void AfterTheSeventhStudioTheBuyButtonStaysHidden()
    {
        // Six studios and a construction begun long enough ago that it completed before launch, so
        // it is finished on load.
        string dir = Player(Int("NumberOfStudios", 6) + Str("BoughtNewStudio", "true") + Str("BeginnigOfConstruction", "\"2020-01-01T00:00:00\""));
        string output = Play.Run(dir, "show UnderConstructionStudio.gameObject\nshow EachStudioStat[6].gameObject\nshow BuyStudio.gameObject\n");
        Assert.Contains("UnderConstructionStudio.gameObject: inactive", output);
        Assert.Contains("EachStudioStat[6].gameObject: active", output);
        Assert.Contains("BuyStudio.gameObject: inactive", output);
        // The seventh studio is saved to the count.
        Assert.Equal(7, (int)Pref(dir, "NumberOfStudios"));

        // The fifth studio built by time counts for the five-studios achievement.
        dir = Player(Int("NumberOfStudios", 4) + Str("BoughtNewStudio", "true") + Str("BeginnigOfConstruction", "\"2020-01-01T00:00:00\""));
        // The same setup with four studios builds the fifth, and the buy button still shows.
        output = Play.Run(dir, "show BuyStudio.gameObject\n");
        Assert.Contains("BuyStudio.gameObject: active", output);
        // The five-studios achievement flag is saved as 1.
        Assert.Equal(1, (int)Pref(dir, "Have5Studios"));
    }

    /// <summary>With two productions running, finishing one with gems is priced at that one's price:
    /// 3 gems do not finish the 4-gem production, though the other one costs 1.</summary>
    [Fact]
    public void FinishingOneOfTwoProductionsIsPricedAtItsOwnPrice()
    {
        // The second production runs in studio 2 as News, 3 episodes of length 1, and its finish
        // costs 1 gem.
        string output = Play.Run(Player(Int("NumberOfStudios", 2) + Int("Gems", 3)), Produce + Produce.Replace("ChoseStudio 1", "ChoseStudio 2").Replace("Cooking", "NEWS")
            .Replace("SetNumberOfEpisodes 5", "SetNumberOfEpisodes 3").Replace("SetLengthOfEachEpisodes 2", "SetLengthOfEachEpisodes 1") +
            "show BusySudio[1].FinishCost\npress BusySudio[0].WatchAdButton\npress DialoguePopup.Yes_btn\nshow DataHandler.NoMoneyPrice_txt\nshow DataHandler.Gems\n" +
            "show ReadyToArchiveStudio[0].gameObject\nshow BusySudio[0].gameObject\n");
        Assert.Contains("BusySudio[1].FinishCost: 1", output);
        // Studio 1's finish needs 4 gems against the 3 held, a shortfall of 1; the gems stay at 3
        // and that production stays busy.
        Assert.Contains("DataHandler.NoMoneyPrice_txt: \"1\"", output);
        Assert.Contains("DataHandler.Gems: 3", output);
        Assert.Contains("ReadyToArchiveStudio[0].gameObject: inactive", output);
        Assert.Contains("BusySudio[0].gameObject: active", output);
    }
}
