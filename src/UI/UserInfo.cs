/*
 * Refreshes the header every frame: the head icon, the nickname and the player level. UIInfo
 * derives the level from the user's exe value, and it is shown as "Lv." followed by the number.
 */
using UnityEngine;

namespace UI{
public class UserInfo : MonoBehaviour {
	
	public UISprite Picture;

	public UILabel Nickname;

	public UILabel Level;

	void OnEnable () {
		UpdateInfo();
	}
	
	void Update () {
		UpdateInfo();
	}

	void UpdateInfo(){
		Picture.spriteName = UIInfo.GetHeadIconName(UserAllInfo.allInfo.iconID);
		Nickname.text = UIInfo.GetNickName();
		Level.text = "Lv." + UIInfo.GetUserLevelByExe(UserAllInfo.allInfo.exe).ToString();
	}
}
}
