using UnityEngine;

/// <summary>
/// The garage camera. LevelLoad turns it off for a race and PlayExeMessage turns it back on; the
/// promo dialog moves it aside so the bike shows beside the dialog.
/// </summary>
public class MotorCameraController : MonoBehaviour {
	
	public static MotorCameraController instance;
	
	public Vector3 promoPosition;
	private Vector3 normalPosition;
	
	void Awake () {
		instance = this;
		normalPosition = transform.localPosition;
	}
	
	public void ShowMotorPromo()
	{
		transform.localPosition = promoPosition;
	}
	
	public void HideMotorPromo()
	{
		transform.localPosition = normalPosition;
	}
}
