/*
 * Plays a shared animation frame by frame on a UI screen, reading the current animation from
 * ShareVoteAnimation and resolving its sprites, colours and audio through DataHandler. Each
 * ChangeFrame call shows the frame at the static FrameNo and then advances it, wrapping to the
 * first frame at the end of the list. A frame with a positive action index drives the animator and
 * starts an FMOD event. Any other frame shows a coloured background with a localized title.
 * MakeNoAnimation and SettingPleaseUpdate put the screen into fixed states, and
 * SettingPleaseUpdate also clears the playing flag, so later ChangeFrame calls do nothing.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using FMODUnity;
using FMOD.Studio;

public class PlaySharedAnimation : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Static handle to the instance, set in Awake, so other code can reach this screen without a
    /// reference. If several instances exist, the last one to wake wins.
    /// </summary>
    public static PlaySharedAnimation PlaySharedAnimationScript;

    [Header("UI Elements:")]
    public Animator animator;
    public Image Background_img;

    /// <summary>
    /// Parallel arrays indexed by star slot 0 to 2, which matches the three StarAEs read per frame.
    /// Each array needs at least three entries.
    /// </summary>
    public GameObject[] Bodys_GO;
    public Image[] MainBodys_img;
    public Image[] Bodys_img;
    public Image[] Tools_img;
    public PersianText Title_txt;

    [Header("Sprite:")]
    public Sprite NoSignal_spt;

    /// <summary>
    /// Index of the next frame to show. It is static, so its position is shared by every instance
    /// and kept between calls.
    /// </summary>
    public static int FrameNo;

    /// <summary>
    /// Static, so a sound started for one frame can still be stopped by the next frame or by
    /// SettingPleaseUpdate.
    /// </summary>
    public static EventInstance ActionAudioEventInstance;
    ParameterInstance _vocal1_param;
    ParameterInstance _vocal2_param;
    ParameterInstance _vocal3_param;


    #endregion

    #region Unity Behaviours

    private void Awake()
    {
        PlaySharedAnimationScript = this;
    }

    #endregion

    #region Video Main Behaviours

    /// <summary>
    /// Shows the no-signal sprite at full colour, sets the animator to state 0 and hides all three
    /// star slots.
    /// </summary>
    public void MakeNoAnimation()
    {
        Background_img.sprite = NoSignal_spt;

        animator.SetInteger("Animation State", 0);
        Background_img.color = Color.white;
        animator.SetInteger("", 0);

        for (int i = 0; i < 3; i++)
        {
            Bodys_GO[i].SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing unless a shared animation is flagged as playing, so the playing flag has to be
    /// set before frames can advance.
    /// </summary>
    public void ChangeFrame()
    {
        if (ShareVoteAnimation.IsSharedAnimationPlaying)
        {
            // Wraps before indexing rather than after incrementing. With four frames, FrameNo 4
            // becomes 0, frame 0 is shown, and FrameNo ends at 1.
            if (FrameNo >= ShareVoteAnimation.CurrentAnimationAE.frameAEs.Count)
            {
                FrameNo = 0;
            }

            // Stops and releases the previous frame's sound before any new one is created, so
            // sounds from consecutive frames do not overlap.
            if (ActionAudioEventInstance != null)
            {
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                ActionAudioEventInstance.release();
            }

            // A positive action index selects an animated action with its own background sprite
            // and sound. Zero or less falls through to the title-card branch.
            if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex > 0)
            {
                animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionInteger);
                Background_img.sprite = DataHandler.AnimationElement_BackG[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].BackGroundIndex].ElementSprite;
                Background_img.color = Color.white;

                ActionAudioEventInstance = RuntimeManager.CreateInstance((DataHandler.AnimationElements_Action[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionAudio.MainAudioClip_EventRef));
                // The parameter names are mapped in reverse order: "VocalOn_1" is read into
                // _vocal3_param and "VocalOn_3" into _vocal1_param. As a result, star slot 0
                // drives "VocalOn_3" and star slot 2 drives "VocalOn_1".
                ActionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
                ActionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
                ActionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);

                // Each vocal parameter is set to 1 when its star slot is active and to 0
                // otherwise, before the event starts.
                if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[0].StarActivation)
                {
                    _vocal1_param.setValue(1);
                }
                else
                {
                    _vocal1_param.setValue(0);
                }

                if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[1].StarActivation)
                {
                    _vocal2_param.setValue(1);
                }
                else
                {
                    _vocal2_param.setValue(0);
                }
                if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[2].StarActivation)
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
                // The action index itself, zero or negative here, is passed straight to the
                // animator as the state.
                animator.SetInteger("Animation State", ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex);
                Background_img.sprite = DataHandler.DataHandlerScript.AnimationBackGWhite_spt;
                Background_img.color = DataHandler.DataHandlerScript.AnimationBGTitle_clr[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].BackgroundColorIndex];

                Title_txt.color = Color.black;
                // The title is hidden while its text changes and is shown again afterwards, even
                // when no case matches.
                Title_txt.gameObject.SetActive(false);
                // effectIndex picks a key prefix, and the animation's name index is appended to
                // it. For example, effectIndex 3 with name index 7 looks up "TeleNames_Sport_7".
                // Any other value leaves the previous text in place.
                switch (ShareVoteAnimation.CurrentAnimationAE.effectIndex)
                {
                    case -1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 0:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_News_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 1:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 2:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 3:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 4:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    case 5:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + ShareVoteAnimation.CurrentAnimationAE.AnimationAENameIndex));
                        break;
                    default:
                        break;
                }
                Title_txt.gameObject.SetActive(true);

                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }


            // This runs in both branches. An active star gets its sprite on both body images, and
            // the main image is resized to the sprite's native size. Its tool image is shown only
            // when the tool is active.
            for (int i = 0; i < 3; i++)
            {
                if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarActivation)
                {
                    Bodys_GO[i].SetActive(true);
                    Bodys_img[i].sprite = DataHandler.AnimationElements_Star[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].SetNativeSize();

                    if (ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolActivation)
                    {
                        Tools_img[i].gameObject.SetActive(true);
                        Tools_img[i].sprite = DataHandler.AnimationElements_Tool[ShareVoteAnimation.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolIndex].ElementSprite;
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

            // Advanced after the frame is drawn, so the next call shows the following frame.
            FrameNo++;
        }
    }

    /// <summary>
    /// Shows the please-update screen. It stops playback by clearing the shared flag, sets the
    /// animator to state -1, shows a white localized title and hides all three star slots.
    /// </summary>
    public void SettingPleaseUpdate()
    {
        ShareVoteAnimation.IsSharedAnimationPlaying = false;
        animator.SetInteger("Animation State", -1);
        Background_img.sprite = DataHandler.DataHandlerScript.PleaseUpdate_spt;
        Background_img.color = Color.white;
        Title_txt.gameObject.SetActive(true);
        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetCodeText("Please_Update_animation"));
        Title_txt.color = Color.white;
        if (ActionAudioEventInstance != null)
        {
            ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        }

        Bodys_GO[0].SetActive(false);
        Bodys_GO[1].SetActive(false);
        Bodys_GO[2].SetActive(false);
    }

    #endregion

}
