// Stand-in for the game's in-app billing wrapper (the store service): every purchase answers
// unpaid, so nothing is credited.
using UnityEngine.StandIn;

public class InAppStore
{
    public static InAppStore Instance = new InAppStore();

    public void purchaseProduct(int index)
    {
        Engine.Log("InAppStore: purchase of product " + index + " not paid");
    }
}
