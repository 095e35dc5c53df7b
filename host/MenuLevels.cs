/*
 * Builds the level select and the level info board. Ten season pages are laid side by side in a
 * scrolling panel, one view width apart. Season derives each page's values from its season index
 * s, and Level derives each tile's values from s and its level slot l. A single LevelInfo board
 * under menusRoot is handed to both LEVEL_INFO and START_LOAD, and the season controller is handed
 * to PlayExeMessage.
 */
using UnityEngine;
using UI;
using static Scene;

// Seasons and levels: the mode button on MAIN, the level select (10 seasons of 6 levels), the level info and the
// loading board that START_LOAD shares with it.
public static partial class Scenes
{
    /// <summary> The level info board, in LEVEL_INFO and START_LOAD; the race's LevelLoad goes on its goLevelLoad. </summary>
    static LevelInfo levelInfo;

    // The six level scenes the files name (Level_Bridge ... Level_Space), one per level of a season.
    static readonly string[] places = { "Bridge", "City", "Snow", "Dust", "Mountain", "Space" };
    /// <summary>
    /// Indexed by season s, and combined with places[l] to make level names.
    /// </summary>
    static readonly string[] seasonNames = { "Rookie", "Street", "Harbour", "Desert", "Alpine", "Night", "Frost", "Canyon", "Storm", "Legend" };
    /// <summary>
    /// Type per level slot: slots 0, 1 and 4 are classic, 2 and 5 knockout, and 3 fence, the same
    /// in every season.
    /// </summary>
    static readonly LevelType[] levelTypes = { LevelType.Classic, LevelType.Classic, LevelType.Knockout, LevelType.Fence, LevelType.Classic, LevelType.Knockout };
    /// <summary>
    /// firstTasks is picked by l % 4 and secondTasks by (l + s) % 4, so the second task shifts with
    /// the season.
    /// </summary>
    static readonly TaskType[] firstTasks = { TaskType.Roller, TaskType.Spiral, TaskType.Knocked, TaskType.GetCoin };
    static readonly TaskType[] secondTasks = { TaskType.NoDamage, TaskType.LimitTime, TaskType.UseWeapon, TaskType.UseMotor };

