// The host's part: what each scene holds, and the loader that builds a scene as Unity would load it.
// Each game component sits on its own GameObject; the loader wires every null public or
// [SerializeField] field as the scene would, with blank placeholders for content that is not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static class Scenes
{
    /// <summary>One game component of a scene, with the Inspector values that the scene sets and jobs need.</summary>
    public class Part
    {
        public Type Type;
        /// <summary>Fields whose placeholder object starts inactive.</summary>
        public string[] Inactive = new string[0];
        /// <summary>Array and list lengths (else 10).</summary>
        public Dictionary<string, int> Lengths = new Dictionary<string, int>();
        /// <summary>Values set on fields; Sheet(...) and Lang(...) load a data file.</summary>
        public Dictionary<string, object> Values = new Dictionary<string, object>();
        /// <summary>False for a page or popup that the scene keeps hidden until the player opens it.</summary>
        public bool Active = true;
        /// <summary>True for a part that sits under a parent of its own, beside a hidden sibling (an item's button beside its drop-down).</summary>
        public bool Nested;
        /// <summary>Button and Toggle fields wired to scene handlers, "Type.Method [arg]", several split by ';' (a Toggle calls them when
        /// turned on). A method the component lacks is its GameObject's (e.g. "Studio.SetActive true").</summary>
        public Dictionary<string, string> Listeners = new Dictionary<string, string>();
        /// <summary>Button listeners the scene adds: the field holding the button, and what a press does.</summary>
        public Dictionary<string, Action<Component>> Pressed = new Dictionary<string, Action<Component>>();
        /// <summary>Animation events: a method the object's clips call as each clip ends, with the clip's length in seconds.</summary>
        public Dictionary<string, float> Events = new Dictionary<string, float>();
        public Part(Type type) { Type = type; }
    }

    /// <summary>The telecast tiles of the schedules (as high as their hours, with a hidden comment bubble), and the archive's cards, which can also be deleted.</summary>
    static Func<object> ScheduleTile(int hours) { return Tile(WithCommentBubble(Prefab("Telecast", typeof(TelecastBackAndColorSet), typeof(TelecastInfoController))), hours); }
    static readonly Func<object> ArchiveCard = Tile(Prefab("ArchiveTelecast", typeof(TelecastBackAndColorSet), typeof(TelecastInfoController), typeof(DeleteTelecast)), 1);

    /// <summary>Objects the scene holds several of (one per studio, pooled coins), each with its game component;
    /// a field names them with Group(name). Set gives object i its own values.</summary>
    public class Many
    {
        public int Count;
        public Part Part;
        public Action<Component, int> Set = (c, i) => { };
    }

    public static readonly Dictionary<string, Many> Groups = new Dictionary<string, Many>
    {
        ["Studios"] = new Many { Count = 7, Part = new Part(typeof(EachStudioStat)) { Active = false, Values = { ["Popup"] = ObjectOf(typeof(DialoguePopup)) } }, Set = (c, i) => ((EachStudioStat)c).StudioNumber = i + 1 },
        ["BusyStudios"] = new Many
        {
            Count = 7,
            // The button under the studio asks what it costs to finish now (PayGem) and shows the dialog (gems or an ad).
            Part = new Part(typeof(BusySudio))
            {
                Active = false,
                Values = { ["BusyStudios"] = Group("BusyStudios"), ["FinishedStudios"] = Group("FinishedStudios"), ["Popup"] = ObjectOf(typeof(DialoguePopup)) },
                Pressed = { ["WatchAdButton"] = c => { ((BusySudio)c).PayGem(((BusySudio)c).StudioNumber); ((BusySudio)c).Popup.SetActive(true); } },
            },
            Set = (c, i) => { ((BusySudio)c).StudioNumber = i + 1; ((BusySudio)c).FinishedStudio = ((BusySudio)c).FinishedStudios[i]; },
        },
        ["FinishedStudios"] = new Many
        {
            Count = 7,
            Part = new Part(typeof(ReadyToArchiveStudio))
            {
                Active = false,
                Inactive = new[] { "ArchiveIsFullPopup" },
                Values =
                {
                    ["Studios"] = Group("Studios"), ["ArchiveParent"] = (Func<object>)(() => sceneComponents.OfType<Archive>().First().ArchiveParent),
                    ["Length1"] = ArchiveCard, ["Length2"] = ArchiveCard, ["Length3"] = ArchiveCard,
                },
            },
            Set = (c, i) => ((ReadyToArchiveStudio)c).StudioNumber = i + 1,
        },
        ["Coins"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false }, Set = (c, i) => ((CoinBehaviour)c).IsCoin = true },
        ["Gems"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false }, Set = (c, i) => ((CoinBehaviour)c).IsGem = true },
        ["Fans"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false } },
    };

    /// <summary>The shop's bag animation (an Animator on ShopAnimationManager's object); see Animations.</summary>
    static readonly Func<object> ShopAnimator = () => ((GameObject)ObjectOf(typeof(ShopAnimationManager))()).GetComponent<Animator>();

    /// <summary>The bags the shop sells (the amounts and prices come from "ShopParameters" or the built-in defaults).</summary>
    static readonly Func<object> ShopItems = () => Enumerable.Range(0, 8).Select(i => new BuyCoinAndGem.ShopBagItem { Name = (i < 4 ? "CoinPack" : "GemPack") + (i % 4 + 1), IsCoin = i < 4 }).ToArray();

    /// <summary>The chests: Packs[0] wooden, [1] magic, [2] royal, [3] steam (prices from "ShopParameters"), [4] the tutorial's free one; each gives
    /// its certain rewards and draws the rest of Min..Max rewards from the possible ones.</summary>
    static readonly Func<object> Packs = () =>
    {
        Func<ChancyPack.RewardsType, ChancyPack.RarityTypes, int, int, int, ChancyPack.Reward> R = (type, rarity, chance, min, max) =>
            new ChancyPack.Reward { RewardType = type, Rarity = rarity, Chance = chance, DuplicateChance = 20, MinAmount = min, MaxAmount = max };
        Func<string, ChancyPack.PackTypes, ChancyPack.ValueTypes, int, int, ChancyPack.Reward[], ChancyPack.EachPackInfo> P = (name, type, currency, min, max, certain) =>
            new ChancyPack.EachPackInfo
            {
                Name = name, PackType = type, PriceCurrency = currency, MinNumberOfRewards = min, MaxNumberOfRewards = max, CertainRewards = certain,
                PossibleRewards = new[]
                {
                    R(ChancyPack.RewardsType.Animation, ChancyPack.RarityTypes.Common, 30, 0, 0), R(ChancyPack.RewardsType.BackGround, ChancyPack.RarityTypes.Common, 30, 0, 0),
                    R(ChancyPack.RewardsType.Prop, ChancyPack.RarityTypes.Common, 20, 0, 0), R(ChancyPack.RewardsType.Gem, ChancyPack.RarityTypes.Rare, 20, 5, 20),
                },
            };
        return new[]
        {
            P("Wooden", ChancyPack.PackTypes.Wooden, ChancyPack.ValueTypes.Coin, 2, 2, new[] { R(ChancyPack.RewardsType.Coin, ChancyPack.RarityTypes.Common, 0, 500, 1000) }),
            P("Magic", ChancyPack.PackTypes.Magic, ChancyPack.ValueTypes.Gem, 3, 4, new[] { R(ChancyPack.RewardsType.Coin, ChancyPack.RarityTypes.Rare, 0, 1000, 3000) }),
            P("Royal", ChancyPack.PackTypes.Royal, ChancyPack.ValueTypes.Coin, 3, 4, new[] { R(ChancyPack.RewardsType.Character, ChancyPack.RarityTypes.Common, 0, 0, 0) }),
            P("SuperSteam", ChancyPack.PackTypes.SuperSteam, ChancyPack.ValueTypes.Gem, 4, 5, new[] { R(ChancyPack.RewardsType.Gem, ChancyPack.RarityTypes.Rare, 0, 10, 30) }),
            P("Tutorial", ChancyPack.PackTypes.Wooden, ChancyPack.ValueTypes.Coin, 2, 2, new[] { R(ChancyPack.RewardsType.Coin, ChancyPack.RarityTypes.Common, 0, 500, 1000) }),
        };
    };

    /// <summary>A counter in the header at the top of the screen, where rewards fly to.</summary>
    static Func<object> Header(string name)
    {
        return () =>
        {
            var t = Engine.Placeholder(name + "Counter", sceneContent).transform;
            t.position = new Vector3(0, 20, 0);
            return t;
        };
    }

    /// <summary>A chest of the pack-opening screen; the four share a parent, hidden until a pack opens.</summary>
    static Func<object> Chest(string name)
    {
        return () =>
        {
            if (chests == null) { chests = Engine.Placeholder("Chests", sceneContent); chests.SetActive(false); }
            return Engine.Placeholder(name + "Chest", chests.transform);
        };
    }
    static GameObject chests;

    /// <summary>The animations of the scene's animator controllers that the code waits for (see Animator.Clips): the shop's
    /// bag animation ("Shopped") covers the shop's items (their presses are blocked while it plays, as a chest's are while its
    /// box animation plays) and ends with the animation event ShopAnimationManager.AnimationEnded; a chest's box
    /// animation, played when it closes, ends after a second; the extra drop-down (OpenCloseExtrabtn) opens into its state
    /// "Open" when its bool "Close" is set to false and closes back to its default state when it is set to true.</summary>
    static readonly Dictionary<string, Animator.Clip> Animations = new Dictionary<string, Animator.Clip>
    {
        ["Shopped"] = new Animator.Clip
        {
            Length = 2f, Event = "AnimationEnded",
            Playing = on => { foreach (Transform item in BuyCoinAndGem.BuyCoinAndGemScript.BagsParent_trm) item.GetComponent<UnityEngine.UI.Button>().interactable = !on; },
        },
        ["!Close"] = new Animator.Clip { Length = 0.4f, State = "Open" }, ["Close"] = new Animator.Clip { Length = 0.4f },
        ["Wooden Box Animation"] = new Animator.Clip(), ["Magic Box animation"] = new Animator.Clip(),
        ["Royal Box Animation"] = new Animator.Clip(), ["Steam Box Animation"] = new Animator.Clip(),
    };

    /// <summary>Another tab's component of a tab bar: its own optionNumber, and the first one's objects in these fields.</summary>
    static Part Tab(Type t, int option, params string[] shared)
    {
        var part = new Part(t) { Values = { ["optionNumber"] = option } };
        foreach (var f in shared) part.Values[f] = FieldOf(t, f);
        return part;
    }

    public static readonly Dictionary<string, Part[]> Table = new Dictionary<string, Part[]>
    {
        ["Login Scene"] = new[]
        {
            new Part(typeof(ClientScript)) { Inactive = new[] { "SecondPage", "ErrorPage", "InternetErrorPage", "ForgotMailSucess" } },
        },
        ["Loading Scene"] = new[]
        {
            new Part(typeof(GetInfoFromServer)) { Inactive = new[] { "ConnectionError", "DataPopUp", "ForcePopUp" } },
            new Part(typeof(ChangeLoadingTexts))
            {
                Values = { ["languageFiles"] = (Func<object>)(() => new List<TextAsset> { Lang("English") }), ["currentLanguageID"] = 1 },
            },
        },
        ["Main Scene"] = new[]
        {
            new Part(typeof(DataHandler))
            {
                Inactive = new[] { "NoMoneyPopup" },
                Lengths = { ["AnimationAction_clips"] = 8, ["AnimationBackG_spt"] = 6, ["AnimationStars_spt"] = 6, ["AnimationTools_spt"] = 5 },
                Values = { ["AnimationAction_audios"] = (Func<object>)(() => Enumerable.Range(0, 8).Select(i => new DataHandler.AnimationActionAudio_struct { MainAudioClip_EventRef = "event:/DataHandler/AnimationAction_audios[" + i + "]" }).ToArray()) },
            },
            new Part(typeof(LocalizationManager))
            {
                Values = { ["languageFiles"] = (Func<object>)(() => new List<TextAsset> { Lang("English") }), ["currentLanguageID"] = 1 },
            },
            new Part(typeof(LogoutScript)),
            new Part(typeof(LoginScript)) { Inactive = new[] { "ErrorPage" } },
            new Part(typeof(AchivementsInUI)) { Active = false },
            new Part(typeof(AddLikesToServer)),
            new Part(typeof(AgencyPage))
            {
                Lengths = { ["AgencyItemsGO"] = 3, ["AgencyItemsLength_txt"] = 3, ["AgencyItemsEpisode_txt"] = 3, ["EmptyItems"] = 3 },
                Inactive = new[] { "ArchiveIsFullPopup" },
                Values = { ["ArchiveParent"] = Screen("ArchiveMenu"), ["TelecastLength1"] = ArchiveCard, ["TelecastLength2"] = ArchiveCard, ["TelecastLength3"] = ArchiveCard, ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) },
            },
            new Part(typeof(AnimationEditor)) { Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)), ["GifAnimation_go"] = ObjectOf(typeof(PlayGifAnimation)) } },
            new Part(typeof(AnimationMuter)),
            new Part(typeof(AnimationSfxController))
            {
                // One sound per action.
                Values = { ["ActionSoundNames"] = (Func<object>)(() => Enum.GetValues(typeof(AnimationSfxController.ActionsName)).Cast<AnimationSfxController.ActionsName>()
                    .Select(a => new AnimationSfxController.ActionSoundName { name = a.ToString(), actionName = a, soundPath = "event:/AnimationSfxController/" + a }).ToArray()) },
            },
            new Part(typeof(Archive)) { Values = { ["ArchiveParent"] = Screen("ArchiveMenu"), ["Length1"] = ArchiveCard, ["Length2"] = ArchiveCard, ["Length3"] = ArchiveCard, ["Commercial"] = ArchiveCard } },
            new Part(typeof(ArchiveVideoSignInStudio)) { Active = false },
            new Part(typeof(AvailableHoursHandler)),
            new Part(typeof(BoostersControl)) { Active = false, Listeners = { ["Buy_btn"] = "BoostersControl.BuyBtnClick;DialoguePopup.SetActive true" } },
            new Part(typeof(BoostersHandler)),
            new Part(typeof(BusyStudioController)) { Values = { ["Studios"] = Group("Studios"), ["BusyStudios"] = Group("BusyStudios") } },
            new Part(typeof(BuyCoinAndGem)) { Inactive = new[] { "SpecialOfferHeader_go" }, Values = { ["ShopAnimator"] = ShopAnimator, ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)), ["ShopItems"] = ShopItems } },
            new Part(typeof(BuyEquipmentBtn)) { Active = false, Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) } },
            new Part(typeof(BuyFastForwardEquip)) { Active = false, Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) } },
            new Part(typeof(BuyStudio)) { Values = { ["Popup"] = ObjectOf(typeof(DialoguePopup)) } },
            new Part(typeof(CategorizedColoredSlots)) { Values = { ["TodaySlots_img"] = Screen("TodayList"), ["TomorrowSlots_img"] = Screen("TomorrowList") } },
            new Part(typeof(ChancyPack))
            {
                Inactive = new[] { "OpenPackPage", "ShowRewardGameObject", "DuplicateRewardGameObject", "WhatWasInside" },
                Values = { ["Packs"] = Packs, ["WoodenChestGameObject"] = Chest("Wooden"), ["MagicChestGameObject"] = Chest("Magic"), ["RoyalChestGameObject"] = Chest("Royal"), ["SuperSteamChestGameObject"] = Chest("SuperSteam"),
                    ["PackEachItemClick"] = new[] { "event:/ChancyPack/PackEachItemClick[0]", "event:/ChancyPack/PackEachItemClick[1]", "event:/ChancyPack/PackEachItemClick[2]" } },
            },
            new Part(typeof(ChangeAnimationFrame)) { Events = { ["AFrameEnded"] = 1f } },
            new Part(typeof(CheatCodes)),
            new Part(typeof(CoinsParentBehaviour))
            {
                // The coins and gems fly up to the header, the fans to the fan counter.
                Values = { ["AllCoins"] = Group("Coins"), ["AllFans"] = Group("Fans"), ["AllGems"] = Group("Gems"), ["CoinFinalDestination"] = Header("Coins"), ["FanFinalDestination"] = Header("Fans") },
            },
            new Part(typeof(CommentNotifyIcon)),
            new Part(typeof(Comments))
            {
                Values = { ["likeColor"] = Color.green, ["dislikeColor"] = Color.red, ["minGapTime"] = 30, ["maxGapTime"] = 90, ["minGainCoin"] = 5, ["maxGainCoin"] = 20, ["GapTime_outGame"] = 600, ["maxCommentNo"] = 20 },
            },
            new Part(typeof(ControlsLevelManager)) { Values = { ["isLevelBased"] = true } },
            new Part(typeof(CreateTelePagesBtns)),
            new Part(typeof(CreditsScrolling)) { Active = false, Values = { ["ScrollSpeed"] = 30f } },
            new Part(typeof(DailyQuest)) { Inactive = new[] { "DoneQuest[0]", "DoneQuest[1]", "DoneQuest[2]", "DoneQuest[3]", "ClaimTexts[0]", "ClaimTexts[1]", "ClaimTexts[2]", "ClaimTexts[3]" } },
            new Part(typeof(DailyReward))
            {
                Listeners = { ["ClaimDailyRewardButton"] = "DailyReward.ClaimDailyReward" },
                // Nine days of rewards (the flower shows on the ninth).
                Values =
                {
                    ["Rewards"] = (Func<object>)(() => new[] { "coin 100", "coin 200", "gem 2", "coin 300", "coin 400", "gem 5", "coin 500", "coin 700", "gem 10" }
                        .Select(r => new DailyReward.RewardsAndTypes { RewardType = r.Split(' ')[0], RewardAmount = int.Parse(r.Split(' ')[1]) }).ToArray()),
                },
            },
            new Part(typeof(DarkRoomSwitch)),
            // One per "new" badge of the controls page.
            new Part(typeof(DeactiveNewIcon)), new Part(typeof(DeactiveNewIcon)) { Values = { ["ThisControl"] = DeactiveNewIcon.Controls_btns.Boosters } },
            new Part(typeof(DeactiveNewIcon)) { Values = { ["ThisControl"] = DeactiveNewIcon.Controls_btns.Equipments } },
            new Part(typeof(DeactiveNewIcon)) { Values = { ["ThisControl"] = DeactiveNewIcon.Controls_btns.FastForward } },
            new Part(typeof(OpenCloseExtrabtn)) { Nested = true, Lengths = { ["Buttons"] = 3 } },
            new Part(typeof(DialoguePopup))
            {
                Active = false,
                Inactive = new[] { "noMoneyPopUp" },
                Values =
                {
                    ["Studios"] = Group("Studios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)), ["MaxAdNumber"] = 5,
                    ["LoadingGameObject"] = ObjectOf(typeof(InGameLoadingTimeOut)), ["AdPopup"] = ObjectOf(typeof(DialoguePopupAd)),
                    ["GifAnimation_go"] = ObjectOf(typeof(PlayGifAnimation)), ["RecordingLoading_go"] = FieldOf(typeof(AnimationEditor), "RecordingLoading_go"),
                },
                // Yes closes the dialog (and the ad popup), then answers it, so an answer may show it again; No answers it and closes it.
                Pressed =
                {
                    ["Yes_btn"] = c => { if (!c.gameObject.activeSelf) return; c.gameObject.SetActive(false); ((DialoguePopup)c).AdPopup.SetActive(false); ((DialoguePopup)c).OnYes(); },
                    ["NO_btn"] = c => { if (!c.gameObject.activeSelf) return; ((DialoguePopup)c).OnNo(); c.gameObject.SetActive(false); ((DialoguePopup)c).AdPopup.SetActive(false); },
                    ["AdButton"] = c => ((DialoguePopup)c).OnAd(), ["Function_btn"] = c => ((DialoguePopup)c).OnFunction(),
                },
            },
            new Part(typeof(DialoguePopupAd)) { Active = false },
            new Part(typeof(FastForward)),
            new Part(typeof(FirstInitial)),
            new Part(typeof(FirstTimeTutorialOtherPages)) { Inactive = new[] { "TutorialCharacter", "DontClick" } },
            new Part(typeof(FriendListButtonsController)),
            new Part(typeof(FriendsScript))
            {
                Inactive = new[] { "MsgBoxGO" },
                Lengths = { ["friendsObjs"] = 0 },
                Values = { ["LoadingBoxGO"] = ObjectOf(typeof(InGameLoadingTimeOut)), ["DialoguePopUp"] = ObjectOf(typeof(DialoguePopup)) },
            },
            new Part(typeof(GetPlayersIDList)) { Lengths = { ["PlayerProfilesList"] = 0 } },
            new Part(typeof(GiveFirstRewardInChancyPack)) { Active = false },
            new Part(typeof(InGameLoadingTimeOut)) { Active = false },
            new Part(typeof(InternetConnectionTest)),
            new Part(typeof(InvestmentsControl)) { Active = false, Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) } },
            new Part(typeof(InviteFriendManager))
            {
                Inactive = new[] { "FriendInviteGameObject", "CheckInternetPopUp" },
                Values = { ["DialogPopUpGameObject"] = ObjectOf(typeof(DialoguePopup)), ["GemReward"] = 10 },
            },
            new Part(typeof(LivePageInitializer)),
            new Part(typeof(MakeupRoom)) { Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) }, Listeners = { ["Shop_btn"] = "ShopDeactivationController.StartShopping" } },
            new Part(typeof(Moments.Recorder)),
            new Part(typeof(MusicAndSFXVolumeMenu)),
            new Part(typeof(MusicController)),
            new Part(typeof(NewShift))
            {
                Values =
                {
                    ["yesterdayParent"] = Screen("Yesterday"), ["todayParent"] = Screen("Today"), ["tomorrowParent"] = Screen("Tomorrow"),
                    ["emptyParentContainer"] = (Func<object>)(() => { var list = DayList("Schedule", null); Engine.MakeAsset(list); return list; }),
                },
            },
            new Part(typeof(NewsPopup)),
            new Part(typeof(NumberOfStudiosController)) { Values = { ["AllStudios"] = Group("Studios"), ["NewStudioButton"] = ObjectOf(typeof(BuyStudio)) } },
            new Part(typeof(OfflineNotification)),
            new Part(typeof(OnlineDataManagmentScript)),
            new Part(typeof(OpenCloseArchive)),
            new Part(typeof(PlayAnimation)),
            new Part(typeof(PlayAnimationInfo)) { Values = { ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) } },
            new Part(typeof(PlayFriendSharedAnimation)),
            new Part(typeof(PlayGifAnimation)),
            new Part(typeof(PlaySharedAnimation)),
            new Part(typeof(PlayTelecast))
            {
                Inactive = new[] { "GainedPopUp" },
                Values =
                {
                    ["Length1"] = ScheduleTile(1), ["Length2"] = ScheduleTile(2), ["Length3"] = ScheduleTile(3), ["Commercial"] = ScheduleTile(1),
                    ["YesterdayParent"] = Screen("YesterdayList"), ["TodayParent"] = Screen("TodayList"), ["TomorrowParent"] = Screen("TomorrowList"),
                    ["YesterdaySlots"] = Screen("YesterdayList"), ["TodaySlots"] = Screen("TodayList"), ["TomorrowSlots"] = Screen("TomorrowList"),
                },
            },
            new Part(typeof(QuestsController))
            {
                Values = { ["QuestPrefab"] = Prefab("Quest", typeof(QuestPrefabVarHolder)), ["TotalQuests"] = 3, ["RefillGemAmount"] = 10, ["dialoguePopup"] = ObjectOf(typeof(DialoguePopup)) },
            },
            new Part(typeof(Ranking))
            {
                // Two reward slots on the page and two pack slots in the end-of-week popup.
                Inactive = new[] { "RankEndPopup" },
                Lengths = { ["RewardsGameObject"] = 2, ["RewardsImage"] = 2, ["RewardsText"] = 2, ["GainedPacImage"] = 2, ["GainedPackText"] = 2 },
            },
            new Part(typeof(Record)),
            new Part(typeof(ResetTextForInputField)),
            new Part(typeof(SaveControls)),
            new Part(typeof(SaveAnimation)),
            new Part(typeof(SaveList)),
            new Part(typeof(ScrollbarReset)),
            new Part(typeof(SendAnalytics)),
            new Part(typeof(SetChannelLogoAndName))
            {
                // Ten logos by rarity; the first two are free.
                Values =
                {
                    ["ChannelLogoPrefab"] = Prefab("ChannelLogo", typeof(ChannelLogo)), ["UnlockedLogosList"] = (Func<object>)(() => new List<int> { 0, 1 }),
                    ["ListOfCommonLogosIndex"] = new[] { 0, 1, 2, 3, 4 }, ["ListOfRareLogosIndex"] = new[] { 5, 6, 7 }, ["ListOfLegendaryLogosIndex"] = new[] { 8, 9 },
                },
            },
            new Part(typeof(SetStatistictsToServer)),
            new Part(typeof(SettingsButtons)),
            new Part(typeof(ShareAnimationToServer)),
            new Part(typeof(ShareVoteAnimation)),
            new Part(typeof(ShopAnimationManager)) { Values = { ["ShopAnimator"] = ShopAnimator } },
            new Part(typeof(ShopDeactivationController)) { Inactive = new[] { "ShopPage" } },
            new Part(typeof(StatisticsScript))
            {
                Inactive = new[] { "NoInternetAccess" },
                // The feedback mail goes to the SMTP server on this machine (see README).
                Values =
                {
                    ["_dialoguePopUp"] = ObjectOf(typeof(DialoguePopup)), ["smtpHost"] = "127.0.0.1",
                    ["sender"] = "game@localhost", ["receiver"] = "feedback@localhost", ["smtpPassword"] = "feedback",
                },
            },
            new Part(typeof(Studio))
            {
                Inactive = new[] { "NoMoneyPopUp", "NoMoreUpgradesPopUp" },
                Lengths = { ["PopUpEmptyStars"] = 5, ["PopUpStars"] = 5 },
                Values =
                {
                    ["MaxNumberOfUpgrades"] = 2, ["EquipmentSample"] = Prefab("Equipment", typeof(SelectEquipment)), ["Studios"] = Group("Studios"), ["BusyStudios"] = Group("BusyStudios"),
                    ["SelectedUpgradesList"] = (Func<object>)(() => new List<int>()),
                },
            },
            new Part(typeof(StudioEntryController)) { Values = { ["BusyStudios"] = Group("BusyStudios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)) } },
            new Part(typeof(TapsellInitilization)),
            new Part(typeof(TimeManager)) { Values = { ["timeConvertor"] = 1f } },
            new Part(typeof(ToggleColor)) { Values = { ["selectedColor"] = Color.white, ["deselectedColor"] = Color.grey }, Lengths = { ["options"] = 3 } },
            new Part(typeof(ToggleOptions)) { Lengths = { ["optionsGameImage"] = 5 } },
            new Part(typeof(TogglePages)) { Lengths = { ["enabledSprites"] = 3, ["disabledSprites"] = 3, ["optionsGameObjects"] = 3 } },
            Tab(typeof(TogglePages), 1, "enabledSprites", "disabledSprites", "optionsGameObjects"), Tab(typeof(TogglePages), 2, "enabledSprites", "disabledSprites", "optionsGameObjects"),
            new Part(typeof(ToggleSprites)) { Values = { ["enabledColor"] = Color.white, ["disabledColor"] = Color.grey }, Lengths = { ["optionsGameObjects"] = 3 } },
            Tab(typeof(ToggleSprites), 1, "enabledColor", "disabledColor", "optionsGameObjects"), Tab(typeof(ToggleSprites), 2, "enabledColor", "disabledColor", "optionsGameObjects"),
            new Part(typeof(Tutorial))
            {
                Inactive = new[] { "TutorialQuestDone_go" },
                Values =
                {
                    ["LivePage_toggle"] = FieldOf(typeof(LivePageInitializer), "LivePageBtn_toggle"), ["AgencyPage_toggle"] = FieldOf(typeof(LivePageInitializer), "AgencyPagebtn_toggle"),
                    ["QuestRewardsAmount"] = new[] { 1000, 20, 20, 20, 20 },
                    ["WorkingFirstStudioScript"] = (Func<object>)(() => ((BusySudio[])Group("BusyStudios")(typeof(BusySudio[])))[0]),
                    // The first studio's pay button, and the buttons of the wizard's second page (the clip's actions).
                    ["WorkingStudio_btn"] = (Func<object>)(() => ((BusySudio[])Group("BusyStudios")(typeof(BusySudio[])))[0].WatchAdButton),
                    ["Studio_Page2Content"] = FieldOf(typeof(AnimationEditor), "ActionsParent_trf"),
                },
                // The tutorial's Yes is the dialog's.
                Pressed = { ["DialoguePopupOnYes"] = c => sceneComponents.OfType<DialoguePopup>().First().Yes_btn.GetComponent<UnityEngine.UI.Button>().onClick.Invoke() },
                Listeners =
                {
                    ["FirstAgencyItem"] = "AgencyPage.ItemClicked 0", ["Fastforward_btn"] = "FastForward.FastForwardClicked",
                    ["StudioFirstFloor_btn"] = "EachStudioStat.ChoseStudio 1;Studio.SetActive true;Studio.FirstInitialize;CreateTelePagesBtns.StartingNewVideo;AnimationEditor.OnPopupEnabled",
                    ["Studio_Next_btn"] = "CreateTelePagesBtns.nextPagePressed", ["Studio_CookingCategory_btn"] = "Studio.SetCatagory Cooking",
                    ["Studio_TeleLength_btn"] = "Studio.SetLengthOfEachEpisodes 1", ["Studio_TeleEpisode_btn"] = "Studio.SetNumberOfEpisodes 3",
                    ["ReadyToArchiveFloor_btn"] = "ReadyToArchiveStudio.SaveFinalTelecast",
                    ["Equipment_btn"] = "BuyEquipmentBtn.SetActive true", ["EquipmentNext_btn"] = "BuyEquipmentBtn.NextBtnClicked", ["EquipmentBuy_btn"] = "BuyEquipmentBtn.BuyEquipment",
                    ["EquipmentClose_btn"] = "BuyEquipmentBtn.SetActive false", ["Shop_btn"] = "ShopDeactivationController.StartShopping",
                    ["LivePage_toggle"] = "ToggleOptions.ChangeSprite 0", ["AgencyPage_toggle"] = "ToggleOptions.ChangeSprite 1", ["StudioPage_toggle"] = "ToggleOptions.ChangeSprite 2",
                    ["ControlPage_toggle"] = "ToggleOptions.ChangeSprite 3", ["ReputationPage_toggle"] = "ToggleOptions.ChangeSprite 4",
                },
            },
            // The scene runs Tutorial's Update (above) before NewDragAndDrop's: on the release that ends the tutorial's drag,
            // TutorialDrop places the held show before NewDragAndDrop handles the release.
            new Part(typeof(NewDragAndDrop))
            {
                Inactive = new[] { "UnDropableObject" },
                Values =
                {
                    ["Popup"] = ObjectOf(typeof(DialoguePopup)),
                    ["Length1"] = ScheduleTile(1), ["Length2"] = ScheduleTile(2), ["Length3"] = ScheduleTile(3), ["Commercial"] = ScheduleTile(1),
                    ["ArchiveMenu"] = Screen("ArchiveMenu"), ["ArchiveListCollider"] = Screen("ArchiveListCollider"), ["ScheduleListCollider"] = Screen("ScheduleListCollider"),
                    ["MyArchiveListScroll"] = Screen("ArchiveScroll"), ["MyScheduleListScroll"] = Screen("ScheduleScroll"),
                },
            },
            // After NewDragAndDrop, whose Awake sets DialoguePopup.DialoguePopupScript, which CommercialSugestion's OnEnable reads.
            new Part(typeof(CommercialSugestion)) { Inactive = new[] { "ArchiveIsFullPopup" }, Values = { ["CommercialGameObject"] = ArchiveCard, ["Popup"] = ObjectOf(typeof(DialoguePopup)), ["MinGem"] = 1, ["MaxGem"] = 11 } },
            new Part(typeof(UnderConstructionStudio))
            {
                Active = false, Values = { ["Studios"] = Group("Studios") },
                Pressed = { ["WatchAdButton"] = c => { ((UnderConstructionStudio)c).PayGem(); ((GameObject)ObjectOf(typeof(DialoguePopup))()).SetActive(true); } },
            },
            new Part(typeof(UnderConstructionStudioController)) { Values = { ["Studios"] = Group("Studios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)) } },
            new Part(typeof(graph))
            {
                // One sprite per pair of view bands, named "from-to" as the graph looks them up.
                Values = { ["GSprites"] = (Func<object>)(() => (from a in Enumerable.Range(1, 5) from b in Enumerable.Range(1, 5) select new Sprite { name = a + "-" + b }).ToList()) },
            },
            new Part(typeof(toggleCupsDescription)) { Values = { ["CupsDescriptions"] = new[] { "Wooden cup: the first rank's reward", "Steam cup", "Magic cup", "Royal cup" } } },
        },
    };

    /// <summary>The folder of the files the game ships (data/), beside the executable.</summary>
    public static string DataFolder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); } }

    static List<Component> sceneComponents = new List<Component>();
    static Dictionary<string, List<GameObject>> groups = new Dictionary<string, List<GameObject>>();
    static Transform sceneContent;

    public static void Load(string name)
    {
        Engine.SceneName = name;
        Animator.Clips = Animations;
        Engine.Wiring = c => Wire(c, new Part(c.GetType()), sceneComponents, c.transform);
        var built = new List<GameObject>();
        var parts = new List<KeyValuePair<Component, Part>>();
        Engine.Suspend();
        var content = Engine.Placeholder("(scene content)", null);
        Engine.SetPlaceholder(content, false);
        sceneContent = content.transform;
        groups = new Dictionary<string, List<GameObject>>();
        screen = null;
        foreach (var part in Table[name])
        {
            var go = new GameObject(part.Type.Name);
            Engine.SetPlaceholder(go, true);
            go.SetActive(part.Active);
            if (part.Nested)
            {
                go.transform.SetParent(Engine.Placeholder(part.Type.Name + " (parent)", null).transform);
                Engine.Placeholder("drop-down", go.transform.parent).SetActive(false);
            }
            parts.Add(new KeyValuePair<Component, Part>(go.AddComponent(part.Type), part));
            built.Add(go.transform.root.gameObject);
        }
        sceneComponents = parts.Select(x => x.Key).ToList();
        foreach (var p in parts) Wire(p.Key, p.Value, sceneComponents, content.transform);
        foreach (var p in parts)
            foreach (var l in p.Value.Listeners)
            {
                string handlers = l.Value;
                object field = Engine.SerializedFields(p.Key.GetType()).First(f => f.Name == l.Key).GetValue(p.Key);
                if (field is UnityEngine.UI.Toggle toggle) toggle.onValueChanged.AddListener(on => { if (on) Call(handlers); });
                else ((UnityEngine.UI.Button)field).onClick.AddListener(() => Call(handlers));
            }
        built.Add(content);
        built.AddRange(content.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        Engine.Resume(built.Distinct());
        foreach (var p in parts) foreach (var e in p.Value.Events) ((MonoBehaviour)p.Key).InvokeRepeating(e.Key, e.Value, e.Value);
    }

    /// <summary>Game components no scene holds, with the values they need: the start's `add` puts one on an object of its own.</summary>
    static readonly Part[] Unplaced =
    {
        new Part(typeof(PlayFabManagerServer)),
        new Part(typeof(NewTutorialPattern)) { Lengths = { ["Buttons"] = 17, ["CharacterSprites"] = 22 }, Values = { ["State"] = 1, ["SubState"] = 1 } },
    };

    /// <summary>Puts a component that no scene holds on an object of its own in the current scene, wired as the loader wires the scene's parts.</summary>
    public static void Add(string type)
    {
        var part = Unplaced.FirstOrDefault(p => p.Type.Name == type) ?? throw new Exception("no " + type + " to add");
        Engine.Suspend();
        var go = new GameObject(type);
        Engine.SetPlaceholder(go, true);
        Wire(go.AddComponent(part.Type), part, sceneComponents, go.transform);
        Engine.Resume(new[] { go });
    }

    /// <summary>Runs the handlers a listener names, on the scene's first active component of each type (else the first).</summary>
    static void Call(string handlers)
    {
        foreach (var handler in handlers.Split(';'))
        {
            string[] words = handler.Trim().Split(' ');
            int dot = words[0].LastIndexOf('.');
            var all = Resources.FindObjectsOfTypeAll<Component>().Where(c => c.GetType().Name == words[0].Substring(0, dot)).ToList();
            object target = all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.First();
            string name = words[0].Substring(dot + 1);
            var method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance);
            if (method == null) { target = ((Component)target).gameObject; method = typeof(GameObject).GetMethod(name); }
            var ps = method.GetParameters();
            try { method.Invoke(target, ps.Length == 0 ? null : new[] { Convert.ChangeType(words[1], ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        }
    }

    static bool IsGameComponent(Type t) { return typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Scenes).Assembly; }

    static void Wire(Component component, Part part, List<Component> scene, Transform content)
    {
        foreach (var f in Engine.SerializedFields(component.GetType()).Where(f => f.DeclaringType.Assembly == typeof(Scenes).Assembly))
        {
            string label = component.GetType().Name + "." + f.Name;
            if (part.Values.TryGetValue(f.Name, out var given)) { f.SetValue(component, Resolve(given, f.FieldType)); continue; }
            var t = f.FieldType;
            if (f.GetValue(component) is Array sized && sized.Length > 0)
            {
                // An array the code sizes itself holds the scene's objects in each element.
                for (int i = 0; i < sized.Length; i++)
                    if (sized.GetValue(i) == null) sized.SetValue(Blank(t.GetElementType(), label + "[" + i + "]", scene, content, part), i);
                continue;
            }
            if (f.GetValue(component) != null && !(f.GetValue(component) is ICollection c && c.Count == 0)) continue;
            int length = part.Lengths.TryGetValue(f.Name, out var n) ? n : 10;
            object value;
            if (t == typeof(string)) value = f.IsDefined(typeof(FMODUnity.EventRefAttribute), false) ? "event:/" + label.Replace('.', '/') : "";
            else if (t.IsArray)
            {
                var a = Array.CreateInstance(t.GetElementType(), length);
                for (int i = 0; i < length; i++) a.SetValue(Blank(t.GetElementType(), label + "[" + i + "]", scene, content, part), i);
                value = a;
            }
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < length; i++) list.Add(Blank(t.GetGenericArguments()[0], label + "[" + i + "]", scene, content, part));
                value = list;
            }
            else value = Blank(t, label, scene, content, part);
            if (value != null) f.SetValue(component, value);
        }
        foreach (var p in part.Pressed)
        {
            var o = component.GetType().GetField(p.Key).GetValue(component);
            var press = p.Value;
            ((o as GameObject)?.GetComponent<UnityEngine.UI.Button>() ?? ((Component)o).GetComponent<UnityEngine.UI.Button>()).onClick.AddListener(() => press(component));
        }
    }

    /// <summary>What the scene puts in a field of type t: the scene's component, a placeholder, or a blank value.</summary>
    static object Blank(Type t, string label, List<Component> scene, Transform content, Part part)
    {
        if (IsGameComponent(t)) return scene.FirstOrDefault(t.IsInstanceOfType);
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            var go = Engine.Placeholder(label, content);
            if (part.Inactive.Contains(label.Substring(label.IndexOf('.') + 1))) go.SetActive(false);
            if (t == typeof(GameObject)) return go;
            if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
            return go.AddComponent(t);
        }
        if (typeof(ScriptableObject).IsAssignableFrom(t)) return Sheet(t.Name, t);
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
            o.name = label;
            return o;
        }
        if (t.IsValueType) return Activator.CreateInstance(t);
        if (t == typeof(string)) return "";
        if (t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(t);
        return null;
    }

    /// <summary>A sheet asset: data/sheets/&lt;container&gt;.json read with Unity's rules, else a blank one.</summary>
    public static object Sheet(string container, Type t)
    {
        var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
        asset.name = container;
        string file = Path.Combine(DataFolder, "sheets", container + ".json");
        if (File.Exists(file)) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
        return asset;
    }

    /// <summary>A language file data/lang/&lt;language&gt;.xml as the TextAsset the scene holds.</summary>
    public static TextAsset Lang(string language)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(DataFolder, "lang", language + ".xml"))) { name = language };
    }

    /// <summary>A prefab asset holding these game components, each wired with placeholders of its own.</summary>
    public static Func<object> Prefab(string name, params Type[] components)
    {
        return () =>
        {
            var go = new GameObject(name);
            Engine.SetPlaceholder(go, true);
            Engine.MakeAsset(go);
            foreach (var t in components) Wire(go.AddComponent(t), new Part(t), new List<Component>(), go.transform);
            return go;
        };
    }

    /// <summary>The scene's object that holds the component of type t (for a GameObject field that refers to it).</summary>
    public static Func<object> ObjectOf(Type t)
    {
        return () => sceneComponents.First(t.IsInstanceOfType).gameObject;
    }

    /// <summary>The object another scene component's field refers to, for two components that share one object.</summary>
    public static Func<object> FieldOf(Type t, string field)
    {
        return () => t.GetField(field).GetValue(sceneComponents.First(t.IsInstanceOfType));
    }

    /// <summary>The objects of the named group (see Groups), made once a scene, for a GameObject or component array or list.</summary>
    public static Func<Type, object> Group(string name)
    {
        return t =>
        {
            if (!groups.TryGetValue(name, out var objects))
            {
                var many = Groups[name];
                groups[name] = objects = new List<GameObject>();
                var made = new List<Component>();
                for (int i = 0; i < many.Count; i++)
                {
                    var go = Engine.Placeholder(name + "[" + i + "]", sceneContent);
                    go.SetActive(many.Part.Active);
                    objects.Add(go);
                    made.Add(go.AddComponent(many.Part.Type));
                }
                for (int i = 0; i < many.Count; i++)
                {
                    Wire(made[i], many.Part, sceneComponents, objects[i].transform);
                    many.Set(made[i], i);
                }
            }
            var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var items = objects.Select(o => element == typeof(GameObject) ? (object)o : o.GetComponent(element)).ToList();
            if (t.IsArray)
            {
                var a = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                return a;
            }
            var list = (IList)Activator.CreateInstance(t);
            foreach (var x in items) list.Add(x);
            return list;
        };
    }

    /// <summary>The schedule screen's width of a column and height of an hour (a row).</summary>
    public const float ColumnWidth = 300f, Row = 60f;
    static Dictionary<string, GameObject> screen;

    /// <summary>A tile the player drags: tagged "Dragable", with a collider as high as its hours.</summary>
    static Func<object> Tile(Func<object> prefab, int hours)
    {
        return () =>
        {
            var go = (GameObject)prefab();
            go.tag = "Dragable";
            go.AddComponent<BoxCollider2D>().size = new Vector2(ColumnWidth, hours * Row);
            return go;
        };
    }

    /// <summary>An object of the schedule screen, made once a scene, as it lies on the 1080x1920 screen:
    /// the pages Yesterday/Today/Tomorrow (only Today shown), each with its list (YesterdayList, tagged "Yesterday_Parent"...) at
    /// x 0 from y 1800 down, holding 24 hour slots (tagged "Slot", with Slot.Index, an Image and a
    /// collider); the archive's cards (ArchiveMenu) at x 800; the two list colliders in front of them,
    /// and the two lists' ScrollRects. A list field gets the list's slots.</summary>
    static Func<Type, object> Screen(string name)
    {
        return t =>
        {
            if (screen == null)
            {
                screen = new Dictionary<string, GameObject>();
                foreach (var day in new[] { "Yesterday", "Today", "Tomorrow" })
                {
                    var page = screen[day] = Engine.Placeholder(day, sceneContent);
                    page.SetActive(day == "Today");
                    // Where NewShift puts a new day's list (anchored at 261, -1139.5) is x 0, y 1800 too.
                    page.transform.position = new Vector3(-261f, 1800f + 1139.5f, 0);
                    screen[day + "List"] = DayList(day + "List", page.transform);
                    if (day == "Yesterday") screen[day + "List"].tag = "Yesterday_Parent";
                }
                screen["ArchiveMenu"] = NewColumn("ArchiveMenu", sceneContent, 800);
                foreach (var list in new[] { "Schedule", "Archive" })
                {
                    var collider = screen[list + "ListCollider"] = Engine.Placeholder(list + "ListCollider", sceneContent);
                    collider.transform.position = new Vector3(list == "Archive" ? 800 : 0, 1800 - 12 * Row, 0);
                    collider.AddComponent<BoxCollider2D>().size = new Vector2(ColumnWidth, 24 * Row);
                    var scroll = screen[list + "Scroll"] = Engine.Placeholder(list + "Scroll", sceneContent);
                    scroll.AddComponent<UnityEngine.UI.ScrollRect>().content = (RectTransform)screen[list == "Archive" ? "ArchiveMenu" : "TodayList"].transform;
                }
            }
            var go = screen[name];
            if (!t.IsArray) return t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? (object)go.transform : go.GetComponent(t);
            var slots = Array.CreateInstance(t.GetElementType(), 24);
            for (int i = 0; i < 24; i++)
                slots.SetValue(t.GetElementType() == typeof(GameObject) ? (object)go.transform.GetChild(i).gameObject : go.transform.GetChild(i).GetComponent(t.GetElementType()), i);
            return slots;
        };
    }

    /// <summary>A day's list of 24 hour slots, tagged "Slot", with Slot.Index, an Image and a collider.</summary>
    static GameObject DayList(string name, Transform parent)
    {
        var list = NewColumn(name, parent, 0);
        for (int i = 0; i < 24; i++)
        {
            var slot = Engine.Placeholder("Slot" + i, list.transform);
            slot.tag = "Slot";
            slot.AddComponent<Slot>().Index = i;
            slot.AddComponent<UnityEngine.UI.Image>();
            slot.AddComponent<BoxCollider2D>().size = new Vector2(ColumnWidth, Row);
        }
        return list;
    }

    static GameObject NewColumn(string name, Transform parent, float x)
    {
        var go = Engine.Placeholder(name, parent);
        go.transform.position = new Vector3(x, 1800, 0);
        go.AddComponent<Column>();
        return go;
    }

    /// <summary>Unity's vertical layout group, as the schedule's and the archive's lists use it: the
    /// shown children stacked down from the list's position, each as high as its collider (else a row).</summary>
    public class Column : MonoBehaviour
    {
        void LateUpdate()
        {
            float y = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                var box = child.GetComponents<BoxCollider2D>().FirstOrDefault();
                float h = box != null ? box.size.y : Row;
                child.localPosition = new Vector3(0, -y - h / 2, child.localPosition.z);
                y += h;
            }
        }
    }

    static object Resolve(object given, Type t)
    {
        if (given is Func<object> make) return make();
        if (given is Func<Type, object> makeFor) return makeFor(t);
        return given;
    }

    /// <summary>A tile's seventh child is its viewer-comment bubble (a CommentBTN), hidden until a comment comes.</summary>
    static Func<object> WithCommentBubble(Func<object> tile)
    {
        return () =>
        {
            var go = (GameObject)tile();
            var bubble = Engine.Placeholder("Comment", go.transform);
            bubble.transform.SetSiblingIndex(6);
            bubble.AddComponent<CommentBTN>();
            bubble.SetActive(false);
            return go;
        };
    }
}
