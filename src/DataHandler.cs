using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the game state. Almost everything is static and read as DataHandler.X; the scene objects
/// (texts, icons, sprites, sheets) are Inspector fields reached through DataHandlerScript.
/// Awake loads the state from the PlayerPrefs keys the loading scene and the cloud restore write.
/// </summary>
public class DataHandler : MonoBehaviour
{
    public static DataHandler DataHandlerScript;

    /// <summary>
    /// The audio of one animation action; its event path is passed to RuntimeManager.CreateInstance.
    /// </summary>
    [System.Serializable]
    public struct AnimationActionAudio_struct
    {
        [FMODUnity.EventRef]
        public string MainAudioClip_EventRef;
    }

    #region Static state
    // ---------------------Currencies and progress-----------------------
    public static int Coins = 0;
    public static int Gems = 0;
    /// <summary>
    /// XP gathered towards the next level; it goes back down by the cost of each level gained.
    /// TotalEarnedXP keeps the lifetime sum.
    /// </summary>
    public static int XP = 0;
    public static int Level = 1;
    public static int Fans = 0;
    public static int FanLevel = 1;
    public static int FamePoint = 0;
    public static string ChannelName = string.Empty;
    public static string RealWordPriceCurrency = "Toman";

    public static Text CoinsText;
    public static Text GemsText;
    public static ParticleSystem CoinsParticleSystem;
    public static ParticleSystem GemsParticleSystem;

    // ---------------------Time-----------------------
    /// <summary>
    /// The server clock. It starts at the device clock and runs on with game time (see Update).
    /// </summary>
    public static DateTime TimeFromServer = DateTime.Now;
    /// <summary>
    /// Time of the last exit; it starts equal to TimeFromServer so the time away is zero.
    /// </summary>
    public static DateTime exitTime = TimeFromServer;
    public static TimeSpan IntervalTimespan = TimeSpan.Zero;
    public static int time_hour = 0;
    public static float time_min = 0f;
    public static int time_day = 1;
    public static int time_mounth = 1;
    public static int time_year = 1;
    /// <summary>
    /// In-game minutes per real second.
    /// </summary>
    public static float timeConvertor = 1f;
    public static bool DayIsDone;
    public static bool GameIsPaused;
    public static int TotalInGamePassedDays = 0;

    // ---------------------Schedule and archive-----------------------
    public static Dictionary<Category.CategoryName, Category> Categories = new Dictionary<Category.CategoryName, Category>();
    public static List<Telecast> archives = new List<Telecast>();
    public static int archieveCap = 6;
    public static List<Telecast> yesterday_schedule = new List<Telecast>();
    public static List<Telecast> today_schedule = new List<Telecast>();
    public static List<Telecast> tomorrow_schedule = new List<Telecast>();
    public static List<GameObject> yesterday_GameObjects = new List<GameObject>();
    public static List<GameObject> today_GameObjects = new List<GameObject>();
    public static List<GameObject> tomorrow_GameObjects = new List<GameObject>();
    /// <summary>
    /// The bookable hours of a day, from AvailableHours_Start up to (not including) AvailableHours_End.
    /// </summary>
    public static int AvailableHours_Start = 0;
    public static int AvailableHours_End = 24;
    public static int NewSlotPrice = 0;
    public static int LastTelecastIndexBeforeExit = 0;

    // ---------------------Shop items-----------------------
    public static BoosterItem[] BoosterItems = new BoosterItem[0];
    public static InvestmentItem[] InvestmentItems = new InvestmentItem[0];
    public static Equipment[] EquipmentItems = new Equipment[0];
    public static int DailyIncomeInvestment = 0;
    public static int NumberOfWatchedAds = 0;
    /// <summary>
    /// 0 until an ad boosts the claims; DialoguePopup then steps it through the boost amounts.
    /// </summary>
    public static float AdsForClaimCoinFactor = 0f;
    public static float AdsForClaimXPFactor = 1f;
    public static float AdsForClaimFanFactor = 1f;

    // ---------------------Animation elements-----------------------
    public static ActionElement[] AnimationElements_Action = new ActionElement[0];
    public static StarElement[] AnimationElements_Star = new StarElement[0];
    public static ToolElement[] AnimationElements_Tool = new ToolElement[0];
    public static BackGroundElement[] AnimationElement_BackG = new BackGroundElement[0];

    // ---------------------Shared animation-----------------------
    public static AnimationAE SharedAnimation = null;
    public static int SharedAnimation_Likes = 0;
    public static int SharedAnimation_Dislikes = 0;

