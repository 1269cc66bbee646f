/*
 * Drives a booster shop popup that pages through the rows of BoosterExcel.dataArray, showing each
 * booster's texts, price and buy button, and starts a timed booster once it is paid for. OnEnable
 * resets the page to row 0, and NextBtnClick and PreBtnClick step BoosterIndexer and redraw
 * through ChangePopupUI. Each redraw picks one of three states: active, locked by level, or
 * buyable. BuyBtnClick copies the selected row's cost, percentage and duration into static fields
 * and opens the DialoguePopup, and BuyBtnClicked_OnYes later reads those statics, so it depends on
 * BuyBtnClick having run first. While the shown booster is active, Update rewrites the button
 * label every frame with time left from the BoostersHandler timers.
 */
using System;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public class BoostersControl : MonoBehaviour {
    [Header("Excel:")]
    public promotes BoosterExcel;

    [Header("UI Elements:")]
    public GameObject GlitchAnim_go;

    /// <summary>
    /// Filled through LocalizationManager.SetManualText rather than by setting text directly;
    /// ChangePopupUI disables them while their text is replaced and re-enables them at the end.
    /// </summary>
    public PersianText ControlName_txt, ThematicDescriptions_txt, GameplayDescriptions_txt, BuyBtnText_txt, Level_txt;
    /// <summary>
    /// Shows Usecost as a string, or nothing when the booster is active or locked.
    /// </summary>
    public Text Price_txt;
    /// <summary>
    /// PriceCurrency_img is shown only for cost type "c" (coin sprite) or "g" (gem sprite) and
    /// hidden otherwise.
    /// </summary>
    public Image ScreenPicture_img, BuyBtnImage_img, PriceCurrency_img;

    [Header("Buttons:")]
    public Button Buy_btn, Next_btn, Pre_btn;

    [Header("Sprites:")]
    public Sprite[] ScreenSprites;

    /// <summary>
    /// Picture for a booster that is currently active.
    /// </summary>
    public Sprite[] ScreenSpritesColored;

    /// <summary>
    /// For an active booster BoughtBtnSpriteClicked serves as both the normal and the pressed
    /// sprite, and FullUpgradedBtnSprite does the same for a level-locked booster.
    /// </summary>
    public Sprite BuyBtnSprite,
        BuyBtnSpriteClicked,
        BoughtBtnSpriteClicked,
        FullUpgradedBtnSprite,
        ActiveNextBtnSprite,
        DeactiveNextBtnSprite,
        ActivePreBtnSprite,
        DeactivePreBtnSprite,
        CoinSprite,
        GemSprite;

    [Header("SFXs:")]
    [EventRef]
    public string SFX_ControlsBuyBtn_EventRef;

    [EventRef]
    public string SFX_ControlsNextBtn_EventRef;

    [EventRef]
    public string SFX_ControlsBackBtn_EventRef;

    /// <summary>
    /// Set in OnEnable, so it points at the instance enabled most recently.
    /// </summary>
    public static BoostersControl BoostersControlScript;

    /// <summary>
    /// BoosterPrice, BoosterPercentage and BoosterTimerTime are a snapshot of the selected row
    /// taken by BuyBtnClick; BoosterTimerTime is in seconds. BoosterIndexer is the page now shown
    /// and is read by Update and by the purchase path.
    /// </summary>
    public static int BoosterPrice, BoosterPercentage, BoosterTimerTime, BoosterIndexer;
    /// <summary>
    /// "Coins" or "Gems", chosen from the row's cost type in BuyBtnClick and compared in
    /// BuyBtnClicked_OnYes.
    /// </summary>
    public static string PriceCurrency;

    /// <summary>
    /// Whole hours left on the shown timer; it only feeds the countdown label.
    /// </summary>
    private int _remainedHour;

    /// <summary>
    /// Runs each time the popup is shown and always starts again at the first booster.
    /// </summary>
    private void OnEnable () {
        BoostersControlScript = this;
        BoosterIndexer = 0;
        // The active check comes first, so an active booster shows "Activated" even when its level
        // requirement would otherwise lock it.
        if (DataHandler.BoosterItems[0].IsActive)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[0].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Activated"),
                BoughtBtnSpriteClicked,
                BoughtBtnSpriteClicked,
                ScreenSpritesColored[0]
            );
        else if (ControlsLevelManager.IsLevelBased && BoosterExcel.dataArray[0].Requiredlevel > DataHandler.Level)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[0].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Requires level")
                .Replace ("$", BoosterExcel.dataArray[0].Requiredlevel.ToString ()),
                FullUpgradedBtnSprite,
                FullUpgradedBtnSprite,
                ScreenSprites[0]
            );
        else
            ChangePopupUI (LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[0].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[0].Percents + "%"),
                BoosterExcel.dataArray[0].Usecost.ToString (),
                BoosterExcel.dataArray[0].Costtype,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Active Booster"),
                BuyBtnSprite,
                BuyBtnSpriteClicked,
                ScreenSprites[0]);

        // On the first page there is no previous row, so Pre_btn is disabled.
        Next_btn.interactable = true;
        Next_btn.transform.GetChild (0).GetComponent<Image> ().sprite = ActiveNextBtnSprite;
        Pre_btn.interactable = false;
        Pre_btn.transform.GetChild (0).GetComponent<Image> ().sprite = DeactivePreBtnSprite;
    }

    /// <summary>
    /// BoostersHandler counts the timers down in seconds. This loop only formats them, and only for
    /// indexes 0 to 2 while that booster is active; any other index keeps the label ChangePopupUI
    /// set.
    /// </summary>
    private void Update () {
        switch (BoosterIndexer) {
            case 0:
                if (DataHandler.BoosterItems[0].IsActive) {
                    // Above one hour the label shows hours:minutes. For 5400 s, _remainedHour is 1
                    // and 5400/60 - 60 = 30, so the label reads "1:30". At or below an hour it
                    // shows minutes:seconds without zero padding: for 125.7 s, (int)(125.7/60) is
                    // 2 and (int)(125.7 % 60) is 5, giving "2:5".
                    if (BoostersHandler.GainCoinTimer > 3600) {
                        _remainedHour = (int) (BoostersHandler.GainCoinTimer / 3600);
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {_remainedHour}:{(int)(BoostersHandler.GainCoinTimer / 60 - _remainedHour*60)} ");
                    } else {
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {(int)(BoostersHandler.GainCoinTimer / 60)}:{(int)(BoostersHandler.GainCoinTimer % 60)} ");
                    }

                }
                break;

            // Same formatting, applied to the studio production timer.
            case 1:
                if (DataHandler.BoosterItems[1].IsActive) {
                    if (BoostersHandler.StudioProductionTimer > 3600) {
                        _remainedHour = (int) (BoostersHandler.StudioProductionTimer / 3600);
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {_remainedHour}:{(int)(BoostersHandler.StudioProductionTimer / 60 - _remainedHour*60)} ");
                    } else {
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {(int)(BoostersHandler.StudioProductionTimer / 60)}:{(int)(BoostersHandler.StudioProductionTimer % 60)} ");
                    }

                }
                break;

            // Same formatting, applied to the fan gain timer.
            case 2:
                if (DataHandler.BoosterItems[2].IsActive) {
                    if (BoostersHandler.GainFanTimer > 3600) {
                        _remainedHour = (int) (BoostersHandler.GainFanTimer / 3600);
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {_remainedHour}:{(int)(BoostersHandler.GainFanTimer / 60 - _remainedHour*60)} ");
                    } else {
                        LocalizationManager.Instance.SetManualText (BuyBtnText_txt,
                            LocalizationManager.Instance.GetExcelText ("Activated Till") +
                            $" {(int)(BoostersHandler.GainFanTimer / 60)}:{(int)(BoostersHandler.GainFanTimer % 60)} ");
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Takes a snapshot of the selected row for BuyBtnClicked_OnYes and opens the confirm dialog
    /// with the BuyBooster action.
    /// </summary>
    public void BuyBtnClick () {
        BoosterPrice = BoosterExcel.dataArray[BoosterIndexer].Usecost;
        if (BoosterExcel.dataArray[BoosterIndexer].Costtype == "c")
            PriceCurrency = "Coins";
        else if (BoosterExcel.dataArray[BoosterIndexer].Costtype == "g")
            PriceCurrency = "Gems";

        BoosterPercentage = BoosterExcel.dataArray[BoosterIndexer].Percents;
        // Remaintimemin is in minutes, so 30 becomes 1800 seconds for the BoostersHandler timer.
        BoosterTimerTime = BoosterExcel.dataArray[BoosterIndexer].Remaintimemin * 60;

        // The coin and gem branches do the same thing; a row whose cost type is neither "c" nor
        // "g" opens no dialog.
        if (BoosterExcel.dataArray[BoosterIndexer].Costtype == "c") {
            DialoguePopup.action = DialoguePopup.Actions.BuyBooster;
            DialoguePopup.DialoguePopupScript.AdPopup.SetActive (true);
            DialoguePopup.DialoguePopupScript.OnEnable ();
        } else if (BoosterExcel.dataArray[BoosterIndexer].Costtype == "g") {
            DialoguePopup.action = DialoguePopup.Actions.BuyBooster;
            DialoguePopup.DialoguePopupScript.AdPopup.SetActive (true);
            DialoguePopup.DialoguePopupScript.OnEnable ();
        }
    }

    /// <summary>
    /// Redraws every popup element from the arguments. An empty price disables Buy_btn, and a
    /// currency of "c" or "g" picks the icon while anything else hides it.
    /// </summary>
    public void ChangePopupUI (
        string itemName,
        string thematicDescriptions,
        string gamePlayDescriptions,
        string price,
        string curency,
        string level,
        string buyBtnText,
        Sprite buyBtnSprite,
        Sprite buyBtnSpriteClicked,
        Sprite screenSprite
    ) {
        ControlName_txt.enabled = false;
        ThematicDescriptions_txt.enabled = false;
        GameplayDescriptions_txt.enabled = false;
        BuyBtnText_txt.enabled = false;

        // A new SpriteState starts with every sprite unset and only pressedSprite is filled in, so
        // assigning it replaces all of Buy_btn's transition sprites at once.
        var spriteState = new SpriteState ();

        LocalizationManager.Instance.SetManualText (ControlName_txt, itemName);
        LocalizationManager.Instance.SetManualText (ThematicDescriptions_txt, thematicDescriptions);
        LocalizationManager.Instance.SetManualText (GameplayDescriptions_txt, gamePlayDescriptions);
        // Empty price means the booster is active or locked, so the buy button cannot be pressed.
        if (price == string.Empty)
            Buy_btn.interactable = false;
        else
            Buy_btn.interactable = true;

        Price_txt.text = price;
        LocalizationManager.Instance.SetManualText (BuyBtnText_txt, buyBtnText);
        BuyBtnImage_img.sprite = buyBtnSprite;
        spriteState.pressedSprite = buyBtnSpriteClicked;
        Buy_btn.spriteState = spriteState;
        ScreenPicture_img.sprite = screenSprite;

        // The currency argument is the raw cost-type code from the sheet, not the "Coins"/"Gems"
        // words kept in PriceCurrency.
        if (curency == "c") {
            PriceCurrency_img.gameObject.SetActive (true);
            PriceCurrency_img.sprite = CoinSprite;
        } else if (curency == "g") {
            PriceCurrency_img.gameObject.SetActive (true);
            PriceCurrency_img.sprite = GemSprite;
        } else {
            PriceCurrency_img.gameObject.SetActive (false);
        }

        ControlName_txt.enabled = true;
        ThematicDescriptions_txt.enabled = true;
        GameplayDescriptions_txt.enabled = true;
        BuyBtnText_txt.enabled = true;
    }

    /// <summary>
    /// Increments before indexing and does no bounds check itself. Next_btn is disabled on the last
    /// row (see below), which keeps BoosterIndexer inside dataArray.
    /// </summary>
    public void NextBtnClick () {
        BoosterIndexer++;
        RuntimeManager.PlayOneShot (SFX_ControlsNextBtn_EventRef);

        // Active state uses the "Activated Till" label, which Update overwrites each frame with
        // the time left for indexes 0 to 2.
        if (DataHandler.BoosterItems[BoosterIndexer].IsActive)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Activated Till"),
                BoughtBtnSpriteClicked,
                BoughtBtnSpriteClicked,
                ScreenSpritesColored[BoosterIndexer]
            );
        else if (ControlsLevelManager.IsLevelBased && BoosterExcel.dataArray[BoosterIndexer].Requiredlevel > DataHandler.Level)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Requires level")
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Requiredlevel.ToString ()),
                FullUpgradedBtnSprite,
                FullUpgradedBtnSprite,
                ScreenSprites[BoosterIndexer]
            );
        else
            ChangePopupUI (LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                BoosterExcel.dataArray[BoosterIndexer].Usecost.ToString (),
                BoosterExcel.dataArray[BoosterIndexer].Costtype,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Active Booster"),
                BuyBtnSprite,
                BuyBtnSpriteClicked,
                ScreenSprites[BoosterIndexer]);

        // With three rows, index 2 is the last, so Next_btn is disabled there.
        if (BoosterIndexer == BoosterExcel.dataArray.Length - 1) {
            Next_btn.interactable = false;
            Next_btn.transform.GetChild (0).GetComponent<Image> ().sprite = DeactiveNextBtnSprite;
        } else {
            Next_btn.interactable = true;
            Next_btn.transform.GetChild (0).GetComponent<Image> ().sprite = ActiveNextBtnSprite;
        }
        // Moving forward always leaves a row behind, so Pre_btn is enabled.
        Pre_btn.interactable = true;
        Pre_btn.transform.GetChild (0).GetComponent<Image> ().sprite = ActivePreBtnSprite;
        GlitchAnim_go.SetActive (true);
        // Invoke calls DeActiveAnimation by its string name, so renaming that method would
        // silently stop the glitch from turning off.
        Invoke ("DeActiveAnimation", 0.25F);
    }

    /// <summary>
    /// Mirror of NextBtnClick. Pre_btn is disabled at index 0, which keeps BoosterIndexer from
    /// going below zero.
    /// </summary>
    public void PreBtnClick () {
        BoosterIndexer--;
        RuntimeManager.PlayOneShot (SFX_ControlsBackBtn_EventRef);

        if (DataHandler.BoosterItems[BoosterIndexer].IsActive)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Activated Till"),
                BoughtBtnSpriteClicked,
                BoughtBtnSpriteClicked,
                ScreenSpritesColored[BoosterIndexer]
            );
        else if (ControlsLevelManager.IsLevelBased && BoosterExcel.dataArray[BoosterIndexer].Requiredlevel > DataHandler.Level)
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Requires level")
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Requiredlevel.ToString ()),
                FullUpgradedBtnSprite,
                FullUpgradedBtnSprite,
                ScreenSprites[BoosterIndexer]
            );
        else
            ChangePopupUI (LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                BoosterExcel.dataArray[BoosterIndexer].Usecost.ToString (),
                BoosterExcel.dataArray[BoosterIndexer].Costtype,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Active Booster"),
                BuyBtnSprite,
                BuyBtnSpriteClicked,
                ScreenSprites[BoosterIndexer]);

        // Moving back always leaves a row ahead, so Next_btn is enabled.
        Next_btn.interactable = true;
        Next_btn.transform.GetChild (0).GetComponent<Image> ().sprite = ActiveNextBtnSprite;
        if (BoosterIndexer == 0) {
            Pre_btn.interactable = false;
            Pre_btn.transform.GetChild (0).GetComponent<Image> ().sprite = DeactivePreBtnSprite;
        } else {
            Pre_btn.interactable = true;
            Pre_btn.transform.GetChild (0).GetComponent<Image> ().sprite = ActivePreBtnSprite;
        }

        GlitchAnim_go.SetActive (true);
        Invoke ("DeActiveAnimation", 0.25F);
    }

    /// <summary>
    /// Completes a purchase using the statics set by BuyBtnClick. WatchedAd true grants the booster
    /// without charging or logging analytics.
    /// </summary>
    public void BuyBtnClicked_OnYes (bool WatchedAd) {
        RuntimeManager.PlayOneShot (SFX_ControlsBuyBtn_EventRef);
        bool isPurchased = false;

        if (WatchedAd) {
            isPurchased = true;
        } else if (PriceCurrency == "Coins") {
            // The analytics call runs before the balance check, so it is recorded even when the
            // player cannot pay.
            SendAnalytics.Instance.UsedBooster (BoosterPrice, 0,
                LocalizationManager.Instance.GetExcelText_English (BoosterExcel.dataArray[BoosterIndexer].Name));
            // Example: price 500 with 320 coins fails, and the no-money popup is asked to cover
            // the shortfall of 180 with 'c'.
            if (DataHandler.Coins >= BoosterPrice) {
                DataHandler.DecreasingCoins (BoosterPrice);
                isPurchased = true;
            } else {
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup (
                BoosterPrice - DataHandler.Coins, 'c');
            }
        } else if (PriceCurrency == "Gems") {
            SendAnalytics.Instance.UsedBooster (0, BoosterPrice,
                LocalizationManager.Instance.GetExcelText_English (BoosterExcel.dataArray[BoosterIndexer].Name));
            if (DataHandler.Gems >= BoosterPrice) {
                DataHandler.DecreasingGems (BoosterPrice);
                isPurchased = true;
            } else {
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(
                BoosterPrice - DataHandler.Gems, 'g');
            }
        }

        // Each case sets its timer in seconds and places the percentage on the static that applies
        // the effect; BoostersHandler counts the timer down and resets the percentage to 0 when it
        // runs out.
        if (isPurchased) {
            switch (BoosterIndexer) {
                case 0:
                    BoostersHandler.GainCoinTimer = BoosterTimerTime;
                    PlayTelecast.GainCoinPercentage = BoosterPercentage;
                    break;

                case 1:
                    BoostersHandler.StudioProductionTimer = BoosterTimerTime;
                    Studio.EventTimePercent = BoosterPercentage;
                    break;

                case 2:
                    BoostersHandler.GainFanTimer = BoosterTimerTime;
                    PlayTelecast.GainFanPercentage = BoosterPercentage;
                    break;
            }

            // Marking the item active starts the BoostersHandler countdown and the Update label
            // for this index.
            DataHandler.BoosterItems[BoosterIndexer].IsActive = true;

            // Redraws the page in its active state straight away, without waiting for a page
            // change.
            ChangePopupUI (
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Name),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Thematicdescription),
                LocalizationManager.Instance.GetExcelText (BoosterExcel.dataArray[BoosterIndexer].Effecttext)
                .Replace ("$", BoosterExcel.dataArray[BoosterIndexer].Percents + "%"),
                string.Empty,
                string.Empty,
                string.Empty,
                LocalizationManager.Instance.GetExcelText ("Activated Till"),
                BoughtBtnSpriteClicked,
                BoughtBtnSpriteClicked,
                ScreenSpritesColored[BoosterIndexer]
            );

            QuestsController.Add_ActivateBooster();
        }
    }

    /// <summary>
    /// Target of the delayed Invoke from the page buttons; it hides the glitch overlay.
    /// </summary>
    private void DeActiveAnimation () {
        GlitchAnim_go.SetActive (false);
    }
}
