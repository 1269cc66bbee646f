/*
 * Builds and keeps the archive list UI from DataHandler.archives. InitialArchive loads the slot
 * capacity and, on a first run, seeds four starter telecasts and links schedule entries to them by
 * UniqueIndex. It then fills ArchiveParent with archieveCap empty slots, places the buy-slot
 * button after them, and calls CreateTelecasts to swap one empty slot for a card per archived
 * telecast. DeleteFromArchive and PutNewSlot later edit the same child order, so they rely on the
 * layout CreateTelecasts keeps: cards and visible empty slots first, the button at index
 * archieveCap, hidden slots after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Archive : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the instance that woke last, giving static access to this component.
    /// </summary>
    public static Archive ArchiveScript = null;
    public FirstTimeTutorialOtherPages FirstTimeTutorialOtherPagesScript;
    /// <summary>
    /// When true, InitialArchive seeds the starter telecasts; it is read here but never set.
    /// </summary>
    public static bool FirstArchive;
    public GameObject ArchiveVideoSignInStudioGameObject;
    public GameObject EmptyArchiveSlot;
    public GameObject EmptyArchiveSlotButton;
    /// <summary>
    /// Card prefabs chosen in CreateTelecasts: for non-commercials, Length1 to Length3 by the
    /// telecast's Length; every Commercials entry uses Commercial, whatever its Length.
    /// </summary>
    public GameObject Length1, Length2, Length3, Commercial;
    public Transform ArchiveParent;
    public RectTransform ListHight;
    [HideInInspector]
    public bool TelecastsCreated;

    private void Awake()
    {
        ArchiveScript = this;
        // Copies the inspector reference into the static field of FirstTimeTutorialOtherPages so
        // it can be reached statically once this object wakes.
        FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript = FirstTimeTutorialOtherPagesScript;
    }
    public void InitialArchive()
    {
        // A saved capacity overrides DataHandler.archieveCap; with no saved key the current value
        // is kept.
        if (PlayerPrefs.HasKey("ArchieveCap"))
            DataHandler.archieveCap = PlayerPrefs.GetInt("ArchieveCap");
        FirstInitial.FirstInitialScript.Initial();

        // First run: reset the bought-slot counter, then seed four starter telecasts; the trailing
        // comments number them 1 to 4, for archives[0] to [3].
        if (FirstArchive)
        {
            PlayerPrefs.SetInt("BoughtNewSlots", 0);
            #region TelecastCreations
            DataHandler.archives.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_1"), 2, 1, DataHandler.Categories[Category.CategoryName.Cooking], 350, 3, 200, 1, Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(1, 1)));//1
            DataHandler.archives[0].BroadcastedEpisodes = 1;
            DataHandler.archives[0].DroppedEpisodes = 2;
            DataHandler.archives.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_2"), 4, 2, DataHandler.Categories[Category.CategoryName.Cooking], 800, 2, 200, 1, Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(1, 2)));//2
            DataHandler.archives[1].BroadcastedEpisodes = 3;
            DataHandler.archives[1].DroppedEpisodes = 4;
            DataHandler.archives.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_2"), 2, 1, DataHandler.Categories[Category.CategoryName.Commercials], 0, 1, 0, 1, Category.CategoryName.Cooking, 350, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(-1, 2)));//3
            DataHandler.archives[2].BroadcastedEpisodes = 0;
            DataHandler.archives[2].DroppedEpisodes = 2;
            DataHandler.archives.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_2"), 3, 1, DataHandler.Categories[Category.CategoryName.NEWS], 350, 2, 200, 1, Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(0, 2)));//4
            DataHandler.archives[3].BroadcastedEpisodes = 1;
            DataHandler.archives[3].DroppedEpisodes = 3;
            #endregion
            /* + Free Unique Indexes */
            DataHandler.archives[0].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
            // Each starter takes the front of FreeUniqueIndexs and that entry is then removed, so
            // the four get the first four free indexes in order and the list must hold at least
            // four; freed indexes are appended at the back elsewhere.
            ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);
            DataHandler.archives[1].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
            ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);
            DataHandler.archives[2].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
            ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);
            DataHandler.archives[3].UniqueIndex = ReadyToArchiveStudio.FreeUniqueIndexs[0];
            ReadyToArchiveStudio.FreeUniqueIndexs.RemoveAt(0);
            /* - Free Unique Indexes */
            #region TelecastAndScheduleLinking
            DataHandler.yesterday_schedule[0].UniqueIndex = DataHandler.archives[0].UniqueIndex;
            // Schedule entries point to a telecast only through UniqueIndex, so these links, with
            // yesterday_schedule[0] above, must come after the indexes are assigned. For example,
            // today_schedule slots 2 and 3 both point to archives[1]. The lists need at least five
            // yesterday, six today and four tomorrow entries.
            DataHandler.yesterday_schedule[4].UniqueIndex = DataHandler.archives[1].UniqueIndex;
            DataHandler.today_schedule[0].UniqueIndex = DataHandler.archives[3].UniqueIndex;
            DataHandler.today_schedule[2].UniqueIndex = DataHandler.archives[1].UniqueIndex;
            DataHandler.today_schedule[3].UniqueIndex = DataHandler.archives[1].UniqueIndex;
            DataHandler.today_schedule[4].UniqueIndex = DataHandler.archives[2].UniqueIndex;
            DataHandler.today_schedule[5].UniqueIndex = DataHandler.archives[3].UniqueIndex;
            DataHandler.tomorrow_schedule[0].UniqueIndex = DataHandler.archives[0].UniqueIndex;
            DataHandler.tomorrow_schedule[1].UniqueIndex = DataHandler.archives[3].UniqueIndex;
            DataHandler.tomorrow_schedule[2].UniqueIndex = DataHandler.archives[1].UniqueIndex;
            DataHandler.tomorrow_schedule[3].UniqueIndex = DataHandler.archives[2].UniqueIndex;
            #endregion
            CreateEmptySlots();
        }
        else
        {
            CreateEmptySlots();
        }

        EmptyArchiveSlotButton.transform.SetParent(ArchiveParent);
        EmptyArchiveSlotButton.transform.localScale = new Vector3(1, 1, 1);
        EmptyArchiveSlotButton.transform.localPosition = new Vector3(EmptyArchiveSlotButton.transform.localPosition.x, EmptyArchiveSlotButton.transform.localPosition.y, -1);
        // Index archieveCap puts the button right after the empty slots when they are the only
        // other children; with a cap of 6, the slots take children 0 to 5 and the button takes 6.
        EmptyArchiveSlotButton.transform.SetSiblingIndex(DataHandler.archieveCap);
        // Hidden until the tutorial is finished or has reached state 2.
        EmptyArchiveSlotButton.SetActive(false);
        if (Tutorial.IsTutorialCompleted || Tutorial.TutorialState >= 2)
        {
            EmptyArchiveSlotButton.SetActive(true);
        }
        // Five slots bought in an earlier session leave the button disabled, as PutNewSlot does.
        if (PlayerPrefs.GetInt("BoughtNewSlots") == 5)
            EmptyArchiveSlotButton.GetComponent<Button>().interactable = false;
        if (!TelecastsCreated)
            CreateTelecasts();
    }
    public void CreateEmptySlots()
    {
        // One slot per unit of archieveCap, so a cap of zero adds none; these slots get z 0, while
        // cards and bought slots get -1.
        for (int i = 0; i < DataHandler.archieveCap; i++)
        {
            GameObject EmptySlot = Instantiate(EmptyArchiveSlot);
            EmptySlot.transform.SetParent(ArchiveParent);
            EmptySlot.transform.localScale = new Vector3(1, 1, 1);
            EmptySlot.transform.localPosition = new Vector3(EmptySlot.transform.localPosition.x, EmptySlot.transform.localPosition.y, 0);
        }
    }
    /* Create Telecasts and Commercials */
    public void CreateTelecasts()
    {
        // For each telecast i, child i is an empty slot: it is hidden and moved to the end, and
        // the new card is inserted at index i, so the number of children before the button stays
        // archieveCap. With cap 3 and two telecasts, [E0,E1,E2,B] becomes [P0,E1,E2,B,E0] and then
        // [P0,P1,E2,B,E0,E1]. Card order thus matches archives order.
        for (int i = 0; i < DataHandler.archives.Count; i++)
        {
            GameObject EmptySlot = ArchiveParent.GetChild(i).gameObject;
            EmptySlot.SetActive(false);
            EmptySlot.transform.SetAsLastSibling();
            // Non-commercials pick the prefab by Length, and the size passed to SetColorAndSprite
            // repeats that length.
            if (DataHandler.archives[i].category.CatName != Category.CategoryName.Commercials)
            {
                if (DataHandler.archives[i].Length == 1)
                {
                    GameObject Prefab = Instantiate(Length1);
                    Telecast TempTele = DataHandler.archives[i];
                    Prefab.transform.SetParent(ArchiveParent);
                    Prefab.transform.SetSiblingIndex(i);
                    Prefab.transform.localScale = new Vector3(1, 1, 1);
                    Prefab.transform.localPosition = new Vector3(Prefab.transform.localPosition.x, Prefab.transform.localPosition.y, -1);
                    TelecastBackAndColorSet script = Prefab.GetComponent<TelecastBackAndColorSet>();
                    script.SetColorAndSprite(TempTele.category.CatName, 1);
                    script.SetTextsAndstars(TempTele, true);
                    // A telecast whose every episode was dropped gets the LastEpisodeDropped tag,
                    // which DeleteTelecast also accepts for deletion, plus the finished-episode
                    // colouring.
                    if (TempTele.DroppedEpisodes == TempTele.TotalEpisodes)
                    {
                        Prefab.transform.tag = "LastEpisodeDropped";
                        Prefab.transform.GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(true, TempTele);
                    }

                }
                if (DataHandler.archives[i].Length == 2)
                {
                    GameObject Prefab = Instantiate(Length2);
                    Telecast TempTele = DataHandler.archives[i];
                    Prefab.transform.SetParent(ArchiveParent);
                    Prefab.transform.SetSiblingIndex(i);
                    Prefab.transform.localScale = new Vector3(1, 1, 1);
                    Prefab.transform.localPosition = new Vector3(Prefab.transform.localPosition.x, Prefab.transform.localPosition.y, -1);
                    TelecastBackAndColorSet script = Prefab.GetComponent<TelecastBackAndColorSet>();
                    script.SetColorAndSprite(TempTele.category.CatName, 2);
                    script.SetTextsAndstars(TempTele, true);
                    if (TempTele.DroppedEpisodes == TempTele.TotalEpisodes)
                    {
                        Prefab.transform.tag = "LastEpisodeDropped";
                        Prefab.transform.GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(true, TempTele);
                    }
                }
                if (DataHandler.archives[i].Length == 3)
                {
                    GameObject Prefab = Instantiate(Length3);
                    Telecast TempTele = DataHandler.archives[i];
                    Prefab.transform.SetParent(ArchiveParent);
                    Prefab.transform.SetSiblingIndex(i);
                    Prefab.transform.localScale = new Vector3(1, 1, 1);
                    Prefab.transform.localPosition = new Vector3(Prefab.transform.localPosition.x, Prefab.transform.localPosition.y, -1);
                    TelecastBackAndColorSet script = Prefab.GetComponent<TelecastBackAndColorSet>();
                    script.SetColorAndSprite(TempTele.category.CatName, 3);
                    script.SetTextsAndstars(TempTele, true);
                    if (TempTele.DroppedEpisodes == TempTele.TotalEpisodes)
                    {
                        Prefab.transform.tag = "LastEpisodeDropped";
                        Prefab.transform.GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(true, TempTele);
                    }
                }
            }
            // Commercials use size 1 and also show the colour of their requiredPreCategory; here
            // the texts are set before the colour, the reverse of the branches above.
            if (DataHandler.archives[i].category.CatName == Category.CategoryName.Commercials)
            {
                GameObject Prefab = Instantiate(Commercial);
                Telecast TempTele = DataHandler.archives[i];
                Prefab.transform.SetParent(ArchiveParent);
                Prefab.transform.SetSiblingIndex(i);
                Prefab.transform.localScale = new Vector3(1, 1, 1);
                Prefab.transform.localPosition = new Vector3(Prefab.transform.localPosition.x, Prefab.transform.localPosition.y, -1);
                TelecastBackAndColorSet script = Prefab.GetComponent<TelecastBackAndColorSet>();
                script.SetTextsAndstars(TempTele, true);
                script.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                script.SetCommercialPreCategoryColor(DataHandler.archives[i].requiredPreCategory);
                if (TempTele.DroppedEpisodes == TempTele.TotalEpisodes)
                {
                    Prefab.transform.tag = "LastEpisodeDropped";
                    Prefab.transform.GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(true, TempTele);
                }
            }
        }
        TelecastsCreated = true;
    }
    /* Delete a specific Telecast from the ScrollView */
    public void DeleteFromArchive(Telecast MyTelecast)
    {
        // The entry is matched by UniqueIndex, not by reference, and its list position is also the
        // card's child index.
        int TelecastIndexInArchive = DataHandler.archives.FindIndex(delegate (Telecast MyPointer)
        {
            return MyPointer.UniqueIndex == MyTelecast.UniqueIndex;
        });
        // The freed index goes to the back of FreeUniqueIndexs for reuse.
        ReadyToArchiveStudio.FreeUniqueIndexs.Add(MyTelecast.UniqueIndex);
        DataHandler.archives.RemoveAt(TelecastIndexInArchive);
        if (TelecastsCreated)
        {
            Destroy(NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(TelecastIndexInArchive).gameObject);
            // Destroy takes effect at the end of the frame, so the removed card still counts in
            // GetChild here. In the layout CreateTelecasts builds, with cap 3 and
            // [P0,P1,E2,B,E0,E1], deleting P0 shows child 4 (E0) and moves it to index 3, giving
            // [P0,P1,E2,E0,B,E1]. Once P0 is gone, this becomes [P1,E2,E0,B,E1], with the button
            // back at index 3.
            NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(DataHandler.archieveCap + 1).gameObject.SetActive(true);
            NewDragAndDrop.NewDragAndDropScript.ArchiveMenu.transform.GetChild(DataHandler.archieveCap + 1).SetSiblingIndex(DataHandler.archieveCap);
        }
        // Shows used/total, e.g. 3 telecasts with a cap of 4 shows 3/4.
        OpenCloseArchive.OpenCloseArchiveScript.CapacityText.text = DataHandler.archives.Count.ToString() + '/' + DataHandler.archieveCap;
    }
    public void BuyNewSlotForArchive()
    {
        // Sets the action before the shared popup is activated; no slot is added here.
        DialoguePopup.action = DialoguePopup.Actions.BuyNewSlot;
        NewDragAndDrop.NewDragAndDropScript.Popup.SetActive(true);
    }
    public void PutNewSlot()
    {
        // The new slot is inserted at index archieveCap, just before the button, and only then is
        // the cap raised: with a cap of 4, the slot goes to 4, the button moves to 5 and the cap
        // becomes 5.
        GameObject EmptySlot = Instantiate(EmptyArchiveSlot);
        EmptySlot.transform.SetParent(ArchiveParent);
        EmptySlot.transform.localScale = new Vector3(1, 1, 1);
        EmptySlot.transform.localPosition = new Vector3(EmptySlot.transform.localPosition.x, EmptySlot.transform.localPosition.y, -1);
        EmptySlot.transform.SetSiblingIndex(DataHandler.archieveCap);
        DataHandler.archieveCap++;
        OpenCloseArchive.OpenCloseArchiveScript.CapacityText.text = DataHandler.archives.Count.ToString() + '/' + DataHandler.archieveCap;
        // The counter persists in PlayerPrefs and is raised by reading back the stored value;
        // reaching exactly 5 disables the button.
        PlayerPrefs.SetInt("BoughtNewSlots", PlayerPrefs.GetInt("BoughtNewSlots") + 1);
        if(PlayerPrefs.GetInt("BoughtNewSlots") == 5)
        {
            EmptyArchiveSlotButton.GetComponent<Button>().interactable = false;
        }
    }
}
