/*
 * Holds one serializable record of four values: a star, a cost, a cost type and a required time.
 * Each is a private Unity-serialized field reached through a property that copies values
 * unchanged.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UpgradeStudioCostData
{
    #region Fields
    /// <summary>
    /// Star accepts any int; the setter enforces no range.
    /// </summary>
    [SerializeField] private int star = default(int);
    [SerializeField] private int cost = default(int);
    /// <summary>
    /// Costtype is null on a new instance until assigned.
    /// </summary>
    [SerializeField] private string costtype;
    [SerializeField] private int requiredtime = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Star
    {
        get
        {
            return this.star;
        }
        set
        {
            this.star = value;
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
    public int Requiredtime
    {
        get
        {
            return this.requiredtime;
        }
        set
        {
            this.requiredtime = value;
        }
    }

    #endregion
}
