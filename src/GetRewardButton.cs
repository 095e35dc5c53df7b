/*
 * Requests the competition reward from the server after a connectivity check. A failed request
 * shows the timeout dialog; success has no handling here.
 */
using UnityEngine;

public class GetRewardButton : MonoBehaviour
{

	void OnClick()
	{
        if(!Interface.isNetworkConnected()){
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        Interface.GetCompetitionReward(true, (ondone) =>
        {
            if(!ondone){
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
	}

}
