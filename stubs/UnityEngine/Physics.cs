// Stand-in for the Unity engine: plain sphere physics (triggers, rays, rigidbody drift) and a straight-line NavMeshAgent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual float Radius { get { return 0; } }

		internal Vector3 Centre { get { return transform.position; } }

		internal bool Working { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Radius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;

		// A force given once, as Unity's default force mode over one 0.02 s physics step.
		public void AddForce(Vector3 force)
		{
			velocity += force * (0.02f / mass);
		}
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> pairs = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.Objects())
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.Working)
						all.Add(col);
				}
			return all;
		}

		/// <summary>The nearest sphere the ray meets within maxDistance; triggers and a sphere the ray starts inside are not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				// Triggers are always skipped here, while Unity's raycasts hit triggers by
				// default.
				if (c.isTrigger)
					continue;
				Vector3 toCentre = c.Centre - origin;
				float r = c.Radius;
				if (toCentre.magnitude <= r)
					continue;
				float along = Vector3.Dot(toCentre, d);
				if (along < 0)
					continue;
				float off2 = Vector3.Dot(toCentre, toCentre) - along * along;
				if (off2 > r * r)
					continue;
				float dist = along - (float)Math.Sqrt(r * r - off2);
				if (dist <= maxDistance && dist < best)
				{
					best = dist;
					hitInfo = new RaycastHit { collider = c, point = origin + d * dist, distance = dist };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to both objects of each overlap that has a trigger.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any overlap that has a trigger counts here, even when neither object has a
					// Rigidbody, while Unity needs a Rigidbody on at least one of the two before
					// it sends trigger messages.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject)
						continue;
					if (Vector3.Distance(a.Centre, b.Centre) < a.Radius + b.Radius)
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> p in now)
				Send(p, pairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (KeyValuePair<Collider, Collider> p in pairs)
				if (!now.Contains(p) && p.Key.Working && p.Value.Working)
					Send(p, "OnTriggerExit");
			pairs = now;
		}

		static void Send(KeyValuePair<Collider, Collider> p, string message)
		{
			if (p.Key.Working && p.Value.Working)
				p.Key.gameObject.SendMessage(message, p.Value, SendMessageOptions.DontRequireReceiver);
			if (p.Key.Working && p.Value.Working)
				p.Value.gameObject.SendMessage(message, p.Key, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Moves rigidbodies by their velocity and navigation agents toward their destination.</summary>
		internal static void Move()
		{
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					Rigidbody body = c as Rigidbody;
					// Velocity alone moves the body here, with no gravity, drag or collision,
					// while Unity's Rigidbody falls under gravity by default.
					if (body != null)
						go.transform.position += body.velocity * Time.deltaTime;
					UnityEngine.AI.NavMeshAgent agent = c as UnityEngine.AI.NavMeshAgent;
					if (agent != null && agent.enabled)
						agent.Walk();
				}
			}
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		internal bool stopped;
		internal bool hasDestination;
		Vector3 target;

		public Vector3 destination
		{
			get { return target; }
			set
			{
				target = value;
				hasDestination = true;
			}
		}

		public void Stop()
		{
			stopped = true;
		}

		public void Stop(bool stopUpdates)
		{
			stopped = true;
		}

		public void Resume()
		{
			stopped = false;
		}

		internal void Walk()
		{
			if (stopped || !hasDestination)
				return;
			Vector3 to = target - transform.position;
			to.y = 0;
			// Like Unity's agent it halts once inside stoppingDistance, at the end of a whole step.
			if (to.magnitude <= stoppingDistance)
				return;
			// The agent turns to face its way at once here, while Unity's agent turns at its
			// angularSpeed and speeds up with its acceleration.
			transform.rotation = Quaternion.LookRotation(to);
			transform.position += to.normalized * Math.Min(to.magnitude, speed * Time.deltaTime);
		}
	}
}
