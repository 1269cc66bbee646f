/*
 * Keeps the music and SFX volumes of the FMOD "Music" and "SFX" buses in sync with two sliders.
 * Awake loads the saved values, applies them and exposes itself through a static field;
 * MusicController reads SFX_Volume from that instance. On quit it sends analytics for volumes the
 * player lowered and saves both values.
 */
using UnityEngine;
using UnityEngine.UI;
using FMOD.Studio;

public class MusicAndSFXVolumeMenu : MonoBehaviour
{
    public static MusicAndSFXVolumeMenu MusicAndSFXVolumeMenuScript;
    public AudioSource MusicAudioSource;
    public Slider SFXSlider;
    public Slider MusicSlider;
    public float SFX_Volume;
    public float Music_Volume;
    public static Bus MusicBus;
    public static Bus SFXBus;
    bool ChangedMusic;
    bool ChangedSFX;
    private void Awake()
    {
        MusicAndSFXVolumeMenuScript = this;
        MusicBus = FMODUnity.RuntimeManager.GetBus("bus:/Music");
        SFXBus = FMODUnity.RuntimeManager.GetBus("bus:/SFX");
        ChangedMusic = false;
        ChangedSFX = false;
        // GetFloat returns 0 for a key that was never saved, so both buses start silent on a first
        // run.
        SFXSlider.value = PlayerPrefs.GetFloat("SFXVolume");
        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        SFX_Volume = SFXSlider.value;
        Music_Volume = MusicSlider.value;
        MusicBus.setVolume(MusicSlider.value);
        SFXBus.setVolume(SFXSlider.value);
    }

    public void ChangeMusicVolume()
    {
        MusicBus.setVolume(MusicSlider.value);
        Music_Volume = MusicSlider.value;
        ChangedMusic = true;
    }

    public void ChangeSFXVolume()
    {
        SFXBus.setVolume(SFXSlider.value);
        SFX_Volume = SFXSlider.value;
        ChangedSFX = true;        
    }

    public void OnApplicationQuit()
    {
        // An analytics event is sent only for a slider the player actually moved in this session
        // that ends below 0.3.
        if (ChangedMusic && MusicSlider.value < 0.3f)
        {
            SendAnalytics.Instance.SetMusicVolumeToLow();
        }

        if (ChangedSFX && SFXSlider.value < 0.3f)
        {
            SendAnalytics.Instance.SetSoundVolumeToLow();
        }

        PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
        PlayerPrefs.SetFloat("SFXVolume", SFXSlider.value);
    }

}