    // ---------------------Statistics-----------------------
    public static int TotalBroadcastedTeles;
    public static int TotalBroadcastedNEWS;
    public static int TotalBroadcastedCooking;
    public static int TotalBroadcastedCartoon;
    public static int TotalBroadcastedSport;
    public static int TotalBroadcastedMusic;
    public static int TotalBroadcastedGameShow;
    public static int TotalBroadcastedCommercial;
    public static int TotalMadeTeles;
    public static int TotalMadeNEWS;
    public static int TotalMadeCooking;
    public static int TotalMadeCartoon;
    public static int TotalMadeSport;
    public static int TotalMadeMusic;
    public static int TotalMadeGameShow;
    public static int TotalTakenCommercial;
    public static float AverageTeleStar;
    public static float TotalTeleStars;
    public static float averageOfAverages;
    public static int TotalGainedCoins;
    public static int TotalGainedGems;
    public static int TotalEarnedXP;
    public static int TotalEarnedFans;
    public static int MaxTeleFans;
    public static int MaxTeleCoins;
    public static int MaxGainedViewNEWS;
    public static int MaxGainedViewCooking;
    public static int MaxGainedViewCartoon;
    public static int MaxGainedViewSport;
    public static int MaxGainedViewMusic;
    public static int MaxGainedViewGameShow;
    public static int MaxGainedViewCommercial;
    public static int TotalComments;
    public static int TotalDoneQuests;
    public static int TotalGainedLikes;
    public static int TotalGivenLikes;
    /// <summary>
    /// Best rank reached; lower is better, so it starts at the worst possible rank.
    /// </summary>
    public static int MaxReachedRanked = int.MaxValue;
    public static int TotalAgencyBought;
    #endregion

    #region Scene objects
    [Header("Header UI:")]
    public Text Coins_txt;
    public Text Gems_txt;
    public ParticleSystem CoinsParticle;
    public ParticleSystem GemsParticle;
    public Image ChannelLogo_img;
    public PersianText ChannelName_txt;

    [Header("No money popup:")]
    public GameObject NoMoneyPopup;
    public Text NoMoneyPrice_txt;
    public Image NoMoneyCurrency_img;
    public Sprite CoinSprite;
    public Sprite GemSprite;

    [Header("New icons:")]
    public GameObject NewIcon_Quests;
    public GameObject NewIcon_LivePage;
    public GameObject NewIcon_Studio;
    public GameObject NewIcon_MakeupRome;
    public GameObject NewIcon_MakeupRome_Actions;
    public GameObject NewIcon_MakeupRome_Backgrounds;
    public GameObject NewIcon_MakeupRome_Starts;
    public GameObject NewIcon_MakeupRome_Tools;
    public GameObject NewIcon_LogoInHeader;
    public GameObject NewIcon_LogoInProfileInfo;
    public GameObject NewIcon_Controls;
    public GameObject NewIcon_Investments;
    public GameObject NewIcon_Boosters;
    public GameObject NewIcon_Equipments;
    public GameObject NewIcon_FFControls;

    [Header("Animation assets:")]
    public AnimationClip[] AnimationAction_clips;
    public AnimationClip[] AnimationAction_TitlesCredits_clips;
    public Sprite[] AnimationBackG_spt;
    public Sprite AnimationBackGWhite_spt;
    public Color[] AnimationBGTitle_clr;
    public Sprite[] AnimationStars_spt;
    public Sprite[] AnimationTools_spt;
    public Sprite PleaseUpdate_spt;

    public AnimationActionAudio_struct[] AnimationAction_audios;

    [Header("Sheets:")]
    public AchievementsExcel ExcelOfAchievements;
    /// <summary>
    /// The categories' balance; the tables the loading scene downloads ("News", "Cooking", ...)
    /// replace these rows. Commercials come only from here.
    /// </summary>
    public CategorySheet CategoryExcel;
    public AnimationActionsSheet AnimationActionsExcel;
    public AnimationBackgroundsSheet AnimationBackgroundsExcel;
    public AnimationStarsSheet AnimationStarsExcel;
    public AnimationToolsSheet AnimationToolsExcel;

    /// <summary>
    /// Percentage of the fans of a claimed telecast that are really gained.
    /// </summary>
    [Header("Design vars:")]
    public int FanBalancePercentage = 100;
    /// <summary>
    /// Skips ads and real-money purchases in development builds. Stays false.
    /// </summary>
    public bool DisableSelectedFeaturesForDevelopmentBuild = false;

    [Header("SFXs:")]
    [FMODUnity.EventRef]
    public string CoinGainingSFX_EventRef;
    [FMODUnity.EventRef]
    public string GemGainingSFX_EventRef;
    [FMODUnity.EventRef]
    public string FamePointGainingSFX_EventRef;
    #endregion

