// The Unity player's part: builds in code what the editor's scenes and prefabs hold, with every
// field the scripts read set, the tags they look up and the names the host's commands use.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        PlayerLoop.AddScene("Loading", Loading);
        PlayerLoop.AddScene("MainMenu", MainMenu);
        PlayerLoop.AddScene("MissionSelection", MissionSelection);
        PlayerLoop.AddScene("Store", Store);
        PlayerLoop.AddScene("GamePlay", GamePlay);
        PlayerLoop.AddPrefab("Soldier", Soldier);
        PlayerLoop.AddPrefab("NotEnoughText", NotEnoughText);
        // Art and panels: blank placeholders.
        foreach (string name in new[] { "Mission1", "Mission2", "Mission3", "MissionCompleteUI", "MissionFailedUI", "GamePaused", "Settings", "Quite" })
            PlayerLoop.AddPrefab(name, () => new GameObject(name));
    }

    /// <summary>
    /// Every object gets a tag, Untagged by default, and is hung under parent's transform when a
    /// parent is given; scripts and host commands find objects by these names and tags.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    static UILabel Label(string name, GameObject parent) { return Make(name, parent).AddComponent<UILabel>(); }

    static UISlider Slider(string name, GameObject parent) { return Make(name, parent).AddComponent<UISlider>(); }

    // A tween waits, disabled, until a script plays it.
    static T Tween<T>(GameObject go) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    /// <summary>
    /// Each call makes a new root object named GAv3, so MainMenu and GamePlay each build their own.
    /// </summary>
    static GoogleAnalyticsV3 Analytics() { return Make("GAv3").AddComponent<GoogleAnalyticsV3>(); }

    /// <summary>
    /// The camera is a root object tagged UICamera; Store and GamePlay each make one.
    /// </summary>
    static void UICamera() { Make("UICamera", null, "UICamera").AddComponent<Camera>(); }

    static void Loading()
    {
        // The Admob object is kept across loads, so a later load of Loading finds it by its tag
        // and makes no second one.
        if (GameObject.FindGameObjectWithTag("Admob") == null)
            Object.DontDestroyOnLoad(Make("Admob", null, "Admob").AddComponent<AdMobManager>());
        GameObject loading = Make("Loading");
        LoadingBarController bar = loading.AddComponent<LoadingBarController>();
        bar.slider = Slider("Bar", loading);
        bar.slider.sliderValue = 0;
        bar.percent = Label("Percent", loading);
        Make("Icon", loading).AddComponent<LoadingIconRotator>();
    }

    static void MainMenu()
    {
        GameObject menu = Make("MainMenu");
        menu.AddComponent<AudioSource>();
        MainMenuUIController controller = menu.AddComponent<MainMenuUIController>();
        controller.googleAnalytics = Analytics();
        controller.tweener = Tween<TweenAlpha>(Make("Fader", menu));
        // Played forward, the fader's alpha runs from 1 to 0.
        controller.tweener.from = 1;
        controller.tweener.to = 0;
        string[] buttons = { "PlayButton", "SettingsButton", "RateButton", "MoreGamesButton", "QuitButton" };
        controller.arrayOfAnims = new TweenPosition[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            TweenPosition tween = Tween<TweenPosition>(Make(buttons[i], menu));
            // Buttons stack 40 apart from y = 80, so PlayButton sits at 80 and QuitButton at 80 -
            // 40 * 4 = -80; each slides from x = -400 to x = 0 over 0.5 s.
            tween.from = new Vector3(-400, 80 - 40 * i, 0);
            tween.to = new Vector3(0, 80 - 40 * i, 0);
            // Each button is placed at the start of its tween, so it sits off to the left until
            // its tween plays.
            tween.transform.localPosition = tween.from;
            tween.duration = 0.5f;
            controller.arrayOfAnims[i] = tween;
        }
    }

    static void MissionSelection()
    {
        MissionSelectionController controller = Make("MissionSelection").AddComponent<MissionSelectionController>();
        controller.items = new ItemClick[3];
        for (int i = 0; i < 3; i++)
        {
            ItemClick item = Make("Mission" + (i + 1), controller.gameObject).AddComponent<ItemClick>();
            // Numbers run 1 to 3 and match the names Mission1 to Mission3;
            // MissionSelectionController compares these 1-based numbers with the unlocked count.
            item.missionNumb = i + 1;
            item.lockSprite = Make("Lock", item.gameObject);
            item.missionController = controller;
            controller.items[i] = item;
        }
    }

    static void Store()
    {
        UICamera();
        GameObject store = Make("Store");
        store.AddComponent<AudioSource>();
        StoreUIController controller = store.AddComponent<StoreUIController>();
        controller.totalPointsLbl = Label("Points", store);
        controller.totalHealth = Label("MediPacks", store);
        controller.totalSprays = Label("Sprays", store);
        controller.Lock = Make("Lock", store);
        controller.tweener = Tween<TweenAlpha>(Make("Fader", store));
        controller.tweener.from = 1;
        controller.tweener.to = 0;
    }

    static void GamePlay()
    {
        UICamera();
        // The Player tag is how Host's aim command finds the player. MyFpsController and
        // GunHanddle go on this same object, since GunHanddle reaches FpsMain through
        // GetComponent.
        GameObject player = Make("Player", null, "Player");
        GameObject fpsMain = Make("FpsMain", player);
        fpsMain.AddComponent<Camera>();
        // CameraShake starts disabled; enabling it later makes OnEnable record the camera's local
        // position as the rest position it returns to.
        fpsMain.AddComponent<CameraShake>().enabled = false;
        Collider attackPoint = Make("AttackPoint", player, "AttackPoint").AddComponent<Collider>();
        attackPoint.isTrigger = true;
        attackPoint.radius = 16;
        player.AddComponent<MyFpsController>().FpsMain = fpsMain;
        player.AddComponent<GunHanddle>();

        // GunHanddle.Start finds this object by the UIRoot tag to reach UIController, so it has to
        // carry both.
        GameObject root = Make("UIRoot", null, "UIRoot");
        root.AddComponent<AudioSource>();
        UIController ui = root.AddComponent<UIController>();
        ui.loading = Make("Loading", root);
        Make("Icon", ui.loading).AddComponent<LoadingIconRotator>();
        ui.Show_touch_to_play = Hidden("TouchToPlay", root);
        ui.playerHealth = Label("Health", root);
        // The health label reads 100 before any script writes to it.
        ui.playerHealth.text = "100";
        ui.player_health_slider = Slider("HealthBar", root);
        ui.enemiesKilledCount = Label("Kills", root);
        ui.time = Label("Time", root);
        ui.bulletsCount = Label("Bullets", root);
        ui.healthCount = Label("MediPacks", root);
        ui.sprayCount = Label("Sprays", root);
        ui.ShootBtn = Make("Fire", root);
        // Host commands address objects by name: "press Fire" sets touchCount to 1 and sends
        // OnPress(true) to this button.
        ui.ShootBtn.AddComponent<TouchController>();
        ui.warning = Hidden("Warning", root);
        ui.playerDamageEffect = Tween<TweenAlpha>(Hidden("Blood1", root));
        ui.playerDamageEffect1 = Tween<TweenAlpha>(Hidden("Blood2", root));
        // The chained assignments give both blood overlays the same fade, alpha 1 to 0.
        ui.playerDamageEffect.from = ui.playerDamageEffect1.from = 1;
        ui.playerDamageEffect.to = ui.playerDamageEffect1.to = 0;
        ui.sprayEffect = Hidden("SprayEffect", root);
        ui.fireTut = Hidden("FireTutorial", root);
        ui.changeGunTut = Hidden("ChangeGunTutorial", root);
        ui.healthBuyTut = Hidden("HealthTutorial", root);
        ui.autoBuyTut = Hidden("AutoBuyTutorial", root);
        ui.sprayTut = Hidden("SprayTutorial", root);
        ui.GiftTut = Hidden("GiftTutorial", root);

        GameObject scene = Make("GameScene");
        scene.AddComponent<AudioSource>();
        GameSceneController controller = scene.AddComponent<GameSceneController>();
        controller.googleAnalytics = Analytics();
        controller.Player = player;
        controller.FPSCam = fpsMain;
        // The scene controller gets the player, its camera and the UI's loading object made above,
        // so these have to be built earlier in this method.
        controller.loadingBg = ui.loading;
    }

    static GameObject Soldier()
    {
        // Soldiers are tagged Enemy and built with the NavMeshAgent off.
        GameObject soldier = Make("Soldier", null, "Enemy");
        soldier.AddComponent<NavMeshAgent>().enabled = false;
        // The trigger is a little smaller than the body's collider, so both reach the attack point.
        Collider trigger = soldier.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 0.3f;
        soldier.AddComponent<AudioSource>();
        soldier.AddComponent<EnemyAI>();
        UIEnemy enemy = soldier.AddComponent<UIEnemy>();
        enemy.animator = soldier.AddComponent<Animator>();
        enemy.particleRoot = soldier.transform;

        GameObject body = Make("Body", soldier);
        // The body centre is at height 1 and the head at 1.7 with radius 0.25, above the soldier's
        // origin.
        body.transform.localPosition = new Vector3(0, 1, 0);
        body.AddComponent<Collider>();
        // Body and head both point at the soldier's UIEnemy. GunHanddle's ray calls shoot with the
        // weapon damage on a body hit and headShot on a head hit.
        body.AddComponent<EnemyParts>().refEnemy = enemy;
        body.AddComponent<EnemyDetectionPoint>();
        GameObject head = Make("Head", soldier);
        head.transform.localPosition = new Vector3(0, 1.7f, 0);
        head.AddComponent<Collider>().radius = 0.25f;
        head.AddComponent<HeadShotScript>().refEnemy = enemy;
        GameObject model = Make("Model", soldier);
        model.AddComponent<SkinnedMeshRenderer>();
        model.AddComponent<TransparencyChanger>();
        enemy.rootjoint = Make("rootjoint", model).transform;
        // The enemy health bar is a child slider that starts inactive.
        enemy.slidervalue = Slider("EnemyHealthBar", soldier);
        enemy.slidervalue.gameObject.SetActive(false);
        return soldier;
    }

    static GameObject NotEnoughText()
    {
        GameObject text = Make("NotEnoughText");
        TextSlide slide = text.AddComponent<TextSlide>();
        slide.textLbl = text.AddComponent<UILabel>();
        slide.tweener = Tween<TweenPosition>(text);
        // The tween reports to its own object: when it reaches its end, UITweener sends
        // DestroySelf here without requiring a receiver.
        slide.tweener.eventReceiver = text;
        slide.tweener.callWhenFinished = "DestroySelf";
        return text;
    }
}
