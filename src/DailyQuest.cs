/*
 * Runs a set of four daily quests held in static lists, so the data outlives any one instance.
 * Awake fills them through QuestInitial, which reads saved PlayerPrefs entries or builds fresh
 * quests from rows of DailyQuestsExcel via GiveRandomQuest. Start and OnEnable then push progress
 * and claim state into the parallel UI arrays, one entry per quest slot. Update compares server
 * time with ResetTime each frame and, once it is reached, drops the saved quests and deadline and
 * runs QuestInitial again. CheckIfQuestIsDone flags a quest once its count reaches the target, and
 * ClaimTheReward pays it out a single time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyQuest: MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static DailyQuest DailyQuestScript;

    public DailyQuests DailyQuestsExcel;

    /// <summary>
    /// Static initializer: midnight at the start of the day after the server time read when the
    /// class is first used; QuestInitial overwrites it.
    /// </summary>
    public static System.DateTime ResetTime = new DateTime(DataHandler.TimeFromServer.Year,DataHandler.TimeFromServer.Month,DataHandler.TimeFromServer.Day).AddDays(1);

    /// <summary>
    /// UsedQuests and UnusedQuests hold row indices into DailyQuestsExcel.dataArray;
    /// GiveRandomQuest moves an index from the unused list to the used one and refills the unused
    /// list from the used one when it runs dry.
    /// </summary>
    public static System.Collections.Generic.List<int> UsedQuests = new System.Collections.Generic.List<int>();
    public static System.Collections.Generic.List<int> UnusedQuests = new System.Collections.Generic.List<int>();
    /// <summary>
    /// The current quests, one per slot; QuestInitial appends to it, so it must be empty before a
    /// fresh set is built.
    /// </summary>
    public static System.Collections.Generic.List<Quest> MyQuests = new System.Collections.Generic.List<Quest>();

    #region
    [Header("UIElements")]
    public GameObject NewQuestDoneIcon;
    /// <summary>
    /// These arrays are parallel and indexed by quest slot, like the ones below; each needs at
    /// least as many entries as MyQuests.
    /// </summary>
    public Text[] TotalToProduceText;
    public Text[] TotalProducedText;
    public Text[] SlashText;
    public PersianText[] Description;
    public Text[] Reward;
    public Image[] CompletionImage;
    public Image[] RewardIcon;
    public GameObject[] DoneQuest;
    public GameObject[] ClaimTexts;
    public Sprite CoinSprite;
    public Sprite GemSprite;

    /// <summary>
    /// One quest's state. IsActive stays true until the reward is claimed, and IsDone turns true
    /// when the produced count equals the target.
    /// </summary>
    public class Quest {
        public bool IsActive;
        public bool IsDone;
        public Category.CategoryName CategoryToProduce;
        public int AmountOfTelecastsToProduce;
        public int AmountOfTelecastsProduced;
        /// <summary>
        /// Matched as "c" for coins and "g" for gems; any other value gets no icon and no payout.
        /// </summary>
        public string TypeOfReward;//coin,gem
        public int AmountOfReward;
        /// <summary>
        /// Row index into DailyQuestsExcel.dataArray that the quest was built from.
        /// </summary>
        public int QuestType;
    }

    /// <summary>
    /// Largest coin and gem reward among the quests scanned in Start, passed to the reward
    /// animation calls.
    /// </summary>
    private int MaxCoin;
    private int MaxGem;
    #endregion

    void Awake() {
        DailyQuestScript = this;
        // The day's quests: the saved ones, or four new ones at the first start.
        QuestInitial();
    }

    void Start() {
        // Scans the quests once: tracks the largest coin and gem reward, and shows the done marker
        // for quests already claimed (IsActive false). With rewards 50c, 120c and 5g, MaxCoin ends
        // at 120 and MaxGem at 5.
        for (int i = 0; i < MyQuests.Count; i++)
        {
            if (MyQuests[i].TypeOfReward == "c" && MaxCoin < MyQuests[i].AmountOfReward) {
                MaxCoin = MyQuests[i].AmountOfReward;
            }
            else if (MyQuests[i].TypeOfReward == "g" && MaxGem < MyQuests[i].AmountOfReward)
            {
                MaxGem = MyQuests[i].AmountOfReward;
            }
            if (!MyQuests[i].IsActive)
            {
                DoneQuest[i].SetActive(true);
                ClaimTexts[i].SetActive(false);
            }
        }
    }

    public void QuestInitial()
    {
        //Checking if there is a time of saved , and setting ResetTime to this time
        if (PlayerPrefs.HasKey("ResetTime")) {
            // A saved deadline takes priority over the freshly computed next midnight.
            ResetTime = DataAccessManager.Deserialize<System.DateTime>("ResetTime");
        } else {
            ResetTime = new System.DateTime(DataHandler.TimeFromServer.Year, DataHandler.TimeFromServer.Month, DataHandler.TimeFromServer.Day).AddDays(1);
        }
        //checking if the time of ResetTime that saved by mistake value
        if ((ResetTime - DataHandler.TimeFromServer).Days > 1)
        {
            // Pulls a deadline that lies more than one whole day ahead back to the next midnight.
            // Example: server time day 10 at 15:00 and saved deadline day 14 at 00:00 differ by 3
            // days 9 hours; Days is 3, so the deadline becomes day 11 at 00:00. A gap of 1 day 9
            // hours has Days 1 and is kept.
            ResetTime = ResetTime.Date.AddDays(-(ResetTime - DataHandler.TimeFromServer).Days);
        }
        
        //setting UsedQuests if there is a saved data for it
        if (PlayerPrefs.HasKey("UsedQuests")) {
            UsedQuests = DataAccessManager.Deserialize<System.Collections.Generic.List<int>>("UsedQuests");
        }

        //setting UnusedQuests
        if (PlayerPrefs.HasKey("UnusedQuests")) {
            UnusedQuests = DataAccessManager.Deserialize<System.Collections.Generic.List<int>>("UnusedQuests");
        } else {
            // With no saved pool, every row is available; NO is shifted down by one, so the row
            // with NO 1 becomes index 0.
            for (int i = 0; i < DailyQuestsExcel.dataArray.Length; i++) {
                UnusedQuests.Add(DailyQuestsExcel.dataArray[i].NO - 1);
            }
        }

        //setting MyQuests
        if (PlayerPrefs.HasKey("MyQuests")) {
            MyQuests = DataAccessManager.Deserialize<System.Collections.Generic.List<Quest>>("MyQuests");
        } else {
            // Each slot is appended before GiveRandomQuest runs, because that method writes
            // through MyQuests[i] and would index past the end otherwise.
            for (int i = 0; i < 4; i++) {
                Quest temp = new Quest();
                
                
                MyQuests.Add(temp);
                
                GiveRandomQuest(i);
            }
        }

        // Applies the localized description by slot number (key DailyQuest_Quest_1 for slot 0),
        // replacing the text GiveRandomQuest set from the row, plus the reward amount and icon.
        for (int i = 0; i < MyQuests.Count; i++) {
            LocalizationManager.Instance.SetManualText(Description[i], LocalizationManager.Instance.GetExcelText("DailyQuest_Quest_" + (i+1)));
            Reward[i].text = MyQuests[i].AmountOfReward.ToString();
            switch (MyQuests[i].TypeOfReward)
            {
                case "c": RewardIcon[i].sprite = CoinSprite; break;
                case "g": RewardIcon[i].sprite = GemSprite; break;
                default: break;
            }
        }
    }

    void OnEnable() {
        // Refreshes progress each time the panel is enabled. The fill is produced over target,
        // e.g. 3 of 7 gives about 0.43; a target of 0 gives NaN or infinity from float division
        // instead of throwing. Done quests swap the counters for the claim text.
        for (int i = 0; i < MyQuests.Count; i++)
        {
            TotalToProduceText[i].text = MyQuests[i].AmountOfTelecastsToProduce.ToString();
            TotalProducedText[i].text = MyQuests[i].AmountOfTelecastsProduced.ToString();
            CompletionImage[i].fillAmount = (float)MyQuests[i].AmountOfTelecastsProduced / (float)MyQuests[i].AmountOfTelecastsToProduce;
            if (MyQuests[i].IsDone)
            {
                ClaimTexts[i].SetActive(true);
                TotalToProduceText[i].gameObject.SetActive(false);
                TotalProducedText[i].gameObject.SetActive(false);
                SlashText[i].gameObject.SetActive(false);
            }
        }
    }

    void Update() {
        // MyQuests is cleared and its saved key and the deadline key are deleted first, so
        // QuestInitial takes its no-saved-data branches: four new quests and a deadline at the
        // next midnight. The used and unused pools keep their saved keys and carry over.
        if (DataHandler.TimeFromServer >= ResetTime) {
            MyQuests.Clear();
            PlayerPrefs.DeleteKey("MyQuests");
            PlayerPrefs.DeleteKey("ResetTime");
            QuestInitial();
        }
    }

    /// <summary>
    /// Maps a category name to the enum with exact case ("Gameshow" gives GameShow); any other
    /// string gives nothing.
    /// </summary>
    public Category.CategoryName SetCategory(string ChosenQuest) {
        switch (ChosenQuest)
        {
            case "NEWS": return Category.CategoryName.NEWS;
            case "Sport":return Category.CategoryName.Sport;
            case "Cooking": return Category.CategoryName.Cooking;
            case "Cartoon": return Category.CategoryName.Cartoon;
            case "Music": return Category.CategoryName.Music;
            case "Gameshow": return Category.CategoryName.GameShow;
            default:return Category.CategoryName.nothing;
        }

    }

    /// <summary>
    /// Gives the reward of a done quest
    /// </summary>
    public void ClaimTheReward(int QuestNumber) {
        // Pays only when the quest is done and not yet claimed; setting IsActive false afterwards
        // makes later calls for the same slot do nothing. A reward type other than "c" or "g" pays
        // nothing and leaves the quest active.
        if (MyQuests[QuestNumber].IsDone && MyQuests[QuestNumber].IsActive) {
            // The analytics event is chosen by slot number alone.
            switch (QuestNumber) {
                case 0: SendAnalytics.Instance.ClaimedRewardMakingOneVideoInDailyReward();
                    break;
                case 1: SendAnalytics.Instance.ClaimedRewardMakingThreeVideoInDailyReward();
                    break;
                case 2: SendAnalytics.Instance.ClaimedRewardMakingSevenVideoInDailyReward();
                    break;
                case 3: SendAnalytics.Instance.ClaimedRewardMakingFifteenVideoInDailyReward();
                    break;
                default: break;
            }
            switch (MyQuests[QuestNumber].TypeOfReward)
            {
                case "c":
                    DataHandler.AddCoins(MyQuests[QuestNumber].AmountOfReward, true);
                    // The reward animation starts from the slot's done marker position, and
                    // MaxCoin is handed over with the amount.
                    CoinsParentBehaviour.CoinsAndFansParent.transform.position = DoneQuest[QuestNumber].transform.position;
                    CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true,0, MyQuests[QuestNumber].AmountOfReward,0,MaxCoin);
                    DoneQuest[QuestNumber].SetActive(true);
                    ClaimTexts[QuestNumber].SetActive(false);
                    MyQuests[QuestNumber].IsActive = false;
                    break;
                case "g":
                    DataHandler.AddGems(MyQuests[QuestNumber].AmountOfReward);
                    CoinsParentBehaviour.CoinsAndFansParent.transform.position = DoneQuest[QuestNumber].transform.position;
                    CoinsParentBehaviour.CoinsParentBehaviourScript.StartGemBehavior(MyQuests[QuestNumber].AmountOfReward,MaxGem);
                    DoneQuest[QuestNumber].SetActive(true);
                    ClaimTexts[QuestNumber].SetActive(false);
                    MyQuests[QuestNumber].IsActive = false;
                    break;
                default: break;
            }
        }
        // Runs whether or not a reward was paid.
        QuestsController.Instance.CheckForNewIcons();
    }

    /// <summary>
    /// Giveing randomly quest to the spiceific place in the MyQuests
    /// </summary>
    /// <param name="QuestNumber">QuestNumber from 0 - 3 , witch quest it would be</param>
    public void GiveRandomQuest(int QuestNumber) {
        // When every row has been used, the used rows become the pool again and the used list
        // starts over.
        if (UnusedQuests.Count == 0)
        {
            UnusedQuests.Clear();
            for (int i = 0; i < UsedQuests.Count; i++) {
                UnusedQuests.Add(UsedQuests[i]);
            }
            UsedQuests.Clear();
        }

        // The row taken is the slot number itself: slot 2 uses dataArray[2]. Remove drops the
        // first copy of that index from the pool and does nothing if it is absent; the index is
        // then recorded as used.
        int RandomNumber = QuestNumber;
        UnusedQuests.Remove(RandomNumber);
        UsedQuests.Add(RandomNumber);

        MyQuests[QuestNumber].IsActive = true;
        MyQuests[QuestNumber].IsDone = false;
        // "Nothig" matches no case in SetCategory, so the category is nothing.
        MyQuests[QuestNumber].CategoryToProduce = SetCategory("Nothig");
        MyQuests[QuestNumber].AmountOfTelecastsToProduce = DailyQuestsExcel.dataArray[RandomNumber].Telesamount;
        MyQuests[QuestNumber].AmountOfTelecastsProduced = 0;
        MyQuests[QuestNumber].TypeOfReward = DailyQuestsExcel.dataArray[RandomNumber].Rewardtype;
        MyQuests[QuestNumber].AmountOfReward = DailyQuestsExcel.dataArray[RandomNumber].Reward;
        MyQuests[QuestNumber].QuestType = RandomNumber;

        TotalToProduceText[QuestNumber].gameObject.SetActive(true);
        TotalProducedText[QuestNumber].gameObject.SetActive(true);
        SlashText[QuestNumber].gameObject.SetActive(true);
        ClaimTexts[QuestNumber].SetActive(false);
        DoneQuest[QuestNumber].SetActive(false);
        
        //Setting Visuals
        Description[QuestNumber].text = DailyQuestsExcel.dataArray[MyQuests[QuestNumber].QuestType].Description;

        Reward[QuestNumber].text = MyQuests[QuestNumber].AmountOfReward.ToString();

        TotalToProduceText[QuestNumber].text = MyQuests[QuestNumber].AmountOfTelecastsToProduce.ToString();
        TotalProducedText[QuestNumber].text = MyQuests[QuestNumber].AmountOfTelecastsProduced.ToString();
        // Progress starts at 0, so the fill is 0 for any positive target.
        CompletionImage[QuestNumber].fillAmount = (float)MyQuests[QuestNumber].AmountOfTelecastsProduced / (float)MyQuests[QuestNumber].AmountOfTelecastsToProduce;
        switch (MyQuests[QuestNumber].TypeOfReward) {
            case "c": RewardIcon[QuestNumber].sprite = CoinSprite; break;
            case "g": RewardIcon[QuestNumber].sprite = GemSprite; break;
            default: break;
        }
    }

    public void CheckIfQuestIsDone(int QuestNumber)
    {
        // Compared with ==, so a count that steps over the target without equaling it leaves
        // IsDone false. On a match, the new-content icons for the quests and live pages are
        // switched on.
        if (MyQuests[QuestNumber].AmountOfTelecastsProduced == MyQuests[QuestNumber].AmountOfTelecastsToProduce)
        {
            MyQuests[QuestNumber].IsDone = true;
            DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
            DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
        }
    }
}
