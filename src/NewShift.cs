/*
 * Advances the day view by one day. The yesterday, today and tomorrow schedule lists, their UI
 * containers, graph holders, slot images and comment counters each move back one step, and a new
 * tomorrow container and today graph holder are built from prefabs. Other scripts reach this
 * component through the static ShiftScript set in Awake. They read the list containers through
 * static fields of PlayTelecast and NewDragAndDrop, which Start fills once and ShiftDays refreshes
 * after every move. Inside ShiftDays, each list and container is copied forward before its source
 * is cleared or replaced.
 */
using UnityEngine;

public class NewShift : MonoBehaviour
{
    public static NewShift ShiftScript;

    /// <summary>
    /// Prefab for the new tomorrow schedule container; its first 24 children must carry an Image,
    /// because they become the tomorrow slot images.
    /// </summary>
    public GameObject emptyParentContainer;
    /// <summary>
    /// Prefab for the new today graph holder; it is put at sibling index 0 of todayParentParent so
    /// the next shift finds it with GetChild(0).
    /// </summary>
    public GameObject emptyGraphHolder;

    public Transform todayParentParent;
    public Transform yesterdayParent;
    public Transform todayParent;
    public Transform tomorrowParent;

    private Transform tempGameObject;

    private void Awake()
    {
        ShiftScript = this;
    }

    private void Start()
    {
        PlayTelecast.todayVerticalLayout = todayParent.GetChild(0).gameObject;
        NewDragAndDrop.TodayList = todayParent.GetChild(0).gameObject;
        NewDragAndDrop.TomorrowList = tomorrowParent.GetChild(0).gameObject;
    }

