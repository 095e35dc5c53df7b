/*
 * Plays animation clips by name while numeric keypad keys 1 to 6 are held: three idles, left turn,
 * right turn and high-speed drive.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour {
	public AnimationClip idle0;
	public AnimationClip idle1;
	public AnimationClip idle2;
	public AnimationClip driveHighSpeed;
	public AnimationClip turnLeft;
	public AnimationClip turnRight;
	
	Animation animation;
	/// <summary>
	/// Cached once so Update does not fetch the component every frame.
	/// </summary>
	void Awake(){
		animation = GetComponent<Animation>();
	}
	void Update(){
		if(Input.GetKey(KeyCode.Keypad1)){
			animation.Play(idle0.name);
		}
		if(Input.GetKey(KeyCode.Keypad2)){
			animation.Play(idle1.name);
		}
		if(Input.GetKey(KeyCode.Keypad3)){
			animation.Play(idle2.name);
		}
		if(Input.GetKey(KeyCode.Keypad4)){
			animation.Play(turnLeft.name);
		}
		if(Input.GetKey(KeyCode.Keypad5)){
			animation.Play(turnRight.name);
		}
		if(Input.GetKey(KeyCode.Keypad6)){
			animation.Play(driveHighSpeed.name);
		}
	}
}
