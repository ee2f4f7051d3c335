/*
 * No-ads offer screen: it loads the shop item named by IAPName, shows its price, and hides every
 * object in the static DisabledObjects list while open. Purchase events are handled only while
 * enabled. A completed purchase grants the item, re-shows the hidden objects, raises
 * OnPurchaseNoAds and closes the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.Purchasing;
using EasyMobile;


public class NoAdsScreen : SimpleMenu<NoAdsScreen>
{
	public delegate void NoAdsEvent();

	public string IAPName = "No_ads";

	public GameObject DiscountText;

	public GameObject PriceText;

	public GameObject CrossLine;

	public GameObject NoConnectionText;

	protected IAPShopItem _currentShopItem;

    /// <summary>
    /// Static, so every instance shares it and it survives reopening; the main menu fills it.
    /// </summary>
    protected static List<GameObject> _disabledObjects;

    protected IAPShopItem CurrentShopItem
    {
		get
		{
			// Looked up on first access and cached; the setter replaces the cached item.
			if (_currentShopItem == null)
			{
				_currentShopItem = GameManager.Instance.Config.Shop.GetShopItemByName(IAPName);
			}
			return _currentShopItem;
		}
		set
		{
			_currentShopItem = value;
		}
	}

	public static List<GameObject> DisabledObjects
	{
		get
		{
			if (_disabledObjects == null)
			{
				_disabledObjects = new List<GameObject>();
			}
			return _disabledObjects;
		}
		set
		{
			_disabledObjects = value;
		}
	}

	public event NoAdsEvent OnPurchaseNoAds;

	protected static void ToggleUI(bool isActivate)
	{
		foreach (GameObject disabledObject in DisabledObjects)
		{
			// Destroyed or null entries are skipped.
			if (disabledObject != null)
			{
				disabledObject.SetActive(value: isActivate);
			}
		}
	}

	public static void Show()
	{
		Open();
		ToggleUI(isActivate: false);
	}

	public override void OnBackPressed()
	{
		ToggleUI(isActivate: true);
		Close();
	}

	private void OnEnable()
	{
		InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
		PriceText.GetComponent<Text>().text = CurrentShopItem.MoneyValue;
		// A positive MoneyDecimal counts as a loaded price. The crossed-out figure is twice the
		// price, truncated, plus .99: 2.49 doubles to 4.98, truncates to 4 and shows as the
		// currency followed by 4.99.
		if (CurrentShopItem.MoneyDecimal > 0m)
		{
			DiscountText.GetComponent<Text>().text = CurrentShopItem.MoneyCurrency + (int)(CurrentShopItem.MoneyDecimal * 2m) + ".99";
			NoConnectionText.SetActive(value: false);
			CrossLine.SetActive(value: true);
		}
		else
		{
			NoConnectionText.SetActive(value: true);
			CrossLine.SetActive(value: false);
		}
	}

	private void OnDisable()
	{
		InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;
	}

	private void PurchaseCompletedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages();
		// Analytics are sent only when the store knows the product, but the item is granted either
		// way. The screen closes even when no shop item was found.
		if (CurrentShopItem != null)
		{
			Product productByName = InAppPurchasing.GetProduct(product.Name);
			if (productByName != null)
			{
				AnalyticsManager.Instance.BuyEvent(new BuyEventParams
				{
					BuyType = BuyType.Money,
					Place = "no_ads menu",
					ProductName = CurrentShopItem.Name,
					Cost = (double)productByName.metadata.localizedPrice,
					Product = productByName
				});
			}
			SoundManager.Instance.PlayEffect(SoundManager.Effects.Purchase);
			CurrentShopItem.GiveToPlayer();
			ToggleUI(isActivate: true);
			if (OnPurchaseNoAds != null)
			{
				OnPurchaseNoAds();
			}
		}
		Close();
	}

	private void PurchaseFailedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages();
	}

	public void OnClickBuy()
	{
		GameManager.RefreshOldCurrentScreen();
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GameManager.Instance.ShowMessage("Try again later".Localized(), "Can not connect to Store".Localized(), true);
			return;
		}

		GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true);

		// In the editor the completion handler runs at once; on devices the result arrives through
		// the events subscribed in OnEnable.
		if (ApplicationPlatform.IsEditor())
		{
			IAPProduct product = InAppPurchasing.GetIAPProductByName(CurrentShopItem.Name);
			PurchaseCompletedHandler(product);
		}
		else
		{
			InAppPurchasing.Purchase(CurrentShopItem.Name);
		}
	}
}
