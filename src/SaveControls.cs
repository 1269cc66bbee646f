/*
 * Restores saved booster, investment and equipment state from PlayerPrefs into static fields
 * during Awake. In Start, it reduces active booster timers by the time spent away from the game.
 * Array sizes come from the row counts of the Excel assets. Saved flags are read back only when
 * the key for index 0 exists, so every entry starts false.
 */
using System;
using UnityEngine;

public class SaveControls : MonoBehaviour
{
    public promotes BoosterExcel;
    public Investment InvestmentExcel;
    public EquipmentsExcelLevel1 EquipmentsExcel_Level1;
    public static SaveControls SaveControlsScript;
    private TimeSpan _intervalTimespan;

    private void Awake()
    {
        SaveControlsScript = this;
        // Each missing key falls back to 0, so a first run starts with all booster timers and
        // percentages at zero.
        if (PlayerPrefs.HasKey("GainCoinTimer"))
            BoostersHandler.GainCoinTimer = PlayerPrefs.GetFloat("GainCoinTimer");
        else
            BoostersHandler.GainCoinTimer = 0;

        if (PlayerPrefs.HasKey("GainFanTimer"))
            BoostersHandler.GainFanTimer = PlayerPrefs.GetFloat("GainFanTimer");
        else
            BoostersHandler.GainFanTimer = 0;

        if (PlayerPrefs.HasKey("StudioProductionTimer"))
            BoostersHandler.StudioProductionTimer = PlayerPrefs.GetFloat("StudioProductionTimer");
        else
            BoostersHandler.StudioProductionTimer = 0;

        // Every booster slot is created inactive first, so the array is always full even when
        // nothing has been saved.
        DataHandler.BoosterItems = new BoosterItem[BoosterExcel.dataArray.Length];
        for (int i = 0; i < DataHandler.BoosterItems.Length; i++)
        {
            DataHandler.BoosterItems[i] = new BoosterItem(false);
        }
        // Only the index-0 key is checked. The loop then reads one key per Excel row, assuming the
        // later keys were saved alongside it.
        if (PlayerPrefs.HasKey("BoosterItems" + 0))
        {
            for (int i = 0; i < BoosterExcel.dataArray.Length; i++)
            {
                DataHandler.BoosterItems[i].IsActive = DataAccessManager.Deserialize<bool>("BoosterItems" + i);
            }
        }
        if (PlayerPrefs.HasKey("GainCoinPercentage"))
            PlayTelecast.GainCoinPercentage = PlayerPrefs.GetInt("GainCoinPercentage");
        else
            PlayTelecast.GainCoinPercentage = 0;
        if (PlayerPrefs.HasKey("GainFanPercentage"))
            PlayTelecast.GainFanPercentage = PlayerPrefs.GetInt("GainFanPercentage");
        else
            PlayTelecast.GainFanPercentage = 0;

        if (PlayerPrefs.HasKey("StudioEventTimePercent"))
            Studio.EventTimePercent = PlayerPrefs.GetInt("StudioEventTimePercent");
        else
            Studio.EventTimePercent = 0;

        // Writes the current DataHandler.DailyIncomeInvestment value back to PlayerPrefs; nothing
        // is read from that key here.
        PlayerPrefs.SetInt("DailyIncomeInvestment", DataHandler.DailyIncomeInvestment);
        // Sized from InvestmentExcel so that InvestmentsControl can use the same index into both
        // arrays.
        DataHandler.InvestmentItems = new InvestmentItem[InvestmentExcel.dataArray.Length];
        for (int i = 0; i < DataHandler.InvestmentItems.Length; i++)
        {
            DataHandler.InvestmentItems[i] = new InvestmentItem(false);
        }
        if (PlayerPrefs.HasKey("InvestmentItems" + 0))
        {
            for (int i = 0; i < DataHandler.InvestmentItems.Length; i++)
            {
                DataHandler.InvestmentItems[i].IsBought = DataAccessManager.Deserialize<bool>("InvestmentItems" + i);

            }
        }

        DataHandler.EquipmentItems = new Equipment[EquipmentsExcel_Level1.dataArray.Length];
        for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
        {
            DataHandler.EquipmentItems[i] = new Equipment(0, false);
        }

        // If nothing has been saved, only the first equipment starts owned, at level 1. Every
        // other item stays at level 0 and not bought.
        if (PlayerPrefs.HasKey("EquipmentItemsIsBought" + 0))
        {
            for (int i = 0; i < DataHandler.EquipmentItems.Length; i++)
            {
                DataHandler.EquipmentItems[i].IsBought = DataAccessManager.Deserialize<bool>("EquipmentItemsIsBought" + i);
                DataHandler.EquipmentItems[i].Level = PlayerPrefs.GetInt("EquipmentItemsLevel" + i);
            }
        }
        else
        {
            DataHandler.EquipmentItems[0].Level = 1;
            DataHandler.EquipmentItems[0].IsBought = true;
        }

        if (PlayerPrefs.HasKey("FastForwardSpeedUpdateNo"))
            BuyFastForwardEquip.SpeedUpdateNo = PlayerPrefs.GetInt("FastForwardSpeedUpdateNo");
    }

    /// <summary>
    /// Runs after every Awake, so the booster array is filled by the time it is read here.
    /// DataHandler.TimeFromServer and exitTime are expected to be set already.
    /// </summary>
    void Start()
    {
        DateTime _serverTime = DataHandler.TimeFromServer;
        _intervalTimespan = _serverTime - DataHandler.exitTime;
        // Booster rows 0, 1 and 2 map to the coin, studio production and fan timers. For example,
        // a coin timer of 600 with 250 seconds elapsed becomes 350. Inactive boosters have their
        // timers reset to 0.
        if (DataHandler.BoosterItems[0].IsActive)
            BoostersHandler.GainCoinTimer -= (int)_intervalTimespan.TotalSeconds;
        else
            BoostersHandler.GainCoinTimer = 0;
        if (DataHandler.BoosterItems[1].IsActive)
            BoostersHandler.StudioProductionTimer -= (int)_intervalTimespan.TotalSeconds;
        else
            BoostersHandler.StudioProductionTimer = 0;
        if (DataHandler.BoosterItems[2].IsActive)
            BoostersHandler.GainFanTimer -= (int)_intervalTimespan.TotalSeconds;
        else
            BoostersHandler.GainFanTimer = 0;
    }
}
