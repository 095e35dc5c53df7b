/*
 * Handles a click by calling MenuRootController's BackMenu(false) and then showing the
 * MATCH_PALYER menu.
 */
using UnityEngine;
using UI;

namespace UI
{
    public class ChangeRoomButton : MonoBehaviour
    {
        void OnClick()
        {
            MenuRootController.instance.BackMenu(false);
            MenuRootController.instance.ShowMenu(MenuType.MATCH_PALYER);
        }
    }
}
