/*
 * Scrolls the credits upward each time they are enabled: the rect returns to the position recorded
 * in Awake and a coroutine raises it by ScrollSpeed units per second of frame time until its local
 * y reaches 2150.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditsScrolling : MonoBehaviour
{
    [Range(10,50)]
    public float ScrollSpeed;
    public RectTransform RectTrfm;
    Vector3 top;

    void Awake()
    {
        // Recorded once, so every re-enable restarts from the same point.
        top = RectTrfm.localPosition;
    }

    void OnEnable()
    {
        RectTrfm.localPosition = top;
        StartCoroutine(Scroll());    
    }

    void OnDisable()
    {
        StopCoroutine(Scroll());
    }

    public IEnumerator Scroll()
    {
        while (RectTrfm.localPosition.y < 2150)
        {
            RectTrfm.localPosition += new Vector3(0, ScrollSpeed * Time.deltaTime, 0);
            yield return null;
        }

        StopCoroutine(Scroll());
    }
}
