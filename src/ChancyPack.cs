/*
 * Runs the opening of reward chests. GivePack picks the chest to show, rolls how many rewards it
 * holds and draws weighted possible rewards without repeats. Each later call to
 * GiveRewardsOneByOne reveals one reward through RewardCalculator: it unlocks a new action,
 * background, prop, character or logo, turns an already owned one into coins, or grants a coin or
 * gem amount. Start first sorts every DataHandler element into locked and unlocked lists by kind
 * and rarity, and RewardCalculator moves elements between them as they unlock. Two countdown
 * fields set by GivePack fix the reveal order: certain rewards, then drawn ones, then a summary,
 * then a finishing call that sends analytics and resets the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

/// <summary>
/// Holds all state for one opening at a time. GivePack must run before GiveRewardsOneByOne, and the
/// finishing call must run before the next GivePack, because FinalReward, the counters and
/// WhatWasInsideCounter are only reset there.
/// </summary>
public class ChancyPack : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake. If more than one instance exists, the last one to wake is
    /// the one kept here.
    /// </summary>
    public static ChancyPack ChancyPackScript;

    /// <summary>
    /// Selects which chest object and animator GivePack shows, and which analytics calls the
    /// finishing step sends.
    /// </summary>
    public enum PackTypes { Wooden, Magic, Royal, SuperSteam};
    /// <summary>
    /// Currency a pack is priced in. This file stores it with the pack but never reads it.
    /// </summary>
    public enum ValueTypes { Coin, Gem};

    /// <summary>
    /// Inspector-editable description of one pack. GivePack copies the whole struct into
    /// TargetPack, so the reveals work from that copy.
    /// </summary>
    [System.Serializable]
    public struct EachPackInfo
    {
        public string Name;
        public PackTypes PackType;
        public ValueTypes PriceCurrency;
        public int price;
        public bool HasDiscount;
        public float DiscountedPrice;
        /// <summary>
        /// MinNumberOfRewards and MaxNumberOfRewards bound the total number of rewards, certain
        /// ones included. GivePack draws a count in this range with both ends included.
        /// </summary>
        public int MinNumberOfRewards;
        public int MaxNumberOfRewards;
        /// <summary>
        /// Always given. Revealed first, from the last array entry back to the first.
        /// </summary>
        public Reward[] CertainRewards;
        /// <summary>
        /// Candidates for the weighted draw in GivePack. Each index can be drawn at most once per
        /// opening.
        /// </summary>
        public Reward[] PossibleRewards;
    }

    /// <summary>
    /// Coin and Gem grant amounts. Every other type picks an element or a logo, which is either
    /// unlocked or paid out as a duplicate.
    /// </summary>
    public enum RewardsType { Animation, BackGround, Prop, Character, Logo, Coin, Gem};
    public enum RarityTypes { Common, Rare, Legendary}

    /// <summary>
    /// One reward slot of a pack. Rarity decides which element lists are drawn from, which colour
    /// is shown and which click sound plays.
    /// </summary>
    [System.Serializable]
    public struct Reward
    {
        public RewardsType RewardType;
        public RarityTypes Rarity;
        /// <summary>
        /// Weight in GivePack's draw, relative to the sum of Chance over all PossibleRewards of the
        /// same pack.
        /// </summary>
        public int Chance;
        /// <summary>
        /// Percent checked against a roll from 1 to 100. With 30, rolls 1 to 30 pick an already
        /// owned element, so this happens about 30% of the time when both lists have entries. Logo
        /// rewards ignore this field.
        /// </summary>
        public int DuplicateChance;
        /// <summary>
        /// MinAmount and MaxAmount are inclusive bounds for Coin and Gem rewards. RewardCalculator
        /// adds 1 to MaxAmount because the integer Random.Range excludes its upper bound.
        /// </summary>
        public int MinAmount;
        public int MaxAmount;
    }

    /// <summary>
    /// Indexed by rarity in RewardCalculator: 0 for common, 1 for rare, 2 for legendary. Coin and
    /// gem rewards always play index 0, so this array needs at least three entries.
    /// </summary>
    [EventRef]
    public string[] PackEachItemClick;
    /// <summary>
    /// Played once, at the end of GivePack, when the opening page appears.
    /// </summary>
    [EventRef]
    public string PackOpen;
    /// <summary>
    /// These three colours tint RarityColorImage and the summary slots according to the rarity of
    /// the revealed reward.
    /// </summary>
    [Header("Rarity Colors")]
    public Color CommonColor;
    public Color RareColor;
    public Color LegendaryColor;

    /// <summary>
    /// Animator of the chest chosen by GivePack. GiveRewardsOneByOne reads its current state and
    /// triggers clicks on it, so it is null until the first GivePack.
    /// </summary>
    private Animator PackAnimator;

    /// <summary>
    /// At most one of these chests is shown during an opening; GivePack activates the one matching
    /// the pack type and hides the rest.
    /// </summary>
    [Header("Packs GameObject")]
    public GameObject WoodenChestGameObject;
    public GameObject MagicChestGameObject;
    public GameObject RoyalChestGameObject;
    public GameObject SuperSteamChestGameObject;

    [Header("Packs Animator")]
    public Animator WoodenChestAnimator;
    public Animator MagicChestAnimator;
    public Animator RoyalChestAnimator;
    public Animator SuperSteamChestAnimator;

    [Header("Open Pack page UI Elements")]
    public GameObject OpenPackPage;
    /// <summary>
    /// Single-reward view. It is switched off and on again for every reveal, and hidden when the
    /// summary appears.
    /// </summary>
    public GameObject ShowRewardGameObject;
    /// <summary>
    /// Duplicate badge. It is hidden at the start of each RewardCalculator call and shown only when
    /// an owned element or logo is turned into coins.
    /// </summary>
    public GameObject DuplicateRewardGameObject;
    /// <summary>
    /// Shows the coin payout for a duplicate, taken from the matching field under "Value of each
    /// rarity".
    /// </summary>
    public Text DuplicateRewardValueText;
    public Image ShowRewardImage;
    /// <summary>
    /// Label of the single-reward view. Element rewards set it through LocalizationManager; coin
    /// and gem rewards write the amount directly.
    /// </summary>
    public PersianText RewardText;
    public Sprite GemSprite;
    public Sprite CoinSprite;
    public Image RarityColorImage;
    /// <summary>
    /// The WhatWasInside arrays run in parallel, one summary slot per reward, filled in reveal
    /// order. Each needs at least as many entries as the largest reward count of any pack. The
    /// finishing loop also indexes the duplicate and animator arrays by WhatWasInsideItems'
    /// indexes, so those must be at least as long.
    /// </summary>
    [Header("What Was Inside UI Elements")]
    public GameObject WhatWasInside;
    public GameObject[] WhatWasInsideItems;
    public GameObject[] WhatWasInsideDuplicateGameObject;
    public Animator[] WhatWasInsideAnimators;
    public Text[] WhatWasInsideDuplicateText;
    public PersianText[] WhatWasInsideItemsRewardText;
    public Image[] WhatWasInsideImage;
    public Image[] WhatWasInsideItColor;
    /// <summary>
    /// Next free summary slot. Every handled RewardCalculator case fills this slot and then
    /// increments it; the finishing step resets it to 0.
    /// </summary>
    int WhatWasInsideCounter;


    /// <summary>
    /// Coins paid when a revealed element or logo is already owned, one value per reward type and
    /// rarity. For example, an owned rare background adds BackGroundRare coins. The Animation
    /// values apply to Action elements.
    /// </summary>
    [Header("Value of each rarity")]
    public int AnimationCommon;
    public int AnimationRare;
    public int AnimationLegendary;
    public int BackGroundCommon;
    public int BackGroundRare;
    public int BackGroundLegendary;
    public int PropCommon;
    public int PropRare;
    public int PropLegendary;
    public int CharacterCommon;
    public int CharacterRare;
    public int CharacterLegendary;
    public int LogoCommon;
    public int LogoRare;
    public int LogoLegendary;
    /// <summary>
    /// Disabled elsewhere, then re-enabled together by the finishing step of GiveRewardsOneByOne.
    /// </summary>
    [Header("GiveFirstRewardComponentsInPacks")]
    public GiveFirstRewardInChancyPack WoodenGiveFirst;
    public GiveFirstRewardInChancyPack RoyalGiveFirst;
    public GiveFirstRewardInChancyPack MagicGiveFirst;
    public GiveFirstRewardInChancyPack SuperSteamGiveFirst;

    public EachPackInfo[] Packs;
    /// <summary>
    /// Set by GivePack from the pack type. The finishing step switches on it to choose the
    /// analytics calls; it keeps its value after an opening ends.
    /// </summary>
    string PackName;

    /// <summary>
    /// Indexes into TargetPack.PossibleRewards chosen by GivePack, with no repeats. They are
    /// revealed from the end back to the start. GivePack does not clear this list, so only the
    /// finishing step's Clear keeps one opening's picks from being treated as already drawn in the
    /// next.
    /// </summary>
    List<int> FinalReward = new List<int>();

    /// <summary>
    /// Each element kind has six lists: locked and unlocked, for each of three rarities. Start
    /// fills them, and RewardCalculator moves an element from locked to unlocked when it unlocks.
    /// The Props lists hold DataHandler's tool elements.
    /// </summary>
    List<ToolElement> CommonLockProps = new List<ToolElement>();
    List<ToolElement> RareLockProps = new List<ToolElement>();
    List<ToolElement> LegendaryLockProps = new List<ToolElement>();
    List<ToolElement> CommonUnLockProps = new List<ToolElement>();
    List<ToolElement> RareUnLockProps = new List<ToolElement>();
    List<ToolElement> LegendaryUnLockProps = new List<ToolElement>();

    /// <summary>
    /// Action elements back the Animation reward type.
    /// </summary>
    List<ActionElement> CommonLockAction = new List<ActionElement>();
    List<ActionElement> RareLockAction = new List<ActionElement>();
    List<ActionElement> LegendaryLockAction = new List<ActionElement>();
    List<ActionElement> CommonUnLockAction = new List<ActionElement>();
    List<ActionElement> RareUnLockAction = new List<ActionElement>();
    List<ActionElement> LegendaryUnLockAction = new List<ActionElement>();

    /// <summary>
    /// Star elements back the Character reward type.
    /// </summary>
    List<StarElement> CommonLockCharacter = new List<StarElement>();
    List<StarElement> RareLockCharacter = new List<StarElement>();
    List<StarElement> LegendaryLockCharacter = new List<StarElement>();
    List<StarElement> CommonUnLockCharacter = new List<StarElement>();
    List<StarElement> RareUnLockCharacter = new List<StarElement>();
    List<StarElement> LegendaryUnLockCharacter = new List<StarElement>();

    /// <summary>
    /// Background elements back the BackGround reward type.
    /// </summary>
    List<BackGroundElement> CommonLockBackGround = new List<BackGroundElement>();
    List<BackGroundElement> RareLockBackGround = new List<BackGroundElement>();
    List<BackGroundElement> LegendaryLockBackGround = new List<BackGroundElement>();
    List<BackGroundElement> CommonUnLockBackGround = new List<BackGroundElement>();
    List<BackGroundElement> RareUnLockBackGround = new List<BackGroundElement>();
    List<BackGroundElement> LegendaryUnLockBackGround = new List<BackGroundElement>();
    /// <summary>
    /// Starts true. GivePack sets it to false, and the finishing step of GiveRewardsOneByOne sets
    /// it back to true.
    /// </summary>
    public static bool LastPackOpened = true;

    void Awake()
    {
        // Set in Awake so the static handle exists before any Start runs.
        ChancyPackScript = this;
    }

    /// <summary>
    /// Runs once. The lists reflect ownership at that moment, and only RewardCalculator changes
    /// them afterwards. An element bought by other code later stays in a locked list, but
    /// RewardCalculator checks IsBought on the element it draws, so such an element is paid as a
    /// duplicate rather than unlocked twice.
    /// </summary>
    void Start ()
    {
        // Sorts each tool element by rarity, then by IsBought, into the locked or unlocked list.
        // The default branch sends any RarityType value outside the three named ones to the common
        // locked list.
        for (int i = 0; i < DataHandler.AnimationElements_Tool.Length; i++)
        {
            switch (DataHandler.AnimationElements_Tool[i].RarityType)
            {
                case RarityTypes.Common:
                    if (!DataHandler.AnimationElements_Tool[i].IsBought)
                        CommonLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    else
                        CommonUnLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    break;
                case RarityTypes.Rare:
                    if (!DataHandler.AnimationElements_Tool[i].IsBought)
                        RareLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    else
                        RareUnLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    break;
                case RarityTypes.Legendary:
                    if (!DataHandler.AnimationElements_Tool[i].IsBought)
                        LegendaryLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    else
                        LegendaryUnLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    break;
                default:
                    CommonLockProps.Add(DataHandler.AnimationElements_Tool[i]);
                    break;
            }
        }

        // Same sorting for action elements, which feed Animation rewards.
        for (int i = 0; i < DataHandler.AnimationElements_Action.Length; i++)
        {
            switch (DataHandler.AnimationElements_Action[i].RarityType)
            {
                case RarityTypes.Common:
                    if (!DataHandler.AnimationElements_Action[i].IsBought)
                        CommonLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    else
                        CommonUnLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    break;
                case RarityTypes.Rare:
                    if (!DataHandler.AnimationElements_Action[i].IsBought)
                        RareLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    else
                        RareUnLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    break;
                case RarityTypes.Legendary:
                    if (!DataHandler.AnimationElements_Action[i].IsBought)
                        LegendaryLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    else
                        LegendaryUnLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    break;
                default:
                    CommonLockAction.Add(DataHandler.AnimationElements_Action[i]);
                    break;
            }
        }

        // Same sorting for star elements, which feed Character rewards.
        for (int i = 0; i < DataHandler.AnimationElements_Star.Length; i++)
        {
            switch (DataHandler.AnimationElements_Star[i].RarityType)
            {
                case RarityTypes.Common:
                    if (!DataHandler.AnimationElements_Star[i].IsBought)
                        CommonLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    else
                        CommonUnLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    break;
                case RarityTypes.Rare:
                    if (!DataHandler.AnimationElements_Star[i].IsBought)
                        RareLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    else
                        RareUnLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    break;
                case RarityTypes.Legendary:
                    if (!DataHandler.AnimationElements_Star[i].IsBought)
                        LegendaryLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    else
                        LegendaryUnLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    break;
                default:
                    CommonLockCharacter.Add(DataHandler.AnimationElements_Star[i]);
                    break;
            }
        }

        // Same sorting for background elements.
        for (int i = 0; i < DataHandler.AnimationElement_BackG.Length; i++)
        {
            switch (DataHandler.AnimationElement_BackG[i].RarityType)
            {
                case RarityTypes.Common:
                    if (!DataHandler.AnimationElement_BackG[i].IsBought)
                        CommonLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    else
                        CommonUnLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    break;
                case RarityTypes.Rare:
                    if (!DataHandler.AnimationElement_BackG[i].IsBought)
                        RareLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    else
                        RareUnLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    break;
                case RarityTypes.Legendary:
                    if (!DataHandler.AnimationElement_BackG[i].IsBought)
                        LegendaryLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    else
                        LegendaryUnLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    break;
                default:
                    CommonLockBackGround.Add(DataHandler.AnimationElement_BackG[i]);
                    break;
            }
        }
	}

    // the main mechanic of giving a pack to the player
    public void GivePack(EachPackInfo PackInfo)
    {
        // Tells the shop controller an opening has started. EndPackOpenning in the finishing step
        // of GiveRewardsOneByOne is its counterpart.
        ShopDeactivationController.Instance.StartPackOpenning();
        // Marks an opening as in progress until the finishing step sets this back to true.
        LastPackOpened = false;
        // Activates the wooden chest's parent object. The finishing step deactivates it again.
        WoodenChestGameObject.transform.parent.gameObject.SetActive(true);
        // Shows only the chest matching the pack type, and records its animator and name. A
        // PackType outside the four cases leaves PackAnimator and PackName as they were from an
        // earlier call.
        switch (PackInfo.PackType)
        {
            case PackTypes.Wooden:
                PackName = "Wooden";
                PackAnimator = WoodenChestAnimator;
                WoodenChestGameObject.SetActive(true);
                MagicChestGameObject.SetActive(false);
                RoyalChestGameObject.SetActive(false);
                SuperSteamChestGameObject.SetActive(false);
                break;
            case PackTypes.Magic:
                PackName = "Magic";
                PackAnimator = MagicChestAnimator;
                WoodenChestGameObject.SetActive(false);
                MagicChestGameObject.SetActive(true);
                RoyalChestGameObject.SetActive(false);
                SuperSteamChestGameObject.SetActive(false);
                break;
            case PackTypes.Royal:
                PackName = "Royal";
                PackAnimator = RoyalChestAnimator;
                WoodenChestGameObject.SetActive(false);
                MagicChestGameObject.SetActive(false);
                RoyalChestGameObject.SetActive(true);
                SuperSteamChestGameObject.SetActive(false);
                break;
            case PackTypes.SuperSteam:
                PackName = "SuperSteam";
                PackAnimator = SuperSteamChestAnimator;
                WoodenChestGameObject.SetActive(false);
                MagicChestGameObject.SetActive(false);
                RoyalChestGameObject.SetActive(false);
                SuperSteamChestGameObject.SetActive(true);
                break;
            default:
                break;
        }

        // Sum of all PossibleRewards weights. It is computed once, so it includes entries that get
        // drawn later.
        int ChanceSum = 0;
        // Fires the NewPack trigger only when the chosen chest is active in the hierarchy.
        if(PackAnimator.gameObject.activeInHierarchy)
        PackAnimator.SetTrigger("NewPack");

        // Total number of rewards. The +1 makes MaxNumberOfRewards reachable, since the integer
        // Random.Range excludes its upper bound. For example, Min 3 and Max 5 give 3, 4 or 5.
        int randomValue = Random.Range(PackInfo.MinNumberOfRewards, PackInfo.MaxNumberOfRewards+1);

        // Leaves the number of weighted draws. With a total of 3 to 5 and two certain rewards,
        // this makes 1 to 3 draws. If certain rewards outnumber the total, the value is zero or
        // negative and the draw loop below does not run.
        randomValue -= PackInfo.CertainRewards.Length;
        // Stores a copy of the struct for the reveals. Its reward arrays are still the same array
        // objects as in PackInfo.
        TargetPack = PackInfo;
        

        //find the whole possibility
        for (int i = 0; i < PackInfo.PossibleRewards.Length; i++)
        {
            // With weights 50, 30 and 20, ChanceSum is 100, and every roll below is drawn from 1
            // to 100.
            ChanceSum += PackInfo.PossibleRewards[i].Chance;
        }

        // Running total of weights within one draw. It is reset only when a draw picks something,
        // so a draw that ends without a pick passes its total on to the next draw.
        int ChanceTraveller = 0;
        // One pass per weighted draw. A pass can end without a pick, so FinalReward may end up
        // shorter than randomValue.
        for (int i = 0; i < randomValue; i++)
        {
            for (int j = 0; j < PackInfo.PossibleRewards.Length; j++)
            {
                // Indexes already drawn are skipped, so each possible reward appears at most once.
                // Their weights still count in ChanceSum, so later passes can end without a pick.
                if (FinalReward.Contains(j))
                    continue;

                ChanceTraveller += PackInfo.PossibleRewards[j].Chance;
                // A fresh roll is made at each step. With weights 50, 30, 20 and nothing drawn
                // yet: index 0 makes the total 50, and a roll of 73 fails; index 1 makes the total
                // 80, and a roll of 42 succeeds, so index 1 is drawn. On a pass with no skips, the
                // last step's total equals ChanceSum, so that pass always picks.
                int DiceRoll = Random.Range(1, ChanceSum + 1);
                
                if (DiceRoll <= ChanceTraveller)
                {
                    // Records the drawn index and restarts the running total for the next draw.
                    FinalReward.Add(j);
                    ChanceTraveller = 0;
                    break;
                }
            }
        }
        

        // These countdowns drive GiveRewardsOneByOne. Each reveal decrements one of them; both
        // reaching 0 shows the summary, and both at -1 finishes the opening.
        NumberOfCertainRewards = PackInfo.CertainRewards.Length;
        // Counts the rewards actually drawn, which can be fewer than the draws attempted.
        NumberOfPossibleRewards = FinalReward.Count;
        // Opens the reveal page. From here on, each GiveRewardsOneByOne call advances the opening
        // by one step.
        OpenPackPage.SetActive(true);


        FMODUnity.RuntimeManager.PlayOneShot(PackOpen);
    }


    /// <summary>
    /// Advances the opening by one step per call, using the two countdowns. With two certain
    /// rewards and one drawn reward, five calls reveal CertainRewards[1], then CertainRewards[0],
    /// then PossibleRewards[FinalReward[0]], then show the summary, then finish. Calls made after
    /// the finishing step fall through every branch except the animation check and do nothing.
    /// </summary>
    public void GiveRewardsOneByOne()
    {
        // click on pack button animation
        if(PackAnimator.GetCurrentAnimatorStateInfo(0).IsName("Wooden Box Animation")
            || PackAnimator.GetCurrentAnimatorStateInfo(0).IsName("Magic Box animation")
            || PackAnimator.GetCurrentAnimatorStateInfo(0).IsName("Royal Box Animation")
            || PackAnimator.GetCurrentAnimatorStateInfo(0).IsName("Steam Box Animation"))
        {
            // Ignores calls while any chest-opening state plays on layer 0; no counter changes, so
            // that step stays pending.
            return;
        }

        // show new reward
        ShowRewardGameObject.SetActive(false);
        // Switching the view off and on again makes its disable and enable handling run for every
        // reveal, not just the first.
        ShowRewardGameObject.SetActive(true);

        // shows what was inside pack
        if((NumberOfCertainRewards == 0) && (NumberOfPossibleRewards == 0))
        {
            ShowRewardGameObject.SetActive(false);

            WhatWasInside.SetActive(true);
            // Activates slots 0 to certain count + drawn count - 1, in the same order
            // RewardCalculator filled them through WhatWasInsideCounter.
            for (int i = 0; i < TargetPack.CertainRewards.Length; i++)
            {
                WhatWasInsideItems[i].SetActive(true);
            }

            for (int i = TargetPack.CertainRewards.Length; i < TargetPack.CertainRewards.Length + FinalReward.Count; i++)
            {
                WhatWasInsideItems[i].SetActive(true);
            }
            

            // Both countdowns go to -1, so the next call takes the finishing branch.
            NumberOfCertainRewards--;
            NumberOfPossibleRewards--;
        }
        // finish pack opening prossec
        else if (NumberOfCertainRewards == -1 && NumberOfPossibleRewards == -1)
        {
            // Sends one purchase event with the last drawn coin and gem amounts, plus the rarity
            // counts of this opening, for the chest type GivePack recorded.
            switch (PackName)
            {
                case "Wooden":
                    SendAnalytics.Instance.BoughtAWoodenPack(GainedCoins, GainedGems);
                    SendAnalytics.Instance.OpendWoodenPackAndGotCommon(NumberOfCommonItems);
                    SendAnalytics.Instance.OpendWoodenPackAndGotRare(NumberOfRareItems);
                    SendAnalytics.Instance.OpendWoodenPackAndGotLegendary(NumberOfLegendaryItems);

                    break;
                case "Magic":
                    SendAnalytics.Instance.BoughtAMagicPack(GainedCoins, GainedGems);
                    SendAnalytics.Instance.OpendMagicPackAndGotCommon(NumberOfCommonItems);
                    SendAnalytics.Instance.OpendMagicPackAndGotRare(NumberOfRareItems);
                    SendAnalytics.Instance.OpendMagicPackAndGotLegendary(NumberOfLegendaryItems);

                    break;
                case "Royal":
                    SendAnalytics.Instance.BoughtARoyalPack(GainedCoins, GainedGems);
                    SendAnalytics.Instance.OpendRoyalPackAndGotCommon(NumberOfCommonItems);
                    SendAnalytics.Instance.OpendRoyalPackAndGotRare(NumberOfRareItems);
                    SendAnalytics.Instance.OpendRoyalPackAndGotLegendary(NumberOfLegendaryItems);

                    break;
                case "SuperSteam":
                    SendAnalytics.Instance.BoughtASuperSteamPack(GainedCoins, GainedGems);
                    SendAnalytics.Instance.OpendSuperSteamPackAndGotCommon(NumberOfCommonItems);
                    SendAnalytics.Instance.OpendSuperSteamPackAndGotRare(NumberOfRareItems);
                    SendAnalytics.Instance.OpendSuperSteamPackAndGotLegendary(NumberOfLegendaryItems);

                    break;
                default:
                    break;
            }

            // Puts each still-active chest animator at the start of its opening state before the
            // chests are hidden.
            if(WoodenChestAnimator.gameObject.activeInHierarchy)
            WoodenChestAnimator.Play("Wooden Box Animation", -1, 0);
            if (MagicChestAnimator.gameObject.activeInHierarchy)
                MagicChestAnimator.Play("Magic Box animation", -1, 0);
            if (RoyalChestAnimator.gameObject.activeInHierarchy)
                RoyalChestAnimator.Play("Royal Box Animation", -1, 0);
            if (SuperSteamChestAnimator.gameObject.activeInHierarchy)
                SuperSteamChestAnimator.Play("Steam Box Animation", -1, 0);
            ShowRewardGameObject.SetActive(false);
            WhatWasInside.SetActive(false);
            // Empties the drawn indexes. Without this, the next GivePack would treat them as
            // already drawn and append after them.
            FinalReward.Clear();
            OpenPackPage.SetActive(false);
            // The next opening fills summary slots from the first one again.
            WhatWasInsideCounter = 0;

            WoodenChestGameObject.SetActive(false);
            MagicChestGameObject.SetActive(false);
            RoyalChestGameObject.SetActive(false);
            SuperSteamChestGameObject.SetActive(false);
            WoodenChestGameObject.transform.parent.gameObject.SetActive(false);
            // Hides every summary slot and its duplicate badge and calls Play(0) on its animator.
            // This assumes the three arrays are at least as long as WhatWasInsideItems.
            for (int i = 0; i < WhatWasInsideItems.Length; i++)
            {
                WhatWasInsideItems[i].SetActive(false);
                WhatWasInsideDuplicateGameObject[i].SetActive(false);
                WhatWasInsideAnimators[i].Play(0);
            }
            // Runs after all unlocks of this opening have been applied.
            MakeupRoom.MakeupRoomScript.SetAllElementBtns();


            WoodenGiveFirst.enabled = true;
            RoyalGiveFirst.enabled = true;
            MagicGiveFirst.enabled = true;
            SuperSteamGiveFirst.enabled = true;
            // Rarity counts start again at 0 for the next opening. GainedCoins and GainedGems are
            // not reset here and keep their last values.
            NumberOfCommonItems = 0;
            NumberOfRareItems = 0;
            NumberOfLegendaryItems = 0;

            LastPackOpened = true;
            // The stage-four quest: a box opened once stage four is over.
            if (Tutorial.TutorialState == 5 && !Tutorial.TutorialQuestIsDones[4])
            {
                // Saves the coin and gem balance at the moment the quest completes.
                PlayerPrefs.SetInt("StageFourCoins", DataHandler.Coins);
                PlayerPrefs.SetInt("StageFourGems", DataHandler.Gems);
                Tutorial.TutorialQuestIsDones[4] = true;
                Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
            }
            // Closes the shop state that StartPackOpenning began in GivePack.
            ShopDeactivationController.Instance.EndPackOpenning();
            // If Ranking's last reward is still marked as not received, this also ends the
            // ranking-pack state and marks it received, so it happens once.
            if(!Ranking.RecievedLastReward)
            {
                ShopDeactivationController.Instance.EndRankingPackOpenning();
                Ranking.RecievedLastReward = true;
            }
        }
        // givring normal pack reward
        else if (NumberOfCertainRewards > 0)
        {
            // The certain reward at index NumberOfCertainRewards - 1 is revealed first, so the
            // array is given from last to first.
            PackAnimator.SetTrigger("CickedonPack");
            RewardCalculator(TargetPack.CertainRewards[NumberOfCertainRewards - 1]);
            NumberOfCertainRewards--;
        }
        else if (NumberOfPossibleRewards > 0)
        {
            PackAnimator.SetTrigger("CickedonPack");
            // FinalReward maps the countdown to a PossibleRewards index. Entries are taken from
            // the end of FinalReward back to the start.
            RewardCalculator(TargetPack.PossibleRewards[FinalReward[NumberOfPossibleRewards-1]]);
            NumberOfPossibleRewards--;
        }
    }

    /// <summary>
    /// Amount from the latest Coin reward. It is overwritten by each one and sent with the purchase
    /// analytics at the end.
    /// </summary>
    int GainedCoins;
    /// <summary>
    /// Amount from the latest Gem reward, kept in the same way as GainedCoins.
    /// </summary>
    int GainedGems;
    /// <summary>
    /// These three count item rewards by rarity within one opening. Coin and gem rewards do not
    /// change them.
    /// </summary>
    int NumberOfCommonItems;
    int NumberOfRareItems;
    int NumberOfLegendaryItems;
    /// <summary>
    /// Countdowns set by GivePack and read by GiveRewardsOneByOne. After the summary they are -1
    /// until the next GivePack.
    /// </summary>
    int NumberOfCertainRewards;
    int NumberOfPossibleRewards;
    /// <summary>
    /// Copy of the pack passed to GivePack, used to look up certain and drawn rewards while
    /// revealing.
    /// </summary>
    EachPackInfo TargetPack;
    //calculates reward
    public void RewardCalculator(Reward MyReward)
    {
        // Cleared for every reveal, so a previous duplicate's badge does not stay on a new item.
        DuplicateRewardGameObject.SetActive(false);
        switch (MyReward.RewardType)
        {
            // Animation rewards draw from the action element lists.
            case RewardsType.Animation:

                // The same localized label goes to the single-reward view and to the current
                // summary slot.
                LocalizationManager.Instance.SetManualText(RewardText, LocalizationManager.Instance.GetCodeText("Action_Txt"));
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], LocalizationManager.Instance.GetCodeText("Action_Txt"));

                if (MyReward.Rarity == RarityTypes.Common)
                {
                    ActionElement MyToileElement;

                    // Takes an owned element when the roll is at or below DuplicateChance and the
                    // unlocked list is non-empty, or when nothing is left locked. Otherwise it
                    // takes a locked one. With DuplicateChance 20, a roll of 15 picks an owned
                    // element and a roll of 60 picks a locked one.
                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && CommonUnLockAction.Count != 0) || CommonLockAction.Count == 0)
                        MyToileElement = CommonUnLockAction[Random.Range(0, CommonUnLockAction.Count)];
                    else
                        MyToileElement = CommonLockAction[Random.Range(0, CommonLockAction.Count)];

                    NumberOfCommonItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = CommonColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;

                    // The element's own IsBought flag, not the list it came from, decides between
                    // paying coins and unlocking.
                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = AnimationCommon.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = AnimationCommon.ToString();
                        // The duplicate is converted into AnimationCommon coins, the same value
                        // the badge shows.
                        DataHandler.AddCoins(AnimationCommon,false);

                        DataHandler.PlayCoinGainingSFX();
                    }

                    else
                    {
                        // Moving the element into the unlocked list means later draws can only
                        // return it as a duplicate.
                        CommonLockAction.Remove(MyToileElement);
                        CommonUnLockAction.Add(MyToileElement);
                        // Marks the element as owned and newly unlocked; the new-item icons are
                        // switched on just below.
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Registers the action with the animation editor and creates its button
                        // under the actions parent.
                        AnimationEditor.AvailableActions.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ActionsParent_trf, false);
                    }

                    // Moves to the next summary slot. Every element branch does this exactly once.
                    WhatWasInsideCounter++;
                    // Sound index 0 is the common click.
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                }
                else if (MyReward.Rarity == RarityTypes.Rare)
                {
                    ActionElement MyToileElement;

                    // Without the inner parentheses this still groups as (roll and unlocked
                    // non-empty) or locked empty, because && binds tighter than ||, so it matches
                    // the common branch.
                    if (MyReward.DuplicateChance >= Random.Range(1, 101) && RareUnLockAction.Count != 0 || RareLockAction.Count == 0)
                        MyToileElement = RareUnLockAction[Random.Range(0, RareUnLockAction.Count)];
                    else
                        MyToileElement = RareLockAction[Random.Range(0, RareLockAction.Count)];

                    NumberOfRareItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = RareColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = AnimationRare.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = AnimationRare.ToString();
                        DataHandler.AddCoins(AnimationRare,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        RareLockAction.Remove(MyToileElement);
                        RareUnLockAction.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);
                        
                        AnimationEditor.AvailableActions.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ActionsParent_trf, false);
                    }

                    WhatWasInsideCounter++;
                    // Sound index 1 is the rare click.
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[1]);
                }
                else if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    ActionElement MyToileElement;

                    if (MyReward.DuplicateChance >= Random.Range(1, 101) && LegendaryUnLockAction.Count != 0 || LegendaryLockAction.Count == 0)
                        MyToileElement = LegendaryUnLockAction[Random.Range(0, LegendaryUnLockAction.Count)];
                    else
                        MyToileElement = LegendaryLockAction[Random.Range(0, LegendaryLockAction.Count)];

                    NumberOfLegendaryItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = LegendaryColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = LegendaryColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = AnimationLegendary.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = AnimationLegendary.ToString();
                        DataHandler.AddCoins(AnimationLegendary,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        LegendaryLockAction.Remove(MyToileElement);
                        LegendaryUnLockAction.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        AnimationEditor.AvailableActions.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ActionsParent_trf, false);
                    }

                    WhatWasInsideCounter++;
                    // Sound index 2 is the legendary click.
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[2]);
                }
                break;
            // Background rewards use the background lists and payout values, and new backgrounds
            // are added to AvailableBackGs under BackGParent_trf.
            case RewardsType.BackGround:

                LocalizationManager.Instance.SetManualText(RewardText, LocalizationManager.Instance.GetCodeText("BackGround_Txt"));
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], LocalizationManager.Instance.GetCodeText("BackGround_Txt"));

                if (MyReward.Rarity == RarityTypes.Common)
                {
                    BackGroundElement MyToileElement;

                    // Same duplicate roll as the action branch, applied to the common background
                    // lists.
                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && CommonUnLockBackGround.Count != 0) || CommonLockBackGround.Count == 0)
                        MyToileElement = CommonUnLockBackGround[Random.Range(0, CommonUnLockBackGround.Count)];
                    else
                        MyToileElement = CommonLockBackGround[Random.Range(0, CommonLockBackGround.Count)];

                    NumberOfCommonItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = CommonColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = BackGroundCommon.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = BackGroundCommon.ToString();
                        DataHandler.AddCoins(BackGroundCommon,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        CommonLockBackGround.Remove(MyToileElement);
                        CommonUnLockBackGround.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Unlocked backgrounds get a single button, under the background parent.
                        AnimationEditor.AvailableBackGs.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.BackGParent_trf, false);
                    }
                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);

                }
                else if (MyReward.Rarity == RarityTypes.Rare)
                {
                    BackGroundElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && RareUnLockBackGround.Count != 0) || RareLockBackGround.Count == 0)
                        MyToileElement = RareUnLockBackGround[Random.Range(0, RareUnLockBackGround.Count)];
                    else
                        MyToileElement = RareLockBackGround[Random.Range(0, RareLockBackGround.Count)];

                    NumberOfRareItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = RareColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = BackGroundRare.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = BackGroundRare.ToString();
                        DataHandler.AddCoins(BackGroundRare,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        RareLockBackGround.Remove(MyToileElement);
                        RareUnLockBackGround.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        AnimationEditor.AvailableBackGs.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.BackGParent_trf, false);
                    }
                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[1]);
                }
                else if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    BackGroundElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && LegendaryUnLockBackGround.Count != 0) || LegendaryLockBackGround.Count == 0)
                        MyToileElement = LegendaryUnLockBackGround[Random.Range(0, LegendaryUnLockBackGround.Count)];
                    else
                        MyToileElement = LegendaryLockBackGround[Random.Range(0, LegendaryLockBackGround.Count)];

                    NumberOfLegendaryItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = LegendaryColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = LegendaryColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = BackGroundLegendary.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = BackGroundLegendary.ToString();
                        DataHandler.AddCoins(BackGroundLegendary,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        LegendaryLockBackGround.Remove(MyToileElement);
                        LegendaryUnLockBackGround.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        AnimationEditor.AvailableBackGs.Add(MyToileElement);
                        AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.BackGParent_trf, false);
                    }
                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[2]);
                }
                break;
            // Prop rewards use the tool lists and the Prop payout values.
            case RewardsType.Prop:

                LocalizationManager.Instance.SetManualText(RewardText, LocalizationManager.Instance.GetCodeText("Props_Txt"));
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], LocalizationManager.Instance.GetCodeText("Props_Txt"));

                if (MyReward.Rarity == RarityTypes.Common)
                {
                    ToolElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && CommonUnLockProps.Count != 0) || CommonLockProps.Count == 0)
                        MyToileElement = CommonUnLockProps[Random.Range(0, CommonUnLockProps.Count)];
                    else
                        MyToileElement = CommonLockProps[Random.Range(0, CommonLockProps.Count)];

                    NumberOfCommonItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = CommonColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = PropCommon.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = PropCommon.ToString();
                        DataHandler.AddCoins(PropCommon,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        CommonLockProps.Remove(MyToileElement);
                        CommonUnLockProps.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Creates one button under each of the three tool parents. The element is
                        // added to AvailableTools once per button, so three times in all.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableTools.Add(MyToileElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ToolsParent_trf[i], false);
                        }
                    }
                    WhatWasInsideCounter++;

                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                }
                else if (MyReward.Rarity == RarityTypes.Rare)
                {
                    ToolElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && RareUnLockProps.Count != 0) || RareLockProps.Count == 0)
                        MyToileElement = RareUnLockProps[Random.Range(0, RareUnLockProps.Count)];
                    else
                        MyToileElement = RareLockProps[Random.Range(0, RareLockProps.Count)];

                    NumberOfRareItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = RareColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = PropRare.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = PropRare.ToString();
                        DataHandler.AddCoins(PropRare,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        RareLockProps.Remove(MyToileElement);
                        RareUnLockProps.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Same three-parent registration for a rare tool.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableTools.Add(MyToileElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ToolsParent_trf[i], false);
                        }
                    }
                    WhatWasInsideCounter++;

                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[1]);
                }
                else if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    ToolElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && LegendaryUnLockProps.Count != 0) || LegendaryLockProps.Count == 0)
                        MyToileElement = LegendaryUnLockProps[Random.Range(0, LegendaryUnLockProps.Count)];
                    else
                        MyToileElement = LegendaryLockProps[Random.Range(0, LegendaryLockProps.Count)];

                    NumberOfLegendaryItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = LegendaryColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = LegendaryColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = PropLegendary.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = PropLegendary.ToString();
                        DataHandler.AddCoins(PropLegendary,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        LegendaryLockProps.Remove(MyToileElement);
                        LegendaryUnLockProps.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Same three-parent registration for a legendary tool.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableTools.Add(MyToileElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.ToolsParent_trf[i], false);
                        }
                    }
                    WhatWasInsideCounter++;

                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[2]);
                }
                break;
            // Character rewards use the star element lists and the Character payout values.
            case RewardsType.Character:

                LocalizationManager.Instance.SetManualText(RewardText, LocalizationManager.Instance.GetCodeText("Pack_Star_Txt"));
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], LocalizationManager.Instance.GetCodeText("Pack_Star_Txt"));
                if (MyReward.Rarity == RarityTypes.Common)
                {
                    StarElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && CommonUnLockCharacter.Count != 0) || CommonLockCharacter.Count == 0)
                        MyToileElement = CommonUnLockCharacter[Random.Range(0, CommonUnLockCharacter.Count)];
                    else
                        MyToileElement = CommonLockCharacter[Random.Range(0, CommonLockCharacter.Count)];

                    NumberOfCommonItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = CommonColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = CharacterCommon.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = CharacterCommon.ToString();
                        DataHandler.AddCoins(CharacterCommon,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        CommonLockCharacter.Remove(MyToileElement);
                        CommonUnLockCharacter.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;

                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Creates one button under each of the three star parents, adding the
                        // element to AvailableStars once per button.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableStars.Add(MyToileElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.StarsParent_trf[i], false);
                        }
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                }
                else if (MyReward.Rarity == RarityTypes.Rare)
                {
                    // Same steps as the common character branch, under a different local name.
                    StarElement MyStarElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && RareUnLockCharacter.Count != 0) || RareLockCharacter.Count == 0)
                        MyStarElement = RareUnLockCharacter[Random.Range(0, RareUnLockCharacter.Count)];
                    else
                        MyStarElement = RareLockCharacter[Random.Range(0, RareLockCharacter.Count)];

                    NumberOfRareItems++;
                    ShowRewardImage.sprite = MyStarElement.ElementSprite;
                    RarityColorImage.color = RareColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyStarElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                    if (MyStarElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = CharacterRare.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = CharacterRare.ToString();
                        DataHandler.AddCoins(CharacterRare,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        RareLockCharacter.Remove(MyStarElement);
                        RareUnLockCharacter.Add(MyStarElement);
                        MyStarElement.IsBought = true;
                        MyStarElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Same three-parent registration for a rare star.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableStars.Add(MyStarElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyStarElement, AnimationEditor.AnimationEditorScript.StarsParent_trf[i], false);
                        }
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[1]);
                }
                else if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    StarElement MyToileElement;

                    if ((MyReward.DuplicateChance >= Random.Range(1, 101) && LegendaryUnLockCharacter.Count != 0) || LegendaryLockCharacter.Count == 0)
                        MyToileElement = LegendaryUnLockCharacter[Random.Range(0, LegendaryUnLockCharacter.Count)];
                    else
                        MyToileElement = LegendaryLockCharacter[Random.Range(0, LegendaryLockCharacter.Count)];

                    NumberOfLegendaryItems++;
                    ShowRewardImage.sprite = MyToileElement.ElementSprite;
                    RarityColorImage.color = LegendaryColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = MyToileElement.ElementSprite;
                    WhatWasInsideItColor[WhatWasInsideCounter].color = LegendaryColor;

                    if (MyToileElement.IsBought)
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = CharacterLegendary.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = CharacterLegendary.ToString();
                        DataHandler.AddCoins(CharacterLegendary,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        LegendaryLockCharacter.Remove(MyToileElement);
                        LegendaryUnLockCharacter.Add(MyToileElement);
                        MyToileElement.IsBought = true;
                        MyToileElement.IsRecentlyUnlocked = true;


                        DataHandler.DataHandlerScript.NewIcon_Studio.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_MakeupRome.SetActive(true);

                        // Same three-parent registration for a legendary star.
                        for (int i = 0; i < 3; i++)
                        {
                            AnimationEditor.AvailableStars.Add(MyToileElement);
                            AnimationEditor.AnimationEditorScript.MakeNewElementBtn(MyToileElement, AnimationEditor.AnimationEditorScript.StarsParent_trf[i], false);
                        }
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[2]);
                }

                break;
            // Logo rewards pick a logo index at random from the rarity's index array.
            // DuplicateChance is not used, so the same logo can come up again.
            case RewardsType.Logo:

                LocalizationManager.Instance.SetManualText(RewardText, LocalizationManager.Instance.GetCodeText("Logo_Txt"));
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], LocalizationManager.Instance.GetCodeText("Logo_Txt"));

                if (MyReward.Rarity == RarityTypes.Common)
                {
                    // Draws any entry of the common logo index array, whether the logo is owned or
                    // not.
                    int Index = SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfCommonLogosIndex[Random.Range(0, SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfCommonLogosIndex.Length)];

                    NumberOfCommonItems++;
                    ShowRewardImage.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    RarityColorImage.color = CommonColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;
                    // A logo counts as a duplicate when its index is already in UnlockedLogosList.
                    if (SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Contains(Index))
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = LogoCommon.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = LogoCommon.ToString();
                        DataHandler.AddCoins(LogoCommon,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        DataHandler.DataHandlerScript.NewIcon_LogoInHeader.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LogoInProfileInfo.SetActive(true);
                        // Adds the index, then SetChannelLogoUIOreder runs after the list has
                        // changed.
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Add(Index);
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.SetChannelLogoUIOreder();
                        // AllNewIcon is indexed by the same logo index as AllChanelsLogo.
                        SetChannelLogoAndName.AllNewIcon[Index].SetActive(true);
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                }
                else if (MyReward.Rarity == RarityTypes.Rare)
                {
                    // Same draw over the rare logo index array.
                    int Index = SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfRareLogosIndex[Random.Range(0, SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfRareLogosIndex.Length)];

                    NumberOfRareItems++;
                    ShowRewardImage.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    RarityColorImage.color = RareColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                    if (SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Contains(Index))
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = LogoRare.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = LogoRare.ToString();
                        DataHandler.AddCoins(LogoRare,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        DataHandler.DataHandlerScript.NewIcon_LogoInHeader.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LogoInProfileInfo.SetActive(true);
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Add(Index);
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.SetChannelLogoUIOreder();
                        SetChannelLogoAndName.AllNewIcon[Index].SetActive(true);
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[1]);
                }
                else if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    // Same draw over the legendary logo index array.
                    int Index = SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfLegendaryLogosIndex[Random.Range(0, SetChannelLogoAndName.SetChannelLogoAndNameScript.ListOfLegendaryLogosIndex.Length)];

                    NumberOfLegendaryItems++;
                    ShowRewardImage.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    RarityColorImage.color = LegendaryColor;

                    WhatWasInsideImage[WhatWasInsideCounter].sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[Index];
                    WhatWasInsideItColor[WhatWasInsideCounter].color = LegendaryColor;

                    if (SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Contains(Index))
                    {
                        DuplicateRewardGameObject.SetActive(true);
                        DuplicateRewardValueText.text = LogoLegendary.ToString();
                        WhatWasInsideDuplicateGameObject[WhatWasInsideCounter].SetActive(true);
                        WhatWasInsideDuplicateText[WhatWasInsideCounter].text = LogoLegendary.ToString();
                        DataHandler.AddCoins(LogoLegendary,false);

                        DataHandler.PlayCoinGainingSFX();
                    }
                    else
                    {
                        DataHandler.DataHandlerScript.NewIcon_LogoInHeader.SetActive(true);
                        DataHandler.DataHandlerScript.NewIcon_LogoInProfileInfo.SetActive(true);
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Add(Index);
                        SetChannelLogoAndName.SetChannelLogoAndNameScript.SetChannelLogoUIOreder();
                        SetChannelLogoAndName.AllNewIcon[Index].SetActive(true);
                    }

                    WhatWasInsideCounter++;
                    FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[2]);
                }

                // Progress is the number of unlocked logos over the target in achievement row 14,
                // clamped to the range 0 to 1. For example, 10 unlocked out of a target of 50
                // gives 0.2. It runs after every logo reward, duplicates included.
                AchivementsInUI.AchivementsInUIScript.Unlock50ChannelLogos.fillAmount = Mathf.Clamp((float)SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Count / (float)AchivementsInUI.AchivementsInUIScript.ExcelOfAchievements.dataArray[14].Amounts, 0f, 1f);

                // The key is written once, when the unlocked count reaches the total number of
                // logos. HasKey keeps it from being written again.
                if (SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Count >= SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo.Length && !PlayerPrefs.HasKey("Buy50ChannelLogos"))
                {
                    PlayerPrefs.SetInt("Buy50ChannelLogos", 1);
                }

                break;
            // Gem rewards add a random amount and show it. They do not change the rarity counters.
            case RewardsType.Gem:
                // The +1 makes MaxAmount reachable. With MinAmount 5 and MaxAmount 10, any value
                // from 5 to 10 can be added.
                GainedGems = Random.Range(MyReward.MinAmount, MyReward.MaxAmount + 1);
                DataHandler.AddGems(GainedGems);
                DataHandler.PlayGemGainingSFX();

                // Rarity here only sets the colour of the single-reward view.
                if (MyReward.Rarity == RarityTypes.Common)
                {
                    RarityColorImage.color = CommonColor;
                }
                if (MyReward.Rarity == RarityTypes.Rare)
                {
                    RarityColorImage.color = RareColor;
                }
                if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    RarityColorImage.color = LegendaryColor;
                }

                ShowRewardImage.sprite = GemSprite;
                // The amount is written straight to the label, while the summary slot's text goes
                // through LocalizationManager.
                RewardText.text = GainedGems.ToString();

                WhatWasInsideImage[WhatWasInsideCounter].sprite = GemSprite;
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], GainedGems.ToString());
                WhatWasInsideItColor[WhatWasInsideCounter].color = RareColor;

                WhatWasInsideCounter++;
                FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                break;
            // Coin rewards work like gem rewards. Only the latest amount is kept in GainedCoins
            // for analytics.
            case RewardsType.Coin:
                GainedCoins = Random.Range(MyReward.MinAmount, MyReward.MaxAmount + 1);
                DataHandler.AddCoins(GainedCoins,false);


                if (MyReward.Rarity == RarityTypes.Common)
                {
                    RarityColorImage.color = CommonColor;
                }
                if (MyReward.Rarity == RarityTypes.Rare)
                {
                    RarityColorImage.color = RareColor;
                }
                if (MyReward.Rarity == RarityTypes.Legendary)
                {
                    RarityColorImage.color = LegendaryColor;
                }

                // Shows the coin sprite and the amount in the single-reward view, mirroring the
                // gem branch.
                ShowRewardImage.sprite = CoinSprite;
                RewardText.text = GainedCoins.ToString();
                
                WhatWasInsideImage[WhatWasInsideCounter].sprite = CoinSprite;
                LocalizationManager.Instance.SetManualText(WhatWasInsideItemsRewardText[WhatWasInsideCounter], GainedCoins.ToString());
                WhatWasInsideItColor[WhatWasInsideCounter].color = CommonColor;

                WhatWasInsideCounter++;
                FMODUnity.RuntimeManager.PlayOneShot(PackEachItemClick[0]);
                break;
            // Reached only by a RewardsType value outside the enum's members. Nothing is shown and
            // no summary slot is used.
            default:
                break;
        }
    }

    /// <summary>
    /// Unity calls this when the application quits. Any rewards not yet revealed are applied then,
    /// certain ones first, so their unlocks and coins are granted. It does not run the summary or
    /// finishing steps.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (NumberOfCertainRewards > 0)
        {
            // The count is copied because each call decrements NumberOfCertainRewards; the loop
            // then calls once per pending certain reward.
            int CertainCount = NumberOfCertainRewards;
            for (int i = 0; i < CertainCount; i++)
            {
                GiveRewardsOneByOne();
            }
        }

        if (NumberOfPossibleRewards > 0)
        {
            // Same for drawn rewards. These are given only after the certain ones, because
            // GiveRewardsOneByOne handles certain rewards first.
            int PossibleCount = NumberOfPossibleRewards;
            for (int i = 0; i < PossibleCount; i++)
            {
                GiveRewardsOneByOne();
            }
        }
    }

}
