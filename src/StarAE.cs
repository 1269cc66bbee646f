/*
 * Plain serializable star slot with an identifier, activation flags and star and tool indexes.
 */
using UnityEngine;


[System.Serializable]
public class StarAE {
    public int StarID;
    public bool StarActivation;
    public bool ToolActivation;
    public int StarIndex;
    public int ToolIndex;

    public StarAE() {
    }
}
