/*
 * Applies the configured render queue to the renderer's material once at Start.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue = 2900;
	
	void Start ()
	{   
		this.renderer.material.renderQueue = this.renderQueue;
	}
}
