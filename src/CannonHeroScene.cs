/*
 * Builds the whole playable scene in code when EngineHost.Load calls Build. Build creates the
 * camera with its boundary walls and layered background, then the UI canvas. The canvas holds a
 * game manager with home, game, pause, shop, result and credit scenes and a coin counter. Next
 * come the CannonHero object with its HUDs, touch area and two stage sets, named placeholder clips
 * and sprites, and prefabs under an inactive root. Build wires each created object straight into
 * fields of the game, manager and scene components, so later code reaches them through those
 * fields. Every object is put together from the small helpers at the end: Obj, Ui, Sr, Body, Box
 * and Circle.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene "_Project" in code as the Unity scene held it, with blank
/// placeholder sprites and clips. No scene or prefab asset files exist.
///
/// Geometry (world units, from the scripts' numbers): a stage set is 12.8 wide and a walk is 6.4.
/// The hero stands at (-4, -2) with a 0.8 x 1 box; its gun pivots at (0.15, 0.15) and the fire
/// point is 1.4 along the gun, so it stays about 1 unit outside the hero's box at every gun angle.
/// Towers are 0.6 x 14.9 boxes at StageSet's local positions, their tops 0.73 below the enemy
/// standing at (0, 8.18) on them. An enemy's body box is 0.6 x 1.1 on its root; its head circle
/// (radius 0.35) sits at (-0.05, 1). So enemies stand 3 to 6.8 units to the right of the hero
/// and 2.2 to 8.2 units above it. The ground ("Wall") top is at y -4. The camera's "Boundary"
/// edges are 4.5 left and right of its centre (so the first stage's tower1 enemy, behind the hero,
/// and the next target lie beyond them) and 18 above it.
/// Projectiles: rockets, fireworks, shark rockets and fireballs leave at about 14 units/s
/// (mass = force x 0.02 / 14) under full gravity, with a 0.2 trigger circle; sniper and reaper
/// bullets (mass 1, 20-22 units/s) and laser balls (mass 1, 12 units/s) fly straight
/// (gravityScale 0) with 0.12 and 0.15 circles; the laser grows from the fire point along x with a
/// box 0.3 thick; the lightning is a 10.5 x 0.2 box reaching forward from the fire point.
/// </summary>
public static class CannonHeroScene {
    /// <summary>
    /// The hero's local position inside its prefab, used by MakeHero.
    /// </summary>
    public const float HeroX = -4f, HeroY = -2f;

    public static void Load() {
        // Build is handed over as a callback; EngineHost decides when it runs.
        EngineHost.Load("_Project", Build);
    }

    static void Build() {
        // Camera, with the screen's edges and the scrolling background.
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>();
        // The camera sits at z -10 in front of the z 0 plane that every other object is placed on.
        cam.transform.position = new Vector3(0, 1.5f, -10);
        // The boundaries are children of the camera, so they move with it. They are solid, not
        // triggers. A 1-wide box centred at -5 has its inner edge at -4.5, and the 1-high top box
        // centred at 18.5 has its inner edge at 18.
        Box(Obj("BoundaryLeft", cam.transform, -5f, 0), 1, 60, false);
        Box(Obj("BoundaryRight", cam.transform, 5f, 0), 1, 60, false);
        Box(Obj("BoundaryTop", cam.transform, 0, 18.5f), 12, 1, false);
        GameObject bg = Obj("BGScroller", cam.transform, 0, 0);
        // The local z of 10 under the camera at z -10 puts the background layers at world z 0.
        bg.transform.localPosition = new Vector3(0, 0, 10);
        BGScroller scroller = bg.AddComponent<BGScroller>();
        scroller.layers = new GameObject[4];
        scroller.srs = new SpriteRenderer[4];
        // One scroll speed per layer, by index. Layer 3 is slowest at 0.005, and layer 2 is
        // fastest at 0.04.
        scroller.layerSpds = new float[] { 0.01f, 0.02f, 0.04f, 0.005f };
        for (int i = 0; i < 4; i++) {
            GameObject layer = Obj("Layer" + i, bg.transform, 0, 0);
            scroller.layers[i] = layer;
            scroller.srs[i] = Sr(layer, "Layer" + i, 25.6f, 10f);
            // Sorting orders -10 to -7 keep the background behind the other sprites. Those stay at
            // the default 0, apart from the hero head at 1 and the gun at 2.
            scroller.srs[i].sortingOrder = i - 10;
            Theme(layer, "Layer" + i, 25.6f, 10f);
        }

        new GameObject("OGEngine").AddComponent<OGEngine>();

        // UI: the stat readout and the game manager with its scenes and coin counter.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        GameObject statObj = Ui("StatDB", canvas.transform, -300, 300);
        // The StatDB object shows its readout through a Text on the same object.
        statObj.AddComponent<StatDB>().stat = statObj.AddComponent<Text>();

        GameObject gmObj = Ui("CannonHeroGameMgr", canvas.transform, 0, 0);
        CannonHeroGameMgr gm = gmObj.AddComponent<CannonHeroGameMgr>();
        CannonHero game;
        GameObject gameObj = new GameObject("CannonHero");
        // CannonHero is a root object outside the canvas; its HUDs, touch area and stage sets
        // become its children.
        game = gameObj.AddComponent<CannonHero>();

        // Home
        HomeScene home = Scene<HomeScene>("HomeScene", gmObj, out Transform v);
        gm.homeScene = home;
        home.titleImage = Img("TitleImage", v, 0, 200);
        home.bestGroup = Ui("BestGroup", v, 0, 80);
        home.bestImage = Img("BestImage", home.bestGroup.transform, 0, 0);
        home.bestText = Txt("BestText", home.bestGroup.transform, "BEST 0");
        home.black_mask = Img("BlackMask", v, 0, 0);
        home.black_mask.color = Color.black;
        home.newCharNoteImage = Img("NewCharNoteImage", v, -170, -270);
        home.playButton = Btn("PlayButton", v, 0, -100, home.OnPlayClicked);
        home.shopButton = Btn("ShopButton", v, -200, -300, home.OnShopClicked);
        home.creditButton = Btn("CreditButton", v, -100, -300, home.OnCreditClicked);
        home.rateButton = Btn("RateButton", v, 0, -300, home.OnRateClicked);
        home.soundButton = Btn("SoundButton", v, 100, -300, home.OnSoundClicked);
        home.musicButton = Btn("MusicButton", v, 200, -300, home.OnMusicClicked);

        // Game
        GameScene gs = Scene<GameScene>("GameScene", gmObj, out v);
        gm.gameScene = gs;
        gs.pauseButton = Btn("PauseButton", v, 300, 300, gs.OnPauseClicked);
        gs.scoreGroup = Ui("ScoreGroup", v, 0, 300);
        gs.scoreImage = Img("ScoreImage", gs.scoreGroup.transform, 0, 0);
        gs.scoreText = Txt("ScoreText", gs.scoreGroup.transform, "0");

        // Pause
        PauseScene pause = Scene<PauseScene>("PauseScene", gmObj, out v);
        gm.pauseScene = pause;
        pause.titleText = Txt("PauseTitleText", v, "PAUSED");
        pause.playButton = Btn("ResumeButton", v, 0, 0, pause.OnResumeClicked);
        pause.homeButton = Btn("HomeButton", v, -150, -150, pause.OnHomeClicked);
        pause.retryButton = Btn("RetryButton", v, 150, -150, pause.OnRetryClicked);
        pause.soundButton = Btn("SoundButton", v, -75, -300, pause.OnSoundClicked);
        pause.musicButton = Btn("MusicButton", v, 75, -300, pause.OnMusicClicked);

        // Shop
        ShopScene shop = Scene<ShopScene>("ShopScene", gmObj, out v);
        gm.shopScene = shop;
        // The back button is not stored; it is reachable only through its listener.
        Btn("BackButton", v, -300, 300, shop.OnBackClicked);
        shop.selectButtonGroup = Ui("SelectButtonGroup", v, 0, -300);
        shop.selectButton = Btn("SelectButton", shop.selectButtonGroup.transform, 0, 0, shop.OnSelectClicked);
        // The select text and the price group are both children of the select button, so they move
        // and hide with it.
        shop.selectText = Txt("SelectText", shop.selectButton.transform, "SELECT");
        shop.priceGroup = Ui("PriceGroup", shop.selectButton.transform, 0, 0);
        Img("PriceCoinImage", shop.priceGroup.transform, -40, 0);
        Txt("PriceText", shop.priceGroup.transform, "0");
        // Both arrays take their length from OGKey.heroName. MakeHero indexes heroScripts with the
        // same range, so heroScripts needs an entry for every hero name.
        shop.buttons = new Button[OGKey.heroName.Length];
        shop.heroPreviews = new GameObject[OGKey.heroName.Length];
        for (int i = 0; i < OGKey.heroName.Length; i++) {
            // C# shares a for loop's variable across iterations, so each lambda needs its own
            // copy. With i captured directly, every button would pass heroName.Length.
            int idx = i;
            // Buttons sit 60 apart starting at x -270: hero 0 is at -270 and hero 9 at 270.
            shop.buttons[i] = Btn("Hero" + i, v, -270 + 60 * i, -150, () => shop.OnHeroClicked(idx));
            shop.heroPreviews[i] = Obj("Preview" + OGKey.heroName[i], v, 0, 50);
        }

        // Result
        ResultScene result = Scene<ResultScene>("ResultScene", gmObj, out v);
        gm.resultScene = result;
        // The ad listener hangs under the result scene's root, not its view.
        GameObject listener = Obj("AppLovinADListener", result.transform, 0, 0);
        listener.AddComponent<AppLovinADListener>();
        result.AppLovinADListener = listener;
        result.titleText = Txt("ResultTitleText", v, "GAME OVER");
        result.normalBannerGroup = Ui("NormalBannerGroup", v, 0, 150);
        result.normalBannerImage = Img("NormalBannerImage", result.normalBannerGroup.transform, 0, 0);
        result.score1Text = Txt("Score1Text", result.normalBannerGroup.transform, "");
        result.bestScore1Text = Txt("BestScore1Text", result.normalBannerGroup.transform, "");
        result.newBestBannerGroup = Ui("NewBestBannerGroup", v, 0, 150);
        result.newBestBannerImage = Img("NewBestBannerImage", result.newBestBannerGroup.transform, 0, 0);
        result.score2Text = Txt("Score2Text", result.newBestBannerGroup.transform, "");
        result.bestScore2Text = Txt("BestScore2Text", result.newBestBannerGroup.transform, "");
        result.reviveText = Txt("ReviveText", v, "REVIVE?");
        // Only the Image is stored for the coin revive button; its Button sits on the same
        // GameObject.
        result.reviveCoinImage = Btn("ReviveCoinButton", v, 0, -115, result.OnReviveCoinClicked).image;
        result.revivePriceText = Txt("RevivePriceText", result.reviveCoinImage.transform, "");
        result.reviveAdImage = Btn("ReviveAdButton", v, 0, -215, result.OnReviveAdClicked).image;
        // The ad revive button starts inactive; only the coin revive button is visible at first.
        result.reviveAdImage.gameObject.SetActive(false);
        result.retryButton = Btn("RetryButton", v, 0, -320, result.OnRetryClicked);
        result.homeButton = Btn("HomeButton", v, -200, -420, result.OnHomeClicked);
        result.shopButton = Btn("ShopButton", v, -100, -420, result.OnShopClicked);
        result.shareButton = Btn("ShareButton", v, 100, -420, result.OnShareClicked);
        result.rateButton = Btn("RateButton", v, 200, -420, result.OnRateClicked);

        // Credit
        CreditScene credit = Scene<CreditScene>("CreditScene", gmObj, out v);
        gm.creditScene = credit;
        Txt("CreditText", v, "CREDITS");
        Btn("CreditBackButton", v, -300, 300, credit.OnBackClicked);

        // Coin counter
        GameObject counterObj = Ui("CoinCounter", gmObj.transform, 0, 0);
        CoinCounter counter = counterObj.AddComponent<CoinCounter>();
        gm.coinCounter = counter;
        counter.view = Ui("CoinView", counterObj.transform, 0, 0);
        counter.coinGroup = Ui("CoinGroup", counter.view.transform, 250, 300);
        counter.coinImage = Img("CoinImage", counter.coinGroup.transform, -40, 0);
        counter.coinText = Txt("CoinText", counter.coinGroup.transform, "0");
        // PlusTagText starts fully transparent, so PrintScreen leaves it out until something
        // changes its colour.
        counter.plusTagText = Txt("PlusTagText", counter.coinGroup.transform, "", 0);

        // The game: HUDs, touch area and the two stage sets.
        MessageHUD msg = Ui("MessageHUD", gameObj.transform, 0, 0).AddComponent<MessageHUD>();
        game.msgHUD = msg;
        msg.view = Ui("MessageView", msg.transform, 0, 0);
        msg.info1Group = Ui("Info1Group", msg.view.transform, 0, 100);
        msg.info1Image = Img("Info1Image", msg.info1Group.transform, 0, 0);
        // Both info texts start transparent like PlusTagText.
        msg.info1Text = Txt("Info1Text", msg.info1Group.transform, "", 0);
        msg.info2Group = Ui("Info2Group", msg.view.transform, 0, 180);
        msg.info2Image = Img("Info2Image", msg.info2Group.transform, 0, 0);
        msg.info2Text = Txt("Info2Text", msg.info2Group.transform, "", 0);

        HowInfoHUD how = Ui("HowInfoHUD", gameObj.transform, 0, 0).AddComponent<HowInfoHUD>();
        game.howInfoHUD = how;
        how.view = Ui("HowView", how.transform, 0, -50);
        how.howImage = Img("HowImage", how.view.transform, 0, 0);
        how.howText = Txt("HowText", how.view.transform, "");

        // The touch area is an empty object; Program.Do uses its activeInHierarchy to decide
        // whether touches count.
        game.touchArea = Obj("TouchArea", gameObj.transform, 0, 0);
        game.stageSet1 = Stage("StageSet1", gameObj.transform, 0);
        // The second set starts 12.8 to the right, exactly one set's width, so the two sets sit
        // edge to edge.
        game.stageSet2 = Stage("StageSet2", gameObj.transform, 12.8f);
        // The game and the camera share the one scroller built above.
        game.bgScroller = scroller;

        // Sounds and sprites.
        game.clickSFXAudio = new AudioClip("click");
        game.gameBGMAudio = new AudioClip("gameBGM");
        game.resultBGMAudio = new AudioClip("resultBGM");
        game.scoreSFXAudio = new AudioClip("score");
        game.bonusSFXAudio = new AudioClip("bonus");
        game.ultrakillSFXAudio = new AudioClip("ultrakill");
        game.subCoinSFXAudio = new AudioClip("subCoin");
        game.cannonSFXAudio = new AudioClip("cannon");
        game.rocketWhistleSFXAudio = new AudioClip("rocketWhistle");
        game.fireworkSFXAudio = new AudioClip("firework");
        game.thunderSFXAudio = new AudioClip("thunder");
        game.feverSFXAudio = new AudioClip("fever");
        game.laserSFXAudio = new AudioClip("laser");
        game.laserCannonSFXAudio = new AudioClip("laserCannon");
        game.sniperSFXAudio = new AudioClip("sniper");
        game.sniperXSFXAudio = new AudioClip("sniperX");
        game.explodeSFXAudio = new AudioClip("explode");
        game.fireBurnSFXAudio = new AudioClip("fireBurn");
        game.fireballSFXAudio = new AudioClip("fireball");
        game.weaponCockSFXAudio = new AudioClip("weaponCock");
        game.coinSFXAudio = new AudioClip("coin");
        game.heroDeadSFXAudio = new AudioClip("heroDead");
        game.walkstepSFXAudio = new AudioClip("walkstep");
        game.shopBtnSelect = new Sprite("shopBtnSelect");
        game.shopBtnBuy = new Sprite("shopBtnBuy");
        game.soundOn = new Sprite("soundOn");
        game.soundOff = new Sprite("soundOff");
        game.musicOn = new Sprite("musicOn");
        game.musicOff = new Sprite("musicOff");

        // Prefabs, under an inactive root so they never wake.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Transform p = prefabs.transform;
        // This is a free-standing enemy prefab, separate from the enemies already standing on the
        // towers.
        game.enemyObj = MakeEnemy("Enemy", p, 0, 0).gameObject;
        gm.characterObjList = new GameObject[OGKey.heroName.Length];
        // Prefab i is hero i, so characterObjList shares its index with OGKey.heroName and
        // CharacterDb.id.
        for (int i = 0; i < OGKey.heroName.Length; i++) gm.characterObjList[i] = MakeHero(i, p);

        // By the summary's rule, mass 0.57 means a launch force of about 0.57 x 14 / 0.02 = 399.
        // Mass 0.71 gives about 497, and mass 0.36 about 252.
        GameObject shot = Shot("RocketATK", p, 0.57f, 1, 0.2f);
        // The rocket script keeps its trail child as tail.
        shot.AddComponent<Rocket>().tail = Tail(shot);
        game.rocketObj = shot;
        shot = Shot("SharkRocketATK", p, 0.71f, 1, 0.2f);
        shot.AddComponent<SharkRocket>().tail = Tail(shot);
        game.sharkRocketObj = shot;
        shot = Shot("FireworkRocketATK", p, 0.57f, 1, 0.2f);
        shot.AddComponent<FireworkRocket>().tail = Tail(shot);
        game.fireworkRocketObj = shot;
        shot = Shot("FireballATK", p, 0.36f, 1, 0.2f);
        shot.AddComponent<Fireball>().tail = Tail(shot);
        game.fireballObj = shot;
        shot = Shot("DarkFireballATK", p, 0.36f, 1, 0.2f);
        shot.AddComponent<DarkFireball>().tail = Tail(shot);
        game.darkFireballObj = shot;
        // Mass 1 with gravityScale 0 makes the bullet fly in a straight line.
        shot = Shot("SnipeATK", p, 1, 0, 0.12f);
        // The sniper and reaper bullets get a trail child, but their scripts hold no reference to
        // it.
        Tail(shot);
        shot.AddComponent<Snipe>();
        game.sniperBulletObj = shot;
        shot = Shot("SnipeXATK", p, 1, 0, 0.12f);
        Tail(shot);
        shot.AddComponent<SnipeX>();
        game.sniperXBulletObj = shot;
        shot = Shot("ReaperBulletATK", p, 1, 0, 0.12f);
        Tail(shot);
        shot.AddComponent<ReaperBullet>();
        game.reaperBulletObj = shot;
        shot = Shot("LaserBallATK", p, 1, 0, 0.15f);
        shot.AddComponent<LaserBall>();
        game.laserBallObj = shot;
        // The laser grows along its x scale from the fire point; its box reaches forward.
        shot = Obj("LaserATK", p, 0, 0);
        Sr(shot, "LaserATK", 1, 0.3f);
        Body(shot, false, 1, 0);
        // The 1-wide box offset by 0.5 spans local x 0 to 1. Scaling x therefore stretches it
        // forward from the pivot only; at the start scale of 0.1 it reaches 0.1.
        Box(shot, 1, 0.3f, true, 0.5f, 0);
        shot.transform.localScale = new Vector3(0.1f, 1, 1);
        shot.AddComponent<Laser>();
        game.laserObj = shot;
        // The lightning bolt is at its full length at once; no force moves it.
        shot = Obj("LightningATK", p, 0, 0);
        Sr(shot, "LightningATK", 10.5f, 0.2f);
        Body(shot, false, 1, 0);
        // An offset of 5.25, half of 10.5, makes the box run from the pivot to 10.5 forward, with
        // none of it behind.
        Box(shot, 10.5f, 0.2f, true, 5.25f, 0);
        shot.AddComponent<Lightning>();
        // The lightning prefab is stored in electricBallObj.
        game.electricBallObj = shot;
        // The enemy's bullet flies straight at the hero.
        shot = Shot("Bullet", p, 1, 0, 0.15f);
        shot.AddComponent<Bullet>();
        game.bulletObj = shot;

        // Coins and all four gems share one build. Each has a solid 0.2 circle under gravity, so
        // it falls and rests on solid colliders.
        game.coinObj = MakeCoin("Coin", p);
        game.gem1Obj = MakeCoin("Gem1", p);
        game.gem2Obj = MakeCoin("Gem2", p);
        game.gem3Obj = MakeCoin("Gem3", p);
        game.gem4Obj = MakeCoin("Gem4", p);

        GameObject part = Particle("Explode", p, 0);
        part.GetComponent<SpriteRenderer>().color = new Color(1, 0.6f, 0.2f, 1);
        part.AddComponent<Explode>();
        game.explodeObj = part;
        // The three coloured particles are never given to the game; only the firework reaches
        // them, through Firework.particles.
        GameObject[] colors = new GameObject[3];
        Color[] tints = { new Color(1, 0.3f, 0.3f, 1), new Color(0.3f, 1, 0.3f, 1), new Color(0.4f, 0.6f, 1, 1) };
        for (int i = 0; i < 3; i++) {
            colors[i] = Particle("ColorParticle" + i, p, 0.3f);
            colors[i].GetComponent<SpriteRenderer>().color = tints[i];
            // Each coloured particle leaves a half-second trail.
            colors[i].AddComponent<TrailRenderer>().time = 0.5f;
            colors[i].AddComponent<ColorParticle>();
        }
        part = Particle("Firework", p, 0.3f);
        part.AddComponent<TrailRenderer>().time = 0.5f;
        part.AddComponent<Firework>().particles = colors;
        game.fireworkObj = part;
        // Gravity scales differ by effect: Ash falls at full gravity, the firework and its colours
        // at 0.3, and the rest float at 0.
        part = Particle("Ash", p, 1);
        part.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.2f, 0.2f, 1);
        part.AddComponent<Ash>();
        game.ashObj = part;
        part = Particle("Smoke", p, 0);
        part.AddComponent<Smoke>();
        game.smokeObj = part;
        part = Particle("FireSmoke", p, 0);
        part.AddComponent<FireSmoke>();
        game.fireSmokeObj = part;
        part = Particle("LightningSmoke", p, 0);
        part.AddComponent<LightningSmoke>();
        game.lightningSmokeObj = part;
        part = Particle("Fire", p, 0);
        part.GetComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0, 1);
        part.AddComponent<Fire>();
        game.fireObj = part;
    }

    /// <summary>A BaseScene object (kept active) with its view child.</summary>
    static T Scene<T>(string name, GameObject gm, out Transform view) where T : BaseScene {
        // The scene object itself stays active; what a scene shows or hides is its view child.
        GameObject go = Ui(name, gm.transform, 0, 0);
        T scene = go.AddComponent<T>();
        // Replace turns the name "HomeScene" into "HomeView", and likewise for each scene.
        scene.view = Ui(name.Replace("Scene", "View"), go.transform, 0, 0);
        view = scene.view.transform;
        return scene;
    }

    static StageSet Stage(string name, Transform parent, float x) {
        GameObject go = Obj(name, parent, x, 0);
        StageSet set = go.AddComponent<StageSet>();
        // The 2-high ground box centred at -5 has its top at y -4 and reaches 0.2 past each side
        // of the 12.8 set.
        GameObject wall = Obj("Wall", go.transform, 0, -5);
        Sr(wall, "Ground", 13.2f, 2);
        Box(wall, 13.2f, 2, false);
        Theme(wall, "Ground", 13.2f, 2);
        set.wall = wall;
        // Towers stand at x -5.2 and 2.2, 7.4 apart. Centred at -6.5 with a height of 14.9, each
        // tower's top is at 0.95.
        set.tower1 = Tower("Tower1", go.transform, -5.2f, -6.5f);
        set.tower2 = Tower("Tower2", go.transform, 2.2f, -6.5f);
        // Each enemy is a child of its tower, so it moves with it.
        set.enemy1 = MakeEnemy("Enemy", set.tower1.transform, 0, 8.18f);
        set.enemy2 = MakeEnemy("Enemy", set.tower2.transform, 0, 8.18f);
        return set;
    }

    static GameObject Tower(string name, Transform parent, float x, float y) {
        GameObject go = Obj(name, parent, x, y);
        Sr(go, "Tower", 0.6f, 14.9f);
        Box(go, 0.6f, 14.9f, false);
        Theme(go, "Tower", 0.6f, 14.9f);
        return go;
    }

    /// <summary>
    /// Enemy: a trigger body box on the root; of its parts only the head's circle is on.
    /// </summary>
    static Enemy MakeEnemy(string name, Transform parent, float x, float y) {
        GameObject go = Obj(name, parent, x, y);
        Enemy enemy = go.AddComponent<Enemy>();
        go.AddComponent<Animator>();
        // The body is kinematic, so gravity does not pull the enemy down despite its gravityScale
        // of 1.
        Body(go, true, 1, 1);
        Box(go, 0.6f, 1.1f, true);
        enemy.body = Part("body", go, 0, 0, 0.6f, 1.1f);
        enemy.foot = Part("foot", go, 0, -0.45f, 0.6f, 0.2f);
        enemy.hand = Part("hand", go, -0.2f, 0.1f, 0.3f, 0.2f);
        enemy.gun = Part("gun", go, -0.3f, 0.2f, 0.8f, 0.2f);
        GameObject head = Obj("Head", go.transform, -0.05f, 1);
        Sr(head, "EnemyHead", 0.7f, 0.7f);
        Body(head, true, 1, 1);
        Circle(head, 0.35f, true);
        enemy.head = head.AddComponent<CompPart>();
        head.AddComponent<Head>();
        return enemy;
    }

    static CompPart Part(string name, GameObject enemy, float x, float y, float w, float h) {
        GameObject go = Obj(name, enemy.transform, x, y);
        Sr(go, "Enemy" + name, w, h);
        Body(go, true, 1, 1);
        // Each part gets a box sized to its sprite, but the box starts disabled, so parts do not
        // collide at build time.
        Box(go, w, h, false).enabled = false;
        return go.AddComponent<CompPart>();
    }

    /// <summary>
    /// Entry i builds hero i, so this order must follow OGKey.heroName.
    /// </summary>
    static readonly Func<GameObject, Hero>[] heroScripts = {
        go => go.AddComponent<HeroRocketBoy>(),
        go => go.AddComponent<HeroWizard>(),
        go => go.AddComponent<HeroRanger>(),
        go => go.AddComponent<HeroAgent>(),
        go => go.AddComponent<HeroRocketGirl>(),
        go => go.AddComponent<HeroWitch>(),
        go => go.AddComponent<HeroLoveRanger>(),
        go => go.AddComponent<HeroAssassin>(),
        go => go.AddComponent<HeroMarauder>(),
        go => go.AddComponent<HeroReaper>(),
    };

    /// <summary>Hero prefab i, named OGKey.heroName[i], standing at (HeroX, HeroY).</summary>
    static GameObject MakeHero(int i, Transform parent) {
        string name = OGKey.heroName[i];
        GameObject go = Obj(name, parent, HeroX, HeroY);
        Hero hero = heroScripts[i](go);
        Body(go, true, 1, 1);
        Box(go, 0.8f, 1, false);
        go.AddComponent<Animator>();
        Sr(go, name, 0.8f, 1);

        GameObject gun = Obj("gun", go.transform, 0.15f, 0.15f);
        // The gun draws above the head (order 1), and the head draws above the body (default 0).
        Sr(gun, name + "Gun", 1.4f, 0.3f).sortingOrder = 2;
        Body(gun, true, 1, 1);
        // Offset 0.7 is half the gun's length, so the box spans from the pivot to the fire point.
        Box(gun, 1.4f, 0.3f, false, 0.7f, 0).enabled = false;
        gun.AddComponent<CompPart>();
        hero.tr = gun.AddComponent<TrailRenderer>();
        // A trail time of 0 draws no trail until something raises it.
        hero.tr.time = 0;
        hero.gun = gun;
        // The fire point is a child of the gun at its far end, so it follows every gun angle.
        hero.firePoint = Obj("firePoint", gun.transform, 1.4f, 0);
        // catchingFire sits halfway along the gun and starts inactive.
        GameObject fire = Obj("catchingFire", gun.transform, 0.7f, 0);
        hero.catchingFire = fire.AddComponent<FirePoint>();
        fire.SetActive(false);
        hero.head = Obj("head", go.transform, 0, 0.65f);
        Sr(hero.head, name + "Head", 0.6f, 0.5f).sortingOrder = 1;

        // Only the agent and the assassin get a beam, placed at the fire point and starting
        // inactive.
        if (hero is HeroAgent || hero is HeroAssassin) {
            GameObject beam = Obj("beam", gun.transform, 1.4f, 0);
            Sr(beam, "beam", 1, 1);
            beam.SetActive(false);
            if (hero is HeroAgent agent) agent.beam = beam;
            else ((HeroAssassin)hero).beam = beam;
        }
        // Only the reaper gets the two gears, placed behind its body.
        if (hero is HeroReaper reaper) {
            reaper.gear1 = Gear("gear1", go, -0.3f, 0.1f);
            reaper.gear2 = Gear("gear2", go, -0.3f, -0.3f);
        }
        return go;
    }

    static GameObject Gear(string name, GameObject hero, float x, float y) {
        GameObject go = Obj(name, hero.transform, x, y);
        Sr(go, name, 0.4f, 0.4f);
        Body(go, true, 1, 1);
        Circle(go, 0.2f, false).enabled = false;
        go.AddComponent<CompPart>();
        return go;
    }

    /// <summary>A projectile: sprite, dynamic body and trigger circle.</summary>
    static GameObject Shot(string name, Transform parent, float mass, float gravityScale, float radius) {
        GameObject go = Obj(name, parent, 0, 0);
        // The sprite's width and height equal the collider's diameter.
        Sr(go, name, radius * 2, radius * 2);
        Body(go, false, mass, gravityScale);
        Circle(go, radius, true);
        return go;
    }

    static GameObject Tail(GameObject shot) {
        // The trail child sits 0.3 behind the projectile's centre.
        GameObject tail = Obj("tail", shot.transform, -0.3f, 0);
        tail.AddComponent<TrailRenderer>().time = 0.3f;
        return tail;
    }

    static GameObject MakeCoin(string name, Transform parent) {
        GameObject go = Obj(name, parent, 0, 0);
        Sr(go, name, 0.4f, 0.4f);
        Body(go, false, 1, 1);
        Circle(go, 0.2f, false);
        go.AddComponent<Coin>();
        return go;
    }

    static GameObject Particle(string name, Transform parent, float gravityScale) {
        GameObject go = Obj(name, parent, 0, 0);
        Sr(go, name, 0.3f, 0.3f);
        Body(go, false, 1, gravityScale);
        return go;
    }

    // Building blocks.

    static GameObject Obj(string name, Transform parent, float x, float y) {
        GameObject go = new GameObject(name);
        // Passing false keeps the object's local values instead of preserving its world position;
        // localPosition is then set directly.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x, float y) {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(100, 100);
        return go;
    }

    static Text Txt(string name, Transform parent, string text, float alpha = 1) {
        Text t = Ui(name, parent, 0, 0).AddComponent<Text>();
        t.text = text;
        // Text is always white; alpha alone decides whether PrintScreen shows it.
        t.color = new Color(1, 1, 1, alpha);
        return t;
    }

    static Image Img(string name, Transform parent, float x, float y) {
        Image image = Ui(name, parent, x, y).AddComponent<Image>();
        // Each image gets its own sprite, named after the object.
        image.sprite = new Sprite(name);
        return image;
    }

    static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick) {
        // A button is built on Img, so each button also has an Image and a sprite named after it.
        Button button = Img(name, parent, x, y).gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static SpriteRenderer Sr(GameObject go, string sprite, float w, float h) {
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = new Sprite(sprite, w, h);
        return sr;
    }

    /// <summary>Six theme sprites (themeID 0 to 5) of the object's sprite size.</summary>
    static void Theme(GameObject go, string name, float w, float h) {
        Theme theme = go.AddComponent<Theme>();
        theme.sprites = new Sprite[6];
        // The six sprites are named "<name>Theme0" to "<name>Theme5", and each is given the same
        // size as the object's own sprite.
        for (int i = 0; i < 6; i++) theme.sprites[i] = new Sprite(name + "Theme" + i, w, h);
    }

    static Rigidbody2D Body(GameObject go, bool kinematic, float mass, float gravityScale) {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        // A kinematic body ignores gravity and forces whatever its gravityScale is.
        body.isKinematic = kinematic;
        body.mass = mass;
        body.gravityScale = gravityScale;
        return body;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float ox = 0, float oy = 0) {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        // The offset is in local units from the object's pivot.
        box.offset = new Vector2(ox, oy);
        box.isTrigger = trigger;
        return box;
    }

    static CircleCollider2D Circle(GameObject go, float radius, bool trigger) {
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return circle;
    }
}
