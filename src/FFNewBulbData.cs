/*
 * Holds one serializable record of four values: Whichbulb, Requiredlevel, Cost and Costtype. Each
 * is kept in a private field that Unity serializes and is exposed through a property that copies
 * values in and out unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FFNewBulbData
{
    #region Fields
    [SerializeField] private int whichbulb = default(int);
    [SerializeField] private int requiredlevel = default(int);
    [SerializeField] private int cost = default(int);
    /// <summary>
    /// Costtype is free text that nothing here checks against a known list, and it is null on a new
    /// instance until set.
    /// </summary>
    [SerializeField] private string costtype;
    #endregion
    #region Properties

    [ExposeProperty]
    public int Whichbulb
    {
        get
        {
            return this.whichbulb;
        }
        set
        {
            this.whichbulb = value;
        }
    }
    [ExposeProperty]
    public int Requiredlevel
    {
        get
        {
            return this.requiredlevel;
        }
        set
        {
            this.requiredlevel = value;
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

    #endregion
}
