/*
 * Keeps the daily mission templates in step with the player's daily slots stored in GameData. Each
 * slot's missionIndex picks a MissionData template, and Update copies the slot's level, count and
 * state onto it; Update runs from Start, OnEnable and every frame. UpdateExeCount pulls the day's
 * counters from MissionDataCollector into the slots, re-decides each state and writes the changes
 * to player prefs, flushed once at the end.
 */
using UnityEngine;

public class DailyMissions : MonoBehaviour {

	public MissionData[] dailyMissionDatas;
	
	/// <summary>
	/// Count before this call changes it, so the count is saved only when it moves.
	/// </summary>
	private int oldExeCount;
	
	void Start()
	{
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	void Update()
	{
		for (int i = 0; i < GameData.dailyMissionCount; i++) {
			// If two slots point at one template, the later slot's values are the ones left on it.
			dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel=GameData.dailyMissionDatas[i].missionData.missionLevel;
			dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].exeCount=GameData.dailyMissionDatas[i].missionData.exeCount;
			dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missionLevel].state=GameData.dailyMissionDatas[i].missionData.state;
		}
	}
	
	public void UpdateExeCount()
	{
		Update();
		for (int i = 0; i < GameData.dailyMissionCount; i++) {
			oldExeCount=GameData.dailyMissionDatas[i].missionData.exeCount;
			
			// Mission types with no daily counter here, such as UpdateMotor, keep their stored
			// count.
			switch( dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].type )
			{
			case MissionInfoType.BuyProp:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailyBuyPropCount;
				break;
			case MissionInfoType.GetCoin:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailyCoinGetCount;
				break;
			case MissionInfoType.Roller:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailyRollerCount;
				break;
			case MissionInfoType.Spiral:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailySpiralCount;
				break;
			case MissionInfoType.Knocked:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailyKnockedCount;
				break;
			case MissionInfoType.PassLevel:
				GameData.dailyMissionDatas[i].missionData.exeCount=MissionDataCollector.dailyPassLevelCount;
				break;
			default:
				break;
			}
			
			// Received stays final; otherwise with a totalCount of 5, a count of 5 gives Done and
			// a later count of 4 gives Undone again.
			if( GameData.dailyMissionDatas[i].missionData.state!=MissionState.Received )
			{
				if(GameData.dailyMissionDatas[i].missionData.exeCount>=dailyMissionDatas[GameData.dailyMissionDatas[i].missionIndex].missinInfo[GameData.dailyMissionDatas[i].missionData.missionLevel].totalCount )
				{
					GameData.dailyMissionDatas[i].missionData.state=MissionState.Done;
				}
				else
				{
					GameData.dailyMissionDatas[i].missionData.state=MissionState.Undone;
				}
				// Keys use the slot number i, not the template index.
				CommonUtil.SetDataInt( "DailyMission"+i+"State",(int)GameData.dailyMissionDatas[i].missionData.state,false);
			}
			
			if(oldExeCount!=GameData.dailyMissionDatas[i].missionData.exeCount)
			{
				CommonUtil.SetDataInt( "DailyMission"+i+"Count",GameData.dailyMissionDatas[i].missionData.exeCount,false);
			}

		}
		PlayerPrefs.Save ();
	}
	
	public MissionData GetMissionData(int index)
	{
		return dailyMissionDatas[GameData.dailyMissionDatas[index].missionIndex];
	}
}
