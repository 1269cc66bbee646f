/*
 * Shows a studio's level as up to five stars read from PlayerPrefs, and lets the player pick a
 * studio or open the upgrade popup, with the chosen number kept in the static ChosenStudio.
 */
using UnityEngine;
using UnityEngine.UI;

public class EachStudioStat : MonoBehaviour
{
    public static EachStudioStat EachStudioStatScript;

    public static int ChosenStudio;

    public int StudioNumber;
    public GameObject UpgradeButton;
    public GameObject Popup;
    public GameObject[] Stars;
    public GameObject[] PopupStars;

    private void Awake()
    {
        EachStudioStatScript = this;

        for (int i = 0; i < 5; i++)
        {
            PopupStars[i].SetActive(true);
        }
        
    }

    /// <summary>
    /// The studio shows one star per level; it is shown again when an upgrade finishes.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < 5; i++)
        {
            // A missing key reads as 0, so no stars are shown.
            Stars[i].SetActive(i < PlayerPrefs.GetInt("Studio" + StudioNumber + "Level"));
        }
    }

    public void ChoseStudio(int StudioNumber)
    {
        ChosenStudio = StudioNumber;
    }

    public void UpgradeStudio(int StudioNumber)
    {
        // The parameter, not the field, names the key. Upgrades stop at level 5 and wait while
        // another construction or purchase is flagged.
        if (PlayerPrefs.GetInt("Studio" + StudioNumber + "Level") < 5 && DialoguePopup.ConstructionOfOldStudio == false && BuyStudio.BoughtNewStudio == false)
        {
            ChosenStudio = StudioNumber;

            DialoguePopup.action = DialoguePopup.Actions.UpgradeStudio;

            Popup.SetActive(true);
        }
    }
}
