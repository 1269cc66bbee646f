/*
 * Offers one commercial at a time. A timer runs from StartTimeForSugestion for a level-dependent
 * interval; when it ends, the player pays gems, an ad takes 30 minutes off, or a ready commercial
 * is carried over, GetCommercialReady draws a random eligible row from the Commercials sheet and
 * builds a Telecast from it. TakeCommercialPopup shows its reward and required category.
 * TakeCommercial inserts it at the front of the archive and its UI if there is room, while
 * CancelCommercial drops it, and both restart the timer. Payment and ad rewards arrive through
 * static flags that Update reads each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommercialSugestion : MonoBehaviour
{
    public static CommercialSugestion CommercialSugestionScript;

    /// <summary>
    /// Static, so a ready commercial outlives this component. While it is set and the card is not
    /// ready, Update builds a new one.
    /// </summary>
    public static bool CommercialWasReady;
    public static bool PayToFinishCommercial;
    public static bool WatchAdToFinishCommercial;
    /// <summary>
    /// Percent taken off the interval in the countdown text only.
    /// </summary>
    public static int CommercialEventPercent;
    /// <summary>
    /// When the current wait began. Ads move it back, taking or cancelling resets it to now, and it
    /// is pulled back to server time if it lies ahead.
    /// </summary>
    public static System.DateTime StartTimeForSugestion;

    [FMODUnity.EventRef]
    public string AcceptingCommercial;

    [Header("Design Elements")]
    public int MinGem;
    public int MaxGem;

    [Header("UI Elements")]
    public Button WatchAdButton;
    public GameObject ArchiveIsFullPopup;
    public GameObject Popup;
    public Text RewardText;
    public Text GemCostText;
    public Image PreRequiredIcon;
    string CommercialRequiredPreCategoryString;
    public Image AdImage;
    public Sprite[] ReadySprite;
    public Sprite OnGoingSprite;

    public Text MyHourText;
    public Text MyMinuteText;
    public Text MySecondeText;

    public Text CommercialName;
    public Text CommercialReward;
    public Text CommercialRequierdView;
    public GameObject[] CommercialStars;
    public GameObject CommercialGameObject;

    public GameObject UnderConstructionState;
    public GameObject ReadyState;

    public Commercials CommercialsExcel;
    public OfferINterval OfferINtervalExcel;

    public Transform ArchiveParent;

    public int FinishCost;

    private Telecast MyCommercial;
    private bool CommercialIsReady;
    private System.TimeSpan TraveldTime;
    private float FinishTime;
    private float RemainedTime;
    Category.CategoryName CommercialRequiredPreCategory;

    /// <summary>
    /// The 8000 is replaced in Start by the highest reward in the sheet.
    /// </summary>
    public static int MaxCommercialCoins = 8000;

    /// <summary>
    /// Rows of CommercialsExcel that are eligible at the level seen in Start; GetCommercialReady
    /// draws from this list.
    /// </summary>
    List<int> IndexOfAvailableCommercials = new List<int>();

    private void Awake()
    {
        CommercialSugestionScript = this;
    }

    void Start()
    {
        MaxCommercialCoins = 0;

        for (int j = 0; j < CommercialsExcel.dataArray.Length; j++)
        {
            if (MaxCommercialCoins < CommercialsExcel.dataArray[j].Reward)
            {
                MaxCommercialCoins = CommercialsExcel.dataArray[j].Reward;
            }

            Category.CategoryName requiredPreCategory;
            // Sheet strings map to categories. An unknown string maps to nothing, and its
            // UnlockLevel is looked up like any other.
            switch (CommercialsExcel.dataArray[j].Requiredprecategory)
            {
                case "News":
                    requiredPreCategory = Category.CategoryName.NEWS;
                    break;
                case "Cartoon":
                    requiredPreCategory = Category.CategoryName.Cartoon;
                    break;
                case "Cooking":
                    requiredPreCategory = Category.CategoryName.Cooking;
                    break;
                case "GameShow":
                    requiredPreCategory = Category.CategoryName.GameShow;
                    break;
                case "Music":
                    requiredPreCategory = Category.CategoryName.Music;
                    break;
                case "Sport":
                    requiredPreCategory = Category.CategoryName.Sport;
                    break;
                default:
                    requiredPreCategory = Category.CategoryName.nothing;
                    break;
            }

            // A row is offered when its required category is unlocked and its own minimum level is
            // met. The list is built once, so later level-ups do not widen it until Start runs
            // again.
            if (DataHandler.Level >= DataHandler.Categories[requiredPreCategory].UnlockLevel && DataHandler.Level >= CommercialsExcel.dataArray[j].Minrequiredlevel)
            {
                IndexOfAvailableCommercials.Add(j);
            }
        }

        UnderConstructionState.SetActive(true);
        ReadyState.SetActive(false);

        UnderConstructionState.SetActive(true);
        AdImage.sprite = OnGoingSprite;

        // A saved start is reused, and if it lies ahead of server time, exitTime minus start is
        // kept as elapsed time. With no saved start, the wait begins now and a commercial is made
        // ready at once.
        if (PlayerPrefs.HasKey("StartTimeForCommercialSugestion"))
        {
            StartTimeForSugestion = DataAccessManager.Deserialize<System.DateTime>("StartTimeForCommercialSugestion");

            if (StartTimeForSugestion > DataHandler.TimeFromServer)
            {
                System.TimeSpan TimeDelta = DataHandler.exitTime - StartTimeForSugestion;

                StartTimeForSugestion = DataHandler.TimeFromServer.Subtract(TimeDelta);
            }
        }

        else
        {
            StartTimeForSugestion = DataHandler.TimeFromServer;

            GetCommercialReady();
        }
    }

    void OnEnable()
    {
        if (PlayerPrefs.HasKey("MaxAdTime"))
        {
            // The window starts where the first ad's listener stored it (the dialog loads it only when it opens).
            DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime = DataAccessManager.Deserialize<System.DateTime>("MaxAdTime");
            if (DataHandler.TimeFromServer < DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime)
            {
                DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime = DataHandler.TimeFromServer;
                DataAccessManager.Serialize("MaxAdTime", DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime);
            }

            if ((DataHandler.TimeFromServer - DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime).TotalHours >= DialoguePopup.DialoguePopupScript.HoursToResetAds)
            {
                DataHandler.NumberOfWatchedAds = 0;
                PlayerPrefs.DeleteKey("MaxAdTime");
            }
        }

        // FinishTime comes from the first row whose Maxlvl is at least the player's level, so rows
        // must be in ascending Maxlvl. With rows 5→2 h and 10→4 h, level 7 gives 14400 s. If no
        // row matches, FinishTime keeps its old value.
        for (int i = 0; i < OfferINtervalExcel.dataArray.Length; i++)
        {
            if (DataHandler.Level <= OfferINtervalExcel.dataArray[i].Maxlvl)
            {
                FinishTime = OfferINtervalExcel.dataArray[i].Intervalbasedonhour * 3600;
                break;
            }
        }
    }

    void Update()
    {
        if (!CommercialIsReady)
        {
            TraveldTime = DataHandler.TimeFromServer - StartTimeForSugestion;

            // Countdown with CommercialEventPercent taken off the interval: 14400 s at 25% leaves
            // 10800 s, and after 3000 s it shows 2, 10, 0.
            MyHourText.text = Mathf.Floor((FinishTime - (FinishTime * CommercialEventPercent / 100) - (float)TraveldTime.TotalSeconds) / 3600).ToString();
            MyMinuteText.text = Mathf.Floor((FinishTime - (FinishTime * CommercialEventPercent / 100) - (float)TraveldTime.TotalSeconds) % 3600 / 60).ToString();
            MySecondeText.text = Mathf.Floor((FinishTime - (FinishTime * CommercialEventPercent / 100) - (float)TraveldTime.TotalSeconds) % 3600 % 60).ToString();

            // Remaining minutes are priced on a line from MinGem at zero up to MaxGem at the first
            // sheet row's interval. With MinGem 2, MaxGem 20, a 120-minute first interval and 60
            // minutes left, 18/120*60+2 gives 11. A longer current interval can push the price
            // above MaxGem.
            RemainedTime = FinishTime / 60 - (float)TraveldTime.TotalMinutes;
            FinishCost = (int)Mathf.Ceil((MaxGem - MinGem) / ((OfferINtervalExcel.dataArray[0].Intervalbasedonhour * 60f)) * RemainedTime + MinGem);

            GemCostText.text = FinishCost.ToString();

            // The commercial becomes ready once elapsed time passes the interval less
            // Studio.EventTimePercent of it.
            if (TraveldTime.TotalSeconds > FinishTime - (FinishTime * Studio.EventTimePercent / 100))
            {
                GetCommercialReady();
            }

            // A ready commercial carried over in the static flag is rebuilt here when this
            // component starts fresh.
            if (CommercialWasReady)
            {
                GetCommercialReady();
            }
        }

        // The FinishCost from this or the last frame is taken and a commercial is made ready. Both
        // flags are then cleared, so an ad flag raised in the same frame is dropped.
        if (PayToFinishCommercial)
        {
            if (PayToFinishCommercial == true)
            {
                DataHandler.DecreasingGems(FinishCost);
            }

            GetCommercialReady();

            PayToFinishCommercial = false;
            WatchAdToFinishCommercial = false;
        }

        if (WatchAdToFinishCommercial == true)
        {
            // Starting the wait 30 minutes earlier shortens it by that much.
            StartTimeForSugestion = StartTimeForSugestion.AddMinutes(-30);

            WatchAdToFinishCommercial = false;
        }
    }

    /// <summary>
    /// Prices the skip from the last frame's elapsed time, so FinishCost matches the moment of the
    /// click, then sets the dialog action.
    /// </summary>
    public void PayGemToSeeCommercial()
    {
        RemainedTime = FinishTime / 60 - (float)TraveldTime.TotalMinutes;
        FinishCost = (int)Mathf.Ceil((MaxGem - MinGem) / ((OfferINtervalExcel.dataArray[0].Intervalbasedonhour * 60f)) * RemainedTime + MinGem);

        DialoguePopup.action = DialoguePopup.Actions.PayGemToSeeCommercial;
    }

    public void TakeCommercialPopup()
    {
        if (CommercialIsReady == true)
        {
            // Places the archive sign at the clicked point in world space before the popup opens.
            Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            DialoguePopup.action = DialoguePopup.Actions.RequestCommercial;

            RewardText.text = MyCommercial.CoinReward.ToString();

            // Matching strings set the required-category icon; any other string leaves the
            // previous sprite.
            switch (CommercialRequiredPreCategoryString)
            {
                case "News":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.NEWSCategoryImage;
                    break;
                case "Cooking":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.CookingCategoryImage;
                    break;
                case "Cartoon":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.CartoonCategoryImage;
                    break;
                case "Sport":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.SportsCategoryImage;
                    break;
                case "Music":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.MusicCategoryImage;
                    break;
                case "GameShow":
                    PreRequiredIcon.sprite = TelecastBackAndColorSet.TelecastBackAndColorSetScript.GameShowCategoryImage;
                    break;
                default:
                    break;
            }

            Popup.SetActive(true);
        }
    }

    public void TakeCommercial()
    {
        // Room is checked against archieveCap. When the archive is full, the tutorial hook runs
        // and a full-archive popup shows for 4 seconds.
        if (DataHandler.archives.Count < DataHandler.archieveCap)
        {
            // The sprite change and sound happen even when no commercial is ready; the rest of the
            // steps need one.
            AdImage.sprite = OnGoingSprite;

            FMODUnity.RuntimeManager.PlayOneShot(AcceptingCommercial);

            if (CommercialIsReady == true)
            {
                QuestsController.Add_AcceptCommercial();

                // The child at index archives.Count is hidden and moved to the end, and the new
                // card goes to sibling index 0 to line up with the Insert at the front of the
                // list. ArchiveParent must have a child at that index.
                GameObject MyArchiveTelecast = ArchiveParent.GetChild(DataHandler.archives.Count).gameObject;
                MyArchiveTelecast.SetActive(false);
                MyArchiveTelecast.transform.SetAsLastSibling();

                DataHandler.archives.Insert(0, MyCommercial);
                // Takes the first free unique index and removes it from the pool, so the pool must
                // not be empty.
                DataHandler.archives[0].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
                ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);

                DataHandler.TotalTakenCommercial++;

                GameObject MyArchiveGameObject = Instantiate(CommercialGameObject);
                MyArchiveGameObject.transform.SetParent(ArchiveParent);
                MyArchiveGameObject.transform.SetSiblingIndex(0);
                MyArchiveGameObject.transform.localScale = new Vector3(1, 1, 1);
                MyArchiveGameObject.transform.localPosition = new Vector3(MyArchiveGameObject.transform.localPosition.x, MyArchiveGameObject.transform.localPosition.y, -1);

                TelecastBackAndColorSet MyArchiveTelacast = MyArchiveGameObject.GetComponent<TelecastBackAndColorSet>();
                MyArchiveTelacast.SetTextsAndstars(MyCommercial, true);

                MyArchiveTelacast.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                MyArchiveTelacast.SetCommercialPreCategoryColor(CommercialRequiredPreCategory);

                Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.SetActive(true);

                UnderConstructionState.SetActive(true);
                ReadyState.SetActive(false);

                // Taking restarts the wait from now and clears both ready flags.
                StartTimeForSugestion = DataHandler.TimeFromServer;

                CommercialIsReady = false;
                CommercialWasReady = false;

                SendAnalytics.Instance.AcceptedCommercial();
            }
        }

        else if (DataHandler.archives.Count >= DataHandler.archieveCap)
        {
            FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstArchiveFull();
            ArchiveIsFullPopup.SetActive(true);

            Invoke("DeActivePopUp", 4);
        }
    }

    /// <summary>
    /// Drops the ready commercial without archiving it and restarts the wait from now.
    /// </summary>
    public void CancelCommercial()
    {
        AdImage.sprite = OnGoingSprite;

        UnderConstructionState.SetActive(true);
        ReadyState.SetActive(false);

        StartTimeForSugestion = DataHandler.TimeFromServer;

        CommercialIsReady = false;
        CommercialWasReady = false;
    }

    public void GetCommercialReady()
    {
        // Random.Range with ints excludes the upper bound, so any index in the list can come up;
        // the list must not be empty.
        int MyIndexRandom = Random.Range(0, IndexOfAvailableCommercials.Count);

        int MyIndex= IndexOfAvailableCommercials[MyIndexRandom];

        CommercialRequiredPreCategoryString = CommercialsExcel.dataArray[MyIndex].Requiredprecategory;

        // An unknown string becomes NEWS here.
        switch (CommercialRequiredPreCategoryString)
        {
            case "News":
                CommercialRequiredPreCategory = Category.CategoryName.NEWS;
                break;
            case "Cooking":
                CommercialRequiredPreCategory = Category.CategoryName.Cooking;
                break;
            case "Cartoon":
                CommercialRequiredPreCategory = Category.CategoryName.Cartoon;
                break;
            case "Sport":
                CommercialRequiredPreCategory = Category.CategoryName.Sport;
                break;
            case "Music":
                CommercialRequiredPreCategory = Category.CategoryName.Music;
                break;
            case "GameShow":
                CommercialRequiredPreCategory = Category.CategoryName.GameShow;
                break;
            default:
                CommercialRequiredPreCategory = Category.CategoryName.NEWS;
                break;
        }

        // A number from 1 to 100 inclusive; the same number picks both the localized name key and
        // the animation.
        int IconRandom = Random.Range(1, 101);
        string CommercialName = LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_" + IconRandom.ToString());

        MyCommercial = new Telecast(CommercialName, 3, CommercialsExcel.dataArray[MyIndex].Stars, DataHandler.Categories[Category.CategoryName.Commercials],
                            0, 1, 0, CommercialsExcel.dataArray[MyIndex].Minrequiredlevel,
                            CommercialRequiredPreCategory, CommercialsExcel.dataArray[MyIndex].Reward,
                            AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(-1 ,IconRandom));

        RewardText.text = MyCommercial.CoinReward.ToString();

        // Marks the card ready in both the instance and static flags, and swaps to the ready state
        // with a random ready sprite.
        MyHourText.text = "Ready";
        CommercialIsReady = true;
        CommercialWasReady = true;
        UnderConstructionState.SetActive(false);
        ReadyState.SetActive(true);

        AdImage.sprite = ReadySprite[Random.Range(0, ReadySprite.Length)];
    }

    void DeActivePopUp()
    {
        ArchiveIsFullPopup.SetActive(false);
    }

    /// <summary>
    /// Runs on both gaining and losing focus; a start after server time is clamped to now.
    /// </summary>
    private void OnApplicationFocus(bool UnPauseStatus)
    {
        if (StartTimeForSugestion > DataHandler.TimeFromServer)
        {
            StartTimeForSugestion = DataHandler.TimeFromServer;
        }
    }
}
