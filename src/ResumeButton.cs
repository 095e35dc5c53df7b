/*
 * Resumes play on click. When the pause menu is current, it first logs a failed level to
 * analytics.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour
{
    public void OnClick()
    {
        if (MenuRootController.instance.currentType() == MenuType.PAUSE)
        {
            TalkingDataAnalytics.FailLevel(GameData.selectedLevel, true);
        }
        PlayExeMessage.instance.ResumeGame();
    }
}
