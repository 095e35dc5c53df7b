/*
 * A nitro boost button. The effect appears once the selected level's nitrogen reaches 100 while
 * the speed motor is not in use. Clicking starts the boost, hides the effect, and closes the guide
 * during the guide scene. Disabling the button ends the speed motor.
 */
using UnityEngine;

public class NitrogenButton : MonoBehaviour
{
	
	public GameObject goNitroEffect;

	void OnEnable()
	{
		// The effect is reset on each enable, and Update turns it back on if the conditions hold.
		if(goNitroEffect.activeSelf)
			goNitroEffect.SetActive(false);
	}
	
	void Update()
	{
		if(GameData.selectedLevel.CurrentNitrogenCount >= 100 && !GameStaticData.inputPlayer.useSpeedMotor && !goNitroEffect.activeSelf)
		{
			goNitroEffect.SetActive(true);
		}
	}

	void OnDisable()
	{
		PlayExeMessage.instance.EndSpeedMotor();
	}

	public void OnClick()
	{
        if (GameData.isInGuideScene)
        {
            GuideExeMessage.instance.CloseGuide();
        }
		goNitroEffect.SetActive(false);
		PlayExeMessage.instance.UseSpeedMotor();
	}
}
