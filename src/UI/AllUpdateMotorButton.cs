/*
 * Buys a full upgrade of all units on the selected motor. On enable it shows the price. A click
 * queues the purchase, records an event and starts the cost. The cost's callback applies the
 * upgrades, plays glow and sound, shows success and refreshes the upgrade board.
 */
using UnityEngine;

namespace UI
{
    public class AllUpdateMotorButton : MonoBehaviour
    {
        public UILabel costLabel;
        public UISprite costIcon;
        
        private MotorData motorData;

        private void OnEnable()
        {
            UpdateInfo();
        }

        private void UpdateInfo()
        {
            // motorData is taken only on enable, so a click charges the motor that was selected
            // when the button was last enabled.
            motorData = MotorShowController.instance.SelectedMotor();
            
			motorData.allUpdateCost.UpdateIcon(costIcon);
			motorData.allUpdateCost.UpdateLabel(costLabel);
        }

        public void OnClick()
        {
			TalkingDataAnalytics.SetEvent( "Button_Click_AllUpdateMotor");
			
            DiamondBuyQueue.instance.AddAllUpdateUnit(motorData.allUpdateCost.value, this);
            motorData.allUpdateCost.Cost(gameObject, delegate(bool result)
               {
                   CostSuccess();
               }
            );
        }

        public void CostSuccess()
        {
			TalkingDataAnalytics.ItemPurchase("一键升满" + motorData.motorIndex, 1, motorData.allUpdateCost);
			
            motorData.updateAllUnits();

            MotorShowController.instance.ShowUpdateGlow();
            SoundManager.instance.PlayUpGrade();

            motorData.allUpdateCost.ShowSuccess();
            StartBoard.instance.UpdateMotorUpdateBoard();
			
			TalkingDataAnalytics.ItemUse("一键升满" + motorData.motorIndex);
		}
    }
}
