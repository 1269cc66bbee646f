/*
 * Seeds the yesterday, today and tomorrow schedules in DataHandler with fixed starter telecasts on
 * a first run, detected by the absence of the "ArchiveList" key in PlayerPrefs. Initial must be
 * called after AnimationEditor.AnimationEditorScript is set, since each telecast gets a generated
 * animation from it, and after DataHandler.Categories holds every category used. Yesterday's
 * entries are marked broadcast and rewarded and given final view counts, today's first four are
 * marked rewarded, and tomorrow's only get start hours. Update prints today's schedule to the log
 * when T is pressed.
 */
using UnityEngine;

public class FirstInitial : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake for callers of Initial.
    /// </summary>
    public static FirstInitial FirstInitialScript;

    public AnimationEditor animationEditor;

    static public string[] stringNEWSAnims;

    static public string[] stringCookingAnims;

    static public string[] stringCartoonAnims;

    static public string[] stringSportAnims;

    static public string[] stringMusicAnims;

    static public string[] stringGameShowAnims;

    static public string[] stringCommercialAnims;

    void Awake() { FirstInitialScript = this; }

    public void Initial()
    {
        // Read from the static handle at call time, so it must already be set when Initial runs.
        animationEditor = AnimationEditor.AnimationEditorScript;


        // Runs with saved data skip seeding, so existing schedules are never replaced here.
        if (!PlayerPrefs.HasKey("ArchiveList"))
        {

            //for yesterday
            DataHandler.yesterday_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_1"), 2, 1f,
               DataHandler.Categories[Category.CategoryName.Cooking], 750, 3, 100, 1
               ,Category.CategoryName.NEWS,0, animationEditor.GenerateRandAnimWithName(1, 1)));
            // The fixed indices assume yesterday_schedule was empty before these Adds; any earlier
            // entry would shift which telecast each line edits.
            DataHandler.yesterday_schedule[0].StartHour = 2;
            // With both Broadcasted and ClaimedRewards set, these entries start with nothing left
            // to claim, so they never make CheckNotifyIconActivation's reward test true.
            DataHandler.yesterday_schedule[0].FinalView = 3300;
            DataHandler.yesterday_schedule[0].Broadcasted = true;
            DataHandler.yesterday_schedule[0].ClaimedRewards = true;

            // In these calls the first animation argument follows the category (-1 commercials, 0
            // news, 1 cooking, 2 cartoon) and the second matches the _1 or _2 suffix of the name
            // key.
            DataHandler.yesterday_schedule.Add(new Telecast(
          LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_1"), 2, 2f,
          DataHandler.Categories[Category.CategoryName.Commercials], 0, 1, 0, 1,
          Category.CategoryName.Cartoon,10, animationEditor.GenerateRandAnimWithName(-1, 1)));

           // Yesterday start hours run 2, 5, 6, 8, 9 and 11 in list order.
           DataHandler.yesterday_schedule[1].StartHour = 5;
           DataHandler.yesterday_schedule[1].FinalView = 2640;
            DataHandler.yesterday_schedule[1].Broadcasted = true;
            DataHandler.yesterday_schedule[1].ClaimedRewards = true;

            DataHandler.yesterday_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_1"), 1, 2f,
               DataHandler.Categories[Category.CategoryName.NEWS], 1000, 2, 100, 1
               , Category.CategoryName.NEWS,0, animationEditor.GenerateRandAnimWithName(0, 1)));
           DataHandler.yesterday_schedule[2].StartHour = 6;
          DataHandler.yesterday_schedule[2].FinalView = 3500;
            DataHandler.yesterday_schedule[2].Broadcasted = true;
            DataHandler.yesterday_schedule[2].ClaimedRewards = true;

            DataHandler.yesterday_schedule.Add(new Telecast(
          LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_1"), 2, 2f,
          DataHandler.Categories[Category.CategoryName.Commercials], 0, 1, 0, 1,
          Category.CategoryName.Cartoon,400, animationEditor.GenerateRandAnimWithName(-1, 1)));

           DataHandler.yesterday_schedule[3].StartHour = 8;
            DataHandler.yesterday_schedule[3].FinalView = 2800;
            DataHandler.yesterday_schedule[3].Broadcasted = true;
            DataHandler.yesterday_schedule[3].ClaimedRewards = true;

            DataHandler.yesterday_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_2"), 4, 2f,
               DataHandler.Categories[Category.CategoryName.Cooking], 1000, 2, 100, 1
               , Category.CategoryName.NEWS, 0, animationEditor.GenerateRandAnimWithName(1, 2)));
          DataHandler.yesterday_schedule[4].StartHour = 9;
            DataHandler.yesterday_schedule[4].FinalView = 4500;
            DataHandler.yesterday_schedule[4].Broadcasted = true;
            DataHandler.yesterday_schedule[4].ClaimedRewards = true;

            // From here on the static AnimationEditorScript is called directly; it is the same
            // object that animationEditor was assigned from above.
            DataHandler.yesterday_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_2"), 2, 2f,
          DataHandler.Categories[Category.CategoryName.Cartoon], 3399, 2, 100, 1,
          Category.CategoryName.NEWS,0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(2, 2)));
            DataHandler.yesterday_schedule[5].StartHour = 11;
            DataHandler.yesterday_schedule[5].FinalView = 3500;
            DataHandler.yesterday_schedule[5].Broadcasted = true;
            DataHandler.yesterday_schedule[5].ClaimedRewards = true;


            //for today
            DataHandler.today_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_2"), 3, 1f,
                DataHandler.Categories[Category.CategoryName.NEWS], 350, 2, 100, 1,
                Category.CategoryName.NEWS,0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(0, 2)));
           // Today's list is filled in start-hour order 0, 2, 4, 6, 8, 11, with the same
           // empty-list assumption for its fixed indices; none of these entries is marked
           // broadcast.
           DataHandler.today_schedule[0].StartHour = 0;
            DataHandler.today_schedule[0].ClaimedRewards = true;

            DataHandler.today_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_2"), 2, 2f,
                DataHandler.Categories[Category.CategoryName.Cartoon], 800, 2, 100, 1,
                Category.CategoryName.NEWS,0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(2, 2)));
            DataHandler.today_schedule[1].StartHour = 2;
            DataHandler.today_schedule[1].ClaimedRewards = true;
            
            // The two cooking entries at hours 4 and 6 are built from identical arguments but are
            // separate Telecast objects with separately generated animations.
            DataHandler.today_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_2"), 4, 2f,
               DataHandler.Categories[Category.CategoryName.Cooking], 800, 2, 100, 1
               , Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(1, 2)));
            DataHandler.today_schedule[2].StartHour = 4;
            DataHandler.today_schedule[2].ClaimedRewards = true;

            DataHandler.today_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_2"), 4, 2f,
               DataHandler.Categories[Category.CategoryName.Cooking], 800, 2, 100, 1
               , Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(1, 2)));
            DataHandler.today_schedule[3].StartHour = 6;
            DataHandler.today_schedule[3].ClaimedRewards = true;

            DataHandler.today_schedule.Add(new Telecast(
          LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_2"), 2, 1f,
          DataHandler.Categories[Category.CategoryName.Commercials], 0, 1, 0, 1,
          Category.CategoryName.Cooking,350, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(-1, 2)));
            // The commercial at hour 8 and the news at hour 11 are not marked ClaimedRewards,
            // unlike the first four today entries.
            DataHandler.today_schedule[4].StartHour = 8;

            DataHandler.today_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_2"), 3, 1f,
                DataHandler.Categories[Category.CategoryName.NEWS], 350, 2, 100, 1,
                Category.CategoryName.NEWS,0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(0, 2)));
            DataHandler.today_schedule[5].StartHour = 11;


            //for tomorrow
            DataHandler.tomorrow_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_1"), 2, 1f,
               DataHandler.Categories[Category.CategoryName.Cooking], 350, 3, 100, 1
               , Category.CategoryName.NEWS, 0, animationEditor.GenerateRandAnimWithName(1, 1)));
           // Tomorrow entries get only start hours (2, 5, 9 and 11); their broadcast and reward
           // flags keep whatever the constructor sets.
           DataHandler.tomorrow_schedule[0].StartHour = 2;

            DataHandler.tomorrow_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_News_2"), 3, 1f,
                DataHandler.Categories[Category.CategoryName.NEWS], 350, 2, 100, 1,
                Category.CategoryName.NEWS,0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(0, 2)));
           DataHandler.tomorrow_schedule[1].StartHour = 5;

            DataHandler.tomorrow_schedule.Add(new Telecast(LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_2"), 4, 2f,
               DataHandler.Categories[Category.CategoryName.Cooking], 800, 2, 100, 1
               , Category.CategoryName.NEWS, 0, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(1, 2)));
            DataHandler.tomorrow_schedule[2].StartHour = 9;

            DataHandler.tomorrow_schedule.Add(new Telecast(
          LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_2"), 2, 1f,
          DataHandler.Categories[Category.CategoryName.Commercials], 0, 1, 0, 1,
          Category.CategoryName.Cooking,350, AnimationEditor.AnimationEditorScript.GenerateRandAnimWithName(-1, 2)));
            DataHandler.tomorrow_schedule[3].StartHour = 11;
             
        }
    }



    /// <summary>
    /// Pressing T logs the index, start hour and category of each today telecast.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            for (int i = 0; i < DataHandler.today_schedule.Count; i++)
            {
                Debug.Log(i + " " + DataHandler.today_schedule[i].StartHour + " " + DataHandler.today_schedule[i].category.CatName);
            }
        }
    }
}
