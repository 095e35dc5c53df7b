using UnityEngine;

namespace UI
{
    /// <summary>
    /// One goal of the event shown in the events centre (prefab Resources "EventContentItem"):
    /// progress, award and the claim button.
    /// </summary>
    public class EventContentItemShow : MonoBehaviour
    {
        public UILabel labDesc;
        public UILabel labProgress;
        public UILabel labReward;
        public UISprite sprReward;
        public UIButton btnReceive;
        public UILabel labReceive;

        private EventContent _data;

        public void UpdateInfo(EventContent data)
        {
            _data = data;
            labDesc.text = data.desc;
            labProgress.text = System.Math.Min(data.progress, data.target) + "/" + data.target;
            sprReward.spriteName = CommonUtil.getRewardSpriteName(data.award[0][0], data.award[0][1]);
            labReward.text = string.Empty;
            for (int i = 0; i < data.award.Length; i++)
            {
                labReward.text += (i > 0 ? ", " : string.Empty) + CommonUtil.getRewardByType(data.award[i][0], data.award[i][1]);
            }
            btnReceive.isEnabled = data.IsDone() && !data.received;
            labReceive.text = data.received ? "Got" : "Get";
        }

        /// <summary>
        /// Wired to btnReceive in the inspector. The button stays off until the claim's answer.
        /// </summary>
        public void ReceiveReward()
        {
            btnReceive.isEnabled = false;
            EventRewardDialog.instance.ReceiveReward(_data, this);
        }
    }
}
