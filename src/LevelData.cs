/*
 * Holds one level's settings and run-time race counters, and mirrors its saved progress from
 * GameData.seasonDatas at seasonIndex and levelIndex. Update copies rank, record time, lock, new
 * flag, stars and task completion from that save entry. Before copying, it requests an unlock
 * through Interface when the level is locked and enough stars are owned. GetPlayerCount picks a
 * rival count by device tier, and GetRank turns a finish time into a rank on Fence levels.
 */
using UnityEngine;
using System;

public class LevelData : MonoBehaviour {
	// save data
	public bool isNeedUpdate = true;
	public int seasonIndex;
	public int levelIndex = 0;
	public string levelScene;
	public string levelName;
	public string levelMap;
	public LevelType levelType;
	public int lapCount;
	/// <summary>
	/// Indexed by device tier as read in GetPlayerCount: 0 high, 1 mid, 2 low. A Low reading needs
	/// at least three entries.
	/// </summary>
	public int[] playerCount;
	public float limitTime;
	/// <summary>
	/// Ascending time limits for ranks 1 to 3 on Fence levels. GetRank reads the first three.
	/// </summary>
	public float[] positionTimes;
	public float recordTime;
	public bool isReverse;
	public int spawnIndex;
	public int playerRank;
	public int starCount;
	public bool isLock;
	public int lockNeedStarNum;
	public int startValue;
    public CostInfo unLockCost;
    public bool isNew;
	public LevelTask[] tasks;
	public LevelAIInfo[] aiInfos;
	
	// Current Info
	[NonSerialized]
	public int CountDownTime = 4;
	[NonSerialized]
	public int DamageCount;
	[NonSerialized]
	public int SpiralCount;
	[NonSerialized]
	public int RollerCount;
	[NonSerialized]
	public int KnockedCount;
	[NonSerialized]
	public int GetCoinCount;
    [NonSerialized]
	public int CurrentSpeed;
	[NonSerialized]
	public float CurrentTime;
	[NonSerialized]
	public int CurrentRank;
	[NonSerialized]
	public int CurrentLap;
	[NonSerialized]
	public int CurrentPlayerCount;
	[NonSerialized]
	public float CurrentCountDownTime;
	[NonSerialized]
	public float CurrentNitrogenCount;
	[NonSerialized]
	public float OverTime;
	[NonSerialized]
	public int OverRank;
	[NonSerialized]
	public bool isPrewarm;
	[NonSerialized]
	public bool isResetGame;
	[NonSerialized]
	public bool isWrongWay;
	[NonSerialized]
	public bool isFail;

    void Start()
    {	
		// Start and OnEnable both refresh, so the fields match the save as soon as the object
		// becomes active.
		Update();
	}
	
	void OnEnable()
    {
		Update();
	}
	
	public void Update () {
	    if(!isNeedUpdate)
            return;

		playerRank = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].playerRank;
        recordTime = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].recordTime;
        
        // Runs when the save still marks the level locked but the total stars meet
        // lockNeedStarNum. The diamond count is reloaded from saved data, defaulting to 20, before
        // the unlock request. The lock flag is read from the save only after this request.
        if (GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock
            && GameData.allStarCount >= lockNeedStarNum) {
            GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
            Interface.UnlockCheckpoint(seasonIndex, levelIndex, GameData.diamondCount, null);
        }

		isLock = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock;
        isNew = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isNew;
        starCount = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].starCount;

        // Assumes the save entry has at least as many tasks as this level. Extra saved tasks are
        // ignored.
        for (int i = 0; i < tasks.Length; i++)
        {
            tasks[i].isFinished = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].tasks[i].isFinished;
        }
	}
    
    public int GetPlayerCount()
    {
        // Starts from the high-tier count, so any tier not matched below also gets playerCount[0].
        int playerNum = playerCount[0];
        switch (EquipmentRate.GetEPR())
        {
            case EquipmentRate.EPR.Hight:
                playerNum = playerCount[0];
                break;
            case EquipmentRate.EPR.Mid:
                playerNum = playerCount[1];
                break;
            case EquipmentRate.EPR.Low:
                playerNum = playerCount[2];
                break;
            default:
                break;
        }
        return playerNum;
    }

    /// <summary>
    /// Only Fence levels compute a rank here. With positionTimes {60, 75, 90}, an overTime of 80
    /// gives 3, and anything over 90 gives 4. Other level types return the last stored OverRank
    /// unchanged.
    /// </summary>
    public int GetRank(float overTime) {
        if (levelType == LevelType.Fence) {
            if (overTime <= positionTimes[0])
                OverRank = 1;
            else if (overTime <= positionTimes[1])
                OverRank = 2;
            else if (overTime <= positionTimes[2])
                OverRank = 3;
            else
                OverRank = 4;
        }
        return OverRank;
    }
}
