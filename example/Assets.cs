// The example's asset code: the prefabs and scenes that the Unity editor's files would hold, built in code, and the
// players' input. The example and the tests use it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

/// <summary>
/// Install has to run before any scene is built. It fills Engine.scenes, where each builder's place
/// in the list is its build index, and it sets the static tile and buttons that Rocks and Map read
/// later. Run then drives whichever scene is loaded, one frame at a time.
/// </summary>
public static class Assets {
    /// <summary>
    /// Seconds per frame that Run steps. A duration becomes a frame count through it, so Run(10f)
    /// steps 500 frames.
    /// </summary>
    public const float Frame = 0.02f;
    /// <summary>Called after each frame that Run steps.</summary>
    public static Action OnFrame;
    static GameObject tile;
    /// <summary>
    /// The Cross and Circle floor buttons, built at the origin and registered as prefabs in
    /// Install. Rocks hands this same array to its logic as prefabButton.
    /// </summary>
    static GameObject[] buttons;

    /// <summary>Registers the prefabs and fills the build list: 0 Preload, 1 main menu, 2 level 3 (the lab),
    /// 3 level 1 (rocks), 4 level 2 (ice), 5 level 4 (coins), 6 the final scene.</summary>
    public static void Install() {
        // Any call after the scene list has entries returns here, so the prefabs are not
        // registered twice and no second set of scenes is appended.
        if (Engine.scenes.Count > 0) return;
        var lang = new GameObject("PiLang").AddComponent<PiLang>();
        lang.languages = new[] { Language(SystemLanguage.English), Language(SystemLanguage.Russian) };
        Engine.Prefab(lang.gameObject);

        var fader = new GameObject("PiScene").AddComponent<SceneFader>();
        // The loading window is made inactive as a child of the fader, so Loading stays false
        // until it is switched on. Its image starts black with alpha 0 and the text starts
        // disabled.
        fader.windowLoadingLogo = Obj("LoadingWindow", active: false, parent: fader.transform);
        fader.spriteFade = new[] { fader.windowLoadingLogo.AddComponent<Image>() };
        fader.spriteFade[0].color = new Color(0f, 0f, 0f, 0f);
        fader.textLoading = Obj("LoadingText", parent: fader.windowLoadingLogo.transform).AddComponent<Text>();
        fader.textLoading.enabled = false;
        Engine.Prefab(fader.gameObject);

        tile = Obj("Land");
        tile.AddComponent<Renderer>();
        buttons = new[] { Button(ButtonType.Cross, 0f, 0f).gameObject, Button(ButtonType.Circle, 0f, 0f).gameObject };
        foreach (var prefab in buttons.Append(tile)) Engine.Prefab(prefab);

        // The order sets each builder's build index, which must agree with SceneFader.Scenes and
        // with the ids given to Level. Lab is 2 and returns to the main menu, Rocks 3 goes on to
        // Ice at 4, Ice to Coins at 5, and Coins to Final at 6.
        Engine.scenes.AddRange(new Action[] { Preload, MainMenu, Lab, Rocks, Ice, Coins, Final });
    }

    /// <summary>Steps frames for `seconds`, or until `done`; each hero in `walks` goes to its goal with its input
    /// axes, as a player would steer it, and stops there.</summary>
    public static void Run(float seconds, Func<bool> done = null, params (HeroController hero, Transform goal)[] walks) {
        // The frame count is seconds over Frame, rounded: Run(0.1f) steps 5 frames, and anything
        // under 0.01 s steps none. done is checked before each frame, so a condition that is
        // already true steps nothing, and a null done lets the full time run.
        for (int i = (int)MathF.Round(seconds / Frame); i > 0 && !(done?.Invoke() ?? false); i--) {
            foreach (var (hero, goal) in walks) {
                Vector3 way = goal.position - hero.myTransform.position;
                // Height is dropped so only the ground-plane direction steers. Within 0.05 units
                // the axes are zeroed so the hero stops at its goal; otherwise the vector has unit
                // length, which keeps each axis in -1..1. A hero at (-3, 0, -2) heading for (-2,
                // 0, 5) gets (1, 0, 7) / 7.07, about 0.14 horizontal and 0.99 vertical.
                way.y = 0f;
                way = way.magnitude < 0.05f ? Vector3.zero : way.normalized;
                // Each hero has its own axis names, such as "Horizontal1", so two walks in one
                // call steer independently. Ground z feeds the vertical axis.
                Engine.axes[hero.keyIHorizontal] = way.x;
                Engine.axes[hero.keyIVertical] = way.z;
            }
            Engine.Step(Frame);
            OnFrame?.Invoke();
        }
        // The entries are removed however the loop ended, so no axis value from these walks stays
        // in Engine.axes after Run returns.
        foreach (var (hero, _) in walks) {
            Engine.axes.Remove(hero.keyIHorizontal);
            Engine.axes.Remove(hero.keyIVertical);
        }
    }

