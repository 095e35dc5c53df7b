/*
 * The hire button for the motor selected in the garage. OnEnable shows the hire cost's icon and
 * label. A click pays hiredCost, and the callback runs CostSuccess. CostSuccess logs the purchase
 * and sends the server the new gold balance, the motor index, and the incremented hire count. It
 * also records the gold spent for events.
 */
using UnityEngine;

namespace UI
{
    public class HireMotorButton : MonoBehaviour
    {
        public UISprite costIcon;
        public UILabel costLabel;

        private MotorData motorData;

        void OnEnable()
        {
            UpdateInfo();
        }

        public void OnClick()
        {
            HireMotor();
        }

        private void UpdateInfo()
        {
            motorData = MotorShowController.instance.SelectedMotor();
            motorData.hiredCost.UpdateIcon(costIcon);
            motorData.hiredCost.UpdateLabel(costLabel);
        }

        public void HireMotor()
        {
            // The motor is read again at click time, so the hire applies to the current selection
            // even if it changed since OnEnable.
            motorData = MotorShowController.instance.SelectedMotor();
            TalkingDataAnalytics.SetEvent("Button_Click_HireMotor_" + motorData.motorType.ToString());
            motorData.hiredCost.Cost(gameObject, (result) =>
            {
                CostSuccess();
            });
        }

        public void CostSuccess()
        {
            TalkingDataAnalytics.ItemPurchase("租用摩托:" + motorData.motorName, 1, motorData.hiredCost);
            // Gold is read from local storage with a default of 500, and the balance sent is gold
            // minus the cost: 500 − 120 = 380. The local gold count itself is not changed here.
            GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
            Interface.MotorHired(GameData.goldCount - motorData.hiredCost.value, motorData.motorIndex, GameData.motorDatas[motorData.motorIndex].hiredTimes + 1, (isSuccess) =>
            {
                // The sound and garage refresh run whatever isSuccess is.
                SoundManager.instance.PlayBuySuccess();
                StartBoard.instance.UpdateGarageBoard();
            });
            // This runs right after the request is sent, not in its callback, so the spend is
            // recorded whatever the server replies.
            EventController.instance.CollectDataByType(EventContentType.AddUpCostGold, motorData.hiredCost.value);
        }

    }

}
