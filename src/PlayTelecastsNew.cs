using Main;
using Extentions;
using UnityEngine.UI;
using UnityEngine;
using DRM;

public class PlayTelecastsNew : MonoBehaviour
{    
    /// <summary>
    /// MonoBehaviour components are created by Unity, so this constructor should stay empty.
    /// </summary>
    public PlayTelecastsNew() {
    }
}
