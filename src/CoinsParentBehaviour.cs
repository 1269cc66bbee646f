/*
 * Holds static pools of coin, fan and gem objects: Awake fills the Available lists from the
 * inspector arrays and publishes this instance and its transform as the spawn origin. The start
 * methods activate objects from the front of an Available list and move them to the matching
 * UnAvailable list, and CoinBehaviour moves each one back when it deactivates. The number spawned
 * scales with the amount awarded relative to its maximum and is limited by what is left in the
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinsParentBehaviour : MonoBehaviour
{

    /// <summary>
    /// Spawn origin; every CoinBehaviour moves itself here in OnEnable.
    /// </summary>
    public static Transform CoinsAndFansParent;
    /// <summary>
    /// Bound for the random first-phase offset that CoinBehaviour picks for each object.
    /// </summary>
    public static float RadiusOfCoins = 0.5f;
    public static List<GameObject> AvailableCoins = new List<GameObject>();
    public static List<GameObject> UnAvailableCoins = new List<GameObject>();
    public static List<GameObject> AvailableFans = new List<GameObject>();
    public static List<GameObject> UnAvailableFans = new List<GameObject>();
    public static List<GameObject> AvailableGems = new List<GameObject>();
    public static List<GameObject> UnAvailableGems = new List<GameObject>();
    public static CoinsParentBehaviour CoinsParentBehaviourScript;
    public Transform CoinFinalDestination;
    public Transform FanFinalDestination;
    public GameObject[] AllCoins;
    public GameObject[] AllFans;
    public GameObject[] AllGems;
    void Awake()
    {
        CoinsParentBehaviourScript = this;

        for (int i = 0; i < AllCoins.Length; i++)
        {
            AvailableCoins.Add(AllCoins[i]);
        }

        for (int i = 0; i < AllFans.Length; i++)
        {
            AvailableFans.Add(AllFans[i]);
        }

        for (int i = 0; i < AllGems.Length; i++)
        {
            AvailableGems.Add(AllGems[i]);
        }

        CoinsAndFansParent = this.gameObject.transform;
    }

    /// <summary>
    /// Spawns ceil(Coins*10/MaxCoin) coins, at most the pool size: Coins 37 with MaxCoin 100 gives
    /// 370/100 = 3.7, so 4 coins; Coins equal to MaxCoin gives 10. Fans use the same formula with
    /// Fans and MaxFan.
    /// </summary>
    public void StartCoinsAndFanBehaviour(bool DontShowFan,int Fans, int Coins, int MaxFan, int MaxCoin)
    {

        // When MaxCoin is 0 the bound becomes infinite or NaN: with Coins > 0 the whole pool is
        // spawned, and with Coins = 0 nothing is.
        for (int i = 0; i < Mathf.Ceil((float)(Coins*10) / (float)MaxCoin) && AvailableCoins.Count > 0; i++)
        {
            if (AvailableCoins.Count > 0)
            {
                GameObject tempGo = AvailableCoins[0];
                // Activation runs CoinBehaviour.OnEnable, which places the object at the origin
                // and picks its random path.
                tempGo.SetActive(true);
                AvailableCoins.RemoveAt(0);
                UnAvailableCoins.Add(tempGo);
            }
        }
        // DontShowFan skips only the fans; the coins above have already been spawned.
        if (!DontShowFan)
        {
            for (int i = 0; i < Mathf.Ceil((float) (Fans*10) / (float) MaxFan) && AvailableFans.Count > 0; i++)
            {
                if (AvailableFans.Count > 0)
                {
                    GameObject tempGo = AvailableFans[0];
                    tempGo.SetActive(true);
                    AvailableFans.RemoveAt(0);
                    UnAvailableFans.Add(tempGo);
                }
            }
        }
    }


    /// <summary>
    /// Same formula as for coins: Gem 5 with MaxGem 20 gives 50/20 = 2.5, so 3 gems, as long as the
    /// pool still holds them.
    /// </summary>
    public void StartGemBehavior(int Gem, int MaxGem)
    {

         for(int i = 0; i < Mathf.Ceil((float) (Gem * 10) / (float) MaxGem) && AvailableGems.Count > 0; i++)
         {
            if(AvailableGems.Count > 0)
            {
                GameObject tempGo = AvailableGems[0];
                tempGo.SetActive(true);
                AvailableGems.RemoveAt(0);
                UnAvailableGems.Add(tempGo);
            }
         }
        
    }


}
