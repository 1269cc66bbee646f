/*
 * Shows the description at activeCupIndex in textField; the index must be within CupsDescriptions.
 */
using UnityEngine;
using UnityEngine.UI;

public class toggleCupsDescription : MonoBehaviour
{
    public string[] CupsDescriptions;

    public Text textField;

    public void ChangeCupsDescription(int activeCupIndex) {
        textField.text = CupsDescriptions[activeCupIndex];
    }
}
