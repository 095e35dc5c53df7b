/*
 * Holds a prefab reference set in the editor; Awake does nothing.
 */
using UnityEngine;

public class WeRecController : MonoBehaviour {
    public Object werecPrefab;

	void Awake () {
	}
}
