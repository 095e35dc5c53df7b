/*
 * Shows the inspector-set price and missile count. BuyMissile charges the price, raises prop slot
 * 6 by missileCount, then opens the buy-success dialog.
 */
using UnityEngine;
using UI;

namespace UI
{
	public class MissileDeficiencyDialog : MonoBehaviour {
		
		public CostInfo costInfo;
		public int missileCount;
		
		public UILabel labCostCount;
		public UILabel labMissileCount;
		public UISprite sprCostIcon;

		// Use this for initialization
		void Start () {
			costInfo.UpdateIcon(sprCostIcon);
			costInfo.UpdateLabel(labCostCount);
			labMissileCount.text = missileCount + " 个？";
		}
		
		public void BuyMissile(){
			// A failed charge changes nothing; the count update and the success dialog run only
			// inside these callbacks.
			costInfo.Cost(gameObject, isSuccess => {
				if(!isSuccess){
					return;
				}
				Interface.PropCountChange(6, GameData.propDatas[6].propCount + missileCount, ondone => {
					CostSuccess();
				});
			});
		}
		
		public void CostSuccess(){
			DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
		}
	}
}
