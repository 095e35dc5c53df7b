/*
 * On Start, builds the camera's 32-entry per-layer cull table, with each listed layer's distance
 * multiplied by bias; unlisted layers stay 0, which Unity reads as the far clip plane.
 */
using UnityEngine;

public class LayerCull : MonoBehaviour {
	[System.Serializable]
	public class LayerCullData
	{
		public string name;
		public int layer;
		public int distance;
	}
	public LayerCullData[] layercull;
	public float bias=1.0f;

    void Start()
    {
        float[] distances = new float[32];

        for(int i=0;i<layercull.Length;i++)
        {
            // The layer must lie in 0–31. A layer listed twice keeps its last entry.
            distances[layercull[i].layer] = layercull[i].distance*bias;
        }
        camera.layerCullDistances = distances;
        
    }

}
