/*
 * Shows a finished studio telecast as a ready card and, on confirm, moves it into the archive.
 * OnEnable looks up the entry in Studio.StudioTelecstsList whose StudioNumber matches this panel,
 * then fills the name, length, episodes, star row, category icon and a random ready picture.
 * SaveFinalTelecast runs only while the archive is below its cap. It updates DataHandler
 * statistics and XP, stores a Telecast at the front of DataHandler.archives and removes the studio
 * entry. It then adds a matching item under ArchiveParent and feeds the quest systems. When the
 * archive is full, a popup appears instead and Invoke hides it through DeActivePopUp after 3.5
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReadyToArchiveStudio : MonoBehaviour
{
    public static List<int> FreeUniqueIndexs = new List<int>();


    public GameObject TutorialGameobject;

    public UnityEngine.UI.PersianText TelecastName;
    public Text LengthText;
    public Text Episodestext;
    public GameObject[] Stars;
    public Image[] StarsImage;

    //each studio system
    public GameObject[] Studios;
    /// <summary>
    /// Studio number this panel shows, counted from 1; it selects the telecast entry and indexes
    /// Studios as StudioNumber - 1.
    /// </summary>
    public int StudioNumber;

    // First and second and third length
    public GameObject Length1;
    public GameObject Length2;
    public GameObject Length3;

    //ArchiveIsFull PopUp
    public GameObject ArchiveIsFullPopup;
    public UnityEngine.UI.PersianText ArchiveIsFullText;

    public Transform ArchiveParent;

    public Image IconImage;
    public Image ReadyImage;

    [Header("Each Category Ready Art")]
    public Sprite[] CookingReady;
    public Sprite[] GameShowReady;
    public Sprite[] CartoonReady;
    public Sprite[] MusicReady;
    public Sprite[] NEWSReady;
    public Sprite[] SportReady;
    Animator ArchiveIsFullAnimator;

    [Header("Each Category Icon")]
    public Sprite CartoonCategoryIcon;
    public Sprite ComedyCategoryIcon;
    public Sprite EducationalCategoryIcon;
    public Sprite DocumentaryCategoryIcon;
    public Sprite FamilyShowsCategoryIcon;
    public Sprite SportsCategoryIcon;
    public Sprite CookingCategoryIcon;
    public Sprite MusicCategoryIcon;
    public Sprite NEWSCategoryIcon;
    public Sprite SeriesCategoryIcon;
    public Sprite GameShowCategoryIcon;
    public Sprite HistoricalCategoryIcon;
    public Sprite RomanticCategoryIcon;
    public Sprite HorrorCategoryIcon;
    public Sprite ActionCategoryIcon;
    public Sprite ScifiCategoryIcon;

    Studio.StudioTelecast MyStudioTelecast;

    /// <summary>
    /// Percent of a telecast's views paid out as XP on save, e.g. 2500 views give floor(2500 * 1 /
    /// 100) = 25 XP.
    /// </summary>
    int PercentForXP = 1;

    void Awake()
    {
        // Cached once from the popup or its children, so ArchiveIsFullPopup must be assigned
        // before Awake.
        ArchiveIsFullAnimator = ArchiveIsFullPopup.GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        // Expects an entry for this StudioNumber to exist; every later line reads from it.
        MyStudioTelecast = Studio.StudioTelecstsList.Find(TelecastCounter => TelecastCounter.StudioNumber == StudioNumber);
        LocalizationManager.Instance.SetManualText(TelecastName, MyStudioTelecast.VideoName);
        // Turning the component off and on again re-runs its enable logic after the manual text
        // has been set.
        TelecastName.enabled = false;
        TelecastName.enabled = true;
        LengthText.text = MyStudioTelecast.VideoLength.ToString();
        Episodestext.text = MyStudioTelecast.NumberofEpisodes.ToString();
        // Stars are counted as a float, so a trailing half star is possible: for 3.5 stars the
        // loop runs i = 0..3, Floor gives 3, so stars 0 to 2 are full and star 3 is filled to 0.5.
        for (int i = 0; i < MyStudioTelecast.NumberofStars; i++)
        {
            if (Mathf.Floor(MyStudioTelecast.NumberofStars) > i)
            {
                Stars[i].SetActive(true);
                StarsImage[i].fillAmount = 1f;
            }
            else
            {
                Stars[i].SetActive(true);
                StarsImage[i].fillAmount = 0.5f;
            }
        }


        // Only six categories have a case here; any other category keeps whatever icon sprite was
        // already set.
        switch (MyStudioTelecast.VideoCategory.CatName)
        {
            case Category.CategoryName.Cooking:
                IconImage.sprite = CookingCategoryIcon;
                break;
            case Category.CategoryName.GameShow:
                IconImage.sprite = GameShowCategoryIcon;
                break;
            case Category.CategoryName.Cartoon:
                IconImage.sprite = CartoonCategoryIcon;
                break;
            case Category.CategoryName.Music:
                IconImage.sprite = MusicCategoryIcon;
                break;
            case Category.CategoryName.NEWS:
                IconImage.sprite = NEWSCategoryIcon;
                break;
            case Category.CategoryName.Sport:
                IconImage.sprite = SportsCategoryIcon;
                break;
            default:
                break;
        }

        switch (MyStudioTelecast.VideoCategory.CatName)
        {
            case Category.CategoryName.Cooking:
                // Random.Range with ints excludes the upper bound, so this always picks a valid
                // index, but the category's array must not be empty.
                ReadyImage.sprite = CookingReady[Random.Range(0, CookingReady.Length)];
                break;
            case Category.CategoryName.GameShow:
                ReadyImage.sprite = GameShowReady[Random.Range(0, GameShowReady.Length)];
                break;
            case Category.CategoryName.Cartoon:
                ReadyImage.sprite = CartoonReady[Random.Range(0, CartoonReady.Length)];
                break;
            case Category.CategoryName.Music:
                ReadyImage.sprite = MusicReady[Random.Range(0, MusicReady.Length)];
                break;
            case Category.CategoryName.NEWS:
                ReadyImage.sprite = NEWSReady[Random.Range(0, NEWSReady.Length)];
                break;
            case Category.CategoryName.Sport:
                ReadyImage.sprite = SportReady[Random.Range(0, SportReady.Length)];
                break;
            default:
                break;
        }
    }

    public void SaveFinalTelecast()
    {
        // The archive count is checked against the cap before any statistic changes, so a full
        // archive changes nothing except the popup.
        if (DataHandler.archives.Count < DataHandler.archieveCap)
        {
            DataHandler.TotalMadeTeles++;
            DataHandler.TotalTeleStars += MyStudioTelecast.NumberofStars;
            // Blends the previous value and the new star count equally, e.g. 4 and then a 2-star
            // telecast give 3.
            DataHandler.AverageTeleStar = (DataHandler.AverageTeleStar + MyStudioTelecast.NumberofStars) / 2f;
            switch (MyStudioTelecast.VideoCategory.CatName)
            {
                case Category.CategoryName.NEWS:
                    DataHandler.TotalMadeNEWS++;
                    break;
                case Category.CategoryName.Sport:
                    DataHandler.TotalMadeSport++;
                    break;
                case Category.CategoryName.Cooking:
                    DataHandler.TotalMadeCooking++;
                    break;
                case Category.CategoryName.Cartoon:
                    DataHandler.TotalMadeCartoon++;
                    break;
                case Category.CategoryName.Music:
                    DataHandler.TotalMadeMusic++;
                    break;
                case Category.CategoryName.GameShow:
                    DataHandler.TotalMadeGameShow++;
                    break;
                default:
                    break;
            }
            // The child whose index equals the archive count before the insert below is hidden and
            // moved to the end, ahead of the new item that is put in front.
            GameObject ArchiveItem = ArchiveParent.GetChild(DataHandler.archives.Count).gameObject;
            ArchiveItem.SetActive(false);
            ArchiveItem.transform.SetAsLastSibling();
            // XP comes from this telecast's views scaled by PercentForXP.
            DataHandler.AddXP(Mathf.FloorToInt((float)MyStudioTelecast.VideoView * PercentForXP / 100f));
            // Inserting at index 0 keeps the newest telecast first, matching the new item placed
            // at sibling index 0 below; the next lines copy the fields the constructor does not
            // take.
            DataHandler.archives.Insert(0, new Telecast(MyStudioTelecast.VideoName, MyStudioTelecast.NumberofEpisodes, MyStudioTelecast.NumberofStars, MyStudioTelecast.VideoCategory, MyStudioTelecast.VideoView, MyStudioTelecast.VideoLength, MyStudioTelecast.VideoCost, 1, Category.CategoryName.NEWS, 0, MyStudioTelecast.uniqueAnimation));
            DataHandler.archives[0].UniqueIndex = MyStudioTelecast.UniqueIndex;
            DataHandler.archives[0].FanReward += MyStudioTelecast.VideoEquipmentsFan;
            DataHandler.archives[0].FanEquipmentsPercentage = MyStudioTelecast.VideoEquipmentsFanPercent;
            // Removing the studio entry frees this studio, whose object is turned back on a few
            // lines below.
            Studio.StudioTelecstsList.RemoveAt(Studio.StudioTelecstsList.FindIndex(ListPointer => ListPointer.StudioNumber == StudioNumber));
            // Places the archive sign at the current pointer position, converted to world space by
            // the main camera.
            Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Archive.ArchiveScript.ArchiveVideoSignInStudioGameObject.SetActive(true);
            gameObject.SetActive(false);
            Studios[StudioNumber - 1].SetActive(true);
            Studio.PayToFinishStudios.Remove(StudioNumber);
            QuestsController.Add_BuildTeleEpisode(MyStudioTelecast.NumberofEpisodes);
            QuestsController.Add_BuildTeleLength(MyStudioTelecast.VideoLength);
            // Each length of 1 to 3 gets its own prefab; any other length adds no archive item.
            if (MyStudioTelecast.VideoLength == 1)
            {
                GameObject LengthTeleInArchive = Instantiate(Length1);
                LengthTeleInArchive.transform.SetParent(ArchiveParent);
                LengthTeleInArchive.transform.SetSiblingIndex(0);
                // SetParent keeps the world transform by default, so the local scale is reset to 1
                // and z is set to -1 after parenting.
                LengthTeleInArchive.transform.localScale = new Vector3(1, 1, 1);
                LengthTeleInArchive.transform.localPosition = new Vector3(LengthTeleInArchive.transform.localPosition.x, LengthTeleInArchive.transform.localPosition.y, -1f);
                TelecastBackAndColorSet LengthTeleInArchiveTest = LengthTeleInArchive.GetComponent<TelecastBackAndColorSet>();
                LengthTeleInArchiveTest.SetColorAndSprite(DataHandler.archives[0].category.CatName, 1);
                LengthTeleInArchiveTest.SetTextsAndstars(DataHandler.archives[0], true);
            }
            if (MyStudioTelecast.VideoLength == 2)
            {
                GameObject LengthTeleInArchive = Instantiate(Length2);
                LengthTeleInArchive.transform.SetParent(ArchiveParent);
                LengthTeleInArchive.transform.SetSiblingIndex(0);
                LengthTeleInArchive.transform.localScale = new Vector3(1, 1, 1);
                LengthTeleInArchive.transform.localPosition = new Vector3(LengthTeleInArchive.transform.localPosition.x, LengthTeleInArchive.transform.localPosition.y, -1f);
                TelecastBackAndColorSet LengthTeleInArchiveTest = LengthTeleInArchive.GetComponent<TelecastBackAndColorSet>();
                LengthTeleInArchiveTest.SetColorAndSprite(DataHandler.archives[0].category.CatName, 2);
                LengthTeleInArchiveTest.SetTextsAndstars(DataHandler.archives[0], true);
            }
            if (MyStudioTelecast.VideoLength == 3)
            {
                GameObject LengthTeleInArchive = Instantiate(Length3);
                LengthTeleInArchive.transform.SetParent(ArchiveParent);
                LengthTeleInArchive.transform.SetSiblingIndex(0);
                LengthTeleInArchive.transform.localScale = new Vector3(1, 1, 1);
                LengthTeleInArchive.transform.localPosition = new Vector3(LengthTeleInArchive.transform.localPosition.x, LengthTeleInArchive.transform.localPosition.y, -1f);
                TelecastBackAndColorSet LengthTeleInArchiveTest = LengthTeleInArchive.GetComponent<TelecastBackAndColorSet>();
                LengthTeleInArchiveTest.SetColorAndSprite(DataHandler.archives[0].category.CatName, 3);
                LengthTeleInArchiveTest.SetTextsAndstars(DataHandler.archives[0], true);
            }
            // Hides the same number of star objects that OnEnable turned on, so a reused panel
            // starts empty.
            for (int j = 0; j < MyStudioTelecast.NumberofStars; j++)
            {
                Stars[j].SetActive(false);
            }
            if (!Tutorial.IsTutorialCompleted)
            {
                Debug.Log("Tutorial Test | EndOfStageOne = " + PlayerPrefs.GetInt("EndOfStageOne").ToString());
                // The TutorialQuestIsDones[1] flag stops this block from running more than once;
                // it also stores the current coins and gems in PlayerPrefs.
                if (Tutorial.TutorialState == 2 && !Tutorial.TutorialQuestIsDones[1])
                {
                    PlayerPrefs.SetInt("StageOneCoins", DataHandler.Coins);
                    PlayerPrefs.SetInt("StageOneGems", DataHandler.Gems);
                    Tutorial.TutorialQuestIsDones[1] = true;
                    Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
                    Tutorial.TutorialScript.TutorialRewardImage.sprite = Tutorial.TutorialScript.TutorialRewardSprite[0];
                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);
                    DataHandler.DataHandlerScript.NewIcon_LivePage.SetActive(true);
                }
            }
            QuestsController.Add_MakeCate(MyStudioTelecast.VideoCategory.CatName);
            QuestsController.Add_TeleCateStar(MyStudioTelecast.NumberofStars);
            /// Start Daily Quests
            for (int i = 0; i < DailyQuest.MyQuests.Count; i++)
            {
                if (DailyQuest.MyQuests[i].IsActive)
                {
                    // A daily quest whose category is nothing counts a telecast of any category.
                    if (DailyQuest.MyQuests[i].CategoryToProduce == MyStudioTelecast.VideoCategory.CatName || DailyQuest.MyQuests[i].CategoryToProduce == Category.CategoryName.nothing)
                    {
                        DailyQuest.MyQuests[i].AmountOfTelecastsProduced++;
                        // Checked after each increment, so a quest can finish on the very telecast
                        // that reaches its target.
                        DailyQuest.DailyQuestScript.CheckIfQuestIsDone(i);
                    }
                }
            }
        }
        else
        {
            // While the popup is already showing, more presses do nothing, so its timer is not
            // restarted.
            if (!ArchiveIsFullPopup.activeInHierarchy)
            {
                LocalizationManager.Instance.SetManualText(ArchiveIsFullText, LocalizationManager.Instance.GetCodeText("ArchiveFull"));
                FirstTimeTutorialOtherPages.FirstTimeTutorialOtherPagesScript.FirstArchiveFull();
                ArchiveIsFullPopup.SetActive(true);
                // Clears any pending hide before scheduling a new one, so only one DeActivePopUp
                // call stays queued.
                CancelInvoke("DeActivePopUp");
                Invoke("DeActivePopUp", 3.5f);
            }
        }
    }

    /// <summary>
    /// Runs through Invoke from SaveFinalTelecast; it hides the popup and calls Play(0) on the
    /// animator cached in Awake.
    /// </summary>
    void DeActivePopUp()
    {
        ArchiveIsFullPopup.SetActive(false);
        ArchiveIsFullAnimator.Play(0);
    }
}
