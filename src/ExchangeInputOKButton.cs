/*
 * Redeems a typed exchange code. After checking the network and stripping spaces it posts the
 * code. The callback turns the result into a timeout dialog, a reward grant or an error label. The
 * error label is cleared on every enable.
 */
using UnityEngine;
using System.Collections;

public class ExchangeInputOKButton : MonoBehaviour
{
    public UIInput exchangeCode;
    public UILabel labError;

    void OnEnable()
    {
        labError.text = string.Empty;
    }

    void OnClick()
    {
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        // Spaces are removed and written back into the input, so input of only spaces sends
        // nothing.
        exchangeCode.value = exchangeCode.value.Replace(" ", string.Empty);
        if (exchangeCode.value.Length <= 0)
        {
            return;
        }
        Interface.PostExchangeCode(true, exchangeCode.value, delegate(int code) {
            switch (code)
            {
                case -1:
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
                    break;
                case 10000:
                    labError.text = string.Empty;
                    // The display list is built before the rewards are stored locally; both read
                    // exchangeRewardsArray, indexed by reward type.
                    setArrayList();
                    for (int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++)
                    {
                        CommonUtil.setLocalRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i]);
                    }
                    DialogRootController.instance.CloseDialog();
                    DialogRootController.instance.ShowDialog(DialogType.ExchangeReward);
                    break;
                case 10018:
                    labError.text = "The code has been used!";
                    break;
                default:
                    labError.text = "Error code!";
                    break;
            }
        });
    }

    private void setArrayList()
    {
        CompetitionController.instance.exchangeRewards = new System.Collections.ArrayList();
        for (int i = 0; i < CompetitionController.instance.exchangeRewardsArray.Length; i++ )
        {
            if(CompetitionController.instance.exchangeRewardsArray[i] > 0)
            {
                // Each entry is the type index in lowercase hex followed by the reward text, so
                // type 10 starts with a. Types with an amount of zero or less are left out.
                CompetitionController.instance.exchangeRewards.Add( (i.ToString("x") + CommonUtil.getRewardByType(i, CompetitionController.instance.exchangeRewardsArray[i])));
            }
        }
    }
}
