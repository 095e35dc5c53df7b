/*
 * Upgrade button for one unit type of the selected motor. Each frame it looks the unit up again
 * when the selection changes. It then shows either the next grade's price and currency icon or,
 * when no higher grade exists, the max tag. UpdateUnit charges that price, lowers the local
 * balance and asks Interface.MotorUnitLevelUp to record the new grade. Interface's callback then
 * runs CostSuccess, which handles feedback, mission data and the refresh. Diamond prices are also
 * registered with DiamondBuyQueue, whose DoDiamondBuy calls UpdateUnit on this button.
 */
using UnityEngine;

public class UpdateUnitButton : MonoBehaviour {

	public MotorUnitType type;

	public UILabel costLabel;

	public UISprite costIcon;

	public UIButton updateButton;
	
	public GameObject maxTag;
	
	private MotorData motorData;

	private MotorUnit motorUnit;

	/// <summary>
	/// costValue and costType cache what is shown, so the label and icon are only redrawn when the
	/// price changes. costType starts at None, so the icon is drawn on the first pass.
	/// </summary>
	private int costValue;

	private CostType costType = CostType.None;
	
	/// <summary>
	/// The position of this unit in the motor's motorUnits; it is passed to Interface with the
	/// motor index.
	/// </summary>
	private int unitIndex = -1;

	void Start () {
		Update();
	}
	
	void Update () {
		UpdateCurrentMotor();
		// A next grade exists while unitGrade is below the last index. With 5 grade infos (indices
		// 0 to 4), grade 3 shows the price of grade 4, and grade 4 shows the max tag.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1){
			if(!this.updateButton.gameObject.activeInHierarchy){
				this.updateButton.gameObject.SetActive(true);
			}
			
			if(costValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value){
				costValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
				motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateLabel(costLabel);
			}
			
			if(costType != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type){
				costType = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type;
				motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateIcon(costIcon);
			}
			
			if(maxTag.activeInHierarchy){
				maxTag.SetActive(false);
			}
		}else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length - 1){
			if(this.updateButton.gameObject.activeInHierarchy){
				this.updateButton.gameObject.SetActive(false);
			}
			if(!maxTag.activeInHierarchy){
				maxTag.SetActive(true);
			}
		}
	}

	void UpdateCurrentMotor(){
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			
			// Runs only when the selected motor reference changes. If several units share the
			// type, the last one found is kept, and unitIndex records its position.
			for(int i = 0; i < motorData.motorUnits.Length; i++){
				if(motorData.motorUnits[i].type == this.type){
					motorUnit = motorData.motorUnits[i];
					unitIndex = i;
				}
			}
		}
	}

	public void UpdateUnit(){
		TalkingDataAnalytics.SetEvent ("Button_Click_Update_Motor_"+this.motorUnit.type.ToString());
		// Balances are reloaded from saved data, with defaults of 500 gold and 20 diamonds, before
		// anything is subtracted below.
		GameData.goldCount = CommonUtil.GetDataInt("GoldCount",500);
		GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount",20);
  		// Guide path: while the first motor's first unit is below grade 2 and the menu guide is
  		// on, no Cost is charged. The requested grade comes from motor 0, unit 0, and the guide
  		// moves on to END_UPDATE_MOTOR.
  		if (GameData.motorDatas[0].motorUnits[0].unitGrade <2 && GameData.isShowMenuGuide)
		{			
			Interface.MotorUnitLevelUp(motorData.motorIndex, unitIndex, GameData.motorDatas[0].motorUnits[0].unitGrade + 1, GameData.goldCount,GameData.diamondCount, (ondone)=>{
					
					CostSuccess();
			});
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.END_UPDATE_MOTOR);
		}
		else
		{
			// Diamond prices are queued first so DiamondBuyQueue holds this button as its target.
			// Cost is then called for every currency.
			if(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type == CostType.Diamond){
				DiamondBuyQueue.instance.AddUpdateUnit(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value,this);
			}
			// The callback does not check isSuccess. It subtracts the price from GameData's count
			// for the matching currency and records the spending for events. It then requests the
			// grade stored in UserAllInfo plus one. For example, with stored grade 2, a gold price
			// of 300 and 1000 gold, it sends grade 3 with 700 gold.
			motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.Cost(this.gameObject, (isSuccess)=>{switch(motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type){
					case CostType.Gold:
						GameData.goldCount -= motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
						UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostGold, motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value);
						break;
					case CostType.Diamond:
						GameData.diamondCount -= motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
						UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond, motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value);
						break;
					}
					Interface.MotorUnitLevelUp(motorData.motorIndex, unitIndex, UserAllInfo.allInfo.motorDatas[motorData.motorIndex].motorUnits[unitIndex].unitGrade + 1, GameData.goldCount,GameData.diamondCount, (ondone)=>{
						
						CostSuccess();
				});
			});
		}
	}

	/// <summary>
	/// Counts one upgrade for missions and plays the sound and glow. Then it either ends the update
	/// guide or reports the purchase to analytics, refreshes the motor data and updates the start
	/// board.
	/// </summary>
	public void CostSuccess(){
		MissionDataCollector.CollectUpdateMotor (1);
		SoundManager.instance.PlayUpGrade ();
		MotorShowController.instance.ShowUpdateGlow();
		//新手引导
		if (GameData.isNeedUpdateGuide && motorData.motorIndex==0 && GameData.motorDatas[0].motorUnits[0].unitGrade >= 1) {
			GameData.isNeedUpdateGuide = false;
			CommonUtil.SetDataBool("isNeedUpdateGuide",false);
			Interface.NeedUpdateGuideChange(false, null);

		} else {
			TalkingDataAnalytics.ItemPurchase("升级部件M:"+motorData.motorIndex,1,motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost);
			TalkingDataAnalytics.ItemUse("升级部件M:"+motorData.motorIndex);
		}
		motorData.Update();
		UI.StartBoard.instance.UpdateMotorUpdateBoard();
	}
}
