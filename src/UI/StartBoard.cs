/*
 * Bottom button bar for the garage and motor upgrade pages. Init sets the singleton. On enable it
 * picks a layout from the current menu, and each layout first hides every button, then shows only
 * the ones that fit. In the garage, a hired motor shows start and another buy button. A locked
 * motor shows lottery and upgrade when the lottery is open and the unlock cost is Lottery, and buy
 * and hire otherwise. An owned motor shows start plus an upgrade or max button.
 */
using UnityEngine;

namespace UI
{
	public class StartBoard : MonoBehaviour 
	{
		public static StartBoard instance;

		public GameObject goBuyMotorButton;
		public GameObject goOtherBuyMotorButton;
		public GameObject goHireMotorButton;
		public GameObject goUpdateButton;
		public GameObject goStartButton;
		public GameObject goAllUpdateButton;
		public GameObject goUpdateMaxButton;
		public GameObject goLotteryButton;

		public void Init()
		{
			instance = this;
		}

		void OnEnable () 
		{
			switch(MenuRootController.instance.currentType())
			{
				case MenuType.GARAGE:
					UpdateGarageBoard();
					break;
				case MenuType.MOTOR_UPDATE:
					UpdateMotorUpdateBoard();
					break;
			}
		}

        /// <summary>
        /// 设置暂时不用的按钮为隐藏
        /// </summary>
		private void SetAllDisabel()
		{
			goBuyMotorButton.SetActive(false);
			goOtherBuyMotorButton.SetActive(false);
			goHireMotorButton.SetActive(false);
			goUpdateButton.SetActive(false);
			goStartButton.SetActive(false);
			goAllUpdateButton.SetActive(false);
			goUpdateMaxButton.SetActive(false);
			goLotteryButton.SetActive(false);
		}

        /// <summary>
        /// 车库页面，底部举行的按钮摆放方式。
        /// </summary>
		public void UpdateGarageBoard()
		{
			SetAllDisabel();

			// Hired and locked flags are read from GameData.motorDatas at the selected motor's
			// index, not from the selected object itself.
			if(GameData.motorDatas[MotorShowController.instance.SelectedMotor().motorIndex].isHired)
			{
				goOtherBuyMotorButton.SetActive(true);
				goStartButton.SetActive(true);
			}
			else if(GameData.motorDatas[MotorShowController.instance.SelectedMotor().motorIndex].isLock)
			{
				if(FunctionSwitchController.instance.IsLotteryOpened && MotorShowController.instance.SelectedMotor().unLockCost.type == CostType.Lottery)
				{
					goLotteryButton.SetActive(true);
					goUpdateButton.SetActive(true);
				}
				else
				{
					goBuyMotorButton.SetActive(true);
					goHireMotorButton.SetActive(true);
				}
			}
            else    //如果不是租用或是直接购买的则显示升级以及开始按钮
			{
				goStartButton.SetActive(true);
				if(MotorShowController.instance.SelectedMotor().isAllUpdate())
				{
					goUpdateMaxButton.SetActive(true);
				}
				else
				{
					goUpdateButton.SetActive(true);
				}
			}
		}

        /// <summary>
        /// 摩托车升级页，底部举行的按钮摆放方式。
        /// </summary>
		public void UpdateMotorUpdateBoard()
		{
			// On the upgrade page, start always shows, along with the max button or the
			// upgrade-all button.
			SetAllDisabel();
			
			goStartButton.SetActive(true);
			if(MotorShowController.instance.SelectedMotor().isAllUpdate())
			{
				goUpdateMaxButton.SetActive(true);
			}
			else
			{
				goAllUpdateButton.SetActive(true);
			}
		}
	}
}
