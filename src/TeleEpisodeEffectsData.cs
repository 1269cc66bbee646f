/*
 * Holds one serializable record of three integers, Episodes, Costeffect and Lengtheffect. Each is
 * a private Unity-serialized field behind a pass-through property.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TeleEpisodeEffectsData
{
    #region Fields
    /// <summary>
    /// Each value starts at 0 and accepts any int; the setters enforce no range.
    /// </summary>
    [SerializeField] private int episodes = default(int);
    [SerializeField] private int costeffect = default(int);
    [SerializeField] private int lengtheffect = default(int);
    #endregion
    #region Properties

    [ExposeProperty]
    public int Episodes
    {
        get
        {
            return this.episodes;
        }
        set
        {
            this.episodes = value;
        }
    }
    [ExposeProperty]
    public int Costeffect
    {
        get
        {
            return this.costeffect;
        }
        set
        {
            this.costeffect = value;
        }
    }
    [ExposeProperty]
    public int Lengtheffect
    {
        get
        {
            return this.lengtheffect;
        }
        set
        {
            this.lengtheffect = value;
        }
    }

    #endregion
}
