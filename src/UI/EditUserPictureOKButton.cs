/*
 * On click, reloads the diamond balance (default 20) and sends it to Interface.ChangeIcon with the
 * chosen icon id, without a callback.
 */
using UnityEngine;

namespace UI{
public class EditUserPictureOKButton : MonoBehaviour {

	void OnClick () {
		GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount",20);
		Interface.ChangeIcon(GameData.diamondCount,UserAllInfo.allInfo.iconID, null);
	}
}
}
