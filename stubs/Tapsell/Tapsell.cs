// Stand-in for the Tapsell rewarded-ads plugin: an ad is always available and every shown ad
// finishes as watched and rewarded. Callbacks run at the next frame.
using System;
using UnityEngine.StandIn;

public class TapsellAd
{
    public string adId;
}

public class TapsellError
{
    public string error;
}

public class TapsellAdFinishedResult
{
    public bool completed;
    public bool rewarded;
}

public class TapsellShowOptions
{
    public const int ROTATION_UNLOCKED = 1;

    public bool backDisabled;
    public bool immersiveMode;
    public int rotationMode;
    public bool showDialog;
}

public static class Tapsell
{
    private static int lastAdId;
    private static Action<TapsellAdFinishedResult> rewardListener;

    public static void requestAd(string zoneId, bool cached, Action<TapsellAd> onAdAvailable,
        Action<string> onNoAdAvailable, Action<TapsellError> onError, Action<string> onNoNetwork,
        Action<TapsellAd> onExpiring)
    {
        TapsellAd ad = new TapsellAd { adId = "ad-" + (++lastAdId) };
        Engine.Log("Tapsell: ad " + ad.adId + " available for " + zoneId);
        Engine.Post(() => onAdAvailable?.Invoke(ad));
    }

    public static void showAd(string adId, TapsellShowOptions options)
    {
        Engine.Log("Tapsell: showing ad " + adId);
        // The listener is read when the ad finishes, so one set right after showAd gets the result.
        Engine.Post(() => rewardListener?.Invoke(new TapsellAdFinishedResult { completed = true, rewarded = true }));
    }

    public static void setRewardListener(Action<TapsellAdFinishedResult> listener)
    {
        rewardListener = listener;
    }
}
