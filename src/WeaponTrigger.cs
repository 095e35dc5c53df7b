/*
 * Keeps the weapon's hit collider off until 0.2 seconds after each enable. In the guide scene it
 * doubles the collider's size in Awake, which requires a BoxCollider.
 */
using UnityEngine;

public class WeaponTrigger : MonoBehaviour {
    public bool isLeft;
    Collider collider;
	// Use this for initialization
	void Start () {
	}
    void Awake()
    {
        collider = GetComponent<Collider>();
        collider.enabled = false;
        if (GameData.isInGuideScene)
        {
            BoxCollider mycollider = collider as BoxCollider;
            mycollider.size *= 2;
        }
    }

    void OnEnable()
    {
        //Can't immidiately change the collider
        Invoke("EnableCollider", 0.2f);
    }

    void EnableCollider()
    {
        collider.enabled = true;
    }

    void OnDisable()
    {
        // Cancelling the pending call keeps a quick disable from being followed by the delayed
        // enable.
        CancelInvoke("EnableCollider");
        collider.enabled = false;
    }
}
