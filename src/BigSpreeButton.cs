/*
 * Clicking opens the BigSpree dialog through the shared dialog root controller.
 */
using UnityEngine;

public class BigSpreeButton : MonoBehaviour 
{
    public void OnClick()
	{
        DialogRootController.instance.ShowDialog(DialogType.BigSpree);
    }
}
