/*
 * Drives one selectable equipment card whose sibling position under its parent serves as the
 * equipment index. Each time it is enabled, it fills the localized name, then the description and
 * price from the studio's level table for that equipment's current level. Clicking toggles the
 * card's selected look, limited by the studio's maximum number of upgrades, and then asks Studio
 * to recompute its upgrades.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectEquipment : MonoBehaviour
{

    public Color SelectColor;

    public Image Back;
    public Sprite[] EquipmentBackSprite;
    public Image EquipmentBackImage;

    /// <summary>
    /// Shared by all cards; holds the sibling index of the card clicked last.
    /// </summary>
    public static int SelectedEquipmentIndex;

    public Sprite[] IconsSprite;
    public Image Icon;

    public PersianText Discription;
    public PersianText EquipmentName;

    public Text Price;

    // Use this for initialization
    public void Start()
    {
        Icon.sprite = IconsSprite[transform.GetSiblingIndex()];
    }

    public void OnEnable()
    {
        int EquipmentIndex;
        // Until Studio.EquipmentsCreated is set, the index comes from
        // Studio.EquipmentInitialCounter instead of the card's sibling position.
        if (!Studio.EquipmentsCreated)
        {
            EquipmentIndex = Studio.EquipmentInitialCounter;
        }
        else
        {
            EquipmentIndex = transform.GetSiblingIndex();
        }
        // A card that is not in the studio's selected list goes back to its unselected sprite and
        // white background.
        if (Studio.StudioScript != null && !Studio.StudioScript.SelectedUpgradesList.Contains(transform.GetSiblingIndex()))
        {
            EquipmentBackImage.sprite = EquipmentBackSprite[0];
            Back.color = Color.white;
        }

        //Set Name
        LocalizationManager.Instance.SetManualText(EquipmentName, LocalizationManager.Instance.GetExcelText("Controls_Equipments_Name_" + (EquipmentIndex + 1)));
        // Without a studio, only the name is filled; the description and price keep their previous
        // values.
        if (Studio.StudioScript == null)
        {
            return;
        }
        switch (DataHandler.EquipmentItems[EquipmentIndex].Level)
        {
            // Levels 0 and 1 both read the level-1 table and its first-level cost; the "$" in the
            // description becomes the effect amount. Levels outside 0 to 3 leave the texts
            // unchanged.
            case 0:
                LocalizationManager.Instance.SetManualText(Discription, LocalizationManager.Instance.GetExcelText("Controls_Equipments_GamePlayDescription_" + (EquipmentIndex + 1)).Replace("$", Studio.StudioScript.EquipmentsExcelLevel1Excel.dataArray[EquipmentIndex].Effectamount.ToString()));
                Price.text = Studio.StudioScript.EquipmentsExcelLevel1Excel.dataArray[EquipmentIndex].Firstlvlusecost.ToString();
                // Switching the description object off and on again after setting its text re-runs
                // its enable logic.
                Discription.gameObject.SetActive(false);
                Discription.gameObject.SetActive(true);
                break;
            case 1:
                LocalizationManager.Instance.SetManualText(Discription, LocalizationManager.Instance.GetExcelText("Controls_Equipments_GamePlayDescription_" + (EquipmentIndex + 1)).Replace("$", Studio.StudioScript.EquipmentsExcelLevel1Excel.dataArray[EquipmentIndex].Effectamount.ToString()));
                Price.text = Studio.StudioScript.EquipmentsExcelLevel1Excel.dataArray[EquipmentIndex].Firstlvlusecost.ToString();
                Discription.gameObject.SetActive(false);
                Discription.gameObject.SetActive(true);
                break;
            case 2:
                LocalizationManager.Instance.SetManualText(Discription, LocalizationManager.Instance.GetExcelText("Controls_Equipments_GamePlayDescription_" + (EquipmentIndex + 1)).Replace("$", Studio.StudioScript.EquipmentsExcelLevel2Excel.dataArray[EquipmentIndex].Effectamount.ToString()));
                Price.text = Studio.StudioScript.EquipmentsExcelLevel2Excel.dataArray[EquipmentIndex].Secondlvlusecost.ToString();
                Discription.gameObject.SetActive(false);
                Discription.gameObject.SetActive(true);
                break;
            case 3:
                LocalizationManager.Instance.SetManualText(Discription, LocalizationManager.Instance.GetExcelText("Controls_Equipments_GamePlayDescription_" + (EquipmentIndex + 1)).Replace("$", Studio.StudioScript.EquipmentsExcelLevel3Excel.dataArray[EquipmentIndex].Effectamount.ToString()));
                Price.text = Studio.StudioScript.EquipmentsExcelLevel3Excel.dataArray[EquipmentIndex].Thirdlvlusecost.ToString();
                Discription.gameObject.SetActive(false);
                Discription.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    public void SelectThisEquipment()
    {
        // The card counts as unselected while its back shows sprite 0, so a click selects it only
        // when below MaxNumberOfUpgrades. Any other click, including one on an already selected
        // card, returns it to the unselected look.
        if (Studio.StudioScript.SelectedUpgradesList.Count < Studio.StudioScript.MaxNumberOfUpgrades && EquipmentBackImage.sprite == EquipmentBackSprite[0])
        {
            EquipmentBackImage.sprite = EquipmentBackSprite[1];
            Back.color = SelectColor;
        }
        else
        {
            EquipmentBackImage.sprite = EquipmentBackSprite[0];
            Back.color = Color.white;
        }
        // Set before SetUpgrades so the shared index names this card when the studio recomputes.
        SelectedEquipmentIndex = transform.GetSiblingIndex();
        Studio.StudioScript.SetUpgrades();
    }
}
