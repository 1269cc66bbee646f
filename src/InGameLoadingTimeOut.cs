/*
 * Loading overlay that hides itself after TimeOutTime seconds of being active, or as soon as it is
 * enabled if there is no network or the PlayFab client isn't logged in, in which case it shows the
 * internet error.
 */
using UnityEngine;
using PlayFab;

public class InGameLoadingTimeOut : MonoBehaviour
{
    public int TimeOutTime = 10;
    private float Timer;

    void Update()
    {
        Timer += Time.deltaTime;

        if(Timer >= TimeOutTime)
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable || !PlayFabClientAPI.IsClientLoggedIn())
        {
            gameObject.SetActive(false);
            StatisticsScript.StatisticsScripts.ShowInternetAccessError();
        }
    }

    void OnDisable()
    {
        // Resetting here gives each showing the full timeout.
        Timer = 0;
    }
}
