/*
 * Shows one-time tutorial popups for individual game screens, mostly only after the main tutorial
 * is finished. Each public First* entry point checks a PlayerPrefs flag named after its screen.
 * When the flag is already set, it hides the tutorial character. Otherwise it writes the flag,
 * fills TutorialCharacterText with a localized string through LocalizationManager, shows the
 * character with the DontClick blocker, and hides NextClick until EnableNextClick runs one second
 * later through Invoke. DisableCharacter is the counterpart that hides the character and the
 * blocker again.
 */
using UnityEngine;
using UnityEngine.UI;


public class FirstTimeTutorialOtherPages : MonoBehaviour
{
    /// <summary>
    /// Animator on the tutorial character; only DisableCharacter uses it.
    /// </summary>
    public Animator TutorialCharacterAnimator;
    public GameObject TutorialCharacter;
    /// <summary>
    /// Continue control. Every popup hides it first and only EnableNextClick shows it again, so a
    /// popup cannot be dismissed during its first second.
    /// </summary>
    public GameObject NextClick;
    /// <summary>
    /// Blocker shown with every message and hidden only by DisableCharacter.
    /// </summary>
    public GameObject DontClick;
    /// <summary>
    /// Static handle that other scripts call through, as StudioEntryController does. It is a plain
    /// field, so whatever sets it must run before those calls.
    /// </summary>
    public static FirstTimeTutorialOtherPages FirstTimeTutorialOtherPagesScript;
    public PersianText TutorialCharacterText;


    /// <summary>
    /// Does nothing until Tutorial.IsTutorialCompleted is true, so calls made during the main
    /// tutorial neither show the message nor use up the flag.
    /// </summary>
    public void FirstDressingRoom()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            // A later visit only hides the character; DontClick is left as it is.
            if (PlayerPrefs.HasKey("FirstDressingRoom"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                // The flag is written before the message is shown, so the popup appears at most
                // once per PlayerPrefs store, whether or not the player reads it.
                PlayerPrefs.SetInt("FirstDressingRoom", 1);
                FirstDressingRoomMessage();
                NextClick.SetActive(false);
                // Invoke finds the method by its string name, so renaming EnableNextClick breaks
                // this delay without a compile error; the same holds for every Invoke call in this
                // class.
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    /// <summary>
    /// Unlike the other entry points it ignores Tutorial.IsTutorialCompleted, so it can fire and
    /// set its flag during the main tutorial. It sets its text inline rather than through a Message
    /// helper.
    /// </summary>
    public void FirstArchiveFull()
    {
        if (PlayerPrefs.HasKey("FirstArchiveFull"))
        {
            TutorialCharacter.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("FirstArchiveFull", 1);
            LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_ArchiveFull"));
            TutorialCharacter.SetActive(true);
            NextClick.SetActive(false);
            DontClick.SetActive(true);
            Invoke("EnableNextClick", 1f);
        }
    }

    public void FirstInvestment()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstInvestment"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstInvestment", 1);
                FirstInvestmentMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstPromote()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstPromote"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstPromote", 1);
                FirstPromoteMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstFastForward()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstFastForward"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstFastForward", 1);
                FirstFastForwardMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstContracts()
    {
    }
    public void FirstLeaderBoard()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstLeaderBoard"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstLeaderBoard", 1);
                FirstLeaderBoardMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstRanking()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstRanking"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstRanking", 1);
                FirstRankingMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstDailyQuest()
    {
    }
    public void FirstPlayerInfo()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstPlayerInfo"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstPlayerInfo", 1);
                FirstPlayerInfoMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstTelecastInfo()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstTelecastInfo"))
            {

                TutorialCharacter.SetActive(false);
            }
            else
            {
                PlayerPrefs.SetInt("FirstTelecastInfo", 1);
                FirstTelecastInfoMessage();
                NextClick.SetActive(false);
                Invoke("EnableNextClick", 1f);
            }
        }
    }
    public void FirstCommercialSugestionStudio()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstCommercialSugestionStudio"))
            {

                TutorialCharacter.SetActive(false);
            }
            else
            {
                // Seeds the counter so the read below starts from 0; the first call then stores 1.
                if (!PlayerPrefs.HasKey("FirstCommercialSugestionStudioCounter"))
                {
                    PlayerPrefs.SetInt("FirstCommercialSugestionStudioCounter", 0);
                }
                PlayerPrefs.SetInt("FirstCommercialSugestionStudioCounter", PlayerPrefs.GetInt("FirstCommercialSugestionStudioCounter") + 1);
                // The message shows only when the stored count reaches exactly 9, that is, on the
                // ninth call after the tutorial. Calls one to eight change nothing on screen, and
                // once the flag is set the counter is no longer read or advanced.
                if (PlayerPrefs.GetInt("FirstCommercialSugestionStudioCounter") == 9)
                {
                    PlayerPrefs.SetInt("FirstCommercialSugestionStudio", 1);
                    LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_CommercialSugestion"));
                    TutorialCharacter.SetActive(true);
                    NextClick.SetActive(false);
                    DontClick.SetActive(true);
                    Invoke("EnableNextClick", 1f);
                }
            }
        }
    }
    public void FirstNewStudio()
    {
        if (Tutorial.IsTutorialCompleted)
        {
            if (PlayerPrefs.HasKey("FirstNewStudio"))
            {
                TutorialCharacter.SetActive(false);
            }
            else
            {
                if (!PlayerPrefs.HasKey("FirstNewStudioCounter"))
                {
                    PlayerPrefs.SetInt("FirstNewStudioCounter", 0);
                }
                // Same counter scheme as the commercial suggestion popup, with its own key and
                // threshold.
                PlayerPrefs.SetInt("FirstNewStudioCounter", PlayerPrefs.GetInt("FirstNewStudioCounter") + 1);
                // Appears on the fifteenth visit.
                if (PlayerPrefs.GetInt("FirstNewStudioCounter") == 15)
                {
                    PlayerPrefs.SetInt("FirstNewStudio", 1);
                    LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_NewStudio"));
                    TutorialCharacter.SetActive(true);
                    NextClick.SetActive(false);
                    DontClick.SetActive(true);
                    Invoke("EnableNextClick", 1f);
                }
            }
        }
    }
    //----------------------------------------------------Methods".
    public void FirstDressingRoomMessage()
    {
        // The Message helpers only set the text and show the character and blocker; the caller
        // handles the flag and the NextClick delay.
        LocalizationManager.Instance.SetManualText(TutorialCharacterText,LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_DressingRoom"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstInvestmentMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_Investments"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstPromoteMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_Boosters"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstEquipmentMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_Equipments"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstFastForwardMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_BuyFastForward"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstLeaderBoardMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_LeaderBoard"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstRankingMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_Ranking"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstPlayerInfoMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_PlayerInfo"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void FirstTelecastInfoMessage()
    {
        LocalizationManager.Instance.SetManualText(TutorialCharacterText, LocalizationManager.Instance.GetCodeText("Tutorials_FirstTime_TelecastInfo"));
        TutorialCharacter.SetActive(true);
        DontClick.SetActive(true);
    }
    public void DisableCharacter()
    {
        // Calls the animator while the character is still active, then hides the character and the
        // DontClick blocker that each message turned on.
        TutorialCharacterAnimator.Play(0);
        TutorialCharacter.SetActive(false);
        DontClick.SetActive(false);
    }
    public void EnableNextClick()
    {
        // Target of the one-second Invoke calls above.
        NextClick.SetActive(true);
    }

}
