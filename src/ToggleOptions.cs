/*
 * Marks one image in a group with the enabled sprite and all the others with the disabled sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleOptions : MonoBehaviour {

    public Sprite enabledSprites;
    public Sprite disabledSprites;

    public Image[] optionsGameImage;

    public void ChangeSprite(int optionNumber)
    {
        // The outer loop only finds the chosen index, so a number outside the array leaves every
        // sprite unchanged.
        for (int i = 0; i < optionsGameImage.Length; i++)
        {
            if (i == optionNumber)
            {
                for (int j = 0; j < optionsGameImage.Length; j++)
                {
                    if (j != i)
                    {
                        optionsGameImage[j].sprite = disabledSprites;
                    }
                }
                optionsGameImage[i].sprite = enabledSprites;
            }
        }
    }

}
