/*
 * Holds one serializable record of three integers, Length, Extracost and Extratime. Each is a
 * private field that Unity serializes, exposed through a property without checks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TeleLengthEffectsData
{
    #region Fields
    /// <summary>
    /// These start at 0 on a new instance, and any int, negatives included, can be stored.
    /// </summary>
    [SerializeField] private int length = default(int);
    [SerializeField] private int extracost = default(int);
    [SerializeField] private int extratime = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Length
    {
        get
        {
            return this.length;
        }
        set
        {
            this.length = value;
        }
    }
    [ExposeProperty]
    public int Extracost
    {
        get
        {
            return this.extracost;
        }
        set
        {
            this.extracost = value;
        }
    }
    [ExposeProperty]
    public int Extratime
    {
        get
        {
            return this.extratime;
        }
        set
        {
            this.extratime = value;
        }
    }

    #endregion
}
