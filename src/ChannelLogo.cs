/*
 * Each logo tile registers itself in the shared static lists of SetChannelLogoAndName during Awake
 * and takes its index from the list's size at that moment, so a tile's index follows the order in
 * which tiles wake. The index picks the tile's sprite and rarity color, and SetThisIcon uses it to
 * make an unlocked logo the pending choice and to show it on several images.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelLogo : MonoBehaviour
{

    public Image IconImege;
    public Image RarityColor;
    public GameObject LockGameObject;
    public Image LockMask;
    public GameObject NewIcon;
    /// <summary>
    /// Zero-based position among the tiles. The lock-icon, lock-mask and new-icon lists are all
    /// appended in the same Awake, so this index addresses the same tile in each of them.
    /// </summary>
    private int IconNumber;

    void Awake()
    {

        // Reading Count before Add gives a zero-based index: with 3 lock icons already listed,
        // this tile gets 3 and becomes the fourth entry.
        IconNumber = SetChannelLogoAndName.AllLogosLockIcon.Count;
        SetChannelLogoAndName.AllLogosLockIcon.Add(LockGameObject);


        IconImege.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[IconNumber];
        SetChannelLogoAndName.AllLogosLockColor.Add(LockMask);

        SetChannelLogoAndName.AllNewIcon.Add(NewIcon);

        // An index in none of the three rarity lists leaves RarityColor at its existing color.
        if(SetChannelLogoAndName.CommonList.Contains(IconNumber))
        {
            RarityColor.color = ChancyPack.ChancyPackScript.CommonColor;
        }
        else if(SetChannelLogoAndName.RareList.Contains(IconNumber))
        {
            RarityColor.color = ChancyPack.ChancyPackScript.RareColor;
        }
        else if(SetChannelLogoAndName.LegendaryList.Contains(IconNumber))
        {
            RarityColor.color = ChancyPack.ChancyPackScript.LegendaryColor;
        }
    }


    public void SetThisIcon()
    {
        // Clicks on logos not in UnlockedLogosList do nothing; a selection is stored in TempLogo,
        // not in ChannelLogoIndex.
        if(SetChannelLogoAndName.SetChannelLogoAndNameScript.UnlockedLogosList.Contains(IconNumber))
        {
            NewIcon.SetActive(false);
            SetChannelLogoAndName.SetChannelLogoAndNameScript.SelectSign.transform.position = transform.position;
            SetChannelLogoAndName.TempLogo = IconNumber;
            DataHandler.DataHandlerScript.ChannelLogo_img.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[IconNumber];
            SetChannelLogoAndName.SetChannelLogoAndNameScript.PopUpLogo.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[IconNumber];
            SetChannelLogoAndName.SetChannelLogoAndNameScript.LogoOnTV.sprite = SetChannelLogoAndName.SetChannelLogoAndNameScript.AllChanelsLogo[IconNumber];
        }

    }



    void OnEnable()
	{
        // Only the tile whose index equals ChannelLogoIndex moves the select sign, and it does so
        // 0.1 seconds after being enabled rather than at once.
        if (SetChannelLogoAndName.ChannelLogoIndex == IconNumber)
        {
            Invoke("SetSelectSignPosition", 0.1f);
        }
    }

    public void SetSelectSignPosition()
    {
        SetChannelLogoAndName.SetChannelLogoAndNameScript.SelectSign.transform.position = transform.position;
    }
}
