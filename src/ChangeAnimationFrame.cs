/*
 * Sends each end-of-frame signal to the player for whichever animation screen is current. A static
 * screen value, set by other code before frames play, picks that player, and the player then
 * advances its own frame.
 */
using UnityEngine;

public class ChangeAnimationFrame : MonoBehaviour
{
    public enum AnimationScreen
    {
        LiveTV,
        NewAnimationEditor,
        AnimationRecordingGif,
        AnimationInfo,
        ShareAnimation,
        FriendSharedAnimation,
        Makeup,
        none
    }
    /// <summary>
    /// Starts as none, so frame signals are ignored until a screen is chosen.
    /// </summary>
    public static AnimationScreen CurrentAnimationScreen = AnimationScreen.none;

    public void AFrameEnded()
    {
        switch (CurrentAnimationScreen)
        {
            case AnimationScreen.LiveTV:
                {
                   
                    PlayAnimation.PlayAnimationScript.ChangeFrame();
                    break;
                }
            case AnimationScreen.NewAnimationEditor:
                {
                    // Frames advance here only while the editor plays the whole animation;
                    // otherwise the signal is dropped.
                    if (AnimationEditor.isPlayingWhole)
                    {
                        AnimationEditor.FrameNo = AnimationEditor.FrameNo + 1;
                        // The counter wraps to 1, not 0, once it reaches the count. With 4 frames,
                        // frame 3 becomes 4, which equals the count, so playback resumes at frame
                        // 1.
                        if (AnimationEditor.FrameNo == AnimationEditor.CurrentAnimationAE.frameAEs.Count)
                        {
                            AnimationEditor.FrameNo = 1;
                        }
                        // Resets the frame buttons before updating them for the new frame number.
                        AnimationEditor.AnimationEditorScript.ResetingFrameBtns();
                        AnimationEditor.AnimationEditorScript.ChangeFrameBtns(AnimationEditor.FrameNo);
                    }
                    break;
                }
            case AnimationScreen.AnimationRecordingGif:
                {
                    PlayGifAnimation.PlayGifAnimationScript.ChangeFrame();
                    break;
                }
            case AnimationScreen.AnimationInfo:
                {
                    PlayAnimationInfo.PlayAnimationInfoScript.ChangeFrame();
                    break;
                }
            case AnimationScreen.ShareAnimation:
                {
                    PlaySharedAnimation.PlaySharedAnimationScript.ChangeFrame();
                    break;
                }
            case AnimationScreen.FriendSharedAnimation:
                {
                    PlayFriendSharedAnimation.PlayFriendSharedAnimationScript.ChangeFrame();
                    break;
                }
            // Makeup, like none, takes no frame action.
            case AnimationScreen.Makeup:
                {
                    break;
                }
                
        }

    }
}
