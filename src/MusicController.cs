/*
 * Plays the background music event and sets the volume of the FMOD "SFX/Animations" bus, deriving
 * it from the SFX volume held by MusicAndSFXVolumeMenu. Start creates the music instance and
 * caches its two parameters in statics, so ChangeSnapshotParam depends on Start having run. Other
 * methods fade the animation sounds by scroll position, stop the live animation sound and play
 * one-shot SFX.
 */
using UnityEngine;
using UnityEngine.UI;
using FMOD.Studio;

public class MusicController : MonoBehaviour
{
    public static MusicController Instance;

    [Header("Musics:")]
    [FMODUnity.EventRef]
    public string Musics_EventRef;

    [Header("ScrollViews:")]
    public ScrollRect ReputationScrollRect;
    public ScrollRect LiveScrollRect;

    public Bus AnimationsSoundBus;
    
    [Space]
    [Header("SFXs:")]
    [FMODUnity.EventRef]
    public string ClosePopup_EventRef;
    [FMODUnity.EventRef]
    public string PhoneRingingAgency_EventRef;
    [FMODUnity.EventRef]
    public string ButtonClickSfxEventRef;
    
    public static EventInstance CurrentMusicEventInstance;
    public static ParameterInstance ToSnapshotParam;
    public static ParameterInstance MuteForStudioParam;

    private void Awake()
    {
        Instance = this;
    }    

    void Start()
    {
        // The instance is kept in a static field, so other code can reach the current music
        // without a reference to this object.
        CurrentMusicEventInstance = FMODUnity.RuntimeManager.CreateInstance(Musics_EventRef);
        CurrentMusicEventInstance.start();
        CurrentMusicEventInstance.getParameter("ToSnapshot", out ToSnapshotParam);
        CurrentMusicEventInstance.getParameter("MuteForStudio", out MuteForStudioParam);
        ToSnapshotParam.setValue(0);        
        AnimationsSoundBus = FMODUnity.RuntimeManager.GetBus("bus:/SFX/Animations");
    }

    public void SetReputationAnimVolume()
    {     
        // The volume rises as the view scrolls down. Example: SFX 0.8 at position 0.25 gives 0.8 ×
        // 0.75 = 0.6; at the top, where the position is 1, it is silent.
        AnimationsSoundBus.setVolume(MusicAndSFXVolumeMenu.MusicAndSFXVolumeMenuScript.SFX_Volume * (1 - ReputationScrollRect.verticalNormalizedPosition));
    }

    public void SetLiveAnimVolume()
    {
        // This is the reverse of the reputation view: full at the top, silent at the bottom.
        AnimationsSoundBus.setVolume(MusicAndSFXVolumeMenu.MusicAndSFXVolumeMenuScript.SFX_Volume * LiveScrollRect.verticalNormalizedPosition);
    }

    public void ResetAnimationVolume()
    {
        // Any exception is swallowed, so a failed reset is ignored.
        try
        {
            AnimationsSoundBus.setVolume(MusicAndSFXVolumeMenu.MusicAndSFXVolumeMenuScript.SFX_Volume);
        }
        catch
        {
        }
        
    }

    public void StopLiveAnimSound()
    {
        PlayAnimation.ActionAudioEventInstance.stop(STOP_MODE.IMMEDIATE);
    }

    /// <summary>
    /// Both parameters always receive the same value.
    /// </summary>
    public void ChangeSnapshotParam(int value)
    {
        ToSnapshotParam.setValue(value);
        MuteForStudioParam.setValue(value);
    }

    public void PlayClosePopupSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(ClosePopup_EventRef);
    }

    public void PlayPhoneRinginAgencySound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(PhoneRingingAgency_EventRef);
    }

    public void PlayClickBtnSFX()
    {
        FMODUnity.RuntimeManager.PlayOneShot(ButtonClickSfxEventRef);
    }

}
