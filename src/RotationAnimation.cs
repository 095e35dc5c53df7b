/*
 * Each frame turns the object by animationSpeed degrees around the chosen local axis. The step is
 * per frame, not per second, so the speed follows the frame rate.
 */
using UnityEngine;

public class RotationAnimation : MonoBehaviour
{
	public AxisnType axisnType = AxisnType.y;
	public float animationSpeed = 1.0f;
	
	private Vector3 tempAngle;
	
    private void Update()
    {
		switch (axisnType) 
		{
			case AxisnType.x: tempAngle = new Vector3(animationSpeed,0,0); break;
			
			case AxisnType.y: tempAngle = new Vector3(0,animationSpeed,0); break;
			
			case AxisnType.z: tempAngle = new Vector3(0,0,animationSpeed); break;
			
			default: break;
		}
		
		this.transform.Rotate(tempAngle);
    }
}
