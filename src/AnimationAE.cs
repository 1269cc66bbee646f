/*
 * Holds a serializable animation as a list of frames, each with an action and three stars, plus an
 * effect index, a name index and like and dislike counts. DeepClone copies it through a JSON round
 * trip, and IsAnimElementsInRange checks each stored index against the asset arrays held by
 * DataHandler before the animation is played.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AnimationAE {

    /// <summary>
    /// Highest name index accepted by IsAnimElementsInRange.
    /// </summary>
    public static int MaxAnimationNameIndex = 100;
    public List<FrameAE> frameAEs;
    public int effectIndex;
    public int Likes;
    public int Dislikes;
    public int AnimationAENameIndex;


    /// <summary>
    /// Builds numberOfFrames fresh frames, each already holding an action with three stars, so no
    /// nested field starts null.
    /// </summary>
    public AnimationAE(int numberOfFrames) {
        frameAEs = new List<FrameAE>();
        for (int i = 0; i < numberOfFrames; i++) {
            frameAEs.Add(new FrameAE());
        }//for
        Likes = 0;
        Dislikes = 0;
    }

    public static AnimationAE DeepClone(AnimationAE obj) {
        if (obj == null) {
            return null;
        }
        // A JSON round trip gives a new object graph for the serialized fields; null input gives
        // null.
        return JsonUtility.FromJson<AnimationAE>(JsonUtility.ToJson(obj));
    }


    /// <summary>
    /// Returns false at the first index beyond its asset array, and true only when every frame and
    /// star passes.
    /// </summary>
    public static bool IsAnimElementsInRange(AnimationAE animation) {

        // Rejects any effect index above 5.
        if (animation.effectIndex != 0 &&
            animation.effectIndex != -1    &&     //flag
            animation.effectIndex > 5) {
            Debug.Log("Player has a lower version and can't play this animation.");
            return false;
        }

        if (animation.AnimationAENameIndex > MaxAnimationNameIndex) {
            Debug.Log("Player has a lower version and can't play this animation.");
            return false;
        }


        for (int i = 0; i < animation.frameAEs.Count; i++) {

            // −1 skips the background check; any other background index must be below the sprite
            // count.
            if (animation.frameAEs[i].BackGroundIndex != -1 &&     //flag
                animation.frameAEs[i].BackGroundIndex >= DataHandler.DataHandlerScript.AnimationBackG_spt.Length) {
                Debug.Log("Player has a lower version and can't play this animation.");
                return false;
            }

            if (animation.frameAEs[i].BackgroundColorIndex >= DataHandler.DataHandlerScript.AnimationBGTitle_clr.Length) {
                Debug.Log("Player has a lower version and can't play this animation.");
                return false;
            }

            // Positive action indexes point into the action clips, while zero or negative ones
            // point into the title and credit clips by their magnitude: −3 passes when there are
            // at least 3 such clips.
            if (animation.frameAEs[i].ActionAE.ActionIndex > 0) {
                if (animation.frameAEs[i].ActionAE.ActionIndex >= DataHandler.DataHandlerScript.AnimationAction_clips.Length) {
                    Debug.Log("Player has a lower version and can't play this animation.");
                    return false;
                }
            }
            else {
                if (-animation.frameAEs[i].ActionAE.ActionIndex > DataHandler.DataHandlerScript.AnimationAction_TitlesCredits_clips.Length) {
                    Debug.Log("Player has a lower version and can't play this animation.");
                    return false;
                }
            }


            // Each star's star and tool indexes must both be within their sprite arrays.
            for (int j = 0; j < animation.frameAEs[i].ActionAE.StarAEs.Length; j++) {
                if (animation.frameAEs[i].ActionAE.StarAEs[j].StarIndex >= DataHandler.DataHandlerScript.AnimationStars_spt.Length) {
                    Debug.Log("Player has a lower version and can't play this animation.");
                    return false;
                }

                if (animation.frameAEs[i].ActionAE.StarAEs[j].ToolIndex >= DataHandler.DataHandlerScript.AnimationTools_spt.Length) {
                    Debug.Log("Player has a lower version and can't play this animation.");
                    return false;
                }
            }//for

        }//for

        Debug.Log("Player can play this animation. Has the right elements and game version.");
        return true;
    }//func

}//class
