/*
 * Builds the three scenes in code. Each builder creates objects with New, adds the game's
 * components with Add, writes their fields by reflection through Set, and hooks Button listeners
 * to the scripts' methods. Engine.LoadScene runs a builder with waking held off, so every field
 * set here is in place before any Awake runs, even when it is set in a builder's last lines.
 * Bullets and rooms are marked as prefabs and serve only as originals. Boxes rest on floors
 * because each box's centre sits half its height above the surface below.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes from the game's own classes, sets the inspector values and wires the UI
/// buttons to the methods the scenes call. Art is blank placeholder sprites.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each number is set on collider objects and also becomes a mask bit for the scripts:
    /// GroundLayer 8 gives 1 &lt;&lt; 8 = 256. OverlapCircleAll tests layerMask &amp; (1 &lt;&lt;
    /// layer), so both uses must agree.
    /// </summary>
    public const int GroundLayer = 8, WallLayer = 9;
    /// <summary>
    /// Each key yields a "+" and a "-" button, in this order, so Upgrade holds 20 stat buttons:
    /// MaxHealth+, MaxHealth-, MaxE+ and so on.
    /// </summary>
    static readonly string[] StatKeys = { "MaxHealth", "MaxE", "ECost", "ERecRate", "DLevel", "FireRate", "ViCap", "ViCon", "VaCap", "VaCon" };
    /// <summary>
    /// Keys listed here get EfficiencyButton true; all other keys get false.
    /// </summary>
    static readonly string[] LowerIsBetter = { "ECost", "FireRate", "ViCon", "VaCon" };

    public static void MainMenu()
    {
        New("PlayerStatus").AddComponent<PlayerStatusOBJ>();
        Image background = New("Background").AddComponent<Image>();
        MenuController menu = New("Menu").AddComponent<MenuController>();
        menu.BG = background;
        GameObject title = New("Title");
        // Engine does not wake objects that are not live, so components on these inactive panels
        // get Awake only when SetActive(true) is called on them.
        GameObject mainButtons = New("MainButtons", active: false);
        foreach (string key in new[] { "Start", "Stats", "Options", "Exit" }) MenuButton(key, mainButtons, menu);

        GameObject missionSelect = New("MissionSelect", active: false);
        // This object has no Button, so Host.Click sends it OnMouseEnter and OnMouseUp. Find
        // reaches it only while MissionSelect is active.
        GameObject mainGame = New("MainGame", missionSelect);
        mainGame.AddComponent<SpriteRenderer>().sprite = Art("MainGame_Standby");
        Add<ButtonStyle>(mainGame, ("Standby", Art("MainGame_Standby")), ("Hovered", Art("MainGame_Hovered")), ("Clicked", Art("MainGame_Clicked")),
            ("Button", "MainGame"), ("Con", menu));
        MenuButton("Main", missionSelect, menu);
        GameObject difficulty = New("Difficulty", missionSelect);
        InputField field = difficulty.AddComponent<InputField>();
        DifficultySelect select = difficulty.AddComponent<DifficultySelect>();
        // The listener ignores the typed text and only calls UpdateField, so the field's text must
        // be set first, as Host's type command does.
        field.onEndEdit.AddListener(text => select.UpdateField());

        GameObject upgrade = New("Upgrade", active: false);
        StatusScreen screen = upgrade.AddComponent<StatusScreen>();
        var statButtons = new List<StatValueButton>();
        foreach (string key in StatKeys)
            foreach (bool positive in new[] { true, false })
            {
                // No listener is passed here because the listener needs the StatValueButton added
                // next.
                Button button = UIButton(key + (positive ? "+" : "-"), upgrade, null);
                button.gameObject.tag = "ButtonValue";
                StatValueButton stat = Add<StatValueButton>(button.gameObject, ("SS", screen), ("TextRef", button.GetComponent<Text>()), ("Button", key),
                    ("PositiveButton", positive), ("EfficiencyButton", System.Array.IndexOf(LowerIsBetter, key) >= 0), ("Value", 1.1f), ("Cost", 50));
                // stat is declared inside the loop, so each listener keeps its own button's
                // component and sign.
                button.onClick.AddListener(() => { stat.IncreaseDecrease(stat.PositiveButton); screen.ButtonState(); });
                statButtons.Add(stat);
            }
        // The array holds all 20 buttons in creation order.
        Set(screen, "Buttons", statButtons.ToArray());
        GameObject bits = New("Bits", upgrade);
        bits.AddComponent<Text>();
        Add<BitCounter>(bits, ("SS", screen));
        Button respec = UIButton("Respec", upgrade, null);
        respec.onClick.AddListener(() => { screen.Respec(respec); screen.ButtonState(); });
        UIButton("Cancel", upgrade, () => { screen.Cancel(); screen.ButtonState(); });
        UIButton("Confirm", upgrade, () => { screen.Confirm(); screen.ButtonState(); });
        // MissionSelect and Upgrade both have a "Main" button. Find returns the first live match
        // in creation order, so a click by name reaches the button in the active panel, or
        // MissionSelect's button when both panels are active.
        MenuButton("Main", upgrade, menu);

        // These fields are set last but still before MenuController's Awake, because LoadScene
        // wakes objects only after the builder returns.
        Set(menu, "MainMenu", title);
        Set(menu, "MainButtons", mainButtons);
        Set(menu, "Upgrade", upgrade);
        Set(menu, "MissionSelect", missionSelect);
    }

    public static void MainGame()
    {
        New("PlayerStatus").AddComponent<PlayerStatusOBJ>();
        GameObject master = New("GameMaster");
        master.tag = "GameMaster";
        master.AddComponent<GameMaster>();

        GameObject mainBar = New("MainBar");
        HealthBar_Manager bars = mainBar.AddComponent<HealthBar_Manager>();
        bars.HealthBar = New("Health", mainBar).AddComponent<Image>();
        bars.Energy = New("Energy", mainBar).AddComponent<Image>();
        bars.Virus = New("Virus", mainBar).AddComponent<Image>();
        bars.Vacine = New("Vacine", mainBar).AddComponent<Image>();

        GameObject pauseMenu = New("PauseMenu", active: false);
        PauseScript pause = pauseMenu.AddComponent<PauseScript>();
        // key is a new variable in each iteration, so each button passes its own name to
        // RecieveInput.
        foreach (string key in new[] { "Pause", "Options", "Quit", "MainMenu" }) UIButton(key, pauseMenu, () => pause.RecieveInput(key));

        GameObject gameOverPanel = New("GameOver", active: false);
        GameOver gameOver = gameOverPanel.AddComponent<GameOver>();
        Set(gameOver, "Bits", New("Bits", gameOverPanel).AddComponent<Text>());
        UIButton("ReturnToMenu", gameOverPanel, gameOver.ReturnToMenu);

        // Each bullet is a prefab root, so it gets no frames, physics or Find. Instantiate's
        // copies are live because a copy's new root is not marked.
        GameObject blue = Bullet("BulletB"), red = Bullet("BulletR"), green = Bullet("BulletG");

        // The floor's centre is at 19.5 and its height is 1, so its top is at 20. The player's
        // default 1x1 box, centred at 20.5, has its bottom at 20 and rests there without overlap.
        GameObject player = New("Player", null, 0f, 20.5f);
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        // A gravityScale of 2 doubles the stub's gravity, giving an acceleration of -19.62.
        player.AddComponent<Rigidbody2D>().gravityScale = 2f;
        player.AddComponent<BoxCollider2D>();
        Add<InputHandler>(player, ("PausedMenu", pause));
        Add<PlayerController>(player, ("MainBar", mainBar), ("Ground", (LayerMask)(1 << GroundLayer)), ("Wall", (LayerMask)(1 << WallLayer)),
            ("MaxWalkSpeed", 5f), ("JumpForce", 8f), ("LoadedBullet", blue));
        Add<AnimationController>(player, ("FPS", 0.1f));
        player.AddComponent<StatusController>();
        Add<PlayerHealth>(player, ("HealthBar", mainBar), ("GM", gameOver), ("DamageMod", 1f));
        Add<PowerManager>(player, ("BlueBullet", blue), ("RedBullet", red), ("GreenBullet", green));
        // These are children, so they follow the player. GroundCheck is at the bottom edge of the
        // 1-unit box, the wall checks are at its side edges, and BulletLoc is 0.1 past the right
        // edge.
        New("GroundCheck", player, 0f, -0.5f);
        New("WallCheckFront", player, 0.5f, 0f);
        New("WallCheckBack", player, -0.5f, 0f);
        New("BulletLoc", player, 0.6f, 0f);

        // The floor spans x from -20 to 40.
        Solid("Floor", GroundLayer, 10f, 19.5f, 60f, 1f);
        // The wall spans y from 20 to 28, so it stands on the floor. Being on WallLayer, it is in
        // the Wall mask but not in the Ground mask.
        Solid("Wall", WallLayer, 24f, 24f, 1f, 8f);
        // The spike is on layer 0, outside both masks, and its 0.5 height centred at 20.25 rests
        // on the floor.
        Add<SpikeScript>(Solid("Spike", 0, 4f, 20.25f, 1f, 0.5f), ("DamageValue", 10f), ("Mod", 1f), ("LaunchHeight", 12f));
        Fluid("FluidB", 9f);
        Fluid("FluidR", 14f);
        Fluid("FluidG", 19f);

        // Being kinematic, the platform moves only by its velocity, with no gravity and no
        // push-out.
        GameObject platform = Solid("Platform", GroundLayer, -10f, 21f, 3f, 0.5f);
        platform.tag = "MovingPlatform";
        platform.AddComponent<Rigidbody2D>().isKinematic = true;
        Add<MovingPlatform>(platform, ("MovementSpeed", 2f), ("Direction", -1), ("LoopTime", 2f), ("Player", player));
        // The saw has no collider, so it never takes part in contacts.
        GameObject saw = New("Saw", null, 0f, 26f);
        saw.AddComponent<SpriteRenderer>().sprite = Art("Saw");
        saw.AddComponent<Rigidbody2D>().isKinematic = true;
        Add<MovingSaw>(saw, ("TurnSpeed", 5f), ("MoveSpeed", 2f), ("Direction", 1f), ("LoopTime", 2f));

        GameObject level = New("Level");
        Add<MasterGridBuilder>(level, ("RoomTypes", new int[38]), ("GridSizeX", 6), ("BlockDimensions", 61.44f));
        MasterGridBuilder grid = level.GetComponent<MasterGridBuilder>();
        // Type0 takes one room prefab; each other type takes two.
        grid.Type0 = Room("Type0");
        grid.Type1 = new[] { Room("Type1a"), Room("Type1b") };
        grid.Type2 = new[] { Room("Type2a"), Room("Type2b") };
        grid.Type3 = new[] { Room("Type3a"), Room("Type3b") };
        grid.Type4 = new[] { Room("Type4a"), Room("Type4b") };
    }

    // The earlier player with its power-ups, and the two sprite previews, which no scene of the game holds.
    public static void EarlierPlayer()
    {
        GameObject master = New("GameMaster");
        master.tag = "GameMaster";
        master.AddComponent<GameMaster>();
        // The same resting layout one level lower: the floor's top is at 0 and the player's bottom
        // is at 0.
        Solid("Floor", GroundLayer, 0f, -0.5f, 40f, 1f);
        GameObject player = New("Player", null, 0f, 0.5f);
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>().gravityScale = 2f;
        player.AddComponent<BoxCollider2D>();
        Add<PlayerAnimation>(player, ("FrameInterval", 0.1f), ("GunTime", 1f));
        Add<PlayerManager>(player, ("Colour", "B"), ("Bullet_B", Bullet("BulletB")), ("Bullet_R", Bullet("BulletR")), ("Bullet_G", Bullet("BulletG")),
            ("Ground", (LayerMask)(1 << GroundLayer)), ("MaxWalkSpeed", 5f), ("JumpForce", 8f), ("FireCD", 0.5f));
        player.AddComponent<PlayerInput>();
        New("GroundCheck", player, 0f, -0.5f);
        New("BulletSpawn", player, 0.6f, 0f);
        float x = 3f;
        // Power-ups are named after the enum values and placed at x 3, 7 and 11, with 0.5 boxes
        // centred at 0.25 resting on the floor.
        foreach (PowerUpData.Upgrade buff in new[] { PowerUpData.Upgrade.Green, PowerUpData.Upgrade.Red, PowerUpData.Upgrade.Blue })
        {
            Add<PowerUpData>(Solid(buff.ToString(), 0, x, 0.25f, 0.5f, 0.5f), ("Status_Buff", buff));
            x += 4f;
        }

        GameObject tester = New("Tester", null, -6f, 4f);
        tester.AddComponent<SpriteRenderer>();
        Add<AnimTester>(tester, ("FilePath", "Stream/Stream_Run_B"), ("Interval", 0.1f));
        GameObject preview = New("Preview", null, -3f, 4f);
        preview.AddComponent<SpriteRenderer>();
        // Waking ignores enabled, so this disabled PlayerInput still gets Awake, but the frame
        // loop skips it for Start, FixedUpdate and Update.
        preview.AddComponent<PlayerInput>().enabled = false;
        // This runs while the scene is being built, so before any Awake on Preview. It needs a
        // SpriteData on Preview once PlayerAnimator is added; AddComponent adds RequireComponent
        // types first.
        preview.AddComponent<PlayerAnimator>().GetComponent<SpriteData>().CompileAnimSets("G");
    }

    /// <summary>
    /// Without a parent, the local position is the world position; with one, it is an offset from
    /// the parent.
    /// </summary>
    public static GameObject New(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0f);
        if (!active) go.SetActive(false);
        return go;
    }

    // Adds a component and sets its fields as the inspector would, private ones included.
    public static T Add<T>(GameObject go, params (string Field, object Value)[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach ((string field, object value) in fields) Set(component, field, value);
        return component;
    }

    /// <summary>
    /// GetField finds private fields only where the runtime type itself declares them. A name it
    /// cannot find gives null, and the SetValue call then throws NullReferenceException.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static Sprite Art(string name) => new Sprite { name = name };

    static Button UIButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = New(name, parent);
        // The label is the button's own name, so Look prints text="Start" for the Start button.
        go.AddComponent<Text>().text = name;
        Button button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static void MenuButton(string key, GameObject parent, MenuController menu)
    {
        Button button = UIButton(key, parent, null);
        ButtonScript script = Add<ButtonScript>(button.gameObject, ("Con", menu), ("Button", key));
        button.onClick.AddListener(script.SendInput);
    }

    /// <summary>
    /// Bullets have zero gravity and no collider, so they move only by their velocity and never
    /// report contacts.
    /// </summary>
    public static GameObject Bullet(string name)
    {
        GameObject bullet = New(name);
        bullet.AddComponent<SpriteRenderer>().sprite = Art(name);
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Add<BulletScript>(bullet, ("BulletSpeed", 15f), ("TravelTime", 1f));
        // Marking the prefab makes WakeSelf skip it after the build, so only its copies get Awake.
        Engine.MarkPrefab(bullet);
        return bullet;
    }

    static GameObject Room(string name)
    {
        GameObject room = New(name);
        room.AddComponent<SpriteRenderer>().sprite = Art(name);
        Engine.MarkPrefab(room);
        return room;
    }

    public static GameObject Solid(string name, int layer, float x, float y, float width, float height)
    {
        GameObject go = New(name, null, x, y);
        // The box is centred on (x, y) and spans x plus or minus width/2 and y plus or minus
        // height/2.
        go.layer = layer;
        go.AddComponent<SpriteRenderer>().sprite = Art(name);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go;
    }

    static void Fluid(string name, float x)
    {
        // Substring(5) drops "Fluid", so "FluidB" gives type "B". Top is raised 0.25, to the box's
        // top edge.
        GameObject fluid = Solid(name, 0, x, 20.25f, 1f, 0.5f);
        SpriteRenderer top = New("Top", fluid, 0f, 0.25f).AddComponent<SpriteRenderer>();
        SpriteRenderer body = New("Body", fluid).AddComponent<SpriteRenderer>();
        Add<FluidScript>(fluid, ("Type", name.Substring(5)), ("Top", new[] { Art(name + "_Top_0"), Art(name + "_Top_1") }),
            ("Body", new[] { Art(name + "_Body_0"), Art(name + "_Body_1") }), ("Top_SR", top), ("Body_SR", new[] { body }));
    }
}
