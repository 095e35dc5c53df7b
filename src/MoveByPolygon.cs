/*
 * Moves the object at constant speed around a closed polygon in local space, completing one lap
 * every TotalTime seconds. Start caches each edge's length and unit direction along with the
 * perimeter, and Update walks those cached edges frame by frame.
 */
using UnityEngine;

public class MoveByPolygon : MonoBehaviour {

	int nowIndex;

	public Vector3[] Polygon;
	public float TotalTime; // in sec

	void Start()
	{
		length = 0;
		edgeLengths = new float[Polygon.Length];
		orient = new Vector3[Polygon.Length];
		for(int i=0;i< Polygon.Length;i++)
		{
			// The last vertex wraps to index 0, so the path is closed.
			int next = i + 1 >= Polygon.Length ? 0 : i+1;
			edgeLengths[i] = (Polygon[next] - Polygon[i]).magnitude;
			orient[i] = (Polygon[next] - Polygon[i]).normalized;
			length += edgeLengths[i];
		}
	}

	void OnEnable()
	{
		nowIndex = 0;
		lengthMoved = 0;
		transform.localPosition = Polygon[0];
	}

	float length;
	float[] edgeLengths;
	Vector3[] orient;

	float speed;

	float lengthMoved;

	void Update()
	{
		// The step per frame is perimeter × deltaTime / TotalTime; for example, a perimeter of 40,
		// a TotalTime of 4 and a deltaTime of 0.02 give a step of 0.2.
		speed = length / (TotalTime / Time.deltaTime);
		transform.localPosition += orient[nowIndex] * speed;
		lengthMoved += speed;
		if (lengthMoved >= edgeLengths[nowIndex])
		{
			lengthMoved -= edgeLengths[nowIndex];
			if ((++nowIndex) >= edgeLengths.Length)
			{
				nowIndex = 0 ;
			}

			// Snaps to the new edge's start plus the carried-over overshoot, so error from
			// stepping along the previous edge does not build up.
			transform.localPosition = Polygon[nowIndex] + orient[nowIndex] * lengthMoved;
		}
	}
}
