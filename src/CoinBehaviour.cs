/*
 * One pooled coin, gem or fan flies from the shared parent to its target: for its first 0.2
 * seconds it drifts along a random offset, then it travels in a straight line toward the target
 * until it reaches the target's height. It then deactivates itself, and OnDisable returns it to
 * its pool in CoinsParentBehaviour, also starting the coin or gem particle system. An object with
 * neither IsCoin nor IsGem set is treated as a fan.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoinBehaviour : MonoBehaviour
{
    public bool IsCoin;
    public bool IsGem;
    /// <summary>
    /// Seconds since the object was enabled; OnDisable sets it back to 0 so each reuse runs both
    /// phases again.
    /// </summary>
    private float Timer;
    private float FirstPartSpeed = 10;
    private float SecondPartSpeed = 10;
    private Vector2 InstantiatePosition;
    private Vector3 FinalPosition;
    private bool StartSecondPart;
    /// <summary>
    /// Start point of the second phase. Direction is measured from this fixed point rather than
    /// from the current position, while the target's position is read every frame.
    /// </summary>
    private Vector3 LastPositionInPartOne;
    private Transform FinalDestination;

    void OnEnable()
    {

        // Rand can be negative, which points the offset the opposite way from theta.
        float Rand = UnityEngine.Random.Range(-CoinsParentBehaviour.RadiusOfCoins, CoinsParentBehaviour.RadiusOfCoins); //Radom point in circle
        float theta = UnityEngine.Random.Range(0, 360); //Angle of Radom Point

        if(IsCoin || IsGem)
        {
            FinalDestination = CoinsParentBehaviour.CoinsParentBehaviourScript.CoinFinalDestination;
        }
        else
        {
            FinalDestination = CoinsParentBehaviour.CoinsParentBehaviourScript.FanFinalDestination;
        }

        transform.position = CoinsParentBehaviour.CoinsAndFansParent.position;

        // OnDisable restores 10, so the speed for one flight ends up between 9.75 and 11 instead
        // of adding up over reuses.
        SecondPartSpeed += UnityEngine.Random.Range(-0.25f, 1f);

        // The x and y values are a random offset only, and the result is used as a velocity
        // in Translate.
        InstantiatePosition = new Vector3(Rand * Mathf.Cos(theta), Rand * Mathf.Sin(theta));

    }


    void Update()
    {
        Timer += Time.deltaTime;

        if (Timer <= 0.2f)
        {
            transform.Translate(InstantiatePosition * Time.deltaTime * FirstPartSpeed);
        }
        else
        {
            if (StartSecondPart)
            {
                transform.Translate((FinalDestination.position - LastPositionInPartOne).normalized * Time.deltaTime * SecondPartSpeed);
            }
            else
            {
                // The frame that switches phases only records the start point and does not move
                // the object.
                StartSecondPart = true;
                LastPositionInPartOne = transform.position;
            }
        }

        // Only the y coordinate is compared, so the object is finished at or above the target's
        // height whatever its x, and this check also applies during the first phase.
        if (transform.position.y >= FinalDestination.position.y)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the flight fields for the next OnEnable and moves the object from the UnAvailable
    /// list back to the Available list so CoinsParentBehaviour can spawn it again. Play is called
    /// only when the system isn't already playing, so several arrivals in a row don't restart it.
    /// </summary>
    void OnDisable()
    {
        SecondPartSpeed = 10;
        Timer = 0;
        StartSecondPart = false;
        if (IsCoin)
        {
            if(!DataHandler.CoinsParticleSystem.isPlaying)
            {
                DataHandler.CoinsParticleSystem.Play();
            }
            
            CoinsParentBehaviour.UnAvailableCoins.Remove(this.gameObject);
            CoinsParentBehaviour.AvailableCoins.Add(this.gameObject);
        }
        else if(IsGem)
        {
            if(!DataHandler.GemsParticleSystem.isPlaying)
            {
                DataHandler.GemsParticleSystem.Play();
            }
            
            CoinsParentBehaviour.UnAvailableGems.Remove(this.gameObject);
            CoinsParentBehaviour.AvailableGems.Add(this.gameObject);
        }
        else
        {
            CoinsParentBehaviour.UnAvailableFans.Remove(this.gameObject);
            CoinsParentBehaviour.AvailableFans.Add(this.gameObject);
        }
    }
}
