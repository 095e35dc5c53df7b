/*
 * Scrolls a named texture on the material by adding speedX and speedY to its offset every frame.
 * Speeds are therefore per frame, not per second.
 */
using UnityEngine;

public class UVMover : MonoBehaviour
{
	public Material mat;
	public string TexName="_MainTex";

	public float speedX=0.5f,speedY;
	private float timeWentX=0, timeWentY=0;

	public void Start(){
	}

	public void Update()
	{
		timeWentY+=speedY;
		timeWentX+=speedX;
        mat.SetTextureOffset(TexName,new Vector2(timeWentX,timeWentY));
	}
}
