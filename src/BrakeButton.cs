/*
 * Holds the brake while pressed, closing the guide first in the guide scene, and ends it on
 * release or when the component is disabled.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
    void OnDisable()
    {
        PlayExeMessage.instance.EndBrakeMotor();
    }
	
	public void OnPress(bool isPressed)
	{
		if (isPressed)
		{
    		if (GameData.isInGuideScene)
    			GuideExeMessage.instance.CloseGuide();
			PlayExeMessage.instance.StartBrakeMotor();
		}
		else
			PlayExeMessage.instance.EndBrakeMotor();
	}
}
