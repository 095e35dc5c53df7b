/*
 * Enables the upgrade button and its tip only when the selected motor is unlocked, and greys the
 * text otherwise. On click it opens the motor upgrade menu. If the menu guide is showing, it moves
 * the guide to the upgrade step.
 */
using UnityEngine;

namespace UI
{
    public class UpdateMotorButton : MonoBehaviour
    {
        public UIButton uiButton;
        public UISprite sprText;
        public GameObject goTip;

        void OnEnable()
        {
            // The state is set only on enable, so the selected motor's lock is read when the
            // button appears.
            uiButton.isEnabled = !MotorShowController.instance.SelectedMotor().isLock;
            sprText.color = uiButton.isEnabled ? Color.white : GameData.GrayedColor;
            goTip.SetActive(!MotorShowController.instance.SelectedMotor().isLock);
        }

        void OnClick()
        {
            MenuRootController.instance.ShowMenu(MenuType.MOTOR_UPDATE);
            if (GameData.isShowMenuGuide)
            {
                GuideExeMessage.instance.CloseGuide();
                GuideExeMessage.instance.ShowGuide(GuideType.UPDATE_MOTOR);
            }
        }
    }
}
