/*
 * Holds the game's shared static state: storage key names, fixed sizes and tuning constants, and
 * the loaded save data. The Load methods copy each section out of UserAllInfo.allInfo, which must
 * already be filled in, into fresh arrays sized by the count constants. Level stars are derived
 * while loading. Some settings and the daily missions come from local storage through CommonUtil
 * instead. LoadMissionData depends on RewardDate and MissionDataCollector, so it must run after
 * RewardDate has been initialised.
 */
using UnityEngine;
using UI;

public class GameData
{
    /// <summary>
    /// Key fragments for local storage. Several are concatenated into one key, e.g. DAILY + MISSION
    /// + 0 + INDEX gives "DailyMission0Index", so changing a value here orphans data saved under
    /// the old key.
    /// </summary>
    public const string LOGIN_COUNT = "LoginCount";
    public const string LOGIN_YEAR = "LoginYear";
    public const string LOGIN_WEEK_OF_YEAR = "LoginWeekOfYear";
    public const string LOGIN_DAY_OF_WEEK = "LoginDayOfWeek";
    public const string GAME_DATA_KEY = "GameDataKey";
    public const string GOLD_COUNT = "GoldCount";
    public const string DIAMOND_COUNT = "DiamondCount";
    public const string SEASON = "Season";
    public const string LEVEL = "Level";
    public const string RANK = "Rank";
    public const string RECORD_TIME = "RecordTime";
    public const string NEW = "New";
    public const string TASK = "Task";
    public const string LOCK = "Lock";
    public const string MOTOR = "Motor";
    public const string HIRED = "Hired";
    public const string HIRED_TIMES = "HiredTimes";
    public const string HANDSEL = "Handsel";
    public const string UNIT = "Unit";
    public const string WEAPON = "Weapon";
    public const string PROP = "Prop";
    public const string COUNT = "Count";
    public const string FREE = "Free";
    public const string DAILY = "Daily";
    public const string MISSION = "Mission";
    public const string INDEX = "Index";
    public const string COIN_GET = "CoinGet";
    public const string ROLLER = "Roller";
    public const string SPIRAL = "Spiral";
    public const string KNOCKED = "Knocked";
    public const string BUY_PROP = "BuyProp";
    public const string UPDATE_MOTOR = "UpdateMotor";
    public const string PASS_LEVEL = "PassLevel";
    public const string STATE = "State";
    public const string SHOW = "Show";
    public const string FOREVER = "Forever";
    public const string RANDOM = "Random";
    public const string REWARD = "Reward";
    public const string IS_EFFECT_PAUSED = "isEffectPaused";
    public const string IS_MUSIC_PAUSED = "isMusicPaused";
    public const string IS_SHOCK_OPENED = "isShockOpened";
    public const string IS_BUTTION_MODE = "isButtonMode";
    public const string IS_AUTO_ATTACK = "isAutoAttack";
    public const string SENSITIVITY_VALUE = "sensitivityValue";
    public const string IS_FIRST_INTO_GAME = "isFirstIntoGame";
    public const string IS_NEED_MENU_GUIDE = "isNeedMenuGuide";
    public const string IS_NEED_UPDATE_GUIDE = "isNeedUpdateGuide";
    public const string HAS_GET_GUIDE_REWARD = "hasGetGuideReward";
    public const string HAS_BUY_FIRST_SPREE = "hasBuyFirstSpree";
    public const string HAS_RECHARGE_DIAMOND = "hasRechargeDiamond";
    public const string IS_UPDATE_TIP_SEE = "isUpdateTipSee";
    public const string IS_FIRST_TIME_START = "isFirstTimeStart";
    public const string CLICK_MODE_BUTTON_TIMES = "clickModeButtonTimes";
    public const string SPREE = "Spree";
    public const string BUY = "Buy";
    public const string IS_LOCAL = "isLocal";
    public const string IS_NEED_POST = "isNeedPost";
    public const string SHORT_CUT = "shortcut";
    public const string IS_FIRST_LOGIN_NEED_SHOW = "isFirstLoginNeedShow";
    public const string NICKNAME = "NickName";
    public const string ICON_ID = "IconID";

