/*
 * Runs the shop panel's three tabs: every tank for buying or equipping, owned tanks to pick for
 * upgrading, and the upgrades that fit the picked tank. OnTabOpened rebuilds the opened tab by
 * destroying its old rows and cloning a template row per item, sorted by price. Picking an owned
 * tank stores it in CurrentUpgradeItem and opens the UpgradeTank tab, which throws if nothing is
 * picked. Upgrades are saved per tank by adding "_" and the tank id to the upgrade's save key, and
 * their price is scaled by that tank's UpgradePriceModificator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ShopInterface : PanelBase
{
    public List<ShopItem> Items = new List<ShopItem>();
    public GameObject ItemReference;
    public GameObject ScrollContentRect;
    public Scrollbar ScrollBar;

    public List<UpgradeItem> UpgradeItems = new List<UpgradeItem>();

    public List<UpgradeTankItem> UpgradeTankItems = new List<UpgradeTankItem>();


	public AudioClip BuyUpgradeSound;

    public GameObject UpgradeItemReference;
	public GameObject UpgradeScrollContentRect;
    public Scrollbar UpgradeScrollBarl;
	
	public UpgradeItem CurrentUpgradeItem;
	            
	public Image TankIco;
	public Text DescriptionText;
	
	public GameObject BoyRoor;
	public Text Price;

	public GameObject UpgradeTankItemReference;
	public GameObject UpgradeTankScrollContentRect;

    public override void Start()
    {
        
    }

    private static void DestroyAllItems()
    {
        // Editor only: deletes each tank's saved ownership key; keys with a postfix, such as
        // per-tank upgrades, are not touched.
        if (!Application.isEditor)
            return;

        Shop shop = FindObjectOfType<Shop>();
        foreach (var item in shop.Tanks)
        {
            item.DestroySaveThisItem();
        }
    }

    void OnEnable()
	{
        if (SA_Singleton<AndroidGoogleAnalytics>.instance != null)
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Open Shop");
        }

        // Each time the panel is shown, it starts on the tank tab.
        OpenTab("Shop");

        ScrollBar.value = 1;

    }

    private void TrashItems()
    {
        foreach (var item in Items)
        {
            // Rows are destroyed and the list is cleared so the rebuild does not stack new rows on
            // top of old ones.
            Destroy(item.gameObject);
        }

        Items.Clear();
    }

    public void GenerateItems()
    {
        
		
		TrashItems();

        Debug.Log("Generate");
        Shop shop = FindObjectOfType<Shop>();
        var ItemList = shop.Tanks;

        // Cheapest first; OrderBy is stable, so equal prices keep Shop.Tanks order, e.g. prices
        // 300, 0, 300 list as 0, then both 300s in their original order.
        var sortedItems = ItemList.OrderBy(item => (int)item.Price).ToList();
		
		
        foreach (var item in sortedItems)
        {
            GameObject newItem = Instantiate(ItemReference.gameObject, ScrollContentRect.transform.position,
                ScrollContentRect.transform.rotation) as GameObject;
            newItem.transform.parent = ScrollContentRect.transform;
            // Assigning transform.parent keeps the world scale, so the local scale is reset to one
            // to match the content's scale.
            newItem.transform.localScale = Vector3.one;
            newItem.gameObject.SetActive(true);

            var script = newItem.gameObject.GetComponent<ShopItem>();

            // The ShopItem setter fills in the icon, price, and owned and equipped state from this
            // entry.
            script.Reference = item;
            Items.Add(script);
        }

        ScrollBar.value = 1;
    }



    public void OnItemBoyed(string itemId,bool isTank = true)
    {
        if (SA_Singleton<AndroidGoogleAnalytics>.instance != null)
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "BuyItem", itemId);
        }

	    // Only tank purchases are equipped at once; upgrade purchases pass false.
	    if (isTank)
	    {
			EquipTankPlayer(itemId);
		}


        // Needs an AudioSource on this object.
        GetComponent<AudioSource>().Play();
    }

    public void OnItemBoyedFailed()
    {
        if (SA_Singleton<AndroidGoogleAnalytics>.instance != null)
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("Shop", "BuyItem", "FAILED");
        }

        GetComponent<AudioSource>().Play();
    }

    public void EquipTankPlayer(string id)
    {
        PlayerEquipment Eq = FindObjectOfType<PlayerEquipment>();
        Eq.DefaultTank = id;


        // Rebuilding the list moves the equipped marker and tint to the new tank.
        GenerateItems();
    }
	




   
	


    public void OnTryNextLevel()
    {
        GameButtonEvents Ev = FindObjectOfType<GameButtonEvents>();
        if (Ev != null)
        {
            Ev.TryNext();
        }
    }



	public void OnCallTankTab ()
	{
		OpenTab("Shop");
	}


    public void OnCallUpgradesTab ()
    {
       OpenTab("Upgrade");
    }

    public override void OnTabOpened(PanelTab newTab)
    {
        base.OnTabOpened(newTab);

        // Tab names not listed here get only the base handling.
        switch (newTab.Name)
        {
			case "Shop":
            GenerateItems();
				break;
			case "Upgrade":
				GenerateUpgradeItems();
				break;
			case "UpgradeTank":

				OnOpenedUpgradeTank();
				break;

        }
    }


    private void TrashUpgradeItems()
    {
        foreach (var item in UpgradeItems)
        {
          Destroy(item.gameObject);
        }

        UpgradeItems.Clear();
    }

    public void GenerateUpgradeItems()
    {


        TrashUpgradeItems();

        Debug.Log("Generate Upgrade");
        Shop shop = FindObjectOfType<Shop>();
        var ItemList = shop.Tanks;

        var sortedItems = ItemList.OrderBy(item => (int)item.Price).ToList();


        foreach (var item in sortedItems)
        {
            // Only tanks the player owns get a row here.
            if (!item.HaveThisItem())
                continue;

            GameObject newItem = Instantiate(UpgradeItemReference.gameObject, UpgradeScrollContentRect.transform.position,
                UpgradeScrollContentRect.transform.rotation) as GameObject;
            newItem.transform.parent = UpgradeScrollContentRect.transform;
            newItem.transform.localScale = Vector3.one;
            newItem.gameObject.SetActive(true);

            var script = newItem.gameObject.GetComponent<UpgradeItem>();

            script.Reference = item;
            UpgradeItems.Add(script);
        }

        UpgradeScrollBarl.value = 1;
    }



    public void OnUpgradeTankSelected(UpgradeItem item)
	{
		
		// Must be set before the UpgradeTank tab opens, since its rebuild throws without it.
		CurrentUpgradeItem = item;

		OpenTab("UpgradeTank");
	}

	public void OnOpenedUpgradeTank()
	{
		if (CurrentUpgradeItem == null)
			throw new NullReferenceException ("no selected");
		
		GenerateUpgradeTankItems ();

		TankIco.sprite = CurrentUpgradeItem.Icon.sprite;
	}

	private void TrashUpgradeTankItems()
	{
		foreach (var item in UpgradeTankItems)
		{
			Destroy(item.gameObject);
		}
		
		UpgradeTankItems.Clear();
	}
	
	public void GenerateUpgradeTankItems()
	{
		if (CurrentUpgradeItem == null)
			throw new NullReferenceException ("No selected tank");

		TrashUpgradeTankItems();
		
		Debug.Log("Generate Upgrade");
		Shop shop = FindObjectOfType<Shop>();
		var ItemList = shop.UpgradesList;

		var sortedItems = ItemList.OrderBy(item => (int)item.Price).ToList();
		
		
		foreach (var item in sortedItems)
		{
		    if (CurrentUpgradeItem == null) break;

			bool isValid = false;
			// An upgrade shows only if the picked tank's id is in its RequairedTankId list.
			foreach (var id in item.RequairedTankId) {
				if(CurrentUpgradeItem.Reference.Id == id){
					isValid = true;
					break;
				}
			}
		
			if (!isValid) 
				continue;


			GameObject newItem = Instantiate(UpgradeTankItemReference.gameObject, UpgradeTankScrollContentRect.transform.position,
				UpgradeTankScrollContentRect.transform.rotation) as GameObject;
			newItem.transform.parent = UpgradeTankScrollContentRect.transform;
			newItem.transform.localScale = Vector3.one;
			newItem.gameObject.SetActive(true);
			
			var script = newItem.gameObject.GetComponent<UpgradeTankItem>();
			
			script.Reference = item;
			UpgradeTankItems.Add(script);
			
			// Ownership is per tank: upgrade "Armor" bought for tank "Tank2" is saved under
			// "item_Armor_Tank2".
			if(item.HaveThisItem("_"+ CurrentUpgradeItem.Reference.Id))
			{
				script.Equiped.gameObject.SetActive(true);
			}
		}


		// The cheapest matching upgrade is selected, which fills in the description and price.
		SelectFirsUpgradeItem();
	}



	
	
	public float GetPriceModificator(string itemId)
	{
		Shop shop = FindObjectOfType<Shop>();
		if (shop != null) {
			// Falls back to 1 when no Shop exists.
			return shop.GetItemTank(itemId).UpgradePriceModificator;
		}
		
		return 1;
	}
	
	


	UpgradeTankItem selectedTankUpgradeItem;
	public UpgradeTankItem SelectedTankUpgradeItem {
		get {
			return selectedTankUpgradeItem;
		}
		set{
			
			selectedTankUpgradeItem = value;
			// Assigning null only clears the field, leaving the previous highlight and texts on
			// screen.
			if(selectedTankUpgradeItem != null)
			{
				DeselectAllOtherTankUpgradeItem();

				selectedTankUpgradeItem.IsSelected = true;

				DescriptionText.text = selectedTankUpgradeItem.Reference.Description;

				bool isOpened = selectedTankUpgradeItem.Reference.HaveThisItem("_"+ CurrentUpgradeItem.Reference.Id);

                if (!isOpened)
                {
                    // Truncated toward zero: price 99 with modifier 1.5 gives 148.5, shown as 148.
                    int price = (int)(SelectedTankUpgradeItem.Reference.Price * GetPriceModificator(CurrentUpgradeItem.Reference.Id));
                    Price.text = price.ToString();
                    Price.color = Money.CanBuyItem(price) ? Color.white : Color.red;
                }

                // The buy control shows only while this upgrade is not yet owned for the current
                // tank; for an owned one, the price label is not updated.
                BoyRoor.gameObject.SetActive(!isOpened);
            }
		}
	}

	private void DeselectAllOtherTankUpgradeItem()
	{
		foreach (var item in UpgradeTankItems) {
			item.IsSelected = false;
		}
	}

	public void SelecItem(UpgradeTankItem item){

		SelectedTankUpgradeItem = item;

	}

	void SelectFirsUpgradeItem()
	{
	    if (UpgradeTankItems.Count > 0)
	    {
            // Rows were added in price order, so this is the cheapest.
            SelectedTankUpgradeItem = UpgradeTankItems.First();
        }
	}

	public void TryBuySelectedUpgradeTank()
	{
		
		if (SelectedTankUpgradeItem == null)
			return;

		
		// The check and the spend use the same truncated price that the label shows.
		if (Money.CanBuyItem ((int)(SelectedTankUpgradeItem.Reference.Price * GetPriceModificator(CurrentUpgradeItem.Reference.Id))))
		{
			Money.SpendItem((int)(SelectedTankUpgradeItem.Reference.Price*GetPriceModificator(CurrentUpgradeItem.Reference.Id)));

			SelectedTankUpgradeItem.Reference.UlockItem("_"+CurrentUpgradeItem.Reference.Id);
			
			Debug.Log("Ok");
			
			// False skips re-equipping, so this only reports analytics and plays the sound.
			OnItemBoyed(SelectedTankUpgradeItem.Reference.Id,false);
			
			// Refresh items
			GenerateUpgradeTankItems();

			// The rebuild also resets the selection to the cheapest upgrade; this extra clip plays
			// on top of the one started in OnItemBoyed.
			if (BuyUpgradeSound != null && GetComponent<AudioSource>() != null)
				GetComponent<AudioSource>().PlayOneShot(BuyUpgradeSound);
		}

	}




}
