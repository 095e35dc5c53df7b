using UnityEngine;

/// <summary>
/// The lock shown over a locked bike in the garage. After a purchase it shrinks away in 1 second
/// and then hands back to BuyMotorButton.EndAnimation.
/// </summary>
public class MotorLockTag : MonoBehaviour {
	
	public GameObject lockIcon;
	
	void Update () {
		if(!GameData.isPlayAnimation){
			lockIcon.SetActive(MotorShowController.instance.SelectedMotor().isLock);
		}
	}
	
	public void ShowUnLockAnimation()
	{
		lockIcon.SetActive(true);
		lockIcon.transform.localScale = Vector3.one;
		iTween.ScaleTo(lockIcon, iTween.Hash("x", 0.01f, "y", 0.01f, 
			"time", 1f,
			"islocal", true,
			"ignoretimescale", true));
		
		// Matches the 1 second shrink.
		Invoke("FinishAnimation", 1f);
	}
	
	public void FinishAnimation()
	{
		lockIcon.SetActive(false);
		lockIcon.transform.localScale = Vector3.one;
		BuyMotorButton.instance.EndAnimation();
	}
}
