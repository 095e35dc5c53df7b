/*
 * Each time it is enabled, turns restart on for single-player, guide and competition levels and
 * off for multiplayer levels. On click it restarts the game. When the pause menu is current, it
 * first logs a failed level to analytics.
 */
using UnityEngine;
namespace UI
{
    public class RestartButton : MonoBehaviour
    {
        public UIButton btnButton;

        public void OnEnable()
        {
            switch (GameData.selectedLevel.levelType)
            {
                case LevelType.Classic:
                case LevelType.Knockout:
                case LevelType.Fence:
                case LevelType.Guide:
                case LevelType.CompetitionClassic:
                case LevelType.CompetitionFence:
                    btnButton.isEnabled = true;
                    break;
                case LevelType.MultiplayerClassic:
                case LevelType.MultiplayerKnockout:
                    btnButton.isEnabled = false;
                    break;
                // Any other level type only logs an error and leaves the button state unchanged.
                default:
                    Debug.LogError("Level Type Error!");
                    break;
            }
        }

        public void OnClick()
        {
            if (MenuRootController.instance.currentType() == MenuType.PAUSE)
            {
                TalkingDataAnalytics.FailLevel(GameData.selectedLevel, true);
            }
            PlayExeMessage.instance.RestartGame();
        }
    }
}
