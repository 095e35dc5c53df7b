using UnityEngine;

public class SetQueue : MonoBehaviour {
    public int queue;
	// Use this for initialization
	void Start () {
        // Changes the shared material, which affects every object using it.
        renderer.sharedMaterial.renderQueue = queue;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