    void Awake()
    {
        DataHandlerScript = this;
        // The statics are what the other scripts use; the Inspector can only set instance fields.
        CoinsText = Coins_txt;
        GemsText = Gems_txt;
        CoinsParticleSystem = CoinsParticle;
        GemsParticleSystem = GemsParticle;
        LoadData();
        UpdateCurrencyTexts();
        ChannelName_txt.text = ChannelName;
    }

    #region Load
    /// <summary>
    /// Reads every value from its PlayerPrefs key, in the form its writers use. A first launch
    /// (no "Coins" yet) starts from the first-time parameters the loading scene stored.
    /// </summary>
    void LoadData()
    {
        Coins = PlayerPrefs.HasKey("Coins") ? PlayerPrefs.GetInt("Coins") : DataAccessManager.Deserialize<int>("firstTimeCoins");
        Gems = PlayerPrefs.HasKey("Gems") ? PlayerPrefs.GetInt("Gems") : DataAccessManager.Deserialize<int>("firstTimeGems");
        Level = PlayerPrefs.HasKey("Level") ? PlayerPrefs.GetInt("Level") : DataAccessManager.Deserialize<int?>("firstTimeLevel") ?? Level;
        FanLevel = PlayerPrefs.HasKey("FanLevel") ? PlayerPrefs.GetInt("FanLevel") : DataAccessManager.Deserialize<int?>("firstTimeFanLevel") ?? FanLevel;
        Fans = PlayerPrefs.HasKey("Fans") ? PlayerPrefs.GetInt("Fans") : DataAccessManager.Deserialize<int>("firstTimeFan");
        XP = PlayerPrefs.GetInt("Xp", XP);
        FamePoint = PlayerPrefs.GetInt("FamePoint", FamePoint);
        ChannelName = PlayerPrefs.GetString("ChannelName", ChannelName);
        SharedAnimation = DataAccessManager.Deserialize<AnimationAE>("SharedAnimation");
        time_day = PlayerPrefs.GetInt("time_day", time_day);
        time_mounth = PlayerPrefs.GetInt("time_mounth", time_mounth);
        time_year = PlayerPrefs.GetInt("time_year", time_year);
        TotalInGamePassedDays = PlayerPrefs.GetInt("TotalInGamePassedDays", TotalInGamePassedDays);
        DailyIncomeInvestment = PlayerPrefs.GetInt("DailyIncomeInvestment", DailyIncomeInvestment);
        archieveCap = PlayerPrefs.GetInt("ArchieveCap", archieveCap);
        AvailableHours_Start = PlayerPrefs.GetInt("AvailableHoursStart", AvailableHours_Start);
        AvailableHours_End = PlayerPrefs.GetInt("AvailableHoursEnd", AvailableHours_End);
        NumberOfWatchedAds = PlayerPrefs.GetInt("NumberOfWatchedAds", NumberOfWatchedAds);
        averageOfAverages = PlayerPrefs.GetFloat("AverageOfAverages", averageOfAverages);
        FanBalancePercentage = DataAccessManager.Deserialize<int?>("FanBalancePercentage") ?? FanBalancePercentage;
        LoadStats();
        // A new player owns one studio.
        if (!PlayerPrefs.HasKey("NumberOfStudios"))
            PlayerPrefs.SetInt("NumberOfStudios", 1);
        if (PlayerPrefs.HasKey("TimeFromServer"))
            TimeFromServer = DataAccessManager.Deserialize<DateTime>("TimeFromServer");
        exitTime = PlayerPrefs.HasKey("exitTime") ? DataAccessManager.Deserialize<DateTime>("exitTime") : TimeFromServer;
        if (PlayerPrefs.HasKey("timeConvertor"))
            timeConvertor = DataAccessManager.Deserialize<float>("timeConvertor");
        // A new player owns two lamps, filled.
        FastForward.MaxActiveLamps = PlayerPrefs.GetInt("maxActiveLamps", 2);
        FastForward.FilledLampsNo = PlayerPrefs.GetInt("filledLampsNo", 2);
        FastForward.StopTime = PlayerPrefs.GetFloat("stopTimeFastForward", FastForward.StopTime);

        Categories = new Dictionary<Category.CategoryName, Category>();
        foreach (CategorySheetData row in CategoryExcel.dataArray)
        {
            Category.CategoryName name = (Category.CategoryName)Enum.Parse(typeof(Category.CategoryName), row.Catagories, true);
            Categories[name] = PlayerPrefs.HasKey(row.Catagories) ? DataAccessManager.Deserialize<Category>(row.Catagories)
                : new Category(name, row.Baseview, row.Maxview, row.Maxincome, row.Maxfan, row.Baseaverageview, row.Basecost,
                               row.Maxteleviewinstudio, row.Leveltounlock, row.Baseaverageview, 1);
        }

        AnimationElements_Action = new ActionElement[AnimationActionsExcel.dataArray.Length];
        for (int i = 0; i < AnimationElements_Action.Length; i++)
        {
            AnimationActionsSheetData row = AnimationActionsExcel.dataArray[i];
            AnimationElements_Action[i] = new ActionElement(i, row.Elementname, row.Requiredlevel, ElementCategory(row.Category), row.Price, row.Pricecurrency, null,
                row.Actioninteger, AnimationAction_audios[i], AnimationAction_clips[i], IsBought("IsBought_Actions" + i, row.Price), AnimationElement.FindRarityType(row.Rarity));
        }
        AnimationElement_BackG = new BackGroundElement[AnimationBackgroundsExcel.dataArray.Length];
        for (int i = 0; i < AnimationElement_BackG.Length; i++)
        {
            AnimationBackgroundsSheetData row = AnimationBackgroundsExcel.dataArray[i];
            AnimationElement_BackG[i] = new BackGroundElement(i, row.Elementname, row.Requiredlevel, ElementCategory(row.Category), row.Price, row.Pricecurrency,
                AnimationBackG_spt[i], IsBought("IsBought_BGs" + i, row.Price), AnimationElement.FindRarityType(row.Rarity));
        }
        AnimationElements_Star = new StarElement[AnimationStarsExcel.dataArray.Length];
        for (int i = 0; i < AnimationElements_Star.Length; i++)
        {
            AnimationStarsSheetData row = AnimationStarsExcel.dataArray[i];
            AnimationElements_Star[i] = new StarElement(i, row.Elementname, row.Requiredlevel, ElementCategory(row.Category), row.Price, row.Pricecurrency,
                AnimationStars_spt[i], IsBought("IsBought_Stars" + i, row.Price), AnimationElement.FindRarityType(row.Rarity));
        }
        for (int i = 0; i < ControlsNewIcons.Length; i++)
            if (PlayerPrefs.HasKey("ControlsNewIcon" + i))
                ControlsNewIcons[i].SetActive(PlayerPrefs.GetInt("ControlsNewIcon" + i) == 1);
        AnimationElements_Tool = new ToolElement[AnimationToolsExcel.dataArray.Length];
        for (int i = 0; i < AnimationElements_Tool.Length; i++)
        {
            AnimationToolsSheetData row = AnimationToolsExcel.dataArray[i];
            AnimationElements_Tool[i] = new ToolElement(i, row.Elementname, row.Requiredlevel, ElementCategory(row.Category), row.Price, row.Pricecurrency,
                AnimationTools_spt[i], IsBought("IsBought_Tools" + i, row.Price), AnimationElement.FindRarityType(row.Rarity));
        }
    }

