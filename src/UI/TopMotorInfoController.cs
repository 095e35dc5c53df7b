/*
 * Shows the grade icon and name of the selected motor. Each frame it compares a cached reference
 * with MotorShowController's selection. When the selection changes, it refreshes both and spawns
 * the change effect at the icon, rotated -90 degrees about z. The cache starts null, so the effect
 * also plays on the first check.
 */
using UnityEngine;

namespace UI{
public class TopMotorInfoController : MonoBehaviour {

	public UISprite iconSprite;

	public UILabel nameLabel;

	public GameObject changeEffect;

	private MotorData motorData;

	void Start () {
		Update();
	}
	
	void Update () {
		if(motorData != MotorShowController.instance.SelectedMotor()){
			motorData = MotorShowController.instance.SelectedMotor();
			ShowIcon(motorData.motorGrade);
			ShowName(motorData.motorName);
			ShowEffect();
		}
	}

	void ShowIcon(int grade){
		UIInfo.SetMotorGradeIcon(iconSprite, grade);
	}

	void ShowName(string name){
		nameLabel.text = name;
	}

	void ShowEffect(){
		Instantiate(changeEffect, iconSprite.gameObject.transform.position, Quaternion.Euler(0, 0, -90));
	}

}
}
