/*
 * Builds the race result board each time the panel is enabled. It reloads the selected level,
 * decides failure and a new record, and totals the coin reward in CalculateResult. It then saves
 * rank, record, coins and task flags in a single Interface.CheckpointEnd call and reads the level
 * again before filling the labels. The coin total stays in the GetCoinCount field so
 * ReceiveDoubleGold can pay the same amount a second time. IsTaskDone checks each level task
 * against the race counters kept on LevelData.
 */
using UnityEngine;
using UI;

/// <summary>
/// The OVER board of a single-player race (Classic, Knockout, Fence): works the result out as
/// EndCompInfo and MuityplayRecordBoardController do for their modes and saves it through
/// Interface.CheckpointEnd, which also counts the stars. A rank past 3 fails the level: the rank
/// coins, the best rank, the record and the tasks then stay as they were.
/// </summary>
public class EndLevelInfo : MonoBehaviour
{
    public GameObject successGO;
    public GameObject failGO;
    public UISprite sprRank;
    public UILabel labRank;
    public UILabel labTime;
    public UILabel labRecordTime;
    public GameObject goNewRecord;
    public UILabel coinCountLabel;
    public UILabel labStarCount;
    public GameObject nextLevelButton;
    public GameObject goReceiveDouble;

    /// <summary>
    /// Coins earned in the race just shown. CalculateResult resets it to 0 and rebuilds it on every
    /// enable, and ReceiveDoubleGold reads it again.
    /// </summary>
    int GetCoinCount = 0;

    void OnEnable()
    {
        // With no level selected the board keeps whatever it showed before, and nothing is saved
        // or reported.
        if (GameData.selectedLevel == null)
        {
            return;
        }
        LevelData level = GameData.selectedLevel;
        // The level's saved rank, record and tasks (its page may not have been shown yet).
        level.Update();
        level.isFail = level.OverRank > 3;
        // A first clear, where recordTime is 0 or below, always counts as a record. For example, a
        // record of 62.5 and a finish of 60.1 give a new record. A failed race never sets one.
        bool isNewRecord = !level.isFail && (level.recordTime <= 0 || level.OverTime < level.recordTime);
        // Must run before the save below, because CheckpointEnd reads the GetCoinCount total that
        // this call fills.
        CalculateResult(level, isNewRecord);

        // Rank to save. On failure the stored playerRank is kept unchanged. On success the smaller
        // of the stored and new rank wins, and a stored value of 0 or less counts as none. For
        // example, stored 2 and new 3 keeps 2, while stored 0 and new 1 gives 1.
        int rank = level.isFail || level.playerRank > 0 && level.playerRank < level.OverRank ? level.playerRank : level.OverRank;
        float record = isNewRecord ? level.OverTime : level.recordTime;
        // A task that is already finished stays finished. An unfinished one can only be granted
        // when the race passed.
        bool task1 = level.tasks[0].isFinished || !level.isFail && IsTaskDone(level, level.tasks[0]);
        bool task2 = level.tasks[1].isFinished || !level.isFail && IsTaskDone(level, level.tasks[1]);
        // Gold and diamonds are reloaded from saved data, with 500 and 20 as defaults, so the
        // coins are added to the saved balance.
        GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
        Interface.CheckpointEnd(level.seasonIndex, level.levelIndex, GameData.goldCount + GetCoinCount, GameData.diamondCount, rank, record, GameData.selectedMotor.motorIndex, GameData.selectedWeapon.weaponIndex, task1, task2);
        // Reads the level's saved data again after the save. The star count and record label below
        // are read after this call.
        level.Update();
        TalkingDataAnalytics.CurrencyReward(GetCoinCount, true, "S:" + level.seasonIndex + ",L:" + level.levelIndex + ",T:" + level.levelType + ",N:" + level.levelName);

        successGO.SetActive(!level.isFail);
        failGO.SetActive(level.isFail);
        if (level.isFail)
        {
            TalkingDataAnalytics.FailLevel(level);
            SoundManager.instance.PlayGameFail();
        }
        else
        {
            TalkingDataAnalytics.CompletedLevel(level);
            SoundManager.instance.PlayGameWin();
        }
        sprRank.spriteName = UIInfo.GetRankSpriteName(level.OverRank);
        labRank.text = "Rank " + level.OverRank;
        labTime.text = CommonUtil.GetFormatTime(level.OverTime);
        labRecordTime.text = CommonUtil.GetFormatTime(level.recordTime);
        goNewRecord.SetActive(isNewRecord);
        coinCountLabel.text = GetCoinCount + string.Empty;
        labStarCount.text = level.starCount + " / " + GameData.levelTotalStarCount;
        // The next-level button follows the season page controller, not this level's result.
        nextLevelButton.SetActive(PlayExeMessage.instance.seasonShowController.hasNextLevel());
        // The double-coin offer is shown again on every enable. ReceiveDoubleGold hides it after
        // one use.
        goReceiveDouble.SetActive(true);

        Interface.MissionCountChange(null);
        DynamicSpreeController.instance.ShowSpreeByPointIndex(3);
        // The board's video button (ShowVideosButton) shows the interstitial until the first pack is bought.
    }

