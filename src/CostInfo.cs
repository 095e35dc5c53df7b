/*
 * A serializable price made of a currency type, an amount and a pay code, which can draw its own
 * icon and label, grant its amount to the player, or charge it. Cost stores the receiver and
 * callback first, then checks the gold or diamond balance reloaded from saved data and either
 * calls CostSuccess or opens a deficiency dialog with the shortfall. Yuan prices are passed whole
 * to BillingManager.DoBilling. CostSuccess reports through the stored callback, or else by
 * broadcast to the stored receiver, so Cost or setReceiver must run before it.
 */
using UnityEngine;
using System;
using UI;

[Serializable]
public class CostInfo
{
	public CostType type;
	public int value;//数值
	public string payCode;//计费码
	private GameObject receiver;
	
	private Action<bool> _onDone;
	
	public static int YuanToDiamond = 20;
	public static int DiamondToGold = 80;

	//update icons for cost.
	public void UpdateIcon(GameObject[] costIcons)
	{
		for(int i = 0; i < costIcons.Length; i++)
		{
			// The icon array is indexed by the enum's integer value, so the type with value 1
			// shows only costIcons[1] and hides all others.
			if(i == (int)type)
			{
				costIcons[i].SetActive(true);
			}
			else
			{
				costIcons[i].SetActive(false);
			}
		}
	}
	public void UpdateIcon(UISprite costIcon)
	{
		costIcon.spriteName = UIInfo.GetCostIconName(type);
	}
	public void UpdateLabel(UILabel costLabel)
	{
		// A zero value always shows this fixed text, whatever the type.
		if(value == 0)
		{
			costLabel.text = "0.10";
		}
		else if(type == CostType.Yuan)
		{
            costLabel.text = BillingManager.GetPayPrice(this);
		}
		else
		{
			costLabel.text = value.ToString();
		}
	}

    /// <summary>
    /// 为货币添加数值
    /// </summary>
	public void GetHandsel()
	{
		switch(type)
		{
		case CostType.Gold:
			// The balance is reloaded from saved data, defaulting to 500, before the amount is
			// added to it.
			GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
			Interface.GoldChange(GameData.goldCount + value, (ondone) => {});
			break;
		case CostType.Diamond:
			// Diamonds are added to the balance held in UserAllInfo, which is not reloaded here.
			Interface.DiamondChange(UserAllInfo.allInfo.diamond + value, false, (ondone) => {});
			break;
		// Yuan and Lottery prices grant nothing.
		case CostType.Yuan:
			break;
		case CostType.Lottery:
			break;
		}
	}
	
    /// <summary>
    /// 货币消费方法
    /// </summary>
    /// <param name="receiver">Receiver.</param>
    /// <param name="onDone">On done.</param>
	public void Cost(GameObject receiver, Action<bool> onDone = null)
	{
		this.receiver = receiver;
		_onDone = onDone;
		
		switch(type)
		{
		case CostType.Gold:
			GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
			
			if(GameData.goldCount >= value)
			{
				CostSuccess();
			}
			else
			{
                // The dialog is given the shortfall: a price of 300 against 120 gold gives 180.
                GoldDeficiencyDialog.ShortGold = value - GameData.goldCount;
				DialogRootController.instance.ShowDialog(DialogType.GoldDeficiency);
			}
			break;
		case CostType.Diamond:
		// Lottery prices are paid from the diamond balance, reloaded with a default of 20.
		case CostType.Lottery:
			GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
			
			if(GameData.diamondCount >= value)
			{
				CostSuccess();
			}
			else
			{
                DiamondDeficiencyDialog.ShortDiamond = value - GameData.diamondCount;
				DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
			}
			break;
		case CostType.Yuan:
				BillingManager.instance.DoBilling(this);
				break;
		}
	}
	
    /// <summary>
    /// 货币消费成功后通知
    /// </summary>
	public void CostSuccess()
	{
		// With no callback, the receiver set by Cost or setReceiver must not be null.
		if(_onDone != null)
		{
			_onDone(true);
		}
		else
		{
			receiver.BroadcastMessage("CostSuccess");
		}
	}
	
    /// <summary>
    /// 货币消费成功的提示方法
    /// </summary>
	public void ShowSuccess()
	{
		switch(type)
		{
			case CostType.Yuan:
                DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
                break;
		case CostType.Lottery:                              //抽奖不提示
                break;
		}
	}

	public void setReceiver (GameObject receiver) {
		this.receiver = receiver;
	}
}
