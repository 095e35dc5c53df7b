/*
 * Fetches the phone and address data from the server, then opens the competition reward exchange
 * dialog. With no network or a failed fetch it shows the no-connection or timeout dialog instead.
 */
using UnityEngine;

public class ExchangeCompetitionRewardButton : MonoBehaviour
{
    void OnClick()
    {
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        
        Interface.GetTelAndAddress(true, delegate(bool getTelAndAddress) {
            if (getTelAndAddress)
            {
                DialogRootController.instance.ShowDialog(DialogType.ExchangeCompetitionReward);
            }
            else
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }
}
