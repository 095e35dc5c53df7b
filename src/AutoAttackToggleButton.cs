/*
 * Shows the shared auto-attack flag on the toggle every frame; a click flips and saves it, except
 * in the guide scene.
 */
using UnityEngine;

public class AutoAttackToggleButton : MonoBehaviour
{
	public UIToggle toggle;
	
	// Update is called once per frame
	void Update()
	{
		toggle.value = GameData.isAutoAttack;
	}
	
	void OnClick()
	{
		if (GameData.isInGuideScene)
			return;
		
		GameData.isAutoAttack = GameData.isAutoAttack ? false : true;
		CommonUtil.SetDataBool("isAutoAttack", GameData.isAutoAttack);
	}
}
