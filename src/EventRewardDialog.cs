using System.Collections.Generic;
using UnityEngine;
using UI;

/// <summary>
/// Claims the award of a reached event goal from the server, gives it and shows it.
/// </summary>
public class EventRewardDialog : MonoBehaviour
{
    public static EventRewardDialog instance;

    public UILabel labReward;

    public void Init()
    {
        instance = this;
    }

    /// <summary>
    /// The server is told the event, the goal and the new totals; the award is given only after
    /// its answer.
    /// </summary>
    public void ReceiveReward(EventContent content, EventContentItemShow item)
    {
        if (!Interface.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            item.UpdateInfo(content);
            return;
        }
        Dictionary<string, int> rewardInfo = new Dictionary<string, int>();
        rewardInfo.Add("id", content.eventId);
        rewardInfo.Add("content", content.id);
        for (int i = 0; i < content.award.Length; i++)
        {
            LotteryController.AddAwardInfo(rewardInfo, content.award[i][0], content.award[i][1]);
        }
        Interface.GetEventReward(rewardInfo, (isSuccess) =>
        {
            if (!isSuccess)
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
                item.UpdateInfo(content);
                return;
            }
            content.received = true;
            labReward.text = string.Empty;
            for (int i = 0; i < content.award.Length; i++)
            {
                CommonUtil.setLocalRewardByType(content.award[i][0], content.award[i][1]);
                labReward.text += CommonUtil.getRewardByType(content.award[i][0], content.award[i][1]) + "\n";
            }
            SoundManager.instance.PlayBuySuccess();
            gameObject.SetActive(true);
            item.UpdateInfo(content);
            EventCenterButton.instance.UpdateEventInfo();
        });
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
