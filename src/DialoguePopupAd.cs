/*
 * Each frame, ends the ad cool-down once its window has passed on server time. While the
 * watched-ad count is at its limit, it shows the remaining time as the ad button text and disables
 * the button.
 */
using UnityEngine;
using static DialoguePopup;
using UnityEngine.UI;

public class DialoguePopupAd : MonoBehaviour
{
    
    void Update()
    {
        if (PlayerPrefs.HasKey("MaxAdTime"))
        {
            // The window starts where the first ad's listener stored it.
            DialoguePopupScript.MaxWatchAdStartTime = DataAccessManager.Deserialize<System.DateTime>("MaxAdTime");
            // TimeSpan.TotalHours counts the whole elapsed time, so a reset period of 24 hours
            // or more still passes this check.
            if ((DataHandler.TimeFromServer - DialoguePopupScript.MaxWatchAdStartTime).TotalHours >= DialoguePopupScript.HoursToResetAds)
            {
                LocalizationManager.Instance.SetManualText(DialoguePopupScript.WatchAdText_text, LocalizationManager.Instance.GetCodeText("Dialogue_Watch Add"));
                DialoguePopupScript.AdButton.interactable = true;
                DataHandler.NumberOfWatchedAds = 0;
                PlayerPrefs.DeleteKey("MaxAdTime");
            }
        }


        // This runs after the reset above, so on the frame the window ends the count is already 0
        // and the restored text is not overwritten. Example with HoursToResetAds 24 and 3700 s
        // elapsed: AdTimer is 86400 − 3700 = 82700, shown as "22 : 58 : 20". Fields are not
        // zero-padded.
        if(DataHandler.NumberOfWatchedAds >= DialoguePopupScript.MaxAdNumber)
        {
            TraveldSecondes = (float)(DataHandler.TimeFromServer - DialoguePopupScript.MaxWatchAdStartTime).TotalSeconds;
            AdTimer = DialoguePopupScript.HoursToResetAds * 60 * 60 - TraveldSecondes;

            LocalizationManager.Instance.SetManualText(DialoguePopupScript.WatchAdText_text, Mathf.Floor(AdTimer / 3600).ToString() + " : " + Mathf.Floor((AdTimer % 3600) / 60).ToString() + " : " + Mathf.Floor((AdTimer % 3600) % 60).ToString());
            DialoguePopupScript.AdButton.interactable = false;

        }
    }


    float TraveldSecondes;
    float AdTimer;

}
