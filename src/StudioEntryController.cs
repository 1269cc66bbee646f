/*
 * Marks studios under construction or broadcasting when the screen starts. On each enable it lets
 * the first-time tutorial count a visit for its studio popups.
 */
using UnityEngine;

public class StudioEntryController : MonoBehaviour
{
    public FirstTimeTutorialOtherPages FirstTimeTutorialOtherPagesScript;
    public GameObject UnderConstructionStudios;
    public GameObject[] BusyStudios;

    private void Start()
    {
        if (PlayerPrefs.GetString("BoughtNewStudio") == "true")
        {
            UnderConstructionStudios.SetActive(true);
        }
        for (int i = 0; i < Studio.StudioTelecstsList.Count; i++)
        {
            // StudioNumber counts from 1 while BusyStudios is indexed from 0, so studio 1 lights
            // element 0.
            BusyStudios[Studio.StudioTelecstsList[i].StudioNumber - 1].SetActive(true);
        }
    }
    private void OnEnable()
    {
        FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstCommercialSugestionStudio();
        FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstNewStudio();
    }
}
