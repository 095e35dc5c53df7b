/*
 * Unlocks the selected level by paying its cost, then plays the unlock animation. UpdateInfo shows
 * how many more stars are needed and what the unlock costs. OnClick queues the purchase, pays
 * through the cost object and reports the new balance to the server; the server callback runs
 * CostSuccess. CostSuccess logs the purchase, blocks menu clicks and starts LevelInfo's animation.
 * isPlayAnimation stays set and clicks stay blocked until EndAnimation clears the level's lock and
 * restores them.
 */
using UnityEngine;

namespace UI
{
    public class UnLockLevelButton : MonoBehaviour
    {
        public LevelInfo levelInfo;

        public UILabel labNeedStarNum;
        public UILabel costLabel;
        public UISprite costIcon;
        private LevelData levelData;

        void OnEnable()
        {
            UpdateInfo();
        }

        public void UpdateInfo()
        {
            levelData = GameData.selectedLevel;
            // Shows the stars still needed. Example: 30 needed with 22 owned shows 8. The number
            // reaches zero or goes negative once enough stars are held.
            labNeedStarNum.text = (levelData.lockNeedStarNum - GameData.allStarCount).ToString();
            levelData.unLockCost.UpdateIcon(costIcon);
            levelData.unLockCost.UpdateLabel(costLabel);
        }

        public void OnClick()
        {
            // Clicks are ignored while any unlock animation is playing, which stops a second
            // purchase during it.
            if (GameData.isPlayAnimation)
            {
                return;
            }

            levelData = GameData.selectedLevel;

            TalkingDataAnalytics.SetEvent("Button_Click_UnLock_Level");
            DiamondBuyQueue.instance.AddBuyLevel(levelData.unLockCost.value, this);

            // The diamond count is reloaded from storage before paying, with 20 as the default
            // when nothing is stored.
            GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
            levelData.unLockCost.Cost(this.gameObject, delegate(bool isSuccess)
            {
                // Reports the balance after the cost to the server. The local unlock happens only
                // in that callback, whether or not the save succeeds.
                Interface.UnlockCheckpoint(levelData.seasonIndex, levelData.levelIndex, GameData.diamondCount - levelData.unLockCost.value, delegate(bool isSaved)
                {
                    CostSuccess();
                });
                // The spent amount is added to the event tally as soon as the payment callback
                // runs, without waiting for the server reply.
                EventController.instance.CollectDataByType(EventContentType.AddUpCostDiamond, levelData.unLockCost.value);
            });
        }

        public void CostSuccess()
        {
            TalkingDataAnalytics.ItemPurchase("关卡解锁S:" + levelData.seasonIndex + "L:" + levelData.levelIndex, 1, levelData.unLockCost);

            SoundManager.instance.PlayBuySuccess();
            levelData.unLockCost.ShowSuccess();
            StartAnimation();
            TalkingDataAnalytics.ItemUse("关卡解锁S:" + levelData.seasonIndex + "L:" + levelData.levelIndex);
        }

        public void StartAnimation()
        {
            GameData.isPlayAnimation = true;
            MenuRootController.instance.SetUnClickLayer();

            levelInfo.ShowUnLockAnimation();
        }

        public void EndAnimation()
        {
            // Both the cached level and its entry in GameData.seasonDatas, found by season and
            // level index, are unlocked and marked new.
            levelData.isLock = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isLock = false;
            levelData.isNew = GameData.seasonDatas[levelData.seasonIndex].levelDatas[levelData.levelIndex].isNew = true;

            GameData.isPlayAnimation = false;
            MenuRootController.instance.SetClickLayer();
        }
    }
}