    /// <summary>
    /// The statistics, under the names the cloud save gives them (CloudDataScript).
    /// </summary>
    static readonly string[] IntStatKeys = { "TotalBroadcastedTeles", "TotalMadeTeles", "TotalBroadcastedNEWS", "TotalBroadcastedCooking",
        "TotalBroadcastedCartoon", "TotalBroadcastedSport", "TotalBroadcastedMusic", "TotalBroadcastedGameShow", "TotalBroadcastedCommercial",
        "TotalNEWSMade", "TotalCookingMade", "TotalCartoonMade", "TotalSportMade", "TotalMusicMade", "TotalGameShowMade", "TotalCommercialTaken",
        "TotalGainedCoins", "TotalGainedGems", "MaxTeleFans", "MaxTeleCoins", "TotalEarnedXP", "TotalEarnedFans", "MaxGainedViewNEWS",
        "MaxGainedViewCooking", "MaxGainedViewCartoon", "MaxGainedViewSport", "MaxGainedViewMusic", "MaxGainedViewGameShow",
        "MaxGainedViewCommercial", "TotalComments", "TotalDoneQuests", "TotalGainedLikes", "TotalGivenLikes", "MaxReachedRanked", "TotalAgencyBought" };

    static int[] IntStats()
    {
        return new[] { TotalBroadcastedTeles, TotalMadeTeles, TotalBroadcastedNEWS, TotalBroadcastedCooking, TotalBroadcastedCartoon,
            TotalBroadcastedSport, TotalBroadcastedMusic, TotalBroadcastedGameShow, TotalBroadcastedCommercial, TotalMadeNEWS, TotalMadeCooking,
            TotalMadeCartoon, TotalMadeSport, TotalMadeMusic, TotalMadeGameShow, TotalTakenCommercial, TotalGainedCoins, TotalGainedGems,
            MaxTeleFans, MaxTeleCoins, TotalEarnedXP, TotalEarnedFans, MaxGainedViewNEWS, MaxGainedViewCooking, MaxGainedViewCartoon,
            MaxGainedViewSport, MaxGainedViewMusic, MaxGainedViewGameShow, MaxGainedViewCommercial, TotalComments, TotalDoneQuests,
            TotalGainedLikes, TotalGivenLikes, MaxReachedRanked, TotalAgencyBought };
    }

