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
        public Part(Type type) { Type = type; }
    }

    /// <summary>The telecast tiles of the schedules, and the archive's cards, which can also be deleted.</summary>
    static readonly Func<object> ScheduleTile = Prefab("Telecast", typeof(TelecastBackAndColorSet), typeof(TelecastInfoController));
    static readonly Func<object> ArchiveCard = Prefab("ArchiveTelecast", typeof(TelecastBackAndColorSet), typeof(TelecastInfoController), typeof(DeleteTelecast));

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
        ["Studios"] = new Many { Count = 7, Part = new Part(typeof(EachStudioStat)) { Active = false }, Set = (c, i) => ((EachStudioStat)c).StudioNumber = i + 1 },
        ["BusyStudios"] = new Many
        {
            Count = 7,
            Part = new Part(typeof(BusySudio)) { Active = false, Values = { ["BusyStudios"] = Group("BusyStudios"), ["FinishedStudios"] = Group("FinishedStudios") } },
            Set = (c, i) => { ((BusySudio)c).StudioNumber = i + 1; ((BusySudio)c).FinishedStudio = ((BusySudio)c).FinishedStudios[i]; },
        },
        ["FinishedStudios"] = new Many
        {
            Count = 7,
            Part = new Part(typeof(ReadyToArchiveStudio))
            {
                Active = false,
                Values = { ["Studios"] = Group("Studios"), ["Length1"] = ArchiveCard, ["Length2"] = ArchiveCard, ["Length3"] = ArchiveCard },
            },
            Set = (c, i) => ((ReadyToArchiveStudio)c).StudioNumber = i + 1,
        },
        ["Coins"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false }, Set = (c, i) => ((CoinBehaviour)c).IsCoin = true },
        ["Gems"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false }, Set = (c, i) => ((CoinBehaviour)c).IsGem = true },
        ["Fans"] = new Many { Count = 10, Part = new Part(typeof(CoinBehaviour)) { Active = false } },
    };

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
                Lengths = { ["AnimationAction_clips"] = 8, ["AnimationAction_audios"] = 8, ["AnimationBackG_spt"] = 6, ["AnimationStars_spt"] = 6, ["AnimationTools_spt"] = 5 },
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
                Values = { ["TelecastLength1"] = ArchiveCard, ["TelecastLength2"] = ArchiveCard, ["TelecastLength3"] = ArchiveCard },
            },
            new Part(typeof(AnimationEditor)),
            new Part(typeof(AnimationMuter)),
            new Part(typeof(AnimationSfxController)),
            new Part(typeof(Archive)) { Values = { ["Length1"] = ArchiveCard, ["Length2"] = ArchiveCard, ["Length3"] = ArchiveCard, ["Commercial"] = ArchiveCard } },
            new Part(typeof(ArchiveVideoSignInStudio)) { Active = false },
            new Part(typeof(AvailableHoursHandler)),
            new Part(typeof(BoostersControl)) { Active = false },
            new Part(typeof(BoostersHandler)),
            new Part(typeof(BusyStudioController)) { Values = { ["Studios"] = Group("Studios"), ["BusyStudios"] = Group("BusyStudios") } },
            new Part(typeof(BuyCoinAndGem)),
            new Part(typeof(BuyEquipmentBtn)) { Active = false },
            new Part(typeof(BuyFastForwardEquip)) { Active = false },
            new Part(typeof(BuyStudio)) { Active = false },
            new Part(typeof(CategorizedColoredSlots)),
            new Part(typeof(ChancyPack)),
            new Part(typeof(ChangeAnimationFrame)),
            new Part(typeof(CheatCodes)),
            new Part(typeof(CoinsParentBehaviour)) { Values = { ["AllCoins"] = Group("Coins"), ["AllFans"] = Group("Fans"), ["AllGems"] = Group("Gems") } },
            new Part(typeof(CommentBTN)),
            new Part(typeof(CommentNotifyIcon)),
            new Part(typeof(Comments))
            {
                Values = { ["minGapTime"] = 30, ["maxGapTime"] = 90, ["minGainCoin"] = 5, ["maxGainCoin"] = 20, ["GapTime_outGame"] = 600, ["maxCommentNo"] = 20 },
            },
            new Part(typeof(CommercialSugestion)) { Values = { ["CommercialGameObject"] = ArchiveCard } },
            new Part(typeof(ControlsLevelManager)),
            new Part(typeof(CreateTelePagesBtns)),
            new Part(typeof(CreditsScrolling)) { Active = false },
            new Part(typeof(DailyQuest)),
            new Part(typeof(DailyReward)),
            new Part(typeof(DarkRoomSwitch)),
            new Part(typeof(DeactiveNewIcon)),
            new Part(typeof(DialoguePopup))
            {
                Active = false,
                Values = { ["Studios"] = Group("Studios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)), ["MaxAdNumber"] = 5 },
            },
            new Part(typeof(DialoguePopupAd)),
            new Part(typeof(FastForward)),
            new Part(typeof(FirstInitial)),
            new Part(typeof(FirstTimeTutorialOtherPages)),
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
            new Part(typeof(InvestmentsControl)) { Active = false },
            new Part(typeof(InviteFriendManager))
            {
                Inactive = new[] { "FriendInviteGameObject", "CheckInternetPopUp" },
                Values = { ["DialogPopUpGameObject"] = ObjectOf(typeof(DialoguePopup)), ["GemReward"] = 10 },
            },
            new Part(typeof(LivePageInitializer)),
            new Part(typeof(MakeupRoom)),
            new Part(typeof(MusicAndSFXVolumeMenu)),
            new Part(typeof(MusicController)),
            new Part(typeof(NewDragAndDrop)) { Values = { ["Length1"] = ScheduleTile, ["Length2"] = ScheduleTile, ["Length3"] = ScheduleTile, ["Commercial"] = ScheduleTile } },
            new Part(typeof(NewShift)),
            new Part(typeof(NewsPopup)),
            new Part(typeof(NumberOfStudiosController)) { Values = { ["AllStudios"] = Group("Studios"), ["NewStudioButton"] = ObjectOf(typeof(BuyStudio)) } },
            new Part(typeof(OfflineNotification)),
            new Part(typeof(OnlineDataManagmentScript)),
            new Part(typeof(OpenCloseArchive)),
            new Part(typeof(PlayAnimation)),
            new Part(typeof(PlayAnimationInfo)),
            new Part(typeof(PlayFriendSharedAnimation)),
            new Part(typeof(PlayGifAnimation)),
            new Part(typeof(PlaySharedAnimation)),
            new Part(typeof(PlayTelecast))
            {
                Lengths = { ["YesterdaySlots"] = 24, ["TodaySlots"] = 24, ["TomorrowSlots"] = 24 },
                Values = { ["Length1"] = ScheduleTile, ["Length2"] = ScheduleTile, ["Length3"] = ScheduleTile, ["Commercial"] = ScheduleTile },
            },
            new Part(typeof(QuestsController)) { Values = { ["QuestPrefab"] = Prefab("Quest", typeof(QuestPrefabVarHolder)) } },
            new Part(typeof(Ranking))
            {
                // Two reward slots on the page and two pack slots in the end-of-week popup.
                Inactive = new[] { "RankEndPopup" },
                Lengths = { ["RewardsGameObject"] = 2, ["RewardsImage"] = 2, ["RewardsText"] = 2, ["GainedPacImage"] = 2, ["GainedPackText"] = 2 },
            },
            new Part(typeof(Record)),
            new Part(typeof(ResetTextForInputField)),
            new Part(typeof(SaveControls)),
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
            new Part(typeof(ShopAnimationManager)),
            new Part(typeof(ShopDeactivationController)),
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
            new Part(typeof(Studio)) { Active = false, Values = { ["EquipmentSample"] = Prefab("Equipment", typeof(SelectEquipment)) } },
            new Part(typeof(StudioEntryController)) { Values = { ["BusyStudios"] = Group("BusyStudios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)) } },
            new Part(typeof(TapsellInitilization)),
            new Part(typeof(TimeManager)) { Values = { ["timeConvertor"] = 1f } },
            new Part(typeof(ToggleColor)),
            new Part(typeof(ToggleOptions)),
            new Part(typeof(TogglePages)),
            new Part(typeof(ToggleSprites)),
            new Part(typeof(Tutorial)),
            new Part(typeof(UnderConstructionStudio)) { Active = false, Values = { ["Studios"] = Group("Studios") } },
            new Part(typeof(UnderConstructionStudioController)) { Values = { ["Studios"] = Group("Studios"), ["UnderConstructionStudios"] = ObjectOf(typeof(UnderConstructionStudio)) } },
            new Part(typeof(graph))
            {
                // One sprite per pair of view bands, named "from-to" as the graph looks them up.
                Values = { ["GSprites"] = (Func<object>)(() => (from a in Enumerable.Range(1, 5) from b in Enumerable.Range(1, 5) select new Sprite { name = a + "-" + b }).ToList()) },
            },
            new Part(typeof(toggleCupsDescription)),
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
        Engine.Wiring = c => Wire(c, new Part(c.GetType()), sceneComponents, c.transform);
        var built = new List<GameObject>();
        var parts = new List<KeyValuePair<Component, Part>>();
        Engine.Suspend();
        var content = Engine.Placeholder("(scene content)", null);
        Engine.SetPlaceholder(content, false);
        sceneContent = content.transform;
        groups = new Dictionary<string, List<GameObject>>();
        foreach (var part in Table[name])
        {
            var go = new GameObject(part.Type.Name);
            Engine.SetPlaceholder(go, true);
            go.SetActive(part.Active);
            parts.Add(new KeyValuePair<Component, Part>(go.AddComponent(part.Type), part));
            built.Add(go);
        }
        sceneComponents = parts.Select(x => x.Key).ToList();
        foreach (var p in parts) Wire(p.Key, p.Value, sceneComponents, content.transform);
        built.Add(content);
        built.AddRange(content.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        Engine.Resume(built.Distinct());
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
            if (t == typeof(string)) value = "";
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

    static object Resolve(object given, Type t)
    {
        if (given is Func<object> make) return make();
        if (given is Func<Type, object> makeFor) return makeFor(t);
        return given;
    }
}
