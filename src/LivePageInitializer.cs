/*
 * Turns the live page toggle on when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivePageInitializer : MonoBehaviour
{
    public Toggle AgencyPagebtn_toggle;
    public Toggle LivePageBtn_toggle;


    void Start()
    {
        LivePageBtn_toggle.isOn = true;
    }
}
