/*
 * Lets the player long-press a telecast in the archive or in today's or tomorrow's schedule and
 * drag it to a new hour slot or into the trash area at the bottom of the screen. Update handles
 * three mouse phases. A press picks which scroll list is touched. Holding half a second without
 * scrolling lifts the item, either as a copy of an archive entry or by detaching a placed one.
 * Release places, displaces, returns or destroys it. LateUpdate moves the lifted item with the
 * pointer, auto-scrolls the schedule and puts the item back if it finishes broadcasting mid-drag.
 * Schedule state is two parallel lists, telecast data and matching GameObjects, taken from
 * DataHandler when a drag starts and written back on release; ArchiveEpisodesCheck returns an
 * episode to the archive whenever a copy is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Awake publishes the scene instance through the static NewDragAndDropScript field.
/// </summary>
public class NewDragAndDrop : MonoBehaviour
{

    /// <summary>
    /// Copied into ArchiveVideoSignInStudio.Instance in Awake so other code can reach it
    /// statically.
    /// </summary>
    public ArchiveVideoSignInStudio ArchiveVideoSignInStudio;

    /// <summary>
    /// FMOD event played once each time an item is lifted.
    /// </summary>
    [FMODUnity.EventRef]
    public string DragEventRef;
    /// <summary>
    /// FMOD event played once each time an item lands in the schedule.
    /// </summary>
    [FMODUnity.EventRef]
    public string DropEventRef;

    [FMODUnity.EventRef]
   public string ThrowAway;

    [Header("Studio")]
    public Studio StudioScript;

    [Header("Achivement in UI")]
    public AchivementsInUI AchivementsInUIScript;

    [Header("Telecast Full Information Popup")]
    public GameObject TelecastFullInformationPopup;
    public PersianText TelecastInfoNameText;
    public PersianText TelecastInfoRemaindEpisodesText;
    public PersianText TelecastInfoLengthText;
    public PersianText CategoryTitle;
    public PersianText CategoryName;

    public Image TelecastInfoCategoryIcon;
    public Image TelecastInfoLengthIcon;
    public Image TelecastInfoEpisodesIcon;
    public Image[] TelecastInfoStars;

    public Sprite[] TelecastInfoCategoryIconSprites;
    public Sprite[] TelecastInfoLengthIconSprites;
    public Sprite[] TelecastInfoEpisodesIconSprites;

    [Header("Telecast Samples")]
    public GameObject Length1; // short telecast  -> short sail
    public GameObject Length2; // medium telecast -> medium sail
    public GameObject Length3; // long telecast -> long sail
    public GameObject Commercial; // commercial sail

    [Header("Drag And Drop Select Sign")]
    public Image SelectEffect;
    public GameObject SelectEffectGameObject;

    [Header("Dialog Popup")]
    public GameObject Popup;
    public DialoguePopup DialoguePopupScript;
    public static NewDragAndDrop NewDragAndDropScript;

	[HideInInspector]
	public bool IsDragging;

    #region Field/Property Declaration
    [Header("UI Objects")]
    public Canvas MyCanvas;

    /// <summary>
    /// Update reads activeInHierarchy on these to decide whether today's or tomorrow's schedule is
    /// being edited; a lift only starts while one of them is active.
    /// </summary>
    public static GameObject TodayList;
    public static GameObject TomorrowList;
    public GameObject DailyReward; //My Daily Reward
    public GameObject ScheduleList;
    public GameObject ArchiveHead;
    public GameObject ArchiveList;
    public GameObject ArchiveMenu;
    /// <summary>
    /// Shown by LateUpdate while the held item is in the trash band at or below 15% of the viewport
    /// height.
    /// </summary>
    public GameObject ArchiveDropSign;

    public GameObject MyScheduleListScroll;
    public GameObject MyArchiveListScroll;

    /// <summary>
    /// Mouse-down raycasts compare against these to choose List. They are disabled while an item is
    /// lifted so the pick raycast reports the item itself.
    /// </summary>
    public BoxCollider2D ArchiveListCollider;
    public BoxCollider2D ScheduleListCollider;

    [Header("UnDropableAlert")]
    public PersianText UnDropableText;
    public GameObject UnDropableObject;
    public Animator UnDropableAnimator;

    /// <summary>
    /// The scroll list the current press began on, or null. Set on mouse down and cleared after a
    /// drag is released.
    /// </summary>
    private GameObject List;
    /// <summary>
    /// Scroll content position stored each LateUpdate; the next Update compares against it to tell
    /// whether the list scrolled.
    /// </summary>
    private Vector3 ListLastPosition;
    private RaycastHit2D ScrollAndDragHit;
    private RaycastHit2D[] DropHit;
    /// <summary>
    /// Seconds the pointer has been held over a liftable item without the list scrolling. At 0.15
    /// the visual fill appears; at 0.5 the item is lifted.
    /// </summary>
    private float Timer = 0;

    private Vector3 MousePosition;
    private GameObject ChosenGameObject;
    private Telecast ChosenTelecast;

    private ScrollRect ScheduleListScroll;
    private ScrollRect ArchiveListScroll;

    /// <summary>
    /// Sibling index and parent a placed item had before it was lifted, so it can be put back. They
    /// hold -1 and null when no placed item is held.
    /// </summary>
    private int LastPositionIndex;
    private Transform LastParent;

    /// <summary>
    /// Taken by reference from DataHandler's today or tomorrow schedule, so RemoveAt on it changes
    /// the shared list directly. The sort on release replaces it with a new list, which is why it
    /// is written back afterwards.
    /// </summary>
    private List<Telecast> MyTelecastsList = new List<Telecast>();
    /// <summary>
    /// Kept index-for-index with MyTelecastsList: entry i is the GameObject showing telecast i. A
    /// telecast is found by searching this list for its GameObject and reading the same index
    /// there.
    /// </summary>
    private List<GameObject> GameObjectsInList = new List<GameObject>(); // To Be Similar To TelecastList

    public static List<GameObject> TodayGameObjects = new List<GameObject>();
    public static List<GameObject> TomorrowGameObjects = new List<GameObject>();

    /// <summary>
    /// Set when LateUpdate forces the held item back because it finished broadcasting during the
    /// drag.
    /// </summary>
    public static bool DraggingObjectReturned = false;
    #endregion

    void OnEnable()
    {
        // Runs on every enable, including through EnableDragAndDrop. The schedule is placed at 90%
        // of the viewport height, 100 units in front of the camera.
        ScheduleList.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.9f, 100));
    }

    void Awake()
    {
        // Awake runs before any Start, so these static references are in place before other
        // components start.
        NewDragAndDropScript = this;
        ArchiveVideoSignInStudio.Instance = ArchiveVideoSignInStudio;
        AchivementsInUI.AchivementsInUIScript = AchivementsInUIScript;
        DialoguePopup.DialoguePopupScript = DialoguePopupScript;
        Studio.StudioScript = StudioScript;

    }

    void Start()
    {
        // The daily reward appears only after the tutorial, and only when the development-build
        // flag is not disabling extra features.
        if (Tutorial.IsTutorialCompleted && DataHandler.DataHandlerScript.DisableSelectedFeaturesForDevelopmentBuild==false)
        {
            DailyReward.SetActive(true); //Activate Daily Reward
        }

        ScheduleListScroll = MyScheduleListScroll.GetComponent<ScrollRect>();
        ArchiveListScroll = MyArchiveListScroll.GetComponent<ScrollRect>();
        MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Starts from DataHandler's shared GameObject lists; they are fetched again each time a
		// lift begins.
		TodayGameObjects = DataHandler.today_GameObjects;
		TomorrowGameObjects = DataHandler.tomorrow_GameObjects;
    }

    void Update()
    {
        // Converted every frame because LateUpdate also reads MousePosition to move the held item.
        MousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            // This single raycast decides which list the gesture belongs to. A press that hits
            // neither list collider leaves List as it was.
            ScrollAndDragHit = Physics2D.Raycast(MousePosition, Vector3.forward);
            if (ScrollAndDragHit)
            {

                if (ScrollAndDragHit.collider == ArchiveListCollider)
                {
                    List = ArchiveList;
                }

                if (ScrollAndDragHit.collider == ScheduleListCollider)
                {
                    List = ScheduleList;
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            // The code treats hit 1 as the item under the pointer. With fewer than two hits, or no
            // list chosen, the press timer resets in the else branch below.
            RaycastHit2D[] TouchHitArray = Physics2D.RaycastAll(MousePosition, Vector3.forward);
            if (TouchHitArray.Length > 1 && List != null)
            {

                // Placed items count only while OpenCloseArchive.IsDown is true; archive items
                // always count. Once an item is held, Timer stops growing.
                if (((TouchHitArray[1].transform.tag == "Droped" && OpenCloseArchive.IsDown) || TouchHitArray[1].transform.tag == "Dragable") && !IsDragging && List != null)
                {
                    Timer += Time.deltaTime;
                    if (List == ScheduleList)
                    {
                        // More than 0.02 units of content movement since the last LateUpdate means
                        // the finger is scrolling, so the long press starts over.
                        if (Mathf.Abs(ScheduleListScroll.content.transform.position.y - ListLastPosition.y) > 0.02f)// Detect Scroll
                        {
                            Timer = 0;
                            SelectEffect.fillAmount = 0;
                        }
                    }

                    if (List == ArchiveList)
                    {
                        if (Mathf.Abs(ArchiveListScroll.content.transform.position.y - ListLastPosition.y) > 0.02f)// Detect Scroll
                        {
                            Timer = 0;
                            SelectEffect.fillAmount = 0;
                        }
                    }
                
                }
                else
                {
                    // Touching anything else hides an open info popup. The exception is an archive
                    // item whose last episode has already been dropped.
                    if (TelecastInfoController.InfoPopup != null && TouchHitArray[1].transform.tag != "LastEpisodeDropped")
                    {
                        TelecastInfoController.InfoPopup.SetActive(false);
                    }
                }

                if (Timer >= 0.5f)
                {
                    if ((TodayList.activeInHierarchy || TomorrowList.activeInHierarchy)) // For Now You Can Drag And Drop In Schedule Lists ONLY
                    {
                        if (ChosenGameObject == null)
                        {
                            // Scrolling and the list colliders are switched off so the list stays
                            // still under the drag and the following raycast reports the item
                            // rather than a list collider.
                            ScheduleListScroll.enabled = false;
                            ArchiveListScroll.enabled = false;

                            ArchiveListCollider.enabled = false;
                            ScheduleListCollider.enabled = false;

                            ScrollAndDragHit = Physics2D.Raycast(MousePosition, Vector3.forward);
                            if (ScrollAndDragHit)
                            {
                                if (ScrollAndDragHit.transform.tag == "Dragable" || ScrollAndDragHit.transform.tag == "Droped")
                                {
                                    // Both lists come from DataHandler for whichever day is
                                    // showing, and the slots are coloured for the lift.
                                    if (TodayList.activeInHierarchy)
                                    {
                                        MyTelecastsList = DataHandler.today_schedule;
                                        TodayGameObjects = DataHandler.today_GameObjects;
                                        GameObjectsInList = TodayGameObjects;

                                        //Color Slots
                                        CategorizedColoredSlots.Instance.ColorSlots(true);
                                    }
                                    else if (TomorrowList.activeInHierarchy)
                                    {
                                        MyTelecastsList = DataHandler.tomorrow_schedule;
                                        TomorrowGameObjects = DataHandler.tomorrow_GameObjects;
                                        GameObjectsInList = TomorrowGameObjects;

                                        //Color Slots
                                        CategorizedColoredSlots.Instance.ColorSlots(false);
                                    }


                                    if (ScrollAndDragHit.transform.tag == "Dragable")
                                    {
                                        SelectEffect.fillAmount = 0;

                                        // The archive child's sibling index is used directly as
                                        // the archives index, so the archive menu's children have
                                        // to stay in DataHandler.archives order. The episode
                                        // counts as dropped at once; ArchiveEpisodesCheck takes
                                        // the count back down if the copy is later discarded.
                                        DataHandler.archives[ScrollAndDragHit.transform.GetSiblingIndex()].DroppedEpisodes += 1;

                                        Telecast SourceTelecast = DataHandler.archives[ScrollAndDragHit.transform.GetSiblingIndex()];

                                        // A separate Telecast is built so the scheduled episode
                                        // can carry its own StartHour while the archive entry
                                        // stays unchanged. The assignments after it copy fields
                                        // the constructor does not take, and FanReward is added
                                        // onto whatever the constructor set.
                                        ChosenTelecast = new Telecast
                                        (SourceTelecast.TelecastName, SourceTelecast.TotalEpisodes,
                                      SourceTelecast.Stars, SourceTelecast.category,
                                      SourceTelecast.StudioView, SourceTelecast.Length,
                                      SourceTelecast.Cost, SourceTelecast.requiredLevel,
                                      SourceTelecast.requiredPreCategory, SourceTelecast.CoinReward ,SourceTelecast.UniqueAnimation);


                                        ChosenTelecast.DroppedEpisodes = SourceTelecast.DroppedEpisodes;
                                        ChosenTelecast.UniqueIndex = SourceTelecast.UniqueIndex;
                                        ChosenTelecast.FanReward += SourceTelecast.FanReward;
                                        ChosenTelecast.FanEquipmentsPercentage = SourceTelecast.FanEquipmentsPercentage;

                                        // When every episode is out, for example the third lift of
                                        // a 3-episode telecast, the archive item is retagged. It
                                        // then no longer matches the Dragable checks and cannot be
                                        // lifted again.
                                        if (ChosenTelecast.DroppedEpisodes == ChosenTelecast.TotalEpisodes)
                                        {
                                            ScrollAndDragHit.transform.tag = "LastEpisodeDropped"; // Last Episode
                                        ScrollAndDragHit.transform.GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(true,ChosenTelecast);

                                        }

                                        if (ChosenTelecast.category.CatName == DataHandler.Categories[Category.CategoryName.Commercials].CatName)
                                        {
                                            ChosenGameObject = Instantiate(Commercial);
                                            TelecastBackAndColorSet MySail = ChosenGameObject.GetComponent<TelecastBackAndColorSet>();
                                            MySail.SetTextsAndstars(ChosenTelecast, false);
                                            MySail.SetColorAndSprite(Category.CategoryName.Commercials, 1);
                                            MySail.SetCommercialPreCategoryColor(ChosenTelecast.requiredPreCategory);
                                        ScrollAndDragHit.transform.GetComponent<TelecastBackAndColorSet>().SetEpisodesTextOnly(ChosenTelecast);
                                    }
                                        else
                                        {
                                            // The length picks the prefab sized for that many hour
                                            // slots.
                                            switch (ChosenTelecast.Length)
                                            {
                                                case 1:
                                            ChosenGameObject = Instantiate(Length1);
                                                    break;

                                                case 2:
                                                ChosenGameObject = Instantiate(Length2);
                                                    break;

                                                case 3:
                                                ChosenGameObject = Instantiate(Length3);
                                                    break;

                                                default:
                                                    break;

                                            }
                                        }


                                        // The copy gets z of -1 and is moved under the canvas
                                        // root, outside both scroll lists, at 1.1 scale to look
                                        // lifted.
                                        ChosenGameObject.transform.localPosition = new Vector3(ChosenGameObject.transform.localPosition.x, ChosenGameObject.transform.localPosition.y, -1);
                                        ChosenGameObject.transform.SetParent(MyCanvas.transform);
                                        ChosenGameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

                                        if (ChosenTelecast.category.CatName != Category.CategoryName.Commercials)
                                        {
                                       TelecastBackAndColorSet MySail=ChosenGameObject.GetComponent<TelecastBackAndColorSet>();

                                        MySail.SetColorAndSprite(ChosenTelecast.category.CatName, ChosenTelecast.Length);
                                        MySail.SetTextsAndstars(ChosenTelecast, false);
                                        ScrollAndDragHit.transform.GetComponent<TelecastBackAndColorSet>().SetEpisodesTextOnly(ChosenTelecast);
                                    }

                                    FMODUnity.RuntimeManager.PlayOneShot(DragEventRef);

                                    // The animator runs only while the item is held; release or
                                    // LateUpdate switches it off and clears the rotation.
                                    ChosenGameObject.GetComponent<Animator>().enabled = true;
                                    }




                                    if (ScrollAndDragHit.transform.tag == "Droped")
                                    {
                                        //To Get Out From Data - Now We Know It's Index
                                        ScrollAndDragHit.transform.GetComponent<TelecastBackAndColorSet>().DisableInfo();


                                        SelectEffect.fillAmount = 0;
                                        // The old position is saved before reparenting, because
                                        // the sibling index is lost once the item leaves its
                                        // parent.
                                        LastPositionIndex = ScrollAndDragHit.transform.GetSiblingIndex();
                                        LastParent = ScrollAndDragHit.transform.parent;
                                        ChosenGameObject = ScrollAndDragHit.transform.gameObject;

                                        //To Get Out Chosen Telecast From Data ... In Our System FindIndex Might Be Better
                                        int Index = GameObjectsInList.FindIndex(MyGameObject => MyGameObject.gameObject == ChosenGameObject);
                                        // The same index in MyTelecastsList gives the telecast.
                                        // ChosenTelecast is then the very object in the schedule,
                                        // so a later StartHour change updates that entry in place.
                                        ChosenTelecast = MyTelecastsList[Index];


                                        // A placed item at sibling s hides the Length slots at s+1
                                        // through s+Length; they are shown again now that it is
                                        // lifted. Example: Length 2 at sibling 5 re-shows children
                                        // 6 and 7.
                                        for (int i = 0; i < ChosenTelecast.Length; i++)
                                        {
                                            ScrollAndDragHit.transform.parent.GetChild(ScrollAndDragHit.transform.GetSiblingIndex() + (1 + i)).gameObject.SetActive(true);
                                        }



                                        ChosenGameObject.transform.SetParent(MyCanvas.transform);
                                        ChosenGameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);


                                        
                                        FMODUnity.RuntimeManager.PlayOneShot(DragEventRef);

                                        ChosenGameObject.GetComponent<Animator>().enabled = true;

                                    }

                                    IsDragging = true;

                                }
                            }

                            // Lifting while the archive is not down calls CloseArcive on
                            // OpenCloseArchive.
                            if (!OpenCloseArchive.IsDown && ChosenGameObject != null)
                            {
                                OpenCloseArchive.OpenCloseArchiveScript.CloseArcive();
                            }
                        }
                    }
                }
                else
                {
                    // Between 0.15 and 0.5 seconds the select effect follows the pointer and fills
                    // in proportion; 0.3 seconds gives a fill of 0.6.
                    if (Timer > 0.15f)
                    {

                        if ((TodayList.activeInHierarchy || TomorrowList.activeInHierarchy))
                        {
                            RaycastHit2D[] TouchHitArray1 = Physics2D.RaycastAll(MousePosition, Vector3.forward);
                            if (TouchHitArray1.Length>1 && TouchHitArray1[1])
                            {
                                if (TouchHitArray1[1].transform.tag == "Dragable" || TouchHitArray1[1].transform.tag == "Droped")
                                {
                                    SelectEffectGameObject.transform.position = new Vector3(MousePosition.x, MousePosition.y, 0);
                                    SelectEffect.fillAmount = Timer / 0.5f;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // A press that is not over a valid item with a chosen list starts the long press
                // over.
                Timer = 0;
                SelectEffect.fillAmount = 0;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (IsDragging)
            {
                if (IsDragging)
                {
                    // The probe point sits 0.45 units higher for each hour beyond the first, so a
                    // Length 3 item is probed 0.9 units above its position.
                    Vector3 TheCorrectDropPosition = new Vector3(ChosenGameObject.transform.position.x, ChosenGameObject.transform.position.y + ((ChosenTelecast.Length - 1) * 0.45f), ChosenGameObject.transform.position.z);
                    DropHit = Physics2D.RaycastAll(TheCorrectDropPosition, Vector3.forward, 0.1f);

                    //Color None
                    if (TodayList.activeInHierarchy)
                    {
                        MyTelecastsList = DataHandler.today_schedule;
                        
                        GameObjectsInList = TodayGameObjects;

                        CategorizedColoredSlots.Instance.ColorlessSlots(true);
                    }
                    else if (TomorrowList.activeInHierarchy)
                    {
                        MyTelecastsList = DataHandler.tomorrow_schedule;
                        GameObjectsInList = TomorrowGameObjects;
                        CategorizedColoredSlots.Instance.ColorlessSlots(false);
                    }

                    bool ReturnTelecastBecauseOfOverflow = false;
                    // At or below 15% of the viewport height is the trash, the same band in which
                    // LateUpdate shows ArchiveDropSign.
                    if (Camera.main.WorldToViewportPoint(ChosenGameObject.transform.position).y <= 0.15f) // Trash
                    {
                        // Only an item already in the schedule has entries to remove; an archive
                        // copy was never added to the lists.
                        if (ChosenGameObject.tag == "Droped")
                        {
                            int Index = GameObjectsInList.FindIndex(MyGameObject => MyGameObject.gameObject == ChosenGameObject);

                            GameObjectsInList.RemoveAt(Index);
                            MyTelecastsList.RemoveAt(Index);
                        }

                        Destroy(ChosenGameObject);
                        // Removing one of today's items can leave exactly
                        // PlayTelecast.telecastCounter entries, and in that case TheLastVideo is
                        // set.
                        if (TodayList.activeInHierarchy && MyTelecastsList.Count == PlayTelecast.telecastCounter)
                        {
                            PlayTelecast.TheLastVideo = true;
                        }

                        

                        // The trashed episode goes back to the archive whether it came from the
                        // archive or from the schedule.
                        ArchiveEpisodesCheck(ChosenTelecast);

                        ArchiveHead.transform.position = new Vector3(ArchiveHead.transform.position.x, OpenCloseArchive.OpenCloseArchiveScript.ArchiveBottom.position.y, ArchiveHead.transform.position.z);
                    }
                    else
                    {
                        // Hit 1 is tested first and hit 0 only as a fallback. A target must be a
                        // Slot or a placed item other than the one being dropped.
                        if (DropHit.Length > 1 &&
                            (DropHit[1].transform.tag == "Slot" || 
                            (DropHit[1].transform.tag=="Droped" && DropHit[1].transform.gameObject != ChosenGameObject)))
                        {
                            Transform MyTarget = DropHit[1].transform.parent;
                            int Index = DropHit[1].transform.GetSiblingIndex();

                            int HitPosition = 0;

                            // A slot gives its own hour. A placed item gives the Index of the slot
                            // right after it, which is its own first hidden slot and so its start
                            // hour.
                            if (MyTarget.GetChild(Index).tag == "Slot")
                            {
                                HitPosition = DropHit[1].transform.gameObject.GetComponent<Slot>().Index;
                            }
                            else if (MyTarget.GetChild(Index).tag == "Droped")
                            {
                                HitPosition = MyTarget.GetChild(Index + 1).GetComponent<Slot>().Index;
                            }

                            // The telecast has to end by AvailableHours_End. Start 20 with Length
                            // 3 fits when the end is 23 or later, but not when it is 22.
                            if (HitPosition + ChosenTelecast.Length <= DataHandler.AvailableHours_End)
                            {
                                ChosenGameObject.tag = "Droped";
                                // A new item on today's schedule means the last video is no longer
                                // the last, so both PlayTelecast flags are cleared.
                                if (TodayList.activeInHierarchy)
                                {
                                    PlayTelecast.TheLastVideo = false;
                                    PlayTelecast._lastVideoBroadcasted = false;
                                }

                                // Walks the siblings the item will cover. A placed item in the way
                                // is removed: its hidden slots are shown, its episode returns to
                                // the archive and it is destroyed. Destroy only takes effect at
                                // the end of the frame, so the object still holds a sibling
                                // position, and SlotsToCheck grows by one to keep covering Length
                                // slots. Free slots are hidden.
                                for (int i = 0, SlotsToCheck = ChosenTelecast.Length; i < SlotsToCheck; i++)
                                {
                                    Transform ConsideredObject = MyTarget.GetChild(Index + i);
                                    if (ConsideredObject.tag == "Droped")
                                    {
                                        // The telecast is read for ArchiveEpisodesCheck before
                                        // MyTelecastsList.RemoveAt, and both lists drop the same
                                        // index to stay parallel.
                                        int ConsideredObjectIndex = GameObjectsInList.FindIndex(MyGameObject => MyGameObject.gameObject == ConsideredObject.gameObject);

                                        for (int j = 1; j <= MyTelecastsList[ConsideredObjectIndex].Length; j++)
                                        {
                                            MyTarget.GetChild(ConsideredObject.GetSiblingIndex() + j).gameObject.SetActive(true);
                                        }

                                        GameObjectsInList.RemoveAt(ConsideredObjectIndex);

                                        ArchiveEpisodesCheck(MyTelecastsList[ConsideredObjectIndex]);

                                        MyTelecastsList.RemoveAt(ConsideredObjectIndex);

                                        Destroy(ConsideredObject.gameObject);

                                        SlotsToCheck++;
                                    }
                                    else if (ConsideredObject.tag == "Slot")
                                    {
                                        ConsideredObject.gameObject.SetActive(false);
                                    }

                                }


                                // For a moved item this changes the schedule entry itself, since
                                // ChosenTelecast was taken from MyTelecastsList.
                                ChosenTelecast.StartHour = HitPosition;

                                // In tutorial state 1, with more than one archive entry, a first
                                // episode dropped whose category some archive entry shares
                                // completes tutorial quest 0. The quest flag stops a repeat, the
                                // reward UI is shown and current coins and gems are saved to
                                // PlayerPrefs. Any exception in that block is caught and only
                                // logged.
                                for (int i = 0; i < DataHandler.archives.Count; i++)
                                {
                                        if (!Tutorial.IsTutorialCompleted)
                                        {
                                            if (Tutorial.TutorialState == 1)
                                            {
                                                if (DataHandler.archives.Count > 1)
                                                {
                                                    if (ChosenTelecast.category == DataHandler.archives[i].category)
                                                    {
                                                        if (ChosenTelecast.DroppedEpisodes == 1)
                                                        {
                                                            try
                                                            {
                                                                if (!Tutorial.TutorialQuestIsDones[0])
                                                                {
                                                                    Tutorial.TutorialQuestIsDones[0] = true;
                                                                    Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
                                                                    Tutorial.TutorialScript.TutorialRewardImage.sprite = Tutorial.TutorialScript.TutorialRewardSprite[1];
                                                                    DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);

                                                                    PlayerPrefs.SetInt("StageZeroCoins", DataHandler.Coins);
                                                                    PlayerPrefs.SetInt("StageZeroGems", DataHandler.Gems);

                                                                }

                                                            }
                                                            catch
                                                            {
                                                                //------------------------------------------------------
                                                                //Your action failed
                                                                print("!!!No Tutorial checking!!!");
                                                                //------------------------------------------------------
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Inserting at the hit's sibling index pushes the covered
                                    // slots one place on, which gives the layout of a placed item
                                    // at s followed by its hidden slots.
                                    ChosenGameObject.transform.SetParent(DropHit[1].transform.parent);
                                ChosenGameObject.transform.SetSiblingIndex(Index);
                                 
                                    ChosenGameObject.transform.localPosition = new Vector3(ChosenGameObject.transform.localPosition.x, ChosenGameObject.transform.localPosition.y, 0);

                                    ChosenGameObject.transform.localScale = new Vector3(1, 1, 1);



                                    FMODUnity.RuntimeManager.PlayOneShot(DropEventRef);

                                // A moved placed item is already in both lists, so only new
                                // archive copies are appended; the sort below fixes their order.
                                if (GameObjectsInList.Find(ListPointer => ListPointer.gameObject == ChosenGameObject) == null)// To Prevent Repeat And Bugs
                                {
                                    MyTelecastsList.Add(ChosenTelecast);
                                    GameObjectsInList.Add(ChosenGameObject);

                                }

                                }
                            else
                            {
                                // The item would run past the day's end, so it is marked for
                                // return after these branches.
                                if (ChosenGameObject.tag == "Dragable" || ChosenGameObject.tag == "Droped")
                                {
                                    ReturnTelecastBecauseOfOverflow = true;
                                }
                            }

                        }
                        else if (DropHit.Length > 0 &&
                            (DropHit[0].transform.tag == "Slot" ||
                            (DropHit[0].transform.tag == "Droped" && DropHit[0].transform.gameObject != ChosenGameObject)))
                        {
                            Transform MyTarget = DropHit[0].transform.parent;
                            int Index = DropHit[0].transform.GetSiblingIndex();

                            int HitPosition = 0;

                            if (MyTarget.GetChild(Index).tag == "Slot")
                            {
                                HitPosition = DropHit[0].transform.gameObject.GetComponent<Slot>().Index;
                            }
                            else if (MyTarget.GetChild(Index).tag == "Droped")
                            {
                                HitPosition = DropHit[0].transform.parent.GetChild(Index + 1).GetComponent<Slot>().Index;
                            }

                            if (HitPosition + ChosenTelecast.Length <= DataHandler.AvailableHours_End)
                            {
                                ChosenGameObject.tag = "Droped";
                                if (TodayList.activeInHierarchy)
                                {
                                    PlayTelecast.TheLastVideo = false;
                                    PlayTelecast._lastVideoBroadcasted = false;
                                }

                                // Same displacement walk as in the hit 1 branch.
                                for (int i = 0, SlotsToCheck = ChosenTelecast.Length; i < SlotsToCheck; i++)
                                {
                                    Transform ConsideredObject = MyTarget.GetChild(Index + i);
                                    if (ConsideredObject.tag == "Droped")
                                    {
                                        int ConsideredObjectIndex = GameObjectsInList.FindIndex(MyGameObject => MyGameObject.gameObject == ConsideredObject.gameObject);

                                        for (int j = 1; j <= MyTelecastsList[ConsideredObjectIndex].Length; j++)
                                        {
                                            DropHit[0].transform.parent.GetChild(ConsideredObject.GetSiblingIndex() + j).gameObject.SetActive(true);
                                        }

                                        GameObjectsInList.RemoveAt(ConsideredObjectIndex);
                                        ArchiveEpisodesCheck(MyTelecastsList[ConsideredObjectIndex]);
                                        MyTelecastsList.RemoveAt(ConsideredObjectIndex);

                                        Destroy(ConsideredObject.gameObject);

                                        SlotsToCheck++;
                                    }
                                    else if (ConsideredObject.tag == "Slot")
                                    {
                                        ConsideredObject.gameObject.SetActive(false);
                                    }

                                }


                                ChosenTelecast.StartHour = HitPosition;

                                if (!Tutorial.IsTutorialCompleted)
                                {
                                    if (Tutorial.TutorialState == 1)
                                    {
                                        if (DataHandler.archives.Count > 1)
                                        {
                                            for (int i = 0; i < DataHandler.archives.Count; i++)
                                            {
                                                if (ChosenTelecast.category == DataHandler.archives[i].category)
                                                {
                                                    if (ChosenTelecast.DroppedEpisodes == 1)
                                                    {
                                                        try
                                                        {
                                                            if (!Tutorial.TutorialQuestIsDones[0])
                                                            {
                                                                Tutorial.TutorialQuestIsDones[0] = true;
                                                                Tutorial.TutorialScript.TutorialQuestDone_go.SetActive(true);
                                                                Tutorial.TutorialScript.TutorialRewardImage.sprite = Tutorial.TutorialScript.TutorialRewardSprite[1];
                                                                DataHandler.DataHandlerScript.NewIcon_Quests.SetActive(true);

                                                                PlayerPrefs.SetInt("StageZeroCoins", DataHandler.Coins);
                                                                PlayerPrefs.SetInt("StageZeroGems", DataHandler.Gems);

                                                            }

                                                        }
                                                        catch
                                                        {
                                                            //------------------------------------------------------
                                                            //Your action failed
                                                            print("!!!No Tutorial checking!!!");
                                                            //------------------------------------------------------
                                                        }
                                                    }

                                                    break;
                                                }


                                            }
                                        }
                                    }
                                }


                            ChosenGameObject.transform.SetParent(DropHit[0].transform.parent);
                                ChosenGameObject.transform.SetSiblingIndex(Index);
                                ChosenGameObject.transform.localPosition = new Vector3(ChosenGameObject.transform.localPosition.x, ChosenGameObject.transform.localPosition.y, 0);
                                ChosenGameObject.transform.localScale = new Vector3(1, 1, 1);

                            

                            FMODUnity.RuntimeManager.PlayOneShot(DropEventRef);

                            if (GameObjectsInList.Find(ListPointer => ListPointer.gameObject == ChosenGameObject) == null)
                            {
                                MyTelecastsList.Add(ChosenTelecast);
                                GameObjectsInList.Add(ChosenGameObject);
                            }
                        }
                        else
                        {
                            if (ChosenGameObject.tag == "Dragable" || ChosenGameObject.tag == "Droped")
                            {
                                ReturnTelecastBecauseOfOverflow = true;
                            }
                        }
                        }
                        else
                        {
                            // No valid target: a localized warning is shown and hidden 3.5 seconds
                            // later, and CancelInvoke restarts that countdown if it is already
                            // running.
                            LocalizationManager.Instance.SetManualText(UnDropableText,LocalizationManager.Instance.GetCodeText
                                ("CantDropTeleHere"));
                            
                            UnDropableObject.SetActive(true);

                            CancelInvoke("DeActivePopUp");
                            Invoke("DeActivePopUp", 3.5f);

                            // A placed item goes back where it was lifted from and re-hides the
                            // Length slots after it; an archive copy is destroyed and its episode
                            // returned.
                            if (ChosenGameObject.tag == "Droped")
                            {
                                ChosenGameObject.transform.SetParent(LastParent);
                                ChosenGameObject.transform.SetSiblingIndex(LastPositionIndex);
                                ChosenGameObject.transform.localScale = Vector3.one;
                                for (int i = 1; i <= ChosenTelecast.Length; i++)
                                {
                                    LastParent.GetChild(LastPositionIndex + i).gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                Destroy(ChosenGameObject);

                                ArchiveEpisodesCheck(ChosenTelecast);
                            }

                        }
                    }

                    // Returns an item that did not fit. Example: lifted from sibling 8 with Length
                    // 2, it is reinserted at 8 and children 9 and 10 are hidden again.
                    if (ReturnTelecastBecauseOfOverflow && ChosenGameObject.tag == "Droped")
                    {
                        ChosenGameObject.transform.SetParent(LastParent);
                        ChosenGameObject.transform.SetSiblingIndex(LastPositionIndex);
                        ChosenGameObject.transform.localScale = Vector3.one;
                        for (int i = 1; i <= ChosenTelecast.Length; i++)
                        {
                            LastParent.GetChild(LastPositionIndex + i).gameObject.SetActive(false);
                        }
                    }
                    else if (ReturnTelecastBecauseOfOverflow == true)
                    {
                        // An archive copy that did not fit is discarded and its episode given
                        // back.
                        Destroy(ChosenGameObject);
                        ArchiveEpisodesCheck(ChosenTelecast);
                        ReturnTelecastBecauseOfOverflow = false;
                    }

                    



                    // Sorting GameObjects by sibling position and telecasts by StartHour keeps the
                    // two lists parallel, since placed items sit in the schedule in start-hour
                    // order. ToList makes new lists that no longer share storage with
                    // DataHandler's, so they are written back below.
                    GameObjectsInList = GameObjectsInList.OrderBy(Pointer => Pointer.transform.GetSiblingIndex()).ToList();
                    MyTelecastsList = MyTelecastsList.OrderBy(Pointer => Pointer.StartHour).ToList();

                }

                List = null;


                LastParent = null;
                LastPositionIndex = -1;

                
                // The list colliders come back so the next press can choose a list again.
                ArchiveListCollider.enabled = true;
                ScheduleListCollider.enabled = true;

                ArchiveDropSign.SetActive(false);

                if(ChosenGameObject!=null)
                {
                    // Switches off the held animation and clears any rotation it left.
                    ChosenGameObject.GetComponent<Animator>().enabled = false;
                    ChosenGameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                
                Timer = 0;
                SelectEffect.fillAmount = 0;

                ChosenGameObject = null;
                ChosenTelecast = null;

                // IsDragging is still true at this point, so every finished drag publishes its
                // lists to DataHandler and to the static fields.
                if (TodayList.activeInHierarchy && IsDragging)
                {
                    DataHandler.today_schedule = MyTelecastsList;
                    TodayGameObjects = GameObjectsInList;
                    DataHandler.today_GameObjects = TodayGameObjects;
                }
                else if (TomorrowList.activeInHierarchy && IsDragging)
                {
                    DataHandler.tomorrow_schedule = MyTelecastsList;
                    TomorrowGameObjects = GameObjectsInList;
                    DataHandler.tomorrow_GameObjects = TomorrowGameObjects;
                }

                    IsDragging = false;

            }

            // These run on every release, dragging or not, so a short tap also restores scrolling.
            Timer = 0;

            SelectEffect.fillAmount = 0;

            ScheduleListScroll.enabled = true;
            ArchiveListScroll.enabled = true;
        }
    }

    void LateUpdate()
    {

        // Runs only while an item is held and PlayTelecast reports a finished broadcast.
        if (IsDragging && PlayTelecast.telecastFinished == true)
        {
            // Because in this Frame Transform Parent and Sibling would be Set, So We should get it before setting it
            // This Mistake Caused a Destroy Bug That every time ProgressBar beomes more than our Chosen Telecast it didn't work
            if (ChosenGameObject == TodayGameObjects[PlayTelecast.telecastCounter - 1])
            {
                // The held item is the one that just finished broadcasting. It goes back where it
                // was lifted from and is tagged Broadcasted, which matches neither lift tag, so it
                // cannot be lifted again.
                ChosenGameObject.transform.SetParent(LastParent);
                ChosenGameObject.transform.SetSiblingIndex(LastPositionIndex);

                ChosenGameObject.tag = "Broadcasted";
                ChosenGameObject.GetComponent<Animator>().enabled = false;
                ChosenGameObject.transform.rotation = Quaternion.Euler(0, 0, 0);

                SelectEffect.fillAmount = 0;

                DraggingObjectReturned = true;

                // Check And Move Archive head Because In This Case, Archive Head Move Change Despite No One Is Watching
                ArchiveHead.transform.position = new Vector3(ArchiveHead.transform.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.13f, 0)).y, 0);
                ArchiveDropSign.SetActive(false);
                // Its slots are hidden again and tagged Slot_shown_deactive, a tag the drop code
                // does not accept as a target.
                for (int i = 1; i <= ChosenTelecast.Length; i++)
                {
                    LastParent.GetChild(LastPositionIndex + i).gameObject.SetActive(false);
                    LastParent.GetChild(LastPositionIndex + i).tag = "Slot_shown_deactive";
                }

                // The child after its slots is tagged Droped when the next scheduled telecast
                // starts exactly where this one ends, otherwise Slot. Example: StartHour 10 with
                // Length 2 and a next StartHour of 12 gives a difference of 2, so Droped.
                if (DataHandler.today_schedule.Count > PlayTelecast.telecastCounter && DataHandler.today_schedule[PlayTelecast.telecastCounter].StartHour - ChosenTelecast.StartHour == ChosenTelecast.Length)
                {
                    LastParent.GetChild(LastPositionIndex + ChosenTelecast.Length + 1).tag = "Droped";
                }
                else
                {
                    LastParent.GetChild(LastPositionIndex + ChosenTelecast.Length + 1).tag = "Slot";
                }

                // Drag state is cleared as on a normal release, so the following mouse-up finds
                // IsDragging false.
                List = null;
                LastParent = null;
                LastPositionIndex = -1;


                ArchiveListCollider.enabled = true;
                ScheduleListCollider.enabled = true;

                Timer = 0;

                ChosenGameObject = null;
                ChosenTelecast = null;
                if (TodayList.activeInHierarchy && IsDragging)
                {
                    DataHandler.today_schedule = MyTelecastsList;
                    TodayGameObjects = GameObjectsInList;
                }
                else if (TomorrowList.activeInHierarchy && IsDragging)
                {
                    DataHandler.tomorrow_schedule = MyTelecastsList;
                    TomorrowGameObjects = GameObjectsInList;
                }
                IsDragging = false;
            }
        }


        // Stored after Update has compared, so the next Update measures one frame of scroll
        // movement.
        if (List == ScheduleList)
        {
            ListLastPosition = ScheduleListScroll.content.transform.position;
        }
        else if (List == ArchiveList)
        {
            ListLastPosition = ArchiveListScroll.content.transform.position;
        }

        if (IsDragging)
        {
            // Only y follows the pointer, offset down 0.4 units per hour beyond the first so a
            // long item hangs below the finger; x and z stay where they are.
            ChosenGameObject.transform.position = new Vector3(ChosenGameObject.transform.position.x, (MousePosition.y - ((ChosenTelecast.Length - 1) * 0.4f)), ChosenGameObject.transform.position.z);

            // Between 15% and 20% of the viewport the schedule moves up 0.05 units per frame, and
            // above 90% it moves down; either way its y is clamped to 4.4 through 22.
            if (Camera.main.WorldToViewportPoint(ChosenGameObject.transform.position).y < 0.2f && Camera.main.WorldToViewportPoint(ChosenGameObject.transform.position).y > 0.15f)
            { //in the scrolling boundary
                ScheduleList.transform.position += new Vector3(0, 0.05f, 0);
                ScheduleList.transform.position = new Vector3(ScheduleList.transform.position.x, Mathf.Clamp(ScheduleList.transform.position.y, 4.4f, 22f), ScheduleList.transform.position.z);
            }
            if (Camera.main.WorldToViewportPoint(ChosenGameObject.transform.position).y > 0.9f)
            { //in the scrolling boundary
                ScheduleList.transform.position -= new Vector3(0, 0.05f, 0);
                ScheduleList.transform.position = new Vector3(ScheduleList.transform.position.x, Mathf.Clamp(ScheduleList.transform.position.y, 4.4f, 22f), ScheduleList.transform.position.z);
            }
            else if (OpenCloseArchive.IsDown)
            {
                // In the trash band the archive head is raised to 15% of the viewport and the drop
                // sign is shown; elsewhere the head rests at ArchiveBottom.
                if (Camera.main.WorldToViewportPoint(ChosenGameObject.transform.position).y <= 0.15f)
                {
                    ArchiveHead.transform.position = new Vector3(ArchiveHead.transform.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0);
                    ArchiveDropSign.SetActive(true);
                }
                else
                {
                    ArchiveHead.transform.position = new Vector3(ArchiveHead.transform.position.x, OpenCloseArchive.OpenCloseArchiveScript.ArchiveBottom.position.y, ArchiveHead.transform.position.z);

                    ArchiveDropSign.SetActive(false);
                }
            }
        }
    }

    public void ArchiveEpisodesCheck(Telecast ChosenTelecast) // find telecast and see if it's the last episode and then manage telecast color in archive
    {
        // Matches by UniqueIndex rather than by reference, because schedule entries are separate
        // copies of archive entries.
        int Index = DataHandler.archives.FindIndex(MyTelecast => MyTelecast.UniqueIndex == ChosenTelecast.UniqueIndex);
        DataHandler.archives[Index].DroppedEpisodes -= 1;
        // ArchiveMenu children are indexed in the same order as DataHandler.archives, as when the
        // item was lifted.
        ArchiveMenu.transform.GetChild(Index).transform.GetComponent<TelecastBackAndColorSet>().SetEpisodesTextOnly(DataHandler.archives[Index]);

        // Only the step from all episodes out to one available re-enables the item. TotalEpisodes
        // 4 with DroppedEpisodes going from 4 to 3 gives 1, so it is tagged Dragable again and its
        // finished colouring is undone.
        if (ChosenTelecast.TotalEpisodes - DataHandler.archives[Index].DroppedEpisodes == 1)
        {
            ArchiveMenu.transform.GetChild(Index).tag = "Dragable";
            ArchiveMenu.transform.GetChild(Index).GetComponent<TelecastBackAndColorSet>().FinishedEpisodeColorControl(false, ChosenTelecast);
        }
    }

    public void DisableDragAndDrop()
    {
        // Unity stops calling Update and LateUpdate while the component is disabled; enabling it
        // again also runs OnEnable.
        enabled = false;
    }

    public void EnableDragAndDrop()
    {
        enabled = true;
    }

    /// <summary>
    /// Invoked by name 3.5 seconds after the cannot-drop warning appears.
    /// </summary>
    void DeActivePopUp()
    {
        UnDropableObject.SetActive(false);
        UnDropableAnimator.Play(0);
    }

    /// <summary>
    /// Finishes the held drag by placing it in today's schedule at sibling 14, with no raycast or
    /// fit check. ChosenGameObject and ChosenTelecast must already be set by a drag in progress.
    /// </summary>
    public void TutorialDrop(int StartHour)
    {


        //Color None

        CategorizedColoredSlots.Instance.ColorlessSlots(true);
        MyTelecastsList = DataHandler.today_schedule;

        GameObjectsInList = TodayGameObjects;



        ChosenGameObject.tag = "Droped";

        // Children 14 through 13+Length are hidden first; inserting the item at 14 then pushes
        // them to 15 onward, the layout a normal drop produces.
        for (int i = 0; i < ChosenTelecast.Length; i++)
        {
            TodayList.transform.GetChild(14 + (i)).gameObject.SetActive(false);

        }

        ChosenTelecast.StartHour = 9;



        ChosenGameObject.transform.SetParent(TodayList.transform);
        ChosenGameObject.transform.SetSiblingIndex(14);

        ChosenGameObject.transform.localPosition = new Vector3(ChosenGameObject.transform.localPosition.x, ChosenGameObject.transform.localPosition.y, 0);

        ChosenGameObject.transform.localScale = new Vector3(1, 1, 1);





        // Added without the duplicate check, then sorted as on a normal release.
        MyTelecastsList.Add(ChosenTelecast);
        GameObjectsInList.Add(ChosenGameObject);


        GameObjectsInList = GameObjectsInList.OrderBy(Pointer => Pointer.transform.GetSiblingIndex()).ToList();
        MyTelecastsList = MyTelecastsList.OrderBy(Pointer => Pointer.StartHour).ToList();

        List = null;

        LastParent = null;
        LastPositionIndex = -1;


        ArchiveListCollider.enabled = true;
        ScheduleListCollider.enabled = true;

        ArchiveDropSign.SetActive(false);

        if (ChosenGameObject != null)
        {
            ChosenGameObject.GetComponent<Animator>().enabled = false;
            ChosenGameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        Timer = 0;
        SelectEffect.fillAmount = 0;

        ChosenGameObject = null;
        ChosenTelecast = null;

        // The write-back happens only if IsDragging is still true when this is called.
        if (TodayList.activeInHierarchy && IsDragging)
        {
            DataHandler.today_schedule = MyTelecastsList;
            TodayGameObjects = GameObjectsInList;
            DataHandler.today_GameObjects = TodayGameObjects;
        }
        else if (TomorrowList.activeInHierarchy && IsDragging)
        {
            DataHandler.tomorrow_schedule = MyTelecastsList;
            TomorrowGameObjects = GameObjectsInList;
            DataHandler.tomorrow_GameObjects = TomorrowGameObjects;
        }

        IsDragging = false;

        Timer = 0;

        SelectEffect.fillAmount = 0;

        // Scrolling is restored as on a normal release.
        ScheduleListScroll.enabled = true;
        ArchiveListScroll.enabled = true;
    }
}
