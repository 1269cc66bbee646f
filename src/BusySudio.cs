/*
 * Drives one busy studio card. When enabled, it finds the studio's telecast in
 * Studio.StudioTelecstsList, repairs a start time that lies ahead of server time, and fills in the
 * episodes, length, name, category icon and stars. Each frame, Update measures the time elapsed
 * since that start against the telecast's VideoTime in seconds, prices an early finish in gems,
 * shows the countdown and progress bar, and swaps to the finished card once time runs out. Paying
 * gems and watching an ad both work through static flags set from outside, and only the instance
 * whose StudioNumber equals PayToFinishStudioNumber acts on them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class BusySudio : MonoBehaviour
{
    /// <summary>
    /// Set outside this class. Update charges only when this is set, the studio number matches and
    /// gems cover FinishCost, and it clears the flag only after that charge.
    /// </summary>
    public static bool PayToFinish;
    public static int PayToFinishStudioNumber;
    /// <summary>
    /// When set, the matching studio moves its start back 30 minutes in Update and clears the flag.
    /// </summary>
    public static bool WatchAdToDecreaseProduction;
    public Button WatchAdButton;
    public int StudioNumber;
    public GameObject FinishedStudio;
    public GameObject[] FinishedStudios;
    public GameObject[] TelecastsStars;
    public Image[] TelecastsStarsImage;
    public GameObject[] BusyStudios;
    /// <summary>
    /// Reassigned in Awake and again in PayGem, so it points at whichever instance last did either.
    /// </summary>
    public static BusySudio BusyStudioScript;
    public int FinishCost;
    public GameObject PayToFinishGemText;
    public GameObject Popup;
    public Text GemCostText;
    public Text GemText;
    public Text MyHourText;
    public Text EpisodesText;
    public Text LengthText;
    public PersianText NameText;
    /// <summary>
    /// Local copy of the telecast's start, refreshed in OnEnable and after an ad shortens
    /// production; Update measures elapsed time from it.
    /// </summary>
    private DateTime BeginningofProduction;
    private Studio.StudioTelecast MyStudioTelecast;
    private TimeSpan TraveldTime;
    /// <summary>
    /// Total production time in seconds, taken from VideoTime in OnEnable and compared with
    /// TotalSeconds.
    /// </summary>
    private float FinishTime;
    private float RemainedTime;
    public Slider MySlider;
    public Image IconImage;
    public Sprite CartoonCategoryIcon,
                    ComedyCategoryIcon,
                    EducationalCategoryIcon,
                    DocumentaryCategoryIcon,
                    FamilyShowsCategoryIcon,
                    SportsCategoryIcon,
                    CookingCategoryIcon,
                    MusicCategoryIcon,
                    NEWSCategoryIcon,
                    SeriesCategoryIcon,
                    GameShowCategoryIcon,
                    HistoricalCategoryIcon,
                    RomanticCategoryIcon,
                    HorrorCategoryIcon,
                    ActionCategoryIcon,
                    ScifiCategoryIcon;

    private void Awake()
    {
        BusyStudioScript = this;
    }

    void OnEnable()
    {
        // If the stored ad-window start is later than server time, it is pulled back to now and
        // saved. Once HoursToResetAds have passed since that start, the watched-ad count returns
        // to zero and the key is removed, so the next ad opens a new window.
        if (PlayerPrefs.HasKey("MaxAdTime"))
        {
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

        ScrollbarReset.IsStudioBusy = true;

        GemCostText.text = "1";

        // Picks the telecast whose StudioNumber matches this card; everything below reads from it.
        MyStudioTelecast = Studio.StudioTelecstsList.Find(TelecastCounter => TelecastCounter.StudioNumber == StudioNumber);

        FinishTime = MyStudioTelecast.VideoTime;

        // A start after server time means the clock went back, so the time elapsed up to exitTime
        // is kept and reapplied to server time. For example, with start 09:40, exit 10:00 and
        // server now 08:00, the delta is 20 minutes and the new start is 07:40, so 20 minutes
        // still count as done.
        if (MyStudioTelecast.BeginningofProduction > DataHandler.TimeFromServer)
        {
            TimeSpan TimeDelta = DataHandler.exitTime - MyStudioTelecast.BeginningofProduction;

            MyStudioTelecast.BeginningofProduction = DataHandler.TimeFromServer.Subtract(TimeDelta);
        }

        BeginningofProduction = MyStudioTelecast.BeginningofProduction;

        EpisodesText.text = MyStudioTelecast.NumberofEpisodes.ToString();
        LengthText.text = MyStudioTelecast.VideoLength.ToString();
        LocalizationManager.Instance.SetManualText(NameText, MyStudioTelecast.VideoName);
        // Turning the component off and on runs its disable and enable callbacks after the text
        // was set.
        NameText.enabled = false;
        NameText.enabled = true;

        // A studio already paid off in gems shows its finished card instead. The rest of OnEnable
        // still runs after this object is deactivated.
        if (Studio.PayToFinishStudios.Exists(MyPointer => MyPointer == StudioNumber))
        {
            for (int i = 0; i <MyStudioTelecast.NumberofStars; i++)
            {
                TelecastsStars[i].SetActive(false);
            }

            FinishedStudio.SetActive(true);
            gameObject.SetActive(false);

            ScrollbarReset.IsStudioBusy = false;
        }

        // Only six categories have a case here; any other keeps the sprite already on IconImage.
        switch (MyStudioTelecast.VideoCategory.CatName)
        {
            case Category.CategoryName.Cooking:
                IconImage.sprite = CookingCategoryIcon;
                break;
            case Category.CategoryName.GameShow:
                IconImage.sprite = GameShowCategoryIcon;
                break;
            case Category.CategoryName.Cartoon:
                IconImage.sprite = CartoonCategoryIcon;
                break;
            case Category.CategoryName.Music:
                IconImage.sprite = MusicCategoryIcon;
                break;
            case Category.CategoryName.NEWS:
                IconImage.sprite = NEWSCategoryIcon;
                break;
            case Category.CategoryName.Sport:
                IconImage.sprite = SportsCategoryIcon;
                break;
            default:
                break;
        }

        // When NumberofStars has a fractional part, the last pass gets a half star. For 3.5 the
        // loop runs for i = 0 to 3, filling stars 0 to 2 fully and star 3 halfway. Both star
        // arrays need at least that many entries.
        for (int i = 0; i < MyStudioTelecast.NumberofStars; i++)
        {
            if (Mathf.Floor(MyStudioTelecast.NumberofStars) > i)
            {
                TelecastsStars[i].SetActive(true);
                TelecastsStarsImage[i].fillAmount = 1;
            }
            else
            {
                TelecastsStars[i].SetActive(true);
                TelecastsStarsImage[i].fillAmount = 0.5f;
            }
        }
    }

    /// <summary>
    /// Called with the clicked studio's number. It sets the dialog action, makes this instance the
    /// one BusyStudioScript points at, and recomputes FinishCost from the elapsed time measured in
    /// the last Update. The stored number then decides which instance answers the pay and ad flags.
    /// </summary>
    public void PayGem(int StudioToFinish)
    {
        DialoguePopup.action = DialoguePopup.Actions.PayGemToFinishStudioProduction;
        // The dialog shows and checks the price of the studio clicked.
        BusyStudioScript = this;

        RemainedTime = FinishTime - (float)TraveldTime.TotalSeconds;

        // Priced with the same brackets as in Update.
        if (RemainedTime <= 60)
        {
            FinishCost = (int)Studio.StudioScript.GemsForLesThan1Min;
        }

        else if (RemainedTime <= 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Hour - Studio.StudioScript.GemsForLesThan1Min) / (3540) * (RemainedTime - 60) + Studio.StudioScript.GemsForLesThan1Min);
        }

        else if (RemainedTime <= 1 * 24 * 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Day - Studio.StudioScript.GemsForLesThan1Hour) / (82800) * (RemainedTime - 1 * 3600) + Studio.StudioScript.GemsForLesThan1Hour);
        }

        else if (RemainedTime > 1 * 24 * 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Week - Studio.StudioScript.GemsForLesThan1Day) / (518400) * (RemainedTime - 1 * 24 * 3600) + Studio.StudioScript.GemsForLesThan1Day);
        }

        PayToFinishStudioNumber = StudioToFinish;

        PayToFinishGemText.SetActive(false);
    }

    void Update()
    {
        TraveldTime = DataHandler.TimeFromServer - BeginningofProduction;

        RemainedTime = FinishTime - (float)TraveldTime.TotalSeconds;

        // The price is piecewise linear in the remaining seconds. It is a flat one-minute price up
        // to 60 s, which also covers a finished or overdue run, and above that a straight line
        // runs from each bracket's price towards the next. The divisors 3540, 82800 and 518400 are
        // the bracket widths in seconds (3600−60, 86400−3600, and six days). Past one week there
        // is no cap, and the last line keeps rising.
        if (RemainedTime <= 60)
        {
            FinishCost = (int)Studio.StudioScript.GemsForLesThan1Min;
        }

        else if (RemainedTime <= 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Hour - Studio.StudioScript.GemsForLesThan1Min) / (3540) * (RemainedTime - 60) + Studio.StudioScript.GemsForLesThan1Min);
        }

        else if (RemainedTime <= 1 * 24 * 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Day - Studio.StudioScript.GemsForLesThan1Hour) / (82800) * (RemainedTime - 1 * 3600) + Studio.StudioScript.GemsForLesThan1Hour);
        }

        else if (RemainedTime > 1 * 24 * 3600)
        {
            FinishCost = (int)Mathf.Ceil((Studio.StudioScript.GemsForLesThan1Week - Studio.StudioScript.GemsForLesThan1Day) / (518400) * (RemainedTime - 1 * 24 * 3600) + Studio.StudioScript.GemsForLesThan1Day);
        }

        GemCostText.text = FinishCost.ToString();

        // Only the studio paid for charges its own price; the finished and busy arrays are
        // indexed by PayToFinishStudioNumber, which is 1-based.
        if (PayToFinish == true && PayToFinishStudioNumber == StudioNumber && DataHandler.Gems >= FinishCost)
        {
            // Deducts the gems, refreshes the gem label and records the studio as paid off, so
            // OnEnable shows it finished from then on.
            DataHandler.Gems -= FinishCost;

            GemText.text = DataHandler.Gems.ToString();

            Studio.PayToFinishStudios.Add(PayToFinishStudioNumber);

            for (int i = 0; i < MyStudioTelecast.NumberofStars; i++)
            {
                TelecastsStars[i].SetActive(false);
            }

            PayToFinish = false;

            FinishedStudios[PayToFinishStudioNumber - 1].SetActive(true);
            BusyStudios[PayToFinishStudioNumber - 1].SetActive(false);
        }

        // Moving the start 30 minutes earlier adds 30 minutes to the elapsed time, and the
        // countdown, price and bar all follow from the next frame. Only the studio last named in
        // PayToFinishStudioNumber takes this reward.
        if (PayToFinishStudioNumber == StudioNumber && WatchAdToDecreaseProduction == true)
        {
            MyStudioTelecast.BeginningofProduction = MyStudioTelecast.BeginningofProduction.AddMinutes(-30);

            BeginningofProduction = MyStudioTelecast.BeginningofProduction;

            WatchAdToDecreaseProduction = false;
        }

        MyHourText.text = string.Empty;
        // Shows the remaining time as hours : minutes : seconds, so 5000 s left shows 1 : 23 : 20.
        MyHourText.text = Mathf.Floor((FinishTime - (float)TraveldTime.TotalSeconds) / 3600).ToString() + " : ";
        MyHourText.text += Mathf.Floor((FinishTime - (float)TraveldTime.TotalSeconds) % 3600 / 60).ToString() + " : ";
        MyHourText.text += Mathf.Floor((int)((FinishTime - (float)TraveldTime.TotalSeconds) % 3600 % 60)).ToString();

        // Fraction of production done; the Slider clamps it to its min and max.
        MySlider.value = (float)TraveldTime.TotalSeconds / FinishTime;

        // Once elapsed time passes FinishTime, the stars are hidden, the finished card is shown
        // and this busy card turns itself off, which also stops its Update.
        if ((float)TraveldTime.TotalSeconds > FinishTime)
        {
            for (int i = 0; i < MyStudioTelecast.NumberofStars; i++)
            {
                TelecastsStars[i].SetActive(false);
            }

            FinishedStudio.SetActive(true);
            gameObject.SetActive(false);

            ScrollbarReset.IsStudioBusy = false;
        }
    }
}
