/*
 * Sets flare brightness to one over its depth along the main camera's forward axis, so at depth
 * 0.5 the brightness is 2.
 */
using UnityEngine;


public class ScaleLensFlare : MonoBehaviour {
	private LensFlare lf;
	
	void  Start (){
		lf = GetComponent<LensFlare>();
	}
	
	void  Update (){
		if (lf && Camera.main) {
			var dir = lf.transform.position - Camera.main.transform.position;
			var dot = Vector3.Dot (dir, Camera.main.transform.forward);
			lf.brightness = 1.0F / dot;
		}
	}
}
