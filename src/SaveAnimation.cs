/*
 * Keeps saved animations in seven static lists, one per show category: -1 for commercials, and 0
 * to 5 for news, cooking, cartoon, sport, music and game show. Save stamps the editor's current
 * animation with the category index and appends it, DeleteSaved removes a category's newest entry,
 * and SaveAll writes each list to its own text file, one converted line per animation. Because the
 * lists are static, both classes and every instance share them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class DeleteSaved:MonoBehaviour{
	
	/// <summary>
	/// Drops only the last-added animation of the category; an empty list or an index outside -1 to
	/// 5 changes nothing.
	/// </summary>
	public void DeleteLastSavedAnim(int categoryIndex)
	{
		switch(categoryIndex)
		{
			case 0:
				{
					if(SaveAnimation.SavedNEWSAnims.Count != 0)
					{
						SaveAnimation.SavedNEWSAnims.RemoveAt(SaveAnimation.SavedNEWSAnims.Count-1);
					}
					break;
				}
			case 1:
				{
					if(SaveAnimation.SavedCookingAnims.Count != 0)
					{
						SaveAnimation.SavedCookingAnims.RemoveAt(SaveAnimation.SavedCookingAnims.Count-1);
					}
					break;
				}
			case 2:
				{
					if(SaveAnimation.SavedCartoonAnims.Count != 0)
					{
						SaveAnimation.SavedCartoonAnims.RemoveAt(SaveAnimation.SavedCartoonAnims.Count-1);
					}
					break;
				}
			case 3:
				{
					if(SaveAnimation.SavedSportAnims.Count != 0)
					{
						SaveAnimation.SavedSportAnims.RemoveAt(SaveAnimation.SavedSportAnims.Count-1);
					}
					break;
				}
			case 4:
				{
					if(SaveAnimation.SavedMusicAnims.Count != 0)
					{
						SaveAnimation.SavedMusicAnims.RemoveAt(SaveAnimation.SavedMusicAnims.Count-1);
					}
					break;
				}
			case 5:
				{
					if(SaveAnimation.SavedGameShowAnims.Count != 0)
					{
						SaveAnimation.SavedGameShowAnims.RemoveAt(SaveAnimation.SavedGameShowAnims.Count-1);
					}
					break;
				}
			case -1:
				{
					if(SaveAnimation.SavedCommercialAnims.Count != 0)
					{
						SaveAnimation.SavedCommercialAnims.RemoveAt(SaveAnimation.SavedCommercialAnims.Count-1);
					}
					break;
				}
		}
	}

}

public class SaveAnimation : MonoBehaviour
{
	public static List<AnimationAE> SavedNEWSAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedCookingAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedCartoonAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedMusicAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedSportAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedGameShowAnims = new List<AnimationAE>();
	public static List<AnimationAE> SavedCommercialAnims = new List<AnimationAE>();


    public static string FilePath = "Assets\"Scripts\"Animation Editor\"Save Editor\"SavedAnimationTexts\"";





	void Update ()
	{
		// Debug aid: pressing A logs how many animations each category holds.
		if(Input.GetKeyDown(KeyCode.A))
		{
			Debug.Log("NEWS: " + SavedNEWSAnims.Count);
			Debug.Log("Cooking: " + SavedCookingAnims.Count);
			Debug.Log("Cartoon: " + SavedCartoonAnims.Count);
			Debug.Log("Sports: " + SavedSportAnims.Count);
			Debug.Log("Music: " + SavedMusicAnims.Count);
			Debug.Log("Game Show: " + SavedGameShowAnims.Count);
			Debug.Log("Commercial: " + SavedCommercialAnims.Count);
		}
	}

    /// <summary>
    /// Writes the category index into the animation before storing it, so the saved entry records
    /// its category. An index outside -1 to 5 neither stamps nor stores anything.
    /// </summary>
    public void Save(int categoryIndex)
    {
        switch (categoryIndex)
        {
            case 0:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 0;
                    SavedNEWSAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case 1:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 1;
                    SavedCookingAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case 2:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 2;
                    SavedCartoonAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case 3:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 3;
                    SavedSportAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case 4:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 4;
                    SavedMusicAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case 5:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = 5;
                    SavedGameShowAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
            case -1:
                {
                    AnimationEditor.CurrentAnimationAE.effectIndex = -1;
                    SavedCommercialAnims.Add(AnimationEditor.CurrentAnimationAE);
                    break;
                }
        }
    }
    /// <summary>
    /// Each list is paired with a fixed file name and written in the same order on every call.
    /// </summary>
    public void SaveAll()
	{
		SaveToFile("SavedAnimNEWS", SavedNEWSAnims);
		SaveToFile("SavedAnimCooking", SavedCookingAnims);
		SaveToFile("SavedAnimCartoon", SavedCartoonAnims);
		SaveToFile("SavedAnimSport", SavedSportAnims);
		SaveToFile("SavedAnimMusic", SavedMusicAnims);
		SaveToFile("SavedAnimGameShow", SavedGameShowAnims);
		SaveToFile("SavedAnimCommercial", SavedCommercialAnims);
	}



    private void SaveToFile(string fileName, List<AnimationAE> savedList)
    {

        // A file is written only when this check finds none at that path; otherwise the list is
        // skipped and only a message is logged.
        if (!File.Exists(FilePath + fileName + ".txt"))
        {
            Debug.Log("File Found");
            // The writer is opened in overwrite mode, so a file that already exists is replaced
            // by the current list.
            StreamWriter sw = new StreamWriter("Assets\\Scripts\\Animation Editor\\Save Editor\\SavedAnimationTexts\\" + fileName + ".txt", false);
            for (int i = 0; i < savedList.Count; i++)
            {
                // Each animation becomes one line through the string converter, so line order
                // matches list order.
                sw.WriteLine(StringCompiler.CNV_TO_STR(savedList[i]));
            }
            // Closing the writer flushes the buffered lines to disk.
            sw.Close();
        }
        else
        {
            Debug.Log("No File Found!");
        }
    }

}
