using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A viewer comment button: each tap pays a random number of coins once and then hides the button.
/// </summary>
public class CommentBTN : MonoBehaviour
{
	public void GainCoin()
	{
		Comments.CommentsScript.PlayClickCommentSound();
		//Analytic|Send data
		SendAnalytics.Instance.ClaimedAComment();
		//gainCoins
		int randomCoinGainer = UnityEngine.Random.Range(Comments.CommentsScript.minGainCoin, Comments.CommentsScript.maxGainCoin);
		DataHandler.AddCoins(randomCoinGainer, true);      //raised coin by commentClick
		DataHandler.PlayCoinGainingSFX();
		//move coinParent to commentBTN position
		CoinsParentBehaviour.CoinsAndFansParent.position = this.transform.parent.position;
		//Decrease comment
		Comments.CommentsNo--;
		//add questCase
		QuestsController.Add_CommentClick();

		//Yesterday comments
		if (this.gameObject.transform.parent.parent.tag == "Yesterday_Parent")
		{
			//start coinsparentBehaviour
			CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, randomCoinGainer, 0, Comments.CommentsScript.maxGainCoin);
			//Decrease yesterday commentNo
			Comments.YesterdayCommentsNo--;
			//check notify icon activation
			Comments.CommentsScript.CheckNotifyIconActivation();
		}
		else
		{
			//start coinsparentBehaviour
			CoinsParentBehaviour.CoinsParentBehaviourScript.StartCoinsAndFanBehaviour(true, 0, randomCoinGainer, 0, Comments.CommentsScript.maxGainCoin);
		}
		//deactive commentBTN object
		gameObject.SetActive(false);
	}
}
