/*
 * Builds the game's scenes in code. Register gives Engine one builder per scene name, and each
 * builder creates objects through the small helpers, adds components, sets the values an inspector
 * would hold and wires the references between objects. Only Title builds the managers, ahead of
 * its own screen, while Main and TestScene build just their own objects. Spr and Clip make minimal
 * 4x4 sprites and one-sample clips that carry a name, and that name is what Program's show prints.
 * The character row and the circle are built as separate roots and passed to Engine.MarkAsset
 * instead of being placed under another object.
 */
using UnityEngine;
using UnityEngine.UI;
using Brilalia;

/// <summary>
/// The scenes of the game (Title, Main, TestScene): their objects with inspector values and references.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names are the ones passed to SceneManager.LoadScene, as Program does with "Title".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("Main", BuildMain);
        Engine.RegisterScene("TestScene", BuildTestScene);
    }

    /// <summary>
    /// With no parent the object becomes a root; a new object stays active unless active is false.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each component gets its own new object, and the returned component reaches that object
    /// through gameObject and transform.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Every label starts as an empty string; the exit and tip messages are set afterwards by their
    /// callers.
    /// </summary>
    static Text Txt(string name, Transform parent)
    {
        Text text = Add<Text>(name, parent);
        text.text = "";
        return text;
    }

    /// <summary>
    /// The button's image is the Image on the same object.
    /// </summary>
    static Button Btn(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        Image image = go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.image = image;
        return button;
    }

    static Sprite Spr(string name)
    {
        // Each call makes a new texture and sprite, so two calls with the same name, as for the
        // two shadows, give distinct sprites.
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    static AudioClip Clip(string name)
    {
        // One sample, one channel at 44100 Hz, not streamed: only the name matters to what show
        // prints.
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    // Title: persistent managers, then the title screen, its popups and debug overlays.
    static void BuildTitle()
    {
        // Managers are built only in Title. AdManager, for one, keeps its object across loads with
        // DontDestroyOnLoad and destroys later copies, so later scenes use the ones made here.
        BuildManagers();
        Obj("Main Camera").AddComponent<Camera>().orthographicSize = 5;

        TitleManager title = Add<TitleManager>("TitleManager", null);
        GameObject logo = Obj("titleLogo", title.transform);
        title.titleAnimator = logo.AddComponent<Animator>();
        // The title animator and TitleAnimationControler sit on the same logo object.
        logo.AddComponent<TitleAnimationControler>();
        title.fadeAnimator = Add<Animator>("fade", title.transform);

        Transform canvas = Obj("Canvas").transform;
        Btn("startButton", canvas);
        Btn("shopButton", canvas);
        CSelectBox select = Add<CSelectBox>("CSelectBox", canvas);
        // The select box is its own panel, and its row template is a separate root from
        // BuildRowPrefab, not a child.
        select.panel = select.gameObject;
        select.scroll = BuildRowPrefab();
        // The cast requires the new object's transform to be a RectTransform.
        select.scrollGroup = (RectTransform)Obj("scrollGroup", select.transform).transform;
        select.scoreGroup = BuildScoreGroup(select.transform);
        ShopBox shop = BuildShopBox(canvas);
        SettingBox setting = BuildSettingBox(canvas);
        ExitBox exit = BuildExitBox(canvas);
        title.shopBox = shop;
        title.exitBox = exit;
        // All four popups are listed here; shop and exit are also held in their own fields, while
        // the setting box is reached only through this array.
        title.popups = new RTPopup[] { select, shop, setting, exit };

        // The ad test view starts inactive; AdTestActive holds a reference to it.
        GameObject adTestView = Obj("adTestView", canvas, false);
        Btn("adTest", adTestView.transform).gameObject.AddComponent<AdTest>();
        Add<AdTestActive>("adTestActive", canvas).adTestViewObject = adTestView;
        FPSScript fps = Add<FPSScript>("FPSScript", canvas);
        fps.isViewFpsRate = true;
        fps.updateInterval = 0.5f;
        DebugLog debugLog = Add<DebugLog>("DebugLog", canvas);
        debugLog.log = Txt("log", debugLog.transform);
        debugLog.isViewEditor = true;
        debugLog.isViewMachine = true;
    }

    static void BuildManagers()
    {
        GameManager gameManager = Add<GameManager>("GameManager", null);
        SettingInGame s = gameManager.gameObject.AddComponent<SettingInGame>();
        // These tuning values live on the GameManager object and are also reached through its
        // settingInGame field.
        s.timeTotal = 2f;
        s.powSpd = 0.5f;
        s.powPre = 1;
        s.powResist = 0.9f;
        s.powAuto = 0.1f;
        s.targetBoxSize = 0.7f;
        s.targetBoxItv = 1.5f;
        s.targetBoxSpd = 1;
        s.targetBoxNextSpdMin = 0.25f;
        s.targetBoxNextSpdMax = 0.5f;
        s.controlGaugeSpd = 1;
        s.gravity = 20;
        s.jumpPowerWeight = 10;
        s.jumpSpd = 1;
        gameManager.settingInGame = s;
        // Appstore is a child of GameManager rather than a root.
        Add<Appstore>("Appstore", gameManager.transform);

        Add<DataManager>("DataManager", null);
        BuildSoundManager();
        Add<SpriteChart>("SpriteChart", null);
        Add<Setting>("Setting", null);
        Add<AdManager>("AdManager", null);
        // AdManager.CheckBanner reads Purchaser.instance directly, so the Purchaser must exist
        // before the banner is checked.
        Add<PurchaseManager.Purchaser>("Purchaser", null);
        Add<RTGameCenter>("RTGameCenter", null);
        RTShareManager share = Add<RTShareManager>("RTShareManager", null);
        share.previewImage = Add<RawImage>("previewImage", share.transform);
        Add<RTDebug>("RTDebug", null);
    }

    static void BuildSoundManager()
    {
        SoundManager sound = Add<SoundManager>("SoundManager", null);
        Transform t = sound.transform;
        sound.bgmSource = Add<AudioSource>("bgmSource", t);
        // Only the music source loops.
        sound.bgmSource.loop = true;
        sound.safeEfxSource = Add<AudioSource>("safeEfxSource", t);
        sound.safeEfxSource2 = Add<AudioSource>("safeEfxSource2", t);
        sound.clickSound = Add<AudioSource>("clickSound", t);
        // Only the click source has a clip here; the other sources get none.
        sound.clickSound.clip = Clip("click");
        sound.inBoxSource = Add<AudioSource>("inBoxSource", t);
        Transform efx = Obj("EfxSources", t).transform;
        Transform crowd = Obj("CrowdSources", t).transform;
        // Four effect and four crowd sources are made under two grouping objects, and no field set
        // here refers to them.
        for (int i = 0; i < 4; ++i)
        {
            Add<AudioSource>("efxSource" + i, efx);
            Add<AudioSource>("crowdSource" + i, crowd);
        }
        // The music clips are indexed 0 and 1.
        sound.bgm = new AudioClip[] { Clip("bgm0"), Clip("bgm1") };
        sound.jump70 = Clip("jump70");
        sound.jump100 = Clip("jump100");
        sound.hitLose = Clip("hitLose");
        sound.hitWin = Clip("hitWin");
        sound.cutScene1 = Clip("cutScene1");
        sound.cutScene2 = Clip("cutScene2");
        sound.powUp = Clip("powUp");
        sound.flipCard = Clip("flipCard");
        sound.vs = Clip("vs");
        sound.inBox = Clip("inBox");
        sound.crowdBase = Clip("crowdBase");
        sound.crowdJump = Clip("crowdJump");
        sound.crowdKOLose1 = Clip("crowdKOLose1");
        sound.crowdKOLose2 = Clip("crowdKOLose2");
        sound.crowdKOLose3 = Clip("crowdKOLose3");
        sound.crowdKOWin1 = Clip("crowdKOWin1");
        sound.crowdKOWin2 = Clip("crowdKOWin2");
    }

    static CharacterScroll BuildRowPrefab()
    {
        // The row template is a root of its own, not under the canvas.
        CharacterScroll row = Add<CharacterScroll>("CharacterScroll", null);
        Transform t = row.transform;
        row.characterFaceImage = Add<Image>("characterFaceImage", t);
        row.numberText = Txt("numberText", t);
        // The locked state holds the Ad and Key buttons and the unlocked state holds Yes, No and
        // the score text; the two groups are siblings under the row.
        row.stateLock = Obj("stateLock", t);
        row.AdButton = Btn("AdButton", row.stateLock.transform);
        row.KeyButton = Btn("KeyButton", row.stateLock.transform);
        row.stateUnLock = Obj("stateUnLock", t);
        row.YesButton = Btn("YesButton", row.stateUnLock.transform);
        row.NoButton = Btn("NoButton", row.stateUnLock.transform);
        row.scoreText = Txt("scoreText", row.stateUnLock.transform);
        Engine.MarkAsset(row.gameObject);
        return row;
    }

    static ScoreGroup BuildScoreGroup(Transform parent)
    {
        // Title's select box and Main's game over box each call this and get a separate score
        // group.
        ScoreGroup group = Add<ScoreGroup>("scoreGroup", parent);
        group.bestScoreText = Txt("bestScoreText", group.transform);
        group.totalScoreText = Txt("totalScoreText", group.transform);
        return group;
    }

    static ShopBox BuildShopBox(Transform parent)
    {
        // The shop starts inactive, and so do its loading animator and its three purchased
        // markers, while its buttons start visible.
        ShopBox shop = Add<ShopBox>("ShopBox", parent, false);
        Transform t = shop.transform;
        shop.shopAnimator = shop.gameObject.AddComponent<Animator>();
        shop.silverOpenAnimator = Add<Animator>("silverOpen", t);
        shop.goldOpenAnimator = Add<Animator>("goldOpen", t);
        shop.loadingAnimator = Add<Animator>("loading", t, false);
        shop.hotSaleButton = Btn("hotSaleButton", t).gameObject;
        shop.silverKeyButton = Btn("silverKeyButton", t).gameObject;
        shop.goldKeyButton = Btn("goldKeyButton", t).gameObject;
        shop.hotSalePurchased = Add<Image>("hotSalePurchased", t, false).gameObject;
        shop.silverKeyPurchased = Add<Image>("silverKeyPurchased", t, false).gameObject;
        shop.goldKeyPurchased = Add<Image>("goldKeyPurchased", t, false).gameObject;
        return shop;
    }

    static SettingBox BuildSettingBox(Transform parent)
    {
        SettingBox setting = Add<SettingBox>("SettingBox", parent, false);
        setting.settingBoxAnimator = setting.gameObject.AddComponent<Animator>();
        setting.soundButton = Btn("soundButton", setting.transform);
        setting.musicButton = Btn("musicButton", setting.transform);
        setting.RestoreButton = Btn("RestoreButton", setting.transform);
        // The buttons' own Images get no sprite here, so show lists them as "image none" until a
        // sprite is assigned.
        setting.soundOnSprite = Spr("soundOn");
        setting.soundOffSprite = Spr("soundOff");
        setting.musicOnSprite = Spr("musicOn");
        setting.musicOffSprite = Spr("musicOff");
        return setting;
    }

    static ExitBox BuildExitBox(Transform parent)
    {
        ExitBox exit = Add<ExitBox>("ExitBox", parent, false);
        // The exit box is its own panel, as the select box is in Title.
        exit.panel = exit.gameObject;
        Txt("message", exit.transform).text = "Exit?";
        return exit;
    }

    /// <summary>
    /// Fields can be passed as out arguments, so callers hand in a component's own fields and the
    /// four children are wired as they are created.
    /// </summary>
    static void Gauges(Transform t, out Image minGauge, out Image maxGauge, out Slider minSlider, out Slider maxSlider)
    {
        minGauge = Add<Image>("minGauge", t);
        maxGauge = Add<Image>("maxGauge", t);
        minSlider = Add<Slider>("minSlider", t);
        maxSlider = Add<Slider>("maxSlider", t);
    }

    // Main: camera, scenery, characters, effects, ring and the in-game UI with its popups.
    static void BuildMain()
    {
        GameObject cam = Obj("Main Camera");
        cam.AddComponent<Camera>().orthographicSize = 5;
        PixelPerfectCamera pixelCamera = cam.AddComponent<PixelPerfectCamera>();
        pixelCamera.retroSnap = true;
        pixelCamera.assetsPixelsPerUnit = 16;
        // This camera animator is passed on to EffectManager.
        Animator cameraAnimator = cam.AddComponent<Animator>();

        Scroller scroller = Add<Scroller>("background", null);
        scroller.scrollSpeed = 0.5f;
        scroller.tileSizeZ = 1;
        scroller.gameObject.AddComponent<SpriteRenderer>().sprite = Spr("background");
        SpriteRenderer snap = Add<SpriteRenderer>("pixelSnapSprite", null);
        snap.sprite = Spr("pixelSnapSprite");
        snap.gameObject.AddComponent<PixelSnap>();
        // The snap sprite is placed at a fixed position; every other root here keeps its default
        // position.
        snap.transform.position = new Vector3(1.03f, 0.5f, 0);

        BuildCharacterManager();
        Add<RoundManager>("RoundManager", null);
        BuildEffectManager(cameraAnimator);
        // The ring is a root of its own, and UiManager gets both it and five ring sprites, ring1
        // to ring5 at indices 0 to 4.
        SpriteRenderer ring = Add<SpriteRenderer>("ring", null);

        Transform canvas = Obj("Canvas").transform;
        UiManager ui = Add<UiManager>("UiManager", canvas);
        ui.ringRenderer = ring;
        ui.ringSprites = new Sprite[] { Spr("ring1"), Spr("ring2"), Spr("ring3"), Spr("ring4"), Spr("ring5") };
        ui.hudGroup = Obj("hud", ui.transform);
        Transform hud = ui.hudGroup.transform;
        ui.scoreText = Txt("scoreText", hud);
        ui.roundText = Txt("roundText", hud);
        ui.pillText = Txt("pillText", hud);
        ui.powGauge = Add<Image>("powGauge", hud);
        ui.powLevelText = Txt("powLevelText", hud);
        Transform monitor = Obj("monitor", hud).transform;
        ui.userMonitorImage = Add<Image>("userMonitorImage", monitor);
        ui.cpuMonitorImage = Add<Image>("cpuMonitorImage", monitor);
        // The control group starts inactive, which hides the control gauge, time gauge, target box
        // and pill button together.
        ui.controlGroup = Obj("control", hud, false);
        Transform control = ui.controlGroup.transform;
        ui.controlGauge = Add<Image>("controlGauge", control);
        ui.timeGauge = Add<Image>("timeGauge", control);
        TargetBox box = Add<TargetBox>("targetBox", control);
        // The target box's min and max gauges and sliders are children of the target box itself.
        Gauges(box.transform, out box.minGauge, out box.maxGauge, out box.minSlider, out box.maxSlider);
        box.horizonBar1 = Add<Image>("horizonBar1", box.transform);
        box.horizonBar2 = Add<Image>("horizonBar2", box.transform);
        box.powTxtAni = Add<Animator>("powTxt", box.transform);
        ui.targetBox = box;
        ui.pillButton = Btn("pillButton", control);

        // The touch panel has only an Image, and no field keeps a reference to it.
        Add<Image>("touchPanel", canvas);
        NextMatchBox next = Add<NextMatchBox>("NextMatchBox", canvas);
        // Each of the three slots has children named faceImage and tierText, so Program's Find by
        // either name reaches slot0's; the arrays use the slot number as index.
        next.panel = Obj("panel", next.transform, false);
        next.faceImages = new Image[3];
        next.tierTexts = new Text[3];
        for (int i = 0; i < 3; ++i)
        {
            Transform slot = Obj("slot" + i, next.panel.transform).transform;
            next.faceImages[i] = Add<Image>("faceImage", slot);
            next.tierTexts[i] = Txt("tierText", slot);
        }
        // The game over box is built active, while the tip, setting, shop and exit boxes start
        // inactive.
        GameOverBox gameOver = Add<GameOverBox>("GameOverBox", canvas);
        gameOver.gameOverAnimator = gameOver.gameObject.AddComponent<Animator>();
        gameOver.finalScoreText = Txt("finalScoreText", gameOver.transform);
        gameOver.scoreGroup = BuildScoreGroup(gameOver.transform);
        TipBox tip = Add<TipBox>("TipBox", canvas, false);
        tip.tipAnimator = tip.gameObject.AddComponent<Animator>();
        Txt("message", tip.transform).text = "Tip";
        SettingBox setting = BuildSettingBox(canvas);
        ShopBox shop = BuildShopBox(canvas);
        ExitBox exit = BuildExitBox(canvas);
        ui.tipBox = tip;
        ui.exitBox = exit;
        // Main's popup order differs from Title's: tip, setting, shop, exit.
        ui.popups = new RTPopup[] { tip, setting, shop, exit };
    }

    static void BuildCharacterManager()
    {
        CharacterManager cm = Add<CharacterManager>("CharacterManager", null);
        Transform user = Obj("user", cm.transform).transform;
        Transform cpu = Obj("cpu", cm.transform).transform;
        // Local to CharacterManager, the user stands at x = -1.5 and the cpu at x = 1.5, both at y
        // = -1.
        user.localPosition = new Vector3(-1.5f, -1, 0);
        cpu.localPosition = new Vector3(1.5f, -1, 0);
        cm.userTransform = user;
        cm.cpuTransform = cpu;
        cm.userAnimator = user.gameObject.AddComponent<Animator>();
        cm.cpuAnimator = cpu.gameObject.AddComponent<Animator>();
        cm.body = Add<SpriteRenderer>("body", user);
        cm.backhand = Add<SpriteRenderer>("backhand", user);
        cm.head = Add<SpriteRenderer>("head", user);
        cm.fronthand = Add<SpriteRenderer>("fronthand", user);
        // These three cpu renderers hang under the user object and are handed to the user's
        // CharacterAnimationControl as well as to CharacterManager.
        cm.cpuInUserBody2 = Add<SpriteRenderer>("cpuInUserBody2", user);
        cm.cpuInUserBody = Add<SpriteRenderer>("cpuInUserBody", user);
        cm.cpuInUserHead = Add<SpriteRenderer>("cpuInUserHead", user);
        cm.cpuBody = Add<SpriteRenderer>("cpuBody", cpu);
        cm.cpuBackhand = Add<SpriteRenderer>("cpuBackhand", cpu);
        cm.cpuHead = Add<SpriteRenderer>("cpuHead", cpu);
        cm.cpuFronthand = Add<SpriteRenderer>("cpuFronthand", cpu);
        // The shadows are children of CharacterManager, not of user or cpu, so moving a
        // character's transform does not move its shadow.
        SpriteRenderer userShadow = Add<SpriteRenderer>("userShadow", cm.transform);
        SpriteRenderer cpuShadow = Add<SpriteRenderer>("cpuShadow", cm.transform);
        userShadow.sprite = Spr("shadow");
        cpuShadow.sprite = Spr("shadow");
        cm.userShadow = userShadow.gameObject;
        cm.cpuShadow = cpuShadow.gameObject;

        // Each character's animation control works on the same renderers as CharacterManager; only
        // the user's control gets the cpu-in-user parts.
        CharacterAnimationControl userControl = user.gameObject.AddComponent<CharacterAnimationControl>();
        userControl.isUser = true;
        userControl.body = cm.body;
        userControl.backhand = cm.backhand;
        userControl.head = cm.head;
        userControl.fronthand = cm.fronthand;
        userControl.cpuBody2 = cm.cpuInUserBody2;
        userControl.cpuBody = cm.cpuInUserBody;
        userControl.cpuHead = cm.cpuInUserHead;
        CharacterAnimationControl cpuControl = cpu.gameObject.AddComponent<CharacterAnimationControl>();
        cpuControl.isUser = false;
        cpuControl.body = cm.cpuBody;
        cpuControl.backhand = cm.cpuBackhand;
        cpuControl.head = cm.cpuHead;
        cpuControl.fronthand = cm.cpuFronthand;
    }

    static void BuildEffectManager(Animator cameraAnimator)
    {
        EffectManager effect = Add<EffectManager>("EffectManager", null);
        Transform t = effect.transform;
        effect.cameraAnimator = cameraAnimator;
        effect.scoreAnimator = Add<Animator>("scoreAnimator", t);
        effect.cutSceneAnimator = Add<Animator>("cutSceneAnimator", t);
        // The cut scene face image is a child of the cut scene animator's object.
        effect.cutSceneFaceImage = Add<Image>("cutSceneFaceImage", effect.cutSceneAnimator.transform);
        effect.koAnimator = Add<Animator>("koAnimator", t);
        effect.backFlashAnimator = Add<Animator>("backFlashAnimator", t);
        effect.readyAnimator = Add<Animator>("readyAnimator", t);
        effect.roundAnimator = Add<Animator>("roundAnimator", t);
        effect.getPillAnimator = Add<Animator>("getPillAnimator", t);
        // The earthquake and steam animators start inactive, while the fire particle and the other
        // animators start active.
        effect.chargeEarthquakeAnimator = Add<Animator>("chargeEarthquakeAnimator", t, false);
        effect.chargeFireParticle = Add<ParticleSystem>("chargeFireParticle", t);
        effect.chargeSteamAnimator = Add<Animator>("chargeSteamAnimator", t, false);
        effect.powerExplosionAnimator = Add<Animator>("powerExplosionAnimator", t);
    }

    /// <summary>
    /// The three mini games share this layout; each text carries its own animator on the same
    /// object.
    /// </summary>
    static void MiniGameUi(Transform t, out Animator scoreTextAnimator, out Animator multiTextAnimator, out GameObject buttonStart, out Text scoreText, out Text multiText)
    {
        scoreText = Txt("scoreText", t);
        scoreTextAnimator = scoreText.gameObject.AddComponent<Animator>();
        multiText = Txt("multiText", t);
        multiTextAnimator = multiText.gameObject.AddComponent<Animator>();
        buttonStart = Btn("buttonStart", t).gameObject;
    }

    // TestScene: the three mini games (they keep themselves across loads).
    static void BuildTestScene()
    {
        FastGame fast = Add<FastGame>("FastGame", null);
        // Each game's settings component sits on the game's own object and is also set on its
        // settings field.
        SettingFast sf = fast.gameObject.AddComponent<SettingFast>();
        sf.totalTime = 10;
        sf.addValue = 1;
        sf.downSizing = 0.5f;
        sf.removeValuePerSec = 0.3f;
        fast.settingFast = sf;
        fast.baseGauge = Add<Image>("baseGauge", fast.transform);
        fast.timeGauge = Add<Image>("timeGauge", fast.transform);
        MiniGameUi(fast.transform, out fast.scoreTextAnimator, out fast.multiTextAnimator, out fast.buttonStart, out fast.scoreText, out fast.multiText);

        CircleGame circle = Add<CircleGame>("CircleGame", null);
        SettingCircle sc = circle.gameObject.AddComponent<SettingCircle>();
        sc.totalTime = 10;
        sc.addScorePerSec = 0.5f;
        sc.downSizingScore = 0.8f;
        sc.removeScorePerSec = 0.1f;
        // The area spans 400 units across (-200 to 200) and 600 units up (-300 to 300), centred on
        // the origin.
        sc.rtRect = new SettingCircle.RTRect { minVector = new Vector2(-200, -300), maxVector = new Vector2(200, 300) };
        sc.lifeTime = 2;
        sc.makeInterval = 0.5f;
        circle.settingCircle = sc;
        circle.baseGauge = Add<Image>("baseGauge", circle.transform);
        circle.timeGauge = Add<Image>("timeGauge", circle.transform);
        // The circles object is where the game's circles are parented, while the Circle template
        // below is a separate root.
        circle.circleTransform = Obj("circles", circle.transform).transform;
        Circle prefab = Add<Circle>("Circle", null);
        prefab.timeText = Txt("timeText", prefab.transform);
        Engine.MarkAsset(prefab.gameObject);
        circle.circle = prefab;
        MiniGameUi(circle.transform, out circle.scoreTextAnimator, out circle.multiTextAnimator, out circle.buttonStart, out circle.scoreText, out circle.multiText);

        ElvenGame elven = Add<ElvenGame>("ElvenGame", null);
        SettingElven se = elven.gameObject.AddComponent<SettingElven>();
        se.addScorePerSec = 0.5f;
        se.downSizingScore = 0.8f;
        se.removeScorePerSec = 0.1f;
        se.minValue = 0.3f;
        se.maxValue = 0.7f;
        // The elven game's settings set no totalTime, unlike the fast and circle games.
        se.isLeft = false;
        se.speed = 1;
        se.downSizingInScope = 0.8f;
        se.controlSliderSpeedPerSec = 1;
        elven.settingElven = se;
        elven.scoreGauge = Add<Image>("scoreGauge", elven.transform);
        elven.timeGauge = Add<Image>("timeGauge", elven.transform);
        ScopeGauge scope = Add<ScopeGauge>("scopeGauge", elven.transform);
        // The scope gauge reuses Gauges, so its children have the same names as the target box's
        // children in Main.
        Gauges(scope.transform, out scope.minGauge, out scope.maxGauge, out scope.minSlider, out scope.maxSlider);
        elven.scopeGauge = scope;
        elven.controlSlider = Add<Slider>("controlSlider", elven.transform);
        MiniGameUi(elven.transform, out elven.scoreTextAnimator, out elven.multiTextAnimator, out elven.buttonStart, out elven.scoreText, out elven.multiText);
    }
}
