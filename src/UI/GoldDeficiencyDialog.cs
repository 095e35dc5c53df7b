/*
 * On enable, picks the first diamond-priced gold pack whose yield covers ShortGold and shows the
 * need, the price and the yield. BuyGold and CostSuccess pass through to that pack's button.
 */
using UnityEngine;

namespace UI
{
	public class GoldDeficiencyDialog : MonoBehaviour {

		public UILabel needGoldCount;
		public UILabel diamondCount;
		public UILabel exchangeGoldCount;
		public BuyGoldButton[] BuyGoldInfos;
		public BuyGoldButton SuitableBuyButton;

		public static int ShortGold = 0;

		void OnEnable(){
			foreach(BuyGoldButton button in BuyGoldInfos){
				// Yield is diamonds times DiamondToGold plus the handselCost bonus. The first
				// match in array order wins; with no match, SuitableBuyButton and the labels keep
				// their earlier values.
				if(button.payCost.type == CostType.Diamond && ShortGold <= button.payCost.value*CostInfo.DiamondToGold + button.handselCost.value){
					SuitableBuyButton = button;
					needGoldCount.text = ShortGold.ToString();
					diamondCount.text = SuitableBuyButton.payCost.value.ToString();
					exchangeGoldCount.text = (SuitableBuyButton.payCost.value*CostInfo.DiamondToGold + SuitableBuyButton.handselCost.value).ToString();
					break;
				}
			}
		}

		public void BuyGold(){
			SuitableBuyButton.BuyGold();
		}

		public void CostSuccess(){
			SuitableBuyButton.CostSuccess();
		}
	}
}
