using UnityEngine;

namespace UI
{
    /// <summary>
    /// Shows the prizes of the last draw, one icon and label per prize.
    /// </summary>
    public class LotteryAwardShowController : MonoBehaviour
    {
        /// <summary>
        /// The kind of the last draw, set by LotteryStartButton when it is paid.
        /// </summary>
        public static LotteryType currentLotteryType;

        public UISprite[] sprAwards;
        public UILabel[] labAwards;

        public void ShowAward()
        {
            gameObject.SetActive(true);
            for (int i = 0; i < sprAwards.Length; i++)
            {
                sprAwards[i].gameObject.SetActive(i < LotteryController.instance.lotteryAwardDatas.Count);
                if (i >= LotteryController.instance.lotteryAwardDatas.Count)
                {
                    continue;
                }
                LotteryAwardData data = LotteryController.instance.lotteryAwardDatas[i];
                if (data.type == LotteryAwardType.Motor)
                {
                    sprAwards[i].spriteName = UIInfo.GetMotorIconName(data.count);
                    labAwards[i].text = CommonUtil.GetMotorNameByMotorId(data.count);
                }
                else
                {
                    sprAwards[i].spriteName = UIInfo.GetPropWeaponSpriteNameByLotteryType(data.type);
                    labAwards[i].text = UIInfo.GetPropWeaponLabelByLotteryType(data.type) + " x" + data.count;
                }
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
