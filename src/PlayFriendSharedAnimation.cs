/*
 * Draws a friend's shared animation on a UI panel one frame at a time. Each ChangeFrame call reads
 * the frame at the static FrameNo from FriendsScript.CurrentAnimationAE and sets the animator
 * state, background, title, up to three bodies with tools and the frame's FMOD sound, then
 * advances FrameNo. FrameNo and ActionAudioEventInstance are static, so every user of the panel
 * shares one frame counter and one action sound. MakeNoAnimation and SettingPleaseUpdate put the
 * panel into fixed states with all three bodies hidden. SettingPleaseUpdate also clears
 * FriendsScript.IsFriendAnimPlaying, which makes later ChangeFrame calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PlayFriendSharedAnimation : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awoken instance, so other code can reach the panel without
    /// a reference.
    /// </summary>
    public static PlayFriendSharedAnimation PlayFriendSharedAnimationScript;

    [Header("UI Elements:")]
    public Animator animator;

    public Image Background_img;
    public GameObject[] Bodys_GO;
    public Image[] MainBodys_img;
    public Image[] Bodys_img;
    public Image[] Tools_img;
    public PersianText Title_txt;

    [Header("Sprite:")]
    public Sprite NoSignal_spt;

    /// <summary>
    /// Index of the next frame to draw. After the last frame it equals the frame count, and the
    /// next ChangeFrame call wraps it to 0.
    /// </summary>
    public static int FrameNo;

    /// <summary>
    /// Each ChangeFrame call stops and releases the previous instance before this field can be
    /// given a new one.
    /// </summary>
    public static FMOD.Studio.EventInstance ActionAudioEventInstance;

    FMOD.Studio.ParameterInstance _vocal1_param;
    FMOD.Studio.ParameterInstance _vocal2_param;
    FMOD.Studio.ParameterInstance _vocal3_param;

    private void Awake()
    {
        PlayFriendSharedAnimationScript = this;
    }

    public void MakeNoAnimation()
    {
        // Shows the no-signal picture at full colour with animator state 0 and hides the three
        // body slots; Bodys_GO needs at least three entries.
        Background_img.sprite = NoSignal_spt;
        animator.SetInteger("Animation State", 0);
        Background_img.color = Color.white;

        animator.SetInteger("", 0);

        for (int i = 0; i < 3; i++)
        {
            Bodys_GO[i].SetActive(false);
        }
    }

    public void ChangeFrame()
    {
        // With the flag cleared, the panel stays on the last frame it drew.
        if (FriendsScript.IsFriendAnimPlaying)
        {
            // Wraps only at the exact count. With 4 frames the calls draw 0, 1, 2 and 3, FrameNo
            // reaches 4, and the fifth call resets it to 0. This check has to come before any
            // frame is read, because frameAEs[4] would be out of range.
            if (FrameNo == FriendsScript.CurrentAnimationAE.frameAEs.Count)
            {
                FrameNo = 0;
            }

            //  Action
            if (ActionAudioEventInstance != null)
            {
                // Runs for every frame whichever branch follows, so a frame without an action
                // starts silent.
                ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                ActionAudioEventInstance.release();
            }

            // A positive ActionIndex selects an entry of DataHandler.AnimationElements_Action,
            // which supplies the animator integer and the sound. Zero or less makes a title card,
            // and that index goes to the animator unchanged.
            if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex > 0)
            {
                //  Action animation
                animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionInteger);

                //  Action background
                Background_img.sprite = DataHandler.AnimationElement_BackG[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].BackGroundIndex].ElementSprite;
                Background_img.color = Color.white;

                //  Action music
                ActionAudioEventInstance = FMODUnity.RuntimeManager.CreateInstance(DataHandler.AnimationElements_Action[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex].ActionAudio.MainAudioClip_EventRef);

                // The names cross over: VocalOn_1 is stored in _vocal3_param and VocalOn_3 in
                // _vocal1_param. Below, the first star drives VocalOn_3, the second drives
                // VocalOn_2 and the third drives VocalOn_1.
                ActionAudioEventInstance.getParameter("VocalOn_1", out _vocal3_param);
                ActionAudioEventInstance.getParameter("VocalOn_2", out _vocal2_param);
                ActionAudioEventInstance.getParameter("VocalOn_3", out _vocal1_param);

                // Reads StarAEs[0] to [2], so every action frame needs at least three stars. Each
                // vocal is set to 1 or 0 from its star's activation.
                if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[0].StarActivation)
                {
                    _vocal1_param.setValue(1);
                }
                else
                {
                    _vocal1_param.setValue(0);
                }

                if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[1].StarActivation)
                {
                    _vocal2_param.setValue(1);
                }
                else
                {
                    _vocal2_param.setValue(0);
                }

                if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[2].StarActivation)
                {
                    _vocal3_param.setValue(1);
                }
                else
                {
                    _vocal3_param.setValue(0);
                }

                // Started only after all three vocals are set, so playback begins with those
                // values.
                ActionAudioEventInstance.start();
            }
            else
            {
                animator.SetInteger("Animation State", FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.ActionIndex);
                // Background
                Background_img.sprite = DataHandler.DataHandlerScript.AnimationBackGWhite_spt;
                // Title cards use the plain white sprite, tinted by the frame's
                // BackgroundColorIndex from DataHandler's colour table.
                Background_img.color = DataHandler.DataHandlerScript.AnimationBGTitle_clr[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].BackgroundColorIndex];

                // Title text
                Title_txt.gameObject.SetActive(false);
                Title_txt.color = Color.black;

                // effectIndex picks the programme category, and its key is joined with
                // AnimationAENameIndex. For example, 3 with name index 7 gives TeleNames_Sport_7.
                // A value outside -1 to 5 leaves the earlier title text in place.
                switch (FriendsScript.CurrentAnimationAE.effectIndex)
                {
                    case -1:
                        LocalizationManager.Instance.SetManualText(Title_txt,LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
                        break;

                    case 0:
                        LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_News_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
                        break;

                    case 1:
						LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
						break;

                    case 2:
						LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
						break;

                    case 3:
						LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
						break;

                    case 4:
						LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
						break;

                    case 5:
						LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + FriendsScript.CurrentAnimationAE.AnimationAENameIndex));
						break;
                }

                Title_txt.gameObject.SetActive(true);

                if (ActionAudioEventInstance != null)
                {
                    ActionAudioEventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
                }
            }

            //  Bodys_GroupGO
            for (int i = 0; i < 3; i++)
            {
                // A slot is shown only for an active star. Its body and main body get the same
                // star sprite, and only the main body is resized to the sprite's native size.
                if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarActivation)
                {
                    Bodys_GO[i].SetActive(true);

                    //  Star
                    Bodys_img[i].sprite = DataHandler.AnimationElements_Star[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                    MainBodys_img[i].SetNativeSize();

                    //  Tool
                    if (FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolActivation)
                    {
                        Tools_img[i].gameObject.SetActive(true);
                        Tools_img[i].sprite = DataHandler.AnimationElements_Tool[FriendsScript.CurrentAnimationAE.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolIndex].ElementSprite;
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

            FrameNo++;
        }
    }

    public void SettingPleaseUpdate()
    {
        // Clearing the flag stops further ChangeFrame calls from drawing over this notice.
        FriendsScript.IsFriendAnimPlaying = false;
        //  Action animation
        animator.SetInteger("Animation State", -1);

        //  Background
        Background_img.sprite = DataHandler.DataHandlerScript.PleaseUpdate_spt;
        Background_img.color = Color.white;

        // Title text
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
}
