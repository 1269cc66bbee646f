/*
 * Turns gameplay moments into GameAnalytics events through one scene component, which other
 * scripts reach through the static Instance set in Awake. Each public method builds a
 * colon-separated design event ID, either fixed or with a name or number appended, and sometimes
 * attaches a numeric value. Many methods also report currency flows as resource events: Sink for
 * spending and Source for gains. No state is kept beyond Instance, so methods can be called in any
 * order once Awake has run. The amount checks differ: some methods skip zero amounts, while others
 * always send.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class SendAnalytics : MonoBehaviour
{
    /// <summary>
    /// Only Awake sets this, and nothing clears it. If several components of this type awaken, each
    /// one overwrites it and the last one wins.
    /// </summary>
    public static SendAnalytics Instance;

    /// <summary>
    /// SendTelecastGenre puts member names straight into event IDs through ToString. Renaming a
    /// member changes the reported ID, but reordering members does not, since the name is used
    /// rather than the number.
    /// </summary>
    public enum Genres
    {
        Sport,
        Cartoon,
        Cooking,
        News,
        GameShow,
        Music
    }

    /// <summary>
    /// Scripts that read Instance in their own Awake may run before this one and find it null.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }
    #region Studio
    #region Making Telecast
    /// <summary>
    /// Fixed ID with no value, so only the count of occurrences is recorded.
    /// </summary>
    public void StartedToMakeTelecast()
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:StartedToMakeTelecast");
    }

    /// <summary>
    /// For example, Genres.GameShow yields the ID Studio:MakingTelecast:TelecastGenres:GameShow.
    /// </summary>
    public void SendTelecastGenre(Genres genre)
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:TelecastGenres:" + genre.ToString());
    }

    /// <summary>
    /// The star count goes in the event's float value rather than in the ID, so fractional ratings
    /// keep their precision.
    /// </summary>
    public void SendTelecastStarsAmount(float stars)
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:TelecastStarsAmount", stars);
    }

    /// <summary>
    /// Only lengths 1, 2 and 3 map to an event. With no default branch, any other hour value, such
    /// as 0 or 4, sends nothing.
    /// </summary>
    public void SendTelecastLenght(int hour)
    {
        switch (hour)
        {
            case 1:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeOneHourTelecast");
                break;
            case 2:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeTwoHourTelecast");
                break;
            case 3:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeThreeHourTelecast");
                break;
        }
    }

    /// <summary>
    /// Only 3, 5, 7 and 10 episodes are reported, each under its own fixed ID. Counts such as 4 or
    /// 12 send nothing.
    /// </summary>
    public void SendTelecastEpisode(int episode)
    {
        switch (episode)
        {
            case 3:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeThreeEpisodeTelecast");
                break;
            case 5:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeFiveEpisodeTelecast");
                break;
            case 7:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeSevenEpisodeTelecast");
                break;
            case 10:
                GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MadeTenEpisodeTelecast");
                break;
        }
    }

    /// <summary>
    /// The int count is widened to the float value the design event carries.
    /// </summary>
    public void SendHowManyUpgradeUsed(int upgrade)
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:UpgradeUsedInMakingATelecast", upgrade);
    }

    /// <summary>
    /// Sharing events carry no value and no resource flow.
    /// </summary>
    public void SharedAGif()
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:SharedAGif");
    }

    public void SharedATelecast()
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:SharedATelecast");
    }
    /// <summary>
    /// Sends the design event, then a Coin sink for the whole coinAmount with no positive check. A
    /// zero cost is still reported as a zero sink.
    /// </summary>
    public void MakingTelcastEnded(int coinAmount)
    {
        GameAnalytics.NewDesignEvent("Studio:MakingTelecast:MakingTelcastEnded");
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "Telecast", "Making Telecast");
    }

    #endregion

    /// <summary>
    /// Coin and Gem sinks are sent only for amounts above zero. A floor paid as 300 coins and 0
    /// gems yields the design event and one Coin sink.
    /// </summary>
    public void StartedToMakeStudioFloor(int coinAmount,int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Studio:StartedToMakeStudioFloor");
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "Studio", "Starting to Making Studio");
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "Studio", "Starting to Making Studio");
        }
    }

    /// <summary>
    /// The same gem amount goes into both the design event value and a Gem sink, with no check on
    /// its size.
    /// </summary>
    public void SpendGemToBuildStudioFloor(int Gem)
    {
        GameAnalytics.NewDesignEvent("Studio:SpendGemToBuildStudioFloor", Gem);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", Gem, "Studio", "Ended to Make Studio");
    }

    public void SpendGemToBuildTelecast(int Gem)
    {
        GameAnalytics.NewDesignEvent("Studio:SpendGemToBuildTelecast", Gem);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", Gem, "Telecast", "Ended to Make Telecast");
    }

    /// <summary>
    /// The item type is Commercial, but the item ID is the same wording SpendGemToBuildTelecast
    /// uses. Sinks from the two methods therefore differ only by item type.
    /// </summary>
    public void SpendGemToGetCommercial(int Gem)
    {
        GameAnalytics.NewDesignEvent("Studio:SpendGemToGetCommercial", Gem);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", Gem, "Commercial", "Ended to Make Telecast");

    }

    /// <summary>
    /// Records only the design event; no resource event is sent.
    /// </summary>
    public void WatchedAdToBuildStudioFloor()
    {
        GameAnalytics.NewDesignEvent("Studio:WatchedAdToBuildStudioFloor");
    }

    public void WatchedAdToMakeTelecast()
    {
        GameAnalytics.NewDesignEvent("Studio:WatchedAdToMakeTelecast");
    }

    public void WatchedAdToGetCommercial()
    {
        GameAnalytics.NewDesignEvent("Studio:WatchedAdToGetCommercial");
    }

    /// <summary>
    /// Fixed ID with no value and no resource flow.
    /// </summary>
    public void AcceptedCommercial()
    {
        GameAnalytics.NewDesignEvent("Studio:AcceptedCommercial");
    }



    #endregion

    #region Control
    #region Equipment

    /// <summary>
    /// equipmentName is appended with no separator. Camera gives Control:Equipment:UpgradeCamera
    /// and item ID UpgradeCamera, and a name holding a colon would add another level to the design
    /// ID.
    /// </summary>
    public void UpgradeEquipment(int coinAmount, int gemAmount,string equipmentName)
    {
        GameAnalytics.NewDesignEvent("Control:Equipment:Upgrade"+ equipmentName);
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "Equipment", "Upgrade"+equipmentName);
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "Equipment", "Upgrade" + equipmentName);
        }
    }

    /// <summary>
    /// Same positive-only pattern as UpgradeEquipment, using the Bought prefix.
    /// </summary>
    public void BoughtEquipment(int coinAmount, int gemAmount, string equipmentName)
    {
        GameAnalytics.NewDesignEvent("Control:Equipment:Bought" + equipmentName);
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "Equipment", "Bought" + equipmentName);
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "Equipment", "Bought" + equipmentName);
        }
    }

    /// <summary>
    /// Uses Investment both in the design ID and as the resource item type, even though the method
    /// sits in the Equipment region.
    /// </summary>
    public void BoughtInvestment(int coinAmount, int gemAmount, string investmentName)
    {
        GameAnalytics.NewDesignEvent("Control:Investment:Bought" + investmentName);
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "Investment", "Bought" + investmentName);
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "Investment", "Bought" + investmentName);
        }
    }

    #endregion

    #region CarrotFastForward

    /// <summary>
    /// The design ID is fixed. The coin and gem costs reach analytics only through the resource
    /// events, each sent only when above zero.
    /// </summary>
    public void UpgradeFastForwardSpeed(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Control:FastforwardUpgrade:UpgradeCarrotFastForwardSpeed");
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "FastForward Upgrade", "UpgradeFastForwardSpeed");
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "FastForward Upgrade", "UpgradeFastForwardSpeed");
        }
    }

    /// <summary>
    /// Same pattern as UpgradeFastForwardSpeed, with a different fixed ID and item ID.
    /// </summary>
    public void UpgradeFastForwardLamps(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Control:FastforwardUpgrade:UpgradeFastForwardLamps");
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "FastForward Upgrade", "UpgradeFastForwardLamps");
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "FastForward Upgrade", "UpgradeFastForwardLamps");
        }
    }
    #endregion

    #region Booster
    /// <summary>
    /// boosterName goes into both the design ID and the item ID, while the item type stays
    /// TimeBooster for every booster name.
    /// </summary>
    public void UsedBooster(int coinAmount, int gemAmount,string boosterName)
    {
        GameAnalytics.NewDesignEvent("Control:Booster:Used" + boosterName);
        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", coinAmount, "TimeBooster", "Used" + boosterName);
        }

        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "TimeBooster", "Used" + boosterName);
        }
    }
    #endregion
    #endregion

    #region Agency
    #region Buy telecast
    /// <summary>
    /// The floor number is appended to the ID, so each floor becomes a separate event. Floor 2
    /// gives Agency:Buying:BoughtATelecastFromFloor2.
    /// </summary>
    public void BoughtATelecastFromAgency(int floorNo)
    {
        GameAnalytics.NewDesignEvent("Agency:Buying:BoughtATelecastFromFloor" + floorNo);
    }
    #endregion

    #region RefillAgency
    /// <summary>
    /// Records only which floor was refilled; no gem amount is sent from here.
    /// </summary>
    public void RefilledAgencyFloorWithGem(int floorNo)
    {
        GameAnalytics.NewDesignEvent("Agency:Refill:RefiledAgencyWithGemFloor" + floorNo);
    }

    /// <summary>
    /// Same per-floor ID scheme as the gem refill, under its own prefix.
    /// </summary>
    public void RefilledAgencyFloorWithAd(int floorNo)
    {
        GameAnalytics.NewDesignEvent("Agency:Refill:RefilledAgencyWithAdFloor" + floorNo);
    }
    #endregion
    #endregion

    #region Live

    public void UsedFastForward()
    {
        GameAnalytics.NewDesignEvent("Live:UsedFastForward");
    }

    public void RefilledFastForwardWithAd()
    {
        GameAnalytics.NewDesignEvent("Live:RefilledFastForwardWithAd");
    }
    /// <summary>
    /// The gem count travels as the design event value. Unlike SpendGemToBuildStudioFloor, no Gem
    /// sink is sent.
    /// </summary>
    public void RefilledFastForwardWithGem(int gem)
    {
        GameAnalytics.NewDesignEvent("Live:RefilledFastForwardWithGem", gem);
    }

    /// <summary>
    /// The method name and the sent ID differ: the event is reported as UnlockedSlotInSchedule.
    /// </summary>
    public void BoughtSlotInSchedule()
    {
        GameAnalytics.NewDesignEvent("Live:UnlockedSlotInSchedule");
    }
    public void ClaimedAComment()
    {
        GameAnalytics.NewDesignEvent("Live:ClaimedAComment");
    }

    #endregion

    #region Archive
    /// <summary>
    /// Archive events carry no value and no resource flow.
    /// </summary>
    public void BoughtSlotInArchive()
    {
        GameAnalytics.NewDesignEvent("Archive:BoughtSlotInArchive");
    }

    public void DeletedAVideoFromArchive()
    {
        GameAnalytics.NewDesignEvent("Archive:DeletedAVideoFromArchive");
    }
    #endregion

    #region Daily Reward
    /// <summary>
    /// Each daily reward tier has its own fixed ID and no value. No resource gain is reported here.
    /// </summary>
    public void ClaimedRewardMakingOneVideoInDailyReward()
    {
        GameAnalytics.NewDesignEvent("DailyReward:ClaimedRewardMakingOneVideoInDailyReward");
    }

    public void ClaimedRewardMakingThreeVideoInDailyReward()
    {
        GameAnalytics.NewDesignEvent("DailyReward:ClaimedRewardMakingThreeVideoInDailyReward");
    }

    public void ClaimedRewardMakingSevenVideoInDailyReward()
    {
        GameAnalytics.NewDesignEvent("DailyReward:ClaimedRewardMakingSevenVideoInDailyReward");
    }

    public void ClaimedRewardMakingFifteenVideoInDailyReward()
    {
        GameAnalytics.NewDesignEvent("DailyReward:ClaimedRewardMakingFifteenVideoInDailyReward");
    }
    #endregion

    #region Setting
    /// <summary>
    /// Settings events record only that the action happened, with no value.
    /// </summary>
    public void SetMusicVolumeToLow()
    {
        GameAnalytics.NewDesignEvent("Setting:SetMusicVolumeToLow");
    }

    public void SetSoundVolumeToLow()
    {
        GameAnalytics.NewDesignEvent("Setting:SetSoundVolumeToLow");
    }

    public void ClickedOnFollowUs()
    {
        GameAnalytics.NewDesignEvent("Setting:ClickedOnFollowUs");
    }

    public void ClickedOnCredits()
    {
        GameAnalytics.NewDesignEvent("Setting:ClickedOnCredits");
    }

    public void ClickedOnRateUs()
    {
        GameAnalytics.NewDesignEvent("Setting:ClickedOnRateUs");
    }
    #endregion

    #region Shop

    /// <summary>
    /// Reports only the price as a sink, with no design event. pricetype 0 means Coin, 1 means Gem,
    /// and any other value sends nothing. packType becomes the item ID, so price 50, pricetype 1
    /// and packType Royal give a Gem sink of 50 for item type Pack and item ID Royal.
    /// </summary>
    public void BuyingPackSink(int price, int pricetype, string packType)
    {
        if (pricetype == 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Coin", price, "Pack", packType);
        }

        if (pricetype == 1)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", price, "Pack", packType);
        }
    }
    /// <summary>
    /// Reports what the pack grants as Source flows, Gem before Coin, each only when positive. The
    /// pack's cost is not reported here; BuyingPackSink is the method that reports a pack price as
    /// a sink.
    /// </summary>
    public void BoughtAWoodenPack(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Shop:BoughtAWoodenPack");
        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Pack", "Wooden Pack");
        }

        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Pack", "Wooden Pack");
        }
    }

    public void BoughtARoyalPack(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Shop:BoughtARoyalPack");
        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Pack", "Royal Pack");
        }

        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Pack", "Royal Pack");
        }
    }

    public void BoughtAMagicPack(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Shop:BoughtAMagicPack");
        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Pack", "Magic Pack");
        }

        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Pack", "Magic Pack");
        }
    }

    /// <summary>
    /// The item ID SuperSteam Pack contains a space, while the design ID does not.
    /// </summary>
    public void BoughtASuperSteamPack(int coinAmount, int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Shop:BoughtASuperSteamPack");
        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Pack", "SuperSteam Pack");
        }

        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Pack", "SuperSteam Pack");
        }
    }


    /// <summary>
    /// Records a coin-for-gem exchange as two resource events: the coins gained as a Source and the
    /// gem price as a Sink. For coinAmount 500 and price 20 this sends Shop:Coin:BoughtCoinPack500,
    /// then a Coin source of 500 and a Gem sink of 20, both with item ID Coin Pack500.
    /// </summary>
    public void BoughtCoinPack(int coinAmount, int price)
    {
        GameAnalytics.NewDesignEvent("Shop:Coin:BoughtCoinPack" + coinAmount);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Coin Pack", "Coin Pack" + coinAmount);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", price, "Coin Pack", "Coin Pack" + coinAmount);
    }
    /// <summary>
    /// Only the gems gained are recorded as a Source. No sink is sent for the purchase itself.
    /// </summary>
    public void BoughtGemPack(int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Shop:Gem:BoughtGemPack" + gemAmount);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Gem Pack", "Gem Pack" + gemAmount);
    }

    /// <summary>
    /// Zero or negative counts are skipped, so a pack that yielded no common items sends nothing.
    /// Otherwise the count is sent as the event value.
    /// </summary>
    public void OpendWoodenPackAndGotCommon(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendWoodenPackAndGotCommon", number);
        }
    }

    public void OpendWoodenPackAndGotRare(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendWoodenPackAndGotRare", number);
        }
    }

    public void OpendWoodenPackAndGotLegendary(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendWoodenPackAndGotLegendary", number);
        }
    }

    public void OpendRoyalPackAndGotCommon(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendRoyalPackAndGotCommon", number);
        }
    }

    public void OpendRoyalPackAndGotRare(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendRoyalPackAndGotRare", number);
        }
    }

    public void OpendRoyalPackAndGotLegendary(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendRoyalPackAndGotLegendary", number);
        }
    }

    public void OpendMagicPackAndGotCommon(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendMagicPackAndGotCommon", number);
        }
    }

    public void OpendMagicPackAndGotRare(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendMagicPackAndGotRare", number);
        }
    }

    public void OpendMagicPackAndGotLegendary(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendMagicPackAndGotLegendary", number);
        }
    }

    public void OpendSuperSteamPackAndGotCommon(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendSuperSteamPackAndGotCommon", number);
        }
    }

    public void OpendSuperSteamPackAndGotRare(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendSuperSteamPackAndGotRare", number);
        }
    }

    public void OpendSuperSteamPackAndGotLegendary(int number)
    {
        if (number > 0)
        {
            GameAnalytics.NewDesignEvent("Shop:OpenPack:OpendSuperSteamPackAndGotLegendary", number);
        }
    }

    #endregion

    #region Reputation

    public void OpenedLeaderBoard()
    {
        GameAnalytics.NewDesignEvent("Reputation:LeaderBoard:OpenedLeaderBoard");
    }

    /// <summary>
    /// All three amounts default to 0, so callers pass only the reward kinds they grant and the
    /// positive checks skip the rest. FamePoint is a third currency besides Coin and Gem, and the
    /// SDK expects each resource currency to be declared in its settings.
    /// </summary>
    public void ClaimedContract(int coinAmount = 0, int gemAmount = 0, int famePoint = 0)
    {
        GameAnalytics.NewDesignEvent("Reputation:Contract:ClaimedContract");
        if (gemAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Gem", gemAmount, "Contract", "Contract Reward Claimed");
        }

        if (coinAmount > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Contract", "Contract Reward Claimed");
        }

        if (famePoint > 0)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "FamePoint", famePoint, "Contract", "Contract Reward Claimed");
        }
    }

    /// <summary>
    /// The Gem sink is sent whatever the amount, so a zero-gem reset still produces one.
    /// </summary>
    public void ReseteContract(int gemAmount)
    {
        GameAnalytics.NewDesignEvent("Reputation:Contract:ReseteContract");
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Gem", gemAmount, "Contract", "Contract Reset");
    }

    /// <summary>
    /// The rank goes as the event value, so all ranks aggregate under one ID. DayHasEnded works
    /// differently, creating one ID per day.
    /// </summary>
    public void LastRank(int rank)
    {
        GameAnalytics.NewDesignEvent("Reputation:Rank:LastRank", rank);
    }

    public void AddedAFriend()
    {
        GameAnalytics.NewDesignEvent("Reputation:FriendList:AddedAFriend");
    }

    public void DeletedAFriend()
    {
        GameAnalytics.NewDesignEvent("Reputation:FriendList:DeletedAFriend");
    }

    /// <summary>
    /// Friend and non-friend ratings use separate IDs under RateTelecast.
    /// </summary>
    public void LikedFriendTelecast()
    {
        GameAnalytics.NewDesignEvent("Reputation:RateTelecast:LikedFriendTelecast");
    }

    public void DislikedFriendTelecast()
    {
        GameAnalytics.NewDesignEvent("Reputation:RateTelecast:DislikedFriendTelecast");
    }

    public void LikedTelecast()
    {
        GameAnalytics.NewDesignEvent("Reputation:RateTelecast:LikedTelecast");
    }

    public void DislikedTelecast()
    {
        GameAnalytics.NewDesignEvent("Reputation:RateTelecast:DislikedTelecast");
    }
    #endregion

    #region Player Information
    /// <summary>
    /// The day number is appended to the ID, so day 7 gives
    /// PlayerInformation:HowManyDaysHasEnded:DayNumber7 and each day is a distinct event.
    /// </summary>
    public void DayHasEnded(int dayNo)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:HowManyDaysHasEnded:DayNumber" + dayNo);
    }

    /// <summary>
    /// The level number is the value, so all level-ups share one ID.
    /// </summary>
    public void LevelUped(int levelNO)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:LevelUped", levelNO);
    }

    /// <summary>
    /// The float is sent unchanged, in whatever unit the caller supplies.
    /// </summary>
    public void SendPlayerInterval(float minute)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:SendPlayerInterval", minute);
    }

    /// <summary>
    /// coinAmount is both the design event value and a Coin source. The Fan source has no positive
    /// check, so zero fans still produce an event.
    /// </summary>
    public void ClaimTelecast(int coinAmount, int fanAmount)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:ClaimTelecast", coinAmount);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Telecast", "Claim Telecast");
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Fan", fanAmount, "Telecast", "Claim Telecast");
    }

    /// <summary>
    /// Investment income is reported twice: once as the design value and once as a Coin source with
    /// item ID Got Money.
    /// </summary>
    public void GotCoinsFromInvestments(int coinAmount)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:GotCoinsFromInvestments", coinAmount);
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", coinAmount, "Investment", "Got Money");
    }

    /// <summary>
    /// Each genre is checked separately, and only averages above zero are sent, each under a fixed
    /// ID. These names are literals, not taken from Genres, so renaming an enum member does not
    /// change them.
    /// </summary>
    public void SendAverageViews(int cartoonAvg, int cookingAvg, int newsAvg, int sportAvg, int musicAvg, int gameshowAvg)
    {
        if (cartoonAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:Cartoon", cartoonAvg);
        }
        if (cookingAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:Cooking", cookingAvg);
        }
        if (newsAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:News", newsAvg);
        }
        if (sportAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:Sport", sportAvg);
        }
        if (musicAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:Music", musicAvg);
        }
        if (gameshowAvg > 0)
        {
            GameAnalytics.NewDesignEvent("PlayerInformation:AverageView:GameShow", gameshowAvg);
        }
    }

    /// <summary>
    /// The fan count is the value, sent even when zero.
    /// </summary>
    public void SendFan(int fan)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:Fan", fan);
    }

    /// <summary>
    /// The empty slot count goes as the value. Unlike the view averages, zero is still sent.
    /// </summary>
    public void SendNumberOfEmptySlots(int emptySlots)
    {
        GameAnalytics.NewDesignEvent("PlayerInformation:DailyEmptySlots", emptySlots);
    }
    #endregion

    #region Tutorial
    /// <summary>
    /// Tutorial steps use one fixed ID per stage, from zero to four, with separate IDs for ending a
    /// stage and for finishing its quest.
    /// </summary>
    public void EndedStageZeroInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:EndedStageZeroInTutorial");
    }

    public void DoneStageZeroQuestInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:DoneStageZeroQuestInTutorial");
    }

    public void EndedStageOneInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:EndedStageOneInTutorial");
    }

    public void DoneStageOneQuestInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:DoneStageOneQuestInTutorial");
    }

    public void EndedStageTwoInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:EndedStageTwoInTutorial");
    }

    public void DoneStageTwoQuestInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:DoneStageTwoQuestInTutorial");
    }

    public void EndedStageThreeInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:EndedStageThreeInTutorial");
    }

    public void DoneStageThreeQuestInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:DoneStageThreeQuestInTutorial");
    }

    public void EndedStageFourInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:EndedStageFourInTutorial");
    }

    public void DoneStageFourQuestInTutorial()
    {
        GameAnalytics.NewDesignEvent("Tutorial:DoneStageFourQuestInTutorial");
    }

    #endregion
}