    /// <summary>
    /// The Controls page's "new" badges; once dismissed they stay hidden.
    /// </summary>
    GameObject[] ControlsNewIcons
    {
        get { return new[] { NewIcon_Controls, NewIcon_Investments, NewIcon_Boosters, NewIcon_Equipments, NewIcon_FFControls }; }
    }

    static void LoadStats()
    {
        int[] v = IntStats();
        for (int i = 0; i < v.Length; i++)
            v[i] = PlayerPrefs.GetInt(IntStatKeys[i], v[i]);
        TotalBroadcastedTeles = v[0]; TotalMadeTeles = v[1]; TotalBroadcastedNEWS = v[2]; TotalBroadcastedCooking = v[3];
        TotalBroadcastedCartoon = v[4]; TotalBroadcastedSport = v[5]; TotalBroadcastedMusic = v[6]; TotalBroadcastedGameShow = v[7];
        TotalBroadcastedCommercial = v[8]; TotalMadeNEWS = v[9]; TotalMadeCooking = v[10]; TotalMadeCartoon = v[11]; TotalMadeSport = v[12];
        TotalMadeMusic = v[13]; TotalMadeGameShow = v[14]; TotalTakenCommercial = v[15]; TotalGainedCoins = v[16]; TotalGainedGems = v[17];
        MaxTeleFans = v[18]; MaxTeleCoins = v[19]; TotalEarnedXP = v[20]; TotalEarnedFans = v[21]; MaxGainedViewNEWS = v[22];
        MaxGainedViewCooking = v[23]; MaxGainedViewCartoon = v[24]; MaxGainedViewSport = v[25]; MaxGainedViewMusic = v[26];
        MaxGainedViewGameShow = v[27]; MaxGainedViewCommercial = v[28]; TotalComments = v[29]; TotalDoneQuests = v[30];
        TotalGainedLikes = v[31]; TotalGivenLikes = v[32]; MaxReachedRanked = v[33]; TotalAgencyBought = v[34];
        AverageTeleStar = PlayerPrefs.GetFloat("AverageTeleStar", AverageTeleStar);
        TotalTeleStars = PlayerPrefs.GetFloat("TotalTeleStars", TotalTeleStars);
    }
    #endregion

