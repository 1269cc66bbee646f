/*
 * Replays the animator on a timer: first after firstTimeAnim seconds, then every repeatAnimTime
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommentNotifyIcon : MonoBehaviour {

	public int firstTimeAnim;
	public int repeatAnimTime;
	public Animator animator;

	void Start ()
	{
		// Both ints are used as seconds.
		InvokeRepeating("PlayNotifyAnimation", firstTimeAnim, repeatAnimTime);
	}
	
	void PlayNotifyAnimation ()
	{
		animator.Play(0);
	}
}
