/*
 * Builds the game's whole object tree in code and returns its root inactive, for Host to activate.
 * Build calls the builders in a fixed order, and that order decides which components exist when
 * each Awake, OnEnable and Start runs. The builders pass objects to one another through the static
 * fields, so a later builder reads what an earlier one stored: BuildGame needs the in-game canvas
 * and camera, and BuildZoneSelect and BuildTitle need the screens. Small helpers make plain, UI,
 * text, image, button, slider and particle objects. Every prefab sits under one inactive holder,
 * so only the copies the game makes ever run.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds in code the scene the editor held: the managers, the camera, the game, its prefabs and every
/// screen, wired as the scripts expect, under one inactive root that the caller activates. Art is a
/// blank placeholder.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// An unnamed layer of the project's: the orbs' gravity wells pull pickups, not orbs or enemies.
    /// </summary>
    private const int gravityWellLayer = 11;

    /// <summary>
    /// Filled in by the builders as they run and read by the ones after them. They are overwritten
    /// on each Build, so they always describe the last scene built.
    /// </summary>
    private static Transform root;
    private static Transform prefabs;
    private static Transform cameraTarget;
    private static GameObject mainCamera;
    private static GameObject game;
    private static GameObject gameCanvas;
    private static GameObject menu;
    private static GameObject store;
    private static GameObject moreOrbs;
    private static GameObject gameOver;
    private static GameObject zoneSelect;
    private static GameObject title;
    private static Background background;
    private static GameController gameController;
    private static GameObject floatingScore;
    private static GameObject[] enemyPrefabs;

    /// <summary>
    /// The sound entries AudioManager plays, one a name the code uses.
    /// </summary>
    private static readonly string[] soundNames =
    {
        Constants.bounceSound, Constants.chargePickupCollectedSound, Constants.orbFragmentCollectedSound,
        Constants.playerExplodeSound, Constants.goalCompletedSound, Constants.levelCompletedSound,
        Constants.enemyExplodeSound, Constants.playerSpawnChargeSound, Constants.playerSpawnSound,
        Constants.endWaveChargeSound, Constants.endWaveExplosionSound, Constants.uiButtonClickSound,
        Constants.uiAlternateClickSound, Constants.uiZoneUnlockDeniedSound, Constants.uiZoneUnlockAcceptSound,
        Constants.uiZoneStartButtonSound, Constants.uiZoneButtonSound, Constants.uiStoreBuyButtonSound
    };

    /// <summary>
    /// The scene, inactive: activating it runs Awake and OnEnable in the order the objects were made.
    /// </summary>
    public static GameObject Build()
    {
        // The root is made inactive before anything goes under it, so none of the components added
        // below wake while the tree is still half wired.
        GameObject scene = new GameObject("Scene");
        scene.SetActive(false);
        // Every screen, manager and holder built from here on is parented to this root.
        root = scene.transform;

        // The camera target is made first because the camera's follow, zone select and the title
        // controller all share this one transform.
        cameraTarget = Make(Constants.UICameraTargetName, root).transform;
        // The camera must exist before any builder reads Camera2DFollow from it. Host also finds
        // it through the MainCamera tag.
        BuildCamera();
        // The managers come before every screen, so their Awake runs ahead of the screens' once
        // the root is activated.
        BuildManagers();
        BuildBackground();
        // The prefabs come before the game, which hands the enemy prefabs and the floating score
        // to its spawners.
        BuildPrefabs();
        // The in-game canvas comes before the game, because BuildGame reads its GameUIController
        // and GraphicRaycaster.
        BuildGameCanvas();
        BuildGame();
        BuildNotifications();
        // The menu's theme buttons must start before zone select hides the menu.
        BuildMenu();
        // Store, More Orbs and Game Over are stored before BuildZoneSelect, which hands all three
        // to ZoneSelect.
        BuildStore();
        BuildMoreOrbs();
        BuildGameOver();
        // BuildTitle comes after zone select, and both read menu, game and gameCanvas, which are
        // set by this point.
        BuildZoneSelect();
        BuildTitle();

        // Last, so the game's objects have started before its Start hides the game.
        NeoDuoController controller = Make("Main Controller", root).AddComponent<NeoDuoController>();
        // The controller receives its mixer, the title, zone select and the game. These are the
        // only fields set on it here.
        controller.mixer = new AudioMixer();
        controller.titleScreen = title;
        controller.zoneSelect = zoneSelect;
        controller.game = game;
        // It returns still inactive. Host activates it and then steps one frame, so every Start
        // has run before the first command.
        return scene;
    }

    // ---------------------------------------------------------------- helpers

    private static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f)
    {
        // Parenting comes before the position is set, so x and y are relative to the parent and z
        // is always 0. For example, Make("Game", root, 0, -40) sits 40 units below the root.
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    private static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f) where T : Component
    {
        // This is Make plus one component. It returns the component, not the GameObject.
        return Make(name, parent, x, y).AddComponent<T>();
    }

    private static RectTransform UI(string name, Transform parent, float x, float y, float width, float height)
    {
        // The GameObject is created with a RectTransform, so the cast on the next line always
        // holds.
        GameObject go = new GameObject(name, typeof(RectTransform));
        RectTransform rect = (RectTransform)go.transform;
        // Position and size are set after parenting, so they are in the parent's space. Host
        // compares sizeDelta with the screen size to decide what counts as a cover.
        rect.parent = parent;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// A screen: a canvas sitting where ZoneSelect moves the camera.
    /// </summary>
    private static GameObject Screen(string name, float x, float y, bool active = true)
    {
        // Every screen is 1920 by 1080, and its x and y are offsets from the root. Host's InView
        // measures a screen's position against the camera, and the active flag lets Game Over
        // start hidden.
        GameObject go = UI(name, root, x, y, 1920f, 1080f).gameObject;
        go.SetActive(active);
        return go;
    }

    private static Text MakeText(string name, Transform parent, float x, float y, string text = "", bool outline = false)
    {
        // Texts are 600 by 60. They have raycasts off, so a label over a button never swallows its
        // touch.
        Text label = UI(name, parent, x, y, 600f, 60f).gameObject.AddComponent<Text>();
        label.text = text;
        label.raycastTarget = false;
        if (outline)
        {
            // The outline is a separate component, and BuildTitle later fetches it from the title
            // text.
            label.gameObject.AddComponent<NicerOutline>();
        }
        return label;
    }

    private static Image MakeImage(string name, Transform parent, float x, float y, float width, float height, Color colour)
    {
        // Images made here also have raycasts off. Only a button's own image, added in MakeButton,
        // keeps the default and takes touches.
        Image image = UI(name, parent, x, y, width, height).gameObject.AddComponent<Image>();
        image.color = colour;
        image.raycastTarget = false;
        return image;
    }

    /// <summary>
    /// A button named as a player calls it; its image takes the touches.
    /// </summary>
    private static Button MakeButton(string name, Transform parent, float x, float y, UnityAction onClick, float width = 240f, float height = 90f)
    {
        GameObject go = UI(name, parent, x, y, width, height).gameObject;
        // The Image goes on before the Button, on the same object. That image is the one Host's
        // Colour reads for a button.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A null action adds no listener. The Exclusive theme and Watch Replays buttons rely on
        // this, and Watch Replays gets its listener later.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    private static Slider MakeSlider(string name, Transform parent, float x, float y, float min, float max, UnityAction<float> onChanged)
    {
        // Sliders are 400 by 40, and the caller gives the range.
        Slider slider = UI(name, parent, x, y, 400f, 40f).gameObject.AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        // The listener is added only after both bounds are set. Any change to the value while the
        // range was being set fired with no listener attached.
        slider.onValueChanged.AddListener(onChanged);
        return slider;
    }

    private static ParticleSystem Effect(string name, Transform parent, bool active = true)
    {
        ParticleSystem ps = Add<ParticleSystem>(name, parent);
        // Effects passed active = false stay hidden until a script turns them on. Host treats a
        // pickup's particles being inactive as collected.
        ps.gameObject.SetActive(active);
        return ps;
    }

    /// <summary>
    /// A one-shot effect: it plays once and stays alive a moment after.
    /// </summary>
    private static GameObject Burst(string name, Transform parent, bool active = true)
    {
        ParticleSystem ps = Effect(name, parent, active);
        // The effect runs for one second with no looping, and each particle lives one second. So a
        // burst started at t = 0 stops emitting at 1 s, and its last particles are gone by about 2
        // s.
        ps.loop = false;
        ps.duration = 1f;
        ps.startLifetime = 1f;
        return ps.gameObject;
    }

    private static Text[] Texts(Transform parent, float x, float y, params string[] names)
    {
        // The returned array is in the same order as names, so callers can index it to match a
        // fixed field list.
        Text[] texts = new Text[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each text sits 70 units below the one before and gets an outline. For example,
            // Texts(t, 0, 200, three names) places them at y 200, 130 and 60.
            texts[i] = MakeText(names[i], parent, x, y - i * 70f, "", true);
        }
        return texts;
    }

    // ---------------------------------------------------------------- camera, managers, background

    private static void BuildCamera()
    {
        mainCamera = Make("Main Camera", root);
        // This tag is what Camera.main finds. Host's Nearest, InView and Show all depend on it.
        mainCamera.tag = "MainCamera";
        // The camera sits at z = -10, in front of everything built at z = 0.
        mainCamera.transform.localPosition = new Vector3(0f, 0f, -10f);
        Camera camera = mainCamera.AddComponent<Camera>();
        // Host's InView derives the visible height as twice this size, and the width from the
        // screen's aspect ratio.
        camera.orthographicSize = Constants.defaultCameraSize;
        // The camera follows cameraTarget. Zone select and the title move that target to switch
        // screens.
        mainCamera.AddComponent<Camera2DFollow>().target = cameraTarget;
        mainCamera.AddComponent<BloomOptimized>();
        // Blur is added but starts disabled.
        mainCamera.AddComponent<BlurOptimized>().enabled = false;
        mainCamera.AddComponent<VignetteAndChromaticAberration>();
        mainCamera.AddComponent<CameraController>();
        mainCamera.AddComponent<GameCameraEffectsController>();
    }

    private static void BuildManagers()
    {
        // Player and Statistics load before Goals reads them in its Awake.
        Add<SaveManager>("Save Manager", root);
        Add<Statistics>("Statistics", root);
        Add<Player>("Player", root);
        Add<Goals>("Goals", root);

        // The effects source and the music source share one object. Music loops, and neither plays
        // on wake.
        AudioManager audio = Add<AudioManager>("Audio Manager", root);
        audio.effectsSource = audio.gameObject.AddComponent<AudioSource>();
        audio.effectsSource.playOnAwake = false;
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.musicSource.playOnAwake = false;
        audio.musicSource.loop = true;
        // The clips are named so Host's show command can print music.clip.name, for example "music
        // Title Music".
        audio.titleMusic = new AudioClip { name = "Title Music" };
        audio.gameMusic = new AudioClip { name = "Game Music" };
        // There is one Sound per entry in soundNames, in the same order, and each clip takes its
        // sound's name.
        audio.sounds = new AudioManager.Sound[soundNames.Length];
        for (int i = 0; i < soundNames.Length; i++)
        {
            audio.sounds[i] = new AudioManager.Sound { name = soundNames[i], clip = new AudioClip { name = soundNames[i] } };
        }

        // These managers come after Player, Statistics and Goals, and after the audio, in creation
        // order.
        Add<GameCenter>("Game Center", root);
        Add<Achievements>("Achievements", root);
        Add<Ads>("Ads", root);
        Add<EveryplayHelper>("Everyplay", root);
        Add<Purchaser>("Purchaser", root);
    }

    /// <summary>
    /// One ThemeController a Theme; Torus has a single particle system, the others one a colour.
    /// </summary>
    private static void BuildBackground()
    {
        // The name comes from Constants. Host removes this name and one slash from the front of
        // each particle path it prints.
        background = Add<Background>(Constants.backgroundName, root);
        // The position in this array is cast to Theme below, so the order must follow the Theme
        // enum.
        string[] themes = { "Square", "Triangle", "Star", "Torus" };
        background.themes = new ThemeController[themes.Length];
        for (int i = 0; i < themes.Length; i++)
        {
            ThemeController theme = Add<ThemeController>(themes[i] + " Theme", background.transform);
            // Every theme starts out blue.
            theme.startColour = BackgroundColour.Blue;
            // Only the index that casts to Theme.Torus gets the single emitter. Every other theme
            // gets five.
            theme.isSinglePS = (Theme)i == Theme.Torus;
            if (theme.isSinglePS)
            {
                theme.singlePS = Emitter("Particles", theme.transform);
            }
            else
            {
                theme.bluePS = Emitter("Blue", theme.transform);
                theme.magentaPS = Emitter("Magenta", theme.transform);
                theme.yellowPS = Emitter("Yellow", theme.transform);
                theme.cyanPS = Emitter("Cyan", theme.transform);
                theme.redPS = Emitter("Red", theme.transform);
            }
            background.themes[i] = theme;
        }
    }

    private static PSEmissionController Emitter(string name, Transform parent)
    {
        // The emission controller is added before the ParticleSystem, on the same object.
        PSEmissionController emitter = Add<PSEmissionController>(name, parent);
        emitter.gameObject.AddComponent<ParticleSystem>();
        return emitter;
    }

    // ---------------------------------------------------------------- prefabs

    /// <summary>
    /// Under an inactive holder, so only their copies run.
    /// </summary>
    private static void BuildPrefabs()
    {
        // Prefabs are children of this inactive holder, so none of their components wake. Copies
        // made from them run wherever they are placed.
        GameObject holder = Make("Prefabs", root);
        holder.SetActive(false);
        prefabs = holder.transform;

        RectTransform score = UI("Floating Score", prefabs, 0f, 0f, 300f, 60f);
        score.gameObject.AddComponent<Text>().raycastTarget = false;
        // The floating score prefab is a text that moves at 60 units per second, and ScorePickup
        // receives it later.
        score.gameObject.AddComponent<FloatingScore>().moveSpeed = 60f;
        floatingScore = score.gameObject;

        // The enemies, one an EnemyType in the enum's order; a triangle splits into small triangles.
        string[] names = { "Square Enemy", "Star Enemy", "Triangle Enemy", "Small Triangle Enemy", "Torus Enemy" };
        // The enemy prefabs go into this array by index, and the cast (EnemyType)i picks each
        // one's collider and behaviour.
        enemyPrefabs = new GameObject[names.Length];
        // One explosion prefab is made and shared by every enemy type.
        GameObject explosion = Burst("Enemy Explosion", prefabs);
        for (int i = 0; i < names.Length; i++)
        {
            GameObject enemy = Make(names[i], prefabs);
            enemy.tag = Constants.enemyTag;
            // The enemy layer is looked up by name. BuildOrbPrefab uses the same name to keep the
            // gravity well off enemies.
            enemy.layer = LayerMask.NameToLayer("Enemy");
            enemy.AddComponent<Rigidbody2D>();
            // Small triangles get a 0.5 collider, and every other enemy gets 0.8.
            enemy.AddComponent<CircleCollider2D>().radius = (EnemyType)i == EnemyType.SmallTriangle ? 0.5f : 0.8f;
            Enemy behaviour = enemy.AddComponent<Enemy>();
            behaviour.explosion = explosion;
            // Square and SmallTriangle fall through with no extra behaviour beyond Enemy.
            switch ((EnemyType)i)
            {
                case EnemyType.Star:
                    enemy.AddComponent<StayAndSpinEnemy>();
                    break;
                case EnemyType.Triangle:
                    ExplodeEnemy split = enemy.AddComponent<ExplodeEnemy>();
                    split.spawnPoints = new Transform[3];
                    for (int j = 0; j < 3; j++)
                    {
                        // The three points lie on a unit circle, 120 degrees apart. Using sine for
                        // x and cosine for y, j = 0 gives (0, 1), j = 1 gives about (0.87, -0.5),
                        // and j = 2 gives about (-0.87, -0.5).
                        float angle = j * 120f * Mathf.Deg2Rad;
                        split.spawnPoints[j] = Make("Spawn Point " + (j + 1), enemy.transform, Mathf.Sin(angle), Mathf.Cos(angle)).transform;
                    }
                    break;
                case EnemyType.Torus:
                    enemy.AddComponent<MoveAndStayEnemy>();
                    break;
            }
            // The proximity trigger is a child with radius 2.5, well outside the body collider.
            CircleCollider2D proximity = Add<CircleCollider2D>("Proximity Detector", enemy.transform);
            proximity.isTrigger = true;
            proximity.radius = 2.5f;
            proximity.gameObject.AddComponent<ProximityDetector>();
            enemyPrefabs[i] = enemy;
        }
        // This is set after the loop because the small triangle prefab is made after the triangle
        // prefab.
        enemyPrefabs[(int)EnemyType.Triangle].GetComponent<ExplodeEnemy>().spawnObject = enemyPrefabs[(int)EnemyType.SmallTriangle];
    }

    private static GameObject BuildOrbPrefab()
    {
        // This can only run once BuildPrefabs has set prefabs. BuildGame calls it.
        GameObject orb = Make("Player Orb", prefabs);
        orb.tag = Constants.playerTag;
        orb.layer = LayerMask.NameToLayer(Constants.playerLayerName);
        Add<TrailRenderer>("Trail", orb.transform);
        orb.AddComponent<Rigidbody2D>();
        orb.AddComponent<CircleCollider2D>().radius = 0.5f;
        // The orb has two circle colliders: a 0.5 body, and a 1.0 shield that starts disabled.
        // PlayerShip receives the second one.
        CircleCollider2D shield = orb.AddComponent<CircleCollider2D>();
        shield.radius = 1f;
        shield.enabled = false;
        orb.AddComponent<VectorGridForce>();
        PlayerShip ship = orb.AddComponent<PlayerShip>();
        CircleCollider2D well = Add<CircleCollider2D>(Constants.gravityWellName, orb.transform);
        // The well goes on layer 11. Because it is a child, its layer can differ from the orb's.
        well.gameObject.layer = gravityWellLayer;
        // IgnoreLayerCollision changes the physics settings for those layer pairs across the whole
        // world, not just for this object.
        Physics2D.IgnoreLayerCollision(gravityWellLayer, orb.layer);
        Physics2D.IgnoreLayerCollision(gravityWellLayer, LayerMask.NameToLayer("Enemy"));
        // The well is a radius 2 trigger, so it reaches pickups from 2 units away without pushing
        // them.
        well.isTrigger = true;
        well.radius = 2f;
        well.gameObject.AddComponent<GravityWell>();
        ship.shieldCollider = shield;
        ship.parentPS = Effect("Particles", orb.transform);
        // Little Bits and Big Glow are children of the parent particles, so hiding the parent
        // hides them too. Host reads Big Glow's start colour to report green or red.
        ship.littleBits = Effect("Little Bits", ship.parentPS.transform);
        ship.bigGlow = Effect("Big Glow", ship.parentPS.transform);
        ship.shieldPS = Effect("Shield", orb.transform);
        ship.shieldHit = Effect("Shield Hit", orb.transform);
        // The spawn and explode bursts start inactive for the ship to turn on.
        ship.spawnGreen = Burst("Spawn Green", orb.transform, false);
        ship.spawnRed = Burst("Spawn Red", orb.transform, false);
        ship.explodePSGreen = Burst("Explode Green", orb.transform, false);
        ship.explodePSRed = Burst("Explode Red", orb.transform, false);
        return orb;
    }

    /// <summary>
    /// A pickup: a trigger on the pickup layer with a grid force and its particles.
    /// </summary>
    private static GameObject Pickup(string name, string tag, float radius, out ParticleSystem pickupPS)
    {
        // Pickups go under the prefabs holder. Their tag is how Host's show command finds the
        // copies in play.
        GameObject pickup = Make(name, prefabs);
        pickup.tag = tag;
        pickup.layer = LayerMask.NameToLayer("Pickup");
        CircleCollider2D trigger = pickup.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        trigger.radius = radius;
        pickup.AddComponent<VectorGridForce>();
        // This particle system comes back through the out parameter. Host's State reports a pickup
        // as collected once it is inactive.
        pickupPS = Effect("Pickup Particles", pickup.transform);
        return pickup;
    }

    // ---------------------------------------------------------------- the in-game UI

    private static void BuildGameCanvas()
    {
        // The canvas is named InGameCanvasName, which Host lists as an overlay. It always counts
        // as in view wherever the camera is.
        gameCanvas = UI(Constants.InGameCanvasName, root, 0f, 0f, 1920f, 1080f).gameObject;
        // The raycaster is handed to OrbController in BuildGame.
        gameCanvas.AddComponent<GraphicRaycaster>();
        GameUIController ui = gameCanvas.AddComponent<GameUIController>();
        Transform canvas = gameCanvas.transform;

        ui.gameUIParent = UI("Game UI", canvas, 0f, 0f, 1920f, 1080f).gameObject;
        ui.scoreParent = UI("Score Panel", ui.gameUIParent.transform, 0f, 480f, 600f, 80f).gameObject;
        ui.score = MakeText("Score", ui.scoreParent.transform, 0f, 0f, "0");
        ui.waveNumber = MakeText("Wave", ui.gameUIParent.transform, 0f, 200f);
        // The lambda looks up GameController.Instance when pressed, not while building.
        ui.pauseButton = MakeButton("Pause", ui.gameUIParent.transform, 880f, 460f, () => GameController.Instance.Pause(), 120f, 120f).gameObject;
        PickupUIBar bar = UI("Pickup Bar", ui.gameUIParent.transform, -880f, 480f, 400f, 80f).gameObject.AddComponent<PickupUIBar>();
        // The bar element prefab sits under the inactive prefabs holder. It is 50 by 20, with a
        // cyan highlight of the same size.
        RectTransform element = UI("Pickup Bar Element", prefabs, 0f, 0f, 50f, 20f);
        element.gameObject.AddComponent<Image>().raycastTarget = false;
        element.gameObject.AddComponent<PickupBarElement>().highlight = MakeImage("Highlight", element, 0f, 0f, 50f, 20f, Color.cyan).gameObject;
        bar.pickupBarElement = element.gameObject;

        // The tutorial UI is empty here. BuildTutorial fills it.
        ui.tutorialUIParent = UI("Tutorial UI", canvas, 0f, 0f, 1920f, 1080f).gameObject;

        ui.pauseUIParent = UI("Pause Screen", canvas, 0f, 0f, 1920f, 1080f).gameObject;
        PauseScreen pause = ui.pauseUIParent.AddComponent<PauseScreen>();
        pause.score = MakeText("Score", ui.pauseUIParent.transform, 0f, 200f);
        pause.wave = MakeText("Wave", ui.pauseUIParent.transform, 0f, 120f);
        MakeButton("Resume", ui.pauseUIParent.transform, 0f, 0f, pause.OnResumeButtonPressed);
        MakeButton("Home", ui.pauseUIParent.transform, 0f, -120f, pause.OnHomeButtonPressed);

        ui.goalsUIParent = UI("Goals UI", canvas, -210f, -166f, 600f, 240f).gameObject;
        // The three goal texts start at y 70, one under the next.
        ui.goalsUIParent.AddComponent<GoalsInGameUI>().goals = Texts(ui.goalsUIParent.transform, 0f, 70f, "Goal 1", "Goal 2", "Goal 3");

        ui.powerUpUIParent = UI("Power Up Bar", canvas, 0f, -480f, 300f, 40f).gameObject;
        PowerUpUIBar powerUpBar = ui.powerUpUIParent.AddComponent<PowerUpUIBar>();
        // The bar is 292 by 30 inside its 300 by 40 parent, with the icon 180 units to the left.
        powerUpBar.foregroundBar = MakeImage("Bar", ui.powerUpUIParent.transform, 0f, 0f, 292f, 30f, Color.white);
        powerUpBar.icon = MakeImage("Icon", ui.powerUpUIParent.transform, -180f, 0f, 40f, 40f, Color.white);
    }

    // ---------------------------------------------------------------- the game

    private static void BuildGame()
    {
        // The game sits 40 units below the root. The walls, spawn area and tutorial points are all
        // placed relative to it.
        game = Make("Game", root, 0f, -40f);
        Transform g = game.transform;

        gameController = Add<GameController>(Constants.GameControllerName, g);
        // This is where the canvas's GameUIController learns the controller. BuildGameCanvas ran
        // before any controller existed.
        gameCanvas.GetComponent<GameUIController>().gameController = gameController;
        gameController.gameParent = g;
        gameController.cameraFollow = mainCamera.GetComponent<Camera2DFollow>();
        gameController.background = background;
        gameController.endWaveCharge = Burst("End Wave Charge", prefabs);
        gameController.endWaveBlast = Burst("End Wave Blast", prefabs);

        OrbController orbs = Add<OrbController>(Constants.OrbControllerName, g);
        orbs.uiRaycaster = gameCanvas.GetComponent<GraphicRaycaster>();
        // The orb prefab is built here, so it needs prefabs from BuildPrefabs.
        orbs.playerOrb = BuildOrbPrefab();
        orbs.greenPreSpawn = Burst("Green Pre Spawn", prefabs);
        orbs.redPreSpawn = Burst("Red Pre Spawn", prefabs);
        orbs.gameParent = g;
        // The two orbs start 8 units apart, at x = -4 and x = 4.
        orbs.orb1StartPosition = new Vector2(-4f, 0f);
        orbs.orb2StartPosition = new Vector2(4f, 0f);

        Add<FollowPlayerCenter>(Constants.CameraFollowPointName, g);

        GridController grid = Add<GridController>(Constants.vectorGridName, g);
        grid.gameObject.AddComponent<VectorGrid>();
        grid.gameParent = g;
        // The bounce effect prefab is one holder with two bursts, Flame and Sparks.
        GameObject bounce = Make("Bounce Effect", prefabs);
        Burst("Flame", bounce.transform);
        Burst("Sparks", bounce.transform);
        grid.bouncePS = bounce;

        // The arena's walls, x ±20 and y ±10 about the game parent, each with its particles.
        string[] walls = { Constants.leftRebounderName, Constants.rightRebounderName, Constants.topRebounderName, Constants.bottomRebounderName };
        // This is in the same order as walls: left, right, top, bottom.
        Vector2[] places = { new Vector2(-20f, 0f), new Vector2(20f, 0f), new Vector2(0f, 10f), new Vector2(0f, -10f) };
        gameController.wallPSs = new ParticleSystem[walls.Length];
        for (int i = 0; i < walls.Length; i++)
        {
            GameObject wall = Make(walls[i], g, places[i].x, places[i].y);
            wall.tag = Constants.rebounderTag;
            // Side walls are 1 by 22 and the top and bottom walls are 42 by 1, so they overlap at
            // the corners. The left wall spans y from -11 to 11, and the top wall spans x from -21
            // to 21.
            wall.AddComponent<BoxCollider2D>().size = i < 2 ? new Vector2(1f, 22f) : new Vector2(42f, 1f);
            // wallPSs[i] belongs to walls[i], so index 0 is the left wall's particles.
            gameController.wallPSs[i] = Effect("Wall Particles", wall.transform);
        }

        // The spawner receives the whole array in EnemyType order.
        Add<EnemySpawner>(Constants.enemySpawnerName, g).enemyPrefabs = enemyPrefabs;
        Add<Enemies>(Constants.enemyParentName, g);

        PickupSpawner pickups = Add<PickupSpawner>(Constants.pickupSpawnerName, g);
        BoxCollider2D area = pickups.gameObject.AddComponent<BoxCollider2D>();
        area.isTrigger = true;
        // The 34 by 16 area leaves 3 units to the side walls at x ±20 and 2 units to the top and
        // bottom walls at y ±10.
        area.size = new Vector2(34f, 16f);
        pickups.pickupParent = Make("Pickups", g).transform;
        ParticleSystem particles;
        GameObject charge = Pickup("Charge Pickup", Constants.scorePickupTag, 0.8f, out particles);
        ScorePickup scorePickup = charge.AddComponent<ScorePickup>();
        scorePickup.pickupPS = particles;
        scorePickup.explode = Burst("Explode", charge.transform, false);
        scorePickup.floatingScore = floatingScore;
        pickups.chargePickup = charge;
        // The literal "Orb Fragment" serves as both the name and the tag. Host looks for this
        // exact tag.
        GameObject fragment = Pickup("Orb Fragment", "Orb Fragment", 0.5f, out particles);
        // Of the pickups built here, only the fragment gets a Rigidbody2D.
        fragment.AddComponent<Rigidbody2D>();
        OrbFragmentPickup fragmentPickup = fragment.AddComponent<OrbFragmentPickup>();
        fragmentPickup.pickupPS = particles;
        fragmentPickup.explode = Burst("Explode", fragment.transform, false);
        pickups.fragmentPickup = fragment;

        ObjectPoolManager pools = Add<ObjectPoolManager>(Constants.objectPoolsName, g);
        // poolSize[i] goes with objects[i]: 10 charge pickups and 60 fragments.
        pools.objects = new GameObject[] { charge, fragment };
        pools.poolSize = new int[] { 10, 60 };

        PowerUpController powerUps = Add<PowerUpController>("Power Ups", g);
        powerUps.chargePS = Burst("PowerUp Charge", prefabs);
        GameObject powerUp = Pickup("PowerUp Pickup", Constants.powerUpPickupTag, 1f, out particles);
        PowerUpPickup powerUpPickup = powerUp.AddComponent<PowerUpPickup>();
        powerUpPickup.pickupPS = particles;
        // The glow, big glow and bits hang under pickupPS, so hiding pickupPS hides them as well.
        powerUpPickup.glowPS = Effect("Glow", particles.transform);
        powerUpPickup.bigGlowPS = Effect("Big Glow", particles.transform);
        powerUpPickup.bitsPS = Effect("Bits", particles.transform);
        // The four coloured explosions start inactive.
        powerUpPickup.explosionBlue = Burst("Explosion Blue", powerUp.transform, false);
        powerUpPickup.explosionRed = Burst("Explosion Red", powerUp.transform, false);
        powerUpPickup.explosionGreen = Burst("Explosion Green", powerUp.transform, false);
        powerUpPickup.explosionPurple = Burst("Explosion Purple", powerUp.transform, false);
        powerUpPickup.gridForce = powerUp.GetComponent<VectorGridForce>();
        powerUps.powerUpPickup = powerUp;

        // The tutorial comes last, after gameController and the enemy prefabs are set, because it
        // writes to one and reads the other.
        BuildTutorial(g);
    }

    /// <summary>
    /// The tutorial's move targets and enemy start sit in the arena; its instructions in the in-game UI.
    /// The third and fourth targets lie across the enemy's line (y = 0) from the orbs at the first two.
    /// </summary>
    private static void BuildTutorial(Transform g)
    {
        GameObject tutorialParent = Make("Tutorial", g);
        gameController.tutorialParent = tutorialParent;
        TutorialController tutorial = tutorialParent.AddComponent<TutorialController>();
        tutorial.moveTargetParent = Make("Move Targets", tutorialParent.transform).transform;
        Vector2[] targets = { new Vector2(-8f, 4f), new Vector2(8f, -4f), new Vector2(-8f, -4f), new Vector2(8f, 4f) };
        GameObject[] moveTargets = new GameObject[targets.Length];
        for (int i = 0; i < targets.Length; i++)
        {
            // Each target is a child of the targets parent, named in order from "Move Target 1".
            moveTargets[i] = Make("Move Target " + (i + 1), tutorial.moveTargetParent, targets[i].x, targets[i].y);
            // Host's show command finds targets through this tag, so it must match Host's literal.
            moveTargets[i].tag = "Move Target";
            CircleCollider2D trigger = moveTargets[i].AddComponent<CircleCollider2D>();
            trigger.isTrigger = true;
            trigger.radius = 1f;
            moveTargets[i].AddComponent<MoveTarget>();
        }
        tutorial.moveTarget1 = moveTargets[0];
        tutorial.moveTarget2 = moveTargets[1];
        tutorial.moveTarget3 = moveTargets[2];
        tutorial.moveTarget4 = moveTargets[3];
        // The tutorial enemy starts at (-18, 0), 2 units inside the left wall.
        tutorial.enemyStartPoint = Make("Enemy Start Point", tutorialParent.transform, -18f, 0f).transform;
        tutorial.enemyPrefab = enemyPrefabs[(int)EnemyType.Square];

        Transform ui = gameCanvas.GetComponent<GameUIController>().tutorialUIParent.transform;
        // Every tutorial text sits at (0, 300) over the others.
        tutorial.tutorialTitle = MakeText("Tutorial Title", ui, 0f, 300f, "Tutorial").gameObject;
        tutorial.moveInstruction1 = MakeText("Move Instruction 1", ui, 0f, 300f, "Tap the target to move the green orb there").gameObject;
        tutorial.moveInstruction2 = MakeText("Move Instruction 2", ui, 0f, 300f, "Now the other orb is green: tap the next target").gameObject;
        tutorial.avoidInstruction1 = MakeText("Avoid Instruction", ui, 0f, 300f, "Avoid the enemy: tap the targets to move around it").gameObject;
        tutorial.orbFragInstruction1 = MakeText("Fragments Instruction 1", ui, 0f, 300f, "Exploded enemies leave orb fragments to spend").gameObject;
        tutorial.orbFragInstruction2 = MakeText("Fragments Instruction 2", ui, 0f, 300f, "Tap to move the orbs and collect 5 orb fragments").gameObject;
        tutorial.pickupInstruction1 = MakeText("Pickups Instruction 1", ui, 0f, 300f, "Charge orbs fill the bar and end the wave").gameObject;
        // This text is left empty, and Host's show command skips texts with no words.
        tutorial.pickupInstruction2 = MakeText("Pickups Instruction 2", ui, 0f, 300f).gameObject;
        tutorial.endTutorial = MakeText("End Tutorial", ui, 0f, 300f, "Tutorial complete").gameObject;
    }

    private static void BuildNotifications()
    {
        // The name "Notifications" must match Host's overlay list. Otherwise notifications would
        // be reported only when the camera is near.
        RectTransform canvas = UI("Notifications", root, 0f, 0f, 1920f, 1080f);
        NotificationManager manager = canvas.gameObject.AddComponent<NotificationManager>();
        Text text = MakeText("Notification", canvas, 0f, 0f);
        manager.notification = text.gameObject.AddComponent<Notification>();
    }

    // ---------------------------------------------------------------- the menu

    private static void BuildMenu()
    {
        // The menu screen is offset 60 units left of zone select.
        menu = Screen("Menu", -60f, 0f);
        Transform m = menu.transform;
        MenuSystem system = menu.AddComponent<MenuSystem>();
        system.windowsTransform = UI("Windows", m, 0f, 0f, 1920f, 1080f);
        Transform w = system.windowsTransform;

        // Only the goals window starts active. The other three start hidden.
        system.goalsWindow = Window("Goals Window", w, true);
        GoalsWindow goals = system.goalsWindow.gameObject.AddComponent<GoalsWindow>();
        FillGoalsWindow(goals, GoalsWindow.State.DisplayOnly);

        system.statsWindow = Window("Stats Window", w, false);
        StatsWindow stats = system.statsWindow.gameObject.AddComponent<StatsWindow>();
        // There are thirteen texts from y 400 down in steps of 70, so the last is at 400 - 12 × 70
        // = -440. values[k] matches the k-th name.
        Text[] values = Texts(system.statsWindow.transform, 0f, 400f, "Total Time Alive", "Longest Time Alive", "Games Played",
            "Furthest Wave", "Waves Completed", "Pickups Collected", "Wall Bounces", "Enemies Exploded",
            "Orb With Orb Collisions", "Orb With Enemy Collisions", "Enemies Generated", "Close Calls", "Escape Bounces");
        stats.totalTimeAliveValue = values[0];
        stats.longestTimeAliveValue = values[1];
        stats.gamesPlayedValue = values[2];
        stats.furthestWaveValue = values[3];
        stats.wavesCompletedValue = values[4];
        stats.pickupsCollectedValue = values[5];
        stats.wallBouncesValue = values[6];
        stats.enemiesExplodedValue = values[7];
        stats.orbWithOrbCollisionsValue = values[8];
        stats.orbWithEnemyCollisionsValue = values[9];
        stats.enemiesGeneratedValue = values[10];
        stats.closeCallsValue = values[11];
        stats.escapeBouncesValue = values[12];

        system.settingsWindow = Window("Settings Window", w, false);
        Transform s = system.settingsWindow.transform;
        SettingsWindow settings = s.gameObject.AddComponent<SettingsWindow>();
        // Both volume sliders run from -80 to 0.
        settings.musicVolumeSlider = MakeSlider("Music Volume", s, 0f, 200f, -80f, 0f, settings.OnMusicVolumeValueChanged);
        settings.effectsVolumeSlider = MakeSlider("Effects Volume", s, 0f, 120f, -80f, 0f, settings.OnEffectsVolumeValueChanged);
        MakeButton("Reset Game", s, 0f, 0f, settings.OnResetGameButtonPressed);
        // The commentary component shares the settings window. It keeps each button's Image rather
        // than the Button.
        LiveCommentaryUI commentary = s.gameObject.AddComponent<LiveCommentaryUI>();
        commentary.offButton = MakeButton("Off", s, -300f, -150f, commentary.OnOffButtonPressed).GetComponent<Image>();
        commentary.audioButton = MakeButton("Audio", s, 0f, -150f, commentary.OnAudioButtonPressed).GetComponent<Image>();
        commentary.facecamButton = MakeButton("Facecam", s, 300f, -150f, commentary.OnFacecamButtonPressed).GetComponent<Image>();

        system.aboutWindow = Window("About Window", w, false);
        Transform a = system.aboutWindow.transform;
        AboutWindow about = a.gameObject.AddComponent<AboutWindow>();
        about.versionNumber = MakeText("Version", a, 0f, 300f);
        MakeButton("Developer Twitter", a, 0f, 100f, about.OnMyTwitterButtonClicked);
        MakeButton("Artist Twitter", a, 0f, 0f, about.OnArtTwitterButtonClicked);
        MakeButton("Musician Twitter", a, 0f, -100f, about.OnMusicTwitterButtonClicked);

        // The tabs move the pulsing highlight under themselves as they switch windows.
        Image highlight = MakeImage("Highlight", m, -800f, 300f, 260f, 100f, Color.white);
        MenuHighlight mover = highlight.gameObject.AddComponent<MenuHighlight>();
        highlight.gameObject.AddComponent<GlowHighlight>();
        // tabs[i] goes with tabNames[i].
        UnityAction[] tabs = { system.OnGoalsButtonPressed, system.OnStatsButtonPressed, system.OnSettingsButtonPressed, system.OnAboutButtonPressed };
        string[] tabNames = { "Goals", "Stats", "Settings", "About" };
        for (int i = 0; i < tabs.Length; i++)
        {
            Button tab = MakeButton(tabNames[i], m, -800f, 300f - i * 120f, tabs[i]);
            // The transform is copied into a local for each pass. The lambda on the next line then
            // keeps its own tab rather than the loop's final state.
            Transform target = tab.transform;
            // This listener runs after the window switch that MakeButton added, so each tab both
            // switches the window and moves the highlight.
            tab.onClick.AddListener(() => mover.ChangeTarget(target));
        }
        MakeButton("Back", m, -800f, -400f, () => ZoneSelect.Instance.ReturnFromMenu());

        // The themes panel is built inside the menu, so it shows and hides with it.
        BuildThemes(m);

        GameObject modifiers = UI("Modifiers Window", m, 0f, 0f, 1000f, 600f).gameObject;
        // The modifiers window starts hidden, and the Modifiers button only turns it on. Its
        // CanvasGroup is added before WindowFadeInOut.
        modifiers.SetActive(false);
        modifiers.AddComponent<CanvasGroup>();
        WindowFadeInOut fade = modifiers.AddComponent<WindowFadeInOut>();
        ModifiersWindow modifiersWindow = modifiers.AddComponent<ModifiersWindow>();
        // Each toggle passes the Modifier value as an int.
        UnityAction speedUp = () => modifiersWindow.ModifierToggled((int)Modifier.OrbSpeedUp);
        UnityAction extraOrb = () => modifiersWindow.ModifierToggled((int)Modifier.ExtraOrb);
        modifiersWindow.orbSpeedUp = MakeButton("Orb Speed Up", modifiers.transform, 0f, 100f, speedUp).gameObject;
        modifiersWindow.extraOrb = MakeButton("Extra Orb", modifiers.transform, 0f, 0f, extraOrb).gameObject;
        MakeButton("Close", modifiers.transform, 0f, -200f, fade.OnCloseButtonPressed);
        MakeButton("Modifiers", m, 800f, -280f, () => modifiers.SetActive(true));
    }

    private static Move Window(string name, Transform parent, bool active)
    {
        // Every window has the same size and offset, 1200 by 900 and 100 units left, and they
        // overlap one another.
        RectTransform window = UI(name, parent, -100f, 0f, 1200f, 900f);
        window.gameObject.SetActive(active);
        window.gameObject.AddComponent<CanvasGroup>();
        // MenuSystem keeps the Move component, not the window's GameObject.
        return window.gameObject.AddComponent<Move>();
    }

    private static void FillGoalsWindow(GoalsWindow goals, GoalsWindow.State state)
    {
        // This is shared by the menu's goals window and the game over goals panel. Only the state
        // differs.
        Transform t = goals.transform;
        goals.state = state;
        goals.level = MakeText("Level", t, 0f, 350f);
        goals.objectives = Texts(t, 0f, 200f, "Goal 1", "Goal 2", "Goal 3");
        Image[] stars = new Image[6];
        for (int i = 0; i < 3; i++)
        {
            // In each pass the highlight is made before its star, so the star is the later sibling
            // and draws over it. The highlights fill slots 3 to 5 and the stars fill slots 0 to 2.
            stars[i + 3] = MakeImage("Star Highlight " + (i + 1), t, -400f, 200f - i * 70f, 80f, 80f, Color.yellow);
            stars[i] = MakeImage("Star " + (i + 1), t, -400f, 200f - i * 70f, 60f, 60f, Color.white);
        }
        goals.star1 = stars[0];
        goals.star2 = stars[1];
        goals.star3 = stars[2];
        goals.highlight1 = stars[3];
        goals.highlight2 = stars[4];
        goals.highlight3 = stars[5];
    }

    /// <summary>
    /// The themes panel shows with the menu: square is always there, the others unlock by level or
    /// review; choosing one plays its explosion and switches the background.
    /// </summary>
    private static void BuildThemes(Transform m)
    {
        Transform t = UI("Themes", m, 800f, 0f, 400f, 800f);
        ThemeWindow themes = t.gameObject.AddComponent<ThemeWindow>();
        themes.background = background;
        string[] names = { "Square", "Triangle", "Star", "Torus", "Exclusive" };
        Button[] buttons = new Button[names.Length];
        GameObject[] explosions = new GameObject[4];
        ThemeButton[] locks = new ThemeButton[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            Transform holder = UI(names[i] + " Theme", t, 0f, 300f - i * 120f, 200f, 100f);
            // The index is copied into a local so each theme button's lambda keeps its own ID.
            int themeID = i;
            // The exclusive theme has no background of its own: its button only shows once unlocked.
            buttons[i] = MakeButton(names[i], holder, 0f, 0f, i < 4 ? () => themes.ThemeButtonOnClick(themeID) : (UnityAction)null);
            // Square, at index 0, gets no ThemeButton, so locks[0] stays null and square can't be
            // locked.
            if (i > 0)
            {
                locks[i] = holder.gameObject.AddComponent<ThemeButton>();
                locks[i].button = buttons[i].gameObject;
                // Triangle, Star and Torus read "Level 5", "Level 10" and "Level 15", from i × 5.
                locks[i].unlock = MakeText(names[i] + " Locked", holder, 0f, 0f, i < 4 ? "Level " + (i * 5) : "Leave a review").gameObject;
            }
            // Only the four real themes get an explosion. The exclusive theme has none.
            if (i < 4)
            {
                explosions[i] = Burst(names[i] + " Explosion", t, false);
            }
        }
        themes.square = buttons[0];
        themes.triangle = buttons[1];
        themes.star = buttons[2];
        themes.torus = buttons[3];
        themes.exclusive = buttons[4];
        themes.triangleButton = locks[1];
        themes.starButton = locks[2];
        themes.torusButton = locks[3];
        themes.exclusiveButton = locks[4];
        themes.squareExplosion = explosions[0];
        themes.triangleExplosion = explosions[1];
        themes.starExplosion = explosions[2];
        themes.torusExplosion = explosions[3];
        // The highlight is made after the buttons, so it is their last sibling.
        Image highlight = MakeImage("Theme Highlight", t, 0f, 0f, 220f, 120f, Color.white);
        highlight.gameObject.AddComponent<ThemeSelectHighlight>();
        themes.themeSelectHighlight = (RectTransform)highlight.transform;
    }

    // ---------------------------------------------------------------- the stores

    private static void BuildStore()
    {
        // The store screen is offset 60 units right of zone select.
        store = Screen("Store", 60f, 0f);
        Transform s = store.transform;
        Store upgrades = store.AddComponent<Store>();
        upgrades.orbCount = MakeText("Fragments", s, 0f, 450f);
        string[] names = { "Power Up Frequency", "Orb Fragment Upgrade", "Freeze Efficiency", "Shield Duration" };
        UnityAction[] handlers =
        {
            upgrades.OnPowerUpFrequencyButtonPressed, upgrades.OnOrbFragmentUpgradeButtonPressed,
            upgrades.OnFreezeEfficiencyButtonPressed, upgrades.OnShieldDurationButtonPressed
        };
        StoreButton[] buttons = new StoreButton[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // The buttons are 800 by 120 at y 250, 100, -50 and -200, with handlers[i] for
            // names[i].
            Button button = MakeButton(names[i], s, 0f, 250f - i * 150f, handlers[i], 800f, 120f);
            StoreButton storeButton = button.gameObject.AddComponent<StoreButton>();
            storeButton.upgradePanel = UI("Upgrade Panel", button.transform, 0f, 0f, 800f, 120f).gameObject;
            storeButton.price = MakeText("Price", storeButton.upgradePanel.transform, 300f, 0f);
            storeButton.indicators = new Image[5];
            for (int j = 0; j < 5; j++)
            {
                // The five level indicators are 60 units apart, from x -200 to 40.
                storeButton.indicators[j] = MakeImage("Level " + (j + 1), storeButton.upgradePanel.transform, -200f + j * 60f, 0f, 40f, 40f, Color.white);
            }
            // Both panels live under the button. The fully upgraded text starts hidden.
            storeButton.fullyUpgradedPanel = MakeText("Fully Upgraded", button.transform, 0f, 0f, "Fully upgraded").gameObject;
            storeButton.fullyUpgradedPanel.SetActive(false);
            buttons[i] = storeButton;
        }
        // Store keeps each upgrade's GameObject and its StoreButton as separate fields.
        upgrades.powerUpFrequency = buttons[0].gameObject;
        upgrades.powerUpFrequencyButton = buttons[0];
        upgrades.orbFragmentUpgrade = buttons[1].gameObject;
        upgrades.orbFragmentUpgradeButton = buttons[1];
        upgrades.freezeEfficiency = buttons[2].gameObject;
        upgrades.freezeEfficiencyButton = buttons[2];
        upgrades.shieldDuration = buttons[3].gameObject;
        upgrades.shieldDurationButton = buttons[3];
        MakeButton("Back", s, -800f, -400f, () => ZoneSelect.Instance.ReturnFromMenu());
    }

    private static void BuildMoreOrbs()
    {
        // More Orbs is the rightmost screen, 120 units right of zone select.
        moreOrbs = Screen("More Orbs", 120f, 0f);
        Transform s = moreOrbs.transform;
        RealMoneyStore shop = moreOrbs.AddComponent<RealMoneyStore>();
        shop.orbCount = MakeText("Fragments", s, 0f, 450f);
        Button noAds = MakeButton("No Ads", s, 0f, 300f, shop.OnNoAdsButtonPressed, 600f, 120f);
        shop.noAdsButton = noAds.gameObject;
        shop.noAdsPrice = MakeText("Price", noAds.transform, 200f, 0f);
        string[] packs = { "Small Orbs", "Medium Orbs", "Large Orbs", "Huge Orbs" };
        Text[] prices = new Text[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            // The pack index is copied into a local so each lambda passes its own ID, 0 to 3, to
            // OnStoreButtonPressed.
            int id = i;
            Button pack = MakeButton(packs[i], s, 0f, 150f - i * 150f, () => shop.OnStoreButtonPressed(id), 600f, 120f);
            // Each price text is a child of its pack button.
            prices[i] = MakeText("Price", pack.transform, 200f, 0f);
        }
        shop.smallOrbsPrice = prices[0];
        shop.mediumOrbsPrice = prices[1];
        shop.largeOrbPrice = prices[2];
        shop.hugeOrbsPrice = prices[3];
        MakeButton("Back", s, -800f, -400f, () => ZoneSelect.Instance.ReturnFromMenu());
    }

    // ---------------------------------------------------------------- game over

    private static void BuildGameOver()
    {
        // Game Over starts inactive, at the menu's x and the game's y.
        gameOver = Screen("Game Over", -60f, -40f, false);
        GameOverWindow window = gameOver.AddComponent<GameOverWindow>();
        Transform g = gameOver.transform;

        Transform panel = UI("Game Over Panel", g, 0f, 0f, 1920f, 1080f);
        window.gameOverUI = panel.gameObject;
        window.score = MakeText("Score", panel, 0f, 400f);
        window.newHighscore = MakeText("New Highscore", panel, 0f, 330f, "New highscore!").gameObject;
        window.fragCount = MakeText("Fragments", panel, 700f, 450f);
        window.continueButton = MakeButton("Continue", panel, 0f, 150f, window.OnContinueButtonPressed, 500f, 120f);
        window.continueText = MakeText("Continue Text", window.continueButton.transform, -100f, 0f, "Continue", true);
        window.continueCost = MakeText("Cost", window.continueButton.transform, 150f, 0f, "", true);
        // Watch Video and Leave Review share one place, at (0, 0) on the panel.
        window.watchVideoButton = MakeButton("Watch Video", panel, 0f, 0f, window.OnWatchVideoButtonPressed, 500f, 120f).gameObject;
        window.leaveReviewButton = MakeButton("Leave Review", panel, 0f, 0f, window.OnLeaveReviewButtonPressed, 500f, 120f).gameObject;
        MakeButton("Restart", panel, -200f, -150f, window.OnRestartButtonPressed);
        MakeButton("Home", panel, 200f, -150f, window.OnHomeButtonPressed);
        window.twitterButton = MakeButton("Twitter", panel, -200f, -300f, window.OnTwitterShareButtonPressed).gameObject;
        window.facebookButton = MakeButton("Facebook", panel, 200f, -300f, window.OnFacebookShareButtonPressed).gameObject;

        Transform goalsPanel = UI("Goals Panel", g, 0f, 0f, 1920f, 1080f);
        window.goalsUI = goalsPanel.gameObject;
        GoalsWindow goals = goalsPanel.gameObject.AddComponent<GoalsWindow>();
        // This animates completed goals, unlike the menu's display-only copy.
        FillGoalsWindow(goals, GoalsWindow.State.DisplayAndAnimateCompleted);
        goals.OKButton = MakeButton("OK", goalsPanel, 0f, -300f, window.OnGoalsOKButtonPressed);
        goals.buttonText = MakeText("Label", goals.OKButton.transform, 0f, 0f, "OK");

        Transform replay = UI("Replay Panel", g, 0f, -420f, 600f, 120f);
        window.everyplayUI = replay.gameObject;
        MakeButton("Share Replay", replay, 0f, 0f, window.OnEveryplayShareButtonPressed);
    }

    // ---------------------------------------------------------------- zone select and title

    private static void BuildZoneSelect()
    {
        zoneSelect = Screen("Zone Select", 0f, 0f);
        Transform z = zoneSelect.transform;
        // The zone panels come first, so that each ZoneUI starts, and listens for slides, before
        // ZoneSelect.Start hides it.
        ZoneSelect select = null;
        // Origins (the tutorial) then zones one to four; each panel's lock guards the next zone.
        string[] names = { "Origins", "Zone 1", "Zone 2", "Zone 3", "Zone 4" };
        // Only the entries for Zone 1 to 3 are read. The zeros at both ends are never used.
        int[] prices = { 0, 500, 1000, 2000, 0 };
        GameObject[] panels = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            int index = i;
            Transform panel = UI(names[i], z, 0f, 0f, 1600f, 700f);
            panels[i] = panel.gameObject;
            MakeText("Name", panel, 0f, 250f, names[i]);
            ZoneUI zone = panel.gameObject.AddComponent<ZoneUI>();
            // Origins starts the tutorial. Any later panel i starts the zone whose enum value is i
            // - 1, so "Zone 1" passes 0.
            ZoneID startID = i == 0 ? ZoneID.Tutorial : (ZoneID)(i - 1);
            // Panel i unlocks value i, capped at ZoneFour's value. Origins unlocks the tutorial.
            zone.unlockZoneID = i == 0 ? ZoneID.Tutorial : (ZoneID)Mathf.Min(i, (int)ZoneID.ZoneFour);
            MakeButton(names[i] + " Start", panel, 0f, 0f, () => select.OnZoneStartButtonPressed((int)startID));
            // Origins gets no left button and no highscores, and Zone 4 gets no right button.
            if (i > 0)
            {
                zone.leftButton = MakeButton(names[i] + " Left", panel, -700f, 0f, () => select.OnZoneLeftButtonPressed(index), 120f, 120f).gameObject;
                UserHighscores highscores = panel.gameObject.AddComponent<UserHighscores>();
                highscores.zoneID = startID;
                highscores.alltimeHighscore = MakeText("Highscore", panel, 0f, -150f);
            }
            if (i < 4)
            {
                zone.rightButton = MakeButton(names[i] + " Right", panel, 700f, 0f, () => select.OnZoneRightButtonPressed(index), 120f, 120f).gameObject;
            }
            // Only Zone 1 to 3 get a lock, priced 500, 1000 and 2000.
            if (i > 0 && i < 4)
            {
                zone.unlockPrice = prices[i];
                zone.lockUI = UI("Lock", panel, 700f, 0f, 200f, 200f).gameObject;
                zone.priceText = MakeText("Price", zone.lockUI.transform, 0f, 60f);
                MakeButton("Unlock", zone.lockUI.transform, 0f, -30f, zone.OnUnlockButtonPressed, 160f, 80f);
            }
        }
        // ZoneSelect is added only after all five panels. It is given the screens it switches
        // between.
        select = zoneSelect.AddComponent<ZoneSelect>();
        select.cameraTarget = cameraTarget;
        // The CanvasGroup sits on the zone select screen itself.
        select.zoneSelectCanvasGroup = zoneSelect.AddComponent<CanvasGroup>();
        select.menuScreen = menu;
        select.storeScreen = store;
        select.getMoreOrbsScreen = moreOrbs;
        select.game = game;
        select.gameUIController = gameCanvas;
        select.gameOver = gameOver;

        // The top bar runs across the top of the screen at y 450. Leaderboard and Achievements sit
        // at the bottom.
        Transform bar = UI("Top Bar", z, 0f, 450f, 1920f, 120f);
        select.levelNumber = MakeText("Level", bar, -700f, 0f);
        select.rank = MakeText("Rank", bar, -500f, 0f);
        select.fragmentCount = MakeText("Fragments", bar, 700f, 0f);
        MakeButton("Menu", bar, -880f, 0f, select.OnMenuButtonPressed, 120f, 100f);
        MakeButton("Store", bar, 500f, 0f, select.OnStoreButtonPressed, 160f, 100f);
        MakeButton("More Orbs", bar, 880f, 0f, select.OnGetMoreOrbsButtonPressed, 120f, 100f);
        MakeButton("Leaderboard", z, -300f, -450f, select.OnGameCenterButtonPressed);
        MakeButton("Achievements", z, 300f, -450f, select.OnAchievementsButtonPressed);

        select.origins = panels[0];
        select.zoneOne = panels[1];
        select.zoneTwo = panels[2];
        select.zoneThree = panels[3];
        select.zoneFour = panels[4];
    }

    private static void BuildTitle()
    {
        // The title sits at the same place as zone select, and it is made last among the screens.
        title = Screen("Title", 0f, 0f);
        Transform t = title.transform;
        // One CanvasGroup serves as both Titlescreen's title group and the controller's main
        // group.
        CanvasGroup group = title.AddComponent<CanvasGroup>();
        Titlescreen titlescreen = title.AddComponent<Titlescreen>();
        TitleUIController controller = title.AddComponent<TitleUIController>();

        Text name = MakeText("Title Text", t, 0f, 200f, "Title", true);
        titlescreen.titleGroup = group;
        titlescreen.titleOutline = name.GetComponent<NicerOutline>();
        controller.mainGroup = group;
        controller.cameraTarget = cameraTarget;
        controller.game = game;
        controller.gameUIController = gameCanvas;
        controller.menuScreen = menu;
        // The click sound has its own source on the title, and it does not play on wake.
        controller.buttonClick = title.AddComponent<AudioSource>();
        controller.buttonClick.playOnAwake = false;
        controller.levelNumber = MakeText("Level", t, -700f, 450f);
        controller.rank = MakeText("Rank", t, -500f, 450f);
        controller.localHighScorePanel = UI("Local Highscore", t, 0f, 80f, 600f, 60f).gameObject;
        controller.localHighScore = MakeText("Highscore", controller.localHighScorePanel.transform, 0f, 0f);

        Transform buttons = UI("Buttons", t, 0f, -300f, 1920f, 200f);
        controller.buttonGroup = buttons.gameObject.AddComponent<CanvasGroup>();
        // As the inspector wires it, Start also turns back on the camera's follow, which zone select turned off.
        Button start = MakeButton("Start", buttons, -300f, 0f, controller.OnStartButtonPressed);
        start.onClick.AddListener(() => mainCamera.GetComponent<Camera2DFollow>().enabled = true);
        MakeButton("No Ads", buttons, 0f, 0f, controller.OnNoAdsButtonPressed);
        // This button starts with no listener. The handler belongs to a component that can only be
        // added once the button exists.
        Button replays = MakeButton("Watch Replays", buttons, 300f, 0f, null);
        EveryplayTitleUI everyplay = replays.gameObject.AddComponent<EveryplayTitleUI>();
        replays.onClick.AddListener(everyplay.OnEveryplayWatchReplaysButtonPressed);

        // A touch anywhere on the title; the black cover fades out over it first.
        Button tap = MakeButton("Tap To Start", t, 0f, 0f, titlescreen.OnTitleScreenTap, 1920f, 1080f);
        // Its image is fully transparent, so Host's cover check, which needs alpha above zero,
        // skips it. It still takes touches.
        tap.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        MakeText("Tap Text", tap.transform, 0f, -150f, "Tap to start");
        // Black is made after the tap button, so it is the later sibling and draws over it. Host's
        // show command reports it as a cover while its alpha is above zero.
        titlescreen.black = MakeImage("Black", t, 0f, 0f, 1920f, 1080f, Color.black);
    }
}
