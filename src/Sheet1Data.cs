/*
 * Holds one serializable row of seven strings, one for each column named cartoon, sport, cooking,
 * music, news, gameshow and commercials. Each string is a private Unity-serialized field exposed
 * through a property that stores any value, null included. Sheet1 keeps these rows in its
 * dataArray.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sheet1Data
{
    #region Fields
    /// <summary>
    /// No field has an initializer, so an instance made with new returns null from every property
    /// until values are assigned or deserialized.
    /// </summary>
    [SerializeField] private string cartoon;
    [SerializeField] private string sport;
    [SerializeField] private string cooking;
    [SerializeField] private string music;
    [SerializeField] private string news;
    [SerializeField] private string gameshow;
    /// <summary>
    /// The columns are independent: nothing links one field's value to another's or checks their
    /// content.
    /// </summary>
    [SerializeField] private string commercials;
    #endregion
    #region Properties

    [ExposeProperty]
    public string Cartoon
    {
        get
        {
            return this.cartoon;
        }
        set
        {
            this.cartoon = value;
        }
    }
    [ExposeProperty]
    public string Sport
    {
        get
        {
            return this.sport;
        }
        set
        {
            this.sport = value;
        }
    }
    [ExposeProperty]
    public string Cooking
    {
        get
        {
            return this.cooking;
        }
        set
        {
            this.cooking = value;
        }
    }
    [ExposeProperty]
    public string Music
    {
        get
        {
            return this.music;
        }
        set
        {
            this.music = value;
        }
    }
    [ExposeProperty]
    public string News
    {
        get
        {
            return this.news;
        }
        set
        {
            this.news = value;
        }
    }
    [ExposeProperty]
    public string Gameshow
    {
        get
        {
            return this.gameshow;
        }
        set
        {
            this.gameshow = value;
        }
    }
    [ExposeProperty]
    public string Commercials
    {
        get
        {
            return this.commercials;
        }
        set
        {
            this.commercials = value;
        }
    }

    #endregion
}
