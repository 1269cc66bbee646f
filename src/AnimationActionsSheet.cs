using System;
using UnityEngine;

/// <summary>
/// A ScriptableObject asset holding all AnimationActionsSheet rows, plus the sheet and worksheet names it was
/// built from.
/// </summary>
[System.Serializable]
public class AnimationActionsSheet : ScriptableObject {
    public AnimationActionsSheetData[] dataArray = null;
    [HideInInspector]
    [SerializeField]
    public string sheetName = String.Empty;
    [HideInInspector]
    [SerializeField]
    public string worksheetName = String.Empty;

    [ExposeProperty]
    public string SheetName
    {
        get { return this.sheetName; }
        set { this.sheetName = value; }
    }
    [ExposeProperty]
    public string WorksheetName
    {
        get { return this.worksheetName; }
        set { this.worksheetName = value; }
    }

    /// <summary>
    /// Replaces a null array with an empty one when the asset loads.
    /// </summary>
    void OnEnable()
    {
        if (this.dataArray == null)
        {
            this.dataArray = new AnimationActionsSheetData[0];
        }
    }
}
