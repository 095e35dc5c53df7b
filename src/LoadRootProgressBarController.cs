/*
 * Fakes a loading bar: after each random wait of 0.5–1.5 seconds, the slider grows by that wait
 * divided by GameData.timeOut, so it fills at about one unit per timeOut seconds.
 */
using UnityEngine;

public class LoadRootProgressBarController : MonoBehaviour {
    public UISlider Slider;
    private float progressTime;
    private float nextMoveTime;
    private bool hasInit;
    private float elapsedTime;
	// Use this for initialization
	void Start () {
        progressTime = GameData.timeOut;
        nextMoveTime = 0;
        hasInit = false;
        elapsedTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (!hasInit)
        {
            nextMoveTime = Random.Range(0.5f, 1.5f);
            hasInit = true;
        }
	    elapsedTime += Time.deltaTime;
        if (elapsedTime >= nextMoveTime)
        {
            elapsedTime = 0;
            // Example: with timeOut 10 and a 1.2 s wait, the bar gains 0.12. Time past the wait is
            // discarded when elapsedTime resets.
            Slider.value += nextMoveTime / progressTime;
            hasInit = false;
        }

	}
}
