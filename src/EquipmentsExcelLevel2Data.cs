/*
 * Holds one serializable row for an equipment entry at its second level. The row has the same
 * shape as EquipmentsExcelLevel1Data, but its cost, use-cost, effect-description and effect
 * members carry second-level names. Each of the ten values is kept in a private field that Unity
 * serializes and is exposed through a property with no checks. Because the member names differ
 * between the level classes, code that handles all three levels has to read each one through its
 * own property names rather than a shared type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipmentsExcelLevel2Data
{
    #region Fields
    /// <summary>
    /// Serialized data is matched to these private fields by name, so renaming a field loses its
    /// stored values.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string name;
    [SerializeField] private int requiredlevel = default(int);
    /// <summary>
    /// A string field starts as null on an instance made with new and stays null until it is
    /// assigned or deserialized.
    /// </summary>
    [SerializeField] private string thematicdescription;
    [SerializeField] private int secondlvlcost = default(int);
    [SerializeField] private int secondlvlusecost = default(int);
    [SerializeField] private string secondlvleffectdescription;
    /// <summary>
    /// Effectamount and Effecttype are stored as given; the class does no arithmetic with them.
    /// </summary>
    [SerializeField] private int effectamount = default(int);
    [SerializeField] private int effecttype = default(int);
    [SerializeField] private string secondlvleffect;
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
    public int Secondlvlcost
    {
        get
        {
            return this.secondlvlcost;
        }
        set
        {
            this.secondlvlcost = value;
        }
    }
    [ExposeProperty]
    public int Secondlvlusecost
    {
        get
        {
            return this.secondlvlusecost;
        }
        set
        {
            this.secondlvlusecost = value;
        }
    }
    [ExposeProperty]
    public string Secondlvleffectdescription
    {
        get
        {
            return this.secondlvleffectdescription;
        }
        set
        {
            this.secondlvleffectdescription = value;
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
    public string Secondlvleffect
    {
        get
        {
            return this.secondlvleffect;
        }
        set
        {
            this.secondlvleffect = value;
        }
    }

    #endregion
}
