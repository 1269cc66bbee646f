/*
 * Tests the animation editor, the makeup room, shared clips and the preset export by driving the
 * whole game. Each test calls Play.Run with a script of click, press, drag, wait and show
 * commands, then checks the printed output, the files in the data folder and the server file.
 * Every test starts from its own fresh folder made by Player. The preset export also writes to a
 * fixed folder under the working directory. Shown collects the values printed for one path in
 * script order, so assertions index them by the position of the matching show line.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The animation editor (compose, preview, share in-game or as a GIF), the makeup room,
/// shared clips from other players and the makers' preset export, played from the start.</summary>
public class AnimationTests
{
    /// <summary>A data folder of a player past the tutorial (the loading scene wipes one still in it).</summary>
    static string Player()
    {
        string dir = Play.NewDataDir();
        // Each pref is stored as an object holding a type and a value. A string value is itself
        // JSON-encoded, so the username carries escaped quotes inside the string. The tutorial
        // state is stored as a plain int.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"},\"TutorialState\":{\"type\":\"int\",\"value\":5}}");
        return dir;
    }

    /// <summary>
    /// Parses the server store that the run left in the folder. It is called only after Play.Run
    /// returns, so it sees what the run sent. File.ReadAllText throws if the run never wrote the
    /// file.
    /// </summary>
    static JObject Server(string dir) { return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playfab-server.json"))); }

    /// <summary>The values printed by each `show name` in order.</summary>
    static string[] Shown(string output, string name)
    {
        // With Multiline, ^ and $ match at each output line, so only whole lines of the form
        // "name: value" count. The name is escaped so its dots and brackets match literally. $
        // stops before \n but not before \r, so TrimEnd strips a trailing CR from CRLF output. If
        // nothing was printed the array is empty, and an index of [0] then throws.
        return Regex.Matches(output, "^" + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value.TrimEnd('\r')).ToArray();
    }

    /// <summary>
    /// Index 0 of frameAEs is the title entry, so index 1 is the first real frame.
    /// </summary>
    const string Frame1 = "AnimationEditor.CurrentAnimationAE.frameAEs[1]";

    [Fact]
    public void ComposeAClipThatTheTelecastKeepsWithItsCategory()
    {
        // The editor is opened twice. The first opening checks a fresh clip and then a random one.
        // The second builds the clip that is saved: it adds and deletes a frame, sets slot 1's
        // star on page 2 and the action on page 0, then saves the telecast.
        string output = Play.Run(Player(),
            "click EachStudioStat.ChoseStudio 1\nclick Studio.SetCatagory Cooking\n" +
            "click AnimationEditor.OnPopupEnabled\nshow AnimationEditor.CurrentAnimationAE.frameAEs.Count\nshow AnimationEditor.FrameBtnDelete_go\n" +
            "click AnimationEditor.OnRandomAnimationClicked\nshow AnimationEditor.CurrentAnimationAE.effectIndex\nshow AnimationEditor.CurrentAnimationAE.frameAEs.Count\n" +
            "click AnimationEditor.OnPopupEnabled\nclick AnimationEditor.AddFrameBtn\nshow AnimationEditor.FrameBtnDelete_go\nclick AnimationEditor.DeleteFrameBtn\n" +
            "click AnimationEditor.TogglePage 2\nclick AnimationEditor.ChangeStar 1\npress AnimationEditor.StarsParent_trf[1].children[2]\n" +
            "click AnimationEditor.TogglePage 0\npress AnimationEditor.ActionsParent_trf.children[2]\n" +
            "click Studio.SaveAndCreatNewTelecast\nshow Studio.StudioTelecstsList[0].uniqueAnimation\n");
        // A fresh clip is a title and one frame; its last frame cannot be deleted (the button is hidden).
        Assert.Equal("2", Shown(output, "AnimationEditor.CurrentAnimationAE.frameAEs.Count")[0]);
        // The first read is taken with only one frame, so the delete button is hidden. The second
        // is taken after AddFrameBtn, so it is shown.
        Assert.Equal(new[] { "inactive", "active" }, Shown(output, "AnimationEditor.FrameBtnDelete_go"));
        // The random clip keeps the chosen category (Cooking is 1) and has 2 to 5 frames after its title.
        Assert.Equal("1", Shown(output, "AnimationEditor.CurrentAnimationAE.effectIndex")[0]);
        // Index [1] is the count printed after the random clip. A range of 3 to 6 means the title
        // plus 2 to 5 frames.
        Assert.InRange(int.Parse(Shown(output, "AnimationEditor.CurrentAnimationAE.frameAEs.Count")[1]), 3, 6);
        // uniqueAnimation prints as JSON, so it is parsed. The telecast saved by this run is entry
        // 0 of the studio list.
        var clip = JObject.Parse(Shown(output, "Studio.StudioTelecstsList[0].uniqueAnimation")[0]);
        Assert.Equal(1, (int)clip["effectIndex"]);
        Assert.Equal(3, clip["frameAEs"].Count());
        // ActionIndex 2 comes from pressing child 2 of the action picker on page 0.
        Assert.Equal(2, (int)clip["frameAEs"][1]["ActionAE"]["ActionIndex"]);
        // Pressing child 2 of slot 1's star picker is stored as StarIndex 1 with StarActivation
        // true. The picker test checks the same mapping.
        Assert.Equal(1, (int)clip["frameAEs"][1]["ActionAE"]["StarAEs"][1]["StarIndex"]);
        Assert.True((bool)clip["frameAEs"][1]["ActionAE"]["StarAEs"][1]["StarActivation"]);
        // The saved clip's frame 2 must carry a negative ActionIndex from -6 to -4.
        Assert.InRange((int)clip["frameAEs"][2]["ActionAE"]["ActionIndex"], -6, -4);
    }

    [Fact]
    public void ARandomClipDrawsFromEveryOwnedAction()
    {
        // The script draws twelve random clips and prints each one in full. That gives enough
        // frames that every owned action should appear at least once.
        string clicks = string.Concat(Enumerable.Repeat("click AnimationEditor.OnRandomAnimationClicked\nshow AnimationEditor.CurrentAnimationAE\n", 12));
        string output = Play.Run(Player(), "click EachStudioStat.ChoseStudio 1\nclick AnimationEditor.OnPopupEnabled\n" + clicks);
        // The three free actions (0, 1, 2) are owned; about 40 drawn frames hold each of them.
        var actions = Shown(output, "AnimationEditor.CurrentAnimationAE").SelectMany(clip => JObject.Parse(clip)["frameAEs"].Skip(1))
            .Select(frame => (int)frame["ActionAE"]["ActionIndex"]).Distinct().OrderBy(a => a);
        // Asserting the exact set also fails if any action outside the three owned ones is ever
        // drawn.
        Assert.Equal(new[] { 0, 1, 2 }, actions);
    }

    /// <summary>The player leaves live TV for the studio: a Cooking show of 5 episodes of 2 hours, its clip composed, finished with
    /// gems, archived and dragged onto today's 09:00 (free at 08:30); back on live TV after 09:00.</summary>
    [Fact]
    public void TheTelecastAirsWithTheClipComposedForIt()
    {
        // Live TV is stopped and hidden first, so the later SetActive on restarts it on whatever
        // the schedule holds. The four nextPagePressed clicks step through category, episodes,
        // length and one more page to reach the editor. The wait carries the clock past the slot's
        // start before live TV is shown again.
        string output = Play.Run(Player(), "click PlayAnimation.StopLiveTVAnimation\nclick PlayAnimation.gameObject.SetActive off\n" +
            "click EachStudioStat.ChoseStudio 1\nclick Studio.FirstInitialize\nclick CreateTelePagesBtns.StartingNewVideo\nclick Studio.SetCatagory Cooking\n" +
            "click CreateTelePagesBtns.nextPagePressed\nclick Studio.SetNumberOfEpisodes 5\nclick CreateTelePagesBtns.nextPagePressed\n" +
            "click Studio.SetLengthOfEachEpisodes 2\nclick CreateTelePagesBtns.nextPagePressed\nclick CreateTelePagesBtns.nextPagePressed\n" +
            "click AnimationEditor.OnPopupEnabled\nclick AnimationEditor.TogglePage 0\npress AnimationEditor.ActionsParent_trf.children[2]\nclick AnimationEditor.AddFrameBtn\n" +
            "click Studio.SaveAndCreatNewTelecast\nshow Studio.StudioTelecstsList[0].VideoName\nshow Studio.StudioTelecstsList[0].uniqueAnimation\n" +
            "press BusySudio[0].WatchAdButton\npress DialoguePopup.Yes_btn\nclick ReadyToArchiveStudio.SaveFinalTelecast\n" +
            "drag Archive.ArchiveParent.children[0] PlayTelecast.TodaySlots[9]\nwait 45\nclick PlayAnimation.gameObject.SetActive on\n" +
            "show PlayAnimation.Title_txt\nshow PlayAnimation.CurrentAnimationAE\nshow PlayAnimation.FrameNo\nshow PlayAnimation.FrameNo\n");
        // The clip is kept as its raw JSON text so it can be compared character for character with
        // what live TV plays.
        string composed = Shown(output, "Studio.StudioTelecstsList[0].uniqueAnimation")[0];
        Assert.Equal(2, (int)JObject.Parse(composed)["frameAEs"][1]["ActionAE"]["ActionIndex"]);
        // At 09:00 live TV plays the new show: its title and the very clip composed for it, a frame a second.
        Assert.Equal(Shown(output, "Studio.StudioTelecstsList[0].VideoName")[0], Shown(output, "PlayAnimation.Title_txt")[0]);
        // The comparison is an exact string match, so any difference in how the clip is serialized
        // would also fail it.
        Assert.Equal(composed, Shown(output, "PlayAnimation.CurrentAnimationAE")[0]);
        var frames = Shown(output, "PlayAnimation.FrameNo");
        // The two consecutive FrameNo reads must differ, so playback advanced between them.
        Assert.NotEqual(frames[0], frames[1]);
    }

    [Fact]
    public void PreviewTheWholeClipStepsThroughTheFramesAndStops()
    {
        // The clip is the title plus three frames, because two AddFrameBtn clicks follow the fresh
        // title and frame. The first PlayWholeAnimation click starts playback and the second stops
        // it. Four FrameNo reads are taken while playing and two after stopping.
        string output = Play.Run(Player(),
            "click AnimationEditor.OnPopupEnabled\nclick AnimationEditor.AddFrameBtn\nclick AnimationEditor.AddFrameBtn\n" +
            "click AnimationEditor.PlayWholeAnimation\nshow AnimationEditor.PlayBtn_img\n" +
            "show AnimationEditor.FrameNo\nshow AnimationEditor.FrameNo\nshow AnimationEditor.FrameNo\nshow AnimationEditor.FrameNo\n" +
            "click AnimationEditor.PlayWholeAnimation\nshow AnimationEditor.PlayBtn_img\nshow AnimationEditor.FrameNo\nshow AnimationEditor.FrameNo\n");
        // The play button shows the active sprite while playing and the deactive sprite after the
        // second click.
        Assert.Equal(new[] { "image AnimationEditor.PlayBtnActive_spt fill=1", "image AnimationEditor.PlayBtnDeactive_spt fill=1" }, Shown(output, "AnimationEditor.PlayBtn_img"));
        // Indexes 0 to 3 are the reads taken while playing. Indexes 4 and 5 are the reads taken
        // after stopping.
        var frames = Shown(output, "AnimationEditor.FrameNo").Select(int.Parse).ToArray();
        // Playing: one frame a clip, 1, 2, 3 and round again past the title; stopped: it stays.
        for (int i = 1; i < 4; i++) Assert.Equal(frames[i - 1] % 3 + 1, frames[i]);
        Assert.Equal(frames[4], frames[5]);
    }

    [Fact]
    public void ShareAClipInGamePutsItOnTheServerAndStartsTheCooldown()
    {
        string dir = Player();
        // The share is confirmed through the dialog once. A second share is attempted straight
        // away, while the cooldown timer is still running.
        string output = Play.Run(dir,
            "click AnimationEditor.OnPopupEnabled\nclick AnimationEditor.OnShareInGameClicked\nshow DialoguePopup.gameObject\nclick DialoguePopup.OnYes\n" +
            "show ShareVoteAnimation.SharedAnimeTimer_IsActive\nshow AnimationEditor.CurrentAnimationAE.frameAEs.Count\n" +
            "click AnimationEditor.OnShareInGameClicked\nclick DialoguePopup.OnYes\n");
        Assert.Contains("DialoguePopup.gameObject: active", output);
        Assert.Contains("ShareVoteAnimation.SharedAnimeTimer_IsActive: true", output);
        // The log line confirms that the AnimationState statistic was set to 1 during the share.
        Assert.Contains("AnimationState updated with this value = 1", output);
        // The local player is read as the first entry of the server's player list.
        var me = Server(dir)["Players"][0];
        var clip = JObject.Parse((string)me["Data"]["SharedAnimation"]["Value"]);
        // The shared copy gets the credit frame; the clip in the editor does not.
        Assert.Equal(3, clip["frameAEs"].Count());
        Assert.Contains("AnimationEditor.CurrentAnimationAE.frameAEs.Count: 2", output);
        // Likes and dislikes start at "0" as strings, because player data values are stored as
        // text.
        Assert.Equal("0", (string)me["Data"]["SharedVideoLikes"]["Value"]);
        Assert.Equal("0", (string)me["Data"]["SharedVideoDisLikes"]["Value"]);
        Assert.Equal("Public", (string)me["Data"]["SharedAnimation"]["Permission"]);
        Assert.Equal(1, (int)me["Statistics"]["AnimationState"]);
        // The second share came during the cooldown: nothing more was sent.
        Assert.Equal("2", (string)me["Data"]["AnimationVersion"]["Value"]);
        // Only one "Shared animation version" line may appear in the whole output.
        Assert.Single(Regex.Matches(output, "Shared animation version").Cast<Match>());
    }

    [Fact]
    public void ShareAClipAsAGifRecordsItHandsItToTheShareSheetAndLeavesTheClipAsItWas()
    {
        string dir = Player();
        // One frame is added before sharing, so the clip is the title plus two frames. The wait
        // covers the recording. The show lines then check that the editor and its clip are
        // restored and that changing frames still works.
        string output = Play.Run(dir,
            "click AnimationEditor.OnPopupEnabled\nclick AnimationEditor.AddFrameBtn\nclick AnimationEditor.OnShareSocialClicked\nclick DialoguePopup.OnYes\n" +
            "show AnimationEditor.RecordingLoading_go\nwait 5\nshow AnimationEditor.RecordingLoading_go\nshow AnimationEditor.Editor_Animator.gameObject\n" +
            "show AnimationEditor.CurrentAnimationAE.frameAEs.Count\nclick AnimationEditor.ChangeFrameBtns 2\nshow AnimationEditor.FrameNo\n");
        // The recorder writes its GIF into the data folder under a fixed name.
        string gif = Path.Combine(dir, "Test.gif");
        Assert.True(File.Exists(gif));
        // Title, two frames and the credit frame: four clips of a second each.
        Assert.Contains("Recorder: recording a GIF for 4 s", output);
        // \w+ stands for the hashtag word. The share text contains a real newline before the
        // handle, and the file path is escaped so its separators match literally.
        Assert.Matches("NativeShare: share text \"Look What I Made In #\\w+\n@SampleStudioGame\", file " + Regex.Escape(gif), output);
        Assert.Contains("GameAnalytics: design event Studio:MakingTelecast:SharedAGif", output);
        // The loading indicator is shown right after confirming and hidden after the wait.
        Assert.Equal(new[] { "active", "inactive" }, Shown(output, "AnimationEditor.RecordingLoading_go"));
        Assert.Contains("AnimationEditor.Editor_Animator.gameObject: active", output);
        // The editor's clip still has three entries, so the credit frame added for recording was
        // not left behind.
        Assert.Contains("AnimationEditor.CurrentAnimationAE.frameAEs.Count: 3", output);
        Assert.Contains("AnimationEditor.FrameNo: 2", output);
        // The search starts at the editor's opening line, so only errors after that point count.
        // IndexOf returns -1 if that line is missing, and Substring then throws.
        Assert.DoesNotContain("IndexOutOfRangeException", output.Substring(output.IndexOf("> click AnimationEditor.OnPopupEnabled")));
    }

    [Fact]
    public void MakeupRoomPreviewsOwnedElementsAndSendsALockedOneToTheShop()
    {
        // Actions in the room: Idle, Talk (common), Wave (rare), then the locked Clap, Dance, Cook, Jump, Sing.
        string output = Play.Run(Player(),
            "click MakeupRoom.OnPopupEnable\nshow MakeupRoom.Body_GO[0]\nshow MakeupRoom.ActionsParent_trf.childCount\n" +
            "press MakeupRoom.StarsParent_trf.children[2]\nshow MakeupRoom.MainBody_img[2]\nshow MakeupRoom.Body_GO[0]\nshow DialoguePopup.gameObject\n" +
            "press MakeupRoom.ActionsParent_trf.children[3]\nshow DialoguePopup.gameObject\nshow DialoguePopup.action\nshow DialoguePopup.DiscriptionText_txt\nshow DialoguePopup.Function_btn\n");
        // Opening previews the first action with all three performers; a star shows alone.
        Assert.Equal(new[] { "active", "inactive" }, Shown(output, "MakeupRoom.Body_GO[0]"));
        Assert.Contains("MakeupRoom.ActionsParent_trf.childCount: 9", output);
        // The main body image at index 2 shows the pressed star's own sprite.
        Assert.Contains("MakeupRoom.MainBody_img[2]: image DataHandler.AnimationStars_spt[2] fill=1", output);
        // The first dialog read comes after pressing an owned star, so no dialog is open. The
        // second comes after pressing the locked action.
        Assert.Equal(new[] { "inactive", "active" }, Shown(output, "DialoguePopup.gameObject"));
        Assert.Contains("DialoguePopup.action: DontHaveAnimationElement", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"You don't have this item yet. You can get it in the shop.\"", output);
        Assert.Contains("DialoguePopup.Function_btn: active", output);
    }

    [Fact]
    public void ASharedClipNamingAnElementThisGameLacksIsRefused()
    {
        string dir = Player();
        // The frame names action 99, which is outside the game's actions. It is the only entry in
        // the clip.
        string frame = "{\"ActionAE\":{\"ActionIndex\":99,\"StarAEs\":[{\"StarID\":0,\"StarActivation\":true,\"StarIndex\":0,\"ToolIndex\":-1},{\"StarID\":1},{\"StarID\":2}]},\"BackGroundIndex\":0,\"BackgroundColorIndex\":0}";
        string clip = "{\"frameAEs\":[" + frame + "],\"effectIndex\":2,\"AnimationAENameIndex\":5}";
        // The other player's data mirrors what an in-game share writes: the clip, likes, dislikes
        // and version, all as public strings, plus the AnimationState statistic.
        var bob = new JObject
        {
            ["PlayFabId"] = "B0B0B0B0B0B0B0B0", ["DisplayName"] = "Bob TV",
            ["Data"] = new JObject
            {
                ["SharedAnimation"] = new JObject { ["Value"] = clip, ["Permission"] = "Public" },
                ["SharedVideoLikes"] = new JObject { ["Value"] = "3", ["Permission"] = "Public" },
                ["SharedVideoDisLikes"] = new JObject { ["Value"] = "1", ["Permission"] = "Public" },
                ["AnimationVersion"] = new JObject { ["Value"] = "2", ["Permission"] = "Public" },
            },
            ["Statistics"] = new JObject { ["AnimationState"] = 1 },
        };
        // The server file is replaced so it holds only this player. The vote button can therefore
        // fetch only that clip.
        File.WriteAllText(Path.Combine(dir, "playfab-server.json"), new JObject { ["Players"] = new JArray(bob) }.ToString());
        // The wait gives the vote screen time to fetch and check the clip before its texts are
        // read.
        string output = Play.Run(dir, "click ShareVoteAnimation.OnVoteOthersBtnClicked\nwait 1\nshow PlaySharedAnimation.Title_txt\nshow ShareVoteAnimation.PlayerChannelName_txt\n");
        // The clip is refused and the title asks for an update. The channel name is still shown.
        Assert.Contains("Player has a lower version and can't play this animation.", output);
        Assert.Contains("PlaySharedAnimation.Title_txt: \"Please update the game to watch this animation.\"", output);
        Assert.Contains("ShareVoteAnimation.PlayerChannelName_txt: \"Bob TV\"", output);
    }

    [Fact]
    public void ExportPresetClipsWritesEachAsTextToTheFilesItNames()
    {
        // This is a relative path with backslash separators, so files land under the working
        // directory.
        string folder = "Assets\\Scripts\\Animation Editor\\Save Editor\\SavedAnimationTexts\\";
        string sport = Path.Combine(Directory.GetCurrentDirectory(), folder + "SavedAnimSport.txt");
        string[] channels = { "NEWS", "Cooking", "Cartoon", "Sport", "Music", "GameShow", "Commercial" };
        // Old export files are removed first so leftovers cannot satisfy the assertions.
        // File.Delete does not throw for a missing file.
        foreach (var c in channels) File.Delete(folder + "SavedAnim" + c + ".txt");
        try
        {
            // Save 3 stores the Sport clip, which is index 3 in the channels list. SaveAll then
            // writes every category file.
            string output = Play.Run(Player(), "click AnimationEditor.OnPopupEnabled\nclick SaveAnimation.Save 3\nclick SaveAnimation.SaveAll\n");
            Assert.DoesNotContain("TypeInitializationException", output);
            // The one Sport clip, as one line: its category, then title and frame, each with three performers.
            string[] lines = File.ReadAllLines(sport);
            Assert.Single(lines);
            // The single line must have this exact shape. It holds the title entry with
            // ActionIndex -1 and three inactive performers, then one frame whose three performers
            // carry any activation, star, tool and colour values.
            Assert.Matches(@"^\{!3!,\+\^-1\^,#(\*_false_,%\d%,:0:,;0;\*,){3}#\+,\+\^\d\^,#(\*_(true|false)_,%\d%,:-?\d+:,;-?\d+;\*,){3}#\+,\}$", lines[0]);
            // The NEWS file is written but empty, because nothing was saved under that category.
            Assert.Empty(File.ReadAllText(folder + "SavedAnimNEWS.txt"));
        }
        finally
        {
            // The files are removed even when an assertion fails.
            foreach (var c in channels) File.Delete(folder + "SavedAnim" + c + ".txt");
        }
    }

    [Fact]
    public void OfflineAnInGameShareOpensTheNoInternetDialogAndSendsNothing()
    {
        string dir = Player();
        // An empty online run lets the loading scene register the player on the server first. That
        // is why Players[0] exists for the final check.
        Play.Run(dir, "");
        // offline: true runs the game without a connection. GoOffline switches the client itself
        // to offline before the share is confirmed.
        string output = Play.Run(dir,
            "click ClientScript.GoOffline\nclick AnimationEditor.OnPopupEnabled\nclick AnimationEditor.OnShareInGameClicked\npress DialoguePopup.Yes_btn\n" +
            "show DialoguePopup.action\nshow DialoguePopup.gameObject\nshow ShareVoteAnimation.SharedAnimeTimer_IsActive\n", offline: true);
        Assert.Contains("DialoguePopup.action: NoInternet", output);
        Assert.Contains("DialoguePopup.gameObject: active", output);
        Assert.Contains("ShareVoteAnimation.SharedAnimeTimer_IsActive: false", output);
        // No SharedAnimation key exists in the player's data, so nothing was uploaded.
        Assert.Null(Server(dir)["Players"][0]["Data"]["SharedAnimation"]);
    }

    /// <summary>The pickers: a star put in an empty slot keeps its highlight when a tool is then
    /// picked; the action's voices follow the slots as the players wire them (star 0 drives
    /// VocalOn_3, star 2 VocalOn_1).</summary>
    [Fact]
    public void PickersHighlightTheChosenButtonsAndVoicesFollowTheSlotsAsOnAir()
    {
        // In slot 1, the script first presses star child 0 and then child 2, and picks a tool
        // after that. It then fills slots 2 and 0, and finally presses an action so its voice
        // parameters are set from the slots.
        string output = Play.Run(Player(),
            "click AnimationEditor.OnPopupEnabled\n" +
            "click AnimationEditor.ChangeStar 1\npress AnimationEditor.StarsParent_trf[1].children[0]\npress AnimationEditor.StarsParent_trf[1].children[2]\n" +
            "press AnimationEditor.ToolsParent_trf[1].children[2]\nshow AnimationEditor.SelectedBtn_Stars_img[1]\nshow AnimationEditor.SelectedBtn_Tools_img[1]\nshow " + Frame1 + "\n" +
            "click AnimationEditor.ChangeStar 2\npress AnimationEditor.StarsParent_trf[2].children[1]\n" +
            "click AnimationEditor.ChangeStar 0\npress AnimationEditor.StarsParent_trf[0].children[0]\n" +
            "press AnimationEditor.ActionsParent_trf.children[1]\n");
        // The star highlight stays on even after a tool is picked in the same slot.
        Assert.Contains("AnimationEditor.SelectedBtn_Stars_img[1]: image AnimationEditor.SelectedBtn_spt fill=1", output);
        Assert.Contains("AnimationEditor.SelectedBtn_Tools_img[1]: image AnimationEditor.SelectedBtn_spt fill=1", output);
        var frame = JObject.Parse(Shown(output, Frame1)[0]);
        Assert.Equal(1, (int)frame["ActionAE"]["StarAEs"][1]["StarIndex"]);
        // Tool child 2 is recorded as ToolIndex 1, just as star child 2 becomes StarIndex 1.
        Assert.Equal(1, (int)frame["ActionAE"]["StarAEs"][1]["ToolIndex"]);
        // The search starts at the action press, so only voice parameters set by that press are
        // checked.
        string voices = output.Substring(output.IndexOf("> press AnimationEditor.ActionsParent_trf.children[1]"));
        // The lines must appear in this order. Slot 0, which got star child 0, drives VocalOn_3
        // and is off. Slots 1 and 2 drive VocalOn_2 and VocalOn_1 and are on.
        Assert.Contains("FMOD: event:/DataHandler/AnimationAction_audios[1] parameter VocalOn_3 = 0\nFMOD: event:/DataHandler/AnimationAction_audios[1] parameter VocalOn_2 = 1\n" +
            "FMOD: event:/DataHandler/AnimationAction_audios[1] parameter VocalOn_1 = 1", voices);
    }

    /// <summary>The other entry: a telecast's info preview shares its clip as a GIF (the GIF player
    /// shows in the preview's place while it records) and in-game.</summary>
    [Fact]
    public void TheInfoPreviewSharesItsTelecastsClipAsAGifAndInGame()
    {
        string dir = Player();
        // The info preview is opened on a telecast and its clip is shared as a GIF. The wait lets
        // recording finish before the swap back is checked. The same clip is then shared in-game.
        string output = Play.Run(dir,
            "click TelecastInfoController.ShowTelecastFullInfo\nshow PlayAnimationInfo.Title_txt\nclick PlayAnimationInfo.OnShareSocialClicked\nclick DialoguePopup.OnYes\n" +
            "show PlayGifAnimation.gameObject\nshow PlayAnimationInfo.animator.gameObject\nwait 10\n" +
            "show DialoguePopup.RecordingLoading_go\nshow PlayGifAnimation.gameObject\nshow PlayAnimationInfo.animator.gameObject\nclick PlayAnimationInfo.OnShareInGameBtnClicked\nclick DialoguePopup.OnYes\n");
        Assert.Contains("PlayAnimationInfo.Title_txt: \"Kitchen Cooking\"", output);
        Assert.Matches("NativeShare: share text \"Look What I Made In #\\w+\n@SampleStudioGame\", file " + Regex.Escape(Path.Combine(dir, "Test.gif")), output);
        Assert.Contains("DialoguePopup.RecordingLoading_go: inactive", output);
        // The GIF player is shown while recording and hidden afterwards. The preview's animator
        // does the opposite, as the next assertion checks.
        Assert.Equal(new[] { "active", "inactive" }, Shown(output, "PlayGifAnimation.gameObject"));
        Assert.Equal(new[] { "inactive", "active" }, Shown(output, "PlayAnimationInfo.animator.gameObject"));
        // The shared copy keeps the telecast's category and name index, both 1.
        var clip = JObject.Parse((string)Server(dir)["Players"][0]["Data"]["SharedAnimation"]["Value"]);
        Assert.Equal(1, (int)clip["effectIndex"]);
        Assert.Equal(1, (int)clip["AnimationAENameIndex"]);
    }
}
