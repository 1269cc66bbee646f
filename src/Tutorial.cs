/*
 * Runs a staged, scripted walkthrough of the game. A talking TV character, a spotlight cut-out and
 * a pointing hand are placed step by step while the code presses the real game buttons.
 * TutorialState picks one of six stages and TutorialSubState the step within it. Next_Click and
 * ClickHere_Click raise the sub-state through AddState and call StateSwitch, and Update also
 * advances on a drag, a mouse release, a fast-forward flag, a new telecast or an opened pack.
 * Stages usually end by clearing their own quest flag, raising TutorialState and hiding the object
 * until ClaimTutorialReward pays and reactivates it, and OnEnable then starts the next stage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;




/// <summary>
/// Awake stores whichever instance wakes last in TutorialScript, and all instances share the static
/// progress fields. The scene therefore relies on a single Tutorial component driving the steps,
/// because two would advance the same TutorialState and TutorialSubState.
/// </summary>
public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The stage-opening steps read TutorialRewardSprite through this handle as well
    /// as through the instance itself, so both refer to the same sprites only while one Tutorial
    /// exists.
    /// </summary>
    public static Tutorial TutorialScript = null;
    /// <summary>
    /// Read in Awake from the saved key and set true only by stage five's last step. When it is
    /// true at load, Awake deactivates the object before Start, so no stage step runs for a
    /// finished tutorial.
    /// </summary>
    public static bool IsTutorialCompleted = false;
    /// <summary>
    /// In the shown code it runs from 0 to 6. StateSwitch has a case for each of 0 through 5, every
    /// stage-ending step adds one, and stage five's last step lifts it to 6, a value no case
    /// handles.
    /// </summary>
    public static int TutorialState;    // Tutorial state could be start or finally tutorial.
    /// <summary>
    /// Only AddState raises it. Awake, the stage-ending steps and stage five's final step put it
    /// back to 0, so every stage begins at its case 0.
    /// </summary>
    public static int TutorialSubState; // Every step that player gets in tutorial.
    /// <summary>
    /// Read only by ClaimTutorialReward as the upper bound for a claim. With the default of 5,
    /// state 6 after completion can no longer pay or reactivate anything.
    /// </summary>
    public int MaxTutorialStates = 5;
    /// <summary>
    /// Seconds passed to Invoke before AcitveNextBtn shows the Next button. StateSwitch hides the
    /// button first, so each step that ends with that Invoke makes the player wait this long before
    /// moving on.
    /// </summary>
    public int NextBtnDelay_sec;
    /// <summary>
    /// Holds five flags, one per stage quest, indexed by the stage that set the quest. A stage end
    /// clears the flag at its own number and then raises TutorialState, so OnEnable,
    /// ClaimTutorialReward and each stage's first step test TutorialState - 1. For example, ending
    /// stage 2 clears flag 2, and at state 3 flag 2 is what decides whether stage three may start.
    /// </summary>
    public static bool[] TutorialQuestIsDones;
    /// <summary>
    /// Set and saved as 1 when stage one ends, and set and saved as 0 when StartStageOne runs.
    /// </summary>
    public static bool EndOfStageOne = false;
    /// <summary>
    /// Maximum distance the hand moves per frame. Update passes it to MoveTowards without
    /// multiplying by deltaTime, so the glide time depends on frame rate. For example, a 600-unit
    /// glide at 20 per frame takes 30 frames, which is half a second at 60 fps and one second at 30
    /// fps.
    /// </summary>
    public float HandRepositioningSpeed;

    /// <summary>
    /// True from PositionClickHere until ClickHere_Click. While it is true, Update pulls the hand
    /// toward HandTargetPosition every frame, even after it has arrived.
    /// </summary>
    private static bool IsRepositioningHand = false;
    /// <summary>
    /// World position captured once, when PositionClickHere is called. If the target then moves
    /// with a scrolling page, the hand still heads for the point it had at that moment.
    /// </summary>
    private static Vector3 HandTargetPosition;

    /// <summary>
    /// The TV character and its speech bubble share one transform. Steps place it by copying an
    /// anchor's world position onto it and show or hide both together.
    /// </summary>
    [Header("TV Man and Speech Bubble:")]
    public RectTransform TVManAndBubble_trf;
    public Image TVMan_img;
    /// <summary>
    /// All bubble text goes through LocalizationManager.SetManualText, usually followed by
    /// switching this object off and on.
    /// </summary>
    public PersianText SpeechBubble_txt;
    public Image SpeechBubble_img;
    /// <summary>
    /// Only index 0 is read in this file. It is set at the start of stages zero, four and five and
    /// at stage one step 8.
    /// </summary>
    public Sprite[] SpeechBubbleSprite;
    /// <summary>
    /// Switched per step. It is mostly off where a spotlight or the hand must leave the scene
    /// visible, and on for plain talk steps.
    /// </summary>
    public GameObject BubbleBackground_go;
    /// <summary>
    /// StateSwitch hides it at the top of every call, and only the delayed AcitveNextBtn shows it
    /// again. A step without that Invoke must therefore advance another way: the hand, an Update
    /// check, the name coroutine, or its own AddState call.
    /// </summary>
    public Button NextBtn;

    [Space()]
    public GameObject CantInteractLayer_go;
    /// <summary>
    /// The coin and gem particle parent is moved here before the bursts at stage zero step 13,
    /// stage one step 23, stage two step 7 and stage five step 0. ClaimTutorialReward uses the
    /// quest-done banner's position instead.
    /// </summary>
    public Transform CoinParticlePosition;
    /// <summary>
    /// This is the pointing hand. Most steps place it with PositionClickHere, so it glides in from
    /// the screen centre, while stage four sets its position directly.
    /// </summary>
    public RectTransform ClickHerebtn_trf;
    /// <summary>
    /// Shown only at stage zero step 19, with its Button made non-interactable, so it acts as a
    /// hint and not as a control. Start, stage zero step 20 and stage five's first step hide it.
    /// </summary>
    public RectTransform HoldHerebtn_trf;
    /// <summary>
    /// Every spotlight step sets its size, position and scale together. Whatever a step leaves
    /// unset keeps the value from the previous spotlight step.
    /// </summary>
    public RectTransform SpotLight_trf;
    /// <summary>
    /// Carries both the InputField read by setDisplayNameInTutorial and the Image turned red when
    /// the name is not accepted.
    /// </summary>
    public Transform InputField_trf;
    public PersianText ChannelName_txt;
    /// <summary>
    /// Reward per quest index 0 to 4. It is shown in TutorialRewardText and paid by
    /// ClaimTutorialReward, with index 0 paid as coins and every other index as gems. It needs at
    /// least five entries, because the stage ends index it by stage number up to 4.
    /// </summary>
    public int[] QuestRewardsAmount;
    /// <summary>
    /// Copied into SendAnalytics.Instance in Awake, before any stage step calls the analytics
    /// methods.
    /// </summary>
    public SendAnalytics SendAnalyticsScript;

    [Header("TV Man Gesture")]
    public Sprite Gesture_TVman_Coins;
    public Sprite Gesture_TVman_Evil;
    public Sprite Gesture_TVman_Explaining;
    public Sprite Gesture_TVman_Explaining_Left;
    public Sprite Gesture_TVman_Fans;
    public Sprite Gesture_TVman_Gems;
    public Sprite Gesture_TVman_Happy;
    public Sprite Gesture_TVman_Hi;
    public Sprite Gesture_TVman_LevelUp;
    public Sprite Gesture_TVman_Loved;
    public Sprite Gesture_TVman_Noise;
    public Sprite Gesture_TVman_Pointing2;
    public Sprite Gesture_TVman_Pointing2_Left;
    public Sprite Gesture_TVman_Pointing_Right;
    public Sprite Gesture_TVman_Pointing_Left;
    public Sprite Gesture_TVman_Question;
    public Sprite Gesture_TVman_Sad;
    public Sprite Gesture_TVman_Scared;
    public Sprite Gesture_TVman_sigh;
    public Sprite Gesture_TVman_Sigh2;
    public Sprite Gesture_TVman_Thinking;
    public Sprite Gesture_TVman_Thinking2;
    public Sprite Gesture_TVman_wondering;
    public Sprite Gesture_TVman_wondering2;



    /// <summary>
    /// These are anchors only. Steps copy one of their world positions onto TVManAndBubble_trf, so
    /// moving an anchor in the scene moves the character for every step that uses it.
    /// </summary>
    [Header("TV Man positions:")]
    public RectTransform TVpos_MiddleUp_trf;
    public RectTransform TVpos_MiddleNearUp_trf;
    public RectTransform TVpos_Middle_trf;
    public RectTransform TVpos_MiddleNearDown_trf;
    public RectTransform TVpos_MiddleDown_trf;

    /// <summary>
    /// These are hand targets. Their world position is read once per PositionClickHere call, or
    /// copied straight onto the hand in stage four.
    /// </summary>
    [Header("Click here positions:")]
    public RectTransform ClickArchive_trf;
    public RectTransform ClickAgency_trf;
    public RectTransform ClickFirstAgencyTele_trf;
    public RectTransform ClickYes_trf;
    public RectTransform ClickLivePage_trf;
    public RectTransform HoldHerePos_trf;
    public RectTransform ClickFastForward_trf;
    public RectTransform ClickStudioPage_trf;
    public RectTransform ClickFirstStudio_trf;
    public RectTransform ClickStudioNext_trf;
    public RectTransform ClickStudioCategory_trf;
    public RectTransform ClickStudioEquipment_trf;
    public RectTransform ClickStudioLength_trf;
    public RectTransform ClickStudioEpisode_trf;
    public RectTransform ClickStudioPayGem_trf;
    public RectTransform ClickStudioArchiveTele_trf;
    public RectTransform ClickControlPage_trf;
    public RectTransform ClickControlEquipment_trf;
    public RectTransform ClickEquipmentsNext_trf;
    public RectTransform ClickEquipmentsBuy_trf;
    public RectTransform ClickReputationPage_trf;
    public RectTransform ClickShopBtn_trf;
    public RectTransform ClickPackBtn_trf;

    /// <summary>
    /// Spotlight centres. The matching sizes are literals in StateSwitch, so moving a centre here
    /// without changing its size can misplace the cut-out.
    /// </summary>
    [Header("Spot light positions:")]
    public RectTransform TVPos_trf;
    public RectTransform SchedulePaperPos_trf;
    public RectTransform CurrenciesPos_trf;
    public RectTransform ClockPos_trf;
    public RectTransform EmptySlotsPos_trf;
    public RectTransform InTheArchivePos_trf;
    public RectTransform FastForwardPos_trf;
    public RectTransform FastForwardingTVPos_trf;
    public RectTransform QuestsPos_trf;
    public RectTransform StudioPagePos_trf;
    public RectTransform FirstStudioPos_trf;
    public RectTransform StudioMakingBtnsPos_trf;
    public RectTransform ControlsPagePos_trf;
    public RectTransform EquipmentScreenPos_trf;
    public RectTransform LeaderBoardPos_trf;
    public RectTransform RankingPos_trf;
    public RectTransform MobileAnimationPos_trf;
    public RectTransform ShopBtnPos_trf;
    public RectTransform ShopScrollViewPos_trf;
    public RectTransform FirstPackPos_trf;

    [Space()]
    [Header("Game objects:")]
    public GameObject QuestBoard;
    public GameObject FirstTimeBackground_go;
    public GameObject ControlsPageBtn_go;
    public GameObject StudioPageBtn_go;
    public GameObject AgencyPageBtn_go;
    public GameObject ReputationBtn_go;
    public GameObject Live_go;
    public GameObject LevelUpPopUp_go;
    public GameObject Equipment_go;
    public GameObject DialogpopUp_go;
    public GameObject Shop_go;
    public GameObject Setting_go;
    public GameObject ProfileInfo_go;
    public GameObject ChannelIconPopUp_go;
    public GameObject DailyQuest_go;
    /// <summary>
    /// Quest-done banner. Each stage's first step shows it when the previous quest flag is set, and
    /// each stage end hides it. Its position is also where ClaimTutorialReward starts the particle
    /// burst.
    /// </summary>
    public GameObject TutorialQuestDone_go;
    /// <summary>
    /// Quest notification icon. Awake shows it for a saved but unfinished tutorial. Steps show it
    /// near the end of each stage, and the final stage hides it.
    /// </summary>
    public GameObject TutorialQuestNotifyIcon_go;
    /// <summary>
    /// Awake hides the three share buttons while the tutorial is unfinished at state 4 or below.
    /// Stage four's end shows this one and the tele-info one again.
    /// </summary>
    public GameObject ShareInGamebtn_go;
    public GameObject ShareGifbtn_go;
    public GameObject ShareInGamebtnTeleInfo_go;

    [Space()]
    [Header("Rect transforms:")]
    public RectTransform livePageScroller;
    public RectTransform archivePageScroller;
    public RectTransform studioPageScroller;
    public RectTransform controlPageScroller;
    public RectTransform reputationPageScroller;

    [Space()]
    [Header("Buttons and toggles:")]
    public Toggle AgencyPage_toggle;
    public Toggle LivePage_toggle;
    public Toggle StudioPage_toggle;
    public Toggle ReputationPage_toggle;
    public Toggle ControlPage_toggle;
    /// <summary>
    /// Pressed from code at stage zero step 14, after the hand has pointed at the first agency
    /// telecast.
    /// </summary>
    public Button FirstAgencyItem;

    public Button DialoguePopupOnYes;
    public Button Fastforward_btn;
    public Button StudioFirstFloor_btn;
    public Button MakingTelecastClose_btn;
    public Button WorkingStudio_btn;
    public Button ReadyToArchiveFloor_btn;
    public Button Equipment_btn;
    public Button EquipmentNext_btn;
    public Button EquipmentBuy_btn;
    public Button EquipmentClose_btn;
    public Button Shop_btn;
    public Button Studio_Next_btn;
    public Button Studio_CookingCategory_btn;
    /// <summary>
    /// Stage one step 13 presses the Button on its first child, so the order of this list decides
    /// which entry the tutorial picks.
    /// </summary>
    public Transform Studio_Page2Content;
    public Button Studio_TeleLength_btn;
    public Button Studio_TeleEpisode_btn;

    [Space()]
    [Header("Texts:")]
    public PersianText TutorialQuestText;
    /// <summary>
    /// Plain-text reward amount, taken from QuestRewardsAmount. Each stage end and each OnEnable
    /// refresh while a quest is open set it.
    /// </summary>
    public Text TutorialRewardText;

    [Space()]
    [Header("Images and sprites:")]
    public Image TutorialRewardImage;
    /// <summary>
    /// Index 1 appears only with the stage-zero quest, whose reward ClaimTutorialReward pays in
    /// coins. Index 0 goes with every gem reward.
    /// </summary>
    public Sprite[] TutorialRewardSprite;

    [Space()]
    [Header("Scripts:")]
    public BusySudio WorkingFirstStudioScript;



    /// <summary>
    /// Set by ClaimTutorialReward and never cleared in this file. While it is set, Start skips the
    /// currency restore and does not hide the object.
    /// </summary>
    public bool JustClaimedTheReward;

    // Scrolling state of the pages
    private bool _isLivePageScrolling;
    /// <summary>
    /// Each page has a flag, a signed speed in local units per second and a target Y. Update moves
    /// the page while the flag is set, and clears the flag once Y reaches or passes the target in
    /// the direction the speed points.
    /// </summary>
    private int _scrollingSpeed;
    private float _endYScroll;
    private bool _isArchiveScrolling;
    private int _archiveScrollingSpeed;
    private float _archiveEndYScroll;
    private bool _isStudioScrolling;
    private int _studioScrollingSpeed;
    private float _studioEndYScroll;
    private bool _isControlScrolling;
    private int _controlScrollingSpeed;
    private float _controlEndYScroll;
    private bool _isReputationScrolling;
    private int _reputationScrollingSpeed;
    private float _reputationEndYScroll;

    private bool levelThreeBeforeQuest;



    /// <summary>
    /// Restores saved progress before any step runs. A finished tutorial deactivates its object at
    /// once. Having no completion key counts as not finished and keeps the quest icon hidden.
    /// </summary>
    void Awake()
    {
        // This is set first because stage steps call SendAnalytics.Instance, and this Awake may
        // itself run StateSwitch further down.
        SendAnalytics.Instance = SendAnalyticsScript;
        TutorialScript = this;
        if (PlayerPrefs.HasKey("IsTutorialCompleted"))
        {
            // Presence is tested with PlayerPrefs.HasKey, while the value is read through
            // DataAccessManager under the same key name.
            IsTutorialCompleted = DataAccessManager.Deserialize<bool>("IsTutorialCompleted");
            if (IsTutorialCompleted)
            {
                TutorialQuestNotifyIcon_go.SetActive(false);
                gameObject.SetActive(false);
                Comments.CanGetComment = true;
            }
            else
                TutorialQuestNotifyIcon_go.SetActive(true);
        }
        else
        {
            IsTutorialCompleted = false;
            TutorialQuestNotifyIcon_go.SetActive(false);
        }

        if (PlayerPrefs.HasKey("TutorialState"))
            TutorialState = PlayerPrefs.GetInt("TutorialState");
        else
            TutorialState = 0;
        

        // This overrides the value set above. State 0 blocks comments and any later state allows
        // them, so a completed tutorial at state 6 still allows them.
        if (TutorialState == 0)
            Comments.CanGetComment = false;
        if (TutorialState >= 1)
            Comments.CanGetComment = true;

        // With no saved flags, all five quests start open.
        if (PlayerPrefs.HasKey("TutorialQuestIsDones"))
            TutorialQuestIsDones = DataAccessManager.Deserialize<bool[]>("TutorialQuestIsDones");
        else
            TutorialQuestIsDones = new bool[5];

        // Sharing stays hidden until stage four ends. Stage four's last step shows two of these
        // buttons again.
        if(!IsTutorialCompleted&&TutorialState <=4)
        {
            ShareInGamebtn_go.SetActive(false);
            ShareGifbtn_go.SetActive(false);
            ShareInGamebtnTeleInfo_go.SetActive(false);
        }

        // A player who is already at level 3 while stage three's quest is still open at state 4
        // gets that quest marked done here. Coins and gems are first saved as the stage-three
        // snapshot, which Start reads back for state 4, so that restore leaves the balance as it
        // is. StateSwitch then runs stage four's current sub-state before the reset below.
        if (DataHandler.Level >= 3 && !TutorialQuestIsDones[3] && TutorialState == 4)
        {
            PlayerPrefs.SetInt("StageThreeCoins", DataHandler.Coins);
            PlayerPrefs.SetInt("StageThreeGems", DataHandler.Gems);
            TutorialQuestIsDones[3] = true;
            StateSwitch();
        }

        // Reset after any StateSwitch above, so Start always begins from the stage's first step.
        TutorialSubState = 0;
    }

    /// <summary>
    /// Runs once, the first time the object is active. It replays sub-state 0 of the current stage
    /// and restores that stage's currency snapshot and page buttons. For any stage after zero it
    /// then hides the object again, so the stage waits for its reward claim.
    /// </summary>
    void Start()
    {
        // This runs before the currency restore below, so any currency a step added here would be
        // overwritten. No stage's first step adds currency; stage five's only plays the gem
        // particles.
        StateSwitch();
        // Applies only when no flags were saved, and Awake already made five elements then.
        // Array.Resize keeps existing values, so the length stays 5.
        if (!PlayerPrefs.HasKey("TutorialQuestIsDones"))
            System.Array.Resize(ref TutorialQuestIsDones, 5);

        HoldHerebtn_trf.gameObject.SetActive(false);

        // When loading at stage two with flag 1 already set, equipment item 1 is marked as not
        // bought. This happens before stage two's steps run again, including the one that presses
        // the equipment Buy button.
        if (TutorialQuestIsDones[1] && TutorialState == 2)
        {
            DataHandler.EquipmentItems[1].IsBought = false;
        }

        // Currency is restored from the snapshot saved for the current stage. PlayerPrefs.GetInt
        // returns 0 when a key is missing, so a missing snapshot sets coins or gems to 0. The
        // cases also re-apply which page buttons that stage has unlocked. A Start that first runs
        // after a claim (the tutorial was hidden at load) keeps the reward just paid.
        if (!JustClaimedTheReward)
        switch (TutorialState)
        {
            case 1:   // Stage zero
                DataHandler.Coins = PlayerPrefs.GetInt("StageZeroCoins");
                DataHandler.Gems = PlayerPrefs.GetInt("StageZeroGems");
                AgencyPageBtn_go.SetActive(true);
                StudioPageBtn_go.SetActive(false);
                ReputationBtn_go.SetActive(false);
                ControlsPageBtn_go.SetActive(false);
                break;
            case 2:            // Stage one
                DataHandler.Coins = PlayerPrefs.GetInt("StageOneCoins");
                DataHandler.Gems = PlayerPrefs.GetInt("StageOneGems");
                AgencyPageBtn_go.SetActive(true);
                StudioPageBtn_go.SetActive(true);
                ReputationBtn_go.SetActive(false);
                ControlsPageBtn_go.SetActive(false);
                break;
            case 3:            // Stage two
                DataHandler.Coins = PlayerPrefs.GetInt("StageTwoCoins");
                DataHandler.Gems = PlayerPrefs.GetInt("StageTwoGems");
                AgencyPageBtn_go.SetActive(true);
                StudioPageBtn_go.SetActive(true);
                ControlsPageBtn_go.SetActive(true);
                ReputationBtn_go.SetActive(false);
                break;
            case 4:            // Stage three
                DataHandler.Coins = PlayerPrefs.GetInt("StageThreeCoins");
                DataHandler.Gems = PlayerPrefs.GetInt("StageThreeGems");
                AgencyPageBtn_go.SetActive(true);
                StudioPageBtn_go.SetActive(true);
                ControlsPageBtn_go.SetActive(true);
                ReputationBtn_go.SetActive(false);
                break;
            case 5:            // Stage four
                DataHandler.Coins = PlayerPrefs.GetInt("StageFourCoins");
                DataHandler.Gems = PlayerPrefs.GetInt("StageFourGems");
                AgencyPageBtn_go.SetActive(true);
                StudioPageBtn_go.SetActive(true);
                ControlsPageBtn_go.SetActive(true);
                ReputationBtn_go.SetActive(true);
                break;
        }

        // Stage zero plays visibly from load, so only its quest board is hidden. Later stages hide
        // the whole object unless a claim has just activated it. Within this file,
        // ClaimTutorialReward is what activates it again.
        if (TutorialState < 1)
            QuestBoard.SetActive(false);
        else
        {
            if(!JustClaimedTheReward)
                gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Runs on every activation, including the one made by ClaimTutorialReward. If the current
    /// stage's quest is still open, the object switches itself off and only the quest board's text,
    /// reward amount, sprite and page buttons are refreshed. If the quest is done, StateSwitch runs
    /// the current sub-state, which is 0 after a stage end.
    /// </summary>
    void OnEnable()
    {
        // State 0 has no earlier quest, so activation at state 0 does nothing here.
        if (TutorialState >= 1)
        {
            if ( !TutorialQuestIsDones[TutorialState - 1])
            {
                // Switching the object off inside OnEnable does not stop this method. The lines
                // below still run and fill the quest board for the stage that is waiting.
                gameObject.SetActive(false);

                // For example, at state 2 this shows QuestRewardsAmount[1], the same amount
                // ClaimTutorialReward later pays as gems.
                TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                switch (TutorialState)
                {
                    case 1:
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_Quest));
                        // Switching the text object off and on makes its components run OnDisable
                        // and OnEnable again after the new text is set. The same pair follows most
                        // text changes in this file.
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        AgencyPageBtn_go.SetActive(true);
                        StudioPageBtn_go.SetActive(false);
                        ReputationBtn_go.SetActive(false);
                        ControlsPageBtn_go.SetActive(false);
                        // Sprite 1 pairs with state 1, whose reward is coins. States 2 to 5 use
                        // sprite 0 and pay gems.
                        TutorialRewardImage.sprite = TutorialRewardSprite[1];
                        break;
                    case 2:
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        AgencyPageBtn_go.SetActive(true);
                        StudioPageBtn_go.SetActive(true);
                        ReputationBtn_go.SetActive(false);
                        ControlsPageBtn_go.SetActive(false);
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        break;
                    case 3:
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        AgencyPageBtn_go.SetActive(true);
                        StudioPageBtn_go.SetActive(true);
                        ControlsPageBtn_go.SetActive(true);
                        ReputationBtn_go.SetActive(false);
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        break;
                    case 4:
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        AgencyPageBtn_go.SetActive(true);
                        StudioPageBtn_go.SetActive(true);
                        ControlsPageBtn_go.SetActive(true);
                        ReputationBtn_go.SetActive(false);
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        break;
                    case 5:
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        AgencyPageBtn_go.SetActive(true);
                        StudioPageBtn_go.SetActive(true);
                        ControlsPageBtn_go.SetActive(true);
                        ReputationBtn_go.SetActive(true);
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        break;
                }
            }
            else
            {
                // The quest is done, so the stage's scripted steps begin. This is normally reached
                // right after ClaimTutorialReward sets the object active.
                StateSwitch();
            }
        }
    }

    /// <summary>
    /// Per frame, this handles the optional debug logging, the page scroll animations, the hand
    /// glide, and the automatic advances for steps that have no Next button.
    /// </summary>
    void Update()
    {
        #region Debug scroll stuff

        // Pressing Q logs the spotlight, hand and control-scroller transforms, the same kinds of
        // values the steps below set as literals.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Debug.Log("localPosition: " + SpotLight_trf.localPosition);
            Debug.Log("sizeDelta: " + SpotLight_trf.sizeDelta);
            Debug.Log("Click localPosition:" + ClickHerebtn_trf.localPosition);
            Debug.Log("Click sizeDelta:" + ClickHerebtn_trf.sizeDelta);
            Debug.Log("Control Scroll localPosition:" + controlPageScroller.localPosition);

        }

        #endregion

        #region scrolls

        

        // For example, if stage zero step 3 starts at Y 1393.5, moving toward 13 at 2000 per
        // second takes about 0.69 s. The stop test runs after the move, so the page can pass the
        // target by one frame's step (about 33 units at 60 fps) and is not snapped back.
        if (_isLivePageScrolling)
        {
            livePageScroller.localPosition += new Vector3(0, Time.deltaTime * (_scrollingSpeed), 0);
            if (_scrollingSpeed > 0)
            {
                if (livePageScroller.localPosition.y >= _endYScroll)
                {
                    _isLivePageScrolling = false;

                }
            }
            else
            {
                if (livePageScroller.localPosition.y <= _endYScroll)
                {
                    _isLivePageScrolling = false;
                }
            }
        }

        // This runs even once the hand has arrived; MoveTowards then keeps returning the target.
        if (IsRepositioningHand)
            ClickHerebtn_trf.position = Vector3.MoveTowards(ClickHerebtn_trf.position, HandTargetPosition, HandRepositioningSpeed);

        if (_isArchiveScrolling)
        {
            archivePageScroller.localPosition += new Vector3(0, Time.deltaTime * (_archiveScrollingSpeed), 0);
            if (_archiveScrollingSpeed > 0)
            {
                if (archivePageScroller.localPosition.y >= _archiveEndYScroll)
                {
                    _isArchiveScrolling = false;

                }
            }
            else
            {
                if (archivePageScroller.localPosition.y <= _archiveEndYScroll)
                {
                    _isArchiveScrolling = false;
                }
            }
        }

        if (_isStudioScrolling)
        {
            studioPageScroller.localPosition += new Vector3(0, Time.deltaTime * (_studioScrollingSpeed), 0);
            if (_studioScrollingSpeed > 0)
            {
                if (studioPageScroller.localPosition.y >= _studioEndYScroll)
                {
                    _isStudioScrolling = false;

                }
            }
            else
            {
                if (studioPageScroller.localPosition.y <= _studioEndYScroll)
                {
                    _isStudioScrolling = false;
                }
            }
        }

        // Driven by stage two step 4, which moves the control page up toward Y 800 at 2000 per
        // second.
        if (_isControlScrolling)
        {
            controlPageScroller.localPosition += new Vector3(0, Time.deltaTime * (_controlScrollingSpeed), 0);
            if (_controlScrollingSpeed > 0)
            {
                if (controlPageScroller.localPosition.y >= _controlEndYScroll)
                {
                    _isControlScrolling = false;

                }
            }
            else
            {
                if (controlPageScroller.localPosition.y <= _controlEndYScroll)
                {
                    _isControlScrolling = false;
                }
            }
        }

        // Driven by stage four step 5, which moves the reputation page up toward Y 1300 at 2000
        // per second.
        if (_isReputationScrolling)
        {
            reputationPageScroller.localPosition += new Vector3(0, Time.deltaTime * (_reputationScrollingSpeed), 0);
            if (_reputationScrollingSpeed > 0)
            {
                if (reputationPageScroller.localPosition.y >= _reputationEndYScroll)
                {
                    _isReputationScrolling = false;

                }
            }
            else
            {
                if (reputationPageScroller.localPosition.y <= _reputationEndYScroll)
                {
                    _isReputationScrolling = false;
                }
            }
        }
        #endregion

        // A drag during stage zero advances exactly one step. telecastPickupCheck is set on that
        // first drag and never cleared in this file. The test ignores the sub-state, so the first
        // drag counts wherever it happens; stage zero step 19 shows the hold hint and waits for
        // it.
        if (NewDragAndDrop.NewDragAndDropScript.IsDragging && TutorialState == 0 && !telecastPickupCheck)
        {
            telecastPickupCheck = true;
            Next_Click();
        }

        // Outside stage zero this only records that a drag happened. The block above already
        // handles stage zero.
        if(NewDragAndDrop.NewDragAndDropScript.IsDragging)
        {
            telecastPickupCheck = true;
        }

        // Stage zero step 20, the spotlit schedule, moves on when the left mouse button is
        // released, as at the end of the drag started at step 19.
        if(TutorialState == 0 && TutorialSubState == 20 && Input.GetMouseButtonUp(0))
        {
            Next_Click();
        }

        // Stage zero step 25 presses fast-forward from code. The next step runs on the first frame
        // FastForward.FFClicked reads false while the tutorial is at that step.
        if(!FastForward.FFClicked && TutorialState == 0 && TutorialSubState == 25)
        {
            Next_Click();
        }
        // Stage one step 21 lifts the interaction blocker and waits here until
        // Studio.StudioTelecstsList holds exactly one entry. At that moment the close button
        // hidden at step 7 comes back.
        if(Studio.StudioTelecstsList.Count == 1 && TutorialState == 1 && TutorialSubState == 21)
        {
            MakingTelecastClose_btn.gameObject.SetActive(true);
            Next_Click();
        }
        // Stage four step 15 gives a pack and waits here until ChancyPack.LastPackOpened is true.
        if(TutorialState == 4 && TutorialSubState == 15 && ChancyPack.LastPackOpened)
        {
            Next_Click();
        }
    }

    // Click Here button function:
    public void ClickHere_Click()
    {
        // The glide is stopped before the next step runs. A step that places the hand directly, as
        // in stage four, is then not pulled back toward the old target.
        IsRepositioningHand = false;
        Debug.Log("CLicked");
        AddState();
        StateSwitch();
    }

    // Next button function:
    public void Next_Click()
    {
        // The sub-state is raised before StateSwitch reads it, so each press runs the step
        // numbered one higher.
        AddState();
        StateSwitch();
    }

    // Active next button after time.
    public void AcitveNextBtn()
    {
        // Called only by name through Invoke, so renaming it also means changing every string
        // passed to Invoke.
        NextBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Coroutine started by InputFieldNext_Click at stage three step 5. An empty field does nothing
    /// and leaves that step waiting. Otherwise the name is stored and shown on both labels. Online
    /// and logged in to PlayFab, it is sent to StatisticsScript and a loading overlay shows for a
    /// fixed 5 seconds; the step then advances only if checkDisplayName is true, and otherwise the
    /// field turns red. Offline, checkDisplayName is set true here, so the step advances at once.
    /// </summary>
    public IEnumerator setDisplayNameInTutorial()
    {

        if (InputField_trf.GetComponent<InputField>().text != string.Empty)
        {
            bool checkincode = true;
            string ChannelName = InputField_trf.GetComponent<InputField>().text;
            // The name is stored locally before any network call, so it stays set even when the
            // field is then marked red.
            DataHandler.ChannelName = ChannelName;
            LocalizationManager.Instance.SetManualText(DataHandler.DataHandlerScript.ChannelName_txt, DataHandler.ChannelName);
            DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(false);
            DataHandler.DataHandlerScript.ChannelName_txt.gameObject.SetActive(true);
            LocalizationManager.Instance.SetManualText(Studio.StudioScript.ChannelNameInStudio, DataHandler.ChannelName);
            Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(false);
            Studio.StudioScript.ChannelNameInStudio.gameObject.SetActive(true);
            if (Application.internetReachability != NetworkReachability.NotReachable &&
                PlayFab.PlayFabClientAPI.IsClientLoggedIn())
            {
                StatisticsScript.StatisticsScripts.setDisplayName(ChannelName);
                // DisplayHasSet records 1 when the name was sent now, and 0 in the branch below
                // when it was not.
                PlayerPrefs.SetInt("DisplayHasSet", 1);
            }
            else
            {
                checkincode = false;
                PlayerPrefs.SetInt("DisplayHasSet", 0);
                StatisticsScript.StatisticsScripts.checkDisplayName = true;
            }
            if (checkincode)
            {
                StatisticsScript.StatisticsScripts.Loading.SetActive(true);

                // This is a fixed wait, not a wait for a reply. Whatever checkDisplayName holds
                // after 5 seconds decides whether the step advances.
                yield return new WaitForSeconds(5);
                StatisticsScript.StatisticsScripts.Loading.SetActive(false);
            }


            if (StatisticsScript.StatisticsScripts.checkDisplayName)
            {
                AddState();
                StateSwitch();
            }
            else
            {
                // The step does not advance. Pressing the button again starts a fresh attempt with
                // the current field text.
                InputField_trf.GetComponent<Image>().color = Color.red;
            }
        }
    }
    /// <summary>
    /// StartCoroutine runs the coroutine on this component, and Unity does not start one on an
    /// inactive object, so the tutorial must be active when this is pressed.
    /// </summary>
    public void InputFieldNext_Click()
    {
        StartCoroutine(setDisplayNameInTutorial());

    }

    // Start next tutorial state
    private void StateSwitch()
    {
        // Runs the step named by TutorialState and TutorialSubState. Steps do not undo one
        // another's visuals: each sets what it needs and relies on earlier steps for the rest.
        // Inserting or reordering a step therefore means checking what the neighbouring steps
        // leave shown, hidden or positioned.
        NextBtn.gameObject.SetActive(false);
        Debug.Log("Tutorial SubState: " + TutorialSubState);
        switch (TutorialState)
        {

            case 0:   // Stage zero

                #region Stage zero

                switch (TutorialSubState)
                {
                    // Sets TimeManager's isTutorial flag, which step 21 clears, then hides the
                    // live page and shows the first-time background behind the centred character.
                    case 0: // One second after showing tutorial

                        Live_go.SetActive(false);
                        TutorialQuestNotifyIcon_go.SetActive(false);
                        TimeManager.TimeManagerScript.isTutorial = true;
                        FirstTimeBackground_go.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.position = TVpos_Middle_trf.position;
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        SpeechBubble_img.sprite = SpeechBubbleSprite[0];
                        ChangeBubbleText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_00));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        // The first Next button appears only after NextBtnDelay_sec. Every later
                        // step ending with this line waits the same delay.
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 1: // Click here and Start tv man dailog | icomming
                        ChangeBubbleText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_01));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Hi;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);



                        break;

                    case 2: // Show tv and explain(2)

                        // The live page appears and all four page buttons are hidden. They return
                        // one at a time: agency at step 11, studio in stage one, controls in stage
                        // two, reputation in stage four.
                        Live_go.SetActive(true);
                        FirstTimeBackground_go.SetActive(false);
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        ChangeBubbleText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_02));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ControlsPageBtn_go.SetActive(false);
                        StudioPageBtn_go.SetActive(false);
                        AgencyPageBtn_go.SetActive(false);
                        ReputationBtn_go.SetActive(false);

                        TVMan_img.sprite = Gesture_TVman_Explaining;

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 3: // TV explain (3)
                        ChangeBubbleText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_03));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        BubbleBackground_go.SetActive(false);

                        // The live page scrolls toward Y 13 at 2000 per second while the spotlight
                        // frames the TV. Update's stop test decides when it halts.
                        _isLivePageScrolling = true;
                        _endYScroll = 13;
                        _scrollingSpeed = -2000;

                        SpotLight_trf.gameObject.SetActive(true);
                        // Spotlight sizes are literal canvas units matched to each anchor. The
                        // same 6245 by 6868 frame returns at step 25 over the same TV anchor.
                        SpotLight_trf.sizeDelta = new Vector2(6245, 6868);
                        SpotLight_trf.position = FastForwardingTVPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 4: // TV explain (4)
                        ChangeBubbleText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_04));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;

                        _isLivePageScrolling = true;
                        // A positive speed scrolls the other way, toward Y 500, so the schedule
                        // paper comes into the spotlight.
                        _endYScroll = 500;
                        _scrollingSpeed = 2000;

                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(7331, 13153);
                        SpotLight_trf.position = SchedulePaperPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 5: // TV explain (5)
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_05));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Coins;

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(5300, 2000);
                        SpotLight_trf.position = CurrenciesPos_trf.position;
                        // This is the only spotlight with a non-unit scale (Y stretched by 1.5).
                        // Later spotlight steps set scale back to 1 themselves.
                        SpotLight_trf.localScale = new Vector3(1, 1.5f, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 6: // TV explain (6)
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_06));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);

                        TVMan_img.sprite = Gesture_TVman_Pointing2;

                        _isLivePageScrolling = true;
                        _endYScroll = 13;
                        _scrollingSpeed = -2000;

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(1479, 1806);
                        SpotLight_trf.position = ClockPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 7: // TV explain (7)
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_07));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;


                        _isLivePageScrolling = true;
                        // Scrolls to Y 1387 for the empty slots. Step 20 later snaps the page to
                        // 1393.5 directly instead of animating.
                        _endYScroll = 1387;
                        _scrollingSpeed = 2000;

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6101, 3434);
                        SpotLight_trf.position = EmptySlotsPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 8: // Close spotlight
                        SpotLight_trf.gameObject.SetActive(false);
                        // Steps 8 and 9 advance themselves. One Next press at step 7 therefore
                        // runs 8, 9 and 10 in one call chain, with StateSwitch recursing once per
                        // step.
                        AddState();
                        StateSwitch();
                        break;

                    case 9: // Tutorial task and click here (8) | incoming
                        AddState();
                        StateSwitch();
                        break;

                    case 10:// TV explain (9)
                        _isLivePageScrolling = true;
                        _endYScroll = 13;
                        // A slower scroll, 1600 per second, back toward Y 13.
                        _scrollingSpeed = -1600;

                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_10));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Pointing2;

                        SpotLight_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(true);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 11:// TV explain (10, 11, 12) | agency page
                        TVManAndBubble_trf.position = TVpos_MiddleNearDown_trf.position;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_11));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;

                        // This is the first page button the player sees. The hand then glides to
                        // it from the screen centre.
                        AgencyPageBtn_go.SetActive(true);

                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickAgency_trf.position);
                        break;
                    case 12:// TV explain (13)

                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_12));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        // Setting the toggle opens the agency page. The hand click at step 11 only
                        // advanced the tutorial and pressed nothing.
                        AgencyPage_toggle.isOn = true;

                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(true);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;
                    case 13:// TV explain (14)
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_13));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickFirstAgencyTele_trf.position);
                        // Grants 2100 coins with a particle burst and sound while the hand points
                        // at the first agency telecast.
                        CoinsParentBehaviour.CoinsAndFansParent.position = CoinParticlePosition.position;
                        CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, 10, 0, 10);
                        DataHandler.AddCoins(2100, false);
                        DataHandler.PlayCoinGainingSFX();
                        break;

                    case 14:// TV Man invisible | #2: Click on YES

                        TVManAndBubble_trf.gameObject.SetActive(false);

                        // Presses the first agency item from code, then points the hand at the Yes
                        // position for the next click.
                        FirstAgencyItem.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickYes_trf.position);
                        break;

                    case 15:
                        //Method: Yes click

                        DialoguePopupOnYes.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickLivePage_trf.position);
                        break;

                    case 16:// #3: Show Cook page | TV Man shows

                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;

                        // Switches to the live page, scrolls it toward Y 1368 and turns on slot
                        // colouring through CategorizedColoredSlots.
                        LivePage_toggle.isOn = true;


                        _isLivePageScrolling = true;
                        _endYScroll = 1368;
                        _scrollingSpeed = 2000;

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_14));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        BubbleBackground_go.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        CategorizedColoredSlots.Instance.ColorSlots(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);



                        break;

                    case 17:// #5: Ready to archive (??) | TV Man shows

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_15));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 18:// #4: Open archive | #6: Click here and TV man invisible

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickArchive_trf.position);
                        break;

                    case 19:// #?: Close archive

                        // The archive controller's ArchiveHead is called. The hold hint appears
                        // with its Button disabled, so Update's first-drag check advances from
                        // here rather than a tap.
                        OpenCloseArchive.OpenCloseArchiveScript.ArchiveHead();

                        ClickHerebtn_trf.gameObject.SetActive(false);
                        HoldHerebtn_trf.gameObject.SetActive(true);
                        HoldHerebtn_trf.localScale = new Vector3(1, 1, 1);
                        HoldHerebtn_trf.GetComponent<Button>().interactable = false;
                        break;

                    case 20:// #7: Show schedule | TV Man shows
                        // Snaps the live page to a fixed Y of 1393.5 instead of animating, so it
                        // is already in place when the empty slots are spotlit.
                        livePageScroller.localPosition = new Vector3(0, 1393.5f, 0);

                        HoldHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6194, 4113);
                        SpotLight_trf.position = EmptySlotsPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        break;

                    case 21:// Tutorial dragAndDrop | #9: Click here and make a new teleplay

                        // Passes 9 to NewDragAndDrop's TutorialDrop and, further down, clears the
                        // TimeManager flag set at step 0.
                        NewDragAndDrop.NewDragAndDropScript.TutorialDrop(9);

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_19));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        _isLivePageScrolling = true;
                        _endYScroll = 13;
                        _scrollingSpeed = -2000;
                        BubbleBackground_go.SetActive(true);
                        SpotLight_trf.gameObject.SetActive(false);
                        TimeManager.TimeManagerScript.isTutorial = false;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 22:// #10: Fast forward | TV Man shows

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_20));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Happy;

                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(1451, 2317);
                        SpotLight_trf.position = FastForwardPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;
                    case 23://#11: TV Scream | TV Man invisible
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_21));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 24: // #13: Click here and invisible again | TV Man invisible

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickFastForward_trf.position);
                        ClickHerebtn_trf.GetComponent<Button>().interactable = true;
                        break;

                    case 25: // Fast forward pressed | #13 : Alert user when fast forward is on

                        // Presses fast-forward from code. Update moves on to step 26 once
                        // FastForward.FFClicked reads false.
                        Fastforward_btn.onClick.Invoke();

                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(false);

                        livePageScroller.localPosition = new Vector3(0, 1393.5f, 0);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6245, 6868);
                        SpotLight_trf.position = FastForwardingTVPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        break;


                    case 26:// #?: TV Explain (12) | TV man show

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_24));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Loved;
                        SpotLight_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;
                    case 27:// #17: TV Man explain the quests | TV Man show

                        _isLivePageScrolling = true;
                        _endYScroll = 13;
                        _scrollingSpeed = -2000;

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_25));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 28:// #20: Quest Board | TV Man explains
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_26));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Pointing2;

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);



                        break;
                    case 29:// #21: Quest Board | TV Man explains
                        // The quest board appears for the first time here (Start hid it in stage
                        // zero), with the spotlight on it and the quest icon shown.
                        QuestBoard.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_27));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Hi;
                        BubbleBackground_go.SetActive(false);


                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(1487, 3150);
                        SpotLight_trf.position = QuestsPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);

                        TutorialQuestNotifyIcon_go.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    // Ends stage zero. Quest flag 0 is cleared, TutorialState becomes 1 and the
                    // object hides. Nothing more runs until flag 0 is set and ClaimTutorialReward
                    // reactivates the object, and then OnEnable starts stage one.
                    case 30:// Quest done and move on to Stage 1
                        TutorialQuestDone_go.SetActive(false);
                        SendAnalytics.Instance.EndedStageZeroInTutorial();
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        // This is read before the increment, so it uses index 0, stage zero's own
                        // quest amount.
                        TutorialRewardText.text = QuestRewardsAmount[TutorialState].ToString();
                        TutorialRewardImage.sprite = TutorialRewardSprite[1];
                        TutorialQuestIsDones[TutorialState] = false;
                        TutorialState++;
                        TutorialSubState = 0;
                        InputField_trf.gameObject.SetActive(false);
                        gameObject.SetActive(false);
                        break;
                }

                #endregion

                break;

            case 1:            // Stage one

                #region Stage one

                switch (TutorialSubState)
                {
                    case 0:     // #0: Show quest

                        // Each stage's first step checks the previous stage's quest flag, here 0.
                        // When the flag is set, it shows the done banner, quest text, reward and
                        // quest icon again.
                        if (TutorialQuestIsDones[0])
                        {
                            LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_Quest));
                            TutorialQuestDone_go.SetActive(true);
                            TutorialQuestText.gameObject.SetActive(false);
                            TutorialQuestText.gameObject.SetActive(true);

                            TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                            TutorialRewardImage.sprite = TutorialRewardSprite[1];
                            if (DataHandler.DataHandlerScript != null)
                            {
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                            }
                        }
                        SendAnalytics.Instance.DoneStageZeroQuestInTutorial();
                        // Closes any popups that may be open, so the stage starts without them.
                        // The later stages repeat this list.
                        Shop_go.SetActive(false);
                        ProfileInfo_go.SetActive(false);
                        Setting_go.SetActive(false);
                        DialogpopUp_go.SetActive(false);
                        ChannelIconPopUp_go.SetActive(false);
                        DailyQuest_go.SetActive(false);
                        // StartStageOne runs after one second and brings the character back with
                        // the opening line. The character is hidden just below, so it appears only
                        // then.
                        Invoke("StartStageOne", 1);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        ControlsPageBtn_go.SetActive(false);
                        ReputationBtn_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 1:   // #1: TV Man shows | #9 Click here next

                        TVManAndBubble_trf.position = TVpos_MiddleNearDown_trf.position;
                        // Closes the archive through its controller before pointing out the studio
                        // page button, which is enabled here for the first time.
                        OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_01));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        StudioPageBtn_go.SetActive(true);
                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(1978, 2686);
                        SpotLight_trf.position = StudioPagePos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        LevelUpPopUp_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 2:   // #1.1: TV Man explains | #10: Ready to continued

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_02));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining_Left;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 3://  #9 | click on Studio
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioPage_trf.position);
                        SpotLight_trf.gameObject.SetActive(false);
                        break;
                    case 4: //#?: TV Man shows and explains would have to move

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_04));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        // Opens the studio page and snaps its content to local (406.5, -733.3), so
                        // the first studio is in view for the spotlight at step 5.
                        StudioPage_toggle.isOn = true;
                        studioPageScroller.localPosition = new Vector3(406.5f, -733.3f, 0);
                        SpotLight_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 5: // #2:Studio and Spot light | TV Man show

                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_05));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(7521, 9281);
                        SpotLight_trf.position = FirstStudioPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;
                    case 6: //#?: TV Man invisible | 6-1 : enter the studio

                        TVManAndBubble_trf.gameObject.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickFirstStudio_trf.position);

                        break;

                    case 7:// #3: Enter the Studio floor | 5 : Enter the scripting screen

                        TVManAndBubble_trf.gameObject.SetActive(true);

                        // Enters the first studio floor from code and hides the making screen's
                        // close button. Update shows the button again once one telecast exists, at
                        // step 21.
                        StudioFirstFloor_btn.onClick.Invoke();
                        MakingTelecastClose_btn.gameObject.SetActive(false);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_07));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(true);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 8:// #?: TV Man shows | 6-2 & 6-3 : Select type of the video and length

                        // Switching the character off and on makes its components run OnDisable
                        // and OnEnable again.
                        TVManAndBubble_trf.gameObject.SetActive(false);

                        TVManAndBubble_trf.gameObject.SetActive(true);


                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        SpeechBubble_img.sprite = SpeechBubbleSprite[0];
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_08));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    // Steps 9 to 20 repeat one pattern four times. The hand points at a choice;
                    // its click presses that choice from code and moves the hand to Next; the next
                    // click presses Next and the character explains the following screen.
                    // Category, first entry, length and episode are chosen this way.
                    case 9:// #?: TV Man invisible | 6-2 : Cooking category

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioCategory_trf.position);




                        break;

                    case 10:    // #11: Auto click on cooking
                        Studio_CookingCategory_btn.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioNext_trf.position);
                        break;

                    case 11:    // #11: Next
                        Studio_Next_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_09));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 12:// #?: TV Man invisible | 6-3 : Cooking category

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioEquipment_trf.position);


                        break;

                    case 13://   #12: Auto click on common
                        // Presses the Button on the second page's first child, so that child must
                        // have a Button component.
                        Studio_Page2Content.GetChild(0).GetComponent<Button>().onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioNext_trf.position);
                        break;

                    case 14:    // #12: Next
                        Studio_Next_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_10));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 15:// #?: TV Man invisible | 6-3 : Cooking category

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioLength_trf.position);




                        break;

                    case 16:    // #13: Auto click on 40 second
                        Studio_TeleLength_btn.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioNext_trf.position);
                        break;

                    case 17:    // #13: Next
                        Studio_Next_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_11));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 18:// #?: TV Man invisible | 6-4 : Cooking category

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioEpisode_trf.position);
                        break;

                    case 19:    // #14: Auto click on comedy
                        Studio_TeleEpisode_btn.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioNext_trf.position);
                        break;

                    case 20:    // #13: Next
                        Studio_Next_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_12));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);



                        break;
                    case 21:// #?: TV Man invisible | #16: Making telecast

                        // The interaction blocker is lifted so the player can finish making the
                        // telecast. Update advances once the studio list holds one telecast, and
                        // step 22 restores the blocker.
                        CantInteractLayer_go.SetActive(false);

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.gameObject.SetActive(false);


                        break;

                    case 22: // #17: TV Man invisible | #16: Making telecast

                        CantInteractLayer_go.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        // Snaps the studio page to Y -814, a little lower than step 4's -733.3.
                        studioPageScroller.localPosition = new Vector3(406.5f, -814f, 0);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_13));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 23:    // #18: Scroll to making page

                        TVMan_img.sprite = Gesture_TVman_Gems;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_14));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6438, 1822);
                        SpotLight_trf.position = StudioMakingBtnsPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        CoinsParentBehaviour.CoinsAndFansParent.position = CoinParticlePosition.position;
                        CoinsParentBehaviour.CoinsParentBehaviourScript.StartGemBehavior(10, 10);
                        // Credits gems equal to BusySudio.BusyStudioScript.FinishCost before the
                        // hand points at the gem payment. The first studio's working script is
                        // then disabled until step 26.
                        DataHandler.AddGems(BusySudio.BusyStudioScript.FinishCost);
                        DataHandler.PlayGemGainingSFX();
                        WorkingFirstStudioScript.enabled = false;

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 24:// Hide & Show click here

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioPayGem_trf.position);
                        break;


                    // Step 25 only forwards, so the hand click at step 24 runs step 26 directly.
                    case 25:   
                        AddState();
                        StateSwitch();
                        break;



                    // #22: View making telecast
                    case 26:// Click

                        // Presses the working studio and then the dialogue's Yes from code, in
                        // that order, before the studio script is enabled again.
                        WorkingStudio_btn.onClick.Invoke();
                        DialoguePopupOnYes.onClick.Invoke();
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickStudioArchiveTele_trf.position);
                        WorkingFirstStudioScript.enabled = true;


                        break;

                    case 27:// #23: TV Man shows | Ready to archive
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        ReadyToArchiveFloor_btn.onClick.Invoke();
                        TVMan_img.sprite = Gesture_TVman_Explaining_Left;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_15));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 28:// #24: TV Man shows | Ready to archive
                        TVMan_img.sprite = Gesture_TVman_wondering2;

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_16));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 29:// #25: TV Man shows | Ready to archive
                        TVMan_img.sprite = Gesture_TVman_Hi;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_17));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        TutorialQuestNotifyIcon_go.SetActive(true);
                        break;

                    // Ends stage one. Besides the usual quest hand-off, it creates the regular
                    // quests through QuestsController, saves EndOfStageOne and shows the archive's
                    // empty-slot button. The index read before the increment is 1, and
                    // ClaimTutorialReward at state 2 checks and pays that same index in gems.
                    case 30:    // Quest done and move on to Stage 2
                        DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                        QuestsController.Instance.InstantiatQuestsForFirstTime();
                        EndOfStageOne = true;
                        PlayerPrefs.SetInt("EndOfStageOne", 1);
                        SendAnalytics.Instance.EndedStageOneInTutorial();
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_Quest));
                        TutorialQuestDone_go.SetActive(false);
                        QuestBoard.SetActive(true);
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        TutorialRewardText.text = QuestRewardsAmount[TutorialState].ToString();
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        TutorialQuestIsDones[TutorialState] = false;
                        TutorialState++;
                        TutorialSubState = 0;
                        gameObject.SetActive(false);
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        Archive.ArchiveScript.EmptyArchiveSlotButton.SetActive(true);
                        break;
                }

                #endregion

                break;

            case 2:            // Stage two

                #region Stage two

                switch (TutorialSubState)
                {
                    case 0:     // #0: Show quest and greet

                        if (TutorialQuestIsDones[1])
                        {
                            LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_Quest));
                            TutorialQuestText.gameObject.SetActive(false);
                            TutorialQuestText.gameObject.SetActive(true);
                            TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                            TutorialRewardImage.sprite = TutorialRewardSprite[0];
                            TutorialQuestDone_go.SetActive(true);
                            TutorialRewardImage.sprite = TutorialScript.TutorialRewardSprite[0];

                            if (DataHandler.DataHandlerScript != null)
                            {
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                            }
                        }
                        SendAnalytics.Instance.DoneStageOneQuestInTutorial();
                        Shop_go.SetActive(false);
                        ProfileInfo_go.SetActive(false);
                        Setting_go.SetActive(false);
                        DialogpopUp_go.SetActive(false);
                        ChannelIconPopUp_go.SetActive(false);
                        DailyQuest_go.SetActive(false);
                        LevelUpPopUp_go.SetActive(false);

                        // Switched on and then off, so the character stays hidden. ActiveTVman
                        // shows it at the bottom-middle anchor one second later, with the text set
                        // below already in place.
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        Invoke("ActiveTVman", 1);

                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_00));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        // The interaction blocker is switched on here and again at step 11. No
                        // step in stage two switches it off.
                        CantInteractLayer_go.SetActive(true);
                        break;

                    case 1:   // #1: TV Man shows | spot light on controls page

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.position = TVpos_MiddleNearDown_trf.position;
                        LevelUpPopUp_go.SetActive(false);
                        OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                        TVMan_img.sprite = Gesture_TVman_Pointing2;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_01));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ControlsPageBtn_go.SetActive(true);
                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(2254, 2861);
                        SpotLight_trf.position = ControlsPagePos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        BubbleBackground_go.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 2:   // #2.1  : Click here on the control screen

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickControlPage_trf.position);
                        break;

                    case 3:   // 2.2 auto click on the control btn
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_03));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        // The hand click at step 2 only advanced the tutorial; this toggle is what
                        // opens the control page.
                        ControlPage_toggle.isOn = true;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 4:   // #3: scroll control screen and under click here

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        // The control page scroll starts now, but the hand target is read in this
                        // same call. It therefore uses the target's position from before Update
                        // moves the page.
                        _isControlScrolling = true;
                        _controlEndYScroll = 800;
                        _controlScrollingSpeed = 2000;

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickControlEquipment_trf.position);

                        BubbleBackground_go.SetActive(false);

                        break;

                    case 5:   // #?: Auto click on Equipment

                        // Steps 5 to 10 walk through the equipment screen: open it, press Next,
                        // spotlight it with a 3000-coin grant, then Buy, Yes and close.
                        Equipment_btn.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickEquipmentsNext_trf.position);
                        break;

                    case 6:   // #?: click on next

                        EquipmentNext_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_06));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 7:   // #5: Spot light on the equipment screen

                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_07));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6123, 6486);
                        SpotLight_trf.position = EquipmentScreenPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        CoinsParentBehaviour.CoinsAndFansParent.position = CoinParticlePosition.position;
                        CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, 10, 0, 10);
                        // 3000 coins are credited before the hand points at Buy.
                        DataHandler.AddCoins(3000, false);
                        DataHandler.PlayCoinGainingSFX();
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 8:  // #?: Click here visible and equipment screen active automatically | TV man invsible
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickEquipmentsBuy_trf.position);
                        break;

                    case 9:      // Buy

                        EquipmentBuy_btn.onClick.Invoke();

                        ClickHerebtn_trf.gameObject.SetActive(true);
                        PositionClickHere(ClickYes_trf.position);
                        break;

                    case 10:      // #?: click on yes
                        // Confirms the dialogue and closes the equipment screen in the same step.
                        DialoguePopupOnYes.onClick.Invoke();

                        EquipmentClose_btn.onClick.Invoke();

                        TVManAndBubble_trf.gameObject.SetActive(true);


                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_10));

                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 11:    // 12 TV Man explains

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_11));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);
                        CantInteractLayer_go.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 12:
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_12));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);
                        TVMan_img.sprite = Gesture_TVman_Pointing2;
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        TutorialQuestNotifyIcon_go.SetActive(true);
                        break;

                    case 13:    // Quest done and move on to Stage 3
                        // Ends stage two at index 2: it sets the amount and flag for stage two's
                        // quest, which OnEnable checks and ClaimTutorialReward pays at state 3.
                        TutorialQuestDone_go.SetActive(false);
                        SendAnalytics.Instance.EndedStageTwoInTutorial();
                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        QuestBoard.SetActive(true);
                        TutorialRewardText.text = QuestRewardsAmount[TutorialState].ToString();
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        TutorialQuestIsDones[TutorialState] = false;
                        TutorialState++;
                        TutorialSubState = 0;
                        gameObject.SetActive(false);
                        break;
                }

                #endregion

                break;

            case 3:            // Stage three

                #region Stage three

                switch (TutorialSubState)
                {
                    case 0:     // #0: Tutorial Level up


                        if (TutorialQuestIsDones[2])
                        {
                            LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_02_Quest));
                            TutorialQuestText.gameObject.SetActive(false);
                            TutorialQuestText.gameObject.SetActive(true);
                            TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                            TutorialRewardImage.sprite = TutorialRewardSprite[0];
                            TutorialQuestDone_go.SetActive(true);
                            TutorialRewardImage.sprite = TutorialScript.TutorialRewardSprite[0];

                            if (DataHandler.DataHandlerScript != null)
                            {
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                            }
                        }
                        SendAnalytics.Instance.DoneStageTwoQuestInTutorial();
                        Shop_go.SetActive(false);
                        ProfileInfo_go.SetActive(false);
                        Setting_go.SetActive(false);
                        DialogpopUp_go.SetActive(false);
                        ChannelIconPopUp_go.SetActive(false);
                        DailyQuest_go.SetActive(false);

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        Invoke("ActiveTVman", 1);

                        OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                        TVMan_img.sprite = Gesture_TVman_Pointing2_Left;
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_01));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 1:   // #1: TV Man shows | #10: Ready to continued
                        TVMan_img.sprite = Gesture_TVman_Evil;

                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_02));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);


                        break;

                    case 2:   // #1.1: TV Man explains | #9 : Cook page icon
                        TVMan_img.sprite = Gesture_TVman_LevelUp;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_03));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 3:   // #1.1: TV Man explains | #9 : Cook page icon
                        TVMan_img.sprite = Gesture_TVman_Explaining_Left;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_04));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        TutorialQuestNotifyIcon_go.SetActive(true);
                        break;

                    case 4:   // #1.1: TV Man explains | #9 : Cook page icon
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_28));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Thinking;

                        SpotLight_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(true);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 5: // 16: prompt the channel input
                        // No Next button is armed here; only InputFieldNext_Click, through its
                        // coroutine, moves on to step 6. The bubble text is emptied while the
                        // field is shown.
                        InputField_trf.gameObject.SetActive(true);
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, "");
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Question;

                        break;

                    case 6: // 19 : greet the channel
                        InputField_trf.gameObject.SetActive(false);
                        // Every "$" in the localized greeting is replaced with the stored channel
                        // name. The comment feed is started and comments are allowed from this
                        // step.
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_00_29).Replace("$", DataHandler.ChannelName));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Comments.CommentsScript.StartPushingComments();
                        Comments.CanGetComment = true;

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Loved;



                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 7:    // Quest done and move on to Stage 4

                        // Ends stage three at index 3. Depending on the player's level, stage four
                        // then starts at once or waits for its claim.
                        TutorialQuestDone_go.SetActive(false);
                        SendAnalytics.Instance.EndedStageThreeInTutorial();

                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        QuestBoard.SetActive(true);
                        TutorialRewardText.text = QuestRewardsAmount[TutorialState].ToString();
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        TutorialQuestIsDones[TutorialState] = false;
                        TutorialState++;
                        TutorialSubState = 0;
                        // A player who is already at level 3 or above skips waiting. The recursive
                        // call runs stage four's sub-state 0 at once, with the state already
                        // incremented and sub-state at 0.
                        if (DataHandler.Level >= 3)
                        {
                            levelThreeBeforeQuest = true;
                            StateSwitch();
                        }
                        else
                        {
                            levelThreeBeforeQuest = false;
                            gameObject.SetActive(false);
                        }
                        break;
                }

                #endregion

                break;

            case 4:            // Stage four

                #region Stage four

                switch (TutorialSubState)
                {


                    case 0:     // #0: Tutorial Level up


                        if (TutorialQuestIsDones[3])
                        {
                            LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_03_Quest));
                            TutorialQuestText.gameObject.SetActive(false);
                            TutorialQuestText.gameObject.SetActive(true);
                            TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                            TutorialRewardImage.sprite = TutorialRewardSprite[0];
                            TutorialQuestDone_go.SetActive(true);
                            TutorialRewardImage.sprite = TutorialScript.TutorialRewardSprite[0];

                            if (DataHandler.DataHandlerScript != null)
                            {
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                            }
                        }
                        SendAnalytics.Instance.DoneStageThreeQuestInTutorial();
                        Shop_go.SetActive(false);
                        ProfileInfo_go.SetActive(false);
                        Setting_go.SetActive(false);
                        DialogpopUp_go.SetActive(false);
                        ChannelIconPopUp_go.SetActive(false);
                        DailyQuest_go.SetActive(false);
                        Equipment_go.SetActive(false);
                        // Also closes the equipment screen and resets the bubble sprite before the
                        // character returns half a second later through ActiveTVman.
                        SpeechBubble_img.sprite = SpeechBubbleSprite[0];

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        Invoke("ActiveTVman", 0.5f);
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_00));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 1:   // #1: TV Man shows | #10: Ready to continued
                        LevelUpPopUp_go.SetActive(false);
                        OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                        ReputationBtn_go.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        // Places the hand directly on the reputation button, with no glide. Update
                        // pulls the hand only while IsRepositioningHand is set, which only
                        // PositionClickHere sets and ClickHere_Click clears.
                        ClickHerebtn_trf.position = ClickReputationPage_trf.position;
                        break;

                    case 2:   // #1.1: TV Man explains | #9 : Cook page icon
                        // Opens the reputation page, since the hand click only advanced the
                        // tutorial.
                        ReputationPage_toggle.isOn = true;

                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_01));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 3:   // #5: Second spotL scroll to up
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_02));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);

                        ClickHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(6123, 4695);
                        SpotLight_trf.position = LeaderBoardPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;
                    case 4:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_03));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(4352, 10425);
                        SpotLight_trf.position = RankingPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 5:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_04));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);

                        // Scrolls the reputation page toward Y 1300 while the spotlight covers the
                        // mobile animation area.
                        _isReputationScrolling = true;
                        _reputationEndYScroll = 1300;
                        _reputationScrollingSpeed = 2000;

                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(8081, 12795);
                        SpotLight_trf.position = MobileAnimationPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 6:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_05));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;
                    case 7:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_Explaining;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_06));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 8:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_07));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 9:   // #10: click here visible and scroll to the screen amount
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_08));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        ClickHerebtn_trf.position = ClickShopBtn_trf.position;

                        break;

                    case 10:   // #10: click here and open shop
                        // Opens the shop from code after the hand click at step 9.
                        Shop_btn.onClick.Invoke();
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(false);
                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_10));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 11:   // #10: click here and open shop
                        
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_11));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;


                    case 12:   // #10: click here and open shop
                        TVMan_img.sprite = Gesture_TVman_Loved;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_12));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);                      

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 13:   // #10: click here and open shop
                        TVMan_img.sprite = Gesture_TVman_Pointing_Right;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_13));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        SpotLight_trf.gameObject.SetActive(true);
                        SpotLight_trf.sizeDelta = new Vector2(3313, 5750);
                        SpotLight_trf.position = FirstPackPos_trf.position;
                        SpotLight_trf.localScale = new Vector3(1, 1, 1);

                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 14:   // #10: click here and open shop

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(true);
                        ClickHerebtn_trf.position = ClickPackBtn_trf.position;


                        break;

                    case 15:   // #10: click here and open shop
                        // Hides the shop controller's live page, gives Packs[4] through ChancyPack
                        // and lifts the interaction blocker. Update advances once LastPackOpened
                        // is true, and step 16 hides the live page again and restores the blocker.
                        ShopDeactivationController.Instance.LivePage.SetActive(false);
                        ChancyPack.ChancyPackScript.GivePack(ChancyPack.ChancyPackScript.Packs[4]);
                     
                        CantInteractLayer_go.SetActive(false);

                        TVManAndBubble_trf.gameObject.SetActive(false);
                        BubbleBackground_go.gameObject.SetActive(false);
                     
                        ClickHerebtn_trf.gameObject.SetActive(false);


                        break;

                    case 16:   // #10: click here and open shop
                        ShopDeactivationController.Instance.LivePage.SetActive(false);
                        CantInteractLayer_go.SetActive(true);
                        BubbleBackground_go.gameObject.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        BubbleBackground_go.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Loved;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_16));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 17:

                        TVMan_img.sprite = Gesture_TVman_Happy;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_17));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);


                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;

                    case 18:

                        TVMan_img.sprite = Gesture_TVman_wondering2;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_18));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                       


                        Invoke("AcitveNextBtn", NextBtnDelay_sec);

                        break;


                    case 19:    // Quest done and move on to Stage 5

                        // Ends stage four at index 4 and shows two of the share buttons Awake hid,
                        // plus the quest icon.
                        TutorialQuestDone_go.SetActive(false);
                        SendAnalytics.Instance.EndedStageFourInTutorial();

                        LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_Quest));
                        TutorialQuestText.gameObject.SetActive(false);
                        TutorialQuestText.gameObject.SetActive(true);
                        QuestBoard.SetActive(true);
                        TutorialRewardText.text = QuestRewardsAmount[TutorialState].ToString();
                        TutorialRewardImage.sprite = TutorialRewardSprite[0];
                        TutorialQuestIsDones[TutorialState] = false;
                        TutorialState++;
                        TutorialSubState = 0;
                        gameObject.SetActive(false);
                        ShareInGamebtn_go.SetActive(true);
                        ShareInGamebtnTeleInfo_go.SetActive(true);
                        TutorialQuestNotifyIcon_go.SetActive(true);
                        break;
                }

                #endregion

                break;


            case 5:            // Stage five

                switch (TutorialSubState)
                {

                    case 0:     // #0: Tutorial Level up


                        if (TutorialQuestIsDones[4])
                        {
                            LocalizationManager.Instance.SetManualText(TutorialQuestText, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_04_Quest));
                            TutorialQuestText.gameObject.SetActive(false);
                            TutorialQuestText.gameObject.SetActive(true);
                            TutorialRewardText.text = QuestRewardsAmount[TutorialState - 1].ToString();
                            TutorialRewardImage.sprite = TutorialRewardSprite[0];
                            TutorialQuestDone_go.SetActive(true);
                            TutorialRewardImage.sprite = TutorialScript.TutorialRewardSprite[0];

                            if (DataHandler.DataHandlerScript != null)
                            {
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                            }
                        }
                        SendAnalytics.Instance.DoneStageFourQuestInTutorial();
                        Shop_go.SetActive(false);
                        ProfileInfo_go.SetActive(false);
                        Setting_go.SetActive(false);
                        DialogpopUp_go.SetActive(false);
                        ChannelIconPopUp_go.SetActive(false);
                        DailyQuest_go.SetActive(false);
                        TutorialQuestNotifyIcon_go.SetActive(false);
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        HoldHerebtn_trf.gameObject.SetActive(false);

                        // Only plays the gem particles; this step adds no gems.
                        CoinsParentBehaviour.CoinsAndFansParent.position = CoinParticlePosition.position;
                        CoinsParentBehaviour.CoinsParentBehaviourScript.StartGemBehavior(10, 10);

                        SpeechBubble_img.sprite = SpeechBubbleSprite[0];
                        TVManAndBubble_trf.gameObject.SetActive(true);
                        TVManAndBubble_trf.gameObject.SetActive(false);
                        Invoke("ActiveTVman", 0.5f);
                        BubbleBackground_go.SetActive(true);
                        TVMan_img.sprite = Gesture_TVman_Hi;
                        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_05_00));
                        SpeechBubble_txt.gameObject.SetActive(false);
                        SpeechBubble_txt.gameObject.SetActive(true);
                        Invoke("AcitveNextBtn", NextBtnDelay_sec);
                        break;

                    case 1:   // #1: TV Man shows | #10: Ready to continued
                        // Finishes the tutorial. TutorialState reaches 6 and IsTutorialCompleted
                        // is set; the RateUs dialogue action is chosen and its popup shown;
                        // post-tutorial quests are created and the buy-studio button appears. From
                        // now on, ClaimTutorialReward's state check fails, so nothing reactivates
                        // the walkthrough.
                        SpotLight_trf.gameObject.SetActive(false);
                        ClickHerebtn_trf.gameObject.SetActive(false);
                        OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                        TutorialQuestNotifyIcon_go.SetActive(false);
                        TutorialState++;
                        TutorialSubState = 0;
                        IsTutorialCompleted = true;
                        DialoguePopup.action = DialoguePopup.Actions.RateUs;
                        NewDragAndDrop.NewDragAndDropScript.Popup.SetActive(true);
                        QuestsController.Instance.InstantiateSpecialQuestsAfterTutorial();
                        Studio.StudioScript.BuyNewStudioGameObject.SetActive(true);
                        QuestBoard.SetActive(true);
                        gameObject.SetActive(false);

                        break;
                }


                break;
        }
    }

    /// <summary>
    /// This is the only place the sub-state rises. Every caller in this file follows it with
    /// StateSwitch.
    /// </summary>
    public void AddState()
    {
        TutorialSubState++;
    }

    // Change type of speech bubble txt
    #region ChangeTexts

    private void ChangeBubbleText(PersianText persianText, string text_value)
    {
        // Toggles SpeechBubble_txt around the change whatever persianText is. Every caller passes
        // SpeechBubble_txt, so the object refreshed is the one whose text changed.
        SpeechBubble_txt.gameObject.SetActive(false);
        LocalizationManager.Instance.SetManualText(persianText, text_value);
        SpeechBubble_txt.gameObject.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Snaps the archive content to local (290, -357.3) without animation.
    /// </summary>
    private void SetArchivePosition()
    {
        archivePageScroller.localPosition = new Vector3(290, -357.3f, 0);
    }

    // Stage one preparing
    private bool telecastPickupCheck = false;
    /// <summary>
    /// Invoked by name one second after stage one's first step. It resets and saves EndOfStageOne
    /// as 0, then shows the character at the bottom-middle anchor with the stage-one opening line.
    /// That step arms the Next button separately.
    /// </summary>
    private void StartStageOne()
    {
        EndOfStageOne = false;
        PlayerPrefs.SetInt("EndOfStageOne", 0);
        TVManAndBubble_trf.gameObject.SetActive(true);
        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;
        BubbleBackground_go.SetActive(true);
        TVMan_img.sprite = Gesture_TVman_Happy;
        LocalizationManager.Instance.SetManualText(SpeechBubble_txt, LocalizationManager.Instance.GetCodeText(LocalKeys.Tutorials_01_00));
        SpeechBubble_txt.gameObject.SetActive(false);
        SpeechBubble_txt.gameObject.SetActive(true);
    }


    // Reposition hand:
    private void PositionClickHere(Vector3 targetPosition)
    {
        // Every glide starts from the screen centre: the main camera's viewport centre at z 0,
        // with the hand's local Z then zeroed to keep it on the canvas plane. This needs a camera
        // tagged MainCamera, and Update does the movement toward the stored target.
        IsRepositioningHand = true;
        ClickHerebtn_trf.position = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
        ClickHerebtn_trf.localPosition = new Vector3(ClickHerebtn_trf.localPosition.x, ClickHerebtn_trf.localPosition.y, 0);
        HandTargetPosition = targetPosition;
    }

    /// <summary>
    /// Pays the pending stage reward and restarts the walkthrough for the current stage.
    /// </summary>
    public void ClaimTutorialReward()
    {
        // Only valid once TutorialState is at least 1. At 0 the index is -1 and throws. Quest
        // index is always stage minus one, matching OnEnable. For example, at state 3 this reads
        // flag 2 and reward 2. It pays once, while the walkthrough waits hidden for the claim;
        // after the last stage there is nothing left to claim.
        if (TutorialState <= MaxTutorialStates && TutorialQuestIsDones[TutorialState-1] && !gameObject.activeSelf)
        {
            // Set before reactivating, so that if this activation is the object's first, Start
            // does not switch it back off.
            JustClaimedTheReward = true;
            DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(false);
            DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(false);
            // State 1 pays stage zero's quest in coins with a coin burst, and every later state
            // pays gems. For example, at state 3 the player receives QuestRewardsAmount[2] gems.
            if (TutorialState == 1)
            {
                CoinsParentBehaviour.CoinsParentBehaviourScript.transform.position = TutorialQuestDone_go.transform.position;
                CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, 1, 0, 1);
                DataHandler.AddCoins(QuestRewardsAmount[TutorialState-1], false);
                DataHandler.PlayCoinGainingSFX();
            }
            else
            {
                CoinsParentBehaviour.CoinsParentBehaviourScript.transform.position = TutorialQuestDone_go.transform.position;
                CoinsParentBehaviour.CoinsParentBehaviourScript.StartGemBehavior(1,1);
                DataHandler.AddGems(QuestRewardsAmount[TutorialState-1]);
                DataHandler.PlayGemGainingSFX();
            }
            // Activating runs OnEnable, which finds the flag set and calls StateSwitch, starting
            // the stage at its current sub-state.
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Invoked by name after a short delay by the first step of stages two to five. It also moves
    /// the character to the bottom-middle anchor, overriding any position that step set.
    /// </summary>
    private void ActiveTVman()
    {
        TVManAndBubble_trf.gameObject.SetActive(true);
        TVManAndBubble_trf.position = TVpos_MiddleDown_trf.position;

    }

}
