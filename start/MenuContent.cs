/*
 * Builds, in code, every popup prefab and registers a builder for the MainMenu scene. Register
 * empties the shared static Popups list, then each popup builder goes through Popup<T>, which
 * creates a prefab with its own Canvas and appends it to Popups. The MainMenu scene is not built
 * here; BuildMainMenu is handed to EngineHost as the scene's builder. That builder creates the
 * character showcase and a MenuManager, then fills the manager's MenuPrefabs list through AddMenu
 * in the order that list is meant to hold. Item prefabs such as list cells and roulette items are
 * created directly and stay out of Popups.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The menus' content: every popup prefab that GameManager opens by name, and the MainMenu scene
/// with its menu manager and menus.
/// </summary>
public static class MenuContent
{
    /// <summary>
    /// Used as the ChestName of both the BonusContainer and its ChestButton, so the two always name
    /// the same chest; EndGameChest below is set only on the EndGameScreen.
    /// </summary>
    public const string BonusChest = "bonus_chest";
    public const string EndGameChest = "end_game_chest";

    /// <summary>
    /// Public and mutable; each Popup&lt;T&gt; call appends, so its order is the build order in
    /// Register. Register clears it first, so a second Register does not keep the previous run's
    /// prefabs.
    /// </summary>
    public static List<GameObject> Popups = new List<GameObject>();

    /// <summary>
    /// Shared colour for closed, inactive and locked text in the daily cells, mode buttons and
    /// character screens.
    /// </summary>
    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f);

    public static void Register()
    {
        // Setup runs again for each test: the last run's prefabs are gone with the engine reset.
        Popups.Clear();
        // Once these calls and the SceneChangePopup line have run, Popups holds 15 prefabs: 13
        // builders plus BuildUpgradePopup called twice. The opponent, roulette, daily, character,
        // tournament and shop item prefabs are made with CreatePrefab directly and are not in the
        // list.
        BuildPregamePopup();
        BuildTournamentPregamePopup();
        BuildChestPopup();
        BuildBoostChestPopup();
        BuildDailyPopup();
        BuildSubscriptionPopup();
        BuildMessagePopup();
        BuildUpgradePopup("RemoveAdsPopup");
        BuildUpgradePopup("DoubleGoldPopup");
        BuildDealPopup();
        BuildSearchPopup();
        BuildContinueTournamentPopup();
        BuildTournamentNotSavedPopup();
        BuildMembershipRewardPopup();
        // SceneChangePopup gets only its Canvas and an Animator, with no texts or buttons.
        Popup<SceneChangePopup>("SceneChangePopup").gameObject.AddComponent<Animator>();
        EngineHost.RegisterScene("MainMenu", BuildMainMenu);
    }

    #region Helpers

    /// <summary>
    /// A Sprite that carries only its name. No texture data is set here, so these sprites can only
    /// be told apart by name.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    // A popup prefab on its own canvas, listed for GameManager.ShowPopup.
    static T Popup<T>(string name) where T : Component
    {
        // The Canvas is added before the popup script and before the prefab is listed. Popup
        // scripts that read their canvas, such as MessagePopup's Canvas field, can then find it on
        // the same object.
        GameObject prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<Canvas>();
        Popups.Add(prefab);
        return prefab.AddComponent<T>();
    }

    // A menu prefab on its own canvas, named after its class as the menu manager looks it up.
    static T AddMenu<T>(List<Menu> menus) where T : Menu
    {
        // For example, AddMenu<SettingsScreen> creates a prefab named "SettingsScreen". Menus are
        // appended in call order, so the first AddMenu call decides which menu is first in
        // MenuPrefabs.
        GameObject prefab = EngineHost.CreatePrefab(typeof(T).Name);
        prefab.AddComponent<Canvas>();
        T menu = prefab.AddComponent<T>();
        menus.Add(menu);
        return menu;
    }

    // A button with the label its script writes to.
    static Text Label(Button button, string text = "")
    {
        // The label is a Text child named "Label" under the button and starts empty. Program's
        // screen listing skips empty texts, so a label shows there only once a script has written
        // to it.
        return Ui.Text("Label", button.transform, text);
    }

    static GameObject Rect(string name, Transform parent)
    {
        // Returns the GameObject rather than the RectTransform, so callers that need the rect
        // fetch it with GetComponent.
        return Ui.Node(name, parent).AddComponent<RectTransform>().gameObject;
    }

    static void GoldLabel(Transform parent)
    {
        // Used on the persistent screen, the character selection and the shop, so several texts
        // named "Gold" can be live together. The end-game "Gold" text has no StubGoldLabel.
        Ui.Text("Gold", parent).gameObject.AddComponent<StubGoldLabel>();
    }

    static SkeletonAnimation ChestSkeleton(Transform parent)
    {
        // The skeleton data holds only the animations "idle" and "open", each 1 second long. These
        // names must match the IdleAnimation/OpenAnimation strings set on the ChestButton and the
        // EndGameScreen, or those lookups will not find an animation.
        SkeletonAnimation chest = Ui.Node("ChestAnimation", parent).AddComponent<SkeletonAnimation>();
        chest.SkeletonData = new SkeletonData
        {
            Animations =
            {
                new Spine.Animation { Name = "idle", Duration = 1f },
                new Spine.Animation { Name = "open", Duration = 1f }
            }
        };
        return chest;
    }

    #endregion

    #region Popups

    static void BuildPregamePopup()
    {
        // The "VS" text is not stored on the popup, and the popup has no button. It is closed
        // through the animation event below.
        PregamePopup popup = Popup<PregamePopup>("PregamePopup");
        Transform root = popup.transform;
        popup.PlayerName = Ui.Text("PlayerName", root);
        popup.PlayerIcon = Ui.Image("PlayerIcon", root);
        Ui.Text("Versus", root, "VS");
        popup.OpponentName = Ui.Text("OpponentName", root);
        popup.OpponentIcon = Ui.Image("OpponentIcon", root);
        // Adds an event on the "End" clip that calls Close, so the popup closes from its animation
        // rather than from a tap.
        EngineHost.AddAnimationEvent(popup.gameObject.AddComponent<Animator>(), "End", "Close", 0.5f);
    }

    static void BuildTournamentPregamePopup()
    {
        TournamentPregamePopup popup = Popup<TournamentPregamePopup>("TournamentPregamePopup");
        Transform root = popup.transform;
        popup.PlayerName = Ui.Text("PlayerName", root);
        popup.PlayerIcon = Ui.Image("PlayerIcon", root);
        popup.OpponentName = Ui.Text("OpponentName", root);
        popup.OpponentsContainer = Rect("Opponents", root);
        // The ladder's height gives the roulette its steps.
        popup.OpponentsContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 475f);

        // The opponent cell is a separate prefab given to the popup, not a listed popup. Its
        // CanvasGroup and the two grayscale effects, on the border and on the avatar image, are
        // components the cell script drives.
        GameObject item = EngineHost.CreatePrefab("OpponentItem");
        item.AddComponent<CanvasGroup>();
        TournamentPregameOpponentItem opponent = item.AddComponent<TournamentPregameOpponentItem>();
        opponent.BorderEffect = Ui.Image("Border", item.transform).gameObject.AddComponent<UIGrayscaleEffect>();
        opponent.CharacterIcon = Ui.Image("Avatar", item.transform);
        opponent.AvatarEffect = opponent.CharacterIcon.gameObject.AddComponent<UIGrayscaleEffect>();
        opponent.NumberText = Ui.Text("Number", item.transform);
        popup.OpponentItemPrefab = item;

        Animator animator = popup.gameObject.AddComponent<Animator>();
        // Both events sit on one Animator: StartOpponentRoulette is added with no clip name, then
        // Close on "End". The roulette is therefore started by the animation, not by a button.
        EngineHost.AddAnimationEvent(animator, null, "StartOpponentRoulette", 0.5f);
        EngineHost.AddAnimationEvent(animator, "End", "Close", 0.5f);
    }

    static void BuildChestPopup()
    {
        ChestPopup popup = Popup<ChestPopup>("ChestPopup");
        Transform root = popup.transform;
        // The popup keeps Selection and CollectButton as GameObjects rather than components.
        popup.RouletteItemsContainer = Ui.Node("Items", root);
        popup.Selection = Ui.Image("Selection", root).gameObject;
        popup.CollectButton = Ui.Button("Collect", root, popup, "Collect").gameObject;

        // The roulette cell is created with CreatePrefab and is not listed in Popups. Its
        // RectTransform is added explicitly because Ui.Image and Ui.Text children are attached
        // under its transform.
        GameObject item = EngineHost.CreatePrefab("RouletteItem");
        item.AddComponent<RectTransform>();
        RouletteItem roulette = item.AddComponent<RouletteItem>();
        roulette.GoldIcon = Art("RouletteGold");
        roulette.Icon = Ui.Image("Icon", item.transform);
        roulette.Text = Ui.Text("Text", item.transform);
        // The curve goes from 1 at time 0 to 1.3 at 0.5 and back to 1 at 1. It is played over
        // RewardDuration, 0.5 seconds.
        roulette.RewardCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.3f), new Keyframe(1f, 1f));
        roulette.RewardDuration = 0.5f;
        popup.RouletteItemPrefab = item;
    }

    static void BuildBoostChestPopup()
    {
        BoostChestPopup popup = Popup<BoostChestPopup>("BoostChestPopup");
        // No fields of BoostChestPopup are assigned. Its text and both buttons exist only for
        // display and for the wired calls.
        Ui.Text("Message", popup.transform, "Watch an ad to open the chest now?");
        Ui.Button("OpenNow", popup.transform, popup, "OnClickOpen");
        Ui.Button("BoostClose", popup.transform, popup, "ClosePopup");
    }

    static void BuildDailyPopup()
    {
        DailyPopupNew popup = Popup<DailyPopupNew>("DailyPopupNew");
        Transform root = popup.transform;
        popup.DailyItemList = Ui.Node("Days", root);
        // One object serves as both the list parent and its HorizontalScrollSnap, so daily cells
        // are placed directly under the snapping scroll.
        popup.DailyItemsScroll = popup.DailyItemList.AddComponent<HorizontalScrollSnap>();
        popup.DailyItemPrefab = BuildDailyItem();

        popup.ClaimContainer = Ui.Node("ClaimContainer", root);
        Transform claim = popup.ClaimContainer.transform;
        // Three claim buttons share one container. ClaimX1 and Claim both call OnClickClaimPrize,
        // so which of them is visible is left to the popup's own code.
        popup.x2Button = Ui.Button("ClaimX2", claim, popup, "OnClickClaimX2").gameObject;
        popup.claimButton = Ui.Button("ClaimX1", claim, popup, "OnClickClaimPrize").gameObject;
        popup.bigClaimButton = Ui.Button("Claim", claim, popup, "OnClickClaimPrize").gameObject;

        popup.UnlockNextDayContainer = Ui.Node("UnlockNextDayContainer", root);
        Ui.Text("Offer", popup.UnlockNextDayContainer.transform, "Watch an ad to get tomorrow's prize now");
        Ui.Button("UnlockNextDay", popup.UnlockNextDayContainer.transform, popup, "OnClickNextDailyButton");
        Ui.Button("DailyClose", root, popup, "ClosePopup");
    }

    /// <summary>
    /// The daily cell prefab is returned to the caller and never added to Popups.
    /// </summary>
    static GameObject BuildDailyItem()
    {
        GameObject prefab = EngineHost.CreatePrefab("DailyItem");
        Transform root = prefab.transform;
        DailyItemNew item = prefab.AddComponent<DailyItemNew>();
        item.OpenBG = Art("DailyOpen");
        item.ClosedBG = Art("DailyClosed");
        item.TickIcon = Art("DailyTick");
        item.TextClosed = Grey;
        item.TextToday = Color.yellow;
        item.TextOpened = Color.white;
        item.BG = Ui.Image("BG", root);
        item.TodayBG = Ui.Image("TodayBG", root);
        item.Icon = Ui.Image("Icon", root);
        item.CharacterIcon = Ui.Image("CharacterIcon", root);
        item.DayText = Ui.Text("Day", root);
        item.ItemText = Ui.Text("Prize", root);

        // Rect returns the GameObject, so the RectTransform is fetched here. The DailyItemOrigin
        // on that same object holds the three marks.
        item.Origin = Rect("Origin", root).GetComponent<RectTransform>();
        DailyItemOrigin look = item.Origin.gameObject.AddComponent<DailyItemOrigin>();
        look.TodayFrame = Ui.Image("TodayFrame", item.Origin).gameObject;
        look.DoneMark = Ui.Image("DoneMark", item.Origin).gameObject;
        look.UnlockMark = Ui.Image("UnlockMark", item.Origin).gameObject;
        // The marks are off until the popup sets the cell's state.
        look.TodayFrame.SetActive(false);
        look.DoneMark.SetActive(false);
        look.UnlockMark.SetActive(false);
        item.ItemOrigin = look;
        return prefab;
    }

    static void BuildSubscriptionPopup()
    {
        // The prefab name differs from the class name, so a lookup must use
        // "DiamondMembershipSubscriptionPopup", not "SubscriptionPopup".
        SubscriptionPopup popup = Popup<SubscriptionPopup>("DiamondMembershipSubscriptionPopup");
        Transform root = popup.transform;
        popup.ProductID = "diamond_membership_weekly";
        Ui.Text("Title", root, "Diamond Membership: no ads, 1000 gold a day, VIP characters");
        popup.PriceText = Ui.Text("Price", root, "Only %price a week");
        popup.NoConnectionText = Ui.Text("NoConnection", root, "No connection to the store");
        popup.Showcase = Ui.Node("Showcase", root);
        popup.Showcase.AddComponent<Animator>();
        Ui.Button("Subscribe", root, popup, "OnClickBuy");
        Ui.Button("Terms", root, popup, "OnClickTerms");
        Ui.Button("Privacy", root, popup, "OnClickPrivacy");
        Ui.Button("VIPClose", root, popup, "ClosePopup");
    }

    static void BuildMessagePopup()
    {
        MessagePopup popup = Popup<MessagePopup>("MessagePopup");
        Transform root = popup.transform;
        // GetComponent finds a Canvas here only because Popup<T> added one before adding
        // MessagePopup.
        popup.Canvas = popup.GetComponent<Canvas>();
        popup.Title = Ui.Text("Title", root);
        popup.Message = Ui.Text("Message", root);
        // Both close buttons call ClosePopup with false, while most other popups' close buttons
        // call it with no argument.
        popup.CloseButton = Ui.Button("OK", root, popup, "ClosePopup", false);
        popup.XCloseButton = Ui.Button("MessageClose", root, popup, "ClosePopup", false);
    }

    // RemoveAdsPopup sells double gold; GameManager opens it under both names.
    static void BuildUpgradePopup(string name)
    {
        RemoveAdsPopup popup = Popup<RemoveAdsPopup>(name);
        Ui.Text("Offer", popup.transform, "Double gold from every battle");
        popup.BuyButton = Ui.Button("BuyUpgrade", popup.transform, popup, "BuyUpgrade");
        // BuyButtonText is the empty "Label" child of BuyButton, so the popup's text is written
        // onto the button itself.
        popup.BuyButtonText = Label(popup.BuyButton);
        Ui.Button("UpgradeClose", popup.transform, popup, "ClosePopup");
    }

    static void BuildDealPopup()
    {
        DealPopup popup = Popup<DealPopup>("DealPopup");
        Transform root = popup.transform;
        popup.Title = Ui.Text("Title", root);
        popup.Image = Ui.Image("Image", root);
        popup.RewardsText = Ui.Text("Rewards", root);
        popup.TimeLeftText = Ui.Text("TimeLeft", root);
        // The price text is the label of the BuyDeal button, so the price appears on the buy
        // button.
        popup.PriceText = Label(Ui.Button("BuyDeal", root, popup, "OnClickBuy"));
        Ui.Button("DealClose", root, popup, "ClosePopup");
    }

    static void BuildSearchPopup()
    {
        MultiplayerSearchPopup popup = Popup<MultiplayerSearchPopup>("MultiplayerSearchPopup");
        // Only a status text is built and no button, so this popup cannot be closed by a tap.
        popup.StatusText = Ui.Text("Status", popup.transform);
    }

    static void BuildContinueTournamentPopup()
    {
        ContinueTournamentPopup popup = Popup<ContinueTournamentPopup>("ContinueTournamentPopup");
        Transform root = popup.transform;
        Ui.Text("Title", root, "Continue your tournament?");
        popup.SelecterCharacter = Ui.Image("Character", root);
        popup.Rank = Ui.Text("Rank", root);
        Ui.Button("ContinueTournament", root, popup, "ResumeTournament");
        // Discarding calls ClosePopup with false, unlike ResumeTournament on the other button.
        Ui.Button("DiscardTournament", root, popup, "ClosePopup", false);
    }

    static void BuildTournamentNotSavedPopup()
    {
        TournamentNotSavedPopup popup = Popup<TournamentNotSavedPopup>("TournamentNotSavedPopup");
        Ui.Text("Message", popup.transform, "The tournament is not saved. Leave it?");
        // The two answers call different popup methods: ExitPressed to leave and ResumePressed to
        // stay.
        Ui.Button("Leave", popup.transform, popup, "ExitPressed");
        Ui.Button("Stay", popup.transform, popup, "ResumePressed");
    }

    static void BuildMembershipRewardPopup()
    {
        MembershipRewardPopup popup = Popup<MembershipRewardPopup>("MembershipRewardPopup");
        Ui.Text("Message", popup.transform, "Your daily membership reward: 1000 gold");
        // Claiming and closing are separate calls, OnClickClaim and ClosePopup.
        Ui.Button("ClaimCoins", popup.transform, popup, "OnClickClaim");
        Ui.Button("RewardClose", popup.transform, popup, "ClosePopup");
    }

    #endregion

    #region MainMenu scene

    // Built at each load: the bonus buttons call the GameManager that lives across scenes.
    static void BuildMainMenu()
    {
        // The showcase is a root object of the scene, not a child of any menu. It carries
        // CharacterButton, CurrentCharacterShowcase and a Button on one GameObject, and its layer
        // is set to 10.
        GameObject showcase = new GameObject("CurrentCharacter");
        showcase.layer = 10;
        CharacterButton character = showcase.AddComponent<CharacterButton>();
        character.Showcase = showcase.AddComponent<CurrentCharacterShowcase>();
        // Clicking the showcase calls CharacterButton.OnClick.
        EngineHost.Wire(showcase.AddComponent<Button>().onClick, character, "OnClick");

        MenuManager manager = new GameObject("MenuManager").AddComponent<MenuManager>();
        // AddMenu fills the manager's own MenuPrefabs list in place, so menu order is the order of
        // the calls below.
        List<Menu> menus = manager.MenuPrefabs;
        // The first is opened when the manager awakes.
        AddMenu<StartScreen>(menus);
        // The splash menu holds only a static "Loading..." text.
        Ui.Text("Loading", AddMenu<SplashScreen>(menus).transform, "Loading...");
        // The showcase is passed in so that the arrow buttons inside the main menu drive the same
        // root-level showcase object.
        BuildMainMenuScreen(menus, character.Showcase);
        BuildCharacterSelection(menus);
        BuildTournamentSelection(menus);
        BuildSettings(menus);
        BuildShop(menus);
        BuildNoAds(menus);
        BuildEndGame(menus);
    }

    static void BuildMainMenuScreen(List<Menu> menus, CurrentCharacterShowcase showcase)
    {
        MainMenuScreen menu = AddMenu<MainMenuScreen>(menus);
        Transform root = menu.transform;
        // Each mode button gets both an onClick handler on MainMenuScreen and a MainMenuButton
        // tagged with its type; see BuildModeButton.
        BuildModeButton("Play", root, menu, "OnPlayPressed", MainMenuButton.MainMenuButtonType.Play);
        BuildModeButton("Birds", root, menu, "OnBirdsPressed", MainMenuButton.MainMenuButtonType.Birds);
        BuildModeButton("OnlinePVP", root, menu, "OnMultiplayerPressed", MainMenuButton.MainMenuButtonType.Multiplayer);
        BuildModeButton("Tournament", root, menu, "OnTournamentPressed", MainMenuButton.MainMenuButtonType.Tournament);
        Ui.Button("Settings", root, menu, "OnSettingsPressed");
        // NoAds and VIP are kept as GameObjects on the menu, so the screen can show or hide them.
        menu.NoAdsButton = Ui.Button("NoAds", root, menu, "OnNoAdsPressed").gameObject;
        menu.DiamondMembershipButton = Ui.Button("VIP", root, menu, "OnDiamondMembershipPressed").gameObject;
        BuildBonusContainer(root);
        // The arrow component is given the same showcase that sits on CurrentCharacter outside the
        // menu.
        CharactersAdsScreen arrows = Ui.Node("CharactersAdsScreen", root).AddComponent<CharactersAdsScreen>();
        arrows.showcase = showcase;
        Ui.Button("ShowcasePrev", arrows.transform, arrows, "OnClickPrev");
        Ui.Button("ShowcaseNext", arrows.transform, arrows, "OnClickNext");

        // Inside the main menu, not a scene object of its own: the open menu must be the first one
        // that FindObjectOfType<Menu> meets.
        GameObject persistent = Ui.Node("PersistentScreen", root);
        // Program's screen listing skips a canvas whose parent has a Canvas above it. This canvas
        // therefore has no entry of its own there: its gold text and RemoveAds button are listed
        // under MainMenuScreen, found through GetComponentsInChildren.
        persistent.AddComponent<Canvas>();
        persistent.AddComponent<PersistentScreen>();
        GoldLabel(persistent.transform);
        // The button is created without a target, then wired to the RemoveAdsButton added
        // afterwards, because that component does not exist when the button is made.
        Button removeAds = Ui.Button("RemoveAds", persistent.transform);
        RemoveAdsButton button = removeAds.gameObject.AddComponent<RemoveAdsButton>();
        button.ButtonText = Label(removeAds);
        EngineHost.Wire(removeAds.onClick, button, "RemoveAds");
    }

    static void BuildModeButton(string name, Transform parent, MainMenuScreen menu, string method, MainMenuButton.MainMenuButtonType type)
    {
        // The button's click goes to the menu method, while the MainMenuButton added on the same
        // object holds its look.
        Button button = Ui.Button(name, parent, menu, method);
        MainMenuButton mode = button.gameObject.AddComponent<MainMenuButton>();
        mode.ButtonType = type;
        mode.LabelText = Label(button, name);
        mode.Icon = Ui.Image("Icon", button.transform);
        mode.Lock = Ui.Image("Lock", button.transform);
        // For name "Play" this gives the label "Play" and the sprites "PlayIcon" and
        // "PlayIconLocked".
        mode.IconSprite = Art(name + "Icon");
        mode.DisabledIconSprite = Art(name + "IconLocked");
        mode.TextColor = Color.white;
        mode.DisabledTextColor = Grey;
    }

    static void BuildBonusContainer(Transform parent)
    {
        GameObject node = Ui.Node("BonusContainer", parent);
        BonusContainer bonus = node.AddComponent<BonusContainer>();
        bonus.ChestName = BonusChest;
        // The GameManager instance is read once, when the scene is built. The Deal and Wait
        // buttons hold it as their click target instead of going through the menu.
        GameManager gameManager = Singleton<GameManager>.Instance;

        Button chest = Ui.Button("Chest", node.transform);
        ChestButton chestButton = chest.gameObject.AddComponent<ChestButton>();
        chestButton.ChestName = BonusChest;
        chestButton.Chest = ChestSkeleton(chest.transform);
        chestButton.IdleAnimation = "idle";
        chestButton.OpenAnimation = "open";
        // Clicks call OpenChest with the argument false.
        EngineHost.Wire(chest.onClick, chestButton, "OpenChest", false);
        bonus.GetChestButton = chest.gameObject;

        Button daily = Ui.Button("Daily", node.transform);
        // The Daily button's click target is a DailyButton component added to the button itself.
        EngineHost.Wire(daily.onClick, daily.gameObject.AddComponent<DailyButton>(), "OpenDaily");
        bonus.GetDailyButton = daily.gameObject;

        Button deal = Ui.Button("Deal", node.transform, gameManager, "ShowDeal");
        bonus.GetDealButton = deal.gameObject;
        bonus.GetDealButtonText = Label(deal);

        // ShowBoostChestPopup receives the BonusContainer node as its argument.
        Button wait = Ui.Button("Wait", node.transform, gameManager, "ShowBoostChestPopup", node);
        bonus.WaitButton = wait.gameObject;
        bonus.WaitText = Label(wait);
        bonus.WaitWarningMark = Ui.Image("WarningMark", wait.transform).gameObject;
    }

    static void BuildCharacterSelection(List<Menu> menus)
    {
        CharacterSelectionScreen menu = AddMenu<CharacterSelectionScreen>(menus);
        Transform root = menu.transform;
        menu.TextNormalColor = Color.white;
        menu.TextInactiveColor = Grey;
        menu.CharactersList = Ui.Node("Characters", root);
        // Page changes in the snapping scroll call CharacterChanged. The arrow buttons below call
        // PreviousScreen and NextScreen on the scroll itself, not on the menu.
        menu.CharactersScroll = menu.CharactersList.AddComponent<HorizontalScrollSnap>();
        EngineHost.Wire(menu.CharactersScroll.OnPageChanged, menu, "CharacterChanged");
        menu.CharacterListItemPrefab = BuildCharacterListItem();
        menu.CharacterTitle = Ui.Text("CharacterTitle", root);
        GoldLabel(root);
        menu.SuggestedCharacterHelper = Ui.Text("SuggestedHelper", root, "You have the gold for this one!").gameObject;
        menu.LeftArrow = Ui.Button("Previous", root, menu.CharactersScroll, "PreviousScreen").gameObject;
        menu.RightArrow = Ui.Button("Next", root, menu.CharactersScroll, "NextScreen").gameObject;

        // The buy buttons' labels are looked up while the character is open too, so they sit
        // beside the locked-only part rather than in it.
        menu.BuyCharacterButtons = Ui.Text("Locked", root, "Locked").gameObject;
        Transform buy = Ui.Node("BuyButtons", root).transform;
        // BuyGold and BuyMoney both call OnBuyPressed and differ only by the false/true argument.
        // Each buy button gets an empty label the screen writes to.
        menu.BuyWithGoldButton = Ui.Button("BuyGold", buy, menu, "OnBuyPressed", false);
        Label(menu.BuyWithGoldButton);
        menu.GoldIcon = Ui.Image("GoldIcon", buy).gameObject;
        menu.BuyWithInvitesButton = Ui.Button("Invite", buy, menu, "TryToOpenWithInvite");
        Label(menu.BuyWithInvitesButton);
        menu.BuyWithSharesButton = Ui.Button("Share", buy, menu, "TryToOpenWithShares");
        Label(menu.BuyWithSharesButton);
        menu.BuyWithAdsButton = Ui.Button("WatchAds", buy, menu, "TryToOpenWithAds");
        Label(menu.BuyWithAdsButton);
        menu.BuyWithMoneyButton = Ui.Button("BuyMoney", buy, menu, "OnBuyPressed", true);
        Label(menu.BuyWithMoneyButton);
        menu.SubscribeButton = Ui.Button("SubscribeVIP", buy, menu, "OnSubscribePressed");

        menu.PlayCharacterButtons = Ui.Node("PlayButtons", root);
        Ui.Button("Fight", menu.PlayCharacterButtons.transform, menu, "OnPlayPressed");
        Ui.Button("Boxes", menu.PlayCharacterButtons.transform, menu, "OnBoxesPressed");
        Ui.Button("CharactersBack", root, menu, "OnBackPressed");
    }

    /// <summary>
    /// The whole cell is a Button that calls SetAsCurrent. Every visual sits under the Origin
    /// child.
    /// </summary>
    static GameObject BuildCharacterListItem()
    {
        GameObject prefab = EngineHost.CreatePrefab("CharacterListItem");
        Transform root = prefab.transform;
        CharacterListItem item = prefab.AddComponent<CharacterListItem>();
        item.SelectedColor = Color.white;
        item.NormalColor = Grey;
        item.Origin = Ui.Node("Origin", root);
        item.Image = Ui.Image("Frame", item.Origin.transform);
        item.Plank1 = Ui.Image("Plank1", item.Origin.transform);
        item.Plank2 = Ui.Image("Plank2", item.Origin.transform);
        item.Icon = Ui.Image("Icon", item.Origin.transform);
        item.Web = Ui.Image("Web", item.Origin.transform).gameObject;
        item.Name = Ui.Text("Name", item.Origin.transform);
        EngineHost.Wire(prefab.AddComponent<Button>().onClick, item, "SetAsCurrent");
        return prefab;
    }

    static void BuildTournamentSelection(List<Menu> menus)
    {
        TournamentSelectionScreen menu = AddMenu<TournamentSelectionScreen>(menus);
        menu.TournamentButtonsContainer = Ui.Node("Tournaments", menu.transform);
        Ui.Button("TournamentsBack", menu.transform, menu, "OnBackPressed");

        // The tournament cell's Button is stored on TournamentButton and wired to its own OnClick,
        // so the cell handles its own taps.
        GameObject prefab = EngineHost.CreatePrefab("TournamentButton");
        TournamentButton button = prefab.AddComponent<TournamentButton>();
        button.Button = prefab.AddComponent<Button>();
        EngineHost.Wire(button.Button.onClick, button, "OnClick");
        button.Title = Ui.Text("Title", prefab.transform);
        button.SubText = Ui.Text("SubText", prefab.transform);
        button.PlayIcon = Ui.Image("PlayIcon", prefab.transform).gameObject;
        button.LockIcon = Ui.Image("LockIcon", prefab.transform).gameObject;
        menu.TournamentButtonPrefab = prefab;
    }

    static void BuildSettings(List<Menu> menus)
    {
        SettingsScreen menu = AddMenu<SettingsScreen>(menus);
        Transform root = menu.transform;
        // The labels hold the formats the screen fills in.
        menu.SoundText = Label(Ui.Button("Sound", root, menu, "ToggleSound"), "Sound: {0}");
        menu.MusicText = Label(Ui.Button("Music", root, menu, "ToggleMusic"), "Music: {0}");
        menu.BloodText = Label(Ui.Button("Blood", root, menu, "ToggleBlood"), "Blood: {0}");
        menu.NotificationsText = Label(Ui.Button("Notifications", root, menu, "ToggleNotifications"), "Notifications: {0}");
        menu.RestorePurchasesButton = Ui.Button("Restore", root, menu, "RestorePurchases");
        Ui.Button("BugReport", root, menu, "SendBugReport");
        Ui.Button("Facebook", root, menu, "GoFacebook");
        // The secret code's taps: hidden spots on the left and the right of the screen.
        Ui.Button("CodeL", root, menu, "CodeInput", "L");
        Ui.Button("CodeR", root, menu, "CodeInput", "R");

        // The language selector is a child of the settings menu. Its flag image and both arrows
        // are on the selector, and the arrows call the selector's own methods.
        LanguageSelector language = Ui.Node("Language", root).AddComponent<LanguageSelector>();
        language.Icon = Ui.Image("Flag", language.transform);
        Ui.Button("PrevLanguage", language.transform, language, "PrevLanguage");
        Ui.Button("NextLanguage", language.transform, language, "NextLanguage");
        Ui.Button("SettingsBack", root, menu, "OnBackPressed");
    }

    static void BuildShop(List<Menu> menus)
    {
        IAPScreen menu = AddMenu<IAPScreen>(menus);
        Transform root = menu.transform;
        menu.IAPTitle = Ui.Text("Title", root, "Shop");
        GoldLabel(root);
        menu.IAPItemList = Ui.Node("Offers", root);
        menu.IAPItemsScroll = menu.IAPItemList.AddComponent<HorizontalScrollSnap>();
        Ui.Button("ShopBack", root, menu, "OnBackPressed");

        // Each shop cell is a Button that calls IAPItem.OnClick. The sale label is kept as a
        // GameObject, so it can be shown or hidden.
        GameObject prefab = EngineHost.CreatePrefab("IAPItem");
        IAPItem item = prefab.AddComponent<IAPItem>();
        EngineHost.Wire(prefab.AddComponent<Button>().onClick, item, "OnClick");
        item.Title = Ui.Text("Title", prefab.transform);
        item.Icon = Ui.Image("Icon", prefab.transform);
        item.Price = Ui.Text("Price", prefab.transform);
        item.SaleLabel = Ui.Text("Sale", prefab.transform, "Sale!").gameObject;
        menu.IAPItemPrefab = prefab;
    }

    static void BuildNoAds(List<Menu> menus)
    {
        NoAdsScreen menu = AddMenu<NoAdsScreen>(menus);
        Transform root = menu.transform;
        Ui.Text("Title", root, "No ads, 15000 gold and two characters");
        // The old price and its cross line are kept as GameObjects, so the screen can hide both
        // together.
        menu.DiscountText = Ui.Text("OldPrice", root).gameObject;
        menu.CrossLine = Ui.Image("CrossLine", root).gameObject;
        // PriceText is the GameObject of the buy button's label, not a Text.
        menu.PriceText = Label(Ui.Button("BuyNoAds", root, menu, "OnClickBuy")).gameObject;
        menu.NoConnectionText = Ui.Text("NoConnection", root, "No connection to the store").gameObject;
        Ui.Button("NoAdsBack", root, menu, "OnBackPressed");
    }

    static void BuildEndGame(List<Menu> menus)
    {
        EndGameScreen menu = AddMenu<EndGameScreen>(menus);
        Transform root = menu.transform;
        menu.WinBanner = Art("WinBanner");
        menu.LoseBanner = Art("LoseBanner");
        menu.Banner = Ui.Image("Banner", root);
        menu.TitleText = Ui.Text("Title", root);
        menu.EndText = Ui.Text("Gold", root);
        menu.ChestName = EndGameChest;
        // The chest uses the same two-animation skeleton as the bonus chest, so the idle and open
        // names below must stay "idle" and "open".
        menu.ChestAnimator = ChestSkeleton(root);
        menu.ChestIdleAnimation = "idle";
        menu.ChestOpenAnimation = "open";

        // The ad and first-chest buttons are grouped under OpenButtons, so they can be switched as
        // one. Skip sits outside the group.
        menu.OpenButtons = Ui.Node("OpenButtons", root);
        menu.OpenWithAdsButton = Ui.Button("WatchAd", menu.OpenButtons.transform, menu, "WatchAd").gameObject;
        menu.OpenFirstChestButton = Ui.Button("OpenFirstChest", menu.OpenButtons.transform, menu, "OpenFirstChest").gameObject;
        menu.SkipButton = Ui.Button("Skip", root, menu, "Skip").gameObject;

        // The three round buttons share the TournamentButtons node. The won and lost buttons sit
        // outside it and are stored one by one.
        menu.TournamentButtons = Ui.Node("TournamentButtons", root);
        Transform tournament = menu.TournamentButtons.transform;
        Ui.Button("NextRound", tournament, menu, "TournamentNext");
        Ui.Button("SaveTournament", tournament, menu, "TournamentSave");
        Ui.Button("ExitTournament", tournament, menu, "TournamentExit");
        menu.TournamentWonButton = Ui.Button("ClaimTournament", root, menu, "TournamentClaim").gameObject;
        menu.TournamentLostButton = Ui.Button("LeaveTournament", root, menu, "TournamentLeave").gameObject;
    }

    #endregion
}
