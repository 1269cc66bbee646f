using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The tutorial (Tutorial's stages 0 to 5), the first-visit hints and the legacy tutorial, played from the start.</summary>
public class TutorialTests
{
    /// <summary>A signed-in player (the loading scene signs in and opens the main scene); with no
    /// tutorial state the loading scene wipes the rest and the game is new.</summary>
    static string Player(string prefs = "")
    {
        string dir = Play.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"}" + prefs + "}");
        return dir;
    }

    /// <summary>A player waiting at this tutorial state, with these quests done and these coins and gems
    /// saved when the last quest was done (the stage's snapshot).</summary>
    static string InTutorial(int state, string dones, string snapshot = null, int coins = 500, int gems = 40, string more = "")
    {
        string prefs = ",\"TutorialState\":{\"type\":\"int\",\"value\":" + state + "}" +
            ",\"IsTutorialCompleted\":{\"type\":\"string\",\"value\":\"" + (state > 5 ? "true" : "false") + "\"}" +
            ",\"TutorialQuestIsDones\":{\"type\":\"string\",\"value\":\"[" + dones + "]\"}";
        if (snapshot != null)
            prefs += ",\"" + snapshot + "Coins\":{\"type\":\"int\",\"value\":" + coins + "},\"" + snapshot + "Gems\":{\"type\":\"int\",\"value\":" + gems + "}";
        return Player(prefs + more);
    }

    static JObject Prefs(string dir) { return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json"))); }

    static string Repeat(string command, int times) { return string.Concat(Enumerable.Repeat(command + "\n", times)); }

    /// <summary>Stage 0: the walkthrough greets a new player, gives the stage's coins and buys the agency's show
    /// through the item and Yes buttons it fires (the Yes closes the dialog), then points at the archive to hold the show.</summary>
    [Fact]
    public void StageZeroLeadsANewPlayerToBuyFromTheAgency()
    {
        string output = Play.Run(Player(),
            "show Tutorial.SpeechBubble_txt\nshow DataHandler.Coins\nshow DataHandler.archives.Count\nshow Tutorial.TutorialQuestDone_go\n" + Repeat("click Tutorial.Next_Click", 12) +
            "show Tutorial.SpeechBubble_txt\nshow DataHandler.Coins\nshow Tutorial.ClickHerebtn_trf.gameObject\n" +
            "click Tutorial.ClickHere_Click\nclick Tutorial.ClickHere_Click\nshow DataHandler.Coins\nshow DataHandler.archives.Count\nshow DialoguePopup.gameObject\n" +
            "click Tutorial.Next_Click\nshow Tutorial.SpeechBubble_txt\nclick Tutorial.Next_Click\nclick Tutorial.ClickHere_Click\nshow Tutorial.HoldHerebtn_trf.gameObject\n");
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Hi there! Welcome to your very own TV channel!\"", output);
        Assert.Contains("DataHandler.Coins: 1000\n", output);
        Assert.Contains("DataHandler.archives.Count: 4\n", output);
        Assert.Contains("Tutorial.TutorialQuestDone_go: inactive", output);
        // Sub-state 13 gives 2100 coins; the agency's show costs them.
        Assert.Contains("DataHandler.Coins: 3100\n", output);
        Assert.Contains("Tutorial.ClickHerebtn_trf.gameObject: active", output);
        Assert.Contains("BoughtATelecastFromFloor0", output);
        // The tutorial's Yes answers the dialog and closes it, as the dialog's Yes does.
        Assert.Matches("DataHandler.Coins: 1000\n(.|\n)*DataHandler.archives.Count: 5\n(.|\n)*DialoguePopup.gameObject: inactive", output);
        Assert.Contains("Tutorial.HoldHerebtn_trf.gameObject: active", output);
        Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("> show Tutorial.SpeechBubble_txt")));
    }

    /// <summary>The rest of stage 0: the held show is dropped by the tutorial at 09:00, the fast-forward step and the
    /// quest board follow, and the stage ends on its quest; putting a show's first episode on the schedule does it.</summary>
    [Fact]
    public void StageZeroDropsTheHeldShowAndEndsOnItsQuest()
    {
        string dir = Player();
        string output = Play.Run(dir, Repeat("click Tutorial.Next_Click", 12) + "click Tutorial.ClickHere_Click\nclick Tutorial.ClickHere_Click\n" +
            "click Tutorial.Next_Click\nclick Tutorial.Next_Click\nclick Tutorial.ClickHere_Click\n" +
            "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[14]\nshow Tutorial.TutorialSubState\n" +
            "show DataHandler.today_schedule.Count\nshow DataHandler.today_schedule[5].StartHour\nshow Archive.ArchiveParent.children[0].tag\n" +
            Repeat("click Tutorial.Next_Click", 3) + "click Tutorial.ClickHere_Click\npress DialoguePopup.NO_btn\n" + Repeat("click Tutorial.Next_Click", 3) +
            "show Tutorial.QuestBoard\nshow Tutorial.SpeechBubble_txt\nclick Tutorial.Next_Click\n" +
            "show Tutorial.TutorialState\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestText\nshow Tutorial.TutorialQuestDone_go\n" +
            // The show's first episode: taken off the schedule and put on it again.
            "drag DataHandler.today_GameObjects[5] bottom\ndrag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[14]\n" +
            "show DataHandler.today_schedule[6].StartHour\nshow Tutorial.TutorialQuestDone_go\nquit\n");
        Assert.Contains("Tutorial.TutorialSubState: 21\n", output);
        Assert.Contains("DataHandler.today_schedule.Count: 7\n", output);
        Assert.Contains("DataHandler.today_schedule[5].StartHour: 9\n", output);
        Assert.Contains("Archive.ArchiveParent.children[0].tag: \"Dragable\"", output);
        Assert.Contains("Tutorial.QuestBoard: active", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Finish the quest to get your reward.\"", output);
        Assert.Contains("Tutorial:EndedStageZeroInTutorial", output);
        // The fast-forward step spends one of a new player's two lamps.
        Assert.Contains("Live:UsedFastForward", output);
        Assert.Contains("Tutorial.TutorialState: 1\n", output);
        Assert.Contains("Tutorial.gameObject: inactive", output);
        Assert.Contains("Tutorial.TutorialQuestText: \"Put a show on the schedule\"", output);
        Assert.Matches("TutorialQuestDone_go: inactive(.|\n)*DataHandler.today_schedule\\[6\\].StartHour: 14\n(.|\n)*TutorialQuestDone_go: active", output);
        Assert.DoesNotContain("Exception", output.Substring(output.IndexOf("> drag")));
        var prefs = Prefs(dir);
        Assert.Equal("[true,false,false,false,false]", (string)prefs["TutorialQuestIsDones"]["value"]);
        Assert.Equal(1000, (int)prefs["StageZeroCoins"]["value"]);
    }

    /// <summary>Claiming a done quest pays its reward (coins for stage 0's, gems after) and starts the next stage, once.</summary>
    [Fact]
    public void ClaimingADoneQuestPaysOnceAndStartsTheNextStage()
    {
        string dir = InTutorial(1, "true,false,false,false,false", "StageZero");
        string output = Play.Run(dir,
            "show DataHandler.Coins\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestDone_go\nclick Tutorial.ClaimTutorialReward\n" +
            "show DataHandler.Coins\nshow Tutorial.SpeechBubble_txt\nclick Tutorial.ClaimTutorialReward\nshow DataHandler.Coins\n");
        // The coins are those saved when the quest was done; the reward is QuestRewardsAmount[0].
        Assert.Contains("DataHandler.Coins: 500\n", output);
        Assert.Contains("Tutorial.gameObject: inactive", output);
        Assert.Contains("Tutorial.TutorialQuestDone_go: active", output);
        Assert.Equal(2, Regex.Matches(output, "DataHandler.Coins: 1500\n").Count);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Well done! You finished your first quest.\"", output);
    }

    /// <summary>Claiming before the quest is done does nothing; after the last stage there is nothing to claim.</summary>
    [Fact]
    public void AClaimBeforeTheQuestIsDoneOrAfterTheLastStageDoesNothing()
    {
        string early = Play.Run(InTutorial(2, "true,false,false,false,false", more: ",\"Gems\":{\"type\":\"int\",\"value\":40}"),
            "show DataHandler.Gems\nclick Tutorial.ClaimTutorialReward\nshow DataHandler.Gems\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestDone_go\n");
        Assert.Equal(2, Regex.Matches(early, "DataHandler.Gems: 40\n").Count);
        Assert.Contains("Tutorial.gameObject: inactive", early);
        Assert.Contains("Tutorial.TutorialQuestDone_go: inactive", early);

        string late = Play.Run(InTutorial(6, "true,true,true,true,true", more: ",\"Gems\":{\"type\":\"int\",\"value\":70}"),
            "show DataHandler.Gems\nclick Tutorial.ClaimTutorialReward\nshow DataHandler.Gems\n");
        Assert.Equal(2, Regex.Matches(late, "DataHandler.Gems: 70\n").Count);
        Assert.DoesNotContain("IndexOutOfRange", late.Substring(late.IndexOf("> click Tutorial.ClaimTutorialReward")));
    }

    /// <summary>Stage 3: an empty name does nothing; a name is set on the channel and the leaderboard, and
    /// the greeting carries it; the stage then ends and waits for level 3, whose quest is done when it is reached.</summary>
    [Fact]
    public void StageThreeNamesTheChannel()
    {
        string dir = InTutorial(3, "true,true,true,false,false", "StageTwo", more: ",\"Level\":{\"type\":\"int\",\"value\":2},\"Xp\":{\"type\":\"int\",\"value\":1600}");
        string output = Play.Run(dir,
            "click Tutorial.ClaimTutorialReward\n" + Repeat("click Tutorial.Next_Click", 5) + "show Tutorial.InputField_trf.gameObject\n" +
            "click Tutorial.InputFieldNext_Click\nshow Tutorial.TutorialSubState\n" +
            "type Tutorial.InputField_trf Alice TV\nclick Tutorial.InputFieldNext_Click\nwait 5\n" +
            "show Tutorial.SpeechBubble_txt\nshow DataHandler.DataHandlerScript.ChannelName_txt\nshow Studio.StudioScript.ChannelNameInStudio\n" +
            "click Tutorial.Next_Click\nshow Tutorial.TutorialState\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestText\n" +
            "show Tutorial.TutorialQuestDone_go\nclick CheatCodes.XPMaker_onClicked\nshow Tutorial.TutorialQuestDone_go\nclick Tutorial.ClaimTutorialReward\nshow Tutorial.SpeechBubble_txt\n");
        Assert.Contains("Tutorial.InputField_trf.gameObject: active", output);
        Assert.Contains("Tutorial.TutorialSubState: 5\n", output);
        Assert.Contains("Display Name set with :Alice TV", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Welcome to Alice TV! Your viewers are waiting.\"", output);
        Assert.Contains("ChannelName_txt: \"Alice TV\"", output);
        Assert.Contains("ChannelNameInStudio: \"Alice TV\"", output);
        Assert.Contains("Tutorial.TutorialState: 4\n", output);
        Assert.Contains("Tutorial.gameObject: inactive", output);
        Assert.Contains("Tutorial.TutorialQuestText: \"Reach level 3\"", output);
        Assert.Contains("\"DisplayName\": \"Alice TV\"", File.ReadAllText(Path.Combine(dir, "playfab-server.json")));
        Assert.Matches("TutorialQuestDone_go: inactive\n(.|\n)*TutorialQuestDone_go: active\n", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Level 3! Your channel is growing fast.\"", output);
    }

    /// <summary>A player already at level 3 (the stage-three quest) goes on from naming the channel straight into stage 4.</summary>
    [Fact]
    public void AtLevelThreeNamingTheChannelGoesStraightOnToStageFour()
    {
        string output = Play.Run(InTutorial(3, "true,true,true,false,false", "StageTwo", more: ",\"Level\":{\"type\":\"int\",\"value\":3}"),
            "click Tutorial.ClaimTutorialReward\n" + Repeat("click Tutorial.Next_Click", 5) +
            "type Tutorial.InputField_trf Alice TV\nclick Tutorial.InputFieldNext_Click\nwait 5\nclick Tutorial.Next_Click\n" +
            "show Tutorial.TutorialState\nshow Tutorial.gameObject\nshow Tutorial.SpeechBubble_txt\n");
        Assert.Contains("Tutorial.TutorialState: 4\n", output);
        Assert.Contains("Tutorial.gameObject: active", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Level 3! Your channel is growing fast.\"", output);
    }

    /// <summary>A name the server refuses (another channel has it) turns the field red, and the step stays.</summary>
    [Fact]
    public void ANameTheServerRefusesMarksTheField()
    {
        string dir = InTutorial(3, "true,true,true,false,false", "StageTwo");
        File.WriteAllText(Path.Combine(dir, "playfab-server.json"), "{\"Players\":[{\"PlayFabId\":\"OTHER\",\"DisplayName\":\"Alice TV\"}]}");
        string output = Play.Run(dir,
            "click Tutorial.ClaimTutorialReward\n" + Repeat("click Tutorial.Next_Click", 5) +
            "type Tutorial.InputField_trf Alice TV\nclick Tutorial.InputFieldNext_Click\nwait 5\nshow Tutorial.InputField_trf.gameObject\nshow Tutorial.TutorialSubState\n");
        Assert.Contains("Name not available", output);
        Assert.Contains("Tutorial.InputField_trf.gameObject: active text=\"Alice TV\" input=\"Alice TV\" color=RGBA(1.000, 0.000, 0.000, 1.000)", output);
        Assert.Contains("Tutorial.TutorialSubState: 5\n", output);
    }

    /// <summary>Stage 5: claiming the stage-four quest plays the farewell; Next ends the tutorial: the rate-us popup,
    /// the special quests and the "buy new studio" button; the end is saved.</summary>
    [Fact]
    public void StageFiveEndsTheTutorial()
    {
        string dir = InTutorial(5, "true,true,true,true,true", "StageFour");
        string output = Play.Run(dir,
            "click Tutorial.ClaimTutorialReward\nshow DataHandler.Gems\nshow Tutorial.SpeechBubble_txt\nclick Tutorial.Next_Click\n" +
            "show Tutorial.IsTutorialCompleted\nshow DialoguePopup.DiscriptionText_txt\nshow QuestsController.HasSpecialQuest\nshow Studio.BuyNewStudioGameObject\nquit\n");
        Assert.Contains("DataHandler.Gems: 60\n", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"That's all! Your channel is in your hands now. Good luck!\"", output);
        Assert.Contains("Tutorial.IsTutorialCompleted: true", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Do you enjoy the game? Please rate us!\"", output);
        Assert.Contains("QuestsController.HasSpecialQuest: true", output);
        Assert.Contains("Studio.BuyNewStudioGameObject: active", output);
        var prefs = Prefs(dir);
        Assert.Equal(6, (int)prefs["TutorialState"]["value"]);
        Assert.Equal("true", prefs["IsTutorialCompleted"]["value"].ToString());
    }

    /// <summary>Stage 1: the walkthrough opens the first studio and picks cooking, length and episodes through the
    /// buttons it fires; the player makes the show; the gems to finish it are given and paid; it is archived.</summary>
    [Fact]
    public void StageOneMakesTheFirstShowAndArchivesIt()
    {
        string output = Play.Run(InTutorial(1, "true,false,false,false,false", "StageZero", 3000, 40),
            "click Tutorial.ClaimTutorialReward\n" + Repeat("click Tutorial.Next_Click", 21) +
            "show Studio.gameObject\nshow Studio.TelecastCatagory.CatName\nshow Studio.TelecastEpisodes\nshow Studio.TelecastEpisodeLenght\n" +
            "click AnimationEditor.OnRandomAnimationClicked\nclick Studio.SaveAndCreatNewTelecast\nshow Studio.StudioTelecstsList.Count\nshow Tutorial.TutorialSubState\n" +
            "click Tutorial.Next_Click\nshow DataHandler.Gems\nclick Tutorial.ClickHere_Click\nclick Tutorial.ClickHere_Click\nshow DataHandler.Gems\n" +
            "show DataHandler.archives.Count\n" + Repeat("click Tutorial.Next_Click", 4) +
            "show DataHandler.archives.Count\nshow Tutorial.TutorialState\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestText\n");
        Assert.Contains("Studio.gameObject: active", output);
        Assert.Contains("Studio.TelecastCatagory.CatName: Cooking", output);
        Assert.Contains("Studio.TelecastEpisodes: 3\n", output);
        Assert.Contains("Studio.TelecastEpisodeLenght: 1\n", output);
        Assert.Contains("Studio.StudioTelecstsList.Count: 1\n", output);
        // The made show moves the walkthrough on by itself.
        Assert.Contains("Tutorial.TutorialSubState: 22\n", output);
        Assert.Matches("DataHandler.Gems: 42\n(.|\n)*Sink 2 Gem(.|\n)*DataHandler.Gems: 40\n", output);
        Assert.Matches("archives.Count: 4\n(.|\n)*archives.Count: 5\n", output);
        Assert.Contains("Tutorial.TutorialState: 2\n", output);
        Assert.Contains("Tutorial.gameObject: inactive", output);
        Assert.Contains("Tutorial.TutorialQuestText: \"Make a show in the studio and move it to the archive\"", output);
    }

    /// <summary>Stage 2: on the Controls page the walkthrough opens the equipment screen, gives 3000 coins and buys
    /// the next item through the buttons it fires.</summary>
    [Fact]
    public void StageTwoBuysAnEquipmentItem()
    {
        string output = Play.Run(InTutorial(2, "true,true,false,false,false", "StageOne"),
            "click Tutorial.ClaimTutorialReward\nshow Tutorial.SpeechBubble_txt\n" + Repeat("click Tutorial.Next_Click", 4) +
            "click Tutorial.ClickHere_Click\nshow BuyEquipmentBtn.gameObject\nclick Tutorial.ClickHere_Click\nclick Tutorial.Next_Click\nshow DataHandler.Coins\n" +
            "click Tutorial.Next_Click\nclick Tutorial.ClickHere_Click\nclick Tutorial.ClickHere_Click\nshow DataHandler.Coins\nshow DataHandler.EquipmentItems[1].IsBought\n" +
            "show BuyEquipmentBtn.gameObject\n" + Repeat("click Tutorial.Next_Click", 3) + "show Tutorial.TutorialState\nshow Tutorial.TutorialQuestText\n");
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Great job! Your first show of your own is done.\"", output);
        Assert.Contains("BuyEquipmentBtn.gameObject: active", output);
        Assert.Contains("DataHandler.Coins: 3500\n", output);
        Assert.Contains("Sink 300 Coin (Equipment: BoughtStudio Lights)", output);
        Assert.Contains("DataHandler.Coins: 3200\n", output);
        Assert.Contains("DataHandler.EquipmentItems[1].IsBought: true", output);
        Assert.Contains("BuyEquipmentBtn.gameObject: inactive", output);
        Assert.Contains("Tutorial.TutorialState: 3\n", output);
        Assert.Contains("Tutorial.TutorialQuestText: \"Buy a piece of equipment\"", output);
    }

    /// <summary>Stage 4: a player who reached level 3 has the stage-three quest done on starting again, keeping
    /// the coins and gems he had; the claim starts the reputation page and shop tour, up to the free box.</summary>
    [Fact]
    public void StageFourToursTheReputationPageAndTheShop()
    {
        string dir = InTutorial(4, "true,true,true,false,false",
            more: ",\"Level\":{\"type\":\"int\",\"value\":3},\"Coins\":{\"type\":\"int\",\"value\":800},\"Gems\":{\"type\":\"int\",\"value\":70}");
        string output = Play.Run(dir,
            "show DataHandler.Coins\nshow DataHandler.Gems\nshow Tutorial.TutorialQuestDone_go\nclick Tutorial.ClaimTutorialReward\nshow DataHandler.Gems\n" +
            "show Tutorial.SpeechBubble_txt\n" + Repeat("click Tutorial.Next_Click", 9) + "show ShopDeactivationController.LivePage\nclick Tutorial.ClickHere_Click\n" +
            "show ShopDeactivationController.LivePage\n" + Repeat("click Tutorial.Next_Click", 4) + "show Tutorial.SpeechBubble_txt\nclick Tutorial.Next_Click\n" +
            "show ChancyPack.OpenPackPage\n" + Repeat("click ChancyPack.GiveRewardsOneByOne", 4) + "show Tutorial.TutorialSubState\n");
        Assert.Contains("DataHandler.Coins: 800\n", output);
        Assert.Contains("DataHandler.Gems: 70\n", output);
        Assert.Contains("Tutorial.TutorialQuestDone_go: active", output);
        Assert.Contains("DataHandler.Gems: 90\n", output);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Level 3! Your channel is growing fast.\"", output);
        Assert.Matches("LivePage: active(.|\n)*LivePage: inactive", output);
        // The free box opens, and once it is emptied the tour goes on.
        Assert.Contains("ChancyPack.OpenPackPage: active", output);
        Assert.Contains("Tutorial.TutorialSubState: 16", output);
        Assert.Equal(800, (int)Prefs(dir)["StageThreeCoins"]["value"]);
    }

    /// <summary>Started again while waiting for level 3 (the walkthrough hidden at load), the quest done and claimed:
    /// the reward stays.</summary>
    [Fact]
    public void AQuestDoneAfterAStartKeepsItsClaimedReward()
    {
        string output = Play.Run(InTutorial(4, "true,true,true,false,false", more: ",\"Level\":{\"type\":\"int\",\"value\":2},\"Xp\":{\"type\":\"int\",\"value\":1600}"),
            "show Tutorial.gameObject\nclick CheatCodes.XPMaker_onClicked\nshow DataHandler.Gems\nclick Tutorial.ClaimTutorialReward\nwait 2\nshow DataHandler.Gems\n");
        Assert.Contains("Tutorial.gameObject: inactive", output);
        var gems = Regex.Matches(output, "DataHandler.Gems: (\\d+)");
        Assert.Equal(int.Parse(gems[0].Groups[1].Value) + 20, int.Parse(gems[1].Groups[1].Value));
    }

    /// <summary>Quitting in the middle of a stage saves the stage and its quests; the next start is at that stage
    /// again, with the coins and gems saved when its quest was done, and its claim replays the stage from its start.</summary>
    [Fact]
    public void QuittingMidStageResumesThatStage()
    {
        string dir = InTutorial(2, "true,true,false,false,false", "StageOne");
        string first = Play.Run(dir, "click Tutorial.ClaimTutorialReward\n" + Repeat("click Tutorial.Next_Click", 7) + "show DataHandler.Coins\nshow DataHandler.Gems\nquit\n");
        Assert.Contains("DataHandler.Coins: 3500\n", first);
        Assert.Contains("DataHandler.Gems: 60\n", first);
        var prefs = Prefs(dir);
        Assert.Equal(2, (int)prefs["TutorialState"]["value"]);
        Assert.Equal("[true,true,false,false,false]", prefs["TutorialQuestIsDones"]["value"].ToString());
        Assert.Equal("false", prefs["IsTutorialCompleted"]["value"].ToString());

        string second = Play.Run(dir,
            "show Tutorial.TutorialState\nshow DataHandler.Coins\nshow DataHandler.Gems\nshow Tutorial.gameObject\nshow Tutorial.TutorialQuestDone_go\n" +
            "click Tutorial.ClaimTutorialReward\nshow Tutorial.TutorialSubState\nshow Tutorial.SpeechBubble_txt\nshow DataHandler.Gems\n");
        Assert.Contains("Tutorial.TutorialState: 2\n", second);
        Assert.Contains("DataHandler.Coins: 500\n", second);
        Assert.Contains("DataHandler.Gems: 40\n", second);
        Assert.Contains("Tutorial.gameObject: inactive", second);
        Assert.Contains("Tutorial.TutorialQuestDone_go: active", second);
        Assert.Contains("Tutorial.TutorialSubState: 0\n", second);
        Assert.Contains("Tutorial.SpeechBubble_txt: \"Great job! Your first show of your own is done.\"", second);
        Assert.Contains("DataHandler.Gems: 60\n", second);
    }

    /// <summary>After the tutorial, the first visit of a page shows its hint once, never again, also after a restart;
    /// the new-studio hint comes on the fifteenth visit of the studio page, with its own text.</summary>
    [Fact]
    public void AfterTheTutorialEachPageShowsItsHintOnce()
    {
        string dir = InTutorial(6, "true,true,true,true,true", more: ",\"FirstNewStudioCounter\":{\"type\":\"int\",\"value\":14}");
        string first = Play.Run(dir,
            "show FirstTimeTutorialOtherPages.TutorialCharacter\nclick FirstTimeTutorialOtherPages.FirstInvestment\nshow FirstTimeTutorialOtherPages.TutorialCharacterText\n" +
            "show FirstTimeTutorialOtherPages.TutorialCharacter\nshow FirstTimeTutorialOtherPages.NextClick\nclick FirstTimeTutorialOtherPages.DisableCharacter\n" +
            "click FirstTimeTutorialOtherPages.FirstInvestment\nshow FirstTimeTutorialOtherPages.TutorialCharacter\n" +
            "click FirstTimeTutorialOtherPages.FirstNewStudio\nshow FirstTimeTutorialOtherPages.TutorialCharacterText\nquit\n");
        Assert.Contains("FirstTimeTutorialOtherPages.TutorialCharacter: inactive", first);
        Assert.Contains("TutorialCharacterText: \"Investments pay you coins every day. Sign one when you can afford it.\"", first);
        Assert.Matches("TutorialCharacter: active\n(.|\n)*NextClick: active(.|\n)*TutorialCharacter: inactive", first);
        Assert.Contains("TutorialCharacterText: \"More studios make more shows at once. Buy a new studio when you can afford it.\"", first);

        string second = Play.Run(dir, "click FirstTimeTutorialOtherPages.FirstInvestment\nshow FirstTimeTutorialOtherPages.TutorialCharacter\nshow FirstTimeTutorialOtherPages.TutorialCharacterText\n");
        Assert.Contains("FirstTimeTutorialOtherPages.TutorialCharacter: inactive", second);
        Assert.Contains("TutorialCharacterText: \"\"", second);
        Assert.Equal(1, (int)Prefs(dir)["FirstInvestment"]["value"]);
    }

    /// <summary>During the tutorial a page's hint waits (nothing shown, nothing kept); the full-archive hint does not wait.</summary>
    [Fact]
    public void DuringTheTutorialOnlyTheFullArchiveHintShows()
    {
        string dir = InTutorial(2, "true,false,false,false,false");
        string output = Play.Run(dir,
            "click FirstTimeTutorialOtherPages.FirstRanking\nshow FirstTimeTutorialOtherPages.TutorialCharacter\n" +
            "click FirstTimeTutorialOtherPages.FirstArchiveFull\nshow FirstTimeTutorialOtherPages.TutorialCharacter\nshow FirstTimeTutorialOtherPages.TutorialCharacterText\nquit\n");
        Assert.Matches("TutorialCharacter: inactive\n(.|\n)*TutorialCharacter: active\n", output);
        Assert.Contains("TutorialCharacterText: \"Your archive is full! Air some shows or buy a new archive slot.\"", output);
        var prefs = Prefs(dir);
        Assert.Null(prefs["FirstRanking"]);
        Assert.Equal(1, (int)prefs["FirstArchiveFull"]["value"]);
    }

    /// <summary>The legacy tutorial, held by no scene, put on an object of its own by the start's `add`: a first run wipes
    /// the saved data and walks its pages with SetState; ONSkip skips it; ToturialEnd names the channel and ends it; then it stays off.</summary>
    [Fact]
    public void TheLegacyTutorialWalksItsPagesAndEndsWithTheChannelName()
    {
        string dir = InTutorial(6, "true,true,true,true,true");
        string output = Play.Run(dir,
            "add NewTutorialPattern\nshow NewTutorialPattern.TextBox\nshow TimeManager.TimeManagerScript.isTutorial\n" + Repeat("click NewTutorialPattern.SetState", 2) +
            "show NewTutorialPattern.TextBox\nshow NewTutorialPattern.Here[0]\nclick NewTutorialPattern.ONSkip\nshow TimeManager.TimeManagerScript.isTutorial\n" +
            "type NewTutorialPattern.ChannelNameInputField Retro TV\nclick NewTutorialPattern.ToturialEnd\nshow DataHandler.ChannelName\nshow NewTutorialPattern.gameObject\n" +
            "add NewTutorialPattern\nshow NewTutorialPattern[1].gameObject\nshow TimeManager.TimeManagerScript.isTutorial\nquit\n");
        Assert.Contains("TextBox: \"Hello! Welcome to your new TV channel. I'm here to help you get started.\"", output);
        Assert.Contains("TextBox: \"This is the Live page. Here you see what is on air right now.\"", output);
        Assert.Contains("NewTutorialPattern.Here[0]: active", output);
        Assert.Matches("isTutorial: true(.|\n)*isTutorial: false", output);
        Assert.Contains("DataHandler.ChannelName: \"Retro TV\"", output);
        Assert.Contains("NewTutorialPattern.gameObject: inactive", output);
        // Once finished, a new one turns itself off, leaves the clock running and keeps the saved data; the first wiped the player's.
        Assert.Contains("NewTutorialPattern[1].gameObject: inactive", output);
        Assert.EndsWith("false", Regex.Matches(output, "isTutorial: \\w+").Cast<Match>().Last().Value);
        var prefs = Prefs(dir);
        Assert.Null(prefs["username"]);
        Assert.Equal(1, (int)prefs["TutorialFinished"]["value"]);
    }
}
