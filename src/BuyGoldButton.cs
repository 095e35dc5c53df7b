/*
 * Sells gold for diamonds, showing the paid diamonds times the exchange rate plus a bonus. BuyGold
 * queues the purchase and starts the cost. The cost's callback runs CostSuccess, which reloads
 * stored balances, clears the queue and posts new diamond and gold totals. It then records the
 * spend for events and analytics.
 */
using UnityEngine;

public class BuyGoldButton : MonoBehaviour
{
    public UILabel buyCountLabel;
    public CostInfo handselCost;
    public UILabel handselCountLabel;
    public CostInfo payCost;
    public UILabel payCountLabel;
	
	public int  nice_fontsize4Retbate = 20;
    public string en_rebate = "Rebate ";
	public string en_price = "Price";
	public string en_exchangeGold="Redeem coins";

    void Start()
    {
        buyCountLabel.text = "x" + (payCost.value * CostInfo.DiamondToGold + handselCost.value);
        if (handselCost.type != CostType.None)
        {
            handselCountLabel.fontSize = nice_fontsize4Retbate;
            // The rebate is the bonus over the base gold: with 1000 base gold and a 200 bonus,
            // 100*200/1000 shows "Rebate 20%".
            handselCountLabel.text = en_rebate + "[FFF000]" + Mathf.CeilToInt(100 * handselCost.value / (payCost.value * CostInfo.DiamondToGold)) 
                                                   +"%[-]";
        }
        else
        {
            handselCountLabel.text = en_price;
        }
        payCountLabel.text = payCost.value + string.Empty;
    }

    public void BuyGold()
    {
		TalkingDataAnalytics.SetEvent("Button_Click_BuyGold");
		
        DiamondBuyQueue.instance.AddBuyGold(payCost.value, this);

        payCost.Cost(gameObject, delegate(bool buyGold){
            CostSuccess();
        });
    }
    
    public void CostSuccess()
    {
        // Balances are re-read from storage right before the totals sent to the server are
        // computed from them.
        GameData.goldCount = CommonUtil.GetDataInt("GoldCount");
        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount");
		
        DiamondBuyQueue.instance.RemoveAll();
        Interface.DiamondBuyGold(GameData.diamondCount - payCost.value, GameData.goldCount + payCost.value * CostInfo.DiamondToGold + handselCost.value, delegate(bool ondone){
            SoundManager.instance.PlayBuySuccess();
        });
		
        UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond,payCost.value);
        // The event total counts both the exchanged gold and the bonus.
        UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpExchangeGold,payCost.value * CostInfo.DiamondToGold + handselCost.value);

		TalkingDataAnalytics.CurrencyReward(handselCost.value,true,en_exchangeGold);
	}
}
