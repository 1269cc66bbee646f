/*
 * Drives the shop purchase animation and credits the bought item. AnimationEnded adds the current
 * shop item's GainingValue as coins or gems, plays the matching sound and re-enables the close
 * button. When disabled while BuyCoinAndGem's animator sits in "New State", it hides the bags,
 * rewinds its own animator, credits the item without sound and fires that animator's "Exit"
 * trigger.
 */
using UnityEngine;

public class ShopAnimationManager : MonoBehaviour
{

    public static ShopAnimationManager ShopAnimationManagerScript;
    public GameObject Coins;
    public Animator ShopAnimator;
    public GameObject[] BoughtBags;


    public void Awake()
    {
        // Set in Awake so other scripts can reach this instance through the static field.
        ShopAnimationManagerScript = this;
    }


    public void AnimationEnded()
    {
        if (BuyCoinAndGem.CurrentShopItem.IsCoin)
        {
            DataHandler.AddCoins(BuyCoinAndGem.CurrentShopItem.GainingValue, false);
            DataHandler.PlayCoinGainingSFX();
        }
        else
        {
            DataHandler.AddGems(BuyCoinAndGem.CurrentShopItem.GainingValue);
            DataHandler.PlayGemGainingSFX();
        }
        BuyCoinAndGem.BuyCoinAndGemScript.Close_btn.interactable = true;
    }


    private void OnDisable()
    {
        // Two animators are involved. The condition reads BuyCoinAndGem's animator, while the
        // rewind acts on this component's own ShopAnimator.
        if (BuyCoinAndGem.BuyCoinAndGemScript.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName("New State"))
        {
            BoughtBags[0].SetActive(false);
            BoughtBags[1].SetActive(false);
            BoughtBags[2].SetActive(false);
            ShopAnimator.Play("New State", -1, 0);
        }
        Coins.SetActive(false);

        if (BuyCoinAndGem.BuyCoinAndGemScript.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName("New State"))
        {
            if (BuyCoinAndGem.CurrentShopItem.IsCoin)
            {
                DataHandler.AddCoins(BuyCoinAndGem.CurrentShopItem.GainingValue, false);
            }
            else
            {
                DataHandler.AddGems(BuyCoinAndGem.CurrentShopItem.GainingValue);
            }
            BuyCoinAndGem.BuyCoinAndGemScript.ShopAnimator.Play(0);
            BuyCoinAndGem.BuyCoinAndGemScript.ShopAnimator.SetTrigger("Exit");
        }
    }


    /// <summary>
    /// Starts the purchase animation only when the shop animator is idle in "New State".
    /// </summary>
    private void OnEnable()
    {
        if (BuyCoinAndGem.BuyCoinAndGemScript.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName("New State"))
        {
            ShopAnimator.Play("Shop animation");
        }
    }
}
