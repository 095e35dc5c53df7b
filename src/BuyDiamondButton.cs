/*
 * Fills a diamond-pack button from the dynamic pack data for diamondId. A click records an
 * analytics event and starts that pack's payment. If no data is found, Start leaves the labels
 * unchanged and clicks do nothing.
 */
using UnityEngine;
using UI;

public class BuyDiamondButton : MonoBehaviour
{
    public int diamondId;
    public UILabel buyCountLabel;
    public UILabel handselCountLabel;
    public UILabel payCountLabel;
	public GameObject hotTag;
	
	public int  nice_fontsize4Retbate = 20;
	public string en_rebate = "Rebate "; 
	public string en_price = "Price";
    
	private DynamicDiamondData _data;

    void Start()
    {
        _data = DynamicDiamondController.instance.GetDiamondDataById(diamondId);
        if (_data == null)
        {
            return;
        }
        buyCountLabel.text = "x" + _data.count;

        // The rebate is the share of diamonds beyond the price converted to diamonds. For example,
        // 120 diamonds against a converted price of 100 shows "Rebate 20%" in highlight color
        // markup.
        if (_data.count > _data.costInfo.value * CostInfo.YuanToDiamond)
        {
            handselCountLabel.fontSize = nice_fontsize4Retbate;
            handselCountLabel.text = en_rebate + "[FFF000]" + Mathf.CeilToInt(100 * (_data.count - _data.costInfo.value * CostInfo.YuanToDiamond) / (_data.costInfo.value * CostInfo.YuanToDiamond)) 
                                                +"%[-]";
        }
        else
        {
            handselCountLabel.text = en_price;
        }
        _data.costInfo.UpdateLabel(payCountLabel);
        hotTag.SetActive(_data.isHot);
    }
	
    public void OnClick()
    {
		if (_data == null)
			return;

        BuyDiamond();
    }
    
    public void BuyDiamond()
    {
		TalkingDataAnalytics.SetEvent( "Button_Click_BuyDiamond");
		
       _data.Cost();
    }
}
