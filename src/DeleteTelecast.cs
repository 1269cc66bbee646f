/*
 * Deletes an archived telecast chosen in the archive list, together with its entries in today's
 * and tomorrow's schedules. SelectThis, on a card, stores that card in the static
 * ChosenTelecastToDelete and opens the shared popup with the DeleteTelecast action. DeleteThis
 * then works on the stored card, whichever instance runs it. Schedule entries are matched to the
 * telecast by UniqueIndex, and each schedule list shares its indexes with its list of placed game
 * objects, so both are edited together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeleteTelecast : MonoBehaviour {
    public static GameObject ChosenTelecastToDelete;
    public static DeleteTelecast DeleteTelecastScript;
    public GameObject Popup;
    private void Awake()
    {
        DeleteTelecastScript = this;
    }
    public void SelectThis()
    {
        // Only archive cards with these tags can be chosen; any other object ignores the call.
        if (transform.tag == "Dragable" || transform.tag == "LastEpisodeDropped")
        {
            ChosenTelecastToDelete = gameObject;
            // Points the static instance at this card's component.
            DeleteTelecastScript = this;
            DialoguePopup.action = DialoguePopup.Actions.DeleteTelecast;
            Popup = NewDragAndDrop.NewDragAndDropScript.Popup;
            Popup.SetActive(true);
        }
    }
    public void DeleteThis()
    {
        int TelecastIndex = -1;

        if (ChosenTelecastToDelete.tag == "Dragable" || ChosenTelecastToDelete.tag == "LastEpisodeDropped")
        {
            // A card's sibling index equals its position in DataHandler.archives, because
            // CreateTelecasts inserts each card at its list index.
            TelecastIndex = ChosenTelecastToDelete.transform.GetSiblingIndex();
        }

        Telecast TempTelecast = DataHandler.archives[TelecastIndex];



        List<Telecast> TempTodayList = new List<Telecast>();
        List<Telecast> TempTomorrowList = new List<Telecast>();
        // Collects every schedule entry sharing the telecast's UniqueIndex, so a telecast
        // scheduled twice is handled twice.
        TempTodayList = DataHandler.today_schedule.FindAll(delegate (Telecast ListPointer)
        {
            return ListPointer.UniqueIndex == TempTelecast.UniqueIndex;
        });
        TempTomorrowList = DataHandler.tomorrow_schedule.FindAll(delegate (Telecast ListPointer)
        {
            return ListPointer.UniqueIndex == TempTelecast.UniqueIndex;
        });

        /* Telecast is in Today's Schedule */

        for (int TempListCounter = 0; TempListCounter < TempTodayList.Count; TempListCounter++)
        {
            // Each entry is found by itself, wherever it sits; entries not tagged "Droped" (aired)
            // stay in the list.
            int TodayIndex = DataHandler.today_schedule.IndexOf(TempTodayList[TempListCounter]);
            if (NewDragAndDrop.TodayGameObjects[TodayIndex].tag == "Droped")
            {

                // The Length slots right after the placed object are shown again and tagged as
                // free; for example, a length-2 telecast at child 5 frees children 6 and 7.
                for (int i = 0; i < TempTelecast.Length; i++)
                {
                    GameObject TempSlot = NewDragAndDrop.TodayGameObjects[TodayIndex].transform.parent.GetChild(NewDragAndDrop.TodayGameObjects[TodayIndex].transform.GetSiblingIndex() + 1 + i).gameObject;
                    TempSlot.SetActive(true);
                    TempSlot.tag = "Slot";
                }


                Destroy(NewDragAndDrop.TodayGameObjects[TodayIndex]);
                // TodayGameObjects and today_schedule share indexes, so the same index is removed
                // from both.
                NewDragAndDrop.TodayGameObjects.RemoveAt(TodayIndex);
                DataHandler.today_schedule.RemoveAt(TodayIndex);

                // Stays true only if no remaining entry starts after the current hour; with
                // entries at hours 9 and 14 and the time at 15, it stays true.
                PlayTelecast.TheLastVideo = true;
                for (int i = 0; i < DataHandler.today_schedule.Count; i++)
                {
                    if (DataHandler.today_schedule[i].StartHour > DataHandler.time_hour)
                    {
                        PlayTelecast.TheLastVideo = false;
                        break;
                    }
                }

            }
        }

        /* - Telecast is in Today's Schedule */


        /* + Telecast is in Tomorrow's Schedule */

        for (int TempListCounter = 0; TempListCounter < TempTomorrowList.Count; TempListCounter++)
        {


            // Each lookup runs FindIndex again, which returns the first remaining match; earlier
            // matches are already removed, so each pass reaches the next one. Unlike today's
            // entries, every match is removed, and the freed slots keep their tag.
            for (int i = 0; i < TempTelecast.Length; i++)
            {
                NewDragAndDrop.TomorrowGameObjects[(DataHandler.tomorrow_schedule.FindIndex(delegate (Telecast ListPointer)
                {
                    return ListPointer.UniqueIndex == TempTomorrowList[TempListCounter].UniqueIndex;
                }))].transform.parent.GetChild(NewDragAndDrop.TomorrowGameObjects[(DataHandler.tomorrow_schedule.FindIndex(delegate (Telecast ListPointer)
                {
                    return ListPointer.UniqueIndex == TempTomorrowList[TempListCounter].UniqueIndex;
                }))].transform.GetSiblingIndex() + 1 + i).gameObject.SetActive(true);
            }


            Destroy(NewDragAndDrop.TomorrowGameObjects[(DataHandler.tomorrow_schedule.FindIndex(delegate (Telecast ListPointer)
            {
                return ListPointer.UniqueIndex == TempTomorrowList[TempListCounter].UniqueIndex;
            }))]);
            NewDragAndDrop.TomorrowGameObjects.RemoveAt(DataHandler.tomorrow_schedule.FindIndex(delegate (Telecast ListPointer)
            {
                return ListPointer.UniqueIndex == TempTomorrowList[TempListCounter].UniqueIndex;
            }));
            DataHandler.tomorrow_schedule.RemoveAt(DataHandler.tomorrow_schedule.FindIndex(delegate (Telecast ListPointer)
            {
                return ListPointer.UniqueIndex == TempTomorrowList[TempListCounter].UniqueIndex;
            }));
        }

        /* - Telecast is in Tomorrow's Schedule */
        ReadyToArchiveStudio.FreeUniqueIndexs.Add(TempTelecast.UniqueIndex);
        DataHandler.archives.RemoveAt(TelecastIndex);
        // Same slot shuffle as DeleteFromArchive: the first hidden slot behind the button is shown
        // and moved to index archieveCap, and the card is destroyed at frame end, keeping
        // archieveCap children in front of the button.
        ChosenTelecastToDelete.transform.parent.GetChild(DataHandler.archieveCap + 1).gameObject.SetActive(true);
        ChosenTelecastToDelete.transform.parent.GetChild(DataHandler.archieveCap + 1).SetSiblingIndex(DataHandler.archieveCap);
        if (ChosenTelecastToDelete.tag == "Dragable" || ChosenTelecastToDelete.tag == "LastEpisodeDropped")
        {
            Destroy(ChosenTelecastToDelete);
        }
        OpenCloseArchive.OpenCloseArchiveScript.CapacityText.text = DataHandler.archives.Count.ToString() + '/' + DataHandler.archieveCap;
        FMODUnity.RuntimeManager.PlayOneShot(NewDragAndDrop.NewDragAndDropScript.ThrowAway);
    }
}
