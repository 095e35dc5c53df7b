/*
 * Fills the promo dialog from the static motorData, which callers set before enabling it. The
 * motor promo view is shown while the dialog is open and hidden again on disable.
 */
using UnityEngine;
using UI;

public class MotorPromoDialog : MonoBehaviour {
	
	public static MotorData motorData;
	
	public UISprite gradeIcon;
	public UILabel nameLabel;
	public GameObject[] costIcons;
	public UILabel costLabel;
	public UILabel originLabel;
	public UILabel nowLabel;
	public UILabel payCountLabel;
	public GameObject UnlockedTips;
	
	// Use this for initialization
	void Start () {
		MotorCameraController.instance.HideMotorPromo();
		// OnEnable already runs before Start on first activation. Start hides the promo and then
		// calls OnEnable again, so the view ends up shown and filled.
		OnEnable();
	}
	
	void OnEnable()
	{
		if(motorData != null){
			// The unlocked tip appears only for a motor that is neither hired nor locked.
			if(!motorData.isHired && !motorData.isLock){
				UnlockedTips.SetActive(true);
			}else{
				UnlockedTips.SetActive(false);
			}
			MotorCameraController.instance.ShowMotorPromo();
			motorData.handselCost.UpdateIcon(costIcons);
			motorData.handselCost.UpdateLabel(costLabel);
			UI.UIInfo.SetMotorGradeIcon(gradeIcon, motorData.motorGrade);
			nameLabel.text = motorData.motorName;
			switch(motorData.unLockCost.type){
			case CostType.Gold:
				// A gold cost is divided by the gold-per-diamond rate and then the
				// diamond-per-yuan rate to state the original price in yuan. A Yuan cost gets no
				// original price.
				originLabel.text = "原价" + motorData.unLockCost.value/CostInfo.DiamondToGold/CostInfo.YuanToDiamond + "元，";
				break;
			case CostType.Diamond:
				originLabel.text = "原价" + motorData.unLockCost.value/CostInfo.YuanToDiamond + "元，";
				break;
			case CostType.Yuan:
				originLabel.text = string.Empty;
				break;
			}
			nowLabel.text = "仅需" + motorData.promoCost.value + "元";
			payCountLabel.text = "您将发送一条短信，信息费" + motorData.promoCost.value + "元(不含通信费)。客服电话:4000000000";
		}
	}

	void OnDisable(){
		MotorCameraController.instance.HideMotorPromo();
	}
}
