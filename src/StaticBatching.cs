/*
 * When the scene starts, combines the static-flagged children of this object into static batches.
 */
using UnityEngine;

public class StaticBatching : MonoBehaviour {
    void Start()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
}