    #region Save
    /// <summary>
    /// Leaving the app (pause) saves the game; coming back lets PlayTelecast catch up on the time
    /// away, through GameIsPaused.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        GameIsPaused = pause;
        if (pause)
            SaveData();
    }

    void OnApplicationQuit()
    {
        SaveData();
    }

    /// <summary>
    /// Writes the game's state back, each value under the key and in the form its reader uses.
    /// The time of leaving is kept both as the server time (exitTime) and as the in-game clock, so
    /// the next start can catch up on the time away.
    /// </summary>
    public static void SaveData()
    {
        PlayerPrefs.SetInt("Coins", Coins);
        PlayerPrefs.SetInt("Gems", Gems);
        PlayerPrefs.SetInt("Level", Level);
        PlayerPrefs.SetInt("Xp", XP);
        PlayerPrefs.SetInt("Fans", Fans);
        PlayerPrefs.SetInt("FanLevel", FanLevel);
        PlayerPrefs.SetInt("FamePoint", FamePoint);
        PlayerPrefs.SetString("ChannelName", ChannelName);
        PlayerPrefs.SetInt("time_day", time_day);
        PlayerPrefs.SetInt("time_mounth", time_mounth);
        PlayerPrefs.SetInt("time_year", time_year);
        PlayerPrefs.SetInt("TotalInGamePassedDays", TotalInGamePassedDays);
        PlayerPrefs.SetInt("DailyIncomeInvestment", DailyIncomeInvestment);
        PlayerPrefs.SetInt("ArchieveCap", archieveCap);
        PlayerPrefs.SetInt("AvailableHoursStart", AvailableHours_Start);
        PlayerPrefs.SetInt("AvailableHoursEnd", AvailableHours_End);
        PlayerPrefs.SetInt("NumberOfWatchedAds", NumberOfWatchedAds);
        PlayerPrefs.SetFloat("AverageOfAverages", averageOfAverages);
        int[] stats = IntStats();
        for (int i = 0; i < stats.Length; i++)
            PlayerPrefs.SetInt(IntStatKeys[i], stats[i]);
        PlayerPrefs.SetFloat("AverageTeleStar", AverageTeleStar);
        PlayerPrefs.SetFloat("TotalTeleStars", TotalTeleStars);
        foreach (CategorySheetData row in DataHandlerScript.CategoryExcel.dataArray)
            DataAccessManager.Serialize(row.Catagories, Categories[ElementCategory(row.Catagories)]);
        for (int i = 0; i < AnimationElements_Action.Length; i++)
            DataAccessManager.Serialize("IsBought_Actions" + i, AnimationElements_Action[i].IsBought);
        for (int i = 0; i < AnimationElement_BackG.Length; i++)
            DataAccessManager.Serialize("IsBought_BGs" + i, AnimationElement_BackG[i].IsBought);
        for (int i = 0; i < AnimationElements_Star.Length; i++)
            DataAccessManager.Serialize("IsBought_Stars" + i, AnimationElements_Star[i].IsBought);
        for (int i = 0; i < AnimationElements_Tool.Length; i++)
            DataAccessManager.Serialize("IsBought_Tools" + i, AnimationElements_Tool[i].IsBought);
        for (int i = 0; i < BoosterItems.Length; i++)
            DataAccessManager.Serialize("BoosterItems" + i, BoosterItems[i].IsActive);
        for (int i = 0; i < InvestmentItems.Length; i++)
            DataAccessManager.Serialize("InvestmentItems" + i, InvestmentItems[i].IsBought);
        for (int i = 0; i < EquipmentItems.Length; i++)
        {
            DataAccessManager.Serialize("EquipmentItemsIsBought" + i, EquipmentItems[i].IsBought);
            PlayerPrefs.SetInt("EquipmentItemsLevel" + i, EquipmentItems[i].Level);
        }

        // The lists: archive, schedules, studios and the free telecast ids.
        SaveList.Save("ArchiveUniqueIndexes");
        SaveList.Save("StudioList");
        SaveList.Save("ArchiveList");
        SaveList.Save("TodayScheduleList");
        SaveList.Save("YesterdayScheduleList");
        SaveList.Save("TomorrowScheduleList");

        // The time of leaving, and the live state that PlayTelecast resumes from.
        exitTime = TimeFromServer;
        DataAccessManager.Serialize("exitTime", exitTime);
        DataAccessManager.Serialize("InGameExitHour", (float)time_hour);
        DataAccessManager.Serialize("InGameExitMinute", time_min);
        DataAccessManager.Serialize("TracerLastPosition", TimeManager.TimeManagerScript.timeTracer_RectTransform.anchoredPosition);
        PlayerPrefs.SetInt("TelecastWasPlaying", PlayTelecast.telecastCounter - 1);
        DataAccessManager.Serialize("RandomNumberForPureFanList", PlayTelecast.RandomNumberForPureFanList);
        PlayerPrefs.SetFloat("GraphtParam", graph.GraphScript.GraphtParam);

        // What the other parts of the game read back at start.
        PlayerPrefs.SetFloat("GainCoinTimer", BoostersHandler.GainCoinTimer);
        PlayerPrefs.SetFloat("GainFanTimer", BoostersHandler.GainFanTimer);
        PlayerPrefs.SetFloat("StudioProductionTimer", BoostersHandler.StudioProductionTimer);
        PlayerPrefs.SetInt("GainCoinPercentage", PlayTelecast.GainCoinPercentage);
        PlayerPrefs.SetInt("GainFanPercentage", PlayTelecast.GainFanPercentage);
        PlayerPrefs.SetInt("StudioEventTimePercent", Studio.EventTimePercent);
        PlayerPrefs.SetInt("FastForwardSpeedUpdateNo", BuyFastForwardEquip.SpeedUpdateNo);
        PlayerPrefs.SetInt("maxActiveLamps", FastForward.MaxActiveLamps);
        PlayerPrefs.SetInt("filledLampsNo", FastForward.FilledLampsNo);
        PlayerPrefs.SetFloat("stopTimeFastForward", FastForward.StopTime);
        Save("PayToFinishStudios", Studio.PayToFinishStudios);
        Save("NotificationsID", OfflineNotification.NotificationsID);
        PlayerPrefs.SetInt("TutorialState", Tutorial.TutorialState);
        Save("TutorialQuestIsDones", Tutorial.TutorialQuestIsDones);
        DataAccessManager.Serialize("IsTutorialCompleted", Tutorial.IsTutorialCompleted);
        Save("ActiveQuests", QuestsController.ActiveQuests);
        Save("QuestsIsDone", QuestsController.IsDone);
        Save("QuestsIsClaimed", QuestsController.IsClaimed);
        DataAccessManager.Serialize("HasSpecialQuest", QuestsController.HasSpecialQuest);
        PlayerPrefs.SetInt("SpecialQuestIndex", QuestsController.SpecialQuestIndex);
        DataAccessManager.Serialize("QuestsTimerDate", TimeFromServer);
        Save("MyQuests", DailyQuest.MyQuests);
        Save("UsedQuests", DailyQuest.UsedQuests);
        Save("UnusedQuests", DailyQuest.UnusedQuests);
        DataAccessManager.Serialize("ResetTime", DailyQuest.ResetTime);
        PlayerPrefs.SetInt("DailyRewardBonusCounter", DailyReward.BonusCounter);
        DataAccessManager.Serialize("DailyRewardLastRewardTime", DailyReward.LastRewardTime);
        DataAccessManager.Serialize("DailyRewardClaimedLastDailyReward", DailyReward.ClaimedLastDailyReward);
        PlayerPrefs.SetInt("CommentsNo", Comments.CommentsNo);
        PlayerPrefs.SetInt("YesterdayCommentsNo", Comments.YesterdayCommentsNo);
        Save("AgencyItemsTeles", AgencyPage.ItemsTeles);
        Save("AgencyIsRefilled", AgencyPage.IsRefilled);
        Save("AgencyIsEmpty", AgencyPage.IsEmpty);
        PlayerPrefs.SetFloat("AgencyTimer", AgencyPage.AgencyTimer);
        DataAccessManager.Serialize("StartTimeForCommercialSugestion", CommercialSugestion.StartTimeForSugestion);
        PlayerPrefs.SetFloat("SharedAnime_Timer", ShareVoteAnimation.SharedAnime_Timer);
        PlayerPrefs.SetInt("Rank", Ranking.RankingScript.Rank);
        PlayerPrefs.SetInt("ChannelLogoIndex", SetChannelLogoAndName.ChannelLogoIndex);
        Save("BoughtIconsList", SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList);
        GameObject[] badges = DataHandlerScript.ControlsNewIcons;
        for (int i = 0; i < badges.Length; i++)
            PlayerPrefs.SetInt("ControlsNewIcon" + i, badges[i].activeSelf ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A list or array that was never made this run (its part of the game did not start) keeps
    /// its saved value.
    /// </summary>
    static void Save(string key, object value)
    {
        if (value != null)
            DataAccessManager.Serialize(key, value);
    }
    #endregion

    #region Load helpers
    /// <summary>
    /// An element's saved ownership; before anything is saved, the free ones are owned.
    /// </summary>
    static bool IsBought(string key, int price)
    {
        return PlayerPrefs.HasKey(key) ? DataAccessManager.Deserialize<bool>(key) : price == 0;
    }

    /// <summary>
    /// The sheet names a category as the tables do ("News", "GameShow", ...); an empty cell is
    /// "nothing".
    /// </summary>
    static Category.CategoryName ElementCategory(string name)
    {
        return string.IsNullOrEmpty(name) ? Category.CategoryName.nothing : (Category.CategoryName)Enum.Parse(typeof(Category.CategoryName), name, true);
    }
    #endregion

    /// <summary>
    /// The server clock runs on with game time, so countdowns measured against it advance.
    /// </summary>
    void Update()
    {
        TimeFromServer = TimeFromServer.AddSeconds(Time.deltaTime);
    }

    #region Currencies
    /// <summary>
    /// IsIncome marks coins earned by the channel itself (claims, comments, daily income and
    /// rewards) as opposed to bought or awarded ones; only income counts in TotalGainedCoins.
    /// </summary>
    public static void AddCoins(int amount, bool IsIncome = false)
    {
        Coins += amount;
        if (IsIncome)
            TotalGainedCoins += amount;
        PlayerPrefs.SetInt("Coins", Coins);
        UpdateCurrencyTexts();
    }

    public static void AddGems(int amount)
    {
        Gems += amount;
        TotalGainedGems += amount;
        PlayerPrefs.SetInt("Gems", Gems);
        UpdateCurrencyTexts();
    }

    /// <summary>
    /// Callers check the balance first, so the balance does not go below zero.
    /// </summary>
    public static void DecreasingCoins(int amount)
    {
        Coins -= amount;
        PlayerPrefs.SetInt("Coins", Coins);
        UpdateCurrencyTexts();
    }

    public static void DecreasingGems(int amount)
    {
        Gems -= amount;
        PlayerPrefs.SetInt("Gems", Gems);
        UpdateCurrencyTexts();
    }

    public static void AddFamePoint(int amount)
    {
        FamePoint += amount;
        PlayerPrefs.SetInt("FamePoint", FamePoint);
        Ranking.RankingScript.CheckFamePointsForRank();
    }

    static void UpdateCurrencyTexts()
    {
        if (CoinsText != null)
            CoinsText.text = Coins.ToString();
        if (GemsText != null)
            GemsText.text = Gems.ToString();
    }

    /// <summary>
    /// Shows the shared "not enough money" popup with the missing amount; currency is 'c' for coins
    /// and 'g' for gems.
    /// </summary>
    public void ActiveNoMoneyPopup(int amount, char currency)
    {
        NoMoneyPopup.SetActive(true);
        NoMoneyPrice_txt.text = amount.ToString();
        NoMoneyCurrency_img.sprite = currency == 'g' ? GemSprite : CoinSprite;
    }
    #endregion

    #region Levels
    /// <summary>
    /// Adds XP and levels up while the XP covers the next level. The costs come from the
    /// LevelUpVariables table the loading scene stores: going from level L to L + 1 costs
    /// MaxFinalXP * (L / (MaxLevel - 1)) ^ XP_Power, so the last level costs MaxFinalXP. Each
    /// new level also pays a coin and a gem reward that grows from Min..._LU to Max..._LU with
    /// RewardsPower. Without the table no level is gained.
    /// </summary>
    public static void AddXP(int amount)
    {
        XP += amount;
        TotalEarnedXP += amount;

        int maxLevel = (int)ReadVariable("MaxLevel");
        float maxFinalXP = ReadVariable("MaxFinalXP");
        float xpPower = ReadVariable("XP_Power");
        while (maxLevel > 1 && Level < maxLevel)
        {
            int cost = (int)Mathf.Ceil(maxFinalXP * Mathf.Pow((float)Level / (maxLevel - 1), xpPower));
            if (cost <= 0 || XP < cost)
                break;
            XP -= cost;
            Level++;
            LevelUpRewards(maxLevel);
            if (SendAnalytics.Instance != null)
                SendAnalytics.Instance.LevelUped(Level);
        }
        PlayerPrefs.SetInt("Xp", XP);
        PlayerPrefs.SetInt("Level", Level);
        // Reaching level 3 during stage four does its tutorial quest, as Tutorial.Awake marks it at load.
        if (Tutorial.TutorialState == 4 && Level >= 3 && !Tutorial.TutorialQuestIsDones[3])
        {
            PlayerPrefs.SetInt("StageThreeCoins", Coins);
            PlayerPrefs.SetInt("StageThreeGems", Gems);
            Tutorial.TutorialQuestIsDones[3] = true;
            Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
        }
    }

    static void LevelUpRewards(int maxLevel)
    {
        float progress = Mathf.Pow((float)(Level - 1) / (maxLevel - 1), ReadVariable("RewardsPower"));
        int coins = Mathf.FloorToInt(0.5f + Mathf.Lerp(ReadVariable("MinCoinReward_LU"), ReadVariable("MaxCoinReward_LU"), progress));
        int gems = Mathf.FloorToInt(0.5f + Mathf.Lerp(ReadVariable("MinGemReward_LU"), ReadVariable("MaxGemReward_LU"), progress));
        if (coins > 0)
            AddCoins(coins, false);
        if (gems > 0)
            AddGems(gems);
    }

    /// <summary>
    /// Fans can also go down. Only gains count in TotalEarnedFans. The fan level is the highest L
    /// whose threshold MaxFinalFan * ((L - 1) / (MaxFanLevel - 1)) ^ Fan_Power the fans reach.
    /// </summary>
    public static void AddFan(int amount)
    {
        Fans += amount;
        if (amount > 0)
            TotalEarnedFans += amount;

        int maxFanLevel = (int)ReadVariable("MaxFanLevel");
        float maxFinalFan = ReadVariable("MaxFinalFan");
        float fanPower = ReadVariable("Fan_Power");
        if (maxFanLevel > 1 && maxFinalFan > 0)
        {
            int fanLevel = 1;
            while (fanLevel < maxFanLevel && Fans >= maxFinalFan * Mathf.Pow((float)fanLevel / (maxFanLevel - 1), fanPower))
                fanLevel++;
            FanLevel = fanLevel;
        }
        PlayerPrefs.SetInt("Fans", Fans);
        PlayerPrefs.SetInt("FanLevel", FanLevel);
    }

    /// <summary>
    /// A number stored by the loading scene; a missing key, or one stored as null, reads as 0.
    /// </summary>
    static float ReadVariable(string key)
    {
        return DataAccessManager.Deserialize<float?>(key) ?? 0f;
    }
    #endregion

    #region SFX
    public static void PlayCoinGainingSFX()
    {
        FMODUnity.RuntimeManager.PlayOneShot(DataHandlerScript.CoinGainingSFX_EventRef);
    }

    public static void PlayGemGainingSFX()
    {
        FMODUnity.RuntimeManager.PlayOneShot(DataHandlerScript.GemGainingSFX_EventRef);
    }

    public static void PlayFamePointGainingSFX()
    {
        FMODUnity.RuntimeManager.PlayOneShot(DataHandlerScript.FamePointGainingSFX_EventRef);
    }
    #endregion
}
