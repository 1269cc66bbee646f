/*
 * Holds one serializable record of four values: Whichstudio, a cost, a cost type and a time. Each
 * is a private Unity-serialized field exposed through a property that passes values through
 * unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class NewStudioCostData
{
    #region Fields
    [SerializeField] private int whichstudio = default(int);
    [SerializeField] private int cost = default(int);
    [SerializeField] private string costtype;
    /// <summary>
    /// Time is a bare int with no unit attached in this class, and it starts at 0.
    /// </summary>
    [SerializeField] private int time = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Whichstudio
    {
        get
        {
            return this.whichstudio;
        }
        set
        {
            this.whichstudio = value;
        }
    }
    [ExposeProperty]
    public int Cost
    {
        get
        {
            return this.cost;
        }
        set
        {
            this.cost = value;
        }
    }
    [ExposeProperty]
    public string Costtype
    {
        get
        {
            return this.costtype;
        }
        set
        {
            this.costtype = value;
        }
    }
    [ExposeProperty]
    public int Time
    {
        get
        {
            return this.time;
        }
        set
        {
            this.time = value;
        }
    }

    #endregion
}
