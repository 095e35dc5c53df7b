/*
 * Fills the success dialog from the selected spree: the title by cost type, one container per
 * content item, and a season tip.
 */
using UnityEngine;
using UI;

namespace UI
{
public class SpreeSuccessDialog : MonoBehaviour {
	public DynamicSpreeContainer[] containers;
	public GameObject tips;
	public UILabel tipsLabel;
	public UILabel titleLabel;

	private DynamicSpreeData _data;

	void OnEnable(){
		_data = DynamicSpreeController.instance.GetSeletedData();
		if(_data != null){
			if(_data.costType == SpreeCostType.FirstSpree){
				titleLabel.text = "Claim success";
			}else{
				titleLabel.text = "Buy success";
			}
			tips.SetActive(_data.hasSeason());
			for(int i = 0; i < _data.contents.Count; i++){
				// Items beyond the container count aren't drawn but are still checked for a
				// season, so the last season item sets the tip text.
				if(i < containers.Length){
					containers[i].sprIcon.spriteName = CommonUtil.getRewardSpriteName(_data.contents[i].itemId, _data.contents[i].count);
					if(_data.contents[i].isMotor()){
						// For motor items, count holds the id passed to GetMotorDataFromBack.
						MotorData motor = MotorShowController.instance.GetMotorDataFromBack(_data.contents[i].count);
						// Converted motors show their unlock cost amount with a sprite picked by
						// cost type (reward id 0 for Gold, 1 for Diamond or Lottery). Unconverted
						// motors show the motor name in a smaller font.
						if(_data.isConvert){
							switch(motor.unLockCost.type){
							case CostType.Gold:
								containers[i].sprIcon.spriteName = CommonUtil.getRewardSpriteName(0, 0);
								break;
							case CostType.Lottery:
							case CostType.Diamond:
								containers[i].sprIcon.spriteName = CommonUtil.getRewardSpriteName(1, 0);
								break;
							}
							containers[i].labCount.fontSize = 35;
							containers[i].labCount.text = "x" + motor.unLockCost.value;
						}else{
							containers[i].labCount.fontSize = 30;
							containers[i].labCount.text = motor.motorName;
						}
					}else{
						containers[i].labCount.fontSize = 35;
						containers[i].labCount.text = "x" + _data.contents[i].count.ToString();
					}
				}
				if(_data.contents[i].isSeason()){
					tipsLabel.text = "Unlock " + _data.contents[i].count + " seasons";
				}
			}
		}
	}
}
}
