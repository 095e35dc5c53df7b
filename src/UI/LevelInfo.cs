/*
 * Fills the level detail board from GameData.selectedLevel each time it is enabled: name, type,
 * goal, best record, rival count and map. It then sets per-type laps and rank text, the star icons
 * and the visible buttons. UpdateBoard picks the layout from the current menu. LEVEL_INFO shows
 * task info and either the start or the unlock button, by lock state. START_LOAD shows tips and
 * the loading view. ShowUnLockAnimation shrinks the lock icon over one second, then
 * FinishAnimation ends the unlock button's animation and redraws the board.
 */
using UnityEngine;

namespace UI{
	public class LevelInfo : MonoBehaviour {
		public UILabel labLevelName;
		public UILabel labLevelType;
		public UILabel labLevelGoal;
		public UILabel labPlayerNum;
		public UILabel labLevelOther;
		public UILabel labRecordTime;
		
		public UILabel labStarInfo;
		public UISprite sprLevelMap;
		
		public UISprite[] sprStarIcons;

		public GameObject goGuideInfo;
		public GameObject goTipInfo;
		public GameObject goTaskInfo;
		public GameObject goStars;
		public GameObject goRecordInfo;
		
		public GameObject goStartButton;
		public GameObject goLevelLoad;
		public GameObject goLockIcon;
		public GameObject goLockTag;
		public UnLockLevelButton unLockLevelButton;
		private LevelData levelData;
		
		void OnEnable(){
			UpdateLevelInfo();
		}
		
		void UpdateLevelInfo(){
			// Cached so UpdateStarIcons reads the same level.
			levelData = GameData.selectedLevel;
			
			labLevelName.text = levelData.levelName;
			labLevelType.text = UIInfo.GetLevelType_en_Name(levelData.levelType);
			labLevelGoal.text = UIInfo.GetLevelGoalDesc(levelData.levelType);
            
			// A record of 0 or less leaves the label empty.
			labRecordTime.text =  levelData.recordTime>0 ? ("[A3A3A3]Best Record[-] [FFFF00]"+CommonUtil.GetFormatTime(levelData.recordTime)+"[-]") : string.Empty;
			// GetPlayerCount chooses the rival count by device tier.
			labPlayerNum.text = "[A3A3A3]Rivals: [-] [FFFF00]"+levelData.GetPlayerCount()+"[-]";
			sprLevelMap.spriteName = levelData.levelMap;
			
            // A level type not listed below leaves the labels and panels as they were.
            switch (levelData.levelType)
            {
                case LevelType.Classic:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);

                    labLevelOther.text = "[A3A3A3]Laps: [-] [FFFF00]" + levelData.lapCount+ "[-]";
                    // Ranks outside 1 to 3 leave the text empty.
                    labStarInfo.text = levelData.playerRank <= 0 || levelData.playerRank > 3 ? string.Empty : "Rank "+levelData.playerRank;
                    
                    goStars.SetActive(true);
					break;
				case LevelType.Fence:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);

                    labLevelOther.text = "[A3A3A3]Laps: [-] [FFFF00]" + levelData.lapCount+ "[-]";
					labStarInfo.text = string.Empty;
					// Appends one "Rank n time " entry per positionTimes value, each ending in a
					// space.
					for(int i=0; i<levelData.positionTimes.Length; i++){
						labStarInfo.text += "Rank " + (i+1) + " " + CommonUtil.GetFormatTime(levelData.positionTimes[i]) + " ";
					}
					
					goStars.SetActive(true);
					break;
				case LevelType.Knockout:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);
					
					labLevelOther.text = string.Empty;
					labStarInfo.text = levelData.playerRank <= 0 || levelData.playerRank > 3 ? string.Empty : "Rank "+levelData.playerRank;

					goStars.SetActive(true);
					break;
				// Guide levels show the guide panel instead of the record panel, and hide the
				// stars.
				case LevelType.Guide:
                    goGuideInfo.SetActive(true);
                    goRecordInfo.SetActive(false);

                    labLevelOther.text = string.Empty;
					labStarInfo.text = string.Empty;
					
					goStars.SetActive(false);
					break;
                // Both competition types share one layout with laps shown and no stars.
                case LevelType.CompetitionClassic:
                case LevelType.CompetitionFence:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);

					labLevelOther.text = "[A3A3A3]Laps: [-] [FFFF00]" + levelData.lapCount+ "[-]";
					labStarInfo.text = string.Empty;
					
					goStars.SetActive(false);
					break;
				case LevelType.MultiplayerClassic:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);
					
					labLevelOther.text = "[A3A3A3]Laps: [-] [FFFF00]" + levelData.lapCount+ "[-]";
					labStarInfo.text = string.Empty;
					
					goStars.SetActive(false);
					break;
				case LevelType.MultiplayerKnockout:
                    goGuideInfo.SetActive(false);
                    goRecordInfo.SetActive(true);

                    labLevelOther.text = string.Empty;
					labStarInfo.text = string.Empty;
					
					goStars.SetActive(false);
					break; 
			} 
			
			UpdateStarIcons();
			UpdateBoard();
		}
		
		void UpdateStarIcons(){
			for(int i=0; i<sprStarIcons.Length; i++){ 
				// Rank r fills icons 0 through length - r. With three icons, rank 1 fills all
				// three, rank 3 fills only icon 0, and rank 0 fills none.
				if( levelData.playerRank > 0 &&  i <= (sprStarIcons.Length - levelData.playerRank) )
					sprStarIcons[i].color = Color.white; 
				else
					sprStarIcons[i].color = GameData.GrayedColor;
			}
		}
		
		void UpdateBoard(){
			// Other menu types leave the board unchanged.
			switch(MenuRootController.instance.currentType()){
				case MenuType.LEVEL_INFO:
					goTipInfo.SetActive(false);
					goTaskInfo.SetActive(true);
					
					// The scale is reset so a lock icon shrunk by an earlier animation shows at
					// full size again.
					goLockIcon.transform.localScale = Vector3.one;
					goLockTag.SetActive(GameData.selectedLevel.isLock);
					goStartButton.SetActive(!GameData.selectedLevel.isLock);
					unLockLevelButton.gameObject.SetActive(GameData.selectedLevel.isLock);
					
					goLevelLoad.SetActive(false);
					break;
					
				case MenuType.START_LOAD:
					// Loading hides the lock tag and both buttons whatever the lock state.
					goLockTag.SetActive(false);
					goTipInfo.SetActive(true);
					goTaskInfo.SetActive(false);

					goStartButton.SetActive(false);
					unLockLevelButton.gameObject.SetActive(false);

					goLevelLoad.SetActive(true);
					break;
				
			}
		}
		
		public void ShowUnLockAnimation()
		{
			goLockIcon.transform.localScale = Vector3.one;
			iTween.ScaleTo(goLockIcon, iTween.Hash("x", 0.01f, "y", 0.01f, 
				"time", 1f,
				"islocal", true,
				"ignoretimescale", true));
			
			// One second matches the shrink time, so FinishAnimation runs as the shrink ends.
			Invoke("FinishAnimation", 1f);
		}
		
		public void FinishAnimation()
		{
			unLockLevelButton.EndAnimation();
			// Redraws the board from GameData.selectedLevel.isLock. In LEVEL_INFO this also resets
			// the lock icon to full scale.
			UpdateBoard();
		}
	
	}
}