    public const string PLAYER_EXE = "Player_Level";
    public const string ACTIVITY = "Activity";
    public const string NOTICE = "Notice";
    public const string EVENT = "Event";
    public const string COMP = "Comp";
    public const string USER_ALL_DATA = "UserAllData";
    public const string ACCOUNT = "Account";
    public const string PASSWORD = "Password";
    public const string AUTOLOGIN = "AutoLogin";
    public const string UID = "UID";
    public const string LOGIN_TIME = "LoginTime";
    public const string LAST_GOLD_LOTTERY_TIME = "LastGoldLotteryTime";
    public const string LAST_DIAMOND_LOTTERY_TIME = "LastDiamondLotteryTime";

    /// <summary>
    /// Loaded per session and not persisted by this class.
    /// </summary>
    public static string key;
    public const int playerLevelScore = 0;

    /// <summary>
    /// The loaders index UserAllInfo arrays up to these counts, so those arrays must be at least
    /// this long or the load throws.
    /// </summary>
    public const int seasonCount = 10;
    public const int levelCount = 6;
    /// <summary>
    /// Matches the maximum stars LoadLevelData can give a level: 3 for rank 1 plus 1 for each of
    /// the levelTaskCount tasks.
    /// </summary>
    public const int levelTotalStarCount = 5;
    public const int levelTaskCount = 2;
    public const int levelDefaultCoinRankFirst = 100;
    public const int levelDefaultCoinRankSecond = 80;
    public const int levelDefaultCoinRankThird = 60;
    public const int levelDefaultCoinRecordTime = 100;
    public const int levelDefaultCoinRoller = 7;
    public const int levelDefaultCoinSpiral = 8;
    public const int levelDefaultCoinKnocked = 5;
    public const int levelDefaultCoinNoDamage = 25;

    public static int seasonShowIndex;
    public static SeasonSaveData[] seasonDatas;
    public static LevelData selectedLevel;
    /// <summary>
    /// Recomputed from zero on every LoadLevelData call, so repeated loads do not accumulate.
    /// </summary>
    public static int allStarCount;

    /// <summary>
    /// The motor loader builds motorCount × motorUnitCount unit entries, 15 × 4 with these values.
    /// </summary>
    public const int motorCount = 15;
    public const int motorUnitCount = 4;
    public const float motorUnitMaxValue = 1000;
    public const float motorEngineMaxValue = 190;
    public const float motorNitrogenMaxValue = 30;
    public const float motorEngineBaseValue = 90;
    public const float motorBrakeBaseValue = 500;
    public const float motorNitrogenBaseValue = 150;
    public const float motorTireBaseValue = 50;
    public const int rebateBase = 1;
    public static int motorShowIndex;

    public static MotorSaveData[] motorDatas;
    public static MotorData selectedMotor;
    public static int motorHandselIndex;

    public const int weaponCount = 4;
    public static int weaponShowIndex;
    public static WeaponSaveData[] weaponDatas;
    public static WeaponData selectedWeapon;

    /// <summary>
    /// randomPropIndex is read from local storage with -1 as the value when nothing is stored.
    /// </summary>
    public static PropInfo randomProp;
    public static int randomPropIndex;

    public const int propCount = 8;
    public static PropSaveData[] propDatas;
    public static PropSelectedInfo selectedProp;

    /// <summary>
    /// Three daily missions are drawn without repeats from allDailyMissionCount candidates, so
    /// dailyMissionCount must not exceed allDailyMissionCount or the draw never ends.
    /// </summary>
    public const int missionCount = 10;
    public static MissionSaveData[] missionDatas;
    public const int dailyMissionCount = 3;
    public const int allDailyMissionCount = 6;
    public static DailyMissionSaveData[] dailyMissionDatas;

    /// <summary>
    /// Copied from UserAllInfo by LoadStoreData and not written back here.
    /// </summary>
    public static int goldCount;
    public static int diamondCount;
    public const int defaultGoldCount = 0;
    public const int defaultDiamondCount = 0;
    public const int guideGoldCount = 500;
    public const int guideDiamondCount = 20;

    /// <summary>
    /// The first five settings below are read from local storage in LoadSetData. The initial values
    /// here apply only until that call.
    /// </summary>
    public static bool isEffectPaused;
    public static bool isMusicPaused;
    public static bool isShockOpened = true;
    public static bool isButtonMode = true;
    public static bool isAutoAttack = true;
    public static float sensitivityValue;
    /// <summary>
    /// Transient flags for the current scene. Clear resets some of them between sessions.
    /// </summary>
    public static bool isStartToPlay = false;
    public static bool isShowDialog = false;
    public static bool isShowUnclickLayer = false;

