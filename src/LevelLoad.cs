/*
 * Runs the loading screen that starts a race. When it is shown in the START_LOAD menu state, it
 * stops the menu music, plays the start sound, and starts a coroutine. The coroutine resets level,
 * motor and weapon state in GameData and then loads the level scene asynchronously. Update and
 * FinishStartSound share asyncOP and isPlaySound so that the new scene cannot activate until the
 * start sound has finished. Banner ads are shown while the screen is enabled and hidden when it is
 * disabled, unless hasBuyFirstSpree is set.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour
{
    public PropSelectedInfo selectedProp;
    public GameObject guideBoard;

    /// <summary>
    /// Null until loadScene starts the load; Update and FinishStartSound both skip it while it is
    /// null.
    /// </summary>
    private AsyncOperation asyncOP;
    /// <summary>
    /// True from OnEnable until FinishStartSound runs; while it is true, Update keeps scene
    /// activation switched off.
    /// </summary>
    private bool isPlaySound = false;

    private void OnEnable()
    {
        if (MenuRootController.instance.currentType() != MenuType.START_LOAD)
        {
            return;
        }

        Application.targetFrameRate = 60;
        // Cleared before the coroutine starts, so Update cannot act on an operation left over from
        // a previous load.
        asyncOP = null;
        SoundManager.instance.StopMenuBackGroundMusic();
        isPlaySound = true;
        // Invoke uses the value returned by PlayStartRace as a delay in seconds, so
        // FinishStartSound runs that long after the start sound begins.
        Invoke("FinishStartSound", SoundManager.instance.PlayStartRace());
        StartCoroutine(loadScene());

        if (!GameData.hasBuyFirstSpree)
        {
            BillingManager.ShowBannerAds();
        }
    }

    private void OnDisable()
    {   
        if (!GameData.hasBuyFirstSpree)
        {
            BillingManager.HideBannerAds();
        }
    }

    private void Update()
    {
        if (MenuRootController.instance.currentType() != MenuType.START_LOAD)
        {
            return;
        }
        
        if (asyncOP != null)
        {
            // Once the load reports complete, the menu camera and the audio listener are turned
            // off, and the guide board is shown only for Guide levels.
            if (asyncOP.progress >= 1)
            {
                MotorCameraController.instance.gameObject.SetActive(false);
                SoundManager.instance.CloseListener();
                guideBoard.SetActive(GameData.selectedLevel.levelType == LevelType.Guide);
            }

            // This clears activation on every frame while the sound is still playing, so the scene
            // cannot switch before FinishStartSound sets it back to true.
            if (isPlaySound && asyncOP.allowSceneActivation)
            {
                asyncOP.allowSceneActivation = false;
            }
        }
    }

    /// <summary>
    /// If the sound ends before asyncOP exists, only isPlaySound is cleared; Update then stops
    /// blocking activation, so the load finishes as it normally would.
    /// </summary>
    public void FinishStartSound()
    {
        if (asyncOP != null)
        {
            asyncOP.allowSceneActivation = true;
        }
        isPlaySound = false;
    }

    private IEnumerator loadScene()
    {
        // Waits one frame before touching GameData, so OnEnable finishes first.
        yield return 0;
        if (GameData.selectedLevel.levelType == LevelType.Guide)
        {
            GameData.isInGuideScene = true;
        }
        TalkingDataAnalytics.BeginLevel(GameData.selectedLevel);
        GameData.isStartToPlay = true;
        if (GameData.isButtonMode)
        {
            GameData.isTurnLeft = false;
            GameData.isTurnRight = false;
        }
        GameData.isWarning = false;

        // selectedProp must be stored and initialised before InitMotorInfo, which reads
        // isPerformance and performanceValue, and before InitWeaponInfo, which adds weapon bonuses
        // to it.
        GameData.selectedProp = this.selectedProp;
        GameData.selectedProp.InitSeletedProps();
        InitLevelInfo();
        InitMotorInfo();
        if (GameData.selectedLevel.levelType != LevelType.Guide)
        {
            InitWeaponInfo();
            // The random prop is spent (its saved index was cleared): a restart has none.
            GameData.randomProp = null;
        }
        // Resets the time scale so the level runs at normal speed, whatever a previous screen set.
        Time.timeScale = 1;

        asyncOP = Application.LoadLevelAsync(GameData.selectedLevel.levelScene);
        yield return asyncOP;
    }

    /// <summary>
    /// Resets per-race state. Rank and over-rank start at the player count, which is last place:
    /// with 8 players CurrentRank begins at 8. The lap starts at 1, all counters start at 0,
    /// isPrewarm and isFail start true, and the countdown time starts at 4.
    /// </summary>
    private void InitLevelInfo()
    {
        GameData.selectedLevel.CountDownTime = 4;

        GameData.selectedLevel.DamageCount = 0;
        GameData.selectedLevel.SpiralCount = 0;
        GameData.selectedLevel.RollerCount = 0;
        GameData.selectedLevel.KnockedCount = 0;
        GameData.selectedLevel.GetCoinCount = 0;

        GameData.selectedLevel.CurrentSpeed = 0;
        GameData.selectedLevel.CurrentLap = 1;
        GameData.selectedLevel.CurrentPlayerCount = GameData.selectedLevel.GetPlayerCount();
        GameData.selectedLevel.CurrentRank = GameData.selectedLevel.GetPlayerCount();
        GameData.selectedLevel.CurrentTime = 0.0f;
        GameData.selectedLevel.CurrentNitrogenCount = 0;
        GameData.selectedLevel.CurrentCountDownTime = GameData.baseKnockoutTime;
        GameData.selectedLevel.OverRank = GameData.selectedLevel.GetPlayerCount();
        GameData.selectedLevel.OverTime = 0;

        GameData.selectedLevel.isResetGame = false;
        GameData.selectedLevel.isWrongWay = false;
        GameData.selectedLevel.isPrewarm = true;
        GameData.selectedLevel.isFail = true;
    }

    private void InitMotorInfo()
    {
        // Guide levels keep whatever selectedMotor already holds; other levels take the motor
        // chosen on the motor show screen.
        if (GameData.selectedLevel.levelType != LevelType.Guide)
        {
            GameData.selectedMotor = MotorShowController.instance.SelectedMotor();
        }

        // motorUnits entries 0 to 3 feed the engine, brake, nitrogen and tire values, each read
        // from its unitGradeInfos at the current unitGrade.
        GameData.selectedMotor.CurrentEngineValue = GameData.selectedMotor.motorUnits[0].unitGradeInfos[GameData.selectedMotor.motorUnits[0].unitGrade].unitValue;
        GameData.selectedMotor.CurrentBrakeValue = (1 + GameData.selectedMotor.motorUnits[1].unitGradeInfos[GameData.selectedMotor.motorUnits[1].unitGrade].unitValue / 1000) * 500;
        // Nitrogen is derived from the engine value before the performance boost and is then
        // boosted itself, so the boost is applied only once.
        GameData.selectedMotor.CurrentNitrogenValue = (1 + GameData.selectedMotor.motorUnits[2].unitGradeInfos[GameData.selectedMotor.motorUnits[2].unitGrade].unitValue / 100) * GameData.selectedMotor.CurrentEngineValue;
        // Miss rate drops by 0.02 per brake-unit grade: grade 3 gives 1 - 0.06 = 0.94.
        GameData.selectedMotor.CurrentMissRate = 1 - 0.02f * GameData.selectedMotor.motorUnits[1].unitGrade;
        if (GameData.selectedProp.isPerformance)
        {
            GameData.selectedMotor.CurrentEngineValue *= 1 + GameData.selectedProp.performanceValue / 100;
            GameData.selectedMotor.CurrentBrakeValue *= 1 + GameData.selectedProp.performanceValue / 100;
            GameData.selectedMotor.CurrentNitrogenValue *= 1 + GameData.selectedProp.performanceValue / 100;
        }

        // Outside Guide levels, a motor that is still locked but hired uses up one hire per race.
        // The count is read from storage, decremented, and written to GameData, UserAllInfo and
        // storage. With 1 hire left it becomes 0, and the hired flag is cleared everywhere.
        if (GameData.selectedLevel.levelType != LevelType.Guide && GameData.selectedMotor.isLock && GameData.selectedMotor.isHired)
        {
            GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes = CommonUtil.GetDataInt("Motor" + GameData.selectedMotor.motorIndex + "HiredTimes", 0);
            GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes--;
            TalkingDataAnalytics.ItemUse("租用摩托:" + GameData.selectedMotor.motorName);
            UserAllInfo.allInfo.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes = GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes;
            CommonUtil.SetDataInt("Motor" + GameData.selectedMotor.motorIndex + "HiredTimes", GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes, true);
            if (GameData.motorDatas[GameData.selectedMotor.motorIndex].hiredTimes <= 0)
            {
                GameData.motorDatas[GameData.selectedMotor.motorIndex].isHired = UserAllInfo.allInfo.motorDatas[GameData.selectedMotor.motorIndex].isHired = false;
                CommonUtil.SetDataBool("Motor" + GameData.selectedMotor.motorIndex + "Hired", false);
            }
        }
        else
        {
            // Every other case, including all Guide levels, is logged as a purchased-motor item
            // use.
            TalkingDataAnalytics.ItemUse("购买摩托:" + GameData.selectedMotor.motorName);
        }
        // The tire value is set after the performance block, so it is never boosted.
        GameData.selectedMotor.CurrentTireValue = GameData.selectedMotor.motorUnits[3].unitGradeInfos[GameData.selectedMotor.motorUnits[3].unitGrade].unitValue;
    }

    private void InitWeaponInfo()
    {
        // When the random prop is a weapon, selectedWeapon keeps its current value; otherwise the
        // weapon from the select screen is used.
        if (GameData.randomProp == null || GameData.randomProp.type != PropType.Weapon)
        {
            GameData.selectedWeapon = WeaponSelectController.instance.SelectedWeapon();
        }
        if (!GameData.selectedWeapon.isForever)
        {
            // Only a weapon taken from the select screen uses up a stored count; a weapon from the
            // random prop costs nothing. The count is reloaded from storage, decremented and saved
            // in all three places. At zero or below, UpdateSelectedWeapon is called.
            if (GameData.randomProp == null || GameData.randomProp.type != PropType.Weapon)
            {
                GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount = CommonUtil.GetDataInt("Weapon" + GameData.selectedWeapon.weaponIndex + "Count", 0);
                GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount--;
                UserAllInfo.allInfo.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount = GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount;
                CommonUtil.SetDataInt("Weapon" + GameData.selectedWeapon.weaponIndex + "Count", GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount, true);
                if (GameData.weaponDatas[GameData.selectedWeapon.weaponIndex].weaponCount <= 0)
                {
                    WeaponSelectController.instance.UpdateSelectedWeapon();
                }
                TalkingDataAnalytics.ItemUse(GameData.selectedWeapon.type);
            }
        }

        // Bat adds 30 nitrogen, Chain adds 20 coin value, and Cactus turns on auto nitrogen; other
        // types add nothing.
        switch (GameData.selectedWeapon.type)
        {
            case WeaponType.Bat:
                GameData.selectedProp.isNitrogen = true;
                GameData.selectedProp.nitrogenValue += 30f;
                break;
            case WeaponType.Chain:
                GameData.selectedProp.isCoin = true;
                GameData.selectedProp.coinValue += 20f;
                break;
            case WeaponType.Cactus:
                GameData.selectedProp.isAutoNitrogen = true;
                break;
            default:
                break;
        }
        // The base nitrogen is added after the switch for every weapon, so a Bat gives the
        // existing nitrogenValue plus 30 plus baseNitrogenValue. Guide levels never reach this
        // line.
        GameData.selectedProp.nitrogenValue += GameData.baseNitrogenValue;
    }
}
