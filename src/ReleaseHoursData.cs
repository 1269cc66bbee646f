/*
 * Pairs an hour with a cost in one serializable row. Both are private Unity-serialized ints that
 * start at 0, and each is exposed through a property with no checks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ReleaseHoursData
{
    #region Fields
    [SerializeField] private int hour = default(int);
    [SerializeField] private int cost = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Hour
    {
        get
        {
            return this.hour;
        }
        set
        {
            this.hour = value;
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

    #endregion
}
