/*
 * Draws a GUI label on every GUI pass inside a rect lying wholly off screen, so no text shows.
 */
using UnityEngine;

public class WalkAroundFrontCache : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(-150, -100, 150, 100), "请无视我");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
