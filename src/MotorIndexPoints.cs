using UnityEngine;

/// <summary>
/// One dot per bike of the list being browsed (MotorShowController.Motors: all bikes, or a
/// competition's), and the dot of the shown bike lit.
/// </summary>
public class MotorIndexPoints : MonoBehaviour {

	public static MotorIndexPoints instance;

	public GameObject[] points;
	public GameObject[] selectedPoints;

	private int motorIndex = -1;

	public void Init () {
		instance = this;
	}

	/// <summary>
	/// Follows the shown bike; ShowSelected runs only when the index changes.
	/// </summary>
	void Update () {
		if(motorIndex != MotorShowController.instance.showIndex) {
			motorIndex = MotorShowController.instance.showIndex;
			ShowSelected();
		}
	}

	/// <summary>
	/// Lays the dots out again for the current list, after MotorShowController.resetMotors.
	/// </summary>
	public void resetPoints () {
		for(int i = 0; i < points.Length; i++) {
			points[i].SetActive(i < MotorShowController.instance.Motors.Length);
		}
		motorIndex = MotorShowController.instance.showIndex;
		ShowSelected();
	}

	public void ShowSelected () {
		for(int i = 0; i < selectedPoints.Length; i++) {
			selectedPoints[i].SetActive(i == motorIndex);
		}
	}
}
