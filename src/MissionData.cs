/*
 * Describes missions and tracks lifetime mission progress. MissionReward and MissionInfo are
 * serializable so each level of a mission can be set in the inspector, while MissionSaveData holds
 * the runtime level, count and state kept in GameData. A MissionData component of type Add_Up
 * mirrors its GameData entry into its own fields and, in UpdateExeCount, takes its count from
 * MissionDataCollector's lifetime counters and re-decides the state.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionReward
{
	public MissionRewardType type;
	public int rewardCount;
}

[Serializable]
public class MissionInfo
{
	public MissionInfoType type;
	public MissionState state;
	public MissionReward reward;
	public int totalCount;
}

public class MissionSaveData
{
	public int missionLevel;
	public int exeCount;
	public MissionState state;
}

public class MissionData : MonoBehaviour
{
	/// <summary>
	/// Index into GameData.missionDatas and UserAllInfo.allInfo.missionDatas.
	/// </summary>
	public int missionIndex;
	public string missionName;
	public MissionType type;
	
	/// <summary>
	/// Indexes missinInfo, so it must stay below missinInfo.Length.
	/// </summary>
	public int missionLevel;
	public int exeCount;
	public MissionInfo[] missinInfo;
	
	void Start()
	{
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	/// <summary>
	/// Only Add_Up (lifetime) missions sync from GameData; others leave their fields as set in
	/// the scene.
	/// </summary>
	void Update()
	{
		if( type == MissionType.Add_Up )
		{
			missionLevel=GameData.missionDatas[missionIndex].missionLevel;
			exeCount=GameData.missionDatas[missionIndex].exeCount;
			missinInfo[missionLevel].state=GameData.missionDatas[missionIndex].state;
		}
	}
	
	public void UpdateExeCount()
	{
		Update();
		if( type == MissionType.Add_Up )
		{
			// Types with no lifetime counter here leave the stored count as it was.
			switch( missinInfo[missionLevel].type )
			{
			case MissionInfoType.PassLevel:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.passLevelCount;
				break;
			case MissionInfoType.BuyProp:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.buyPropCount;
				break;
			case MissionInfoType.UpdateMotor:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.updateMotorCount;
				break;
			case MissionInfoType.GetCoin:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.coinGetCount;
				break;
			case MissionInfoType.Roller:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.rollerCount;
				break;
			case MissionInfoType.Spiral:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.spiralCount;
				break;
			case MissionInfoType.Knocked:
				GameData.missionDatas[missionIndex].exeCount=MissionDataCollector.knockedCount;
				break;
			default:
				break;
			}
			
			// State is written to both GameData and UserAllInfo but not to player prefs here;
			// reaching totalCount marks Done, and falling back below it marks Undone.
			if( GameData.missionDatas[missionIndex].state!=MissionState.Received )
			{
				if(GameData.missionDatas[missionIndex].exeCount>=missinInfo[missionLevel].totalCount )
				{
					GameData.missionDatas[missionIndex].state=MissionState.Done;
					UserAllInfo.allInfo.missionDatas[missionIndex].state=MissionState.Done;
				}
				else
				{
					GameData.missionDatas[missionIndex].state=MissionState.Undone;
					UserAllInfo.allInfo.missionDatas[missionIndex].state=MissionState.Undone;
				}
			}
		}
	}
}
