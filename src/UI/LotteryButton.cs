/*
 * The lottery entry button in the menu. Awake reads the free-lottery intervals, in hours, from the
 * feature switch. OnEnable sets the red dot when a free draw is due and the lottery is open, shows
 * the hot tag when it is open, and shows a promotion tag when a dynamic spree contains the
 * selected motor. Any of these objects left null is skipped. Clicking opens the lottery menu, or
 * shows a lock dialog while the lottery is closed.
 */
using UnityEngine;
using System;

namespace UI
{
    public class LotteryButton : MonoBehaviour
    {
        public static LotteryButton instance;

        public GameObject RedPoint;   //红点
        public GameObject goBuyTips;    //跑马灯标签
        public GameObject goHot;
        public UILabel labTipTop;
        public UILabel labTipBottom;

        public float GoldFreeHour;
        public float DiamondFreeHour;

        void Awake()
        {
            GoldFreeHour = FunctionSwitchController.instance.FreeGoldLotteryTime;
            DiamondFreeHour = FunctionSwitchController.instance.FreeDiamondLotteryTime;
            instance = this;
        }

        void OnEnable()
        {
            //根据时间判断是否显示红点
            if (RedPoint != null)
            {
                if (showRedPoint() && FunctionSwitchController.instance.IsLotteryOpened)
                    RedPoint.SetActive(true);
                else
                    RedPoint.SetActive(false);
            }

            if (goHot != null)
            {
                goHot.SetActive(FunctionSwitchController.instance.IsLotteryOpened);
            }

            if (goBuyTips != null)
            {
                if (DynamicSpreeController.instance.isSpreeContainMotor(MotorShowController.instance.SelectedMotor().motorIndex))
                {
                    goBuyTips.SetActive(true);
                    labTipTop.text = ("车辆促销");
                    labTipBottom.text = ("超值特价");
                }
                else
                {
                    goBuyTips.SetActive(false);
                }
            }
        }

        void OnClick()
        {
            // The click event is logged even when the lottery is locked.
            TalkingDataAnalytics.SetEvent("Button_Click_Lottery");
            if (!FunctionSwitchController.instance.IsLotteryOpened)
            {
                DialogRootController.instance.ShowDialog(DialogType.FunctionLock);
                return;
            }
            MenuRootController.instance.ShowMenu(MenuType.LOTTERY);
        }

        private bool showRedPoint()
        {
            // A stored time of 0 or less for either lottery counts as never used, so a free draw
            // is treated as available.
            if (UserAllInfo.allInfo.lastGoldLotteryTime <= 0 || UserAllInfo.allInfo.lastDiamondLotteryTime <= 0)
            {
                return true;
            }
            TimeSpan sinceGoldLottery = DateTime.Now - UIInfo.GetTime(UserAllInfo.allInfo.lastGoldLotteryTime);
            // Hours are converted to seconds: GoldFreeHour 24 gives 86400 s, and 1.5 gives 5400 s.
            if (sinceGoldLottery.TotalSeconds >= GoldFreeHour * 3600)
            {
                return true;
            }
            TimeSpan sinceDiamondLottery = DateTime.Now - UIInfo.GetTime(UserAllInfo.allInfo.lastDiamondLotteryTime);
            if (sinceDiamondLottery.TotalSeconds >= DiamondFreeHour * 3600)
            {
                return true;
            }
            return false;
        }
    }
}
