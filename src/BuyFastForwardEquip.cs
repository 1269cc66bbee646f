/*
 * Runs the shop popup for fast-forward upgrades, with extra lamps on one page and more speed on
 * the other; the next and previous buttons switch between them. A purchase takes two steps.
 * BuyBtnClick routes to BuyFFLamp or BuyFFSpeed, which check the player's coins or gems, store the
 * price and currency in static fields and open the confirmation dialogue. The matching _OnYes
 * method then charges the player and applies the upgrade, reading the values stored in the first
 * step. Every page refresh calls ChangePopupUI with one of three states read from the data tables:
 * fully upgraded, locked by level, or buyable. Upgrade progress is kept in static counters here
 * and on FastForward, so it outlives any single enable of this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using FMODUnity;

public class BuyFastForwardEquip : MonoBehaviour 
{

	/// <summary>
	/// Static handle set in OnEnable, so it points at whichever instance was enabled most recently.
	/// </summary>
	public static BuyFastForwardEquip BuyFastForwardEquipScript;

    [Header("Excels:")]
    public FFSpeed ffSpeedExcel;
	/// <summary>
	/// Lamp table read at index FastForward.MaxActiveLamps, which is the row for the next lamp to
	/// buy. Each lookup sits behind a check that MaxActiveLamps is below the lamp count.
	/// </summary>
	public FFNewBulb ffNewBulbExcel;

	[Header("Popups:")]
	public GameObject dialoguePopup;

	[Header("UI Elements:")]	
    public GameObject   GlitchAnim_go;
    public PersianText  ControlName_txt;
    public PersianText  ThematicDescriptions_txt;        
    public PersianText  GameplayDescriptions_txt;
    /// <summary>
    /// A plain Text rather than PersianText, so ChangePopupUI writes the price straight into it
    /// without going through LocalizationManager.
    /// </summary>
    public Text         Price_txt;
    public PersianText  Level_txt;
    public PersianText  BuyBtnText_txt;
    public Image        BuyBtnImage_img;
    public Image        ScreenPicture_img;
    public Image        PriceCurrency_img;

	[Header("Buttons:")]
    public Button   Buy_btn;
    public Button   Next_btn;
    public Button   Pre_btn;

    /// <summary>
    /// One-based number of the speed step on offer: row SpeedUpdateNo - 1 is priced, and the value
    /// reaches dataArray.Length + 1 once every row is bought. Because it is static, it keeps its
    /// value across OnEnable calls, unlike FFUpgradeIndexer.
    /// </summary>
    public static int SpeedUpdateNo  = 1;

    [Header("Sprites:")]    
    public Sprite[] ScreenSprites;   
    /// <summary>
    /// Coloured pictures with the same indexes, used when a step can be bought or the upgrade is
    /// complete.
    /// </summary>
    public Sprite[] ScreenSpritesColored;       
    public Sprite   BuyBtnSprite;
    public Sprite   BuyBtnSpriteClicked;
    public Sprite   FullUpgradedBtnSprite;
    public Sprite   ActiveNextBtnSprite;
    public Sprite   DeactiveNextBtnSprite;
    public Sprite   ActivePreBtnSprite;        
    public Sprite   DeactivePreBtnSprite;
    public Sprite   CoinSprite;
    public Sprite   GemSprite;


	[Header("SFXs:")]

    [EventRef]
    public string SFX_ControlsBuyBtn_EventRef = null;
    [EventRef]
    public string SFX_ControlsNextBtn_EventRef = null;
    [EventRef]
    public string SFX_ControlsBackBtn_EventRef = null;

    /// <summary>
    /// Price and currency of the pending purchase. BuyFFSpeed or BuyFFLamp writes them and the
    /// matching _OnYes method reads them back, so the confirmation must follow the check that set
    /// them. PriceCurrency keeps its previous value when Costtype is neither "c" nor "g".
    /// </summary>
    public static int FFSpeedPrice;
    public static int FFLampPrice;
    public static string PriceCurrency;
    /// <summary>
    /// Page being shown: 0 for lamps and 1 for speed. OnEnable resets it to 0, and the next and
    /// previous buttons move it by one, with their interactable states keeping it within that
    /// range.
    /// </summary>
    private int FFUpgradeIndexer;

    void OnEnable()
    {
        BuyFastForwardEquipScript = this;
        FFUpgradeIndexer = 0;

        // Fully upgraded when every lamp slot is active. This test comes first so the table row at
        // MaxActiveLamps is read only when a next lamp exists.
        if (FastForward.MaxActiveLamps == FastForward.FastForwardLamps.Length)
        {
			// The empty price and currency hide the coin or gem icon and disable Buy inside
			// ChangePopupUI. The level label is MaxActiveLamps - 2, so four active lamps show as
			// level 2.
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Full Upgraded"),
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSpritesColored[0]);
        }
        else if (ControlsLevelManager.IsLevelBased && ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel > DataHandler.Level)
        {
			// The "$" in the "Requires level" text is replaced by the row's required level; for a
			// required level of 12 the button shows 12. The plain screen sprite marks the locked
			// state.
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel.ToString()), 
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSprites[0]);
        }
        else
        {                        
			// Buyable state: the row's cost and cost type fill the price text and pick the
			// currency icon, and the non-empty price makes Buy interactable.
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Cost.ToString(),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Costtype,
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Buy Lamp"),
                          BuyBtnSprite, 
                          BuyBtnSpriteClicked, 
                          ScreenSpritesColored[0]);
        }

        // The lamp page is the first of two pages, so it opens with Next active and Previous
        // inactive. The arrow graphic is the Image on each button's first child.
        Next_btn.interactable = true;
        Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActiveNextBtnSprite;
        Pre_btn.interactable = false;
        Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactivePreBtnSprite;
    }

    /*--------------------------------- BuyBtn ---------------------------*/
    public void BuyBtnClick()
    {
        // Any nonzero value routes to the speed purchase, matching the 1 set by NextBtnClick.
        if (FFUpgradeIndexer == 0)
        {
            BuyFFLamp();
        }
        else
        {
            BuyFFSpeed();
        }
    }

    /*--------------------------------- BuyFFSpeed ---------------------------*/
    public void BuyFFSpeed()
    {                        
        // First half of a speed purchase. It checks funds and opens the dialogue; nothing is
        // charged until BuyFFSpeed_OnYes.
        FFSpeedPrice = ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Cost;
        if (ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Costtype == "c")
        {
            PriceCurrency = "Coins";
            // The >= test lets exactly enough coins pass.
            if (DataHandler.Coins >= FFSpeedPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyFastForwardSpeed;
                dialoguePopup.SetActive(true);
            }
            else
            {
                // The shortfall goes to the no-money popup; a cost of 500 with 320 coins reports
                // 180.
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(FFSpeedPrice - DataHandler.Coins, 'c');
            }
        }

        else if (ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Costtype == "g")
        {
            PriceCurrency = "Gems";
            if (DataHandler.Gems >= FFSpeedPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyFastForwardSpeed;
                dialoguePopup.SetActive(true);
            }
            else
            {
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(FFSpeedPrice - DataHandler.Gems, 'g');
            }
        }    
    }
    //DialBuyFFSpeed_YesBtn
    public void BuyFFSpeed_OnYes()
    {
        // Second half of a speed purchase. It relies on FFSpeedPrice and PriceCurrency still
        // holding what BuyFFSpeed stored.
        RuntimeManager.PlayOneShot(SFX_ControlsBuyBtn_EventRef);

        if (PriceCurrency == "Coins")
        {
            DataHandler.DecreasingCoins(FFSpeedPrice);
            // Analytics receives the amount split by currency, coins first and gems second, with
            // zero for the unused one.
            SendAnalytics.Instance.UpgradeFastForwardSpeed(FFSpeedPrice, 0);
        }
        else if (PriceCurrency == "Gems")
        {
            DataHandler.DecreasingGems(FFSpeedPrice);
            SendAnalytics.Instance.UpgradeFastForwardSpeed(0, FFSpeedPrice);
        }

        // The bought row's speed-up is added to FastForward.StopTime before the counter advances,
        // so the row applied is the one that was priced.
        FastForward.StopTime += ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Speedupbasedongamehour;
        // With five rows, buying the fifth takes SpeedUpdateNo from 5 to 6, which equals Length +
        // 1 and selects the fully upgraded branch below.
        SpeedUpdateNo++;

        // This check comes first because the lookups in the other branches would index past the
        // end of the table at this value.
        if (SpeedUpdateNo == ffSpeedExcel.dataArray.Length + 1)
        {
			// The level label SpeedUpdateNo - 1 counts the steps bought, so after all five rows it
			// reads level 5.
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "",
                          "",
			              "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(),
			              "" + LocalizationManager.Instance.GetExcelText("Full Upgraded"),
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSpritesColored[1]);            
        }
        else if (ControlsLevelManager.IsLevelBased && ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Requiredlevel > DataHandler.Level)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "",
                          "",
				          "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(), 
				          "" + LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Requiredlevel.ToString()), 
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSprites[1]);
        }
        else
        {
            // Otherwise the next row is offered with its own cost and currency.
            ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "" + ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Cost.ToString(),
                          "" + ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Costtype,
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Buy More Speed"),
                          BuyBtnSprite, 
                          BuyBtnSpriteClicked, 
                          ScreenSpritesColored[1]);                           
        }


        // When the active special quest has index 10, this purchase counts toward it; the lamp
        // purchase makes the same check.
        if (QuestsController.HasSpecialQuest && QuestsController.SpecialQuestIndex == 10)
        {
            QuestsController.Add_SpecialQuest();
        }

    }

    /*--------------------------------- BuyFFLamp ---------------------------*/
    public void BuyFFLamp()
    {
        // First half of a lamp purchase, following BuyFFSpeed but priced from the lamp row at
        // MaxActiveLamps and setting the BuyFastForwardLamp action.
        FFLampPrice = ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Cost;

        if (ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Costtype == "c")
        {
            PriceCurrency = "Coins";
            if (DataHandler.Coins >= FFLampPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyFastForwardLamp;
                dialoguePopup.SetActive(true);
            }
            else
            {
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(FFLampPrice - DataHandler.Coins, 'c');
            }
        }

        else if (ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Costtype == "g")
        {
            PriceCurrency = "Gems";
            if (DataHandler.Gems >= FFLampPrice)
            {
                DialoguePopup.action = DialoguePopup.Actions.BuyFastForwardLamp;
                dialoguePopup.SetActive(true);
            }
            else
            {
                // Shortfall in gems, such as a cost of 40 with 25 gems, reports 15 to the no-money
                // popup.
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(FFLampPrice - DataHandler.Gems, 'g');
            }
        }        
    }
    //DialBuyFFLamp_YesBtn
    public void BuyFFLamp_OnYes()
    {
        // Second half of a lamp purchase, using FFLampPrice and PriceCurrency as BuyFFLamp stored
        // them.
        RuntimeManager.PlayOneShot(SFX_ControlsBuyBtn_EventRef);

        if (PriceCurrency == "Coins")
        {
            DataHandler.DecreasingCoins(FFLampPrice);
            SendAnalytics.Instance.UpgradeFastForwardLamps(FFLampPrice, 0);
        }
        else if (PriceCurrency == "Gems")
        {
            DataHandler.DecreasingGems(FFLampPrice);
            SendAnalytics.Instance.UpgradeFastForwardLamps(0, FFLampPrice);
        }

        // The cap is raised first so the loop below fills lamps up to the new count.
        FastForward.MaxActiveLamps++;

        // Each lamp from the first unfilled one up to the new cap is filled, so buying a lamp also
        // refills any empty ones. With FilledLampsNo 1 and the cap going from 3 to 4, lamps 1, 2
        // and 3 are set filled. LampTimer is reset inside the loop, so it resets only when the
        // body runs.
        for (int i = FastForward.FilledLampsNo; i < FastForward.MaxActiveLamps; i++)
        {
            FastForward.FastForwardLamps[i].SetFilled();
            FastForward.LampTimer = 0;
        }
        // After the loop, every active lamp is full: the filled count matches the cap, the
        // all-filled flag is set and the timer text is cleared.
        FastForward.FilledLampsNo = FastForward.MaxActiveLamps;
        FastForward.AllActiveLampsFilled = true;
        FastForward.TimerTxt.text = "";

        if (FastForward.MaxActiveLamps == FastForward.FastForwardLamps.Length)
        {
            // ChangePopupUI also disables Buy here through the empty price.
            Buy_btn.interactable = false;
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
			              "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(),
			              "" + LocalizationManager.Instance.GetExcelText("Full Upgraded"),
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSpritesColored[0]);            
        }
        else if (ControlsLevelManager.IsLevelBased && ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel > DataHandler.Level)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
				          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
				          "" + LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel.ToString()), 
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSprites[0]);
        }
        else
        {
            ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Cost.ToString(),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Costtype,
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Buy Lamp"),
                          BuyBtnSprite, 
                          BuyBtnSpriteClicked, 
                          ScreenSpritesColored[0]);                    
        }


        // Same special-quest check as the speed purchase.
        if (QuestsController.HasSpecialQuest && QuestsController.SpecialQuestIndex == 10)
        {
            QuestsController.Add_SpecialQuest();
        }
    }


    /*--------------------------------- ChangePopupUI ---------------------------*/
    public void ChangePopupUI(string itemName,
                              string thematicDescriptions, string gamePlayDescriptions,
                              string price, string curency,
                              string level,
                              string buyBtnText, Sprite buyBtnSprite, Sprite buyBtnSpriteClicked,
                              Sprite screenSprite)
    {
        // The texts are switched off before the update and back on at the end, so each PersianText
        // component is re-enabled with its new content already set.
        ControlName_txt.enabled = false;
        ThematicDescriptions_txt.enabled = false;
        GameplayDescriptions_txt.enabled = false;
        Level_txt.enabled = false;
        BuyBtnText_txt.enabled = false;

        // A new SpriteState sets only the pressed sprite. Assigning it replaces Buy_btn's whole
        // sprite state, so the other states are left unset.
        SpriteState buyBtnSpriteState = new SpriteState();

        LocalizationManager.Instance.SetManualText(ControlName_txt, itemName);
        LocalizationManager.Instance.SetManualText(ThematicDescriptions_txt, thematicDescriptions);
        LocalizationManager.Instance.SetManualText(GameplayDescriptions_txt, gamePlayDescriptions);

        // An empty price is the signal for a state that cannot be bought.
        if (price == "")
            Buy_btn.interactable = false;
        else
            Buy_btn.interactable = true;

        Price_txt.text = price;

        LocalizationManager.Instance.SetManualText(Level_txt, level);
        LocalizationManager.Instance.SetManualText(BuyBtnText_txt, buyBtnText);

        BuyBtnImage_img.sprite = buyBtnSprite;

        buyBtnSpriteState.pressedSprite = buyBtnSpriteClicked;
        Buy_btn.spriteState = buyBtnSpriteState;

        ScreenPicture_img.sprite = screenSprite;

        // "c" shows the coin icon and "g" the gem icon; any other value, including empty, hides
        // the icon.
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


    /*--------------------------------- Next & Pre ---------------------------*/
    public void NextBtnClick()
    {
        // Moves to the speed page. Next is disabled below, which keeps the indexer from going past
        // 1.
        FFUpgradeIndexer++;
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsNextBtn_EventRef);

        // The same three states as after a speed purchase, recomputed from SpeedUpdateNo. The
        // fully upgraded test again guards the row lookups.
        if (SpeedUpdateNo == ffSpeedExcel.dataArray.Length + 1)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "",
                          "",
			              "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(),
			              "" + LocalizationManager.Instance.GetExcelText("Full Upgraded"),
			              FullUpgradedBtnSprite,
			              FullUpgradedBtnSprite,
			              ScreenSpritesColored[1]);            
        }
        else if (ControlsLevelManager.IsLevelBased && ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Requiredlevel > DataHandler.Level)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "",
                          "",
				          "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(), 
				          "" + LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Requiredlevel.ToString()), 
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSprites[1]);
        }
        else
        {
            ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Speed"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Speed_Gameplay"),
                          "" + ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Cost.ToString(),
                          "" + ffSpeedExcel.dataArray[SpeedUpdateNo - 1].Costtype,
			              "" + LocalizationManager.Instance.GetExcelText("Level") + (SpeedUpdateNo - 1).ToString(), 
			              "" + LocalizationManager.Instance.GetExcelText("Buy More Speed"),
                          BuyBtnSprite, 
                          BuyBtnSpriteClicked, 
                          ScreenSpritesColored[1]);
        }

        // The speed page is the last page, so Next is turned off and Previous is turned on, with
        // matching arrow sprites.
        Next_btn.interactable = false;
        Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactiveNextBtnSprite;
        Pre_btn.interactable = true;
        Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActivePreBtnSprite;

        GlitchAnim_go.SetActive(true);
        // Invoke finds DeActiveAnimation by name, so renaming that method would stop the glitch
        // object from hiding.
        Invoke("DeActiveAnimation", 0.25f);
    }
    public void PreBtnClick()
    {
        // Returns to the lamp page. Previous is disabled below, which keeps the indexer at 0.
        FFUpgradeIndexer--;
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsBackBtn_EventRef);

        // The same three lamp states as in OnEnable, rebuilt from the current MaxActiveLamps.
        if (FastForward.MaxActiveLamps == FastForward.FastForwardLamps.Length)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
			              "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(),
			              "" + LocalizationManager.Instance.GetExcelText("Full Upgraded"),
			              FullUpgradedBtnSprite,
			              FullUpgradedBtnSprite,
			              ScreenSpritesColored[0]);            
        }
        else if (ControlsLevelManager.IsLevelBased && ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel > DataHandler.Level)
        {
			ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "",
                          "",
				          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
				          "" + LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Requiredlevel.ToString()), 
                          FullUpgradedBtnSprite,
                          FullUpgradedBtnSprite,
                          ScreenSprites[0]);
        }
        else
        {
            ChangePopupUI("" + LocalizationManager.Instance.GetExcelText("Fast Forward Lamps"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Thematic"),
                          "" + LocalizationManager.Instance.GetExcelText("Controls_FastForward_Lamps_Gameplay"),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Cost.ToString(),
                          "" + ffNewBulbExcel.dataArray[FastForward.MaxActiveLamps].Costtype,
                          "" + LocalizationManager.Instance.GetExcelText("Level") + (FastForward.MaxActiveLamps - 2).ToString(), 
                          "" + LocalizationManager.Instance.GetExcelText("Buy Lamp"),
                          BuyBtnSprite, 
                          BuyBtnSpriteClicked, 
                          ScreenSpritesColored[0]);
        }

        // Restores the opening button layout: Next active, Previous inactive.
        Next_btn.interactable = true;
        Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = ActiveNextBtnSprite;
        Pre_btn.interactable = false;
        Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = DeactivePreBtnSprite;

        GlitchAnim_go.SetActive(true);
        Invoke("DeActiveAnimation", 0.25f);
    }

    /// <summary>
    /// Called only through the name-based Invoke in the page-switch handlers, 0.25 seconds after
    /// the glitch is shown.
    /// </summary>
    private void DeActiveAnimation()
    {
        GlitchAnim_go.SetActive(false);
    }

	} // End of BuyFastForwardEquip class

	
	#region Object Classes
	
	//------------ tblInvestment
	public class InvestmentItem
	{
		/// <summary>
		/// Purchase flag for one investment entry.
		/// </summary>
		public bool IsBought;
		
		/// <summary>
		/// Sets the purchase flag at construction.
		/// </summary>
		public InvestmentItem(bool isBought ) 
		{
			IsBought = isBought;
		} // End of ctor InvestmentItem
		

	} // End of InvestmentItem class
	
	#endregion
