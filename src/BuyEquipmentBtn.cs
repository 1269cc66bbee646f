/*
 * Runs the equipment shop popup: it shows one equipment entry at a time, lets the player page
 * through the entries, and buys or upgrades the shown entry with coins. Every screen state is
 * drawn by ChangeEquipmentsPopupUI. Its text comes from three spreadsheet tables, read at the row
 * given by the static EquipmentIndex, and the entry's Level in DataHandler.EquipmentItems picks
 * which table. A purchase takes two calls in order: BuyEquipment fixes the static EquipmentPrice
 * and opens the confirmation dialogue, then BuyEquipment_OnYes spends that same stored price,
 * raises the level and redraws the popup. OnEnable returns the view to the first entry each time
 * the popup becomes active.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyEquipmentBtn : MonoBehaviour
{
 	/// <summary>
 	/// Assigned in OnEnable, so it points at the most recently enabled instance.
 	/// </summary>
 	public static BuyEquipmentBtn BuyEquipmentBtnScript;
	
	/// <summary>
	/// The three tables hold one row per equipment, in the same order as DataHandler.EquipmentItems
	/// and the sprite arrays. Level1 supplies the first purchase (its cost and the required player
	/// level), Level2 the upgrade to level two, and Level3 the upgrade to level three plus the
	/// fully upgraded text. Paging limits come from the Level1 row count, so the other tables and
	/// arrays need at least that many entries.
	/// </summary>
	[Header("Excel:")]
    public EquipmentsExcelLevel1 EquipmentsExcel_Level1;
    public EquipmentsExcelLevel2 EquipmentsExcel_Level2;
    public EquipmentsExcelLevel3 EquipmentsExcel_Level3;
    [Header("Popups:")]
	public GameObject dialoguePopup;
	[Header("UI Elements:")]
	public GameObject GlitchAnim_go;
	public PersianText ControlName_txt;
	public PersianText ThematicDescriptions_txt;
	public PersianText  GameplayDescriptions_txt;
	/// <summary>
	/// A plain Text rather than a PersianText, so the price string is written straight to it
	/// instead of going through LocalizationManager.
	/// </summary>
	public Text  Price_txt;
	public PersianText Level_txt;
	public PersianText BuyBtnText_txt;
	public Image  BuyBtnImage_img;
	public Image ScreenPicture_img;
	/// <summary>
	/// Hidden whenever an empty price is shown, which covers locked entries and fully upgraded
	/// ones.
	/// </summary>
	public Image PriceCurrency_img;
	public Transform newTelecastPopupParent;
	public GameObject setEquipmentGO;

    [Header("Sprits:")]
	public Sprite[] EquipmentsSprites;
    public Sprite[] ScreenSpritesColored;
    public Sprite BuyBtnSprite;
    public Sprite BuyBtnSpriteClicked;
    public Sprite UpgradeBtnSprite;
    public Sprite UpgradeBtnSpriteClicked;
    public Sprite FullUpgradedBtnSprite;
    public Sprite FullUpgradedBtnSpriteClicked;
    /// <summary>
    /// Face sprites swapped onto the first child of the Next and Pre buttons, showing whether
    /// paging in that direction is possible.
    /// </summary>
    public Sprite activeNextBtnSprite;
    public Sprite deactiveNextBtnSprite;
    public Sprite activePreBtnSprite;
    public Sprite deactivePreBtnSprite;

	[Header("Buttons:")]
	public Button Buy_btn;
	public Button Next_btn;
	public Button Pre_btn;

    /// <summary>
    /// FMOD event paths played as one-shots on a confirmed purchase, on a Next click and on a Pre
    /// click.
    /// </summary>
    [Header("SFXs:")]
    [FMODUnity.EventRef]
    public string SFX_ControlsBuyBtn_EventRef;
    [FMODUnity.EventRef]
    public string SFX_ControlsNextBtn_EventRef;
    [FMODUnity.EventRef]
    public string SFX_ControlsBackBtn_EventRef;

	/// <summary>
	/// Position of the shown entry. It is static, so it is shared across instances, and every
	/// table, sprite array and DataHandler.EquipmentItems lookup here uses it as the row index.
	/// </summary>
	public static int EquipmentIndex;
	/// <summary>
	/// Set by BuyEquipment and spent by BuyEquipment_OnYes, so the amount charged is the one
	/// checked against the coin balance before the dialogue opened.
	/// </summary>
	public static int EquipmentPrice;//Equipment gold or lvl based price
	/// <summary>
	/// Runs every time the popup becomes active. It resets to entry 0 and draws that entry in one
	/// of five states: locked, or owned at level 0, 1, 2 or 3. A level outside zero to three
	/// matches no branch and leaves whatever the popup showed before.
	/// </summary>
	void OnEnable()
	{
		BuyEquipmentBtnScript = this;
		EquipmentIndex = 0;
		// When the game is level based and the player's level is below the entry's Requiredlevel,
		// the entry is shown locked. The empty price disables the Buy button, and the button text
		// is the "Requires level" string with its "$" replaced by the number; for example,
		// Requiredlevel 5 puts 5 in place of "$". This test runs before the owned level is read,
		// so it takes precedence even for an entry already bought.
		if (ControlsLevelManager.IsLevelBased && EquipmentsExcel_Level1.dataArray[0].Requiredlevel > DataHandler.Level)
		{
			ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Name),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Thematicdescription),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[0].Effectamount.ToString()),
			string.Empty,//Price
			string.Empty,//Level and upgrade:
			LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", EquipmentsExcel_Level1.dataArray[0].Requiredlevel.ToString()), //BuyBtnText
			FullUpgradedBtnSprite,
			FullUpgradedBtnSprite,
			EquipmentsSprites[0]);
		}
		else 
		{
			// Level 0 means not bought yet: the Level1 row is shown with its first cost as the
			// price and no level label.
			if (DataHandler.EquipmentItems[0].Level == 0)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[0].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[0].Effectamount.ToString()),
				EquipmentsExcel_Level1.dataArray[0].Firstlvlcost.ToString(),//Price
				string.Empty,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Equipment"),
				BuyBtnSprite,
				BuyBtnSpriteClicked,
				EquipmentsSprites[0]);
			}
			else if (DataHandler.EquipmentItems[0].Level == 1)
			{
				// From level one on, the row shown is the one for the next step (Level2 at level
				// one, Level3 at level two), while the label shows the current level.
				// GetExcelText("Level") + 1 appends the digit to the localized word by string
				// concatenation.
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[0].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[0].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[0].Secondlvleffectdescription).Replace("$", EquipmentsExcel_Level2.dataArray[0].Effectamount.ToString()),
				EquipmentsExcel_Level2.dataArray[0].Secondlvlcost.ToString(), //Price
				LocalizationManager.Instance.GetExcelText("Level") +1, //Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[0]);
			}
			else if (DataHandler.EquipmentItems[0].Level == 2)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[0].Effectamount.ToString()),
				EquipmentsExcel_Level3.dataArray[0].Thirdlvlcost.ToString(),//Price
				LocalizationManager.Instance.GetExcelText("Level") +2,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[0]);
			}
			else if (DataHandler.EquipmentItems[0].Level == 3)
			{
				// Level 3 is the top. The Level3 row is shown without a price, and the empty price
				// makes ChangeEquipmentsPopupUI disable the Buy button.
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[0].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[0].Effectamount.ToString()),
				string.Empty,//Price
				LocalizationManager.Instance.GetExcelText("Level") +3,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Full Upgraded"),
				FullUpgradedBtnSprite,
				FullUpgradedBtnSpriteClicked,
				ScreenSpritesColored[0]);
			}
		}
		// Children 7 and 8 of the second child are reached by position rather than through
		// Next_btn and Pre_btn. At entry 0, paging forward is allowed and paging back is not.
		// Reordering the popup's hierarchy changes which objects these lines touch.
		transform.GetChild(1).GetChild(7).GetComponent<Button>().interactable = true;
		transform.GetChild(1).GetChild(7).GetChild(0).GetComponent<Image>().sprite = activeNextBtnSprite;
		transform.GetChild(1).GetChild(8).GetComponent<Button>().interactable = false;
		transform.GetChild(1).GetChild(8).GetChild(0).GetComponent<Image>().sprite = deactivePreBtnSprite;
	}

	/// <summary>
	/// Fixes EquipmentPrice from the table that matches the entry's current level, then either
	/// opens the confirmation dialogue or reports how many coins are missing. At level 3 no case
	/// matches and EquipmentPrice keeps its previous value; in that state the button is disabled by
	/// the empty price.
	/// </summary>
	public void BuyEquipment()//Show dialogue
	{
		Equipment equipment = DataHandler.EquipmentItems[EquipmentIndex];
		switch (equipment.Level)
		{
			case 0:
			EquipmentPrice = EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvlcost;
			break;

			case 1:
			EquipmentPrice = EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvlcost;
			break;

			case 2:
			EquipmentPrice = EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvlcost;
			break;
		}
		// Example: a price of 500 with 320 coins skips the dialogue and passes 180 to
		// ActiveNoMoneyPopup. Exactly 500 coins is enough, since the test is >=.
		if(DataHandler.Coins >= EquipmentPrice)
		{
			DialoguePopup.action = DialoguePopup.Actions.BuyAnEquipment;
			dialoguePopup.SetActive(true);
		}
		else
		{
			DataHandler.DataHandlerScript.ActiveNoMoneyPopup(EquipmentPrice - DataHandler.Coins, 'c');//c for coins
		}
	}

	/// <summary>
	/// Completes the purchase prepared by BuyEquipment. It charges the stored EquipmentPrice,
	/// raises the entry's level by one and redraws the popup for the new level, then refreshes the
	/// studio and checks tutorial and special quest progress. It does not check the coin balance
	/// again, so BuyEquipment must have run for the same EquipmentIndex first.
	/// </summary>
	public void  BuyEquipment_OnYes()
    {
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsBuyBtn_EventRef);

        // Equipment is a class, so this local refers to the object stored in
        // DataHandler.EquipmentItems, and the Level and IsBought changes below update that array
        // entry directly.
        Equipment equipment = DataHandler.EquipmentItems[EquipmentIndex];
        // The deduction uses the price stored by BuyEquipment rather than one read again from the
        // tables.
        DataHandler.DecreasingCoins(EquipmentPrice);
        
        switch (equipment.Level)
        {
            case 0:
                // IsBought is set only on the first purchase, and the completion count below adds
                // levels only for entries that have this flag.
                equipment.IsBought = true;
                // Level goes from 0 to 1, and the redraw shows the next step: the Level2 row
                // priced at its second cost.
                equipment.Level++;
                //Change UI Item:
                ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Name),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Thematicdescription),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvleffectdescription).Replace("$", EquipmentsExcel_Level2.dataArray[EquipmentIndex].Effectamount.ToString()),
                EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvlcost.ToString(), //Price
                LocalizationManager.Instance.GetExcelText("Level") + 1,//Level and upgrade:
                LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
                UpgradeBtnSprite,
                UpgradeBtnSpriteClicked,
                ScreenSpritesColored[EquipmentIndex]);
				// Reports a first purchase with the price just paid, a zero and the English name
				// rather than the localized one; the two upgrade cases report through
				// UpgradeEquipment instead.
				SendAnalytics.Instance.BoughtEquipment(EquipmentPrice, 0, LocalizationManager.Instance.GetExcelText_English(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Name));
                break;
                
            case 1:
                // Level goes from 1 to 2, and the popup now offers the Level3 row at its third
                // cost.
                equipment.Level++;
                //Change UI Item:
                ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
                EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvlcost.ToString(), //Price
                LocalizationManager.Instance.GetExcelText("Level") +2,//Level and upgrade:
                LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
                UpgradeBtnSprite,
                UpgradeBtnSpriteClicked,
                ScreenSpritesColored[EquipmentIndex]);
				SendAnalytics.Instance.UpgradeEquipment(EquipmentPrice, 0, LocalizationManager.Instance.GetExcelText_English(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name));
                break;
                
            case 2:
                // Level goes from 2 to 3, the last step. The Buy button and currency icon are
                // turned off here, and again by the empty price passed to ChangeEquipmentsPopupUI.
                equipment.Level++;
                //Change UI Item:
                Buy_btn.interactable = false;
                PriceCurrency_img.gameObject.SetActive(false);
                ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
                LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
                string.Empty,
                LocalizationManager.Instance.GetExcelText("Level") +3,//Level and upgrade:
                LocalizationManager.Instance.GetExcelText("Full Upgraded"),
                FullUpgradedBtnSprite,
                FullUpgradedBtnSpriteClicked,
                ScreenSpritesColored[EquipmentIndex]);

				// Sums the levels of bought entries. The sum equals three times the entry count
				// only when every entry is bought and at level 3. Example: four entries all at
				// level 3 give 12 = 4 * 3, while one entry left at level 2 gives 11 and the check
				// fails.
				int buyCount = 0;
				for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
				{
					if (DataHandler.EquipmentItems[i].IsBought)
					{
						buyCount += DataHandler.EquipmentItems[i].Level;
					}
				}
				// The PlayerPrefs key makes this happen once. After the key is stored, a later
				// full completion skips hiding the studio's buy button and writing the key.
				if ((buyCount == (DataHandler.EquipmentItems.Length * 3)) && !PlayerPrefs.HasKey("BuyAndUpgradeAllEquipments"))
				{
					Studio.StudioScript.BuyEquipmentButtonInNewTelecast.SetActive(false);
					PlayerPrefs.SetInt("BuyAndUpgradeAllEquipments", 1);
				}
				SendAnalytics.Instance.UpgradeEquipment(EquipmentPrice, 0, LocalizationManager.Instance.GetExcelText_English(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name));


                break;
        }
		// Calls the studio's OnEnable directly, rerunning its enable logic after the equipment
		// state changed without toggling its GameObject.
		Studio.StudioScript.OnEnable();

		//Check tutorial Quest:
		if(EquipmentIndex == 2 && !Tutorial.TutorialQuestIsDones[2] && Tutorial.TutorialState == 3)
		{
			// Tutorial quest 2 completes when entry 2 is bought or upgraded while the tutorial is
			// in state 3. Coins and gems are saved after the deduction above, so the stored values
			// are the balance left after this purchase.
			PlayerPrefs.SetInt("StageTwoCoins", DataHandler.Coins);
			PlayerPrefs.SetInt("StageTwoGems", DataHandler.Gems);

			// Because the quest is marked done here, later purchases of entry 2 skip this block.
			Tutorial.TutorialQuestIsDones[2] = true;
			
			Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
			Tutorial.TutorialScript.TutorialRewardImage.sprite = Tutorial.TutorialScript.TutorialRewardSprite[0];
			
			DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
    		DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
		}

		// Special quest 7 advances on any purchase or upgrade confirmed here, whatever the entry.
		if (QuestsController.HasSpecialQuest && QuestsController.SpecialQuestIndex == 7)
		{
			QuestsController.Add_SpecialQuest();
		}
    }


	/// <summary>
	/// The one place where the popup's texts, price, button sprites and picture are written; every
	/// display path passes its values here. An empty price string marks a state that cannot be
	/// bought: it disables Buy_btn and hides the currency icon, while any other string enables
	/// both.
	/// </summary>
	public void ChangeEquipmentsPopupUI(string equipmentName, string thematicDescriptions, string gamePlayDescriptions, string price, string level, string buyBtnText, Sprite buyBtnSprite, Sprite buyBtnSpriteClicked, Sprite equipmentSprite)
	{
		// The five PersianText components are switched off while their text is replaced and
		// switched back on at the end. Each one is enabled again only after SetManualText has
		// given it its new value.
		ControlName_txt.enabled = false;
		ThematicDescriptions_txt.enabled = false;
		GameplayDescriptions_txt.enabled = false;
		Level_txt.enabled = false;
		BuyBtnText_txt.enabled = false;

		// A fresh SpriteState gets only pressedSprite set below, so each assignment clears the
		// highlighted, selected and disabled sprites of Buy_btn.
		SpriteState spriteState = new SpriteState();

		LocalizationManager.Instance.SetManualText(ControlName_txt, equipmentName);
		LocalizationManager.Instance.SetManualText(ThematicDescriptions_txt, thematicDescriptions);
		LocalizationManager.Instance.SetManualText(GameplayDescriptions_txt, gamePlayDescriptions);
		if(price == string.Empty)
		{
			Buy_btn.interactable = false;
			PriceCurrency_img.gameObject.SetActive(false);
		}
		else
		{
			Buy_btn.interactable = true;
			PriceCurrency_img.gameObject.SetActive(true);
		}
		// The price goes unlocalized to a plain Text exactly as given, while the level and button
		// texts go through SetManualText like the other labels.
		Price_txt.text = price;

		LocalizationManager.Instance.SetManualText(Level_txt, level);
		LocalizationManager.Instance.SetManualText(BuyBtnText_txt, buyBtnText);


		// The normal face comes from BuyBtnImage_img and the pressed face from the sprite state. A
		// locked entry passes FullUpgradedBtnSprite for both, so it shows no change when pressed.
		BuyBtnImage_img.sprite = buyBtnSprite;
		spriteState.pressedSprite = buyBtnSpriteClicked;
		Buy_btn.spriteState = spriteState;


		ScreenPicture_img.sprite = equipmentSprite;


		
		ControlName_txt.enabled = true;
		ThematicDescriptions_txt.enabled = true;
		GameplayDescriptions_txt.enabled = true;
		Level_txt.enabled = true;
		BuyBtnText_txt.enabled = true;
	}

	/// <summary>
	/// Moves forward one entry and redraws it with the same five-state choice as OnEnable, then
	/// updates the paging buttons and plays the glitch effect. The index is raised before any
	/// lookup and is not bounds-checked here, so the method relies on Next_btn being
	/// non-interactable on the last entry.
	/// </summary>
	public void NextBtnClicked()
	{

        EquipmentIndex ++;        
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsNextBtn_EventRef);

		if (ControlsLevelManager.IsLevelBased && EquipmentsExcel_Level1.dataArray[EquipmentIndex].Requiredlevel > DataHandler.Level)
		{
			ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Name),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Thematicdescription),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Effectamount.ToString()),
			string.Empty,//Price
			string.Empty,//Level and upgrade:
			LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Requiredlevel.ToString()), //BuyBtnText
			FullUpgradedBtnSprite,
			FullUpgradedBtnSprite,
			EquipmentsSprites[EquipmentIndex]);
		}
		else
		{
			if (DataHandler.EquipmentItems[EquipmentIndex].Level == 0)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvlcost.ToString(),//Price
				string.Empty,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Equipment"),
				BuyBtnSprite,
				BuyBtnSpriteClicked,
				EquipmentsSprites[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 1)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvleffectdescription).Replace("$", EquipmentsExcel_Level2.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvlcost.ToString(), //Price
				LocalizationManager.Instance.GetExcelText("Level") +1, //Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 2)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvlcost.ToString(),//Price
				LocalizationManager.Instance.GetExcelText("Level") +2,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 3)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
				string.Empty,//Price
				LocalizationManager.Instance.GetExcelText("Level") +3,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Full Upgraded"),
				FullUpgradedBtnSprite,
				FullUpgradedBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
		}


		// The last entry is the final Level1 row. Example: with 5 rows, reaching index 4 disables
		// Next and gives it the inactive sprite.
		if (EquipmentIndex == EquipmentsExcel_Level1.dataArray.Length -1)
		{
			Next_btn.interactable = false;
			Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = deactiveNextBtnSprite;
		}
		else
		{
			Next_btn.interactable = true;
			Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = activeNextBtnSprite;
		}

		// A forward step always leaves an entry behind, so Pre is enabled unconditionally.
		Pre_btn.interactable = true;
		Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = activePreBtnSprite;

		GlitchAnim_go.SetActive(true);
		// Invoke finds the method by its name string. Renaming DeActiveAnimation without updating
		// these calls would stop the glitch object from being hidden.
		Invoke("DeActiveAnimation", 0.25f);
	}

	/// <summary>
	/// Mirror of NextBtnClicked: it lowers the index first, then redraws. It relies on Pre_btn
	/// being disabled at entry 0, so the UI never drives the index below zero.
	/// </summary>
	public void PreBtnClicked()
	{

        EquipmentIndex --;        
        FMODUnity.RuntimeManager.PlayOneShot(SFX_ControlsBackBtn_EventRef);

		if (ControlsLevelManager.IsLevelBased && EquipmentsExcel_Level1.dataArray[EquipmentIndex].Requiredlevel > DataHandler.Level)
		{
			ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Name),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Thematicdescription),
			LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Effectamount.ToString()),
			string.Empty,//Price
			string.Empty,//Level and upgrade:
			LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Requiredlevel.ToString()), //BuyBtnText
			FullUpgradedBtnSprite,
			FullUpgradedBtnSprite,
			EquipmentsSprites[EquipmentIndex]);
		}
		else
		{
			if (DataHandler.EquipmentItems[EquipmentIndex].Level == 0)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvleffectdescription).Replace("$", EquipmentsExcel_Level1.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level1.dataArray[EquipmentIndex].Firstlvlcost.ToString(),//Price
				string.Empty,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Equipment"),
				BuyBtnSprite,
				BuyBtnSpriteClicked,
				EquipmentsSprites[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 1)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvleffectdescription).Replace("$", EquipmentsExcel_Level2.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level2.dataArray[EquipmentIndex].Secondlvlcost.ToString(), //Price
				LocalizationManager.Instance.GetExcelText("Level") +1,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 2)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
				EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvlcost.ToString(),//Price
				LocalizationManager.Instance.GetExcelText("Level") +2,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Buy Upgrade"),
				UpgradeBtnSprite,
				UpgradeBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
			else if (DataHandler.EquipmentItems[EquipmentIndex].Level == 3)
			{
				ChangeEquipmentsPopupUI(LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Name),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thematicdescription),
				LocalizationManager.Instance.GetExcelText(EquipmentsExcel_Level3.dataArray[EquipmentIndex].Thirdlvleffectdescription).Replace("$", EquipmentsExcel_Level3.dataArray[EquipmentIndex].Effectamount.ToString()),
				string.Empty,//Price
				LocalizationManager.Instance.GetExcelText("Level") +3,//Level and upgrade:
				LocalizationManager.Instance.GetExcelText("Full Upgraded"),
				FullUpgradedBtnSprite,
				FullUpgradedBtnSpriteClicked,
				ScreenSpritesColored[EquipmentIndex]);
			}
		}

		// A backward step always leaves an entry ahead, so Next is re-enabled unconditionally, and
		// Pre is disabled once index 0 is reached.
		Next_btn.interactable = true;
		Next_btn.transform.GetChild(0).GetComponent<Image>().sprite = activeNextBtnSprite;
		if (EquipmentIndex == 0)
		{
			Pre_btn.interactable = false;
			Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = deactivePreBtnSprite;
		}
		else
		{
			Pre_btn.interactable = true;
			Pre_btn.transform.GetChild(0).GetComponent<Image>().sprite = activePreBtnSprite;
		}

		GlitchAnim_go.SetActive(true);
		Invoke("DeActiveAnimation", 0.25f);
	}

	/// <summary>
	/// Target of the delayed Invoke calls. A second page turn within 0.25 s schedules another call,
	/// and whichever call runs first hides the effect.
	/// </summary>
	void DeActiveAnimation()
	{
		GlitchAnim_go.SetActive(false);
	}
}

/// <summary>
/// Ownership state for one entry, kept in DataHandler.EquipmentItems. This popup treats Level 0 as
/// not bought and Level 3 as fully upgraded, and sets IsBought on the first purchase. As a class it
/// is shared by reference, so a change made through any variable reaches the stored entry.
/// </summary>
public class Equipment
{
    public int Level;
    public bool IsBought;
    public Equipment(int level, bool isBought)
    {
        Level = level;
        IsBought = isBought;
    }
}
