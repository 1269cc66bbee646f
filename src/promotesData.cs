/*
 * Holds one serializable row of nine values: a number, a name, a required level, a use cost,
 * Remaintimemin, an effect text, Percents, a thematic description and a cost type. Each value is a
 * private field that Unity serializes, and each is exposed through a property whose setter stores
 * any value without checks. The class name starts with a lowercase letter, so code that refers to
 * it must use that exact casing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class promotesData
{
    #region Fields
    /// <summary>
    /// Unity matches stored data to these private fields by name, so renaming one loses the values
    /// saved under it.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string name;
    [SerializeField] private int requiredlevel = default(int);
    [SerializeField] private int usecost = default(int);
    [SerializeField] private int remaintimemin = default(int);
    [SerializeField] private string effecttext;
    /// <summary>
    /// Percents is an int, so only whole numbers fit; a value such as 12.5 cannot be stored.
    /// </summary>
    [SerializeField] private int percents = default(int);
    [SerializeField] private string thematicdescription;
    /// <summary>
    /// Costtype and the other string fields read as null on a new instance until set.
    /// </summary>
    [SerializeField] private string costtype;
    #endregion
    #region Properties

    [ExposeProperty]
    public int No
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
    public string Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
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
    public int Usecost
    {
        get
        {
            return this.usecost;
        }
        set
        {
            this.usecost = value;
        }
    }
    [ExposeProperty]
    public int Remaintimemin
    {
        get
        {
            return this.remaintimemin;
        }
        set
        {
            this.remaintimemin = value;
        }
    }
    [ExposeProperty]
    public string Effecttext
    {
        get
        {
            return this.effecttext;
        }
        set
        {
            this.effecttext = value;
        }
    }
    [ExposeProperty]
    public int Percents
    {
        get
        {
            return this.percents;
        }
        set
        {
            this.percents = value;
        }
    }
    [ExposeProperty]
    public string Thematicdescription
    {
        get
        {
            return this.thematicdescription;
        }
        set
        {
            this.thematicdescription = value;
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
