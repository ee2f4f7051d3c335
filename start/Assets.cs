/*
 * Builds the game's settings objects in code and registers each with EngineHost under the name the
 * game loads it by. Register creates the three icon sprites first, because Gold, Character, Chest,
 * ShopItem and the deals read the static icon fields when they are built. It then builds the chest
 * and daily settings, so the game settings can take the "tournament_chest" entry from them. Game
 * and Tournament read BattleContent.Characters, and Levels loads the ducks config by the path
 * BattleContent.Register registers it under, so BattleContent.Register has to run before this
 * Register.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;

/// <summary>
/// The data assets the editor would hold under Resources: game, level, shop, chest and daily
/// settings, the localisation with its "strings" table, and the reward icons.
/// </summary>
public static class Assets
{
    // Columns are languages, "lang" the key; a newline in a key or value is written as '|'.
    const string Strings =
        "lang,en,es\n" +
        "On,On,Sí\n" +
        "Off,Off,No\n" +
        "Sound: {0},Sound: {0},Sonido: {0}\n" +
        "Music: {0},Music: {0},Música: {0}\n" +
        "Blood: {0},Blood: {0},Sangre: {0}\n" +
        "Notifications: {0},Notifications: {0},Notificaciones: {0}\n" +
        "Not enough gold!,Not enough gold!,¡No tienes oro suficiente!\n" +
        "Buy,Buy,Comprar\n" +
        "Not Available,Not Available,No disponible\n" +
        "You Won!,You Won!,¡Has ganado!\n" +
        "You Lost!,You Lost!,¡Has perdido!\n" +
        "Day {0},Day {0},Día {0}\n" +
        "{0} Gold,{0} Gold,{0} de oro\n" +
        "Please wait,Please wait,Espera\n" +
        "Connecting to IAP Service,Connecting to IAP Service,Conectando con la tienda\n" +
        "Sorry no ads,Sorry no ads,No hay anuncios\n" +
        "Reward ad is not available now,Reward ad is not available now,No hay anuncio con premio ahora\n" +
        "{0:00}:{1:00}:{2:00}| to Chest,{0:00}:{1:00}:{2:00}| to Chest,{0:00}:{1:00}:{2:00}| al cofre\n" +
        "{0:00}:{1:00}:{2:00}| to Daily,{0:00}:{1:00}:{2:00}| to Daily,{0:00}:{1:00}:{2:00}| al diario\n" +
        "Deal ends in|{0:00}:{1:00}:{2:00},Deal ends in|{0:00}:{1:00}:{2:00},La oferta acaba en|{0:00}:{1:00}:{2:00}\n" +
        "Remove Ads,Remove Ads,Quitar anuncios\n" +
        "Daily gift,Daily gift,Regalo diario\n" +
        "Your daily gift is waiting!,Your daily gift is waiting!,¡Tu regalo diario te espera!\n" +
        "Come back!,Come back!,¡Vuelve!\n" +
        "Your opponents are waiting for you!,Your opponents are waiting for you!,¡Tus rivales te esperan!\n";

    /// <summary>
    /// Icon for every gold item, every IAP shop item and the starter deal's image.
    /// </summary>
    static Sprite _gold;
    /// <summary>
    /// Icon for chest rewards and the image of the no-ads deal.
    /// </summary>
    static Sprite _chest;
    /// <summary>
    /// Icon for every character reward.
    /// </summary>
    static Sprite _character;

    public static void Register()
    {
        // Icons come first: the item builders copy these fields when they are called, and a field
        // read before its assignment would leave that item with a null icon.
        _gold = Icon("gold");
        _chest = Icon("chest");
        _character = Icon("character");

        // The same chest object goes into both settings, so the master cup's chest reward is the
        // "tournament_chest" entry held by the chest settings.
        ChestAndDailySettings chestAndDaily = ChestAndDaily();
        EngineHost.RegisterResource("ChestAndDailySettings", chestAndDaily);
        EngineHost.RegisterResource("GameSettings", Game(chestAndDaily.GetChest("tournament_chest")));
        EngineHost.RegisterResource("Levels", Levels());
        EngineHost.RegisterResource("ShopSettings", Shop());
        EngineHost.RegisterResource("GameLocalization", Localization());
        // The asset's name is set to match the key it is registered under.
        EngineHost.RegisterResource("strings", new TextAsset(Strings) { name = "strings" });
    }

    /// <summary>
    /// Registers the sprite under "Icons/" plus its name and returns that same object, so the
    /// static fields hold the registered sprites.
    /// </summary>
    static Sprite Icon(string name)
    {
        Sprite sprite = new Sprite { name = name };
        EngineHost.RegisterResource("Icons/" + name, sprite);
        return sprite;
    }

    static GameSettings Game(ChestConfiguration tournamentChest)
    {
        GameSettings settings = ScriptableObject.CreateInstance<GameSettings>();
        settings.name = "GameSettings";
        settings.Characters = BattleContent.Characters;
        // The rookie cup is level 0 with a gold reward and no chest, and the master cup is level 1
        // with the tournament chest as its reward.
        settings.Tournaments = new List<TournamentConfiguration>
        {
            Tournament("rookie_cup", "Rookie Cup", "Reward: 1500 Gold", 0, 60, 0.1f, ItemType.Gold, null),
            Tournament("master_cup", "Master Cup", "Reward: a chest", 1, 100, 0.4f, ItemType.Chest, tournamentChest)
        };
        settings.GameEvents = new List<GameEvent>();
        settings.Popups = MenuContent.Popups.ToArray();
        settings.DismemberForce = new Vector2(5f, 15f);
        settings.DismemberRotation = new Vector2(0.5f, 1f);
        settings.BotTutorialDifficulty = 0.1f;
        settings.BotDifficultyStart = new Vector2(0.2f, 0.4f);
        // One linear aim curve that runs from (0, 0) to (1, 1).
        settings.AimMotions = new[] { new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)) };
        settings.RealBotDifficulty = new Vector2(0.3f, 0.6f);
        settings.RealBotThinkTime = new Vector2(1f, 2f);
        settings.RealBotAimTime = new Vector2(1f, 2f);
        settings.ShowcaseGreetingInterval = new Vector2(5f, 10f);
        settings.ShowBanner = true;
        settings.InterstitialAdShowEachN = 2;

        settings.HeadshotSound = Sound("Headshot");
        settings.FatalitySound = Sound("Fatality");
        settings.FinishHimSound = Sound("FinishHim");
        settings.ClickSound = Sound("Click");
        settings.WinSound = Sound("Win");
        settings.LostSound = Sound("Lost");
        settings.RewardGoldSound = Sound("RewardGold");
        settings.RewardCharacterSound = Sound("RewardCharacter");
        settings.PurchaseSound = Sound("Purchase");
        settings.RouletteGoldSound = Sound("RouletteGold");
        settings.RouletteCharacterSound = Sound("RouletteCharacter");
        settings.OpenDaily = Sound("OpenDaily");
        settings.MoveToNextDayDaily = Sound("MoveToNextDayDaily");
        settings.UnlockDaily = Sound("UnlockDaily");

        settings.AudioMixer = EngineHost.CreateAudioMixer("Mixer", new[] { "All", "Only Sound", "Only Music", "Mute" }, new[] { "Sound" });
        return settings;
    }

    /// <summary>
    /// Each call makes a new clip that holds only a name, so two calls with the same name give two
    /// separate objects.
    /// </summary>
    static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Both cups face the same three opponents. Health is the same for all of them, and difficulty
    /// rises by 0.1 with each one, so the rookie cup's 0.1 gives 0.1, 0.2 and 0.3, and the master
    /// cup's 0.4 gives 0.4, 0.5 and 0.6.
    /// </summary>
    static TournamentConfiguration Tournament(string name, string title, string reward, int level, int health, float difficulty, ItemType rewardType, ChestConfiguration chest)
    {
        TournamentConfiguration tournament = ScriptableObject.CreateInstance<TournamentConfiguration>();
        tournament.name = name;
        tournament.Enabled = true;
        tournament.Name = name;
        tournament.Title = title;
        tournament.Reward = reward;
        // Both cups get this message, including the rookie cup itself.
        tournament.LockedMessage = "Win the Rookie Cup first";
        tournament.TournamentLevel = level;
        tournament.Opponents = new List<TournamentOpponent>();
        // List.Find returns null when no character has that Name, so the opponent is then left
        // without a character.
        foreach (string opponent in new[] { "z_cowboy", "z_pirat", "z_baseballer" })
        {
            tournament.Opponents.Add(new TournamentOpponent
            {
                Character = BattleContent.Characters.Find(c => c.Name == opponent),
                Health = health,
                Difficulty = difficulty
            });
            difficulty += 0.1f;
        }
        tournament.RewardType = rewardType;
        // Set to 1500 on both cups, whatever the reward type.
        tournament.RewardGold = 1500;
        tournament.Chest = chest;
        return tournament;
    }

    /// <summary>
    /// Holds a single level. Its Name comes from the ducks config, whose LevelName BattleContent
    /// sets from LevelPrefab's name, and its prefab is that same LevelPrefab.
    /// </summary>
    static LevelsSettings Levels()
    {
        LevelsSettings levels = ScriptableObject.CreateInstance<LevelsSettings>();
        levels.name = "Levels";
        levels.Levels = new List<LevelConfiguration>
        {
            // The ducks mode finds its level by the name its config gives.
            new LevelConfiguration
            {
                // The load has to find the ducks config, or reading LevelName fails.
                Name = Resources.Load<DucksConfiguration>("Ducks/DucksGame").LevelName,
                Enabled = true,
                Prefab = BattleContent.LevelPrefab
            }
        };
        return levels;
    }

    static ShopSettings Shop()
    {
        ShopSettings shop = ScriptableObject.CreateInstance<ShopSettings>();
        shop.name = "ShopSettings";
        // Four IAP items, ordered 0 to 3. Free coins give 250 gold and the gold pack gives 5000,
        // while double gold and no ads carry no item.
        shop.IAPItems = new[]
        {
            ShopItem("free_coins", "Free coins", IAPShopItem.IAPSpecialItem.WatchAds, Gold(250), 0),
            ShopItem("gold_pack", "A pile of gold", IAPShopItem.IAPSpecialItem.None, Gold(5000), 1),
            ShopItem("double_gold", "Double gold for every battle", IAPShopItem.IAPSpecialItem.DoubleGold, null, 2),
            ShopItem("No_ads", "No ads, 15000 gold and two characters", IAPShopItem.IAPSpecialItem.NoAds, null, 3)
        };
        shop.Deals = new[]
        {
            new Deal
            {
                // The starter deal is offered only to players who have not bought, after 3
                // matches. The no-ads deal gives 10000 gold, removes ads and needs 5 matches.
                Enabled = true,
                Name = "deal_starter",
                Title = "Starter deal",
                Image = _gold,
                Rewards = new[] { Gold(3000), Character("z_cowboy") },
                OnlyForNotBuyers = true,
                Duration = 86400,
                MinMatches = 3
            },
            new Deal
            {
                Enabled = true,
                Name = "deal_no_ads",
                Title = "No ads deal",
                Image = _chest,
                Rewards = new[] { Gold(10000) },
                RemovesAds = true,
                Duration = 86400,
                MinMatches = 5
            }
        };
        // Before the first deal's MinMatches: a current deal stops the double-gold battle count.
        shop.DoubleGoldMatches = 2;
        // Name and Id differ: the Id carries a "_weekly" ending.
        shop.SubscriptionItems = new[]
        {
            new SubscriptionItem { Name = "diamond_membership", Id = "diamond_membership_weekly" }
        };
        return shop;
    }

    /// <summary>
    /// Every IAP item gets the gold icon, whatever it gives.
    /// </summary>
    static IAPShopItem ShopItem(string name, string description, IAPShopItem.IAPSpecialItem special, ItemConfiguration item, int order)
    {
        return new IAPShopItem
        {
            Name = name,
            Description = description,
            Icon = _gold,
            SpecialItemName = special,
            Item = item,
            Order = order
        };
    }

    static ItemConfiguration Gold(int value)
    {
        return new ItemConfiguration { ItemType = ItemType.Gold, Value = value, Icon = _gold };
    }

    static ItemConfiguration Character(string name)
    {
        // A character reward is always worth 1000. Name is whatever the caller passes: in the
        // chests, "humans" matches the Group of three characters rather than any character's Name.
        return new ItemConfiguration { ItemType = ItemType.Character, Name = name, Value = 1000, Icon = _character };
    }

    static ItemConfiguration Chest(string name)
    {
        // Value stays at its default. The daily's seventh day uses this with "bonus_chest", which
        // matches the name of the first chest below.
        return new ItemConfiguration { ItemType = ItemType.Chest, Name = name, Icon = _chest };
    }

    static ChestAndDailySettings ChestAndDaily()
    {
        ChestAndDailySettings settings = ScriptableObject.CreateInstance<ChestAndDailySettings>();
        settings.name = "ChestAndDailySettings";
        // The bonus chest's timer is 60 and the other three chests' timers are 900; every chest
        // ends with one character reward.
        settings.Chests = new List<ChestConfiguration>
        {
            ChestConfig("bonus_chest", 60, Gold(100), Gold(250), Gold(500), Character("humans")),
            ChestConfig("end_game_chest", 900, Gold(150), Gold(300), Character("humans")),
            ChestConfig("first_chest", 900, Gold(500), Character("z_cowboy")),
            ChestConfig("tournament_chest", 900, Gold(1000), Gold(2000), Character("z_pirat"))
        };
        // Seven days: gold rising from 100 to 750 over the first six, then the bonus chest on the
        // seventh.
        settings.Daily = new DailyConfiguration
        {
            Days = new[] { Gold(100), Gold(200), Gold(300), Gold(400), Gold(500), Gold(750), Chest("bonus_chest") }
        };
        return settings;
    }

    /// <summary>
    /// Wraps each item in its own entry, keeping the order. The entries' other fields stay at their
    /// defaults, and passing no items gives an empty Items array.
    /// </summary>
    static ChestConfiguration ChestConfig(string name, int timer, params ItemConfiguration[] items)
    {
        ChestItemConfiguration[] entries = new ChestItemConfiguration[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            entries[i] = new ChestItemConfiguration { Item = items[i] };
        }
        return new ChestConfiguration { Name = name, Enabled = true, Items = entries, Timer = timer };
    }

    /// <summary>
    /// English is the default. The mapping links the system's English and Spanish settings to the
    /// "en" and "es" columns of the strings table.
    /// </summary>
    static GameLocalizationSettings Localization()
    {
        GameLocalizationSettings settings = ScriptableObject.CreateInstance<GameLocalizationSettings>();
        settings.name = "GameLocalization";
        settings.DefaultLanguage = "en";
        settings.Languages = new[]
        {
            new LanguageSetting { LanguageName = "en", LanguageImage = new Sprite { name = "flag_en" } },
            new LanguageSetting { LanguageName = "es", LanguageImage = new Sprite { name = "flag_es" } }
        };
        settings.LanguageMapping = new[]
        {
            new LanguageMapping { Language = SystemLanguage.English, TargetName = "en" },
            new LanguageMapping { Language = SystemLanguage.Spanish, TargetName = "es" }
        };
        return settings;
    }
}
