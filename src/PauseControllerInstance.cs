/*
 * On Start, copies the pause controller assigned in the inspector into the static GameStaticData
 * field, where other code reads it.
 */
using UnityEngine;

public class PauseControllerInstance : MonoBehaviour {
    public EleckTek.PauseController pauseController;
	// Use this for initialization
	void Start () {
        GameStaticData.pauseController = pauseController;
	}
	
}
