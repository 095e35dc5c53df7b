using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 夺宝控制器: pays a draw, sends its prizes to the server and, on the server's answer, gives
    /// and shows them. A free draw (cost 0) comes back FreeGold/DiamondLotteryTime hours after the
    /// last one.
    /// </summary>
    public class LotteryController : MonoBehaviour
    {
        public static LotteryController instance;

        /// <summary>
        /// The prizes of the current draw, filled by LotteryStartButton.
        /// </summary>
        public List<LotteryAwardData> lotteryAwardDatas = new List<LotteryAwardData>();

        public LotteryAwardShowController awardShow;
        // The free draw buttons, shown only when the free draw is due.
        public GameObject goGoldFree;
        public GameObject goDiamondFree;

        // Server keys of the award types (as the gift packs'): new totals, "m" the bike to unlock.
        private static string[] awardKeys = { "g", "d", "p6", "p1", "p2", "p3", "p4", "p5", "w3", "w2", "w1", "m", "s", "p7" };

        void Awake()
        {
            instance = this;
        }

        void OnEnable()
        {
            UpdateFreeLottery();
            Interface.GetLastLotteryTime(false, (isSuccess) =>
            {
                UpdateFreeLottery();
            });
        }

        private void UpdateFreeLottery()
        {
            goGoldFree.SetActive(IsFree(CostType.Gold));
            goDiamondFree.SetActive(IsFree(CostType.Diamond));
        }

        /// <summary>
        /// A draw never used is free, as on the lottery button's red point.
        /// </summary>
        private bool IsFree(CostType type)
        {
            long lastTime = type == CostType.Gold ? UserAllInfo.allInfo.lastGoldLotteryTime : UserAllInfo.allInfo.lastDiamondLotteryTime;
            float freeHour = type == CostType.Gold ? FunctionSwitchController.instance.FreeGoldLotteryTime : FunctionSwitchController.instance.FreeDiamondLotteryTime;
            return lastTime <= 0 || (DateTime.Now - UIInfo.GetTime(lastTime)).TotalSeconds >= freeHour * 3600;
        }

        /// <summary>
        /// CostInfo.Cost only checked the balance, so the draw is paid here; then the prizes go to
        /// the server, whose answer calls GetAward.
        /// </summary>
        public void CalculatAward(CostInfo costInfo)
        {
            if (costInfo.value == 0 && !IsFree(costInfo.type))
            {
                return;
            }
            if (costInfo.value > 0)
            {
                switch (costInfo.type)
                {
                    case CostType.Gold:
                        GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
                        Interface.GoldChange(GameData.goldCount - costInfo.value);
                        EventController.instance.CollectDataByType(EventContentType.AddUpCostGold, costInfo.value);
                        break;
                    case CostType.Diamond:
                    case CostType.Lottery:
                        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
                        Interface.DiamondChange(GameData.diamondCount - costInfo.value);
                        EventController.instance.CollectDataByType(EventContentType.AddUpCostDiamond, costInfo.value);
                        break;
                }
            }
            Dictionary<string, int> awardInfo = new Dictionary<string, int>();
            for (int i = 0; i < lotteryAwardDatas.Count; i++)
            {
                AddAwardInfo(awardInfo, (int)lotteryAwardDatas[i].type, lotteryAwardDatas[i].count);
            }
            Interface.GetLotteryAward(awardInfo, costInfo, true, (isSuccess) =>
            {
                if (!isSuccess)
                {
                    DialogRootController.instance.ShowDialog(DialogType.Timeout);
                }
            });
        }

        /// <summary>
        /// Gives the prizes of the draw (a bike won is owned, no longer hired) and shows them.
        /// </summary>
        public void GetAward()
        {
            for (int i = 0; i < lotteryAwardDatas.Count; i++)
            {
                LotteryAwardData data = lotteryAwardDatas[i];
                CommonUtil.setLocalRewardByType((int)data.type, data.count);
                if (data.type == LotteryAwardType.Motor)
                {
                    GameData.motorDatas[data.count].isHired = UserAllInfo.allInfo.motorDatas[data.count].isHired = false;
                    CommonUtil.SetDataBool("Motor" + data.count + "Hired", false);
                    MotorShowController.instance.GetMotorDataFromBack(data.count).Update();
                }
            }
            UpdateFreeLottery();
            awardShow.ShowAward();
        }

        /// <summary>
        /// Adds an award (type of CommonUtil.setLocalRewardByType) to a dictionary for the server:
        /// the count on top of what the player holds, or the bike index / season count.
        /// </summary>
        public static void AddAwardInfo(Dictionary<string, int> awardInfo, int awardType, int count)
        {
            string key = awardKeys[awardType];
            if (!awardInfo.ContainsKey(key))
            {
                awardInfo.Add(key, HeldCount(awardType));
            }
            awardInfo[key] += count;
        }

        private static int HeldCount(int awardType)
        {
            switch (awardType)
            {
                case 0:
                    return CommonUtil.GetDataInt("GoldCount", 500);
                case 1:
                    return CommonUtil.GetDataInt("DiamondCount", 20);
                case 2:
                    return GameData.propDatas[6].propCount;
                case 8:
                case 9:
                case 10:
                    return GameData.weaponDatas[11 - awardType].weaponCount;
                case 11:
                case 12:
                    return 0;
                case 13:
                    return GameData.propDatas[7].propCount;
                default:
                    return GameData.propDatas[awardType - 2].propCount;
            }
        }
    }
}
