/*
 * Waits until the reward animator leaves the named state on layer 0, then starts the chancy pack's
 * one-by-one reward handout once and disables itself.
 */
using UnityEngine;

public class GiveFirstRewardInChancyPack : MonoBehaviour
{
    public string AnimatorStateName;
    public Animator RewardAnimator;
    public static bool GiveByClick;

    // Update is called once per frame
    void Update()
    {
        if(!RewardAnimator.GetCurrentAnimatorStateInfo(0).IsName(AnimatorStateName))
        {
            ChancyPack.ChancyPackScript.GiveRewardsOneByOne();
            this.enabled = false;
        }
    }
}
