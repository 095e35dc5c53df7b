/*
 * Switches steering to button mode, persists that choice, and counts clicks in persistent storage.
 * The tips object hides once the count reaches 2, checked both at Start and after each click.
 */
using UnityEngine;

public class GravityModeButton : MonoBehaviour
{
    public GameObject tips;

    void Start()
    {
        if (GameData.clickModeButtonTimes >= 2)
        {
            tips.SetActive(false);
        }
    }

    public void OnClick()
    {
        MenuRootController.instance.ChangeCurrentType(MenuType.BUTTON_PLAY);
        GameData.isButtonMode = true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
        // Both turn flags are cleared, so no turn state set before the switch carries into the new
        // mode.
        GameData.isTurnLeft = false;
        GameData.isTurnRight = false;
        GameData.clickModeButtonTimes++;
        CommonUtil.SetDataInt("clickModeButtonTimes", GameData.clickModeButtonTimes, true);
        if (GameData.clickModeButtonTimes >= 2)
        {
            tips.SetActive(false);
        }
    }
}
