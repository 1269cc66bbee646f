/*
 * Drives one reusable confirmation dialog whose content and button handlers are chosen by the
 * static action field. A caller sets action and then activates the dialog's GameObject. OnEnable
 * resets the buttons and fills text, price and currency for that action. The Yes, No, Later, Ad
 * and Function handlers switch on the same action to spend coins or gems, call into other game
 * systems, or show Tapsell rewarded ads. A rolling ad cap is shared across openings through
 * DataHandler.NumberOfWatchedAds and a start time stored under the MaxAdTime key. Update counts
 * down the share-animation cooldown while that dialog is open.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialoguePopup : MonoBehaviour
{
    /// <summary>
    /// This field and DialoguePopupScript point at the same instance. Awake and OnEnable assign
    /// both, so other scripts can reach the dialog through either name.
    /// </summary>
    public static DialoguePopup _dialoguePopup;
    [FMODUnity.EventRef]
    public string UnderConstructionStudioSound;
    [FMODUnity.EventRef]
    public string ShareInGameBtnSound_EventRef;

    public static DialoguePopup DialoguePopupScript;

    [Header("Ad Popup")]
    public int MaxAdNumber;
    /// <summary>
    /// Length of the ad window in hours. When this many hours have passed since
    /// MaxWatchAdStartTime, OnEnable sets the watched-ad count back to zero.
    /// </summary>
    public int HoursToResetAds = 2;
    /// <summary>
    /// Start of the current ad window. OnEnable loads it from the MaxAdTime key. The reward
    /// listeners in OnAd write that key when the first ad of a window is rewarded.
    /// </summary>
    public DateTime MaxWatchAdStartTime;
    public GameObject AdPopup;
    public PersianText AdDiscriptionText_txt;
    public Text AdPriceText_text;
    public PersianText WatchAdText_text;
    public Image AdPriceCurrency_img;
    public Button AdButton;
    /// <summary>
    /// Loading indicator shown while an ad or a share is in progress. The reward listeners in OnAd
    /// hide it again whatever the ad result.
    /// </summary>
    public GameObject LoadingGameObject;

    [HeaderAttribute("Animation Gif prefab:")]
    public GameObject GifAnimation_go;
    public GameObject RecordingLoading_go;

    /// <summary>
    /// Each member names one purpose of the dialog. The same value picks the layout branch in
    /// OnEnable and the handler branch in OnYes, OnNo, OnLater, OnAd and OnFunction. A new member
    /// therefore needs a case in every one of those methods that should react to it.
    /// </summary>
    public enum Actions
    {
        nothing = 0,
        BuyCoinOrGems,
        BuyPack,
        BuyStudio,
        UpgradeStudio,
        PayGemToSeeCommercial,
        PayGemToFinishStudioProduction,
        PayGemToFinishStudioConstruction,
        BuyNewSlotUp,
        BuyNewSlotDown,
        BuyAnEquipment,
        BuyFastForwardLamp,
        BuyFastForwardSpeed,
        BuyInvestment,
        BuyBooster,
        RequestCommercial,
        DeleteTelecast,
        BuyAgencyTelecast,
        RefillAgencyShelf,
        ReFillFastForwardLamps,
        ResetQuest,
        DiscardQuest,
        BuyNewSlot,
        BuyAnimationElement,
        ShareInGameAnimation,
        ShareSocialAnimation,
        WatchAdForBoostingTelecasts,
        AddFriend,
        RemoveFriend,
        DontHaveAnimationElement,
        NoInternet,
        FriendCodeIsNotCorrect,
        FriendCodeIsDuplicate,
        FriendCodeIsCorrect,
        ExitGame,
        RateUs,
        SendFeedBack,
        FailSendFeedBack,
        SetDisplayName,
    }

    /// <summary>
    /// Must be assigned before the dialog's GameObject is activated, because OnEnable reads it to
    /// lay out the dialog. Several handlers reassign it to NoInternet to reuse the dialog for the
    /// connection message.
    /// </summary>
    public static Actions action;

    [Space]
    public static int[] AllNewStudiosCost = new int[6];
    /// <summary>
    /// Start fills this with the EachStudioStat component of each entry of Studios. Its seven slots
    /// match the limit of seven studios that OnYes checks.
    /// </summary>
    public static EachStudioStat[] EachStudioStatScripts = new EachStudioStat[7];
    /// <summary>
    /// Set when buying a new studio starts construction. ConstructionOfOldStudio is set when an
    /// existing studio's upgrade starts, and OnYes refuses another upgrade while it is true.
    /// </summary>
    public static bool ConstructionOfNewStudio;
    public static bool ConstructionOfOldStudio;
    /// <summary>
    /// The studio object hidden while its upgrade is under construction, kept so it can be found
    /// again.
    /// </summary>
    public static GameObject StudioToUpgrade;
    /// <summary>
    /// Animation handed over by another screen before the dialog opens with ShareInGameAnimation.
    /// OnYes may append a credit frame to it, then stores it and sends it as JSON.
    /// </summary>
    public static AnimationAE SharingAnimation;
    /// <summary>
    /// Animation whose frames are timed and recorded as a GIF for ShareSocialAnimation.
    /// IsGifInStudio decides which animator OnYes hides during the recording.
    /// </summary>
    public static AnimationAE SharingGifAnimation;
    public static bool IsGifInStudio;

    /// <summary>
    /// Registers this instance under both static names in Awake, so other scripts can already reach
    /// it in their Start methods.
    /// </summary>
    private void Awake()
    {
        DialoguePopupScript = this;
        _dialoguePopup = this;
    }
    /// <summary>
    /// Caches studio prices and stat components once. It reads
    /// UnderConstructionStudio.UnderConstructionStudioScript, so that static reference must already
    /// be set when this Start runs. If it is null, this method throws.
    /// </summary>
    public void Start()
    {
        for (int i = 0; i < UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray.Length; i++)
        {
            AllNewStudiosCost[i] = UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray[i].Cost;
        }
        // Studios holds the studio objects in order: Studios[i] is the studio that the rest of
        // this class addresses as ChosenStudio i + 1.
        for (int i = 0; i < Studios.Length; i++)
        {
            EachStudioStatScripts[i] = Studios[i].GetComponent<EachStudioStat>();
        }
    }
    public delegate void OnFunctionBtn_delegate();

    /// <summary>
    /// The action run by the Function button for DontHaveAnimationElement. The code that opens that
    /// dialog must assign it first, because OnFunction invokes it without a null check and an
    /// unassigned delegate throws NullReferenceException.
    /// </summary>
    public static OnFunctionBtn_delegate OnFunctionBtn;

    [Header("Buttons:")]
    public GameObject Yes_btn;
    public GameObject NO_btn;
    public GameObject OK_btn;
    public GameObject Later_btn;
    public GameObject Cancel_btn;
    public GameObject Function_btn;
    public PersianText FunctionBtn_txt;
    public GameObject InputField;

    [Header("UI Elements:")]
    public PersianText DiscriptionText_txt;
    public Text TimerText_txt;
    public GameObject TimerText_go;
    public GameObject PriceText_go;
    public GameObject PriceCurrency_go;
    public Text PriceText_text;
    public Image PriceCurrency_img;
    [SpaceAttribute]
    public Sprite GemSprite;
    public Sprite CoinSprite;
    [Space]
    public GameObject[] Studios;
    public GameObject UnderConstructionStudios;
    /// <summary>
    /// Opened next to a call to ActiveNoMoneyPopup whenever a purchase here finds too little coin
    /// or gem.
    /// </summary>
    public GameObject noMoneyPopUp;
    public GameObject PayToFinishGemText;
    public Transform newTelecastPopupParent;
    public Transform buyEquipmentsParent;
    public Transform buyFastForwardParent;
    public Transform buyInvestmentParent;
    public Transform buyBoosterParent;
    public EquipmentsExcelLevel1 EquipmentsExcel_Level1;
    public EquipmentsExcelLevel2 EquipmentsExcel_Level2;
    public EquipmentsExcelLevel3 EquipmentsExcel_Level3;
    public FFNewBulb ffNewBulbExcel;
    public FFSpeed ffSpeedExcel;
    public Investment investmentExcel;
    public promotes boostersExcel;
    /// <summary>
    /// Archive slot price sheet. The row for the next slot is PlayerPrefs BoughtNewSlots, the
    /// number of slots already bought.
    /// </summary>
    public ArchiveUpgrade ArchiveUpgradeExcel;
    public GameObject MakeupRoomPopup;
    /// <summary>
    /// Whole hours left on the share cooldown. Update reuses it to compute the minutes part of the
    /// timer text.
    /// </summary>
    private int _remainedHour;
    /// <summary>
    /// Set by OnEnable when the share cooldown is running. Update only refreshes the timer while
    /// this is true.
    /// </summary>
    private bool _isTimerActivated;
    #region ad
    /// <summary>
    /// Does work only while the share-animation dialog is open with its cooldown showing. It reads
    /// ShareVoteAnimation.SharedAnime_Timer as seconds and never changes it.
    /// </summary>
    void Update()
    {
        if (action == Actions.ShareInGameAnimation && _isTimerActivated)
        {
            // When the cooldown ends, the dialog switches in place from the OK-only waiting layout
            // to the Yes/No share prompt without being reopened. Clearing _isTimerActivated makes
            // this switch happen once.
            if (ShareVoteAnimation.SharedAnime_Timer <= 0)
            {
                _isTimerActivated = false;
                Yes_btn.SetActive(true);
                NO_btn.SetActive(true);
                OK_btn.SetActive(false);
                TimerText_go.SetActive(false);
                // A non-null SharedAnimation means an earlier share exists, so the prompt uses the
                // not-claimed text instead of the plain share text. OnEnable makes the same
                // choice.
                if (DataHandler.SharedAnimation != null)
                {
                    LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ShareInGameAnimation_NotClaimed"));
                }
                else
                {
                    LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ShareInGameAnimation"));
                }
            }
            else if (ShareVoteAnimation.SharedAnime_Timer > 3600)
            {
                // Above one hour the timer shows hours:minutes. For 5000 seconds, hours = 1 and
                // minutes = 5000 / 60 - 60 = 23, shown as 1:23.
                _remainedHour = (int)(ShareVoteAnimation.SharedAnime_Timer / 3600);
                TimerText_txt.text = String.Format("{0}:{1}", _remainedHour, (int)(ShareVoteAnimation.SharedAnime_Timer / 60 - _remainedHour * 60));
            }
            else
            {
                // At one hour or less it shows minutes:seconds without zero padding. 125 seconds
                // shows 2:5, and exactly 3600 takes this branch and shows 60:0.
                TimerText_txt.text = String.Format("{0}:{1}", (int)(ShareVoteAnimation.SharedAnime_Timer / 60), (int)(ShareVoteAnimation.SharedAnime_Timer % 60));
            }
        }
    }
    #endregion ad

    /// <summary>
    /// Runs each time the dialog is shown. It first restores a default layout: Yes/No visible,
    /// price visible, every other button hidden. It then refreshes the ad window. Finally the case
    /// for the current action hides, shows or fills only the elements that differ from that
    /// default.
    /// </summary>
    public void OnEnable()
    {
        DialoguePopupScript = this;
        _dialoguePopup = this;
        PriceText_go.SetActive(true);
        PriceCurrency_go.SetActive(true);
        TimerText_go.SetActive(false);
        Yes_btn.SetActive(true);
        NO_btn.SetActive(true);
        OK_btn.SetActive(false);
        Later_btn.SetActive(false);
        Function_btn.SetActive(false);
        Cancel_btn.SetActive(false);
        // The stored start time is read before checking that the key exists. The window logic
        // below uses it only when the key is present; the cap check further down also reads it.
        MaxWatchAdStartTime = DataAccessManager.Deserialize<DateTime>("MaxAdTime");
        if (PlayerPrefs.HasKey("MaxAdTime"))
        {
            // A stored start later than the server time is pulled back to the server time and
            // saved. This keeps the elapsed span computed next from being negative.
            if (DataHandler.TimeFromServer < MaxWatchAdStartTime)
            {
                MaxWatchAdStartTime = DataHandler.TimeFromServer;
                DataAccessManager.Serialize("MaxAdTime", MaxWatchAdStartTime);
            }
            // After HoursToResetAds hours the window closes. The count returns to zero and the key
            // is removed, so the next rewarded ad opens a new window. With 2 hours, a window
            // started at 09:00 resets on any opening from 11:00 on.
            if ((DataHandler.TimeFromServer - MaxWatchAdStartTime).TotalHours >= HoursToResetAds)
            {
                DataHandler.NumberOfWatchedAds = 0;
                PlayerPrefs.DeleteKey("MaxAdTime");
            }
        }
        // Still at the cap: the Ad button is disabled and its text shows the time left. With
        // HoursToResetAds = 2 and 1.5 hours elapsed, StartAdTime = 7200, CurTime = 5400 and
        // Rem_Time = 1800, shown as 0 : 30 : 0.
        if (DataHandler.NumberOfWatchedAds >= MaxAdNumber)
        {
            float CurTime = (float)(DataHandler.TimeFromServer - MaxWatchAdStartTime).TotalSeconds;
            float StartAdTime = HoursToResetAds * 60 * 60;
            float Rem_Time = StartAdTime - CurTime;
            // (Rem_Time % 3600) % 60 equals Rem_Time % 60. Every part is floored and none is zero
            // padded.
            LocalizationManager.Instance.SetManualText(WatchAdText_text, Mathf.Floor(Rem_Time / 3600f).ToString() + " : " + Mathf.Floor((Rem_Time % 3600) / 60f).ToString() + " : " + Mathf.Floor((Rem_Time % 3600) % 60f).ToString());
            AdButton.interactable = false;
        }
        // The finish-production, finish-construction, booster and lamp-refill cases fill
        // AdDiscriptionText_txt, AdPriceText_text and AdPriceCurrency_img instead of the main text
        // and price fields.
        switch (action)
        {
            // Hides the Yes/No pair and the price and shows the input field. No confirm button
            // remains on this dialog.
            case Actions.SetDisplayName:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_CantSetDisplayName"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                InputField.SetActive(true);
                OK_btn.SetActive(false);
                break;
            case Actions.SendFeedBack:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_SendFeedBack"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                break;
            // Besides the failure text, this case hides the statistics screen's loading object and
            // calls its CantSendFeedBack. Opening the dialog with this action is itself the
            // failure notification.
            case Actions.FailSendFeedBack:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_FailureSendFeedBack"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                StatisticsScript.StatisticsScripts.Loading.SetActive(false);
                StatisticsScript.StatisticsScripts.CantSendFeedBack();
                break;
            // Confirmation-only actions hide the price row and keep the default Yes/No buttons.
            case Actions.AddFriend:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_Are you sure"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.RemoveFriend:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_RemoveFriend"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.BuyCoinOrGems:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyCoinOrGems"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.BuyPack:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyPack"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            // The row index is NumberOfStudios - 1, so with two studios owned both the price and
            // Costtype come from row 1. OnYes computes the same index, so the price shown and the
            // price charged come from the same row.
            case Actions.BuyStudio:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyStudio"));
                int NewStudioCost = AllNewStudiosCost[PlayerPrefs.GetInt("NumberOfStudios") - 1];
                // Costtype c shows the coin sprite and g the gem sprite. Any other value sets
                // neither the sprite nor the price text, so both keep whatever an earlier opening
                // wrote.
                switch (UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray[PlayerPrefs.GetInt("NumberOfStudios") - 1].Costtype)
                {
                    case "c":
                        this.PriceText_text.text = NewStudioCost.ToString();
                        this.PriceCurrency_img.sprite = CoinSprite;
                        break;
                    case "g":
                        this.PriceText_text.text = NewStudioCost.ToString();
                        this.PriceCurrency_img.sprite = GemSprite;
                        break;
                    default:
                        break;
                }
                break;
            case Actions.UpgradeStudio:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_UpgradeStudio"));
                // Upgrade rows are indexed by the chosen studio's current level minus one, so a
                // level 3 studio is priced from row 2. ChosenStudio is 1-based, as the
                // Studio<n>Level key and Studios[ChosenStudio - 1] in OnYes show.
                int UpgradeStudioCost = UnderConstructionStudio.UnderConstructionStudioScript.UpgradeStudioCostExcel.dataArray[PlayerPrefs.GetInt("Studio" + EachStudioStat.ChosenStudio + "Level") - 1].Cost;
                switch (UnderConstructionStudio.UnderConstructionStudioScript.UpgradeStudioCostExcel.dataArray[PlayerPrefs.GetInt("Studio" + EachStudioStat.ChosenStudio + "Level") - 1].Costtype)
                {
                    case "c":
                        this.PriceText_text.text = UpgradeStudioCost.ToString();
                        this.PriceCurrency_img.sprite = CoinSprite;
                        break;
                    case "g":
                        this.PriceText_text.text = UpgradeStudioCost.ToString();
                        this.PriceCurrency_img.sprite = GemSprite;
                        break;
                    default:
                        break;
                }
                break;
            case Actions.PayGemToFinishStudioProduction:
                // Shows the gem price for finishing now next to a Watch Ad button. The watch
                // prompt is written only while under the cap, so a countdown written above stays
                // visible when the cap is reached.
                LocalizationManager.Instance.SetManualText(AdDiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_Are you sure"));
                if (DataHandler.NumberOfWatchedAds < MaxAdNumber)
                {
                    LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Add"));
                }
                AdPriceText_text.text = BusySudio.BusyStudioScript.FinishCost.ToString();
                AdPriceCurrency_img.sprite = GemSprite;
                // When the development-build flag is set, the Ad button is disabled and no ad is
                // requested.
                if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    AdButton.interactable = false;
                }
                else
                {
                    // Prefetches an ad for the production zone. The first callback stores the ad
                    // id in TapsellInitilization. The fourth, which the code treats as a lost
                    // connection, shows the disconnect text and disables the Ad button. The
                    // remaining callbacks do nothing. OnAd requests a new ad for this action
                    // instead of using this id.
                    Tapsell.requestAd("TAPSELL_PRODUCTION_ZONE_ID", true,
                     result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                    zoneId => { },
                    error => { },
                    zoneId =>
                    {
                        LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                        AdButton.interactable = false;
                    },
                    result => { });
                }
                break;
            case Actions.PayGemToFinishStudioConstruction:
                LocalizationManager.Instance.SetManualText(AdDiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_Are you sure"));
                if (DataHandler.NumberOfWatchedAds < MaxAdNumber)
                {
                    LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Add"));
                }
                // Same layout as the production case, priced by UnderConstructionStudio's
                // FinishCost.
                AdPriceText_text.text = UnderConstructionStudio.UnderConstructionStudioScript.FinishCost.ToString();
                AdPriceCurrency_img.sprite = GemSprite;
                if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild) {
                    AdButton.interactable = false;
                }
                else
                {
                    // Prefetch for the construction zone. Its callbacks behave as in the
                    // production case.
                    Tapsell.requestAd("TAPSELL_NEW_STUDIO_ZONE_ID", true,
                     result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                    zoneId => { },
                    error => { },
                    zoneId =>
                    {
                        LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                        AdButton.interactable = false;
                    },
                    result => { });
                }
                break;
            // Sets no text or price. This case only prefetches an ad, or disables the Ad button in
            // a development build.
            case Actions.PayGemToSeeCommercial:
                if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild) {
                    AdButton.interactable = false;
                }
                else
                {
                    Tapsell.requestAd("TAPSELL_COMMERCIAL_ZONE_ID", true,
                     result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                    zoneId => { },
                    error => { },
                    zoneId =>
                    {
                        LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                        AdButton.interactable = false;
                    },
                    result => { });
                }
                break;
            // Both slot directions share the coin price DataHandler.NewSlotPrice. Only the
            // AvailableHoursHandler method called from OnYes differs.
            case Actions.BuyNewSlotUp:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyNewSlot"));
                this.PriceText_text.text = DataHandler.NewSlotPrice.ToString();
                this.PriceCurrency_img.sprite = CoinSprite;
                break;
            case Actions.BuyNewSlotDown:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyNewSlot"));
                this.PriceText_text.text = DataHandler.NewSlotPrice.ToString();
                this.PriceCurrency_img.sprite = CoinSprite;
                break;
            case Actions.BuyAnEquipment:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyAnEquipment"));
                this.PriceText_text.text = BuyEquipmentBtn.EquipmentPrice.ToString();
                this.PriceCurrency_img.sprite = CoinSprite;
                break;
            case Actions.BuyFastForwardLamp:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyFastForwardLamp"));
                this.PriceText_text.text = BuyFastForwardEquip.FFLampPrice.ToString();
                // A PriceCurrency of exactly Coins shows the coin sprite. Any other value shows
                // the gem sprite.
                if (BuyFastForwardEquip.PriceCurrency == "Coins")
                {
                    this.PriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    this.PriceCurrency_img.sprite = GemSprite;
                }
                break;
            case Actions.BuyFastForwardSpeed:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyFastForwardSpeed"));
                this.PriceText_text.text = BuyFastForwardEquip.FFSpeedPrice.ToString();
                if (BuyFastForwardEquip.PriceCurrency == "Coins")
                {
                    this.PriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    this.PriceCurrency_img.sprite = GemSprite;
                }
                break;
            case Actions.BuyInvestment:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyInvestment"));
                this.PriceText_text.text = InvestmentsControl.InvestmentPrice.ToString();
                if (InvestmentsControl.PriceCurrency == "Coins")
                {
                    this.PriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    this.PriceCurrency_img.sprite = GemSprite;
                }
                break;
            case Actions.BuyBooster:
                // Starts with the Ad button enabled, then fills the ad layout with the booster
                // price and currency.
                AdButton.interactable = true;
                AdPriceText_text.text = BoostersControl.BoosterPrice.ToString();
                if (BoostersControl.PriceCurrency == "Coins")
                {
                    AdPriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    AdPriceCurrency_img.sprite = GemSprite;
                }
                LocalizationManager.Instance.SetManualText(AdDiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyBooster"));
                if (DataHandler.NumberOfWatchedAds < MaxAdNumber)
                {
                    LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Add"));
                }
                if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    AdButton.interactable = false;
                }
                else
                {
                    // The id stored by this prefetch is the one OnAd shows for boosters, because
                    // OnAd's booster case makes no request of its own.
                    Tapsell.requestAd("TAPSELL_BOOSTER_ZONE_ID", true,
                     result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                    zoneId => { },
                    error => { },
                    zoneId =>
                    {
                        LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                        AdButton.interactable = false;
                    },
                    result => { });
                }
                break;
            case Actions.RequestCommercial:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_Are you sure"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.DeleteTelecast:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_DeleteTelecast"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.BuyAgencyTelecast:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyAgencyTelecast"));
                // Buying an agency telecast and refilling a shelf both read AgencyPage.Cost. The
                // purchase shows it in coins and the refill in gems.
                this.PriceText_text.text = AgencyPage.Cost.ToString();
                this.PriceCurrency_img.sprite = CoinSprite;
                break;
            case Actions.RefillAgencyShelf:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_RefillAgencyShelf"));
                this.PriceText_text.text = AgencyPage.Cost.ToString();
                this.PriceCurrency_img.sprite = GemSprite;
                break;
            case Actions.ResetQuest:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ResetQuest"));
                this.PriceText_text.text = QuestsController.Cost.ToString();
                this.PriceCurrency_img.sprite = GemSprite;
                break;
            case Actions.DiscardQuest:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_DiscardQuest"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.BuyNewSlot:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_BuyNewArchiveSlot"));
                // The row is the one for the next slot: with no slots bought yet, the first row
                // gives the price and currency.
                this.PriceText_text.text = ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost.ToString();
                if (ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Costtype == "c")
                {
                    PriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    PriceCurrency_img.sprite = GemSprite;
                }
                break;
            case Actions.ReFillFastForwardLamps:
                // Shows the lamp refill price FastForward.ReFillGemsPrice in the ad layout and
                // prefetches an ad. OnAd shows that prefetched id directly.
                AdButton.interactable = true;
                LocalizationManager.Instance.SetManualText(AdDiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ReFillFastForwardLamps"));
                if (DataHandler.NumberOfWatchedAds < MaxAdNumber)
                {
                    LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Add"));
                }
                AdPriceText_text.text = FastForward.ReFillGemsPrice.ToString();
                AdPriceCurrency_img.sprite = GemSprite;

                Tapsell.requestAd("TAPSELL_REFILL_FAST_FORWARD_ZONE_ID", true,
                 result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                zoneId => { },
                error => { },
                zoneId =>
                {
                    LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                    AdButton.interactable = false;
                },
                result => { });
                break;
            case Actions.BuyAnimationElement:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_Are you sure"));
                // MakeupRoom.ThisElement must be set to the element being bought before the dialog
                // opens. A currency of c shows coins; anything else shows gems.
                this.PriceText_text.text = MakeupRoom.ThisElement.Price.ToString();
                if (MakeupRoom.ThisElement.PriceCurrency == "c")
                {
                    this.PriceCurrency_img.sprite = CoinSprite;
                }
                else
                {
                    this.PriceCurrency_img.sprite = GemSprite;
                }
                break;
            case Actions.ShareInGameAnimation:
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                // While ShareVoteAnimation's cooldown runs, sharing is blocked: the dialog shows
                // an OK-only message with the timer, and Update takes over until the timer reaches
                // zero.
                if (!ShareVoteAnimation.SharedAnimeTimer_IsActive)
                {
                    Yes_btn.SetActive(true);
                    NO_btn.SetActive(true);
                    OK_btn.SetActive(false);
                    if (DataHandler.SharedAnimation != null)
                    {
                        LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ShareInGameAnimation_NotClaimed"));
                    }
                    else
                        LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ShareInGameAnimation"));
                    _isTimerActivated = false;
                }
                else
                {
                    LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_can't share animation"));
                    _isTimerActivated = true;
                    TimerText_go.SetActive(true);
                    Yes_btn.SetActive(false);
                    NO_btn.SetActive(false);
                    OK_btn.SetActive(true);
                }
                break;
            case Actions.ShareSocialAnimation:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ShareSocialAnimation"));
                // Opening the social share dialog zeroes the stored likes and dislikes counts
                // before anything is confirmed.
                DataHandler.SharedAnimation_Likes = 0;
                DataHandler.SharedAnimation_Dislikes = 0;
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.WatchAdForBoostingTelecasts:
                // This case disables the boost button on PlayTelecast's gained popup rather than
                // this dialog's Ad button. The disconnect text still goes to WatchAdText_text.
                if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    PlayTelecast.playTelecastScipt.GainedPopUpWatchAdForBoostingButton.interactable = false;
                }
                else
                {
                        Tapsell.requestAd("TAPSELL_BOOST_TELECASTS_ZONE_ID", true,
                        result => { TapsellInitilization.TapsellInitilizationScript.AdID = result.adId; },
                        zoneId => { },
                        error => { },
                        zoneId =>
                        {
                            LocalizationManager.Instance.SetManualText(WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Ad_Disconnect"));
                            PlayTelecast.playTelecastScipt.GainedPopUpWatchAdForBoostingButton.interactable = false;
                        },
                        result => { });
                }
                break;
            case Actions.DontHaveAnimationElement:
                // Shows No, Cancel and a Function button labelled as opening the shop. What the
                // Function button does is the OnFunctionBtn delegate.
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_DontHaveAnimationElement"));
                LocalizationManager.Instance.SetManualText(this.FunctionBtn_txt, LocalizationManager.Instance.GetCodeText("Dialogue_FunctionBtn_OpenShop"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                TimerText_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(true);
                OK_btn.SetActive(false);
                Function_btn.SetActive(true);
                Cancel_btn.SetActive(true);
                break;
            case Actions.NoInternet:
                // Message-only actions hide the price and the Yes/No pair and show a single OK.
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_internetAccess"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                break;
            case Actions.FriendCodeIsNotCorrect:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_FriendCodeIsNotCorrect"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                break;
            case Actions.FriendCodeIsDuplicate:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_FriendCodeIsDuplicate"));
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                break;
            case Actions.FriendCodeIsCorrect:
                // Keeps the price row visible to show the gem reward for a valid friend code, with
                // OK as the only button.
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_FriendCodeIsCorrect"));
                Yes_btn.SetActive(false);
                NO_btn.SetActive(false);
                OK_btn.SetActive(true);
                PriceText_text.text = InviteFriendManager.Instance.GemReward.ToString();
                PriceCurrency_img.sprite = GemSprite;
                break;
            case Actions.ExitGame:
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_ExitGame"));
                Yes_btn.SetActive(true);
                NO_btn.SetActive(true);
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            case Actions.RateUs:
                // The rate prompt is the only action that shows the Later button.
                LocalizationManager.Instance.SetManualText(this.DiscriptionText_txt, LocalizationManager.Instance.GetCodeText("Dialogue_RateUs"));
                Yes_btn.SetActive(true);
                NO_btn.SetActive(true);
                Later_btn.SetActive(true);
                this.PriceText_go.SetActive(false);
                this.PriceCurrency_go.SetActive(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Re-enables the Ad button, which OnEnable or a prefetch callback may have disabled, and hides
    /// the ad layout. The next opening therefore starts with an enabled button.
    /// </summary>
    private void OnDisable()
    {
        AdButton.interactable = true;
        AdPopup.SetActive(false);
    }

    /// <summary>
    /// Confirms the current action. Purchases handled directly here compare the balance with the
    /// price. On success they deduct the price and trigger the effect; on a shortfall they open the
    /// no-money popup with the missing amount. Other actions call a method on the script that owns
    /// them.
    /// </summary>
    public void OnYes()
    {
        switch (action)
        {
            case Actions.AddFriend:
                FriendsScript.Instance.AddTrendFriendRequest();
                break;
            case Actions.RemoveFriend:
                FriendsScript.Instance.RemoveFriendRequest();
                break;
            case Actions.BuyCoinOrGems:
                BuyCoinAndGem.BuyCoinAndGemScript.BuyCoinOrGem_OnYes();
                break;
            case Actions.BuyPack:
                BuyCoinAndGem.BuyCoinAndGemScript.BuyPack_OnYes();
                break;
            case Actions.BuyStudio:
                // A new studio can only be bought while fewer than 7 exist and no earlier purchase
                // is still flagged in BuyStudio.BoughtNewStudio. Otherwise Yes does nothing.
                if (PlayerPrefs.GetInt("NumberOfStudios") < 7 && !BuyStudio.BoughtNewStudio)
                {
                    int Cost = AllNewStudiosCost[PlayerPrefs.GetInt("NumberOfStudios") - 1];
                    switch (UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray[PlayerPrefs.GetInt("NumberOfStudios") - 1].Costtype)
                    {
                        case "c":
                            // On success the code deducts the price, flags construction and shows
                            // the construction object. It blocks further purchases through
                            // BoughtNewStudio, both in memory and as the PlayerPrefs string true,
                            // and hides the new-studio button. It then reports the spend with
                            // coins as the first argument and plays the construction sound.
                            if (DataHandler.Coins >= Cost)
                            {
                                DataHandler.DecreasingCoins(Cost);
                                ConstructionOfNewStudio = true;
                                UnderConstructionStudios.SetActive(true);
                                BuyStudio.BoughtNewStudio = true;
                                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
                                PlayerPrefs.SetString("BoughtNewStudio", "true");
                                SendAnalytics.Instance.StartedToMakeStudioFloor(Cost, 0);
                                FMODUnity.RuntimeManager.PlayOneShot(UnderConstructionStudioSound);
                            }
                            else
                            {
                                // Example shortfall: a 500-coin studio with 320 coins in hand
                                // opens the popup with 180 and currency c.
                                noMoneyPopUp.SetActive(true);
                                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(Cost - DataHandler.Coins, 'c');
                            }
                            break;
                        case "g":
                            if (DataHandler.Gems >= Cost)
                            {
                                DataHandler.DecreasingGems(Cost);
                                ConstructionOfNewStudio = true;
                                UnderConstructionStudios.SetActive(true);
                                BuyStudio.BoughtNewStudio = true;
                                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
                                PlayerPrefs.SetString("BoughtNewStudio", "true");
                                // For a gem purchase, the gem spend goes in the second analytics
                                // argument and coins are reported as 0.
                                SendAnalytics.Instance.StartedToMakeStudioFloor(0, Cost);
                                FMODUnity.RuntimeManager.PlayOneShot(UnderConstructionStudioSound);
                            }
                            else
                            {
                                noMoneyPopUp.SetActive(true);
                                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(Cost - DataHandler.Gems, 'g');
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case Actions.UpgradeStudio:
                // An upgrade needs the studio to be below level 5, with no upgrade construction
                // and no new-studio purchase in progress.
                if (PlayerPrefs.GetInt("Studio" + EachStudioStat.ChosenStudio + "Level") < 5 && !ConstructionOfOldStudio && !BuyStudio.BoughtNewStudio)
                {
                    int Cost = UnderConstructionStudio.UnderConstructionStudioScript.UpgradeStudioCostExcel.dataArray[PlayerPrefs.GetInt("Studio" + EachStudioStat.ChosenStudio + "Level") - 1].Cost;
                    switch (UnderConstructionStudio.UnderConstructionStudioScript.UpgradeStudioCostExcel.dataArray[PlayerPrefs.GetInt("Studio" + EachStudioStat.ChosenStudio + "Level") - 1].Costtype)
                    {
                        case "c":
                            if (DataHandler.Coins >= Cost)
                            {
                                DataHandler.DecreasingCoins(Cost);
                                ConstructionOfOldStudio = true;

                                // The studio is hidden and the construction object is moved to its
                                // sibling index, so construction takes that studio's place among
                                // its siblings while the upgrade is built.
                                Studios[EachStudioStat.ChosenStudio - 1].SetActive(false);

                                StudioToUpgrade = Studios[EachStudioStat.ChosenStudio - 1];

                                UnderConstructionStudios.SetActive(true);
                                UnderConstructionStudios.transform.SetSiblingIndex(Studios[EachStudioStat.ChosenStudio - 1].transform.GetSiblingIndex());
                                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
                                // Stores the zero-based index of the studio under construction;
                                // ChosenStudio 3 is saved as 2.
                                PlayerPrefs.SetInt("UnderConstructionForUpgrade", EachStudioStat.ChosenStudio - 1);
                            }
                            else
                            {
                                noMoneyPopUp.SetActive(true);
                                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(Cost - DataHandler.Coins, 'c');
                            }
                            break;
                        case "g":
                            if (DataHandler.Gems >= Cost)
                            {
                                DataHandler.DecreasingGems(Cost);
                                ConstructionOfOldStudio = true;

                                Studios[EachStudioStat.ChosenStudio - 1].SetActive(false);

                                StudioToUpgrade = Studios[EachStudioStat.ChosenStudio - 1];

                                UnderConstructionStudios.SetActive(true);
                                UnderConstructionStudios.transform.SetSiblingIndex(Studios[EachStudioStat.ChosenStudio - 1].transform.GetSiblingIndex());
                                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
                                PlayerPrefs.SetInt("UnderConstructionForUpgrade", EachStudioStat.ChosenStudio - 1);
                            }
                            else
                            {
                                noMoneyPopUp.SetActive(true);
                                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(Cost - DataHandler.Gems, 'g');
                            }
                            break;
                        default:
                            break;
                    }
                }

                break;
            case Actions.PayGemToFinishStudioProduction:
                // Gems are compared with the price, but this method deducts nothing. It sets
                // BusySudio.PayToFinish, hides the gem text and reports the spend.
                if (DataHandler.Gems >= BusySudio.BusyStudioScript.FinishCost)
                {
                    BusySudio.PayToFinish = true;
                    PayToFinishGemText.SetActive(false);
                    SendAnalytics.Instance.SpendGemToBuildTelecast(BusySudio.BusyStudioScript.FinishCost);
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(BusySudio.BusyStudioScript.FinishCost - DataHandler.Gems, 'g');
                }

                break;
            case Actions.PayGemToFinishStudioConstruction:
                if (DataHandler.Gems >= UnderConstructionStudio.UnderConstructionStudioScript.FinishCost)
                {
                    // Construction works the same way: this method sets a flag on
                    // UnderConstructionStudio and reports the spend, with no deduction here.
                    UnderConstructionStudio.PayToFinishConstruction = true;
                    SendAnalytics.Instance.SpendGemToBuildStudioFloor(UnderConstructionStudio.UnderConstructionStudioScript.FinishCost);
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(UnderConstructionStudio.UnderConstructionStudioScript.FinishCost - DataHandler.Gems, 'g');
                }

                break;
            case Actions.PayGemToSeeCommercial:
                // The commercial case likewise sets CommercialSugestion.PayToFinishCommercial
                // after the balance check, with no deduction here.
                if (DataHandler.Gems >= CommercialSugestion.CommercialSugestionScript.FinishCost)
                {
                    CommercialSugestion.PayToFinishCommercial = true;
                    SendAnalytics.Instance.SpendGemToGetCommercial(CommercialSugestion.CommercialSugestionScript.FinishCost);
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(CommercialSugestion.CommercialSugestionScript.FinishCost - DataHandler.Gems, 'g');
                }

                break;
            case Actions.BuyNewSlotUp:
                // The Up and Down slot purchases differ only in which AvailableHoursHandler method
                // adds the slot.
                if (DataHandler.Coins >= DataHandler.NewSlotPrice)
                {
                    DataHandler.DecreasingCoins(DataHandler.NewSlotPrice);
                    AvailableHoursHandler.AvailableHoursHandlerScript.AddNewSlotUp();
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(DataHandler.NewSlotPrice - DataHandler.Coins, 'c');
                }

                break;
            case Actions.BuyNewSlotDown:
                if (DataHandler.Coins >= DataHandler.NewSlotPrice)
                {
                    DataHandler.DecreasingCoins(DataHandler.NewSlotPrice);
                    AvailableHoursHandler.AvailableHoursHandlerScript.AddNewSlotDown();
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(DataHandler.NewSlotPrice - DataHandler.Coins, 'c');
                }

                break;
            case Actions.BuyAnEquipment:
                BuyEquipmentBtn.BuyEquipmentBtnScript.BuyEquipment_OnYes();
                break;
            case Actions.BuyFastForwardLamp:
                BuyFastForwardEquip.BuyFastForwardEquipScript.BuyFFLamp_OnYes();
                break;
            case Actions.BuyFastForwardSpeed:
                BuyFastForwardEquip.BuyFastForwardEquipScript.BuyFFSpeed_OnYes();
                break;
            case Actions.BuyInvestment:
                InvestmentsControl.InvestmentsControlScript.BuyBtnClicked_OnYes();
                break;
            case Actions.BuyBooster:
                BoostersControl.BoostersControlScript.BuyBtnClicked_OnYes(false);
                break;
            case Actions.RequestCommercial:
                CommercialSugestion.CommercialSugestionScript.TakeCommercial();
                break;
            case Actions.DeleteTelecast:
                NewDragAndDrop.NewDragAndDropScript.TelecastFullInformationPopup.SetActive(false);
                SendAnalytics.Instance.DeletedAVideoFromArchive();
                DeleteTelecast.DeleteTelecastScript.DeleteThis();
                break;
            case Actions.BuyAgencyTelecast:
                AgencyPage.AgencyPageScript.BuyAgencyTele_Function();
                break;
            case Actions.RefillAgencyShelf:
                // Refilling a shelf with gems deducts the cost. It reports the shelf number from
                // AgencyPage.ShelfNo_static, then runs the same refill that an ad reward triggers
                // in OnAd.
                if (DataHandler.Gems >= AgencyPage.Cost)
                {
                    DataHandler.DecreasingGems(AgencyPage.Cost);
                    SendAnalytics.Instance.RefilledAgencyFloorWithGem(AgencyPage.ShelfNo_static);
                    AgencyPage.AgencyPageScript.RefillAgencyShelf_Function();
                }
                else
                {
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(AgencyPage.Cost - DataHandler.Gems, 'g');
                }
                break;
            case Actions.ResetQuest:
                QuestsController.Instance.ResetQuest_OnYes();
                break;
            case Actions.DiscardQuest:
                QuestsController.Instance.DiscardQuest_OnYes();
                break;
            case Actions.BuyNewSlot:
                // A coin row needs enough coins and a gem row enough gems. Every other case,
                // including a Costtype that is neither c nor g, falls through to the shortfall
                // branch.
                if (ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Costtype == "c" && DataHandler.Coins >= ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost)
                {
                    // If the active special quest is buying an archive slot, the quest is credited
                    // before the purchase is charged.
                    if (QuestsController.SpecialQuestIndex == (int)QuestsController.SpecialQuest.BuyArchiveSlot && QuestsController.HasSpecialQuest)
                    {
                        QuestsController.Add_SpecialQuest();
                    }
                    DataHandler.DecreasingCoins(ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost);
                    SendAnalytics.Instance.BoughtSlotInArchive();
                    Archive.ArchiveScript.PutNewSlot();
                }
                else if (ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Costtype == "g" && DataHandler.Gems >= ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost)
                {
                    if (QuestsController.SpecialQuestIndex == (int)QuestsController.SpecialQuest.BuyArchiveSlot && QuestsController.HasSpecialQuest)
                    {
                        QuestsController.Add_SpecialQuest();
                    }
                    DataHandler.DecreasingGems(ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost);
                    SendAnalytics.Instance.BoughtSlotInArchive();
                    Archive.ArchiveScript.PutNewSlot();
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    // The shortfall branch picks the currency again: c uses coins and anything
                    // else uses gems.
                    if (ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Costtype == "c")
                    {
                        DataHandler.DataHandlerScript.ActiveNoMoneyPopup(ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost - DataHandler.Coins, 'c');
                    }
                    else
                    {
                        DataHandler.DataHandlerScript.ActiveNoMoneyPopup(ArchiveUpgradeExcel.dataArray[PlayerPrefs.GetInt("BoughtNewSlots")].Cost - DataHandler.Gems, 'g');
                    }
                }
                break;
            case Actions.ReFillFastForwardLamps:
                // A gem refill fills every lamp from the first empty one up to MaxActiveLamps.
                // With 2 of 5 filled, lamps 2, 3 and 4 are filled, the count becomes 5 and the
                // countdown text is cleared.
                if (DataHandler.Gems >= FastForward.ReFillGemsPrice)
                {
                    SendAnalytics.Instance.RefilledFastForwardWithGem(FastForward.ReFillGemsPrice);
                    DataHandler.DecreasingGems(FastForward.ReFillGemsPrice);
                    for (int i = FastForward.FilledLampsNo; i < FastForward.MaxActiveLamps; i++)
                    {
                        FastForward.FastForwardLamps[i].SetFilled();
                        // The lamp timer is zeroed on each pass. If no lamp is empty the loop does
                        // not run and the timer keeps its value.
                        FastForward.LampTimer = 0;
                    }
                    FastForward.FilledLampsNo = FastForward.MaxActiveLamps;
                    FastForward.AllActiveLampsFilled = true;
                    FastForward.TimerTxt.text = string.Empty;
                }
                else
                {
                    noMoneyPopUp.SetActive(true);
                    DataHandler.DataHandlerScript.ActiveNoMoneyPopup(FastForward.ReFillGemsPrice - DataHandler.Gems, 'g');
                }
                break;
            case Actions.ShareInGameAnimation:
                // The loading object and the button sound come first, whatever the checks below
                // decide.
                LoadingGameObject.SetActive(true);

                FMODUnity.RuntimeManager.PlayOneShot(ShareInGameBtnSound_EventRef);

                // Sharing needs the cooldown to be idle, some network reachability and a logged-in
                // PlayFab client.
                if (!ShareVoteAnimation.SharedAnimeTimer_IsActive && Application.internetReachability != NetworkReachability.NotReachable && PlayFab.PlayFabClientAPI.IsClientLoggedIn())
                {
                    // An animation shared from the new-animation editor gets a credit frame
                    // appended to SharingAnimation itself, built with the first frame's background
                    // colour index, so frameAEs must hold at least one frame. It also takes the
                    // studio's telecast name index.
                    if (ChangeAnimationFrame.CurrentAnimationScreen == ChangeAnimationFrame.AnimationScreen.NewAnimationEditor)
                    {
                        SharingAnimation.frameAEs.Add(AnimationEditor.AnimationEditorScript.GenerateCreditFrame(SharingAnimation.frameAEs[0].BackgroundColorIndex));
                        SharingAnimation.AnimationAENameIndex = Studio.TelecastNameIndex;
                    }
                    // The animation is kept in DataHandler and saved under the SharedAnimation
                    // key. It is then serialized with Newtonsoft JSON and passed to
                    // ShareAnimationToServer.
                    DataHandler.SharedAnimation = SharingAnimation;
                    DataAccessManager.Serialize("SharedAnimation", SharingAnimation);
                    string ss = JsonConvert.SerializeObject(SharingAnimation);
                    ShareAnimationToServer.ShareAnimationServerScript.ShareAnimation(ss);
                    SetStatistictsToServer.SetStatistictsToServerScript.SetAniamtionStateToTrue(1);
                    // Starts the cooldown: the timer is set to TimerMaxTime and marked active.
                    // Sharing is then blocked in OnEnable, and the next opening shows the
                    // countdown.
                    ShareVoteAnimation.SharedAnime_Timer = ShareVoteAnimation.ShareVoteAnimationScript.TimerMaxTime;
                    ShareVoteAnimation.SharedAnimeTimer_IsActive = true;
                    DataHandler.SharedAnimation_Likes = 0;
                    DataHandler.SharedAnimation_Dislikes = 0;
                    ShareVoteAnimation.ShareVoteAnimationScript.ClaimBtn_img.sprite = ShareVoteAnimation.ShareVoteAnimationScript.ClaimBtnOnAir_spt;
                    ShareVoteAnimation.ShareVoteAnimationScript.ClaimBtn_btn.interactable = true;
                    ShareVoteAnimation.ShareVoteAnimationScript.ClaimBtn_btn.interactable = false;
                }
                else if (!ShareVoteAnimation.SharedAnimeTimer_IsActive)
                {
                    action = Actions.NoInternet;
                    this.gameObject.SetActive(true);
                }
                break;
            case Actions.ShareSocialAnimation:
                // The GIF length is the sum of the clip lengths of all the frames' actions, in
                // seconds as AnimationClip.length gives them.
                float RecordTime = 0;

                for (int i = 0; i < SharingGifAnimation.frameAEs.Count; i++)
                {
                    // Negative action indexes refer to title or credit clips: -1 maps to clip 0
                    // and -3 to clip 2. Non-negative indexes select from the animation element
                    // actions.
                    if (SharingGifAnimation.frameAEs[i].ActionAE.ActionIndex < 0)
                    {
                        RecordTime +=
                        DataHandler.DataHandlerScript.AnimationAction_TitlesCredits_clips
                        [-SharingGifAnimation.frameAEs[i].ActionAE.ActionIndex - 1].length;
                    }
                    else
                    {
                        RecordTime += DataHandler.AnimationElements_Action[SharingGifAnimation.frameAEs[i].ActionAE.ActionIndex].AnimClip.length;
                    }
                }
                
                // Switches to GIF recording. It shows the GIF object, marks the recording screen,
                // starts playback, shows the recording spinner and hides whichever animator was on
                // screen.
                GifAnimation_go.SetActive(true);
                ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.AnimationRecordingGif;
                PlayGifAnimation.PlayGifAnimationScript.StartAnimation();
                RecordingLoading_go.SetActive(true);
                if (IsGifInStudio)
                {
                    AnimationEditor.AnimationEditorScript.Editor_Animator.gameObject.SetActive(false);
                }
                else
                {
                    PlayAnimationInfo.PlayAnimationInfoScript.animator.gameObject.SetActive(false);
                }
                // Recorder and Record both receive the total length computed by the loop above.
                Moments.Recorder.RecorderScript.SetTimeForRecorder(RecordTime);
                Record.RecordScript.StartToRecordGif(RecordTime);
                break;
            case Actions.ExitGame:
                // Application.Quit has no effect when running inside the Unity editor.
                Application.Quit();
                break;
            case Actions.RateUs:
                // Yes and No both delete a pending RateLater entry, so only Later keeps one.
                if (PlayerPrefs.HasKey("RateLater"))
                {
                    PlayerPrefs.DeleteKey("RateLater");
                }
                SettingsButtons.Instance.RateUs_btnOnClick();
                Later_btn.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles No for three actions. For every other action it does nothing.
    /// </summary>
    public void OnNo()
    {
        switch (action)
        {
            case Actions.RequestCommercial:
                // Declining a commercial cancels the offer on CommercialSugestion.
                CommercialSugestion.CommercialSugestionScript.CancelCommercial();
                break;
            case Actions.BuyCoinOrGems:
                // Declining a coin or gem purchase re-enables the shop's close button.
                BuyCoinAndGem.BuyCoinAndGemScript.Close_btn.interactable = true;
                break;
            case Actions.RateUs:
                if (PlayerPrefs.HasKey("RateLater"))
                {
                    PlayerPrefs.DeleteKey("RateLater");
                }
                Later_btn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// For the rate prompt, Later saves the current time under RateLater through DataAccessManager.
    /// Yes and No delete that same key.
    /// </summary>
    public void OnLater()
    {
        switch (action)
        {
            case Actions.RateUs:
                // Uses the device's local DateTime.Now, not DataHandler.TimeFromServer as the ad
                // window does.
                DataAccessManager.Serialize("RateLater", DateTime.Now);
                Later_btn.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Shows a rewarded ad for the current action. Unless the development-build flag stops it
    /// first, each ad case shows the loading object when the network is reachable and an internet
    /// error otherwise. It then shows or requests an ad and registers a reward listener. A reward
    /// counts only if the result is both completed and rewarded. Each such reward increments
    /// NumberOfWatchedAds, which OnEnable compares with MaxAdNumber.
    /// </summary>
    public void OnAd()
    {
        switch (action)
        {
            case Actions.ReFillFastForwardLamps:
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        // For lamp refills, the ad shown is the id stored by OnEnable's prefetch;
                        // no new request is made here.
                        LoadingGameObject.SetActive(true);
                    }
                    else
                    {
                        StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                    }

                    // Every ad shown in this class uses these options: back button enabled, no
                    // immersive mode, free rotation and showDialog set to true.
                    TapsellShowOptions showOptions = new TapsellShowOptions();
                    showOptions.backDisabled = false;
                    showOptions.immersiveMode = false;
                    showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                    showOptions.showDialog = true;
                    Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                    // The listener runs when the ad ends and hides the loading object whatever the
                    // result.
                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            SendAnalytics.Instance.RefilledFastForwardWithAd();

                            // A count of zero means this is the first rewarded ad of a new window,
                            // so its server time becomes the window start that OnEnable measures
                            // from.
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // Watching one ad fills one lamp, the first empty one.
                            FastForward.FastForwardLamps[FastForward.FilledLampsNo].SetFilled();
                            FastForward.FilledLampsNo++;
                            // Reaching MaxActiveLamps marks all active lamps as filled.
                            if (FastForward.FilledLampsNo == FastForward.MaxActiveLamps)
                            {
                                FastForward.AllActiveLampsFilled = true;
                            }
                        }
                    }
                    );
                }
                break;
            case Actions.RefillAgencyShelf:
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        LoadingGameObject.SetActive(true);
                    }
                    else
                    {
                        StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                    }
                    // Shelf refills also show the id already stored in TapsellInitilization
                    // instead of requesting a new ad.
                    TapsellShowOptions showOptions = new TapsellShowOptions();
                    showOptions.backDisabled = false;
                    showOptions.immersiveMode = false;
                    showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                    showOptions.showDialog = true;
                    Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // A rewarded view runs the same AgencyPage refill as the gem path in
                            // OnYes but charges nothing.
                            SendAnalytics.Instance.RefilledAgencyFloorWithAd(AgencyPage.ShelfNo_static);
                            AgencyPage.AgencyPageScript.RefillAgencyShelf_Function();
                        }
                    }
                    );
                }
                break;
            case Actions.PayGemToFinishStudioConstruction:
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        LoadingGameObject.SetActive(true);
                    }
                    else
                    {
                        StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                    }

                    // Requests a new ad and shows it as soon as it is available, storing its id
                    // first. The fourth callback reuses this dialog for the no-internet message.
                    Tapsell.requestAd("TAPSELL_NEW_STUDIO_ZONE_ID", true,
                        result =>
                        {
                            Debug.Log("Action: onAdAvailable");
                            TapsellInitilization.TapsellInitilizationScript.AdID = result.adId;
                            TapsellShowOptions showOptions = new TapsellShowOptions();
                            showOptions.backDisabled = false;
                            showOptions.immersiveMode = false;
                            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                            showOptions.showDialog = true;
                            Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                        },
                        zoneId =>
                        {
                            Debug.Log("No Ad Available");
                        },
                        error =>
                        {
                            Debug.Log(error.error);
                        },
                        zoneId =>
                        {
                            action = Actions.NoInternet;
                            this.gameObject.SetActive(true);
                        },
                        result =>
                        {
                            Debug.Log("Expiring");
                        });

                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // This method only raises
                            // UnderConstructionStudio.WatchAdToDecreaseConstructionTime and
                            // reports the view.
                            UnderConstructionStudio.WatchAdToDecreaseConstructionTime = true;
                            SendAnalytics.Instance.WatchedAdToBuildStudioFloor();
                        }
                    });
                }
                break;
            case Actions.PayGemToFinishStudioProduction:
                // In this case and the three after it, the network check runs before the
                // development-build check. The loading object or the internet error can therefore
                // appear even when the flag blocks the ad.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    LoadingGameObject.SetActive(true);
                }
                else
                {
                    StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                }
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    Tapsell.requestAd("TAPSELL_PRODUCTION_ZONE_ID", true,
                        result =>
                        {
                            Debug.Log("Action: onAdAvailable");
                            TapsellInitilization.TapsellInitilizationScript.AdID = result.adId;
                            TapsellShowOptions showOptions = new TapsellShowOptions();
                            showOptions.backDisabled = false;
                            showOptions.immersiveMode = false;
                            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                            showOptions.showDialog = true;
                            Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                        },
                        zoneId =>
                        {
                            Debug.Log("No Ad Available");
                        },
                        error =>
                        {
                            Debug.Log(error.error);
                        },
                        zoneId =>
                        {
                            action = Actions.NoInternet;
                            this.gameObject.SetActive(true);
                        },
                        result =>
                        {
                            Debug.Log("Expiring");
                        });

                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // A rewarded view only raises BusySudio.WatchAdToDecreaseProduction
                            // and reports the view.
                            BusySudio.WatchAdToDecreaseProduction = true;
                            SendAnalytics.Instance.WatchedAdToMakeTelecast();
                        }
                    });
                }
                break;
            case Actions.PayGemToSeeCommercial:
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    LoadingGameObject.SetActive(true);
                }
                else
                {
                    StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                }
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    Tapsell.requestAd("TAPSELL_COMMERCIAL_ZONE_ID", true,
                        result =>
                        {
                            Debug.Log("Action: onAdAvailable");
                            TapsellInitilization.TapsellInitilizationScript.AdID = result.adId;
                            TapsellShowOptions showOptions = new TapsellShowOptions();
                            showOptions.backDisabled = false;
                            showOptions.immersiveMode = false;
                            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                            showOptions.showDialog = true;
                            Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                        },
                        zoneId =>
                        {
                            Debug.Log("No Ad Available");
                        },
                        error =>
                        {
                            Debug.Log(error.error);
                        },
                        zoneId =>
                        {
                            action = Actions.NoInternet;
                            this.gameObject.SetActive(true);
                        },
                        result =>
                        {
                            Debug.Log("Expiring");
                        });

                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // A rewarded view only raises
                            // CommercialSugestion.WatchAdToFinishCommercial and reports the view.
                            CommercialSugestion.WatchAdToFinishCommercial = true;
                            SendAnalytics.Instance.WatchedAdToGetCommercial();
                        }
                    });
                }
                break;
            case Actions.BuyBooster:
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    LoadingGameObject.SetActive(true);
                }
                else
                {
                    StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                }
                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    // Boosters show the id prefetched by OnEnable. A rewarded view runs the
                    // booster purchase with true, where Yes passes false.
                    TapsellShowOptions showOptions = new TapsellShowOptions();
                    showOptions.backDisabled = false;
                    showOptions.immersiveMode = false;
                    showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                    showOptions.showDialog = true;
                    Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            BoostersControl.BoostersControlScript.BuyBtnClicked_OnYes(true);
                        }
                    }
                    );
                }
                break;
            case Actions.WatchAdForBoostingTelecasts:
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    LoadingGameObject.SetActive(true);
                }
                else
                {
                    StatisticsScript.StatisticsScripts.ShowInternetAccessError();
                }

                if (!DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
                {
                    // Requests a new ad for the boost zone and shows it once available, as in the
                    // construction case.
                    Tapsell.requestAd("TAPSELL_BOOST_TELECASTS_ZONE_ID", true,
                        result =>
                        {
                            Debug.Log("Action: onAdAvailable");
                            TapsellInitilization.TapsellInitilizationScript.AdID = result.adId;
                            TapsellShowOptions showOptions = new TapsellShowOptions();
                            showOptions.backDisabled = false;
                            showOptions.immersiveMode = false;
                            showOptions.rotationMode = TapsellShowOptions.ROTATION_UNLOCKED;
                            showOptions.showDialog = true;
                            Tapsell.showAd(TapsellInitilization.TapsellInitilizationScript.AdID, showOptions);
                        },
                        zoneId =>
                        {
                            Debug.Log("No Ad Available");
                        },
                        error =>
                        {
                            Debug.Log(error.error);
                        },
                        zoneId =>
                        {
                            action = Actions.NoInternet;
                            this.gameObject.SetActive(true);
                        },
                        result =>
                        {
                            Debug.Log("Expiring");
                        });


                    Tapsell.setRewardListener(result =>
                    {
                        LoadingGameObject.SetActive(false);
                        if (result.completed && result.rewarded)
                        {
                            if (DataHandler.NumberOfWatchedAds == 0)
                            {
                                DataAccessManager.Serialize("MaxAdTime", DataHandler.TimeFromServer);
                            }
                            DataHandler.NumberOfWatchedAds++;
                            // Each rewarded ad raises the claim factor one step through
                            // BoostTelecastByWatchingAdAmount: 0 becomes entry 0, entry 0 becomes
                            // entry 1, and entry 1 becomes entry 2. The first step also marks
                            // every telecast in TelecastsToBoost as boosted, and the third hides
                            // the gained popup. A factor already at entry 2 is left unchanged.
                            if (DataHandler.AdsForClaimCoinFactor == 0)
                            {
                                for (int i = 0; i < PlayTelecast.TelecastsToBoost.Count; i++)
                                {
                                    PlayTelecast.TelecastsToBoost[i].BoostedClaims = true;
                                }
                                DataHandler.AdsForClaimCoinFactor = PlayTelecast.BoostTelecastByWatchingAdAmount[0];
                                // The button text replaces $ in the localized string with the
                                // literal 1.7 after the first ad and 2 after the second, whatever
                                // values the array holds.
                                LocalizationManager.Instance.SetManualText(PlayTelecast.playTelecastScipt.GainedPopUpWatchAdForBoostingButtonText, LocalizationManager.Instance.GetCodeText("Live_Gained_Popup_Txt").Replace("$", "1.7"));
                            }
                            else if (DataHandler.AdsForClaimCoinFactor == PlayTelecast.BoostTelecastByWatchingAdAmount[0])
                            {
                                DataHandler.AdsForClaimCoinFactor = PlayTelecast.BoostTelecastByWatchingAdAmount[1];
                                LocalizationManager.Instance.SetManualText(PlayTelecast.playTelecastScipt.GainedPopUpWatchAdForBoostingButtonText, LocalizationManager.Instance.GetCodeText("Live_Gained_Popup_Txt").Replace("$", "2"));
                            }
                            else if (DataHandler.AdsForClaimCoinFactor == PlayTelecast.BoostTelecastByWatchingAdAmount[1])
                            {
                                DataHandler.AdsForClaimCoinFactor = PlayTelecast.BoostTelecastByWatchingAdAmount[2];
                                PlayTelecast.playTelecastScipt.GainedPopUp.SetActive(false);
                            }
                        }
                        // The UI refresh below runs on every listener call, rewarded or not.
                        if (PlayTelecast.OneDayPast)
                        {
                            // After a day change, yesterday's telecasts from
                            // LastTelecastIndexBeforeExit to the end of yesterday's list are
                            // refreshed with -1 as the second argument. Today's telecasts from 0
                            // through TodayLastBroadcastedTeleInSaveForBooster, capped by today's
                            // count, are refreshed with 0.
                            for (int i = DataHandler.LastTelecastIndexBeforeExit; i < DataHandler.yesterday_GameObjects.Count; i++)
                            {
                                TelecastBackAndColorSet.TelecastBackAndColorSetScript.BoostByWatchingAdUI(i, -1);
                            }
                            for (int i = 0; i <= PlayTelecast.TodayLastBroadcastedTeleInSaveForBooster && i < DataHandler.today_GameObjects.Count; i++)
                            {
                                TelecastBackAndColorSet.TelecastBackAndColorSetScript.BoostByWatchingAdUI(i, 0);
                            }
                        }
                        else
                        {
                            // Without a day change, today's telecasts from
                            // LastTelecastIndexBeforeExit through
                            // TodayLastBroadcastedTeleInSaveForBooster inclusive are refreshed
                            // with 0.
                            for (int i = DataHandler.LastTelecastIndexBeforeExit; i <= PlayTelecast.TodayLastBroadcastedTeleInSaveForBooster; i++)
                            {
                                TelecastBackAndColorSet.TelecastBackAndColorSetScript.BoostByWatchingAdUI(i, 0);
                            }
                        }

                    }
                    );
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// For DontHaveAnimationElement, closes the makeup room popup and then runs the caller-supplied
    /// OnFunctionBtn delegate. Every other action ignores the Function button.
    /// </summary>
    public void OnFunction()
    {
        switch (action)
        {
            case Actions.DontHaveAnimationElement:
                MakeupRoomPopup.SetActive(false);
                OnFunctionBtn();
                break;
            default:
                break;
        }
    }
}
