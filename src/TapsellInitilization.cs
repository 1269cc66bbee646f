using UnityEngine;

/// <summary>
/// Holds the id of the last ad made available by Tapsell; the ad dialogues show the ad with that
/// id. At start it requests an ad so an id is at hand before any dialogue asks for its own.
/// </summary>
public class TapsellInitilization : MonoBehaviour
{
    public static TapsellInitilization TapsellInitilizationScript;

    public string ZoneID = "TAPSELL_DEFAULT_ZONE_ID";
    public string AdID;

    void Awake()
    {
        TapsellInitilizationScript = this;
    }

    void Start()
    {
        RequestAd(ZoneID);
    }

    public void RequestAd(string zoneId)
    {
        Tapsell.requestAd(zoneId, true,
            result => { AdID = result.adId; },
            noAdZoneId => { Debug.Log("No ad available in " + noAdZoneId); },
            error => { Debug.Log("Tapsell error"); },
            noNetworkZoneId => { Debug.Log("No network for ads"); },
            expiringAd => { });
    }
}
