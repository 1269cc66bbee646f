/*
 * Drives the panel for a studio being built or upgraded. OnEnable resets the ad-watch window once
 * enough server time has passed, loads or records the construction start in PlayerPrefs, and takes
 * the required duration from the new-studio or upgrade cost table. Each frame, Update measures
 * elapsed server time, prices an instant finish in gems and shows the remaining time and progress.
 * It completes the build when time runs out, or when PayToFinishConstruction is set and gems
 * suffice. Completion activates the next studio or raises the upgraded studio's level, then hides
 * the panel and clears the construction key.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class UnderConstructionStudio : MonoBehaviour
{
    public static UnderConstructionStudio UnderConstructionStudioScript;

    public Button WatchAdButton;
    [Header("Excel")]
    public NewStudioCost NewStudioCostExcel;
    public UpgradeStudioCost UpgradeStudioCostExcel;
    public int FinishCost;
    public Slider MySlider;
    public GameObject[] Studios;
    public Text FinishCostText;
    public Text RemainedTimeText;
    /// <summary>
    /// Set from outside. Update acts on it only while gems suffice, then clears it.
    /// </summary>
    public static bool PayToFinishConstruction;
    /// <summary>
    /// Set from outside. Update moves the start 30 minutes earlier once, then clears it.
    /// </summary>
    public static bool WatchAdToDecreaseConstructionTime;
    TimeSpan TraveldTime;
    DateTime BeginnigOfConstruction;
    float EndOfConstruction;
    float RemainedTime;
    int FirstSibling;
    /// <summary>
    /// True while OnEnable still has to read or create the start time.
    /// </summary>
    bool SetBeginnigOfConstruction = true;
    private void Awake()
    {
        UnderConstructionStudioScript = this;
        // Stored so the panel can return to this sibling position when construction ends.
        FirstSibling = this.transform.GetSiblingIndex();
        for (int i = 0; i < Studios.Length; i++)
        {
            // Fills DialoguePopup.EachStudioStatScripts in the same order as Studios, so that
            // array must hold at least Studios.Length entries.
            DialoguePopup.EachStudioStatScripts[i] = Studios[i].GetComponent<EachStudioStat>();
        }
    }
    private void OnEnable()
    {
        if (PlayerPrefs.HasKey("MaxAdTime"))
        {
            // A saved ad start later than server time is pulled back to now and saved, so the
            // elapsed hours below are never negative.
            if (DataHandler.TimeFromServer < DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime)
            {
                DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime = DataHandler.TimeFromServer;
                DataAccessManager.Serialize("MaxAdTime", DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime);
            }
            // After HoursToResetAds hours, the watched-ad count returns to 0 and the key is
            // removed.
            if ((DataHandler.TimeFromServer - DialoguePopup.DialoguePopupScript.MaxWatchAdStartTime).TotalHours >= DialoguePopup.DialoguePopupScript.HoursToResetAds)
            {
                DataHandler.NumberOfWatchedAds = 0;
                PlayerPrefs.DeleteKey("MaxAdTime");
            }
        }
        if (SetBeginnigOfConstruction)
        {
            if (PlayerPrefs.HasKey("BeginnigOfConstruction"))
            {
                BeginnigOfConstruction = DataAccessManager.Deserialize<DateTime>("BeginnigOfConstruction");
                // A saved start later than server time is rebuilt so the elapsed time equals the
                // span between that start and DataHandler.exitTime. For example, a start of 10:00,
                // an exit of 10:20 and a server time of 09:00 give a new start of 08:40, which is
                // 20 minutes in.
                if (BeginnigOfConstruction > DataHandler.TimeFromServer)
                {
                    TimeSpan JustTime = DataHandler.exitTime - BeginnigOfConstruction;
                    BeginnigOfConstruction = DataHandler.TimeFromServer.Subtract(JustTime);
                    DataAccessManager.Serialize("BeginnigOfConstruction", BeginnigOfConstruction);
                    SetBeginnigOfConstruction = false;
                }
            }
            else
            {
                // With no saved start, construction begins now and is saved at once.
                // SetBeginnigOfConstruction turns false only in these two branches, so a saved
                // start that is not in the future is read again on every enable.
                BeginnigOfConstruction = DataHandler.TimeFromServer;
                DataAccessManager.Serialize("BeginnigOfConstruction", BeginnigOfConstruction);
                SetBeginnigOfConstruction = false;
            }
            // The table index is NumberOfStudios - 1; with 2 studios owned, the third studio's
            // time comes from element 1.
            int NumberOfCurrentStudio = PlayerPrefs.GetInt("NumberOfStudios") + 1;
            EndOfConstruction = NewStudioCostExcel.dataArray[NumberOfCurrentStudio - 2].Time;
            // An upgrade takes the time of the studio's current level instead.
            if (DialoguePopup.ConstructionOfOldStudio)
                EndOfConstruction = UpgradeStudioCostExcel.dataArray[PlayerPrefs.GetInt("Studio" + (PlayerPrefs.GetInt("UnderConstructionForUpgrade") + 1) + "Level") - 1].Requiredtime;
            // With six studios owned the seventh is being built, so the new-studio button is
            // hidden.
            if (NumberOfCurrentStudio == 7)
            {
                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(false);
            }
        }
    }
    public void PayGem()
    {
        // Uses TraveldTime from the latest Update, so the price matches what the panel shows.
        RemainedTime = EndOfConstruction - (float)TraveldTime.TotalSeconds;
        // The price is piecewise linear in remaining seconds. It is a flat GemsForLesThan1Min up
        // to 60 s, then rises from Min to Hour over the next 3540 s, from Hour to Day over 82800 s
        // and from Day to Week over 518400 s, rounded up. With Min 1, Hour 20 and 1830 s left:
        // 19/3540*1770 + 1 = 10.5, so 11 gems.
        if (RemainedTime <= 60)
        {
            FinishCost = (int)Studio.StudioScript.GemsForLesThan1Min;
        }
        else if (RemainedTime <= 3600)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Hour - Studio.StudioScript.GemsForLesThan1Min) / 3540f) * (RemainedTime - 60) + Studio.StudioScript.GemsForLesThan1Min);
        }
        else if (RemainedTime <= 86400)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Day - Studio.StudioScript.GemsForLesThan1Hour) / 82800f) * (RemainedTime - 3600) + Studio.StudioScript.GemsForLesThan1Hour);
        }
        else if (RemainedTime > 86400)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Week - Studio.StudioScript.GemsForLesThan1Day) / 518400f) * (RemainedTime - 86400) + Studio.StudioScript.GemsForLesThan1Day);
        }
        // Only sets the popup action; the payment itself happens in Update through
        // PayToFinishConstruction.
        DialoguePopup.action = DialoguePopup.Actions.PayGemToFinishStudioConstruction;
    }
    private void Update()
    {
        TraveldTime = DataHandler.TimeFromServer - BeginnigOfConstruction;
        RemainedTime = EndOfConstruction - (float)TraveldTime.TotalSeconds;
        // Same pricing as PayGem, recomputed each frame for FinishCostText.
        if (RemainedTime <= 60)
        {
            FinishCost = (int)Studio.StudioScript.GemsForLesThan1Min;
        }
        else if (RemainedTime <= 3600)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Hour - Studio.StudioScript.GemsForLesThan1Min) / 3540f) * (RemainedTime - 60) + Studio.StudioScript.GemsForLesThan1Min);
        }
        else if (RemainedTime <= 86400)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Day - Studio.StudioScript.GemsForLesThan1Hour) / 82800f) * (RemainedTime - 3600) + Studio.StudioScript.GemsForLesThan1Hour);
        }
        else if (RemainedTime > 86400)
        {
            FinishCost = (int)Mathf.Ceil(((Studio.StudioScript.GemsForLesThan1Week - Studio.StudioScript.GemsForLesThan1Day) / 518400f) * (RemainedTime - 86400) + Studio.StudioScript.GemsForLesThan1Day);
        }

        FinishCostText.text = FinishCost.ToString();

        // If gems are short, the flag stays set and the purchase goes through on a later frame
        // once DataHandler.Gems reaches FinishCost.
        if (PayToFinishConstruction && DataHandler.Gems >= FinishCost)
        {
            // Checked before the count rises, so the button returns while fewer than six studios
            // exist.
            if (PlayerPrefs.GetInt("NumberOfStudios") < 6)
            {
                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(true);
            }
            DataHandler.DecreasingGems(FinishCost);
            SetBeginnigOfConstruction = true;
            // Deleting the key and setting SetBeginnigOfConstruction makes the next OnEnable start
            // a fresh timer.
            PlayerPrefs.DeleteKey("BeginnigOfConstruction");
            if (QuestsController.SpecialQuestIndex == 2 && QuestsController.HasSpecialQuest)
            {
                QuestsController.Add_SpecialQuest();
            }
            if (DialoguePopup.ConstructionOfOldStudio)
                FinishUpgrade();
            else
            {
                // Studios is indexed by the count before it is incremented; with 2 studios,
                // Studios[2], the third, is shown.
                Studios[PlayerPrefs.GetInt("NumberOfStudios")].SetActive(true);
                PlayerPrefs.SetInt("NumberOfStudios", PlayerPrefs.GetInt("NumberOfStudios") + 1);
            }
            // Checked after the increment, so the flag is written once NumberOfStudios reads 5 at
            // completion.
            if (PlayerPrefs.GetInt("NumberOfStudios") == 5 && !PlayerPrefs.HasKey("Have5Studios"))
            {
                PlayerPrefs.SetInt("Have5Studios", 1);
            }
            BuyStudio.BoughtNewStudio = false;
            PlayerPrefs.SetString("BoughtNewStudio", "false");
            this.transform.SetSiblingIndex(FirstSibling);
            // Deactivating does not end this method; the ad and display code below still runs this
            // frame.
            this.gameObject.SetActive(false);
            DialoguePopup.ConstructionOfNewStudio = false;
            PayToFinishConstruction = false;
        }
        if (WatchAdToDecreaseConstructionTime)
        {
            // Each ad moves the start back 30 minutes, taking 1800 seconds off the remaining time,
            // and the new start is saved.
            BeginnigOfConstruction = BeginnigOfConstruction.AddMinutes(-30);
            DataAccessManager.Serialize("BeginnigOfConstruction", BeginnigOfConstruction);
            WatchAdToDecreaseConstructionTime = false;
        }
        RemainedTimeText.text = string.Empty;
        // Shows the remaining seconds as hours : minutes : seconds, each floored; 3725 s shows 1 :
        // 2 : 5.
        RemainedTimeText.text = Mathf.Floor((EndOfConstruction - (float)TraveldTime.TotalSeconds) / 3600).ToString() + " : ";
        RemainedTimeText.text += Mathf.Floor(((EndOfConstruction - (float)TraveldTime.TotalSeconds) % 3600) / 60).ToString() + " : ";
        RemainedTimeText.text += Mathf.Floor((int)(((EndOfConstruction - (float)TraveldTime.TotalSeconds) % 3600) % 60)).ToString();
        // Progress is elapsed time over total duration; 900 of 3600 s gives 0.25.
        MySlider.value = (float)(TraveldTime.TotalSeconds / EndOfConstruction);
        // Completion by time follows the same steps as paying, except no gems are spent.
        if (TraveldTime.TotalSeconds >= EndOfConstruction)
        {
            SetBeginnigOfConstruction = true;
            PlayerPrefs.DeleteKey("BeginnigOfConstruction");
            if (PlayerPrefs.GetInt("NumberOfStudios") < 6)
            {
                NumberOfStudiosController.NumberOfStudiosControllerScript.NewStudioButton.SetActive(true);
            }
            if (QuestsController.SpecialQuestIndex == 2 && QuestsController.HasSpecialQuest)
            {
                QuestsController.Add_SpecialQuest();
            }
            if (DialoguePopup.ConstructionOfOldStudio)
                FinishUpgrade();
            else
            {
                Studios[PlayerPrefs.GetInt("NumberOfStudios")].SetActive(true);
                PlayerPrefs.SetInt("NumberOfStudios", PlayerPrefs.GetInt("NumberOfStudios") + 1);
            }
            if (PlayerPrefs.GetInt("NumberOfStudios") == 5 && !PlayerPrefs.HasKey("Have5Studios"))
                PlayerPrefs.SetInt("Have5Studios", 1);
            BuyStudio.BoughtNewStudio = false;
            PlayerPrefs.SetString("BoughtNewStudio", "false");
            this.transform.SetSiblingIndex(FirstSibling);
            this.gameObject.SetActive(false);
            DialoguePopup.ConstructionOfNewStudio = false;
        }
    }

    /// <summary>
    /// The upgraded studio is one level higher and shown again in its place.
    /// </summary>
    void FinishUpgrade()
    {
        // The saved key is a zero-based studio index while the level keys count from 1, so 1 is
        // added.
        int Upgraded = PlayerPrefs.GetInt("UnderConstructionForUpgrade") + 1;
        PlayerPrefs.SetInt("Studio" + Upgraded + "Level", PlayerPrefs.GetInt("Studio" + Upgraded + "Level") + 1);
        PlayerPrefs.DeleteKey("UnderConstructionForUpgrade");
        DialoguePopup.StudioToUpgrade.SetActive(true);
        DialoguePopup.ConstructionOfOldStudio = false;
    }
}