    public static bool isTurnRight = false;
    public static bool isTurnLeft = false;
    public static bool isPlayAnimation = false;

    /// <summary>
    /// Overwritten from UserAllInfo settings in LoadSetData.
    /// </summary>
    public static bool isFirstIntoGame = true;
    public static bool isInGuideScene = false;
    public static bool isNeedMenuGuide = true;
    public static bool isNeedUpdateGuide = true;
    public static bool isShowMenuGuide = false;
    public static bool useMissileEnable = true;
    public static bool hasGetGuideReward = false;
    public static bool hasRechargeDiamond = false;
    public static bool hasBuyFirstSpree = false;
    public static bool isUpdateTipSee = true;
    public static bool isFromMotorView = false;
    public static bool isShowWaiting = false;
    public static bool isAutoLogin = true;
    public static bool isTryToBuyMotor = false;
    public static CompetitionDatas selectedComp = null;
    public static bool IsNeedPost = false;
    public static int nowCompetitionRewardArrayPos = -1;

    public static int clickModeButtonTimes;
    public const int defaultClickModeButtonTimes = 2;

    /// <summary>
    /// Dark grey at 60 percent opacity.
    /// </summary>
    public static Color GrayedColor = new Color(0.2f, 0.2f, 0.2f, 0.6f);

    public const int unLockLevelBase = 50;
    public const float missileCDTime = 2f;
    public const float shieldCDTime = 20f;

    public const float baseNitrogenValue = 20f;
    public const float baseMissRate = 0.02f;
    public const float baseKnockoutTime = 25f;
    public const float baseKnockoutWarnTime = 10f;

    public const float showMotorPromoRate = 0.4f;

    public static MuityplayerInfo[] MuityplayerInfos = null;

    public static bool tryToStartGame = false;
    public static bool tryToExitGame = false;

    public static float useShieldCDTime = 0f;
    public static bool isWarning = false;

    /// <summary>
    /// Takes balances from UserAllInfo.allInfo, so the server data must already be loaded.
    /// </summary>
    public static void LoadStoreData()
    {
        goldCount = UserAllInfo.allInfo.gold;
        diamondCount = UserAllInfo.allInfo.diamond;
    }



    /// <summary>
    /// Each entry is a new PropSaveData, so later edits to propDatas do not touch UserAllInfo's
    /// entries.
    /// </summary>
    public static void LoadPropData()
    {
        randomPropIndex = CommonUtil.GetDataInt(RANDOM + PROP + INDEX, -1);
        propDatas = new PropSaveData[propCount];
        for (int i = 0; i < propCount; i++)
        {
            propDatas[i] = new PropSaveData();
            propDatas[i].propCount = UserAllInfo.allInfo.propDatas[i].propCount;
            propDatas[i].isFree = UserAllInfo.allInfo.propDatas[i].isFree;
        }
    }

    public static void LoadWeaponData()
    {
        weaponDatas = new WeaponSaveData[weaponCount];
        for (int i = 0; i < weaponCount; i++)
        {
            weaponDatas[i] = new WeaponSaveData();
            weaponDatas[i].weaponCount = UserAllInfo.allInfo.weaponDatas[i].weaponCount;
            weaponDatas[i].isForever = UserAllInfo.allInfo.weaponDatas[i].isForever;
            // weaponShowIndex is taken from UserAllInfo only when at least one weapon is owned or
            // permanent. Otherwise it keeps its previous value, which is 0 on first load.
            if (weaponDatas[i].weaponCount > 0 || weaponDatas[i].isForever)
            {
                weaponShowIndex = UserAllInfo.allInfo.weaponShowIndex;
            }
        }
    }


