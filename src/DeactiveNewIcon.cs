/*
 * Hides the new badge of the one control button chosen by ThisControl in the inspector. When all
 * four sub-badges are then inactive, it also hides the badge on the main Controls button.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeactiveNewIcon : MonoBehaviour
{
    public Controls_btns ThisControl;

	public enum Controls_btns
	{
        Investments,
        Boosters,
        Equipments,
        FastForward
	}

    public void DeactiveIcon()
    {
        switch(ThisControl)
        {
            case Controls_btns.Investments:
                DataHandler.DataHandlerScript.NewIcon_Investments.SetActive(false);
                break ;
            case Controls_btns.Boosters:
                DataHandler.DataHandlerScript.NewIcon_Boosters.SetActive(false);
                break;
            case Controls_btns.Equipments:
                DataHandler.DataHandlerScript.NewIcon_Equipments.SetActive(false);
                break;
            case Controls_btns.FastForward:
                DataHandler.DataHandlerScript.NewIcon_FFControls.SetActive(false);
                break;

        }
        // activeSelf reads each badge's own flag, so a badge still counts as shown while its
        // parent is hidden.
        if(!DataHandler.DataHandlerScript.NewIcon_Investments.activeSelf && !DataHandler.DataHandlerScript.NewIcon_Boosters.activeSelf && !DataHandler.DataHandlerScript.NewIcon_Equipments.activeSelf && !DataHandler.DataHandlerScript.NewIcon_FFControls.activeSelf)
        {
            DataHandler.DataHandlerScript.NewIcon_Controls.SetActive(false);
        }
    }

}
