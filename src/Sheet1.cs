/*
 * Defines a ScriptableObject asset that holds an array of Sheet1Data rows and two name strings.
 * When the asset is enabled, it replaces a null array with an empty one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Sheet1 : ScriptableObject {
    #region Fields
    public Sheet1Data[] dataArray = null;
    [HideInInspector]
    [SerializeField]
    public string sheetName = String.Empty;
    [HideInInspector]
    [SerializeField]
    public string worksheetName = String.Empty;

    #endregion
    #region Properties

	[ExposeProperty]
	public string SheetName
    {
        get
        {
            return this.sheetName;
        }
        set
        {
            this.sheetName = value;
        }
    }
	[ExposeProperty]
	public string WorksheetName
    {
        get
        {
            return this.worksheetName;
        }
        set
        {
            this.worksheetName = value;
        }
    }

    #endregion
    #region Unity Methods

    void OnEnable()
    {
        // With a zero-length array in place of null, callers can read dataArray.Length or loop
        // over it without a null check; an existing array, even an empty one, is kept.
        if (this.dataArray == null)
        {
           this.dataArray = new Sheet1Data[0];
        }
    }

    #endregion
}
