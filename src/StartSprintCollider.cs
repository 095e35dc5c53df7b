/*
 * Launches moving rigidbodies that enter this trigger. A body with MotorInput gets a CRASH event
 * and an upward velocity of 10. Any other body is thrown up at 100. Static objects, kinematic
 * bodies and colliders without a rigidbody are ignored.
 */
using UnityEngine;

public class StartSprintCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.isStatic)
            return;
        if (other.attachedRigidbody != null &&
            !other.attachedRigidbody.isKinematic)
        {
            MotorInput motorInput = other.attachedRigidbody.GetComponent<MotorInput>();
            if (motorInput)
            {
                motorInput.fsm.processEvent(MotorFSM.Event.CRASH, null);
                other.attachedRigidbody.velocity = Vector3.up * 10;
                other.attachedRigidbody.angularVelocity = Vector3.up * 10;
            }
            else
            {
				other.attachedRigidbody.velocity = Vector3.up*100;
				other.attachedRigidbody.angularVelocity = Vector3.up*10;
            }
        }
    }
}
