/*
 * Sets the top bar's title from the current menu type each time the object is enabled. The PROP
 * and MATCH_PALYER menus take their title from the selected level's type instead. A menu type or
 * level type that is not listed leaves the previous text in place.
 */
using UnityEngine;

public class TypeInfoController : MonoBehaviour {

	public UILabel typeInfo;

	/// <summary>
	/// These are public, so values set in the inspector replace these defaults.
	/// </summary>
	public string en_userCenter = "User Center";
	public string en_weaponSelect = "Select Weapon";
	public string en_task = "Task";
	public string en_shop = "Store";
	public string en_snatch = "Snatch";
	public string en_stageMode = "Stage Mode";
	public string en_competitionMode = "Competition Mode";
	public string en_multiRacing = "MultiRacing";
	public string en_multiKnockout = "MultiKnockout";
	public string en_multiplayer = "MultiPlayer";
	
	void OnEnable () {
		switch(MenuRootController.instance.currentType()){
		case MenuType.USER_CENTER:
			typeInfo.text = en_userCenter;
			break;
		case MenuType.WEAPON:
			typeInfo.text = en_weaponSelect;
			break;
		case MenuType.MISSION:
			typeInfo.text = en_task;
			break;
		case MenuType.STORE:
			typeInfo.text = en_shop;
			break;
		case MenuType.LEVEL:
			typeInfo.text = en_stageMode;
			break;
		case MenuType.LOTTERY:
			typeInfo.text = en_snatch;
			break;
		case MenuType.PROP:
			// GameData.selectedLevel must be set before the PROP menu opens. Classic, Knockout and
			// Fence levels all count as stage mode here.
			switch(GameData.selectedLevel.levelType){
			case LevelType.Classic:
			case LevelType.Knockout:
			case LevelType.Fence:
				typeInfo.text = en_stageMode;
				break;
			case LevelType.CompetitionClassic:
			case LevelType.CompetitionFence:
				typeInfo.text = en_competitionMode;
				break;
			case LevelType.MultiplayerClassic:
				typeInfo.text = en_multiRacing;
				break;
			case LevelType.MultiplayerKnockout:
				typeInfo.text = en_multiKnockout;
				break;
			}
			break;
		case MenuType.COMPETITIONSUMMARY:
		case MenuType.COMPETITIONDETAILS:
		case MenuType.COMPETITIONLIST:
			typeInfo.text = en_competitionMode;
			break;
		case MenuType.MUILTY_PLAYER:
			typeInfo.text = en_multiplayer;
			break;
		case MenuType.MATCH_PALYER:
			// Only the two multiplayer level types change the title here; any other type keeps the
			// old text.
			switch(GameData.selectedLevel.levelType){
			case LevelType.MultiplayerClassic:
				typeInfo.text = en_multiRacing;
				break;
			case LevelType.MultiplayerKnockout:
				typeInfo.text = en_multiKnockout;
				break;
			}
			break;
		default:
			break;
		}
	}
}
