/*
 * Opens the level selection menu when clicked.
 */
using UnityEngine;

namespace UI
{
    public class NormalModeButton : MonoBehaviour
    {
        void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.LEVEL);
        }
    }
}
