using UnityEngine;

/// <summary>
/// Removes its GameObject a set time after it starts.
/// </summary>
public class DestroyEffect : MonoBehaviour {
	/// <summary>
	/// Seconds counted from Start; 0 removes it at the end of that frame.
	/// </summary>
	public float time;
	
	// Use this for initialization
	void Start () {
		Destroy(gameObject, time);
	}
}
