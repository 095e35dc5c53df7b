using UnityEngine;

/// <summary>
/// One per bike object; motorIndex is its slot in GameData.motorDatas. Units: 0 Engine, 1 Brake,
/// 2 Nitrogen, 3 Tire, each with grades 0 to 5.
/// </summary>
public class MotorData : MonoBehaviour {

	public int motorIndex;
	
	public string motorName;
	
	public MotorType motorType;
	
	// 0..5 = D,C,B,A,S,R
	public int motorGrade;
	
	public CostInfo unLockCost;
	
	public CostInfo hiredCost;
	
	public CostInfo allUpdateCost;
	
	// 用人民币解锁时赠送
	public CostInfo handselCost;
	
	public CostInfo promoCost;
	
	public MotorUnit[] motorUnits;
	
	public bool isLock;
	
	public bool isHired;
	
	// 比赛中的数值，由LevelLoad设置
	[System.NonSerialized]
	public float CurrentEngineValue;
	[System.NonSerialized]
	public float CurrentBrakeValue;
	[System.NonSerialized]
	public float CurrentNitrogenValue;
	[System.NonSerialized]
	public float CurrentMissRate;
	[System.NonSerialized]
	public float CurrentTireValue;
	
	/// <summary>
	/// Runs every frame and is also called by hand after GameData changes, so the bike follows the
	/// saved lock, hire and unit grades.
	/// </summary>
	public void Update () {
		MotorSaveData data = GameData.motorDatas[motorIndex];
		isLock = data.isLock;
		isHired = data.isHired;
		for(int i = 0; i < motorUnits.Length; i++){
			motorUnits[i].unitGrade = data.motorUnits[i].unitGrade;
		}
	}
	
	public bool isAllUpdate(){
		for(int i = 0; i < motorUnits.Length; i++){
			if(motorUnits[i].unitGrade < motorUnits[i].unitGradeInfos.Length - 1){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Called after allUpdateCost was paid for: charges it (a Yuan cost was paid through billing)
	/// and raises every unit to the top grade.
	/// </summary>
	public void updateAllUnits(){
		int diamond = CommonUtil.GetDataInt("DiamondCount", 20);
		switch(allUpdateCost.type){
		case CostType.Diamond:
		case CostType.Lottery:
			diamond -= allUpdateCost.value;
			UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostDiamond, allUpdateCost.value);
			break;
		case CostType.Gold:
			Interface.GoldChange(CommonUtil.GetDataInt("GoldCount", 500) - allUpdateCost.value);
			UI.EventController.instance.CollectDataByType(UI.EventContentType.AddUpCostGold, allUpdateCost.value);
			break;
		}
		Interface.AllMotorUnitsLevelUpUseDiamond(motorIndex, diamond);
		Update();
	}
}
