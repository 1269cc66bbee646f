/*
 * Shows one investment at a time in a paged panel and lets the player buy it with coins or gems.
 * OnEnable, NextBtnClick and PreBtnClick each move the static InvestmentIndexer and fill the panel
 * through ChangePopupUI, choosing one of three states for the row: bought, locked by level, or
 * purchasable. BuyBtnClick checks the balance and stores price, currency and income in static
 * fields. BuyBtnClicked_OnYes reads those fields to charge the player, add daily income and mark
 * the item bought. The rows of investmentExcel.dataArray, DataHandler.InvestmentItems and both
 * screen sprite arrays are all indexed by the same InvestmentIndexer.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvestmentsControl : MonoBehaviour
{
    /// <summary>
    /// Reassigned in OnEnable, so it refers to the instance that was enabled most recently.
    /// </summary>
    public static InvestmentsControl InvestmentsControlScript;

    [Header("Excel:")]
    public Investment investmentExcel;
    [Header("Popups:")]
    public GameObject dialoguePopup;

    [Header("UI Elements:")]
    public GameObject GlitchAnim_go;
    public PersianText ControlName_txt, ThematicDescriptions_txt, GameplayDescriptions_txt, Level_txt, BuyBtnText_txt;
    public Text Price_txt;
    public Image BuyBtnImage_img, ScreenPicture_img, PriceCurrency_img;

    [Header("Sprites:")]
    public Sprite[] ScreenSprites;
    public Sprite[] ScreenSpritesColored;
    public Sprite BuyBtnSprite, BuyBtnSpriteClicked, BoughtBtnSpriteClicked, FullUpgradedBtnSprite;
    public Sprite ActiveNextBtnSprite, DeactiveNextBtnSprite;
    public Sprite ActivePreBtnSprite, DeactivePreBtnSprite;
    public Sprite CoinSprite, GemSprite;

    [Header("Buttons:")]
    public Button Buy_btn;
    public Button Next_btn, Pre_btn;

    [Header("SFXs:")]
    [FMODUnity.EventRef]
    public string SFX_ControlsBuyBtn_EventRef;
    [FMODUnity.EventRef]
    public string SFX_ControlsNextBtn_EventRef;
    [FMODUnity.EventRef]
    public string SFX_ControlsBackBtn_EventRef;

    /// <summary>
    /// Static state shared between calls: BuyBtnClick writes InvestmentPrice, InvestmentIncome and
    /// PriceCurrency for the row at InvestmentIndexer, and BuyBtnClicked_OnYes later reads them for
    /// that same row.
    /// </summary>
    public static int InvestmentPrice, InvestmentIncome, InvestmentIndexer;
    public static string PriceCurrency;

    /// <summary>
    /// Each time the panel opens, paging restarts at the first investment, whatever index was shown
    /// before.
    /// </summary>
    void OnEnable()
    {
        InvestmentsControlScript = this;
        InvestmentIndexer = 0;
        // The bought check comes before the level check, so an owned item shows as bought even if
        // the player's level is below its requirement. Bought and locked rows pass an empty price,
        // which disables the buy button in ChangePopupUI.
        if (DataHandler.InvestmentItems[0].IsBought)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[0].Gameplaydescription),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText("Bought"), BoughtBtnSpriteClicked, BoughtBtnSpriteClicked, ScreenSpritesColored[0]);
        }
        else if (ControlsLevelManager.IsLevelBased && investmentExcel.dataArray[0].Requiredlevel > DataHandler.Level)
        {
            // The level lock applies only when ControlsLevelManager.IsLevelBased is set and the
            // row's Requiredlevel is above DataHandler.Level. The "$" in the localized "Requires
            // level" text is replaced with that level.
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[0].Gameplaydescription),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", investmentExcel.dataArray[0].Requiredlevel.ToString()), FullUpgradedBtnSprite, FullUpgradedBtnSprite, ScreenSprites[0]);
        }
        else
        {
            // Only this branch passes a cost and cost type, so only a purchasable row shows a
            // price, a currency icon and an enabled buy button.
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[0].Gameplaydescription),
                investmentExcel.dataArray[0].Cost.ToString(),
                investmentExcel.dataArray[0].Costtype,
                string.Empty,
                LocalizationManager.Instance.GetExcelText("Sign Investment"), BuyBtnSprite, BuyBtnSpriteClicked, ScreenSprites[0]);
        }

        // At index 0, Previous is disabled and Next is enabled. NextBtnClick relies on these
        // button states to keep the index in range.
        Next_btn.interactable = true;
        Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActiveNextBtnSprite;
        Pre_btn.interactable = false;
        Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactivePreBtnSprite;
    }

    /// <summary>
    /// Confirms affordability before the purchase dialogue opens; the actual deduction happens in
    /// BuyBtnClicked_OnYes.
    /// </summary>
    public void BuyBtnClick()
    {
        InvestmentPrice = investmentExcel.dataArray[InvestmentIndexer].Cost;
        // Cost type "c" means coins and "g" means gems. For any other value, neither branch runs,
        // no popup opens and PriceCurrency keeps its previous value.
        if (investmentExcel.dataArray[InvestmentIndexer].Costtype == "c")
        {
            PriceCurrency = "Coins";

            if (DataHandler.Coins >= InvestmentPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyInvestment;
                dialoguePopup.SetActive(true);
            }
            else
            {
                // The shortfall is passed on. For example, a cost of 500 with 300 coins calls
                // ActiveNoMoneyPopup(200, 'c').
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(InvestmentPrice - DataHandler.Coins, 'c');

            }
        }
        else if (investmentExcel.dataArray[InvestmentIndexer].Costtype == "g")
        {
            PriceCurrency = "Gems";
            if (DataHandler.Gems >= InvestmentPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyInvestment;
                dialoguePopup.SetActive(true);
            }
            else
            {
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(InvestmentPrice - DataHandler.Gems, 'g');

            }
        }
        // This is stored even when the player cannot afford the item. It only takes effect if
        // BuyBtnClicked_OnYes runs afterwards.
        InvestmentIncome = investmentExcel.dataArray[InvestmentIndexer].Addeddailyincome;
    }

    /// <summary>
    /// Uses the static price, currency and income set by the last BuyBtnClick, so it must follow
    /// that call without the index changing in between.
    /// </summary>
    public void BuyBtnClicked_OnYes()
    {
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsBuyBtn_EventRef);

        // Any PriceCurrency other than "Coins" is charged as gems.
        if (PriceCurrency == "Coins")
        {
            DataHandler.DecreasingCoins(InvestmentPrice);
            SendAnalytics.Instance.BoughtInvestment(InvestmentPrice, 0, LocalizationManager.Instance.GetExcelText_English(investmentExcel.dataArray[InvestmentIndexer].Name));
        }
        else
        {
            DataHandler.DecreasingGems(InvestmentPrice);
            SendAnalytics.Instance.BoughtInvestment(0, InvestmentPrice, LocalizationManager.Instance.GetExcelText_English(investmentExcel.dataArray[InvestmentIndexer].Name));
        }
        // The investment's income is added to the running daily total, and the item at the current
        // index is flagged as bought.
        DataHandler.DailyIncomeInvestment += InvestmentIncome;
        DataHandler.InvestmentItems[InvestmentIndexer].IsBought = true;

        // The flag was just set, so this redraws the panel in its bought state: coloured picture,
        // "Bought" label and a disabled buy button.
        if (DataHandler.InvestmentItems[InvestmentIndexer].IsBought)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            string.Empty,
            string.Empty,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Bought"), BoughtBtnSpriteClicked, BoughtBtnSpriteClicked, ScreenSpritesColored[InvestmentIndexer]);
        }

        // A special quest is credited only when one is active and its index is 13.
        if (QuestsController.HasSpecialQuest)
            if (QuestsController.SpecialQuestIndex == 13)
                QuestsController.Add_SpecialQuest();

        // Counts the owned investments across the whole DataHandler.InvestmentItems array, not
        // only the current one.
        int _boughtCounter = 0;
        for (int i = 0; i < DataHandler.InvestmentItems.Length; i++)
        {
            if (DataHandler.InvestmentItems[i].IsBought)
                _boughtCounter++;
        }

        // The "HaveAllInvestments" key is written once, the first time every item is owned, and is
        // not written again after that.
        if (_boughtCounter == DataHandler.InvestmentItems.Length && !PlayerPrefs.HasKey("HaveAllInvestments"))
            PlayerPrefs.SetInt("HaveAllInvestments", 1);
    }

    /// <summary>
    /// Fills every panel element from the given values. An empty price disables the buy button, and
    /// a currency other than "c" or "g" hides the currency icon. The level argument is always empty
    /// in the calls shown.
    /// </summary>
    public void ChangePopupUI(string itemName, string thematicDescriptions, string gamePlayDescriptions, string price, string curency, string level, string buyBtnText, Sprite buyBtnSprite, Sprite buyBtnSpriteClicked,
        Sprite screenSprite)
    {
        // The five PersianText components are disabled while their text is replaced and enabled
        // again at the end of the method.
        ControlName_txt.enabled = false;
        ThematicDescriptions_txt.enabled = false;
        GameplayDescriptions_txt.enabled = false;
        Level_txt.enabled = false;
        BuyBtnText_txt.enabled = false;
        SpriteState spriteState = new SpriteState();

        LocalizationManager.Instance.SetManualText(ControlName_txt, itemName);
        LocalizationManager.Instance.SetManualText(ThematicDescriptions_txt, thematicDescriptions);
        LocalizationManager.Instance.SetManualText(GameplayDescriptions_txt, gamePlayDescriptions);
        // An empty price string is the only signal that turns off the buy button. Any non-empty
        // price enables it.
        if (price == string.Empty)
        {
            Buy_btn.interactable = false;
        }
        else
        {
            Buy_btn.interactable = true;
        }
        Price_txt.text = price;
        LocalizationManager.Instance.SetManualText(Level_txt, level);
        LocalizationManager.Instance.SetManualText(BuyBtnText_txt, buyBtnText);

        BuyBtnImage_img.sprite = buyBtnSprite;
        // A fresh SpriteState is built on each call and only its pressed sprite is set. Any other
        // state sprites set on the button in the Inspector are replaced by defaults.
        spriteState.pressedSprite = buyBtnSpriteClicked;
        Buy_btn.spriteState = spriteState;

        ScreenPicture_img.sprite = screenSprite;
        // The currency code is compared as a string, the same "c"/"g" convention used by
        // BuyBtnClick.
        if (curency == "c")
        {
            PriceCurrency_img.gameObject.SetActive(true);
            PriceCurrency_img.sprite = CoinSprite;
        }
        else if (curency == "g")
        {
            PriceCurrency_img.gameObject.SetActive(true);
            PriceCurrency_img.sprite = GemSprite;
        }
        else
        {
            PriceCurrency_img.gameObject.SetActive(false);
        }

        ControlName_txt.enabled = true;
        ThematicDescriptions_txt.enabled = true;
        GameplayDescriptions_txt.enabled = true;
        Level_txt.enabled = true;
        BuyBtnText_txt.enabled = true;
    }

    /// <summary>
    /// Advances to the next investment and redraws the panel using the same three-state choice as
    /// OnEnable.
    /// </summary>
    public void NextBtnClick()
    {
        // The index is incremented before any bounds check. Staying inside the arrays depends on
        // Next_btn being non-interactable at the last row.
        InvestmentIndexer++;
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsNextBtn_EventRef);
        if (DataHandler.InvestmentItems[InvestmentIndexer].IsBought)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            string.Empty,
            string.Empty,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Bought"), BoughtBtnSpriteClicked, BoughtBtnSpriteClicked, ScreenSpritesColored[InvestmentIndexer]);
        }
        else if (ControlsLevelManager.IsLevelBased && investmentExcel.dataArray[InvestmentIndexer].Requiredlevel > DataHandler.Level)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            string.Empty,
            string.Empty,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Requiredlevel.ToString()), FullUpgradedBtnSprite, FullUpgradedBtnSprite, ScreenSprites[InvestmentIndexer]);
        }
        else
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            investmentExcel.dataArray[InvestmentIndexer].Cost.ToString(),
            investmentExcel.dataArray[InvestmentIndexer].Costtype,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Sign Investment"), BuyBtnSprite, BuyBtnSpriteClicked, ScreenSprites[InvestmentIndexer]);
        }

        // For example, with four rows the last index is 3, so moving onto index 3 disables Next.
        // Previous is always enabled after moving forward.
        if (InvestmentIndexer == investmentExcel.dataArray.Length - 1)
        {
            Next_btn.interactable = false;
            Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactiveNextBtnSprite;
        }
        else
        {
            Next_btn.interactable = true;
            Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActiveNextBtnSprite;
        }
        Pre_btn.interactable = true;
        Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActivePreBtnSprite;
        GlitchAnim_go.SetActive(true);
        // Invoke looks up the method by name string, so renaming DeActiveAnimation stops the
        // glitch effect from being hidden after 0.25 seconds.
        Invoke("DeActiveAnimation", 0.25f);
    }

    /// <summary>
    /// Mirrors NextBtnClick in the other direction. Next is re-enabled, and Previous is disabled
    /// once index 0 is reached.
    /// </summary>
    public void PreBtnClick()
    {
        // The decrement relies on Pre_btn being non-interactable at index 0 to keep the index from
        // going negative.
        InvestmentIndexer--;
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsBackBtn_EventRef);
        if (DataHandler.InvestmentItems[InvestmentIndexer].IsBought)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            string.Empty,
            string.Empty,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Bought"), BoughtBtnSpriteClicked, BoughtBtnSpriteClicked, ScreenSpritesColored[InvestmentIndexer]);
        }
        else if (ControlsLevelManager.IsLevelBased && investmentExcel.dataArray[InvestmentIndexer].Requiredlevel > DataHandler.Level)
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            string.Empty,
            string.Empty,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Requiredlevel.ToString()), FullUpgradedBtnSprite, FullUpgradedBtnSprite, ScreenSprites[InvestmentIndexer]);
        }
        else
        {
            ChangePopupUI(LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Name),
            LocalizationManager.Instance.GetExcelText(investmentExcel.dataArray[InvestmentIndexer].Thematicdescription),
            LocalizationManager.Instance.GetExcelText("Controls_Investment_GamePlayDescription").Replace("$", investmentExcel.dataArray[InvestmentIndexer].Gameplaydescription),
            investmentExcel.dataArray[InvestmentIndexer].Cost.ToString(),
            investmentExcel.dataArray[InvestmentIndexer].Costtype,
            string.Empty,
            LocalizationManager.Instance.GetExcelText("Sign Investment"), BuyBtnSprite, BuyBtnSpriteClicked, ScreenSprites[InvestmentIndexer]);
        }

        Next_btn.interactable = true;
        Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActiveNextBtnSprite;
        if (InvestmentIndexer == 0)
        {
            Pre_btn.interactable = false;
            Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactivePreBtnSprite;
        }
        else
        {
            Pre_btn.interactable = true;
            Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActivePreBtnSprite;
        }
        GlitchAnim_go.SetActive(true);
        Invoke("DeActiveAnimation", 0.25f);
    }

    /// <summary>
    /// Called only through the Invoke string in the paging methods, to end the glitch effect.
    /// </summary>
    void DeActiveAnimation()
    {
        GlitchAnim_go.SetActive(false);
    }
}
