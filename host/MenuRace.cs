/*
 * Builds the race menus in the NGUI root and registers one level scene per entry in places. Every
 * level scene is built from nothing by Track. BuildRace prepares the level loader, the countdown,
 * the two HUD variants (tilt and buttons), pause, end, the missile-shortage dialog and the results
 * menu. Buttons that keep their own UIButton in a field go through RaceButton. Track builds the
 * race manager and its RaceController, then uses Bike, Trigger and RaceInfoPrefab to add eight
 * racers, the finish lines, the pickups, the missiles and a loop of four waypoints.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UI;
using static Scene;

// The race: its menus in the NGUI root and the level scenes.
public static partial class Scenes
{
    static void BuildRace(MenuRootController menuRoot)
    {
        // START_LOAD shows the level board (MenuLevels.cs) in its loading view, which turns LevelLoad on.
        LevelLoad loader = levelInfo.goLevelLoad.AddComponent<LevelLoad>();
        // The loader and the menus share the menu root's propInfo. The guide board goes under the
        // START_LOAD menu's first item.
        loader.selectedProp = menuRoot.propInfo;
        loader.guideBoard = Obj("GuideBoard", menus.Find(m => m.type == MenuType.START_LOAD).menuItems[0], false);

        CountDownBoard countDown = MenuOf(MenuType.COUNT_DOWN).AddComponent<CountDownBoard>();
        string[] steps = { "3", "2", "1", "GO" };
        GameObject[] sprites = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Steps are built in order. i=0 gives CountDown3 with label "3", and i=3 gives
            // CountDownGO. The four fields below read the sprites in that same order.
            sprites[i] = Add<UISprite>(countDown.gameObject, "CountDown" + steps[i], false).gameObject;
            Label(sprites[i], "Label", steps[i]);
        }
        countDown.countDownThree = sprites[0];
        countDown.countDownTwo = sprites[1];
        countDown.countDownOne = sprites[2];
        countDown.countDownGO = sprites[3];

        Hud(MenuOf(MenuType.PLAY), false);
        Hud(MenuOf(MenuType.BUTTON_PLAY), true);

        GameObject pause = MenuOf(MenuType.PAUSE);
        Button<ResumeButton>(pause);
        // RestartButton goes through RaceButton because its script keeps its UIButton in a field.
        RaceButton<RestartButton>(pause);
        Button<BackMainButton>(pause);
        Button<OptionButton>(pause).rootController = menuRoot;

        Button<EndBoard>(MenuOf(MenuType.END));

        // A shot with no missile left: three missiles offered for real money.
        GameObject missileShort = DialogOf(DialogType.MissileDeficiency);
        Label(missileShort, "MissileDeficiencyLabel", "No missiles left. Buy more?");
        MissileDeficiencyDialog missiles = Add<MissileDeficiencyDialog>(missileShort, "MissileDeficiency");
        // The offer is 2 of CostType.Yuan under the key Missile3, for a missileCount of 3.
        missiles.costInfo = Cost(CostType.Yuan, 2, "Missile3");
        missiles.missileCount = 3;
        // Fill returns the component, so the buy button calls BuyMissile on the same filled
        // MissileDeficiencyDialog.
        Tap(missileShort, "MissileDeficiencyBuyButton", Fill(missiles), "BuyMissile");
        Tap(missileShort, "MissileDeficiencyCloseButton", dialogRootOf(), "CloseDialog");

        GameObject over = MenuOf(MenuType.OVER);
        EndLevelInfo result = over.AddComponent<EndLevelInfo>();
        result.nextLevelButton = Button<NextLevelButton>(over).gameObject;
        ShowVideosButton videos = Add<ShowVideosButton>(over, "ReceiveDouble");
        // Tap's returned object is kept so the results board can reach the video button.
        videos.goVideosBtn = Tap(videos.gameObject, "VideosButton", videos, "ShowVideos");
        result.goReceiveDouble = videos.gameObject;
        Fill(result);
        // The labels are placed on fields of result that are not assigned before Fill(result), so
        // they must come after it.
        Label(result.successGO, "SuccessLabel", "Victory");
        Label(result.failGO, "FailLabel", "Failed");
        Label(result.goNewRecord, "NewRecordLabel", "New record");
        RaceButton<RestartButton>(over);
        Button<BackMainButton>(over);
    }

    /// <summary> The race HUD: tilt mode (PLAY) or steering buttons (BUTTON_PLAY). </summary>
    static void Hud(GameObject menu, bool buttons)
    {
        RaceInfoShow info = menu.AddComponent<RaceInfoShow>();
        info.resetButton = Button<ResetButton>(menu).gameObject;
        info.addNitroButton = RaceButton<UseAddNitroButton>(menu).gameObject;
        // The mode button switches the other way: tilt mode shows a ButtonModeButton and button
        // mode shows a GravityModeButton.
        info.modeButton = buttons ? Button<ButtonModeButton>(menu).gameObject : Button<GravityModeButton>(menu).gameObject;
        // The lap and time labels inside the two panels that RaceInfoShow switches by level type.
        info.lapAndTime = Obj("lapAndTime", menu);
        info.lapLabel = Label(info.lapAndTime, "lapLabel");
        info.lapInfoLabel = Label(info.lapAndTime, "lapInfoLabel");
        info.timeWithLapLabel = Label(info.lapAndTime, "timeWithLapLabel");
        info.onlyTime = Obj("onlyTime", menu);
        info.onlyTimeLabel = Label(info.onlyTime, "onlyTimeLabel");
        // Passing true finds the PlayExeMessage even when it is inactive. The attack and missile
        // buttons call its Attack and ShootMissile methods by name.
        PlayExeMessage play = ui.GetComponentInChildren<PlayExeMessage>(true);
        info.attackButton = Tap(menu, "AttackButton", play, "Attack");
        ChangeButton change = Obj("ChangeButton", menu).AddComponent<ChangeButton>();
        change.gameObject.AddComponent<UIButton>();
        // ChangeButton holds the same attack button object that RaceInfoShow keeps.
        change.attackButton = info.attackButton;
        Fill(change);
        Tap(menu, "MissileButton", play, "ShootMissile");
        Fill(info);
        // collectInfoLabel is only available after Fill(info), so the tween has to be added after
        // it.
        info.collectInfoLabel.gameObject.AddComponent<TweenPosition>();
        Button<NitrogenButton>(menu);
        Button<BrakeButton>(menu);
        Button<CameraButton>(menu);
        Button<PauseButton>(menu);
        // Only the button HUD gets the left and right steering buttons.
        if (buttons)
        {
            Button<TurnLeftButton>(menu);
            Button<TurnRightButton>(menu);
        }
    }

    /// <summary> A button whose script holds its own UIButton in a field (RestartButton, UseAddNitroButton). </summary>
    static T RaceButton<T>(GameObject parent) where T : Component
    {
        GameObject go = Obj(typeof(T).Name, parent);
        UIButton button = go.AddComponent<UIButton>();
        T script = go.AddComponent<T>();
        // Every public field of type UIButton on T gets the same single button. A type with no
        // such field gets none, and no error is raised.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(UIButton))
            {
                f.SetValue(script, button);
            }
        }
        return Fill(script);
    }

    static void RegisterLevels()
    {
        for (int i = 0; i < places.Length; i++)
        {
            // Scene numbers start at 2. places[0] registers as scene 2, named "Level_" +
            // places[0], and places[1] as scene 3.
            Application.RegisterScene(2 + i, "Level_" + places[i], Track);
        }
    }

    /// <summary>
    /// A level scene: the race manager and its driver, the player's bike and seven AI bikes (the level's player count
    /// races, up to the eight of a competition or a match), a finish line for every level (only the selected level's stays on), stunt ramps, coins, a magnet,
    /// a launch pad, two rivals' missiles and the player's missile group with its waypoints.
    /// </summary>
    static void Track()
    {
        GameObject race = Obj("Race");
        RaceObjects objects = race.AddComponent<RaceObjects>();
        objects.raceManager = race.AddComponent<RacingGameKit.Race_Manager>();
        objects.classic = Obj("Classic", race, false);
        objects.obstacle = Obj("Obstacle", race, false);
        objects.eliminate = Obj("Eliminate", race, false);
        objects.competition = Obj("Competition", race, false);
        Fill<ArrowOnWallManager>(race, "ArrowOnWall");
        Add<DefaultStartPos>(race, "DefaultStartPos").pos = Add<StartPos>(race, "StartPos");

        RaceController controller = race.AddComponent<RaceController>();
        controller.raceManager = objects.raceManager;
        GameObject raceInfo = RaceInfoPrefab(race);
        // The player takes index 0 and the AI bikes take 1 to 7, so indexes 0 to 7 cover the eight
        // racers.
        controller.player = Bike("PlayerBike", "Player", 0, raceInfo);
        controller.aiRacers = new MotorInput[7];
        for (int i = 0; i < 7; i++)
        {
            controller.aiRacers[i] = Bike("AIBike" + (i + 1), "AI", i + 1, raceInfo);
            controller.aiRacers[i].gameObject.AddComponent<CollectTrigger>().type = TaskType.Knocked;
        }

        // One FinishTrigger is built for every season and level pair, and all share the same
        // object name. With 2 seasons and 5 levels, 10 triggers are built, told apart only by
        // their season and level fields.
        for (int s = 0; s < GameData.seasonCount; s++)
        {
            for (int l = 0; l < GameData.levelCount; l++)
            {
                FinishTrigger finish = Trigger(race, "FinishTrigger").AddComponent<FinishTrigger>();
                finish.season = s;
                finish.level = l;
            }
        }
        Trigger(race, "RollerRamp").AddComponent<CollectTrigger>().type = TaskType.Roller;
        Trigger(race, "SpiralRamp").AddComponent<CollectTrigger>().type = TaskType.Spiral;
        for (int i = 1; i <= 5; i++)
        {
            Trigger(race, "Coin" + i).AddComponent<CollectTrigger>().type = TaskType.GetCoin;
        }
        Magnet magnet = Trigger(race, "Magnet").AddComponent<Magnet>();
        magnet.render = Obj("Render", magnet.gameObject);
        magnet.effect = Add<FollowTrans>(magnet.gameObject, "Effect");
        Trigger(race, "LaunchPad").AddComponent<StartSprintCollider>();
        GameObject prefabs = Obj("Prefabs", race, false);
        GameObject explosion = Obj("Explosion", prefabs);
        // Missile1 and Missile2 share the same explosion object, which the player's missile below
        // also uses.
        for (int i = 1; i <= 2; i++)
        {
            Trigger(race, "Missile" + i).AddComponent<MissileChild>().explosionEffect = explosion;
        }
        // The player's missile group and the waypoint loop around the track that it flies.
        controller.missile = Add<MissleParent>(prefabs, "Missiles");
        // The player's missile group has exactly one child, at MissileChildren[0].
        controller.missile.MissileChildren = new[] { Trigger(controller.missile.gameObject, "PlayerMissile").AddComponent<MissileChild>() };
        controller.missile.MissileChildren[0].explosionEffect = explosion;
        controller.waypoints = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            controller.waypoints[i] = Obj("Waypoint" + (i + 1), race);
            // The point (0, 0, 200) is turned by 90° steps around the Y axis: i=0 gives (0, 0,
            // 200), i=1 about (200, 0, 0), i=2 (0, 0, -200) and i=3 (-200, 0, 0). That makes a
            // square loop of radius 200 around the origin.
            controller.waypoints[i].transform.position = Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 200);
        }
    }

    static GameObject Trigger(GameObject parent, string name)
    {
        GameObject go = Obj(name, parent);
        // A trigger collider reports overlaps without physical contact, so racers pass through
        // these objects.
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    /// <summary> A racer: the bike (body, collider, input, state machine, racer entry) and the rider with weapons and shield. </summary>
    static MotorInput Bike(string name, string tag, int index, GameObject raceInfo)
    {
        GameObject bike = Obj(name);
        // Unity throws when a tag is not defined in the project, so "Player" and "AI" must both
        // exist there.
        bike.tag = tag;
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<BoxCollider>();
        MotorInput input = bike.AddComponent<MotorInput>();
        input.index = index;
        input.fsm = bike.AddComponent<MotorFSM>();
        bike.AddComponent<RacingGameKit.Racer_Register>();
        bike.AddComponent<AddPlayerRaceInfo>().raceInfo = raceInfo;

        GameObject rider = Obj("Rider", bike);
        rider.AddComponent<Animation>();
        MotorPlayerSkin skin = rider.AddComponent<MotorPlayerSkin>();
        skin.motorAnimations = new MotorAnimations();
        foreach (FieldInfo f in typeof(MotorAnimations).GetFields())
        {
            // Each public MotorAnimations field gets an empty clip named after the field. The
            // clips are not added to the Animation component here.
            f.SetValue(skin.motorAnimations, new AnimationClip { name = f.Name });
        }
        // The ragdoll collections start empty rather than null.
        skin.ragdollRigdbodys = new Rigidbody[0];
        skin.ragdollColliders = new List<Collider>();
        skin.weaponObjects = new WeaponObjects();
        foreach (FieldInfo f in typeof(WeaponObjects).GetFields())
        {
            GameObject weapon = Obj(f.Name, rider, false);
            weapon.AddComponent<BoxCollider>().isTrigger = true;
            // Each weapon object is named after its field. isLeft is set when the field name
            // begins with lowercase "left", and the check is case-sensitive.
            weapon.AddComponent<WeaponTrigger>().isLeft = f.Name.StartsWith("left");
            f.SetValue(skin.weaponObjects, weapon);
        }
        input.fsm.skin = skin;

        ShieldTrigger shield = Obj("Shield", bike, false).AddComponent<ShieldTrigger>();
        shield.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // The shield effect sits under the bike's own Prefabs object, apart from the race-wide
        // Prefabs.
        shield.EffectPrefab = Obj("ShieldEffect", Obj("Prefabs", bike, false));
        input.shieldTrigger = shield;
        return input;
    }

    /// <summary> The rank and name tags AddPlayerRaceInfo spawns over each racer (a prefab: kept inactive). </summary>
    static GameObject RaceInfoPrefab(GameObject race)
    {
        GameObject prefab = Obj("RaceInfo", Obj("Prefabs", race, false));
        RankLabel rank = prefab.AddComponent<RankLabel>();
        rank.rankRenderer = Add<Renderer>(prefab, "Rank");
        // There are eight rank materials, one for each of the eight racers that Track builds.
        rank.rankMats = new Material[8];
        for (int i = 0; i < 8; i++)
        {
            rank.rankMats[i] = new Material();
        }
        prefab.AddComponent<NickNameLabel>().nameText = Add<TextMesh>(prefab, "Name");
        return prefab;
    }
}
