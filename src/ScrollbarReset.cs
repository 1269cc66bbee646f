/*
 * Restores the content's anchoredPosition recorded in Awake whenever the component is enabled,
 * unless it is marked IsStudio while the static IsStudioBusy is true. ResetScrollbar runs the same
 * check after a delay by invoking OnEnable by name.
 */
using UnityEngine;

public class ScrollbarReset : MonoBehaviour
{
    public bool IsStudio;
    public GameObject P1Content;
    public static bool IsStudioBusy;
    private RectTransform P1ContentRect;
    private Vector2 StartingP1;
    void Awake()
    {
        P1ContentRect = P1Content.GetComponent<RectTransform>();
        StartingP1 = P1Content.GetComponent<RectTransform>().anchoredPosition;
    }

    void OnEnable()
    {
        // IsStudio false always resets; IsStudio true with IsStudioBusy true keeps the current
        // scroll position.
        if(!IsStudioBusy || !IsStudio)
        {
            P1ContentRect.anchoredPosition = StartingP1;
        }
    }
    public void ResetScrollbar(float InvokeTime)
    {
        Invoke("OnEnable", InvokeTime);
    }
}
