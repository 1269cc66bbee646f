using UnityEngine;

/// <summary>
/// Whenever this object wakes or is enabled, puts the construction panel back up if a studio
/// purchase was saved before the build finished.
/// </summary>
public class UnderConstructionStudioController : MonoBehaviour
{

    public GameObject[] Studios;
    public GameObject UnderConstructionStudios;
    private void Awake()
    {
        // The panel stays hidden until a build starts, so its own Awake has not run yet.
        UnderConstructionStudio.UnderConstructionStudioScript = UnderConstructionStudios.GetComponent<UnderConstructionStudio>();
        ControlUndeConstructionStudios();
    }
    private void OnEnable()
    {
        ControlUndeConstructionStudios();
    }
    public void ControlUndeConstructionStudios()
    {
        // The saved flag is the string "true"; any other value, or no key, counts as not bought.
        if (PlayerPrefs.GetString("BoughtNewStudio") == "true")
        {
            DialoguePopup.ConstructionOfNewStudio = true;
            UnderConstructionStudios.SetActive(true);
            BuyStudio.BoughtNewStudio = true;
        }
        // An upgrade saved before it finished hides its studio behind the construction panel again.
        if (PlayerPrefs.HasKey("UnderConstructionForUpgrade"))
        {
            DialoguePopup.ConstructionOfOldStudio = true;
            DialoguePopup.StudioToUpgrade = Studios[PlayerPrefs.GetInt("UnderConstructionForUpgrade")];
            DialoguePopup.StudioToUpgrade.SetActive(false);
            UnderConstructionStudios.SetActive(true);
            NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
        }
    }
}
