/*
 * Runs the in-game clock. Each physics step adds the elapsed time, scaled by timeConvertor, to
 * DataHandler.time_min, moves a tracer down a day-long timeline and refreshes the clock text. A
 * minute overflow advances the hour, hour 24 ends the day, day 31 rolls into the next month and
 * month 13 into the next year, all stored in DataHandler statics. At each day's end it updates the
 * day buttons, sends milestone analytics and runs DayEnded, which pays investment income, reports
 * fans and empty slots, and restarts the daily schedule through other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// While true, time does not advance and the tracer stays still, but the rollover checks below
    /// still run.
    /// </summary>
    [HideInInspector] public bool isTutorial = false;
    public RectTransform timeTracer_RectTransform;
    /// <summary>
    /// In-game minutes per real second; a value saved in PlayerPrefs replaces the Inspector value
    /// in Awake.
    /// </summary>
    public float timeConvertor;
    public RectTransform startPoint, endPoint;
    public Text clock_txt;

    public Text today_btn_txt;
    public Text yesterday_btn_txt;
    public Text tomorrow_btn_txt;
    public GameObject dayHeader, nightHeader;

    public float EndDayXPPercentage;
    public static bool hourIsDone = false;
    public static TimeManager TimeManagerScript;

    /// <summary>
    /// Timeline distance per in-game minute, set in Awake.
    /// </summary>
    public static float hight;
    private int todayGainedCoins = 0;
    private void Awake()
    {
        TimeManagerScript = this;
        if (PlayerPrefs.HasKey("timeConvertor"))
        {
            timeConvertor = DataAccessManager.Deserialize<float>("timeConvertor");
        }
        // The start-to-end distance is split over the 1440 minutes of a day; points 720 units
        // apart give 0.5 units per minute.
        hight = (startPoint.anchoredPosition.y - endPoint.anchoredPosition.y) / 1440;
    }
    private void Start()
    {
        // From here on FixedUpdate reads DataHandler.timeConvertor, not this field, so later
        // changes to the field do not affect the clock.
        DataHandler.timeConvertor = timeConvertor;
    }
    private void FixedUpdate()
    {
        if (!isTutorial)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With timeConvertor 2 and a
            // 0.02 s step, each step adds 0.04 minutes and moves the tracer by 0.04 times hight.
            DataHandler.time_min += Time.deltaTime * DataHandler.timeConvertor;
            timeTracer_RectTransform.anchoredPosition -= new Vector2(0, hight * DataHandler.timeConvertor * Time.deltaTime);
        }

        // Any overshoot past 60 is dropped when the minute resets to 0. The tracer is snapped to
        // the position for the new hour, so drift does not build up across hours.
        if (DataHandler.time_min >= 60)
        {
            DataHandler.time_hour++;
            DataHandler.time_min = 0;
            timeTracer_RectTransform.anchoredPosition = new Vector2(
                    0, -117f - (60 * DataHandler.time_hour * hight));
            // Static flag that other scripts read; this class only sets it.
            hourIsDone = true;
                // clock 
                if (DataHandler.time_min < 10)
                {
                    if (DataHandler.time_hour < 10)
                    {
                        clock_txt.text = "0" + DataHandler.time_hour + ":" + "0" + (int)DataHandler.time_min;
                    }
                    else
                    {
                        clock_txt.text = DataHandler.time_hour + ":" + "0" + (int)DataHandler.time_min;
                    }
                }
                else
                {
                    if (DataHandler.time_hour < 10)
                    {
                        clock_txt.text = "0" + DataHandler.time_hour + ":" + (int)DataHandler.time_min;
                    }
                    else
                    {
                        clock_txt.text = DataHandler.time_hour + ":" + (int)DataHandler.time_min;
                    }
                }
            
            // Hours 7 through 19 inclusive show the day header and all other hours the night
            // header; this is checked only on an hour change.
            if (DataHandler.time_hour >= 7 && DataHandler.time_hour <= 19)
            {
                dayHeader.SetActive(true);
                nightHeader.SetActive(false);
            }
            else
            {
                dayHeader.SetActive(false);
                nightHeader.SetActive(true);
            }
        }
        else if (DataHandler.time_min < 10)
        {
            // Hours and minutes below 10 get a leading zero, so hour 9 with 5.7 minutes shows
            // 09:05.
            if (DataHandler.time_hour < 10)
            {
                clock_txt.text = "0" + DataHandler.time_hour + ":" + "0" + (int)DataHandler.time_min;
            }
            else
            {
                clock_txt.text = DataHandler.time_hour + ":" + "0" + (int)DataHandler.time_min;
            }
        }
        else
        {
            if (DataHandler.time_hour < 10)
            {
                clock_txt.text = "0" + DataHandler.time_hour + ":" + (int)DataHandler.time_min;
            }
            else
            {
                clock_txt.text = DataHandler.time_hour + ":" + (int)DataHandler.time_min;
            }
        }

        // Checked after the hour increment, so the day ends in the same step in which hour 23
        // overflows.
        if (DataHandler.time_hour == 24)
        {
            DataHandler.DayIsDone = true;
            DataHandler.time_hour = 0;
            DataHandler.time_day++;
            // Months have 30 days here: day 31 becomes day 1 of the next month straight away.
            if (DataHandler.time_day == 31)
            {
                DataHandler.time_day = 1;
                DataHandler.time_mounth++;
            }
            DataHandler.TotalInGamePassedDays++;
            // Analytics fire only on these listed day counts.
            switch (DataHandler.TotalInGamePassedDays)
            {
                case 3:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 7:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 15:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 30:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 45:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 60:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 100:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 125:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 200:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 250:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 350:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 500:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 1000:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 1500:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
                case 2000:
                    SendAnalytics.Instance.DayHasEnded(DataHandler.TotalInGamePassedDays);
                    break;
            }
            // day counter control
            today_btn_txt.text = DataHandler.time_day.ToString();
            // Button labels wrap within the 30-day month: on day 30 tomorrow reads 1, and on day 1
            // yesterday reads 30.
            if (DataHandler.time_day == 30)
            {
                yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                tomorrow_btn_txt.text = 1 + "" ;
            }
            else if (DataHandler.time_day == 1)
            {
                yesterday_btn_txt.text = 30 + "";
                tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            else
            {
                yesterday_btn_txt.text = (DataHandler.time_day - 1).ToString();
                tomorrow_btn_txt.text = (DataHandler.time_day + 1).ToString();
            }
            
            // Runs the telecast player's FixedUpdate once more, within this same step, before
            // DayEnded.
            PlayTelecast.playTelecastScipt.FixedUpdate();

            DayEnded();
            // Reset after DayEnded, which adds the day's investment income to it.
            todayGainedCoins = 0;
        }

        // Day 31 becomes day 1 of the next month; month 13 becomes month 1 of the next year.
        if (DataHandler.time_day == 31)
        {
            DataHandler.time_day = 1;
            DataHandler.time_mounth++;
        }

        if (DataHandler.time_mounth == 13)
        {
            DataHandler.time_mounth = 1;
            DataHandler.time_year++;
            // The ManageChannelFor2Years flag is written once, when the year counter first reaches
            // 2.
            if (DataHandler.time_year == 2 && !PlayerPrefs.HasKey("ManageChannelFor2Years"))
            {
                PlayerPrefs.SetInt("ManageChannelFor2Years", 1);
            }
        }
    }

    //----------------------------Methods-------------------------------------//

    public void DayEnded()
    {
        // Order: ranking data, investment payout, then fan and empty-slot analytics read from
        // today_schedule. All of these run before ShiftDays, ShiftGraph, StartInitial and
        // StartDay.
        Ranking.RankingScript.SetUserData();
        PlayTelecast.RandomNumberForPureFanList.Clear();
        PlayTelecast.playTelecastScipt.FindingAverageView();
        // Investment income is reported, added as coins and played as a sound once per day.
        SendAnalytics.Instance.GotCoinsFromInvestments(DataHandler.DailyIncomeInvestment);
        todayGainedCoins += DataHandler.DailyIncomeInvestment;
        DataHandler.AddCoins(DataHandler.DailyIncomeInvestment, true);
        DataHandler.PlayCoinGainingSFX();
        int AllFan = 0;
        for (int i = 0; i < DataHandler.today_schedule.Count; i++)
        {
            AllFan += DataHandler.today_schedule[i].FanReward;
        }
        SendAnalytics.Instance.SendFan(AllFan);
        int TelecastsAtDay = 0;
        // The inner loop adds one per unit of Length, so the total is the sum of all Length
        // values; lengths 2, 1 and 3 give 6.
        for (int i = 0; i < DataHandler.today_schedule.Count; i++)
        {
            for (int j = 0; j < DataHandler.today_schedule[i].Length; j++)
            {
                TelecastsAtDay++;
            }
        }
        // Empty slots are the available hours minus that sum; with hours 8 to 20 and a total of 6,
        // it sends 12 - 6 = 6.
        SendAnalytics.Instance.SendNumberOfEmptySlots((AvailableHoursHandler.AvailableHoursHandlerScript.availableHourEnd - AvailableHoursHandler.AvailableHoursHandlerScript.availableHourStart)  - TelecastsAtDay);
        NewShift.ShiftScript.ShiftDays();
        graph.GraphScript.ShiftGraph();
        AvailableHoursHandler.AvailableHoursHandlerScript.StartInitial(true);
        PlayTelecast.playTelecastScipt.StartDay();
        // Moves the tracer back to the top of the timeline for the new day, keeping its x
        // position.
        timeTracer_RectTransform.anchoredPosition = new Vector2(timeTracer_RectTransform.anchoredPosition.x, startPoint.anchoredPosition.y);
        StatisticsScript.StatisticsScripts.UpdatePlayerStatistics(DataHandler.TotalEarnedFans, DataHandler.FanLevel, DataHandler.Fans);
    }
}