    /// <summary>Whether the scene fader's loading window shows.</summary>
    public static bool Loading => Object.FindObjectOfType<SceneFader>()?.windowLoadingLogo.activeSelf == true;

    static void Preload() {
        var music = Obj("Music").AddComponent<MusicPlayer>();
        music.aSource = music.gameObject.AddComponent<AudioSource>();
        music.clips = new[] { new AudioClip { name = "Verona", length = 12f }, new AudioClip { name = "Balcony", length = 9f } };
    }

    static void MainMenu() {
        var menu = Obj("LangMenu").AddComponent<LangMenu>();
        menu.En = Obj("En").AddComponent<Toggle>();
        menu.Ru = Obj("Ru").AddComponent<Toggle>();
        var logic = Obj("LogicMM").AddComponent<LogicMM>();
        HeroController hero1 = Hero(1, -3f), hero2 = Hero(2, 3f);
        logic.hero1 = hero1.transform;
        logic.hero2 = hero2.transform;
        logic.target1 = Obj("Target1", -2f, 5f).transform;
        logic.target2 = Obj("Target2", 2f, 5f).transform;
        logic.keyDialog = new[] { "W_menu", "J_menu", "R_menu" };
        UI(hero1, hero2);
        var trail = Obj("Trail", 0f, -4f).AddComponent<Trails_enter>();
        Body(trail.gameObject, true);
        trail.statueToDeform = Obj("Statue", 0f, -6f);
        trail.statueToDeform.AddComponent<Renderer>();
        Engine.Command(Obj("Sign", 0f, 8f).AddComponent<Rotator>(), "myOwn");
    }

    static void Lab() {
        // Id 2 matches Lab's build index. The five indicators set the count that Program's plate
        // walk waits for through rightIndicator.Length. The empty string keeps the third dialog
        // key at index 2.
        var logic = Level<Logic03>(2, (int)SceneFader.Scenes.Mainmenu, 5, "W_lab", "", "R_lab");
        logic.fButton1 = Button(ButtonType.Plane, -3f, 5f);
        logic.fButton2 = Button(ButtonType.Plane, 3f, 5f);
        logic.rootLab = Obj("Lab", 0f, 5f);
        var opener = Obj("DoorOpener").AddComponent<DoorOpener>();
        opener.buttonType = ButtonType.Square;
        opener.exact = Button(ButtonType.Square, 0f, -3f);
        opener.doors = new[] { Obj("Door", 0f, 7f) };
    }

    static void Rocks() {
        var logic = Level<Logic01>(3, 4, 2, "J_rocks");
        logic.prefabButton = buttons;
        logic.levelMap = Map();
        Body(Obj("Pit", 0f, -4f), true).gameObject.AddComponent<KillerObject>();
        var rock = Obj("Rock", -8f, 8f);
        rock.AddComponent<KillerObject>();
        Body(rock, false);
        rock.AddComponent<Rigidbody>();
        var spin = rock.AddComponent<Rotator>();
        spin.tickType = TickType.FixedUpdate;
        Engine.Command(spin, "myOwn");
        // The rock starts at RockStart's own point (-8, 0, 8) and its mover heads for (8, 0, 8).
        // The minimum and maximum wait are both 1 second.
        var mover = rock.AddComponent<PointMover>();
        mover.start = Obj("RockStart", -8f, 8f).transform;
        mover.finish = Obj("RockEnd", 8f, 8f).transform;
        mover.moveTransform = rock.transform;
        mover.byCycle = mover.waitOnStart = true;
        mover.waitTimeMin = mover.waitTimeMax = 1f;
        logic.rockMovers = new[] { mover };
    }

