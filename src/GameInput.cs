/*
 * Wraps Unity input, exposing Escape as the back key and the Horizontal axis.
 */
using UnityEngine;

public static class GameInput {
	
	public static bool GetBackKeyDown() {
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	public static float Horizontal{
		get{return Input.GetAxis("Horizontal");}
	}
	

}
