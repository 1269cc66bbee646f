/*
 * Runs the agency shop, a row of shelves that each offer one telecast picked at random from a pool
 * built from the agency sheet. The player can buy that telecast into the archive, and can refill a
 * shelf emptied by a purchase once per reset cycle. Awake restores the offered telecasts and the
 * empty and refilled flags from PlayerPrefs. Start then builds the pools, brings the daily
 * countdown up to date and draws every shelf. A click stores the pending shelf, cost and telecast
 * in static fields and opens a dialogue, and the matching confirm handler reads those fields back.
 * FixedUpdate counts down to the next server-time midnight and rerolls every shelf when the count
 * runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AgencyPage : MonoBehaviour {

    /// <summary>
    /// Set in Awake so the handlers can reach the live page through the class, as the buy and
    /// refill handlers do.
    /// </summary>
    public static AgencyPage AgencyPageScript;
    /// <summary>
    /// The pending purchase or refill: ItemClicked and EmptyItemClicked fill these in, and the
    /// dialogue confirm handlers read them, so a confirm must follow the click that staged it.
    /// </summary>
    public static int Cost = 0;
    public static Telecast NewTele;
    public static int ShelfNo_static = 0;
    /// <summary>
    /// Seconds left until the next shelf reset, counted down in FixedUpdate.
    /// </summary>
    public static float AgencyTimer;

    public static Telecast[] ItemsTeles;
    /// <summary>
    /// Flags per shelf: IsEmpty marks a shelf whose telecast was bought, and IsRefilled marks a
    /// shelf already refilled this cycle, so one more purchase leaves it with nothing to show.
    /// </summary>
    public static bool[] IsRefilled;
    public static bool[] IsEmpty;

    // -----------------
    [Header("Excels:")]
    public Agency AgencyExcel;


    // -----------------
    [Header("Popups:")]
    public GameObject dialoguePopup;


    //---------------------------
    [Header("Items properties:")]
    public GameObject[] AgencyItemsGO;
    public PersianText[] AgencyItemsLength_txt;
    public PersianText[] AgencyItemsEpisode_txt;
    public Sprite[] ItemsSprites;
    public GameObject[] EmptyItems;

    /// <summary>
    /// Refill price per shelf index, loaded in Awake.
    /// </summary>
    public int[] RefillCosts;


    // -----------------
    [Header("UI Elements:")]
    public Transform ArchiveParent;    //ArchiveTeles parent
    public GameObject TelecastLength1;  //teleLength1
    public GameObject TelecastLength2;
    public GameObject TelecastLength3;

    [Header("Archive Is Full Banner")]
    public GameObject ArchiveIsFullPopup;
    public PersianText ArchiveIsFullText;
    public Animator ArchiveIsFullAnimator;


    // -----------------
    [Header("SFXs:")]

    [FMODUnity.EventRef]
    public string RefillSound_EventRef;


    /// <summary>
    /// Candidate telecasts per shelf, rebuilt from the sheet in every Start and never saved; the
    /// shelf rerolls draw from these lists.
    /// </summary>
    private List<Telecast>[] _shelfsTeles;
    private List<string>[] _names;
    private int _remainedHour;

    /// <summary>
    /// Each array is first sized to the shelf count and then replaced by the saved array when its
    /// key exists, so a saved array takes its own length and not the shelf count.
    /// </summary>
    private void Awake() {
        AgencyPageScript = this;

        RefillCosts = DataAccessManager.Deserialize<int[]>("AgencyRefillCosts");

        //-----  fill arrays from localStorage
        ItemsTeles = new Telecast[AgencyItemsGO.Length];
        if (PlayerPrefs.HasKey("AgencyItemsTeles")) {
            ItemsTeles = DataAccessManager.Deserialize<Telecast[]>("AgencyItemsTeles");
        }

        IsRefilled = new bool[AgencyItemsGO.Length];
        if (PlayerPrefs.HasKey("AgencyIsRefilled")) {
            IsRefilled = DataAccessManager.Deserialize<bool[]>("AgencyIsRefilled");
        }
        else {
            for (int i = 0; i < IsRefilled.Length; i++) {
                IsRefilled[i] = false;
            }
        }

        IsEmpty = new bool[AgencyItemsGO.Length];
        if (PlayerPrefs.HasKey("AgencyIsEmpty") == true) {
            IsEmpty = DataAccessManager.Deserialize<bool[]>("AgencyIsEmpty");
        }
        else {
            for (int i = 0; i < IsEmpty.Length; i++) {
                IsEmpty[i] = false;
            }
        }
        //-----  fill arrays from localStorage
    }

    //names is :   "0.NEWS", "1.Cooking", "2.Cartoon", "3.Sport", "4.Music", "5.GameShow",

    // Use this for initialization
    void Start() {
        // Only the fixed "Length" and "Episodes" labels are localized here; the values beside them
        // are written by ResetTheShelfUI.
        for (int i = 0; i < AgencyItemsLength_txt.Length; i++) {
            LocalizationManager.Instance.SetManualText(AgencyItemsLength_txt[i], LocalizationManager.Instance.GetCodeText("Length"));
            LocalizationManager.Instance.SetManualText(AgencyItemsEpisode_txt[i], LocalizationManager.Instance.GetCodeText("Episodes"));
        }

        //----
        _shelfsTeles = new List<Telecast>[AgencyItemsGO.Length];
        // One empty list per shelf, ready for the sheet rows below.
        for (int i = 0; i < _shelfsTeles.Length; i++) {
            _shelfsTeles[i] = new List<Telecast>();
        }
        //--

        for (int i = 0; i < AgencyExcel.dataArray.Length; i++) {
            // The same category string gives both the index 0–5 used for the animation and the
            // enum used for the name key and the category lookup.
            int name = FindCategoryNumber(AgencyExcel.dataArray[i].Categoryname);
            Category.CategoryName tmpCategoryName = FindCategory(AgencyExcel.dataArray[i].Categoryname);

            // Range with int bounds excludes the upper bound, so this gives 0 to 100, and the same
            // number picks both the name key (for example "TeleNames_Sport_42") and the generated
            // animation.
            int numberOfRand = UnityEngine.Random.Range(0, 101);
            string telecastName = string.Empty;
            switch (tmpCategoryName) {
                case Category.CategoryName.NEWS:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_News_" + numberOfRand);
                    break;
                case Category.CategoryName.Cooking:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + numberOfRand);
                    break;
                case Category.CategoryName.Cartoon:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + numberOfRand);
                    break;
                case Category.CategoryName.Sport:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + numberOfRand);
                    break;
                case Category.CategoryName.Music:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + numberOfRand);
                    break;
                case Category.CategoryName.GameShow:
                    telecastName = LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + numberOfRand);
                    break;
                default:
                    telecastName = string.Empty;
                    break;
            }

            // The sheet's Shelf column counts from 1, so Shelf 1 fills list 0; a value of 0 or
            // above the shelf count would index outside the array.
            _shelfsTeles[AgencyExcel.dataArray[i].Shelf - 1].Add(new Telecast(telecastName,
                                                                   AgencyExcel.dataArray[i].Episodes,
                                                                   AgencyExcel.dataArray[i].Star,
                                                                   DataHandler.Categories[tmpCategoryName],
                                                                   AgencyExcel.dataArray[i].Studioview,
                                                                   AgencyExcel.dataArray[i].Length,
                                                                   AgencyExcel.dataArray[i].Price,
                                                                   1,
                                                                   Category.CategoryName.nothing,
                                                                   0,
                                                                   AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(name, numberOfRand)));
        }

        //set timer & resetAllShelfs ----
        if (PlayerPrefs.HasKey("AgencyTimer")) {
            // Takes the saved countdown and subtracts the whole seconds between exit and now,
            // which can push it below zero; in that case the first FixedUpdate tick resets the
            // shelves.
            AgencyTimer = PlayerPrefs.GetFloat("AgencyTimer");
            DataHandler.IntervalTimespan = DataHandler.TimeFromServer - DataHandler.exitTime;
            AgencyTimer -= (int)DataHandler.IntervalTimespan.TotalSeconds;

            // When exitTime minus server time spans more than one whole day, the countdown is
            // recomputed from the clock and all shelves are rerolled.
            if ((DataHandler.exitTime - DataHandler.TimeFromServer).Days > 1) {
                AgencyTimer = 86400 - (DataHandler.TimeFromServer.Hour * 3600 + DataHandler.TimeFromServer.Minute * 60);
                ResetAllShelfs();
            }
        }
        else {
            // First run: 86400 minus the seconds since midnight (seconds ignored), so at 18:30
            // server time the timer is 86400 − (64800 + 1800) = 19800 seconds.
            AgencyTimer = 86400 - (DataHandler.TimeFromServer.Hour * 3600 + DataHandler.TimeFromServer.Minute * 60);
            ResetAllShelfs();
        }
        //set timer & resetAllShelfs ----

        //tutorial for first time player : 
        try {
            // Runs after the timer block so that a reset in that block cannot overwrite the
            // tutorial items set here; anything this block throws is caught and only logged.
            if (Tutorial.IsTutorialCompleted == false && Tutorial.TutorialState == 0) {
                int numberOfRand = UnityEngine.Random.Range(1, 101);
                // Fixed items on shelves 0 and 1: by position, 3 episodes, 2 stars, studio view
                // 800, length 2 and price 2100, with animations for category 2 (cartoon) and 0
                // (news); the random number is 1 to 100 here.
                ItemsTeles[0] = new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + numberOfRand),
                                             3, 2, DataHandler.Categories[Category.CategoryName.Cartoon],
                                             800, 2, 2100, 1, Category.CategoryName.nothing, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(2, numberOfRand));
                //--------

                numberOfRand = UnityEngine.Random.Range(1, 101);
                ItemsTeles[1] = new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_" + numberOfRand),
                                             3, 2, DataHandler.Categories[Category.CategoryName.NEWS],
                                             800, 2, 2100, 1, Category.CategoryName.nothing, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(0, numberOfRand));
            }
        }
        catch  {
            print("Tutorial is deactive and tutorial items doesn't initialized");
        }

        //sign items    in last step
        for (int i = 0; i < ItemsTeles.Length; i++) {
            // Three shelf states: bought and already refilled hides both the item and the
            // placeholder; bought and not yet refilled shows the empty placeholder; not bought
            // shows the item.
            if (IsEmpty[i] == true) {
                if (IsRefilled[i] == true) {
                    AgencyItemsGO[i].SetActive(false);
                    EmptyItems[i].SetActive(false);
                }
                else {
                    AgencyItemsGO[i].SetActive(false);
                    EmptyItems[i].SetActive(true);
                }
            }
            else {
                AgencyItemsGO[i].SetActive(true);
                EmptyItems[i].SetActive(false);
            }

            // Redraws even hidden shelves, so every ItemsTeles entry must be non-null by this
            // point.
            ResetTheShelfUI(i);
        }//for
        //sign items    in last step
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate yields the fixed step, so the countdown drops by real
    /// elapsed seconds.
    /// </summary>
    private void FixedUpdate() {
        AgencyTimer -= Time.deltaTime;

        // On expiry the timer is set to the seconds left until the next midnight, so resets stay
        // aligned with the server clock and not with when the game was opened.
        if (AgencyTimer <= 0) {
            AgencyTimer = 86400 - (DataHandler.TimeFromServer.Hour * 3600 + DataHandler.TimeFromServer.Minute * 60);

            ResetAllShelfs();
        }
    }

    //reset all shelfs -------
    public void ResetAllShelfs() {
        // Each shelf draws a random entry from its own pool; a pool with no sheet rows would make
        // index 0 out of range.
        for (int i = 0; i < AgencyItemsGO.Length; i++) {
            ItemsTeles[i] = _shelfsTeles[i][UnityEngine.Random.Range(0, _shelfsTeles[i].Count)];
        }

        //reset IsRefilled and IsEmpty
        for (int i = 0; i < IsRefilled.Length; i++) {
            // Clearing both flags makes every shelf buyable again and allows one new refill per
            // shelf.
            IsRefilled[i] = false;
            IsEmpty[i] = false;
        }

        ResetAllUI();
    }


    /// <summary>
    /// Shows all items and hides all placeholders, matching the all-clear flags that ResetAllShelfs
    /// has just set.
    /// </summary>
    private void ResetAllUI() {
        for (int i = 0; i < AgencyItemsGO.Length; i++) {
            AgencyItemsGO[i].SetActive(true);
        }
        for (int i = 0; i < EmptyItems.Length; i++) {
            EmptyItems[i].SetActive(false);
        }

        for (int i = 0; i < AgencyItemsGO.Length; i++) {
            ResetTheShelfUI(i);
        }
    }//func()


    /// <summary>
    /// Expects the item object's children in this order: 0 name text, 2 a holder of five star
    /// images, 3 cost, 4 episodes, 5 length.
    /// </summary>
    public void ResetTheShelfUI(int ShelfNo) {
        // The sprite index comes from the category order 0–5; a telecast whose category is not one
        // of those six gives −1 and an out-of-range index.
        AgencyItemsGO[ShelfNo].GetComponent<Image>().sprite = ItemsSprites[FindCategoryNoByCatName(ItemsTeles[ShelfNo].category.CatName)];
        LocalizationManager.Instance.SetManualText(AgencyItemsGO[ShelfNo].transform.GetChild(0).GetComponent<PersianText>(), ItemsTeles[ShelfNo].TelecastName);
        // All five stars are cleared first, so a shelf that drops from 4 stars to 2 shows no
        // leftover fills.
        for (int i = 0; i < 5; i++) {
            AgencyItemsGO[ShelfNo].transform.GetChild(2).GetChild(i).GetComponent<Image>().fillAmount = 0;
        }
        // Whole stars fill completely and a fractional remainder fills half: for 2.5 stars, slots
        // 0 and 1 get 1, slot 2 (2 < 2.5) gets 0.5, and slots 3 and 4 stay 0; more than 5 stars
        // would need child slots that are not there.
        for (int i = 0; i < ItemsTeles[ShelfNo].Stars; i++) {
            if (i < Mathf.Floor(ItemsTeles[ShelfNo].Stars)) {
                AgencyItemsGO[ShelfNo].transform.GetChild(2).GetChild(i).GetComponent<Image>().fillAmount = 1;
            }
            else {
                AgencyItemsGO[ShelfNo].transform.GetChild(2).GetChild(i).GetComponent<Image>().fillAmount = 0.5f;
            }
        }
        AgencyItemsGO[ShelfNo].transform.GetChild(3).GetComponent<Text>().text = ItemsTeles[ShelfNo].Cost.ToString();
        AgencyItemsGO[ShelfNo].transform.GetChild(4).GetComponent<Text>().text = ItemsTeles[ShelfNo].TotalEpisodes.ToString();
        AgencyItemsGO[ShelfNo].transform.GetChild(5).GetComponent<Text>().text = ItemsTeles[ShelfNo].Length.ToString();
    }
    //reset all shelfs -------
    
    //item clicked
    public void ItemClicked(int shelfNo) {
        //check for archive is not full
        if (DataHandler.archives.Count < DataHandler.archieveCap) {
            // The shelf and cost are stored even when the player cannot pay, but NewTele is set
            // only on the path that opens the purchase dialogue.
            ShelfNo_static = shelfNo;
            Cost = ItemsTeles[shelfNo].Cost;
            if (DataHandler.Coins >= Cost) {
                NewTele = ItemsTeles[shelfNo];
                // Places the archive sign object at the pointer's world position before the
                // dialogue opens.
                Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // The dialogue reads this action to decide which confirm handler to call, in this
                // case BuyAgencyTele_Function.
                DialoguePopup.action = DialoguePopup.Actions.BuyAgencyTelecast;
                dialoguePopup.SetActive(true);
            }
            else {
                // Passes the shortfall, for example 2100 − 1500 = 600, with the 'c' currency code.
                DataHandler.DataHandlerScript.ActiveNoMoneyPopup(Cost - DataHandler.Coins, 'c');
            }
        }
        else {
            // The banner is only shown when it is not already active, so repeated clicks do not
            // stack timers; Invoke finds DeActivePopUp by its name string after 4 seconds.
            if (!ArchiveIsFullPopup.activeInHierarchy) {
                LocalizationManager.Instance.SetManualText(ArchiveIsFullText, LocalizationManager.Instance.GetCodeText("ArchiveFull"));
                FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstArchiveFull();
                ArchiveIsFullPopup.SetActive(true);
                Invoke("DeActivePopUp", 4f);
            }
        }
    }//item clicked

    // dialog yes 
    //buy agency telecast
    public void BuyAgencyTele_Function() {
        // Depends on ItemClicked having set ShelfNo_static, Cost and NewTele for the same shelf.
        SendAnalytics.Instance.BoughtATelecastFromAgency(ShelfNo_static);
        DataHandler.TotalAgencyBought++;
        DataHandler.DecreasingCoins(Cost);
        IsEmpty[ShelfNo_static] = true;
        AgencyPageScript.AgencyItemsGO[ShelfNo_static].SetActive(false);
        // The placeholder appears only if this shelf has not used its one refill yet; otherwise
        // the shelf stays blank until the next reset.
        if (IsRefilled[ShelfNo_static] == true) {
            AgencyPageScript.EmptyItems[ShelfNo_static].SetActive(false);
        }
        else {
            AgencyPageScript.EmptyItems[ShelfNo_static].SetActive(true);
        }


        //add to archive
        GameObject tmp = ArchiveParent.GetChild(DataHandler.archives.Count).gameObject; 
        // The child at position archives.Count, read before the insert below, is hidden and moved
        // last.
        tmp.SetActive(false);
        tmp.transform.SetAsLastSibling();

        // The purchase goes to the front of the archive list, and the new card goes to sibling 0,
        // so list order and child order match.
        DataHandler.archives.Insert(0, NewTele);
        // Takes the first free unique index and removes it from the free list, so there must be at
        // least one free index left.
        DataHandler.archives[0].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
        ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);

        // Only lengths 1, 2 and 3 have a card prefab; any other length adds the telecast to the
        // archive list without a card.
        if (NewTele.Length == 1) {
            GameObject tmpTelecast = Instantiate(TelecastLength1);
            tmpTelecast.transform.SetParent(ArchiveParent);
            tmpTelecast.transform.SetSiblingIndex(0);
            // SetParent keeps the world transform by default, so the local scale is reset to 1 and
            // z is set to −1 after parenting.
            tmpTelecast.transform.localScale=new Vector3(1,1,1);
            tmpTelecast.transform.localPosition=new Vector3(tmpTelecast.transform.localPosition.x,tmpTelecast.transform.localPosition.y, -1);
            
            TelecastBackAndColorSet TelecastB_CScript = tmpTelecast.GetComponent<TelecastBackAndColorSet>();
            TelecastB_CScript.SetColorAndSprite(DataHandler.archives[0].category.CatName, 1);
            TelecastB_CScript.SetTextsAndstars(DataHandler.archives[0],true);
        }
        if (NewTele.Length == 2) {
            GameObject tmpTelecast = Instantiate(TelecastLength2);
            tmpTelecast.transform.SetParent(ArchiveParent);
            tmpTelecast.transform.SetSiblingIndex(0);
            tmpTelecast.transform.localScale=new Vector3(1,1,1);
            tmpTelecast.transform.localPosition=new Vector3(tmpTelecast.transform.localPosition.x,tmpTelecast.transform.localPosition.y, -1);
            
            TelecastBackAndColorSet TelecastB_CScript = tmpTelecast.GetComponent<TelecastBackAndColorSet>();
            TelecastB_CScript.SetColorAndSprite(DataHandler.archives[0].category.CatName, 2);
            TelecastB_CScript.SetTextsAndstars(DataHandler.archives[0],true);
        }
        if (NewTele.Length == 3) {
            GameObject tmpTelecast = Instantiate(TelecastLength3);
            tmpTelecast.transform.SetParent(ArchiveParent);
            tmpTelecast.transform.SetSiblingIndex(0);
            tmpTelecast.transform.localScale=new Vector3(1,1,1);
            tmpTelecast.transform.localPosition=new Vector3(tmpTelecast.transform.localPosition.x,tmpTelecast.transform.localPosition.y, -1);
            
            TelecastBackAndColorSet TelecastB_CScript = tmpTelecast.GetComponent<TelecastBackAndColorSet>();
            TelecastB_CScript.SetColorAndSprite(DataHandler.archives[0].category.CatName, 3);
            TelecastB_CScript.SetTextsAndstars(DataHandler.archives[0],true);
        }

        //play archive animation

        Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.SetActive(true);

        // Counts the purchase towards quests after the archive and the UI are updated.
        QuestsController.Add_BuyTeleFromAgency();
    }//
    //buy agency telecast
    // dialog yes






    //diologue menu yes
    //refill empty shelf
    public void EmptyItemClicked(int shelfNo) {
        // A shelf that already had its one refill this cycle ignores further clicks.
        if (!IsRefilled[shelfNo]) {
            ShelfNo_static = shelfNo;
            // The shelf's telecast is rerolled here, before the player confirms; the confirm
            // handler only shows and redraws it.
            ItemsTeles[shelfNo] = _shelfsTeles[shelfNo][UnityEngine.Random.Range(0, _shelfsTeles[shelfNo].Count)];//item randomed
            NewTele = ItemsTeles[shelfNo];
            // Refill price depends only on the shelf index, not on the telecast rolled.
            Cost = RefillCosts[shelfNo];

            DialoguePopup.action = DialoguePopup.Actions.RefillAgencyShelf;
            NewDragAndDrop.NewDragAndDropScript.Popup.SetActive(true);
            // OnEnable is also called directly on the dialogue after the popup is activated.
            DialoguePopup.DialoguePopupScript.OnEnable();
        }
    }//func

    //functions in diologue popup
    public void RefillAgencyShelf_Function() {
        // Marks the shelf refilled, so EmptyItemClicked ignores it until the next reset, and shows
        // the telecast rolled in EmptyItemClicked.
        FMODUnity.RuntimeManager.PlayOneShot(RefillSound_EventRef);
        if (!IsRefilled[ShelfNo_static]) {
            IsRefilled[ShelfNo_static] = true;
        }
        IsEmpty[ShelfNo_static] = false;
        AgencyPageScript.AgencyItemsGO[ShelfNo_static].SetActive(true);
        AgencyPageScript.EmptyItems[ShelfNo_static].SetActive(false);

        AgencyPageScript.ResetTheShelfUI(ShelfNo_static);
    }
    //diologue menu yes
    //refill empty shelf




    //find category variable
    Category.CategoryName FindCategory(string categoryString) {
        // Matches the sheet's lowercase strings exactly, so a different case or spelling maps to
        // nothing.
        switch (categoryString) {
            case "news": return Category.CategoryName.NEWS;
            case "cooking": return Category.CategoryName.Cooking;
            case "cartoon": return Category.CategoryName.Cartoon;
            case "sport": return Category.CategoryName.Sport;
            case "music": return Category.CategoryName.Music;
            case "game show": return Category.CategoryName.GameShow;
            default: return Category.CategoryName.nothing;
        }
    }//find category

    /// <summary>
    /// The order 0–5 must match the ItemsSprites array and FindCategoryNumber.
    /// </summary>
    int FindCategoryNoByCatName(Category.CategoryName category) {
        switch (category) {
            case Category.CategoryName.NEWS: return 0;
            case Category.CategoryName.Cooking: return 1;
            case Category.CategoryName.Cartoon: return 2;
            case Category.CategoryName.Sport: return 3;
            case Category.CategoryName.Music: return 4;
            case Category.CategoryName.GameShow: return 5;
            default: return -1;
        }
    }//find category

    //find number of category
    int FindCategoryNumber(string categoryString) {
        // Same mapping as FindCategory but as the index 0–5, with −1 for unknown strings.
        switch (categoryString) {
            case "news": return 0;
            case "cooking": return 1;
            case "cartoon": return 2;
            case "sport": return 3;
            case "music": return 4;
            case "game show": return 5;
            default: return -1;
        }
    }//find number category

    /// <summary>
    /// Invoked by name 4 seconds after the archive-full banner opens; also calls Play(0) on the
    /// banner's animator.
    /// </summary>
    private void DeActivePopUp() {
        ArchiveIsFullPopup.SetActive(false);
        ArchiveIsFullAnimator.Play(0);
    }


}//class