    public void ShiftDays()
    {
        // Today's count is saved before the lists are rewritten, and it is reused later as the
        // number of today's game objects to move.
        int DPT = DataHandler.today_schedule.Count;

        DataHandler.yesterday_schedule.Clear();
        if (DPT != 0)
        {
            for (int i = 0; i < DPT; i++) { DataHandler.yesterday_schedule.Add(DataHandler.today_schedule[i]); }
        }

        int ToPT = DataHandler.tomorrow_schedule.Count;

        // Today is cleared only after its entries were copied to yesterday; clearing it earlier
        // would leave yesterday empty.
        DataHandler.today_schedule.Clear();
        if (ToPT != 0)
        {
            for (int i = 0; i < ToPT; i++) { DataHandler.today_schedule.Add(DataHandler.tomorrow_schedule[i]); }
        }

        DataHandler.tomorrow_schedule.Clear();

        // Removes yesterday's schedule container and graph holder, the two children this parent
        // holds after each shift.
        Destroy(yesterdayParent.GetChild(0).gameObject);
        Destroy(yesterdayParent.GetChild(1).gameObject);

        // Today's container keeps its slots and is retagged and moved under the yesterday parent,
        // where SetParent adds it as the last child.
        todayParent.GetChild(0).tag = "Yesterday_Parent";
        todayParent.GetChild(0).SetParent(yesterdayParent);

        yesterdayParent.GetChild(0).position = new Vector3(yesterdayParent.GetChild(0).position.x, yesterdayParent.GetChild(0).position.y, 0);

        // Child 0 of todayParentParent is the current today graph holder, since each new one is
        // inserted at index 0.
        tempGameObject = todayParentParent.GetChild(0);
        tempGameObject.SetParent(yesterdayParent);
        // The last sibling index keeps the yesterday layout in the same order, with the schedule
        // container first and the graph holder second.
        tempGameObject.SetAsLastSibling();
        tempGameObject.name = "Graph holder Yesterday";
        tempGameObject.position = new Vector3(tempGameObject.position.x, tempGameObject.position.y, 0);

        // After the move above todayParent has no children, so the tomorrow container becomes its
        // child 0 and is read back that way on the next line.
        tomorrowParent.GetChild(0).tag = "Today_Parent";
        tomorrowParent.GetChild(0).SetParent(todayParent);

        todayParent.GetChild(0).transform.localPosition = new Vector3(todayParent.GetChild(0).transform.localPosition.x, todayParent.GetChild(0).transform.localPosition.y, 0);


        //Today Graph holder:
        tempGameObject = Instantiate(emptyGraphHolder).transform;
        tempGameObject.SetParent(todayParentParent);
        tempGameObject.SetSiblingIndex(0);
        // Unit scale plus a fixed anchored position and size are set after parenting, so the new
        // holder does not keep a scale adjusted by SetParent.
        tempGameObject.localScale = new Vector3(1f, 1f, 1f);

        tempGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(304.500f, -42.50003f, 0);
        tempGameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(73, 2268);

        tempGameObject.name = "Graph holder";


        //Tomorrow Schedule:
        tempGameObject = Instantiate(emptyParentContainer).transform;
        tempGameObject.tag = "Tomorrow_Parent";
        tempGameObject.SetParent(tomorrowParent);
        tempGameObject.localScale = new Vector3(1f, 1f, 1f); ;

        tempGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(261, -1139.500f, 0);
        tempGameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(522, 2273);


        // Static references are refreshed so PlayTelecast and NewDragAndDrop work on the moved
        // today container and the new tomorrow container.
        PlayTelecast.todayVerticalLayout = todayParent.GetChild(0).gameObject;
        NewDragAndDrop.TodayList = todayParent.GetChild(0).gameObject;
        NewDragAndDrop.TomorrowList = tomorrowParent.GetChild(0).gameObject;

        NewDragAndDrop.TomorrowList.transform.position = new Vector3(NewDragAndDrop.TomorrowList.transform.position.x, NewDragAndDrop.TomorrowList.transform.position.y, 90f);




        //Shift Yesterday Today Tomorrow GameObjects
        DataHandler.yesterday_GameObjects.Clear();
        if (DPT != 0)
        {
            // The loop reads DPT entries, so today_GameObjects must hold at least as many items as
            // today_schedule had before the shift.
            for (int i = 0; i < DPT; i++) { DataHandler.yesterday_GameObjects.Add(DataHandler.today_GameObjects[i]); }
        }

        DataHandler.today_GameObjects.Clear();

        int ToPT2 = DataHandler.tomorrow_GameObjects.Count;
        for (int i = 0; i < ToPT2; i++) { DataHandler.today_GameObjects.Add(DataHandler.tomorrow_GameObjects[i]); }

        DataHandler.tomorrow_GameObjects.Clear();

        // Slot categories move back one day; the tomorrow category is not reset here.
        CategorizedColoredSlots.YesterdaySlotsCategory = CategorizedColoredSlots.TodaySlotsCategory;
        CategorizedColoredSlots.TodaySlotsCategory = CategorizedColoredSlots.TomorrowSlotsCategory;

        for (int i = 0; i < 24; i++)
        {
            CategorizedColoredSlots.Instance.TodaySlots_img[i] = CategorizedColoredSlots.Instance.TomorrowSlots_img[i];
        }

        for (int i = 0; i < 24; i++)
        {
            // tempGameObject is the new tomorrow container at this point, and its first 24
            // children supply the tomorrow slot images.
            CategorizedColoredSlots.Instance.TomorrowSlots_img[i] = tempGameObject.GetChild(i).GetComponent<UnityEngine.UI.Image>();
        }

        CategorizedColoredSlots.Instance.CategorizedColorTomorrowSlots();

        //Shift the comments
        Comments.CommentsNo -= Comments.YesterdayCommentsNo;
        Comments.YesterdayCommentsNo = Comments.CommentsNo;

        // The icon is shown only while the new yesterday count is non-zero, and
        // CheckNotifyIconActivation then runs its own check.
        if (Comments.YesterdayCommentsNo == 0) { Comments.CommentsScript.notificationIconGO.SetActive(false); }
        else { Comments.CommentsScript.notificationIconGO.SetActive(true); }

        Comments.CommentsScript.CheckNotifyIconActivation();
    }
}
