/*
 * Runs a daily reward popup that unlocks one reward slot for each 24 hours of server time and lets
 * the player claim it. Start rebuilds the slots from saved PlayerPrefs and unlocks a slot if a day
 * has passed. While the popup is active, Update keeps polling the elapsed time. CheckReward moves
 * the schedule (forward one day, or to now after 48 hours or more, which restarts the streak);
 * GetRewardReady then opens slot BonusCounter and increments it, and ClaimDailyReward pays slot
 * BonusCounter - 1. The static BonusCounter, LastRewardTime and ClaimedLastDailyReward carry this
 * state between the steps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    [FMODUnity.EventRef]
    public string DailyRewardClaiming;
    [Header("UI Elements")]
    public Animator DailyRewardPopupAnimator;
    public RectTransform PencilRectTransform;
    public GameObject Pencil;
    public GameObject Flower;

    /// <summary>
    /// These arrays are indexed in step with Rewards, so each needs at least Rewards.Length
    /// entries: Start writes DailyRewardsText[i] for every reward, and GetRewardReady indexes by
    /// BonusCounter.
    /// </summary>
    public GameObject[] DailyRewardsLeafGameobject;
    public Image[] DailyRewardsLeafImage;
    public Button[] DailyRewardsButton;
    public Text[] DailyRewardsText;
    public Button ClaimDailyRewardButton;

    [Header("Design Parameters")]
    public RewardsAndTypes[] Rewards;
    /// <summary>
    /// Count of slots unlocked in the current streak; it is also the index of the next slot to
    /// open, and BonusCounter - 1 is the slot to claim.
    /// </summary>
    public static int BonusCounter;
    /// <summary>
    /// Anchor of the latest unlock, not of the claim; the next unlock is due 24 hours after it.
    /// </summary>
    public static DateTime LastRewardTime;
    /// <summary>
    /// Decides whether the popup may close, and whether CheckReward keeps the streak or clears it.
    /// </summary>
    public static bool ClaimedLastDailyReward;
    /// <summary>
    /// Set only on first launch or by CheckReward; it decides whether the popup stays active once
    /// Start ends.
    /// </summary>
    bool DailyRewardIsReady;

    TimeSpan TraveldTime;

    /// <summary>
    /// Largest coin and gem amounts in Rewards, passed to the reward animation as its upper bound.
    /// </summary>
    int MaxCoin;
    int MaxGem;

    /// <summary>
    /// The pencil's top offset as laid out; it is the base that every growth step is measured from.
    /// </summary>
    float PencilFirstHeight;

    void Start()
    {
        ClaimDailyRewardButton.interactable = false;
        for (int i = 0; i < Rewards.Length; i++)
        {
            // Types are matched as the exact strings "coin" and "gem". Any other type still gets
            // its amount shown but counts toward neither maximum.
            if (Rewards[i].RewardType == "coin" && MaxCoin < Rewards[i].RewardAmount)
            {
                MaxCoin = Rewards[i].RewardAmount;
            }
            else if (Rewards[i].RewardType == "gem" && MaxGem < Rewards[i].RewardAmount)
            {
                MaxGem = Rewards[i].RewardAmount;
            }

            DailyRewardsText[i].text = Rewards[i].RewardAmount.ToString();
        }

        if (PlayerPrefs.HasKey("DailyRewardClaimedLastDailyReward"))
        {
            ClaimedLastDailyReward = DataAccessManager.Deserialize<bool>("DailyRewardClaimedLastDailyReward");
        }
        else
        {
            ClaimedLastDailyReward = false;
        }

        if (PlayerPrefs.HasKey("DailyRewardLastRewardTime"))
        {
            LastRewardTime = DataAccessManager.Deserialize<DateTime>("DailyRewardLastRewardTime");
            // A saved time later than server time is pulled back to it, so the elapsed time never
            // starts negative and the wait is at most 24 hours from now.
            if (LastRewardTime > DataHandler.TimeFromServer)
            {
                LastRewardTime = DataHandler.TimeFromServer;
            }
        }
        else
        {
            // First launch: the popup is shown right away, and the first unlock below moves the
            // clock forward one day, to now.
            LastRewardTime = DataHandler.TimeFromServer.AddDays(-1);
            DailyRewardIsReady = true;
        }

        if (PlayerPrefs.HasKey("DailyRewardBonusCounter"))
        {
            // If the key is absent, the static keeps its current value, which is 0 in a fresh
            // process.
            BonusCounter = PlayerPrefs.GetInt("DailyRewardBonusCounter");
        }

        // The flower shows only when the count is exactly 9.
        if (BonusCounter == 9)
        {
            Flower.SetActive(true);
        }

        // Slots already unlocked are drawn as collected: visible, at half alpha and not clickable.
        for (int i = 0; i < BonusCounter; i++)
        {
            if (i < BonusCounter)
            {
                DailyRewardsButton[i].gameObject.SetActive(true);
                DailyRewardsLeafGameobject[i].SetActive(true);
                DailyRewardsLeafImage[i].color = new Color(DailyRewardsLeafImage[i].color.r, DailyRewardsLeafImage[i].color.g, DailyRewardsLeafImage[i].color.b, .5f);
                DailyRewardsButton[i].interactable = false;
            }
        }

        PencilFirstHeight = PencilRectTransform.offsetMax.y;
        // Example: with a base of 100 and BonusCounter 3, the top becomes 100 + 100 × 3 × 0.35 =
        // 205. This matches the formula in GetRewardReady.
        PencilRectTransform.offsetMax = new Vector2(PencilRectTransform.offsetMax.x, PencilRectTransform.offsetMax.y + (PencilFirstHeight * BonusCounter * 0.35f));

        // On a first run TraveldTime is still zero here, so CheckReward takes its one-day branch.
        // That moves LastRewardTime from yesterday to now, and GetRewardReady opens slot 0. The
        // elapsed check below then sees about zero hours and unlocks nothing more.
        if (!PlayerPrefs.HasKey("DailyRewardBonusCounter"))
        {
            CheckReward();
            GetRewardReady();
        }

        TraveldTimeCalculator();

        if (TraveldTime.TotalHours >= 24)
        {
            CheckReward();
            GetRewardReady();
        }
        // Without an unlock during this run, the popup is hidden at once.
        gameObject.SetActive(DailyRewardIsReady);

    }

    /// <summary>
    /// Each time the popup closes, this may queue the rate-us dialogue, at most once per calendar
    /// day.
    /// </summary>
    private void OnDisable()
    {
        if (PlayerPrefs.HasKey("RateLater"))
        {
            // Only the day-of-month numbers are compared. A stored 5 against a current 6 shows the
            // dialogue; a stored 31 against a current 1 does not.
            if (DataAccessManager.Deserialize<DateTime>("RateLater").Day < DataHandler.TimeFromServer.Day)
            {
                DataAccessManager.Serialize("RateLater", DataHandler.TimeFromServer);
                DialoguePopup.action = DialoguePopup.Actions.RateUs;
                NewDragAndDrop.NewDragAndDropScript.Popup.SetActive(true);
            }
        }
    }

    /// <summary>
    /// This runs only while the popup is active. Each unlock moves LastRewardTime forward, so the
    /// elapsed time drops below 24 hours and the unlock fires once.
    /// </summary>
    private void Update()
    {
        TraveldTimeCalculator();

        if (TraveldTime.TotalHours >= 24)
        {
            CheckReward();
            GetRewardReady();
        }

    }

    public void CloseDailyRewardPopup()
    {
        // The popup can't be dismissed until the open slot has been claimed.
        if (ClaimedLastDailyReward)
        {
            DailyRewardPopupAnimator.Play(0);
            gameObject.SetActive(false);
        }
    }

    public void TraveldTimeCalculator()
    {
        TraveldTime = DataHandler.TimeFromServer - LastRewardTime;
    }

    /// <summary>
    /// Example: if the last unlock was at 08:00 and the time is now 20:30, the next unlock is 08:00
    /// tomorrow and this prints "11 : 30 : 0" to the console.
    /// </summary>
    public void SetTimerText()
    {
        DateTime RewardedTime = LastRewardTime.AddDays(1);
        TimeSpan Timetext = RewardedTime - DataHandler.TimeFromServer;

        print(Timetext.Hours.ToString() + " : " + Timetext.Minutes.ToString() + " : " + Timetext.Seconds.ToString());
    }

    public void CheckReward()
    {
        // A gap of 48 hours or more means a whole day went by without an unlock. Every slot is
        // hidden and restored to full alpha, the schedule restarts from now and the counter
        // returns to 0.
        if (TraveldTime.TotalHours >= 48)
        {
            LastRewardTime = DataHandler.TimeFromServer;
            ClaimedLastDailyReward = false;
            DailyRewardIsReady = true;
            for (int i = 0; i < BonusCounter; i++)
            {
                DailyRewardsButton[i].interactable = true;
                DailyRewardsButton[i].gameObject.SetActive(false);
                DailyRewardsLeafGameobject[i].SetActive(false);
                DailyRewardsLeafImage[i].color = new Color(DailyRewardsLeafImage[i].color.r, DailyRewardsLeafImage[i].color.g, DailyRewardsLeafImage[i].color.b, 1);
            }
            ClaimDailyRewardButton.interactable = true;
            DailyRewardsButton[0].interactable = true;
            DailyRewardsButton[0].gameObject.SetActive(true);
            BonusCounter = 0;
        }
        else
        {
            // An unclaimed slot breaks the streak: slots 1 and up are cleared and the counter
            // returns to 0, so GetRewardReady reopens slot 0.
            if (!ClaimedLastDailyReward)
            {
                for (int i = 1; i < BonusCounter; i++)
                {
                    DailyRewardsButton[i].interactable = true;
                    DailyRewardsButton[i].gameObject.SetActive(false);
                    DailyRewardsLeafGameobject[i].SetActive(false);
                    DailyRewardsLeafImage[i].color = new Color(DailyRewardsLeafImage[i].color.r, DailyRewardsLeafImage[i].color.g, DailyRewardsLeafImage[i].color.b, 1);
                }
                BonusCounter = 0;
            }
            // Adding one day, rather than setting now, keeps the schedule on the original hour.
            // Example: last unlock Monday 08:00, checked Tuesday 10:00; this gives Tuesday 08:00,
            // so the next unlock is Wednesday 08:00.
            LastRewardTime = LastRewardTime.AddDays(1);
            ClaimedLastDailyReward = false;
            DailyRewardIsReady = true;
        }
    }

    /// <summary>
    /// BonusCounter must be below the slot array lengths on entry. Example: with base height 100,
    /// the counter going from 1 to 2 sets the pencil top to 100 + 100 × 2 × 0.35 = 170.
    /// </summary>
    public void GetRewardReady()
    {
        DailyRewardsButton[BonusCounter].gameObject.SetActive(true);
        DailyRewardsLeafGameobject[BonusCounter].SetActive(true);
        DailyRewardsButton[BonusCounter].interactable = true;
        ClaimDailyRewardButton.interactable = true;

        BonusCounter++;
        PencilRectTransform.offsetMax = new Vector2(PencilRectTransform.offsetMax.x, PencilFirstHeight + (PencilFirstHeight * BonusCounter * 0.35f));
    }

    public void ClaimDailyReward()
    {
        FMODUnity.RuntimeManager.PlayOneShot(DailyRewardClaiming);
        // This needs BonusCounter of at least 1, because it pays the slot GetRewardReady just
        // opened.
        switch (Rewards[BonusCounter - 1].RewardType)
        {
            case ("gem"):
                DataHandler.AddGems(Rewards[BonusCounter - 1].RewardAmount);
                DataHandler.PlayGemGainingSFX();
                CoinsParentBehaviour.CoinsAndFansParent.transform.position = DailyRewardsButton[BonusCounter - 1].transform.position;
                CoinsParentBehaviour.CoinsParentBehaviourScript.StartGemBehavior(Rewards[BonusCounter - 1].RewardAmount, MaxGem);
                break;

            case ("coin"):
                DataHandler.AddCoins(Rewards[BonusCounter - 1].RewardAmount, true);
                DataHandler.PlayCoinGainingSFX();
                CoinsParentBehaviour.CoinsAndFansParent.transform.position = DailyRewardsButton[BonusCounter - 1].transform.position;
                CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, Rewards[BonusCounter - 1].RewardAmount, 0, MaxCoin);
                break;

            // A reward of any other type pays nothing, yet the slot is still marked as claimed
            // below.
            default:
                break;
        }
        DailyRewardsButton[BonusCounter - 1].interactable = false;
        DailyRewardsLeafImage[BonusCounter - 1].color = new Color(DailyRewardsLeafImage[BonusCounter - 1].color.r, DailyRewardsLeafImage[BonusCounter - 1].color.g, DailyRewardsLeafImage[BonusCounter - 1].color.b, .5f);
        ClaimedLastDailyReward = true;
        ClaimDailyRewardButton.interactable = false;
        // Deactivating the object triggers OnDisable and its rate-us check.
        gameObject.SetActive(false);

        // After the last slot (for example the 10th of 10), the counter wraps to 0, so the next
        // unlock opens slot 0.
        if (BonusCounter >= Rewards.Length)
        {
            BonusCounter = 0;
        }
    }


    [System.Serializable]
    public struct RewardsAndTypes
    {
        public string RewardType;
        public int RewardAmount;
    }

}
