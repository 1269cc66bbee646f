/*
 * A serializable row of the DailyQuests sheet asset, its five cells kept in private serialized
 * fields and read or written through matching properties.
 */
using System;
using UnityEngine;

/// <summary>
/// One daily quest row. NO starts at 1; Rewardtype is "c" (coins) or "g" (gems).
/// </summary>
[System.Serializable]
public class DailyQuestsData
{
    #region Fields
    /// <summary>
    /// Unity stores these private SerializeField fields by name in the DailyQuests asset's
    /// dataArray, so renaming one loses the values already saved. The default 0 lies below the
    /// first NO, so an unfilled row reads as 0.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string description;
    [SerializeField] private int telesamount = default(int);
    [SerializeField] private int reward = default(int);
    [SerializeField] private string rewardtype;
    #endregion
    #region Properties

    /// <summary>
    /// The setters write straight to the fields with no checks, so any value, even a NO of 0 or a
    /// null Description, is kept as given.
    /// </summary>
    [ExposeProperty]
    public int NO
    {
        get { return this.no; }
        set { this.no = value; }
    }
    [ExposeProperty]
    public string Description
    {
        get { return this.description; }
        set { this.description = value; }
    }
    [ExposeProperty]
    public int Telesamount
    {
        get { return this.telesamount; }
        set { this.telesamount = value; }
    }
    [ExposeProperty]
    public int Reward
    {
        get { return this.reward; }
        set { this.reward = value; }
    }
    [ExposeProperty]
    public string Rewardtype
    {
        get { return this.rewardtype; }
        set { this.rewardtype = value; }
    }

    #endregion
}