    static void Ice() {
        var logic = Level<Logic02>(4, 5, 1, "R_ice");
        Map();
        var enemy = Obj("Enemy", -2f, 3f).AddComponent<EnemyWalking>();
        // Layer 8 matches the freeze weapon's mask 1 << 8, which is 256, so that mask selects the
        // enemy's layer.
        enemy.gameObject.layer = 8;
        enemy.speed = 0.5f;
        enemy.stayTime = 1f;
        enemy.myTransform = enemy.transform;
        enemy.myCollider = Body(enemy.gameObject, false);
        enemy.myFroze = Obj("Frozen", -2f, 3f, false, enemy.transform);
        Engine.Command(enemy, "fill1");
        logic.enemyWalking = new[] { enemy };

        var freeze = logic.hero1.gameObject.AddComponent<FreezWeapon>();
        freeze.layerMask = 1 << 8;
        freeze.pEmmiter = logic.hero1.gameObject.AddComponent<ParticleSystem>();
        logic.hero1.weapon = freeze;
        var pick = logic.hero2.gameObject.AddComponent<PickWeapon>();
        pick.canPickUp = new List<GameObject> { enemy.gameObject };
        pick.show = new List<GameObject> { Obj("Bridge", 0f, 6f, false) };
        // Obj places Hands at world (3, 0, -1) before parenting, and the parent setter keeps that
        // position. It therefore sits one unit along z from hero2 at (3, 0, -2).
        pick.pickParent = Obj("Hands", 3f, -1f, parent: logic.hero2.transform).transform;
        pick.loose = Obj("Drop", 0f, -4f).transform;
        pick.range = 1.5f;
        logic.hero2.weapon = pick;
    }

    static void Coins() {
        var logic = Level<Logic04>(5, 6, 0, "W_coins");
        foreach (var hero in new[] { logic.hero1, logic.hero2 }) {
            var coins = hero.gameObject.AddComponent<CoinWeapon>();
            coins.logic04 = logic;
            coins.heroController = hero;
            float x = hero.transform.position.x;
            // Each hero gets two trigger coins at its own x, at z 3 and z 6. Hero1's coins lie at
            // x -3 and hero2's at x 3.
            coins.collectable = new List<GameObject> { Body(Obj("Coin", x, 3f), true).gameObject, Body(Obj("Coin", x, 6f), true).gameObject };
        }
    }

    static void Final() {
        var logic = Obj("LogicFinal").AddComponent<LogicFinal>();
        logic.died1 = Obj("Died1", active: false);
        logic.died2 = Obj("Died2", active: false);
        logic.swim1 = Obj("Swim1", active: false);
        logic.swim2 = Obj("Swim2", active: false);
        logic.keysDialog1 = new[] { "R_win" };
        logic.keysDialog2 = new[] { "J_win" };
        UI(null, null);
        var boat = Obj("Boat").AddComponent<Lodka>();
        boat.myTransform = boat.transform;
        boat.target = Obj("Shore", 0f, 20f).transform;
        boat.time = 10f;
        var water = Obj("Water");
        water.AddComponent<MeshFilter>().mesh.vertices = new Vector3[4];
        water.AddComponent<Renderer>();
        water.AddComponent<SinWater>();
    }

    /// <summary>
    /// Builds what every Level scene shares and returns the logic so the caller can add the level's
    /// own parts. Spawn points are at z 0 and exits at z 10, each at its hero's x, and all four
    /// effects start inactive. AddComponent needs the new() constraint.
    /// </summary>
    static T Level<T>(int id, int next, int indicators, params string[] dialogs) where T : LogicBase, new() {
        var logic = Obj("Logic").AddComponent<T>();
        logic.currLevelID = id;
        logic.nextLevelID = next;
        logic.keyDialogs = dialogs;
        logic.hero1 = Hero(1, -3f);
        logic.hero2 = Hero(2, 3f);
        logic.spawnHeroPoint1 = Obj("Spawn1", -3f, 0f).transform;
        logic.spawnHeroPoint2 = Obj("Spawn2", 3f, 0f).transform;
        logic.spawnEffect1 = Obj("SpawnEffect1", -3f, 0f, false);
        logic.spawnEffect2 = Obj("SpawnEffect2", 3f, 0f, false);
        logic.despawnTransform1 = Obj("Exit1", -3f, 10f).transform;
        logic.despawnTransform2 = Obj("Exit2", 3f, 10f).transform;
        logic.despawnEffect1 = Obj("ExitEffect1", -3f, 10f, false);
        logic.despawnEffect2 = Obj("ExitEffect2", 3f, 10f, false);
        logic.rightIndicator = Enumerable.Range(0, indicators).Select(i => Obj("Indicator" + i)).ToArray();
        UI(logic.hero1, logic.hero2);
        return logic;
    }

