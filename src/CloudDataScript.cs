/*
 * Saves and restores game progress through PlayFab user data as one text blob.
 * SetAllDataFromGameDataToString gathers static game values and PlayerPrefs strings into
 * mainDataString as records shaped $#key#|type|&value&$, and SetUserDataFromAllGameDataString
 * uploads that string under "datas" with the device identifier under "id".
 * GetUserDataForSetInGameData downloads both keys asynchronously into GotServerDataString and
 * DeviceId, and SetAllGameDataFromGotData then parses each record and writes its value into
 * PlayerPrefs under the record's key. The build must run before the upload, and the parse only
 * after the download callback has filled GotServerDataString.
 */
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
/// <summary>
/// Reads and writes the game data as title-specific user data.
/// </summary>
public class CloudDataScript : MonoBehaviour
{
    //data string
    public static string mainDataString;
    /// <summary>
    /// Stays null until the GetUserData callback finds a "datas" entry, and is replaced whole, not
    /// merged, on each download.
    /// </summary>
    public static string GotServerDataString;
    /// <summary>
    /// Receives the "id" value uploaded by SetUserDataFromAllGameDataString, which is the
    /// SystemInfo.deviceUniqueIdentifier of the device that last saved.
    /// </summary>
    public static string DeviceId;
    // define data patterns
    private static readonly Regex _regFindDataBlock = new Regex(@"\$.+?\$");
    /// <summary>
    /// Each pattern is lazy and stops at the next copy of its delimiter: inside
    /// "$#Coins#|int|&amp;250&amp;$" the key, type and value patterns return "#Coins#", "|int|" and
    /// "&amp;250&amp;", while the block pattern cuts the whole blob at each pair of $ signs. A
    /// value containing $ or &amp; would therefore cut its own record short.
    /// </summary>
    private static readonly Regex _regFindKeyBlock = new Regex(@"\#.+?\#");
    private static readonly Regex _regFindTypeBlock = new Regex(@"\|.+?\|");
    /// <summary>
    /// The value pattern needs at least one character between the ampersands, so an empty
    /// PlayerPrefs string written as "&amp;&amp;" yields no match and an empty Value.
    /// </summary>
    private static readonly Regex _regFindValueBlock = new Regex(@"\&.+?\&");

