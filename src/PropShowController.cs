/*
 * Drives one shop entry for a prop. Start loads the data and fills the description and cost
 * widgets, and OnEnable refreshes the owned count and the button text. BuyProp takes the free
 * path, or checks the diamond or gold balance reloaded from saved data and sends a purchase with
 * the new count and the remaining balance; otherwise it opens a deficiency dialog. Each purchase
 * callback ends in CostSuccess, which logs the purchase and, for a Roll prop, draws a random prop
 * at once through RandomProp.instance.
 */
using UnityEngine;

public class PropShowController : MonoBehaviour 
{
	public PropData propData;
	public GameObject numTag;
	public UILabel numLabel;
	public UILabel costLabel;
	public UISprite costIcon;
	public UILabel descriptionLabel;
	public UILabel labBuyBtn;
	
	// Use this for initialization
	void Start () 
	{
		SetInfo();
	}
	void OnEnable()
	{
		UpdateInfo();
	}
	private void SetInfo()
	{
		propData.LoadData();
		descriptionLabel.text = UI.UIInfo.GetPropDescription(propData.propInfo);
		propData.buyCost.UpdateIcon(costIcon);
		propData.buyCost.UpdateLabel(costLabel);
		UpdateInfo();
	}
	private void UpdateInfo()
	{
		propData.LoadData();
		ShowNum();
		if(propData.isFree)
		{
			labBuyBtn.text = "Free";
		}
		else
		{
			labBuyBtn.text = "Buy";
		}
	}
	private void ShowNum()
	{
		// Roll props are used as soon as they are bought, so no count is shown for them.
		if(propData.propInfo.type == PropType.Roll)
		{
			numTag.SetActive(false);
		}
		else
		{
			numTag.SetActive(true);
			numLabel.text = propData.propCount.ToString();
		}
	}
	public void BuyProp()
	{
		TalkingDataAnalytics.SetEvent("Button_Click_Buy" + propData.propInfo.type.ToString());
		
		if(propData.isFree)
		{
			Interface.PropFree(propData.propIndex, false, propData.propCount + 1, (ondone) => 
			{
				CostSuccess();
            });
		}
		else
		{
			if(propData.buyCost.type == CostType.Diamond)
			{
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 20);
				if(GameData.diamondCount >= propData.buyCost.value)
				{
					// The new count and the balance after deduction are sent: 50 diamonds, a cost
					// of 30 and 2 owned send 3 and 20.
					Interface.DiamondBuyProp(propData.propIndex, propData.propCount + 1, GameData.diamondCount - propData.buyCost.value, (ondone) => 
					{
						CostSuccess();
		            });
					// The spend is recorded when the request is sent, not in its callback.
					UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond, propData.buyCost.value);
				}
				else
				{
					UI.DiamondDeficiencyDialog.ShortDiamond = propData.buyCost.value - GameData.diamondCount;
					DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
				}
			}
			// A cost type other than Diamond or Gold matches neither check, so nothing happens.
			if(propData.buyCost.type == CostType.Gold)
			{
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 500);
				if(GameData.goldCount >= propData.buyCost.value)
				{
					Interface.GoldBuyProp(propData.propIndex, propData.propCount + 1, GameData.goldCount - propData.buyCost.value, (ondone) => 
					{
						CostSuccess();
		            });
					UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostGold, propData.buyCost.value);
				}
				else
				{
					UI.GoldDeficiencyDialog.ShortGold = propData.buyCost.value - GameData.goldCount;
					DialogRootController.instance.ShowDialog(DialogType.GoldDeficiency);
				}
			}
		}
	}
	public void CostSuccess()
	{
		TalkingDataAnalytics.ItemPurchase(propData.propInfo.type, 1, propData.buyCost);
		//use draw prop immediately
		if(propData.propInfo.type == PropType.Roll)
		{
			TalkingDataAnalytics.ItemUse(propData.propInfo.type);
			RandomProp.instance.GetRandomProp();
		}
		UpdateInfo();
	}
}
