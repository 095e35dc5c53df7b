/*
 * Runs a simulated multiplayer matching screen. Each time it is enabled, it picks a random track,
 * direction, lap count and seven AI opponents, then fills eight seats one by one before opening
 * the race loading menu. OnEnable builds the level through SetLevelData and asks
 * Interface.GetMultiAi for opponents; only on success does it write the eight
 * GameData.MuityplayerInfos entries and start seating. StartMatching seats a random group at once
 * and schedules the rest with Invoke, and all of these calls share alreadyExistPlayer as the next
 * free seat. When the eighth seat fills, ReadyToStart and StartMuityplay follow on timers, and
 * OnDisable cancels any of these calls still pending.
 */
using UnityEngine;
using UI;


namespace UI
{
    /// <summary>
    /// One seat on the matching screen: Matching is shown while the seat is empty and Ready once a
    /// player is placed in it. Being Serializable lets the seat array be filled in the Unity
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public class LoadingUserInfo
    {
        public GameObject Matching;
        public GameObject Ready;
        public UISprite Picture;
        public UILabel Nickname;
        public UILabel Level;
        public UISprite sprBG;
    }

    /// <summary>
    /// Display data for one opponent; SetPlayerInfo reads entries 0 to 6 for players 1 to 7.
    /// </summary>
    public class MultiAi
    {
        public string nickname;
        public int exp;
        public int icon;
    }

    public class MatchMuityplayerController : MonoBehaviour
    {
        public static MatchMuityplayerController instance;

        public UILabel labLevelName;
        public UILabel labRoomName;
        public UILabel labLoadTip;
        public UISprite sprLevelMap;
        public LoadingUserInfo[] loadingUserInfo;
        public UIButton btnChangeRoom;

        /// <summary>
        /// Must hold at least seven entries by the time SetPlayerInfo runs, since it reads indices
        /// 0 to 6.
        /// </summary>
        public MultiAi[] MultiAis;

        /// <summary>
        /// Count of filled seats, which is also the index of the next seat SetMatchShowInfo writes;
        /// OnEnable resets it to 0.
        /// </summary>
        int alreadyExistPlayer;

        /// <summary>
        /// Taken from GameData.selectedLevel in Awake, then rewritten by SetLevelData on each
        /// OnEnable.
        /// </summary>
        LevelData levelData;
        /// <summary>
        /// Filled by GetRandomAiInfo with seven entries; SetPlayerInfo copies each motorType to
        /// players 1 to 7.
        /// </summary>
        LevelAIInfo[] aiInfos;
        string[] nicknameArray;
        void Awake()
        {
            instance = this;
            levelData = GameData.selectedLevel;
        }

        void OnEnable()
        {
            // Clearing isStartToPlay lets SetChangeRoomEnable unlock the button later, and it
            // stops SoundManager.Update from counting race music time.
            GameData.isStartToPlay = false;
            btnChangeRoom.isEnabled = false;
            alreadyExistPlayer = 0;
            labLoadTip.text = "Matching...";


            // The level is chosen before the request, so the placeholder map below can follow its
            // levelType. The chosen map, name and room ID are shown only after success.
            GameData.selectedLevel = SetLevelData();
            switch(GameData.selectedLevel.levelType)
            {
                case LevelType.MultiplayerClassic:
                    {
                        sprLevelMap.spriteName = "Icon_Map_Mult_Classic";
                    }
                    break;
                case LevelType.MultiplayerKnockout:
                    {
                        sprLevelMap.spriteName = "Icon_Map_Mult_Knockout";
                    }
                    break;
                default:
                    {
                        sprLevelMap.spriteName = "Icon_Map_Mult_Classic";
                    }
                    break;
            }
            labLevelName.text = "Matching";
            labRoomName.text = string.Empty;
            ClearMatchShowInfo();

            // Seating and the change-room timer start only inside the success branch. On failure
            // the seats stay in their cleared Matching state and a timeout dialog is shown.
            Interface.GetMultiAi(true, (isSuccess) =>
            {
                if (isSuccess)
                {
                    sprLevelMap.spriteName = GameData.selectedLevel.levelMap;
                    labLevelName.text = GameData.selectedLevel.levelName;
                    // The room number is a random int from 1 to 999 and is used only in this
                    // label.
                    labRoomName.text = "Room ID:" + Random.Range(1, 1000);
                    SetPlayerInfo();
                    StartMatching();
                    // The button unlocks 3 seconds after success, unless the last seat has filled
                    // first.
                    Invoke("SetChangeRoomEnable", 3f);
                }
                else
                {
                    DialogRootController.instance.ShowDialog(DialogType.Timeout);
                }
            });
        }

