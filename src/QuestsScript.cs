/*
 * Defines a serializable quest record and a Unity component holding the UI references for one
 * quest entry. A quest tracks up to two progress counters against target values. It carries a
 * reward amount in one of three currencies plus an XP reward, and keeps a type, category, chance
 * and source row index. The holder component only stores buttons, texts, images and parent objects
 * and has no logic of its own.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Quest
{

    /// <summary>
    /// The inline numbers mark each member's underlying value, so inserting or reordering members
    /// shifts the values of every later member.
    /// </summary>
    public enum QuestType
    {
        /*0*/
        CommentClick,
        /*1*/
        MakeCate,
        /*2*/
        ATeleWithFan,
        /*3*/
        TeleCateFan,
        /*4*/
        TeleCateStar,
        /*5*/
        FastForwardClick,
        /*6*/
        BuyWoodenBox,
        /*7*/
        BuyMagicBox,
        /*8*/
        AcceptCommercial,
        /*9*/
        BuyTeleFromAgency,
        /*10*/
        BuildTeleLength,
        /*11*/
        BuildTeleEpisode,
        /*12*/
        ActivateBooster,
        /*13*/
        RateAnimations,
        /*14*/
        WatchTrends,
        /*15*/
        SpecialQuest
    }
    public enum RewardsCurrencies
    {
        Coin,
        Gem,
        FamePoint
    }

    public bool IsSpecialQuest = false;

    public int XPReward;

    public int Reward_Amount;
    public RewardsCurrencies RewardCurrency;
    public string Discription;

    public float ValueCounter1;
    public float FinalValue1;

    public float ValueCounter2;
    public float FinalValue2;

    public QuestType CType;
    public Category.CategoryName CategoryType;
    public int Chance;

    public int ExcelIndex;

    /// <summary>
    /// A saved quest is read back field by field, its currency included.
    /// </summary>
    public Quest() { }

    public Quest(QuestType cType, float finalValue1, float finalValue2, int reward,
        int xpReward, string rewardCurrency, string definition, Category.CategoryName categoryType, int chance
        , int excelIndex)
    {
        // This constructor never marks a quest special, even when cType is SpecialQuest.
        IsSpecialQuest = false;
        XPReward = xpReward;
        Reward_Amount = reward;
        // A code other than "c", "g" or "f" (null included) leaves RewardCurrency at its default,
        // Coin, with no error.
        if (rewardCurrency == "c")
        {
            RewardCurrency = RewardsCurrencies.Coin;
        }
        else if (rewardCurrency == "g")
        {
            RewardCurrency = RewardsCurrencies.Gem;
        }
        else if (rewardCurrency == "f")
        {
            RewardCurrency = RewardsCurrencies.FamePoint;
        }
        Discription = definition;

        // Both progress counters start at zero whatever targets are passed in.
        ValueCounter1 = 0;
        FinalValue1 = finalValue1;

        ValueCounter2 = 0;
        FinalValue2 = finalValue2;

        CType = cType;
        CategoryType = categoryType;

        Chance = chance;
        ExcelIndex = excelIndex;
    }
}

public class QuestPrefabVarHolder : MonoBehaviour
{
    /// <summary>
    /// Hidden in the Inspector but still public, so other scripts can read and set it.
    /// </summary>
    [HideInInspector]
    public int QuestIndex;

    [Header("Buttons:")]
    public Button DiscardQuest_btn;
    public Button ClaimQuest_btn;
    public Button ResetQuest_btn;

    [Header("Texts:")]
    public PersianText Description_txt;
    public PersianText Done_GetNew_txt;
    public PersianText Claim_txt;

    public PersianText RewardsText_txt;
    public PersianText ResetNowBtn_txt;

    public Text RewardAmount_txt;
    public Text RefillGem_txt;
    public Text ProgressText_txt;

    [Header("Images:")]
    public Image RewardCurrency_img;
    public Image ProgressImage_img;

    [Header("GameObjects:")]
    public GameObject ActiveQuestPerent_go;
    public GameObject QuestDoneParent_go;

    public GameObject ProgressBar_go;
    public GameObject ClaimButton_go;
}
