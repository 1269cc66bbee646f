/*
 * Shows a TV programme on the live TV screen frame by frame. A programme holds a list of frames,
 * and each ChangeFrame call draws the frame at FrameNo and then advances FrameNo. A frame consists
 * of the background, the animator state, up to three characters with tools, the title text and an
 * action sound. StartAnimation picks a programme and shows its first frame, and EndAnimation
 * resets the screen to a no-programme picture. OnEnable restarts the current programme from frame
 * 0 when the screen is shown again. The programme, frame counter, playing flag and sound handle
 * are static, so they survive disabling the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAnimation : MonoBehaviour
{
    public static PlayAnimation PlayAnimationScript;

    [Header("UI Elements:")]
    public Animator animator;
    /// <summary>
    /// In the methods here this image is only ever hidden, never shown.
    /// </summary>
    public Image Effect_img;
    public Image Background_img;
    /// <summary>
    /// These arrays are indexed by character slot 0 to 2, so each needs at least three entries.
    /// </summary>
    public GameObject[] Bodys_GO;
    public Image[] MainBodys_img;
    public Image[] Bodys_img;
    public Image[] Tools_img;
    public PersianText Title_txt;


    [Header("Sprite:")]
    public Sprite NoAnimationSprite;

    /// <summary>
    /// Index of the next frame ChangeFrame will show; it grows after each frame and is wrapped to 0
    /// at the start of the next call once it reaches the frame count.
    /// </summary>
    public static int FrameNo;
    public static AnimationAE CurrentAnimationAE;
    public static bool IsAnimationPlaying;                      //This makes sure that error that happens after reenability of gameobject doesnt happen.
    /// <summary>
    /// Handle of the most recently created action sound, kept so the next frame, EndAnimation or
    /// StopLiveTVAnimation can stop it.
    /// </summary>
    public static FMOD.Studio.EventInstance ActionAudioEventInstance;
    FMOD.Studio.ParameterInstance _vocal1_param;
    FMOD.Studio.ParameterInstance _vocal2_param;
    FMOD.Studio.ParameterInstance _vocal3_param;




    private void Awake()
    {
        PlayAnimationScript = this;
    }



    /// <summary>
    /// Makes sure that the state of the animator is not still animating.
    /// </summary>
    private void OnEnable()
    {
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.LiveTV;

        // Forces layer 0 into the state named "Animation State" at once, so the animator does not
        // resume from where it was when the object was disabled.
        animator.Play("Animation State", 0);

        // With no programme ever started nothing more happens; otherwise the programme restarts
        // from frame 0.
        if (CurrentAnimationAE != null)
        {
            FrameNo = 0;
            // If the programme has ended, the animator gets state 1 and the ChangeFrame call below
            // draws nothing, since it does nothing while IsAnimationPlaying is false.
            if (!IsAnimationPlaying)
            {
                animator.SetInteger("Animation State", 1);
            }
            ChangeFrame();
        }
    }



    /// <summary>
    /// It starts the given animation after clicking on each animation button.
    /// </summary>
    public void StartAnimation(AnimationAE animationAE)
    {
        CurrentAnimationAE = animationAE;
        IsAnimationPlaying = true;
        // Shows the first frame at once. FrameNo is not reset here, so a new programme starts
        // where the old counter stands, and wraps only if that reaches its frame count.
        ChangeFrame();
    }




    /// <summary>
    /// Used when you go to the self and go back to the animation.
    /// </summary>
    public void StartCurrentAnimation()
    {
        ChangeFrame();
    }




    public void EndAnimation()
    {
        // Clearing the flag makes later ChangeFrame calls do nothing until StartAnimation runs
        // again; CurrentAnimationAE is kept, so OnEnable still finds it.
        IsAnimationPlaying = false;


        animator.SetInteger("Animation State", 0);

        Background_img.sprite = NoAnimationSprite;

        Effect_img.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            Bodys_GO[i].SetActive(false);
        }

        if (ActionAudioEventInstance != null)
        {
            ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }
        Background_img.color = Color.white;
    }




    /// <summary>
    /// Stops Animation when closing Live_TV
    /// </summary>
    public void StopLiveTVAnimation()
    {
        // Only the sound and the screen marker are reset; IsAnimationPlaying and
        // CurrentAnimationAE are left as they are, so OnEnable can restart the programme later.
        if (ActionAudioEventInstance != null)
        {
            ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }

        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.none;
    }





    /// <summary>
    /// Changes the frames in the current animation. 
    /// </summary>
    public void ChangeFrame()
    {
        if (IsAnimationPlaying)
        {
            // Wraps the counter; with 4 frames, a call with FrameNo 4 shows frame 0. The frame
            // list must not be empty, because the index below is used without a further check.
            if (FrameNo >= CurrentAnimationAE.frameAEs.Count)
            {
                FrameNo = 0;
            }


            //Play animation:

            if (ActionAudioEventInstance != null)
            {
                // The previous frame's sound is stopped before anything new starts, so sounds of
                // consecutive frames do not overlap.
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            }


            //For the frames with the actions:
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex > 0)
            {
                //For the ad:
                if (CurrentAnimationAE.effectIndex == -1)
                {
                    // An ActionIndex above 0 marks an action frame; for effectIndex -1, the
                    // commercial case, the effect image is hidden.
                    Effect_img.gameObject.SetActive(false);
                }


                // Action frames look up the animator integer by ActionIndex and the background
                // sprite by BackGroundIndex in DataHandler tables.
                animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionInteger);



                Background_img.sprite = DataHandler.AnimationElement_BackG[CurrentAnimationAE.frameAEs[FrameNo].BackGroundIndex].ElementSprite;
                // Resets the tint that a non-action frame may have applied.
                Background_img.color = Color.white;


                // No sound is created while AnimationMuter is active; the visuals still update.
                if (AnimationMuter.IsActivated == false)
                { 
                    ActionAudioEventInstance = FMODUnity.RuntimeManager.CreateInstance(DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionAudio.MainAudioClip_EventRef);
                    // The parameter names are crossed: _vocal3_param holds VocalOn_1 and
                    // _vocal1_param holds VocalOn_3.
                    ActionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
                    ActionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
                    ActionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);


                    // Each character slot switches a vocal layer, 1 when its StarActivation is
                    // true and 0 otherwise; StarAEs[0] drives VocalOn_3, StarAEs[1] VocalOn_2 and
                    // StarAEs[2] VocalOn_1.
                    if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[0].StarActivation == true)
                    {
                        _vocal1_param.setValue(1f);
                    }
                    else
                    {
                        _vocal1_param.setValue(0f);
                    }
                    if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[1].StarActivation == true)
                    {
                        _vocal2_param.setValue(1f);
                    }
                    else
                    {
                        _vocal2_param.setValue(0f);
                    }
                    if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[2].StarActivation == true)
                    {
                        _vocal3_param.setValue(1f);
                    }
                    else
                    {
                        _vocal3_param.setValue(0f);
                    }


                    // Starting and then releasing lets FMOD free the instance once it stops, while
                    // the stored handle is still used for stop on the next call.
                    ActionAudioEventInstance.start();
                    ActionAudioEventInstance.release();
                }


                // effectIndex picks the localization key prefix and AnimationAENameIndex its
                // suffix; for example 3 and 2 give TeleNames_Sport_2. Values outside -1 to 5 leave
                // the title unchanged.
                switch (CurrentAnimationAE.effectIndex)
                {
                    case -1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Commercials_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 0:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_News_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Cooking_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 2:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Cartoon_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 3:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Sport_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 4:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Music_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 5:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_GameShow_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;
                }
            }
            else            //for the last frame:
            {
                // Frames with ActionIndex 0 or less pass that index straight to the animator and
                // show a white sprite tinted from AnimationBGTitle_clr by BackgroundColorIndex.
                Effect_img.gameObject.SetActive(false);
                animator.SetInteger("Animation State", CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex);

                Background_img.sprite = DataHandler.DataHandlerScript.AnimationBackGWhite_spt;
                Background_img.color = DataHandler.DataHandlerScript.AnimationBGTitle_clr[CurrentAnimationAE.frameAEs[FrameNo].BackgroundColorIndex];

                // Same title selection as for action frames.
                switch (CurrentAnimationAE.effectIndex)
                {
                    case -1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Commercials_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 0:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_News_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Cooking_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 2:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Cartoon_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 3:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Sport_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 4:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_Music_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;

                    case 5:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText($"TeleNames_GameShow_{CurrentAnimationAE.AnimationAENameIndex}"));
                        break;
                }


                //Make sure no sound is playing:
                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }



            //For all star chars
            for (int i = 0; i < 3; i++)
            {
                // Runs for both kinds of frame: each of the three slots is shown only when its
                // StarActivation is true, so StarAEs needs at least three entries.
                if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarActivation == true)
                {
                    Bodys_GO[i].SetActive(true);

                    // The same character sprite goes to both body images, and only the main one is
                    // resized to the sprite's native size.
                    Bodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].SetNativeSize();

                    // A tool image is shown only for an active character whose ToolActivation is
                    // set.
                    if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolActivation == true)
                    {
                        Tools_img[i].gameObject.SetActive(true);
                        Tools_img[i].sprite = DataHandler.AnimationElements_Tool[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolIndex].ElementSprite;
                    }
                    else
                    {
                        Tools_img[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bodys_GO[i].SetActive(false);
                }
            }


            // Advancing after drawing leaves FrameNo naming the next frame to show.
            FrameNo++;
        }
    }
}
