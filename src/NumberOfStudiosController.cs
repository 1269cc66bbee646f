/*
 * Shows as many studio objects as the saved NumberOfStudios count and gives each studio a default
 * level of 1. It hides the new-studio button once a new studio has been bought or the count
 * reaches 7.
 */
using UnityEngine;
using UnityEngine.UI;
public class NumberOfStudiosController : MonoBehaviour
{
    public GameObject NewStudioButton;
    public GameObject[] AllStudios;
    public static NumberOfStudiosController NumberOfStudiosControllerScript;

    private void Awake()
    {
        NumberOfStudiosControllerScript = this;
        // Every studio starts at level 1.
        for (int i = 1; i <= AllStudios.Length; i++)
            if (!PlayerPrefs.HasKey("Studio" + i + "Level"))
                PlayerPrefs.SetInt("Studio" + i + "Level", 1);
        HightCheck();
    }

    public void HightCheck()
    {
        // The purchase flag is stored as the string "true", not as an int.
        if(PlayerPrefs.GetString("BoughtNewStudio") == "true")
            NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);

        // GetInt returns 0 for a missing key, so no studio is activated then. A count of 3 shows
        // AllStudios[0] to AllStudios[2].
        for (int i=0; i<PlayerPrefs.GetInt("NumberOfStudios");i++)
        {
            AllStudios[i].SetActive(true);
        }

        if (PlayerPrefs.GetInt("NumberOfStudios") == 7)
        {
            NewStudioButton.SetActive(false);
        }
    }
}
