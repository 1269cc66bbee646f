/*
 * Copies each new-studio cost from the construction sheet into DialoguePopup's cost table on
 * Start, and on a button press sets the buy-studio dialog action and opens the popup.
 */
using UnityEngine;

public class BuyStudio : MonoBehaviour {

    public static bool BoughtNewStudio = false;
    public GameObject Popup;

    public void Start()
    {
        for (int i = 0; i < UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray.Length; i++)
        {
            DialoguePopup.AllNewStudiosCost[i] = UnderConstructionStudio.UnderConstructionStudioScript.NewStudioCostExcel.dataArray[i].Cost;
        }
    }

    public void BuyNewStudio ()
    {
        DialoguePopup.action = DialoguePopup.Actions.BuyStudio;

        Popup.SetActive(true);
    }
}
