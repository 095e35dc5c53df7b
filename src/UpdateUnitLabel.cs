/*
 * Shows the current value and the next grade's value for one unit type of the selected motor. The
 * before label uses the current grade, or the last grade if the grade runs past the array. The
 * after label and arrow show the next grade and are hidden at the max grade. Values are cached, so
 * labels are only rewritten on change. Nitrogen values get a "%" suffix.
 */
using UnityEngine;

public class UpdateUnitLabel : MonoBehaviour {

	public MotorUnitType type;

	public UILabel beforeLabel;

	/// <summary>
	/// Both caches start at 0, so a grade value of exactly 0 leaves the label as authored until the
	/// value changes.
	/// </summary>
	private float beforeValue;

	public UILabel afterLabel;

	private float afterValue;

	public GameObject arrow;
	
	private MotorData motorData;

	private MotorUnit motorUnit;

	void Start () {
		Update();
	}
	
	void Update () {
		UpdateCurrentMotor();
		// A grade inside the array uses its own entry. A grade at or past the array length uses
		// the last entry; for example, with 5 entries, grade 5 reads index 4.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue){
			beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGrade].unitValue;
			if(motorUnit.type == MotorUnitType.Nitrogen)
				beforeLabel.text = beforeValue + "%";
			else
				beforeLabel.text = beforeValue + string.Empty;
		}else if(motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length && beforeValue != motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue){
			beforeValue = motorUnit.unitGradeInfos[motorUnit.unitGradeInfos.Length - 1].unitValue;
			if(motorUnit.type == MotorUnitType.Nitrogen)
				beforeLabel.text = beforeValue + "%";
			else
				beforeLabel.text = beforeValue + string.Empty;
		}
		
		// The same rule as UpdateUnitButton: a next value exists only while the grade is below the
		// last index.
		if(motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1){
			if(!afterLabel.gameObject.activeInHierarchy){
				afterLabel.gameObject.SetActive(true);
			}
			if(!arrow.activeInHierarchy){
				arrow.SetActive(true);
			}
			if(afterValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue){
				afterValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].unitValue;
				if(motorUnit.type == MotorUnitType.Nitrogen)
					afterLabel.text = afterValue + "%";
				else
					afterLabel.text = afterValue + string.Empty;
			}
		}else{
			if(afterLabel.gameObject.activeInHierarchy){
				afterLabel.gameObject.SetActive(false);
			}
			if(arrow.activeInHierarchy){
				arrow.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Runs only when the selected motor reference changes; if several units share the type, the
	/// last one found is kept.
	/// </summary>
	void UpdateCurrentMotor(){
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			
			for(int i = 0; i < motorData.motorUnits.Length; i++){
				if(motorData.motorUnits[i].type == this.type){
					motorUnit = motorData.motorUnits[i];
				}
			}
		}
	}

}
