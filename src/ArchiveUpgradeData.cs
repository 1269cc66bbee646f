/*
 * Stores one upgrade row as three private fields that Unity serializes. Each field has a matching
 * property whose getter and setter pass the value straight through without validation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ArchiveUpgradeData
{
    #region Fields
    /// <summary>
    /// Unity serializes private fields by name, so renaming one loses values already stored.
    /// </summary>
    [SerializeField] private int upgradetime = default(int);
    [SerializeField] private int cost = default(int);
    [SerializeField] private string costtype;
    #endregion
    #region Properties

    [ExposeProperty]
    public int Upgradetime
    {
        get
        {
            return this.upgradetime;
        }
        set
        {
            this.upgradetime = value;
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
