/*
 * Grants resources and unlocks from key presses and button clicks. M sets coins and gems to fixed
 * values and writes the labels directly; holding X or A acts on every frame the key is down; the
 * two button handlers go through DataHandler's Add methods instead. Holding X adds 20 XP per
 * frame, so 60 frames add 1200.
 */
using UnityEngine;

public class CheatCodes : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            DataHandler.Coins = 1000000000;
            DataHandler.Gems = 1000000;

            DataHandler.CoinsText.text = DataHandler.Coins + "";
            DataHandler.GemsText.text = DataHandler.Gems + "";
        }

        if (Input.GetKey(KeyCode.X))
            DataHandler.AddXP(20);

        if (Input.GetKey(KeyCode.A))
        {
            for (int i = 0; i < DataHandler.AnimationElements_Action.Length; i++)
                DataHandler.AnimationElements_Action[i].IsBought = true;
            for (int i = 0; i < DataHandler.AnimationElements_Star.Length; i++)
                DataHandler.AnimationElements_Star[i].IsBought = true;

            MakeupRoom.MakeupRoomScript.SetAllElementBtns();
        }
    }
    public void XPMaker_onClicked()
    {
        DataHandler.AddXP(100);
    }
    public void MoneyMakerBtn_onClicked()
    {
        DataHandler.AddCoins(1000000000, false);
        DataHandler.AddGems(1000000);
    }
}
