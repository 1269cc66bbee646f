/*
 * Toggles a shared mute flag and an on-screen indicator; turning mute on also stops the current
 * action sound at once.
 */
using UnityEngine;

public class AnimationMuter : MonoBehaviour {

    public GameObject muteImage;

    public static bool IsActivated;

    // Use this for initialization
    void Start () {
        IsActivated = false;
        muteImage.SetActive(false);
    }
	
	public void MuteAnimation()
    {
        if(!IsActivated)
        {
            IsActivated = true;
            muteImage.SetActive(true);
            if (PlayAnimation.ActionAudioEventInstance != null)
            {
                PlayAnimation.ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            }
        }
        else
        {
            // Unmuting only clears the flag and hides the image; the sound stopped on mute is not
            // restarted.
            IsActivated = false;
            muteImage.SetActive(false);
        }
    }
}
