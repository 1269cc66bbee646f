/*
 * Checks network reachability at start, then every 10 seconds by starting a fresh run of the same
 * coroutine. Once the device reports no reachability, it shows the internet error from the
 * statistics script and schedules no further check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InternetConnectionTest : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(InternetCheck());
    }

    IEnumerator InternetCheck()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            StatisticsScript.StatisticsScripts.ShowInternetAccessError();

            StopCoroutine(InternetCheck());
        }
        else
        {
            yield return new WaitForSeconds(10);
            StartCoroutine(InternetCheck());
        }
    }
}
