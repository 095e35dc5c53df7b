/*
 * Shows one lit progress segment per grade for one unit type of the selected motor. It looks the
 * unit up again when the selection changes and redraws only when the grade differs from the cached
 * one.
 */
using UnityEngine;

public class UpdateUnitProgressBar : MonoBehaviour {
	
	public MotorUnitType type;

	public GameObject[] progressIns;

	private MotorData motorData;

	private MotorUnit motorUnit;

	/// <summary>
	/// Starting at -1 makes the first Update draw the segments even at grade 0.
	/// </summary>
	private int grade = -1;

	void Start () {
		Update();
	}

	void Update () {
		UpdateCurrentMotor();
		if(grade != motorUnit.unitGrade){
			grade = motorUnit.unitGrade;
			ShowGrade(grade);
		}
	}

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

	/// <summary>
	/// Segments with an index below the grade are active. For example, grade 3 with 5 segments
	/// lights 0 to 2 and hides 3 and 4; grade 0 hides all of them, and a grade above the segment
	/// count lights every one.
	/// </summary>
	void ShowGrade(int grade){
		for(int i=0; i<progressIns.Length; i++){
			if(i < grade)
				progressIns[i].SetActive(true);
			else
				progressIns[i].SetActive(false);
		}
	}
}
