// Stand-in for the Unity engine's physics types (Collider, BoxCollider, Rigidbody, Physics, Ray, RaycastHit): plain
// state only; nothing is simulated. Physics.Raycast hits only a collider whose hitTest (a host setting) says so.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// Host setting: whether a ray hits this collider (none do by default).
		public Func<Ray, bool> hitTest;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The hit point is the point of the ray nearest the collider's position.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || c.hitTest == null || !c.hitTest(ray)) continue;
				hitInfo.collider = c;
				hitInfo.distance = Math.Max(0f, Vector3.Dot(c.transform.position - ray.origin, ray.direction));
				hitInfo.point = ray.GetPoint(hitInfo.distance);
				return true;
			}
			return false;
		}
	}
}
