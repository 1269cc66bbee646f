using UnityEngine;

/// <summary>
/// An empty hour of a schedule list; Index is the hour it stands for, set in the scene.
/// </summary>
public class Slot : MonoBehaviour
{
    public int Index;
}