    static void BuildLevels(MenuRootController menuRoot)
    {
        // Finds MAIN by the object named after the enum, while the other builds search the menus
        // list.
        Button<NormalModeButton>(menusRoot.transform.Find(MenuType.MAIN.ToString()).gameObject);

        GameObject level = MenuOf(MenuType.LEVEL, TopBar());
        GameObject show = Obj("SeasonShow", level);
        UIWidget view = show.AddComponent<UIWidget>();
        // Season reads this width to place pages and set cell widths, so it is set before the
        // loop.
        view.width = 960;
        view.height = 480;
        SeasonShowController seasons = show.AddComponent<SeasonShowController>();
        GameObject panel = Obj("SeasonPanel", show);
        seasons.springPanel = panel.AddComponent<SpringPanel>();
        seasons.centerOnChild = panel.AddComponent<UICenterOnChild>();
        seasons.leftButton = Tap(show, "PreSeasonButton", seasons, "ShowPreSeason");
        seasons.rightButton = Tap(show, "NextSeasonButton", seasons, "ShowNextSeason");
        SeasonInfo info = Add<SeasonInfo>(level, "SeasonInfo");
        info.showController = seasons;
        info.nameLabel = Label(info.gameObject, "SeasonName");
        SeasonIndexPoints points = Add<SeasonIndexPoints>(level, "SeasonIndexPoints");
        points.showController = seasons;
        // Ten season dots named Point1 to Point10.
        points.selectedPoints = new GameObject[10];
        seasons.seasonDatas = new SeasonData[10];
        for (int s = 0; s < 10; s++)
        {
            points.selectedPoints[s] = Add<UISprite>(points.gameObject, "Point" + (s + 1)).gameObject;
            seasons.seasonDatas[s] = Season(s, panel, view, seasons);
        }
        // Found even while inactive, and given the season controller.
        ui.GetComponentInChildren<PlayExeMessage>(true).seasonShowController = seasons;

        GameObject board = Obj("LevelInfo", menusRoot, false);
        levelInfo = board.AddComponent<LevelInfo>();
        levelInfo.labLevelName = Label(board, "LevelName");
        levelInfo.labLevelType = Label(board, "LevelType");
        levelInfo.labLevelGoal = Label(board, "LevelGoal");
        levelInfo.sprLevelMap = Add<UISprite>(board, "LevelMap");
        levelInfo.goGuideInfo = Obj("GuideInfo", board);
        levelInfo.goRecordInfo = Obj("RecordInfo", board);
        levelInfo.labRecordTime = Label(levelInfo.goRecordInfo, "RecordTime");
        levelInfo.labPlayerNum = Label(levelInfo.goRecordInfo, "PlayerNum");
        levelInfo.labLevelOther = Label(levelInfo.goRecordInfo, "LevelOther");
        levelInfo.goStars = Obj("Stars", board);
        levelInfo.labStarInfo = Label(levelInfo.goStars, "StarInfo");
        levelInfo.sprStarIcons = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            levelInfo.sprStarIcons[i] = Add<UISprite>(levelInfo.goStars, "Star" + (i + 1));
        }
        levelInfo.goTaskInfo = Obj("TaskInfo", board);
        // Two task rows with taskIndex 0 and 1, matching the two tasks every level gets in Level.
        for (int i = 0; i < 2; i++)
        {
            TaskInfo task = Add<TaskInfo>(levelInfo.goTaskInfo, "Task" + (i + 1));
            task.taskIndex = i;
            task.taskInfo = Label(task.gameObject, "Text");
            task.sprStarIcon = Add<UISprite>(task.gameObject, "Star");
        }
        TipInfo tip = Add<TipInfo>(board, "TipInfo");
        tip.tipLabel = Label(tip.gameObject, "Tip");
        tip.tips = new[] { "Tip: full nitrogen gives a boost", "Tip: finish the tasks for more stars" };
        levelInfo.goTipInfo = tip.gameObject;
        levelInfo.goStartButton = Button<StartButton>(board).gameObject;
        levelInfo.goLevelLoad = Obj("LevelLoad", board);
        levelInfo.goLockIcon = Add<UISprite>(board, "LockIcon").gameObject;
        levelInfo.goLockTag = Label(board, "LockTag", "Locked").gameObject;
        GameObject unlock = Obj("UnLockLevelButton", board);
        unlock.AddComponent<UIButton>();
        UnLockLevelButton unlockLevel = unlock.AddComponent<UnLockLevelButton>();
        unlockLevel.levelInfo = levelInfo;
        unlockLevel.labNeedStarNum = Label(unlock, "NeedStars");
        unlockLevel.costLabel = Label(unlock, "Cost");
        unlockLevel.costIcon = Add<UISprite>(unlock, "CostIcon");
        levelInfo.unLockLevelButton = unlockLevel;
        MenuOf(MenuType.LEVEL_INFO, TopBar(), board);
        // START_LOAD gets the same board but no top bar.
        MenuOf(MenuType.START_LOAD, board);
    }

    /// <summary> A season page at its place in the scrolling panel: lock overlay, unlock button and six level tiles. </summary>
    static SeasonData Season(int s, GameObject panel, UIWidget view, SeasonShowController seasons)
    {
        GameObject page = Obj("Season" + (s + 1), panel);
        // Pages sit one view width apart, so season 3 (s = 2) is at x = 1920.
        page.transform.localPosition = new Vector3(s * view.width, 0, 0);
        SeasonData season = page.AddComponent<SeasonData>();
        season.seasonIndex = s;
        season.seasonName = seasonNames[s];
        // Season s needs 12s stars and costs 30s diamonds, so the first season (s = 0) needs
        // neither.
        season.lockNeedStarNum = 12 * s;
        season.unlockCost = Cost(CostType.Diamond, 30 * s);
        season.seasonController = seasons;
        SeasonGridItem grid = page.AddComponent<SeasonGridItem>();
        grid.seasonData = season;
        grid.fatherWidget = view;
        grid.index = s;
        // The cell width equals the view width, the same spacing used for the page positions.
        grid.cellWidth = view.width;
        grid.itemCollider = page.AddComponent<BoxCollider>();
        grid.levels = Obj("Levels", page);
        grid.lockInfo = Obj("LockInfo", page);
        grid.lockBG = Add<UISprite>(grid.lockInfo, "LockBG");

        SeasonLockInfo lockInfo = grid.lockInfo.AddComponent<SeasonLockInfo>();
        lockInfo.seasonData = season;
        lockInfo.noBuyTip = Label(grid.lockInfo, "NoBuyTip", "Unlock the previous season first").gameObject;
        lockInfo.buyTip = Label(grid.lockInfo, "BuyTip", "Unlock this season now").gameObject;
        lockInfo.otherTip = Label(grid.lockInfo, "OtherTip", "or collect the stars").gameObject;
        lockInfo.starInfo = Obj("StarInfo", grid.lockInfo);
        lockInfo.starCountLabel = Label(lockInfo.starInfo, "StarCount");
        lockInfo.lockIcon = Add<UISprite>(grid.lockInfo, "LockIcon").gameObject;
        lockInfo.lockIconBG = Add<UISprite>(grid.lockInfo, "LockIconBG").gameObject;
        lockInfo.lockLightBG = Add<UISprite>(grid.lockInfo, "LockLightBG").gameObject;
        // The light behind the lock tweens its alpha toward 0.3 and has a TweenScale and a
        // TweensReplay alongside.
        lockInfo.lockLightBG.AddComponent<TweenAlpha>().to = 0.3f;
        lockInfo.lockLightBG.AddComponent<TweenScale>();
        lockInfo.lockLightBG.AddComponent<TweensReplay>();
        lockInfo.lockButton = Obj("UnLockSeasonButton", grid.lockInfo);
        UnLockSeasonButton unlock = lockInfo.lockButton.AddComponent<UnLockSeasonButton>();
        unlock.uiButton = lockInfo.lockButton.AddComponent<UIButton>();
        unlock.seasonData = season;
        unlock.costLabel = Label(lockInfo.lockButton, "Cost");
        unlock.costIcon = Add<UISprite>(lockInfo.lockButton, "CostIcon");
        unlock.seasonLockInfo = lockInfo;
        // The season keeps its unlock button, and the button and lock info both point back at the
        // season.
        season.lockButton = unlock;

        season.levelDatas = new LevelData[6];
        for (int l = 0; l < 6; l++)
        {
            season.levelDatas[l] = Level(s, l, grid.levels, season);
        }
        return season;
    }

    /// <summary> A level tile: its inspector values, the button that opens its info and what the tile shows. </summary>
    static LevelData Level(int s, int l, GameObject parent, SeasonData season)
    {
        // Names are 1-based: s = 2, l = 3 gives "Level3_4".
        GameObject tile = Obj("Level" + (s + 1) + "_" + (l + 1), parent);
        tile.AddComponent<UISprite>();
        LevelData data = tile.AddComponent<LevelData>();
        data.seasonIndex = s;
        data.levelIndex = l;
        // For s = 2, l = 3 the scene is Level_Dust, the name "Dust Harbour" and the map
        // Icon_Map_Dust_3. The map suffix cycles 1, 2, 3 across seasons.
        data.levelScene = "Level_" + places[l];
        data.levelName = places[l] + " " + seasonNames[s];
        data.levelMap = "Icon_Map_" + places[l] + "_" + (s % 3 + 1);
        data.levelType = levelTypes[l];
        // Classic levels take 2 laps when s is 0 to 4 and 3 laps when s is 5 to 9, by integer s /
        // 5. Other types take 1 lap.
        data.lapCount = data.levelType == LevelType.Classic ? 2 + s / 5 : 1;
        // Fence levels have one rider in all three entries. Other types have 6, 5 and 4.
        data.playerCount = data.levelType == LevelType.Fence ? new[] { 1, 1, 1 } : new[] { 6, 5, 4 };
        // The three times grow by 5 per season, so s = 2 gives 70, 80 and 90.
        data.positionTimes = new float[] { 60 + 5 * s, 70 + 5 * s, 80 + 5 * s };
        // For s = 2, l = 3 the level needs 24 + 6 = 30 stars and costs 30 + 15 = 45 diamonds.
        data.lockNeedStarNum = 12 * s + 2 * l;
        data.unLockCost = Cost(CostType.Diamond, 10 * (s + 1) + 5 * l);
        // For s = 2, l = 3 the first task is GetCoin with 20 + 10 × 2 = 40. The second is index (3
        // + 2) % 4 = 1, LimitTime with 90 + 20 = 110. Other first tasks count 1 + s / 2. Other
        // second tasks count s % 4, which is 0 when s is 0, 4 or 8.
        data.tasks = new[]
        {
            new LevelTask { type = firstTasks[l % 4], exeCount = firstTasks[l % 4] == TaskType.GetCoin ? 20 + 10 * s : 1 + s / 2 },
            new LevelTask { type = secondTasks[(l + s) % 4], exeCount = secondTasks[(l + s) % 4] == TaskType.LimitTime ? 90 + 10 * s : s % 4 },
        };
        data.aiInfos = new LevelAIInfo[5];
        for (int i = 0; i < 5; i++)
        {
            // Rival bikes count down from s + 5, modulo 15, so s = 2 gives 7, 6, 5, 4, 3. Weapons
            // cycle 0 to 3 and back to 0. Every rival's aiLevel is s.
            data.aiInfos[i] = new LevelAIInfo { motorType = (MotorType)((s + 5 - i) % 15), aiLevel = s, weaponType = (WeaponType)(i % 4) };
        }

        LevelSelectButton select = tile.AddComponent<LevelSelectButton>();
        // The tile itself is the button that opens the level's info.
        select.uiButton = tile.AddComponent<UIButton>();
        select.seasonData = season;
        select.leveData = data;

        LevelShowController shown = tile.AddComponent<LevelShowController>();
        shown.levelData = data;
        shown.nameLabel = Label(tile, "Name");
        shown.typeLabel = Label(tile, "Type");
        shown.mapSprite = Add<UISprite>(tile, "Map");
        // Three cups on the tile, and five star icons under UnLockBottom.
        shown.cups = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            shown.cups[i] = Add<UISprite>(tile, "Cup" + (i + 1)).gameObject;
        }
        shown.newTag = Label(tile, "New", "New").gameObject;
        shown.lockTag = Add<UISprite>(tile, "LockTag").gameObject;
        shown.unLockBottom = Obj("UnLockBottom", tile);
        shown.starIcons = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            shown.starIcons[i] = Add<UISprite>(shown.unLockBottom, "Star" + (i + 1));
        }
        shown.lockBottom = Obj("LockBottom", tile);
        // The lock bottom holds the "Need" label, apart from the unlocked bottom with its stars.
        shown.lockLabel = Label(shown.lockBottom, "Need");
        return data;
    }
}
