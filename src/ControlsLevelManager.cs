/*
 * Copies the inspector flag into a static at Start, so other classes can read it.
 */
using UnityEngine;

public class ControlsLevelManager : MonoBehaviour {
    [Header("Are controls based on player's level?")]
    public bool isLevelBased;
    
    public static bool IsLevelBased;


    void Start () {
        IsLevelBased = isLevelBased;
    }
}
