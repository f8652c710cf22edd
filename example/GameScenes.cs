/*
 * Builds the game's assets and scenes in code for the engine. Start resets the engine, registers
 * the two scene builders once, builds the assets, loads the gameplay scene and runs one frame.
 * Make and Add create named objects with a parent, tag and active flag. Screen and Fill make
 * pop-up screens whose label and object fields get children of their own. RegisterAssets puts
 * those screens, the sound clips and the traffic car into Resources, where GameManager and the
 * traffic pool load them by path. BuildGamePlay and BuildMenus create each scene's objects and
 * wire their references to one another.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime;
using Opsive.ThirdPersonController;

/// <summary>
/// Does the engine's part for the game: registers the screens, sounds and scenes, and builds the
/// gameplay scene and the menus scene as the editor would have laid them out.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// The same name is used to register the builder, to load the scene, and by GameHost's play
    /// command.
    /// </summary>
    public const string GamePlay = "GamePlay";
    /// <summary>
    /// Static, so the scene builders are registered on the first Start only, even when Start runs
    /// again.
    /// </summary>
    static bool registered;

    /// <summary>A fresh start: the gameplay scene loaded with the saved level, and its first frame run.</summary>
    public static void Start()
    {
        Engine.Reset();
        if (!registered)
        {
            Engine.RegisterScene("MenusScene", BuildMenus);
            Engine.RegisterScene(GamePlay, BuildGamePlay);
            registered = true;
        }
        // Assets must exist before the gameplay scene loads, because BuildGamePlay loads
        // "Traffic/TrafficCar" from Resources for the pool.
        Engine.Build(RegisterAssets);
        Application.LoadLevel(GamePlay);
        Engine.Flush();
        // Flush then one step runs the scene's first frame before any command is read.
        Engine.Run(Engine.step);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = null)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        if (tag != null)
            g.tag = tag;
        // The active flag is applied last, after the parent and tag are set.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true, string tag = null) where T : Component
    {
        return Make(name, parent, active, tag).AddComponent<T>();
    }

    static GameObject Vehicle(string name, bool active)
    {
        // The "Vehicle" tag is what GameControl.GetInVehicle searches for and what
        // CheckPointsHandler accepts alongside "Player".
        GameObject vehicle = Make(name, null, active, "Vehicle");
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<Collider>();
        return vehicle;
    }

    /// <summary>Gives each label and object field of a screen a child of its own, named after the field.</summary>
    static void Fill(Component screen)
    {
        // GetFields with no flags returns public fields only; a field whose type is exactly
        // UILabel or GameObject gets a child named after it, and other fields are left alone.
        foreach (FieldInfo field in screen.GetType().GetFields())
        {
            if (field.FieldType == typeof(UILabel))
                field.SetValue(screen, Add<UILabel>(field.Name, screen.transform));
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(screen, Make(field.Name, screen.transform));
        }
    }

    static T Screen<T>(string name, string tag = null) where T : Component
    {
        // A screen's root has no parent, starts active and may carry a tag.
        T screen = Add<T>(name, null, true, tag);
        Fill(screen);
        return screen;
    }

    static void RegisterAssets()
    {
        PauseMenuEventListner pause = Screen<PauseMenuEventListner>("PauseMenu");
        // soundBtn was created by Fill from the field of that name, so it already exists here.
        pause.soundBtn.AddComponent<UIPlaySound>();
        // Each of the four buttons gets a "Sprite" child with a UISprite, which GameHost's Sprite
        // helper reports.
        foreach (GameObject button in new[] { pause.soundBtn, pause.touchControl, pause.steerControl, pause.tiltControl })
            Add<UISprite>("Sprite", button.transform);
        // The pause screen, built above, joins the others here so that it is registered along with
        // them.
        Component[] screens =
        {
            Screen<LevelCompleteMenuLocalize>("LevelComplete"), Screen<LevelCrashMenuLocalize>("LevelCrash"),
            Screen<OutOfTimeEventListner>("OutOfTime"), pause, Screen<LevelBuyCoinListener>("LevelBuyCoin", "LevelBuyCoin"),
            Screen<LevelOutOfCoins>("LevelOutOfCoins"), Screen<LevelEnjoyMenuEventListner>("LevelEnjoy"),
            Screen<NewVehicleUnlockedListner>("NewVehicleUnlocked"), Screen<NewEpisodeUnlocked>("NewEpisodeUnlocked"),
            Screen<LoadingMenuListner>("Loading")
        };
        // Each screen is registered under "MenusNew/" plus its object name, which matches
        // GameManager's table: PAUSE maps to "PauseMenu", loaded as "MenusNew/PauseMenu".
        foreach (Component screen in screens)
            Resources.Register("MenusNew/" + screen.name, screen.gameObject);
        // One clip per SoundState name, plus the engine and background sounds, each registered as
        // "Sounds/" and its name.
        List<string> sounds = new List<string>(Enum.GetNames(typeof(GameManager.SoundState))) { "VehicleEngine", "GamePlayBg" };
        foreach (string sound in sounds)
            Resources.Register("Sounds/" + sound, new AudioClip { name = sound });
        // The traffic car prefab carries the "AICar" tag.
        Resources.Register("Traffic/TrafficCar", Make("TrafficCar", null, true, "AICar"));
    }

    static void BuildCarousel()
    {
        CarouselEventListenerNew carousel = Add<CarouselEventListenerNew>("CarouselMenu", null, true, "CarouselMenu");
        // Three overlays, one per episode; i > 0 leaves episode 1's overlay inactive and episodes
        // 2 and 3 covered.
        carousel.lockOverlays = new GameObject[3];
        for (int i = 0; i < carousel.lockOverlays.Length; i++)
            carousel.lockOverlays[i] = Make("Episode" + (i + 1) + "Lock", carousel.transform, i > 0);
    }

    /// <summary>
    /// Each menu object is tagged with its own name; the carousel is built in this scene and in the
    /// gameplay scene.
    /// </summary>
    public static void BuildMenus()
    {
        foreach (string menu in new[] { "VehicleSelectionMenu", "EpisodeMenu", "ModeSelectionMenu" })
            Make(menu, null, true, menu);
        BuildCarousel();
    }

    public static void BuildGamePlay()
    {
        GamePlayController controller = Add<GamePlayController>("GamePlayController");
        // The "Player" tag is one of the two tags CheckPointsHandler accepts.
        GameObject player = Make("Player", null, true, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<RigidbodyCharacterController>();
        player.AddComponent<CharacterRespawner>();
        controller.player = player;
        GameObject car = Vehicle("Car", true);
        controller.carArrow = Make("CarArrow", car.transform);
        // The vehicles to rob start inactive, while Car starts active with CarArrow as its child.
        controller.bikeToRob = Vehicle("BikeToRob", false);
        controller.carToRob = Vehicle("CarToRob", false);
        // The arrow starts inactive; CheckPointsHandler retargets its ArrowsHandler at each
        // checkpoint it shows.
        controller.arrow = Add<ArrowsHandler>("Arrow", null, false).gameObject;
        controller.wallArrows = Make("WallArrows");
        GameObject mainCamera = Make("Main Camera", null, true, "MainCamera");
        mainCamera.AddComponent<Camera>();
        // The listener is kept for GameplayScript.CameraListener below.
        AudioListener listener = mainCamera.AddComponent<AudioListener>();

        // The HUD: the level message, phone button, countdown and instructions button.
        HUDMenuEventListner hud = Add<HUDMenuEventListner>("HUD");
        NotificationsHandler notifications = Add<NotificationsHandler>("Notifications");
        // The message, phone button, timer and instructions button hang under the HUD and start
        // hidden, though Notifications itself sits at the root.
        notifications.message = Make("Message", hud.transform, false);
        notifications.levelStartMessage = Add<UILabel>("LevelStartMessage", notifications.message.transform);
        notifications.phoneButton = Make("PhoneButton", hud.transform, false);
        notifications.Timer = Make("Timer", hud.transform, false);
        // TimeText is the label GameHost's show command prints as the countdown label.
        notifications.timetext = Add<UILabel>("TimeText", notifications.Timer.transform);
        notifications.instructionsButton = Make("InstructionsButton", hud.transform, false);
        controller.notificationHandler = notifications;
        SubMenusManager subMenus = Add<SubMenusManager>("SubMenusManager");
        subMenus.hud = hud.gameObject;
        subMenus.background = Make("Background", null, false);
        Add<SoundManager>("SoundManager");

        // Traffic from the pool, and pedestrians walking between nodes.
        GameObject traffic = Make("Traffic");
        // AIContoller and CreateAI must share one object, because CreateAI.Update reads the cap
        // with GetComponent on its own object.
        controller.aiController = traffic.AddComponent<AIContoller>();
        controller.aiCreate = traffic.AddComponent<CreateAI>();
        ObjectPoolNew pool = traffic.AddComponent<ObjectPoolNew>();
        // Loads the car registered by RegisterAssets; the pool buffers 4 of it.
        pool.objectPrefabs = new[] { Resources.Load("Traffic/TrafficCar") as GameObject };
        pool.amountToBuffer = new[] { 4 };
        PedistrianSysHandler pedistrians = Add<PedistrianSysHandler>("Pedistrians");
        PediController pediController = Add<PediController>("PedistrianSystem", pedistrians.transform, false);
        pedistrians.pedistrianSystem = pediController.gameObject;
        pediController.pediObjects = new GameObject[3];
        for (int i = 0; i < pediController.pediObjects.Length; i++)
        {
            // Three pedestrians start inactive, tagged "Pedistrian", each with a Collider.
            pediController.pediObjects[i] = Add<PedistrianAI>("Pedistrian", null, false, "Pedistrian").gameObject;
            pediController.pediObjects[i].AddComponent<Collider>();
        }
        // Only the middle node is tagged "PedistrianPoint" and gets a Collider.
        PedistrianNode[] nodes = { Add<PedistrianNode>("NodeA"), Add<PedistrianNode>("PedistrianPoint", null, true, "PedistrianPoint"), Add<PedistrianNode>("NodeB") };
        nodes[1].gameObject.AddComponent<Collider>();
        for (int i = 0; i < nodes.Length; i++)
        {
            // Nodes sit 10 apart along x at z 30: (0,0,30), (10,0,30), (20,0,30).
            nodes[i].transform.position = new Vector3(10 * i, 0, 30);
            nodes[i].previousNode = i > 0 ? nodes[i - 1] : null;
            // The nodes form a chain with null at both ends, where PedistrianAI stops walking.
            nodes[i].nextNode = i + 1 < nodes.Length ? nodes[i + 1] : null;
        }

        GameplayScript gameplay = Add<GameplayScript>("GameplayScript");
        gameplay.HUD = hud;
        gameplay.gta_HUD = Add<Canvas>("GTA_HUD");
        // The GTA HUD canvas starts disabled, with its notification child inactive.
        gameplay.gta_HUD.enabled = false;
        gameplay.HUD_notification = Make("HUDNotification", gameplay.gta_HUD.transform, false);
        gameplay.CameraListener = listener;
        gameplay.player = player;
        gameplay.notificationHandle = notifications;
        gameplay.blackImage = Make("BlackImage", null, false);
        gameplay.createAIScript = controller.aiCreate;
        gameplay.aiControllerScript = controller.aiController;
        gameplay.pedistriansMainObject = pedistrians.gameObject;
        gameplay.pedistrianSystemScript = pedistrians;

        // An NPC walking its waypoints.
        GameObject npc = Make("PublicNPC");
        PublicController publicController = npc.AddComponent<PublicController>();
        publicController.behaviourTree = npc.AddComponent<BehaviorTree>();
        npc.AddComponent<RigidbodyCharacterController>();
        publicController.destinationList = new List<GameObject> { Make("WayPoint1"), Make("WayPoint2") };

        // The controls, with the tutorial under them.
        GameControl gameControl = Add<GameControl>("GameControl");
        // Get-in shows and get-out hides at the start, the reverse of what
        // GameControl.GetInVehicle sets.
        gameControl.getInVehicle = Make("GetInButton", gameControl.transform);
        gameControl.getOutVehicle = Make("GetOutButton", gameControl.transform, false);
        controller.gameControl = gameControl;
        controller.thumb = Add<ThumbControl>("Thumb", gameControl.transform);
        TutorialManager tutorial = Add<TutorialManager>("TutorialManager", gameControl.transform);
        tutorial.gameXP = Add<Image>("GameXP", tutorial.transform);
        tutorial.phoneDirection = Make("PhoneDirection", tutorial.transform, false);
        tutorial.tutorialPanel = Make("TutorialPanel", tutorial.transform, false);
        tutorial.npcs = new[] { npc };
        controller.tutorialManger = tutorial;

        EnemySpwanningHandler enemySpawner = Add<EnemySpwanningHandler>("EnemySpawner");
        // The enemy starts inactive; EnemySpwanningHandler moves it to (50,0,50) and shows it once
        // startLevel is set.
        enemySpawner.enemy = Make("Enemy", null, false, "Enemy");
        enemySpawner.spawnPoint = Make("EnemySpawnPoint", enemySpawner.transform).transform;
        enemySpawner.spawnPoint.position = new Vector3(50, 0, 50);

        // 24 levels, each with its player position, start point, destination and checkpoints.
        LevelsManager levels = Add<LevelsManager>("LevelsManager");
        controller.levelsManager = levels;
        // 24 levels, matching the star index range that GameHost clamps to.
        levels.gameLevels = new GameObject[24];
        for (int i = 0; i < levels.gameLevels.Length; i++)
        {
            // Level i+1 starts inactive at x = 100*i, so Level3 sits at (200,0,0); its checkpoints
            // start hidden at local z 50, 100 and 150.
            GameObject level = Make("Level" + (i + 1), null, false);
            Make("PlayerPosition", level.transform, true, "PlayerPosition");
            foreach (string point in new[] { "StartPoint", "Destination" })
                Add<StartPointController>(point, level.transform).gameObject.AddComponent<Collider>();
            CheckPointsHandler checkPoints = Add<CheckPointsHandler>("CheckPoints", level.transform);
            checkPoints.checkPoints = new GameObject[3];
            for (int k = 0; k < checkPoints.checkPoints.Length; k++)
            {
                checkPoints.checkPoints[k] = Make("CheckPoint" + (k + 1), checkPoints.transform, false);
                checkPoints.checkPoints[k].transform.localPosition = new Vector3(0, 0, 50 * (k + 1));
            }
            level.transform.position = new Vector3(100 * i, 0, 0);
            levels.gameLevels[i] = level;
        }

        BuildCarousel();
        // Both stand apart from the car, the one to turn towards it, the other to draw a line to it.
        LookAtTarget look = Add<LookAtTarget>("LookAtTarget");
        look.target = car.transform;
        // LookAtTarget stands at (-10,0,0) and LineGizmo at (0,0,-20), both aimed at the car.
        look.transform.position = new Vector3(-10, 0, 0);
        Add<BoxGizmo>("BoxGizmo");
        Add<CameraFrustrum>("CameraFrustrum");
        LineGizmo line = Add<LineGizmo>("LineGizmo");
        line.target = car.transform;
        line.transform.position = new Vector3(0, 0, -20);
        Add<RayGizmo>("RayGizmo");
        Add<SphereGizmo>("SphereGizmo");
        Add<HealthCube>("HealthCube").gameObject.AddComponent<Collider>();
        Add<HitDragObj>("HitDragObj");
        Make("Player2", null, true, "Player2").AddComponent<Collider>();
        GameObject rig = Make("Rig");
        rig.AddComponent<Animator>();
        rig.AddComponent<RagdollHelper>();
        rig.AddComponent<GetBones>();
        // One child per HumanBodyBones name, each with a kinematic Rigidbody, under the rig that
        // holds the Animator.
        foreach (string bone in Enum.GetNames(typeof(HumanBodyBones)))
            Make(bone, rig.transform).AddComponent<Rigidbody>().isKinematic = true;
    }
}
