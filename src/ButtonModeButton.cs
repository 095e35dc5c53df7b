/*
 * Opens the play menu with button mode off and saves that choice. It also counts and saves clicks,
 * so the tips hide from the second click onward, on later starts too.
 */
using UnityEngine;

public class ButtonModeButton : MonoBehaviour
{
	public GameObject tips;
	
	void Start()
	{
		if (GameData.clickModeButtonTimes >= 2)
			tips.SetActive(false);
	}
	
    public void OnClick()
    {
        MenuRootController.instance.ChangeCurrentType(MenuType.PLAY);
        GameData.isButtonMode = false;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
		
		GameData.clickModeButtonTimes ++;
		CommonUtil.SetDataInt("clickModeButtonTimes",GameData.clickModeButtonTimes, true);
		if (GameData.clickModeButtonTimes >= 2)
			tips.SetActive(false);
    }
}
