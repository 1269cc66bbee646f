/*
 * Toggles a dropdown that is the second child of this object's parent, whose Animator is driven
 * through a Close bool. Opening activates the dropdown, makes the three buttons clickable and
 * shows OpenSprite; closing sets Close and deactivates the dropdown after a delay. Deactivation
 * closes an open dropdown in two 0.3-second delayed steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCloseExtrabtn : MonoBehaviour
{
    public Sprite OpenSprite;
    public Sprite CloseSprite;
    public Button[] Buttons;
    bool isOpen;
    Animator MyAnimator;
    Animator DropDownAnimator;

	void Start()
	{
        MyAnimator = gameObject.GetComponent<Animator>();
        // Depends on the hierarchy: the dropdown must be the parent's child at index 1.
        DropDownAnimator = transform.parent.GetChild(1).gameObject.GetComponent<Animator>();   
	}

    public void ChangeExtraBtnState()
    {
        if(isOpen)
        {
            // Closes only while the dropdown is in its "Open" state; in any other state the press
            // falls through to the open branch, which acts only if the dropdown is inactive, so
            // the press does nothing.
            if(DropDownAnimator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
            {
                Buttons[0].interactable = false;
                Buttons[1].interactable = false;
                Buttons[2].interactable = false;
                isOpen = false;
                gameObject.GetComponent<Image>().sprite = CloseSprite;
                MyAnimator.SetTrigger("Pressed");
                MyAnimator.SetTrigger("Disabled");
                DropDownAnimator.SetBool("Close", true);
                // The dropdown stays active for 0.4 seconds after Close is set before it is
                // deactivated.
                Invoke("deActiveGameObject", 0.4f);
                return;
            }
        }
        // isActiveAndEnabled is false while the dropdown object is inactive, which is the state
        // that permits opening.
        if(!DropDownAnimator.isActiveAndEnabled)
        {
            Buttons[0].interactable = true;
            Buttons[1].interactable = true;
            Buttons[2].interactable = true;
            isOpen = true;
            gameObject.GetComponent<Image>().sprite = OpenSprite;
            transform.parent.GetChild(1).gameObject.SetActive(true);
            MyAnimator.SetTrigger("Pressed");
            MyAnimator.SetTrigger("Disabled");
            DropDownAnimator.SetBool("Close", false);
        }
    }

    void deActiveGameObject()
    {
        transform.parent.GetChild(1).gameObject.SetActive(false);
    }

    public void Deactivation()
    {
        if (isOpen)
        {
            Invoke("delayedShare", 0.3f);
            MyAnimator.SetTrigger("Pressed");
            MyAnimator.SetTrigger("Disabled");
        }
    }
    
    /// <summary>
    /// Runs 0.3 seconds after Deactivation, then deactivates the dropdown 0.3 seconds later.
    /// </summary>
    void delayedShare()
    {
        gameObject.GetComponent<Image>().sprite = CloseSprite;
        DropDownAnimator.SetBool("Close", true);
        Invoke("deActiveGameObject", 0.3f);
        isOpen = false;
    }
}
