/*
 * Highlights one tab in optionsGameObjects. The tab at optionNumber gets its enabled sprite, hides
 * its second child and draws its first child at 100x90 with no offset. Every other tab gets its
 * disabled sprite, shows its second child and draws at 104x80, moved 20 units up. Each tab needs
 * at least two children with an Image on the first, and each sprite array needs one entry per tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogglePages : MonoBehaviour
{

    public Sprite[] enabledSprites;
    public Sprite[] disabledSprites;

    public int optionNumber;

    public GameObject[] optionsGameObjects;

    public void ChangeSprite() {

        // The outer loop only looks for optionNumber, so a value out of range leaves every tab
        // unchanged.
        for (int i = 0; i < optionsGameObjects.Length; i++) {
            if (i == optionNumber) {
                for (int j = 0; j < optionsGameObjects.Length; j++) {
                    if (j != i) {
                        optionsGameObjects[j].transform.GetChild(0).GetComponent<Image>().sprite = disabledSprites[j];
                        optionsGameObjects[j].transform.GetChild(1).gameObject.SetActive(true);
                        optionsGameObjects[j].transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector3(0,20);
                        optionsGameObjects[j].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector3(104, 80);
                    
                        
                    }
                }

                optionsGameObjects[i].transform.GetChild(0).GetComponent<Image>().sprite = enabledSprites[i];
                optionsGameObjects[i].transform.GetChild(1).gameObject.SetActive(false);
                optionsGameObjects[i].transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0);
                optionsGameObjects[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector3(100, 90);

            }
        }

    }
}
