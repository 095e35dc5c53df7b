/*
 * Toggles menu music, persists isMusicPaused, and shows the inverse of that flag on the toggle
 * every frame.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour
{
    public UIToggle toggle;

    void Update()
    {
        toggle.value = !GameData.isMusicPaused;
    }

    void OnClick()
    {
        GameData.isMusicPaused = GameData.isMusicPaused ? false : true;
        CommonUtil.SetDataBool("isMusicPaused", GameData.isMusicPaused);

        // Menu music is paused or resumed right away only outside play. During play, only the flag
        // changes.
        if (!GameData.isStartToPlay)
        {
            if (GameData.isMusicPaused)
            {
                SoundManager.instance.PauseMenuBackGroundMusic();
            }
            else
            {
                SoundManager.instance.ResumeMenuBackGroundMusic();
            }
        }
    }
}
