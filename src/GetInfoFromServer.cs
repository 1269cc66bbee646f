/*
 * Drives the loading screen. It logs the device into PlayFab and compares each server table
 * version with the version kept in PlayerPrefs, downloading only the tables that changed. It also
 * checks the app version and any server-side save, then loads "Main Scene". Start resets state and
 * calls Login, whose callback runs the CheckTables cloud script; GetCloudTables then starts the
 * app-version and user-data requests and one Start/Get cloud-script pair per stale table. Each
 * pair stores its values through DataAccessManager, writes the new version number and raises its
 * own Done flag. Update polls those flags plus final and CheckFirstVersion every frame, and once
 * all are set it loads the scene, shows the restore-data popup or shows the forced-update popup;
 * an offline start, a failed login and the 45-second timeout skip straight to the scene.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PlayFab;
using PlayFab.Json;
using Newtonsoft.Json;
using PlayFab.ClientModels;
/// <summary>
/// All loading state lives in instance fields shared by Start, Update and the PlayFab callbacks.
/// The table callbacks only store values and raise flags, and Update decides when to move on. The
/// exceptions are an offline start, a failed login and a restore through setDataInGame, which load
/// the scene themselves.
/// </summary>
public class GetInfoFromServer : MonoBehaviour
{
    // ---------------------public Datas-----------------------
    public GameObject ConnectionError;
    public string[] LoadingTips;
    /// <summary>
    /// fillAmount starts at 0 and is nudged toward about 0.8 by Update while requests are pending.
    /// It is set to 1 just before each call that loads Main Scene.
    /// </summary>
    public Image LoadingProgressBar;
    public Ranking RankingScript;
    // ---------------------private Datas-----------------------
    private bool NewsDone;
    private bool CookingDone;
    private bool CartoonDone;
    private bool SportDone;
    private bool MusicDone;
    private bool GameShowDone;
    private bool FirstTimeParametersDone;
    private bool LevelUpVariablesDone;
    private bool CommentsParametersDone;
    private bool GeneralParametersDone;
    private bool StudioParametersDone;
    private bool SpecialQuestsDone;
    private bool ShopDone;
    private bool RankingRewardsDone;
    private bool EnglishNewsPopupDone;
    private bool PersianNewsPopupDone;

    private Category.CategoryName newspreTelesGood;
    private Category.CategoryName newspreTelesBad;

    private Category.CategoryName cookingpreTelesGood;
    private Category.CategoryName cookingpreTelesBad;

    private Category.CategoryName cartoonpreTelesGood;
    private Category.CategoryName cartoonpreTelesBad;

    private Category.CategoryName sportpreTelesGood;
    private Category.CategoryName sportpreTelesBad;

    private Category.CategoryName musicpreTelesGood;
    private Category.CategoryName musicpreTelesBad;

    private Category.CategoryName gameShowpreTelesGood;
    private Category.CategoryName gameShowpreTelesBad;

    private Category.CategoryName commercialspreTelesGood;
    private Category.CategoryName commercialsTelesBad;

    /// <summary>
    /// Each table has a pair: the raw version object read from the CheckTables result and its Int16
    /// conversion. GetCloudTables fills both before it starts a download, and the matching Get
    /// callback later writes the int to PlayerPrefs, so these fields carry the version across the
    /// asynchronous gap.
    /// </summary>
    private int TempVersionNews;
    private object TempVersionTableNews;

    private int TempVersionCooking;
    private object TempVersionTableCooking;

    private int TempVersionCartoon;
    private object TempVersionTableCartoon;

    private int TempVersionSport;
    private object TempVersionTableSport;

    private int TempVersionMusic;
    private object TempVersionTableMusic;

    private int TempVersionGameShow;
    private object TempVersionTableGameShow;

    private int TempVersionFirstTimeParameters;
    private object TempVersionTabFirstTimeParameters;

    private int TempVersionLevelUpVariables;
    private object TempVersionTabLevelUpVariables;

    private int TempVersionCommentsParameters;
    private object TempVersionTabCommentsParameters;

    private int TempVersionGeneralParameters;
    private object TempVersionTabGeneralParameters;

    private int TempVersionStudioParameters;
    private object TempVersionTabStudioParameters;

    private int TempVersionSpecialQuests;
    private object TempVersionTabSpecialQuests;

    private int TempVersionShop;
    private object TempVersionTabShop;

    private int TempVersionRankingReward;
    private object TempVersionTabRankingReward;

    private int TempVersionEnglishNewsPopup;
    private object TempVersionTabEnglishNewsPopup;

    private int TempVersionPersianNewsPopup;
    private object TempVersionTabPersianNewsPopup;

    /// <summary>
    /// Static, so they can be read without an instance of this component. PlayFabId is filled by
    /// the login callback and is the ID the user-data request asks for. Start resets isLogined but
    /// not isnew, so once a new account has been created isnew stays true for the rest of the
    /// session.
    /// </summary>
    public static bool isLogined = false;
    public static string PlayFabId = null;
    public static bool isnew = false;

    /// <summary>
    /// Seconds accumulated in Update, and only while the network is reachable. TimeoutTimer counts
    /// from Start toward the 45-second cut-off; ProgressTimer paces the bar and goes back to 0
    /// after each step.
    /// </summary>
    float TimeoutTimer = 0;
    float ProgressTimer = 0;
    // --------------------Login-----------------------
    void Start()
    {
        // A missing or zero TutorialState wipes every PlayerPrefs key, including the stored table
        // versions and PlayFabID. GetCloudTables then finds no version keys and downloads all
        // sixteen tables again.
        if (!PlayerPrefs.HasKey("TutorialState") || PlayerPrefs.GetInt("TutorialState") == 0)
        {
            PlayerPrefs.DeleteAll();
        }
        // Puts the bar, both timers, isLogined and all sixteen Done flags back to their starting
        // values. The public fields final, CheckFirstVersion, CheckData and showPop are not
        // touched here, so they begin with whatever value the component was given.
        LoadingProgressBar.fillAmount = 0f;
        TimeoutTimer = 0;
        ProgressTimer = 0;
        isLogined = false;
        NewsDone = false;
        CookingDone = false;
        CartoonDone = false;
        SportDone = false;
        MusicDone = false;
        GameShowDone = false;
        FirstTimeParametersDone = false;
        LevelUpVariablesDone = false;
        CommentsParametersDone = false;
        GeneralParametersDone = false;
        StudioParametersDone = false;
        SpecialQuestsDone = false;
        ShopDone = false;
        RankingRewardsDone = false;
        EnglishNewsPopupDone = false;
        PersianNewsPopupDone = false;

        // With no network the scene loads at once with whatever tables and settings PlayerPrefs
        // already holds. No login, version check or restore offer happens on this path.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Login();
        }
        else
        {
            LoadingProgressBar.fillAmount = 1f;
            SceneManager.LoadScene("Main Scene");
            Debug.Log("(Offline)Loading");
        }
    }


    void Update()
    {
        // All timing sits inside this check. While reachability reports NotReachable neither timer
        // advances, the bar stops and the gate below is not evaluated, so the loading pauses until
        // the network returns.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            TimeoutTimer += Time.deltaTime;
            ProgressTimer += Time.deltaTime;
            // The bar grows by 0.02 per step, with at least 0.1 seconds between steps because the
            // timer resets after each one. From 0 it takes about 40 steps, roughly four seconds or
            // more, to reach 0.8, and it stays there until a scene load sets it to 1.
            if (ProgressTimer > .1 && LoadingProgressBar.fillAmount < .8f)
            {
                LoadingProgressBar.fillAmount += .02f;
                ProgressTimer = 0;
            }
            // 45 seconds is the limit while neither popup is showing. A failed table download only
            // logs its error and never sets its Done flag, so this timeout is the way out of such a run.
            if (TimeoutTimer > 45f && !ForcePopUp.activeSelf && !DataPopUp.activeSelf)
            {
                LoadingProgressBar.fillAmount = 1f;
                SceneManager.LoadScene("Main Scene");
                Debug.Log("(Offline)Connection Timeout. You are offline");
            }
            // The gate needs all sixteen table flags plus two more: final, set when the user-data
            // request has answered, and CheckFirstVersion, set when the app-version request has
            // answered. Both requests are started only from GetCloudTables. If the CheckTables
            // cloud script fails, none of these is ever set and only the timeout above leaves the
            // scene.
            if (NewsDone && CookingDone && CartoonDone && SportDone && MusicDone && GameShowDone && FirstTimeParametersDone && LevelUpVariablesDone &&
                CommentsParametersDone && GeneralParametersDone && StudioParametersDone && SpecialQuestsDone && ShopDone && RankingRewardsDone &&
                EnglishNewsPopupDone && PersianNewsPopupDone && final && CheckFirstVersion)
            {
                // CheckVersion chooses between carrying on and the forced-update popup. Its value
                // comes from GetAppVersion; if the title data had no Version entry or the request
                // failed, it keeps its prior value.
                if (CheckVersion)
                {
                    if (CheckData)
                    {
                        // showPop makes the popup open only once; it is cleared right away, so
                        // later frames do nothing while the user decides. OnNoData clears
                        // CheckData, and the next frame takes the load branch below. OnYesData
                        // restores the data and loads the scene itself.
                        if (showPop)
                        {
                            DataPopUp.SetActive(true);
                            showPop = false;
                        }
                    }
                    else
                    {
                        // Reached when the version is accepted and there is no server save to
                        // offer. That happens when none was found, when the user declined it, or
                        // when the id entry was none.
                        LoadingProgressBar.fillAmount = 1f;
                        SceneManager.LoadScene("Main Scene");
                        Debug.Log("Loading");
                    }
                }
                else
                {
                    // Runs on every frame once the gate holds. While this popup is active the
                    // timeout check above is skipped, so the loading scene cannot leave on its
                    // own.
                    ForcePopUp.SetActive(true);
                }
            }
        }
    }

    #region "App's Version Recieving"
    /// <summary>
    /// Set by GetAppVersion: true when this build equals or is newer than the title data Version,
    /// false when it is older.
    /// </summary>
    public bool CheckVersion;
    /// <summary>
    /// Means only that the app-version request has returned, with success or with an error. The
    /// gate in Update waits for it before reading CheckVersion.
    /// </summary>
    public bool CheckFirstVersion;
    public GameObject DataPopUp;
    public GameObject ForcePopUp;
    /// <summary>
    /// Receives the deserialized server save in setDataInGame. Each value is copied out of it only
    /// when its matching _flag field is true.
    /// </summary>
    public GameDatas gc;
    /// <summary>
    /// Fetches the title data and compares its Version string with Application.version, part by
    /// part as integers. The answer arrives asynchronously, so the result goes into CheckVersion
    /// and completion is signalled through CheckFirstVersion instead of a return value.
    /// </summary>
    public void GetAppVersion()
    {

        string[] s_ver = null;
        // Both version strings are expected in dot-separated integer form such as 1.4.2. The app
        // string is split before the request so the callback can index it.
        string[] s_appVer = Application.version.Split('.');
        List<int> ver = new List<int>();
        List<int> appVer = new List<int>();
        // A GetTitleDataRequest with no keys asks for all title data of the title. Only the
        // Version entry is read from it.
        PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(),
            result =>
            {
                // With no Version entry CheckVersion is left unchanged, yet CheckFirstVersion is
                // still set below. The gate then proceeds with whatever CheckVersion already held.
                if (result.Data == null || !result.Data.ContainsKey("Version"))
                {
                    Debug.Log("No App Version");
                }
                else
                {

                    Debug.Log("App Version: " + result.Data["Version"]);
                    Debug.Log("App in game version: " + Application.version);
                    s_ver = result.Data["Version"].Split('.');
                    // Runs once per part of the server string and parses the app part at the same
                    // index. Every part must be a plain integer, and the app version needs at
                    // least as many parts as the server's. The server's needs at least three for
                    // the comparisons below. Otherwise Parse or the indexing throws before
                    // CheckVersion or CheckFirstVersion is assigned in this callback.
                    for (int i = 0; i < s_ver.Length; i++)
                    {
                        int a = Int32.Parse(s_ver[i]);
                        int b = Int32.Parse(s_appVer[i]);
                        ver.Add(a);
                        appVer.Add(b);
                    }
                    // Compares major, then minor, then patch. With server 1.2.3, app 1.2.3 passes
                    // here and app 1.2.5 falls through to the final else, also valid. App 1.1.9 is
                    // rejected by the minor check and app 0.9.9 by the major check. A fourth part,
                    // if present, is parsed but never compared.
                    if (appVer[0] == ver[0] && appVer[1] == ver[1] && appVer[2] == ver[2])
                    {
                        CheckVersion = true;
                        Debug.Log("App Version is valid");
                    }
                    else if (appVer[0] < ver[0])
                    {
                        // Any lower major number counts as older, whatever the minor and patch
                        // are; for example app 1.9.9 against server 2.0.0.
                        CheckVersion = false;
                        Debug.Log("App Version is not valid");
                    }
                    else if (appVer[0] == ver[0] && appVer[1] == ver[1] && appVer[2] < ver[2])
                    {
                        // Same major and minor with a lower patch; for example app 1.2.2 against
                        // server 1.2.3.
                        CheckVersion = false;
                        Debug.Log("App Version is not valid");
                    }
                    else if (appVer[0] == ver[0] && appVer[1] < ver[1])
                    {
                        // Same major with a lower minor, whatever the patch; for example app 1.1.9
                        // against server 1.2.0.
                        CheckVersion = false;
                        Debug.Log("App Version is not valid");
                    }
                    else
                    {
                        // Left with every case where the app is ahead. That is a higher major (app
                        // 2.0.0 against 1.9.9), the same major with a higher minor, or the same
                        // major and minor with a higher patch.
                        CheckVersion = true;
                        Debug.Log("App Version is valid");
                    }

                }
                // Set after either branch, so a missing Version entry still releases the gate.
                CheckFirstVersion = true;
            },
            error =>
            {
                Debug.Log("Got error getting App Version:");
                Debug.Log(error.GenerateErrorReport());
                // A failed request also releases the gate. CheckVersion then keeps its prior value
                // and still decides between the scene and the forced-update popup.
                CheckFirstVersion = true;
            }
        );
    }
    /// <summary>
    /// Closes the application through Application.Quit, which has no effect when running in the
    /// editor.
    /// </summary>
    public void OnVersionRecive()
    {
        Application.Quit();
    }
    #endregion
    #region "get data from cloud"
    /// <summary>
    /// Shared between the user-data request, Update and the popup buttons. GotServerDataString
    /// holds the raw datas JSON and DeviceId holds the id entry. CheckData says whether a restore
    /// is offered, showPop says whether the popup still has to open, and final says the request has
    /// answered.
    /// </summary>
    public string GotServerDataString;
    public string DeviceId;
    public bool CheckData;
    public bool final;
    public bool showPop;
    /// <summary>
    /// Accepting hides the popup and applies the saved JSON. On success setDataInGame loads the
    /// scene itself, so Update never has to act on this choice.
    /// </summary>
    public void OnYesData()
    {
        DataPopUp.SetActive(false);
        Debug.Log(GotServerDataString);
        setDataInGame(GotServerDataString);
    }
    /// <summary>
    /// Declining only hides the popup and clears CheckData. On the next frame Update finds the gate
    /// still satisfied and loads the scene with the local data untouched.
    /// </summary>
    public void OnNoData()
    {
        DataPopUp.SetActive(false);
        CheckData = false;
    }
    /// <summary>
    /// Reads the player's user data to decide whether a server save should be offered for restore.
    /// A datas entry turns the offer on and an id entry of none turns it back off. final is set on
    /// every outcome, so this request never holds up the gate in Update.
    /// </summary>
    public void GetUserDataForSetInGameData()
    {
        string gotData = string.Empty;
        // Keys left null asks PlayFab for every user-data key of this PlayFabId. The login
        // callback stored that ID before this request was sent.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = PlayFabId,
            Keys = null
        }, result =>
        {
            // No user data, as for a fresh account, leaves CheckData as it was and only marks the
            // request finished.
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
                final = true;
            }
            else
            {
                foreach (var item in result.Data)
                {
                    // Only the value is kept here. It becomes GotServerDataString after the loop,
                    // so the id check below can still cancel the offer.
                    if (item.Key == "datas")
                    {
                        gotData = item.Value.Value;

                        CheckData = true;
                        showPop = true;

                    }
                    // If no id entry arrives, DeviceId keeps its previous value, so the none check
                    // below depends on what the field held before.
                    if (item.Key == "id")
                    {
                        DeviceId = item.Value.Value;
                    }
                    
                }
                Debug.Log("data has been got from server");
                // SetNullForSaveSystem writes id none after a restore. While id stays none, a save
                // that was already applied is not offered again, even though its datas entry is
                // still present.
                if (DeviceId == "none")
                {
                    CheckData = false;
                    showPop = false;
                }
                final = true;
                // Assigned after the loop; it is an empty string when the data held no datas
                // entry.
                GotServerDataString = gotData;
            }
        }, (error) =>
        {
            // On error no new restore offer is made, and final is still set so loading can
            // continue.
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
            final = true;
        });
    }
    /// <summary>
    /// Applies a server save. The JSON becomes a GameDatas object, and each value whose _flag is
    /// true is written to PlayerPrefs or DataAccessManager under its local key. The server id is
    /// then reset to none and Main Scene is loaded. Values whose flag is false keep their local
    /// contents.
    /// </summary>
    public void setDataInGame(string data)
    {
        try
        {
            // A JSON error is only logged; gc keeps its earlier value and the writes below run
            // against that object.
            gc = JsonConvert.DeserializeObject<GameDatas>(data);
            Debug.Log("Class Has Been Set");
        }
        catch (Exception r)
        {
            Debug.Log("Class Has Been Not Set");
            Debug.Log(r.ToString());
        }
        try
        {
            // Each scalar follows the same pattern: write only when the save marks the value as
            // present. For example, a save with Coins_flag true and Coins 500 overwrites the local
            // Coins with 500, while Gems with Gems_flag false keeps the local gem count.
            if (gc.TotalInGamePassedDays_flag) PlayerPrefs.SetInt("TotalInGamePassedDays", gc.TotalInGamePassedDays);
            if (gc.Rank_flag) PlayerPrefs.SetInt("Rank", gc.Rank);
            if (gc.FamePoint_flag) PlayerPrefs.SetInt("FamePoint", gc.FamePoint);
            if (gc.AverageOfAverages_flag) PlayerPrefs.SetFloat("AverageOfAverages", gc.AverageOfAverages);
            if (gc.Coins_flag) PlayerPrefs.SetInt("Coins", gc.Coins);
            if (gc.Gems_flag) PlayerPrefs.SetInt("Gems", gc.Gems);
            if (gc.Level_flag) PlayerPrefs.SetInt("Level", gc.Level);
            if (gc.FanLevel_flag) PlayerPrefs.SetInt("FanLevel", gc.FanLevel);
            if (gc.Xp_flag) PlayerPrefs.SetInt("Xp", gc.Xp);
            if (gc.Fans_flag) PlayerPrefs.SetInt("Fans", gc.Fans);
            if (gc.ChannelName_flag) PlayerPrefs.SetString("ChannelName", gc.ChannelName);
            if (gc.ChannelLogoIndex_flag) PlayerPrefs.SetInt("ChannelLogoIndex", gc.ChannelLogoIndex);

            // Day, month and year are three separate keys, each guarded by its own flag, so a save
            // can restore some of them without the others.
            if (gc.time_day_flag) PlayerPrefs.SetInt("time_day", gc.time_day);
            if (gc.time_mounth_flag) PlayerPrefs.SetInt("time_mounth", gc.time_mounth);
            if (gc.time_year_flag) PlayerPrefs.SetInt("time_year", gc.time_year);

            if (gc.DailyIncomeInvestment_flag) PlayerPrefs.SetInt("DailyIncomeInvestment", gc.DailyIncomeInvestment);
            if (gc.ArchieveCap_flag) PlayerPrefs.SetInt("ArchieveCap", gc.ArchieveCap);
            if (gc.AvailableHoursStart_flag) PlayerPrefs.SetInt("AvailableHoursStart", gc.AvailableHoursStart);
            if (gc.AvailableHoursEnd_flag) PlayerPrefs.SetInt("AvailableHoursEnd", gc.AvailableHoursEnd);
            if (gc.NumberOfWatchedAds_flag) PlayerPrefs.SetInt("NumberOfWatchedAds", gc.NumberOfWatchedAds);
            // Each collection sits in its own try with an empty catch. A null or failing
            // collection is skipped silently and the remaining values are still restored.
            try
            {
                if (gc.InvestmentItems_flag)
                {
                    foreach (var item in gc.InvestmentItems)
                    {
                        // Every dictionary entry becomes its own DataAccessManager key, so the key
                        // names stored in the save are used directly as local keys.
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.EquipmentItemsIsBought_flag)
                {
                    foreach (var item in gc.EquipmentItemsIsBought)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.EquipmentItemsLevel_flag)
                {
                    // List positions become numbered keys: a list of 3 and 1 writes
                    // EquipmentItemsLevel0 = 3 and EquipmentItemsLevel1 = 1. Numbered keys beyond
                    // the list's length that already exist locally are left in place.
                    for (int i = 0; i < gc.EquipmentItemsLevel.Count; i++)
                    {
                        PlayerPrefs.SetInt("EquipmentItemsLevel" + i, gc.EquipmentItemsLevel[i]);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.IsBought_Actions_flag)
                {
                    foreach (var item in gc.IsBought_Actions)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.IsBought_Stars_flag)
                {
                    foreach (var item in gc.IsBought_Stars)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.IsBought_BGs_flag)
                {
                    foreach (var item in gc.IsBought_BGs)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            try
            {
                if (gc.IsBought_Tools_flag)
                {
                    foreach (var item in gc.IsBought_Tools)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch
            {

            }
            if (gc.FastForwardSpeedUpdateNo_flag) PlayerPrefs.SetInt("FastForwardSpeedUpdateNo", gc.FastForwardSpeedUpdateNo);
            if (gc.filledLampsNo_flag) PlayerPrefs.SetInt("filledLampsNo", gc.filledLampsNo);
            if (gc.maxActiveLamps_flag) PlayerPrefs.SetInt("maxActiveLamps", gc.maxActiveLamps);
            if (gc.stopTimeFastForward_flag) PlayerPrefs.SetFloat("stopTimeFastForward", gc.stopTimeFastForward);

            // SharedAnimation goes through DataAccessManager while its timer uses
            // PlayerPrefs.SetFloat. Code reading these keys back must use the same store for each
            // one.
            if (gc.SharedAnimation_flag) DataAccessManager.Serialize("SharedAnimation", gc.SharedAnimation);
            if (gc.SharedAnime_Timer_flag) PlayerPrefs.SetFloat("SharedAnime_Timer", gc.SharedAnime_Timer);

            // Restoring a nonzero TutorialState also stops Start from wiping PlayerPrefs on the
            // next launch.
            if (gc.TutorialState_flag) PlayerPrefs.SetInt("TutorialState", gc.TutorialState);
            if (gc.TutorialQuestIsDones_flag) DataAccessManager.Serialize("TutorialQuestIsDones", gc.TutorialQuestIsDones);
            if (gc.IsTutorialCompleted_flag) DataAccessManager.Serialize("IsTutorialCompleted", gc.IsTutorialCompleted);

            if (gc.ArchiveUniqueIndexes_flag) DataAccessManager.Serialize("ArchiveUniqueIndexes", gc.ArchiveUniqueIndexes);
            // The save field UnlockedLogosList is written under the local key BoughtIconsList, so
            // the two names have to stay paired.
            if (gc.UnlockedLogosList_flag) DataAccessManager.Serialize("BoughtIconsList", gc.UnlockedLogosList);

            Debug.Log("data has been set");
            // The id reset request is sent first, and the scene load follows without waiting for
            // its answer.
            SetNullForSaveSystem();
            LoadingProgressBar.fillAmount = 1f;
            SceneManager.LoadScene("Main Scene");
            Debug.Log("Loading");
        }
        catch
            {
                // Any throw among the unguarded writes, such as a NullReferenceException when gc
                // is null, ends here. The method returns without resetting id or loading the
                // scene. CheckData is still true and showPop false, so Update takes no action and
                // the 45-second timeout is what leaves the scene.
                Debug.Log("data has been not set");
            }
    }
    /// <summary>
    /// Writes id = none to the player's user data so GetUserDataForSetInGameData stops offering the
    /// same save. UpdateUserData changes only the keys it is given, so the datas entry itself is
    /// kept. Success and error are only logged.
    /// </summary>
    public void SetNullForSaveSystem()
    {
        UpdateUserDataRequest request2 = new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>() { { "id", "none" } }
        };
        PlayFabClientAPI.UpdateUserData(request2, result =>
        {
            Debug.Log("Successfully updated user data for Null Saving");
        }, error =>
        {
            Debug.Log("Got error setting user data For Null Saving");
            Debug.Log(error.ErrorDetails);
        });
    }
    #endregion
    #region "Login,tables"
    /// <summary>
    /// Logs in with a custom ID. On success it starts the table check and fetches the server time;
    /// on failure it loads the scene offline. Start calls it only when the network is reachable.
    /// </summary>
    private void Login()
    {
        // The device's unique identifier serves as the custom ID and CreateAccount is true. The
        // first login on a device therefore creates an account, and later logins on that device
        // reach the same account.
        var request = new LoginWithCustomIDRequest()
        {
            TitleId = PlayFabSettings.TitleId,
            CreateAccount = true,
            CustomId = SystemInfo.deviceUniqueIdentifier
        };
        PlayFabClientAPI.LoginWithCustomID(request, result =>
        {
            PlayFabId = result.PlayFabId;
            // Kept in the static field for the user-data request and in PlayerPrefs under
            // PlayFabID for later reads.
            PlayerPrefs.SetString("PlayFabID", PlayFabId);
            // Both branches start the table check the same way; only the new-account branch also
            // sets the static isnew.
            if (result.NewlyCreated)
            {
                Debug.Log("(new account)");
                isLogined = true;
                StartCheckTables();
                isnew = true;
                Debug.Log("Loading");
            }
            else
            {
                Debug.Log("(existing account)");
                isLogined = true;
                StartCheckTables();
                Debug.Log("Loading");
            }

            // Sent right after the table check starts and independent of it; nothing in the gate
            // waits for this answer.
            var request1 = new GetTimeRequest();
            PlayFabClientAPI.GetTime(request1, TimeResult =>
            {
                // Rebuilding the DateTime from its parts keeps whole seconds only and drops the
                // milliseconds and the time kind before it is stored as TimeFromServer. A failed
                // time request is ignored and nothing is written.
                var serverTime = new DateTime(TimeResult.Time.Year, TimeResult.Time.Month, TimeResult.Time.Day, TimeResult.Time.Hour, TimeResult.Time.Minute, TimeResult.Time.Second);
                DataAccessManager.Serialize("TimeFromServer", serverTime);
            }, error => { });

        }, error =>
        {
            // A failed login goes straight to the scene with the data already in PlayerPrefs, like
            // the offline path in Start.
            isLogined = false;
            Debug.Log("Error logging in player with playfab ID:");
            Debug.Log("Error !!!!!!!!");
            LoadingProgressBar.fillAmount = 1f;
            SceneManager.LoadScene("Main Scene");
            Debug.Log("(Offline)Connection Timeout. You are offline");
            Debug.Log(error.ErrorMessage);
        });
    }


    /// <summary>
    /// Asks the CheckTables cloud script for the current version of every table plus three effect
    /// amounts. Success continues in GetCloudTables. An error is only logged, which leaves every
    /// flag false until the 45-second timeout.
    /// </summary>
    private void StartCheckTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "CheckTables",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetCloudTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Central dispatcher after login. It starts the app-version and user-data requests and stores
    /// three effect amounts. Then, for each of the sixteen tables, it compares the server version
    /// with the one in PlayerPrefs and either marks the table done or starts its download. Only a
    /// download's success callback rewrites the stored version, so a failed download keeps the old
    /// number and is retried on the next launch.
    /// </summary>
    private void GetCloudTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        GetAppVersion();
        GetUserDataForSetInGameData();
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        // The cast expects the cloud script to return a JSON object. Any other result type throws
        // here, and none of the tables below is checked.
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        // These three values are stored on every run, with no version check.
        object GoodHourEffectAmount;
        jsonResult.TryGetValue("GoodHourEffectAmount", out GoodHourEffectAmount);
        DataAccessManager.Serialize("GoodHourEffectAmount", GoodHourEffectAmount);
        object GoodPreEffectAmount;
        jsonResult.TryGetValue("GoodPreEffectAmount", out GoodPreEffectAmount);
        DataAccessManager.Serialize("GoodPreEffectAmount", GoodPreEffectAmount);
        object BadPreEffectAmount;
        jsonResult.TryGetValue("BadPreEffectAmount", out BadPreEffectAmount);
        DataAccessManager.Serialize("BadPreEffectAmount", BadPreEffectAmount);
        // A missing key leaves TempVersionTableNews null, and Convert.ToInt16 turns null into 0.
        // The value must fit a signed 16-bit integer, -32768 to 32767. A larger number or a
        // non-numeric string throws and stops the remaining checks.
        jsonResult.TryGetValue("NewsTableVer", out TempVersionTableNews);
        TempVersionNews = Convert.ToInt16(TempVersionTableNews);
        // A download starts when the key was never saved or when the two numbers differ in either
        // direction. For example, server NewsTableVer 4 against stored 3 starts StartNewsTables,
        // whose callback saves 4; server 4 against stored 4 marks NewsDone at once.
        if (!PlayerPrefs.HasKey("NewsTableVer"))
        {
            Debug.Log("Has not News table");
            StartNewsTables();
        }
        else if (TempVersionNews != PlayerPrefs.GetInt("NewsTableVer"))
        {
            Debug.Log("Getting News table");
            StartNewsTables();
        }
        else
        {
            // Set without any request; the table already stored locally is reused.
            NewsDone = true;
            Debug.Log("Has News table");
        }

        // The same check repeats for each table below, each with its own Temp fields, PlayerPrefs
        // key and Start method. The key read from the result must be spelled exactly like the
        // PlayerPrefs key it is compared with.
        jsonResult.TryGetValue("CookingTableVer", out TempVersionTableCooking);
        TempVersionCooking = Convert.ToInt16(TempVersionTableCooking);
        if (!PlayerPrefs.HasKey("CookingTableVer"))
        {
            Debug.Log("Has not Cooking table");
            StartCookingTables();
        }
        else if (TempVersionCooking != PlayerPrefs.GetInt("CookingTableVer"))
        {
            Debug.Log("Getting Cooking table");
            StartCookingTables();
        }
        else
        {
            CookingDone = true;
            Debug.Log("Has Cooking table");
        }

        jsonResult.TryGetValue("CartoonTableVer", out TempVersionTableCartoon);
        TempVersionCartoon = Convert.ToInt16(TempVersionTableCartoon);
        if (!PlayerPrefs.HasKey("CartoonTableVer"))
        {
            Debug.Log("Has not Cartoon table");
            StartCartoonTables();
        }
        else if (TempVersionCartoon != PlayerPrefs.GetInt("CartoonTableVer"))
        {
            Debug.Log("Getting Cartoon table");
            StartCartoonTables();
        }
        else
        {
            CartoonDone = true;
            Debug.Log("Has Cartoon table");
        }

        jsonResult.TryGetValue("SportTableVer", out TempVersionTableSport);
        TempVersionSport = Convert.ToInt16(TempVersionTableSport);
        if (!PlayerPrefs.HasKey("SportTableVer"))
        {
            Debug.Log("Has not Sport table");
            StartSportTables();
        }
        else if (TempVersionSport != PlayerPrefs.GetInt("SportTableVer"))
        {
            Debug.Log("Getting Sport table");
            StartSportTables();
        }
        else
        {
            SportDone = true;
            Debug.Log("Has Sport table");
        }

        jsonResult.TryGetValue("MusicTableVer", out TempVersionTableMusic);
        TempVersionMusic = Convert.ToInt16(TempVersionTableMusic);
        if (!PlayerPrefs.HasKey("MusicTableVer"))
        {
            Debug.Log("Has not Music table");
            StartMusicTables();
        }
        else if (TempVersionMusic != PlayerPrefs.GetInt("MusicTableVer"))
        {
            Debug.Log("Getting Music table");
            StartMusicTables();
        }
        else
        {
            MusicDone = true;
            Debug.Log("Has Music table");
        }

        jsonResult.TryGetValue("GameShowTableVer", out TempVersionTableGameShow);
        TempVersionGameShow = Convert.ToInt16(TempVersionTableGameShow);
        if (!PlayerPrefs.HasKey("GameShowTableVer"))
        {
            Debug.Log("Has not GameShow table");
            StartGameShowTables();
        }
        else if (TempVersionGameShow != PlayerPrefs.GetInt("GameShowTableVer"))
        {
            Debug.Log("Getting GameShow table");
            StartGameShowTables();
        }
        else
        {
            GameShowDone = true;
            Debug.Log("Has GameShow table");
        }

        // From here on the parameter tables use keys ending in Ver rather than TableVer; the same
        // missing-key and Int16 rules apply.
        jsonResult.TryGetValue("FirstTimeParametersVer", out TempVersionTabFirstTimeParameters);
        TempVersionFirstTimeParameters = Convert.ToInt16(TempVersionTabFirstTimeParameters);
        if (!PlayerPrefs.HasKey("FirstTimeParametersVer"))
        {
            Debug.Log("Has not FirstTimeParameters");
            StartFirstTimeParametersTables();
        }
        else if (TempVersionFirstTimeParameters != PlayerPrefs.GetInt("FirstTimeParametersVer"))
        {
            Debug.Log("Getting FirstTimeParameters table");
            StartFirstTimeParametersTables();
        }
        else
        {
            FirstTimeParametersDone = true;
            Debug.Log("Has FirstTimeParameters table");
        }

        jsonResult.TryGetValue("LevelUpVariablesVer", out TempVersionTabLevelUpVariables);
        TempVersionLevelUpVariables = Convert.ToInt16(TempVersionTabLevelUpVariables);
        if (!PlayerPrefs.HasKey("LevelUpVariablesVer"))
        {
            Debug.Log("Has not LevelUpVariables");
            StartLevelUpVariablesTables();
        }
        else if (TempVersionLevelUpVariables != PlayerPrefs.GetInt("LevelUpVariablesVer"))
        {
            Debug.Log("Getting LevelUpVariables table");
            StartLevelUpVariablesTables();
        }
        else
        {
            LevelUpVariablesDone = true;
            Debug.Log("Has LevelUpVariables table");
        }

        jsonResult.TryGetValue("CommentsParametersVer", out TempVersionTabCommentsParameters);
        TempVersionCommentsParameters = Convert.ToInt16(TempVersionTabCommentsParameters);
        if (!PlayerPrefs.HasKey("CommentsParametersVer"))
        {
            Debug.Log("Has not CommentsParameters");
            StartCommentsParametersTables();
        }
        else if (TempVersionCommentsParameters != PlayerPrefs.GetInt("CommentsParametersVer"))
        {
            Debug.Log("Getting CommentsParameters table");
            StartCommentsParametersTables();
        }
        else
        {
            CommentsParametersDone = true;
            Debug.Log("Has CommentsParametersVer table");
        }

        jsonResult.TryGetValue("GeneralParametersVer", out TempVersionTabGeneralParameters);
        TempVersionGeneralParameters = Convert.ToInt16(TempVersionTabGeneralParameters);
        if (!PlayerPrefs.HasKey("GeneralParametersVer"))
        {
            Debug.Log("Has not GeneralParametersVer");
            StartGeneralParametersTables();
        }
        else if (TempVersionGeneralParameters != PlayerPrefs.GetInt("GeneralParametersVer"))
        {
            Debug.Log("Getting GeneralParameters table");
            StartGeneralParametersTables();
        }
        else
        {
            GeneralParametersDone = true;
            Debug.Log("Has GeneralParameters table");
        }


        jsonResult.TryGetValue("StudioParametersVer", out TempVersionTabStudioParameters);
        TempVersionStudioParameters = Convert.ToInt16(TempVersionTabStudioParameters);
        if (!PlayerPrefs.HasKey("StudioParametersVer"))
        {
            Debug.Log("Has not StudioParametersVer");
            StartStudioParametersTables();
        }
        else if (TempVersionStudioParameters != PlayerPrefs.GetInt("StudioParametersVer"))
        {
            Debug.Log("Getting StudioParameters table");
            StartStudioParametersTables();
        }
        else
        {
            StudioParametersDone = true;
            Debug.Log("Has StudioParameters table");
        }

        jsonResult.TryGetValue("SpecialQuestsVer", out TempVersionTabSpecialQuests);
        TempVersionSpecialQuests = Convert.ToInt16(TempVersionTabSpecialQuests);
        if (!PlayerPrefs.HasKey("SpecialQuestsVer"))
        {
            Debug.Log("Has not SpecialQuestsVer");
            StartSpecialQuestsTables();
        }
        else if (TempVersionSpecialQuests != PlayerPrefs.GetInt("SpecialQuestsVer"))
        {
            Debug.Log("Getting SpecialQuests table");
            StartSpecialQuestsTables();
        }
        else
        {
            SpecialQuestsDone = true;
            Debug.Log("Has SpecialQuests table");
        }

        jsonResult.TryGetValue("ShopVer", out TempVersionTabShop);
        TempVersionShop = Convert.ToInt16(TempVersionTabShop);
        if (!PlayerPrefs.HasKey("ShopVer"))
        {
            Debug.Log("Has not ShopVer");
            StartShopTables();
        }
        else if (TempVersionShop != PlayerPrefs.GetInt("ShopVer"))
        {
            Debug.Log("Getting ShopVer table");
            StartShopTables();
        }
        else
        {
            ShopDone = true;
            Debug.Log("Has Shop table");
        }

        jsonResult.TryGetValue("RankingRewardsVer", out TempVersionTabRankingReward);
        TempVersionRankingReward = Convert.ToInt16(TempVersionTabRankingReward);
        if (!PlayerPrefs.HasKey("RankingRewardsVer"))
        {
            Debug.Log("Has not RankingRewardsVer");
            StartRankingRewardsTables();
        }
        else if (TempVersionRankingReward != PlayerPrefs.GetInt("RankingRewardsVer"))
        {
            Debug.Log("Getting RankingRewardsVer table");
            StartRankingRewardsTables();
        }
        else
        {
            RankingRewardsDone = true;
            Debug.Log("Has RankingReward table");
        }

        // The two news-popup keys end in a lowercase ver, and the download callbacks save the
        // version under the same spelling. A rename has to reach every place the key appears.
        jsonResult.TryGetValue("EnglishNewsPopupver", out TempVersionTabEnglishNewsPopup);
        TempVersionEnglishNewsPopup = Convert.ToInt16(TempVersionTabEnglishNewsPopup);
        if (!PlayerPrefs.HasKey("EnglishNewsPopupver"))
        {
            Debug.Log("Has not EnglishNewsPopupver");
            StartEnglishNewsTables();
        }
        else if (TempVersionEnglishNewsPopup != PlayerPrefs.GetInt("EnglishNewsPopupver"))
        {
            Debug.Log("Getting EnglishNewsPopupver table");
            StartEnglishNewsTables();
        }
        else
        {
            EnglishNewsPopupDone = true;
            Debug.Log("Has EnglishNewsPopup table");
        }

        jsonResult.TryGetValue("PersianNewsPopupver", out TempVersionTabPersianNewsPopup);
        TempVersionPersianNewsPopup = Convert.ToInt16(TempVersionTabPersianNewsPopup);
        if (!PlayerPrefs.HasKey("PersianNewsPopupver"))
        {
            Debug.Log("Has not PersianNewsPopupver");
            StartPersianNewsTables();
        }
        else if (TempVersionPersianNewsPopup != PlayerPrefs.GetInt("PersianNewsPopupver"))
        {
            Debug.Log("Getting PersianNewsPopupver table");
            StartPersianNewsTables();
        }
        else
        {
            PersianNewsPopupDone = true;
            Debug.Log("Has PersianNewsPopup table");
        }
    }
    /// <summary>
    /// Runs the FirstTimeParameters cloud script. As with every table request here, an error is
    /// only logged and FirstTimeParametersDone stays false, so the scene is then left through the
    /// timeout.
    /// </summary>
    private void StartFirstTimeParametersTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "FirstTimeParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetFirstTimeParametersTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores the five starting values under keys identical to their JSON names. Each is passed to
    /// DataAccessManager as the raw object from the result, or as null when the key is missing.
    /// </summary>
    private void GetFirstTimeParametersTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object firstTimeCoins;
        jsonResult.TryGetValue("firstTimeCoins", out firstTimeCoins);
        DataAccessManager.Serialize("firstTimeCoins", firstTimeCoins);
        object firstTimeGems;
        jsonResult.TryGetValue("firstTimeGems", out firstTimeGems);
        DataAccessManager.Serialize("firstTimeGems", firstTimeGems);
        object firstTimeLevel;
        jsonResult.TryGetValue("firstTimeLevel", out firstTimeLevel);
        DataAccessManager.Serialize("firstTimeLevel", firstTimeLevel);
        object firstTimeFanLevel;
        jsonResult.TryGetValue("firstTimeFanLevel", out firstTimeFanLevel);
        DataAccessManager.Serialize("firstTimeFanLevel", firstTimeFanLevel);
        object firstTimeFan;
        jsonResult.TryGetValue("firstTimeFan", out firstTimeFan);
        DataAccessManager.Serialize("firstTimeFan", firstTimeFan);
        // The version and Done flag are written after all the values. If one of the stores above
        // throws, the old version stays in place and the table is requested again on the next
        // launch.
        PlayerPrefs.SetInt("FirstTimeParametersVer", TempVersionFirstTimeParameters);
        FirstTimeParametersDone = true;
    }
    /// <summary>
    /// Requests the LevelUpVariables cloud script and passes the result to
    /// GetLevelUpVariablesTables.
    /// </summary>
    private void StartLevelUpVariablesTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "LevelUpVariables",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetLevelUpVariablesTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Copies twelve level-up values to DataAccessManager, each under the same name as its JSON
    /// key. It then records the version so the next launch can skip this download.
    /// </summary>
    private void GetLevelUpVariablesTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object FanBalancePercentage;
        jsonResult.TryGetValue("FanBalancePercentage", out FanBalancePercentage);
        DataAccessManager.Serialize("FanBalancePercentage", FanBalancePercentage);
        object MaxCoinReward_LU;
        jsonResult.TryGetValue("MaxCoinReward_LU", out MaxCoinReward_LU);
        DataAccessManager.Serialize("MaxCoinReward_LU", MaxCoinReward_LU);
        object MinCoinReward_LU;
        jsonResult.TryGetValue("MinCoinReward_LU", out MinCoinReward_LU);
        DataAccessManager.Serialize("MinCoinReward_LU", MinCoinReward_LU);
        object MaxGemReward_LU;
        jsonResult.TryGetValue("MaxGemReward_LU", out MaxGemReward_LU);
        DataAccessManager.Serialize("MaxGemReward_LU", MaxGemReward_LU);
        object MinGemReward_LU;
        jsonResult.TryGetValue("MinGemReward_LU", out MinGemReward_LU);
        DataAccessManager.Serialize("MinGemReward_LU", MinGemReward_LU);
        object RewardsPower;
        jsonResult.TryGetValue("RewardsPower", out RewardsPower);
        DataAccessManager.Serialize("RewardsPower", RewardsPower);
        object MaxFinalXP;
        jsonResult.TryGetValue("MaxFinalXP", out MaxFinalXP);
        DataAccessManager.Serialize("MaxFinalXP", MaxFinalXP);
        object MaxLevel;
        jsonResult.TryGetValue("MaxLevel", out MaxLevel);
        DataAccessManager.Serialize("MaxLevel", MaxLevel);
        object XP_Power;
        jsonResult.TryGetValue("XP_Power", out XP_Power);
        DataAccessManager.Serialize("XP_Power", XP_Power);
        object MaxFinalFan;
        jsonResult.TryGetValue("MaxFinalFan", out MaxFinalFan);
        DataAccessManager.Serialize("MaxFinalFan", MaxFinalFan);
        object MaxFanLevel;
        jsonResult.TryGetValue("MaxFanLevel", out MaxFanLevel);
        DataAccessManager.Serialize("MaxFanLevel", MaxFanLevel);
        object Fan_Power;
        jsonResult.TryGetValue("Fan_Power", out Fan_Power);
        DataAccessManager.Serialize("Fan_Power", Fan_Power);

        PlayerPrefs.SetInt("LevelUpVariablesVer", TempVersionLevelUpVariables);
        LevelUpVariablesDone = true;
    }
    /// <summary>
    /// Runs the CommentsParameters cloud script; success continues in GetCommentsParametersTables.
    /// </summary>
    private void StartCommentsParametersTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "CommentsParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetCommentsParametersTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores the six comment values under their JSON names, with no conversion or range check. A
    /// missing key is passed on as null.
    /// </summary>
    private void GetCommentsParametersTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object minGapTime;
        jsonResult.TryGetValue("minGapTime", out minGapTime);
        DataAccessManager.Serialize("minGapTime", minGapTime);
        object maxGapTime;
        jsonResult.TryGetValue("maxGapTime", out maxGapTime);
        DataAccessManager.Serialize("maxGapTime", maxGapTime);
        object minGainCoin;
        jsonResult.TryGetValue("minGainCoin", out minGainCoin);
        DataAccessManager.Serialize("minGainCoin", minGainCoin);
        object maxGainCoin;
        jsonResult.TryGetValue("maxGainCoin", out maxGainCoin);
        DataAccessManager.Serialize("maxGainCoin", maxGainCoin);
        object GapTime_outGameInSeconde;
        jsonResult.TryGetValue("GapTime_outGameInSeconde", out GapTime_outGameInSeconde);
        DataAccessManager.Serialize("GapTime_outGameInSeconde", GapTime_outGameInSeconde);
        object maxCommentNo;
        jsonResult.TryGetValue("maxCommentNo", out maxCommentNo);
        DataAccessManager.Serialize("maxCommentNo", maxCommentNo);

        PlayerPrefs.SetInt("CommentsParametersVer", TempVersionCommentsParameters);
        CommentsParametersDone = true;
    }
    /// <summary>
    /// Runs the GeneralParameters cloud script; success continues in GetGeneralParametersTables.
    /// </summary>
    private void StartGeneralParametersTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "GeneralParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetGeneralParametersTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores the twelve general values exactly as the result object holds them, so their shape and
    /// type are whatever the cloud script returned.
    /// </summary>
    private void GetGeneralParametersTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object timeConvertor;
        jsonResult.TryGetValue("timeConvertor", out timeConvertor);
        DataAccessManager.Serialize("timeConvertor", timeConvertor);
        object fastforwardFasterParameter;
        jsonResult.TryGetValue("fastforwardFasterParameter", out fastforwardFasterParameter);
        DataAccessManager.Serialize("fastforwardFasterParameter", fastforwardFasterParameter);
        object fastforwardRefillTime;
        jsonResult.TryGetValue("fastforwardRefillTime", out fastforwardRefillTime);
        DataAccessManager.Serialize("fastforwardRefillTime", fastforwardRefillTime);
        object ColoredSlotsFanFactorRightSlot;
        jsonResult.TryGetValue("ColoredSlotsFanFactorRightSlot", out ColoredSlotsFanFactorRightSlot);
        DataAccessManager.Serialize("ColoredSlotsFanFactorRightSlot", ColoredSlotsFanFactorRightSlot);
        object XPCatchingPercentage;
        jsonResult.TryGetValue("XPCatchingPercentage", out XPCatchingPercentage);
        DataAccessManager.Serialize("XPCatchingPercentage", XPCatchingPercentage);
        object commercialViewPercent;
        jsonResult.TryGetValue("commercialViewPercent", out commercialViewPercent);
        DataAccessManager.Serialize("commercialViewPercent", commercialViewPercent);
        object BoostTelecastByWatchingAdAmount;
        jsonResult.TryGetValue("BoostTelecastByWatchingAdAmount", out BoostTelecastByWatchingAdAmount);
        DataAccessManager.Serialize("BoostTelecastByWatchingAdAmount", BoostTelecastByWatchingAdAmount);
        object AgencyRefillCosts;
        jsonResult.TryGetValue("AgencyRefillCosts", out AgencyRefillCosts);
        DataAccessManager.Serialize("AgencyRefillCosts", AgencyRefillCosts);
        object FamePointRate;
        jsonResult.TryGetValue("FamePointRate", out FamePointRate);
        DataAccessManager.Serialize("FamePointRate", FamePointRate);
        object LikeRewardCoin;
        jsonResult.TryGetValue("LikeRewardCoin", out LikeRewardCoin);
        DataAccessManager.Serialize("LikeRewardCoin", LikeRewardCoin);
        object LikeRewardFamePoint;
        jsonResult.TryGetValue("LikeRewardFamePoint", out LikeRewardFamePoint);
        DataAccessManager.Serialize("LikeRewardFamePoint", LikeRewardFamePoint);
        object ShareAnimationMaxTime;
        jsonResult.TryGetValue("ShareAnimationMaxTime", out ShareAnimationMaxTime);
        DataAccessManager.Serialize("ShareAnimationMaxTime", ShareAnimationMaxTime);

        PlayerPrefs.SetInt("GeneralParametersVer", TempVersionGeneralParameters);
        GeneralParametersDone = true;
    }
    /// <summary>
    /// Runs the StudioParameters cloud script; success continues in GetStudioParametersTables.
    /// </summary>
    private void StartStudioParametersTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "StudioParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetStudioParametersTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores nine studio values under their JSON names, then records StudioParametersVer and
    /// raises the flag.
    /// </summary>
    private void GetStudioParametersTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object GemsForLesThan1Min;
        jsonResult.TryGetValue("GemsForLesThan1Min", out GemsForLesThan1Min);
        DataAccessManager.Serialize("GemsForLesThan1Min", GemsForLesThan1Min);
        object GemsForLesThan1Hour;
        jsonResult.TryGetValue("GemsForLesThan1Hour", out GemsForLesThan1Hour);
        DataAccessManager.Serialize("GemsForLesThan1Hour", GemsForLesThan1Hour);
        object GemsForLesThan1Day;
        jsonResult.TryGetValue("GemsForLesThan1Day", out GemsForLesThan1Day);
        DataAccessManager.Serialize("GemsForLesThan1Day", GemsForLesThan1Day);
        object GemsForLesThan1Week;
        jsonResult.TryGetValue("GemsForLesThan1Week", out GemsForLesThan1Week);
        DataAccessManager.Serialize("GemsForLesThan1Week", GemsForLesThan1Week);
        object MaxVForRequiredTime;
        jsonResult.TryGetValue("MaxVForRequiredTime", out MaxVForRequiredTime);
        DataAccessManager.Serialize("MaxVForRequiredTime", MaxVForRequiredTime);
        object MinVForRequiredTime;
        jsonResult.TryGetValue("MinVForRequiredTime", out MinVForRequiredTime);
        DataAccessManager.Serialize("MinVForRequiredTime", MinVForRequiredTime);
        object MaxTForRequiredTime;
        jsonResult.TryGetValue("MaxTForRequiredTime", out MaxTForRequiredTime);
        DataAccessManager.Serialize("MaxTForRequiredTime", MaxTForRequiredTime);
        object MinTForRequiredTime;
        jsonResult.TryGetValue("MinTForRequiredTime", out MinTForRequiredTime);
        DataAccessManager.Serialize("MinTForRequiredTime", MinTForRequiredTime);
        object GForRequiredTime;
        jsonResult.TryGetValue("GForRequiredTime", out GForRequiredTime);
        DataAccessManager.Serialize("GForRequiredTime", GForRequiredTime);

        PlayerPrefs.SetInt("StudioParametersVer", TempVersionStudioParameters);
        StudioParametersDone = true;
    }
    /// <summary>
    /// The cloud script is named SpecialQuestsParameters while its version key is SpecialQuestsVer;
    /// each name has to match the server on its own.
    /// </summary>
    private void StartSpecialQuestsTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "SpecialQuestsParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetSpecialQuestsTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores three special-quest values, then records the version and marks the table done.
    /// </summary>
    private void GetSpecialQuestsTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object SpecialQuestsRewardType;
        jsonResult.TryGetValue("SpecialQuestsRewardType", out SpecialQuestsRewardType);
        DataAccessManager.Serialize("SpecialQuestsRewardType", SpecialQuestsRewardType);
        object SpecialQuestsRewardAmount;
        jsonResult.TryGetValue("SpecialQuestsRewardAmount", out SpecialQuestsRewardAmount);
        DataAccessManager.Serialize("SpecialQuestsRewardAmount", SpecialQuestsRewardAmount);
        object SpecialQuestsXPAmount;
        jsonResult.TryGetValue("SpecialQuestsXPAmount", out SpecialQuestsXPAmount);
        DataAccessManager.Serialize("SpecialQuestsXPAmount", SpecialQuestsXPAmount);

        PlayerPrefs.SetInt("SpecialQuestsVer", TempVersionSpecialQuests);
        SpecialQuestsDone = true;
    }
    /// <summary>
    /// The cloud script is named ShopParameters while its version key is ShopVer.
    /// </summary>
    private void StartShopTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "ShopParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetShopTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores six shop values. ShopItemOreders is spelled the same way both as the JSON key and as
    /// the local key.
    /// </summary>
    private void GetShopTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object ShopItemOreders;
        jsonResult.TryGetValue("ShopItemOreders", out ShopItemOreders);
        DataAccessManager.Serialize("ShopItemOreders", ShopItemOreders);
        object ShopItemAmount;
        jsonResult.TryGetValue("ShopItemAmount", out ShopItemAmount);
        DataAccessManager.Serialize("ShopItemAmount", ShopItemAmount);
        object ShopItemPriceType;
        jsonResult.TryGetValue("ShopItemPriceType", out ShopItemPriceType);
        DataAccessManager.Serialize("ShopItemPriceType", ShopItemPriceType);
        object ShopItemPrice;
        jsonResult.TryGetValue("ShopItemPrice", out ShopItemPrice);
        DataAccessManager.Serialize("ShopItemPrice", ShopItemPrice);
        object ShopItemHasDiscount;
        jsonResult.TryGetValue("ShopItemHasDiscount", out ShopItemHasDiscount);
        DataAccessManager.Serialize("ShopItemHasDiscount", ShopItemHasDiscount);
        object ShopItemDiscountPrice;
        jsonResult.TryGetValue("ShopItemDiscountPrice", out ShopItemDiscountPrice);
        DataAccessManager.Serialize("ShopItemDiscountPrice", ShopItemDiscountPrice);

        PlayerPrefs.SetInt("ShopVer", TempVersionShop);
        ShopDone = true;
    }
    /// <summary>
    /// Runs RankingRewardsParameters; the version of this table is compared under
    /// RankingRewardsVer.
    /// </summary>
    private void StartRankingRewardsTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "RankingRewardsParameters",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetRankingRewardsTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores four ranking values and records RankingRewardsVer.
    /// </summary>
    private void GetRankingRewardsTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object RankingRewardType;
        jsonResult.TryGetValue("RankingRewardType", out RankingRewardType);
        DataAccessManager.Serialize("RankingRewardType", RankingRewardType);
        object RankingRewardUnlockLevel;
        jsonResult.TryGetValue("RankingRewardUnlockLevel", out RankingRewardUnlockLevel);
        DataAccessManager.Serialize("RankingRewardUnlockLevel", RankingRewardUnlockLevel);
        object RankingRewardAmount;
        jsonResult.TryGetValue("RankingRewardAmount", out RankingRewardAmount);
        DataAccessManager.Serialize("RankingRewardAmount", RankingRewardAmount);
        object RequiredFamePointsForEachRank;
        jsonResult.TryGetValue("RequiredFamePointsForEachRank", out RequiredFamePointsForEachRank);
        DataAccessManager.Serialize("RequiredFamePointsForEachRank", RequiredFamePointsForEachRank);

        PlayerPrefs.SetInt("RankingRewardsVer", TempVersionRankingReward);
        RankingRewardsDone = true;
    }
    /// <summary>
    /// Runs the EnglishNewsPopup cloud script; success continues in GetEnglishNewsPopupTables.
    /// </summary>
    private void StartEnglishNewsTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "EnglishNewsPopup",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetEnglishNewsPopupTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores five English popup values. It saves the version under EnglishNewsPopupver, with the
    /// lowercase ending that GetCloudTables reads.
    /// </summary>
    private void GetEnglishNewsPopupTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object EnglishNewsTitle;
        jsonResult.TryGetValue("EnglishNewsTitle", out EnglishNewsTitle);
        DataAccessManager.Serialize("EnglishNewsTitle", EnglishNewsTitle);
        object EnglishNewsText;
        jsonResult.TryGetValue("EnglishNewsText", out EnglishNewsText);
        DataAccessManager.Serialize("EnglishNewsText", EnglishNewsText);
        object EnglishNewsInteractablity;
        jsonResult.TryGetValue("EnglishNewsInteractablity", out EnglishNewsInteractablity);
        DataAccessManager.Serialize("EnglishNewsInteractablity", EnglishNewsInteractablity);
        object EnglishWhatInteractablityDoes;
        jsonResult.TryGetValue("EnglishWhatInteractablityDoes", out EnglishWhatInteractablityDoes);
        DataAccessManager.Serialize("EnglishWhatInteractablityDoes", EnglishWhatInteractablityDoes);
        object EnglishNewsInteractablityTitle;
        jsonResult.TryGetValue("EnglishNewsInteractablityTitle", out EnglishNewsInteractablityTitle);
        DataAccessManager.Serialize("EnglishNewsInteractablityTitle", EnglishNewsInteractablityTitle);

        PlayerPrefs.SetInt("EnglishNewsPopupver", TempVersionEnglishNewsPopup);
        EnglishNewsPopupDone = true;
    }
    /// <summary>
    /// Runs the PersianNewsPopup cloud script; success continues in GetPersianNewsPopupTables.
    /// </summary>
    private void StartPersianNewsTables()
    {
        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "PersianNewsPopup",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetPersianNewsPopupTables(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores five Persian popup values. It saves the version under PersianNewsPopupver, with the
    /// lowercase ending that GetCloudTables reads.
    /// </summary>
    private void GetPersianNewsPopupTables(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object PersianNewsTitle;
        jsonResult.TryGetValue("PersianNewsTitle", out PersianNewsTitle);
        DataAccessManager.Serialize("PersianNewsTitle", PersianNewsTitle);
        object PersianNewsText;
        jsonResult.TryGetValue("PersianNewsText", out PersianNewsText);
        DataAccessManager.Serialize("PersianNewsText", PersianNewsText);
        object PersianNewsInteractablity;
        jsonResult.TryGetValue("PersianNewsInteractablity", out PersianNewsInteractablity);
        DataAccessManager.Serialize("PersianNewsInteractablity", PersianNewsInteractablity);
        object PersianWhatInteractablityDoes;
        jsonResult.TryGetValue("PersianWhatInteractablityDoes", out PersianWhatInteractablityDoes);
        DataAccessManager.Serialize("PersianWhatInteractablityDoes", PersianWhatInteractablityDoes);
        object PersianNewsInteractablityTitle;
        jsonResult.TryGetValue("PersianNewsInteractablityTitle", out PersianNewsInteractablityTitle);
        DataAccessManager.Serialize("PersianNewsInteractablityTitle", PersianNewsInteractablityTitle);

        PlayerPrefs.SetInt("PersianNewsPopupver", TempVersionPersianNewsPopup);
        PersianNewsPopupDone = true;
    }
    /// <summary>
    /// Runs the NewsTable cloud script. Success continues in GetNewsTable, which also builds the
    /// News category object.
    /// </summary>
    private void StartNewsTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "NewsTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetNewsTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Besides storing eleven raw values, builds a Category for News from eight of them and stores
    /// it under News. The good-hour and good/bad-pre values are stored only as raw keys and are not
    /// passed to the Category.
    /// </summary>
    private void GetNewsTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object NewsBaseView;
        jsonResult.TryGetValue("NewsBaseView", out NewsBaseView);
        DataAccessManager.Serialize("NewsBaseView", NewsBaseView);
        object NewsMaxView;
        jsonResult.TryGetValue("NewsMaxView", out NewsMaxView);
        DataAccessManager.Serialize("NewsMaxView", NewsMaxView);
        object NewsMaxIncome;
        jsonResult.TryGetValue("NewsMaxIncome", out NewsMaxIncome);
        DataAccessManager.Serialize("NewsMaxIncome", NewsMaxIncome);
        object NewsMaxFan;
        jsonResult.TryGetValue("NewsMaxFan", out NewsMaxFan);
        DataAccessManager.Serialize("NewsMaxFan", NewsMaxFan);
        object NewsBaseAverageView;
        jsonResult.TryGetValue("NewsBaseAverageView", out NewsBaseAverageView);
        DataAccessManager.Serialize("NewsBaseAverageView", NewsBaseAverageView);
        object NewsBaseCost;
        jsonResult.TryGetValue("NewsBaseCost", out NewsBaseCost);
        DataAccessManager.Serialize("NewsBaseCost", NewsBaseCost);
        object NewsMaxTeleViewStudio;
        jsonResult.TryGetValue("NewsMaxTeleViewStudio", out NewsMaxTeleViewStudio);
        DataAccessManager.Serialize("NewsMaxTeleViewStudio", NewsMaxTeleViewStudio);
        object NewsUnlockLevel;
        jsonResult.TryGetValue("NewsUnlockLevel", out NewsUnlockLevel);
        DataAccessManager.Serialize("NewsUnlockLevel", NewsUnlockLevel);
        object NewsGoodHourStart;
        jsonResult.TryGetValue("NewsGoodHourStart", out NewsGoodHourStart);
        DataAccessManager.Serialize("NewsGoodHourStart", NewsGoodHourStart);
        object NewsGoodPre;
        jsonResult.TryGetValue("NewsGoodPre", out NewsGoodPre);
        DataAccessManager.Serialize("NewsGoodPre", NewsGoodPre);
        object NewsBadPre;
        jsonResult.TryGetValue("NewsBadPre", out NewsBadPre);
        DataAccessManager.Serialize("NewsBadPre", NewsBadPre);

        // The eight values are read back through DataAccessManager as int right after being
        // stored. The Category is built from whatever Deserialize<int> returns for each raw JSON
        // object, not from a direct cast of it.
        int News_BView = DataAccessManager.Deserialize<int>("NewsBaseView");
        int News_MView = DataAccessManager.Deserialize<int>("NewsMaxView");
        int News_MInco = DataAccessManager.Deserialize<int>("NewsMaxIncome");
        int News_MFan = DataAccessManager.Deserialize<int>("NewsMaxFan");
        int News_BAVIew = DataAccessManager.Deserialize<int>("NewsBaseAverageView");
        int News_BCost = DataAccessManager.Deserialize<int>("NewsBaseCost");
        int News_MTViewStu = DataAccessManager.Deserialize<int>("NewsMaxTeleViewStudio");
        int News_ULevel = DataAccessManager.Deserialize<int>("NewsUnlockLevel");
        // NewsBaseAverageView is passed twice, as the sixth and the tenth argument, and the last
        // argument is the constant 1. Every category table below uses the same argument layout.
        Category TempNews = new Category(Category.CategoryName.NEWS,
                    News_BView, News_MView, News_MInco,
                    News_MFan, News_BAVIew, News_BCost,
                    News_MTViewStu, News_ULevel, News_BAVIew, 1);

        // The Category goes under News and the version under NewsTableVer. The flag is set last,
        // so Update moves on only after both writes.
        DataAccessManager.Serialize("News", TempNews);
        PlayerPrefs.SetInt("NewsTableVer", TempVersionNews);
        NewsDone = true;
    }
    /// <summary>
    /// Runs the CookingTable cloud script; success continues in GetCookingTable.
    /// </summary>
    private void StartCookingTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "CookingTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetCookingTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Same sequence as GetNewsTable, for Cooking: eleven raw values stored, eight read back as
    /// int, one Category stored under Cooking, then the version and the flag.
    /// </summary>
    private void GetCookingTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object CookingBaseView;
        jsonResult.TryGetValue("CookingBaseView", out CookingBaseView);
        DataAccessManager.Serialize("CookingBaseView", CookingBaseView);
        object CookingMaxView;
        jsonResult.TryGetValue("CookingMaxView", out CookingMaxView);
        DataAccessManager.Serialize("CookingMaxView", CookingMaxView);
        object CookingMaxIncome;
        jsonResult.TryGetValue("CookingMaxIncome", out CookingMaxIncome);
        DataAccessManager.Serialize("CookingMaxIncome", CookingMaxIncome);
        object CookingMaxFan;
        jsonResult.TryGetValue("CookingMaxFan", out CookingMaxFan);
        DataAccessManager.Serialize("CookingMaxFan", CookingMaxFan);
        object CookingBaseAverageView;
        jsonResult.TryGetValue("CookingBaseAverageView", out CookingBaseAverageView);
        DataAccessManager.Serialize("CookingBaseAverageView", CookingBaseAverageView);
        object CookingBaseCost;
        jsonResult.TryGetValue("CookingBaseCost", out CookingBaseCost);
        DataAccessManager.Serialize("CookingBaseCost", CookingBaseCost);
        object CookingMaxTeleViewStudio;
        jsonResult.TryGetValue("CookingMaxTeleViewStudio", out CookingMaxTeleViewStudio);
        DataAccessManager.Serialize("CookingMaxTeleViewStudio", CookingMaxTeleViewStudio);
        object CookingUnlockLevel;
        jsonResult.TryGetValue("CookingUnlockLevel", out CookingUnlockLevel);
        DataAccessManager.Serialize("CookingUnlockLevel", CookingUnlockLevel);
        object CookingGoodHourStart;
        jsonResult.TryGetValue("CookingGoodHourStart", out CookingGoodHourStart);
        DataAccessManager.Serialize("CookingGoodHourStart", CookingGoodHourStart);
        object CookingGoodPre;
        jsonResult.TryGetValue("CookingGoodPre", out CookingGoodPre);
        DataAccessManager.Serialize("CookingGoodPre", CookingGoodPre);
        object CookingBadPre;
        jsonResult.TryGetValue("CookingBadPre", out CookingBadPre);
        DataAccessManager.Serialize("CookingBadPre", CookingBadPre);
        int Cooking_BView = DataAccessManager.Deserialize<int>("CookingBaseView");
        int Cooking_MView = DataAccessManager.Deserialize<int>("CookingMaxView");
        int Cooking_MInco = DataAccessManager.Deserialize<int>("CookingMaxIncome");
        int Cooking_MFan = DataAccessManager.Deserialize<int>("CookingMaxFan");
        int Cooking_BAView = DataAccessManager.Deserialize<int>("CookingBaseAverageView");
        int Cooking_BCost = DataAccessManager.Deserialize<int>("CookingBaseCost");
        int Cooking_MTViewStu = DataAccessManager.Deserialize<int>("CookingMaxTeleViewStudio");
        int Cooking_ULevel = DataAccessManager.Deserialize<int>("CookingUnlockLevel");
        // Built with Category.CategoryName.Cooking and the same argument order as News, with
        // CookingBaseAverageView again appearing twice.
        Category TempCooking = new Category(Category.CategoryName.Cooking,
                            Cooking_BView, Cooking_MView, Cooking_MInco,
                            Cooking_MFan, Cooking_BAView, Cooking_BCost,
                            Cooking_MTViewStu, Cooking_ULevel, Cooking_BAView, 1);

        DataAccessManager.Serialize("Cooking", TempCooking);
        
        PlayerPrefs.SetInt("CookingTableVer", TempVersionCooking);
        CookingDone = true;
    }
    /// <summary>
    /// Runs the CartoonTable cloud script; success continues in GetCartoonTable.
    /// </summary>
    private void StartCartoonTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "CartoonTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetCartoonTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores eleven Cartoon values, reads the eight numeric ones back as int and keeps the
    /// combined Category under Cartoon.
    /// </summary>
    private void GetCartoonTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object CartoonBaseView;
        jsonResult.TryGetValue("CartoonBaseView", out CartoonBaseView);
        DataAccessManager.Serialize("CartoonBaseView", CartoonBaseView);
        object CartoonMaxView;
        jsonResult.TryGetValue("CartoonMaxView", out CartoonMaxView);
        DataAccessManager.Serialize("CartoonMaxView", CartoonMaxView);
        object CartoonMaxIncome;
        jsonResult.TryGetValue("CartoonMaxIncome", out CartoonMaxIncome);
        DataAccessManager.Serialize("CartoonMaxIncome", CartoonMaxIncome);
        object CartoonMaxFan;
        jsonResult.TryGetValue("CartoonMaxFan", out CartoonMaxFan);
        DataAccessManager.Serialize("CartoonMaxFan", CartoonMaxFan);
        object CartoonBaseAverageView;
        jsonResult.TryGetValue("CartoonBaseAverageView", out CartoonBaseAverageView);
        DataAccessManager.Serialize("CartoonBaseAverageView", CartoonBaseAverageView);
        object CartoonBaseCost;
        jsonResult.TryGetValue("CartoonBaseCost", out CartoonBaseCost);
        DataAccessManager.Serialize("CartoonBaseCost", CartoonBaseCost);
        object CartoonMaxTeleViewStudio;
        jsonResult.TryGetValue("CartoonMaxTeleViewStudio", out CartoonMaxTeleViewStudio);
        DataAccessManager.Serialize("CartoonMaxTeleViewStudio", CartoonMaxTeleViewStudio);
        object CartoonUnlockLevel;
        jsonResult.TryGetValue("CartoonUnlockLevel", out CartoonUnlockLevel);
        DataAccessManager.Serialize("CartoonUnlockLevel", CartoonUnlockLevel);
        object CartoonGoodHourStart;
        jsonResult.TryGetValue("CartoonGoodHourStart", out CartoonGoodHourStart);
        DataAccessManager.Serialize("CartoonGoodHourStart", CartoonGoodHourStart);
        object CartoonGoodPre;
        jsonResult.TryGetValue("CartoonGoodPre", out CartoonGoodPre);
        DataAccessManager.Serialize("CartoonGoodPre", CartoonGoodPre);
        object CartoonBadPre;
        jsonResult.TryGetValue("CartoonBadPre", out CartoonBadPre);
        DataAccessManager.Serialize("CartoonBadPre", CartoonBadPre);
        int Cartoon_BView = DataAccessManager.Deserialize<int>("CartoonBaseView");
        int Cartoon_MView = DataAccessManager.Deserialize<int>("CartoonMaxView");
        int Cartoon_MInco = DataAccessManager.Deserialize<int>("CartoonMaxIncome");
        int Cartoon_MFan = DataAccessManager.Deserialize<int>("CartoonMaxFan");
        int Cartoon_BAView = DataAccessManager.Deserialize<int>("CartoonBaseAverageView");
        int Cartoon_BCost = DataAccessManager.Deserialize<int>("CartoonBaseCost");
        int Cartoon_MTViewStu = DataAccessManager.Deserialize<int>("CartoonMaxTeleViewStudio");
        int Cartoon_ULevel = DataAccessManager.Deserialize<int>("CartoonUnlockLevel");
        Category TempCartoon = new Category(Category.CategoryName.Cartoon,
                            Cartoon_BView, Cartoon_MView, Cartoon_MInco,
                            Cartoon_MFan, Cartoon_BAView, Cartoon_BCost,
                            Cartoon_MTViewStu, Cartoon_ULevel, Cartoon_BAView, 1);

        DataAccessManager.Serialize("Cartoon", TempCartoon);
        
        PlayerPrefs.SetInt("CartoonTableVer", TempVersionCartoon);
        // CartoonDone is raised only after the Category and the version are stored. If the
        // download never succeeds, CartoonTableVer keeps its old value.
        CartoonDone = true;
    }
    /// <summary>
    /// Runs the SportTable cloud script; success continues in GetSportTable.
    /// </summary>
    private void StartSportTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "SportTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetSportTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores eleven Sport values, reads the eight numeric ones back as int and keeps the combined
    /// Category under Sport.
    /// </summary>
    private void GetSportTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object SportBaseView;
        jsonResult.TryGetValue("SportBaseView", out SportBaseView);
        DataAccessManager.Serialize("SportBaseView", SportBaseView);
        object SportMaxView;
        jsonResult.TryGetValue("SportMaxView", out SportMaxView);
        DataAccessManager.Serialize("SportMaxView", SportMaxView);
        object SportMaxIncome;
        jsonResult.TryGetValue("SportMaxIncome", out SportMaxIncome);
        DataAccessManager.Serialize("SportMaxIncome", SportMaxIncome);
        object SportMaxFan;
        jsonResult.TryGetValue("SportMaxFan", out SportMaxFan);
        DataAccessManager.Serialize("SportMaxFan", SportMaxFan);
        object SportBaseAverageView;
        jsonResult.TryGetValue("SportBaseAverageView", out SportBaseAverageView);
        DataAccessManager.Serialize("SportBaseAverageView", SportBaseAverageView);
        object SportBaseCost;
        jsonResult.TryGetValue("SportBaseCost", out SportBaseCost);
        DataAccessManager.Serialize("SportBaseCost", SportBaseCost);
        object SportMaxTeleViewStudio;
        jsonResult.TryGetValue("SportMaxTeleViewStudio", out SportMaxTeleViewStudio);
        DataAccessManager.Serialize("SportMaxTeleViewStudio", SportMaxTeleViewStudio);
        object SportUnlockLevel;
        jsonResult.TryGetValue("SportUnlockLevel", out SportUnlockLevel);
        DataAccessManager.Serialize("SportUnlockLevel", SportUnlockLevel);
        object SportGoodHourStart;
        jsonResult.TryGetValue("SportGoodHourStart", out SportGoodHourStart);
        DataAccessManager.Serialize("SportGoodHourStart", SportGoodHourStart);
        object SportGoodPre;
        jsonResult.TryGetValue("SportGoodPre", out SportGoodPre);
        DataAccessManager.Serialize("SportGoodPre", SportGoodPre);
        object SportBadPre;
        jsonResult.TryGetValue("SportBadPre", out SportBadPre);
        DataAccessManager.Serialize("SportBadPre", SportBadPre);
        int Sport_BView = DataAccessManager.Deserialize<int>("SportBaseView");
        int Sport_MView = DataAccessManager.Deserialize<int>("SportMaxView");
        int Sport_MInco = DataAccessManager.Deserialize<int>("SportMaxIncome");
        int Sport_MFan = DataAccessManager.Deserialize<int>("SportMaxFan");
        int Sport_BAView = DataAccessManager.Deserialize<int>("SportBaseAverageView");
        int Sport_BCost = DataAccessManager.Deserialize<int>("SportBaseCost");
        int Sport_MTViewStu = DataAccessManager.Deserialize<int>("SportMaxTeleViewStudio");
        int Sport_ULevel = DataAccessManager.Deserialize<int>("SportUnlockLevel");
        // Built with Category.CategoryName.Sport, with SportBaseAverageView in both the sixth and
        // tenth positions and 1 as the last argument.
        Category TempSport = new Category(Category.CategoryName.Sport,
                    Sport_BView, Sport_MView, Sport_MInco,
                    Sport_MFan, Sport_BAView, Sport_BCost,
                    Sport_MTViewStu, Sport_ULevel, Sport_BAView, 1);

        DataAccessManager.Serialize("Sport", TempSport);
        PlayerPrefs.SetInt("SportTableVer", TempVersionSport);
        SportDone = true;
    }
    /// <summary>
    /// Runs the MusicTable cloud script; success continues in GetMusicTable.
    /// </summary>
    private void StartMusicTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "MusicTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetMusicTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores eleven Music values, reads the eight numeric ones back as int and keeps the combined
    /// Category under Music.
    /// </summary>
    private void GetMusicTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object MusicBaseView;
        jsonResult.TryGetValue("MusicBaseView", out MusicBaseView);
        DataAccessManager.Serialize("MusicBaseView", MusicBaseView);
        object MusicMaxView;
        jsonResult.TryGetValue("MusicMaxView", out MusicMaxView);
        DataAccessManager.Serialize("MusicMaxView", MusicMaxView);
        object MusicMaxIncome;
        jsonResult.TryGetValue("MusicMaxIncome", out MusicMaxIncome);
        DataAccessManager.Serialize("MusicMaxIncome", MusicMaxIncome);
        object MusicMaxFan;
        jsonResult.TryGetValue("MusicMaxFan", out MusicMaxFan);
        DataAccessManager.Serialize("MusicMaxFan", MusicMaxFan);
        object MusicBaseAverageView;
        jsonResult.TryGetValue("MusicBaseAverageView", out MusicBaseAverageView);
        DataAccessManager.Serialize("MusicBaseAverageView", MusicBaseAverageView);
        object MusicBaseCost;
        jsonResult.TryGetValue("MusicBaseCost", out MusicBaseCost);
        DataAccessManager.Serialize("MusicBaseCost", MusicBaseCost);
        object MusicMaxTeleViewStudio;
        jsonResult.TryGetValue("MusicMaxTeleViewStudio", out MusicMaxTeleViewStudio);
        DataAccessManager.Serialize("MusicMaxTeleViewStudio", MusicMaxTeleViewStudio);
        object MusicUnlockLevel;
        jsonResult.TryGetValue("MusicUnlockLevel", out MusicUnlockLevel);
        DataAccessManager.Serialize("MusicUnlockLevel", MusicUnlockLevel);
        object MusicGoodHourStart;
        jsonResult.TryGetValue("MusicGoodHourStart", out MusicGoodHourStart);
        DataAccessManager.Serialize("MusicGoodHourStart", MusicGoodHourStart);
        object MusicGoodPre;
        jsonResult.TryGetValue("MusicGoodPre", out MusicGoodPre);
        DataAccessManager.Serialize("MusicGoodPre", MusicGoodPre);
        object MusicBadPre;
        jsonResult.TryGetValue("MusicBadPre", out MusicBadPre);
        DataAccessManager.Serialize("MusicBadPre", MusicBadPre);
        int Music_BView = DataAccessManager.Deserialize<int>("MusicBaseView");
        int Music_MView = DataAccessManager.Deserialize<int>("MusicMaxView");
        int Music_MInco = DataAccessManager.Deserialize<int>("MusicMaxIncome");
        int Music_MFan = DataAccessManager.Deserialize<int>("MusicMaxFan");
        int Music_BAView = DataAccessManager.Deserialize<int>("MusicBaseAverageView");
        int Music_BCost = DataAccessManager.Deserialize<int>("MusicBaseCost");
        int Music_MTViewStu = DataAccessManager.Deserialize<int>("MusicMaxTeleViewStudio");
        int Music_ULevel = DataAccessManager.Deserialize<int>("MusicUnlockLevel");
        // Built with Category.CategoryName.Music and the same layout as the other categories,
        // MusicBaseAverageView passed twice.
        Category TempMusic = new Category(Category.CategoryName.Music,
                    Music_BView, Music_MView, Music_MInco,
                    Music_MFan, Music_BAView, Music_BCost,
                    Music_MTViewStu, Music_ULevel, Music_BAView, 1);

        DataAccessManager.Serialize("Music", TempMusic);
        PlayerPrefs.SetInt("MusicTableVer", TempVersionMusic);
        MusicDone = true;
    }
    /// <summary>
    /// Runs the GameShowTable cloud script; success continues in GetGameShowTable.
    /// </summary>
    private void StartGameShowTables()
    {

        var request = new ExecuteCloudScriptRequest()
        {
            FunctionName = "GameShowTable",
            GeneratePlayStreamEvent = true
        };
        PlayFabClientAPI.ExecuteCloudScript(request, result => GetGameShowTable(result),
            error => { Debug.Log(error.ErrorMessage); }, null
        );
    }
    /// <summary>
    /// Stores eleven GameShow values, reads the eight numeric ones back as int and keeps the
    /// combined Category under GameShow.
    /// </summary>
    private void GetGameShowTable(PlayFab.ClientModels.ExecuteCloudScriptResult result)
    {
        Debug.Log(JsonWrapper.SerializeObject(result));
        Debug.Log(JsonWrapper.SerializeObject(result.FunctionResult));
        JsonObject jsonResult = (JsonObject)result.FunctionResult;
        object GameShowBaseView;
        jsonResult.TryGetValue("GameShowBaseView", out GameShowBaseView);
        DataAccessManager.Serialize("GameShowBaseView", GameShowBaseView);
        object GameShowMaxView;
        jsonResult.TryGetValue("GameShowMaxView", out GameShowMaxView);
        DataAccessManager.Serialize("GameShowMaxView", GameShowMaxView);
        object GameShowMaxIncome;
        jsonResult.TryGetValue("GameShowMaxIncome", out GameShowMaxIncome);
        DataAccessManager.Serialize("GameShowMaxIncome", GameShowMaxIncome);
        object GameShowMaxFan;
        jsonResult.TryGetValue("GameShowMaxFan", out GameShowMaxFan);
        DataAccessManager.Serialize("GameShowMaxFan", GameShowMaxFan);
        object GameShowBaseAverageView;
        jsonResult.TryGetValue("GameShowBaseAverageView", out GameShowBaseAverageView);
        DataAccessManager.Serialize("GameShowBaseAverageView", GameShowBaseAverageView);
        object GameShowBaseCost;
        jsonResult.TryGetValue("GameShowBaseCost", out GameShowBaseCost);
        DataAccessManager.Serialize("GameShowBaseCost", GameShowBaseCost);
        object GameShowMaxTeleViewStudio;
        jsonResult.TryGetValue("GameShowMaxTeleViewStudio", out GameShowMaxTeleViewStudio);
        DataAccessManager.Serialize("GameShowMaxTeleViewStudio", GameShowMaxTeleViewStudio);
        object GameShowUnlockLevel;
        jsonResult.TryGetValue("GameShowUnlockLevel", out GameShowUnlockLevel);
        DataAccessManager.Serialize("GameShowUnlockLevel", GameShowUnlockLevel);
        object GameShowGoodHourStart;
        jsonResult.TryGetValue("GameShowGoodHourStart", out GameShowGoodHourStart);
        DataAccessManager.Serialize("GameShowGoodHourStart", GameShowGoodHourStart);
        object GameShowGoodPre;
        jsonResult.TryGetValue("GameShowGoodPre", out GameShowGoodPre);
        DataAccessManager.Serialize("GameShowGoodPre", GameShowGoodPre);
        object GameShowBadPre;
        jsonResult.TryGetValue("GameShowBadPre", out GameShowBadPre);
        DataAccessManager.Serialize("GameShowBadPre", GameShowBadPre);
        int GameShow_BView = DataAccessManager.Deserialize<int>("GameShowBaseView");
        int GameShow_MView = DataAccessManager.Deserialize<int>("GameShowMaxView");
        int GameShow_MInco = DataAccessManager.Deserialize<int>("GameShowMaxIncome");
        int GameShow_MFan = DataAccessManager.Deserialize<int>("GameShowMaxFan");
        int GameShow_BAView = DataAccessManager.Deserialize<int>("GameShowBaseAverageView");
        int GameShow_BCost = DataAccessManager.Deserialize<int>("GameShowBaseCost");
        int GameShow_MTViewStu = DataAccessManager.Deserialize<int>("GameShowMaxTeleViewStudio");
        int GameShow_ULevel = DataAccessManager.Deserialize<int>("GameShowUnlockLevel");
        // Built with Category.CategoryName.GameShow and the shared layout, GameShowBaseAverageView
        // passed in both average-view positions.
        Category TempGameShow = new Category(Category.CategoryName.GameShow,
                    GameShow_BView, GameShow_MView, GameShow_MInco,
                    GameShow_MFan, GameShow_BAView, GameShow_BCost,
                    GameShow_MTViewStu, GameShow_ULevel, GameShow_BAView, 1);

        DataAccessManager.Serialize("GameShow", TempGameShow);
        PlayerPrefs.SetInt("GameShowTableVer", TempVersionGameShow);
        // Set only here after a successful download, or in GetCloudTables when the stored version
        // already matches. Update waits for this flag like the other fifteen.
        GameShowDone = true;
    }


    #endregion
}
