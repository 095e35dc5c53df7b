/*
 * Trigger volume for one missile part that handles each rigidbody at most once. Obstacles are
 * pushed by an explosion force, crashable obstacles are removed from the distance-enable manager
 * and destroyed, and AI or player vehicles are pushed and sent CRASH unless the guide scene is
 * active or their shield is up.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileChild : MonoBehaviour
{
	public GameObject explosionEffect;
    /// <summary>
    /// Rigidbodies already hit; MissleParent.SetIgnore adds the shooter here so its own missiles
    /// pass through it.
    /// </summary>
    [System.NonSerialized]
    public List<Object> alredyAffect = new List<Object>();
	void OnTriggerEnter( Collider other )
	{
		if( other.attachedRigidbody )
		{
			if( alredyAffect.Contains( other.attachedRigidbody ) )
				return;
			alredyAffect.Add( other.attachedRigidbody );
		}
		if( other.CompareTag( "OBSTACLE" ) )
		{
			other.attachedRigidbody.AddExplosionForce( 150, transform.position, 20, 2 );
			Instantiate(explosionEffect,other.transform.position,Quaternion.identity);
		}else if( other.CompareTag( "ObstacleCrash" ) )
		{
			if(other.attachedRigidbody){
				DistanceEnable de = other.attachedRigidbody.GetComponent<DistanceEnable>();
				if(de){
					DistanceEnableManager.GetManager().Remove(de);
				}
				Destroy(other.attachedRigidbody.gameObject);
			}else{
				DistanceEnable de = other.GetComponent<DistanceEnable>();
				if(de){
					DistanceEnableManager.GetManager().Remove(de);
				}
				Destroy(other.gameObject);
			}
			Instantiate(explosionEffect,other.transform.position,Quaternion.identity);
		}else if( other.transform.root.CompareTag( "AI" )||other.transform.root.CompareTag( "Player" ) )
		{
			if(GameData.isInGuideScene){
				return;
			}
			MotorInput Motor = other.transform.root.GetComponent<MotorInput>();
			// An active shield absorbs the hit: it blinks, and the vehicle is neither pushed nor
			// crashed.
			if(Motor && Motor.shieldTrigger){
				if(Motor.shieldTrigger.gameObject.activeSelf){
					Motor.shieldTrigger.Blink();
					return;
				}
			}
			other.attachedRigidbody.AddExplosionForce( 150, transform.position, 20, 2 );
			Motor.fsm.processEvent( MotorFSM.Event.CRASH, null );
			Instantiate(explosionEffect,other.transform.position,Quaternion.identity);
		}
	}
}
