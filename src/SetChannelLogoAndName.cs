/*
 * Runs the channel logo picker and the channel name entry. Awake loads the saved logo index and
 * the bought-logo list from PlayerPrefs. Start creates one logo entry per sprite, orders the
 * entries common, rare, then legendary, unlocks the owned ones and shows the current logo in three
 * places. TempLogo holds a pending choice, which AcceptChannelLogo saves and RejectChannelLogo
 * reverts. PausePermision stays false while the name field is being edited.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using PlayFab;
using PlayFab.ClientModels;

public class SetChannelLogoAndName : MonoBehaviour
{
    public static SetChannelLogoAndName SetChannelLogoAndNameScript;

    // Text Fields
    public InputField ChannelNameInputField = null;

    // Images
    public Image PopUpLogo;
    public Image LogoOnTV;
    public static bool PausePermision = true;

    [Header("Stuffs for creation")]
    public GameObject ChannelLogoPrefab;
    public Transform LogosPsarent;

    [Header("Channel Logo")]
    public GameObject SelectSign;
    public Sprite[] AllChanelsLogo;
    /// <summary>
    /// Index into AllChanelsLogo. PlayerPrefs.GetInt returns 0 when the key is missing, so a new
    /// player starts on the first sprite.
    /// </summary>
    public static int ChannelLogoIndex;
    public int[] ListOfCommonLogosIndex;
    public static List<int> CommonList = new List<int>();
    public int[] ListOfRareLogosIndex;
    public static List<int> RareList = new List<int>();
    public int[] ListOfLegendaryLogosIndex;
    public static List<int> LegendaryList = new List<int>();

    /// <summary>
    /// Start indexes these lists by logo index right after it instantiates the prefabs, so by then
    /// they must hold one entry per sprite, in sprite order.
    /// </summary>
    public static List<GameObject> AllLogosLockIcon = new List<GameObject>();
    public static List<GameObject> AllNewIcon = new List<GameObject>();
    public static List<Image> AllLogosLockColor = new List<Image>();

    // Icon Bying
    [HideInInspector]
    public List<int> UnlockedLogosList;
    public static int IconPrice;
    public static int IconToBuy;
    /// <summary>
    /// Logo chosen but not confirmed yet. AcceptChannelLogo makes it the saved logo, and
    /// RejectChannelLogo resets it to ChannelLogoIndex.
    /// </summary>
    public static int TempLogo;

    void Awake()
    {
        SetChannelLogoAndNameScript = this;
        ChannelLogoIndex = PlayerPrefs.GetInt("ChannelLogoIndex");
        // Without the key, UnlockedLogosList keeps the values serialized on the component, and
        // Start treats its first two items as the starting logos.
        if (PlayerPrefs.HasKey("BoughtIconsList"))
            UnlockedLogosList = DataAccessManager.Deserialize<List<int>>("BoughtIconsList");
    }

    void Start()
    {
        // The static list copies let SetChannelLogoUIOreder check a logo's rarity with Contains.
        CommonList = ListOfCommonLogosIndex.ToList();
        RareList = ListOfRareLogosIndex.ToList();
        LegendaryList = ListOfLegendaryLogosIndex.ToList();

        for (int i = 0; i < AllChanelsLogo.Length; i++)
        {
            GameObject icon = Instantiate(ChannelLogoPrefab);
            icon.transform.SetParent(LogosPsarent);
            icon.transform.localScale = Vector3.one;
        }

        // Setup UI Order
        int siblingindex = 0;

        // The entry that holds each lock icon is moved into place by walking the three index
        // arrays in turn; with 3 common and 2 rare logos, the rare entries land at sibling
        // positions 3 and 4.
        for (int i = 0; i < ListOfCommonLogosIndex.Length; i++)
        {
            Transform par = AllLogosLockIcon[ListOfCommonLogosIndex[i]].transform.parent;
            par.SetSiblingIndex(siblingindex);
            siblingindex++;
        }
        for (int i = 0; i < ListOfRareLogosIndex.Length; i++)
        {
            Transform par = AllLogosLockIcon[ListOfRareLogosIndex[i]].transform.parent;
            par.SetSiblingIndex(siblingindex);
            siblingindex++;
        }
        for (int i = 0; i < ListOfLegendaryLogosIndex.Length; i++)
        {
            Transform par = AllLogosLockIcon[ListOfLegendaryLogosIndex[i]].transform.parent;
            par.SetSiblingIndex(siblingindex);
            siblingindex++;
        }

        // Lock CrossIcon
        if (!PlayerPrefs.HasKey("BoughtIconsList"))
        {
            // With no saved purchases, only the first two items of UnlockedLogosList are unlocked,
            // by hiding their lock icons and setting their color to white; the list needs at least
            // two items here.
            AllLogosLockIcon[UnlockedLogosList[0]].SetActive(false);
            AllLogosLockIcon[UnlockedLogosList[1]].SetActive(false);
            AllLogosLockColor[UnlockedLogosList[0]].color = Color.white;
            AllLogosLockColor[UnlockedLogosList[1]].color = Color.white;
        }
        else
        {
            // When purchases are saved, SetChannelLogoUIOreder unlocks them and also moves them to
            // the front.
            SetChannelLogoUIOreder();
        }

        
        PopUpLogo.sprite = AllChanelsLogo[ChannelLogoIndex];
        DataHandler.DataHandlerScript.ChannelLogo_img.sprite = AllChanelsLogo[ChannelLogoIndex];
        LogoOnTV.sprite = AllChanelsLogo[ChannelLogoIndex];
        // Puts the selection marker back as the first child after the reordering above.
        SelectSign.transform.SetAsFirstSibling();
    }


    public void AcceptChannelLogo()
    {
        ChannelLogoIndex = TempLogo;
        PlayerPrefs.SetInt("ChannelLogoIndex", ChannelLogoIndex);
        StatisticsScript.StatisticsScripts.SetPLayerIcon(TempLogo);

        // Special quest 3 is credited whenever a logo is accepted while that quest is active.
        if (QuestsController.SpecialQuestIndex==3 && QuestsController.HasSpecialQuest)
        {
            QuestsController.Add_SpecialQuest();
        }
    }
    public void RejectChannelLogo()
    {
        DataHandler.DataHandlerScript.ChannelLogo_img.sprite = AllChanelsLogo[ChannelLogoIndex];
        PopUpLogo.sprite = AllChanelsLogo[ChannelLogoIndex];
        LogoOnTV.sprite = AllChanelsLogo[ChannelLogoIndex];
        TempLogo = ChannelLogoIndex;
    }



    public void SetChannelName()
    {
        // The same text goes to DataHandler, PlayerPrefs, the on-screen label and the studio's
        // localized text, so all four match.
        DataHandler.ChannelName = ChannelNameInputField.text;
        PlayerPrefs.SetString("ChannelName", DataHandler.ChannelName);
        DataHandler.DataHandlerScript.ChannelName_txt.text = DataHandler.ChannelName;
        LocalizationManager.Instance.SetManualText(Studio.StudioScript.ChannelNameInStudio, DataHandler.ChannelName);
    }

    // When editing of the Text Field begins
    public void BeginingOfChannelNameChange()
    {
        // Any code that reads PausePermision sees false for as long as the field is being edited.
        PausePermision = false;
    }
    // When editing of the Text Field ends
    public void EndOfChannelNameChange()
    {
        if (ChannelNameInputField.text == string.Empty)
        {
            // An empty name is replaced only in the field's text; nothing is stored until
            // SetChannelName runs.
            ChannelNameInputField.text = "Channel Name";
        }
        PausePermision = true;
    }


    /// <summary>
    /// Puts each owned logo at its list position, moves legendary ones to the very front and places
    /// rare ones right after the legendary count so far. Example, owned [5 common, 9 legendary, 7
    /// rare]: 5 goes to 0; 9 goes to 1 and then to first, giving [9,5], with legenIndex 1; 7 goes
    /// to 2 and then to 1, giving [9,7,5].
    /// </summary>
    public void SetChannelLogoUIOreder()
    {
        int legenIndex = 0;

        for (int i = 0; i < UnlockedLogosList.Count; i++)
        {
            AllLogosLockColor[UnlockedLogosList[i]].color = Color.white;
            GameObject lockIcon = AllLogosLockIcon[UnlockedLogosList[i]];
            lockIcon.transform.parent.SetSiblingIndex(i);
            lockIcon.SetActive(false);

            if (LegendaryList.Contains(UnlockedLogosList[i]))
            {
                lockIcon.transform.parent.SetAsFirstSibling();
                legenIndex++;
            }
            else if (RareList.Contains(UnlockedLogosList[i]))
            {
                lockIcon.transform.parent.SetSiblingIndex(legenIndex);
            }
        }
        SelectSign.transform.SetAsFirstSibling();
    }
}
