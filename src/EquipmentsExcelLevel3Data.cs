/*
 * Holds one serializable row for an equipment entry at its third level. Its shape matches the
 * first-level and second-level classes, with cost, use-cost, effect-description and effect members
 * named for the third level. All ten values are private fields that Unity serializes, each exposed
 * through a property whose setter accepts any value without checking. Nothing in the class relates
 * this row to the rows of the other levels, even when their No or Name values are equal.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipmentsExcelLevel3Data
{
    #region Fields
    /// <summary>
    /// Unity serializes these private fields by name, so renaming one drops values already saved
    /// under the old name.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string name;
    [SerializeField] private int requiredlevel = default(int);
    [SerializeField] private string thematicdescription;
    /// <summary>
    /// The costs are ints, so they cannot hold values above 2,147,483,647, and the setters do no
    /// bounds check.
    /// </summary>
    [SerializeField] private int thirdlvlcost = default(int);
    [SerializeField] private int thirdlvlusecost = default(int);
    [SerializeField] private string thirdlvleffectdescription;
    [SerializeField] private int effectamount = default(int);
    [SerializeField] private int effecttype = default(int);
    /// <summary>
    /// This string has no initializer and reads as null on a new instance until it is set.
    /// </summary>
    [SerializeField] private string thirdlvleffect;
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
    public int Thirdlvlcost
    {
        get
        {
            return this.thirdlvlcost;
        }
        set
        {
            this.thirdlvlcost = value;
        }
    }
    [ExposeProperty]
    public int Thirdlvlusecost
    {
        get
        {
            return this.thirdlvlusecost;
        }
        set
        {
            this.thirdlvlusecost = value;
        }
    }
    [ExposeProperty]
    public string Thirdlvleffectdescription
    {
        get
        {
            return this.thirdlvleffectdescription;
        }
        set
        {
            this.thirdlvleffectdescription = value;
        }
    }
    [ExposeProperty]
    public int Effectamount
    {
        get
        {
            return this.effectamount;
        }
        set
        {
            this.effectamount = value;
        }
    }
    [ExposeProperty]
    public int Effecttype
    {
        get
        {
            return this.effecttype;
        }
        set
        {
            this.effecttype = value;
        }
    }
    [ExposeProperty]
    public string Thirdlvleffect
    {
        get
        {
            return this.thirdlvleffect;
        }
        set
        {
            this.thirdlvleffect = value;
        }
    }

    #endregion
}
