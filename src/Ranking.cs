/*
 * Tracks the player's rank on a ladder from 10, where new players start, up to 1, and pays rank
 * rewards when a weekly reset passes. A player moves up one rank when fame points reach the
 * threshold for their current rank. GetCurrentTime asks PlayFab for server time, works out the
 * next Saturday midnight, and compares the stored previous reset against it. When that reset has
 * passed, EndOfMonthGetReward adds up the current rank's rewards, shows a popup, sets the rank
 * back to 10 with zero fame and sends both to PlayFab user data. After the player taps the popup,
 * Update credits coins and gems and hands queued packs to ChancyPack one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

public class Ranking : MonoBehaviour
{
    public static Ranking RankingScript;

    [FMODUnity.EventRef]
    public string RankReset;

    [Header("Gained Popup")]
    public GameObject RankEndPopup;
    public PersianText DayText;
    public PersianText HourText;
    public PersianText MinText;
    public PersianText YourRewardText;
    public PersianText RequiredFamepoint;
    public PersianText EndOfRankingMessage;
    public PersianText EndOfRankingTapToClaimMessage;
    public Text[] GainedPackText;
    public Image[] GainedPacImage;

    [Header("Leader Board")]
    public GameObject PlayerFame;
    public GameObject Loading;

    [Header("Required FamePoints")]
    public Text CurrentFamePoints;
    public Text NextRequiredFamePoints;

    [Header("Rewards UI")]
    public GameObject[] RewardsGameObject;
    public Image[] RewardsImage;
    public Text[] RewardsText;
    public Sprite WoodenPackSprite;
    public Sprite MagicPackSprite;
    public Sprite RoyalPackSprite;
    public Sprite SuperSteamPackSprite;

    [Header("Hour Text")]
    public Text DayTextCounter;
    public Text HourTextCounter;
    public Text MinuteTextCounter;

    [Header("Rank Statue")]
    public Image RankingStatueImage;
    public Sprite[] RankingStatueSprites;

    [Header("Rank Image in Popup")]
    public Image RankingImageInPopup;
    public Sprite[] RankingSpritesInPopup;

    [Header("Design")]
    public int[] FamePointsForEachRank;
    /// <summary>
    /// Built in Start. Only entries whose UnlockRank equals the current rank are previewed and
    /// paid.
    /// </summary>
    public Reward[] Rewards;

    public enum RankingRewardsType
    {
        Coin,
        Gem,
        WoodenPack,
        MagicPack,
        RoyalPack,
        SuperSteamPack,
    }

    [Serializable]
    public struct Reward
    {
        public RankingRewardsType RewardType;
        public int RewardAmount;
        public int UnlockRank;
    }

    /// <summary>
    /// GetCurrentTime pays a passed reset only while this is true, and clears it before paying.
    /// </summary>
    public static bool RecievedLastReward = true;

    int _Rank = 0;
    /// <summary>
    /// Lower numbers are better ranks. The setter lowers DataHandler.MaxReachedRanked when the new
    /// rank is better, so it keeps the best rank reached, and then redraws the images and the
    /// reward preview. The value must be 1 to 10, because the sprite arrays are read at Rank - 1.
    /// </summary>
    public int Rank
    {
        get
        {
            return _Rank;
        }
        set
        {
            if (DataHandler.MaxReachedRanked > value)
            {
                DataHandler.MaxReachedRanked = value;
            }

            _Rank = value;
            SetRankingImage();
            SetRewardsUI();
        }
    }

    /// <summary>
    /// Remaining time to the reset at the moment of the last server reply. EnterTimeLocal is
    /// DataHandler.TimeFromServer captured at that same moment.
    /// </summary>
    TimeSpan RemainingTimeFromServer;
    DateTime EnterTimeLocal;

    int TotalCoins = 0;
    int TotalGems = 0;

    int TotalWoodenPack = 0;
    int TotalMagicPack = 0;
    int TotalRoyalPack = 0;
    int TotalSuperSteamPack = 0;

    /// <summary>
    /// Packs waiting to be given, handed out from the front in the order they were queued.
    /// </summary>
    List<ChancyPack.EachPackInfo> AllRankingRewardPacks = new List<ChancyPack.EachPackInfo>();
    bool CheckReset;
    /// <summary>
    /// Set by the popup claim. Update delivers rewards while it is true.
    /// </summary>
    bool GiveRewards;
    private void Awake()
    {
        RankingScript = this;
        // The saved rank; a new player starts at the entry rank.
        _Rank = PlayerPrefs.GetInt("Rank", 10);
    }
    private void Start()
    {
        FamePointsForEachRank = new int[10];
        // At least ten stored thresholds are required, and only the first ten are copied.
        int[] DataFamePointsForEachRank = DataAccessManager.Deserialize<int[]>("RequiredFamePointsForEachRank");
        for (int i = 0; i < 10; i++)
        {
            FamePointsForEachRank[i] = DataFamePointsForEachRank[i];
        }

        // Three parallel arrays with one reward per index. The unlock and amount arrays must be at
        // least as long as the type array.
        string[] RankingRewardType = DataAccessManager.Deserialize<string[]>("RankingRewardType");
        int[] RankingRewardUnlockLevel = DataAccessManager.Deserialize<int[]>("RankingRewardUnlockLevel");
        int[] RankingRewardAmount = DataAccessManager.Deserialize<int[]>("RankingRewardAmount");
        Rewards = new Reward[RankingRewardType.Length];
        for (int i = 0; i < RankingRewardType.Length; i++)
        {
            Rewards[i].UnlockRank = RankingRewardUnlockLevel[i];
            Rewards[i].RewardAmount = RankingRewardAmount[i];

            // A type string not listed here keeps the enum's zero value, Coin, so that entry is
            // treated as a coin reward.
            switch (RankingRewardType[i])
            {
                case "WoodenBox":
                    Rewards[i].RewardType = RankingRewardsType.WoodenPack;
                    break;
                case "MagicBox":
                    Rewards[i].RewardType = RankingRewardsType.MagicPack;
                    break;
                case "RoyalBox":
                    Rewards[i].RewardType = RankingRewardsType.RoyalPack;
                    break;
                case "SteamBox":
                    Rewards[i].RewardType = RankingRewardsType.SuperSteamPack;
                    break;
                case "Gem":
                    Rewards[i].RewardType = RankingRewardsType.Gem;
                    break;
                default:
                    break;
            }
        }

        LocalizationManager.Instance.SetManualText(RequiredFamepoint,LocalizationManager.Instance.GetCodeText("RequiredFamepoint"));
        RequiredFamepoint.gameObject.SetActive(false);
        RequiredFamepoint.gameObject.SetActive(true);

        LocalizationManager.Instance.SetManualText(DayText, LocalizationManager.Instance.GetCodeText("Day"));
        DayText.gameObject.SetActive(false);
        DayText.gameObject.SetActive(true);

        LocalizationManager.Instance.SetManualText(HourText, LocalizationManager.Instance.GetCodeText("Hour"));
        HourText.gameObject.SetActive(false);
        HourText.gameObject.SetActive(true);

        LocalizationManager.Instance.SetManualText(MinText, LocalizationManager.Instance.GetCodeText("Min"));
        MinText.gameObject.SetActive(false);
        MinText.gameObject.SetActive(true);

        LocalizationManager.Instance.SetManualText(YourRewardText, LocalizationManager.Instance.GetCodeText("YourReward"));
        YourRewardText.gameObject.SetActive(false);
        YourRewardText.gameObject.SetActive(true);

        // Sets the PlayFab display name to the saved channel name once; the DisplayHasSet flag
        // stops later starts from repeating it.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn() && PlayerPrefs.GetInt("DisplayHasSet") == 0)
        {
            StatisticsScript.StatisticsScripts.setDisplayName(PlayerPrefs.GetString("ChannelName"));
            PlayerPrefs.SetInt("DisplayHasSet", 1);
        }

        // Through the setter, so the statue, the best rank and the rewards show the saved rank.
        Rank = _Rank;
    }

    private void Update()
    {
        // Remaining time at the last reply minus the time passed since then. With 2 days 5 hours
        // remaining and 30 minutes passed, the counters read 2, 4 and 30.
        TimeSpan TimeDifference = RemainingTimeFromServer - (DataHandler.TimeFromServer - EnterTimeLocal);

        DayTextCounter.text = TimeDifference.Days.ToString();
        HourTextCounter.text = TimeDifference.Hours.ToString();
        MinuteTextCounter.text = TimeDifference.Minutes.ToString();

        // Coins and gems are credited in the first frame after the claim and then zeroed, so they
        // are not paid again. Packs go out one per frame, and only while ChancyPack reports the
        // last pack opened, so each pack waits for the one before it.
        if (GiveRewards)
        {
            if (TotalCoins > 0)
            {
                DataHandler.AddCoins(TotalCoins, false);
                DataHandler.PlayCoinGainingSFX();
                TotalCoins = 0;
            }
            if (TotalGems > 0)
            {
                DataHandler.AddGems(TotalGems);
                DataHandler.PlayGemGainingSFX();
                TotalGems = 0;
            }

            if (AllRankingRewardPacks.Count > 0)
            {
                if (ChancyPack.LastPackOpened)
                {
                    ChancyPack.ChancyPackScript.GivePack(AllRankingRewardPacks[0]);
                    AllRankingRewardPacks.RemoveAt(0);
                }
            }
            else
            {
                // Cleared in the first frame that finds the queue empty, which comes after coins
                // and gems have been credited.
                GiveRewards = false;
            }
        }
    }

    private void OnEnable()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            GetCurrentTime();
        }
        else
        {
            DayTextCounter.text = "0";
            HourTextCounter.text = "0";
            MinuteTextCounter.text = "0";
        }

        // Builds the same preview as SetRewardsUI. Only two slots exist, so at most two rewards
        // may unlock at one rank, and only pack types set a slot's sprite and amount.
        RewardsGameObject[0].SetActive(false);
        RewardsGameObject[1].SetActive(false);

        int CurrentLoopCounter = 0;
        for (int i = 0; i < Rewards.Length; i++)
        {
            if(Rank == Rewards[i].UnlockRank)
            {
                switch (Rewards[i].RewardType)
                {
                    case RankingRewardsType.WoodenPack:
                        RewardsImage[CurrentLoopCounter].sprite = WoodenPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.MagicPack:
                        RewardsImage[CurrentLoopCounter].sprite = MagicPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.RoyalPack:
                        RewardsImage[CurrentLoopCounter].sprite = RoyalPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.SuperSteamPack:
                        RewardsImage[CurrentLoopCounter].sprite = SuperSteamPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                }
                RewardsGameObject[CurrentLoopCounter].SetActive(true);
                CurrentLoopCounter++;
            }
        }

        CurrentFamePoints.text = DataHandler.FamePoint.ToString();
        // Rank 1 has no next threshold, so it shows a dash. Otherwise, rank 7, for example, reads
        // index 3.
        if(Rank != 1)
        {
            NextRequiredFamePoints.text = FamePointsForEachRank[10 - Rank].ToString();
        }
        else
        {
            NextRequiredFamePoints.text = "-";
        }
        
    }

    /// <summary>
    /// Clears the counters, the totals and both gained-pack slots first, so the popup shows only
    /// this payout.
    /// </summary>
    public void EndOfMonthGetReward(Reward[] PlayerRewards)
    {
        DayTextCounter.text = "0";
        HourTextCounter.text = "0";
        MinuteTextCounter.text = "0";

        TotalCoins = 0;
        TotalGems = 0;

        TotalWoodenPack = 0;
        TotalMagicPack = 0;
        TotalRoyalPack = 0;
        TotalSuperSteamPack = 0;

        GainedPacImage[0].gameObject.SetActive(false);
        GainedPacImage[1].gameObject.SetActive(false);
        GainedPackText[0].text = "X" + 0;
        GainedPackText[1].text = "X" + 0;
        int GainedPackTextCounter = 0;
        // Only entries unlocked at the current rank count. Each pack entry takes the next of the
        // two gained-pack slots and shows the running total for its type, so at most two pack
        // entries may match.
        for (int i = 0; i < PlayerRewards.Length; i++)
        {
            if(PlayerRewards[i].UnlockRank == Rank)
            {
                switch (PlayerRewards[i].RewardType)
                {
                    case RankingRewardsType.Coin:
                        TotalCoins += PlayerRewards[i].RewardAmount;
                        break;
                    case RankingRewardsType.Gem:
                        TotalGems += PlayerRewards[i].RewardAmount;
                        break;
                    case RankingRewardsType.WoodenPack:
                        GainedPacImage[GainedPackTextCounter].gameObject.SetActive(true);
                        GainedPacImage[GainedPackTextCounter].sprite = WoodenPackSprite;
                        TotalWoodenPack += PlayerRewards[i].RewardAmount;
                        GainedPackText[GainedPackTextCounter].text = "X" + TotalWoodenPack;
                        GainedPackTextCounter++;
                        break;
                    case RankingRewardsType.MagicPack:
                        GainedPacImage[GainedPackTextCounter].gameObject.SetActive(true);
                        GainedPacImage[GainedPackTextCounter].sprite = MagicPackSprite;
                        TotalMagicPack += PlayerRewards[i].RewardAmount;
                        GainedPackText[GainedPackTextCounter].text = "X" + TotalMagicPack;
                        GainedPackTextCounter++;
                        break;
                    case RankingRewardsType.RoyalPack:
                        GainedPacImage[GainedPackTextCounter].gameObject.SetActive(true);
                        GainedPacImage[GainedPackTextCounter].sprite = RoyalPackSprite;
                        TotalRoyalPack += PlayerRewards[i].RewardAmount;
                        GainedPackText[GainedPackTextCounter].text = "X" + TotalRoyalPack;
                        GainedPackTextCounter++;
                        break;
                    case RankingRewardsType.SuperSteamPack:
                        GainedPacImage[GainedPackTextCounter].gameObject.SetActive(true);
                        GainedPacImage[GainedPackTextCounter].sprite = SuperSteamPackSprite;
                        TotalSuperSteamPack += PlayerRewards[i].RewardAmount;
                        GainedPackText[GainedPackTextCounter].text = "X" + TotalSuperSteamPack;
                        GainedPackTextCounter++;
                        break;
                }
            }
        }

        // Queues packs by type in the order wooden, magic, royal, then super steam, using
        // ChancyPack.Packs entries 0 to 3. Update delivers them after the claim.
        for (int i = 0; i < TotalWoodenPack; i++)
        {
            AllRankingRewardPacks.Add(ChancyPack.ChancyPackScript.Packs[0]);
        }
        for (int i = 0; i < TotalMagicPack; i++)
        {
            AllRankingRewardPacks.Add(ChancyPack.ChancyPackScript.Packs[1]);
        }
        for (int i = 0; i < TotalRoyalPack; i++)
        {
            AllRankingRewardPacks.Add(ChancyPack.ChancyPackScript.Packs[2]);
        }
        for (int i = 0; i < TotalSuperSteamPack; i++)
        {
            AllRankingRewardPacks.Add(ChancyPack.ChancyPackScript.Packs[3]);
        }

		// Puts the rank reached in place of $. This message and the analytics call have to come
		// before Rank is reset to 10.
		LocalizationManager.Instance.SetManualText(EndOfRankingMessage, LocalizationManager.Instance.GetCodeText("EndOfRankingMessage").Replace("$", Rank.ToString()));
        LocalizationManager.Instance.SetManualText(EndOfRankingTapToClaimMessage, LocalizationManager.Instance.GetCodeText("TapToClaimRankingMessage"));

        RankEndPopup.SetActive(true);
        FMODUnity.RuntimeManager.PlayOneShot(RankReset);

        SendAnalytics.Instance.LastRank(Rank); //analytics
        Rank = 10;

        DataHandler.FamePoint = 0;
        // Sends the reset rank and zero fame to PlayFab, then GetCurrentTime schedules the next
        // reset.
        SetUserData();

        GetCurrentTime();
    }

    public void GiveRewardInUI()
    {
        // Called when the popup is tapped. Update starts crediting on its next frame.
        GiveRewards = true;
        RankEndPopup.SetActive(false);
    }

    public void CheckFamePointsForRank()
    {
        // Moves up at most one rank per call and discards extra fame. At rank 10 with a threshold
        // of 100 and 130 points, the rank becomes 9 and fame becomes 0. Rank 1 never moves
        // further.
        if (Rank > 1 && DataHandler.FamePoint >= FamePointsForEachRank[10 - Rank])
        {
            Rank--;
            DataHandler.FamePoint = 0;

            if (QuestsController.SpecialQuestIndex == 15 && QuestsController.HasSpecialQuest)
            {
                QuestsController.Add_SpecialQuest();
            }
        }
    }

    public void SetRankingImage()
    {
        // Rank 1 uses sprite 0 and rank 10 uses sprite 9, so both arrays need ten sprites.
        RankingStatueImage.sprite = RankingStatueSprites[Rank - 1];
        RankingImageInPopup.sprite = RankingSpritesInPopup[Rank - 1];
    }

    /// <summary>
    /// Sends fame points and rank as strings only when online and logged in; a failed request is
    /// only logged.
    /// </summary>
    public void SetUserData()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            var request = new UpdateUserDataRequest
            {
                Data = new Dictionary<string, string>()
                {
                    { "FamePoint", DataHandler.FamePoint.ToString()  },
                    { "Rank", Rank.ToString()  },
                }
            };
            PlayFabClientAPI.UpdateUserData(
                request,
                result => {
                    Debug.Log("Successfully updated user data");
                },
                error => {
                    Debug.Log("Got error setting user data Ancestor to Arthur");
                    Debug.Log(error.ErrorDetails);
                }
            );
        }
    }

    public void GetCurrentTime()
    {
        // Only a successful reply hides Loading. When offline or on an error it stays visible, and
        // CheckReset stays false.
        CheckReset = false;
        Loading.SetActive(true);
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            GetTimeRequest request = new GetTimeRequest();
            PlayFabClientAPI.GetTime(request, (result) =>
            {
                // Baseline for Update's countdown, taken from DataHandler's clock when the reply
                // arrives.
                EnterTimeLocal = DataHandler.TimeFromServer;
                if (PlayerPrefs.HasKey("RankingResetTime"))
                {
                    DateTime date2 = DataAccessManager.Deserialize<DateTime>("RankingResetTime");
                    // Negative once the stored reset has passed. TimeSpan parts share the sign of
                    // the whole value, so any negative part means the reset has passed.
                    TimeSpan difference = date2.Subtract(result.Time);

                    if (RecievedLastReward)
                    {
                        if (difference.Seconds < 0 || difference.Minutes < 0 || difference.Hours < 0 || difference.Days < 0)
                        {
                            // Cleared before paying, so the GetCurrentTime call made inside
                            // EndOfMonthGetReward cannot pay the same reset twice.
                            RecievedLastReward = false;
                            ShopDeactivationController.Instance.StartRankingPackOpenning();
                            EndOfMonthGetReward(Rewards);
                        }
                    }
                }

                // The next reset is midnight at the start of the coming Saturday of the server
                // date. From Wednesday (3) the offset is (6 - 3 + 7) % 7 = 3 days. On a Saturday
                // the formula gives 0, so 6 - 6 + 7 = 7 moves the reset a full week ahead.
                DateTime NewResetResult = new DateTime(result.Time.Year, result.Time.Month, result.Time.Day, 0, 0, 0);
                int DayUntillSaturday = ((int)DayOfWeek.Saturday - (int)NewResetResult.DayOfWeek + 7) % 7;
                if (DayUntillSaturday == 0)
                {
                    DayUntillSaturday = (int)DayOfWeek.Saturday - (int)NewResetResult.DayOfWeek + 7;
                }
                NewResetResult = NewResetResult.AddDays(DayUntillSaturday);

                // For example, at Wednesday 15:00 this is 2 days 9 hours 0 minutes.
                TimeSpan result2 = NewResetResult.Subtract(result.Time);
                RemainingTimeFromServer = result2;
                DayTextCounter.text = result2.Days.ToString();
                HourTextCounter.text = result2.Hours.ToString();
                MinuteTextCounter.text = result2.Minutes.ToString();
                Loading.SetActive(false);
                CheckReset = true;
                // Saved after any payout, so the next check compares against the new reset time.
                DataAccessManager.Serialize("RankingResetTime", NewResetResult);

            }, (error) =>
            {
            });
        }
    }

    public void GetFamePointFromServer()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            // Keys set to null requests every stored key for this PlayFab ID.
            var request = new GetUserDataRequest()
            {
                PlayFabId = PlayerPrefs.GetString("PlayFabID"),
                Keys = null
            };
            PlayFabClientAPI.GetUserData(request,
                result => {
                    Debug.Log("Got user data:");
                    if (result.Data == null || result.Data.Count == 0)
                    {
                        Debug.Log("No user data available");
                    }
                    else
                    {
                        foreach (var item in result.Data)
                        {
                            Debug.Log("    " + item.Key + " == " + item.Value.Value);
                            if (item.Key == "FamePoint")
                            {
                                // int.Parse throws on a value that is not an integer. Only
                                // FamePoint is applied, and the rank is not read back.
                                DataHandler.FamePoint = int.Parse(item.Value.Value);
                            }
                        }
                    }
                },
                error => {
                    Debug.Log("Got error retrieving user data:");
                    Debug.Log(error.ErrorMessage);
                }
            );
        }
    }
    
    /// <summary>
    /// Hides both slots, then fills them in table order with the rewards unlocked at the current
    /// rank. The Rank setter calls this, so the preview follows every rank change.
    /// </summary>
    public void SetRewardsUI()
    {
        RewardsGameObject[0].SetActive(false);
        RewardsGameObject[1].SetActive(false);

        int CurrentLoopCounter = 0;
        for (int i = 0; i < Rewards.Length; i++)
        {
            if (Rank == Rewards[i].UnlockRank)
            {
                switch (Rewards[i].RewardType)
                {
                    case RankingRewardsType.WoodenPack:
                        RewardsImage[CurrentLoopCounter].sprite = WoodenPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.MagicPack:
                        RewardsImage[CurrentLoopCounter].sprite = MagicPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.RoyalPack:
                        RewardsImage[CurrentLoopCounter].sprite = RoyalPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                    case RankingRewardsType.SuperSteamPack:
                        RewardsImage[CurrentLoopCounter].sprite = SuperSteamPackSprite;
                        RewardsText[CurrentLoopCounter].text = Rewards[i].RewardAmount.ToString();
                        break;
                }
                RewardsGameObject[CurrentLoopCounter].SetActive(true);
                CurrentLoopCounter++;
            }
        }
    }
}