        void SetChangeRoomEnable()
        {
            // Once all seats are filled, isStartToPlay is true, so a late call leaves the button
            // disabled.
            if (!GameData.isStartToPlay)
            {
                btnChangeRoom.isEnabled = true;
            }
        }

        void SetPlayerInfo()
        {
            // Eight entries: index 0 is the local user, and 1 to 7 are opponents. The check for 8
            // in InvokeAiShowInfo matches this count.
            GameData.MuityplayerInfos = new MuityplayerInfo[8];
            for (int i = 0; i < GameData.MuityplayerInfos.Length; i++)
            {
                GameData.MuityplayerInfos[i] = new MuityplayerInfo();
                if (i == 0)
                {
                    GameData.MuityplayerInfos[i].Nickname = UserAllInfo.allInfo.nickname;
                    GameData.MuityplayerInfos[i].Level = UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe);
                    GameData.MuityplayerInfos[i].Picture = UIInfo.GetHeadIconName(UserAllInfo.allInfo.iconID);
                    GameData.MuityplayerInfos[i].MotorType = MotorShowController.instance.SelectedMotor().motorType;
                }
                else
                {
                    GameData.MuityplayerInfos[i].Nickname = MultiAis[i - 1].nickname;
                    GameData.MuityplayerInfos[i].Level = UIInfo.GetUserLevelByExe(MultiAis[i - 1].exp);
                    GameData.MuityplayerInfos[i].Picture = UIInfo.GetHeadIconName(MultiAis[i - 1].icon);
                    // Opponent motors come from aiInfos built in SetLevelData, while names, levels
                    // and icons come from MultiAis; both are read at i - 1.
                    GameData.MuityplayerInfos[i].MotorType = aiInfos[i - 1].motorType;
                }
            }
        }

        void OnDisable()
        {
            // Pending delayed calls are cancelled so a screen hidden mid-match does not fill seats,
            // free the change-room button or start the race later.
            if (IsInvoking("InvokeAiShowInfo"))
            {
                CancelInvoke("InvokeAiShowInfo");
            }
            if (IsInvoking("ReadyToStart"))
            {
                CancelInvoke("ReadyToStart");
            }
            if (IsInvoking("StartMuityplay"))
            {
                CancelInvoke("StartMuityplay");
            }
            if (IsInvoking("SetChangeRoomEnable"))
            {
                CancelInvoke("SetChangeRoomEnable");
            }
        }

        void StartMatching()
        {
            //clear userInfo
            foreach (var seatInfo in loadingUserInfo)
            {
                seatInfo.Matching.SetActive(true);
                seatInfo.Ready.SetActive(false);
            }
            //some ai ready
            // Between 0 and Length - 1 opponents appear before the player; the loop starting at 1
            // fills rndNum - 1 seats, so with 8 seats 0 to 6 opponents are shown at once.
            int rndNum = Random.Range(0, loadingUserInfo.Length);
            for (int i = 1; i < rndNum; i++)
            {
                SetMatchShowInfo(i);
            }
            //player ready
            SetMatchShowInfo(0);
            //left ai ready
            float time = 0f;
            // Earlier scheduled calls are cancelled first, so calls left from a previous round do
            // not run alongside the new ones.
            if (IsInvoking("InvokeAiShowInfo"))
            {
                CancelInvoke("InvokeAiShowInfo");
            }
            // Schedules one delayed call per empty seat, each 1 to 3 seconds after the previous
            // one. Example: rndNum 4 puts players 1, 2 and 3 in seats 0 to 2 and the user in seat
            // 3. That leaves alreadyExistPlayer at 4 and four calls that fill seats 4 to 7 with
            // players 4 to 7.
            for (int i = alreadyExistPlayer; i < loadingUserInfo.Length; i++)
            {
                time += Random.Range(1f, 3f);
                Invoke("InvokeAiShowInfo", time);
            }
        }

        void InvokeAiShowInfo()
        {
            // Passing alreadyExistPlayer as the player index puts player n in seat n for every
            // seat filled here, which keeps all eight players distinct whatever rndNum was.
            SetMatchShowInfo(alreadyExistPlayer);
            // True only after the eighth seat. Marking the start here also blocks
            // SetChangeRoomEnable and begins the 1-second wait before ReadyToStart.
            if (alreadyExistPlayer >= 8)
            {
                btnChangeRoom.isEnabled = false;
                GameData.isStartToPlay = true;
                Invoke("ReadyToStart", 1f);
            }
        }

