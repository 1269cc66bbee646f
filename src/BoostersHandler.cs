/*
 * Counts down the three booster timers by frame time in seconds while their
 * DataHandler.BoosterItems entry is active. When a timer reaches zero, it resets the matching
 * effect percentage to 0 and marks the booster inactive. Index 0 is coin gain, 1 is studio
 * production and 2 is fan gain, the same order BoostersControl uses.
 */
using UnityEngine;

public class BoostersHandler : MonoBehaviour {
    /// <summary>
    /// Seconds remaining, written by BoostersControl when a booster is bought.
    /// </summary>
    public static float GainFanTimer, GainCoinTimer, StudioProductionTimer;

    private void Update () {
        if (DataHandler.BoosterItems[0].IsActive) {
            GainCoinTimer -= Time.deltaTime;
            if (GainCoinTimer <= 0f) {
                PlayTelecast.GainCoinPercentage = 0;
                DataHandler.BoosterItems[0].IsActive = false;
            }
        }

        if (DataHandler.BoosterItems[1].IsActive) {
            StudioProductionTimer -= Time.deltaTime;
            if (StudioProductionTimer <= 0f) {
                Studio.EventTimePercent = 0;
                DataHandler.BoosterItems[1].IsActive = false;
            }
        }

        if (DataHandler.BoosterItems[2].IsActive) {
            GainFanTimer -= Time.deltaTime;
            if (GainFanTimer <= 0f) {
                PlayTelecast.GainFanPercentage = 0;
                DataHandler.BoosterItems[2].IsActive = false;
            }
        }
    }
}
