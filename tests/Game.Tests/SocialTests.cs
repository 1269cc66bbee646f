/*
 * Checks the game's online features by driving its main scene through scripted sessions, each
 * against a fresh data directory that holds the device's PlayerPrefs and a JSON file standing for
 * the game server's player records. World builds that directory, Play.Run plays a script of click,
 * type, press, show and wait commands against it and returns the printed output, and the tests
 * assert on that text. Player and Prefs then reread the same files to check what the session wrote
 * back to the server and to PlayerPrefs. The feedback test also starts a local SMTP server through
 * a Python script and reads the mail it stores.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The online side of the main scene: following, trends, shared shows and votes, invites, the ranking,
/// the leaderboard, the display name, the channel's logo and name, the news and the viewer graph.</summary>
public class SocialTests
{
    /// <summary>
    /// The ids are the server's player ids; Alice's is the one the device logs in as, and the
    /// others are only looked up by id.
    /// </summary>
    const string Alice = "A11CE0000000000A", Bob = "B0B0000000000000B", Carol = "CA40100000000000C";
    /// <summary>
    /// A shared show as stored on the server and in PlayerPrefs: a JSON object whose frame list has
    /// two empty frames.
    /// </summary>
    const string Show = "{\"frameAEs\":[{},{}]}";

    /// <summary>Alice's device, past the tutorial, with these extra PlayerPrefs; the server already knows her and two other
    /// players (as their own devices made them): Bob, who shared a show, and Carol, who never did.</summary>
    static string World(object prefs = null, Action<JObject> server = null)
    {
        // The device id written here matches Alice's CustomIds entry in the server file, which is
        // how the session is tied to Alice's record.
        string dir = Play.NewDataDir();
        File.WriteAllText(Path.Combine(dir, "device-id"), "alice-device");
        var p = new JObject
        {
            ["username"] = Pref("alice.smith"),
            ["TutorialState"] = new JObject { ["type"] = "int", ["value"] = 5 },
        };
        // Each extra pref is typed by its JSON token: whole numbers become int entries,
        // floating-point numbers become float entries, and everything else, including strings,
        // booleans and arrays, goes through Pref and is stored as JSON text, so FamePoint = 98
        // becomes an int of 98 while BoughtIconsList = {0, 1, 6} becomes the string "[0,1,6]".
        if (prefs != null)
            foreach (var x in JObject.FromObject(prefs).Properties())
                p[x.Name] = x.Value.Type == JTokenType.Integer ? new JObject { ["type"] = "int", ["value"] = x.Value }
                    : x.Value.Type == JTokenType.Float ? new JObject { ["type"] = "float", ["value"] = x.Value } : Pref(x.Value);
        // Prefs given here replace the default username and TutorialState when they use the same
        // key, because the loop assigns by name.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), p.ToString());
        // Alice has only an Icon statistic and no shared data; Bob has scores, an icon, 7 likes
        // and a shared show with 7 likes and 2 dislikes; Carol has a score and 2 likes but no
        // shared show or scoreBase.
        var s = JObject.FromObject(new
        {
            Players = new object[]
            {
                new { PlayFabId = Alice, CustomIds = new[] { "alice-device" }, DisplayName = "Alice", Statistics = new { Icon = 1 } },
                new
                {
                    PlayFabId = Bob, CustomIds = new[] { "bob-device" }, DisplayName = "Bob",
                    Statistics = new { score = 1200, scoreBase = 5400, scoreLevel = 6, Icon = 3, AnimationLikes = 7 },
                    Data = new { SharedAnimation = new { Value = Show }, SharedVideoLikes = new { Value = "7" }, SharedVideoDisLikes = new { Value = "2" } },
                },
                new { PlayFabId = Carol, CustomIds = new[] { "carol-device" }, DisplayName = "Carol", Statistics = new { score = 800, AnimationLikes = 2 } },
            },
        });
        // The callback runs before the file is written, so whatever a test changes in the server
        // object is what the session finds.
        server?.Invoke(s);
        File.WriteAllText(Path.Combine(dir, "playfab-server.json"), s.ToString());
        return dir;
    }

    /// <summary>A PlayerPrefs entry as the game stores a string (DataAccessManager keeps JSON in one).</summary>
    static JObject Pref(object value)
    {
        // The value is JSON-serialized before storing, so a string pref holds quoted JSON text;
        // RankingResetTime is read back with DeserializeObject<string> for that reason.
        return new JObject { ["type"] = "string", ["value"] = JsonConvert.SerializeObject(value) };
    }

    static JObject Player(string dir, string id)
    {
        // The server file is reread on each call, so the record reflects what the last session
        // wrote; First throws if no player has the given id.
        return (JObject)JObject.Parse(File.ReadAllText(Path.Combine(dir, "playfab-server.json")))["Players"].First(p => (string)p["PlayFabId"] == id);
    }

    static JToken Prefs(string dir, string key)
    {
        // Returns null when the key is missing, which is what the check that the shared show pref
        // was removed relies on.
        return JObject.Parse(File.ReadAllText(Path.Combine(dir, "playerprefs.json")))[key]?["value"];
    }

    /// <summary>
    /// Path to the rows of the following list; row N's children hold the name, the score, the icon
    /// and the buttons pressed below.
    /// </summary>
    const string Row = "FriendsScript.ParentFriend.transform.children";

    /// <summary>
    /// Adds Bob, fails on an unknown name, adds Carol, then removes row 1, which is Carol: the
    /// count goes 0, 2, 1 and only Bob is left in Alice's server Friends list.
    /// </summary>
    [Fact]
    public void FollowingListsThePlayersFollowedAddsByNameAndUnfollows()
    {
        string dir = World();
        string output = Play.Run(dir,
            "click FriendsScript.ClickFriends\nshow FriendsScript.NumOfFollowing\n" +
            "type FriendsScript.addFriendIdText Bob\nclick FriendsScript.AddfirendINGame\nshow FriendsScript.MsgBoxTxt\n" +
            "type FriendsScript.addFriendIdText Nobody\nclick FriendsScript.AddfirendINGame\nshow FriendsScript.MsgBoxTxt\n" +
            "type FriendsScript.addFriendIdText Carol\nclick FriendsScript.AddfirendINGame\nshow FriendsScript.NumOfFollowing\n" +
            $"show {Row}[0].children[1].gameObject\nshow {Row}[0].children[2].gameObject\nshow {Row}[0].children[3].gameObject.components[1]\n" +
            $"show {Row}[1].children[1].gameObject\n" +
            $"press {Row}[1].children[4]\nshow DialoguePopup.DiscriptionText_txt\nclick DialoguePopup.OnYes\n" +
            "show FriendsScript.MsgBoxTxt\nshow FriendsScript.NumOfFollowing\n");
        Assert.Contains("FriendsScript.NumOfFollowing: \"0\"", output);
        Assert.Contains("FriendsScript.MsgBoxTxt: \"Friend added.\"", output);
        Assert.Contains("FriendsScript.MsgBoxTxt: \"User not found\"", output);
        Assert.Contains("FriendsScript.NumOfFollowing: \"2\"", output);
        Assert.Contains("children[1].gameObject: active text=\"Bob\"", output);
        Assert.Contains("children[2].gameObject: active text=\"1200\"", output);
        Assert.Contains("components[1]: image SetChannelLogoAndName.AllChanelsLogo[3]", output);
        Assert.Contains("children[1].gameObject: active text=\"Carol\"", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Remove this friend?\"", output);
        Assert.Contains("FriendsScript.MsgBoxTxt: \"Friend removed.\"", output);
        // Collects every shown count in order, so any extra or missing refresh of the counter
        // changes the sequence and fails the test.
        Assert.Equal(new[] { "0", "2", "1" }, System.Text.RegularExpressions.Regex.Matches(output, "NumOfFollowing: \"(\\d+)\"")
            .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value));
        Assert.Equal(new[] { Bob }, Player(dir, Alice)["Friends"].Select(f => (string)f));
    }

    /// <summary>Trends opened before the following list.</summary>
    [Fact]
    public void TrendsListTheTopPlayersByLikesAndFollowOne()
    {
        // No server edits: Alice follows nobody, so trends are the only way Carol gets followed
        // here.
        string dir = World();
        string output = Play.Run(dir,
            "click FriendsScript.GetLeaderBoard\n" +
            "show FriendsScript.trends[0].transform.children[1].gameObject\nshow FriendsScript.trends[0].transform.children[2].gameObject\n" +
            "show FriendsScript.trends[1].transform.children[1].gameObject\nshow FriendsScript.trends[2]\n" +
            "press FriendsScript.trends[1].transform.children[4]\nshow DialoguePopup.DiscriptionText_txt\nclick DialoguePopup.OnYes\n" +
            "show FriendsScript.MsgBoxTxt\nshow FriendsScript.NumOfFollowing\n");
        // A stack frame from FriendsScript in the output would mean an exception was logged while
        // the trends loaded.
        Assert.DoesNotContain("at FriendsScript.", output);
        // Rows are ordered by AnimationLikes: Bob with 7 comes first and Carol with 2 second, and
        // only those two rows are filled, leaving trends[2] inactive.
        Assert.Contains("trends[0].transform.children[1].gameObject: active text=\"Bob\"", output);
        Assert.Contains("trends[0].transform.children[2].gameObject: active text=\"7\"", output);
        Assert.Contains("trends[1].transform.children[1].gameObject: active text=\"Carol\"", output);
        Assert.Contains("FriendsScript.trends[2]: inactive", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Are you sure?\"", output);
        Assert.Contains("FriendsScript.MsgBoxTxt: \"Player added to your friends.\"", output);
        Assert.Contains("FriendsScript.NumOfFollowing: \"1\"", output);
        // Following from trends writes the same server Friends list as the following screen, now
        // holding only Carol.
        Assert.Equal(new[] { Carol }, Player(dir, Alice)["Friends"].Select(f => (string)f));
    }

    [Fact]
    public void AFollowedPlayersSharedShowPlaysAndTakesOneVote()
    {
        // Alice already follows Bob and Carol, so row 0 of the following list is Bob and row 1 is
        // Carol.
        string dir = World(null, s => s["Players"][0]["Friends"] = new JArray(Bob, Carol));
        // The first press plays Bob's show; voting with true counts as a like, raising his likes
        // from 7 to 8; the second press on the same row finds the vote already recorded.
        string output = Play.Run(dir,
            $"click FriendsScript.ClickFriends\npress {Row}[0].children[6]\n" +
            "show FriendsScript.VideoShareUserNameTxt\nshow FriendsScript.Likes_txt\nshow FriendsScript.Like_btn.interactable\n" +
            "show PlayFriendSharedAnimation.Background_img\n" +
            "click FriendsScript.OnDis_likeBtnClicked true\nshow FriendsScript.Likes_txt\nshow FriendsScript.Like_btn.interactable\n" +
            "show DataHandler.Coins\nshow DataHandler.FamePoint\n" +
            $"press {Row}[0].children[6]\nshow FriendsScript.Likes_txt\nshow FriendsScript.Dislike_btn.interactable\n" +
            // Carol never shared: the no-signal screen, no vote and no loader left on.
            $"press {Row}[1].children[6]\nshow FriendsScript.VideoShareUserNameTxt\nshow PlayFriendSharedAnimation.Background_img\n" +
            "show FriendsScript.LoadingAnimation_go\nshow FriendsScript.Like_btn.interactable\n");
        Assert.Contains("FriendsScript.VideoShareUserNameTxt: \"Bob\"", output);
        Assert.Contains("FriendsScript.Likes_txt: \"7\"", output);
        Assert.Contains("FriendsScript.Like_btn.interactable: true", output);
        Assert.Contains("PlayFriendSharedAnimation.Background_img: image DataHandler.AnimationBackGWhite_spt", output);
        // After the like the count shows 8, and the voter's rewards leave Coins at 1050 and
        // FamePoint at 5.
        Assert.Contains("FriendsScript.Likes_txt: \"8\"", output);
        Assert.Contains("DataHandler.Coins: 1050", output);
        Assert.Contains("DataHandler.FamePoint: 5", output);
        Assert.Contains("Liked Before", output);
        Assert.Contains("FriendsScript.Dislike_btn.interactable: false", output);
        Assert.Contains("FriendsScript.VideoShareUserNameTxt: \"Carol\"", output);
        Assert.Contains("PlayFriendSharedAnimation.Background_img: image PlayFriendSharedAnimation.NoSignal_spt", output);
        Assert.Contains("FriendsScript.LoadingAnimation_go: inactive", output);
        Assert.DoesNotContain("at FriendsScript.", output);
        // The like is kept in three places: Bob's SharedVideoLikes data, his AnimationLikes
        // statistic, both now 8, and Alice's VotedAnimationDictionary pref, which holds Bob's id.
        var bob = Player(dir, Bob);
        Assert.Equal("8", (string)bob["Data"]["SharedVideoLikes"]["Value"]);
        Assert.Equal(8, (int)bob["Statistics"]["AnimationLikes"]);
        Assert.Contains(Bob, (string)Prefs(dir, "VotedAnimationDictionary"));
    }

    [Fact]
    public void VotingOnOtherPlayersShowsMovesToTheNextAndEnds()
    {
        // PlayerProfilesList holds the other players only, Bob then Carol, without Alice's own id.
        string dir = World();
        const string Vote = "click ShareVoteAnimation.OnVoteOthersBtnClicked\nshow ShareVoteAnimation.PlayerChannelName_txt\n";
        // Voting with false is a dislike; the session then moves on to Carol, who has no show, so
        // the no-signal image is shown and the back button stays usable to leave.
        string output = Play.Run(dir,
            "show GetPlayersIDList.PlayerProfilesList\n" + Vote + "show ShareVoteAnimation.LikeButton.interactable\n" +
            "click ShareVoteAnimation.OnDis_likeBtnClicked false\nshow DataHandler.Coins\nshow DataHandler.FamePoint\n" +
            "show PlaySharedAnimation.Background_img\nshow ShareVoteAnimation.BackMiddle_btn.interactable\n" +
            "click ShareVoteAnimation.OnCancleVotingBtnClicked\nshow ChangeAnimationFrame.CurrentAnimationScreen\n");
        Assert.Contains($"GetPlayersIDList.PlayerProfilesList: [\"{Bob}\", \"{Carol}\"]", output);
        Assert.Contains("ShareVoteAnimation.PlayerChannelName_txt: \"Bob\"", output);
        Assert.Contains("ShareVoteAnimation.LikeButton.interactable: true", output);
        Assert.Contains("DataHandler.Coins: 1050", output);
        Assert.Contains("DataHandler.FamePoint: 5", output);
        Assert.Contains("There is No Animation", output);
        Assert.Contains("PlaySharedAnimation.Background_img: image PlaySharedAnimation.NoSignal_spt", output);
        Assert.Contains("ShareVoteAnimation.BackMiddle_btn.interactable: true", output);
        Assert.Contains("ChangeAnimationFrame.CurrentAnimationScreen: ShareAnimation", output);
        // Bob's dislikes go from 2 to 3 on the server.
        Assert.Equal("3", (string)Player(dir, Bob)["Data"]["SharedVideoDisLikes"]["Value"]);

        // Bob's show was voted on: the next session offers nothing.
        Assert.Contains("There is No Animation", Play.Run(dir, Vote));
        // The second and third sessions reuse the same directory, so the vote stored in the first
        // keeps Bob's show from being offered again and the like button is never enabled.
        Assert.DoesNotContain("LikeButton.interactable: true", Play.Run(dir, Vote + "show ShareVoteAnimation.LikeButton.interactable\n"));
    }

    [Fact]
    public void MySharedShowCountsDownShowsItsLikesAndPaysFameOnce()
    {
        // The device holds the shared show with a 30-second timer, and the server holds Alice's
        // copy with 4 likes and 1 dislike.
        string dir = World(new { SharedAnimation = JObject.Parse(Show), SharedAnime_Timer = 30f }, s =>
            s["Players"][0]["Data"] = JObject.FromObject(new { SharedAnimation = new { Value = Show }, SharedVideoLikes = new { Value = "4" }, SharedVideoDisLikes = new { Value = "1" } }));
        // The popup counts the timer down; after waiting 30 it reads -:- and the claim button is
        // enabled; it is then claimed twice.
        string output = Play.Run(dir,
            "click ShareVoteAnimation.OnPopupEnable\nshow ShareVoteAnimation.Timer_txt\nshow ShareVoteAnimation.Likes_txt\n" +
            "show ShareVoteAnimation.Dislikes_txt\nshow ShareVoteAnimation.ClaimBtn_btn.interactable\nwait 30\n" +
            "show ShareVoteAnimation.Timer_txt\nshow ShareVoteAnimation.ClaimBtn_btn.interactable\nshow ShareVoteAnimation.FamePointOnClaim_txt\n" +
            "click ShareVoteAnimation.OnCliamBtnClicked\nshow DataHandler.FamePoint\nclick ShareVoteAnimation.OnCliamBtnClicked\nshow DataHandler.FamePoint\n");
        Assert.Contains("ShareVoteAnimation.Timer_txt: \"0 : 28\"", output);
        Assert.Contains("ShareVoteAnimation.Likes_txt: \"4\"", output);
        Assert.Contains("ShareVoteAnimation.Dislikes_txt: \"1\"", output);
        Assert.Contains("ShareVoteAnimation.ClaimBtn_btn.interactable: false", output);
        Assert.Contains("ShareVoteAnimation.Timer_txt: \"-:-\"", output);
        Assert.Contains("ShareVoteAnimation.ClaimBtn_btn.interactable: true", output);
        // The claim is worth 20 fame; FamePoint shows 20 after each of the two claims and never
        // 40, so the second claim pays nothing.
        Assert.Contains("ShareVoteAnimation.FamePointOnClaim_txt: \"20\"", output);
        Assert.DoesNotContain("DataHandler.FamePoint: 40", output);
        Assert.Equal(2, output.Split(new[] { "DataHandler.FamePoint: 20" }, StringSplitOptions.None).Length - 1);
        // Claiming clears the shared show on the server to an empty string, sets the
        // AnimationState statistic to 0 and deletes the local pref.
        var alice = Player(dir, Alice);
        Assert.Equal("", (string)alice["Data"]["SharedAnimation"]["Value"]);
        Assert.Equal(0, (int)alice["Statistics"]["AnimationState"]);
        Assert.Null(Prefs(dir, "SharedAnimation"));
    }

    /// <summary>
    /// Hides the popup between attempts, so each attempt's message comes from opening it again.
    /// </summary>
    const string CloseDialog = "click DialoguePopup.gameObject.SetActive false\n";
    /// <summary>
    /// {0} takes the code typed into the invite field; the line is used with string.Format for each
    /// attempt.
    /// </summary>
    const string Code = "type InviteFriendManager.FirendIDInputField {0}\nclick InviteFriendManager.IsFriendIdCorrect\nshow DialoguePopup.DiscriptionText_txt\nshow DataHandler.Gems\n" + CloseDialog;

    [Fact]
    public void AFriendsInviteCodePaysGemsOnce()
    {
        // Bob's code is entered twice: the first attempt pays and leaves Gems at 60, the second is
        // refused as already used and Gems never reach 70.
        string output = Play.Run(World(),
            "click InviteFriendManager.OpenInvitePopUp\nshow InviteFriendManager.FriendInviteGameObject\nshow InviteFriendManager.PlayFabIDText\n" +
            string.Format(Code, Bob) + "show DialoguePopup.PriceText_text\n" + string.Format(Code, Bob));
        Assert.Contains("InviteFriendManager.FriendInviteGameObject: active", output);
        // The invite popup shows Alice's own server id as the code she can hand out.
        Assert.Contains($"InviteFriendManager.PlayFabIDText: \"{Alice}\"", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Friend code accepted! Here is your reward.\"", output);
        Assert.Contains("DataHandler.Gems: 60", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"You have already used this friend code.\"", output);
        Assert.DoesNotContain("DataHandler.Gems: 70", output);
    }

    [Fact]
    public void AWrongOrOwnInviteCodeIsRefused()
    {
        // An id no player has and Alice's own id are both refused with the same message, and no
        // gems are paid.
        string output = Play.Run(World(), string.Format(Code, "NOSUCHCODE") + string.Format(Code, Alice));
        // Splitting on the message and subtracting one counts how often it appears, here exactly
        // twice.
        Assert.Equal(2, output.Split(new[] { "DialoguePopup.DiscriptionText_txt: \"This friend code is not correct.\"" }, StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("DataHandler.Gems: 60", output);
    }

    /// <summary>
    /// Turning the panel off then on enables it again, so the values shown are read at that moment
    /// rather than kept from an earlier opening.
    /// </summary>
    const string OpenRanking = "click Ranking.gameObject.SetActive false\nclick Ranking.gameObject.SetActive true\n" +
        "show Ranking.CurrentFamePoints\nshow Ranking.NextRequiredFamePoints\nshow Ranking.RankingStatueImage\n";

    [Fact]
    public void TheRankingShowsTheRankAndClimbsAsFameGrows()
    {
        // With FamePoint 98 the next rank needs 100; the vote's 5 fame takes it to 103, past the
        // threshold, so Rank goes from 10 to 9, the counter starts again at 0 and the next goal is
        // 250.
        string dir = World(new { FamePoint = 98 });
        string output = Play.Run(dir,
            OpenRanking + "show Ranking.DayTextCounter\n" +
            "click ShareVoteAnimation.OnVoteOthersBtnClicked\nclick ShareVoteAnimation.OnDis_likeBtnClicked true\nshow Ranking.Rank\n" + OpenRanking + "quit\n");
        Assert.Contains("Ranking.CurrentFamePoints: \"98\"", output);
        Assert.Contains("Ranking.NextRequiredFamePoints: \"100\"", output);
        Assert.Matches("Ranking.DayTextCounter: \"[0-6]\"", output);
        Assert.Contains("Ranking.Rank: 9", output);
        Assert.Contains("Ranking.CurrentFamePoints: \"0\"", output);
        Assert.Contains("Ranking.NextRequiredFamePoints: \"250\"", output);
        // For rank 9 the statue image is sprite index 8.
        Assert.Contains("Ranking.RankingStatueImage: image Ranking.RankingStatueSprites[8]", output);
        // Started again, the statue and the profile's best rank show the rank reached.
        output = Play.Run(dir, "wait 2\nshow Ranking.RankingStatueImage\nclick AchivementsInUI.gameObject.SetActive on\nshow AchivementsInUI.BestRank\n");
        Assert.Contains("Ranking.RankingStatueImage: image Ranking.RankingStatueSprites[8]", output);
        Assert.Contains("AchivementsInUI.BestRank: \"9\"", output);
    }

    /// <summary>The server's reward table pays coins and gems at rank 9 (and a pack at rank 8).</summary>
    [Fact]
    public void TheWeeklyResetPaysTheRanksCoinsAndGemsOnce()
    {
        // The ranking reset time is in the past, so the session starts at the week's end with Rank
        // 9 and 40 fame; the tables give each reward type, the rank that unlocks it and its
        // amount, matched by index.
        string dir = World(new
        {
            RankingRewardsVer = 1, RankingRewardType = new[] { "Coin", "Coin", "Gem", "MagicBox" }, RankingRewardUnlockLevel = new[] { 10, 9, 9, 8 },
            RankingRewardAmount = new[] { 100, 500, 5, 1 }, RequiredFamePointsForEachRank = new[] { 100, 250, 500, 1000, 2000, 3500, 5500, 8000, 11000, 15000 },
            RankingResetTime = "2020-01-04T00:00:00", Rank = 9, FamePoint = 40,
        });
        // The end popup shows first; rewards are given, then after a short wait Coins read 1500,
        // Gems 55 and the popup is closed.
        string output = Play.Run(dir,
            "show Ranking.RankEndPopup\nshow Ranking.EndOfRankingMessage\nshow Ranking.Rank\nshow DataHandler.FamePoint\n" +
            "click Ranking.GiveRewardInUI\nwait 2\nshow DataHandler.Coins\nshow DataHandler.Gems\nshow Ranking.RankEndPopup\n");
        Assert.Contains("Ranking.RankEndPopup: active", output);
        Assert.Contains("Ranking.EndOfRankingMessage: \"The week is over! Your channel finished at rank 9.\"", output);
        // The reset puts the rank back to 10 and fame back to 0, and the server's Rank data is
        // written as the string "10".
        Assert.Contains("Ranking.Rank: 10", output);
        Assert.Contains("DataHandler.FamePoint: 0", output);
        Assert.Contains("DataHandler.Coins: 1500", output);
        Assert.Contains("DataHandler.Gems: 55", output);
        Assert.Contains("Ranking.RankEndPopup: inactive", output);
        Assert.Equal("10", (string)Player(dir, Alice)["Data"]["Rank"]["Value"]);
        // The stored reset time is moved into the future, so a later start does not end the week
        // again.
        Assert.True(DateTime.Parse(JsonConvert.DeserializeObject<string>((string)Prefs(dir, "RankingResetTime"))) > DateTime.UtcNow);
    }

    /// <summary>
    /// Path to the leaderboard rows; each row's children hold the icon, name, score and level.
    /// </summary>
    const string Board = "StatisticsScript.LeaderBoards.transform.children";

    [Fact]
    public void TheLeaderboardShowsTheTopPlayersAndMyPositionAndTheDaysEndUploadsMyStatistics()
    {
        string dir = World();
        // The board opens, its rows and Alice's own line are read, pressing the first row plays
        // that player's show, and waiting 1440 takes the session to the day's end.
        string output = Play.Run(dir,
            $"click StatisticsScript.Statistics\nshow {Board}[0].children[1].gameObject\nshow {Board}[0].children[2].gameObject\n" +
            $"show {Board}[0].children[3].gameObject\nshow {Board}[0].children[0].gameObject.components[1]\nshow {Board}[1].children[1].gameObject\n" +
            $"show {Board}[1].children[2].gameObject\nshow StatisticsScript.playerPosition\nshow StatisticsScript.playerDisplayName\n" +
            $"show StatisticsScript.playerIcon\npress {Board}[0]\nshow FriendsScript.VideoShareUserNameTxt\nwait 1440\n");
        Assert.Contains("children[1].gameObject: active text=\"Bob\"", output);
        // The board shows scoreBase, not score: Bob's 5400 rather than 1200, with level 6 and icon
        // 3; Carol has no scoreBase and shows 0.
        Assert.Contains("children[2].gameObject: active text=\"5400\"", output);
        Assert.Contains("children[3].gameObject: active text=\"6\"", output);
        Assert.Contains("components[1]: image SetChannelLogoAndName.AllChanelsLogo[3]", output);
        Assert.Contains("children[1].gameObject: active text=\"Carol\"", output);
        Assert.Contains("children[2].gameObject: active text=\"0\"", output);
        // Alice is third, below both other players, with her display name and icon 1.
        Assert.Contains("StatisticsScript.playerPosition: active text=\"3\"", output);
        Assert.Contains("StatisticsScript.playerDisplayName: active text=\"Alice\"", output);
        Assert.Contains("StatisticsScript.playerIcon: image SetChannelLogoAndName.AllChanelsLogo[1]", output);
        Assert.Contains("FriendsScript.VideoShareUserNameTxt: \"Bob\"", output);
        // The day's end uploads score, scoreLevel and scoreBase for Alice, who had none of them on
        // the server at the start.
        Assert.Contains("statistics scoreBase updated with this value", output);
        var stats = Player(dir, Alice)["Statistics"];
        Assert.NotNull(stats["score"]);
        Assert.NotNull(stats["scoreLevel"]);
        Assert.NotNull(stats["scoreBase"]);
    }

    /// <summary>A player without an online name is asked for one; a name someone has is refused.</summary>
    [Fact]
    public void TheDisplayNameIsSetOnlineAndATakenNameMarksTheField()
    {
        // Alice's server record gets no display name, so opening the statistics shows the
        // placeholder name and the name dialog.
        string dir = World(null, s => s["Players"][0]["DisplayName"] = null);
        // Bob is tried first and refused because another player has it, then Ally is accepted;
        // each try waits 5 for the server reply.
        string output = Play.Run(dir,
            "click StatisticsScript.Statistics\nshow StatisticsScript.playerDisplayName\nshow DialoguePopup.DiscriptionText_txt\nshow DialoguePopup.InputField\n" +
            "type DialoguePopup.InputField Bob\nclick StatisticsScript.CallSetLater\nwait 5\n" +
            "show DialoguePopup.InputField.components[1]\nshow DialoguePopup.InputField.components[3].color\nshow StatisticsScript._dialoguePopUp\n" +
            "click StatisticsScript.ChangeInputColor\ntype DialoguePopup.InputField Ally\nclick StatisticsScript.CallSetLater\nwait 5\n" +
            "show DataHandler.ChannelName\nshow DataHandler.DataHandlerScript.ChannelName_txt\nshow DialoguePopup.InputField\n");
        Assert.Contains("StatisticsScript.playerDisplayName: active text=\"NO-DISPLAY-NAME\"", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"This name can't be used. Please choose another one.\"", output);
        Assert.Contains("Name not available", output);
        // A refused name empties the field, turns it red and leaves the dialog open;
        // ChangeInputColor is clicked before the next try.
        Assert.Contains("DialoguePopup.InputField.components[1]: \"\"", output);
        Assert.Contains("DialoguePopup.InputField.components[3].color: {\"r\":1.0,\"g\":0.0,\"b\":0.0", output);
        Assert.Contains("StatisticsScript._dialoguePopUp: active", output);
        Assert.Contains("Display Name set with :Ally", output);
        Assert.Contains("DataHandler.ChannelName: \"Ally\"", output);
        Assert.Contains("ChannelName_txt: \"Ally\"", output);
        Assert.Contains("DialoguePopup.InputField: inactive", output);
        // Only Alice's record changes: she becomes Ally and Bob keeps his name.
        Assert.Equal("Ally", (string)Player(dir, Alice)["DisplayName"]);
        Assert.Equal("Bob", (string)Player(dir, Bob)["DisplayName"]);
    }

    /// <summary>Logos 0, 1 and 6 are unlocked.</summary>
    [Fact]
    public void TheChannelLogoAndNameArePickedAndKeptAfterARestart()
    {
        // Logos 0, 1 and 6 are the only ones unlocked.
        string dir = World(new { BoughtIconsList = new[] { 0, 1, 6 } });
        // Picking logo 6 shows it in the popup and on the channel; rejecting goes back to logo 0;
        // picking 6 then the locked logo 4 keeps 6, which is then accepted.
        string output = Play.Run(dir,
            "click ChannelLogo[6].SetThisIcon\nshow SetChannelLogoAndName.PopUpLogo\nshow DataHandler.ChannelLogo_img\nshow SetChannelLogoAndName.LogoOnTV\n" +
            "click SetChannelLogoAndName.RejectChannelLogo\nshow SetChannelLogoAndName.PopUpLogo\n" +
            "click ChannelLogo[6].SetThisIcon\nclick ChannelLogo[4].SetThisIcon\nshow SetChannelLogoAndName.LogoOnTV\nclick SetChannelLogoAndName.AcceptChannelLogo\n" +
            "click SetChannelLogoAndName.BeginingOfChannelNameChange\ntype SetChannelLogoAndName.ChannelNameInputField \n" +
            "click SetChannelLogoAndName.EndOfChannelNameChange\nclick SetChannelLogoAndName.SetChannelName\nshow DataHandler.ChannelName\n" +
            "type SetChannelLogoAndName.ChannelNameInputField Alice TV\nclick SetChannelLogoAndName.EndOfChannelNameChange\n" +
            "click SetChannelLogoAndName.SetChannelName\nshow DataHandler.DataHandlerScript.ChannelName_txt\nquit\n");
        Assert.Contains("SetChannelLogoAndName.PopUpLogo: image SetChannelLogoAndName.AllChanelsLogo[6]", output);
        Assert.Contains("DataHandler.ChannelLogo_img: image SetChannelLogoAndName.AllChanelsLogo[6]", output);
        Assert.Contains("SetChannelLogoAndName.PopUpLogo: image SetChannelLogoAndName.AllChanelsLogo[0]", output);
        // The locked logo never appears anywhere in the output.
        Assert.DoesNotContain("AllChanelsLogo[4]", output);
        Assert.Contains("statistics updated with this value = 6", output);
        Assert.Contains("DataHandler.ChannelName: \"Channel Name\"", output);
        Assert.Contains("ChannelName_txt: \"Alice TV\"", output);
        // Accepting the logo writes 6 to Alice's Icon statistic on the server.
        Assert.Equal(6, (int)Player(dir, Alice)["Statistics"]["Icon"]);

        // A new session on the same directory shows logo 6 and the name Alice TV, so both were
        // kept.
        string restart = Play.Run(dir, "show SetChannelLogoAndName.PopUpLogo\nshow DataHandler.ChannelName\n");
        Assert.Contains("SetChannelLogoAndName.PopUpLogo: image SetChannelLogoAndName.AllChanelsLogo[6]", restart);
        Assert.Contains("DataHandler.ChannelName: \"Alice TV\"", restart);
    }

    /// <summary>The server's news table (stored by the loading scene) has two pages; the second links out.</summary>
    [Fact]
    public void TheNewsPagesThroughAndOpensThePagesLink()
    {
        // Page 1 has no link, so its button is hidden; page 2 has a link and a button title.
        string output = Play.Run(World(new
        {
            EnglishNewsPopupver = 1, EnglishNewsTitle = new[] { "Welcome", "Follow us" }, EnglishNewsText = new[] { "Make shows.", "News of the channel." },
            EnglishNewsInteractablity = new[] { false, true }, EnglishWhatInteractablityDoes = new[] { "", "https://example.com/channel-news" },
            EnglishNewsInteractablityTitle = new[] { "", "Open" },
        }),
            "show NewsPopup.TitleText\nshow NewsPopup.DescriptionText\nshow NewsPopup.PageNumber\nshow NewsPopup.NewsButton.gameObject\n" +
            "show NewsPopup.PreviousButton.interactable\nclick NewsPopup.NextPage\nshow NewsPopup.TitleText\nshow NewsPopup.PageNumber\n" +
            "show NewsPopup.NextButton.interactable\nshow NewsPopup.NewsButtonTitle\nclick NewsPopup.NewsPopupButton\n" +
            "click NewsPopup.NextPage\nshow NewsPopup.PageNumber\nclick NewsPopup.PreviousPage\nshow NewsPopup.DescriptionText\nshow NewsPopup.PageNumber\n");
        Assert.Contains("NewsPopup.TitleText: \"Welcome\"", output);
        Assert.Contains("NewsPopup.DescriptionText: \"Make shows.\"", output);
        Assert.Contains("NewsPopup.NewsButton.gameObject: inactive", output);
        Assert.Contains("NewsPopup.PreviousButton.interactable: false", output);
        Assert.Contains("NewsPopup.TitleText: \"Follow us\"", output);
        Assert.Contains("NewsPopup.NextButton.interactable: false", output);
        Assert.Contains("NewsPopup.NewsButtonTitle: \"Open\"", output);
        // Clicking the news button opens page 2's link.
        Assert.Contains("Application.OpenURL: https://example.com/channel-news", output);
        Assert.Equal(2, output.Split(new[] { "NewsPopup.PageNumber: \"2/2\"" }, StringSplitOptions.None).Length - 1);
        Assert.Equal(2, output.Split(new[] { "NewsPopup.PageNumber: \"1/2\"" }, StringSplitOptions.None).Length - 1);
    }

    [Fact]
    public void TheViewerGraphFillsThroughTheDayAndShiftsAtItsEnd()
    {
        // The graph is read at the start, after a wait of 120 and after a further 1300, which
        // passes the day's end.
        string output = Play.Run(World(),
            "show graph.ChildCounter\nshow graph.GraphHolder.gameObject.components[1]\nwait 120\nshow graph.ChildCounter\n" +
            "show graph.GraphHolder.gameObject.components[1]\nshow graph.GraphHolder.children[1].gameObject.components[1]\n" +
            "wait 1300\nshow TimeManager.clock_txt\nshow graph.ChildCounter\nshow graph.GraphtParam\n");
        // Counters hold the graph's child count at each of the three reads, in order.
        var counters = System.Text.RegularExpressions.Regex.Matches(output, @"graph.ChildCounter: (\d+)").Cast<System.Text.RegularExpressions.Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();
        // Fills hold the fill amount of the first holder image at its two reads, parsed with the
        // invariant culture so the decimal point is always a dot.
        var fills = System.Text.RegularExpressions.Regex.Matches(output, @"components\[1\]: image none fill=([\d.]+)").Cast<System.Text.RegularExpressions.Match>().Select(m => double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToList();
        // The graph must have content at the start and more after the first wait, and the first
        // image's fill must grow.
        Assert.True(counters[1] > counters[0] && counters[0] > 0);
        Assert.True(fills[1] > fills[0]);
        // The holder's second child shows an image whose name starts with 1-.
        Assert.Contains("graph.GraphHolder.children[1].gameObject.components[1]: image 1-", output);
        // The day ended a little after the clock's morning start: the graph started over.
        Assert.True(counters[2] < counters[1]);
    }

    /// <summary>An SMTP server on this machine as the scene's fields name it (127.0.0.1:25, STARTTLS, the game's sender and
    /// password), Debian's aiosmtpd, keeping what arrives in a maildir. Mono's SmtpClient speaks TLS 1.0, which OpenSSL 3
    /// allows only at security level 0.</summary>
    public const string SmtpServer = @"
import ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult
d, user, password = sys.argv[1:4]
ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
ctx.minimum_version = ssl.TLSVersion.TLSv1
ctx.set_ciphers('DEFAULT:@SECLEVEL=0')
ctx.load_cert_chain(d + '/cert.pem', d + '/key.pem')
auth = lambda server, session, envelope, mechanism, data: AuthResult(success=(data.login.decode(), data.password.decode()) == (user, password))
Controller(Mailbox(d + '/maildir'), hostname='127.0.0.1', port=25, tls_context=ctx, require_starttls=True, authenticator=auth).start()
print('ready', flush=True)
while True: time.sleep(60)
";

    /// <summary>
    /// Runs a program to its end and fails the test with the command line and all its output if it
    /// exits with a nonzero code.
    /// </summary>
    static string Run(string file, string args)
    {
        var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Standard output is read to its end before standard error, and the two are returned
        // joined.
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        Assert.True(p.ExitCode == 0, file + " " + args + "\n" + output);
        return output;
    }

    /// <summary>A certificate made for the run, trusted by Mono's store, and the server started with it.</summary>
    static Process StartSmtpServer(string dir)
    {
        // A subject of its own: the store files a certificate under its subject's hash, so two runs' certificates never share a file.
        Run("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1/O=run-" + Guid.NewGuid().ToString("N") + " -addext subjectAltName=IP:127.0.0.1 " +
            "-addext basicConstraints=critical,CA:TRUE -keyout \"" + Path.Combine(dir, "key.pem") + "\" -out \"" + Path.Combine(dir, "cert.pem") + "\"");
        // Adds the new certificate to the user's Mono certificate store, so the game's SmtpClient
        // accepts the server's certificate.
        Run("cert-sync", "--user \"" + Path.Combine(dir, "cert.pem") + "\"");
        // The script is passed inside double quotes, so it must contain no double quotes; its
        // arguments are the certificate directory, the login and the password the server accepts.
        var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-W ignore -c \"" + SmtpServer + "\" \"" + dir + "\" game@localhost feedback")
        { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Waits for the script's ready line, so the game does not connect before the server is
        // listening.
        Assert.Equal("ready", server.StandardOutput.ReadLine());
        return server;
    }

    [Fact]
    public void FeedbackIsMailedToTheSmtpServerAndAMalformedAddressIsRefused()
    {
        // Mail lands in its own data directory, away from the game's.
        string dir = World();
        string mail = Play.NewDataDir();
        // The server is killed in the finally block, so it stops even when the session throws.
        var server = StartSmtpServer(mail);
        string output;
        try
        {
            // A malformed address turns the field red and disables sending; a valid one is kept as
            // typed for display, lowercased as the input value, and enables sending; the feedback
            // is then sent.
            output = Play.Run(dir,
                "type StatisticsScript.FeedBackSender.gameObject alice@@example\nclick StatisticsScript.CheckMail StatisticsScript.FeedBackSender.gameObject\n" +
                "show StatisticsScript.FeedBackSender.gameObject.components[3].color\nshow StatisticsScript.FeedBackSendBtn.components[1].interactable\n" +
                "type StatisticsScript.FeedBackSender.gameObject Alice@Example.com\nclick StatisticsScript.CheckMail StatisticsScript.FeedBackSender.gameObject\n" +
                "show StatisticsScript.FeedBackSender.gameObject\nshow StatisticsScript.FeedBackSendBtn.components[1].interactable\n" +
                "type StatisticsScript.FeedBackMsg Love the cartoons, more sport please!\nclick StatisticsScript.SendFeedBack\nshow DialoguePopup.DiscriptionText_txt\n");
        }
        finally { server.Kill(); server.WaitForExit(); }
        Assert.Contains("components[3].color: {\"r\":1.0,\"g\":0.0,\"b\":0.0", output);
        Assert.Contains("FeedBackSendBtn.components[1].interactable: false", output);
        Assert.Contains("FeedBackSender.gameObject: active text=\"Alice@Example.com\" input=\"alice@example.com\"", output);
        Assert.Contains("FeedBackSendBtn.components[1].interactable: true", output);
        Assert.Contains("FeedBack has been sent", output);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Thank you! Your feedback was sent.\"", output);
        // Exactly one message must be in the maildir's new folder; line endings are normalized so
        // the checks can use newlines.
        string received = File.ReadAllText(Directory.GetFiles(Path.Combine(mail, "maildir", "new")).Single()).Replace("\r\n", "\n");
        // The subject carries Alice's server id after the game's name.
        Assert.Contains("Subject: LiveTVTycoon FeedBack - " + Alice, received);
        Assert.Contains("To: feedback@localhost", received);
        Assert.Contains("Sender Mail: Alice@Example.com", received);
        Assert.Contains("Player FeedBack: \n\nLove the cartoons, more sport please!", received);
    }
}