        void SetMatchShowInfo(int playerIndex)
        {
            // The seat written is always the next free one, while playerIndex selects which player's data
            // goes in it.
            loadingUserInfo[alreadyExistPlayer].Picture.spriteName = GameData.MuityplayerInfos[playerIndex].Picture;
            loadingUserInfo[alreadyExistPlayer].Nickname.text = GameData.MuityplayerInfos[playerIndex].Nickname;
            loadingUserInfo[alreadyExistPlayer].Level.text = "Lv." + GameData.MuityplayerInfos[playerIndex].Level.ToString();
            loadingUserInfo[alreadyExistPlayer].Matching.SetActive(false);
            loadingUserInfo[alreadyExistPlayer].Ready.SetActive(true);
            // The user's seat gets a different background color from the opponents' seats.
            loadingUserInfo[alreadyExistPlayer].sprBG.color = playerIndex == 0 ? new Color32(64, 80, 201, 255) : new Color32(31, 65, 101, 255);
            // Incremented after writing, so each call fills exactly one new seat.
            alreadyExistPlayer++;
        }

        /// <summary>
        /// Resets only the seat visuals; OnEnable resets alreadyExistPlayer to 0 separately.
        /// </summary>
        void ClearMatchShowInfo()
        {
            for (int i = 0; i < loadingUserInfo.Length; i++)
            {
                loadingUserInfo[i].Matching.SetActive(true);
                loadingUserInfo[i].Ready.SetActive(false);
            }
        }

        /// <summary>
        /// With the 1-second delay before it and the 2-second one here, the race loading menu opens
        /// 3 seconds after the last seat fills.
        /// </summary>
        void ReadyToStart()
        {
            labLoadTip.text = "Ready...";
            Invoke("StartMuityplay", 2f);
        }

        void StartMuityplay()
        {
            MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
        }

