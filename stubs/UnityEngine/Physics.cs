// Stand-in for Unity's physics (Physics, RaycastHit, Collider, SphereCollider, Rigidbody), spheres only. The level's
// floor is the plane y = 0: a body that would sink below it stops there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Hits the nearest enabled, non-trigger sphere ahead; a sphere that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (SphereCollider c in Host.Live<SphereCollider>().Where(c => c.enabled && !c.isTrigger))
			{
				Vector3 toOrigin = origin - c.worldCenter;
				float along = Vector3.Dot(toOrigin, d);
				float outside = Vector3.Dot(toOrigin, toOrigin) - c.radius * c.radius;
				float discriminant = along * along - outside;
				if (outside <= 0 || along > 0 || discriminant < 0)
					continue;
				float distance = -along - MathF.Sqrt(discriminant);
				if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, point = origin + d * distance, distance = distance };
			}
			return hitInfo.collider != null;
		}

		// Moves the bodies, then sends trigger messages for overlapping spheres of which one is a trigger.
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in Host.Live<Rigidbody>().Where(b => !b.isKinematic))
			{
				if (body.useGravity)
					body.velocity += gravity * dt;
				Vector3 p = body.transform.position + body.velocity * dt;
				if (p.y < 0)
				{
					p.y = 0;
					body.velocity.y = 0;
				}
				body.transform.position = p;
			}
			var now = new HashSet<(Collider, Collider)>();
			List<SphereCollider> spheres = Host.Live<SphereCollider>().Where(c => c.enabled).ToList();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					if (!(a.isTrigger || b.isTrigger) || Vector3.Distance(a.worldCenter, b.worldCenter) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					// A pair that stops overlapping gets no OnTriggerExit here, unlike Unity; nor
					// is a Rigidbody needed on either sphere, which Unity requires for trigger
					// messages.
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					Host.Send(a.gameObject, message, b);
					Host.Send(b.gameObject, message, a);
				}
			touching = now;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform => collider ? collider.transform : null;
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 worldCenter => transform.position + transform.rotation * center;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// Velocity changes at once here; Unity, in its default force mode, applies the force
		/// during the next physics step.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			if (!isKinematic)
				velocity += force / mass * Time.fixedDeltaTime;
		}
	}
}
