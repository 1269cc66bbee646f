using UnityEngine;

/// <summary>
/// Keeps the schedule's bookable hours, from availableHourStart up to (not including)
/// availableHourEnd, in step with DataHandler.AvailableHours_Start/End. A bought slot widens the
/// range by one hour at the top or at the bottom of the day.
/// </summary>
public class AvailableHoursHandler : MonoBehaviour
{
    public static AvailableHoursHandler AvailableHoursHandlerScript;

    public int availableHourStart;
    public int availableHourEnd;

    void Awake()
    {
        AvailableHoursHandlerScript = this;
    }

    void Start()
    {
        StartInitial(false);
    }

    /// <summary>
    /// Reads the hours from DataHandler. NewDay is true at the end of a day, when NewShift has
    /// already rotated the category plans of the slots; on the first start of the scene the plans
    /// do not exist yet, so they are made here.
    /// </summary>
    public void StartInitial(bool NewDay)
    {
        availableHourStart = DataHandler.AvailableHours_Start;
        availableHourEnd = DataHandler.AvailableHours_End;
        if (!NewDay && CategorizedColoredSlots.TodaySlotsCategory == null && CategorizedColoredSlots.Instance != null)
        {
            CategorizedColoredSlots.Instance.CategorizedColorSlots_FirstTime();
        }
    }

    /// <summary>
    /// Opens the hour before the first bookable one; hour 0 is the earliest.
    /// </summary>
    public void AddNewSlotUp()
    {
        if (DataHandler.AvailableHours_Start > 0)
        {
            DataHandler.AvailableHours_Start--;
            PlayerPrefs.SetInt("AvailableHoursStart", DataHandler.AvailableHours_Start);
        }
        StartInitial(true);
    }

    /// <summary>
    /// Opens the hour after the last bookable one; the day ends at hour 24.
    /// </summary>
    public void AddNewSlotDown()
    {
        if (DataHandler.AvailableHours_End < 24)
        {
            DataHandler.AvailableHours_End++;
            PlayerPrefs.SetInt("AvailableHoursEnd", DataHandler.AvailableHours_End);
        }
        StartInitial(true);
    }
}
