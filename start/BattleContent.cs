/*
 * Builds the battle content in code (characters, weapons, effects, the level prefab and the
 * ducks-mode config) and registers four scene builders by name. Register fills the static
 * Characters, LevelPrefab, _characterPrefab and _weapons before anything reads them: Ducks reads
 * LevelPrefab and _weapons, the scene builders read the prefabs, and Assets reads Characters and
 * the registered ducks config. All four characters share one skeleton, one hit and one stick
 * effect, and the torch as their fatality weapon, while Skin builds a separate skin prefab for
 * each one. The scene builders are only handed to EngineHost here, so they read the fields as
 * Register left them.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's content: characters with their skins, weapons, the level prefab, the ducks
/// asset, and the BattleScene, DucksScene, BoxesScene and Test_Collision scenes.
/// </summary>
public static class BattleContent
{
    /// <summary>
    /// Refilled by each Register in a fixed order. Register sets unlock rules by index 1 to 3, and
    /// Assets looks opponents up here by Name.
    /// </summary>
    public static List<CharacterData> Characters = new List<CharacterData>();
    /// <summary>
    /// Must be set before Ducks runs, since the ducks config copies this prefab's name.
    /// </summary>
    public static GameObject LevelPrefab;

    // The project's layers.
    const int LevelLayer = 8;
    /// <summary>
    /// Layer of the character prefab, each skin and every part and bone under it.
    /// </summary>
    const int CharactersLayer = 9;
    /// <summary>
    /// Layer of the thrown weapon prefabs.
    /// </summary>
    const int ProjectilesLayer = 11;

    /// <summary>
    /// One character prefab shared by the battle and ducks scenes.
    /// </summary>
    static GameObject _characterPrefab;
    /// <summary>
    /// Holds only the axe and the bomb. Ducks copies this array, and the collision test reads
    /// indexes 0 and 1.
    /// </summary>
    static WeaponData[] _weapons;

    public static void Register()
    {
        // Setup runs again for each test: the last run's prefabs are gone with the engine reset.
        Characters.Clear();
        SkeletonData skeleton = Skeleton();
        GameObject hit = EffectPrefab("BloodHit");
        GameObject stick = EffectPrefab("BloodStick");
        // Only the bomb does splash damage, 25. The axe and the torch get 0, though all three get
        // the same splash radius.
        WeaponData axe = Weapon("Axe", 0f);
        WeaponData bomb = Weapon("Bomb", 25f);
        WeaponData torch = Weapon("Torch", 0f);
        // The torch is used only as each character's fatality weapon. It gets a "Burn" fatality
        // whose effect is the fire prefab, and it detaches the head.
        torch.Fatality = ScriptableObject.CreateInstance<Fatality>();
        torch.Fatality.name = "Burn";
        torch.Fatality.Effect = FirePrefab();
        torch.FatalityDetachesHead = true;
        // The torch is left out, so the ducks mode and the collision test never offer it.
        _weapons = new[] { axe, bomb };

        Characters.Add(Character("z_zombie", "Zombie", "zombies", axe, torch, skeleton, hit, stick));
        Characters.Add(Character("z_cowboy", "Cowboy", "humans", bomb, torch, skeleton, hit, stick));
        Characters.Add(Character("z_pirat", "Pirate", "humans", axe, torch, skeleton, hit, stick));
        Characters.Add(Character("z_baseballer", "Baseballer", "humans", bomb, torch, skeleton, hit, stick));
        // The indexes follow the Add order. The cowboy costs 1000 gold, the pirate opens after 2
        // ad watches or with money, and the baseballer opens with a subscription or money, while
        // the zombie keeps the defaults.
        Characters[1].GoldValue = 1000;
        Characters[2].OpenType = CharacterOpenType.AdWatches;
        Characters[2].OpenTypeValue = 2;
        Characters[2].CanBeBoughtWithMoney = true;
        Characters[3].OpenType = CharacterOpenType.Subscription;
        Characters[3].CanBeBoughtWithMoney = true;

        _characterPrefab = EngineHost.CreatePrefab("Character");
        _characterPrefab.layer = CharactersLayer;
        _characterPrefab.AddComponent<Character>();
        LevelPrefab = Level();
        // Runs after LevelPrefab is assigned, because Ducks reads its name. Assets.Levels loads
        // the result by this same path.
        EngineHost.RegisterResource("Ducks/DucksGame", Ducks());

        // Only the builders are registered here; none of them runs yet.
        EngineHost.RegisterScene("BattleScene", BuildBattleScene);
        EngineHost.RegisterScene("DucksScene", BuildDucksScene);
        EngineHost.RegisterScene("BoxesScene", BuildBoxesScene);
        EngineHost.RegisterScene("Test_Collision", BuildTestCollision);
    }

    #region Assets

    /// <summary>
    /// Each call makes a new sprite, so the same name used twice gives two objects.
    /// </summary>
    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Sound(string name)
    {
        return new AudioClip { name = name };
    }

    // The animations SpineController plays; the throw lets go of the weapon at its release event.
    static SkeletonData Skeleton()
    {
        SkeletonData data = new SkeletonData();
        foreach (string name in new[] { "idle", "aim", "greeting", "win", "lose", "fear", "finish_him", "idle_tap", "interaction_1", "interaction_2" })
        {
            // "idle" lasts 2 and every other animation in this list lasts 1.5.
            data.Animations.Add(new Spine.Animation { Name = name, Duration = name == "idle" ? 2f : 1.5f });
        }
        Spine.Animation toss = new Spine.Animation { Name = "throw", Duration = 0.6f };
        // The release event fires 0.25 into the 0.6-long throw.
        toss.Events.Add(new Spine.Event { Name = "release", Time = 0.25f });
        data.Animations.Add(toss);
        return data;
    }

    /// <summary>
    /// Used for the blood hit, the blood stick and the ducks' feathers; each prefab gets an Effect
    /// and a ParticleSystem.
    /// </summary>
    static GameObject EffectPrefab(string name)
    {
        GameObject prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<Effect>();
        prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    static GameObject FirePrefab()
    {
        GameObject prefab = EngineHost.CreatePrefab("Fire");
        // AddComponent returns the new component, so FireEffect's _particles points at the
        // particle system on the same prefab.
        prefab.AddComponent<FireEffect>()._particles = prefab.AddComponent<ParticleSystem>();
        return prefab;
    }

    // A thrown weapon: held kinematic until the throw releases it.
    static WeaponData Weapon(string name, float splashDamage)
    {
        GameObject prefab = EngineHost.CreatePrefab(name);
        // All weapons get the same circle of radius 0.2, follow the camera, and have a splash
        // radius of 2.
        prefab.layer = ProjectilesLayer;
        prefab.AddComponent<SpriteRenderer>().sprite = Art(name);
        prefab.AddComponent<Rigidbody2D>().isKinematic = true;
        prefab.AddComponent<CircleCollider2D>().radius = 0.2f;
        prefab.AddComponent<Projectile>();

        WeaponData weapon = ScriptableObject.CreateInstance<WeaponData>();
        weapon.name = name;
        weapon.WeaponPrefab = prefab;
        weapon.SetAsCameraTarget = true;
        weapon.SplashDamage = splashDamage;
        weapon.SplashRadius = 2f;
        return weapon;
    }

    /// <summary>
    /// Sprite and sound names come from the id, so "z_cowboy" gives "z_cowboy_icon",
    /// "z_cowboy_game_icon" and "z_cowboy_greeting", "_hurt" and "_death". The skin prefab is built
    /// anew for each character.
    /// </summary>
    static CharacterData Character(string name, string title, string group, WeaponData weapon, WeaponData fatality, SkeletonData skeleton, GameObject hit, GameObject stick)
    {
        CharacterData data = ScriptableObject.CreateInstance<CharacterData>();
        data.name = name;
        data.Name = name;
        data.Title = title;
        data.Group = group;
        data.CharacterPrefab = Skin(name, skeleton);
        data.Icon = Art(name + "_icon");
        data.GameIcon = Art(name + "_game_icon");
        data.WeaponData = weapon;
        data.FatalityWeaponData = fatality;
        data.HitEffect = hit;
        data.StickEffect = stick;
        data.GreetingSound = Sound(name + "_greeting");
        data.HurtSound = Sound(name + "_hurt");
        data.DeathSound = Sound(name + "_death");
        return data;
    }

    /// <summary>
    /// Puts the node on the characters' layer at (x, y), relative to its parent.
    /// </summary>
    static GameObject Part(string name, Transform parent, float x, float y)
    {
        GameObject part = Ui.Node(name, parent);
        part.layer = CharactersLayer;
        part.transform.localPosition = new Vector3(x, y, 0f);
        return part;
    }

    // A ragdoll bone: kinematic and its collider off until the ragdoll takes over.
    static GameObject Bone(string name, Transform parent, float x, float y, float radius)
    {
        GameObject bone = Part(name, parent, x, y);
        bone.AddComponent<Rigidbody2D>().isKinematic = true;
        CircleCollider2D collider = bone.AddComponent<CircleCollider2D>();
        collider.radius = radius;
        // The collider starts disabled.
        collider.enabled = false;
        // Each bone holds a child mask at its origin that carries the DamageMask.
        Part(name + "Mask", bone.transform, 0f, 0f).AddComponent<DamageMask>();
        return bone;
    }

    // A hit collider under a parent named for the bone; its body is the character's root.
    static void HitCollider(string bone, Transform parent, float y, float radius)
    {
        // Builds parent/bone/Collider: for example, ("head", skin, 1.75, 0.35) gives a "head" node
        // at y 1.75 with a "Collider" child of radius 0.35. No Rigidbody2D is added at either
        // level.
        Part("Collider", Part(bone, parent, 0f, y).transform, 0f, 0f).AddComponent<CircleCollider2D>().radius = radius;
    }

    // The skin SpineController drives: bones "Body" and "Body/Head" with the pelvis, hit
    // colliders "head" and "body", damage masks and the hand the weapon leaves.
    static GameObject Skin(string name, SkeletonData skeleton)
    {
        GameObject skin = EngineHost.CreatePrefab(name);
        skin.layer = CharactersLayer;
        skin.AddComponent<SkeletonAnimation>().SkeletonData = skeleton;
        skin.AddComponent<MeshRenderer>();
        skin.AddComponent<Animator>();
        Ragdoll ragdoll = skin.AddComponent<Ragdoll>();
        SpineController spine = skin.AddComponent<SpineController>();
        CharacterAnimation animation = skin.AddComponent<CharacterAnimation>();

        // The Body sits at 0.9 in the skin and the Head sits 0.85 above it, which is 1.75 in skin
        // space. These match the "body" and "head" hit colliders at 0.9 and 1.75.
        GameObject body = Bone("Body", skin.transform, 0f, 0.9f, 0.5f);
        Bone("Head", body.transform, 0f, 0.85f, 0.3f);
        // The pelvis sits at 0.5 in skin space, and the same object also serves as the ragdoll's
        // pivot.
        spine.Pelvis = Part("Pelvis", body.transform, 0f, -0.4f);
        ragdoll.Pivot = spine.Pelvis;
        HitCollider("head", skin.transform, 1.75f, 0.35f);
        HitCollider("body", skin.transform, 0.9f, 0.5f);

        // SpineController and CharacterAnimation both point at this one hand node at (0.5, 1.6),
        // whose SpriteRenderer starts with no sprite.
        GameObject hand = Part("WeaponOrigin", skin.transform, 0.5f, 1.6f);
        hand.AddComponent<SpriteRenderer>();
        spine.WeaponOrigin = hand.transform;
        animation.Weapon_Position = hand;
        // The floor marker sits at the skin's origin, where the character stands.
        animation.Floor_Position = Part("Floor", skin.transform, 0f, 0f);

        // A child with a mesh filter and renderer, driven by MeshFromColliders.
        GameObject mesh = Part("ColliderMesh", skin.transform, 0f, 0f);
        mesh.AddComponent<MeshFilter>();
        mesh.AddComponent<MeshRenderer>();
        mesh.AddComponent<MeshFromColliders>();
        return skin;
    }

    static GameObject Level()
    {
        GameObject prefab = EngineHost.CreatePrefab("Graveyard");
        // Uses the same layer as the Floor built for the test scenes.
        prefab.layer = LevelLayer;
        prefab.AddComponent<MeshFilter>();
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<PolygonCollider2D>();
        Level level = prefab.AddComponent<Level>();
        level.Width = 30f;
        level.Height = 10f;
        level.PlatformWidth = new Vector2(4f, 8f);
        level.PlatformHeight = 1.5f;
        level.MinPlatformHeight = 1f;
        level.SlopeAngle = new Vector2(0.5f, 1f);
        level.GroundTextureScale = 1f;
        level.GrassTextureScale = 1f;
        level.PlayersDistance = new Vector2(7f, 10f);
        level.PlayerDistanceFromCorner = 0.5f;
        level.GroundParts = new[] { Art("Gravestone") };
        level.GroundPartsScale = 1f;
        return prefab;
    }

    /// <summary>
    /// Builds the duck prefab together with its config. The prefab's layer is not set. Every duck
    /// gets the same Speed and SpawnHeight pairs, and each uses the hit effect passed in.
    /// </summary>
    static DuckEnemyConfiguration Duck(string name, DuckMovement movement, int gold, int time, GameObject hit)
    {
        GameObject prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = Art(name);
        prefab.AddComponent<Rigidbody2D>().isKinematic = true;
        prefab.AddComponent<CircleCollider2D>().radius = 0.4f;
        prefab.AddComponent<DuckEnemy>().MovementType = movement;

        DuckEnemyConfiguration duck = ScriptableObject.CreateInstance<DuckEnemyConfiguration>();
        duck.name = name;
        duck.Enabled = true;
        duck.Name = name;
        duck.Prefab = prefab;
        duck.Gold = gold;
        duck.Time = time;
        duck.Speed = new Vector2(2f, 3f);
        duck.SpawnHeight = new Vector2(-1f, 3f);
        duck.HitEffect = hit;
        return duck;
    }

    static DucksConfiguration Ducks()
    {
        GameObject feathers = EffectPrefab("Feathers");
        DucksConfiguration ducks = ScriptableObject.CreateInstance<DucksConfiguration>();
        ducks.name = "DucksGame";
        ducks.Name = "DucksGame";
        // The config copies LevelPrefab's name, so LevelPrefab must be set before this runs.
        ducks.LevelName = LevelPrefab.name;
        ducks.LoopEnemiesDelay = new Vector2(1f, 2f);
        ducks.BonusesPerLoop = new Vector2(1f, 2f);
        ducks.Enemies = new List<DuckEnemyConfiguration>
        {
            Duck("Duck", DuckMovement.Linear, 5, 1, feathers),
            Duck("SineDuck", DuckMovement.Sine, 10, 2, feathers)
        };
        // The one bonus, "Clock", gives 0 gold and a time of 10; the ducks give 5 gold and 1, or
        // 10 gold and 2.
        ducks.Bonuses = new List<DuckEnemyConfiguration> { Duck("Clock", DuckMovement.Linear, 0, 10, feathers) };
        // A new list holding the axe and the bomb from _weapons.
        ducks.Weapons = new List<WeaponData>(_weapons);
        return ducks;
    }

    #endregion

    #region Scenes

    static Camera MainCamera(float x, float y)
    {
        Camera camera = Ui.Node("Main Camera", null).AddComponent<Camera>();
        // Sits at z -10, in front of the scene content at z 0.
        camera.transform.position = new Vector3(x, y, -10f);
        return camera;
    }

    // The aim with its trajectory, the tutorial's best-shot trajectory and the power meter texts.
    static AimController Aim(Transform canvas)
    {
        GameObject node = Ui.Node("AimController", null);
        // The node carries one Trajectory and the tutorial child carries another. The aim panel
        // with the power and angle texts goes under the canvas.
        node.AddComponent<Trajectory>();
        AimController aim = node.AddComponent<AimController>();
        aim.TutorialTrajectory = Ui.Node("TutorialTrajectory", node.transform).AddComponent<Trajectory>();
        aim.AimPanel = Ui.Node("AimPanel", canvas).AddComponent<RectTransform>();
        aim.PowerText = Ui.Text("Power", aim.AimPanel);
        aim.AngleText = Ui.Text("Angle", aim.AimPanel);
        return aim;
    }

    // The pause menu: a pause button opens it, its buttons go back to the game or leave it.
    static void PauseMenu(Transform canvas, Object game, string pause, string resume, string exit)
    {
        BattlePopup popup = Ui.Node("PauseMenu", canvas).AddComponent<BattlePopup>();
        // The button is given the game and its pause method, and is also wired to open the popup.
        // Resume is wired the same way to close it, while Exit only names the game's method.
        Button pauseButton = Ui.Button("Pause", canvas, game, pause);
        EngineHost.Wire(pauseButton.onClick, popup, "Open");
        Button resumeButton = Ui.Button("Resume", popup.transform, game, resume);
        EngineHost.Wire(resumeButton.onClick, popup, "Close");
        Ui.Button("Exit", popup.transform, game, exit);
    }

    // The second-chance offer with its countdown; the gold button shows the price.
    static BattleEndScreen SecondChance()
    {
        Canvas canvas = Ui.Canvas("BattleEndScreen");
        BattleEndScreen screen = canvas.gameObject.AddComponent<BattleEndScreen>();
        Ui.Text("Title", canvas.transform, "Second chance?");
        screen.CounterText = Ui.Text("Counter", canvas.transform);
        Ui.Button("WatchAd", canvas.transform, screen, "WatchAd");
        Button buy = Ui.Button("BuySecondChance", canvas.transform, screen, "BuySecondChance");
        Ui.Text("Price", buy.transform);
        // The stored object is the buy button's GameObject, which has the Price text as a child.
        screen.BuySecondChanceButton = buy.gameObject;
        Ui.Button("Surrender", canvas.transform, screen, "Surrender", false);
        return screen;
    }

    static void BuildBattleScene()
    {
        Camera camera = MainCamera(0f, 0f);
        Background();
        // The camera controller and the battle manager get the same AimController.
        CameraController cameraControl = camera.gameObject.AddComponent<CameraController>();
        cameraControl.CharacterZoom = 4f;
        cameraControl.ProjectileZoom = 4.5f;
        cameraControl.ZoomBounds = new Vector2(3f, 6f);
        cameraControl.ZoomSpeed = 3f;
        cameraControl.MoveSpeed = 15f;

        Canvas canvas = Ui.Canvas("BattleUI");
        BattleUI ui = canvas.gameObject.AddComponent<BattleUI>();
        ui.Banner = Ui.Text("Banner", canvas.transform);
        ui.BlurOverlay = Ui.Image("Blur", canvas.transform).gameObject;
        // SecondChance builds its own canvas, separate from the BattleUI canvas.
        ui.EndScreen = SecondChance();
        AimController aim = Aim(canvas.transform);
        cameraControl.AimController = aim;

        BattleManager battle = Ui.Node("BattleManager", null).AddComponent<BattleManager>();
        battle.CamControl = cameraControl;
        battle.AimController = aim;
        battle.BattleUI = ui;
        battle.LevelContainer = Ui.Node("LevelContainer", null);
        battle.CharacterPrefab = _characterPrefab;
        // BattleManager's resume method is "UnpauseGame", while DucksManager's is "ResumeGame".
        PauseMenu(canvas.transform, battle, "PauseGame", "UnpauseGame", "ExitBattle");
    }

    static void BuildDucksScene()
    {
        MainCamera(0f, 0f);
        Background();
        Canvas canvas = Ui.Canvas("DucksUI");
        DucksManager ducks = Ui.Node("DucksManager", null).AddComponent<DucksManager>();
        ducks.TimerText = Ui.Text("Timer", canvas.transform);
        ducks.ScoreText = Ui.Text("Score", canvas.transform);
        ducks.CharacterPrefab = _characterPrefab;
        ducks.EndScreen = SecondChance();
        // This scene stores a Transform, while the battle scene stores the LevelContainer's
        // GameObject.
        ducks.LevelContainer = Ui.Node("LevelContainer", null).transform;
        ducks.AimController = Aim(canvas.transform);
        PauseMenu(canvas.transform, ducks, "PauseGame", "ResumeGame", "ExitBattle");
    }

    // The backdrop that moves against the camera, at half its pace.
    static void Background()
    {
        GameObject background = Ui.Node("Background", null);
        background.AddComponent<SpriteRenderer>().sprite = Art("Background");
        ParallaxBackground parallax = background.AddComponent<ParallaxBackground>();
        parallax.ParallaxX = 0.5f;
        parallax.ParallaxY = 0.5f;
        parallax.ZPosition = 5f;
    }

    // The chosen character beside a weapon that a drag's release flings toward the finger, and
    // boxes that burst when hit hard, side by side: the physics stacks no boxes.
    static void BuildBoxesScene()
    {
        MainCamera(0f, 0f);
        Ui.Text("Hint", Ui.Canvas("BoxesUI").transform, "Release a drag to throw at the boxes");
        // The floor's top is at -4, where the character at y -4 stands.
        Floor(-4.5f);
        GameObject character = Ui.Node("Character", null);
        character.transform.position = new Vector3(-6f, -4f, 0f);
        character.AddComponent<CurrentCharacterShowcase>().UpdateCharacter(false);
        for (int i = 0; i < 3; i++)
        {
            GameObject box = Ui.Node("Box", null);
            // Three boxes at x 3, 4.5 and 6.
            box.transform.position = new Vector3(3f + 1.5f * i, -3.5f, 0f);
            box.AddComponent<SpriteRenderer>().sprite = Art("Box");
            box.AddComponent<Rigidbody2D>();
            box.AddComponent<BoxCollider2D>();
            box.AddComponent<Explodable>();
            box.AddComponent<ExplodableBox>();
            for (int f = 0; f < 4; f++)
            {
                GameObject fragment = Ui.Node("Fragment", box.transform);
                // Integer division places the fragments at the box's four quarters: f = 0 gives
                // (-0.25, -0.25), f = 1 gives (0.25, -0.25), f = 2 gives (-0.25, 0.25) and f = 3
                // gives (0.25, 0.25). Each fragment starts inactive.
                fragment.transform.localPosition = new Vector3(f % 2 - 0.5f, f / 2 - 0.5f, 0f) * 0.5f;
                fragment.AddComponent<SpriteRenderer>().sprite = Art("BoxFragment");
                fragment.AddComponent<Rigidbody2D>();
                fragment.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
                fragment.SetActive(false);
            }
        }
        GameObject weapon = Ui.Node("Weapon", null);
        // With a radius of 0.25 at y -3.75, the weapon's bottom rests on the floor's top at -4.
        weapon.transform.position = new Vector3(-4f, -3.75f, 0f);
        weapon.AddComponent<SpriteRenderer>().sprite = Art("Axe");
        weapon.AddComponent<Rigidbody2D>();
        weapon.AddComponent<CircleCollider2D>().radius = 0.25f;
        weapon.AddComponent<TestWeapon>();
    }

    // Ground whose top lies half a unit above y.
    static void Floor(float y)
    {
        GameObject floor = Ui.Node("Floor", null);
        floor.layer = LevelLayer;
        floor.transform.position = new Vector3(0f, y, 0f);
        // 40 wide, so it spans x from -20 to 20 around the centre.
        floor.AddComponent<BoxCollider2D>().size = new Vector2(40f, 1f);
    }

    // Every character in a row, pushed over from a chosen angle; a tap marks damage.
    static void BuildTestCollision()
    {
        // The camera at (0, 1) carries the SpineDamager.
        MainCamera(0f, 1f).gameObject.AddComponent<SpineDamager>();
        // Its top lies at 0, the height of each character's Floor marker.
        Floor(-0.5f);
        Canvas canvas = Ui.Canvas("TestCollision");
        TestCollision test = canvas.gameObject.AddComponent<TestCollision>();
        // Only the axe and the bomb are offered.
        test.WeaponPrefabs = new[] { _weapons[0].WeaponPrefab, _weapons[1].WeaponPrefab };
        test.WeaponDropdown = Ui.Node("WeaponDropdown", canvas.transform).AddComponent<Dropdown>();
        test.AngleDropdown = Ui.Node("AngleDropdown", canvas.transform).AddComponent<Dropdown>();
        foreach (string method in new[] { "ResetCharacters", "Fire", "EnableRagdolls", "UpdateWeapon", "ReturnToMenu" })
        {
            // Each button is named after the TestCollision method it is given.
            Ui.Button(method, canvas.transform, test, method);
        }
    }

    #endregion
}
