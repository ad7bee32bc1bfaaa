// Stand-in for the Unity engine's physics, plain: bodies move by their velocity each physics step,
// sphere colliders report contacts and trigger overlaps, rays and overlap spheres test them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;

		public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }

		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime / mass; }

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - explosionPosition + Vector3.up * upwardsModifier;
			float distance = (transform.position - explosionPosition).magnitude;
			if (distance > explosionRadius) return;
			AddForce(away.normalized * explosionForce * (1f - distance / explosionRadius));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public new Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		internal static HashSet<long> ignoredLayers = new HashSet<long>();
		internal static HashSet<KeyValuePair<SphereCollider, SphereCollider>> touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignoredLayers.Add(Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2));
		}

		static IEnumerable<SphereCollider> Live()
		{
			return Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			foreach (SphereCollider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 toCenter = c.worldCenter - origin;
				float along = Mathf.Clamp(Vector3.Dot(toCenter, dir), 0f, distance);
				// A ray whose origin lies inside a sphere counts as a hit here, because along
				// clamps to 0; Unity's Raycast does not detect colliders that contain the ray
				// origin.
				if ((origin + dir * along - c.worldCenter).sqrMagnitude <= c.radius * c.radius) return true;
			}
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Live().Where(c => (c.worldCenter - position).magnitude <= c.radius + radius).ToArray<Collider>();
		}

		/// <summary>Moves the bodies, then sends the collision and trigger messages of this step.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				// Bodies only keep their velocity here, with no gravity, drag or push-back on
				// contact; Unity's rigidbodies fall under gravity by default.
				body.transform.position += body.velocity * dt;
				if (body.angularVelocity.sqrMagnitude > 0f)
				{
					body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * Mathf.Rad2Deg * dt, body.angularVelocity) * body.transform.rotation;
				}
			}
			SphereCollider[] live = Live().ToArray();
			var now = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();
			for (int i = 0; i < live.Length; i++)
			{
				for (int j = i + 1; j < live.Length; j++)
				{
					SphereCollider a = live[i], b = live[j];
					int la = a.gameObject.layer, lb = b.gameObject.layer;
					if (ignoredLayers.Contains(Math.Min(la, lb) * 64L + Math.Max(la, lb))) continue;
					if ((a.worldCenter - b.worldCenter).magnitude <= a.radius + b.radius) now.Add(new KeyValuePair<SphereCollider, SphereCollider>(a, b));
				}
			}
			foreach (var pair in now)
			{
				// This stub never sends OnTriggerEnter, only OnTriggerStay and OnTriggerExit, and
				// it pairs colliders with no Rigidbody on either side; Unity needs a Rigidbody for
				// these messages and also sends the Enter message.
				if (pair.Key.isTrigger || pair.Value.isTrigger)
				{
					Send(pair.Key, pair.Value, "OnTriggerStay");
				}
				else if (!touching.Contains(pair))
				{
					// Solid contacts only ever get OnCollisionEnter here; Unity also sends
					// OnCollisionStay and OnCollisionExit.
					Vector3 point = (pair.Key.worldCenter + pair.Value.worldCenter) * 0.5f;
					Send(pair.Key, new Collision { gameObject = pair.Value.gameObject, contacts = new[] { new ContactPoint { point = point } } }, "OnCollisionEnter");
					Send(pair.Value, new Collision { gameObject = pair.Key.gameObject, contacts = new[] { new ContactPoint { point = point } } }, "OnCollisionEnter");
				}
			}
			foreach (var pair in touching)
			{
				if (!now.Contains(pair) && (pair.Key.isTrigger || pair.Value.isTrigger) && pair.Key.gameObject != null && pair.Value.gameObject != null)
				{
					Send(pair.Key, pair.Value, "OnTriggerExit");
				}
			}
			touching = now;
		}

		static void Send(SphereCollider to, object argument, string message)
		{
			if (message.StartsWith("OnTrigger"))
			{
				SphereCollider other = (SphereCollider)argument;
				Deliver(to, other, message);
				Deliver(other, to, message);
			}
			else
			{
				Deliver(to, argument, message);
			}
		}

		static void Deliver(SphereCollider to, object argument, string message)
		{
			if (to.destroyed || to.gameObject.dying) return;
			foreach (MonoBehaviour mb in to.gameObject.GetComponents<MonoBehaviour>())
			{
				if (mb.isActiveAndEnabled) Messages.Call(mb, message, argument);
			}
		}
	}
}
