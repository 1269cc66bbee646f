/*
 * Saves and loads named game lists through DataAccessManager, using the list name both as the
 * switch key and as the storage key. Save handles six names and Load handles nine, adding three
 * GameObject lists. Load checks PlayerPrefs.HasKey before deserializing, and each list has its own
 * fallback when nothing is stored. Unknown names do nothing in either method.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveList : MonoBehaviour
{
    /// <summary>
    /// Wraps a Telecast list in a class.
    /// </summary>
    public class VideoList
    {
        public List<Telecast> MyVideoList = new List<Telecast>();
    }

    private static Dictionary<string, int> gn;

    /// <summary>
    /// The string passed in becomes the storage key, so Load must be called with the same name to
    /// read the data back.
    /// </summary>
    public static void Save(string YourList)
    {
        switch (YourList)
        {
            case "ArchiveUniqueIndexes":
                DataAccessManager.Serialize("ArchiveUniqueIndexes", ReadyToArchiveStudio.FreeUniqueIndexs);
                break;
            case "StudioList":
                DataAccessManager.Serialize("StudioList", Studio.StudioTelecstsList);
                break;
            case "ArchiveList":
                DataAccessManager.Serialize("ArchiveList", DataHandler.archives);
                break;
            case "TodayScheduleList":
                DataAccessManager.Serialize("TodayScheduleList", DataHandler.today_schedule);
                break;
            case "YesterdayScheduleList":
                DataAccessManager.Serialize("YesterdayScheduleList", DataHandler.yesterday_schedule);
                break;
            case "TomorrowScheduleList":
                DataAccessManager.Serialize("TomorrowScheduleList", DataHandler.tomorrow_schedule);
                break;
        }
    }

    /// <summary>
    /// When the key is missing, some lists are reset or seeded and others keep whatever value they
    /// already held.
    /// </summary>
    public static void Load(string YourList)
    {
        switch (YourList)
        {
            case "ArchiveUniqueIndexes":
                if (PlayerPrefs.HasKey("ArchiveUniqueIndexes"))
                {
                    ReadyToArchiveStudio.FreeUniqueIndexs =
                        DataAccessManager.Deserialize<List<int>>("ArchiveUniqueIndexes");
                }
                else
                {
                    // With no saved data, the numbers 0 through 99 are appended to the existing
                    // FreeUniqueIndexs list, giving 100 entries if it started empty.
                    for (var i = 0; i < 100; i++)
                    {
                        ReadyToArchiveStudio.FreeUniqueIndexs.Add(i);
                    }
                }

                break;
            case "StudioList":
                if (PlayerPrefs.HasKey("StudioList"))
                {
                    Studio.StudioTelecstsList = DataAccessManager.Deserialize<List<Studio.StudioTelecast>>("StudioList");
                }
                else
                {
                    // Replaces the list with an empty one, so it is never left unset.
                    Studio.StudioTelecstsList = new List<Studio.StudioTelecast>();
                }

                break;
            case "ArchiveList":
                if (PlayerPrefs.HasKey("ArchiveList"))
                {
                    DataHandler.archives = DataAccessManager.Deserialize<List<Telecast>>("ArchiveList");
                }
                else
                {
                    // Leaves archives unchanged and only raises the FirstArchive flag.
                    Archive.FirstArchive = true;
                }

                break;
            case "TodayScheduleList":
                if (PlayerPrefs.HasKey("TodayScheduleList"))
                {
                    // Without saved data the current schedule list stays as it is.
                    DataHandler.today_schedule = DataAccessManager.Deserialize<List<Telecast>>("TodayScheduleList");
                }

                break;
            case "YesterdayScheduleList":
                if (PlayerPrefs.HasKey("YesterdayScheduleList"))
                {
                    DataHandler.yesterday_schedule =
                        DataAccessManager.Deserialize<List<Telecast>>("YesterdayScheduleList");
                }

                break;
            case "TomorrowScheduleList":
                if (PlayerPrefs.HasKey("TomorrowScheduleList"))
                {
                    DataHandler.tomorrow_schedule =
                        DataAccessManager.Deserialize<List<Telecast>>("TomorrowScheduleList");
                }

                break;
            case "TodayGameObjectsList":
                if (PlayerPrefs.HasKey("TodayGameObjectsList"))
                {
                    // These GameObject lists are only loaded here; Save has no matching cases for
                    // them.
                    DataHandler.today_GameObjects =
                        DataAccessManager.Deserialize<List<GameObject>>("TodayGameObjectsList");
                }

                break;
            case "YesterdayGameObjectsList":
                if (PlayerPrefs.HasKey("YesterdayGameObjectsList"))
                {
                    DataHandler.yesterday_GameObjects =
                        DataAccessManager.Deserialize<List<GameObject>>("YesterdayGameObjectsList");
                }

                break;
            case "TomorrowGameObjectsList":
                if (PlayerPrefs.HasKey("TomorrowGameObjectsList"))
                {
                    DataHandler.tomorrow_GameObjects =
                        DataAccessManager.Deserialize<List<GameObject>>("TomorrowGameObjectsList");
                }

                break;
        }
    }
}
