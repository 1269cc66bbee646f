/*
 * Once at Start, asks the PlayFab Admin API for the daily new user history report for the current
 * local date. It logs the report's download URL on success, or the error details on failure.
 */
using System;
using PlayFab;
using PlayFab.AdminModels;
using UnityEngine;

public class GetDataReportFromServer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetReport();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void GetReport()
    {
        GetDataReportRequest request = new GetDataReportRequest()
        {
            ReportName = "Daily New User History Report",
            Year = DateTime.Now.Year,
            Month =DateTime.Now.Month,
            Day = DateTime.Now.Day
        };
        PlayFabAdminAPI.GetDataReport(request, (result)=> {
            Debug.Log(result.DownloadUrl);
            Debug.Log("Successfull");

        }, (error) => {
            Debug.Log("Got error  Getting Data Report");
            Debug.Log(error.ErrorDetails);
        });
    }
}
