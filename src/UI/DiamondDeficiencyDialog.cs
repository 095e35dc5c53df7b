/*
 * Offers a diamond pack that covers ShortDiamond, which callers set before enabling the dialog.
 * Left and Right step to smaller or larger packs, and with auto-pay on, the shown pack is bought
 * after one second.
 */
using UnityEngine;
using UI;

namespace UI
{
	public class DiamondDeficiencyDialog : MonoBehaviour {
		
		public UILabel labCost;
		public UILabel labCount;
		private DynamicDiamondData _data;
		private bool isTryTo;
		
		public static int ShortDiamond = 0; 
		
		void OnEnable () {
			_data = DynamicDiamondController.instance.GetDiamondDataByNeedCount(ShortDiamond);
			// A pack priced above MaxPayValue is swapped for the pack matching that cap. If no
			// pack is found at all, the dialog closes at once.
			if(_data != null && _data.costInfo.value > FunctionSwitchController.instance.MaxPayValue){
				_data = DynamicDiamondController.instance.GetDiamondDataByPayValue(FunctionSwitchController.instance.MaxPayValue);
			}
			if(_data == null){
				DialogRootController.instance.CloseDialog();
				return;
			}
			UpdateInfo();
			isTryTo = false;
			// Cancelling first keeps a re-enabled dialog from queuing two purchases.
			if(FunctionSwitchController.instance.IsAutoPay){
				if(IsInvoking("BuyDiamond")){
					CancelInvoke("BuyDiamond");
				}
				Invoke("BuyDiamond", 1f);
			}
		}
		
		void OnDisable(){
			if(IsInvoking("BuyDiamond")){
				CancelInvoke("BuyDiamond");
			}
		}
		
		void UpdateInfo(){
			_data.costInfo.UpdateLabel(labCost);
			labCount.text = _data.count.ToString();
		}
		
		public void BuyDiamond(){
			// isTryTo is reset on each enable, so one opening charges only once even if auto-pay
			// and a click both call in.
			if(_data == null || isTryTo){
				return;
			}
			DialogRootController.instance.CloseDialog();
			isTryTo = true;
			_data.Cost();
		}
		
		public void Left(){
			_data = DynamicDiamondController.instance.GetSmallerThan(_data.count);
			UpdateInfo();
		}
		
		public void Right(){
			_data = DynamicDiamondController.instance.GetBiggerThan(_data.count);
			UpdateInfo();
		}
	}
}
