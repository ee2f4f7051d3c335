/*
 * Shop menu that lists the configured in-app items in a horizontal snap scroll, ordered by Order
 * and skipping items whose IsActual is false. StartPurchase remembers the chosen item and either
 * plays a rewarded video or starts a store purchase behind a "Please wait" message. The store
 * handlers are subscribed only while the screen is enabled. They close that message, and on
 * success log the buy and grant the remembered item. In both cases they rebuild the list.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Purchasing;

public class IAPScreen : SimpleMenu<IAPScreen>
{
	public GameObject IAPItemPrefab;
	public HorizontalScrollSnap IAPItemsScroll;
	public GameObject IAPItemList;
	public Text IAPTitle;

	IAPShopItem _currentShopItem;
	List<IAPShopItem> _IAPItemsList;

	void Awake()
	{
		_IAPItemsList = new List<IAPShopItem> ();
	}

	/// <summary>
	/// Old entries are destroyed first so a rebuild does not duplicate them. itemIndex counts only
	/// the items actually shown, so indices stay contiguous.
	/// </summary>
	void PopulateIAPItems()
	{
		//remove all child
		GameObject[] previousSelectables;
		IAPItemsScroll.RemoveAllChildren(out previousSelectables);
		foreach(var select in previousSelectables)
		{
			Destroy(select);
		}

		int count = 0;
		int itemIndex = 0;
		_IAPItemsList.Clear ();
		_IAPItemsList.AddRange(GameManager.Instance.Config.Shop.IAPItems);
		_IAPItemsList.Sort ((i1, i2) => i1.Order.CompareTo(i2.Order));
		foreach(var iapItem in _IAPItemsList.ToArray())
		{
			if(iapItem.IsActual() == false)
				continue;
			
			var item = Instantiate(IAPItemPrefab);
			item.transform.SetParent(IAPItemList.transform, false);
			item.GetComponent<IAPItem>().Init(iapItem, this, itemIndex);
			itemIndex++;

			IAPItemsScroll.AddChild(item);
		}
	}

	public void SetMessage(string message)
	{
		IAPTitle.text = message;
	}

	void UpdateIAPItems()
	{
		foreach(var selectable in IAPItemsScroll.ChildObjects)
		{
			selectable.GetComponent<IAPItem>().UpdateShopItem();
		}
	}

	public static void Show()
	{
		IAPScreen.Open();


		// Raises this menu's canvas to sorting order 3 after opening.
		Instance.GetCanvas().sortingOrder = 3;
	}

	void OnEnable()
	{
		InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;

		// Refreshes entries already in the scroll; Start builds the list itself.
		UpdateIAPItems();

		GetComponent<Canvas>().worldCamera = Camera.main;
	}

	void OnDisable()
	{
		InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
	}

	void PurchaseCompletedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages(); //close message "Please wait" what opened in StartPurchase

		// Without a remembered item nothing is granted or logged, but the list is still rebuilt.
		if (_currentShopItem != null)
		{
			var unityIapProduct = InAppPurchasing.GetProduct(product.Name);
			AnalyticsManager.Instance.BuyEvent(new BuyEventParams
			{
				BuyType = BuyType.Money,
				Place = "in-app shop",
				ProductName = _currentShopItem.Name,
				Cost = (double)unityIapProduct.metadata.localizedPrice,
				Product = unityIapProduct

			});
			SoundManager.Instance.PlayEffect(SoundManager.Effects.Purchase); //play purchase sound

			_currentShopItem.GiveToPlayer();
		}
		PopulateIAPItems();
	}

	void PurchaseFailedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages(); //close message "Please wait" what opened in StartPurchase
		PopulateIAPItems();
	}

	/// <summary>
	/// Callback for the rewarded video. On failure it only closes the screen; on success it first
	/// grants the remembered item.
	/// </summary>
	public void GiveGoldForAds(bool success)
	{
		if (success == false)
		{
			IAPScreen.Close();
			return;
		}

		_currentShopItem.GiveToPlayer();
		IAPScreen.Close();
	}

	public void StartPurchase(IAPShopItem shop_item)
	{
		GameManager.RefreshOldCurrentScreen();
		_currentShopItem = shop_item;

		switch(shop_item.SpecialItemName)
		{
		case IAPShopItem.IAPSpecialItem.WatchAds:
				GameAdManager.ShowVideoForReward(GiveGoldForAds, AdLocation.ItemStore, "free coins in-app");
			break;
		default:
			GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true);

			InAppPurchasing.Purchase(_currentShopItem.Name);
			break;
		}
	}

	void Start()
	{
		PopulateIAPItems ();
	}

	void Update()
	{

	}
}
