// Stand-in for the Unity engine, written from the game's calls: colliders, rigidbodies, ray casts
// and a plain physics step (box overlaps, push-out, trigger and collision messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return (Rigidbody)gameObject.GetComponentInParent(typeof(Rigidbody)); } }

		internal virtual void LocalBox(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; }

		// Distance along the local ray (unit direction) to the surface, or -1.
		internal virtual float LocalRaycast(Vector3 o, Vector3 d)
		{
			Vector3 min, max;
			LocalBox(out min, out max);
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(di) < 1e-9f)
				{
					if (oi < lo || oi > hi) return -1;
					continue;
				}
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			return enter <= exit && enter >= 0 ? enter : -1;
		}

		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 lo, hi;
			LocalBox(out lo, out hi);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			min = center - size / 2;
			max = center + size / 2;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public int direction = 1;

		Vector3 Axis { get { return direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward; } }

		internal override void LocalBox(out Vector3 min, out Vector3 max)
		{
			Vector3 half = Vector3.one * radius + Axis * Math.Max(0, height / 2 - radius);
			min = center - half;
			max = center + half;
		}

		internal override float LocalRaycast(Vector3 o, Vector3 d)
		{
			Vector3 a = center - Axis * Math.Max(0, height / 2 - radius), b = center + Axis * Math.Max(0, height / 2 - radius);
			Vector3 ba = b - a, oa = o - a;
			float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa);
			float qa = baba - bard * bard, qb = baba * Vector3.Dot(d, oa) - baoa * bard;
			float qc = baba * Vector3.Dot(oa, oa) - baoa * baoa - radius * radius * baba;
			if (qa > 1e-9f)
			{
				float h = qb * qb - qa * qc;
				if (h < 0) return -1;
				float t = (-qb - (float)Math.Sqrt(h)) / qa, y = baoa + t * bard;
				if (y > 0 && y < baba) return t >= 0 ? t : -1;
			}
			float best = -1;
			foreach (Vector3 end in new[] { a, b })
			{
				Vector3 oc = o - end;
				float sb = Vector3.Dot(d, oc), sc = Vector3.Dot(oc, oc) - radius * radius, sh = sb * sb - sc;
				float t = sh >= 0 ? -sb - (float)Math.Sqrt(sh) : -1;
				if (t >= 0 && (best < 0 || t < best)) best = t;
			}
			return best;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		internal Vector3? target;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void MovePosition(Vector3 position) { target = position; }

		public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

		/// <summary>
		/// The position is ignored here, so only the linear push is applied, while Unity also adds
		/// the torque that comes from pushing off centre.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }

		internal void Integrate()
		{
			if (target.HasValue) transform.position = target.Value;
			target = null;
			if (useGravity) velocity += Physics.gravity * Time.fixedDeltaTime;
			transform.position += velocity * Time.fixedDeltaTime;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return transform.gameObject; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			touching.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
			else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.ActiveObjects())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 o = c.transform.InverseTransformPoint(origin);
				Vector3 d = c.transform.InverseTransformPoint(origin + direction) - o;
				float scale = d.magnitude;
				float t = c.LocalRaycast(o, d / scale);
				if (t < 0) continue;
				t /= scale;
				if (t <= best)
				{
					best = t;
					// This stub fills in only the collider, while Unity's hit also reports the
					// point, normal and distance.
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude + 1e-4f, layerMask);
		}

		// Moves the bodies, then finds overlapping colliders: triggers get their messages, solid
		// colliders push a body out and report the contact when it begins.
		internal static void Step()
		{
			foreach (GameObject go in Host.ActiveObjects())
				foreach (Component c in go.components.ToArray())
					if (c is Rigidbody) ((Rigidbody)c).Integrate();
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					Pair(all[i], all[j], now);
			foreach ((Collider a, Collider b) in touching)
				if (a.isTrigger || b.isTrigger)
					if (!now.Contains((a, b)) && a && b) Send(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Pair(Collider a, Collider b, HashSet<(Collider, Collider)> now)
		{
			if (!a || !b || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) return;
			if (ignored.Contains((a.gameObject.layer, b.gameObject.layer))) return;
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			if ((ra == null && rb == null) || ra == rb) return;
			Vector3 depth;
			if (!Overlap(a, b, out depth)) return;
			bool begins = !touching.Contains((a, b));
			now.Add((a, b));
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, b, begins ? "OnTriggerEnter" : "OnTriggerStay");
				return;
			}
			// This stub moves only one body, by the whole depth, and only removes its velocity
			// into the contact. Unity's solver shares the correction between the dynamic bodies by
			// mass and applies friction and bounce.
			if (ra != null && (rb == null || ra.mass <= rb.mass)) PushOut(ra, depth);
			else PushOut(rb, -depth);
			// This stub sends only OnCollisionEnter, while Unity also sends OnCollisionStay and
			// OnCollisionExit.
			if (begins) Send(a, b, "OnCollisionEnter");
		}

		// Overlap of the world boxes; depth is the smallest move that takes a out of b.
		static bool Overlap(Collider a, Collider b, out Vector3 depth)
		{
			Vector3 amin, amax, bmin, bmax;
			// Each collider is reduced to the world-axis box around it, so a capsule or a rotated
			// box is tested as that box, while Unity tests the actual shapes.
			a.WorldBounds(out amin, out amax);
			b.WorldBounds(out bmin, out bmax);
			depth = Vector3.zero;
			float best = float.MaxValue;
			const float eps = 1e-3f;
			for (int i = 0; i < 3; i++)
			{
				float alo = Get(amin, i), ahi = Get(amax, i), blo = Get(bmin, i), bhi = Get(bmax, i);
				float overlap = Math.Min(ahi, bhi) - Math.Max(alo, blo);
				if (overlap < -eps) return false;
				if (overlap < best)
				{
					best = overlap;
					float sign = alo + ahi < blo + bhi ? -1 : 1;
					depth = Vector3.zero;
					Set(ref depth, i, sign * Math.Max(0, overlap));
				}
			}
			return true;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static void Set(ref Vector3 v, int i, float value)
		{
			if (i == 0) v.x = value; else if (i == 1) v.y = value; else v.z = value;
		}

		static void PushOut(Rigidbody body, Vector3 depth)
		{
			if (depth.sqrMagnitude == 0) return;
			body.transform.position += depth;
			Vector3 n = depth.normalized;
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0) body.velocity -= n * into;
		}

		static void Send(Collider a, Collider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			Host.SendToObject(a.gameObject, message, collision ? (object)new Collision { collider = b } : b);
			Host.SendToObject(b.gameObject, message, collision ? (object)new Collision { collider = a } : a);
		}
	}
}
