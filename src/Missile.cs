/*
 * Homing projectile that, after a 0.2 s delay, turns toward Target and flies along its forward
 * axis while speeding up toward SpeedMax; within 2 units of Target it spawns an effect, sends
 * CRASH to the target's MotorInput state machine and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
	public GameObject Target;
	
	public float Speed = 80;
	public float SpeedMax = 200;
	public float SpeedMult = 1;
	public GameObject explodeEffect;
	bool seek;
	float t;
	
	void Start ()
	{
		Invoke( "StartSeek",0.2f);
	}
	
	void StartSeek()
	{
		seek = true;
	}
	
	void FixedUpdate ()
	{
		GetComponent<Rigidbody>().velocity = new Vector3( transform.forward.x*Speed*Time.fixedDeltaTime , transform.forward.y*Speed*Time.fixedDeltaTime, transform.forward.z*Speed*Time.fixedDeltaTime);
		// t only grows, so the Slerp fraction rises and the turn sharpens; Slerp clamps it, so
		// after about 334 steps the missile aims straight at the target.
		t +=0.003f;
	}
	
	void Update ()
	{
		if (seek && Target) {
			Quaternion LookAt = Quaternion.LookRotation (Target.transform.position - transform.transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, LookAt, t);
			if( Vector3.Distance(transform.position , Target.transform.position)<2 )
			{
				if(explodeEffect){
					Instantiate(explodeEffect,Target.transform.position,Target.transform.rotation);
				}
				MotorInput motorInput = Target.GetComponent<MotorInput>();
				if(motorInput){
                    motorInput.fsm.processEvent(MotorFSM.Event.CRASH, null);
				}
				Destroy(this.gameObject);
			}
		}
		if (Speed < SpeedMax) {
			Speed += SpeedMult*Time.deltaTime;
		}
	}
	
}
