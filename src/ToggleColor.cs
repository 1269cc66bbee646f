/*
 * Colors every option as deselected, then the chosen one as selected; an out-of-range index throws
 * after the reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleColor : MonoBehaviour
{

    public Color selectedColor;
    public Color deselectedColor;
    public Image[] options;

    public void ChangeColor(int index)
    {
        for (int i = 0; i < options.Length; i++)
        {
            options[i].color = deselectedColor;
        }
        options[index].color = selectedColor;
    }
}
