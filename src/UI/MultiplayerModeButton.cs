/*
 * Starts a classic or knockout multiplayer game, depending on the configured LevelType, after
 * logging a click event that includes the type name.
 */
using UnityEngine;

namespace UI
{
    public class MultiplayerModeButton : MonoBehaviour
    {
        public LevelType type;

        void OnClick()
        {
            TalkingDataAnalytics.SetEvent("Button_Click_Mode_" + type.ToString());
            // Any other type only logs the event.
            switch (type)
            {
                case LevelType.MultiplayerClassic:
                    MuiltyplayerController.instance.StartClassicGame();
                    break;
                case LevelType.MultiplayerKnockout:
                    MuiltyplayerController.instance.StartKnockoutGame();
                    break;
            }
        }

    }

}
