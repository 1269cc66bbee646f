/*
 * Marks studios as busy. For every entry in Studio.StudioTelecstsList, it hides the normal studio
 * object and shows its busy counterpart. The pass runs once in Start and again on each later
 * enable, and it only switches studios to busy, never back. Studio.PayToFinishStudios is restored
 * from PlayerPrefs in Awake when the key exists.
 */
using FMODUnity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BusyStudioController : MonoBehaviour
{


    public GameObject[] Studios;
    public GameObject[] BusyStudios;

    /// <summary>
    /// Unity calls OnEnable before Start on the first enable, so this flag keeps that first
    /// OnEnable from repeating the pass Start makes.
    /// </summary>
    bool AfterStart;

    private void Awake()
    {
        if(PlayerPrefs.HasKey("PayToFinishStudios"))
        {
            Studio.PayToFinishStudios = DataAccessManager.Deserialize<List<int>>("PayToFinishStudios");
        }
    }
    void Start()
    {
        ControlBusyStudios();
        AfterStart = true;
    }
    private void OnEnable()
    {
        if (AfterStart)
        {
            ControlBusyStudios();
        }
    }
    public void ControlBusyStudios()
    {
        // i holds the list count and j walks it. StudioNumber is 1-based, so studio 3 maps to
        // index 2 of both arrays. Numbers outside 1 to 7 match no branch and are ignored.
        for (int i = Studio.StudioTelecstsList.Count, j = 0; j < i; j++)
        {
            if (Studio.StudioTelecstsList[j].StudioNumber == 1)
            {
                Studios[0].SetActive(false);
                BusyStudios[0].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 2)
            {
                Studios[1].SetActive(false);
                BusyStudios[1].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 3)
            {
                Studios[2].SetActive(false);
                BusyStudios[2].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 4)
            {
                Studios[3].SetActive(false);
                BusyStudios[3].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 5)
            {
                Studios[4].SetActive(false);
                BusyStudios[4].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 6)
            {
                Studios[5].SetActive(false);
                BusyStudios[5].SetActive(true);
            }
            if (Studio.StudioTelecstsList[j].StudioNumber == 7)
            {
                Studios[6].SetActive(false);
                BusyStudios[6].SetActive(true);
            }
        }
    }
}
