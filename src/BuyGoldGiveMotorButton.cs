/*
 * Opens the promo bundle that contains the selected motor, or a coming-soon dialog when no bundle
 * includes it.
 */
using UnityEngine;
using UI;

public class BuyGoldGiveMotorButton : MonoBehaviour
{
    void OnClick()
    {
        if (DynamicSpreeController.instance.isSpreeContainMotor(MotorShowController.instance.SelectedMotor().motorIndex))
        {
            DynamicSpreeController.instance.ShowSpreeByMotor(MotorShowController.instance.SelectedMotor().motorIndex);
        }
        else
        {
            DialogRootController.instance.ShowDialog(DialogType.DiamondPromoComingSoon);
        }
    }
}
