/*
 * Moves a snapshot of the player's game state between the running game and PlayFab user data.
 * SaveDataToServer calls SetDatas, which copies values from static fields of other components into
 * private fields, each paired with a flag set true only when its read did not throw. These are
 * packed into GameDatas, serialized to JSON with Newtonsoft and sent under the key "datas", with
 * the device identifier under "id". GetUserDataForSetInGameData fetches that data, and
 * setDataInGame parses it back and writes each flagged value to PlayerPrefs or
 * DataAccessManager.Serialize. A value whose flag is false travels in the JSON but is never
 * written back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using Newtonsoft.Json;
using System.Linq;
using static SetChannelLogoAndName;

/// <summary>
/// Scene component reached through the static Instance; gd holds the last snapshot built for upload
/// and gc the last one parsed from the server.
/// </summary>
public class OnlineDataManagmentScript : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it stays null until this component has awoken, and any instance that awakes
    /// later replaces it.
    /// </summary>
    public static OnlineDataManagmentScript Instance;
    /// <summary>
    /// Rebuilt by each SaveDataToServer call that passes the exitTime check. Its collection fields
    /// point at the same dictionaries and lists as the private snapshot fields below, so a later
    /// SetDatas changes what gd holds too.
    /// </summary>
    public GameDatas gd;
    /// <summary>
    /// Result of the last setDataInGame parse; it holds everything the server JSON contained,
    /// including values whose flags are false.
    /// </summary>
    public GameDatas gc;

    public string GotServerDataString;
    /// <summary>
    /// Filled on load from the "id" entry, which SetUserDataFromAllGameDataString stores as
    /// SystemInfo.deviceUniqueIdentifier.
    /// </summary>
    public string DeviceId;

    IEnumerable<string> Mydata = new List<string>();
    List<string> MyMaindata = new List<string>();

    /////////////////////////////////////////////////////////////

    float __AverageOfAverages; bool __AverageOfAverages_flag = false;
    /// <summary>
    /// From here to the end of this block, each snapshot value has a companion _flag. SetDatas sets
    /// the flag true only when the read from its source did not throw, GameDatas carries the same
    /// flags to the server, and setDataInGame restores a value only when its flag is true.
    /// </summary>
    int __Coins; bool __Coins_flag = false;
    int __Gems; bool __Gems_flag = false;
    int __Level; bool __Level_flag = false;
    int __Xp; bool __Xp_flag = false;
    int __Fans; bool __Fans_flag = false;
    int __FamePoint; bool __FamePoint_flag = false;
    string __ChannelName; bool __ChannelName_flag = false;
    int __ChannelLogoIndex; bool __ChannelLogoIndex_flag = false;
    int __time_day; bool __time_day_flag = false;
    int __time_mounth; bool __time_mounth_flag = false;
    int __time_year; bool __time_year_flag = false;
    int __DailyIncomeInvestment; bool __DailyIncomeInvestment_flag = false;
    int __ArchieveCap; bool __ArchieveCap_flag = false;
    int __AvailableHoursStart; bool __AvailableHoursStart_flag = false;
    int __AvailableHoursEnd; bool __AvailableHoursEnd_flag = false;
    /// <summary>
    /// Starts out null; a successful SetDatas read makes it refer to
    /// ReadyToArchiveStudio.FreeUniqueIndexs itself, not a copy.
    /// </summary>
    List<int> __ArchiveUniqueIndexes; bool __ArchiveUniqueIndexes_flag = false;
    int __FastForwardSpeedUpdateNo; bool __FastForwardSpeedUpdateNo_flag = false;

    /// <summary>
    /// The dictionaries start empty and SetDatas rebuilds them on each call, keyed by a prefix plus
    /// the source array index. When the source array is empty they hold one "null" → false
    /// placeholder and their flag is false, so the placeholder is never restored.
    /// </summary>
    Dictionary<string, bool> __InvestmentItems = new Dictionary<string, bool>(); bool __InvestmentItems_flag = false;
    Dictionary<string, bool> __EquipmentItemsIsBought = new Dictionary<string, bool>(); bool __EquipmentItemsIsBought_flag = false;
    /// <summary>
    /// Levels in the same order as DataHandler.EquipmentItems, so position i here matches the key
    /// "EquipmentItemsIsBought" + i; restore stores each one under "EquipmentItemsLevel" + i.
    /// </summary>
    List<int> __EquipmentItemsLevel = new List<int>(); bool __EquipmentItemsLevel_flag = false;

    Dictionary<string, bool> __IsBought_Actions = new Dictionary<string, bool>(); bool __IsBought_Actions_flag = false;
    Dictionary<string, bool> __IsBought_Stars = new Dictionary<string, bool>(); bool __IsBought_Stars_flag = false;
    Dictionary<string, bool> __IsBought_BGs = new Dictionary<string, bool>(); bool __IsBought_BGs_flag = false;
    Dictionary<string, bool> __IsBought_Tools = new Dictionary<string, bool>(); bool __IsBought_Tools_flag = false;

    int __TotalInGamePassedDays; bool __TotalInGamePassedDays_flag = false;
    
    int __Rank; bool __Rank_flag = false;
    
    int __FanLevel; bool __FanLevel_flag = false;
    int __NumberOfWatchedAds; bool __NumberOfWatchedAds_flag = false;

    int __filledLampsNo; bool __filledLampsNo_flag = false;
    int __maxActiveLamps; bool __maxActiveLamps_flag = false;
    float __stopTimeFastForward; bool __stopTimeFastForward_flag = false;

    /// <summary>
    /// Copied from DataHandler.SharedAnimation and handed back to DataAccessManager.Serialize on
    /// restore as a single object.
    /// </summary>
    AnimationAE __SharedAnimation; bool __SharedAnimation_flag = false;
    float __SharedAnime_Timer; bool __SharedAnime_Timer_flag = false;

    int __TutorialState; bool __TutorialState_flag = false;
    /// <summary>
    /// Refers to Tutorial.TutorialQuestIsDones after a successful read, so the JSON holds its
    /// contents as they are at serialization time.
    /// </summary>
    bool[] __TutorialQuestIsDones; bool __TutorialQuestIsDones_flag = false;
    bool __IsTutorialCompleted; bool __IsTutorialCompleted_flag = false;

    /// <summary>
    /// Read from SetChannelLogoAndNameScript.UnlockedLogosList, but restored under the
    /// DataAccessManager key "BoughtIconsList" rather than its own name.
    /// </summary>
    List<int> __UnlockedLogosList; bool __UnlockedLogosList_flag = false;

    /////////////////////////////////////////////////////////////
    private void Awake()
    {
        // Publishes this component through the static field; nothing here guards against a second
        // instance taking over.
        Instance = this;
    }
    /////////////////////////////////////////////////////////////
    static IEnumerable<string> Split(string str, int chunkSize)
    {
        // Cuts str into consecutive pieces of chunkSize characters. The count is integer division,
        // so a trailing remainder is dropped: length 10 with chunkSize 3 gives 10 / 3 = 3 pieces
        // at offsets 0, 3 and 6, and the last character is lost. A chunkSize of 0 throws
        // DivideByZeroException when Split is called, while the Substring calls run lazily as the
        // result is enumerated.
        return Enumerable.Range(0, str.Length / chunkSize)
            .Select(i => str.Substring(i * chunkSize, chunkSize));
    }
    /////////////////////////////////////////////////////////////

    public void SaveDataToServer() {
        #region ExitTime
        // Nothing is built or sent unless an "exitTime" key already exists in PlayerPrefs; without
        // it the call does nothing at all.
        if (PlayerPrefs.HasKey("exitTime"))
        {
            #region SetDataFromDataHandlerskiInOnline
            // Must run before the object below is built, because it refreshes every private value
            // and flag that the initializer copies. Skipping it would send whatever the previous
            // call or the field defaults left there.
            SetDatas();
            #endregion

            #region SetGameData_InAll_GameDatas
            // Values and flags are copied side by side. The collection entries are assigned by
            // reference, so gd shares those dictionaries and lists with this component rather than
            // owning copies.
            gd = new GameDatas
            {
                AverageOfAverages = this.__AverageOfAverages,
                Coins = this.__Coins,
                Gems = this.__Gems,
                Level = this.__Level,
                Xp = this.__Xp,
                Fans = this.__Fans,
                FamePoint = this.__FamePoint,
                ChannelName = this.__ChannelName,
                ChannelLogoIndex = this.__ChannelLogoIndex,
                time_day = this.__time_day,
                time_mounth = this.__time_mounth,
                time_year = this.__time_year,
                DailyIncomeInvestment = this.__DailyIncomeInvestment,
                ArchieveCap = this.__ArchieveCap,
                AvailableHoursStart = this.__AvailableHoursStart,
                AvailableHoursEnd = this.__AvailableHoursEnd,
                ArchiveUniqueIndexes = this.__ArchiveUniqueIndexes,
                FastForwardSpeedUpdateNo = this.__FastForwardSpeedUpdateNo,
                InvestmentItems = __InvestmentItems,
                EquipmentItemsIsBought = __EquipmentItemsIsBought,
                EquipmentItemsLevel = __EquipmentItemsLevel,
                IsBought_Actions = __IsBought_Actions,
                IsBought_Stars = __IsBought_Stars,
                IsBought_BGs = __IsBought_BGs,
                IsBought_Tools = __IsBought_Tools,

                AverageOfAverages_flag = this.__AverageOfAverages_flag,
                Coins_flag = this.__Coins_flag,
                Gems_flag = this.__Gems_flag,
                Level_flag = this.__Level_flag,
                Xp_flag = this.__Xp_flag,
                Fans_flag = this.__Fans_flag,
                FamePoint_flag = this.__FamePoint_flag,
                ChannelName_flag = this.__ChannelName_flag,
                ChannelLogoIndex_flag = this.__ChannelLogoIndex_flag,
                time_day_flag = this.__time_day_flag,
                time_mounth_flag = this.__time_mounth_flag,
                time_year_flag = this.__time_year_flag,
                DailyIncomeInvestment_flag = this.__DailyIncomeInvestment_flag,
                ArchieveCap_flag = this.__ArchieveCap_flag,
                AvailableHoursStart_flag = this.__AvailableHoursStart_flag,
                AvailableHoursEnd_flag = this.__AvailableHoursEnd_flag,
                ArchiveUniqueIndexes_flag = this.__ArchiveUniqueIndexes_flag,
                FastForwardSpeedUpdateNo_flag = this.__FastForwardSpeedUpdateNo_flag,
                InvestmentItems_flag = __InvestmentItems_flag,
                EquipmentItemsIsBought_flag = __EquipmentItemsIsBought_flag,
                EquipmentItemsLevel_flag = __EquipmentItemsLevel_flag,
                IsBought_Actions_flag = __IsBought_Actions_flag,
                IsBought_Stars_flag = __IsBought_Stars_flag,
                IsBought_BGs_flag = __IsBought_BGs_flag,
                IsBought_Tools_flag = __IsBought_Tools_flag,

                TotalInGamePassedDays = this.__TotalInGamePassedDays,
                Rank = this.__Rank,

                FanLevel = this.__FanLevel,
                NumberOfWatchedAds = this.__NumberOfWatchedAds,

                filledLampsNo = this.__filledLampsNo,
                maxActiveLamps = this.__maxActiveLamps,
                stopTimeFastForward = this.__stopTimeFastForward,

                SharedAnimation = this.__SharedAnimation,
                SharedAnime_Timer = this.__SharedAnime_Timer,

                TutorialState = this.__TutorialState,
                TutorialQuestIsDones = this.__TutorialQuestIsDones,
                IsTutorialCompleted = this.__IsTutorialCompleted,

                TotalInGamePassedDays_flag = __TotalInGamePassedDays_flag,
                Rank_flag = __Rank_flag,
                FanLevel_flag = __FanLevel_flag,
                NumberOfWatchedAds_flag = __NumberOfWatchedAds_flag,
                filledLampsNo_flag = __filledLampsNo_flag,
                maxActiveLamps_flag = __maxActiveLamps_flag,
                stopTimeFastForward_flag = __stopTimeFastForward_flag,
                SharedAnimation_flag = __SharedAnimation_flag,
                SharedAnime_Timer_flag = __SharedAnime_Timer_flag,
                TutorialState_flag = __TutorialState_flag,
                TutorialQuestIsDones_flag = __TutorialQuestIsDones_flag,
                IsTutorialCompleted_flag = __IsTutorialCompleted_flag,

                UnlockedLogosList = __UnlockedLogosList,
                UnlockedLogosList_flag = __UnlockedLogosList_flag
            };
            #endregion

            // Newtonsoft writes each public field of GameDatas under its field name, and
            // setDataInGame reads the same names back, so renaming a field there changes the
            // stored JSON key.
            var json_gd = JsonConvert.SerializeObject(gd);

            Debug.Log(json_gd);
            // The upload is asynchronous; this method returns before PlayFab answers, and the
            // outcome shows up only in the callback logs.
            SetUserDataFromAllGameDataString(json_gd);
        }
        #endregion
    }

    /// <summary>
    /// Sends one PlayFab UpdateUserData request that writes two keys: "datas" with the JSON payload
    /// and "id" with SystemInfo.deviceUniqueIdentifier. Success and failure are only logged in the
    /// callbacks, with no retry and no value returned, so the caller cannot tell which happened.
    /// </summary>
    public void SetUserDataFromAllGameDataString(string datas)
    {
        var request = new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>() {
            {"datas", datas},
            {"id", SystemInfo.deviceUniqueIdentifier}
        }
        };
        PlayFabClientAPI.UpdateUserData(request, result => {
            Debug.Log("Successfully updated user data");
        }, error => {
            Debug.Log("Got error setting user data");
            Debug.Log(error.ErrorDetails);
        });
    }
    /// <summary>
    /// Requests this player's user data from PlayFab using GetInfoFromServer.PlayFabId. Once the
    /// response arrives, it hands the "datas" string to setDataInGame. The method returns before
    /// that happens, so callers cannot rely on PlayerPrefs being updated when it returns.
    /// </summary>
    public void GetUserDataForSetInGameData()
    {
        // Starts empty and keeps that value if the response has other keys but no "datas";
        // setDataInGame is still called with it in that case.
        string gotData = string.Empty;
        // Keys is null, so no key filter is sent; the loop below picks out only the two keys
        // written on save and ignores any others.
        var request = new GetUserDataRequest() { PlayFabId = GetInfoFromServer.PlayFabId, Keys = null };
        PlayFabClientAPI.GetUserData(request, result => {
            // An absent or empty data set ends here with a log line, leaving PlayerPrefs, DeviceId
            // and gc untouched.
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                foreach (var item in result.Data)
                {
                    if (item.Key == "datas")
                        gotData = item.Value.Value;
                    // DeviceId is updated whenever the response contains "id", even when "datas"
                    // is missing.
                    if (item.Key == "id")
                        DeviceId = item.Value.Value;
                }
                Debug.Log("data has been got from server");
                setDataInGame(gotData);
            }
        }, error => {
            // A failed request is only logged; no game data changes.
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
        }
        );
    }
    /// <summary>
    /// Parses the server JSON into gc and writes each value whose flag is true into local storage.
    /// Plain numbers and the channel name go to PlayerPrefs under keys equal to their field names,
    /// while collections and composite values go through DataAccessManager.Serialize. A flag that
    /// is false, or absent from the JSON and so left at its false default, means that value is
    /// skipped and the existing local value stays.
    /// </summary>
    public void setDataInGame(string data)
    {
        // Parsing sits outside the try below, so an exception from it goes to the caller instead
        // of reaching the "data has been not set" log.
        gc = JsonConvert.DeserializeObject<GameDatas>(data);

        // One outer try covers the scalar writes. The first exception stops every write after it,
        // writes already made stay, and the catch only logs. Each collection block below has its
        // own empty catch, so a failure there skips only that collection.
        try
        {
            if (gc.TotalInGamePassedDays_flag)
                PlayerPrefs.SetInt("TotalInGamePassedDays", gc.TotalInGamePassedDays);
            if (gc.Rank_flag)
                PlayerPrefs.SetInt("Rank", gc.Rank);
            if (gc.FamePoint_flag)
                PlayerPrefs.SetInt("FamePoint", gc.FamePoint);

            // AverageOfAverages is stored with SetFloat, as are stopTimeFastForward and
            // SharedAnime_Timer further down; the other numbers use SetInt.
            if (gc.AverageOfAverages_flag)
                PlayerPrefs.SetFloat("AverageOfAverages", gc.AverageOfAverages);

            if (gc.Coins_flag)
                PlayerPrefs.SetInt("Coins", gc.Coins);
            if (gc.Gems_flag)
                PlayerPrefs.SetInt("Gems", gc.Gems);
            if (gc.Level_flag)
                PlayerPrefs.SetInt("Level", gc.Level);
            if (gc.FanLevel_flag)
                PlayerPrefs.SetInt("FanLevel", gc.FanLevel);
            if (gc.Xp_flag)
                PlayerPrefs.SetInt("Xp", gc.Xp);
            if (gc.Fans_flag)
                PlayerPrefs.SetInt("Fans", gc.Fans);
            // A failed read on save stores string.Empty with a false flag, so an empty default
            // name is never written over the local one here.
            if (gc.ChannelName_flag)
                PlayerPrefs.SetString("ChannelName", gc.ChannelName);
            if (gc.ChannelLogoIndex_flag)
                PlayerPrefs.SetInt("ChannelLogoIndex", gc.ChannelLogoIndex);
            // Day, month and year are restored independently, each under its own flag and key, so
            // a partial date can be written.
            if (gc.time_day_flag)
                PlayerPrefs.SetInt("time_day", gc.time_day);
            if (gc.time_mounth_flag)
                PlayerPrefs.SetInt("time_mounth", gc.time_mounth);
            if (gc.time_year_flag)
                PlayerPrefs.SetInt("time_year", gc.time_year);
            if (gc.DailyIncomeInvestment_flag)
                PlayerPrefs.SetInt("DailyIncomeInvestment", gc.DailyIncomeInvestment);
            if (gc.ArchieveCap_flag)
                PlayerPrefs.SetInt("ArchieveCap", gc.ArchieveCap);
            if (gc.AvailableHoursStart_flag)
                PlayerPrefs.SetInt("AvailableHoursStart", gc.AvailableHoursStart);
            if (gc.AvailableHoursEnd_flag)
                PlayerPrefs.SetInt("AvailableHoursEnd", gc.AvailableHoursEnd);
            if (gc.NumberOfWatchedAds_flag)
                PlayerPrefs.SetInt("NumberOfWatchedAds", gc.NumberOfWatchedAds);

            //################################
            //################################
            //################################

            try
            {
                // Keys such as "InvestmentItems0" are passed unchanged as DataAccessManager keys,
                // with one Serialize call per entry.
                if (gc.InvestmentItems_flag)
                {
                    foreach (var item in gc.InvestmentItems)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch { }

            try
            {
                // Bought states and levels of equipment are gated by separate flags, although
                // SetDatas sets both flags to the same value in each of its branches.
                if (gc.EquipmentItemsIsBought_flag)
                {
                    foreach (var item in gc.EquipmentItemsIsBought)
                    {
                        DataAccessManager.Serialize(item.Key, item.Value);
                    }
                }
            }
            catch { }

            try
            {
                if (gc.EquipmentItemsLevel_flag)
                {
                    // Each level goes to PlayerPrefs by position: levels [1, 0, 3] write
                    // EquipmentItemsLevel0 = 1, EquipmentItemsLevel1 = 0 and EquipmentItemsLevel2
                    // = 3.
                    for (int i = 0; i < gc.EquipmentItemsLevel.Count; i++)
                    {
                        PlayerPrefs.SetInt("EquipmentItemsLevel" + i, gc.EquipmentItemsLevel[i]);
                    }
                }
            }
            catch { }


            // The four animation-element groups follow the same pattern. Their keys carry
            // different prefixes, so one group cannot overwrite another's entries.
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
            catch { }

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
            catch { }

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
            catch { }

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
            catch { }

            //################################
            //################################
            //################################
            if (gc.FastForwardSpeedUpdateNo_flag)
                PlayerPrefs.SetInt("FastForwardSpeedUpdateNo", gc.FastForwardSpeedUpdateNo);

            //################################
            //################################
            //################################
            if (gc.filledLampsNo_flag)
                PlayerPrefs.SetInt("filledLampsNo", gc.filledLampsNo);
            if (gc.maxActiveLamps_flag)
                PlayerPrefs.SetInt("maxActiveLamps", gc.maxActiveLamps);
            if (gc.stopTimeFastForward_flag)
                PlayerPrefs.SetFloat("stopTimeFastForward", gc.stopTimeFastForward);
            // SharedAnimation is passed to DataAccessManager.Serialize as one AnimationAE object
            // rather than split into PlayerPrefs entries.
            if (gc.SharedAnimation_flag)
                DataAccessManager.Serialize("SharedAnimation", gc.SharedAnimation);
            if (gc.SharedAnime_Timer_flag)
                PlayerPrefs.SetFloat("SharedAnime_Timer", gc.SharedAnime_Timer);
            if (gc.TutorialState_flag)
                PlayerPrefs.SetInt("TutorialState", gc.TutorialState);
            // The tutorial values and the two lists below sit in the outer try with no try of
            // their own, so an exception from any of them stops the writes after it.
            if (gc.TutorialQuestIsDones_flag)
                DataAccessManager.Serialize("TutorialQuestIsDones", gc.TutorialQuestIsDones);
            if (gc.IsTutorialCompleted_flag)
                DataAccessManager.Serialize("IsTutorialCompleted", gc.IsTutorialCompleted);
            if (gc.ArchiveUniqueIndexes_flag)
                DataAccessManager.Serialize("ArchiveUniqueIndexes", gc.ArchiveUniqueIndexes);
            // Restored under "BoughtIconsList", not under its GameDatas field name.
            if (gc.UnlockedLogosList_flag)
                DataAccessManager.Serialize("BoughtIconsList", gc.UnlockedLogosList);

            // Reached when no step outside the inner catches threw; a collection block that failed
            // silently still ends here.
            Debug.Log("data has been set");
        }
        catch
        {
            Debug.Log("data has been not set");
        }
    }
    /// <summary>
    /// Refreshes every private value and flag from static state elsewhere in the game. Each scalar
    /// read sits in its own try: success stores the value and raises its flag, while an exception
    /// stores a default (0, 0f, empty string, false or an empty array) and clears the flag, so one
    /// failing source does not stop the rest. Collections are rebuilt from DataHandler arrays,
    /// whose Length checks are not wrapped in a try.
    /// </summary>
    public void SetDatas()
    {
        try
        {
            // Takes the source list by reference; a failed read swaps in a fresh empty list with a
            // false flag.
            __UnlockedLogosList = SetChannelLogoAndNameScript.UnlockedLogosList;
            __UnlockedLogosList_flag = true;
        }
        catch
        {
            __UnlockedLogosList = new List<int>();
            __UnlockedLogosList_flag = false;
        }
        try
        {
            __AverageOfAverages = DataHandler.averageOfAverages;
            __AverageOfAverages_flag = true;
        }
        catch { __AverageOfAverages = 0f; __AverageOfAverages_flag = false; }

        try
        {
            __Coins = DataHandler.Coins;
            __Coins_flag = true;
        }
        catch { __Coins = 0; __Coins_flag = false; }

        try
        {
            __Gems = DataHandler.Gems;
            __Gems_flag = true;
        }
        catch { __Gems = 0; __Gems_flag = false; }

        try
        {
            __Level = DataHandler.Level;
            __Level_flag = true;
        }
        catch { __Level = 0; __Level_flag = false; }

        try
        {
            __Xp = DataHandler.XP;
            __Xp_flag = true;
        }
        catch { __Xp = 0; __Xp_flag = false; }

        try
        {
            __Fans = DataHandler.Fans;
            __Fans_flag = true;
        }
        catch { __Fans = 0; __Fans_flag = false; }

        try
        {
            __FamePoint = DataHandler.FamePoint;
            __FamePoint_flag = true;
        }
        catch { __FamePoint = 0; __FamePoint_flag = false; }

        try
        {
            __ChannelName = DataHandler.ChannelName;
            __ChannelName_flag = true;
        }
        catch { __ChannelName = string.Empty; __ChannelName_flag = false; }

        try
        {
            // The logo index is read from SetChannelLogoAndName, while the channel name above
            // comes from DataHandler.
            __ChannelLogoIndex = SetChannelLogoAndName.ChannelLogoIndex;
            __ChannelLogoIndex_flag = true;
        }
        catch { __ChannelLogoIndex = 0; __ChannelLogoIndex_flag = false; }

        try
        {
            __time_day = DataHandler.time_day;
            __time_day_flag = true;
        }
        catch { __time_day = 0; __time_day_flag = false; }

        try
        {
            __time_mounth = DataHandler.time_mounth;
            __time_mounth_flag = true;
        }
        catch { __time_mounth = 0; __time_mounth_flag = false; }

        try
        {
            __time_year = DataHandler.time_year;
            __time_year_flag = true;
        }
        catch { __time_year = 0; __time_year_flag = false; }

        try
        {
            __DailyIncomeInvestment = DataHandler.DailyIncomeInvestment;
            __DailyIncomeInvestment_flag = true;
        }
        catch { __DailyIncomeInvestment = 0; __DailyIncomeInvestment_flag = false; }

        try
        {
            __ArchieveCap = DataHandler.archieveCap;
            __ArchieveCap_flag = true;
        }
        catch { __ArchieveCap = 0; __ArchieveCap_flag = false; }

        try
        {
            __AvailableHoursStart = DataHandler.AvailableHours_Start;
            __AvailableHoursStart_flag = true;
        }
        catch { __AvailableHoursStart = 0; __AvailableHoursStart_flag = false; }

        try
        {
            __AvailableHoursEnd = DataHandler.AvailableHours_End;
            __AvailableHoursEnd_flag = true;
        }
        catch { __AvailableHoursEnd = 0; __AvailableHoursEnd_flag = false; }

        try
        {
            // Assigned by reference, so later changes to FreeUniqueIndexs show up in this field
            // until the JSON is written.
            __ArchiveUniqueIndexes = ReadyToArchiveStudio.FreeUniqueIndexs;
            __ArchiveUniqueIndexes_flag = true;
        }
        catch { __ArchiveUniqueIndexes.Add(0); __ArchiveUniqueIndexes_flag = false; }

        try
        {
            // Read from BuyFastForwardEquip and restored under the PlayerPrefs key
            // "FastForwardSpeedUpdateNo".
            __FastForwardSpeedUpdateNo = BuyFastForwardEquip.SpeedUpdateNo;
            __FastForwardSpeedUpdateNo_flag = true;
        }
        catch { __FastForwardSpeedUpdateNo = 0; __FastForwardSpeedUpdateNo_flag = false; }

        // For each array below, a non-empty source rebuilds its dictionary with keys made of a
        // prefix plus the index; two items, for example, give InvestmentItems0 and
        // InvestmentItems1 mapped to their IsBought values. An empty source leaves the single
        // "null" → false placeholder and a false flag.
        if (DataHandler.InvestmentItems.Length > 0)
        {
            try
            {
                // Clearing first matters because Dictionary.Add throws on a duplicate key, and the
                // same keys come back on every save.
                __InvestmentItems.Clear();
            }
            catch { }

            for (int i = 0; i < DataHandler.InvestmentItems.Length; i++)
            {
                __InvestmentItems.Add("InvestmentItems" + i, DataHandler.InvestmentItems[i].IsBought);
            }
            __InvestmentItems_flag = true;
        }
        else
        {
            try
            {
                __InvestmentItems.Clear();
            }
            catch { }

            // The placeholder leaves one entry in the serialized dictionary; because its flag is
            // false, setDataInGame never restores it.
            __InvestmentItems.Add("null", false);
            __InvestmentItems_flag = false;
        }

        if (DataHandler.EquipmentItems.Length > 0)
        {
            try
            {
                __EquipmentItemsIsBought.Clear();
                __EquipmentItemsLevel.Clear();
            }
            catch { }

            // Both collections are filled in one loop, so the level list keeps the same index
            // order as the bought keys.
            for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
            {
                __EquipmentItemsIsBought.Add("EquipmentItemsIsBought" + i, DataHandler.EquipmentItems[i].IsBought);
                __EquipmentItemsLevel.Add(DataHandler.EquipmentItems[i].Level);
            }

            __EquipmentItemsIsBought_flag = true;
            __EquipmentItemsLevel_flag = true;
        }
        else
        {
            try
            {
                __EquipmentItemsIsBought.Clear();
                __EquipmentItemsLevel.Clear();
            }
            catch { }

            __EquipmentItemsIsBought.Add("null", false);
            // With no equipment, the level list likewise gets a single 0 placeholder, and its
            // false flag keeps it out of the restore.
            __EquipmentItemsLevel.Add(0);

            __EquipmentItemsIsBought_flag = false;
            __EquipmentItemsLevel_flag = false;
        }


        // Action, star, background and tool elements each follow the same rebuild-or-placeholder
        // pattern with their own key prefix.
        if (DataHandler.AnimationElements_Action.Length > 0)
        {
            try
            {
                __IsBought_Actions.Clear();
            }
            catch { }
            for (int i = 0; i < DataHandler.AnimationElements_Action.Length; i++)
            {
                __IsBought_Actions.Add("IsBought_Actions" + i, DataHandler.AnimationElements_Action[i].IsBought);
            }
            __IsBought_Actions_flag = true;
        }
        else
        {
            try
            {
                __IsBought_Actions.Clear();
            }
            catch { }
            __IsBought_Actions.Add("null", false);
            __IsBought_Actions_flag = false;
        }


        if (DataHandler.AnimationElements_Star.Length > 0)
        {
            try
            {
                __IsBought_Stars.Clear();
            }
            catch { }
            for (int i = 0; i < DataHandler.AnimationElements_Star.Length; i++)
            {
                __IsBought_Stars.Add("IsBought_Stars" + i, DataHandler.AnimationElements_Star[i].IsBought);
            }
            __IsBought_Stars_flag = true;
        }
        else
        {
            try
            {
                __IsBought_Stars.Clear();
            }
            catch { }
            __IsBought_Stars.Add("null", false);
            __IsBought_Stars_flag = false;
        }


        if (DataHandler.AnimationElement_BackG.Length > 0)
        {
            try
            {
                __IsBought_BGs.Clear();
            }
            catch { }
            for (int i = 0; i < DataHandler.AnimationElement_BackG.Length; i++)
            {
                __IsBought_BGs.Add("IsBought_BGs" + i, DataHandler.AnimationElement_BackG[i].IsBought);
            }
            __IsBought_BGs_flag = true;
        }
        else
        {
            try
            {
                __IsBought_BGs.Clear();
            }
            catch { }
            __IsBought_BGs.Add("null", false);
            __IsBought_BGs_flag = false;
        }


        if (DataHandler.AnimationElements_Tool.Length > 0)
        {
            try
            {
                __IsBought_Tools.Clear();
            }
            catch { }
            for (int i = 0; i < DataHandler.AnimationElements_Tool.Length; i++)
            {
                __IsBought_Tools.Add("IsBought_Tools" + i, DataHandler.AnimationElements_Tool[i].IsBought);
            }
            __IsBought_Tools_flag = true;
        }
        else
        {
            try
            {
                __IsBought_Tools.Clear();
            }
            catch { }
            __IsBought_Tools.Add("null", false);
            __IsBought_Tools_flag = false;
        }
        try
        {
            __TotalInGamePassedDays = DataHandler.TotalInGamePassedDays;
            __TotalInGamePassedDays_flag = true;
        }
        catch { __TotalInGamePassedDays = 0; __TotalInGamePassedDays_flag = false; }
        try
        {
            // Rank is read from Ranking.RankingScript rather than from DataHandler.
            __Rank = Ranking.RankingScript.Rank;
            __Rank_flag = true;
        }
        catch { __Rank = 0; __Rank_flag = false; }
        try
        {
            __FanLevel = DataHandler.FanLevel;
            __FanLevel_flag = true;
        }
        catch { __FanLevel = 0; __FanLevel_flag = false; }
        try
        {
            __NumberOfWatchedAds = DataHandler.NumberOfWatchedAds;
            __NumberOfWatchedAds_flag = true;
        }
        catch { __NumberOfWatchedAds = 0; __NumberOfWatchedAds_flag = false; }
        try
        {
            // The lamp counts and the stop time come from FastForward statics. They are restored
            // under the keys "filledLampsNo", "maxActiveLamps" and "stopTimeFastForward".
            __filledLampsNo = FastForward.FilledLampsNo;
            __filledLampsNo_flag = true;
        }
        catch { __filledLampsNo = 0; __filledLampsNo_flag = false; }


        try
        {
            __maxActiveLamps = FastForward.MaxActiveLamps;
            __maxActiveLamps_flag = true;
        }
        catch { __maxActiveLamps = 0; __maxActiveLamps_flag = false; }

        try
        {
            __stopTimeFastForward = FastForward.StopTime;
            __stopTimeFastForward_flag = true;
        }
        catch { __stopTimeFastForward = 0f; __stopTimeFastForward_flag = false; }
        try
        {
            // A failed read stores new AnimationAE(0) with a false flag, so that default is
            // serialized but not restored.
            __SharedAnimation = DataHandler.SharedAnimation;
            __SharedAnimation_flag = true;
        }
        catch { __SharedAnimation = new AnimationAE(0); __SharedAnimation_flag = false; }
        try
        {
            __SharedAnime_Timer = ShareVoteAnimation.SharedAnime_Timer;
            __SharedAnime_Timer_flag = true;
        }
        catch { __SharedAnime_Timer = 0f; __SharedAnime_Timer_flag = false; }
        try
        {
            __TutorialState = Tutorial.TutorialState;
            __TutorialState_flag = true;
        }
        catch { __TutorialState = 0; __TutorialState_flag = false; }

        try
        {
            // The array is taken by reference. A failed read stores an empty array, which is
            // serialized but skipped on restore.
            __TutorialQuestIsDones = Tutorial.TutorialQuestIsDones;
            __TutorialQuestIsDones_flag = true;
        }
        catch { __TutorialQuestIsDones = new bool[] { }; __TutorialQuestIsDones_flag = false; }

        try
        {
            __IsTutorialCompleted = Tutorial.IsTutorialCompleted;
            __IsTutorialCompleted_flag = true;
        }
        catch { __IsTutorialCompleted = false; __IsTutorialCompleted_flag = false; }
    }
}

/// <summary>
/// Shape of the JSON payload. Every value and its _flag are public fields, which is what Newtonsoft
/// reads and writes. Flags default to false, so a payload that lacks a flag key deserializes with
/// that value marked as not to be restored.
/// </summary>
public class GameDatas
{
    public float AverageOfAverages;
    public int Coins;
    public int Gems;
    public int Level;
    public int Xp;
    public int Fans;
    public int FamePoint;
    public string ChannelName;
    public int ChannelLogoIndex;
    public int time_day;
    public int time_mounth;
    public int time_year;
    public int DailyIncomeInvestment;
    public int ArchieveCap;
    public int AvailableHoursStart;
    public int AvailableHoursEnd;
    /// <summary>
    /// The list, dictionary and array fields default to null. On save they refer to the snapshot
    /// collections, and on load they hold whatever the JSON contains.
    /// </summary>
    public List<int> ArchiveUniqueIndexes;
    public int FastForwardSpeedUpdateNo;

    public Dictionary<string, bool> InvestmentItems;
    public Dictionary<string, bool> EquipmentItemsIsBought;
    public List<int> EquipmentItemsLevel;

    public Dictionary<string, bool> IsBought_Actions;
    public Dictionary<string, bool> IsBought_Stars;
    public Dictionary<string, bool> IsBought_BGs;
    public Dictionary<string, bool> IsBought_Tools;

    public int TotalInGamePassedDays;
    public int Rank;
    public int FanLevel;
    public int NumberOfWatchedAds;

    public int filledLampsNo;
    public int maxActiveLamps;
    public float stopTimeFastForward;

    public AnimationAE SharedAnimation;
    public float SharedAnime_Timer;

    public int TutorialState;
    public bool[] TutorialQuestIsDones;
    public bool IsTutorialCompleted;

    public List<int> UnlockedLogosList;

    /// <summary>
    /// Each flag pairs with the value field of the same name without the _flag suffix;
    /// setDataInGame writes a value only when its flag is true.
    /// </summary>
    public bool UnlockedLogosList_flag = false;
    public bool TotalInGamePassedDays_flag = false;
    public bool Rank_flag = false;
    public bool FanLevel_flag = false;
    public bool NumberOfWatchedAds_flag = false;
    public bool filledLampsNo_flag = false;
    public bool maxActiveLamps_flag = false;
    public bool stopTimeFastForward_flag = false;
    public bool SharedAnimation_flag = false;
    public bool SharedAnime_Timer_flag = false;
    public bool TutorialState_flag = false;
    public bool TutorialQuestIsDones_flag = false;
    public bool IsTutorialCompleted_flag = false;

    public bool AverageOfAverages_flag = false;
    public bool Coins_flag = false;
    public bool Gems_flag = false;
    public bool Level_flag = false;
    public bool Xp_flag = false;
    public bool Fans_flag = false;
    public bool FamePoint_flag = false;
    public bool ChannelName_flag = false;
    public bool ChannelLogoIndex_flag = false;
    public bool time_day_flag = false;
    public bool time_mounth_flag = false;
    public bool time_year_flag = false;
    public bool DailyIncomeInvestment_flag = false;
    public bool ArchieveCap_flag = false;
    public bool AvailableHoursStart_flag = false;
    public bool AvailableHoursEnd_flag = false;
    public bool ArchiveUniqueIndexes_flag = false;
    public bool FastForwardSpeedUpdateNo_flag = false;

    public bool InvestmentItems_flag = false;
    public bool EquipmentItemsIsBought_flag = false;
    public bool EquipmentItemsLevel_flag = false;

    public bool IsBought_Actions_flag = false;
    public bool IsBought_Stars_flag = false;
    public bool IsBought_BGs_flag = false;
    public bool IsBought_Tools_flag = false;
}
