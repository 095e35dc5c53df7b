/*
 * Advances the menu flow by one step, choosing the next menu from the current one. From the garage
 * or motor upgrade menu it goes to level selection if no level is chosen yet, and to props
 * otherwise. From level info it goes to props or the garage. From props it starts either
 * multiplayer matching or single-player loading. Other menus ignore the click.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
    void OnClick()
    {
        switch (MenuRootController.instance.currentType())
        {
            case MenuType.GARAGE:
            case MenuType.MOTOR_UPDATE:
                // Without a selected level, the flow goes to level selection before props.
                if (GameData.selectedLevel == null)
                {
                    MenuRootController.instance.ShowMenu(MenuType.LEVEL);
                }
                else
                {
                    MenuRootController.instance.ShowMenu(MenuType.PROP);
                }
                break;
            case MenuType.LEVEL_INFO:
                {
                    // If the controller already holds a garage menu, the garage step is skipped
                    // and props open directly.
                    if (MenuRootController.instance.ContainMenuType(MenuType.GARAGE))
                    {
                        MenuRootController.instance.ShowMenu(MenuType.PROP);
                    }
                    else
                    {
                        MenuRootController.instance.ShowMenu(MenuType.GARAGE);
                    }
                }
                break;
            case MenuType.PROP:
                {
                    GameData.isInGuideScene = false;
                    // This step requires GameData.selectedLevel to be set, because its level type
                    // picks the path.
                    switch (GameData.selectedLevel.levelType)
                    {
                        case LevelType.MultiplayerClassic:
                        case LevelType.MultiplayerKnockout:
                            // Multiplayer levels need a network connection to reach the matching
                            // menu.
                            if (Interface.isNetworkConnected())
                            {
                                MenuRootController.instance.ShowMenu(MenuType.MATCH_PALYER);
                            }
                            else
                            {
                                DialogRootController.instance.ShowDialog(DialogType.NoConnection);
                            }
                            break;
                        default:
                            // When the spree call for point index 2 returns true, tryToStartGame
                            // is set instead of opening the loading menu.
                            if (UI.DynamicSpreeController.instance.ShowSpreeByPointIndex(2))
                            {
                                GameData.tryToStartGame = true;
                            }
                            else
                            {
                                MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
                            }

                            break;
                    }
                }
                break;

            default:
                break;
        }
    }
}