    /// <summary>
    /// Coins: rank 100/80/60, a new record 100, each coin 1, roller 7, spiral 8, knock 5, no
    /// damage 25, then the coin prop's percentage.
    /// </summary>
    void CalculateResult(LevelData level, bool isNewRecord)
    {
        // Reset first so that enabling the panel again does not add onto the previous race's
        // total.
        GetCoinCount = 0;
        // Ranks past 3 add no rank coins. Only first place also counts toward the daily pass
        // mission.
        switch (level.OverRank)
        {
            case 1:
                GetCoinCount += GameData.levelDefaultCoinRankFirst;
                MissionDataCollector.CollectDailyPassLevel(1);
                break;
            case 2:
                GetCoinCount += GameData.levelDefaultCoinRankSecond;
                break;
            case 3:
                GetCoinCount += GameData.levelDefaultCoinRankThird;
                break;
        }
        // isFail was already set by OnEnable before this call, so passing here matches the failure
        // rule above.
        if (!level.isFail)
        {
            MissionDataCollector.CollectPassLevel(1);
        }
        GetCoinCount += isNewRecord ? GameData.levelDefaultCoinRecordTime : 0;

        // Each race counter is both turned into coins and reported to its mission collector.
        // Picked-up coins are added one for one.
        GetCoinCount += level.GetCoinCount;
        MissionDataCollector.CollectCoinGet(level.GetCoinCount);
        GetCoinCount += level.RollerCount * GameData.levelDefaultCoinRoller;
        MissionDataCollector.CollectRoller(level.RollerCount);
        GetCoinCount += level.SpiralCount * GameData.levelDefaultCoinSpiral;
        MissionDataCollector.CollectSpiral(level.SpiralCount);
        GetCoinCount += level.KnockedCount * GameData.levelDefaultCoinKnocked;
        MissionDataCollector.CollectKnocked(level.KnockedCount);
        // The no-damage bonus needs DamageCount of 0 or below.
        GetCoinCount += level.DamageCount <= 0 ? GameData.levelDefaultCoinNoDamage : 0;

        if (GameData.selectedProp.isCoin)
        {
            // The prop percentage scales the whole total and the result is truncated. For example,
            // 263 coins with a coinValue of 20 gives (int)(263 * 1.2) = 315.
            GetCoinCount = (int)(GetCoinCount * (1 + GameData.selectedProp.coinValue / 100f));
        }
        // Missions are refreshed only after all the Collect calls above have run.
        AllMissionsController.instance.UpdateAllMissions();
    }

    /// <summary>
    /// Checks one task against this race only. The meaning of exeCount depends on the task type: a
    /// count to reach, a time limit, a weapon index, or a key passed to
    /// MotorShowController.GetMotorDataFromBack. Types not listed here return false.
    /// </summary>
    bool IsTaskDone(LevelData level, LevelTask task)
    {
        switch (task.type)
        {
            case TaskType.NoDamage:
                return level.DamageCount <= 0;
            case TaskType.Spiral:
                return level.SpiralCount >= task.exeCount;
            case TaskType.Roller:
                return level.RollerCount >= task.exeCount;
            case TaskType.Knocked:
                return level.KnockedCount >= task.exeCount;
            case TaskType.GetCoin:
                return level.GetCoinCount >= task.exeCount;
            case TaskType.UseMotor:
                return MotorShowController.instance.GetMotorDataFromBack(task.exeCount).motorIndex == GameData.selectedMotor.motorIndex;
            case TaskType.LimitTime:
                // The limit is inclusive, so a finish of exactly exeCount passes.
                return level.OverTime <= task.exeCount;
            case TaskType.UseWeapon:
                return GameData.selectedWeapon.weaponIndex == task.exeCount;
        }
        return false;
    }

    /// <summary>
    /// Shows double the race coins and adds one more GetCoinCount to the saved gold, since
    /// CheckpointEnd already stored the first share. The offer button hides itself, so the bonus
    /// can only be taken once per enable.
    /// </summary>
    public void ReceiveDoubleGold()
    {
        coinCountLabel.text = GetCoinCount * 2 + string.Empty;
        TalkingDataAnalytics.CurrencyReward(GetCoinCount, true, "Ad Reward");
        // Gold is reloaded from saved data before the extra coins are added, as in OnEnable.
        GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
        GameData.goldCount += GetCoinCount;
        Interface.GoldChange(GameData.goldCount, null);
        goReceiveDouble.SetActive(false);
    }
}
