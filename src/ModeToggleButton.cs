/*
 * A toggle that flips button-mode steering and persists the choice. Update copies
 * GameData.isButtonMode into the toggle every frame.
 */
using UnityEngine;

public class ModeToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = GameData.isButtonMode;
    }

    void OnClick()
    {
        // Clicks are ignored during the guide scene, so the mode stays fixed there.
        if (GameData.isInGuideScene)
            return;
        GameData.isButtonMode = GameData.isButtonMode ? false : true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
    }
}
