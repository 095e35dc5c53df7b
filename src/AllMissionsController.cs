/*
 * Refreshes every mission and points the mission list's scroll bar at a finished mission.
 * DoneCount records the last finished lifetime mission or flags a finished daily one, and the next
 * OnEnable uses that once and clears it. The static instance exists only after Init runs.
 */
using UnityEngine;

public class AllMissionsController : MonoBehaviour {

	public static AllMissionsController instance;
	
	public MissionData[] addUpMissions;
	public DailyMissions dailyMissions;

	public UIScrollBar barMission;

	private bool isDailyMission=false;
	
	void OnEnable()
	{
		// A finished daily mission found by DoneCount wins over a lifetime one and sends the bar
		// back to its start; both branches clear the flags, so each result acts once.
		if(isDailyMission==true)
		{
			barMission.value=0;
			isDailyMission=false;
			doneMissionIndex=-1;
		}
		else if(doneMissionIndex>=0)
		{
			// Bar value is the finished mission's parent x divided by 2790; the index comes from
			// GameData.missionDatas and is used directly on addUpMissions.
			barMission.value=addUpMissions[doneMissionIndex].transform.parent.localPosition.x/ 2790f;
			isDailyMission=false;
			doneMissionIndex=-1;
		}
	}

	public void Init()
	{
		instance = this;
	}

	public void UpdateAllMissions()
	{
		for (int i = 0; i < addUpMissions.Length; i++) {
			addUpMissions [i].UpdateExeCount();
		}	
		dailyMissions.UpdateExeCount ();
	}

	private int doneMissionIndex=-1;
	public int DoneCount()
	{
		int doneCount = 0;
		for (int i = 0; i < GameData.missionCount; i++) {
			if( GameData.missionDatas[i].state == MissionState.Done )
			{
				doneCount ++;
				// Later matches overwrite, so the highest finished index is kept.
				doneMissionIndex=i;
			}
		}
		
		for (int i = 0; i < GameData.dailyMissionCount; i++) {
			if( GameData.dailyMissionDatas[i].missionData.state == MissionState.Done )
			{
				doneCount ++;
				isDailyMission=true;
			}
		}
		return doneCount;
	}

	[ContextMenu("Fix Reward Rate")]
	public void GenRewardRate()
	{
		foreach (MissionData data in addUpMissions) {
			foreach (MissionInfo info in data.missinInfo) {
				if(info.reward.type==MissionRewardType.Diamond)
				{
					// The cast truncates: 7 coins at rate 0.3 gives 2.
					info.reward.rewardCount=(int)(info.reward.rewardCount*rewardDiamondRate);
				}
				else if(info.reward.type==MissionRewardType.Coin)
				{
					info.reward.rewardCount=(int)(info.reward.rewardCount*rewardCoinRate);
				}
			}
		}

		// Rates return to 1 so running the menu item again doesn't scale the rewards twice.
		rewardDiamondRate=1f;
		rewardCoinRate=1f;
	}
	
	public float rewardDiamondRate=1f;
	public float rewardCoinRate=1f;

}
