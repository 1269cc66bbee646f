/*
 * Runs a TV channel's broadcast day. It rebuilds the yesterday, today and tomorrow schedule
 * columns from saved lists, moves today's telecasts forward hour by hour, and settles each
 * telecast's views, coins, XP and fans. Start restores state in one of two ways: when no exit time
 * is saved it begins a fresh day at 08:00; otherwise it catches up the time that passed on the
 * server clock since the saved exit, which can roll into a new day. BackToGameFromPause repeats
 * that catch-up after a pause. FixedUpdate then reacts to TimeManager.hourIsDone by starting the
 * telecast whose StartHour matches the clock and finishing the one whose length has run out. The
 * static telecastCounter, IsTelecastPlaying, TheLastVideo and _childCounter are shared by all
 * these paths and must stay in step with today_schedule, today_GameObjects and the children of
 * todayVerticalLayout.
 */
#region Using directives
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#endregion

//This Script is responsible for Playing and Finishing Telecasts.
//Coin calculation is more complex than XP and Fan gain so it has a separate function which is "FindCoinReward".
//Fan Reward has a separate function which Calculates The approperiate fan reward for the player.
public class PlayTelecast : MonoBehaviour
{
    [Header("UI Elements:")]
    public Animator animator;
    /// <summary>
    /// GainedPopUp and the texts and button below it form the summary shown after a catch-up of 48
    /// in-game hours or more. The coins text receives the summed CoinReward of telecasts settled
    /// during that catch-up, and the view text is hidden.
    /// </summary>
    public GameObject GainedPopUp;
    public GameObject GainedPopUpViewText;
    public Text GainedPopUpCoinsText;
    public Text GainedPopUpFansText;
    public PersianText GainedPopUpWatchAdForBoostingButtonText;
    public Button GainedPopUpWatchAdForBoostingButton;
    /// <summary>
    /// Percent of a telecast's FinalView that FindXPReward pays as XP. Awake overwrites it from
    /// saved data only when the XPCatchingPercentage key exists; otherwise the value set on the
    /// component stays.
    /// </summary>
    public float XPCatchingPercentage;
    /// <summary>
    /// Percent of the previous telecast's FinalView that ViewCacher gives a commercial. For the
    /// first commercial of a day, the hours since yesterday's last telecast started are subtracted
    /// from this percent first.
    /// </summary>
    public int commercialViewPercent;
    /// <summary>
    /// Raised by FixedUpdate on the tick a telecast is settled. It is lowered on the next tick that
    /// has no pending hour, so readers see it for a short window only.
    /// </summary>
    public static bool telecastFinished;
    /// <summary>
    /// Count of today's telecasts that have started. today_schedule[telecastCounter] is the next
    /// one to start and [telecastCounter - 1] is the one started most recently, which is why so
    /// many reads subtract one and first check for zero. Graph replays overwrite it briefly and
    /// then put the saved value back.
    /// </summary>
    public static int telecastCounter;
    public static PlayTelecast playTelecastScipt;
    /// <summary>
    /// FixedUpdate tags this layout's children in order through _childCounter. Each telecast object
    /// is followed by one hidden slot per hour it covers, and an empty hour has a plain slot.
    /// Nothing in this class assigns it.
    /// </summary>
    public static GameObject todayVerticalLayout;
    /// <summary>
    /// True from a telecast's start until its length runs out, or until a catch-up finds it
    /// finished. Graph replays set it around each batch of GraphCalculations calls and then restore
    /// it, so the graph can tell broadcast hours from empty ones.
    /// </summary>
    public static bool IsTelecastPlaying;
    /// <summary>
    /// Bonus percents for fans and coins, read from PlayerPrefs in Awake with 0 as the default.
    /// They are added only while BoosterItems[2] (fans) or BoosterItems[0] (coins) is active.
    /// </summary>
    public static int GainFanPercentage;
    public static int GainCoinPercentage;
    /// <summary>
    /// Percent added to StudioView when ViewCacher sets a non-commercial FinalView. Awake resets it
    /// to 0 and never loads it from save.
    /// </summary>
    public static int ViewPercentage;
    public static float[] BoostTelecastByWatchingAdAmount;
    /// <summary>
    /// Schedule index of the most recent telecast settled during a catch-up in Start or
    /// BackToGameFromPause.
    /// </summary>
    public static int TodayLastBroadcastedTeleInSaveForBooster;
    /// <summary>
    /// Set to true by Start or BackToGameFromPause when the catch-up crosses the end of the in-game
    /// day.
    /// </summary>
    public static bool OneDayPast;
    /// <summary>
    /// True when no telecast of today remains to start. FixedUpdate sets it false whenever
    /// telecastCounter is below the schedule size, and the catch-up paths set it true once the
    /// counter reaches that size. FixedUpdate chooses its finishing branch by this flag.
    /// </summary>
    public static bool TheLastVideo = false;
    /// <summary>
    /// Latched while DataHandler.GameIsPaused is set, so that FixedUpdate can run the resume
    /// catch-up once after the pause ends. BackToGameFromPause clears it.
    /// </summary>
    public static bool PauseCalculation = false;
    /// <summary>
    /// Random fan factors used by FindFanReward, one per schedule index. Start reloads them from
    /// saved data, so a telecast whose fans are computed again after a restart keeps the same
    /// factor.
    /// </summary>
    public static List<float> RandomNumberForPureFanList = new List<float>();
    /// <summary>
    /// Telecasts settled by a catch-up while the player was away. Entries are only ever appended in
    /// this class.
    /// </summary>
    public static List<Telecast> TelecastsToBoost = new List<Telecast>();
    /// <summary>
    /// Set when a catch-up settles at least one telecast. If it is still set when the gained popup
    /// opens, the watch-ad button is made interactable and the flag is cleared.
    /// </summary>
    private bool EnableWatchAdInGainedPopup;
    /// <summary>
    /// Index of the next child of todayVerticalLayout for FixedUpdate to tag. Start and the resume
    /// catch-up advance it once for each settled telecast and once for each slot they tag, so it
    /// has to follow the layout order of telecast objects and slots.
    /// </summary>
    private static int _childCounter;
    /// <summary>
    /// True once today's last telecast has finished. It lets FixedUpdate keep tagging the day's
    /// remaining hour slots as shown.
    /// </summary>
    public static bool _lastVideoBroadcasted;
    /// <summary>
    /// Hours elapsed in the telecast that started most recently, counted up by FixedUpdate at each
    /// new hour; when it equals that telecast's Length, the telecast is finished. The catch-up code
    /// also sets it to size the graph replay of a telecast still on air, or sets it past the length
    /// so no finish is triggered.
    /// </summary>
    private int _teleLengthPassed;
    /// <summary>
    /// _LerpColor turns on the progress-bar drain in LerpingColorValue. _tParamColor is the share
    /// of the running telecast already shown, from 0 to 1, and _lerpSpeedColor is how much that
    /// share grows per real second.
    /// </summary>
    private bool _LerpColor;
    private float _tParamColor;
    private float _lerpSpeedColor;
    /// <summary>
    /// Containers of the three day columns. A day rollover shifts them: today becomes yesterday,
    /// and new today and tomorrow containers are taken from NewDragAndDrop.
    /// </summary>
    public Transform TodayParent;
    public Transform TomorrowParent;
    public Transform YesterdayParent;
    /// <summary>
    /// Prefabs cloned for telecasts lasting one, two or three hours. Commercials are cloned from
    /// the Commercial prefab whatever their length.
    /// </summary>
    public GameObject Length1;
    public GameObject Length2;
    public GameObject Length3;
    public GameObject Commercial;
    /// <summary>
    /// Placeholder objects for the 24 hours of each day column, indexed by hour. A telecast hides
    /// the placeholders of the hours it covers, and its clone is inserted at the sibling position
    /// of the first one.
    /// </summary>
    public GameObject[] TodaySlots;
    public GameObject[] YesterdaySlots;
    public GameObject[] TomorrowSlots;
    /// <summary>
    /// Exit time read from save, the real time that has passed since then by the server clock, and
    /// that time converted to in-game minutes through DataHandler.timeConvertor.
    /// </summary>
    private DateTime PlayerExitTime;
    private TimeSpan TraveldTime;
    private double InGamePastMinutes;

    /// <summary>
    /// Registers this instance as playTelecastScipt and loads the tuning values and booster
    /// percents from saved data. Unity runs Awake before Start, so they are ready when Start
    /// settles rewards.
    /// </summary>
    private void Awake()
    {
        playTelecastScipt = this;
        // All three values are read only when the XPCatchingPercentage key is present, so the
        // other two keys have to be saved together with it.
        if (PlayerPrefs.HasKey("XPCatchingPercentage"))
        {
            XPCatchingPercentage = DataAccessManager.Deserialize<float>("XPCatchingPercentage");
            commercialViewPercent = DataAccessManager.Deserialize<int>("commercialViewPercent");
            BoostTelecastByWatchingAdAmount = DataAccessManager.Deserialize<float[]>("BoostTelecastByWatchingAdAmount");
        }
        if (PlayerPrefs.HasKey("GainFanPercentage"))
            GainFanPercentage = PlayerPrefs.GetInt("GainFanPercentage");
        else
            GainFanPercentage = 0;
        if (PlayerPrefs.HasKey("GainCoinPercentage"))
            GainCoinPercentage = PlayerPrefs.GetInt("GainCoinPercentage");
        else
            GainCoinPercentage = 0;
        // The view bonus is not restored from save, so each launch starts with no extra views.
        ViewPercentage = 0;
    }

    /// <summary>
    /// Restores the broadcast day when the scene loads. It reloads the saved lists and builds the
    /// three schedule columns. Then it either begins a new day at 08:00, when no exit time is
    /// saved, or replays the real time since the saved exit: telecasts that ended meanwhile are
    /// settled and the one still on air is resumed. Both paths end by pushing comments for the
    /// return to the game.
    /// </summary>
    private void Start()
    {
        int earnedCoins = 0;
        SaveList.Load("TodayScheduleList");
        SaveList.Load("YesterdayScheduleList");
        SaveList.Load("TomorrowScheduleList");
        SaveList.Load("ArchiveUniqueIndexes");
        SaveList.Load("ArchiveList");
        PlayAnimation.PlayAnimationScript.EndAnimation();
        // Remaining booster time in hours. Both stay 0 when no timer is saved, and the later
        // comparisons then treat the booster as having run out at the exit hour.
        float coinBoostHours = 0f;
        float fanBoostHours = 0f;

        // No saved exit time, so a fresh day starts. Yesterday's graph is drawn from the full
        // yesterday schedule, and then the clock is set to 08:00.
        if (!PlayerPrefs.HasKey("exitTime"))
        {
            StartDay();
            Archive.ArchiveScript.InitialArchive();
            // GraphCalculations draws into GraphHolder, so it points at yesterday's graph during
            // the replay and is pointed back at the main graph afterwards.
            graph.GraphScript.GraphHolder = NewShift.ShiftScript.yesterdayParent.transform.FindChild("Graph holder");
            // Replays yesterday hour by hour. At a telecast's start hour the loop jumps to that
            // telecast's last hour and makes two GraphCalculations calls per hour covered, with
            // IsTelecastPlaying and telecastCounter set as if it were airing. An empty hour makes
            // one call when graph.ChildCounter is 1 and two otherwise. Example: a 3-hour telecast
            // at 5 gives six calls, and the loop resumes at 8.
            for (int hour = 0; hour < 24; hour++)
            {
                if (DataHandler.yesterday_schedule.Exists(entry => entry.StartHour == hour))
                {
                    int index = DataHandler.yesterday_schedule.FindIndex(entry => entry.StartHour == hour);
                    hour = hour + DataHandler.yesterday_schedule[index].Length - 1;
                    // Saved and restored around the calls so the replay leaves the live state that
                    // FixedUpdate reads unchanged.
                    bool wasPlaying = IsTelecastPlaying;
                    int savedCounter = telecastCounter;
                    IsTelecastPlaying = true;
                    telecastCounter = index + 1;
                    for (int step = 0; step < DataHandler.yesterday_schedule[index].Length * 2; step++)
                        graph.GraphScript.GraphCalculations("Yesterday");
                    IsTelecastPlaying = wasPlaying;
                    telecastCounter = savedCounter;
                }
                else
                {
                    bool wasPlaying = IsTelecastPlaying;
                    IsTelecastPlaying = false;
                    if (graph.ChildCounter == 1)
                    {
                        graph.GraphScript.GraphCalculations("Yesterday");
                    }
                    else
                    {
                        graph.GraphScript.GraphCalculations("Yesterday");
                        graph.GraphScript.GraphCalculations("Yesterday");
                    }
                    IsTelecastPlaying = wasPlaying;
                }
            }
            // Resets the main graph to its starting sprite "1-1" with one child in use, and
            // restarts its progress at 0.
            graph.GraphScript.GraphHolder = graph.GraphScript.GraphParent.transform.FindChild("Graph holder");
            graph.ParameterToChangeGraphEvery30min = 0.022222223f;
            graph.GraphScript.GraphtParam = 0f;
            graph.ChildCounter = 0;
            graph.GraphScript.GraphHolder.GetChild(graph.ChildCounter).GetComponent<Image>().sprite = graph.GraphSprites["1-1"];
            graph.SpriteCounter = 1;
            graph.ChildCounter++;
            // A fresh day starts at 08:00. The tracer moves down hight units per in-game minute,
            // so the 8 * 60 = 480 minutes take it 480 * hight below where it was.
            DataHandler.time_min = 0f;
            DataHandler.time_hour = 8;
            TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * DataHandler.time_hour * 60f);
        }