    /// <summary>
    /// n picks the input names: n = 2 gives "Horizontal2", "Vertical2" and "Fire2", the keys Run
    /// writes into Engine.axes. The hero starts at (x, 0, -2) with a solid, non-trigger collider.
    /// </summary>
    static HeroController Hero(int n, float x) {
        var hero = Obj("Hero" + n, x, -2f).AddComponent<HeroController>();
        hero.keyIHorizontal = "Horizontal" + n;
        hero.keyIVertical = "Vertical" + n;
        hero.keyIFire = "Fire" + n;
        hero.walkSpeed = 4f;
        hero.myTransform = hero.transform;
        hero.myCollider = Body(hero.gameObject, false);
        hero.myRigidBody = hero.gameObject.AddComponent<Rigidbody>();
        hero.myRenderer = hero.gameObject.AddComponent<Renderer>();
        hero.targetCircle = Obj("Circle" + n).transform;
        return hero;
    }

    static void UI(HeroController hero1, HeroController hero2) {
        var ui = Obj("InGameUI").AddComponent<InGameUI>();
        ui.hero1 = hero1;
        ui.hero2 = hero2;
        ui.livesHero1 = Enumerable.Range(0, 3).Select(i => Obj("Life1").AddComponent<Image>()).ToList();
        ui.livesHero2 = Enumerable.Range(0, 3).Select(i => Obj("Life2").AddComponent<Image>()).ToList();
        ui.lvlProgress = ui.gameObject.AddComponent<Slider>();
        ui.rootDialog = Obj("Dialog", active: false);
        ui.dialogText = ui.rootDialog.AddComponent<Text>();
        ui.imgWilliam = Obj("William", parent: ui.rootDialog.transform).AddComponent<Image>();
        ui.imgJuliet = Obj("Juliet", parent: ui.rootDialog.transform).AddComponent<Image>();
        ui.imgRomeo = Obj("Romeo", parent: ui.rootDialog.transform).AddComponent<Image>();
    }

    static LevelMap Map() {
        var map = Obj("Map", -5f, 2f).AddComponent<LevelMap>();
        map.prefabLand = new[] { tile };
        // The map is 6 by 2, placed at (-5, 0, 2). Hero1's limit and hero2's start are both 3 and
        // hero2's limit is 6, so the width of 6 is split in half.
        map.x = 6;
        map.z = 2;
        map.xmaxHero1 = map.xminHero2 = 3;
        map.xmaxHero2 = 6;
        Engine.Command(map, "Take Fill");
        return map;
    }

    static FloorButton Button(ButtonType type, float x, float z) {
        var button = Obj(type + "Button", x, z).AddComponent<FloorButton>();
        button.buttontype = type;
        button.targetAnimator = button.gameObject.AddComponent<Animator>();
        Body(button.gameObject, true);
        return button;
    }

    static Collider Body(GameObject go, bool trigger) {
        var body = go.AddComponent<Collider>();
        body.isTrigger = trigger;
        return body;
    }

    static PiLang.OneLangResource Language(SystemLanguage name) => new PiLang.OneLangResource { name = name, path = "Lang/" + name };

    /// <summary>
    /// Position is set before the parent, and the parent setter keeps world position, so x and z
    /// stay world coordinates even under a parent. y is always 0, and SetActive runs last, once the
    /// object is placed.
    /// </summary>
    static GameObject Obj(string name, float x = 0f, float z = 0f, bool active = true, Transform parent = null) {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, 0f, z);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }
}
