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
        public Part(Type type) { Type = type; }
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
            new Part(typeof(LogoutScript)),
            new Part(typeof(LoginScript)) { Inactive = new[] { "ErrorPage" } },
            new Part(typeof(AchivementsInUI)),
            new Part(typeof(AddLikesToServer)),
            new Part(typeof(AgencyPage)),
            new Part(typeof(AnimationEditor)),
            new Part(typeof(AnimationMuter)),
            new Part(typeof(AnimationSfxController)),
            new Part(typeof(Archive)),
            new Part(typeof(ArchiveVideoSignInStudio)),
            new Part(typeof(AvailableHoursHandler)),
            new Part(typeof(BoostersControl)),
            new Part(typeof(BoostersHandler)),
            new Part(typeof(BusyStudioController)),
            new Part(typeof(BusySudio)),
            new Part(typeof(BuyCoinAndGem)),
            new Part(typeof(BuyEquipmentBtn)),
            new Part(typeof(BuyFastForwardEquip)),
            new Part(typeof(BuyStudio)),
            new Part(typeof(CategorizedColoredSlots)),
            new Part(typeof(ChancyPack)),
            new Part(typeof(ChangeAnimationFrame)),
            new Part(typeof(ChannelLogo)),
            new Part(typeof(CheatCodes)),
            new Part(typeof(CoinBehaviour)),
            new Part(typeof(CoinsParentBehaviour)),
            new Part(typeof(CommentBTN)),
            new Part(typeof(CommentNotifyIcon)),
            new Part(typeof(Comments)),
            new Part(typeof(CommercialSugestion)),
            new Part(typeof(ControlsLevelManager)),
            new Part(typeof(CreateTelePagesBtns)),
            new Part(typeof(CreditsScrolling)),
            new Part(typeof(DailyQuest)),
            new Part(typeof(DailyReward)),
            new Part(typeof(DarkRoomSwitch)),
            new Part(typeof(DataHandler)),
            new Part(typeof(DeactiveNewIcon)),
            new Part(typeof(DeleteTelecast)),
            new Part(typeof(DialoguePopup)),
            new Part(typeof(DialoguePopupAd)),
            new Part(typeof(EachStudioStat)),
            new Part(typeof(FastForward)),
            new Part(typeof(FirstInitial)),
            new Part(typeof(FirstTimeTutorialOtherPages)),
            new Part(typeof(FriendListButtonsController)),
            new Part(typeof(FriendsScript)),
            new Part(typeof(GetPlayersIDList)),
            new Part(typeof(GiveFirstRewardInChancyPack)),
            new Part(typeof(InGameLoadingTimeOut)),
            new Part(typeof(InternetConnectionTest)),
            new Part(typeof(InvestmentsControl)),
            new Part(typeof(InviteFriendManager)),
            new Part(typeof(LivePageInitializer)),
            new Part(typeof(ChangeLoadingTexts)),
            new Part(typeof(LocalizationManager)),
            new Part(typeof(MakeupRoom)),
            new Part(typeof(MusicAndSFXVolumeMenu)),
            new Part(typeof(MusicController)),
            new Part(typeof(NewDragAndDrop)),
            new Part(typeof(NewShift)),
            new Part(typeof(NewsPopup)),
            new Part(typeof(NumberOfStudiosController)),
            new Part(typeof(OfflineNotification)),
            new Part(typeof(OnlineDataManagmentScript)),
            new Part(typeof(OpenCloseArchive)),
            new Part(typeof(OpenCloseExtrabtn)),
            new Part(typeof(PlayAnimation)),
            new Part(typeof(PlayAnimationInfo)),
            new Part(typeof(PlayFriendSharedAnimation)),
            new Part(typeof(PlayGifAnimation)),
            new Part(typeof(PlaySharedAnimation)),
            new Part(typeof(PlayTelecast)),
            new Part(typeof(QuestsController)),
            new Part(typeof(QuestPrefabVarHolder)),
            new Part(typeof(Ranking)),
            new Part(typeof(ReadyToArchiveStudio)),
            new Part(typeof(Record)),
            new Part(typeof(ResetTextForInputField)),
            new Part(typeof(DeleteSaved)),
            new Part(typeof(SaveControls)),
            new Part(typeof(SaveList)),
            new Part(typeof(ScrollbarReset)),
            new Part(typeof(SelectEquipment)),
            new Part(typeof(SendAnalytics)),
            new Part(typeof(SetChannelLogoAndName)),
            new Part(typeof(SetStatistictsToServer)),
            new Part(typeof(SettingsButtons)),
            new Part(typeof(ShareAnimationToServer)),
            new Part(typeof(ShareVoteAnimation)),
            new Part(typeof(ShopAnimationManager)),
            new Part(typeof(ShopDeactivationController)),
            new Part(typeof(Slot)),
            new Part(typeof(StatisticsScript)),
            new Part(typeof(Studio)),
            new Part(typeof(StudioEntryController)),
            new Part(typeof(TapsellInitilization)),
            new Part(typeof(TelecastBackAndColorSet)),
            new Part(typeof(TelecastInfoController)),
            new Part(typeof(TimeManager)),
            new Part(typeof(ToggleColor)),
            new Part(typeof(ToggleOptions)),
            new Part(typeof(TogglePages)),
            new Part(typeof(ToggleSprites)),
            new Part(typeof(Tutorial)),
            new Part(typeof(UnderConstructionStudio)),
            new Part(typeof(UnderConstructionStudioController)),
            new Part(typeof(graph)),
            new Part(typeof(toggleCupsDescription)),
        },
    };

    /// <summary>The folder of the files the game ships (data/), beside the executable.</summary>
    public static string DataFolder { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"); } }

    static List<Component> sceneComponents = new List<Component>();

    public static void Load(string name)
    {
        Engine.SceneName = name;
        Engine.Wiring = c => Wire(c, new Part(c.GetType()), sceneComponents, c.transform);
        var built = new List<GameObject>();
        var parts = new List<KeyValuePair<Component, Part>>();
        Engine.Suspend();
        var content = Engine.Placeholder("(scene content)", null);
        Engine.SetPlaceholder(content, false);
        foreach (var part in Table[name])
        {
            var go = new GameObject(part.Type.Name);
            Engine.SetPlaceholder(go, true);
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
            if (f.GetValue(component) != null && !(f.GetValue(component) is ICollection c && c.Count == 0)) continue;
            var t = f.FieldType;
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

    static object Resolve(object given, Type t)
    {
        if (given is Func<object> make) return make();
        return given;
    }
}
