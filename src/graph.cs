/*
 * Draws a day's viewership graph as up to 48 half-hour segments under the Graph holder child.
 * Awake sets the reference level TotalView from a saved average, or from the average of qualifying
 * categories, and paints the first segment. FixedUpdate grows GraphtParam, which fills the holder
 * image, and calls GraphCalculations. That method paints the next segment, choosing a sprite from
 * the current view level, whenever GraphtParam passes the next half-hour mark. ShiftGraph resets
 * the state for a new day, and the static counters are shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class graph : MonoBehaviour
{

    public static graph GraphScript;
    public static Dictionary<string, Sprite> GraphSprites = new Dictionary<string, Sprite>();
    public static GameObject GraphParentStatic;

    public GameObject GraphParent;

    [HideInInspector]
    public Transform GraphHolder;

    [HideInInspector]
    public float GraphtParam = 0;

    /// <summary>
    /// Fill level at which the next segment is painted. It starts at 0.022222223, grows by 1/48
    /// with each painted segment, and ShiftGraph restores the starting value.
    /// </summary>
    public static float ParameterToChangeGraphEvery30min = 0.022222223f;

    public List<Sprite> GSprites;

    /// <summary>
    /// ChildCounter is the next segment to paint, from 0 to 47. SpriteCounter is the level, 1 to 5,
    /// of the last painted segment and forms the first half of the next sprite name.
    /// </summary>
    public static int ChildCounter;
    public static int SpriteCounter;
    float AverageView;

    static float TotalView;

    float half;

    void Awake()
    {
        GraphScript = this;

        GraphHolder = GraphParent.transform.FindChild("Graph holder");
        //necessities
        foreach (Sprite sprite in GSprites)
        {
            // Sprite names must be unique. A repeated key replaces the stored sprite, and this static
            // dictionary keeps any keys added by an earlier Awake.
            GraphSprites[sprite.name] = sprite;
        }

        if (PlayerPrefs.HasKey("AverageOfAverages"))
        {
            ChildCounter = 0;

            DataHandler.averageOfAverages = PlayerPrefs.GetFloat("AverageOfAverages");
            TotalView = DataHandler.averageOfAverages;
            // Segment 0 gets sprite "1-1", level 1 to level 1, before any view data exists.
            GraphHolder.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites["1-1"];
            ChildCounter++;
        }
        else
        {
            ChildCounter = 0;
            float Sum = 0;
            float TotalCount = 0;
            foreach (KeyValuePair<Category.CategoryName, Category> _category in DataHandler.Categories)
            {
                if (_category.Value.UnlockLevel >= DataHandler.Level)
                {
                    TotalCount++;
                    Sum += _category.Value.AverageView;
                }
            }
            // Plain mean over the categories that pass the UnlockLevel test; for example, two
            // categories with 100 and 300 give 200.
            DataHandler.averageOfAverages = Sum / TotalCount;
            TotalView = DataHandler.averageOfAverages;
            GraphHolder.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites["1-1"];
            ChildCounter++;
        }

        GraphParentStatic = GraphParent;

        SpriteCounter = 1;
    }

    void FixedUpdate()
    {
        //this animation does not need to completes itself
        if (GraphtParam < 1)
        {
            if (!TimeManager.TimeManagerScript.isTutorial)
            {
                // Each step adds delta time scaled by InverseLerp(0,1440,timeConvertor), which
                // clamps to 0..1; a timeConvertor of 720 grows the fill at half of delta time. In
                // the tutorial the fill stays frozen.
                GraphtParam += Time.deltaTime * Mathf.InverseLerp(0f, 1440f, DataHandler.timeConvertor);
            }
            GraphHolder.GetComponent<Image>().fillAmount = GraphtParam;
        }

        GraphCalculations("Today");

    }

    public void GraphCalculations(string TodayOrRomorrow)
    {
        if (PlayTelecast.IsTelecastPlaying)
        {

            if (TodayOrRomorrow == "Today")
            {
                // The current program is taken at index telecastCounter - 1 of the chosen
                // schedule.
                AverageView = DataHandler.today_schedule[PlayTelecast.telecastCounter - 1].FinalView;
            }
            else
            {
                AverageView = DataHandler.yesterday_schedule[PlayTelecast.telecastCounter - 1].FinalView;
            }
        }
        else
        {
            AverageView = 0;
        }

        // A call with anything other than "Today" paints a segment without waiting for the fill.
        if (GraphtParam >= ParameterToChangeGraphEvery30min || TodayOrRomorrow != "Today")
        {

            // The bands are fifths of TotalView. With TotalView 500 and AverageView 250, the value
            // falls between 200 and 300, which is level 3, so after a level 1 segment the sprite
            // is "1-3".
            if (AverageView < TotalView / 5)
            {
                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-1"];
                SpriteCounter = 1;
                ChildCounter++;
            }
            else
            if (AverageView > TotalView / 5 && AverageView < 2 * (TotalView / 5))
            {

                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-2"];
                SpriteCounter = 2;
                ChildCounter++;
            }
            else if (AverageView > 2 * (TotalView / 5) && AverageView < 3 * (TotalView / 5))
            {

                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-3"];
                SpriteCounter = 3;
                ChildCounter++;
            }
            else if (AverageView > 3 * (TotalView / 5) && AverageView < 4 * (TotalView / 5))
            {

                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-4"];
                SpriteCounter = 4;
                ChildCounter++;
            }
            else if (AverageView > 4 * (TotalView / 5) && AverageView < TotalView)
            {

                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-5"];
                SpriteCounter = 5;
                ChildCounter++;
            }
            else if (AverageView >= TotalView)
            {
                GraphHolder.transform.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites[SpriteCounter.ToString() + "-5"];
                SpriteCounter = 5;
                ChildCounter++;
            }


            //1/(24*2): the view changes every 30 min, two times per hour of the day
            ParameterToChangeGraphEvery30min += (1f / (24f * 2f));
        }
        // Keeps the index within the 48 segment children, so once the last one is reached, later
        // paints reuse child 47.
        ChildCounter = Mathf.Clamp(ChildCounter, 0, 47);

    }

    /// <summary>
    /// Starts a new day. It finds the holder again through the static parent, repaints segment 0 as
    /// "1-1", resets the fill and threshold, and takes the current averageOfAverages as TotalView.
    /// </summary>
    public void ShiftGraph()
    {
        ParameterToChangeGraphEvery30min = 0.022222223f;
        GraphtParam = 0;

        ChildCounter = 0;
        GraphHolder = GraphParentStatic.transform.FindChild("Graph holder");
        GraphHolder.GetChild(ChildCounter).GetComponent<Image>().sprite = GraphSprites["1-1"];
        SpriteCounter = 1;
        ChildCounter++;

        TotalView = DataHandler.averageOfAverages;

    }
}
