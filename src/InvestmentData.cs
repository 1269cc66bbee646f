/*
 * Holds one serializable investment row of eight values: a number, a name, a required level, a
 * cost, a cost type, an added daily income and two descriptions. Each value is a private field
 * that Unity serializes, and each is exposed through a property whose setter stores any value,
 * null or negative included, without checks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InvestmentData
{
    #region Fields
    /// <summary>
    /// Unity matches stored data to these private fields by name, so renaming one loses what was
    /// saved under it.
    /// </summary>
    [SerializeField] private int no = default(int);
    [SerializeField] private string name;
    [SerializeField] private int requiredlevel = default(int);
    /// <summary>
    /// Cost is an int, so values above 2,147,483,647 cannot be held, and the setter does no bounds
    /// check.
    /// </summary>
    [SerializeField] private int cost = default(int);
    [SerializeField] private string costtype;
    /// <summary>
    /// Addeddailyincome is only stored here; the class does no accumulation or arithmetic with it.
    /// </summary>
    [SerializeField] private int addeddailyincome = default(int);
    /// <summary>
    /// Both description strings lack initializers and read as null on an instance created with new.
    /// </summary>
    [SerializeField] private string thematicdescription;
    [SerializeField] private string gameplaydescription;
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
    public int Addeddailyincome
    {
        get
        {
            return this.addeddailyincome;
        }
        set
        {
            this.addeddailyincome = value;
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
    public string Gameplaydescription
    {
        get
        {
            return this.gameplaydescription;
        }
        set
        {
            this.gameplaydescription = value;
        }
    }

    #endregion
}
