/*
 * Sets the icon and caption for one motor unit type once, at Start. The sprite name uses the
 * enum's integer value, and each of the four listed types gets a fixed caption. Any other type
 * leaves the label unchanged.
 */
using UnityEngine;

namespace UI{
public class UpdateUnitInfo : MonoBehaviour {

	public MotorUnitType type;

	public UISprite sprIcon;

	public UILabel labName;

	void Start () {
		sprIcon.spriteName = "Icon_Unit_" + (int)type;
		switch(type){
		case MotorUnitType.Brake:
			labName.text = "Brake";
			break;
		case MotorUnitType.Engine:
			labName.text = "Speed";
			break;
		case MotorUnitType.Nitrogen:
			labName.text = "Accel";
			break;
		case MotorUnitType.Tire:
			labName.text = "Turn";
			break;
		}
	}
}
}