    /// <summary>
    /// Sets all data from the effect variables of game to string
    /// </summary>
    public static void SetAllDataFromGameDataToString()
    {
        // Every record ends in a comma that parsing ignores, since only the $-delimited blocks are
        // matched. Int and float values are concatenated with the current culture's ToString,
        // which is why the float parse later turns commas into dots. PlayerPrefs.GetString returns
        // an empty string for unset keys. TelecastWasPlaying stores telecastCounter minus one, and
        // DailyIncomeInvestment appears twice with the same value, so on restore the later record
        // only repeats the first.
        mainDataString =
                        "$" + "#TotalBroadcastedTeles#|int|&" + DataHandler.TotalBroadcastedTeles + "&$," +
                        "$" + "#TotalMadeTeles#|int|&" + DataHandler.TotalMadeTeles + "&$," +

                        "$" + "#TotalBroadcastedNEWS#|int|&" + DataHandler.TotalBroadcastedNEWS + "&$," +
                        "$" + "#TotalBroadcastedCooking#|int|&" + DataHandler.TotalBroadcastedCooking + "&$," +
                        "$" + "#TotalBroadcastedCartoon#|int|&" + DataHandler.TotalBroadcastedCartoon + "&$," +
                        "$" + "#TotalBroadcastedSport#|int|&" + DataHandler.TotalBroadcastedSport + "&$," +
                        "$" + "#TotalBroadcastedMusic#|int|&" + DataHandler.TotalBroadcastedMusic + "&$," +
                        "$" + "#TotalBroadcastedGameShow#|int|&" + DataHandler.TotalBroadcastedGameShow + "&$," +
                        "$" + "#TotalBroadcastedCommercial#|int|&" + DataHandler.TotalBroadcastedCommercial + "&$," +

                        "$" + "#TotalNEWSMade#|int|&" + DataHandler.TotalMadeNEWS + "&$," +
                        "$" + "#TotalCookingMade#|int|&" + DataHandler.TotalMadeCooking + "&$," +
                        "$" + "#TotalCartoonMade#|int|&" + DataHandler.TotalMadeCartoon + "&$," +
                        "$" + "#TotalSportMade#|int|&" + DataHandler.TotalMadeSport + "&$," +
                        "$" + "#TotalMusicMade#|int|&" + DataHandler.TotalMadeMusic + "&$," +
                        "$" + "#TotalGameShowMade#|int|&" + DataHandler.TotalMadeGameShow + "&$," +
                        "$" + "#TotalCommercialTaken#|int|&" + DataHandler.TotalTakenCommercial + "&$," +

                        "$" + "#AverageTeleStar#|float|&" + DataHandler.AverageTeleStar + "&$," +
                        "$" + "#TotalTeleStars#|float|&" + DataHandler.TotalTeleStars + "&$," +

                        "$" + "#TotalGainedCoins#|int|&" + DataHandler.TotalGainedCoins + "&$," +
                        "$" + "#TotalGainedGems#|int|&" + DataHandler.TotalGainedGems + "&$," +
                        "$" + "#MaxTeleFans#|int|&" + DataHandler.MaxTeleFans + "&$," +
                        "$" + "#MaxTeleCoins#|int|&" + DataHandler.MaxTeleCoins + "&$," +

                        "$" + "#TotalEarnedXP#|int|&" + DataHandler.TotalEarnedXP + "&$," +
                        "$" + "#MaxGainedViewNEWS#|int|&" + DataHandler.MaxGainedViewNEWS + "&$," +
                        "$" + "#MaxGainedViewCooking#|int|&" + DataHandler.MaxGainedViewCooking + "&$," +
                        "$" + "#MaxGainedViewCartoon#|int|&" + DataHandler.MaxGainedViewCartoon + "&$," +
                        "$" + "#MaxGainedViewSport#|int|&" + DataHandler.MaxGainedViewSport + "&$," +
                        "$" + "#MaxGainedViewMusic#|int|&" + DataHandler.MaxGainedViewMusic + "&$," +
                        "$" + "#MaxGainedViewGameShow#|int|&" + DataHandler.MaxGainedViewGameShow + "&$," +
                        "$" + "#MaxGainedViewCommercial#|int|&" + DataHandler.MaxGainedViewCommercial + "&$," +

                        "$" + "#TotalComments#|int|&" + DataHandler.TotalComments + "&$," +
                        "$" + "#TotalDoneQuests#|int|&" + DataHandler.TotalDoneQuests + "&$," +
                        "$" + "#TotalGainedLikes#|int|&" + DataHandler.TotalGainedLikes + "&$," +
                        "$" + "#TotalGivenLikes#|int|&" + DataHandler.TotalGivenLikes + "&$," +

                        "$" + "#MaxReachedRanked#|int|&" + DataHandler.MaxReachedRanked + "&$," +
                        "$" + "#TotalAgencyBought#|int|&" + DataHandler.TotalAgencyBought + "&$," +
                        "$" + "#AgencyTimer#|float|&" + AgencyPage.AgencyTimer + "&$," +
                        "$" + "#AgencyItemsTeles#|string|&" + PlayerPrefs.GetString("AgencyItemsTeles") + "&$," +
                        "$" + "#AgencyIsRefilled#|string|&" + PlayerPrefs.GetString("AgencyIsRefilled") + "&$," +
                        "$" + "#AgencyIsEmpty#|string|&" + PlayerPrefs.GetString("AgencyIsEmpty") + "&$," +
                        "$" + "#ActiveContracts#|string|&" + PlayerPrefs.GetString("ActiveContracts") + "&$," +
                        "$" + "#ContractsIsDone#|string|&" + PlayerPrefs.GetString("ContractsIsDone") + "&$," +
                        "$" + "#ContractsIsClaimed#|string|&" + PlayerPrefs.GetString("ContractsIsClaimed") + "&$," +
                        "$" + "#ContractsTimers#|string|&" + PlayerPrefs.GetString("ContractsTimers") + "&$," +
                        "$" + "#exitTime#|string|&" + PlayerPrefs.GetString("exitTime") + "&$," +
                        "$" + "#StartTimeForCommercialSugestion#|string|&" + PlayerPrefs.GetString("StartTimeForCommercialSugestion") + "&$," +
                        "$" + "#InGameExitHour#|string|&" + PlayerPrefs.GetString("InGameExitHour") + "&$," +
                        "$" + "#InGameExitMinute#|string|&" + PlayerPrefs.GetString("InGameExitMinute") + "&$," +
                        "$" + "#TracerLastPosition#|string|&" + PlayerPrefs.GetString("TracerLastPosition") + "&$," +
                        "$" + "#PayToFinishStudios#|string|&" + PlayerPrefs.GetString("PayToFinishStudios") + "&$," +
                        "$" + "#NotificationsID#|string|&" + PlayerPrefs.GetString("NotificationsID") + "&$," +
                        "$" + "#AverageOfAverages#|float|&" + DataHandler.averageOfAverages + "&$," +
                        "$" + "#GraphtParam#|float|&" + graph.GraphScript.GraphtParam + "&$," +
                        "$" + "#TelecastWasPlaying#|int|&" + (PlayTelecast.telecastCounter - 1) + "&$," +
                        "$" + "#InGameExitTime#|int|&" + DataHandler.time_hour + "&$," +
                        "$" + "#Coins#|int|&" + DataHandler.Coins + "&$," +
                        "$" + "#Gems#|int|&" + DataHandler.Gems + "&$," +
                        "$" + "#Level#|int|&" + DataHandler.Level + "&$," +
                        "$" + "#Xp#|int|&" + DataHandler.XP + "&$," +
                        "$" + "#Fans#|int|&" + DataHandler.Fans + "&$," +
                        "$" + "#FamePoint#|int|&" + DataHandler.FamePoint + "&$," +
                        "$" + "#ChannelName#|string|&" + DataHandler.ChannelName + "&$," +
                        "$" + "#ChannelLogoIndex#|int|&" + SetChannelLogoAndName.ChannelLogoIndex + "&$," +
                        "$" + "#BoughtIconsList#|string|&" + PlayerPrefs.GetString("BoughtIconsList") + "&$," +
                        "$" + "#time_day#|int|&" + DataHandler.time_day + "&$," +
                        "$" + "#time_mounth#|int|&" + DataHandler.time_mounth + "&$," +
                        "$" + "#time_year#|int|&" + DataHandler.time_year + "&$," +
                        "$" + "#DailyRewardBonusCounter#|int|&" + DailyReward.BonusCounter + "&$," +
                        "$" + "#DailyRewardLastRewardTime#|string|&" + PlayerPrefs.GetString("DailyRewardLastRewardTime") + "&$," +
                        "$" + "#DailyRewardClaimedLastDailyReward#|string|&" + PlayerPrefs.GetString("DailyRewardClaimedLastDailyReward") + "&$," +
                        "$" + "#MyQuests#|string|&" + PlayerPrefs.GetString("MyQuests") + "&$," +
                        "$" + "#UsedQuests#|string|&" + PlayerPrefs.GetString("UsedQuests") + "&$," +
                        "$" + "#UnusedQuests#|string|&" + PlayerPrefs.GetString("UnusedQuests") + "&$," +
                        "$" + "#ResetTime#|string|&" + PlayerPrefs.GetString("ResetTime") + "&$," +
                        "$" + "#DailyIncomeInvestment#|int|&" + DataHandler.DailyIncomeInvestment + "&$," +
                        "$" + "#ArchieveCap#|int|&" + DataHandler.archieveCap + "&$," +
                        "$" + "#AvailableHoursStart#|int|&" + DataHandler.AvailableHours_Start + "&$," +
                        "$" + "#AvailableHoursEnd#|int|&" + DataHandler.AvailableHours_End + "&$," +
                        "$" + "#ArchiveUniqueIndexes#|string|&" + PlayerPrefs.GetString("ArchiveUniqueIndexes") + "&$," +
                        "$" + "#StudioList#|string|&" + PlayerPrefs.GetString("StudioList") + "&$," +
                        "$" + "#ArchiveList#|string|&" + PlayerPrefs.GetString("ArchiveList") + "&$," +
                        "$" + "#TodayScheduleList#|string|&" + PlayerPrefs.GetString("TodayScheduleList") + "&$," +
                        "$" + "#YesterdayScheduleList#|string|&" + PlayerPrefs.GetString("YesterdayScheduleList") + "&$," +
                        "$" + "#TomorrowScheduleList#|string|&" + PlayerPrefs.GetString("TomorrowScheduleList") + "&$," +
                        "$" + "#GainCoinTimer#|float|&" + BoostersHandler.GainCoinTimer + "&$," +
                        "$" + "#GainFanTimer#|float|&" + BoostersHandler.GainFanTimer + "&$," +
                        "$" + "#StudioProductionTimer#|float|&" + BoostersHandler.StudioProductionTimer + "&$," +
                        "$" + "#GainCoinPercentage#|int|&" + PlayTelecast.GainCoinPercentage + "&$," +
                        "$" + "#GainFanPercentage#|int|&" + PlayTelecast.GainFanPercentage + "&$," +
                        "$" + "#StudioEventTimePercent#|int|&" + Studio.EventTimePercent + "&$," +
                        "$" + "#DailyIncomeInvestment#|int|&" + DataHandler.DailyIncomeInvestment + "&$," +
                        "$" + "#FastForwardSpeedUpdateNo#|int|&" + BuyFastForwardEquip.SpeedUpdateNo + "&$,";

        // Indexed records append the loop index to the key, such as BoosterItems0 and
        // BoosterItems1, so the record count follows the current array length and a restore writes
        // back to the same PlayerPrefs keys they were read from.
        for (int i = 0; i < DataHandler.BoosterItems.Length; i++)
        {
            mainDataString +=
                        "$" + "#BoosterItems" + i + "#|string|&" + PlayerPrefs.GetString("BoosterItems" + i) + "&$,";
        }

        // Same indexed scheme; a shorter array on the saving device means fewer InvestmentItems
        // keys in the blob.
        for (int i = 0; i < DataHandler.InvestmentItems.Length; i++)
        {
            mainDataString +=
                        "$" + "#InvestmentItems" + i + "#|string|&" + PlayerPrefs.GetString("InvestmentItems" + i) + "&$,";
        }

        // Two records per equipment item, the bought flag and the level, so three items give six
        // records.
        for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
        {
            // The level comes from the item object rather than PlayerPrefs, yet a restore still
            // writes it to PlayerPrefs as an int under a key such as EquipmentItemsLevel2.
            mainDataString +=
                        "$" + "#EquipmentItemsIsBought" + i + "#|string|&" + PlayerPrefs.GetString("EquipmentItemsIsBought" + i) + "&$," +
                        "$" + "#EquipmentItemsLevel" + i + "#|int|&" + DataHandler.EquipmentItems[i].Level + "&$,";
        }

        //####################################################
        //Animation Items
        for (int i = 0; i < DataHandler.AnimationElements_Action.Length; i++)
        {
            // The four animation loops store only bought flags, one string record per element of
            // each array.
            mainDataString +=
                                   "$" + "#IsBought_Actions" + i + "#|string|&" + PlayerPrefs.GetString("IsBought_Actions" + i) + "&$,";
        }
        for (int i = 0; i < DataHandler.AnimationElements_Star.Length; i++)
        {
            mainDataString +=
                        "$" + "#IsBought_Stars" + i + "#|string|&" + PlayerPrefs.GetString("IsBought_Stars" + i) + "&$,";
        }
        for (int i = 0; i < DataHandler.AnimationElement_BackG.Length; i++)
        {
            mainDataString +=
                        "$" + "#IsBought_BGs" + i + "#|string|&" + PlayerPrefs.GetString("IsBought_BGs" + i) + "&$,";
        }
        for (int i = 0; i < DataHandler.AnimationElements_Tool.Length; i++)
        {
            mainDataString +=
                        "$" + "#IsBought_Tools" + i + "#|string|&" + PlayerPrefs.GetString("IsBought_Tools" + i) + "&$,";
        }
    }

