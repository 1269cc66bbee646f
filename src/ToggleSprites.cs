/*
 * Marks one option as selected by color and size. Every option is first reset to disabledColor at
 * size 96x119 and offset (-2,-6). The option at optionNumber then gets enabledColor at size 96x133
 * and offset (-2,-13). Each option needs an Image and a RectTransform, and an optionNumber out of
 * range leaves all options unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSprites : MonoBehaviour
{

    public Color enabledColor;
    public Color disabledColor;
    
    public int optionNumber;

    public GameObject[] optionsGameObjects;

    public void ChangeSprite() {

        for (int i = 0; i < optionsGameObjects.Length; i++) {
            if (i == optionNumber) {
                for (int j = 0; j < optionsGameObjects.Length; j++) {
                    optionsGameObjects[j].GetComponent<Image>().color = disabledColor;
                    optionsGameObjects[j].GetComponent<RectTransform>().sizeDelta = new Vector3(96, 119);
                    optionsGameObjects[j].GetComponent<RectTransform>().anchoredPosition = new Vector3(-2, -6);

                }
                optionsGameObjects[i].GetComponent<Image>().color = enabledColor;
                optionsGameObjects[i].GetComponent<RectTransform>().sizeDelta = new Vector3(96, 133);
                optionsGameObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector3(-2, -13);
            }
        }

    }
}
