/*
 * Handles the back key on the main menu and refreshes the menu when it becomes active. Escape is
 * ignored until the menu UI has loaded and while a guide or dialog is open. It first tries to show
 * a spree offer and quits only when none is shown. OnEnable resets the motor display and shows or
 * hides optional buttons from FunctionSwitchController.
 */
using UnityEngine;

namespace UI
{
    public class MainBoard : MonoBehaviour
    {
        public GameObject goExchangeButton;
        public GameObject goMoreButton;
        public GameObject goReviewButton;

        private void Update()
        {
            if (MenuUIManager.isLoadUIFinished && Input.GetKeyUp(KeyCode.Escape) && !GameData.isShowMenuGuide && !GameData.isShowDialog)
            {
                // When a spree dialog is shown, tryToExitGame is set instead of quitting.
                if (DynamicSpreeController.instance.ShowSpreeByPointIndex(5))
                {
                    GameData.tryToExitGame = true;
                }
                else
                {
                    SDKManager.Quit();
                }
            }
        }

        private void OnEnable()
        {
            MotorShowController.instance.resetMotors();
            MotorIndexPoints.instance.resetPoints();

            goMoreButton.SetActive(FunctionSwitchController.instance.IsShowMoreGame);
            goReviewButton.SetActive(FunctionSwitchController.instance.IsShowReview);
            goExchangeButton.SetActive(FunctionSwitchController.instance.IsShowExchange);
        }
    }
}
