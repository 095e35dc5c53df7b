/*
 * Flies a missile group along a looping waypoint path at 150 units per second, turning toward the
 * current waypoint each frame, and destroys it 5 seconds after Start. SetWayPoints must be called
 * before the first Update, because waypoints is read every frame.
 */
using UnityEngine;
using System.Collections;

public class MissleParent : MonoBehaviour
{
	[System.NonSerialized]
	public ArrayList waypoints;
	[System.NonSerialized]
	public int currentWaypoint = 0;
	public MissileChild[] MissileChildren;
	public void SetIgnore( Rigidbody root )
	{
		foreach( MissileChild mc in MissileChildren )
		{
			mc.alredyAffect.Add( root );
		}
	}
	void Start(){
		Destroy(gameObject,5.0f);
	}
	public void SetWayPoints(ArrayList waypoints,int currentWaypoint){
		this.waypoints = waypoints;
		this.currentWaypoint = currentWaypoint;
	}
	void Update()
	{
		Quaternion rotation = Quaternion.LookRotation (((GameObject)waypoints[currentWaypoint]).transform.position - transform.transform.position);
		// The Lerp fraction is deltaTime times 14, about 0.23 at 60 fps, so the heading closes on
		// the waypoint quickly without snapping.
		transform.rotation = Quaternion.Lerp (transform.rotation, rotation,Time.deltaTime * 14);
		transform.position = transform.position + transform.forward*150*Time.deltaTime;
		
		if(Vector3.Distance(transform.position,((GameObject)waypoints[currentWaypoint]).transform.position) <25){
			++currentWaypoint;
			// Wrapping to 0 makes the path loop until the timed destroy.
			if(currentWaypoint>=waypoints.Count){
				currentWaypoint = 0;
			}
		}
		CheckWayPoint();
	}
	
	
	
	void CheckWayPoint ()
	{
		Transform currentWaypointTrans = ((GameObject)waypoints[this.currentWaypoint]).transform;
		// The waypoint is taken at the missile's own height, so only horizontal distance counts in
		// this second check.
		Vector3 carRelativeToWaypoint = transform.InverseTransformPoint( currentWaypointTrans.position.x, transform.position.y, currentWaypointTrans.position.z );
		if( carRelativeToWaypoint.magnitude < 25)
		{
			this.currentWaypoint++;
			if( this.currentWaypoint>= this.waypoints.Count )
				this.currentWaypoint = 0;
		}
	}
}
