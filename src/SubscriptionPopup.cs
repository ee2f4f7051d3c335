/*
 * Subscription offer popup for ProductID. While enabled, it hides the main character showcase,
 * loops through the subscription characters, shows the price or a no-connection text, and listens
 * for purchase results. A completed purchase applies the membership effects, refreshes open menus
 * and destroys the popup through ClosePopup. OnDisable and OnDestroy undo the showcase toggle and
 * stop the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using NordaNix;
using EasyMobile;
using UnityEngine.UI.Extensions;


public class SubscriptionPopup : MonoBehaviour
{
	public string ProductID;

	public Text PriceText;

	public Text NoConnectionText;

	public GameObject Showcase;

	public string PlaceOfAd;

	protected int CurrentShowcaseIndex;

	public float ShowcaseTimeout = 2f;

	public float ShowcaseDelay = 0.17f;

	protected SubscriptionItem _subscriptionItem;

	protected SubscriptionItem SubscriptionItem
	{
		get
		{
			// Fetched lazily from the shop config by ProductID; RefreshSubscriptionItem replaces
			// the cached item.
			if (_subscriptionItem == null)
			{
				RefreshSubscriptionItem();
			}
			return _subscriptionItem;
		}
		set
		{
			_subscriptionItem = value;
		}
	}

	public void RefreshSubscriptionItem()
	{
		_subscriptionItem = GameManager.Instance.Config.Shop.GetSubscriptionItemById(ProductID);
	}

	public IEnumerator InitShowcase()
	{
        var ShowcaseAnimator = Showcase.GetComponent<Animator>();
		// Never ends on its own; StopAllCoroutines in OnDisable stops it.
		while (true)
		{
			foreach (var character in GameManager.Instance.Config.GameSettings.CharactersBySubscription())
			{
				// Each pass removes the previous character and instantiates the next as a child.
				// It loops the idle animation on track 0, draws at sorting order 1000 in the UI
				// layer, and turns 180 degrees around Y.
				Showcase.transform.Clear();

				var CharacterGO = Instantiate(character.CharacterPrefab, Showcase.transform.position, Showcase.transform.rotation, Showcase.transform);
				var SkeletonAnimation = CharacterGO.GetComponent<Spine.Unity.SkeletonAnimation>();
				SkeletonAnimation.Initialize(false);
				SkeletonAnimation.AnimationState.SetAnimation(0, CharacterGO.GetComponent<SpineController>().IdleAnimation, true);
				CharacterGO.GetComponent<MeshRenderer>().sortingOrder = 1000;
				CharacterGO.GetComponent<MeshRenderer>().sortingLayerName = "UI";
				CharacterGO.transform.Rotate(0, 180, 0);

                ShowcaseAnimator.SetBool("IsShow", true);
				// Each character takes ShowcaseTimeout in total: with the defaults it is shown for
				// 2 - 0.17 = 1.83 s, then hidden for 0.17 s.
				yield return new WaitForSeconds(ShowcaseTimeout - ShowcaseDelay);
				ShowcaseAnimator.SetBool("IsShow", false);
				yield return new WaitForSeconds(ShowcaseDelay);
			}
		}
	}

	private void Toggle(bool IsActive)
	{
		// Inverted: an active popup turns the character showcase off, and a closed one turns it
		// back on.
		GameManager.Instance.ToggleCharacterShowcase(!IsActive);
	}

	private void OnEnable()
	{
		UI.ToggleUI(gameObject, true);

		Toggle(true);
		GetComponent<Canvas>().worldCamera = Camera.main;

		InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
		// Replaces the %price token in the label's current text with the localized price string.
		PriceText.GetComponent<Text>().text = PriceText.GetComponent<Text>().text.Replace("%price", SubscriptionItem.MoneyLocalizedString);


		// A zero or negative price counts as not loaded, so the item is fetched again before
		// choosing between the price and the no-connection text.
		if (SubscriptionItem.MoneyDecimal <= 0)
		{
			RefreshSubscriptionItem();
		}

		if (SubscriptionItem.MoneyDecimal > 0)
		{
			NoConnectionText.gameObject.SetActive(false);
			PriceText.gameObject.SetActive(true);
		}
		else
		{
			NoConnectionText.gameObject.SetActive(true);
			PriceText.gameObject.SetActive(false);
		}

		StartCoroutine(InitShowcase());
	}

	private void OnDisable()
	{
		InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
		InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;

		StopAllCoroutines();
		Toggle(false);
	}

	private void OnDestroy()
	{
		Toggle(false);
	}

	private BuyEventParams GetBuyEventParameters(IAPProduct iapProduct)
	{
		Product productByName = InAppPurchasing.GetProduct(iapProduct.Name);
		// Cost falls back to 0 when the store has no product of that name.
		return new BuyEventParams
		{
			Place = PlaceOfAd,
			ProductName = iapProduct.Name,
			Cost = (productByName != null) ? (double)productByName.metadata.localizedPrice : 0.0,
			Product = productByName
		};
	}

	private void PurchaseCompletedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages();
		if (SubscriptionItem != null)
		{
			Product productByName = InAppPurchasing.GetProduct(product.Name);
			if (productByName != null)
			{
				AnalyticsManager.Instance.SubscriptionEvent(GetBuyEventParameters(product));
			}

			SoundManager.Instance.PlayEffect(SoundManager.Effects.Purchase);
			// The expiry is updated and the coin claim date is set to today. In the editor the
			// expiry is then overwritten to one day from now.
			StatisticsManager.Instance.UpdateDiamondMembershipExpiredDate();
			StatisticsManager.Instance.ClaimCoinsDiamondMembershipDateTime = System.DateTime.Today;

			if (ApplicationPlatform.IsEditor())
			{
				StatisticsManager.Instance.DiamondMembershipExpiredDate = System.DateTime.Now.AddDays(1);
			}

			if (Menu<CharacterSelectionScreen>.Instance != null)
			{
                Menu<CharacterSelectionScreen>.Instance.Refresh();
            }

			// Grants ad removal and 1000 gold, then refreshes the main menu so its membership
			// button hides.
			StatisticsManager.Instance.AdsRemoved = true;

			Player.Instance.AddGold(1000);

			if (Menu<MainMenuScreen>.Instance != null)
			{
				Menu<MainMenuScreen>.Instance.RefreshButtons();
			}
		}
		// Runs even when no subscription item was found.
		ClosePopup();
	}

	private void PurchaseFailedHandler(IAPProduct product)
	{
		GameManager.Instance.CloseMessages();
	}

	public void ClosePopup()
	{
		Toggle(false);
		GameManager.Instance.ShowTutorialIfNeed();
		// Destroying the object also runs OnDisable and OnDestroy, which unsubscribe, stop the
		// showcase and repeat Toggle(false).
		GameObject.Destroy(gameObject);
	}

	public void OnClickBuy()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			GameManager.Instance.ShowMessage("Try again later".Localized(), "Can not connect to Store".Localized(), true);
			return;
		}

		UI.ToggleUI(gameObject, false);

		// The callback passed to ShowMessage reverses the UI.ToggleUI call made just before.
		GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true, (bool isSuccess) =>
		{
			UI.ToggleUI(gameObject, true);
		});

		if (ApplicationPlatform.IsEditor())
		{
			IAPProduct product = InAppPurchasing.GetIAPProductByName(SubscriptionItem.Name);
			PurchaseCompletedHandler(product);
		}
		else
		{
            InAppPurchasing.PurchaseWithId(SubscriptionItem.Id);
		}

		// The click analytics event is sent after the purchase request, and only when the
		// purchasing module knows the product.
		if (SubscriptionItem != null)
		{
			IAPProduct productByName = InAppPurchasing.GetIAPProductByName(SubscriptionItem.Name);
			if (productByName != null)
			{
				AnalyticsManager.Instance.ClickSubscriptionButtonEvent(GetBuyEventParameters(productByName));
			}
		}
	}

	public void OnClickTerms()
	{
        Application.OpenURL("https://docs.google.com/document/d/e/EXAMPLE_TERMS_DOCUMENT/pub");
    }

	public void OnClickPrivacy()
	{
		Application.OpenURL("https://docs.google.com/document/d/e/EXAMPLE_PRIVACY_DOCUMENT/pub");
	}
}
