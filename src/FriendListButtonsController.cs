/*
 * Switches between the Following and Trend tabs by moving the two button transforms to fixed world
 * positions: the chosen one moves to y 2.7, the other to 2.4.
 */
using UnityEngine;

public class FriendListButtonsController : MonoBehaviour
{
    public Transform FollowingButton;
    public Transform TrendButton;

    public void Update()
    {
    }

    //When Following Button is Pressed
    public void SelectFollowing()
    {
        FollowingButton.position = new Vector3(-0.7f, 2.7f, 90);
        TrendButton.position = new Vector3(0.9f, 2.4f, 90);
    }

    //When Trend Button is Pressed
    public void SelectTrend()
    {
        TrendButton.position = new Vector3(0.9f, 2.7f, 90);
        FollowingButton.position = new Vector3(-0.6f, 2.4f, 90);
        // Every call, repeated presses included, reports to QuestsController.Add_WatchTrends.
        QuestsController.Add_WatchTrends();
    }
}
