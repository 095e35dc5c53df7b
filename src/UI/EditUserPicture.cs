/*
 * One selectable head icon. Its sprite name is built from iconId, and clicking it stores that id
 * as the user's icon. The selected tag is refreshed every frame, so only the icon matching the
 * stored id shows it.
 */
using UnityEngine;

namespace UI{
public class EditUserPicture : MonoBehaviour {

	public GameObject goSelectedTag;

	public UISprite sprIcon;

	public int iconId;

	void Start () {
		sprIcon.spriteName = "Icon_Head_" + iconId;
	}
	
	void OnEnable () {
		UpdateInfo();
	}
	
	void Update () {
		UpdateInfo();
	}

	void UpdateInfo(){
		goSelectedTag.SetActive(UserAllInfo.allInfo.iconID == iconId);
	}
	
	void OnClick () {
		UserAllInfo.allInfo.iconID = iconId;
	}
}
}
