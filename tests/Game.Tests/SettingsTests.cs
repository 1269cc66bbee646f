/*
 * These tests drive the game through text scripts of click, type, show, wait and drag commands and
 * check the captured output for log lines and "name: value" reports. Most tests start from a fresh
 * data directory, prefix their script with Main, and match substrings or regular expressions in
 * what Play.Run returns. Tests that call Play.Run twice on one directory check that the second run
 * reads back state the first run left there. The last two tests bypass scripts: InProcess adds a
 * component to a new GameObject, steps frames and returns whatever was written to the console.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>Sound and settings, the small UI parts, the cheats and the makers' tools.</summary>
public class SettingsTests
{
    /// <summary>
    /// Every script below opens with this command; its trailing newline lets the test's own
    /// commands be appended directly.
    /// </summary>
    const string Main = "click ClientScript.GoOffline\n";

    [Fact]
    public void TheMusicStartsAndEverySoundReachesTheSoundDevice()
    {
        // The snapshot parameter is set to 1 before the click sound is requested, and both FMOD
        // parameters are expected to read 1.
        string output = Play.Run(Play.NewDataDir(), Main + "click MusicController.ChangeSnapshotParam 1\nclick MusicController.PlayClickBtnSFX\n");
        // Matching is by substring, so these log lines may appear in any order or be interleaved
        // with others.
        Assert.Contains("FMOD: start event:/MusicController/Musics_EventRef", output);
        Assert.Contains("parameter ToSnapshot = 1", output);
        Assert.Contains("parameter MuteForStudio = 1", output);
        Assert.Contains("FMOD: one-shot event:/MusicController/ButtonClickSfxEventRef", output);
        // The live TV's clip plays its action's sound.
        Assert.Contains("FMOD: start event:/DataHandler/AnimationAction_audios[", output);
    }

    [Fact]
    public void TheVolumesSetTheBusesAndAreThereAfterARestart()
    {
        // Both runs share this directory, so the second run can only show 0.25 and 0.75 if the
        // first run's volumes were kept.
        string dir = Play.NewDataDir();
        string first = Play.Run(dir, Main + "type MusicAndSFXVolumeMenu.MusicSlider 0.25\nclick MusicAndSFXVolumeMenu.ChangeMusicVolume\n" +
            "type MusicAndSFXVolumeMenu.SFXSlider 0.75\nclick MusicAndSFXVolumeMenu.ChangeSFXVolume\n");
        Assert.Contains("FMOD: bus:/Music volume 0.25", first);
        Assert.Contains("FMOD: bus:/SFX volume 0.75", first);
        // A music volume of 0.25 is expected to be reported as the low-music design event.
        Assert.Contains("GameAnalytics: design event Setting:SetMusicVolumeToLow", first);
        // This run changes nothing; it only shows the slider values it loaded.
        string second = Play.Run(dir, Main + "show MusicAndSFXVolumeMenu.MusicSlider\nshow MusicAndSFXVolumeMenu.SFX_Volume\n");
        Assert.Contains("MusicAndSFXVolumeMenu.MusicSlider: 0.25", second);
        Assert.Contains("MusicAndSFXVolumeMenu.SFX_Volume: 0.75", second);
    }

    [Fact]
    public void RateUsAndFollowUsOpenTheStoreAndTheChannel()
    {
        string output = Play.Run(Play.NewDataDir(), Main + "click SettingsButtons.RateUs_btnOnClick\nclick SettingsButtons.FallowUs_btnOnClick\n");
        // Only the prefix is checked, so whatever follows the id marker does not matter.
        Assert.Contains("open bazaar://details?id=", output);
        Assert.Contains("Application.OpenURL: https://t.me/example_channel", output);
    }

    [Fact]
    public void TheCreditsScrollAndStartFromTheTopWhenOpenedAgain()
    {
        // The credits are opened, left for 100 waits and read, then closed, reopened and read
        // again without waiting.
        string output = Play.Run(Play.NewDataDir(), Main +
            "click CreditsScrolling.gameObject.SetActive on\nwait 100\nshow CreditsScrolling.RectTrfm.localPosition.y\n" +
            "click CreditsScrolling.gameObject.SetActive off\nclick CreditsScrolling.gameObject.SetActive on\nshow CreditsScrolling.RectTrfm.localPosition.y\n");
        // After the wait the credits have scrolled to 2150; reopening puts them back at 30.
        Assert.Contains("CreditsScrolling.RectTrfm.localPosition.y: 2150", output);
        Assert.Contains("CreditsScrolling.RectTrfm.localPosition.y: 30", output);
    }

    [Fact]
    public void TabsOptionsAndCupsShowTheChosenOne()
    {
        string output = Play.Run(Play.NewDataDir(), Main +
            "click ToggleColor.ChangeColor 2\nshow ToggleColor.options[2].color.g\nshow ToggleColor.options[0].color.g\n" +
            "click ToggleOptions.ChangeSprite 1\nshow ToggleOptions.optionsGameImage[1]\nshow ToggleOptions.optionsGameImage[0]\n" +
            "click toggleCupsDescription.ChangeCupsDescription 1\nshow toggleCupsDescription.textField\n" +
            "click ToggleSprites[1].ChangeSprite\nshow ToggleSprites.optionsGameObjects[0].transform.sizeDelta.y\nshow ToggleSprites.optionsGameObjects[1].transform.sizeDelta.y\n" +
            "click TogglePages[1].ChangeSprite\nshow TogglePages.optionsGameObjects[0].1\nshow TogglePages.optionsGameObjects[1].1\n" +
            "show LivePageInitializer.LivePageBtn_toggle\nshow Tutorial.LivePage_toggle\n");
        // The trailing newline anchors the value, so "1" cannot match a longer number such as
        // "1.5".
        Assert.Contains("ToggleColor.options[2].color.g: 1\n", output);
        Assert.Contains("ToggleColor.options[0].color.g: 0.5\n", output);
        Assert.Contains("ToggleOptions.optionsGameImage[1]: image ToggleOptions.enabledSprites", output);
        Assert.Contains("ToggleOptions.optionsGameImage[0]: image ToggleOptions.disabledSprites", output);
        Assert.Contains("toggleCupsDescription.textField: \"Steam cup\"", output);
        // After tab 1 is chosen, the chosen tab is 133 high and the other stays at 119.
        Assert.Contains("ToggleSprites.optionsGameObjects[0].transform.sizeDelta.y: 119", output);
        Assert.Contains("ToggleSprites.optionsGameObjects[1].transform.sizeDelta.y: 133", output);
        // After page 1 is chosen, child 1 of object 0 is reported active and child 1 of object 1
        // inactive.
        Assert.Contains("TogglePages.optionsGameObjects[0].1: RectTransform on Child1 (active)", output);
        Assert.Contains("TogglePages.optionsGameObjects[1].1: RectTransform on Child1 (inactive)", output);
        Assert.Contains("LivePageInitializer.LivePageBtn_toggle: on", output);
        Assert.Contains("Tutorial.LivePage_toggle: on", output);
    }

    [Fact]
    public void TheExtraDropDownOpensAndCloses()
    {
        // This pair of shows runs after the first and second presses: the drop-down's state and
        // the third button's interactable flag.
        const string dropDown = "show OpenCloseExtrabtn.transform.parent.1\nshow OpenCloseExtrabtn.Buttons[2].interactable\n";
        string output = Play.Run(Play.NewDataDir(), Main +
            "click OpenCloseExtrabtn.ChangeExtraBtnState\n" + dropDown + "click OpenCloseExtrabtn.ChangeExtraBtnState\n" + dropDown +
            "click OpenCloseExtrabtn.ChangeExtraBtnState\nclick OpenCloseExtrabtn.Deactivation\nshow OpenCloseExtrabtn.transform.parent.1\n");
        // Opened, closed by a second press, opened again and closed by Deactivation.
        Assert.Matches("drop-down \\(active\\)\n(.|\n)*interactable: true\n(.|\n)*drop-down \\(inactive\\)\n(.|\n)*interactable: false\n", output);
        // Exactly two inactive reports are expected: one after the second press and one after
        // Deactivation following the third press.
        Assert.Equal(2, Regex.Matches(output, "RectTransform on drop-down \\(inactive\\)").Count);
    }

    [Fact]
    public void DismissedNewBadgesStayHiddenAfterARestart()
    {
        string dir = Play.NewDataDir();
        string badges = "show DataHandler.DataHandlerScript.NewIcon_Investments\nshow DataHandler.DataHandlerScript.NewIcon_Boosters\n";
        // The first run dismisses one badge; the second run only shows both badges.
        Play.Run(dir, Main + "click DeactiveNewIcon.DeactiveIcon\n");
        string output = Play.Run(dir, Main + badges);
        Assert.Contains("NewIcon_Investments: inactive", output);
        // Boosters staying active shows that dismissing one badge leaves the others alone.
        Assert.Contains("NewIcon_Boosters: active", output);
    }

    [Fact]
    public void TheControlsBadgeHidesOnceAllFourAreDismissed()
    {
        // Controls is shown after the first dismissal and again after the remaining three, indices
        // 1 to 3.
        string output = Play.Run(Play.NewDataDir(), Main +
            "click DeactiveNewIcon.DeactiveIcon\nshow DataHandler.DataHandlerScript.NewIcon_Controls\n" +
            "click DeactiveNewIcon[1].DeactiveIcon\nclick DeactiveNewIcon[2].DeactiveIcon\nclick DeactiveNewIcon[3].DeactiveIcon\nshow DataHandler.DataHandlerScript.NewIcon_Controls\n");
        // Both reports are required: active after one of four dismissals, inactive after all four.
        Assert.Contains("NewIcon_Controls: active", output);
        Assert.Contains("NewIcon_Controls: inactive", output);
    }

    [Fact]
    public void AnInputFieldIsClearedForTheNextEntry()
    {
        string output = Play.Run(Play.NewDataDir(), Main +
            "type InviteFriendManager.FirendIDInputField ABC123\nclick ResetTextForInputField.ResetText InviteFriendManager.FirendIDInputField\n" +
            "show InviteFriendManager.FirendIDInputField\n");
        // The quoted empty string is how the cleared field is reported.
        Assert.Contains("InviteFriendManager.FirendIDInputField: \"\"", output);
    }

    [Fact]
    public void AScrolledPageGoesBackToItsStartWhenReset()
    {
        // The content is moved 300 down, then reset with a scrollbar value of 0.5.
        string output = Play.Run(Play.NewDataDir(), Main +
            "click ScrollbarReset.P1Content.transform.Translate 0,-300,0\nshow ScrollbarReset.P1Content.transform.localPosition.y\n" +
            "click ScrollbarReset.ResetScrollbar 0.5\nshow ScrollbarReset.P1Content.transform.localPosition.y\n");
        Assert.Contains("ScrollbarReset.P1Content.transform.localPosition.y: -300", output);
        // The reset brings y from -300 back to 0.
        Assert.Contains("ScrollbarReset.P1Content.transform.localPosition.y: 0", output);
    }

    [Fact]
    public void APushedNotificationIsCancelledAtTheNextStart()
    {
        string dir = Play.NewDataDir();
        // The first run schedules notification 0 for 3600 seconds later.
        string first = Play.Run(dir, Main + "click OfflineNotification.PushNotification Come-back 3600\n");
        Assert.Contains("LocalNotification: notification 0 in 3600 s", first);
        // The second run has only Main, so the cancel of notification 0 comes from starting up
        // alone.
        Assert.Contains("LocalNotification: cancel 0", Play.Run(dir, Main));
    }

    [Fact]
    public void TheCheatsAddXpAndMoneyShownAtOnce()
    {
        string output = Play.Run(Play.NewDataDir(), Main +
            "click CheatCodes.MoneyMakerBtn_onClicked\nshow DataHandler.CoinsText\nshow DataHandler.GemsText\nclick CheatCodes.XPMaker_onClicked\nshow DataHandler.TotalEarnedXP\n");
        // Coins are expected as 1000000000 and gems as 1000000, both as plain digits.
        Assert.Contains("DataHandler.CoinsText: \"1000000000\"", output);
        Assert.Contains("DataHandler.GemsText: \"1000000\"", output);
        Assert.Contains("DataHandler.TotalEarnedXP: 100", output);
    }

    /// <summary>
    /// Runs a component outside any scripted session and returns the console text it wrote.
    /// </summary>
    static string InProcess(Action<GameObject> add)
    {
        // Each call points the engine at a data directory of its own.
        Engine.SetDataDir(Play.NewDataDir());
        var log = new StringWriter();
        var stdout = Console.Out;
        // Console output is swapped for a StringWriter; the finally restores it even if add or a
        // frame throws.
        Console.SetOut(log);
        try
        {
            add(new GameObject("tool"));
            // Exactly five frames are stepped; anything the component writes later is not
            // captured.
            for (int i = 0; i < 5; i++) Engine.Frame();
        }
        finally { Console.SetOut(stdout); }
        return log.ToString();
    }

    /// <summary>No scene is known to hold the makers' report tool: it runs on an object of its own.</summary>
    [Fact]
    public void TheMakersDailyReportAnswersWithTheDaysLink()
    {
        string output = InProcess(go => go.AddComponent<GetDataReportFromServer>());
        // The expected file name is built from the local date in yyyy-MM-dd form.
        Assert.Contains("Daily-New-User-History-Report-" + DateTime.Now.ToString("yyyy-MM-dd") + ".csv", output);
        Assert.Contains("Successfull", output);
    }

    [Fact]
    public void TheLeftoverLocalizationScriptSkipsItsMissingFileAndTheGameGoesOn()
    {
        // The only check is that no exception text was written during the five frames.
        string output = InProcess(go => go.AddComponent<LocalizationScript>());
        Assert.DoesNotContain("Exception", output);
    }
}