    /// <summary>
    /// Rebuilds every motor and its unit grades. The shown index is copied once after the loop.
    /// </summary>
    public static void LoadMotorData()
    {
        motorDatas = new MotorSaveData[motorCount];
        for (int i = 0; i < motorCount; i++)
        {
            motorDatas[i] = new MotorSaveData();
            motorDatas[i].isLock = UserAllInfo.allInfo.motorDatas[i].isLock;
            motorDatas[i].isHired = UserAllInfo.allInfo.motorDatas[i].isHired;
            motorDatas[i].hiredTimes = UserAllInfo.allInfo.motorDatas[i].hiredTimes;
            motorDatas[i].motorUnits = new MotorUnit[motorUnitCount];
            for (int j = 0; j < motorUnitCount; j++)
            {
                motorDatas[i].motorUnits[j] = new MotorUnit();
                motorDatas[i].motorUnits[j].unitGrade = UserAllInfo.allInfo.motorDatas[i].motorUnits[j].unitGrade;
            }
        }
        motorShowIndex = UserAllInfo.allInfo.motorShowIndex;
    }

    /// <summary>
    /// Stars are computed rather than loaded. Rank 1, 2 or 3 gives 4 − rank stars (3, 2 or 1), any
    /// other rank gives 0, and each finished task adds one. For example, rank 2 with one of two
    /// tasks finished gives 3 stars. Level stars add up into the season total, and season totals
    /// add up into allStarCount.
    /// </summary>
    public static void LoadLevelData()
    {
        seasonDatas = new SeasonSaveData[seasonCount];
        allStarCount = 0;
        for (int i = 0; i < seasonCount; i++)
        {
            seasonDatas[i] = new SeasonSaveData();
            seasonDatas[i].isLock = UserAllInfo.allInfo.seasonDatas[i].isLock;
            seasonDatas[i].starCount = 0;
            seasonDatas[i].levelDatas = new LevelSaveData[levelCount];
            for (int j = 0; j < levelCount; j++)
            {
                seasonDatas[i].levelDatas[j] = new LevelSaveData();
                seasonDatas[i].levelDatas[j].starCount = 0;
                seasonDatas[i].levelDatas[j].playerRank =
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank;
                seasonDatas[i].levelDatas[j].recordTime =
                    UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].recordTime;
                seasonDatas[i].levelDatas[j].starCount +=
                    (UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank <= 3 && UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank >= 1) ?
                    (4 - UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].playerRank) : 0;
                seasonDatas[i].levelDatas[j].isLock = UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isLock;
                seasonDatas[i].levelDatas[j].isNew = UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].isNew;
                seasonDatas[i].levelDatas[j].tasks = new LevelTask[levelTaskCount];
                for (int k = 0; k < levelTaskCount; k++)
                {
                    seasonDatas[i].levelDatas[j].tasks[k] = new LevelTask();
                    seasonDatas[i].levelDatas[j].tasks[k].isFinished = UserAllInfo.allInfo.seasonDatas[i].levelDatas[j].tasks[k].isFinished;
                    if (seasonDatas[i].levelDatas[j].tasks[k].isFinished)
                    {
                        seasonDatas[i].levelDatas[j].starCount++;
                    }
                }
                seasonDatas[i].starCount += seasonDatas[i].levelDatas[j].starCount;
            }
            allStarCount += seasonDatas[i].starCount;
        }
        seasonShowIndex = UserAllInfo.allInfo.seasonShowIndex;
    }



    /// <summary>
    /// The mission arrays are rebuilt on every call. Permanent missions are copied from
    /// UserAllInfo, while daily missions are either redrawn or restored from local storage.
    /// </summary>
    public static void LoadMissionData()
    {
        missionDatas = new MissionSaveData[missionCount];
        for (int i = 0; i < missionCount; i++)
        {
            missionDatas[i] = new MissionSaveData();
            missionDatas[i].missionLevel = UserAllInfo.allInfo.missionDatas[i].missionLevel;
            missionDatas[i].exeCount = UserAllInfo.allInfo.missionDatas[i].exeCount;
            missionDatas[i].state = UserAllInfo.allInfo.missionDatas[i].state;
        }
        dailyMissionDatas = new DailyMissionSaveData[dailyMissionCount];
        for (int i = 0; i < dailyMissionCount; i++)
        {
            dailyMissionDatas[i] = new DailyMissionSaveData();
        }
        MissionDataCollector.LoadCollectorData();
        // When isTodayReward is true, new daily missions are drawn and saved. Otherwise the stored
        // ones are restored.
        if (RewardDate.sharedInstance().isTodayReward())
        {
            for (int i = 0; i < dailyMissionCount; i++)
            {
                // Draws without repeats by retrying. On a clash with an earlier slot, i-- makes
                // the loop redraw the same slot. For example, draws 4, 1, 4 redraw the third slot
                // until it differs from 4 and 1.
                dailyMissionDatas[i].missionIndex = Random.Range(0, allDailyMissionCount);
                for (int j = 0; j < i; j++)
                {
                    if (dailyMissionDatas[i].missionIndex == dailyMissionDatas[j].missionIndex)
                    {
                        i--;
                        break;
                    }
                }
            }
            // Each new daily mission starts at level 0 with count 0 and Undone, and is written at
            // once so the next non-reward load restores it.
            for (int i = 0; i < dailyMissionCount; i++)
            {
                dailyMissionDatas[i].missionData = new MissionSaveData();
                dailyMissionDatas[i].missionData.missionLevel = 0;
                dailyMissionDatas[i].missionData.exeCount = 0;
                dailyMissionDatas[i].missionData.state = MissionState.Undone;
                CommonUtil.SetDataInt(DAILY + MISSION + i + INDEX, dailyMissionDatas[i].missionIndex, true);
                CommonUtil.SetDataInt(DAILY + MISSION + i + LEVEL, dailyMissionDatas[i].missionData.missionLevel, true);
                CommonUtil.SetDataInt(DAILY + MISSION + i + COUNT, dailyMissionDatas[i].missionData.exeCount, true);
                CommonUtil.SetDataInt(DAILY + MISSION + i + STATE, (int)dailyMissionDatas[i].missionData.state, true);
            }
        }
        else
        {
            for (int i = 0; i < dailyMissionCount; i++)
            {
                dailyMissionDatas[i].missionData = new MissionSaveData();
                // Falls back to i as the mission index, so with nothing stored the daily missions
                // are 0, 1 and 2.
                dailyMissionDatas[i].missionIndex = CommonUtil.GetDataInt(DAILY + MISSION + i + INDEX, i);
                dailyMissionDatas[i].missionData.missionLevel = CommonUtil.GetDataInt(DAILY + MISSION + i + LEVEL, 0);
                dailyMissionDatas[i].missionData.exeCount = CommonUtil.GetDataInt(DAILY + MISSION + i + COUNT, 0);
                dailyMissionDatas[i].missionData.state = (MissionState)CommonUtil.GetDataInt(DAILY + MISSION + i + STATE, (int)MissionState.Undone);
            }
        }
    }





    /// <summary>
    /// The first six values and the click count come from local storage with the defaults shown.
    /// The guide and purchase flags come from the server-side settings in UserAllInfo.
    /// </summary>
    public static void LoadSetData()
    {
        isEffectPaused = CommonUtil.GetDataBool(IS_EFFECT_PAUSED, false);
        isMusicPaused = CommonUtil.GetDataBool(IS_MUSIC_PAUSED, false);
        isShockOpened = CommonUtil.GetDataBool(IS_SHOCK_OPENED, true);
        isButtonMode = CommonUtil.GetDataBool(IS_BUTTION_MODE, true);
        isAutoAttack = CommonUtil.GetDataBool(IS_AUTO_ATTACK, true);
        sensitivityValue = CommonUtil.GetDataFloat(SENSITIVITY_VALUE, 0.5f);
        isFirstIntoGame = UserAllInfo.allInfo.settingDatas.isFirstIntoGame;
        isNeedMenuGuide = UserAllInfo.allInfo.settingDatas.isNeedMenuGuide;
        isNeedUpdateGuide = UserAllInfo.allInfo.settingDatas.isNeedUpdateGuide;
        hasGetGuideReward = UserAllInfo.allInfo.settingDatas.hasGetGuideReward;
        hasRechargeDiamond = UserAllInfo.allInfo.settingDatas.hasRechargeDiamond;
        hasBuyFirstSpree = UserAllInfo.allInfo.settingDatas.hasBuyFirstSpree;
        isUpdateTipSee = UserAllInfo.allInfo.settingDatas.isUpdateTipsee;
        clickModeButtonTimes = CommonUtil.GetDataInt(CLICK_MODE_BUTTON_TIMES, 0);
    }

    /// <summary>
    /// Resets only these four per-scene flags. All loaded data stays in place.
    /// </summary>
    public static void Clear()
    {
        isStartToPlay = false;
        isShowDialog = false;
        isPlayAnimation = false;
        isShowWaiting = false;
    }


    public static AsyncOperation asyncMenuScene;
    public static float timeOut;
}