        /// <summary>
        /// Builds seven opponents scaled to the player's selected motor grade, stores them in
        /// aiInfos and also returns them.
        /// </summary>
        LevelAIInfo[] GetRandomAiInfo()
        {
            aiInfos = new LevelAIInfo[7];
            for (int i = 0; i < aiInfos.Length; i++)
            {
                aiInfos[i] = new LevelAIInfo();
                switch (MotorShowController.instance.SelectedMotor().motorGrade)
                {
                    case 0:
                        {
                            // Random.Range with int bounds excludes the maximum, so grade 0 gives
                            // AI levels 3 to 5 and grade 5 gives 8 to 14. Grades outside 0 to 5
                            // give levels 5 to 14 with grade-3 motors.
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(3, 6);
                            aiInfos[i].motorType = getRandomMotorByGrade(0);
                        }
                        break;
                    case 1:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(4, 7);
                            aiInfos[i].motorType = getRandomMotorByGrade(1);
                        }
                        break;
                    case 2:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(5, 8);
                            aiInfos[i].motorType = getRandomMotorByGrade(2);
                        }
                        break;
                    case 3:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(6, 10);
                            aiInfos[i].motorType = getRandomMotorByGrade(3);
                        }
                        break;
                    case 4:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(7, 13);
                            aiInfos[i].motorType = getRandomMotorByGrade(4);
                        }
                        break;
                    case 5:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(8, 15);
                            aiInfos[i].motorType = getRandomMotorByGrade(5);
                        }
                        break;
                    default:
                        {
                            aiInfos[i].aiLevel = UnityEngine.Random.Range(5, 15);
                            aiInfos[i].motorType = getRandomMotorByGrade(3);
                        }
                        break;
                }
                // Range(0, 4) yields 0 to 3, one case per weapon, each with equal chance.
                switch (Random.Range(0, 4))
                {
                    case 0:
                        {
                            aiInfos[i].weaponType = WeaponType.Boots;
                        }
                        break;
                    case 1:
                        {
                            aiInfos[i].weaponType = WeaponType.Bat;
                        }
                        break;
                    case 2:
                        {
                            aiInfos[i].weaponType = WeaponType.Chain;
                        }
                        break;
                    case 3:
                        {
                            aiInfos[i].weaponType = WeaponType.Cactus;
                        }
                        break;
                }
            }
            return aiInfos;
        }

        /// <summary>
        /// Turns the player's grade into a random motor tier near it, then picks a motor inside
        /// that tier. Grades 0 and 1 use tiers 0 to 2, grade 2 uses tiers 1 to 3, grade 3 uses
        /// tiers 2 to 3, grade 4 uses tiers 2 to 4, and grade 5 uses tiers 3 to 5.
        /// </summary>
        MotorType getRandomMotorByGrade(int grade)
        {
            MotorType thisMotor;
            switch (grade)
            {
                case 0:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(0, 3));
                    }
                    break;
                case 1:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(0, 3));
                    }
                    break;
                case 2:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(1, 4));
                    }
                    break;
                case 3:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(2, 4));
                    }
                    break;
                case 4:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(2, 5));
                    }
                    break;
                case 5:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(3, 6));
                    }
                    break;
                default:
                    {
                        thisMotor = getOneMotorInGrade(UnityEngine.Random.Range(0, 6));
                    }
                    break;
            }
            return thisMotor;
        }
        /// <summary>
        /// Tiers 0 and 2 pick between two motors and tiers 1, 3 and 4 between three, each with
        /// equal chance; tier 5 always gives the same model.
        /// </summary>
        MotorType getOneMotorInGrade(int grade)
        {
            MotorType thisMotor;
            switch (grade)
            {
                case 0:
                    {
                        switch (Random.Range(0, 2))
                        {
                            case 0:
                                thisMotor = MotorType.HaoJue;
                                break;
                            case 1:
                                thisMotor = MotorType.LiFan;
                                break;
                            default:
                                thisMotor = MotorType.HaoJue;
                                break;
                        }
                    }
                    break;
                case 1:
                    {
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                thisMotor = MotorType.ChuanQi;
                                break;
                            case 1:
                                thisMotor = MotorType.LinMu;
                                break;
                            case 2:
                                thisMotor = MotorType.YAMAHA;
                                break;
                            default:
                                thisMotor = MotorType.YAMAHA;
                                break;
                        }
                    }
                    break;
                case 2:
                    {
                        switch (Random.Range(0, 2))
                        {
                            case 0:
                                thisMotor = MotorType.BenTian;
                                break;
                            case 1:
                                thisMotor = MotorType.HaLei;
                                break;
                            default:
                                thisMotor = MotorType.HaLei;
                                break;
                        }
                    }
                    break;
                case 3:
                    {
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                thisMotor = MotorType.BaoMa;
                                break;
                            case 1:
                                thisMotor = MotorType.DaoQi;
                                break;
                            case 2:
                                thisMotor = MotorType.DuKaBin;
                                break;
                            default:
                                thisMotor = MotorType.DaoQi;
                                break;
                        }
                    }
                    break;
                case 4:
                    {
                        switch (Random.Range(0, 3))
                        {
                            case 0:
                                thisMotor = MotorType.FaLaLi;
                                break;
                            case 1:
                                thisMotor = MotorType.ChuangZhanJi;
                                break;
                            case 2:
                                thisMotor = MotorType.ChaoNeng;
                                break;
                            default:
                                thisMotor = MotorType.ChuangZhanJi;
                                break;
                        }
                    }
                    break;
                case 5:
                    {
                        thisMotor = MotorType.BianFuZhanChe;
                    }
                    break;
                default:
                    {
                        thisMotor = MotorType.BenTian;
                    }
                    break;
            }
            return thisMotor;
        }

        void GetRandomLevelMap()
        {
            // There are 18 tracks, indices 0 to 17, three per scene across six scenes. Each case
            // sets the map sprite, scene name and display name together.
            int mapIndex = Random.Range(0, 18);
            switch(mapIndex)
            {
                case 0:
                    {
                        levelData.levelMap = "Icon_Map_Bridge_1";
                        levelData.levelScene = "Level_Bridge";
                        levelData.levelName = "Ridge speed";
                    }
                    break;
                case 1:
                    {
                        levelData.levelMap = "Icon_Map_Bridge_2";
                        levelData.levelScene = "Level_Bridge";
                        levelData.levelName = "Speed";
                    }
                    break;
                case 2:
                    {
                        levelData.levelMap = "Icon_Map_Bridge_3";
                        levelData.levelScene = "Level_Bridge";
                        levelData.levelName = "Boundless avoidance";
                    }
                    break;
                case 3:
                    {
                        levelData.levelMap = "Icon_Map_City_1";
                        levelData.levelScene = "Level_City";
                        levelData.levelName = "Midnight Metropolis";
                    }
                    break;
                case 4:
                    {
                        levelData.levelMap = "Icon_Map_City_2";
                        levelData.levelScene = "Level_City";
                        levelData.levelName = "Midnight racing";
                    }
                    break;
                case 5:
                    {
                        levelData.levelMap = "Icon_Map_City_3";
                        levelData.levelScene = "Level_City";
                        levelData.levelName = "Ultimate drift";
                    }
                    break;
                case 6:
                    {
                        levelData.levelMap = "Icon_Map_Snow_1";
                        levelData.levelScene = "Level_Snow";
                        levelData.levelName = "Zero attack";
                    }
                    break;
                case 7:
                    {
                        levelData.levelMap = "Icon_Map_Snow_2";
                        levelData.levelScene = "Level_Snow";
                        levelData.levelName = "Trail sliding";
                    }
                    break;
                case 8:
                    {
                        levelData.levelMap = "Icon_Map_Snow_3";
                        levelData.levelScene = "Level_Snow";
                        levelData.levelName = "Ice sheet";
                    }
                    break;
                case 9:
                    {
                        levelData.levelMap = "Icon_Map_Dust_1";
                        levelData.levelScene = "Level_Dust";
                        levelData.levelName = "Desert corridor";
                    }
                    break;
                case 10:
                    {
                        levelData.levelMap = "Icon_Map_Dust_2";
                        levelData.levelScene = "Level_Dust";
                        levelData.levelName = "Yellow sand maze";
                    }
                    break;
                case 11:
                    {
                        levelData.levelMap = "Icon_Map_Dust_3";
                        levelData.levelScene = "Level_Dust";
                        levelData.levelName = "Gunsmoke";
                    }
                    break;
                case 12:
                    {
                        levelData.levelMap = "Icon_Map_Mountain_1";
                        levelData.levelScene = "Level_Mountain";
                        levelData.levelName = "AiRace Speed";
                    }
                    break;
                case 13:
                    {
                        levelData.levelMap = "Icon_Map_Mountain_2";
                        levelData.levelScene = "Level_Mountain";
                        levelData.levelName = "Death avoidance";
                    }
                    break;
                case 14:
                    {
                        levelData.levelMap = "Icon_Map_Mountain_3";
                        levelData.levelScene = "Level_Mountain";
                        levelData.levelName = "Speed Chase";
                    }
                    break;
                case 15:
                    {
                        levelData.levelMap = "Icon_Map_Space_1";
                        levelData.levelScene = "Level_Space";
                        levelData.levelName = "Interstellar";
                    }
                    break;
                case 16:
                    {
                        levelData.levelMap = "Icon_Map_Space_2";
                        levelData.levelScene = "Level_Space";
                        levelData.levelName = "Outer Space";
                    }
                    break;
                case 17:
                    {
                        levelData.levelMap = "Icon_Map_Space_3";
                        levelData.levelScene = "Level_Space";
                        levelData.levelName = "Avatar Drive";
                    }
                    break;
                default:
                    {
                    }
                    break;
            }
            //random revese
            int reverseRnd = Random.Range(0, 2);
            // Half the time the track runs reversed: the name gets a suffix and spawnIndex 1 is
            // used instead of 0. The switch rewrites levelName for every index from 0 to 17, so
            // the suffix does not pile up across calls.
            if (reverseRnd == 0)
            {
                levelData.levelName += " opposite";
                levelData.spawnIndex = 1;
                levelData.isReverse = true;
            }
            else
            {
                levelData.spawnIndex = 0;
                levelData.isReverse = false;
            }
        }

        /// <summary>
        /// Called from OnEnable each time the screen opens; it rewrites levelData in place and
        /// returns it for GameData.selectedLevel.
        /// </summary>
        public LevelData SetLevelData()
        {
            GetRandomLevelMap();
            // levelType is read here, not set: a MultiplayerClassic level gets 1 lap and any other
            // type gets 100.
            if (levelData.levelType == LevelType.MultiplayerClassic)
            {
                levelData.lapCount = 1;
            }
            else
            {
                levelData.lapCount = 100;
            }
            // This call also fills the aiInfos field that SetPlayerInfo reads later in the success
            // callback.
            levelData.aiInfos = GetRandomAiInfo();
            return levelData;
        }
    }
}
