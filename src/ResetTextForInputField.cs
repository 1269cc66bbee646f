/*
 * Clears the text of the InputField passed in, so it can be used as a UI event callback that takes
 * the field as its argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetTextForInputField : MonoBehaviour
{
    public void ResetText(InputField targetInputField)
    {
        targetInputField.text = string.Empty;
    }
}
