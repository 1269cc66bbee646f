/*
 * Loops a shared animation as a preview, one frame per call. Frames come from a static animation
 * held by the dialogue popup, and element data from the data handler's static tables.
 * StartAnimation resets the counter and shows the first frame; each later ChangeFrame call shows
 * the frame at the counter, then advances it, wrapping at the frame count. A frame sets the
 * animator state, the background, an optional title and up to three characters with optional
 * tools.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayGifAnimation : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts can call this instance without a reference; the last instance
    /// to wake replaces earlier ones.
    /// </summary>
    public static PlayGifAnimation PlayGifAnimationScript;
    public Animator animator;
    public Image Background_img;
    public GameObject[] Bodys_GO;
    public Image[] MainBodys_img;
    public Image[] Bodys_img;
    public Image[] Tools_img;
    public PersianText Title_txt;

    /// <summary>
    /// Index of the next frame to show, not the one on screen.
    /// </summary>
    public static int FrameNo;

    private void Awake()
    {
        PlayGifAnimationScript = this;
    }

    public void StartAnimation()
    {
        FrameNo = 0;
        ChangeFrame();
       

    }
    

    public void ChangeFrame()
    {
        // The wrap is checked before indexing. With 3 frames, calls show 0, 1 and 2; the fourth
        // call finds the counter at 3, resets it and shows frame 0.
        if (FrameNo == DialoguePopup.SharingGifAnimation.frameAEs.Count)
        {
            FrameNo = 0;
        }
        // A positive action index uses that action's animator value and background sprite. Zero or
        // below is passed straight to the animator and gets a plain tinted background with a
        // title.
        if (DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.ActionIndex > 0)
        {

            animator.SetInteger("Animation State", DataHandler.AnimationElements_Action[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.ActionIndex].ActionInteger);
            
            Background_img.sprite = DataHandler.AnimationElement_BackG[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].BackGroundIndex].ElementSprite;
            Background_img.color = Color.white;
        }
        else
        {
            animator.SetInteger("Animation State", DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.ActionIndex);
            Background_img.sprite = DataHandler.DataHandlerScript.AnimationBackGWhite_spt;
            Background_img.color = DataHandler.DataHandlerScript.AnimationBGTitle_clr[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].BackgroundColorIndex];
            // The title is hidden while its text is replaced, then shown again. For an effect
            // index outside -1 to 5 it reappears with its previous text. Frames taking the other
            // branch leave the title as the last frame set it.
            Title_txt.gameObject.SetActive(false);
            switch (DialoguePopup.SharingGifAnimation.effectIndex)
            {
                case -1: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Commercials_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 0: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_News_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 1: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cooking_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 2: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Cartoon_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 3: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Sport_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 4: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_Music_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
                case 5: LocalizationManager.Instance.SetManualText(Title_txt, LocalizationManager.Instance.GetExcelText("TeleNames_GameShow_" + DialoguePopup.SharingGifAnimation.AnimationAENameIndex)); break;
            }
            Title_txt.gameObject.SetActive(true);

        }

        // Always walks three character slots, so each frame's star list and every image array need
        // at least three entries.
        for (int i = 0; i < 3; i++)
        {
            if (DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.StarAEs[i].StarActivation)
            {
                Bodys_GO[i].SetActive(true);
                Bodys_img[i].sprite = DataHandler.AnimationElements_Star[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                MainBodys_img[i].sprite = DataHandler.AnimationElements_Star[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.StarAEs[i].StarIndex].ElementSprite;
                // Only the main image is resized to its sprite's native size; the other body image
                // keeps its layout size.
                MainBodys_img[i].SetNativeSize();
                if (DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolActivation)
                {

                    Tools_img[i].gameObject.SetActive(true);
                    Tools_img[i].sprite = DataHandler.AnimationElements_Tool[DialoguePopup.SharingGifAnimation.frameAEs[FrameNo].ActionAE.StarAEs[i].ToolIndex].ElementSprite;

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

        FrameNo = FrameNo + 1;
        
    }



}
