/*
 * Clicking opens the ExchangeInput dialog through the shared dialog root controller.
 */
using UnityEngine;

public class ExchangeButton : MonoBehaviour 
{
    private void OnClick()
    {
        DialogRootController.instance.ShowDialog(DialogType.ExchangeInput);
    }
}
