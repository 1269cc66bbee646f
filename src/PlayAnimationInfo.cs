/*
 * Plays a stored AnimationAE frame by frame in the animation-info popup. OnPopupEnable switches
 * ChangeAnimationFrame to this screen, rewinds to frame 0 and draws it. Each later ChangeFrame
 * call draws FrameNo and advances it, wrapping to the first frame, and EndAnimation returns the
 * screen to LiveTV and stops the sound. The static CurrentAnimationAE must be set before the popup
 * opens, and the share handlers pass it on to DialoguePopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAnimationInfo : MonoBehaviour {
    public static PlayAnimationInfo PlayAnimationInfoScript;

    public Animator animator;

    public Image Effect_img;

    public Image Background_img;

    public GameObject[] Bodys_GO;

    public Image[] MainBodys_img;

    public Image[] Bodys_img;

    public Image[] Tools_img;

    public PersianText Title_txt;

    /// <summary>
    /// Index of the next frame to draw; being static, it is shared by every instance.
    /// </summary>
    public static int FrameNo = 0;

    public static AnimationAE CurrentAnimationAE = null;

    public static bool IsInfoAnimationPlaying = false;

    /// <summary>
    /// The sound of the current action frame; ChangeFrame stops and releases the previous one
    /// before drawing.
    /// </summary>
    public static FMOD.Studio.EventInstance ActionAudioEventInstance;

    /// <summary>
    /// Handles to the vocal parameters of the current sound, refilled for each action frame.
    /// </summary>
    private FMOD.Studio.ParameterInstance _vocal1_param;
    private FMOD.Studio.ParameterInstance _vocal2_param;
    private FMOD.Studio.ParameterInstance _vocal3_param;
    [Header("Popups:")]
    public GameObject dialoguePopup;

    private void Awake()
    {
        PlayAnimationInfoScript = this;
    }
    public void OnPopupEnable()
    {
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.AnimationInfo;
        FrameNo = 0;
        IsInfoAnimationPlaying = true;
        ChangeFrame();
    }



    public void EndAnimation()
    {
        IsInfoAnimationPlaying = false;
        ChangeAnimationFrame.CurrentAnimationScreen = ChangeAnimationFrame.AnimationScreen.LiveTV;
        if (ActionAudioEventInstance != null)
        {
            ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        }
    }

    public void ChangeFrame()
    {
        // The wrap happens before drawing: with 3 frames, successive calls draw 0, 1, 2, 0, 1 and
        // so on.
        if (FrameNo == CurrentAnimationAE.frameAEs.Count)
        {
            FrameNo = 0;
        }

        if (ActionAudioEventInstance != null)
        {
            ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            ActionAudioEventInstance.release();
        }

        #region Background and Action

        // A positive ActionIndex marks an action frame; zero or below shows a title card instead.
        if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex > 0)
        {
            // The effect image is hidden here only for effectIndex -1; otherwise it is left as it
            // was.
            if (CurrentAnimationAE.effectIndex == -1)
            {
                Effect_img.gameObject.SetActive(false);
            }
            animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionInteger);

            Background_img.sprite = DataHandler.AnimationElement_BackG[CurrentAnimationAE.frameAEs[FrameNo].BackGroundIndex].ElementSprite;
            
            // White leaves the background sprite untinted, whereas title cards tint a white
            // sprite.
            Background_img.color = Color.white;


            ActionAudioEventInstance = FMODUnity.RuntimeManager.CreateInstance(DataHandler.AnimationElements_Action[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionAudio.MainAudioClip_EventRef);

            // Star slots map to the parameters in reverse: StarAEs[0] drives VocalOn_3, StarAEs[1]
            // drives VocalOn_2 and StarAEs[2] drives VocalOn_1. Each is set before start, to 1
            // when that star is active and 0 otherwise.
            ActionAudioEventInstance.getParameter("VocalOn_1",out _vocal3_param);
            ActionAudioEventInstance.getParameter("VocalOn_2",out _vocal2_param);
            ActionAudioEventInstance.getParameter("VocalOn_3",out _vocal1_param);
            if(CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[0].StarActivation)
            {
                _vocal1_param.setValue(1);
            }
            else
            {
                _vocal1_param.setValue(0);
            }
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[1].StarActivation)
            {
                _vocal2_param.setValue(1);
            }
            else
            {
                _vocal2_param.setValue(0);
            }
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[2].StarActivation)
            {
                _vocal3_param.setValue(1);
            }
            else
            {
                _vocal3_param.setValue(0);
            }
            ActionAudioEventInstance.start();
        }
        else
        {
            Effect_img.gameObject.SetActive(false);
            // The animator receives the raw ActionIndex here, while action frames use the action's
            // ActionInteger.
            animator.SetInteger("Animation State", CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex);

            Background_img.sprite = DataHandler.DataHandlerScript.AnimationBackGWhite_spt;

            Background_img.color = DataHandler.DataHandlerScript.AnimationBGTitle_clr[CurrentAnimationAE.frameAEs[FrameNo].BackgroundColorIndex];


            // effectIndex picks the localized title key, and the name index is appended:
            // effectIndex 1 with AnimationAENameIndex 2 gives TeleNames_Cooking_2. Values outside
            // -1 to 5 leave the title unchanged.
            switch (CurrentAnimationAE.effectIndex)
            {
                #region Background Setting
                case -1:
                    {

                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_" + CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    }
                case 0:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_News_" + CurrentAnimationAE.AnimationAENameIndex));

                        break;
                    }
                case 1:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    }
                case 2:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    }
                case 3:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + CurrentAnimationAE.AnimationAENameIndex));

                        break;
                    }
                case 4:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + CurrentAnimationAE.AnimationAENameIndex));

                        break;
                    }
                case 5:
                    {
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + CurrentAnimationAE.AnimationAENameIndex));

                        break;
                    }
                    #endregion
            }
            if (ActionAudioEventInstance != null)
            {
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            }
        }

        #endregion

        #region Characters

        // There are three star slots: an inactive star hides its body object, while an active one
        // shows the star sprite on both images, sizes the main image to it, and shows its tool
        // only when the tool is active.
        for (int i = 0; i < 3; i++)
        {
            if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarActivation)
            {
                Bodys_GO[i].SetActive(true);
                Bodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                MainBodys_img[i].SetNativeSize();
                if (CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolActivation)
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

        #endregion

        // Advancing after drawing makes the next call draw the next frame; the wrap check at the
        // top resets it.
        FrameNo++;
    }

    public void OnShareInGameBtnClicked()
    {
        // The in-game share receives the result of AnimationAE.DeepClone, while the social share
        // receives CurrentAnimationAE itself.
        DialoguePopup.SharingAnimation = AnimationAE.DeepClone(CurrentAnimationAE);
        DialoguePopup.action = DialoguePopup.Actions.ShareInGameAnimation;
        dialoguePopup.SetActive(true);
    }

    public void OnShareSocialClicked()
    {
        DialoguePopup.SharingGifAnimation = CurrentAnimationAE;
        // Marks the GIF share as not being in the studio.
        DialoguePopup.IsGifInStudio = false;
        DialoguePopup.action = DialoguePopup.Actions.ShareSocialAnimation;
        dialoguePopup.SetActive(true);
    }
}