        // Builds yesterday's column. Each telecast hides the slot placeholders of the hours it
        // covers; for example StartHour 10 with Length 2 hides slots 10 and 11. The clone takes
        // the sibling position of the first hidden slot, so the layout reads as the telecast
        // object followed by its hidden slots.
        for (int i = 0; i < DataHandler.yesterday_schedule.Count; i++)
        {
            Telecast tele = DataHandler.yesterday_schedule[i];
            for (int slot = 0; slot < tele.Length; slot++)
                YesterdaySlots[tele.StartHour + slot].SetActive(false);
            // Non-commercials are cloned from the prefab matching their length. Later code reads
            // yesterday_GameObjects[i] together with yesterday_schedule[i], so both lists must
            // hold one entry per telecast in the same order; the same holds for the today and
            // tomorrow lists below.
            if (tele.category.CatName != Category.CategoryName.Commercials)
            {
                if (tele.Length == 1)
                {
                    GameObject teleObject = Instantiate(Length1);
                    teleObject.transform.SetParent(YesterdayParent);
                    teleObject.transform.SetSiblingIndex(YesterdaySlots[tele.StartHour].transform.GetSiblingIndex());
                    // SetParent with one argument keeps the world transform, which can change the
                    // local scale, so the scale is set back to 1 afterwards.
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    // All of yesterday's telecasts are over, so their progress bar (child 0/1) is
                    // emptied and they are tagged Broadcasted.
                    teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                    DataHandler.yesterday_GameObjects.Add(teleObject);
                    teleObject.tag = "Broadcasted";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 1);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 2)
                {
                    GameObject teleObject = Instantiate(Length2);
                    teleObject.transform.SetParent(YesterdayParent);
                    teleObject.transform.SetSiblingIndex(YesterdaySlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                    DataHandler.yesterday_GameObjects.Add(teleObject);
                    teleObject.tag = "Broadcasted";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 2);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 3)
                {
                    GameObject teleObject = Instantiate(Length3);
                    teleObject.transform.SetParent(YesterdayParent);
                    teleObject.transform.SetSiblingIndex(YesterdaySlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                    DataHandler.yesterday_GameObjects.Add(teleObject);
                    teleObject.tag = "Broadcasted";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 3);
                    colorSet.SetTextsAndstars(tele, false);
                }
            }
            // Commercials use one prefab whatever their length. They also get the colour of
            // requiredPreCategory, the category that FindCoinReward checks before them when
            // deciding whether they pay.
            if (tele.category.CatName == Category.CategoryName.Commercials)
            {
                GameObject teleObject = Instantiate(Commercial);
                teleObject.transform.SetParent(YesterdayParent);
                teleObject.transform.SetSiblingIndex(YesterdaySlots[tele.StartHour].transform.GetSiblingIndex());
                teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                DataHandler.yesterday_GameObjects.Add(teleObject);
                teleObject.tag = "Broadcasted";
                TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                colorSet.SetTextsAndstars(tele, false);
                colorSet.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                colorSet.SetCommercialPreCategoryColor(tele.requiredPreCategory);
            }
        }

        // Today's column is built the same way but tagged Droped; the code below retags telecasts
        // as Broadcasted as they are counted as aired.
        for (int i = 0; i < DataHandler.today_schedule.Count; i++)
        {
            Telecast tele = DataHandler.today_schedule[i];
            for (int slot = 0; slot < tele.Length; slot++)
                TodaySlots[tele.StartHour + slot].SetActive(false);
            if (tele.category.CatName != Category.CategoryName.Commercials)
            {
                if (tele.Length == 1)
                {
                    GameObject teleObject = Instantiate(Length1);
                    teleObject.transform.SetParent(TodayParent);
                    teleObject.transform.SetSiblingIndex(TodaySlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.today_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 1);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 2)
                {
                    GameObject teleObject = Instantiate(Length2);
                    teleObject.transform.SetParent(TodayParent);
                    teleObject.transform.SetSiblingIndex(TodaySlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.today_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 2);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 3)
                {
                    GameObject teleObject = Instantiate(Length3);
                    teleObject.transform.SetParent(TodayParent);
                    teleObject.transform.SetSiblingIndex(TodaySlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.today_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 3);
                    colorSet.SetTextsAndstars(tele, false);
                }
            }
            if (tele.category.CatName == Category.CategoryName.Commercials)
            {
                GameObject teleObject = Instantiate(Commercial);
                teleObject.transform.SetParent(TodayParent);
                teleObject.transform.SetSiblingIndex(TodaySlots[tele.StartHour].transform.GetSiblingIndex());
                teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                DataHandler.today_GameObjects.Add(teleObject);
                teleObject.tag = "Droped";
                TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                colorSet.SetTextsAndstars(tele, false);
                colorSet.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                colorSet.SetCommercialPreCategoryColor(tele.requiredPreCategory);
            }
        }

        // Tomorrow's column is built like today's, and none of it airs here.
        for (int i = 0; i < DataHandler.tomorrow_schedule.Count; i++)
        {
            Telecast tele = DataHandler.tomorrow_schedule[i];
            for (int slot = 0; slot < tele.Length; slot++)
                TomorrowSlots[tele.StartHour + slot].SetActive(false);
            if (tele.category.CatName != Category.CategoryName.Commercials)
            {
                if (tele.Length == 1)
                {
                    GameObject teleObject = Instantiate(Length1);
                    teleObject.transform.SetParent(TomorrowParent);
                    teleObject.transform.SetSiblingIndex(TomorrowSlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.tomorrow_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 1);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 2)
                {
                    GameObject teleObject = Instantiate(Length2);
                    teleObject.transform.SetParent(TomorrowParent);
                    teleObject.transform.SetSiblingIndex(TomorrowSlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.tomorrow_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 2);
                    colorSet.SetTextsAndstars(tele, false);
                }
                if (tele.Length == 3)
                {
                    GameObject teleObject = Instantiate(Length3);
                    teleObject.transform.SetParent(TomorrowParent);
                    teleObject.transform.SetSiblingIndex(TomorrowSlots[tele.StartHour].transform.GetSiblingIndex());
                    teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                    DataHandler.tomorrow_GameObjects.Add(teleObject);
                    teleObject.tag = "Droped";
                    TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                    colorSet.SetColorAndSprite(tele.category.CatName, 3);
                    colorSet.SetTextsAndstars(tele, false);
                }
            }
            if (tele.category.CatName == Category.CategoryName.Commercials)
            {
                GameObject teleObject = Instantiate(Commercial);
                teleObject.transform.SetParent(TomorrowParent);
                teleObject.transform.SetSiblingIndex(TomorrowSlots[tele.StartHour].transform.GetSiblingIndex());
                teleObject.transform.localScale = new Vector3(1f, 1f, 1f);
                teleObject.transform.localPosition = new Vector3(teleObject.transform.localPosition.x, teleObject.transform.localPosition.y, -1f);
                DataHandler.tomorrow_GameObjects.Add(teleObject);
                teleObject.tag = "Droped";
                TelecastBackAndColorSet colorSet = teleObject.GetComponent<TelecastBackAndColorSet>();
                colorSet.SetTextsAndstars(tele, false);
                colorSet.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                colorSet.SetCommercialPreCategoryColor(tele.requiredPreCategory);
            }
        }

        // Fresh day, second part. With the clock at 08:00, today's telecasts that end by then are
        // settled, the slots up to the current hour are tagged, and today's graph is replayed up
        // to 08:00.
        if (!PlayerPrefs.HasKey("exitTime"))
        {
            for (int i = 0; i < DataHandler.today_schedule.Count; i++)
            {
                Telecast tele = DataHandler.today_schedule[i];
                GameObject teleObject = DataHandler.today_GameObjects[i];
                // A telecast counts as finished when StartHour + Length is at or before the
                // current hour. For example, one starting at 6 with Length 2 ends at 8 and is
                // settled at 08:00.
                if (DataHandler.today_schedule.Count != 0 && tele.StartHour + tele.Length <= DataHandler.time_hour)
                {
                    ViewCacher(tele);
                    teleObject.tag = "Broadcasted";
                    TodayLastBroadcastedTeleInSaveForBooster = i;
                    _childCounter++;
                    teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                    Comments.BroadcastedTelesToday.Add(tele);
                    Comments.BroadcastedTelesTodayGO.Add(teleObject);
                    // Fans are computed only for non-commercials. Coins are summed from CoinReward
                    // as it already stands, since this branch does not call FindCoinReward.
                    if (tele.category.CatName != Category.CategoryName.Commercials)
                        FindFanReward(tele);
                    earnedCoins += tele.CoinReward;
                    telecastCounter++;
                    // PlayerPrefs.GetInt returns 0 when the TelecastWasPlaying key is missing, and
                    // then every index above 0 passes this test.
                    if (PlayerPrefs.GetInt("TelecastWasPlaying") < i)
                    {
                        EnableWatchAdInGainedPopup = true;
                        int broadcastedEpisodes = DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                        if (broadcastedEpisodes == tele.TotalEpisodes)
                            Archive.ArchiveScript.DeleteFromArchive(tele);
                    }
                    if (i == DataHandler.today_schedule.Count)
                    {
                        TheLastVideo = true;
                        _lastVideoBroadcasted = true;
                    }
                    // Unclaimed rewards show their claim badge. Commercials use child 7, with its
                    // child 0/1 hidden when CanGainCoinRewards is false; other telecasts use child
                    // 5.
                    if (!tele.ClaimedRewards)
                    {
                        if (tele.category.CatName == Category.CategoryName.Commercials)
                        {
                            if (!tele.CanGainCoinRewards)
                                teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                            teleObject.transform.GetChild(7).gameObject.SetActive(true);
                        }
                        else
                        {
                            teleObject.transform.GetChild(5).gameObject.SetActive(true);
                        }
                    }
                }
            }
            // Tags today's hour slots up to now and advances _childCounter once per slot. While a
            // telecast is playing, the walk stops at the end of the telecast started last.
            // Otherwise it stops after the current hour, takes one count back, and sets
            // _teleLengthPassed past the last telecast's length so FixedUpdate's == Length test
            // cannot match it again.
            for (int slot = 0; slot < TodaySlots.Length; slot++)
            {
                // telecastCounter - 1 is the telecast started last, so this read needs
                // telecastCounter above 0 whenever IsTelecastPlaying is true.
                if (IsTelecastPlaying && slot >= DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length)
                    break;
                if (!IsTelecastPlaying && slot > DataHandler.time_hour)
                {
                    _childCounter--;
                    if (DataHandler.today_schedule.Count > 0)
                        _teleLengthPassed = DataHandler.today_schedule[telecastCounter - 1].Length + 1;
                    break;
                }
                if (TodaySlots[slot].activeInHierarchy)
                {
                    TodaySlots[slot].tag = "Slot_shown";
                    _childCounter++;
                }
                else
                {
                    TodaySlots[slot].tag = "Slot_shown_deactive";
                    _childCounter++;
                }
            }
            // Graph progress is the share of the in-game day that has passed. InverseLerp(0, 1440,
            // timeConvertor) equals timeConvertor / 1440 for values up to 1440, so the two
            // timeConvertor factors cancel. At 08:00 this adds 480 / 1440 ≈ 0.333.
            graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
            graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
            // Replays today's graph up to the current hour. A finished telecast gets two calls per
            // hour. The telecast still running gets (_teleLengthPassed + 1) * 2 calls, covering
            // only the hours already aired. Empty hours get one or two calls, as for yesterday.
            for (int hour = 0; hour < 24; hour++)
            {
                if (hour > DataHandler.time_hour)
                    break;
                if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                {
                    int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                    hour = hour + DataHandler.today_schedule[index].Length - 1;
                    if (DataHandler.today_schedule[index].StartHour + DataHandler.today_schedule[index].Length <= DataHandler.time_hour)
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        int savedCounter = telecastCounter;
                        IsTelecastPlaying = true;
                        telecastCounter = index + 1;
                        for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                            graph.GraphScript.GraphCalculations("Today");
                        IsTelecastPlaying = wasPlaying;
                        telecastCounter = savedCounter;
                    }
                    else if (DataHandler.today_schedule[index].StartHour <= DataHandler.time_hour)
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        int savedCounter = telecastCounter;
                        IsTelecastPlaying = true;
                        telecastCounter = index + 1;
                        for (int step = 0; step < (_teleLengthPassed + 1) * 2; step++)
                            graph.GraphScript.GraphCalculations("Today");
                        IsTelecastPlaying = wasPlaying;
                        telecastCounter = savedCounter;
                    }
                }
                else
                {
                    bool wasPlaying = IsTelecastPlaying;
                    IsTelecastPlaying = false;
                    if (graph.ChildCounter == 1)
                    {
                        graph.GraphScript.GraphCalculations("Today");
                    }
                    else
                    {
                        graph.GraphScript.GraphCalculations("Today");
                        graph.GraphScript.GraphCalculations("Today");
                    }
                    IsTelecastPlaying = wasPlaying;
                }
                if (hour > DataHandler.time_hour)
                    break;
            }
        }

        // Saved exit time: work out how much in-game time passed while the game was closed and
        // move today's schedule forward by that much.
        if (PlayerPrefs.HasKey("exitTime"))
        {
            // Reloads the per-index fan factors so that FindFanReward reuses them for telecasts
            // that had already drawn one before the exit.
            RandomNumberForPureFanList = DataAccessManager.Deserialize<List<float>>("RandomNumberForPureFanList");
            bool dayBroadcastsCaught = false;
            TimeManager.hourIsDone = true;
            TheLastVideo = true;
            telecastCounter = 0;
            _childCounter = 0;
            _LerpColor = false;
            _tParamColor = 0f;
            _lastVideoBroadcasted = false;
            IsTelecastPlaying = false;
            // Booster timers are saved in seconds. Dividing by 3600 gives hours (5400 s → 1.5 h),
            // which are compared below with telecast end hours.
            if (PlayerPrefs.HasKey("GainCoinTimer"))
            {
                coinBoostHours = PlayerPrefs.GetFloat("GainCoinTimer");
                coinBoostHours /= 3600f;
            }
            if (PlayerPrefs.HasKey("GainFanTimer"))
            {
                fanBoostHours = PlayerPrefs.GetFloat("GainFanTimer");
                fanBoostHours /= 3600f;
            }
            PlayerExitTime = DataAccessManager.Deserialize<DateTime>("exitTime");
            float exitHour = DataAccessManager.Deserialize<float>("InGameExitHour");
            float exitMinute = DataAccessManager.Deserialize<float>("InGameExitMinute");
            // Real time since the exit by the server clock. The analytics call receives it before
            // the clamp, and a negative span, where the exit time is later than the server time,
            // then counts as zero.
            TraveldTime = DataHandler.TimeFromServer - PlayerExitTime;
            SendAnalytics.Instance.SendPlayerInterval((float)TraveldTime.TotalMinutes);
            if (TraveldTime.TotalSeconds < 0d)
                TraveldTime = TimeSpan.Zero;
            // timeConvertor turns real seconds into in-game minutes. Example: exit at 10:45 with
            // 1800 s away and timeConvertor 0.05 gives 90 in-game minutes. Then pastHours = (90 +
            // 45) / 60 = 2.25, time_min = 135 % 60 = 15 and time_hour = 10 + 2 = 12. pastHours is
            // counted from the start of the exit hour.
            InGamePastMinutes = TraveldTime.TotalSeconds * DataHandler.timeConvertor;
            double pastHours = (InGamePastMinutes + exitMinute) / 60d;
            DataHandler.time_min = (exitMinute + (float)InGamePastMinutes) % 60f;
            DataHandler.time_hour = (int)exitHour + (int)pastHours;

            // Still the same in-game day while the exit hour plus pastHours stays below 24; in the
            // example, 10 + 2.25 = 12.25 does.
            if (exitHour + pastHours < 24d)
            {
                // The tracer resumes from its saved position and moves down hight per in-game
                // minute that has passed.
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition = DataAccessManager.Deserialize<Vector2>("TracerLastPosition");
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (float)InGamePastMinutes);
                graph.GraphScript.GraphHolder = NewShift.ShiftScript.yesterdayParent.transform.FindChild("Graph holder");
                for (int hour = 0; hour < 24; hour++)
                {
                    if (DataHandler.yesterday_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.yesterday_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.yesterday_schedule[index].Length - 1;
                        bool wasPlaying = IsTelecastPlaying;
                        int savedCounter = telecastCounter;
                        IsTelecastPlaying = true;
                        telecastCounter = index + 1;
                        for (int step = 0; step < DataHandler.yesterday_schedule[index].Length * 2; step++)
                            graph.GraphScript.GraphCalculations("Yesterday");
                        IsTelecastPlaying = wasPlaying;
                        telecastCounter = savedCounter;
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Yesterday");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Yesterday");
                            graph.GraphScript.GraphCalculations("Yesterday");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                }
                graph.GraphScript.GraphHolder = graph.GraphScript.GraphParent.transform.FindChild("Graph holder");
                graph.ParameterToChangeGraphEvery30min = 0.022222223f;
                graph.GraphScript.GraphtParam = 0f;
                graph.ChildCounter = 0;
                graph.GraphScript.GraphHolder.GetChild(graph.ChildCounter).GetComponent<Image>().sprite = graph.GraphSprites["1-1"];
                graph.SpriteCounter = 1;
                graph.ChildCounter++;
                // Shows the claim badge for each of yesterday's telecasts whose rewards are
                // unclaimed, by the same child rules as for today.
                for (int i = 0; i < DataHandler.yesterday_schedule.Count; i++)
                {
                    Telecast tele = DataHandler.yesterday_schedule[i];
                    GameObject teleObject = DataHandler.yesterday_GameObjects[i];
                    if (!tele.ClaimedRewards)
                    {
                        if (tele.category.CatName == Category.CategoryName.Commercials)
                        {
                            if (!tele.CanGainCoinRewards)
                                teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                            teleObject.transform.GetChild(7).gameObject.SetActive(true);
                        }
                        else
                        {
                            teleObject.transform.GetChild(5).gameObject.SetActive(true);
                        }
                    }
                }
                // GraphtParam was reset to 0 just above, so this sets the graph to the share of
                // today that has passed.
                graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                for (int i = 0; i < DataHandler.today_schedule.Count; i++)
                {
                    Telecast tele = DataHandler.today_schedule[i];
                    GameObject teleObject = DataHandler.today_GameObjects[i];
                    // Settles telecasts that ended while the player was away. A telecast that ends
                    // after a booster ran out switches that booster off before its own rewards are
                    // computed. Example: exit hour 10 with 1.5 h of coin boost left; a telecast
                    // ending at 12 > 11.5 turns BoosterItems[0] off, so it and every later
                    // telecast get no coin bonus.
                    if (DataHandler.today_schedule.Count != 0 && tele.StartHour + tele.Length <= DataHandler.time_hour)
                    {
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours)
                            DataHandler.BoosterItems[2].IsActive = false;
                        ViewCacher(tele);
                        // The Broadcasted flag stops coins and XP from being computed a second
                        // time for a telecast already marked as aired.
                        if (!tele.Broadcasted)
                        {
                            FindCoinReward(tele);
                            FindXPReward(tele);
                        }
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        _childCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        telecastCounter++;
                        // FixedUpdate counts fans and an episode when a telecast starts. So only
                        // telecasts after the one saved as TelecastWasPlaying get fans, coin
                        // totals, a place on the boost list and an episode count here.
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") < i)
                        {
                            if (tele.category.CatName != Category.CategoryName.Commercials)
                                FindFanReward(tele);
                            earnedCoins += tele.CoinReward;
                            TelecastsToBoost.Add(tele);
                            EnableWatchAdInGainedPopup = true;
                            TodayLastBroadcastedTeleInSaveForBooster = i;
                            // broadcastedEpisodes stays -1 when the telecast has no archive entry,
                            // so it cannot match a positive TotalEpisodes. Otherwise the archive's
                            // count is raised first and the new value is compared.
                            int broadcastedEpisodes = -1;
                            if (DataHandler.archives.Exists(entry => entry.UniqueIndex == tele.UniqueIndex))
                                broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    else if (DataHandler.today_schedule.Count != 0 && tele.StartHour <= DataHandler.time_hour)
                    {
                        // The telecast on air now: its animation restarts from frame 0 and the
                        // progress drain resumes.
                        IsTelecastPlaying = true;
                        _LerpColor = true;
                        ViewCacher(tele);
                        teleObject.tag = "Broadcasted";
                        PlayAnimation.FrameNo = 0;
                        PlayAnimation.PlayAnimationScript.StartAnimation(tele.UniqueAnimation);
                        _childCounter++;
                        telecastCounter++;
                        // Fans and an episode are counted unless this is the telecast saved as
                        // playing at exit, which had them counted when it started.
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") != i)
                        {
                            if (tele.category.CatName != Category.CategoryName.Commercials)
                                FindFanReward(tele);
                            int broadcastedEpisodes = -1;
                            if (DataHandler.archives.Exists(entry => entry.UniqueIndex == tele.UniqueIndex))
                                broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        // Progress so far as a share of the length. Example: StartHour 10 and
                        // Length 2 at 11:30 gives (1 + 0.5) / 2 = 0.75, so the bar fill becomes
                        // 0.25 and _teleLengthPassed = 11 - 10 - 1 = 0.
                        _tParamColor = (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        _teleLengthPassed = 0;
                        _teleLengthPassed += DataHandler.time_hour - tele.StartHour - 1;
                    }
                    else
                    {
                        // The schedule is walked in order and the walk stops at the first telecast
                        // that has not started, so later entries are taken to start later.
                        break;
                    }
                }
                // Every telecast of today has started; if none is on air, the last one is already
                // over.
                if (telecastCounter == DataHandler.today_schedule.Count)
                {
                    if (!IsTelecastPlaying)
                        _lastVideoBroadcasted = true;
                    TheLastVideo = true;
                }
                // Same slot walk as on the fresh-day path, except that setting _teleLengthPassed
                // also needs telecastCounter above 0.
                for (int slot = 0; slot < TodaySlots.Length; slot++)
                {
                    if (IsTelecastPlaying && slot >= DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length)
                        break;
                    if (!IsTelecastPlaying && slot > DataHandler.time_hour)
                    {
                        _childCounter--;
                        if (DataHandler.today_schedule.Count > 0 && telecastCounter != 0)
                            _teleLengthPassed = DataHandler.today_schedule[telecastCounter - 1].Length + 1;
                        break;
                    }
                    if (TodaySlots[slot].activeInHierarchy)
                    {
                        TodaySlots[slot].tag = "Slot_shown";
                        _childCounter++;
                    }
                    else
                    {
                        TodaySlots[slot].tag = "Slot_shown_deactive";
                        _childCounter++;
                    }
                }
                // Replays today's graph up to the current hour, as on the fresh-day path.
                for (int hour = 0; hour < 24; hour++)
                {
                    if (hour > DataHandler.time_hour)
                        break;
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        if (DataHandler.today_schedule[index].StartHour + DataHandler.today_schedule[index].Length <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                        else if (DataHandler.today_schedule[index].StartHour <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < (_teleLengthPassed + 1) * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                    if (hour > DataHandler.time_hour)
                        break;
                }
            }
            else
            {
                // The absence reached the end of the in-game day. The rest of today is settled as
                // aired, the columns rotate to a new day, and the new today is caught up in turn.
                // An absence of 48 hours or more rotates a second time further down.
                OneDayPast = true;
                DataHandler.time_day++;
                for (int i = 0; i < DataHandler.today_schedule.Count; i++)
                {
                    if (DataHandler.today_schedule.Count != 0)
                    {
                        Telecast tele = DataHandler.today_schedule[i];
                        GameObject teleObject = DataHandler.today_GameObjects[i];
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours)
                            DataHandler.BoosterItems[2].IsActive = false;
                        ViewCacher(tele);
                        if (!tele.Broadcasted)
                        {
                            FindCoinReward(tele);
                            FindXPReward(tele);
                        }
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        _childCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        telecastCounter++;
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") < i)
                        {
                            if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                                FindFanReward(tele);
                            earnedCoins += tele.CoinReward;
                            TelecastsToBoost.Add(tele);
                            EnableWatchAdInGainedPopup = true;
                            int broadcastedEpisodes = -1;
                            if (DataHandler.archives.Exists(entry => entry.UniqueIndex == tele.UniqueIndex))
                                broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    // This slot walk sits inside the telecast loop, so all 24 slots are visited
                    // once per telecast, and each visit adds 24 to _childCounter.
                    for (int slot = 0; slot < TodaySlots.Length; slot++)
                    {
                        if (TodaySlots[slot].activeInHierarchy)
                        {
                            TodaySlots[slot].tag = "Slot_shown";
                            _childCounter++;
                        }
                        else
                        {
                            TodaySlots[slot].tag = "Slot_shown_deactive";
                            _childCounter++;
                        }
                    }
                }
                // The graph resumes from the value saved at exit plus the share of a day that has
                // passed. For timeConvertor up to 1440, TotalSeconds * timeConvertor / 1440 is the
                // in-game minutes passed over 1440, so 240 minutes adds 240 / 1440 ≈ 0.167.
                graph.GraphScript.GraphtParam = PlayerPrefs.GetFloat("GraphtParam");
                graph.GraphScript.GraphtParam += (float)TraveldTime.TotalSeconds * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                // All 24 hours of the old today are replayed, because the whole day has now aired.
                for (int hour = 0; hour < 24; hour++)
                {
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        bool wasPlaying = IsTelecastPlaying;
                        int savedCounter = telecastCounter;
                        IsTelecastPlaying = true;
                        telecastCounter = index + 1;
                        for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                            graph.GraphScript.GraphCalculations("Today");
                        IsTelecastPlaying = wasPlaying;
                        telecastCounter = savedCounter;
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                }
                // After DayEnded, the old today column becomes yesterday with the Yesterday_Parent
                // tag, and fresh today and tomorrow columns are taken from NewDragAndDrop.
                TimeManager.TimeManagerScript.DayEnded();
                YesterdayParent = TodayParent;
                YesterdayParent.tag = "Yesterday_Parent";
                TodayParent = NewDragAndDrop.TodayList.transform;
                TomorrowParent = NewDragAndDrop.TomorrowList.transform;
                // The new yesterday column is pinned to the top-left anchor at 521 by 2294, and
                // its anchored x of 260.5 is half of 521.
                RectTransform yesterdayRect = YesterdayParent.GetComponent<RectTransform>();
                yesterdayRect.anchorMax = new Vector2(0f, 1f);
                yesterdayRect.anchorMin = new Vector2(0f, 1f);
                yesterdayRect.sizeDelta = new Vector2(521f, 2294f);
                yesterdayRect.anchoredPosition = new Vector2(260.5f, -1150f);
                // The slot arrays shift by one day. The old today placeholders go to
                // YesterdaySlots through a temporary copy, tomorrow's become today's, and
                // tomorrow's are read again from the first 24 children of the new tomorrow column.
                GameObject[] swapSlots = new GameObject[24];
                Array.Copy(TodaySlots, swapSlots, 24);
                Array.Copy(TomorrowSlots, TodaySlots, 24);
                Array.Copy(swapSlots, YesterdaySlots, 24);
                for (int slot = 0; slot < 24; slot++)
                    TomorrowSlots[slot] = TomorrowParent.GetChild(slot).gameObject;
                // The clock wraps into the new day: exit at 22 with pastHours 3.5 gives (22 + 3) %
                // 24 = 1.
                DataHandler.time_hour = ((int)exitHour + (int)pastHours) % 24;
                // The tracer moves down hight per minute of the new day from where it stood.
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (DataHandler.time_hour * 60 + DataHandler.time_min));
                for (int i = 0; i < DataHandler.today_schedule.Count; i++)
                {
                    Telecast tele = DataHandler.today_schedule[i];
                    GameObject teleObject = DataHandler.today_GameObjects[i];
                    // In the new today, a telecast is settled when it has ended, or when the
                    // absence exceeded 48 hours, in which case the whole day has aired. At exactly
                    // 48, only the end-hour test applies.
                    if ((DataHandler.today_schedule.Count != 0 && pastHours > 48d) || tele.StartHour + tele.Length <= DataHandler.time_hour)
                    {
                        dayBroadcastsCaught = true;
                        // The exit happened on the day before, so the booster end is shifted back
                        // 24 hours. Exit at 22 with 3 h of boost ends at 25 - 24 = 1, and a
                        // telecast ending at 2 turns the booster off.
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours - 24f)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours - 24f)
                            DataHandler.BoosterItems[2].IsActive = false;
                        ViewCacher(tele);
                        // Coins and XP are computed here without the Broadcasted check used on the
                        // same-day path.
                        FindCoinReward(tele);
                        FindXPReward(tele);
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        _childCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                            FindFanReward(tele);
                        telecastCounter++;
                        earnedCoins += tele.CoinReward;
                        TodayLastBroadcastedTeleInSaveForBooster = i;
                        TelecastsToBoost.Add(tele);
                        EnableWatchAdInGainedPopup = true;
                        int broadcastedEpisodes = -1;
                        if (DataHandler.archives.Exists(entry => entry.UniqueIndex == tele.UniqueIndex))
                            broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                        if (broadcastedEpisodes == tele.TotalEpisodes)
                            Archive.ArchiveScript.DeleteFromArchive(tele);
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    else if (DataHandler.today_schedule.Count != 0 && pastHours < 48d && tele.StartHour <= DataHandler.time_hour)
                    {
                        // A telecast can still be on air only when less than 48 hours passed. Its
                        // fans are computed inline, with a random factor between 0.7 and 1,
                        // instead of through FindFanReward.
                        IsTelecastPlaying = true;
                        _LerpColor = true;
                        ViewCacher(tele);
                        if (tele.category.CatName != Category.CategoryName.Commercials)
                        {
                            float fans = (tele.FinalView - tele.category.AverageView) * tele.category.MaxFan / tele.category.MaxView * UnityEngine.Random.Range(0.7f, 1f);
                            tele.FanReward = (int)(fans + fans * ((DataHandler.BoosterItems[2].IsActive ? GainFanPercentage : 0) / 100f));
                            // Keeps the player at 100 fans or more. With 120 fans and a reward of
                            // -50 the total would be 70, which is below 100, so the reward becomes
                            // 100 - 120 = -20.
                            if (DataHandler.Fans + tele.FanReward < 100)
                                tele.FanReward = 100 - DataHandler.Fans;
                        }
                        teleObject.tag = "Broadcasted";
                        PlayAnimation.FrameNo = 0;
                        PlayAnimation.PlayAnimationScript.StartAnimation(tele.UniqueAnimation);
                        _childCounter++;
                        telecastCounter++;
                        int broadcastedEpisodes = -1;
                        if (DataHandler.archives.Exists(entry => entry.UniqueIndex == tele.UniqueIndex))
                            broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                        if (broadcastedEpisodes == tele.TotalEpisodes)
                            Archive.ArchiveScript.DeleteFromArchive(tele);
                        _tParamColor = (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        _teleLengthPassed = 0;
                        _teleLengthPassed += DataHandler.time_hour - tele.StartHour - 1;
                    }
                    else
                    {
                        // Stops at the first telecast of the new day that has not started yet.
                        break;
                    }
                }
                if (telecastCounter == DataHandler.today_schedule.Count)
                {
                    if (!IsTelecastPlaying)
                        _lastVideoBroadcasted = true;
                    TheLastVideo = true;
                }
                for (int slot = 0; slot < TodaySlots.Length; slot++)
                {
                    if (IsTelecastPlaying && slot >= DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length)
                        break;
                    if (!IsTelecastPlaying && slot > DataHandler.time_hour)
                    {
                        _childCounter--;
                        if (DataHandler.today_schedule.Count > 0 && telecastCounter != 0)
                            _teleLengthPassed = DataHandler.today_schedule[telecastCounter - 1].Length + 1;
                        break;
                    }
                    if (TodaySlots[slot].activeInHierarchy)
                    {
                        TodaySlots[slot].tag = "Slot_shown";
                        _childCounter++;
                    }
                    else
                    {
                        TodaySlots[slot].tag = "Slot_shown_deactive";
                        _childCounter++;
                    }
                }
                graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                // After more than 48 hours the new day has fully aired, so the graph is shown
                // complete and its child and sprite counters go back to the first entry.
                if (pastHours > 48d)
                {
                    graph.ChildCounter = 1;
                    graph.SpriteCounter = 1;
                    graph.GraphScript.GraphtParam = 1f;
                    graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = 1f;
                }
                // Replays the new today's graph. Under 48 hours it stops after the current hour;
                // otherwise it covers the whole day.
                for (int hour = 0; hour < 24; hour++)
                {
                    if (pastHours < 48d && hour > DataHandler.time_hour)
                        break;
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        if (pastHours > 48d || DataHandler.today_schedule[index].StartHour + DataHandler.today_schedule[index].Length <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                        else if (DataHandler.today_schedule[index].StartHour <= DataHandler.time_hour || pastHours > 48d)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < (_teleLengthPassed + 1) * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            // On this path an empty hour gets its second call only once the clock
                            // has reached half past the hour, or when the whole day has aired, in
                            // keeping with the two calls per full hour.
                            if (DataHandler.time_min >= 30f || pastHours > 48d)
                                graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                    if (pastHours < 48d && hour > DataHandler.time_hour)
                        break;
                }
                // With 48 hours or more away, a second full day has passed. The column that was
                // yesterday is destroyed, the columns and slots rotate once more, and the clock
                // restarts at 00:00 with the tracer back at its start point. The graph increment
                // adds 0, since the time is 00:00.
                if (pastHours >= 48d)
                {
                    DataHandler.time_day++;
                    // Unity carries out Destroy at the end of the frame, so the object still
                    // exists while the fields are reassigned below.
                    Destroy(YesterdayParent.gameObject);
                    TimeManager.TimeManagerScript.DayEnded();
                    YesterdayParent = TodayParent;
                    YesterdayParent.tag = "Yesterday_Parent";
                    TodayParent = NewDragAndDrop.TodayList.transform;
                    TomorrowParent = NewDragAndDrop.TomorrowList.transform;
                    Array.Copy(TodaySlots, swapSlots, 24);
                    Array.Copy(TomorrowSlots, TodaySlots, 24);
                    Array.Copy(swapSlots, YesterdaySlots, 24);
                    for (int slot = 0; slot < 24; slot++)
                        TomorrowSlots[slot] = TomorrowParent.GetChild(slot).gameObject;
                    DataHandler.time_min = 0f;
                    DataHandler.time_hour = 0;
                    graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                    graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                    TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition = new Vector2(TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition.x, TimeManager.TimeManagerScript.startPoint.anchoredPosition.y);
                    TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (DataHandler.time_hour * 60 + DataHandler.time_min));
                }
            }

            // The gained popup appears only after a catch-up of 48 hours or more that settled at
            // least one telecast, gave a non-zero coin total, and happened after the tutorial was
            // completed.
            if (Tutorial.IsTutorialCompleted && earnedCoins != 0 && pastHours >= 48d && dayBroadcastsCaught)
            {
                if (EnableWatchAdInGainedPopup)
                {
                    GainedPopUpWatchAdForBoostingButton.interactable = true;
                    EnableWatchAdInGainedPopup = false;
                }
                GainedPopUpCoinsText.text = earnedCoins.ToString();
                // The "$" in the localized button text is replaced with 1.5.
                LocalizationManager.Instance.SetManualText(GainedPopUpWatchAdForBoostingButtonText, LocalizationManager.Instance.GetCodeText("Live_Gained_Popup_Txt").Replace("$", "1.5"));
                GainedPopUpViewText.SetActive(false);
                GainedPopUp.SetActive(true);
                DialoguePopup.action = DialoguePopup.Actions.WatchAdForBoostingTelecasts;
            }
            // The calendar uses 30-day months and 12 months a year: day 31 becomes day 1 of the
            // next month, and month 13 becomes month 1 of the next year.
            if (DataHandler.time_day >= 31)
            {
                DataHandler.time_day -= 30;
                DataHandler.time_mounth++;
            }
            if (DataHandler.time_mounth == 13)
            {
                DataHandler.time_mounth -= 12;
                DataHandler.time_year++;
            }
            // The day buttons wrap at month ends: on day 30 tomorrow shows 1, and on day 1
            // yesterday shows 30.
            if (DataHandler.time_day == 30)
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = "1";
            }
            else if (DataHandler.time_day == 1)
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = "30";
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            else
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            TimeManager.TimeManagerScript.today_btn_txt.text = DataHandler.time_day.ToString();
            Archive.ArchiveScript.InitialArchive();
        }
        // Runs on both paths, after the schedules and rewards have been settled.
        Comments.CommentsScript.PushComments_BackToGame();
    }

    /// <summary>
    /// Resets the shared broadcast state for a new day: nothing started, nothing playing, no
    /// progress drain and the animation stopped. It also empties the lists of today's aired
    /// telecasts that Comments reads. TheLastVideo starts true, and FixedUpdate sets it false only
    /// when telecasts remain.
    /// </summary>
    public void StartDay()
    {
        TimeManager.hourIsDone = true;
        PlayAnimation.IsAnimationPlaying = false;
        telecastCounter = 0;
        _childCounter = 0;
        _LerpColor = false;
        _tParamColor = 0f;
        _lastVideoBroadcasted = false;
        TheLastVideo = true;
        IsTelecastPlaying = false;
        PlayAnimation.PlayAnimationScript.EndAnimation();
        animator.speed = 1f;
        Comments.BroadcastedTelesTodayGO.Clear();
        Comments.BroadcastedTelesToday.Clear();
    }

    /// <summary>
    /// Runs the live schedule on each physics tick. Work happens only while TimeManager.hourIsDone
    /// is raised, which this method treats as a new in-game hour. Each branch that handles it
    /// lowers the flag again, so each raised flag is handled once.
    /// </summary>
    public void FixedUpdate()
    {
        // A pause is latched. Once GameIsPaused clears, the latch either runs BackToGameFromPause
        // to catch up, when SetChannelLogoAndName.PausePermision allows it, or is simply dropped.
        if (DataHandler.GameIsPaused)
            PauseCalculation = true;
        if (!DataHandler.GameIsPaused && PauseCalculation)
        {
            if (!SetChannelLogoAndName.PausePermision)
                PauseCalculation = false;
            else
                BackToGameFromPause();
        }
        // The progress drain is skipped during the tutorial.
        if (!TimeManager.TimeManagerScript.isTutorial)
            LerpingColorValue();

        if (DataHandler.today_schedule.Count != 0)
        {
            // While telecasts remain to start, the last-video state is cleared; this also reopens
            // the day when the schedule grows after its last telecast had started.
            if (DataHandler.today_schedule.Count > telecastCounter)
                TheLastVideo = false;
            // Starts the next telecast when the new hour equals its StartHour.
            if (!TheLastVideo && TimeManager.hourIsDone && DataHandler.time_hour == DataHandler.today_schedule[telecastCounter].StartHour)
            {
                Telecast current = DataHandler.today_schedule[telecastCounter];
                IsTelecastPlaying = true;
                PlayAnimation.FrameNo = 0;
                PlayAnimation.PlayAnimationScript.StartAnimation(current.UniqueAnimation);
                // When the dragged object has come back, the tagging and the episode count are
                // skipped for this start and the flag is cleared.
                if (NewDragAndDrop.DraggingObjectReturned)
                {
                    NewDragAndDrop.DraggingObjectReturned = false;
                }
                else
                {
                    // Tags the telecast's object as aired, counts an episode in the archive, and
                    // then tags the Length hidden slots that follow it, moving _childCounter past
                    // all of them. Example: a 2-hour telecast advances _childCounter by 3.
                    todayVerticalLayout.transform.GetChild(_childCounter++).tag = "Broadcasted";
                    DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == current.UniqueIndex)].BroadcastedEpisodes++;
                    for (int slot = 0; slot < current.Length; slot++)
                        todayVerticalLayout.transform.GetChild(_childCounter++).tag = "Slot_shown_deactive";
                }
                // If the previous telecast ends exactly at this hour, only this branch runs on
                // this tick. So it is settled here, before the new one starts: coins, XP, the
                // aired lists for Comments, and the claim badge.
                if (telecastCounter != 0 && DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length == DataHandler.time_hour)
                {
                    Telecast previous = DataHandler.today_schedule[telecastCounter - 1];
                    GameObject previousObject = DataHandler.today_GameObjects[telecastCounter - 1];
                    telecastFinished = true;
                    previous.Broadcasted = true;
                    Comments.BroadcastedTelesToday.Add(previous);
                    Comments.BroadcastedTelesTodayGO.Add(previousObject);
                    previousObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                    FindCoinReward(previous);
                    FindXPReward(previous);
                    if (!previous.ClaimedRewards)
                    {
                        if (previous.category.CatName == Category.CategoryName.Commercials)
                        {
                            if (!previous.CanGainCoinRewards)
                                previousObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                            previousObject.transform.GetChild(7).gameObject.SetActive(true);
                        }
                        else
                        {
                            previousObject.transform.GetChild(5).gameObject.SetActive(true);
                        }
                    }
                }
                // A series whose archived episode count has reached TotalEpisodes is removed from
                // the archive when that episode starts.
                int broadcastedEpisodes = DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == current.UniqueIndex)].BroadcastedEpisodes;
                if (broadcastedEpisodes == current.TotalEpisodes)
                    Archive.ArchiveScript.DeleteFromArchive(current);
                // The new telecast starts with no hours elapsed. Broadcast reads
                // today_schedule[telecastCounter] before the counter is raised, and the fan reward
                // needs the FinalView that Broadcast sets.
                _teleLengthPassed = 0;
                TimeManager.hourIsDone = false;
                Broadcast();
                if (DataHandler.today_schedule[telecastCounter].category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                    FindFanReward(DataHandler.today_schedule[telecastCounter]);
                telecastCounter++;
                // Reaching the schedule size marks the last telecast as started.
                if (telecastCounter == DataHandler.today_schedule.Count)
                    TheLastVideo = true;
            }
            else if (TimeManager.hourIsDone)
            {
                // Any other new hour counts toward the running telecast, and then the next layout
                // child is tagged. When nothing has started yet today, the hour's slot is simply
                // shown.
                _teleLengthPassed++;
                if (telecastCounter == 0)
                {
                    todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
                    _childCounter++;
                }
                else if (!TheLastVideo && _teleLengthPassed == DataHandler.today_schedule[telecastCounter - 1].Length)
                {
                    // The running telecast, not the last of the day, has used its full length. For
                    // example, Length 2 started at 10 reaches _teleLengthPassed 2 at 12. It is
                    // settled, its animation stops, the drain ends, the slot for this hour is
                    // tagged, and the coin label is refreshed from DataHandler.Coins.
                    Telecast previous = DataHandler.today_schedule[telecastCounter - 1];
                    GameObject previousObject = DataHandler.today_GameObjects[telecastCounter - 1];
                    IsTelecastPlaying = false;
                    FindCoinReward(previous);
                    FindXPReward(previous);
                    PlayAnimation.PlayAnimationScript.EndAnimation();
                    telecastFinished = true;
                    if (!previous.ClaimedRewards)
                    {
                        if (previous.category.CatName == Category.CategoryName.Commercials)
                        {
                            if (!previous.CanGainCoinRewards)
                                previousObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                            previousObject.transform.GetChild(7).gameObject.SetActive(true);
                        }
                        else
                        {
                            previousObject.transform.GetChild(5).gameObject.SetActive(true);
                        }
                    }
                    previous.Broadcasted = true;
                    Comments.BroadcastedTelesToday.Add(previous);
                    Comments.BroadcastedTelesTodayGO.Add(previousObject);
                    _LerpColor = false;
                    todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
                    _childCounter++;
                    if (telecastCounter != 0)
                    {
                        previousObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        DataHandler.CoinsText.text = DataHandler.Coins.ToString();
                    }
                }
                else if (TheLastVideo && _teleLengthPassed == DataHandler.today_schedule[telecastCounter - 1].Length)
                {
                    // The same settlement for the day's last telecast, which also marks the last
                    // video as finished so the remaining slots are tagged in later hours.
                    Telecast previous = DataHandler.today_schedule[telecastCounter - 1];
                    GameObject previousObject = DataHandler.today_GameObjects[telecastCounter - 1];
                    IsTelecastPlaying = false;
                    FindCoinReward(previous);
                    FindXPReward(previous);
                    PlayAnimation.PlayAnimationScript.EndAnimation();
                    telecastFinished = true;
                    if (!previous.ClaimedRewards)
                    {
                        if (previous.category.CatName == Category.CategoryName.Commercials)
                        {
                            if (!previous.CanGainCoinRewards)
                                previousObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                            previousObject.transform.GetChild(7).gameObject.SetActive(true);
                        }
                        else
                        {
                            previousObject.transform.GetChild(5).gameObject.SetActive(true);
                        }
                    }
                    previous.Broadcasted = true;
                    Comments.BroadcastedTelesToday.Add(previous);
                    Comments.BroadcastedTelesTodayGO.Add(previousObject);
                    _LerpColor = false;
                    if (DataHandler.time_hour != 0)
                    {
                        todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
                        _childCounter++;
                    }
                    if (telecastCounter != 0)
                    {
                        previousObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        DataHandler.CoinsText.text = DataHandler.Coins.ToString();
                    }
                    _lastVideoBroadcasted = true;
                }
                else if (!TheLastVideo && !IsTelecastPlaying)
                {
                    // Between telecasts, with none on air, each new hour just shows its slot.
                    todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
                    _childCounter++;
                }
                else if (_lastVideoBroadcasted && DataHandler.time_hour != 0 && _childCounter != todayVerticalLayout.transform.childCount)
                {
                    // After the last telecast, the remaining slots are shown one per hour until
                    // _childCounter reaches the layout's child count or the clock reaches hour 0.
                    todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
                    _childCounter++;
                }
                TimeManager.hourIsDone = false;
            }
            else
            {
                // No pending hour: lowers the finish flag that was raised on the tick a telecast
                // was settled.
                telecastFinished = false;
            }
        }
        else if (TimeManager.hourIsDone)
        {
            // Empty schedule: one slot is shown per hour, with _childCounter kept between 0 and
            // 23.
            todayVerticalLayout.transform.GetChild(_childCounter).tag = "Slot_shown";
            _childCounter++;
            _childCounter = Mathf.Clamp(_childCounter, 0, 23);
            TimeManager.hourIsDone = false;
        }
    }

    public void CheckTelecastBroadcasting()
    {
    }

    /// <summary>
    /// Sets the FinalView of the telecast about to start, turns on the progress drain, and raises
    /// the total and per-category broadcast counters. It has to run before telecastCounter is
    /// raised, because both it and ViewCacher read the counter.
    /// </summary>
    private void Broadcast()
    {
        Telecast tele = DataHandler.today_schedule[telecastCounter];
        // Both branches call ViewCacher; commercials also restart the drain share at 0, which
        // ViewCacher does for them as well.
        if (tele.category.CatName == DataHandler.Categories[Category.CategoryName.Commercials].CatName)
        {
            ViewCacher(tele);
            _tParamColor = 0f;
        }
        else
        {
            ViewCacher(tele);
        }
        _LerpColor = true;
        DataHandler.TotalBroadcastedTeles++;
        switch (tele.category.CatName)
        {
            case Category.CategoryName.Cartoon:
                DataHandler.TotalBroadcastedCartoon++;
                break;
            case Category.CategoryName.Cooking:
                DataHandler.TotalBroadcastedCooking++;
                break;
            case Category.CategoryName.GameShow:
                DataHandler.TotalBroadcastedGameShow++;
                break;
            case Category.CategoryName.Music:
                DataHandler.TotalBroadcastedMusic++;
                break;
            case Category.CategoryName.NEWS:
                DataHandler.TotalBroadcastedNEWS++;
                break;
            case Category.CategoryName.Sport:
                DataHandler.TotalBroadcastedSport++;
                break;
            case Category.CategoryName.Commercials:
                DataHandler.TotalBroadcastedCommercial++;
                break;
        }
        // Writes the entry back into the schedule at the same index.
        DataHandler.today_schedule[telecastCounter] = tele;
    }

    /// <summary>
    /// For each of today's telecasts, adds one broadcast and its FinalView to its category and
    /// recomputes the category's AverageView, so a category aired twice today is updated twice.
    /// FindFanReward pays fans for views above this average.
    /// </summary>
    public void FindingAverageView()
    {
        for (int i = 0; i < DataHandler.today_schedule.Count; i++)
        {
            Telecast tele = DataHandler.today_schedule[i];
            tele.category.BroadcastedNo++;
            tele.category.ViewSum += tele.FinalView;
            // Keep the order: BroadcastedNo and ViewSum are bumped first, and only then is the
            // average taken. Example: ViewSum 100 grows to 200 with FinalView 100, BroadcastedNo
            // becomes 2, so AverageView = 200 / 2 = 100.
            tele.category.AverageView = tele.category.ViewSum / tele.category.BroadcastedNo;
        }
    }

    /// <summary>
    /// Sets a non-commercial's CoinReward from its views and decides whether a commercial may pay
    /// coins, and then records the highest CoinReward seen so far. It reads FinalView, so
    /// ViewCacher must run first.
    /// </summary>
    public void FindCoinReward(Telecast tele)
    {
        if (tele.category.CatName != Category.CategoryName.Commercials)
        {
            // Coins scale with views against the category's maximum. FinalView 500, MaxIncome 200
            // and MaxView 1000 give 100, and an active coin booster with GainCoinPercentage 20
            // raises that to 120 after truncation.
            float coins = tele.FinalView * tele.category.MaxIncome / tele.category.MaxView;
            tele.CoinReward = (int)(coins + coins * ((DataHandler.BoosterItems[0].IsActive ? GainCoinPercentage : 0) / 100f));
        }
        else if (telecastCounter != 0)
        {
            // When this is called for the telecast that just ended, at index telecastCounter - 1,
            // the one before it is at telecastCounter - 2. A commercial may pay coins only if that
            // telecast's category is its requiredPreCategory; with no telecast before it, it may
            // not. With telecastCounter at 0 the flag is left as it was.
            if (telecastCounter - 2 >= 0 && DataHandler.today_schedule[telecastCounter - 2].category.CatName == tele.requiredPreCategory)
                tele.CanGainCoinRewards = true;
            else
                tele.CanGainCoinRewards = false;
        }
        if (tele.CoinReward > DataHandler.MaxTeleCoins)
            DataHandler.MaxTeleCoins = tele.CoinReward;
    }

    /// <summary>
    /// XP is a percent of views: XPCatchingPercentage 5 and FinalView 400 give 20, with any
    /// fraction cut off.
    /// </summary>
    public void FindXPReward(Telecast tele)
    {
        tele.XPReward = (int)(XPCatchingPercentage * tele.FinalView / 100f);
    }

    /// <summary>
    /// Adds this telecast's fan change to FanReward. Fans grow with views above the category
    /// average and shrink below it, scaled by a random factor, the equipment percent and the fan
    /// booster. It also resets _tParamColor to 0.
    /// </summary>
    public void FindFanReward(Telecast tele)
    {
        _tParamColor = 0f;
        float randomFactor = 1f;
        // The random factor is kept per schedule index in RandomNumberForPureFanList. An index
        // already in the list reuses its factor; otherwise a new factor between 0.9 and 1 is
        // appended, and it lands at that index only when indices are reached in order.
        int index = DataHandler.today_schedule.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex);
        if (index < RandomNumberForPureFanList.Count)
        {
            randomFactor = RandomNumberForPureFanList[index];
        }
        else
        {
            randomFactor = UnityEngine.Random.Range(0.9f, 1f);
            RandomNumberForPureFanList.Add(randomFactor);
        }
        // Example: FinalView 600, AverageView 400, MaxFan 100, MaxView 1000 and factor 0.95 give
        // 200 * 100 / 1000 * 0.95 = 19. FanEquipmentsPercentage 10 makes that 20.9, and with the
        // booster off, 20 is added after truncation.
        float fans = (tele.FinalView - tele.category.AverageView) * tele.category.MaxFan / tele.category.MaxView * randomFactor;
        fans += fans * (tele.FanEquipmentsPercentage / 100f);
        // The += adds to any FanReward already on the telecast, so a second call for the same
        // telecast adds again.
        tele.FanReward += (int)(fans + fans * ((DataHandler.BoosterItems[2].IsActive ? GainFanPercentage : 0) / 100f));
        // A total below zero is clamped to zero.
        if (tele.FanReward < 0)
            tele.FanReward = 0;
        if (tele.FanReward > DataHandler.MaxTeleFans)
            DataHandler.MaxTeleFans = tele.FanReward;
    }

    /// <summary>
    /// Sets a telecast's FinalView and records the highest view per category. Commercials take a
    /// share of the previous telecast's views; other telecasts use StudioView plus ViewPercentage.
    /// </summary>
    public void ViewCacher(Telecast tele)
    {
        if (tele.category.CatName == Category.CategoryName.Commercials)
        {
            // With telecastCounter at 0 this is the first telecast of the day. A commercial then
            // takes its views from yesterday's last telecast, or a random 80 to 119 when yesterday
            // had none, since the int Range excludes 120.
            if (telecastCounter == 0)
            {
                if (DataHandler.yesterday_schedule.Count == 0)
                {
                    tele.FinalView = UnityEngine.Random.Range(80, 120);
                }
                else
                {
                    Telecast lastYesterday = DataHandler.yesterday_schedule[DataHandler.yesterday_schedule.Count - 1];
                    // The hours since yesterday's last telecast started, capped at 20, are taken
                    // off the percent. Example: yesterday's last at 22 with 500 views, a
                    // commercial at 2 and commercialViewPercent 80 give 4 hours and 500 * 76 / 100
                    // = 380.
                    int hoursSinceLast = tele.StartHour + (24 - lastYesterday.StartHour);
                    if (hoursSinceLast > 20)
                        hoursSinceLast = 20;
                    tele.FinalView = lastYesterday.FinalView * (commercialViewPercent - hoursSinceLast) / 100;
                }
            }
            else
            {
                // Otherwise the commercial gets commercialViewPercent of the previous telecast's
                // views, so 400 views at 80 give 320. When this is called from Broadcast, before
                // the counter is raised, telecastCounter - 1 is the previous telecast.
                tele.FinalView = DataHandler.today_schedule[telecastCounter - 1].FinalView * commercialViewPercent / 100;
            }
            _tParamColor = 0f;
        }
        else
        {
            // StudioView 300 with ViewPercentage 10 gives 330.
            tele.FinalView = tele.StudioView + tele.StudioView * ViewPercentage / 100;
        }
        switch (tele.category.CatName)
        {
            case Category.CategoryName.Cartoon:
                if (tele.FinalView > DataHandler.MaxGainedViewCartoon)
                    DataHandler.MaxGainedViewCartoon = tele.FinalView;
                break;
            case Category.CategoryName.Cooking:
                if (tele.FinalView > DataHandler.MaxGainedViewCooking)
                    DataHandler.MaxGainedViewCooking = tele.FinalView;
                break;
            case Category.CategoryName.GameShow:
                if (tele.FinalView > DataHandler.MaxGainedViewGameShow)
                    DataHandler.MaxGainedViewGameShow = tele.FinalView;
                break;
            case Category.CategoryName.Music:
                if (tele.FinalView > DataHandler.MaxGainedViewMusic)
                    DataHandler.MaxGainedViewMusic = tele.FinalView;
                break;
            case Category.CategoryName.NEWS:
                if (tele.FinalView > DataHandler.MaxGainedViewNEWS)
                    DataHandler.MaxGainedViewNEWS = tele.FinalView;
                break;
            case Category.CategoryName.Sport:
                if (tele.FinalView > DataHandler.MaxGainedViewSport)
                    DataHandler.MaxGainedViewSport = tele.FinalView;
                break;
            case Category.CategoryName.Commercials:
                if (tele.FinalView > DataHandler.MaxGainedViewCommercial)
                    DataHandler.MaxGainedViewCommercial = tele.FinalView;
                break;
        }
    }

    /// <summary>
    /// Drains the progress bar of the telecast started last while _LerpColor is on, until the share
    /// reaches 1.
    /// </summary>
    private void LerpingColorValue()
    {
        if (_LerpColor && _tParamColor < 1f)
        {
            // An in-game hour lasts 60 / timeConvertor real seconds, and the telecast lasts Length
            // times that. Example: Length 2 with timeConvertor 2 lasts 60 s, so the share grows by
            // 1/60 per second. InverseLerp(0, 1, x) clamps the speed to 0..1.
            _lerpSpeedColor = 1f / (DataHandler.today_schedule[telecastCounter - 1].Length * (60f / DataHandler.timeConvertor));
            _tParamColor += Time.deltaTime * Mathf.InverseLerp(0f, 1f, _lerpSpeedColor);
            // The fill is what remains, so a share of 0.25 shows 0.75 of the bar.
            DataHandler.today_GameObjects[telecastCounter - 1].transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - Mathf.Lerp(0f, 1f, _tParamColor);
        }
    }

    /// <summary>
    /// Catches up the time that passed during a pause. It reads the same saved exit time and
    /// in-game exit hour as Start, but continues from the current telecastCounter instead of
    /// rebuilding the day. It settles telecasts that ended, resumes the one now on air, tags slots
    /// again, redraws the graph and may roll the day over; it ends by clearing the pause flags.
    /// </summary>
    public void BackToGameFromPause()
    {
        float coinBoostHours = 0f;
        float fanBoostHours = 0f;
        bool dayBroadcastsCaught = false;
        int earnedCoins = 0;
        // Without a saved exit time nothing is caught up, and only the pause flags are cleared.
        if (PlayerPrefs.HasKey("exitTime"))
        {
            _LerpColor = false;
            _lastVideoBroadcasted = false;
            if (PlayerPrefs.HasKey("GainCoinTimer"))
            {
                coinBoostHours = PlayerPrefs.GetFloat("GainCoinTimer");
                coinBoostHours /= 3600f;
            }
            if (PlayerPrefs.HasKey("GainFanTimer"))
            {
                fanBoostHours = PlayerPrefs.GetFloat("GainFanTimer");
                fanBoostHours /= 3600f;
            }
            PlayerExitTime = DataAccessManager.Deserialize<DateTime>("exitTime");
            float exitHour = DataAccessManager.Deserialize<float>("InGameExitHour");
            float exitMinute = DataAccessManager.Deserialize<float>("InGameExitMinute");
            TraveldTime = DataHandler.TimeFromServer - PlayerExitTime;
            if (TraveldTime.TotalSeconds < 0d)
                TraveldTime = TimeSpan.Zero;
            InGamePastMinutes = TraveldTime.TotalSeconds * DataHandler.timeConvertor;
            double pastHours = (InGamePastMinutes + exitMinute) / 60d;
            DataHandler.time_min = (exitMinute + (float)InGamePastMinutes) % 60f;
            DataHandler.time_hour = (int)exitHour + (int)pastHours;

            if (exitHour + pastHours < 24d)
            {
                // Same in-game day: the tracer resumes from its saved position, and the graph
                // advances by the share of a day that has passed, as in Start.
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition = DataAccessManager.Deserialize<Vector2>("TracerLastPosition");
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (float)InGamePastMinutes);
                graph.GraphScript.GraphtParam += (float)TraveldTime.TotalSeconds * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                int lastIndex = DataHandler.today_schedule.Count - 1;
                // If the last telecast had already started and its end hour has passed, its bar is
                // emptied here; with every telecast started, the loop below has nothing to walk.
                if (DataHandler.today_schedule.Count != 0 && TheLastVideo && DataHandler.time_hour >= DataHandler.today_schedule[lastIndex].StartHour + DataHandler.today_schedule[lastIndex].Length)
                    DataHandler.today_GameObjects[lastIndex].transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;

                // Walks from the next telecast that has not started yet onward.
                for (int i = telecastCounter; i < DataHandler.today_schedule.Count; i++)
                {
                    Telecast tele = DataHandler.today_schedule[i];
                    GameObject teleObject = DataHandler.today_GameObjects[i];
                    // The telecast playing at the pause, at index i - 1 and saved as
                    // TelecastWasPlaying, has since ended. Its coins are settled and it joins the
                    // boost list. Its booster check runs before FindCoinReward, so an expired coin
                    // booster is not applied.
                    if (IsTelecastPlaying && PlayerPrefs.GetInt("TelecastWasPlaying") == i - 1 && DataHandler.time_hour >= DataHandler.today_schedule[i - 1].StartHour + DataHandler.today_schedule[i - 1].Length)
                    {
                        Telecast previous = DataHandler.today_schedule[i - 1];
                        IsTelecastPlaying = false;
                        if (previous.StartHour + previous.Length > exitHour + coinBoostHours)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (previous.StartHour + previous.Length > exitHour + fanBoostHours)
                            DataHandler.BoosterItems[2].IsActive = false;
                        FindCoinReward(previous);
                        TelecastsToBoost.Add(previous);
                        earnedCoins += previous.CoinReward;
                        EnableWatchAdInGainedPopup = true;
                        TodayLastBroadcastedTeleInSaveForBooster = i - 1;
                        DataHandler.today_GameObjects[i - 1].transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        if (i - 1 == DataHandler.today_schedule.Count)
                        {
                            TheLastVideo = true;
                            _lastVideoBroadcasted = true;
                        }
                    }
                    // A telecast that both started and ended during the pause is settled in full,
                    // as in Start.
                    if (!TheLastVideo && DataHandler.today_schedule.Count != 0 && tele.StartHour + tele.Length <= DataHandler.time_hour)
                    {
                        IsTelecastPlaying = false;
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours)
                            DataHandler.BoosterItems[2].IsActive = false;
                        ViewCacher(tele);
                        if (!tele.Broadcasted)
                        {
                            FindCoinReward(tele);
                            FindXPReward(tele);
                        }
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        _childCounter++;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        if (!TheLastVideo)
                            telecastCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") < i)
                        {
                            if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                                FindFanReward(tele);
                            earnedCoins += tele.CoinReward;
                            TodayLastBroadcastedTeleInSaveForBooster = i;
                            TelecastsToBoost.Add(tele);
                            EnableWatchAdInGainedPopup = true;
                            int broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        // Settling the last index marks the day's last telecast as finished.
                        if (i + 1 == DataHandler.today_schedule.Count)
                        {
                            TheLastVideo = true;
                            _lastVideoBroadcasted = true;
                        }
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    else if (!TheLastVideo && DataHandler.today_schedule.Count != 0 && tele.StartHour <= DataHandler.time_hour)
                    {
                        // A telecast that started during the pause and is still on air. It starts
                        // its animation and takes over the progress state, with fans and an
                        // episode counted unless it is the one saved as playing.
                        IsTelecastPlaying = true;
                        if (i == DataHandler.today_schedule.Count)
                            TheLastVideo = true;
                        ViewCacher(tele);
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        PlayAnimation.FrameNo = 0;
                        PlayAnimation.PlayAnimationScript.StartAnimation(tele.UniqueAnimation);
                        _childCounter++;
                        telecastCounter++;
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") != i)
                        {
                            if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                                FindFanReward(tele);
                            int broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        _tParamColor = (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        _teleLengthPassed = 0;
                        _teleLengthPassed += DataHandler.time_hour - tele.StartHour - 1;
                    }
                    else if (IsTelecastPlaying && DataHandler.today_schedule.Count != 0 && DataHandler.today_schedule[i - 1].StartHour <= DataHandler.time_hour && DataHandler.today_schedule[i - 1].StartHour + DataHandler.today_schedule[i - 1].Length > DataHandler.time_hour)
                    {
                        // The telecast that was playing at the pause is still on air. Only its
                        // animation and progress state are restored, and no rewards are computed
                        // again.
                        Telecast previous = DataHandler.today_schedule[i - 1];
                        IsTelecastPlaying = true;
                        _LerpColor = true;
                        PlayAnimation.FrameNo = 0;
                        PlayAnimation.PlayAnimationScript.StartAnimation(previous.UniqueAnimation);
                        _tParamColor = (DataHandler.time_hour - previous.StartHour + DataHandler.time_min / 60f) / previous.Length;
                        DataHandler.today_GameObjects[i - 1].transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - previous.StartHour + DataHandler.time_min / 60f) / previous.Length;
                        _teleLengthPassed = 0;
                        _teleLengthPassed += DataHandler.time_hour - previous.StartHour - 1;
                    }
                    else
                    {
                        break;
                    }
                }
                // The day's last telecast is still on air, so its animation and progress are
                // restored here; once TheLastVideo is set, the loop above no longer reaches it.
                if (TheLastVideo && DataHandler.today_schedule.Count != 0 && DataHandler.today_schedule[lastIndex].StartHour <= DataHandler.time_hour && DataHandler.today_schedule[lastIndex].StartHour + DataHandler.today_schedule[lastIndex].Length > DataHandler.time_hour)
                {
                    Telecast last = DataHandler.today_schedule[lastIndex];
                    IsTelecastPlaying = true;
                    _LerpColor = true;
                    PlayAnimation.FrameNo = 0;
                    PlayAnimation.PlayAnimationScript.StartAnimation(last.UniqueAnimation);
                    _tParamColor = (DataHandler.time_hour - last.StartHour + DataHandler.time_min / 60f) / last.Length;
                    DataHandler.today_GameObjects[lastIndex].transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - last.StartHour + DataHandler.time_min / 60f) / last.Length;
                    _teleLengthPassed = 0;
                    _teleLengthPassed += DataHandler.time_hour - last.StartHour - 1;
                }
                if (telecastCounter == DataHandler.today_schedule.Count)
                {
                    if (!IsTelecastPlaying)
                        _lastVideoBroadcasted = true;
                    TheLastVideo = true;
                }
                // Unlike in Start, a slot is counted only when its tag changes, because slots
                // tagged before the pause are already counted in _childCounter. When nothing is on
                // air, the walk stops at the current hour itself.
                for (int slot = 0; slot < TodaySlots.Length; slot++)
                {
                    if (IsTelecastPlaying && slot >= DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length)
                        break;
                    if (!IsTelecastPlaying && slot >= DataHandler.time_hour)
                    {
                        if (telecastCounter > 0 && DataHandler.today_schedule.Count > 0)
                            _teleLengthPassed = DataHandler.today_schedule[telecastCounter - 1].Length + 1;
                        break;
                    }
                    if (TodaySlots[slot].activeInHierarchy)
                    {
                        if (TodaySlots[slot].tag != "Slot_shown")
                        {
                            TodaySlots[slot].tag = "Slot_shown";
                            _childCounter++;
                        }
                    }
                    else if (TodaySlots[slot].tag != "Slot_shown_deactive")
                    {
                        TodaySlots[slot].tag = "Slot_shown_deactive";
                        _childCounter++;
                    }
                }
                // Graph counters are reset and today's graph is replayed up to now; GraphtParam
                // was only advanced above, not reset.
                graph.ParameterToChangeGraphEvery30min = 0.022222223f;
                graph.ChildCounter = 0;
                graph.SpriteCounter = 1;
                graph.ChildCounter++;
                for (int hour = 0; hour < 24; hour++)
                {
                    if (hour > DataHandler.time_hour)
                        break;
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        if (DataHandler.today_schedule[index].StartHour + DataHandler.today_schedule[index].Length <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                        else if (DataHandler.today_schedule[index].StartHour <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < (_teleLengthPassed + 1) * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                    if (hour > DataHandler.time_hour)
                        break;
                }
            }
            else
            {
                // The pause crossed the end of the in-game day. The rest of today is settled, and
                // then the columns rotate and the new day is caught up.
                OneDayPast = true;
                DataHandler.time_day++;
                // Each pass handles index pastDayIndex - 1 while TheLastVideo is false and raises
                // telecastCounter, so the first index handled is the telecast started last, which
                // may still be on air. Passes stop doing work once the counter reaches the
                // schedule size. With telecastCounter at 0, the first pass only raises the
                // counter.
                for (int pastDayIndex = telecastCounter; pastDayIndex <= DataHandler.today_schedule.Count; pastDayIndex++)
                {
                    if (!TheLastVideo && DataHandler.today_schedule.Count != 0 && telecastCounter != 0)
                    {
                        Telecast tele = DataHandler.today_schedule[pastDayIndex - 1];
                        GameObject teleObject = DataHandler.today_GameObjects[pastDayIndex - 1];
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours)
                            DataHandler.BoosterItems[2].IsActive = false;
                        ViewCacher(tele);
                        if (!tele.Broadcasted)
                        {
                            FindCoinReward(tele);
                            FindXPReward(tele);
                        }
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        _childCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        if (PlayerPrefs.GetInt("TelecastWasPlaying") < pastDayIndex - 1)
                        {
                            if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                                FindFanReward(tele);
                            TelecastsToBoost.Add(tele);
                            earnedCoins += tele.CoinReward;
                            EnableWatchAdInGainedPopup = true;
                            int broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                            if (broadcastedEpisodes == tele.TotalEpisodes)
                                Archive.ArchiveScript.DeleteFromArchive(tele);
                        }
                        if (!TheLastVideo)
                            telecastCounter++;
                        if (pastDayIndex - 1 == DataHandler.today_schedule.Count)
                        {
                            TheLastVideo = true;
                            _lastVideoBroadcasted = true;
                        }
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    else if (telecastCounter == 0)
                    {
                        telecastCounter++;
                    }
                    if (telecastCounter == DataHandler.today_schedule.Count)
                    {
                        if (IsTelecastPlaying)
                            _lastVideoBroadcasted = true;
                        TheLastVideo = true;
                    }
                    // On each pass, the slots after index _childCounter are tagged, with the
                    // counter advanced once per slot.
                    for (int slot = _childCounter + 1; slot < TodaySlots.Length; slot++)
                    {
                        if (TodaySlots[slot].activeInHierarchy)
                        {
                            TodaySlots[slot].tag = "Slot_shown";
                            _childCounter++;
                        }
                        else
                        {
                            TodaySlots[slot].tag = "Slot_shown_deactive";
                            _childCounter++;
                        }
                    }
                }
                graph.ParameterToChangeGraphEvery30min = 0.022222223f;
                graph.ChildCounter = 0;
                graph.SpriteCounter = 1;
                graph.ChildCounter++;
                // The graph restarts from the value saved at exit plus the share of a day that has
                // passed, and then the whole old today is replayed.
                graph.GraphScript.GraphtParam = PlayerPrefs.GetFloat("GraphtParam");
                graph.GraphScript.GraphtParam += (float)TraveldTime.TotalSeconds * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                for (int hour = 0; hour < 24; hour++)
                {
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        bool wasPlaying = IsTelecastPlaying;
                        int savedCounter = telecastCounter;
                        IsTelecastPlaying = true;
                        telecastCounter = index + 1;
                        for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                            graph.GraphScript.GraphCalculations("Today");
                        IsTelecastPlaying = wasPlaying;
                        telecastCounter = savedCounter;
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                }
                // Rotates the columns and slot arrays to the new day, as in Start.
                TimeManager.TimeManagerScript.DayEnded();
                YesterdayParent = TodayParent;
                TodayParent = NewDragAndDrop.TodayList.transform;
                TomorrowParent = NewDragAndDrop.TomorrowList.transform;
                GameObject[] swapSlots = new GameObject[24];
                Array.Copy(TodaySlots, swapSlots, 24);
                Array.Copy(TomorrowSlots, TodaySlots, 24);
                Array.Copy(swapSlots, YesterdaySlots, 24);
                for (int slot = 0; slot < 24; slot++)
                    TomorrowSlots[slot] = TomorrowParent.GetChild(slot).gameObject;
                // The clock wraps into the new day, and the tracer restarts from startPoint and
                // moves down hight per minute.
                DataHandler.time_hour = ((int)exitHour + (int)pastHours) % 24;
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition = new Vector2(TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition.x, TimeManager.TimeManagerScript.startPoint.anchoredPosition.y);
                TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (DataHandler.time_hour * 60 + DataHandler.time_min));
                for (int i = 0; i < DataHandler.today_schedule.Count; i++)
                {
                    Telecast tele = DataHandler.today_schedule[i];
                    GameObject teleObject = DataHandler.today_GameObjects[i];
                    // Settles the new day's telecasts that have ended, or all of them after more
                    // than 48 hours, with booster ends shifted back 24 hours as in Start.
                    if ((DataHandler.today_schedule.Count != 0 && pastHours > 48d) || tele.StartHour + tele.Length <= DataHandler.time_hour)
                    {
                        dayBroadcastsCaught = true;
                        if (tele.StartHour + tele.Length > exitHour + coinBoostHours - 24f)
                            DataHandler.BoosterItems[0].IsActive = false;
                        if (tele.StartHour + tele.Length > exitHour + fanBoostHours - 24f)
                            DataHandler.BoosterItems[2].IsActive = false;
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        EnableWatchAdInGainedPopup = true;
                        TodayLastBroadcastedTeleInSaveForBooster = i;
                        TelecastsToBoost.Add(tele);
                        earnedCoins += tele.CoinReward;
                        _childCounter++;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 0f;
                        Comments.BroadcastedTelesToday.Add(tele);
                        Comments.BroadcastedTelesTodayGO.Add(teleObject);
                        ViewCacher(tele);
                        FindXPReward(tele);
                        FindCoinReward(tele);
                        if (tele.category.CatName != DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                            FindFanReward(tele);
                        telecastCounter++;
                        int broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                        if (broadcastedEpisodes == tele.TotalEpisodes)
                            Archive.ArchiveScript.DeleteFromArchive(tele);
                        if (i == DataHandler.today_schedule.Count)
                        {
                            TheLastVideo = true;
                            _lastVideoBroadcasted = true;
                        }
                        if (!tele.ClaimedRewards)
                        {
                            if (tele.category.CatName == Category.CategoryName.Commercials)
                            {
                                if (!tele.CanGainCoinRewards)
                                    teleObject.transform.GetChild(7).GetChild(0).GetChild(1).gameObject.SetActive(false);
                                teleObject.transform.GetChild(7).gameObject.SetActive(true);
                            }
                            else
                            {
                                teleObject.transform.GetChild(5).gameObject.SetActive(true);
                            }
                        }
                    }
                    else if (DataHandler.today_schedule.Count != 0 && pastHours < 48d && tele.StartHour <= DataHandler.time_hour)
                    {
                        IsTelecastPlaying = true;
                        _LerpColor = true;
                        if (i == DataHandler.today_schedule.Count)
                            TheLastVideo = true;
                        ViewCacher(tele);
                        // Fans for the telecast still on air use Start's inline formula with the
                        // 100-fan floor.
                        if (tele.category.CatName != Category.CategoryName.Commercials)
                        {
                            float fans = (tele.FinalView - tele.category.AverageView) * tele.category.MaxFan / tele.category.MaxView * UnityEngine.Random.Range(0.7f, 1f);
                            tele.FanReward = (int)(fans + fans * ((DataHandler.BoosterItems[2].IsActive ? GainFanPercentage : 0) / 100f));
                            if (DataHandler.Fans + tele.FanReward < 100)
                                tele.FanReward = 100 - DataHandler.Fans;
                        }
                        tele.Broadcasted = true;
                        teleObject.tag = "Broadcasted";
                        PlayAnimation.FrameNo = 0;
                        PlayAnimation.PlayAnimationScript.StartAnimation(tele.UniqueAnimation);
                        _childCounter++;
                        telecastCounter++;
                        int broadcastedEpisodes = ++DataHandler.archives[DataHandler.archives.FindIndex(entry => entry.UniqueIndex == tele.UniqueIndex)].BroadcastedEpisodes;
                        if (broadcastedEpisodes == tele.TotalEpisodes)
                            Archive.ArchiveScript.DeleteFromArchive(tele);
                        _tParamColor = (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        teleObject.transform.GetChild(0).GetChild(1).GetComponent<Image>().fillAmount = 1f - (DataHandler.time_hour - tele.StartHour + DataHandler.time_min / 60f) / tele.Length;
                        _teleLengthPassed = 0;
                        _teleLengthPassed += DataHandler.time_hour - tele.StartHour - 1;
                    }
                    else
                    {
                        break;
                    }
                }
                if (telecastCounter == DataHandler.today_schedule.Count)
                {
                    if (!IsTelecastPlaying)
                        _lastVideoBroadcasted = true;
                    TheLastVideo = true;
                }
                // Uses the same change-only slot tagging as the same-day branch.
                for (int slot = 0; slot < TodaySlots.Length; slot++)
                {
                    if (IsTelecastPlaying && slot >= DataHandler.today_schedule[telecastCounter - 1].StartHour + DataHandler.today_schedule[telecastCounter - 1].Length)
                        break;
                    if (!IsTelecastPlaying && slot >= DataHandler.time_hour)
                    {
                        if (DataHandler.today_schedule.Count > 0 && telecastCounter != 0)
                            _teleLengthPassed = DataHandler.today_schedule[telecastCounter - 1].Length + 1;
                        break;
                    }
                    if (TodaySlots[slot].activeInHierarchy)
                    {
                        if (TodaySlots[slot].tag != "Slot_shown")
                        {
                            TodaySlots[slot].tag = "Slot_shown";
                            _childCounter++;
                        }
                    }
                    else
                    {
                        print(TodaySlots[slot].transform.parent);
                        if (TodaySlots[slot].tag != "Slot_shown_deactive")
                        {
                            TodaySlots[slot].tag = "Slot_shown_deactive";
                            _childCounter++;
                        }
                    }
                }
                // The main graph goes back to its first sprite, is set to the share of the new day
                // that has passed, and is then replayed up to the current hour.
                graph.GraphScript.GraphHolder = graph.GraphScript.GraphParent.transform.FindChild("Graph holder");
                graph.ParameterToChangeGraphEvery30min = 0.022222223f;
                graph.GraphScript.GraphtParam = 0f;
                graph.ChildCounter = 0;
                graph.GraphScript.GraphHolder.GetChild(graph.ChildCounter).GetComponent<Image>().sprite = graph.GraphSprites["1-1"];
                graph.SpriteCounter = 1;
                graph.ChildCounter++;
                graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                for (int hour = 0; hour < 24; hour++)
                {
                    if (hour > DataHandler.time_hour)
                        break;
                    if (DataHandler.today_schedule.Exists(entry => entry.StartHour == hour))
                    {
                        int index = DataHandler.today_schedule.FindIndex(entry => entry.StartHour == hour);
                        hour = hour + DataHandler.today_schedule[index].Length - 1;
                        if (DataHandler.today_schedule[index].StartHour + DataHandler.today_schedule[index].Length <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < DataHandler.today_schedule[index].Length * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                        else if (DataHandler.today_schedule[index].StartHour <= DataHandler.time_hour)
                        {
                            bool wasPlaying = IsTelecastPlaying;
                            int savedCounter = telecastCounter;
                            IsTelecastPlaying = true;
                            telecastCounter = index + 1;
                            for (int step = 0; step < (_teleLengthPassed + 1) * 2; step++)
                                graph.GraphScript.GraphCalculations("Today");
                            IsTelecastPlaying = wasPlaying;
                            telecastCounter = savedCounter;
                        }
                    }
                    else
                    {
                        bool wasPlaying = IsTelecastPlaying;
                        IsTelecastPlaying = false;
                        if (graph.ChildCounter == 1)
                        {
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        else
                        {
                            graph.GraphScript.GraphCalculations("Today");
                            graph.GraphScript.GraphCalculations("Today");
                        }
                        IsTelecastPlaying = wasPlaying;
                    }
                    if (hour > DataHandler.time_hour)
                        break;
                }
                // With 48 hours or more away, a second rollover happens, as in Start.
                if (pastHours >= 48d)
                {
                    DataHandler.time_day++;
                    Destroy(YesterdayParent.gameObject);
                    TimeManager.TimeManagerScript.DayEnded();
                    YesterdayParent = TodayParent;
                    YesterdayParent.tag = "Yesterday_Parent";
                    TodayParent = NewDragAndDrop.TodayList.transform;
                    TomorrowParent = NewDragAndDrop.TomorrowList.transform;
                    Array.Copy(TodaySlots, swapSlots, 24);
                    Array.Copy(TomorrowSlots, TodaySlots, 24);
                    Array.Copy(swapSlots, YesterdaySlots, 24);
                    for (int slot = 0; slot < 24; slot++)
                        TomorrowSlots[slot] = TomorrowParent.GetChild(slot).gameObject;
                    DataHandler.time_min = 0f;
                    DataHandler.time_hour = 0;
                    graph.GraphScript.GraphtParam += (DataHandler.time_hour * 60 + DataHandler.time_min) / DataHandler.timeConvertor * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
                    graph.GraphScript.GraphHolder.GetComponent<Image>().fillAmount = graph.GraphScript.GraphtParam;
                    TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition = new Vector2(TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition.x, TimeManager.TimeManagerScript.startPoint.anchoredPosition.y);
                    TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition -= new Vector2(0f, TimeManager.hight * (DataHandler.time_hour * 60 + DataHandler.time_min));
                }
            }

            // Besides Start's conditions, the popup here also needs more than 5 real minutes of
            // pause.
            if (TraveldTime.TotalMinutes > 5d && Tutorial.IsTutorialCompleted && earnedCoins != 0 && pastHours >= 48d && dayBroadcastsCaught)
            {
                if (EnableWatchAdInGainedPopup)
                {
                    GainedPopUpWatchAdForBoostingButton.interactable = true;
                    EnableWatchAdInGainedPopup = false;
                }
                GainedPopUpCoinsText.text = earnedCoins.ToString();
                LocalizationManager.Instance.SetManualText(GainedPopUpWatchAdForBoostingButtonText, LocalizationManager.Instance.GetCodeText("Live_Gained_Popup_Txt").Replace("$", "1.5"));
                GainedPopUpViewText.SetActive(false);
                GainedPopUp.SetActive(true);
                DialoguePopup.action = DialoguePopup.Actions.WatchAdForBoostingTelecasts;
            }
            if (DataHandler.time_day >= 31)
            {
                DataHandler.time_day -= 30;
                DataHandler.time_mounth++;
            }
            if (DataHandler.time_mounth == 13)
            {
                DataHandler.time_mounth -= 12;
                DataHandler.time_year++;
            }
            if (DataHandler.time_day == 30)
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = "1";
            }
            else if (DataHandler.time_day == 1)
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = "30";
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            else
            {
                TimeManager.TimeManagerScript.yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                TimeManager.TimeManagerScript.tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            TimeManager.TimeManagerScript.today_btn_txt.text = DataHandler.time_day.ToString();
        }
        // Cleared last so that FixedUpdate's pause latch does not start another catch-up.
        DataHandler.GameIsPaused = false;
        PauseCalculation = false;
    }
}
