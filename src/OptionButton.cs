/*
 * Opens the in-game options menu once a game has started, and otherwise the ordinary options menu,
 * through the assigned root controller.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour
{
    public MenuRootController rootController;

    void OnClick()
    {
        if (GameData.isStartToPlay)
        {
            rootController.ShowMenu(MenuType.GAME_OPTION);
        }
        else
        {
            rootController.ShowMenu(MenuType.OPTION);
        }
    }
}
