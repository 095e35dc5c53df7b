/*
 * User center screen. On enable it fills its labels from game data: the unlocked car count, the
 * star total, the level completion percent, a mission count and the account name. The remaining
 * public methods are button handlers that open dialogs or the options menu, log out, or exit.
 */
using UnityEngine;

namespace UI{
public class UserCenterController : MonoBehaviour {

	public UILabel labCarCount;

	public UILabel labStarCount;

	public UILabel labMissionFinishedCount;
	
	public UILabel labAccountID;

	public UILabel labLevelFinishedPercent;
	
	public UISlider LevelFinishedPercentSlider;

	void OnEnable () {
		UpdateCompetitionProcess();
	}
	
	public void EditPicture(){
		DialogRootController.instance.ShowDialog(DialogType.EditUserPicture);
	}

	public void EditNickname(){
		DialogRootController.instance.ShowDialog(DialogType.EditUserNickname);
	}

	public void EnterOption(){
		MenuRootController.instance.ShowMenu(MenuType.OPTION);
	}

	public void ExitGame(){
		// If showing the spree at point index 5 returns true, exiting is postponed by setting
		// tryToExitGame. Otherwise the game quits through SDKManager.
		if(DynamicSpreeController.instance.ShowSpreeByPointIndex(5)){
			GameData.tryToExitGame = true;
		}else{
			SDKManager.Quit();
		}
	}

	public void ShowLogout(){
		DialogRootController.instance.ShowDialog(DialogType.LogoutConfirmDialog);
	}
	
	public void Logout(){
		AccountLoginController.instance.DoLogout();
	}
	
	void UpdateCompetitionProcess(){
		UpdateCarCount();
		UpdateStarCount();
		UpdateLevelFinishPercent();
		UpdateMissionFinishedCount();
		UpdateAccountID();
	}
	
	void UpdateCarCount(){
		int carCount = 0;
		foreach (GameObject unit in MotorShowController.instance.BackupMotors)
		{
			// Every backup motor must carry a MotorData component; a car counts once it is not
			// locked.
			if(!unit.GetComponent<MotorData>().isLock){
				carCount++;
			}
		}
		labCarCount.text = carCount.ToString();
	}

	void UpdateStarCount(){
		labStarCount.text = GameData.allStarCount.ToString();
	}

	void UpdateLevelFinishPercent(){
		// The counts are floats so the division keeps its fraction. For example, 7 finished out of
		// 20 gives "35 %" and a slider value of 0.35.
		float levelCount = 0;
		float levelFinishedCount = 0;
		foreach(SeasonSaveData season in GameData.seasonDatas){
			foreach(LevelSaveData level in season.levelDatas){
				levelCount++;
				// A level counts as finished once isNew is false.
				if(!level.isNew){
					levelFinishedCount++;
				}
			}
		}
		labLevelFinishedPercent.text = Mathf.FloorToInt(levelFinishedCount/levelCount * 100) + " %";
		LevelFinishedPercentSlider.value = levelFinishedCount/levelCount;
	}

	void UpdateMissionFinishedCount(){
		int missionCount = 0;
		foreach(MissionSaveData data in GameData.missionDatas){
			// Each mission adds its missionLevel, plus one more when it is Done or Received. For
			// example, missionLevel 2 in state Done adds 3.
			missionCount = missionCount + data.missionLevel;
			if(data.state.Equals(MissionState.Done) || data.state.Equals(MissionState.Received)){
				missionCount++;
			}
		}
		labMissionFinishedCount.text = missionCount.ToString();
	}

	void UpdateAccountID(){
		labAccountID.text = UserAllInfo.allInfo.username;
	}
}
}
