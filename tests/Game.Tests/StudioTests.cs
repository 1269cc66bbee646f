using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The studio floor and the archive of the main scene, played from the start.</summary>
public class StudioTests
{
    /// <summary>A player past the tutorial, signed in: the loading scene opens the main scene.</summary>
    static string Player(string prefs = "")
    {
        string dir = Play.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"},\"TutorialState\":{\"type\":\"int\",\"value\":5}" + prefs + "}");
        return dir;
    }

    static JToken Pref(string dir, string key)
    {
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
        Assert.Matches("BusySudio\\[0\\].MyHourText: \"0 : 7 : \\d+\"", output);
    }

    [Fact]
    public void ProduceATelecastCostingMoreThanTheCoinsShowsTheNoMoneyPopupAndMakesNothing()
    {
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
        string output = Play.Run(Player(), Produce +
            "click BusySudio.PayGem 1\nshow BusySudio[0].FinishCost\nclick DialoguePopup.OnYes\nshow DataHandler.Gems\nshow ReadyToArchiveStudio[0].gameObject\n" +
            "click ReadyToArchiveStudio.SaveFinalTelecast\n" + Produce +
            "click BusySudio.PayGem 1\nclick DialoguePopup.OnAd\nshow DataHandler.Gems\nshow ReadyToArchiveStudio[0].gameObject\n");
        Assert.Contains("BusySudio[0].FinishCost: 4", output);
        Assert.Contains("DataHandler.Gems: 46", output);
        Assert.Contains("Tapsell: showing ad", output);
        // The ad takes 30 minutes off a 7.5 minute production: it is ready, and no gems are taken.
        Assert.DoesNotContain("DataHandler.Gems: 42", output);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "ReadyToArchiveStudio\\[0\\].gameObject: active").Count);
    }

    [Fact]
    public void SendAFinishedShowToTheArchive()
    {
        string output = Play.Run(Player(), Produce + "wait 460\nshow ReadyToArchiveStudio[0].gameObject\nshow DataHandler.XP\n" +
            "click ReadyToArchiveStudio.SaveFinalTelecast\nshow DataHandler.XP\nshow DataHandler.archives[0].VideoCategory.CatName\nshow DataHandler.archives[0].Episodes\n" +
            "show ReadyToArchiveStudio[0].gameObject\nshow Studio.Studios[0]\n");
        Assert.Contains("ReadyToArchiveStudio[0].gameObject: active", output);
        Assert.Contains("DataHandler.XP: 0", output);
        Assert.Contains("DataHandler.XP: 35", output);
        Assert.Contains("Studio.Studios[0]: active", output);
        Assert.Contains("ReadyToArchiveStudio[0].gameObject: inactive", output);
    }

    [Fact]
    public void BuyAStudioItIsBuiltByTimeAndShown()
    {
        string dir = Player();
        string output = Play.Run(dir, "click BuyStudio.BuyNewStudio\nshow DialoguePopup.PriceText_text\nclick DialoguePopup.OnYes\nshow DataHandler.Coins\n" +
            "show UnderConstructionStudio.gameObject\nshow UnderConstructionStudio.RemainedTimeText\nshow BuyStudio.gameObject\nwait 60\n" +
            "show UnderConstructionStudio.gameObject\nshow EachStudioStat[1].gameObject\nshow BuyStudio.gameObject\n");
        Assert.Contains("DialoguePopup.PriceText_text: \"500\"", output);
        Assert.Contains("DataHandler.Coins: 500", output);
        Assert.Contains("UnderConstructionStudio.gameObject: active", output);
        Assert.Contains("UnderConstructionStudio.RemainedTimeText: \"0 : 0 : 5", output);
        Assert.Contains("BuyStudio.gameObject: inactive", output);
        Assert.Contains("UnderConstructionStudio.gameObject: inactive", output);
        Assert.Contains("EachStudioStat[1].gameObject: active", output);
        Assert.Contains("BuyStudio.gameObject: active", output);
        Assert.Equal(2, (int)Pref(dir, "NumberOfStudios"));
    }

    [Fact]
    public void UpgradeAStudioItIsOneLevelHigherAfterItsConstruction()
    {
        string dir = Player();
        string output = Play.Run(dir, "show EachStudioStat[0].Stars[1]\nclick EachStudioStat.UpgradeStudio 1\nshow DialoguePopup.PriceText_text\nclick DialoguePopup.OnYes\n" +
            "show DataHandler.Coins\nshow EachStudioStat[0].gameObject\nshow UnderConstructionStudio.gameObject\nwait 60\n" +
            "show UnderConstructionStudio.gameObject\nshow EachStudioStat[0].gameObject\nshow EachStudioStat[0].Stars[1]\nshow EachStudioStat[0].Stars[2]\n");
        Assert.Contains("EachStudioStat[0].Stars[1]: inactive", output);
        Assert.Contains("DialoguePopup.PriceText_text: \"400\"", output);
        Assert.Contains("DataHandler.Coins: 600", output);
        Assert.Contains("EachStudioStat[0].gameObject: inactive", output);
        Assert.Contains("EachStudioStat[0].gameObject: active", output);
        Assert.Contains("EachStudioStat[0].Stars[1]: active", output);
        Assert.Contains("EachStudioStat[0].Stars[2]: inactive", output);
        Assert.Equal(2, (int)Pref(dir, "Studio1Level"));
        Assert.Equal(1, (int)Pref(dir, "NumberOfStudios"));
    }
}
