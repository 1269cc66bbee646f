/*
 * Holds one serializable record of five values: a number, a required level,
 * Speedupbasedongamehour, a cost and a cost type. Each is a private Unity-serialized field behind
 * a property with no validation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FFSpeedData
{
    #region Fields
    [SerializeField] private int no = default(int);
    [SerializeField] private int requiredlevel = default(int);
    /// <summary>
    /// This is a plain int, so fractional amounts cannot be stored.
    /// </summary>
    [SerializeField] private int speedupbasedongamehour = default(int);
    [SerializeField] private int cost = default(int);
    [SerializeField] private string costtype;
    #endregion
    #region Properties

    /// <summary>
    /// This property is spelled NO, unlike the No of the other row classes, so code that reaches it
    /// by name must use this casing.
    /// </summary>
    [ExposeProperty]
    public int NO
    {
        get
        {
            return this.no;
        }
        set
        {
            this.no = value;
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
    public int Speedupbasedongamehour
    {
        get
        {
            return this.speedupbasedongamehour;
        }
        set
        {
            this.speedupbasedongamehour = value;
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
