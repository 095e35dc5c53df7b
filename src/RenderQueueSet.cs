/*
 * On Start, assigns one render queue value, 3000 unless set, to every listed material.
 */
using UnityEngine;

public class RenderQueueSet : MonoBehaviour {
	
	public Material[] materials;
	public int renderQueue = 3000;

	
	// Use this for initialization
	void Start () {
		for(int i = 0 ; i < materials.Length ; i++){
			materials[i].renderQueue = renderQueue;
		}
	}
	
}
