/*
 * Scrolls the named texture offset by the speeds every frame, not every second, on the shared
 * material of all objects using it.
 */
using UnityEngine;

public class UVMove : MonoBehaviour 
{
	public float speedX = 0.5f;
	public float speedY;
	public string TexName="_MainTex";
	private float timeWentX = 0.0f;
	private float timeWentY = 0.0f;
	
	void Start ()
	{
	}
	
	void Update ()
	{
		timeWentY +=  speedY;
		timeWentX +=  speedX;
		renderer.sharedMaterial.SetTextureOffset(TexName, new Vector2(timeWentX,timeWentY));
	}
}
