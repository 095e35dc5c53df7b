/*
 * The toggle shows effects as on while they are not paused, refreshed each frame; a click flips
 * and saves the paused flag.
 */
using UnityEngine;

public class EffectToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    // Update is called once per frame
    void Update()
    {
        toggle.value = !GameData.isEffectPaused;
    }

    void OnClick()
    {
        GameData.isEffectPaused = GameData.isEffectPaused ? false : true;
        CommonUtil.SetDataBool("isEffectPaused", GameData.isEffectPaused);
    }
}
