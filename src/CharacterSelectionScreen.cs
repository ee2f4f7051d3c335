/*
 * Drives the character carousel: enabled characters from the game settings become scroll pages,
 * and the page in view becomes the player's current character. Start builds the pages once.
 * OnEnable refreshes them and, while the screen is enabled, listens for in-app purchase results.
 * Each refresh runs UpdateCharacterButtons, which shows play or unlock buttons according to the
 * current character's open type and price. Gold, rewarded ads and in-app purchases each set the
 * character's Opened flag and then refresh the list, so items and buttons follow the changed data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using EasyMobile;

using UnityEngine.Purchasing;

public class CharacterSelectionScreen : SimpleMenu<CharacterSelectionScreen>
{

    public HorizontalScrollSnap CharactersScroll;
    public GameObject CharacterListItemPrefab;
    public GameObject CharactersList;
    public Text CharacterTitle;
    public GameObject SuggestedCharacterHelper;

    public GameObject GoldIcon;

    public GameObject BuyCharacterButtons;
    public GameObject PlayCharacterButtons;

    public GameObject LeftArrow;
    public GameObject RightArrow;

    public Button BuyWithGoldButton;
    public Button BuyWithInvitesButton;
    public Button BuyWithSharesButton;
    public Button BuyWithAdsButton;
    public Button BuyWithMoneyButton;
    public Button SubscribeButton;

    public Color TextNormalColor;
    public Color TextInactiveColor;

    /// <summary>
    /// Counts page changes since the screen was last enabled; OnPlayPressed sends it to analytics.
    /// </summary>
    int _characterSelectionCount = 0;

    public static void Show()
    {
        Open();
    }

    // Use this for initialization
    void Start()
    {
        // Goes through the singleton Instance rather than this; the pages are built only once, not
        // on each enable.
        Instance.PopulateCharacterList();
    }

    void OnEnable()
    {
        // The counter restarts on every enable, so analytics sees the changes made during this
        // visit only.
        _characterSelectionCount = 0;
        // These subscriptions are paired with the removals in OnDisable, so purchase results are
        // handled only while the screen is enabled.
        InAppPurchasing.PurchaseCompleted += PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed += PurchaseFailedHandler;
        UpdateCharacterList();
        // The suggestion hint is shown only when the current character can be bought with gold.
        // Refresh hides it once the player moves to another character.
        SuggestedCharacterHelper.SetActive(Player.Instance.CurrentCharacter.CanBeBoughtWithGold());
    }

    void OnDisable()
    {
        InAppPurchasing.PurchaseCompleted -= PurchaseCompletedHandler;
        InAppPurchasing.PurchaseFailed -= PurchaseFailedHandler;

    }

    /// <summary>
    /// The product name is matched to a character name. If no character has that name, GetCharacter
    /// returns null and only the list is refreshed.
    /// </summary>
    void PurchaseCompletedHandler(IAPProduct product)
    {
        GameManager.Instance.CloseMessages();
        var cd = GameManager.Instance.Config.GameSettings.GetCharacter(product.Name);
        if (cd != null)
        {
            cd.Opened = true;
            // The bought character also becomes the current one, so the buttons drawn by the
            // refresh below show it as opened.
            Player.Instance.CurrentCharacter = cd;
            // The product is looked up again to read its store metadata. The localized price is
            // converted to double for the analytics cost.
            var iapProduct = InAppPurchasing.GetProduct(product.Name);
            AnalyticsManager.Instance.BuyEvent(new BuyEventParams
            {
                BuyType = BuyType.Money,
                Place = "characters",
                ProductName = Player.Instance.CurrentCharacter.Name,
                Cost = (double)iapProduct.metadata.localizedPrice,
                Product = iapProduct
            });
            SoundManager.Instance.PlayEffect(SoundManager.Effects.Purchase);
        }
        UpdateCharacterList();
    }

    void PurchaseFailedHandler(IAPProduct product)
    {
        // Closes the wait message shown by OnBuyPressed, then redraws so the buy buttons are
        // current again.
        GameManager.Instance.CloseMessages();
        UpdateCharacterList();
    }




    /// <summary>
    /// The index argument is not read; the scroll's CurrentPage is used. Example with 5 pages: page
    /// 0 hides the left arrow and page 4 hides the right one.
    /// </summary>
    public void CharacterChanged(int index)
    {
        LeftArrow.SetActive(CharactersScroll.CurrentPage > 0);
        RightArrow.SetActive(CharactersScroll.CurrentPage < CharactersScroll.ChildObjects.Length - 1);

        // Counted before the check below, so landing again on the current character still counts
        // as a change.
        _characterSelectionCount++;

        var cd = CharactersScroll.ChildObjects[CharactersScroll.CurrentPage].GetComponent<CharacterListItem>().Character;
        // If the page already shows the current character, nothing is re-applied and the
        // suggestion hint stays as it is.
        if (cd == Player.Instance.CurrentCharacter)
        {
            return;
        }

        Refresh();
    }

    public void Refresh()
    {
        // Reads the character from the list item on the visible page, so page order must match
        // item order (see PopulateCharacterList).
        var cd = CharactersScroll.ChildObjects[CharactersScroll.CurrentPage].GetComponent<CharacterListItem>().Character;
        // Assigns the character through GameManager before the buttons read
        // Player.Instance.CurrentCharacter.
        GameManager.Instance.SetCurrentCharacter(cd);
        UpdateCurrentCharacter();
        SuggestedCharacterHelper.SetActive(false);
    }
    /// <summary>
    /// Changes only the scroll page; it does not assign Player.Instance.CurrentCharacter itself.
    /// Nothing happens when the character is already current or has no list item.
    /// </summary>
    public void SetCurrentCharacter(CharacterData character)
    {
        if (character == Player.Instance.CurrentCharacter)
        {
            return;
        }

        // The child index i is used as the page number, which holds because items are added to the
        // scroll in hierarchy order.
        var items = GetComponentsInChildren<CharacterListItem>();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].Character == character)
            {
                CharactersScroll.ChangePage(i);
                break;
            }
        }
    }
    public void UpdateCurrentCharacter()
    {
        UpdateCharacterButtons();
        UpdateCharacterList();
    }

    void UpdateCharacterButtons()
    {
        var cd = Player.Instance.CurrentCharacter;


        // An empty Title falls back to the raw Name, which is not localized.
        CharacterTitle.text = cd.Title == string.Empty ? cd.Name : cd.Title.Localized();

        // Buy and play groups are exclusive: exactly one of them is shown, according to Opened.
        BuyCharacterButtons.SetActive(!cd.Opened);
        PlayCharacterButtons.SetActive(cd.Opened);

        switch (cd.OpenType)
        {
            // Gold, chest-only and daily-only characters share the gold button. Only the Gold type
            // makes it clickable and shows the gold icon; the other two use it as a label with
            // OpenTypeAsString text.
            case CharacterOpenType.Gold:
            case CharacterOpenType.ChestOnly:
            case CharacterOpenType.DailyOnly:
                BuyWithGoldButton.gameObject.SetActive(true);
                BuyWithAdsButton.gameObject.SetActive(false);
                BuyWithSharesButton.gameObject.SetActive(false);
                BuyWithInvitesButton.gameObject.SetActive(false);
                SubscribeButton.gameObject.SetActive(false);

                BuyWithGoldButton.interactable = cd.OpenType == CharacterOpenType.Gold;
                GoldIcon.SetActive(cd.OpenType == CharacterOpenType.Gold);
                // When the player can't afford the character, the icon is drawn at half alpha and
                // the button text gets the inactive color.
                GoldIcon.GetComponent<Image>().color = cd.CanBeBoughtWithGold() ? Color.white : new Color(1, 1, 1, 0.5f);
                BuyWithGoldButton.GetComponentInChildren<Text>().color = cd.CanBeBoughtWithGold() ? TextNormalColor : TextInactiveColor;
				BuyWithGoldButton.GetComponentInChildren<Text>().text = cd.OpenTypeAsString();
                break;
            case CharacterOpenType.MoneyOnly:
                BuyWithGoldButton.gameObject.SetActive(true);
                BuyWithAdsButton.gameObject.SetActive(false);
                BuyWithSharesButton.gameObject.SetActive(false);
                BuyWithInvitesButton.gameObject.SetActive(false);
                SubscribeButton.gameObject.SetActive(false);
                GoldIcon.SetActive(false);
                BuyWithGoldButton.GetComponentInChildren<Text>().text = cd.OpenTypeAsString();
                break;
            case CharacterOpenType.FBInvites:
                BuyWithGoldButton.gameObject.SetActive(false);
                BuyWithAdsButton.gameObject.SetActive(false);
                BuyWithSharesButton.gameObject.SetActive(false);
                BuyWithInvitesButton.gameObject.SetActive(true);
                SubscribeButton.gameObject.SetActive(false);
                // Remaining count example: OpenTypeValue 5 with 3 friends invited gives 2, shown
                // as "Invite 2 friends". At 1 or below, the singular format is used.
                int remainedInvites = cd.OpenTypeValue - cd.FriendsInvited;
                string format = remainedInvites > 1 ? "Invite {0} friends" : "Invite {0} friend";
                BuyWithInvitesButton.GetComponentInChildren<Text>().text = string.Format(format.Localized(), remainedInvites);
                // Forces the layout to rebuild in this frame so the button fits its new text
                // width. The share and ad cases below do the same.
                LayoutRebuilder.ForceRebuildLayoutImmediate(BuyWithInvitesButton.GetComponent<RectTransform>());

                break;
            case CharacterOpenType.FBShare:
                BuyWithGoldButton.gameObject.SetActive(false);
                BuyWithAdsButton.gameObject.SetActive(false);
                BuyWithSharesButton.gameObject.SetActive(true);
                BuyWithInvitesButton.gameObject.SetActive(false);
                SubscribeButton.gameObject.SetActive(false);
                // Same counting as invites, based on posts already shared: for example, 3 required
                // with 1 done shows "Share 2 posts".
                int remainedShares = cd.OpenTypeValue - cd.Shares;
                string format2 = remainedShares > 1 ? "Share {0} posts" : "Share {0} post";
                BuyWithSharesButton.GetComponentInChildren<Text>().text = string.Format(format2.Localized(), remainedShares);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BuyWithSharesButton.GetComponent<RectTransform>());

                break;
            case CharacterOpenType.AdWatches:
                BuyWithGoldButton.gameObject.SetActive(false);
                BuyWithAdsButton.gameObject.SetActive(true);
                BuyWithSharesButton.gameObject.SetActive(false);
                BuyWithInvitesButton.gameObject.SetActive(false);
                SubscribeButton.gameObject.SetActive(false);
                // Each successful rewarded ad adds one to AdsWatched (see AdWatchedForCharacter).
                // With 3 required and 2 watched, the text is "Watch 1 ad".
                int remainedAds = cd.OpenTypeValue - cd.AdsWatched;
                string format3 = remainedAds > 1 ? "Watch {0} ads" : "Watch {0} ad";
                BuyWithAdsButton.GetComponentInChildren<Text>().text = string.Format(format3.Localized(), remainedAds);
                LayoutRebuilder.ForceRebuildLayoutImmediate(BuyWithAdsButton.GetComponent<RectTransform>());

                break;
            case CharacterOpenType.Subscription:
                BuyWithGoldButton.gameObject.SetActive(false);
                BuyWithAdsButton.gameObject.SetActive(false);
                BuyWithSharesButton.gameObject.SetActive(false);
                BuyWithInvitesButton.gameObject.SetActive(false);
                // The subscribe button is offered only to players who are not yet diamond members.
                if (!StatisticsManager.Instance.IsDiamondMembershipSubscribed)
                {
                    SubscribeButton.gameObject.SetActive(true);
                    
                }
                else {
                    SubscribeButton.gameObject.SetActive(false);
                   
                }
                break;
        }

        // The money button is handled separately from the open type, so it can appear next to any
        // of the buttons above.
        if (cd.CanBeBoughtWithMoney)
        {
            BuyWithMoneyButton.gameObject.SetActive(true);
            var price = cd.MoneyValue;
            // A non-blank MoneyValue is shown as the price. A blank value falls back to a generic
            // "Buy" label while the device has network access, and otherwise to a disabled "Not
            // Available" label.
            if (price.Trim() != string.Empty)
            {
                BuyWithMoneyButton.interactable = true;
                BuyWithMoneyButton.GetComponentInChildren<Text>().color = TextNormalColor;
                BuyWithMoneyButton.GetComponentInChildren<Text>().text = string.Format("{0}", price);
            }
            else
            {
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    BuyWithMoneyButton.interactable = true;
                    BuyWithMoneyButton.GetComponentInChildren<Text>().color = TextNormalColor;
                    BuyWithMoneyButton.GetComponentInChildren<Text>().text = "Buy".Localized();
                }
                else
                {
                    BuyWithMoneyButton.interactable = false;
                    BuyWithMoneyButton.GetComponentInChildren<Text>().color = TextInactiveColor;
                    BuyWithMoneyButton.GetComponentInChildren<Text>().text = "Not Available".Localized();
                }
            }
        }
        else
        {
            BuyWithMoneyButton.gameObject.SetActive(false);
        }

        // Rebuilds the container of the gold icon so it is laid out again after the buttons above
        // are shown, hidden or relabelled.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GoldIcon.transform.parent.GetComponent<RectTransform>());
    }


    public void TryToOpenWithShares()
    {
    }

    void ShareFinished(int count)
    {
        var cd = Player.Instance.CurrentCharacter;
        cd.Shares += count;
        if (cd.Shares >= cd.OpenTypeValue)
        {
            cd.Opened = true;
        }

        UpdateCharacterList();
        UpdateCharacterButtons();
    }

    public void TryToOpenWithInvite()
    {
    }

    void InviteFinished(int count)
    {
        var cd = Player.Instance.CurrentCharacter;
        cd.FriendsInvited += count;
        if (cd.FriendsInvited >= cd.OpenTypeValue)
        {
            cd.Opened = true;
        }
        UpdateCharacterList();
        UpdateCharacterButtons();
    }


    public void TryToOpenWithAds()
    {
        // The ad result comes back through AdWatchedForCharacter with a success flag.
        GameAdManager.ShowVideoForReward(AdWatchedForCharacter, AdLocation.ItemStore, "open character", null);
    }

    void AdWatchedForCharacter(bool success)
    {
        // Failed or skipped ads give no progress.
        if (!success)
        {
            return;
        }

        // Reads the current character when the callback runs, not when the ad was requested. For
        // example, with OpenTypeValue 3, the third successful watch opens it.
        var cd = Player.Instance.CurrentCharacter;
        cd.AdsWatched++;
        if (cd.AdsWatched >= cd.OpenTypeValue)
        {
            cd.Opened = true;
        }
        UpdateCharacterList();
        UpdateCharacterButtons();
    }


    public void OnPlayPressed()
    {
        // The analytics event is sent before the game starts, using the count gathered since the
        // last enable.
        AnalyticsManager.Instance.CharactersChangedEvent(_characterSelectionCount);

        GameManager.Instance.StartGame();
    }

    public void OnTournamentPressed()
    {
        GameManager.Instance.StartTournament();
    }

    public void OnBoxesPressed()
    {
        GameManager.Instance.StartBoxes();
    }

    public void OnSubscribePressed()
    {
        GameManager.Instance.ShowDiamondMembershipSubscriptionPopup("character selection");
    }



    void OnIAPFailed()
    {
        // Both init handlers are removed in either outcome, so each OnBuyPressed attempt gets
        // exactly one result callback.
        InAppPurchasing.InitializeSucceeded -= OnIAPSucceeded;
        InAppPurchasing.InitializeFailed -= OnIAPFailed;
        GameManager.Instance.CloseMessages();
        GameManager.Instance.ShowMessage("Purchase Error".Localized(), "Couldn't connect to IAP Service. Please try again later.".Localized(), true);
    }

    void OnIAPSucceeded()
    {

        InAppPurchasing.InitializeSucceeded -= OnIAPSucceeded;
        InAppPurchasing.InitializeFailed -= OnIAPFailed;
        GameManager.Instance.CloseMessages();
        // The in-app product id is the current character's Name. PurchaseCompletedHandler relies
        // on the same match to find the character again.
        InAppPurchasing.Purchase(Player.Instance.CurrentCharacter.Name);
    }



    public void OnBuyPressed(bool iap)
    {

        if (iap)
        {
            if (!InAppPurchasing.IsInitialized())
            {
                // The wait message stays up until CloseMessages runs in the init or purchase
                // handlers. The init handlers are added before InitializePurchasing starts, so its
                // result reaches them.
                GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true);
                InAppPurchasing.InitializeSucceeded += OnIAPSucceeded;
                InAppPurchasing.InitializeFailed += OnIAPFailed;
                InAppPurchasing.InitializePurchasing();
            }
            else
            {
                GameManager.Instance.ShowMessage("Please wait".Localized(), "Connecting to IAP Service".Localized(), true);
                InAppPurchasing.Purchase(Player.Instance.CurrentCharacter.Name);
            }
        }
        else
        {
            // A player without enough gold is sent to the in-app store screen instead, with a
            // message.
            if (!Player.Instance.CurrentCharacter.CanBeBoughtWithGold())
            {
                IAPScreen.Show();
                IAPScreen.Instance.SetMessage("Not enough gold!".Localized());
                return;
            }
            // The purchase is logged with the gold cost before the gold is taken.
            AnalyticsManager.Instance.BuyEvent(new BuyEventParams
            {
                BuyType = BuyType.Gold,
                Place = "characters",
                ProductName = Player.Instance.CurrentCharacter.Name,
                Cost = Player.Instance.CurrentCharacter.GoldValue
            });
            // The character is opened before the gold is removed. Only the list is refreshed here,
            // which also redraws the buttons.
            Player.Instance.CurrentCharacter.Opened = true;
            Player.Instance.RemoveGold(Player.Instance.CurrentCharacter.GoldValue);
            UpdateCharacterList();
        }
    }


    void PopulateCharacterList()
    {
        var currentPage = 0;

        // j counts only enabled characters, so each item's index matches its page. Example: [A
        // disabled, B, C] gives B index 0 and C index 1.
        int j = 0;
        for (int i = 0; i < GameManager.Instance.Config.GameSettings.Characters.Count; i++)
        {
            var character = GameManager.Instance.Config.GameSettings.Characters[i];
            if (!character.Enabled)
            {
                continue;
            }

            var characterListItem = Instantiate<GameObject>(CharacterListItemPrefab);
            characterListItem.transform.SetParent(CharactersList.transform, false);
            characterListItem.GetComponent<CharacterListItem>().Init(character, this, j);
            j++;
            CharactersScroll.AddChild(characterListItem);


            if (character == Player.Instance.CurrentCharacter)
            {
                // The index of the item just added is the last entry in ChildObjects. If the
                // current character is disabled or missing, the screen starts on page 0.
                currentPage = CharactersScroll.ChildObjects.Length - 1;
            }
        }

        CharactersScroll.StartingScreen = currentPage;
        CharactersScroll.GoToScreen(currentPage);
        // Draws the buttons once for the starting page, after the scroll has moved to it.
        UpdateCharacterButtons();

    }

    void UpdateCharacterList()
    {
        foreach(var g in CharactersScroll.ChildObjects)
        {
            // Each item redraws itself from its character data, then the buttons follow.
            g.GetComponent<CharacterListItem>().UpdateCharacter();
        }

        UpdateCharacterButtons();
    }

}
