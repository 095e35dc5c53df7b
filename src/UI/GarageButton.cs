/*
 * Clears the selected level and then opens the garage menu.
 */
using UnityEngine;

namespace UI
{
    public class GarageButton : MonoBehaviour
    {

        void OnClick()
        {
            GameData.selectedLevel = null;
            MenuRootController.instance.ShowMenu(MenuType.GARAGE);
        }

    }

}
