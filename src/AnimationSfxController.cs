using UnityEngine;
using UnityEngine.UI;

public class AnimationSfxController : MonoBehaviour {

	public enum ActionsName
    {
		Walk_Left_Static,
        Walk_Front_Static,

        //SFX depends on Actor
        Zoom_In_Face,
        Presentation,
        Exercise1,
        Zoom_Out_Face,

        //SFX depends on Camera
        Pan_Faces,
        Hand_Waving,
        Tilt,

        //SFX depends on Camera and Actor
        Hands1,

        //SFX depends on Car
        Car_Moving,

        //SFX depends on Trainer
        WeightLifting,

        //SFX depends on Man1
        Chasing,

        //SFX depends on BackGround
        Far_Away_Football,
        Report1,
        Report2,

        //SFX depends on Ingredients
        Ingredients,

        //SFX depends on Error
        kitchen_On_Fire,
        Pancake,

        //SFX depends on Snake
        Pikaboo,

        //SFX depends on Curtin
        Curtain,

        //SFX depends on Referees Score
        Refrees_Score,

        //SFX depends on Judgement
        Standing_On_Score_Platform,
        
        //SFX depends on Singing
        Playing_Drum,
        Playing_guitar,
        Singing,
        Competition,

        //SFX depends on Pop
        Airplane,

        //SFX depends on Hify
        Throwing,

        //SFX depends on Putting Down
        Take_Out,
    }
    /// <summary>
    /// Serializable so the sound table can be filled in the Inspector; soundPath is picked from the
    /// FMOD event browser.
    /// </summary>
    [System.Serializable]
    public struct ActionSoundName {
        public string name;
        public ActionsName actionName;
        [FMODUnity.EventRef]
        public string soundPath;
    }

    /// <summary>
    /// Each action is looked up by a linear scan, so an action may map to several entries and every
    /// match plays; an action with no entry plays nothing.
    /// </summary>
    public ActionSoundName[] ActionSoundNames;

    public void PlayActionSound(ActionsName actionName)
    {
        for (int i = 0; i < ActionSoundNames.Length; i++)
            if (ActionSoundNames[i].actionName == actionName)
            {
                // A failing one-shot, such as one with an empty or unknown event path, is only
                // logged, so the remaining matching entries still play.
                try
                {
                    FMODUnity.RuntimeManager.PlayOneShot(ActionSoundNames[i].soundPath, default(Vector3));
                }
                catch
                {
                    Debug.Log("!!!___Animation Doesn't have a sound___!!!");
                }
            }
    }
}
