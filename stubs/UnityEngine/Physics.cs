// Stand-in for the Unity engine's physics: every collider is a sphere. After each frame's
// updates a pair that starts to overlap sends OnTriggerEnter (one side a trigger) or
// OnCollisionEnter to the scripts of both objects; Raycast and SphereCast hit the nearest sphere.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		internal Vector3 centre { get { return transform.position; } }
		internal bool live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		internal static void Step()
		{
			List<Collider> all = new List<Collider>();
			foreach (Component c in Engine.components) if (c is Collider && ((Collider)c).live) all.Add((Collider)c);
			overlaps.RemoveWhere(p => !p.Item1.live || !p.Item2.live);
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.transform.root == b.transform.root) continue;
					float r = a.radius + b.radius;
					bool touching = (a.centre - b.centre).sqrMagnitude <= r * r;
					if (!touching) { overlaps.Remove((a, b)); continue; }
					if (overlaps.Add((a, b))) entered.Add((a, b));
				}
			// Sends these messages whatever the objects carry, unlike Unity, which raises trigger
			// and collision events only when one side of the pair has a Rigidbody.
			foreach (var (a, b) in entered)
			{
				if (a.isTrigger || b.isTrigger)
				{
					if (a.live && b.live) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (a.live && b.live) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return SphereCast(ray, 0, out hit, maxDistance); }

		public static bool SphereCast(Ray ray, float radius, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Component c in Engine.components)
			{
				Collider col = c as Collider;
				if (col == null || !col.live) continue;
				float r = col.radius + radius;
				Vector3 oc = col.centre - ray.origin;
				float along = Vector3.Dot(oc, ray.direction);
				float d2 = oc.sqrMagnitude - along * along;
				if (d2 > r * r) continue;
				float t = along - Mathf.Sqrt(r * r - d2);
				if (t < 0) continue; // behind the origin, or the cast starts inside it
				if (t <= maxDistance && t < hit.distance) hit = new RaycastHit { collider = col, distance = t, point = ray.origin + ray.direction * t };
			}
			return hit.collider != null;
		}
	}
}
