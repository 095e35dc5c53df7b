/*
 * Each frame, keeps a toggle in step with the shared shock flag. On click, it flips the flag and
 * saves it.
 */
using UnityEngine;

public class ShockToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = GameData.isShockOpened;
    }

    void OnClick()
    {
        GameData.isShockOpened = GameData.isShockOpened ? false : true;
        CommonUtil.SetDataBool("isShockOpened", GameData.isShockOpened);
    }
}