    /// <summary>
    /// Sets the user data of title-specific.
    /// </summary>
    public static void SetUserDataFromAllGameDataString()
    {
        // Both keys go in one call; the blob sent is whatever mainDataString holds, so
        // SetAllDataFromGameDataToString must run first or a null or outdated blob is uploaded.
        var request = new UpdateUserDataRequest()
        {
            Data = new System.Collections.Generic.Dictionary<string, string>() {
            { "datas", mainDataString },
                                                { "id", SystemInfo.deviceUniqueIdentifier }
    }
        };
        // The call returns at once; success and failure are only logged, and callers get no signal
        // either way.
        PlayFabClientAPI.UpdateUserData(request, result =>
        {
            Debug.Log("Successfully updated user data");
        },
        error =>
        {
            Debug.Log("Got error setting user data Ancestor to Arthur");
            Debug.Log(error.ErrorDetails);
        });
    }

    /// <summary>
    /// Gets all the user data of title-specific.
    /// </summary>
    public static void GetUserDataForSetInGameData()
    {
        // Requests just the two keys written above, for the player id held in
        // LoginScript.PlayFabId.
        var request = new GetUserDataRequest()
        {
            PlayFabId = LoginScript.PlayFabId,
            Keys = {
                "datas",
                                    "id"
            }
        };
        // The response arrives later through this callback, so GotServerDataString is not yet set
        // when this method returns.
        PlayFabClientAPI.GetUserData(request, result =>
        {
            // With no stored data both static strings keep their previous values.
            if (result.Data == null || result.Data.Count == 0)
            {
                Debug.Log("No user data available");
            }
            else
            {
                // Keys are matched by name, so any other key in the response is ignored.
                foreach (var entry in result.Data)
                {
                    if (entry.Key == "datas")
                    {
                        GotServerDataString = entry.Value.Value;
                    }
                    if (entry.Key == "id")
                    {
                        DeviceId = entry.Value.Value;
                    }
                }
            }
        },
        (error) =>
        {
            // Only logged; GotServerDataString and DeviceId keep their previous values.
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.ErrorMessage);
        });
    }

    /// <summary>
    /// Writes each record to PlayerPrefs; the game's static fields are not touched here. If no
    /// download has filled GotServerDataString it is null, and Regex.Matches throws
    /// ArgumentNullException.
    /// </summary>
    public static void SetAllGameDataFromGotData()
    {
        //REGULAR EXP FUNCTION CALL
        MatchCollection collection = _regFindDataBlock.Matches(GotServerDataString);

        #region SET GAME DATA LOOP
        // Blocks are handled in string order, so for a key that occurs twice the later record's
        // value is the one kept.
        foreach (Match match in collection)
        {
            //key finding
            Match keyMatch = _regFindKeyBlock.Match(match.Value);
            // Replace strips every #, so "#TotalGainedCoins#" becomes TotalGainedCoins; a block
            // with no # pair gives an empty key.
            string key = keyMatch.Value.Replace("#", string.Empty);
            //type finding
            Match TypeMatch = _regFindTypeBlock.Match(match.Value);
            // The type chooses the PlayerPrefs setter; a type other than int, float or string
            // leaves the record unsaved.
            string Type = TypeMatch.Value.Replace("|", string.Empty);
            //value finding
            Match valueMatch = _regFindValueBlock.Match(match.Value);

            if (Type == "int")
            {
                // int.Parse throws FormatException on an empty or non-numeric value, which ends
                // the loop and leaves later records unrestored.
                int newvalue = int.Parse(valueMatch.Value.Replace("&", string.Empty));
                PlayerPrefs.SetInt(key, newvalue);
            }
            else if (Type == "float")
            {
                // A value saved as "3,5" under a comma-decimal culture becomes "3.5" and parses to
                // 3.5 with the invariant culture; a value already using a dot passes through
                // unchanged.
                float newvalue = float.Parse(valueMatch.Value.Replace("&", string.Empty).Replace(',', '.'), CultureInfo.InvariantCulture);
                PlayerPrefs.SetFloat(key, newvalue);
            }
            else if (Type == "string")
            {
                // The ampersands are stripped, and an empty value restores as an empty string.
                string newvalue = valueMatch.Value.Replace("&", string.Empty);
                PlayerPrefs.SetString(key, newvalue);
            }
        }
        #endregion
    }
}
