/*
 * Runs the studio screen where the player builds a telecast from a category, an episode count, an
 * episode length and optional equipment. It shows the projected cost, production time and star
 * rating, then pays to start production in the chosen studio. Each selection handler calls
 * EntryCalculations before changing its field and ExitCalculations after it, so the labels, stars
 * and button states follow the current choices. SetUpgrades keeps running equipment totals that
 * both calculations read. SaveAndCreatNewTelecast recomputes the totals once more, charges the
 * coins and appends a StudioTelecast record to a static list. OnEnable derives each category's
 * level from how many telecasts were made in it, and SetCatagory turns that level into extra
 * views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

/// <summary>
/// Awake stores the latest instance in the static StudioScript field. The static lists and flags
/// below are not tied to any one instance and are reached as Studio members.
/// </summary>
public class Studio : MonoBehaviour
{


    #region Variebles
    /*-------------------------------Game Design Parameter--------------------------------*/
    [Header("Game Design Parameter")]
    public float GemsForLesThan1Min = 1;
    /// <summary>
    /// Awake replaces these gem values, along with the curve parameters below, with saved values
    /// when saved data holds GemsForLesThan1Min.
    /// </summary>
    public float GemsForLesThan1Hour = 20;
    public float GemsForLesThan1Day = 260;
    public float GemsForLesThan1Week = 1000;
    /// <summary>
    /// Holds the equipment indices currently toggled on for this telecast. SetUpgrades adds and
    /// removes entries and compares the count with MaxNumberOfUpgrades, and the count is sent to
    /// analytics on save.
    /// </summary>
    public List<int> SelectedUpgradesList = new List<int>();
    /// <summary>
    /// The view and time bounds and the exponent below define the production-time curve T = MinT +
    /// (V - MinV)^G * (MaxT - MinT) / (MaxV - MinV)^G, which both calculation methods use. With
    /// these defaults a view of 3000 gives 30 and a view of 23625 gives 28800. The result is
    /// displayed as hours and minutes, so it is treated as seconds. MaxVForRequiredTime also scales
    /// the star formula.
    /// </summary>
    public int MaxVForRequiredTime = 23625;
    public int MinVForRequiredTime = 3000;
    public int MaxTForRequiredTime = 28800;
    public int MinTForRequiredTime = 30;
    /// <summary>
    /// An exponent above 1 makes the time grow faster than linearly toward the top of the view
    /// range.
    /// </summary>
    public float GForRequiredTime = 1.3f;


    /*-------------------------------UI Variebles--------------------------------*/

    [FMODUnity.EventRef]
    public string ProgramMakeInt;
    /// <summary>
    /// SaveAndCreatNewTelecast closes this popup once a production starts.
    /// </summary>
    public GameObject NewTelecastPopup;
    public PersianText ChannelNameInStudio;
    public static List<int> PayToFinishStudios = new List<int>();
    /// <summary>
    /// Hidden at the start of every EntryCalculations. ExitCalculations shows it again when the
    /// displayed cost is higher than the coins.
    /// </summary>
    public GameObject NoMoneyPopUp;
    public Text NoMoneyText;
    /// <summary>
    /// SetUpgrades shows this popup when the upgrade cap is reached and hides it again four seconds
    /// later.
    /// </summary>
    public GameObject NoMoreUpgradesPopUp;
    /// <summary>
    /// Template copied once per equipment item into EquipmentParent by Awake or OnEnable.
    /// </summary>
    public GameObject EquipmentSample;
    /// <summary>
    /// Moved after the equipment copies so it comes last. OnEnable hides it early in the tutorial
    /// or once everything is bought.
    /// </summary>
    public GameObject BuyEquipmentButtonInNewTelecast;
    public Transform EquipmentParent;
    /// <summary>
    /// Every production started here is appended in SaveAndCreatNewTelecast. Because the list is
    /// static, it outlives this instance.
    /// </summary>
    public static List<Studio.StudioTelecast> StudioTelecstsList = new List<Studio.StudioTelecast>();

    [Header("UI Elements")]
    public Text CoinsText;
    /// <summary>
    /// TimeText shows the time as hours and minutes. CostText shows the total cost computed by
    /// ExitCalculations.
    /// </summary>
    public Text TimeText;
    public Text CostText;
    public PersianText TelecastNameText;
    /// <summary>
    /// Awake shows this object only after the tutorial is complete.
    /// </summary>
    public GameObject BuyNewStudioGameObject;

    /// <summary>
    /// OnEnable makes each button interactable once the player's level reaches that category's
    /// unlock level.
    /// </summary>
    [Header("Each category button")]
    public Button NEWSButton;
    public Button SportButton;
    public Button CookingButton;
    public Button CartoonButton;
    public Button MusicButton;
    public Button GameShowButton;

    /// <summary>
    /// OnEnable fills only the Sport, Music and GameShow texts. It uses the localized "Requires
    /// level" string with the unlock level put in place of "$".
    /// </summary>
    [Header("Each category unlock level text")]
    public PersianText NEWSUnlockLevelText;
    public PersianText SportUnlockLevelText;
    public PersianText CookingUnlockLevelText;
    public PersianText CartoonUnlockLevelText;
    public PersianText MusicUnlockLevelText;
    public PersianText GameShowUnlockLevelText;

    /// <summary>
    /// OnEnable hides only the Sport, Music and GameShow effects, when those categories unlock.
    /// </summary>
    [Header("Each category lock effect")]
    public GameObject NEWSLockEffect;
    public GameObject CookingLockEffect;
    public GameObject CartoonLockEffect;
    public GameObject SportLockEffect;
    public GameObject MusicLockEffect;
    public GameObject GameShowLockEffect;

    /// <summary>
    /// Awake writes each category's base cost into the six category texts. SetCatagory rewrites the
    /// length and episode texts as coin amounts for the chosen category.
    /// </summary>
    [Header("Each category cost text")]
    public Text NEWSCostText;
    public Text SportCostText;
    public Text CookingCostText;
    public Text CartoonCostText;
    public Text MusicCostText;
    public Text GameShowCostText;
    public Text Length1CostText;
    public Text Length2CostText;
    public Text Length3CostText;
    public Text Episodes3CostText;
    public Text Episodes5CostText;
    public Text Episodes7CostText;
    public Text Episodes10CostText;

    /// <summary>
    /// OnEnable sets these. Each text shows a category level, and each scrollbar size shows
    /// progress toward the next level threshold, or 1 when every threshold is passed.
    /// </summary>
    [Header("Each category level")]
    public Text NEWSLevelText;
    public Text CookingLevelText;
    public Text SportLevelText;
    public Text CartoonLevelText;
    public Text MusicLeveTextl;
    public Text GameShowLevelText;
    public Scrollbar NEWSLevelSlider;
    public Scrollbar CookingLevelSlider;
    public Scrollbar SportLevelSlider;
    public Scrollbar CartoonLevelSlider;
    public Scrollbar MusicLevelSlider;
    public Scrollbar GameShowLevelSlider;

    /// <summary>
    /// The category arrays are indexed by AnimationEditor.EffectIndex as SetCatagory sets it: 0
    /// NEWS, 1 Cooking, 2 Cartoon, 3 Sport, 4 Music, 5 GameShow. BackSprite[0] is the unselected
    /// background and BackSprite[1] the selected one.
    /// </summary>
    [Header("Each category select effect")]
    public Sprite[] BackSprite;
    public Image[] CategoriesBackImage;
    public Image[] CategoriesSliderImage;
    public Color SliderSelect;
    public Image[] CategoriesIconImage;
    public Sprite[] CategoriesDisableIconSprite;
    public Sprite[] CategoriesEnableIconSprite;
    /// <summary>
    /// The three length slots stand for lengths 1, 2 and 3. The four episode slots stand for 3, 5,
    /// 7 and 10 episodes.
    /// </summary>
    public Image[] LengthImages;
    public Image[] LengthIconImages;
    public Sprite[] LengthDisableIcon;
    public Sprite[] LengthEnableIcon;
    public Image[] EpisodesImage;
    public Image[] EpisodesIconImage;
    public Sprite[] EpisodesDisableIcon;
    public Sprite[] EpisodesEnableIcon;
    /// <summary>
    /// Set to true whenever an episode count or a length is chosen.
    /// </summary>
    public static bool LengthSelected = false;
    public static bool EpisodesSelected = false;


    /*--------------------------------Hidden logic varebl----------------------*/
    private Image[] PopUpStarsImage = new Image[5];
    /// <summary>
    /// Holds the percent time reductions from selected type-3 equipment, one entry per item. Each
    /// is applied in turn to the already reduced time and rounded up. Example: 10 and 5 on 1000
    /// seconds give 1000 - 100 = 900, then 900 - 45 = 855.
    /// </summary>
    List<int> EquipmentType3Percents = new List<int>();
    /// <summary>
    /// Event modifiers in whole percent. The view and cost percents are applied only to the stored
    /// record in SaveAndCreatNewTelecast. The time percent reduces the calculated time before any
    /// equipment does.
    /// </summary>
    public static int EventViewPercent = 0;
    public static int EventCostPercent = 0;
    public static int EventTimePercent = 0;
    /// <summary>
    /// Set to the latest instance in Awake.
    /// </summary>
    public static Studio StudioScript;
    /// <summary>
    /// Holds the index of the equipment item whose copy is being instantiated.
    /// </summary>
    public static int EquipmentInitialCounter = 0;
    /// <summary>
    /// Guards equipment creation so the copies are built only once while these static fields keep
    /// their values. After that, EquipmentsGameObjects[i] belongs to DataHandler.EquipmentItems[i].
    /// </summary>
    public static bool EquipmentsCreated = false;
    public static List<GameObject> EquipmentsGameObjects = new List<GameObject>();


    //---Ezafi---
    public TeleEpisodeEffects EpisodesExcel;
    public TeleLengthEffects LengthExcel;
    public Upgrades UpgradesExcel;
    public StudioStarCap StarCapExcel;
    public CategoryLevelEfect CategoryLevelEfectExcel;
    public EquipmentsExcelLevel1 EquipmentsExcelLevel1Excel;
    public EquipmentsExcelLevel2 EquipmentsExcelLevel2Excel;
    public EquipmentsExcelLevel3 EquipmentsExcelLevel3Excel;

    /// <summary>
    /// ExitCalculations disables NextButton when the cost is higher than the coins and enables it
    /// again when it fits. FinishedButton is only ever enabled there.
    /// </summary>
    public Button NextButton;
    public Button FinishedButton;
    /// <summary>
    /// Cap on SelectedUpgradesList. At the cap, new items are refused but already selected ones can
    /// still be removed.
    /// </summary>
    public int MaxNumberOfUpgrades;

    /// <summary>
    /// Awake caches as many PopUpStars images as PopUpEmptyStars has entries, into a five-slot
    /// array.
    /// </summary>
    public GameObject[] PopUpEmptyStars;
    public GameObject[] PopUpStars;
    /// <summary>
    /// Both arrays are indexed by EachStudioStat.ChosenStudio - 1, so studio numbers start at 1.
    /// Starting a production hides the idle object and shows the busy one.
    /// </summary>
    public GameObject[] Studios;
    public GameObject[] BusyStudios;
    Category TelecastCatagory;
    /// <summary>
    /// A random value from 1 to 100 drawn in SetCatagory. It picks the localized name and is passed
    /// to AnimationEditor when the production is saved.
    /// </summary>
    public static int TelecastNameIndex;

    /// <summary>
    /// Working state of the telecast being built: the selections, the table percents they pull in,
    /// the running equipment totals, and the derived view, cost, time and stars.
    /// </summary>
    int TelecastEpisodes;
    int TelecastEpisodeLenght;
    /// <summary>
    /// Counts productions rated exactly four stars. The count is stored in PlayerPrefs under the
    /// key NumberOf5StarsVideoes.
    /// </summary>
    [HideInInspector]
    public int NumberOf4StarsVideoes;
    /// <summary>
    /// Sum of the six category levels, saved to PlayerPrefs by OnEnable.
    /// </summary>
    int CategoriesProgressAchivement;
    string TelecastName;
    float TelecastStars;
    int TelecastView;
    int TelecastCost;
    float TelecastTime;
    /// <summary>
    /// Base view of the chosen category plus its level bonuses, set in SetCatagory.
    /// </summary>
    int CatagoryView;
    int CatagoryCost;
    /// <summary>
    /// Percents copied from the episode and length tables. The cost percents apply to the category
    /// base cost, and the time percents apply to the base production time.
    /// </summary>
    int EpisodesCost;
    int EpisodesTime;
    int LengthCost;
    int LengthTime;
    /// <summary>
    /// EquipmentsFan and EquipmentsFanPercent are carried into the production record.
    /// EquipmentsCost is a flat coin amount. EquipmentsCostPercent is a percent of the base cost
    /// taken off the total. EquipmentsEpisodesEffect is a number of extra episodes added on save.
    /// </summary>
    int EquipmentsFan;
    int EquipmentsFanPercent;
    int EquipmentsCost;
    int EquipmentsCostPercent;
    int EquipmentsEpisodesEffect;
    SendAnalytics.Genres GenresForAnalytics;
    /// <summary>
    /// Each category's level from OnEnable: 0 until the category unlocks, and 10 when every
    /// threshold is passed.
    /// </summary>
    int NEWSLevel;
    int CookingLevel;
    int CartoonLevel;
    int SportLevel;
    int MusicLevel;
    int GameShowLevel;
    int CategoryLevel;

    #endregion



    /*---------------------------------Public Fuction------------------------*/

    #region FirstInitialize

    public void FirstInitialize()
    {
        // Prepares the screen for a new telecast. It removes the highlight from the last selected
        // category and from every episode and length slot and drops all upgrade state. It then
        // selects NEWS, 3 episodes and length 1 through the normal setters, so cost, time and
        // stars are recomputed. The equipment totals must be zeroed before those calls, since both
        // calculations read them.
        SendAnalytics.Instance.StartedToMakeTelecast();

        // Only the slot at the current EffectIndex needs resetting, because SetCatagory keeps just
        // one category highlighted at a time.
        CategoriesBackImage[AnimationEditor.EffectIndex].sprite = BackSprite[0];
        CategoriesSliderImage[AnimationEditor.EffectIndex].color = new Color(0.25f, 0.25f, 0.25f, 1f);
        CategoriesIconImage[AnimationEditor.EffectIndex].sprite = CategoriesDisableIconSprite[AnimationEditor.EffectIndex];

        EpisodesImage[0].sprite = BackSprite[0];
        EpisodesImage[1].sprite = BackSprite[0];
        EpisodesImage[2].sprite = BackSprite[0];
        EpisodesImage[3].sprite = BackSprite[0];

        EpisodesIconImage[0].sprite = EpisodesDisableIcon[0];
        EpisodesIconImage[1].sprite = EpisodesDisableIcon[1];
        EpisodesIconImage[2].sprite = EpisodesDisableIcon[2];
        EpisodesIconImage[3].sprite = EpisodesDisableIcon[3];

        LengthImages[0].sprite = BackSprite[0];
        LengthImages[1].sprite = BackSprite[0];
        LengthImages[2].sprite = BackSprite[0];

        LengthIconImages[0].sprite = LengthDisableIcon[0];
        LengthIconImages[1].sprite = LengthDisableIcon[1];
        LengthIconImages[2].sprite = LengthDisableIcon[2];

        // ExitCalculations disables this button again if the default selection costs more than the
        // player has.
        NextButton.interactable = true;

        // The upgrade list is cleared and every equipment effect is zeroed below.
        SelectedUpgradesList.Clear();

        // 0.5 is the lowest value ExitCalculations lets the stars take after clamping.
        TelecastStars = 0.5f;
        EquipmentsFan = 0;
        EquipmentsCost = 0;
        EquipmentsCostPercent = 0;
        EquipmentsFanPercent = 0;
        EquipmentType3Percents.Clear();
        EquipmentsEpisodesEffect = 0;

        // Each of these default calls plays the select sound and runs both calculations.
        SetCatagory("NEWS");
        SetNumberOfEpisodes(3);
        SetLengthOfEachEpisodes(1);
    }

    #endregion

    #region SetCatagory

    /// <summary>
    /// Selects a category by its exact name: "NEWS", "Sport", "Cooking", "Cartoon", "Music" or
    /// "Gameshow". It loads the base view and cost, a random localized name and the highlight
    /// index, then adds level bonuses to the view and rewrites the length and episode price labels
    /// for this base cost. A name that matches no case keeps the previous category's values and
    /// highlight, though a new random index is still drawn.
    /// </summary>
    public void SetCatagory(string CatagoryName)
    {

        // Runs on the previous selection, before any field changes below.
        EntryCalculations();
        int VideosList = 0;
        /*--------------------------------Sound----------------------------*/
        FMODUnity.RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef);
        /*----------------------------------make random name----------------------*/


        CategoriesBackImage[AnimationEditor.EffectIndex].sprite = BackSprite[0];
        // Removes the highlight from the previous category before EffectIndex moves.
        CategoriesSliderImage[AnimationEditor.EffectIndex].color = new Color(0.25f, 0.25f, 0.25f, 1);
        CategoriesIconImage[AnimationEditor.EffectIndex].sprite = CategoriesDisableIconSprite[AnimationEditor.EffectIndex];

        // Random.Range with int arguments excludes the upper bound, so the index runs from 1 to
        // 100.
        TelecastNameIndex = UnityEngine.Random.Range(1, 101);

        // EffectIndex does not follow the case order: NEWS 0, Cooking 1, Cartoon 2, Sport 3, Music
        // 4, GameShow 5.
        switch (CatagoryName)
        {
            case "NEWS":
                CategoryLevel = NEWSLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.NEWS].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.NEWS].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.News;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_News_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.NEWS];
                VideosList = DataHandler.TotalMadeNEWS;
                AnimationEditor.EffectIndex = 0;
                break;

            case "Sport":
                CategoryLevel = SportLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.Sport].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.Sport].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.Sport;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.Sport];
                VideosList = DataHandler.TotalMadeSport;
                AnimationEditor.EffectIndex = 3;
                break;

            case "Cooking":
                CategoryLevel = CookingLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.Cooking].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.Cooking].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.Cooking;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.Cooking];
                VideosList = DataHandler.TotalMadeCooking;
                AnimationEditor.EffectIndex = 1;
                break;

            case "Cartoon":
                CategoryLevel = CartoonLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.Cartoon].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.Cartoon].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.Cartoon;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.Cartoon];
                VideosList = DataHandler.TotalMadeCartoon;
                AnimationEditor.EffectIndex = 2;
                break;

            case "Music":
                CategoryLevel = MusicLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.Music].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.Music].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.Music;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.Music];
                VideosList = DataHandler.TotalMadeMusic;
                AnimationEditor.EffectIndex = 4;
                break;

            case "Gameshow":
                CategoryLevel = GameShowLevel;
                CatagoryView = DataHandler.Categories[Category.CategoryName.GameShow].BaseView;
                CatagoryCost = DataHandler.Categories[Category.CategoryName.GameShow].BaseCost;
                GenresForAnalytics = SendAnalytics.Genres.GameShow;
                TelecastName = LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + TelecastNameIndex);
                TelecastCatagory = DataHandler.Categories[Category.CategoryName.GameShow];
                VideosList = DataHandler.TotalMadeGameShow;
                AnimationEditor.EffectIndex = 5;
                break;
            default:
                break;

        }
        LocalizationManager.Instance.SetManualText(TelecastNameText, TelecastName);
        TelecastNameText.gameObject.SetActive(false);
        TelecastNameText.gameObject.SetActive(true);
        CategoriesBackImage[AnimationEditor.EffectIndex].sprite = BackSprite[1];
        CategoriesSliderImage[AnimationEditor.EffectIndex].color = SliderSelect;
        CategoriesIconImage[AnimationEditor.EffectIndex].sprite = CategoriesEnableIconSprite[AnimationEditor.EffectIndex];

        // Each level adds a percent of the base view, not of the growing total, using integer
        // division. Example: base 1000 at level 2 with table effects 10 and 20 gives 1000 + 100 +
        // 200 = 1300. CatagoryView was reset to the base value in the switch, so repeated calls do
        // not stack.
        int CatagoryViewHolder = CatagoryView;
        for (int i = 0; i < CategoryLevel; i++)
            CatagoryView += CatagoryViewHolder * CategoryLevelEfectExcel.dataArray[i].Catleveleffect / 100;

        // Each label is the option's table percent applied to the base cost with integer division,
        // so Extracost 25 on base 200 shows 50. The labels show each option's extra cost, not the
        // running total.
        Length1CostText.text = ((LengthExcel.dataArray[0].Extracost * CatagoryCost / 100)).ToString();
        Length2CostText.text = ((LengthExcel.dataArray[1].Extracost * CatagoryCost / 100)).ToString();
        Length3CostText.text = ((LengthExcel.dataArray[2].Extracost * CatagoryCost / 100)).ToString();

        Episodes3CostText.text = ((EpisodesExcel.dataArray[0].Costeffect * CatagoryCost / 100)).ToString();
        Episodes5CostText.text = ((EpisodesExcel.dataArray[1].Costeffect * CatagoryCost / 100)).ToString();
        Episodes7CostText.text = ((EpisodesExcel.dataArray[2].Costeffect * CatagoryCost / 100)).ToString();
        Episodes10CostText.text = ((EpisodesExcel.dataArray[3].Costeffect * CatagoryCost / 100)).ToString();

        // ExitCalculations now sees the new category and refreshes the labels, stars and
        // affordability.
        ExitCalculations();

    }
    #endregion



    #region SetNumberOfEpisodes

    /// <summary>
    /// Selects 3, 5, 7 or 10 episodes, mapped to episode table rows 0 to 3, and loads that row's
    /// cost and time percents. All four slots lose their highlight first, so only the chosen one
    /// lights up. Any other number still sets TelecastEpisodes but leaves every slot dark and keeps
    /// the earlier percents.
    /// </summary>
    public void SetNumberOfEpisodes(int NumberOfEpisodes)
    {
        EntryCalculations();
        // TelecastEpisodes is the count that gets stored. The table percents only change cost and
        // time.
        TelecastEpisodes = NumberOfEpisodes;
        /*--------------------------------Sound----------------------------*/
        FMODUnity.RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef);
        EpisodesImage[0].sprite = BackSprite[0];
        EpisodesImage[1].sprite = BackSprite[0];
        EpisodesImage[2].sprite = BackSprite[0];
        EpisodesImage[3].sprite = BackSprite[0];

        EpisodesIconImage[0].sprite = EpisodesDisableIcon[0];
        EpisodesIconImage[1].sprite = EpisodesDisableIcon[1];
        EpisodesIconImage[2].sprite = EpisodesDisableIcon[2];
        EpisodesIconImage[3].sprite = EpisodesDisableIcon[3];

        switch (NumberOfEpisodes)
        {
            case 3:
                EpisodesImage[0].sprite = BackSprite[1];
                EpisodesIconImage[0].sprite = EpisodesEnableIcon[0];
                EpisodesCost = EpisodesExcel.dataArray[0].Costeffect;
                EpisodesTime = EpisodesExcel.dataArray[0].Lengtheffect;
                break;
            case 5:
                EpisodesImage[1].sprite = BackSprite[1];
                EpisodesIconImage[1].sprite = EpisodesEnableIcon[1];
                EpisodesCost = EpisodesExcel.dataArray[1].Costeffect;
                EpisodesTime = EpisodesExcel.dataArray[1].Lengtheffect;
                break;
            case 7:
                EpisodesImage[2].sprite = BackSprite[1];
                EpisodesIconImage[2].sprite = EpisodesEnableIcon[2];
                EpisodesCost = EpisodesExcel.dataArray[2].Costeffect;
                EpisodesTime = EpisodesExcel.dataArray[2].Lengtheffect;
                break;
            case 10:
                EpisodesImage[3].sprite = BackSprite[1];
                EpisodesIconImage[3].sprite = EpisodesEnableIcon[3];
                EpisodesCost = EpisodesExcel.dataArray[3].Costeffect;
                EpisodesTime = EpisodesExcel.dataArray[3].Lengtheffect;
                break;
            default:
                break;

        }
        EpisodesSelected = true;
        ExitCalculations();
    }
    #endregion

    #region SetLengthOfEachEpisodes

    /// <summary>
    /// Follows the same pattern as the episode setter for lengths 1 to 3, mapped to length table
    /// rows 0 to 2. The length number itself goes into the production record as VideoLength.
    /// </summary>
    public void SetLengthOfEachEpisodes(int Lenght)
    {
        EntryCalculations();
        TelecastEpisodeLenght = Lenght;
        /*--------------------------------Sound----------------------------*/
        FMODUnity.RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef);
        LengthImages[0].sprite = BackSprite[0];
        LengthImages[1].sprite = BackSprite[0];
        LengthImages[2].sprite = BackSprite[0];


        LengthIconImages[0].sprite = LengthDisableIcon[0];
        LengthIconImages[1].sprite = LengthDisableIcon[1];
        LengthIconImages[2].sprite = LengthDisableIcon[2];

        switch (Lenght)
        {
            case 1:
                LengthImages[0].sprite = BackSprite[1];
                LengthIconImages[0].sprite = LengthEnableIcon[0];
                LengthCost = LengthExcel.dataArray[0].Extracost;
                LengthTime = LengthExcel.dataArray[0].Extratime;
                break;
            case 2:
                LengthImages[1].sprite = BackSprite[1];
                LengthIconImages[1].sprite = LengthEnableIcon[1];
                LengthCost = LengthExcel.dataArray[1].Extracost;
                LengthTime = LengthExcel.dataArray[1].Extratime;
                break;
            case 3:
                LengthImages[2].sprite = BackSprite[1];
                LengthIconImages[2].sprite = LengthEnableIcon[2];
                LengthCost = LengthExcel.dataArray[2].Extracost;
                LengthTime = LengthExcel.dataArray[2].Extratime;
                break;
            default:
                break;

        }
        LengthSelected = true;
        ExitCalculations();
    }
    #endregion

    #region SetUpgrades

    /// <summary>
    /// Toggles the equipment item at SelectEquipment.SelectedEquipmentIndex. A selected item has
    /// its effect subtracted and is removed. An unselected item is added only while fewer than
    /// MaxNumberOfUpgrades are selected. The item's current Level picks the equipment table and
    /// use-cost column, and Effecttype picks the total: 1 flat fans, 2 fan percent, 3
    /// time-reduction percent, 4 cost percent, 5 extra episodes. Every type also adds its use cost
    /// to EquipmentsCost.
    /// </summary>
    public void SetUpgrades()
    {

        int SelecectedEquipmentIndex = SelectEquipment.SelectedEquipmentIndex;
        int SelectedEquipmentIndexLevel = DataHandler.EquipmentItems[SelectEquipment.SelectedEquipmentIndex].Level;
        EntryCalculations();
        // Removal branch. Each subtraction mirrors the matching addition below, so adding and then
        // removing an item at the same level returns the sums to their earlier values.
        if (SelectedUpgradesList.Contains(SelecectedEquipmentIndex))
        {
            if (SelectedEquipmentIndexLevel == 1)
            {
                switch (EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 3:
                        // List.Remove drops only the first equal value, so two items with the same
                        // percent each remove one entry.
                        EquipmentType3Percents.Remove(EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 4:
                        // Type 4 lowers cost by the use cost taken as a percent of the category
                        // base cost, minus the flat use cost it was charged. Example: base 200 and
                        // use cost 10 gives a net change of -20 + 10 = -10 when added, and +10
                        // when removed. The percent is applied to whichever category is chosen.
                        EquipmentsCostPercent -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        EquipmentsCost -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 5:
                        // Type 5 holds a single value, not a sum, so removing a type-5 item sets
                        // the episode bonus back to 0.
                        EquipmentsEpisodesEffect = 0;
                        EquipmentsCost -= EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    default:
                        break;
                }

            }
            if (SelectedEquipmentIndexLevel == 2)
            {
                switch (EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 3:
                        EquipmentType3Percents.Remove(EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 4:
                        EquipmentsCostPercent -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        EquipmentsCost -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 5:
                        EquipmentsEpisodesEffect = 0;
                        EquipmentsCost -= EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    default:
                        break;
                }
            }

            if (SelectedEquipmentIndexLevel == 3)
            {
                switch (EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 3:
                        EquipmentType3Percents.Remove(EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 4:
                        EquipmentsCostPercent -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        EquipmentsCost -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 5:
                        EquipmentsEpisodesEffect = 0;
                        EquipmentsCost -= EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    default:
                        break;
                }
            }
            SelectedUpgradesList.Remove(SelecectedEquipmentIndex);
        }
        else if (SelectedUpgradesList.Count < MaxNumberOfUpgrades)
        {
            // Addition branch, reached only below the cap. At the cap, clicking an unselected item
            // changes no totals.
            if (SelectedEquipmentIndexLevel == 1)
            {
                switch (EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 3:
                        EquipmentType3Percents.Add(EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 4:
                        EquipmentsCostPercent += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        EquipmentsCost += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    case 5:
                        // Assignment, not addition, so the last type-5 item added sets the episode
                        // bonus.
                        EquipmentsEpisodesEffect = EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel1Excel.dataArray[SelecectedEquipmentIndex].Firstlvlusecost;
                        break;
                    default:
                        break;
                }
            }
            if (SelectedEquipmentIndexLevel == 2)
            {
                switch (EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 3:
                        EquipmentType3Percents.Add(EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 4:
                        EquipmentsCostPercent += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        EquipmentsCost += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    case 5:
                        EquipmentsEpisodesEffect = EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel2Excel.dataArray[SelecectedEquipmentIndex].Secondlvlusecost;
                        break;
                    default:
                        break;
                }
            }

            if (SelectedEquipmentIndexLevel == 3)
            {
                switch (EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effecttype)
                {
                    case 1:
                        EquipmentsFan += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 2:
                        EquipmentsFanPercent += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 3:
                        EquipmentType3Percents.Add(EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount);
                        EquipmentsCost += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 4:
                        EquipmentsCostPercent += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        EquipmentsCost += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    case 5:
                        EquipmentsEpisodesEffect = EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Effectamount;
                        EquipmentsCost += EquipmentsExcelLevel3Excel.dataArray[SelecectedEquipmentIndex].Thirdlvlusecost;
                        break;
                    default:
                        break;
                }
            }
            // The select sound plays only on a successful add, while the category, episode and
            // length setters play it on every call.
            SelectedUpgradesList.Add(SelecectedEquipmentIndex);
            /*--------------------------------Sound----------------------------*/
            FMODUnity.RuntimeManager.PlayOneShot(MakeupRoom.MakeupRoomScript.MakeupRoomItemSelect_EventRef);
        }


        // Checked after the toggle, so the popup appears on the click that reaches the cap and on
        // later clicks while the list is full. The activeInHierarchy check keeps a second
        // four-second Invoke from being queued while the popup is already shown.
        if (SelectedUpgradesList.Count >= MaxNumberOfUpgrades && !NoMoreUpgradesPopUp.activeInHierarchy)
        {
            NoMoreUpgradesPopUp.SetActive(true);
            // Invoke finds the method by its name string, so renaming DeActiveNoMoreUpgradesPopUp
            // stops the popup from hiding.
            Invoke("DeActiveNoMoreUpgradesPopUp", 4f);
        }
        ExitCalculations();
    }
    #endregion

    #region SaveAndCreatNewTelecast
    /// <summary>
    /// Starts production when the coins are at least TelecastCost and otherwise does nothing.
    /// EntryCalculations runs first so cost, view and time reflect the final selections, not the
    /// state before the last change. The stored stars come from the last ExitCalculations, which
    /// has already rounded them to a whole or half value.
    /// </summary>
    public void SaveAndCreatNewTelecast()
    {
        EntryCalculations();
        if (DataHandler.Coins >= TelecastCost)
        {
            // The coins are charged TelecastCost without the event cost percent, while the stored
            // VideoCost includes it.
            DataHandler.Coins -= TelecastCost;
            CoinsText.text = DataHandler.Coins.ToString();
            AnimationEditor.AnimationEditorScript.EndAnimationCreation(TelecastNameIndex);
            // Uses integer arithmetic: a cost of 380 with EventCostPercent 10 is stored as 380 +
            // 38 = 418, and the view gets its event percent the same way. The episode count
            // includes the type-5 equipment bonus. FreeUniqueIndexs[0] becomes the record's index
            // and is removed right after, so that list must not be empty.
            StudioTelecast CurrentProduction = new StudioTelecast(EachStudioStat.ChosenStudio, TelecastCatagory, TelecastEpisodeLenght, TelecastEpisodes + EquipmentsEpisodesEffect,
                TelecastName, TelecastStars, DataHandler.TimeFromServer, (TelecastCost + TelecastCost * EventCostPercent / 100),
                (TelecastView + TelecastView * EventViewPercent / 100), TelecastTime, ReadyToArchiveStudio.FreeUniqueIndexs[0],
                AnimationEditor.CurrentAnimationAE, EquipmentsFan, EquipmentsFanPercent);

            SendAnalytics.Instance.SendTelecastGenre(GenresForAnalytics);
            SendAnalytics.Instance.SendTelecastEpisode(CurrentProduction.NumberofEpisodes);
            SendAnalytics.Instance.SendTelecastLenght(CurrentProduction.VideoLength);
            SendAnalytics.Instance.SendTelecastStarsAmount(CurrentProduction.NumberofStars);
            SendAnalytics.Instance.SendHowManyUpgradeUsed(SelectedUpgradesList.Count);
            SendAnalytics.Instance.MakingTelcastEnded(CurrentProduction.VideoCost);

            ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);
            StudioTelecstsList.Add(CurrentProduction);

            // An exact comparison works here because ExitCalculations rounds the stars to steps of
            // 0.5.
            if (CurrentProduction.NumberofStars == 4)
            {
                NumberOf4StarsVideoes++;
                PlayerPrefs.SetInt("NumberOf5StarsVideoes", NumberOf4StarsVideoes);
                // The equality test sets the flag on the save that reaches the achievement row 11
                // amount. HasKey keeps the flag from being written twice.
                if (NumberOf4StarsVideoes == DataHandler.DataHandlerScript.ExcelOfAchievements.dataArray[11].Amounts && !PlayerPrefs.HasKey("Creat10Videos4Stars"))
                {
                    PlayerPrefs.SetInt("Creat10Videos4Stars", 1);
                }
            }
            // ChosenStudio starts at 1, hence the - 1.
            Studios[EachStudioStat.ChosenStudio - 1].SetActive(false);
            BusyStudios[EachStudioStat.ChosenStudio - 1].SetActive(true);

            /*--------------------------------Sound----------------------------*/
            FMODUnity.RuntimeManager.PlayOneShot(ProgramMakeInt);
            ScrollbarReset.IsStudioBusy = true;
            NewTelecastPopup.SetActive(false);

        }
    }
#endregion

    #region ProductionRealtimeCalculation - hidden method

    /// <summary>
    /// Recomputes TelecastView, TelecastCost and TelecastTime from the current fields and hides the
    /// no-money popup, so ExitCalculations can show it again if it is still needed. The setters
    /// call this before changing their field, and SaveAndCreatNewTelecast calls it to get the
    /// values it stores.
    /// </summary>
    void EntryCalculations()
    {
        NoMoneyPopUp.SetActive(false);
        // TelecastView is the category view with level bonuses. The event view percent is added
        // only when saving.
        TelecastView = CatagoryView;
        // The episode and length entries are percentages of the category base cost, each divided
        // separately with integer division. EquipmentsCost is a flat amount, and type 4
        // equipment takes its percent of the base cost off. Example: base 200, episodes 50,
        // length 25, equipment 30 gives 200 + 100 + 50 + 30 = 380.
        TelecastCost = CatagoryCost + CatagoryCost * EpisodesCost / 100 + CatagoryCost * LengthCost / 100 + EquipmentsCost - CatagoryCost * EquipmentsCostPercent / 100;
        // Applies the production-time curve to the category view. With the defaults, a view of
        // 3000 gives the minimum of 30.
        TelecastTime = MinTForRequiredTime + Mathf.Pow((TelecastView - MinVForRequiredTime), GForRequiredTime) * (MaxTForRequiredTime - MinTForRequiredTime) / Mathf.Pow((MaxVForRequiredTime - MinVForRequiredTime), GForRequiredTime);

        // The episode and length time percents are both taken from the base time, not compounded:
        // 1000 with 20 and 10 gives 1000 + 200 + 100 = 1300.
        TelecastTime = TelecastTime + TelecastTime * EpisodesTime / 100 + TelecastTime * LengthTime / 100;
        // Drops the whole seconds past the last multiple of 30 within the minute. For 170, the
        // seconds past the minute are 50, and 50 % 30 = 20, giving 150. Any fraction of a second
        // is kept.
        TelecastTime = TelecastTime - ((int)((TelecastTime % 3600) % 60) % 30);

        // The event percent is applied after the rounding above, so the result can fall off the
        // 30-second steps.
        TelecastTime = TelecastTime - (TelecastTime * (EventTimePercent / 100f));
        float TimeChangePercent = 0;

        // Each reduction is rounded up with Ceil before it is subtracted, so any nonzero percent
        // removes at least one second.
        for (int i = 0; i < EquipmentType3Percents.Count; i++)
        {
            print(EquipmentType3Percents[i]);
            TimeChangePercent = Mathf.Ceil((TelecastTime * EquipmentType3Percents[i]) / 100);
            print(TimeChangePercent);
            TelecastTime = TelecastTime - ((int)TimeChangePercent);
        }
    }

    /// <summary>
    /// Computes cost, time and stars for display from the current selections. It uses local holders
    /// for cost and time, so TelecastCost and TelecastTime keep the values from EntryCalculations.
    /// It then fills the five star images, rounds TelecastStars to a half step, writes the cost and
    /// time labels, and either enables the buttons or opens the no-money popup. The stars depend
    /// only on the category view, not on episodes, length or equipment.
    /// </summary>
    void ExitCalculations()
    {
        int CatagoryViewHolder = CatagoryView;
        // Same cost formula as in EntryCalculations. This total is what the cost label shows and
        // what affordability is checked against.
        int CatagoryCostHolder = CatagoryCost + CatagoryCost * EpisodesCost / 100 + CatagoryCost * LengthCost / 100 + EquipmentsCost - CatagoryCost * EquipmentsCostPercent / 100;
        float CostTimeHolder = MinTForRequiredTime + Mathf.Pow((CatagoryViewHolder - MinVForRequiredTime), GForRequiredTime) * (MaxTForRequiredTime - MinTForRequiredTime) / Mathf.Pow((MaxVForRequiredTime - MinVForRequiredTime), GForRequiredTime);

        CostTimeHolder = CostTimeHolder + CostTimeHolder * EpisodesTime / 100 + CostTimeHolder * LengthTime / 100;
        CostTimeHolder = CostTimeHolder - ((int)((CostTimeHolder % 3600) % 60) % 30);


        CostTimeHolder = CostTimeHolder - (CostTimeHolder * (EventTimePercent / 100f));
        float TimeChangePercentHolder = 0;

        for (int i = 0; i < EquipmentType3Percents.Count; i++)
        {
            print(EquipmentType3Percents[i]);
            TimeChangePercentHolder = Mathf.Ceil((CostTimeHolder * EquipmentType3Percents[i]) / 100);
            print(TimeChangePercentHolder);
            CostTimeHolder = CostTimeHolder - TimeChangePercentHolder;
        }



        // Uses the saturating curve 5 * (1 - e^(-3V / (0.8 * MaxV))), with 2.7182 standing for e.
        // With MaxV at 23625, 0.8 * MaxV is 18900, so a view of 6300 gives 5 * (1 - e^-1) ≈ 3.16.
        // The curve approaches 5 as the view grows.
        TelecastStars = 5 * (1 - Mathf.Pow(2.7182f, -3f * CatagoryViewHolder / (MaxVForRequiredTime * 80f / 100f)));


        // A view of 0 would give 0 stars, and the clamp keeps at least half a star.
        TelecastStars = Mathf.Clamp(TelecastStars, 0.5f, 5f);

        #region TelecastStarsInPopUp
        // Stars below the rating's whole part fill completely, the star holding the fraction fills
        // by that fraction, and all later stars empty. The stored rating is then rounded down to a
        // half step: 3.16 shows three full stars and a 0.16 fourth and becomes 3, while 3.7
        // becomes 3.5. A fraction of exactly 0.5 rounds down to the whole number.
        for (int i = 1; i <= 5; i++)
        {
            if (TelecastStars > i)
            {
                PopUpStarsImage[i - 1].fillAmount = 1;
            }
            else if (TelecastStars <= i)
            {
                PopUpStarsImage[i - 1].fillAmount = TelecastStars - Mathf.Floor(TelecastStars);
                for (int j = i; j <= 4; j++)
                {
                    PopUpStarsImage[j].fillAmount = 0;
                }
                if (TelecastStars - Mathf.Floor(TelecastStars) > 0.5f)
                {
                    TelecastStars = Mathf.Floor(TelecastStars) + 0.5f;
                }
                else
                {
                    TelecastStars = Mathf.Floor(TelecastStars);
                }
                // Resets TelecastView to the category view, the same value EntryCalculations
                // assigns.
                TelecastView = CatagoryViewHolder;
                TelecastStars = Mathf.Clamp(TelecastStars, 0.5f, 5f);
                break;
            }

        }
        #endregion

        CostText.text = CatagoryCostHolder.ToString();

        TimeText.text = string.Empty;

        // The label shows whole hours and whole minutes, so 5430 becomes 1 : 30 and leftover
        // seconds are not shown.
        TimeText.text = Mathf.Floor(CostTimeHolder / 3600).ToString() + " : ";

        TimeText.text = TimeText.text + Mathf.Floor((CostTimeHolder % 3600) / 60).ToString();

        // An affordable cost enables both buttons. An unaffordable one disables Next and opens the
        // popup unless it is already open. Because EntryCalculations closes the popup on every
        // change, it reappears whenever the new total is still too high.
        if (CatagoryCostHolder <= DataHandler.Coins)
        {
            NextButton.interactable = true;
            FinishedButton.interactable = true;
        }
        if (CatagoryCostHolder > DataHandler.Coins && !NoMoneyPopUp.activeInHierarchy)
        {
            NextButton.interactable = false;
            NoMoneyPopUp.SetActive(true);
            // Passes the shortfall, so a cost of 500 with 420 coins passes 80.
            DataHandler.DataHandlerScript.ActiveNoMoneyPopup(CatagoryCostHolder - DataHandler.Coins, 'c');
        }
    }



    #endregion

    #region DeActiveNoMoreUpgradesPopUp

    /// <summary>
    /// Called by name through Invoke four seconds after the cap popup opens.
    /// </summary>
    void DeActiveNoMoreUpgradesPopUp()
    {
        NoMoreUpgradesPopUp.SetActive(false);
    }
    #endregion

    #region StudioTelecast(NumberOfStudio, Category, Length, Episodes, Name, Stars, ProductionTime)
    /// <summary>
    /// Record of one started production, built in SaveAndCreatNewTelecast and appended to
    /// StudioTelecstsList. The constructor copies each argument into its matching field. VideoCost
    /// and VideoView already include the event percents, NumberofEpisodes includes the equipment
    /// bonus, and BeginningofProduction is the server time at the start.
    /// </summary>
    public class StudioTelecast
    {
        public string VideoName;
        public Category VideoCategory;
        public float NumberofStars;
        public int StudioNumber;
        public int VideoLength;
        public int VideoCost;
        public int VideoView;
        /// <summary>
        /// The time computed by EntryCalculations at the moment of saving.
        /// </summary>
        public float VideoTime;

        public int NumberofEpisodes;

        /// <summary>
        /// Taken from the front of ReadyToArchiveStudio.FreeUniqueIndexs when the record is
        /// created.
        /// </summary>
        public int UniqueIndex;

        public DateTime BeginningofProduction;
        public AnimationAE uniqueAnimation;

        /// <summary>
        /// The flat and percent fan totals from the selected equipment, stored unchanged.
        /// </summary>
        public int VideoEquipmentsFan;
        public int VideoEquipmentsFanPercent;

        public StudioTelecast(int NumberofStudio, Category Category, int Length, int Episodes, string Name, float Stars, DateTime StartProductuinTime, int Cost,
            int View, float Time, int MyUniqueIndex, AnimationAE AnimationUnique, int EquipmentsFan, int EquipmentsFanPercent)
        {
            this.StudioNumber = NumberofStudio;
            VideoCategory = Category;
            VideoLength = Length;

            NumberofEpisodes = Episodes;

            VideoName = Name;
            NumberofStars = Stars;
            BeginningofProduction = StartProductuinTime;
            VideoCost = Cost;
            VideoView = View;
            VideoTime = Time;
            UniqueIndex = MyUniqueIndex;
            uniqueAnimation = AnimationUnique;

            VideoEquipmentsFan = EquipmentsFan;
            VideoEquipmentsFanPercent = EquipmentsFanPercent;
        }
    }
    #endregion

    /// <summary>
    /// Registers this instance as StudioScript, restores saved curve parameters and the four-star
    /// counter, and caches the star images. It also creates the equipment entries once and writes
    /// each category's base cost label.
    /// </summary>
    private void Awake()
    {
        StudioScript = this;

        // The presence of this one key decides for all nine values, so they are expected to be
        // saved together.
        if (PlayerPrefs.HasKey("GemsForLesThan1Min"))
        {
            GemsForLesThan1Min = DataAccessManager.Deserialize<float>("GemsForLesThan1Min");
            GemsForLesThan1Hour = DataAccessManager.Deserialize<float>("GemsForLesThan1Hour");
            GemsForLesThan1Day = DataAccessManager.Deserialize<float>("GemsForLesThan1Day");
            GemsForLesThan1Week = DataAccessManager.Deserialize<float>("GemsForLesThan1Week");

            MaxVForRequiredTime = DataAccessManager.Deserialize<int>("MaxVForRequiredTime");
            MinVForRequiredTime = DataAccessManager.Deserialize<int>("MinVForRequiredTime");
            MaxTForRequiredTime = DataAccessManager.Deserialize<int>("MaxTForRequiredTime");
            MinTForRequiredTime = DataAccessManager.Deserialize<int>("MinTForRequiredTime");
            GForRequiredTime = DataAccessManager.Deserialize<float>("GForRequiredTime");
        }

        if (Tutorial.IsTutorialCompleted)
        {
            BuyNewStudioGameObject.SetActive(true);
        }

        // On the first run the key is written with 0, so it exists from then on.
        if (PlayerPrefs.HasKey("NumberOf5StarsVideoes"))
        {
            NumberOf4StarsVideoes = PlayerPrefs.GetInt("NumberOf5StarsVideoes");
        }
        else
        {
            PlayerPrefs.SetInt("NumberOf5StarsVideoes", 0);
        }

        SaveList.Load("StudioList");
        // Caches one Image per star. The loop bound comes from PopUpEmptyStars, so that array must
        // be no longer than five or than PopUpStars.
        for (int i = 0; i < PopUpEmptyStars.Length; i++)
        {
            PopUpStarsImage[i] = PopUpStars[i].GetComponent<Image>();
        }

        // Because of the static flag, only the first Studio to wake builds the entries. Later
        // instances reuse EquipmentsGameObjects, where entry i belongs to EquipmentItems[i].
        if (!EquipmentsCreated)
        {
            GameObject EquipmentsSample;
            for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
            {
                // Set before Instantiate so the item index is already in place while the copy is
                // created.
                EquipmentInitialCounter = i;
                EquipmentsSample = Instantiate(EquipmentSample);
                // SetParent keeps the world transform by default, so the scale is forced to 1 and
                // local z to 0 to place the copy flat in the list.
                EquipmentsSample.transform.SetParent(EquipmentParent);
                EquipmentsSample.transform.localScale = new Vector3(1, 1, 1);
                EquipmentsSample.transform.localPosition = new Vector3(EquipmentsSample.transform.localPosition.x, EquipmentsSample.transform.localPosition.y, 0);
                EquipmentsGameObjects.Add(EquipmentsSample);
            }
            // Moves the buy button after all the copies so it comes last in the list.
            BuyEquipmentButtonInNewTelecast.transform.SetAsLastSibling();
            EquipmentsCreated = true;
        }

        NEWSCostText.text = DataHandler.Categories[Category.CategoryName.NEWS].BaseCost.ToString();
        SportCostText.text = DataHandler.Categories[Category.CategoryName.Sport].BaseCost.ToString();
        CookingCostText.text = DataHandler.Categories[Category.CategoryName.Cooking].BaseCost.ToString();
        CartoonCostText.text = DataHandler.Categories[Category.CategoryName.Cartoon].BaseCost.ToString();
        MusicCostText.text = DataHandler.Categories[Category.CategoryName.Music].BaseCost.ToString();
        GameShowCostText.text = DataHandler.Categories[Category.CategoryName.GameShow].BaseCost.ToString();


    }

    /// <summary>
    /// Runs each time the screen opens. It makes sure the equipment entries exist, shows only
    /// bought items and decides whether the buy button appears. It then computes each unlocked
    /// category's level and progress from its made count. SetCatagory reads these levels, so it
    /// uses the values from the most recent enable.
    /// </summary>
    public void OnEnable()
    {
        // Same creation code as in Awake. Since Awake normally runs first, this builds only while
        // the flag is still false.
        if (!EquipmentsCreated)
        {
            GameObject EquipmentsSample;
            for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
            {
                EquipmentInitialCounter = i;
                EquipmentsSample = Instantiate(EquipmentSample);
                EquipmentsSample.transform.SetParent(EquipmentParent);
                EquipmentsSample.transform.localScale = new Vector3(1, 1, 1);
                EquipmentsSample.transform.localPosition = new Vector3(EquipmentsSample.transform.localPosition.x, EquipmentsSample.transform.localPosition.y, 0);
                EquipmentsGameObjects.Add(EquipmentsSample);
            }
            BuyEquipmentButtonInNewTelecast.transform.SetAsLastSibling();
            EquipmentsCreated = true;
        }
        LocalizationManager.Instance.SetManualText(StudioScript.ChannelNameInStudio, DataHandler.ChannelName);

        // All entries are hidden first and bought ones shown afterward, so an item that is no
        // longer bought stays hidden.
        for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
        {
            EquipmentsGameObjects[i].SetActive(false);
        }

        for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
        {
            if (DataHandler.EquipmentItems[i].IsBought)
                EquipmentsGameObjects[i].SetActive(true);
        }


        // The buy button is hidden when the BuyAndUpgradeAllEquipments key exists, or during the
        // tutorial before state 3.
        if (PlayerPrefs.HasKey("BuyAndUpgradeAllEquipments") || (!Tutorial.IsTutorialCompleted && Tutorial.TutorialState < 3))
        {
            BuyEquipmentButtonInNewTelecast.SetActive(false);
        }
        else
        {
            BuyEquipmentButtonInNewTelecast.SetActive(true);
        }

        // The level is the first table row whose Requiredteletomade is above the made count, and
        // the scrollbar shows progress from the previous threshold. Example: with thresholds 5 and
        // 15 and 8 made, row 0 is passed and row 1 gives level 1 with size (8 - 5) / (15 - 5) =
        // 0.3. If every threshold is passed, the level stays 10 with a full bar and the level text
        // is not rewritten. A locked category keeps its previous level.
        if (DataHandler.Categories[Category.CategoryName.NEWS].UnlockLevel <= DataHandler.Level)
        {
            NEWSLevel = 10;
            NEWSLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeNEWS < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    NEWSLevel = i;
                    NEWSLevelText.text = NEWSLevel.ToString();
                    NEWSLevelSlider.size = (float)((float)(DataHandler.TotalMadeNEWS - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                // StartExel carries the previous threshold, which is 0 before the first row.
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            NEWSButton.interactable = true;
        }

        // Same level calculation for Cooking, and below for Cartoon, Sport, Music and GameShow.
        if (DataHandler.Categories[Category.CategoryName.Cooking].UnlockLevel <= DataHandler.Level)
        {

            CookingLevel = 10;
            CookingLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeCooking < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    CookingLevel = i;
                    CookingLevelText.text = CookingLevel.ToString();
                    CookingLevelSlider.size = (float)((float)(DataHandler.TotalMadeCooking - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            CookingButton.interactable = true;
        }

        if (DataHandler.Categories[Category.CategoryName.Cartoon].UnlockLevel <= DataHandler.Level)
        {

            CartoonLevel = 10;
            CartoonLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeCartoon < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    CartoonLevel = i;
                    CartoonLevelText.text = CartoonLevel.ToString();
                    CartoonLevelSlider.size = (float)((float)(DataHandler.TotalMadeCartoon - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            CartoonButton.interactable = true;
        }

        #region Sport UnlockLevel
        // The unlock text is filled even while the category is locked. The lock effect is hidden
        // only once the category unlocks.
        LocalizationManager.Instance.SetManualText(SportUnlockLevelText, LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", DataHandler.Categories[Category.CategoryName.Sport].UnlockLevel.ToString()));
        if (DataHandler.Categories[Category.CategoryName.Sport].UnlockLevel <= DataHandler.Level)
        {
            SportLevel = 10;
            SportLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeSport < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    SportLevel = i;
                    SportLevelText.text = SportLevel.ToString();
                    SportLevelSlider.size = (float)((float)(DataHandler.TotalMadeSport - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            SportButton.interactable = true;
            SportLockEffect.SetActive(false);
        }
        #endregion
        #region Music UnlockLevel
        LocalizationManager.Instance.SetManualText(MusicUnlockLevelText, LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", DataHandler.Categories[Category.CategoryName.Music].UnlockLevel.ToString()));
        if (DataHandler.Categories[Category.CategoryName.Music].UnlockLevel <= DataHandler.Level)
        {
            MusicLevel = 10;
            MusicLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeMusic < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    MusicLevel = i;
                    MusicLeveTextl.text = MusicLevel.ToString();
                    MusicLevelSlider.size = (float)((float)(DataHandler.TotalMadeMusic - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            MusicButton.interactable = true;
            MusicLockEffect.SetActive(false);
        }

        #endregion

        #region GameShow UnlockLevel
        LocalizationManager.Instance.SetManualText(GameShowUnlockLevelText, LocalizationManager.Instance.GetExcelText("Requires level").Replace("$", DataHandler.Categories[Category.CategoryName.GameShow].UnlockLevel.ToString()));
        if (DataHandler.Categories[Category.CategoryName.GameShow].UnlockLevel <= DataHandler.Level)
        {
            GameShowLevel = 10;
            GameShowLevelSlider.size = 1;
            int StartExel = 0;
            for (int i = 0; i < CategoryLevelEfectExcel.dataArray.Length; i++)
            {

                if (DataHandler.TotalMadeGameShow < CategoryLevelEfectExcel.dataArray[i].Requiredteletomade)
                {
                    GameShowLevel = i;
                    GameShowLevelText.text = GameShowLevel.ToString();
                    GameShowLevelSlider.size = (float)((float)(DataHandler.TotalMadeGameShow - StartExel) / (float)(CategoryLevelEfectExcel.dataArray[i].Requiredteletomade - StartExel));
                    break;
                }
                StartExel = CategoryLevelEfectExcel.dataArray[i].Requiredteletomade;
            }
            GameShowButton.interactable = true;
            GameShowLockEffect.SetActive(false);
        }
        #endregion

        // The sum is saved on every enable. A total of 60, for example every category at 10, sets
        // the all-categories flag once.
        CategoriesProgressAchivement = NEWSLevel + CookingLevel + CartoonLevel + SportLevel + MusicLevel + GameShowLevel;
        PlayerPrefs.SetInt("CategoriesProgressAchivement", CategoriesProgressAchivement);
        if (CategoriesProgressAchivement == 60 && !PlayerPrefs.HasKey("Level10InAllCategories"))
        {
            PlayerPrefs.SetInt("Level10InAllCategories", 1);
        }

    }

}
