/*
 * Builds the in-game shop at startup and handles buying from it. Start clears the bag container
 * and calls GetShopItemsFromServer, which reads per-item settings from saved PlayerPrefs arrays
 * (or built-in defaults) and makes one button per listed item. Coin and gem bags become
 * ShopBagItem buttons through MakeNewShopBagBtn, while boxes take a ChancyPack pack and go through
 * MakeNewShopPackBtn. A click stores the chosen item in the static CurrentShopItem or CurrentPack
 * and checks the balance, then starts a store purchase, shows a shortfall popup or opens the
 * confirmation dialogue; the OnYes handlers later charge from those statics, so a click must come
 * before its confirm.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCoinAndGem : MonoBehaviour
{ 
	/// <summary>
	/// Static handle set in Awake; OnBuyBagsClicked reaches the animator through it, so the
	/// instance that woke most recently is the one whose animator is used.
	/// </summary>
	public static BuyCoinAndGem BuyCoinAndGemScript;

	[Header ("UI Elements:")]
	public Animator ShopAnimator;
	public GameObject dialoguePopup;
	public GameObject BuyBagPrefab_go, BuyPackPrefab_go, SpecialOfferHeader_go;
	public Transform BagsParent_trm;
	public RectTransform ShopScrollViewContent_tr;
	public Image[] AnimationBags_img, AnimationCoins_img;
	public Button Close_btn;

	/// <summary>
	/// Set to true by either button builder when any built item has a discount; Start reads it
	/// right after the build to choose the scroll offset.
	/// </summary>
	bool _hasDiscount;

	public enum Currency { Coin, Gem, RealWorld }

	[Header ("Sprites:")]
	public Sprite Coin_spt;
	public Sprite Gem_spt;
	[Space]
	public Sprite WoodenPack_spt, MagicPack_spt, RoyalPack_spt, SuperSteamPack_spt;

	[Header ("Shop Items info:")]
	public ShopBagItem[] ShopItems;
	[System.Serializable]
	public struct ShopBagItem
	{
		public string Name;
		public int GainingValue;
		public float PriceValue;
		public Currency PriceCurrency;
		public float DiscountedPrice;
		public bool HasDiscount;
		public bool IsCoin;
		public Sprite BagBtn_spt, AnimationBag_spt;
	}

	[Header ("SFXs:")]
	[FMODUnity.EventRef]
	public string BuyingCoinBagConfirmedSound_EventRef;
	[FMODUnity.EventRef]
	public string BuyingGemBagConfirmedSound_EventRef;





	public static int IAPType = 2;
	/// <summary>
	/// The bag last clicked, with its discounted price already written into PriceValue;
	/// BuyCoinOrGem_OnYes charges from it.
	/// </summary>
	public static ShopBagItem CurrentShopItem;
	/// <summary>
	/// The pack last accepted by OnBuyPacksClicked after its balance check; BuyPack_OnYes charges
	/// and grants from it.
	/// </summary>
	public static ChancyPack.EachPackInfo CurrentPack;


	void Awake()
	{
		BuyCoinAndGemScript = this;
		_hasDiscount = false;
	}

	void Start()
	{
		//Destroy all created bags;
		for (int i = BagsParent_trm.childCount - 1; i >= 0; i--)
			Destroy(BagsParent_trm.GetChild(i).gameObject);


		//Let's put new items in shop from the server
		GetShopItemsFromServer();


		// _hasDiscount only means something here because the build above has just run and set it.
		// With no discounted item, the content is moved to a fixed y and keeps its x.
		if (!_hasDiscount)
			ShopScrollViewContent_tr.anchoredPosition = new Vector2(ShopScrollViewContent_tr.anchoredPosition.x, 103);
	}





	/// <summary>
	/// Each PlayerPrefs key holds one array, and the six arrays are parallel: entry i of each
	/// describes the item named ItemsNames[i], and the order of names sets the order of the
	/// buttons. Every array must be at least as long as ItemsNames or indexing throws, and a name
	/// matching no case is skipped. With the defaults, entry 0 is WoodenBox with code "c" and price
	/// 7000, giving a wooden pack priced at 7000 coins.
	/// </summary>
	public void GetShopItemsFromServer()
	{
		string[] ItemsNames;
		if (PlayerPrefs.HasKey("ShopItemOreders"))
			ItemsNames = DataAccessManager.Deserialize<string[]>("ShopItemOreders");
		else ItemsNames = new string[] {"WoodenBox", "RoyalBox", "MagicBox", "SteamBox",
			"CoinPack1", "CoinPack2", "CoinPack3", "CoinPack4", "GemPack1",
			"GemPack2", "GemPack3", "GemPack4"};

		int[] ItemsAmount;
		if (PlayerPrefs.HasKey("ShopItemAmount"))
			ItemsAmount = DataAccessManager.Deserialize<int[]>("ShopItemAmount");
		else ItemsAmount = new int[] {1, 1, 1, 1, 1500, 5000, 40000, 100000, 70,
			220, 500, 1500 };

		string[] ItemsPriceTypes;
		if (PlayerPrefs.HasKey("ShopItemPriceType"))
			ItemsPriceTypes = DataAccessManager.Deserialize<string[]>("ShopItemPriceType");
		else  ItemsPriceTypes = new string[] {"c", "c", "g", "g", "g", "g", "g", "g",
			"r", "r", "r", "r"};

		int[] ItemsPrice;
		if (PlayerPrefs.HasKey("ShopItemPrice"))
			ItemsPrice = DataAccessManager.Deserialize<int[]>("ShopItemPrice");
		else ItemsPrice = new int[] { 
			7000, 10000, 400, 600, 20, 50, 300, 550, 4000, 10000, 20000, 30000
		};

		bool[] ItemsHaveDiscount;
		if (PlayerPrefs.HasKey("ShopItemHasDiscount"))
			ItemsHaveDiscount = DataAccessManager.Deserialize<bool[]>("ShopItemHasDiscount");
		else  ItemsHaveDiscount = new bool[12];
		
		int[] ItemsDiscountedPrice;
		if (PlayerPrefs.HasKey("ShopItemDiscountPrice"))
			ItemsDiscountedPrice = DataAccessManager.Deserialize<int[]>("ShopItemDiscountPrice");
		else ItemsDiscountedPrice = new int[]  { 7000, 10000, 400, 600, 20, 50, 300,
			550, 4000, 10000, 20000, 30000 };


		for (int i = 0; i < ItemsNames.Length; i++)
		{
			switch (ItemsNames[i])
			{
				case "WoodenBox":
					// Takes Packs[0] and overrides its currency, price and discount from the
					// loaded arrays. Only "c" and "g" change the currency; any other code keeps
					// the one the pack already had. Packs are indexed Wooden 0, Magic 1, Royal 2,
					// Steam 3, whatever their place in ItemsNames.
					ChancyPack.EachPackInfo NewWoodenPack = ChancyPack.ChancyPackScript.Packs[0];
					if (ItemsPriceTypes[i] == "c")
						NewWoodenPack.PriceCurrency = ChancyPack.ValueTypes.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewWoodenPack.PriceCurrency = ChancyPack.ValueTypes.Gem;

					NewWoodenPack.price = ItemsPrice[i];
					NewWoodenPack.HasDiscount = ItemsHaveDiscount[i];
					NewWoodenPack.DiscountedPrice = ItemsDiscountedPrice[i];

					MakeNewShopPackBtn(NewWoodenPack);
				break;

				case "MagicBox":
					ChancyPack.EachPackInfo NewMagicPack = ChancyPack.ChancyPackScript.Packs[1];
					if (ItemsPriceTypes[i] == "c")
						NewMagicPack.PriceCurrency = ChancyPack.ValueTypes.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewMagicPack.PriceCurrency = ChancyPack.ValueTypes.Gem;

					NewMagicPack.price = ItemsPrice[i];
					NewMagicPack.HasDiscount = ItemsHaveDiscount[i];
					NewMagicPack.DiscountedPrice = ItemsDiscountedPrice[i];

					MakeNewShopPackBtn(NewMagicPack);
				break;

				case "RoyalBox":
					ChancyPack.EachPackInfo NewRoyalPack = ChancyPack.ChancyPackScript.Packs[2];
					if (ItemsPriceTypes[i] == "c")
						NewRoyalPack.PriceCurrency = ChancyPack.ValueTypes.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewRoyalPack.PriceCurrency = ChancyPack.ValueTypes.Gem;

					NewRoyalPack.price = ItemsPrice[i];
					NewRoyalPack.HasDiscount = ItemsHaveDiscount[i];
					NewRoyalPack.DiscountedPrice = ItemsDiscountedPrice[i];

					MakeNewShopPackBtn(NewRoyalPack);
				break;

				case "SteamBox":
					ChancyPack.EachPackInfo NewSteamPack = ChancyPack.ChancyPackScript.Packs[3];
					if (ItemsPriceTypes[i] == "c")
						NewSteamPack.PriceCurrency = ChancyPack.ValueTypes.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewSteamPack.PriceCurrency = ChancyPack.ValueTypes.Gem;

					NewSteamPack.price = ItemsPrice[i];
					NewSteamPack.HasDiscount = ItemsHaveDiscount[i];
					NewSteamPack.DiscountedPrice = ItemsDiscountedPrice[i];

					MakeNewShopPackBtn(NewSteamPack);
				break;

				case "CoinPack1":
					// Copies the template and overrides amount, price, discount and currency; "r"
					// maps to RealWorld, and an unknown code keeps the template's currency.
					// Default example: CoinPack1 is at index 4, with amount 1500, code "g" and
					// price 20, so it gives 1500 coins for 20 gems.
					ShopBagItem NewCoinPack1 = ShopItems[0];
					if (ItemsPriceTypes[i] == "c")
						NewCoinPack1.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewCoinPack1.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewCoinPack1.PriceCurrency = Currency.RealWorld;

					NewCoinPack1.GainingValue = ItemsAmount[i];
					NewCoinPack1.PriceValue = ItemsPrice[i];
					NewCoinPack1.DiscountedPrice = ItemsDiscountedPrice[i];
					NewCoinPack1.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewCoinPack1);
				break;

				case "CoinPack2":
					ShopBagItem NewCoinPack2 = ShopItems[1];
					if (ItemsPriceTypes[i] == "c")
						NewCoinPack2.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewCoinPack2.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewCoinPack2.PriceCurrency = Currency.RealWorld;

					NewCoinPack2.GainingValue = ItemsAmount[i];
					NewCoinPack2.PriceValue = ItemsPrice[i];
					NewCoinPack2.DiscountedPrice = ItemsDiscountedPrice[i];
					NewCoinPack2.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewCoinPack2);
				break;

				case "CoinPack3":
					ShopBagItem NewCoinPack3 = ShopItems[2];
					if (ItemsPriceTypes[i] == "c")
						NewCoinPack3.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewCoinPack3.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewCoinPack3.PriceCurrency = Currency.RealWorld;

					NewCoinPack3.GainingValue = ItemsAmount[i];
					NewCoinPack3.PriceValue = ItemsPrice[i];
					NewCoinPack3.DiscountedPrice = ItemsDiscountedPrice[i];
					NewCoinPack3.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewCoinPack3);
				break;

				case "CoinPack4":
					ShopBagItem NewCoinPack4 = ShopItems[3];
					if (ItemsPriceTypes[i] == "c")
						NewCoinPack4.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewCoinPack4.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewCoinPack4.PriceCurrency = Currency.RealWorld;

					NewCoinPack4.GainingValue = ItemsAmount[i];
					NewCoinPack4.PriceValue = ItemsPrice[i];
					NewCoinPack4.DiscountedPrice = ItemsDiscountedPrice[i];
					NewCoinPack4.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewCoinPack4);
				break;

				case "GemPack1":
					ShopBagItem NewGemPack1 = ShopItems[4];
					if (ItemsPriceTypes[i] == "c")
						NewGemPack1.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewGemPack1.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewGemPack1.PriceCurrency = Currency.RealWorld;

					// For real-world bags, OnBuyBagsClicked picks the store product by this
					// amount. Saving an amount other than 70, 220, 500 or 1500 leaves such a bag
					// with no purchase to start.
					NewGemPack1.GainingValue = ItemsAmount[i];
					NewGemPack1.PriceValue = ItemsPrice[i];
					NewGemPack1.DiscountedPrice = ItemsDiscountedPrice[i];
					NewGemPack1.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewGemPack1);
				break;

				case "GemPack2":
					ShopBagItem NewGemPack2 = ShopItems[5];
					if (ItemsPriceTypes[i] == "c")
						NewGemPack2.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewGemPack2.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewGemPack2.PriceCurrency = Currency.RealWorld;

					NewGemPack2.GainingValue = ItemsAmount[i];
					NewGemPack2.PriceValue = ItemsPrice[i];
					NewGemPack2.DiscountedPrice = ItemsDiscountedPrice[i];
					NewGemPack2.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewGemPack2);
				break;

				case "GemPack3":
					ShopBagItem NewGemPack3 = ShopItems[6];
					if (ItemsPriceTypes[i] == "c")
						NewGemPack3.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewGemPack3.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewGemPack3.PriceCurrency = Currency.RealWorld;

					NewGemPack3.GainingValue = ItemsAmount[i];
					NewGemPack3.PriceValue = ItemsPrice[i];
					NewGemPack3.DiscountedPrice = ItemsDiscountedPrice[i];
					NewGemPack3.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewGemPack3);
				break;

				case "GemPack4":
					ShopBagItem NewGemPack4 = ShopItems[7];
					if (ItemsPriceTypes[i] == "c")
						NewGemPack4.PriceCurrency = Currency.Coin;
					else if (ItemsPriceTypes[i] == "g")
						NewGemPack4.PriceCurrency = Currency.Gem;
					else if (ItemsPriceTypes[i] == "r")
						NewGemPack4.PriceCurrency = Currency.RealWorld;

					NewGemPack4.GainingValue = ItemsAmount[i];
					NewGemPack4.PriceValue = ItemsPrice[i];
					NewGemPack4.DiscountedPrice = ItemsDiscountedPrice[i];
					NewGemPack4.HasDiscount = ItemsHaveDiscount[i];

					MakeNewShopBagBtn(NewGemPack4);
				break;
			}
		}
		
	}



	/// <summary>
	/// Relies on the bag prefab's child order: child 0 holds the amount text, child 1 the reward
	/// icon, child 2 the price label with its icon as its own child 0, and child 3 the discount
	/// badge with its text as child 0.
	/// </summary>
	public void MakeNewShopBagBtn(ShopBagItem shopItem)
	{
		Transform BagBtn_trm = Instantiate(BuyBagPrefab_go).transform;
		BagBtn_trm.SetParent(BagsParent_trm);
		// SetParent keeps the world transform by default, which can change the local scale and
		// depth. Scale and z are reset so the button fits the layout.
		BagBtn_trm.localScale = new Vector3(1, 1, 1);
		BagBtn_trm.localPosition = new Vector3(BagBtn_trm.localPosition.x, BagBtn_trm.localPosition.y, 0);
		BagBtn_trm.GetComponent<Image>().sprite = shopItem.BagBtn_spt;
		BagBtn_trm.GetChild(0).GetComponent<Text>().text = (shopItem.GainingValue).ToString();
		// IsCoin picks only the reward icon; the price icon below follows PriceCurrency on its
		// own.
		if (shopItem.IsCoin)
			BagBtn_trm.GetChild(1).GetComponent<Image>().sprite = Coin_spt;
		else BagBtn_trm.GetChild(1).GetComponent<Image>().sprite = Gem_spt;

		// Real-world prices are shown as text with DataHandler.RealWordPriceCurrency appended and
		// the price icon hidden. Coin and gem prices show the number and turn the icon back on
		// with the matching sprite.
		switch (shopItem.PriceCurrency)
		{
			case Currency.RealWorld:
				LocalizationManager.Instance.SetManualText(BagBtn_trm.GetChild(2).GetComponent<PersianText>(), 
					shopItem.PriceValue + " " + DataHandler.RealWordPriceCurrency);
				BagBtn_trm.GetChild(2).GetChild(0).gameObject.SetActive(false);
				break;
			
			case Currency.Coin:
				LocalizationManager.Instance.SetManualText(BagBtn_trm.GetChild(2).GetComponent<PersianText>(), 
					shopItem.PriceValue.ToString());
				BagBtn_trm.GetChild(2).GetChild(0).gameObject.SetActive(true);
				BagBtn_trm.GetChild(2).GetChild(0).GetComponent<Image>().sprite = Coin_spt;
				break;

			case Currency.Gem:
				LocalizationManager.Instance.SetManualText(BagBtn_trm.GetChild(2).GetComponent<PersianText>(), 
					shopItem.PriceValue.ToString());
				BagBtn_trm.GetChild(2).GetChild(0).gameObject.SetActive(true);
				BagBtn_trm.GetChild(2).GetChild(0).GetComponent<Image>().sprite = Gem_spt;
				break;
		}

		// A discounted bag turns on the shared special-offer header and sets _hasDiscount; this
		// method only ever turns the header on. The badge shows DiscountedPrice followed by
		// DataHandler.RealWordPriceCurrency.
		if (shopItem.HasDiscount)
		{
			SpecialOfferHeader_go.SetActive(true);
			_hasDiscount = true;
			BagBtn_trm.GetChild(3).gameObject.SetActive(true);
			LocalizationManager.Instance.SetManualText(BagBtn_trm.GetChild(3).GetChild(0).GetComponent<PersianText>(), 
				shopItem.DiscountedPrice + " " + DataHandler.RealWordPriceCurrency);
		}
		else 
			BagBtn_trm.GetChild(3).gameObject.SetActive(false);

		
		// The lambda captures this call's own copy of shopItem, so each button buys the item it
		// was built for, with the settings it had at build time.
		BagBtn_trm.GetComponent<Button>().onClick.AddListener(() => {OnBuyBagsClicked(shopItem); });
	}


	/// <summary>
	/// Relies on the pack prefab's child order: child 0 is the price currency icon, child 1 the
	/// price text, and child 2 the discount badge with its text as child 0.
	/// </summary>
	public void MakeNewShopPackBtn(ChancyPack.EachPackInfo packInfo)
	{
		Transform PackBtn_trm = Instantiate(BuyPackPrefab_go).transform;
		PackBtn_trm.SetParent(BagsParent_trm);
		PackBtn_trm.localScale = new Vector3(1, 1, 1);
		PackBtn_trm.localPosition = new Vector3(PackBtn_trm.localPosition.x, PackBtn_trm.localPosition.y, 0);

		switch (packInfo.PackType)
		{
			case ChancyPack.PackTypes.Wooden:
				PackBtn_trm.GetComponent<Image>().sprite = WoodenPack_spt;
				break;

			case ChancyPack.PackTypes.Magic:
				PackBtn_trm.GetComponent<Image>().sprite = MagicPack_spt;
				break;

			case ChancyPack.PackTypes.Royal:
				PackBtn_trm.GetComponent<Image>().sprite = RoyalPack_spt;
				break;

			case ChancyPack.PackTypes.SuperSteam:
				PackBtn_trm.GetComponent<Image>().sprite = SuperSteamPack_spt;
				break;
		}

		// Any currency other than Coin shows the gem icon, which matches the gem balance check in
		// OnBuyPacksClicked.
		if (packInfo.PriceCurrency == ChancyPack.ValueTypes.Coin)
			PackBtn_trm.GetChild(0).GetComponent<Image>().sprite = Coin_spt;
		else PackBtn_trm.GetChild(0).GetComponent<Image>().sprite = Gem_spt;

		// Always shows the full price; the discounted figure goes only on the badge.
		PackBtn_trm.GetChild(1).GetComponent<Text>().text = packInfo.price.ToString();

		if (packInfo.HasDiscount)
		{
			SpecialOfferHeader_go.SetActive(true);
			_hasDiscount = true;
			PackBtn_trm.GetChild(2).gameObject.SetActive(true);
			PackBtn_trm.GetChild(2).GetChild(0).GetComponent<Text>().text = packInfo.DiscountedPrice.ToString();
		}
		else 
			PackBtn_trm.GetChild(2).gameObject.SetActive(false);

		
		// Each button's lambda keeps the packInfo passed to this call, so a click hands back the
		// pack the button was built from.
		PackBtn_trm.GetComponent<Button>().onClick.AddListener(() => { OnBuyPacksClicked(packInfo); });
	}





	/// <summary>
	/// Hides the shop animation coins, puts this bag's sprites on the animation images, stores the
	/// bag as CurrentShopItem and then branches on its price currency.
	/// </summary>
	public void OnBuyBagsClicked(ShopBagItem shopItem)
	{
		ShopAnimationManager.ShopAnimationManagerScript.Coins.SetActive(false);

		// When the animator is in "New State", the reward of the CurrentShopItem still stored from
		// the previous click is credited before the new bag replaces it, and the animation is
		// restarted and sent its Exit trigger.
		if (BuyCoinAndGemScript.ShopAnimator.GetCurrentAnimatorStateInfo(0).IsName ("New State")) 
		{
			if (CurrentShopItem.IsCoin)
				DataHandler.AddCoins(CurrentShopItem.GainingValue, false);
			else DataHandler.AddGems(CurrentShopItem.GainingValue);

			BuyCoinAndGemScript.ShopAnimator.Play(0);
			BuyCoinAndGemScript.ShopAnimator.SetTrigger ("Exit");
		}

		for (int i = 0; i < AnimationBags_img.Length; i++)
			AnimationBags_img[i].sprite = shopItem.AnimationBag_spt;

		if (shopItem.IsCoin)
			for (int i = 0; i < AnimationCoins_img.Length; i++)
				AnimationCoins_img[i].sprite = Coin_spt;
		else for (int i = 0; i < AnimationCoins_img.Length; i++)
				AnimationCoins_img[i].sprite = Gem_spt;

		// A discounted bag is checked and charged at its discounted price.
		if (shopItem.HasDiscount)
			shopItem.PriceValue = shopItem.DiscountedPrice;
		// Stored after the discount swap, so the balance checks and the later charge use the
		// discounted price. For example, PriceValue 550 with DiscountedPrice 400 and HasDiscount
		// set is stored as 400.
		CurrentShopItem = shopItem;


		switch (CurrentShopItem.PriceCurrency)
		{
			case Currency.RealWorld:
				// Real-world bags are matched to store products by reward amount: 70 maps to 0,
				// 220 to 1, 500 to 2 and 1500 to 3, and any other amount starts nothing. The
				// development-build flag skips the store and fires the Shopped trigger directly.
				switch (CurrentShopItem.GainingValue)
				{
					case 70:
						if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
							ShopAnimator.SetTrigger("Shopped");
						else InAppStore.Instance.purchaseProduct(0);
					break;

					case 220:
						if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
							ShopAnimator.SetTrigger("Shopped");
						else InAppStore.Instance.purchaseProduct(1);
					break;

					case 500:
						if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
							ShopAnimator.SetTrigger("Shopped");
						else InAppStore.Instance.purchaseProduct(2);
					break;

					case 1500:
						if (DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild)
							ShopAnimator.SetTrigger("Shopped");
						else InAppStore.Instance.purchaseProduct(3);
					break;

				}
				break;

			case Currency.Coin:
				// Enough coins opens the confirmation dialogue. Otherwise the popup gets the
				// shortfall: a price of 5000 with 3200 coins passes 1800 and 'c'. The cast drops
				// any fraction of the float price.
				if (DataHandler.Coins >= CurrentShopItem.PriceValue)
				{
					DialoguePopup.action = DialoguePopup.Actions.BuyCoinOrGems;
					dialoguePopup.SetActive(true);
				}
				else DataHandler.DataHandlerScript.
					ActiveNoMoneyPopup((int)CurrentShopItem.PriceValue - DataHandler.Coins, 'c');
					
				break;

			case Currency.Gem:
				// Same flow as coins, but checked against the gem balance and reported with 'g'.
				if (DataHandler.Gems >= CurrentShopItem.PriceValue)
				{
					DialoguePopup.action = DialoguePopup.Actions.BuyCoinOrGems;
					dialoguePopup.SetActive(true);
				}
				else DataHandler.DataHandlerScript.
					ActiveNoMoneyPopup((int)CurrentShopItem.PriceValue - DataHandler.Gems, 'g');

				break;
		}
	}

	/// <summary>
	/// Unlike bags, the balance check comes before the pack is stored, so CurrentPack is set only
	/// to a pack the player could afford when clicking. The discounted price is truncated to int
	/// before the check.
	/// </summary>
	public void OnBuyPacksClicked(ChancyPack.EachPackInfo packInfo)
	{
		// A discounted pack is checked and charged at its discounted price.
		if (packInfo.HasDiscount)
			packInfo.price = (int)packInfo.DiscountedPrice;
		if (packInfo.PriceCurrency == ChancyPack.ValueTypes.Coin)
		{
			if (DataHandler.Coins < packInfo.price)
			{
				DataHandler.DataHandlerScript.ActiveNoMoneyPopup(packInfo.price - DataHandler.Coins, 'c');
				return;
			}
		}
		else if (DataHandler.Gems < packInfo.price)
		{
			DataHandler.DataHandlerScript.ActiveNoMoneyPopup(packInfo.price - DataHandler.Gems, 'g');
			return;
		}



		CurrentPack = packInfo;


		DialoguePopup.action = DialoguePopup.Actions.BuyPack;
		dialoguePopup.SetActive(true);
	}





	/// <summary>
	/// Charges CurrentShopItem in its price currency and sets the Shopped animator bool; nothing
	/// here adds the bag's GainingValue. Coin and gem bags differ only in the confirmation sound,
	/// and in analytics, which is sent just for coin bags paid with gems. A RealWorld item only
	/// plays the sound, since neither price branch matches it.
	/// </summary>
	public void BuyCoinOrGem_OnYes() 
	{
		if (CurrentShopItem.IsCoin)
		{ 
			FMODUnity.RuntimeManager.PlayOneShot(BuyingCoinBagConfirmedSound_EventRef);

			if (CurrentShopItem.PriceCurrency == Currency.Coin)
			{
				ShopAnimator.SetBool("Shopped", true);
				DataHandler.DecreasingCoins((int)CurrentShopItem.PriceValue);
			}
			else if (CurrentShopItem.PriceCurrency == Currency.Gem)
			{
				ShopAnimator.SetBool("Shopped", true);
				DataHandler.DecreasingGems((int)CurrentShopItem.PriceValue);
				SendAnalytics.Instance.BoughtCoinPack(CurrentShopItem.GainingValue, (int)CurrentShopItem.PriceValue);
			}
		}
		else
		{
			FMODUnity.RuntimeManager.PlayOneShot(BuyingGemBagConfirmedSound_EventRef);

			if (CurrentShopItem.PriceCurrency == Currency.Coin)
			{
				ShopAnimator.SetBool("Shopped", true);
				DataHandler.DecreasingCoins((int)CurrentShopItem.PriceValue);
			}
			else if (CurrentShopItem.PriceCurrency == Currency.Gem)
			{
				ShopAnimator.SetBool("Shopped", true);
				DataHandler.DecreasingGems((int)CurrentShopItem.PriceValue);
			}
		}

	}

	/// <summary>
	/// Charges CurrentPack.price in coins, or in gems for any other currency, and reports the spend
	/// with 0 for coins and 1 for gems. It then adds the quest count for wooden and magic packs and
	/// hands the pack to GivePack. It has no balance check of its own and relies on the one in
	/// OnBuyPacksClicked.
	/// </summary>
	public void BuyPack_OnYes()
	{
		if (CurrentPack.PriceCurrency == ChancyPack.ValueTypes.Coin)
		{
			DataHandler.DecreasingCoins(CurrentPack.price);
			SendAnalytics.Instance.BuyingPackSink(CurrentPack.price, 0, CurrentPack.PackType.ToString());
		}
		else{
			DataHandler.DecreasingGems(CurrentPack.price);
			SendAnalytics.Instance.BuyingPackSink(CurrentPack.price, 1, CurrentPack.PackType.ToString());
		}

		switch (CurrentPack.PackType)
		{
			case ChancyPack.PackTypes.Wooden:
				QuestsController.Add_BuyWoodenBox();
			break;

			case ChancyPack.PackTypes.Magic:
				QuestsController.Add_BuyMagicBox();
			break;

			// Royal and SuperSteam packs add no quest count.
			case ChancyPack.PackTypes.Royal:
			break;

			case ChancyPack.PackTypes.SuperSteam:
			break;
		}

		ChancyPack.ChancyPackScript.GivePack(CurrentPack);
	}
}
