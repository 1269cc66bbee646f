/*
 * Drives the main scene's economy through a scripted player and checks the transcript it prints.
 * Each test writes a saved preferences file into a data directory and sends Play.Run a
 * newline-separated script of click, press, show, wait and quit commands. It then searches the
 * returned text. Many assertions match a "> show" echo followed by its answer, which ties each
 * value to the command that printed it and so also checks the order of events. Tests that restart
 * on one directory end the earlier run with quit, and Away can then move the saved exitTime back
 * before the next run.
 */
using System;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>The shop and the economy of the main scene (bags, chests, controls, agency, commercials), played from the start.</summary>
public class ShopTests
{
    /// <summary>A player past the tutorial (1000 coins and 50 gems to start), with these PlayerPrefs too.</summary>
    static string Player(string prefs = "")
    {
        string dir = Play.NewDataDir();
        // The JSON is built by hand. Each entry has a type and a value, and a string value is
        // itself JSON text, hence the escaped quotes inside it. The prefs argument goes just
        // before the closing brace, so it must begin with a comma, as Pref's output does. An empty
        // string leaves only the two base entries.
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
            "{\"username\":{\"type\":\"string\",\"value\":\"\\\"alice.smith\\\"\"},\"TutorialState\":{\"type\":\"int\",\"value\":5}" + prefs + "}");
        // The directory is returned so a test can run the game on it several times and see what
        // the earlier run saved.
        return dir;
    }

    /// <summary>What the player sees and the logs, less the sound device's lines (the live TV's clips play meanwhile).</summary>
    static string Run(string commands, string prefs = "", string dir = null)
    {
        // When dir is given, prefs is ignored, because the preferences were already written. The
        // kept lines are joined with "\n" again, so assertions that span a "> show" echo and its
        // answer still match.
        return string.Join("\n", Play.Run(dir ?? Player(prefs), commands).Split('\n').Where(line => !line.StartsWith("FMOD: ")));
    }

    /// <summary>The time away before the next start: the saved exit time set back by it.</summary>
    static void Away(string dir, TimeSpan away)
    {
        string file = Path.Combine(dir, "playerprefs.json");
        var prefs = JObject.Parse(File.ReadAllText(file));
        // exitTime's value is stored as JSON text, like every value in the file, so the shifted
        // time is serialized rather than assigned as a date. For example, a three-minute Away
        // saves an exit three minutes before the current UTC time. The indexer assumes an exitTime
        // entry already exists.
        prefs["exitTime"]["value"] = JsonConvert.SerializeObject(DateTime.UtcNow - away);
        // The whole object is written back, so every other saved entry is kept.
        File.WriteAllText(file, prefs.ToString());
    }

    /// <summary>
    /// Builds one entry with a leading comma, ready to append to Player's JSON. The value is raw
    /// JSON text: Pref("Coins", "int", "100") gives ,"Coins":{"type":"int","value":100}. A string
    /// value must arrive already quoted and escaped.
    /// </summary>
    static string Pref(string key, string type, string value)
    {
        return ",\"" + key + "\":{\"type\":\"" + type + "\",\"value\":" + value + "}";
    }

    /// <summary>The shop's buttons: 0-3 the chests (wooden, royal, magic, steam), 4-7 the coin bags, 8-11 the gem bags.</summary>
    static string Item(int i) { return "BuyCoinAndGem.BagsParent_trm.children[" + i + "]"; }

    /// <summary>
    /// Appended right after an action expected to be refused. Assertions then read the shortfall
    /// from NoMoneyPrice_txt.
    /// </summary>
    const string NoMoney = "show DataHandler.DataHandlerScript.NoMoneyPopup\nshow DataHandler.DataHandlerScript.NoMoneyPrice_txt\n";

    [Fact]
    public void TheShopOpensWithItsOffersAndClosesBackToThePage()
    {
        // No shop table is saved here, so the texts checked are the defaults: the amount and price
        // of coin bag 4, the price of gem bag 8 and the wooden chest's price, with the offer
        // header hidden.
        string output = Run(
            "click ShopDeactivationController.StartShopping\nshow ShopDeactivationController.ShopPage\nshow ShopDeactivationController.LivePage\n" +
            "show " + Item(4) + ".children[0].gameObject\nshow " + Item(4) + ".children[2].gameObject\nshow " + Item(8) + ".children[2].gameObject\n" +
            "show " + Item(0) + ".children[1].gameObject\nshow BuyCoinAndGem.SpecialOfferHeader_go\n" +
            "click ShopDeactivationController.EndShopping\nshow ShopDeactivationController.ShopPage\nshow ShopDeactivationController.LivePage\n");
        // Opening the shop must hide the live page and closing it must show it again. Matching the
        // echo between the two answers fixes which show printed which state.
        Assert.Contains("ShopDeactivationController.ShopPage: active\n> show ShopDeactivationController.LivePage\nShopDeactivationController.LivePage: inactive", output);
        Assert.Contains(".children[4].children[0].gameObject: active text=\"1500\"", output);
        Assert.Contains(".children[4].children[2].gameObject: active text=\"20\"", output);
        Assert.Contains(".children[8].children[2].gameObject: active text=\"4000 Toman\"", output);
        Assert.Contains(".children[0].children[1].gameObject: active text=\"7000\"", output);
        Assert.Contains("BuyCoinAndGem.SpecialOfferHeader_go: inactive", output);
        Assert.Contains("ShopDeactivationController.ShopPage: inactive\n> show ShopDeactivationController.LivePage\nShopDeactivationController.LivePage: active", output);
    }

    /// <summary>The server's shop table (stored by the loading scene) sets the discounts and their prices, which are charged.</summary>
    [Fact]
    public void TheServersDiscountPricesAreShownAndCharged()
    {
        // The two arrays have twelve entries, indexed like Item. Coin bag 4 is discounted to 15
        // gems, and the wooden chest to 900 coins. The wait 3 lets the bag's animation end before
        // the chest is pressed.
        string output = Run("click ShopDeactivationController.StartShopping\nshow BuyCoinAndGem.SpecialOfferHeader_go\nshow " + Item(4) + ".children[3].children[0].gameObject\n" +
            "press " + Item(4) + "\npress DialoguePopup.Yes_btn\nshow DataHandler.Gems\nwait 3\npress " + Item(0) + "\npress DialoguePopup.Yes_btn\nshow DataHandler.Coins\n",
            Pref("ShopVer", "int", "1") +
            Pref("ShopItemHasDiscount", "string", "\"[true,false,false,false,true,false,false,false,false,false,false,false]\"") +
            Pref("ShopItemDiscountPrice", "string", "\"[900,10000,400,600,15,50,300,550,4000,10000,20000,30000]\""));
        Assert.Contains("BuyCoinAndGem.SpecialOfferHeader_go: active", output);
        Assert.Contains(".children[4].children[3].children[0].gameObject: active text=\"15 Toman\"", output);
        // 50 starting gems less the 15-gem discount price leaves 35.
        Assert.Contains("DataHandler.Gems: 35\n", output);
        Assert.Contains("GameAnalytics: resource Sink 900 Coin (Pack: Wooden)", output);
        // 1000 starting coins plus the bag's 1500 coins, less the chest's 900-coin discount price,
        // gives 1600.
        Assert.Contains("DataHandler.Coins: 1600\n", output);
    }

    [Fact]
    public void ACoinBagBoughtWithGemsIsCreditedOnceWhenItsAnimationEnds()
    {
        // Bag 4 costs 20 gems and gives 1500 coins. Coins are shown right after the purchase,
        // after the wait and after the shop closes.
        string output = Run(
            "click ShopDeactivationController.StartShopping\npress " + Item(4) + "\nshow DialoguePopup.DiscriptionText_txt\npress DialoguePopup.Yes_btn\n" +
            "show DataHandler.Gems\nshow DataHandler.Coins\nwait 3\nshow DataHandler.Coins\nclick ShopDeactivationController.EndShopping\nshow DataHandler.Coins\n" +
            // Too few gems for the biggest bag (550): the no-money popup asks for the rest.
            "click ShopDeactivationController.StartShopping\npress " + Item(7) + "\nshow DialoguePopup.gameObject\n" + NoMoney);
        Assert.Contains("DialoguePopup.DiscriptionText_txt: \"Buy this item?\"", output);
        // 50 gems less the bag's 20.
        Assert.Contains("DataHandler.Gems: 30", output);
        // All three coin readings must be 1000 + 1500 = 2500. A second credit when the animation
        // ends or when the shop closes would make a later reading differ.
        Assert.Equal(3, Regex.Matches(output, "DataHandler.Coins: 2500\n").Count);
        Assert.Contains("DialoguePopup.gameObject: inactive", output);
        // The shortfall shown is the bag's 550-gem price less the 30 gems left, which is 520.
        Assert.Contains("NoMoneyPopup: active\n> show DataHandler.DataHandlerScript.NoMoneyPrice_txt\nDataHandler.DataHandlerScript.NoMoneyPrice_txt: \"520\"", output);
    }

    /// <summary>While a bought bag's animation plays, the shop's items take no press (a real-money bag pressed then is not
    /// credited); after it the store answers unpaid.</summary>
    [Fact]
    public void TheBagAnimationBlocksTheShopsItemsWhileItPlays()
    {
        // Gem bag 11 is pressed twice: once while bag 4's animation plays, and once after the
        // wait.
        string output = Run("click ShopDeactivationController.StartShopping\npress " + Item(4) + "\npress DialoguePopup.Yes_btn\npress " + Item(11) + "\n" +
            "wait 3\npress " + Item(11) + "\nwait 3\nshow DataHandler.Gems\nshow DataHandler.Coins\n");
        Assert.Contains(Item(11) + " is not interactable", output);
        // Only the second press reaches the store, which is why the call appears exactly once. Gem
        // bag 11 is reported as product 3, just as bag 8 is product 0 in the next test.
        Assert.Single(Regex.Matches(output, "InAppStore: purchase of product 3 not paid"));
        // Neither the refused press nor the unpaid one changes the balances left by bag 4.
        Assert.Contains("DataHandler.Gems: 30\n> show DataHandler.Coins\nDataHandler.Coins: 2500\n", output);
    }

    [Fact]
    public void GemsForRealMoneyGoToTheStoreWhichAnswersUnpaid()
    {
        // A real-money bag skips the confirmation popup, and the unpaid answer leaves the 50
        // starting gems untouched.
        string output = Run("click ShopDeactivationController.StartShopping\npress " + Item(8) + "\nwait 3\nshow DataHandler.Gems\nshow DialoguePopup.gameObject\n");
        Assert.Contains("InAppStore: purchase of product 0 not paid", output);
        Assert.Contains("DataHandler.Gems: 50\n", output);
        Assert.Contains("DialoguePopup.gameObject: inactive", output);
    }

    [Fact]
    public void AChestIsBoughtAndOpenedRewardByReward()
    {
        // The cheat raises the balance so the 7000-coin wooden chest can be bought.
        // GiveRewardsOneByOne is then clicked four times: the first click reveals the certain
        // reward, and the fourth closes the opening page back to the shop.
        string output = Run(
            "click CheatCodes.MoneyMakerBtn_onClicked\nclick ShopDeactivationController.StartShopping\npress " + Item(0) + "\npress DialoguePopup.Yes_btn\n" +
            "show DataHandler.Coins\nshow ChancyPack.OpenPackPage\nshow ShopDeactivationController.ShopPage\n" +
            "click ChancyPack.GiveRewardsOneByOne\nshow ChancyPack.RewardText\nshow DataHandler.Coins\n" +
            "click ChancyPack.GiveRewardsOneByOne\nclick ChancyPack.GiveRewardsOneByOne\nshow ChancyPack.WhatWasInside\n" +
            "click ChancyPack.GiveRewardsOneByOne\nshow ChancyPack.OpenPackPage\nshow ShopDeactivationController.ShopPage\n");
        Assert.Contains("GameAnalytics: resource Sink 7000 Coin (Pack: Wooden)", output);
        // 999994000 + 7000 = 1000000000, the balance after the cheat.
        Assert.Contains("DataHandler.Coins: 999994000\n", output);
        Assert.Contains("ChancyPack.OpenPackPage: active\n> show ShopDeactivationController.ShopPage\nShopDeactivationController.ShopPage: inactive", output);
        // A wooden chest holds two rewards: its certain one, 500 to 1000 coins, revealed on the first click, then a drawn one.
        int reward = int.Parse(Regex.Match(output, "ChancyPack.RewardText: \"(\\d+)\"").Groups[1].Value);
        // The revealed amount is read from the transcript because it is drawn at random. The next
        // assertion checks that exactly that amount was credited.
        Assert.InRange(reward, 500, 1000);
        Assert.Contains("DataHandler.Coins: " + (999994000 + reward) + "\n", output);
        Assert.Contains("ChancyPack.WhatWasInside: active", output);
        Assert.Contains("ChancyPack.OpenPackPage: inactive\n> show ShopDeactivationController.ShopPage\nShopDeactivationController.ShopPage: active", output);
    }

    [Fact]
    public void AChestAboveTheBalanceOpensTheNoMoneyPopup()
    {
        // 1000 starting coins against the 7000-coin chest: no confirmation and no opening page,
        // only the no-money popup.
        string output = Run("click ShopDeactivationController.StartShopping\npress " + Item(0) + "\nshow DialoguePopup.gameObject\nshow ChancyPack.OpenPackPage\n" + NoMoney);
        Assert.Contains("DialoguePopup.gameObject: inactive", output);
        Assert.Contains("ChancyPack.OpenPackPage: inactive", output);
        // The shortfall is 7000 - 1000 = 6000.
        Assert.Contains("NoMoneyPrice_txt: \"6000\"", output);
    }

    /// <summary>
    /// Switching the panel on is what loads its texts. Turning it off and on again is how the tests
    /// reopen it.
    /// </summary>
    const string Equipment = "click BuyEquipmentBtn.gameObject.SetActive on\n";
    /// <summary>
    /// The four texts read each time the equipment panel is checked.
    /// </summary>
    const string EquipmentPanel = "show BuyEquipmentBtn.ControlName_txt\nshow BuyEquipmentBtn.Level_txt\nshow BuyEquipmentBtn.GameplayDescriptions_txt\nshow BuyEquipmentBtn.Price_txt\n";

    [Fact]
    public void EquipmentIsUpgradedAndShownWithTheNewLevelsTextsOnReopen()
    {
        // Buys level 1 of the first equipment, then reopens the panel to see whether the texts
        // follow the new level.
        string output = Run(Equipment + EquipmentPanel + "click BuyEquipmentBtn.BuyEquipment\nshow DialoguePopup.PriceText_text\npress DialoguePopup.Yes_btn\n" +
            "show DataHandler.Coins\nclick BuyEquipmentBtn.gameObject.SetActive off\n" + Equipment + EquipmentPanel);
        Assert.Contains("ControlName_txt: \"Better Cameras\"\n> show BuyEquipmentBtn.Level_txt\nBuyEquipmentBtn.Level_txt: \"Level 1\"", output);
        Assert.Contains("GameplayDescriptions_txt: \"Each show wins 100 more fans.\"\n> show BuyEquipmentBtn.Price_txt\nBuyEquipmentBtn.Price_txt: \"200\"", output);
        Assert.Contains("DialoguePopup.PriceText_text: \"200\"", output);
        // 1000 - 200 = 800.
        Assert.Contains("DataHandler.Coins: 800", output);
        // Reopened at level 2: the level-3 row with its own effect amount, and the third cost.
        Assert.Contains("Level_txt: \"Level 2\"\n> show BuyEquipmentBtn.GameplayDescriptions_txt\nBuyEquipmentBtn.GameplayDescriptions_txt: \"Each show wins 150 more fans.\"\n" +
            "> show BuyEquipmentBtn.Price_txt\nBuyEquipmentBtn.Price_txt: \"400\"", output);
    }

    [Fact]
    public void EquipmentNeedsTheCoinsAndThePlayersLevelAndEndsFullyUpgraded()
    {
        string buyAgain = "click BuyEquipmentBtn.BuyEquipment\npress DialoguePopup.Yes_btn\n";
        // With 100 coins, the first item's 200-coin price is refused, leaving a shortfall of 100.
        // Three Next clicks reach an item that needs a higher player level. The cheat then pays
        // for two more levels of the first item, taking it from level 1 to level 3.
        string output = Run(Equipment + "click BuyEquipmentBtn.BuyEquipment\nshow DialoguePopup.gameObject\n" + NoMoney +
            "click BuyEquipmentBtn.NextBtnClicked\nclick BuyEquipmentBtn.NextBtnClicked\nclick BuyEquipmentBtn.NextBtnClicked\n" +
            "show BuyEquipmentBtn.BuyBtnText_txt\nshow BuyEquipmentBtn.Buy_btn.interactable\n" +
            "click CheatCodes.MoneyMakerBtn_onClicked\nclick BuyEquipmentBtn.gameObject.SetActive off\n" + Equipment + buyAgain + buyAgain + EquipmentPanel +
            "show BuyEquipmentBtn.ThematicDescriptions_txt\nshow BuyEquipmentBtn.BuyBtnText_txt\nshow BuyEquipmentBtn.Buy_btn.interactable\n",
            Pref("Coins", "int", "100"));
        Assert.Contains("DialoguePopup.gameObject: inactive", output);
        Assert.Contains("NoMoneyPrice_txt: \"100\"", output);
        Assert.Contains("BuyEquipmentBtn.BuyBtnText_txt: \"Requires level 3\"\n> show BuyEquipmentBtn.Buy_btn.interactable\nBuyEquipmentBtn.Buy_btn.interactable: false", output);
        // At level 3 the panel still shows the level-3 row's effect, as it did when the panel was
        // opened at level 2.
        Assert.Contains("Level_txt: \"Level 3\"\n> show BuyEquipmentBtn.GameplayDescriptions_txt\nBuyEquipmentBtn.GameplayDescriptions_txt: \"Each show wins 150 more fans.\"", output);
        Assert.Contains("BuyEquipmentBtn.ThematicDescriptions_txt: \"Sharp pictures keep viewers watching.\"", output);
        // At the last level the buy button shows "Fully upgraded" and stays disabled.
        Assert.Contains("BuyEquipmentBtn.BuyBtnText_txt: \"Fully upgraded\"\n> show BuyEquipmentBtn.Buy_btn.interactable\nBuyEquipmentBtn.Buy_btn.interactable: false", output);
    }

    /// <summary>A new player owns two lamps; a third and a speed are bought, and all of it lasts over a restart.</summary>
    [Fact]
    public void AFastForwardLampAndSpeedAreBoughtAndKept()
    {
        string dir = Player();
        // The run ends with quit so the lamps and speed are saved for the second run on the same
        // directory.
        string output = Run("wait 2\nshow FastForward.MaxActiveLamps\nshow FastForward.FilledLampsNo\n" +
            "click BuyFastForwardEquip.gameObject.SetActive on\nshow BuyFastForwardEquip.Price_txt\nclick BuyFastForwardEquip.BuyBtnClick\npress DialoguePopup.Yes_btn\n" +
            "show FastForward.MaxActiveLamps\nshow FastForward.FilledLampsNo\nshow DataHandler.Coins\n" +
            "click BuyFastForwardEquip.NextBtnClick\nshow BuyFastForwardEquip.Price_txt\nclick BuyFastForwardEquip.BuyBtnClick\npress DialoguePopup.Yes_btn\n" +
            "show FastForward.StopTime\nshow BuyFastForwardEquip.SpeedUpdateNo\nshow DataHandler.Coins\nshow BuyFastForwardEquip.BuyBtnText_txt\nquit\n", dir: dir);
        Assert.Contains("FastForward.MaxActiveLamps: 2\n> show FastForward.FilledLampsNo\nFastForward.FilledLampsNo: 2", output);
        Assert.Contains("BuyFastForwardEquip.Price_txt: \"300\"", output);
        // The third lamp costs 300, leaving 700, and it is already filled.
        Assert.Contains("FastForward.MaxActiveLamps: 3\n> show FastForward.FilledLampsNo\nFastForward.FilledLampsNo: 3\n> show DataHandler.Coins\nDataHandler.Coins: 700", output);
        Assert.Contains("BuyFastForwardEquip.Price_txt: \"200\"", output);
        // The speed costs 200, leaving 500.
        Assert.Contains("FastForward.StopTime: 1\n> show BuyFastForwardEquip.SpeedUpdateNo\nBuyFastForwardEquip.SpeedUpdateNo: 2\n> show DataHandler.Coins\nDataHandler.Coins: 500", output);
        // The next speed needs level 2.
        Assert.Contains("BuyFastForwardEquip.BuyBtnText_txt: \"Requires level 2\"", output);
        // The second run reads the saved state back without buying anything.
        output = Run("wait 2\nshow FastForward.MaxActiveLamps\nshow FastForward.FilledLampsNo\nshow FastForward.StopTime\n", dir: dir);
        Assert.Contains("FastForward.MaxActiveLamps: 3\n> show FastForward.FilledLampsNo\nFastForward.FilledLampsNo: 3\n> show FastForward.StopTime\nFastForward.StopTime: 1\n", output);
    }

    [Fact]
    public void AnInvestmentRaisesTheDailyIncomePaidAtTheDaysEnd()
    {
        // The investment is bought once. The long wait then reaches the day's end, where the daily
        // income is paid.
        string output = Run("click InvestmentsControl.gameObject.SetActive on\nshow InvestmentsControl.ControlName_txt\nclick InvestmentsControl.BuyBtnClick\npress DialoguePopup.Yes_btn\n" +
            "show DataHandler.DailyIncomeInvestment\nshow DataHandler.Coins\nshow InvestmentsControl.BuyBtnText_txt\nshow InvestmentsControl.Buy_btn.interactable\nwait 1440\nshow DataHandler.Coins\n");
        Assert.Contains("InvestmentsControl.ControlName_txt: \"Corner Shop Ads\"", output);
        // The 300-coin price leaves 700, and the daily income becomes 50.
        Assert.Contains("DataHandler.DailyIncomeInvestment: 50\n> show DataHandler.Coins\nDataHandler.Coins: 700", output);
        Assert.Contains("InvestmentsControl.BuyBtnText_txt: \"Bought\"\n> show InvestmentsControl.Buy_btn.interactable\nInvestmentsControl.Buy_btn.interactable: false", output);
        Assert.Contains("PlayerInformation:GotCoinsFromInvestments = 50", output);
        // 700 plus the day's 50 in income.
        Assert.Contains("DataHandler.Coins: 750", output);
    }

    [Fact]
    public void ABoosterIsPaidForCountsDownAndEnds()
    {
        // Pressing the booster's button opens the popup's ad variant with the price. Yes pays the
        // price in coins instead of watching the ad.
        string output = Run("click BoostersControl.gameObject.SetActive on\nshow BoostersControl.BuyBtnText_txt\npress BoostersControl.Buy_btn\nshow DialoguePopup.AdPopup\n" +
            "show DialoguePopup.AdPriceText_text\npress DialoguePopup.Yes_btn\nshow DataHandler.Coins\nshow BoostersControl.GameplayDescriptions_txt\nshow BoostersControl.BuyBtnText_txt\n" +
            "show PlayTelecast.GainCoinPercentage\nwait 1800\nshow DataHandler.BoosterItems[0].IsActive\nshow PlayTelecast.GainCoinPercentage\n");
        Assert.Contains("BoostersControl.BuyBtnText_txt: \"Activate booster\"", output);
        Assert.Contains("DialoguePopup.AdPopup: active\n> show DialoguePopup.AdPriceText_text\nDialoguePopup.AdPriceText_text: \"100\"", output);
        Assert.Contains("DataHandler.Coins: 900", output);
        Assert.Contains("BoostersControl.GameplayDescriptions_txt: \"Earn 20% more coins\"", output);
        // The countdown starts just under 30 minutes. The last digit is left open because time
        // passes between the purchase and the show. The text ends with a space.
        Assert.Matches("BoostersControl.BuyBtnText_txt: \"Active for 29:5\\d \"", output);
        Assert.Contains("PlayTelecast.GainCoinPercentage: 20\n", output);
        // After the wait the booster has ended and the coin bonus is back to 0.
        Assert.Contains("DataHandler.BoosterItems[0].IsActive: false\n> show PlayTelecast.GainCoinPercentage\nPlayTelecast.GainCoinPercentage: 0", output);
    }

    /// <summary>A coin booster bought at 08:00 ends during three minutes away (three in-game hours); the 11:00 show, aired after, earns no bonus.</summary>
    [Fact]
    public void ABoosterThatEndsWhileAwayAddsNothingAfter()
    {
        string dir = Player();
        // The first run buys the booster by calling the click handlers directly, then quits so the
        // exit time is saved for Away to shift.
        Run("wait 2\nclick BoostersControl.gameObject.SetActive on\nclick BoostersControl.BuyBtnClick\nclick DialoguePopup.OnYes\nquit\n", dir: dir);
        Away(dir, TimeSpan.FromMinutes(3));
        string output = Run("wait 200\nshow DataHandler.BoosterItems[0].IsActive\nshow DataHandler.today_schedule[5].FinalView\nshow DataHandler.today_schedule[5].CoinReward\n", dir: dir);
        Assert.Contains("DataHandler.BoosterItems[0].IsActive: false", output);
        // News pays FinalView * MaxIncome (1000) / MaxView (25000) coins, without the booster's 20 percent.
        int view = int.Parse(Regex.Match(output, "FinalView: (\\d+)").Groups[1].Value);
        // Integer division matches the game's rounding. For example, a FinalView of 12500 pays
        // 12500 * 1000 / 25000 = 500, and with the booster's bonus the reward would be higher.
        Assert.Contains("DataHandler.today_schedule[5].CoinReward: " + view * 1000 / 25000 + "\n", output);
    }

    /// <summary>A quest to activate boosters: unpaid, the booster stays off and the quest does not move; an ad activates it.</summary>
    [Fact]
    public void AnUnpaidBoosterGivesNoQuestProgressAndAnAdActivatesIt()
    {
        // The quest JSON is escaped twice because it sits inside a string preference: CType 12
        // with a target of 3. It fills slot 1 of ActiveQuests, and slot 0 is null.
        const string quest = "{\\\"IsSpecialQuest\\\":false,\\\"FinalValue1\\\":3,\\\"CType\\\":12}";
        string output = Run("click BoostersControl.gameObject.SetActive on\npress BoostersControl.Buy_btn\npress DialoguePopup.Yes_btn\n" + NoMoney +
            "show DataHandler.BoosterItems[0].IsActive\nshow QuestsController.ActiveQuests[1].ValueCounter1\n" +
            "press BoostersControl.Buy_btn\npress DialoguePopup.AdButton\nshow DataHandler.BoosterItems[0].IsActive\nshow DataHandler.Coins\nshow QuestsController.ActiveQuests[1].ValueCounter1\n",
            Pref("Coins", "int", "50") + Pref("IsTutorialCompleted", "string", "\"true\"") + Pref("ActiveQuests", "string", "\"[null," + quest + "]\"") +
            Pref("QuestsIsDone", "string", "\"[false,false]\"") + Pref("QuestsIsClaimed", "string", "\"[false,false]\""));
        // 50 coins against the 100-coin booster leaves a shortfall of 50.
        Assert.Contains("NoMoneyPrice_txt: \"50\"", output);
        Assert.Contains("DataHandler.BoosterItems[0].IsActive: false\n> show QuestsController.ActiveQuests[1].ValueCounter1\nQuestsController.ActiveQuests[1].ValueCounter1: 0", output);
        Assert.Contains("Tapsell: showing ad", output);
        // The ad turns the booster on without spending coins, and the quest counter moves from 0
        // to 1.
        Assert.Contains("DataHandler.BoosterItems[0].IsActive: true\n> show DataHandler.Coins\nDataHandler.Coins: 50\n> show QuestsController.ActiveQuests[1].ValueCounter1\nQuestsController.ActiveQuests[1].ValueCounter1: 1", output);
    }

    [Fact]
    public void EquipmentIsPickedForATelecastUpToTheCap()
    {
        // The cheat pays for items 1 and 2. Next moves past the first item before each purchase.
        // In the studio, three items are selected against a cap of two, the popup is left to
        // close, and then item 1 is clicked again.
        string output = Run("click CheatCodes.MoneyMakerBtn_onClicked\n" + Equipment + "click BuyEquipmentBtn.NextBtnClicked\nclick BuyEquipmentBtn.BuyEquipment\npress DialoguePopup.Yes_btn\n" +
            "click BuyEquipmentBtn.NextBtnClicked\nclick BuyEquipmentBtn.BuyEquipment\npress DialoguePopup.Yes_btn\nclick Studio.gameObject.SetActive on\n" +
            "show SelectEquipment[1].EquipmentName\nshow SelectEquipment[1].Price\nclick SelectEquipment[0].SelectThisEquipment\nclick SelectEquipment[1].SelectThisEquipment\n" +
            "show Studio.SelectedUpgradesList\nshow Studio.NoMoreUpgradesPopUp\nclick SelectEquipment[2].SelectThisEquipment\nshow Studio.SelectedUpgradesList\n" +
            "wait 4\nshow Studio.NoMoreUpgradesPopUp\nclick SelectEquipment[1].SelectThisEquipment\nshow Studio.SelectedUpgradesList\n");
        Assert.Contains("SelectEquipment[1].EquipmentName: \"Studio Lights\"\n> show SelectEquipment[1].Price\nSelectEquipment[1].Price: \"30\"", output);
        // The second pick reaches the cap, and the popup already shows.
        Assert.Contains("Studio.SelectedUpgradesList: [0, 1]\n> show Studio.NoMoreUpgradesPopUp\nStudio.NoMoreUpgradesPopUp: active", output);
        // A third pick past the cap leaves the list unchanged.
        Assert.Contains("SelectThisEquipment\n> show Studio.SelectedUpgradesList\nStudio.SelectedUpgradesList: [0, 1]\n", output);
        Assert.Contains("Studio.NoMoreUpgradesPopUp: inactive", output);
        // Clicking an already selected item removes it from the list.
        Assert.Contains("Studio.SelectedUpgradesList: [0]\n", output);
    }

    /// <summary>
    /// A bought shelf hides its item and shows the empty slot in its place.
    /// </summary>
    const string Shelf = "show AgencyPage.AgencyItemsGO[0]\nshow AgencyPage.EmptyItems[0]\n";

    [Fact]
    public void AShowBoughtFromTheAgencyGoesToTheArchive()
    {
        // The first shelf's name and cost are read from the transcript, so the test does not
        // depend on which show the agency offers.
        string output = Run("show AgencyPage.ItemsTeles[0].TelecastName\nshow AgencyPage.ItemsTeles[0].Cost\nshow DataHandler.archives.Count\nclick AgencyPage.ItemClicked 0\n" +
            "show DialoguePopup.PriceText_text\npress DialoguePopup.Yes_btn\nshow DataHandler.archives.Count\nshow DataHandler.archives[0].TelecastName\nshow DataHandler.Coins\n" + Shelf);
        // The capture keeps the quotes, so it can be pasted directly into the expected line.
        string name = Regex.Match(output, "AgencyPage.ItemsTeles\\[0\\].TelecastName: (\"[^\"]+\")").Groups[1].Value;
        int cost = int.Parse(Regex.Match(output, "AgencyPage.ItemsTeles\\[0\\].Cost: (\\d+)").Groups[1].Value);
        Assert.Contains("DialoguePopup.PriceText_text: \"" + cost + "\"", output);
        Assert.Contains("DataHandler.archives.Count: 4\n", output);
        // The new show is inserted at index 0 of the archive, and the count goes from 4 to 5.
        Assert.Contains("DataHandler.archives.Count: 5\n> show DataHandler.archives[0].TelecastName\nDataHandler.archives[0].TelecastName: " + name, output);
        Assert.Contains("DataHandler.Coins: " + (1000 - cost), output);
        Assert.Contains("AgencyPage.AgencyItemsGO[0]: inactive\n> show AgencyPage.EmptyItems[0]\nAgencyPage.EmptyItems[0]: active", output);
    }

    [Fact]
    public void TheAgencyRefusesAFullArchiveAndAShowAboveTheBalance()
    {
        // With 100 coins the first show is refused. After the cheat, two purchases fill the
        // archive to 6, so a third click opens the full-archive popup instead of the confirmation.
        string output = Run("click AgencyPage.ItemClicked 0\nshow DialoguePopup.gameObject\n" + NoMoney + "show AgencyPage.ArchiveIsFullPopup\n" +
            "click CheatCodes.MoneyMakerBtn_onClicked\nclick AgencyPage.ItemClicked 0\npress DialoguePopup.Yes_btn\nclick AgencyPage.ItemClicked 1\npress DialoguePopup.Yes_btn\n" +
            "click AgencyPage.ItemClicked 2\nshow DialoguePopup.gameObject\nshow AgencyPage.ArchiveIsFullPopup\nshow DataHandler.archives.Count\n" +
            "wait 4\nshow AgencyPage.ArchiveIsFullPopup\n",
            Pref("Coins", "int", "100"));
        Assert.Contains("DialoguePopup.gameObject: inactive\n> show DataHandler.DataHandlerScript.NoMoneyPopup\nDataHandler.DataHandlerScript.NoMoneyPopup: active", output);
        // Only a positive shortfall is required, because the show's cost varies.
        Assert.Matches("NoMoneyPrice_txt: \"[1-9]\\d*\"", output);
        Assert.Contains("DialoguePopup.gameObject: inactive\n> show AgencyPage.ArchiveIsFullPopup\nAgencyPage.ArchiveIsFullPopup: active", output);
        Assert.Contains("DataHandler.archives.Count: 6\n", output);
        // The search starts after the wait command, so the popup's earlier "active" line cannot
        // satisfy it and the hiding is checked only after the wait.
        Assert.Contains("AgencyPage.ArchiveIsFullPopup: inactive\n", output.Substring(output.IndexOf("> wait 4")));
    }

    [Fact]
    public void AnEmptyShelfIsRefilledWithGems()
    {
        // A shelf is emptied by a purchase, then refilled from its empty slot. The empty slot is
        // clicked again to check that a second refill is not offered.
        string output = Run("click AgencyPage.ItemClicked 0\npress DialoguePopup.Yes_btn\n" + Shelf + "click AgencyPage.EmptyItemClicked 0\nshow DialoguePopup.PriceText_text\n" +
            "press DialoguePopup.Yes_btn\nshow DataHandler.Gems\n" + Shelf + "show AgencyPage.IsEmpty\nclick AgencyPage.EmptyItemClicked 0\nshow DialoguePopup.gameObject\n");
        Assert.Contains("AgencyPage.AgencyItemsGO[0]: inactive\n> show AgencyPage.EmptyItems[0]\nAgencyPage.EmptyItems[0]: active", output);
        // The refill costs 10 gems: 50 - 10 = 40.
        Assert.Contains("DialoguePopup.PriceText_text: \"10\"", output);
        Assert.Contains("DataHandler.Gems: 40", output);
        Assert.Contains("AgencyPage.AgencyItemsGO[0]: active\n> show AgencyPage.EmptyItems[0]\nAgencyPage.EmptyItems[0]: inactive", output);
        // What is saved for the shelf: shown, not empty, so it is there again after a restart.
        Assert.Contains("AgencyPage.IsEmpty: [false, false, false]", output);
        // A shelf is refilled once a day.
        Assert.Contains("DialoguePopup.gameObject: inactive", output);
    }

    [Fact]
    public void AShelfRestockedByANewDayStaysStockedOverARestart()
    {
        string dir = Player();
        // Play.Run is called directly, and quit saves the emptied shelf.
        Play.Run(dir, "click AgencyPage.ItemClicked 0\npress DialoguePopup.Yes_btn\nquit\n");
        // A day away: the agency's day is over at the next start, which restocks the shelves.
        Away(dir, TimeSpan.FromDays(1));
        // This run only looks at the shelf and quits, which saves the restocked state.
        Assert.Contains("AgencyPage.AgencyItemsGO[0]: active", Play.Run(dir, Shelf + "quit\n"));
        // A third start with no time away must still find the shelf stocked.
        string output = Play.Run(dir, Shelf);
        Assert.Contains("AgencyPage.AgencyItemsGO[0]: active", output);
        Assert.Contains("AgencyPage.EmptyItems[0]: inactive", output);
    }

    [Fact]
    public void ACommercialOfferIsDeclinedSpedUpAndTaken()
    {
        string dir = Player();
        // The script turns the dialogue popup on itself before pressing Yes or choosing the ad
        // after each pay request.
        string output = Run("show CommercialSugestion.MyHourText\nshow CommercialSugestion.RewardText\nclick CommercialSugestion.TakeCommercialPopup\nshow DialoguePopup.gameObject\n" +
            "press DialoguePopup.NO_btn\nshow CommercialSugestion.CommercialIsReady\nshow CommercialSugestion.MyMinuteText\nshow CommercialSugestion.GemCostText\n" +
            "click CommercialSugestion.PayGemToSeeCommercial\nclick DialoguePopup.gameObject.SetActive on\npress DialoguePopup.Yes_btn\nshow DataHandler.Gems\nshow CommercialSugestion.CommercialIsReady\n" +
            "click CommercialSugestion.TakeCommercialPopup\npress DialoguePopup.Yes_btn\nshow DataHandler.archives.Count\nshow DataHandler.archives[0].category.CatName\n" +
            "show DataHandler.TotalTakenCommercial\nshow CommercialSugestion.CommercialIsReady\n" +
            "click CommercialSugestion.PayGemToSeeCommercial\nclick DialoguePopup.gameObject.SetActive on\nclick DialoguePopup.OnAd\nshow CommercialSugestion.MyMinuteText\n", dir: dir);
        // The first session's offer is ready at once.
        Assert.Contains("CommercialSugestion.MyHourText: \"Ready\"", output);
        Assert.Contains("DialoguePopup.gameObject: active", output);
        // Declined: the hour's wait starts again.
        Assert.Contains("CommercialSugestion.CommercialIsReady: false\n> show CommercialSugestion.MyMinuteText\nCommercialSugestion.MyMinuteText: \"59\"", output);
        // Skipping the rest of the wait costs 11 gems, and 50 - 11 = 39.
        Assert.Contains("CommercialSugestion.GemCostText: \"11\"", output);
        Assert.Contains("DataHandler.Gems: 39\n> show CommercialSugestion.CommercialIsReady\nCommercialSugestion.CommercialIsReady: true", output);
        // A taken offer is added at the front of the archive under the Commercials category,
        // taking the count from 4 to 5.
        Assert.Contains("DataHandler.archives.Count: 5\n> show DataHandler.archives[0].category.CatName\nDataHandler.archives[0].category.CatName: Commercials", output);
        Assert.Contains("DataHandler.TotalTakenCommercial: 1\n> show CommercialSugestion.CommercialIsReady\nCommercialSugestion.CommercialIsReady: false", output);
        // An ad takes 30 minutes off the wait.
        Assert.Contains("Tapsell: showing ad", output);
        // The wait falls from 59 to 29 minutes.
        Assert.Contains("CommercialSugestion.MyMinuteText: \"29\"", output);
        // After a restart the wait and the ad window go on.
        string restart = Run("show CommercialSugestion.CommercialIsReady\nshow DataHandler.NumberOfWatchedAds\n", dir: dir);
        Assert.Contains("CommercialSugestion.CommercialIsReady: false\n> show DataHandler.NumberOfWatchedAds\nDataHandler.NumberOfWatchedAds: 1", restart);
    }

    [Fact]
    public void RewardCoinsGemsAndFansFlyToTheHeaderAndReturnToTheirPools()
    {
        // The coin, fan and gem pools hold 10 objects each, and the flying ones return to the
        // available lists once the wait is over.
        string output = Run("click CoinsParentBehaviour.StartCoinsAndFanBehaviour false 30 50 100 100\nshow CoinsParentBehaviour.UnAvailableCoins.Count\nshow CoinsParentBehaviour.UnAvailableFans.Count\n" +
            "wait 3\nshow CoinsParentBehaviour.AvailableCoins.Count\nshow CoinsParentBehaviour.AvailableFans.Count\nshow DataHandler.CoinsParticleSystem.isPlaying\n" +
            // The largest amount is 0 (an empty table): the whole pool flies, and it ends.
            "click CoinsParentBehaviour.StartGemBehavior 5 0\nshow CoinsParentBehaviour.UnAvailableGems.Count\nwait 3\nshow CoinsParentBehaviour.AvailableGems.Count\n" +
            "show DataHandler.GemsParticleSystem.isPlaying\n");
        // Five coins and three fans are in flight right after the start.
        Assert.Contains("CoinsParentBehaviour.UnAvailableCoins.Count: 5\n> show CoinsParentBehaviour.UnAvailableFans.Count\nCoinsParentBehaviour.UnAvailableFans.Count: 3", output);
        Assert.Contains("CoinsParentBehaviour.AvailableCoins.Count: 10\n> show CoinsParentBehaviour.AvailableFans.Count\nCoinsParentBehaviour.AvailableFans.Count: 10", output);
        Assert.Contains("DataHandler.CoinsParticleSystem.isPlaying: true", output);
        // With the largest amount at 0, all 10 gems fly.
        Assert.Contains("CoinsParentBehaviour.UnAvailableGems.Count: 10", output);
        Assert.Contains("CoinsParentBehaviour.AvailableGems.Count: 10\n> show DataHandler.GemsParticleSystem.isPlaying\nDataHandler.GemsParticleSystem.isPlaying: true", output);
    }
}
