/*
 * Holds one serializable row for an equipment entry at its first level: a number, a name, a
 * required level, two descriptions, two costs, an effect amount, an effect type and an effect
 * string. Each of the ten values lives in a private field that Unity serializes. A property
 * exposes each field and stores whatever it is given, with no range or null checks. The class
 * gives no meaning of its own to any number, including the effect type code.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipmentsExcelLevel1Data
{
    #region Fields
    /// <summary>
    /// Private fields are serialized by name, so renaming one drops values already stored in
    /// existing data.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string name;
    [SerializeField] private int requiredlevel = default(int);
    /// <summary>
    /// String fields have no initializer, so an instance created with new returns null from their
    /// properties until a value is assigned or deserialized.
    /// </summary>
    [SerializeField] private string thematicdescription;
    [SerializeField] private int firstlvlcost = default(int);
    [SerializeField] private int firstlvlusecost = default(int);
    [SerializeField] private string firstlvleffectdescription;
    [SerializeField] private int effectamount = default(int);
    /// <summary>
    /// Effecttype is a plain int here; nothing in the class limits it to a set of codes.
    /// </summary>
    [SerializeField] private int effecttype = default(int);
    [SerializeField] private string firstlvleffect;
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
    public int Firstlvlcost
    {
        get
        {
            return this.firstlvlcost;
        }
        set
        {
            this.firstlvlcost = value;
        }
    }
    [ExposeProperty]
    public int Firstlvlusecost
    {
        get
        {
            return this.firstlvlusecost;
        }
        set
        {
            this.firstlvlusecost = value;
        }
    }
    [ExposeProperty]
    public string Firstlvleffectdescription
    {
        get
        {
            return this.firstlvleffectdescription;
        }
        set
        {
            this.firstlvleffectdescription = value;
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
    public string Firstlvleffect
    {
        get
        {
            return this.firstlvleffect;
        }
        set
        {
            this.firstlvleffect = value;
        }
    }

    #endregion
}
