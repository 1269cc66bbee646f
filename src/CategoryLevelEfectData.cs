/*
 * Holds one serializable record of three integers. Each sits in a private field that Unity
 * serializes and is reached through a property that copies the value unchanged in both directions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CategoryLevelEfectData
{
    #region Fields
    /// <summary>
    /// default(int) is 0, so a new instance reports 0 for all three values until something sets
    /// them.
    /// </summary>
    [SerializeField] private int categorylevelamount = default(int);
    [SerializeField] private int requiredteletomade = default(int);
    [SerializeField] private int catleveleffect = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Categorylevelamount
    {
        get
        {
            return this.categorylevelamount;
        }
        set
        {
            this.categorylevelamount = value;
        }
    }
    [ExposeProperty]
    public int Requiredteletomade
    {
        get
        {
            return this.requiredteletomade;
        }
        set
        {
            this.requiredteletomade = value;
        }
    }
    [ExposeProperty]
    public int Catleveleffect
    {
        get
        {
            return this.catleveleffect;
        }
        set
        {
            this.catleveleffect = value;
        }
    }

    #endregion
}
