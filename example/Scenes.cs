// The host's scenes, built as the game's Unity scenes hold them: the objects, names, tags, hierarchy, components and
// field values that the scripts look up. Art is blank. Build index 0 is the title scene, 1 to 4 the levels.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes {
    /// <summary>
    /// Each pass copies the loop counter into index, so each builder keeps its own level from 1 to
    /// 4. A lambda capturing the counter itself would see its value after the loop, 5.
    /// </summary>
    public static void Register() {
        SceneManager.RegisterBuilder(0, Title);
        for (int level = 1; level <= 4; level++) {
            int index = level;
            SceneManager.RegisterBuilder(index, () => Level(index));
        }
    }

    /// <summary>
    /// A tag is set only when one is given. Without a parent the object is a root of the scene.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = null) {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Returns the added component, not its object, so callers add .gameObject when they need the
    /// object.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The panel is shown or hidden through its CanvasGroup, not SetActive. A hidden group has
    /// alpha 0, is not interactable and blocks no raycasts, while the object itself stays active.
    /// </summary>
    static GameObject Group(string name, GameObject parent, bool shown) {
        var group = Make<CanvasGroup>(name, parent);
        group.alpha = shown ? 1 : 0;
        group.interactable = group.blocksRaycasts = shown;
        return group.gameObject;
    }

    /// <summary>
    /// Returns the same object, so a field can be assigned and deactivated in one expression.
    /// </summary>
    static GameObject Hidden(GameObject go) {
        go.SetActive(false);
        return go;
    }

    // Sets a [SerializeField] field, as Unity's loader does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    // Each empty inspector field for a GameObject, AudioSource or Button gets an object of its own, named after the field.
    static void Fill(Component component, string except = null) {
        // Only fields declared on the component's own type are filled, and only public or
        // [SerializeField] ones that are still null, so anything assigned before Fill is kept.
        // Assigning such a field after Fill would leave the placeholder behind as an extra child.
        // except names one field to leave null.
        foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
            if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(component) != null || field.Name == except) continue;
            // Placeholders become children of the component's object. Fields of any other type
            // stay empty.
            if (field.FieldType == typeof(GameObject)) field.SetValue(component, Make(field.Name, component.gameObject));
            else if (field.FieldType == typeof(AudioSource) || field.FieldType == typeof(Button))
                field.SetValue(component, Make(field.Name, component.gameObject).AddComponent(field.FieldType));
        }
    }

    static ObjectsManager SceneBasics() {
        // The camera carries the MainCamera tag, which Camera.main looks for. It stands 20 units
        // up, the height from which ScreenToWorldPoint measures depth.
        var om = Make<ObjectsManager>("BundleManager");
        om.brightness = new Material("Brightness");
        var camera = Make("Main Camera", null, "MainCamera");
        camera.transform.position = new Vector3(0, 20, 0);
        camera.AddComponent<Camera>();
        // One Material object serves both the manager's brightness and the camera effect, so a
        // float set through one is read through the other.
        camera.AddComponent<CustomImageEffect>().EffectMaterial = om.brightness;
        Make<EventSystem>("EventSystem");
        return om;
    }

    static Slider AnimatedSlider(string name, GameObject parent) {
        var slider = Make<Slider>(name, parent);
        slider.gameObject.AddComponent<Animator>();
        return slider;
    }

    // The options window of the title menu and of the pause menu: brightness, resolution and the three volumes.
    static GameObject OptionsWindow(ObjectsManager om, GameObject parent) {
        // The window starts hidden. Each call gives the manager a new mixer and new sliders for
        // the scene being built.
        var window = om.OptionWindow = Group("OptionWindow", parent, false);
        om.MasterMixer = new AudioMixer { name = "MasterMixer" };
        // The manager keeps both the Slider components and their objects, which are the same
        // objects.
        om.brightnessSlider = AnimatedSlider("SliderB", window);
        om.SliderB = om.brightnessSlider.gameObject;
        om.optionsFirstButton = Make<Button>("HandleB", window).gameObject;
        om.Dropdown = Make<Button>("Dropdown", window).gameObject;
        om.resolutionOptions = Group("ResolutionOptions", window, false);
        om.volumeSlider = AnimatedSlider("SliderV", window);
        om.musicSlider = AnimatedSlider("SliderM", window);
        om.soundEffectsSlider = AnimatedSlider("SliderS", window);
        om.SliderV = om.volumeSlider.gameObject;
        om.SliderM = om.musicSlider.gameObject;
        om.SliderS = om.soundEffectsSlider.gameObject;
        om.HandleV = Make<Button>("HandleV", window).gameObject;
        om.HandleM = Make<Button>("HandleM", window).gameObject;
        om.HandleS = Make<Button>("HandleS", window).gameObject;
        Fill(window.AddComponent<GraphicOptions>());
        Fill(window.AddComponent<Sound>());
        return window;
    }

    static void Title() {
        // In the title scene the menu group starts shown, and the level, options, credits and
        // control windows start hidden.
        var om = SceneBasics();
        var canvas = Make("TitleScreen_Canvas");
        var menu = Group("TitleMenu", canvas, true);
        var titleScreen = Make<TitleScreen>("TitleScreen", canvas);
        titleScreen.NortaVanLogo = Make("NortaVanLogo", canvas);
        titleScreen.TitleMenu = menu;
        // Menu entries are CanvasGroup objects under the menu. Their _Sprite counterparts start
        // inactive.
        om.LevelButton = Group("LevelButton", menu, true);
        om.OptionsButton = Group("OptionsButton", menu, true);
        om.CreditsButton = Group("CreditsButton", menu, true);
        om.ControlButton = Group("ControlButton", menu, true);
        om.QuitButton = Group("QuitButton", menu, true);
        om.LevelButton_Sprite = Hidden(Make("LevelButton_Sprite", menu));
        om.OptionsButton_Sprite = Hidden(Make("OptionsButton_Sprite", menu));
        om.CreditsButton_Sprite = Hidden(Make("CreditsButton_Sprite", menu));
        om.ControlButton_Sprite = Hidden(Make("ControlButton_Sprite", menu));
        om.QuitButton_Sprite = Hidden(Make("QuitButton_Sprite", menu));
        // Fill gives TitleMenu's remaining empty fields placeholder children under the menu.
        Fill(menu.AddComponent<TitleMenu>());

        var levels = om.LevelWindow = Group("LevelWindow", canvas, false);
        var selection = levels.AddComponent<LevelSelection>();
        Group("Start", levels, true);
        // Levels and Level1Button go through Set, by field name. Both are set before Fill, so Fill
        // leaves them alone.
        Set(selection, "Levels", Make<Animator>("Levels", levels).gameObject);
        selection.Level1 = Make<Button>("Level1", levels);
        // Level1Button and the manager's levelFirstButton are the object of the Level1 button.
        Set(selection, "Level1Button", om.levelFirstButton = selection.Level1.gameObject);
        Fill(selection);

        // On the title screen the options window carries the Options script.
        OptionsWindow(om, canvas).AddComponent<Options>();
        om.CreditsWindow = Group("CreditsWindow", canvas, false);
        om.creditsFirstButton = Make("CreditsBack", om.CreditsWindow);
        om.ControlWindow = Group("ControlWindow", canvas, false);
        om.controlFirstButton = Make("ControlsNext", om.ControlWindow);
        Fill(om.ControlWindow.AddComponent<Controls>());
    }

    static void Level(int index) {
        var om = SceneBasics();
        // SceneBasics returns only the manager, so the camera it made is found again by name to
        // add the animator and the shake.
        var camera = GameObject.Find("Main Camera");
        camera.AddComponent<Animator>();
        camera.AddComponent<ScreenShake>();

        // The balancing values of every level.
        var balance = Make<BalancingVariablesManager>("BalancingVariables");
        balance.bulletSpeed = 30;
        balance.timeTheShotIsFlying = 0.5f;
        balance.cooldownTimeInSeconds = 1;
        balance.stunTime = 2;
        balance.baseTime = 5;
        balance.slowingHardness = 2;
        balance.cooldownTime = 3;
        balance.speed = 40;
        balance.maxSpeed = 8;
        balance.doubleInputVelocityDivider = 1.4f;
        balance.dashHardness = 60;
        balance.dashLoadingTime = 60;
        balance.movemetSmoothness = 10;
        balance.bombTime = 20;
        balance.cooldownTimeForBombSwitch = 1;

        om.P1Color = new Material("P1Color");
        om.P2Color = new Material("P2Color");
        om.LightOn = new Material("LightOn");
        om.LightOff = new Material("LightOff");
        om.Pointer = Make<Animator>("Pointer").gameObject;
        om.Player1 = Player("Player 1", new Vector3(-6, 0, 0));
        om.Player2 = Player("Player 2", new Vector3(6, 0, 0));
        // These lookups depend on the Poly_Bird and Sphere_Bomb children that Player builds under
        // those names.
        om.BombP1 = om.Player1.transform.FindChild("Poly_Bird").FindChild("Sphere_Bomb").gameObject;
        om.BombP2 = om.Player2.transform.FindChild("Poly_Bird").FindChild("Sphere_Bomb").gameObject;
        Fill(om.BombP1.AddComponent<BombBlinkController>());
        // The gun is the child of Aim that carries TazerController, as Player builds it.
        om.GunP1 = om.Player1.GetComponentInChildren<TazerController>().gameObject;
        om.GunP2 = om.Player2.GetComponentInChildren<TazerController>().gameObject;
        om.BulletP1 = Bullet("BulletP1");
        om.BulletP2 = Bullet("BulletP2");
        om.ParticleSystemBulletP1 = Make("ParticleSystemBulletP1");
        om.ParticleSystemBulletP2 = Make("ParticleSystemBulletP2");

        var bomb = Make("Bomb");
        bomb.AddComponent<BoxCollider>();
        Fill(bomb.AddComponent<BombStart>());
        // Three trail spheres hang under the bomb object.
        for (int i = 1; i <= 3; i++) Make<TrailRenderer>("Sphere" + i, bomb);
        om.BombFlare = Make("BombFlare");

        // Base writes the planted bomb and the two lights straight into the manager's fields
        // through its out parameters.
        om.BaseOne = Base("Base1", new Vector3(-12, 0, 0), out om.BombBaseOne, out om.LightOnBase1, out om.LightOffBase1);
        om.BaseTwo = Base("Base2", new Vector3(12, 0, 0), out om.BombBaseTwo, out om.LightOnBase2, out om.LightOffBase2);
        Make("Wall", null, "Wall").AddComponent<BoxCollider>();
        var door = Make("LaserDoor");
        door.AddComponent<CapsuleCollider>().isTrigger = true;
        door.AddComponent<MeshRenderer>();
        door.AddComponent<LaserDoorBehaviour>();
        var activator = Make("LaserDoorActivator");
        activator.AddComponent<BoxCollider>().isTrigger = true;
        var doorActivator = activator.AddComponent<LaserDoorActivator>();
        // Door is set before Fill, so the activator points at the real door rather than at a
        // placeholder.
        Set(doorActivator, "Door", door);
        Fill(doorActivator);

        var hud = Make("HUD_Canvas");
        var roundStart = hud.AddComponent<RoundStart>();
        // The manager and RoundStart share one Text, and that text's object carries the Animator.
        om.RoundStartText = roundStart.RoundStartText = Make<Text>("RoundStartText", hud);
        roundStart.RoundStartTextObject = om.RoundStartText.gameObject;
        roundStart.RoundStartTextObject.AddComponent<Animator>();
        roundStart.Player1 = om.Player1;
        roundStart.Player2 = om.Player2;
        // The boxed value must already have the field's type, because SetValue does not convert
        // it; here that type is float.
        Set(roundStart, "LoadingTime", 2f);
        Fill(roundStart);
        om.DashBarP1 = Make<Image>("DashBarP1", hud);
        om.DashBarP2 = Make<Image>("DashBarP2", hud);

        var gameOverScreen = om.GameOverScreen = Group("Game Over Screen", hud, false);
        om.WinnerText = Make<Text>("WinnerText", gameOverScreen);
        var gameOver = gameOverScreen.AddComponent<GameOver>();
        gameOver.nextRoundButton = om.nextRoundButton = Make("Next Round", gameOverScreen);
        gameOver.tryAgainButton = om.tryAgainButton = Make("Try Again", gameOverScreen);
        gameOver.returnButton = om.returnButton = Make("Return", gameOverScreen);
        // Only levels 1 to 3 get a Next Level button. On level 4 the field stays null, and Fill is
        // told to skip it so no placeholder takes its place.
        gameOver.nextLevelButton = om.nextLevelButton = index < 4 ? Make("Next Level", gameOverScreen) : null;
        // Both winner panels start inactive.
        Set(gameOver, "WinnerPanelBlue", Hidden(Make("WinnerPanelBlue", gameOverScreen)));
        Set(gameOver, "WinnerPanelPink", Hidden(Make("WinnerPanelPink", gameOverScreen)));
        Fill(gameOver, "nextLevelButton");

        var pause = Group("Pause Menu", hud, false);
        om.PauseUserInterface1 = Make("PauseUserInterface1", pause);
        om.ResumeButton = Group("Resume", pause, true);
        // In a level the manager's OptionsButton and PauseOptionsButton are the same pause entry,
        // and ControlButton is the pause menu's Controls entry.
        om.OptionsButton = om.PauseOptionsButton = Group("Options", pause, true);
        om.ControlButton = Group("Controls", pause, true);
        om.RestartButton = Group("Restart", pause, true);
        om.ReturnButton = Group("Return To Title", pause, true);
        om.OptionsButton_Sprite = Hidden(Make("OptionsButton_Sprite", pause));
        om.ControlButton_Sprite = Hidden(Make("ControlButton_Sprite", pause));
        Fill(pause.AddComponent<PauseMenu>());
        // In a level the options window hangs under the HUD and carries TitleMenu instead of
        // Options.
        var options = OptionsWindow(om, hud);
        om.ControlWindow = Group("ControlWindow", hud, false);
        om.controlFirstButton = Make("ControlsBack", om.ControlWindow);
        Fill(options.AddComponent<TitleMenu>());

        om.BaseTimer = Make<Text>("BaseTimer");
        var tutorial = Make<CanvasGroup>("TutorialLevel1");
        tutorial.gameObject.AddComponent<Animator>();
        // Eleven bare root objects, each named Crystal followed by its suffix.
        foreach (var crystal in new[] { "RR", "R", "M", "L", "LL", "RR Color", "R Color", "M Color P1", "M Color P2", "L Color", "LL Color" })
            Make("Crystal " + crystal);
        om.GameShowcase = Make("GameShowcase");
    }

    // A bird: its body, the bomb it carries, its trail and explosion, and the aim that holds its gun.
    static GameObject Player(string name, Vector3 position) {
        // The player object is tagged with its own name, "Player 1" or "Player 2", and the gun
        // under it gets the same tag.
        var player = Make(name, null, name);
        player.transform.position = position;
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        // This is the layout Level relies on: Poly_Bird directly under the player, with a
        // Sphere_Bomb child.
        var bird = Make<Animator>("Poly_Bird", player).gameObject;
        Make<MeshRenderer>("Sphere_Bomb", bird);
        Make("Flare", bird);
        Make("Trail_Effect", player);
        Explosion(player);
        var aim = Make<AimController>("Aim", player).gameObject;
        Fill(Make("Gun", aim, name).AddComponent<TazerController>());
        // MovementController and BombSwitch are filled after every named child exists. Any
        // placeholders they get become extra children of the player.
        Fill(player.AddComponent<MovementController>());
        Fill(player.AddComponent<BombSwitch>());
        return player;
    }

    static void Explosion(GameObject parent) {
        // The child is named Explosion, so Find reaches it as "Player 1/Explosion" or
        // "Base1/Explosion".
        var explosion = Make<Animator>("Explosion", parent).gameObject;
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<UnscaledTimeParticle>();
    }

    static GameObject Bullet(string name) {
        var bullet = Make(name);
        // The bullet and its WallHit child are both trigger colliders.
        bullet.AddComponent<BoxCollider>().isTrigger = true;
        bullet.AddComponent<MeshRenderer>();
        bullet.AddComponent<BulletBahaviour>();
        bullet.AddComponent<HitShotBehaviour>();
        var wallHit = Make("WallHit", bullet);
        wallHit.AddComponent<BoxCollider>().isTrigger = true;
        wallHit.AddComponent<WallHitBehaviour>();
        return bullet;
    }

    static GameObject Base(string tag, Vector3 position, out GameObject plantedBomb, out GameObject lightOn, out GameObject lightOff) {
        // The base's name and tag are the same, Base1 or Base2.
        var home = Make(tag, null, tag);
        home.transform.position = position;
        home.AddComponent<BoxCollider>().isTrigger = true;
        home.AddComponent<MeshRenderer>();
        Fill(home.AddComponent<BaseController>());
        Fill(home.AddComponent<BombInBaseBlinkBehaviour>());
        Explosion(home);
        Make<MeshRenderer>("Base_Effect", home);
        lightOn = Make("Light_On", home);
        lightOff = Make("Light_Off", home);
        // The planted bomb starts inactive, while the two lights start active.
        plantedBomb = Hidden(Make<MeshRenderer>("Bomb_Planted", home).gameObject);
        return home;
    }
}
