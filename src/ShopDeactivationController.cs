/*
 * Swaps the main pages when the shop or a pack opening is shown, and restores them afterwards.
 * Each Start call records the first active page, in the order Live, Studio, Controls, Agency,
 * Reputation, in a static field and hides it; the matching End call shows it again. Shopping and
 * general pack opening use separate fields, so a pack opened from the shop restores both the shop
 * and the page beneath it.
 */
using UnityEngine;

public class ShopDeactivationController : MonoBehaviour
{
    public static ShopDeactivationController Instance;
    public GameObject LivePage;
    public GameObject StudioPage;
    public GameObject ControlsPage;
    public GameObject AgencyPage;
    public GameObject ReputationPage;
    public GameObject ShopPage;
    public static GameObject LastActivePage;
    public static GameObject ShopPagePageStatus;
    public static GameObject PackOpenningLastActivePage;
    // Start is called before the first frame update
    void Start()
    {
        // Instance stays null until this Start runs.
        ShopDeactivationController.Instance = this;
    }
    public void StartShopping()
    {
        // Skipping when the shop is already open keeps LastActivePage from being overwritten with
        // null.
        if (!ShopPage.activeInHierarchy)
        {
            LastActivePage = null;
            if (LivePage.activeInHierarchy)
            {
                LastActivePage = LivePage;
            }
            else if (StudioPage.activeInHierarchy)
            {
                LastActivePage = StudioPage;
            }
            else if (ControlsPage.activeInHierarchy)
            {
                LastActivePage = ControlsPage;
            }
            else if (AgencyPage.activeInHierarchy)
            {
                LastActivePage = AgencyPage;
            }
            else if (ReputationPage.activeInHierarchy)
            {
                LastActivePage = ReputationPage;
            }
            if (LastActivePage != null)
            {
                LastActivePage.SetActive(false);
            }
            ShopPage.SetActive(true);
        }
    }
    public void StartPackOpenning()
    {
        PackOpenningLastActivePage = null;
        if (LivePage.activeInHierarchy)
        {
            PackOpenningLastActivePage = LivePage;
        }
        else if (StudioPage.activeInHierarchy)
        {
            PackOpenningLastActivePage = StudioPage;
        }
        else if (ControlsPage.activeInHierarchy)
        {
            PackOpenningLastActivePage = ControlsPage;
        }
        else if (AgencyPage.activeInHierarchy)
        {
            PackOpenningLastActivePage = AgencyPage;
        }
        else if (ReputationPage.activeInHierarchy)
        {
            PackOpenningLastActivePage = ReputationPage;
        }
        if (PackOpenningLastActivePage != null)
        {
            PackOpenningLastActivePage.SetActive(false);
        }

        // Remembers that the shop was open so EndPackOpenning can reopen it. ShopPagePageStatus is
        // cleared there.
        if (ShopPage.activeInHierarchy)
        {
            ShopPagePageStatus = ShopPage;
            ShopPage.SetActive(false);
        }
    }
    public void StartRankingPackOpenning()
    {
        // Ranking packs always start from the reputation page, so it is recorded without checking
        // which page is active.
        LastActivePage = ReputationPage;
        LastActivePage.SetActive(false);
        ShopPage.SetActive(false);
    }


    public void EndPackOpenning()
    {
        if(PackOpenningLastActivePage != null)
        {
            PackOpenningLastActivePage.SetActive(true);
        }
        if (ShopPagePageStatus != null)
        {
            ShopPage.SetActive(true);
            ShopPagePageStatus = null;
        }
    }

    public void EndRankingPackOpenning()
    {
        // Falls back to the reputation page when no page is recorded, for example after
        // EndShopping has already cleared LastActivePage.
        if (LastActivePage == null)
        {
            ReputationPage.SetActive(true);
        }
        else
        {
            LastActivePage.SetActive(true);
        }
        ShopPage.SetActive(false);
        LastActivePage = null;
    }



    public void EndShopping()
    {
        // With no recorded page (none of the five was active), the live page is shown. Clearing
        // the field afterwards keeps a later call from restoring a stale page.
        if (LastActivePage == null)
        {
            LivePage.SetActive(true);
        }
        else
        {
            LastActivePage.SetActive(true);
        }
        ShopPage.SetActive(false);
        LastActivePage = null;
    }
}
