/*
 * An empty Unity component whose only member is a parameterless constructor that does nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayTelecastsNew : MonoBehaviour
{    
    public PlayTelecastsNew() {
    }
}
