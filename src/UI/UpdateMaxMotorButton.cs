/*
 * Opens the motor upgrade menu on click, and does nothing when that menu is already current.
 */
using UnityEngine;

namespace UI
{
    public class UpdateMaxMotorButton : MonoBehaviour
    {
        void OnClick()
        {
            if (MenuRootController.instance.currentType() == MenuType.MOTOR_UPDATE)
            {
                return;
            }
            MenuRootController.instance.ShowMenu(MenuType.MOTOR_UPDATE);
        }
    }
}
