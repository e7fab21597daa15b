// Plain stand-in of Unity's engine API (UnityEngine): Rigidbody, colliders, LayerMask, Collision, ContactPoint, RaycastHit, Physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	// Layer names as the project's settings would give them: Unity's built-in ones and "NGUI" as user layer 8.
	public struct LayerMask
	{
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_names, layerName); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;
		internal Vector3 m_velocityChange, m_angularVelocityChange;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// As Unity documents ForceMode, only the resulting velocity change is kept for the next fixed step: Force and
		// Acceleration act over the step (Δv = f·Δt), Impulse and VelocityChange at once (Δv = f); Force and Impulse divide by mass.
		Vector3 Change(Vector3 f, ForceMode mode)
		{
			float scale = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
			return f * scale * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f);
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { m_velocityChange += Change(force, mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { m_angularVelocityChange += Change(torque, mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }

		internal void Integrate(float dt)
		{
			Vector3 dv = m_velocityChange, dw = m_angularVelocityChange;
			m_velocityChange = m_angularVelocityChange = Vector3.zero;
			if (isKinematic) return;
			velocity += dv + (useGravity ? Physics.gravity : Vector3.zero) * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity += dw;
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotation) != 0)
			{
				Vector3 local = transform.InverseTransformDirection(angularVelocity);
				if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) local.x = 0f;
				if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) local.y = 0f;
				if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) local.z = 0f;
				angularVelocity = transform.TransformDirection(local);
			}
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f)
				transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// World bounds of a local box: the box's eight corners carried through the transform.
		internal Bounds WorldBox(Vector3 center, Vector3 size)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
				Vector3 p = transform.TransformPoint(c);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return WorldBox(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is bounded by its enclosing cube carried through the transform, so a rotated
		/// sphere gets wider bounds in this stub, unlike Unity, whose sphere bounds stay an
		/// axis-aligned cube of the scaled radius around the center.
		/// </summary>
		public override Bounds bounds { get { return WorldBox(center, Vector3.one * radius * 2f); } }
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public float steerAngle;
		public bool isGrounded { get; internal set; }
		public override Bounds bounds { get { return WorldBox(center - Vector3.up * suspensionDistance * 0.5f, new Vector3(radius * 2f, radius * 2f + suspensionDistance, radius * 2f)); } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		const float Skin = 0.01f;

		// A touching pair of colliders: c belongs to the moving body, n points from o towards c.
		class Contact
		{
			public Collider c, o;
			public bool trigger;
			public Vector3 n, point;
		}

		static Dictionary<(int, int), Contact> s_contacts = new Dictionary<(int, int), Contact>();

		static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).enabled) all.Add((Collider)o);
			return all;
		}

		// Nearest solid collider whose world bounds the ray enters (not one it starts inside) on the mask's layers.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders())
			{
				// Trigger colliders are always skipped in this stub, and the default mask of -1
				// includes the Ignore Raycast layer, unlike Unity, where raycasts hit triggers by
				// default and the default mask leaves out Ignore Raycast. The test also runs
				// against each collider's world bounds rather than its shape.
				if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					if (Mathf.Abs(d[i]) < 1e-9f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = i; }
					far = Mathf.Min(far, t2);
				}
				if (near > far || near < 0f || near > best) continue;
				best = near;
				Vector3 normal = Vector3.zero;
				normal[axis] = d[axis] > 0f ? -1f : 1f;
				hitInfo = new RaycastHit { point = origin + d * near, normal = normal, distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}

		// Integrates the bodies, then for each non-kinematic body's colliders against every other collider: triggers
		// report enter/exit, solids push the body out along the axis of least overlap and report collisions; a wheel
		// is grounded while its body presses it onto a solid collider below.
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				((Rigidbody)o).Integrate(dt);
				// Kinematic bodies are never tested against other colliders in this stub, so a
				// kinematic body meeting a static trigger sends no trigger messages, unlike Unity,
				// which reports triggers for that pair.
				if (!((Rigidbody)o).isKinematic) bodies.Add((Rigidbody)o);
			}
			List<Collider> all = Colliders();
			Dictionary<Collider, Rigidbody> owner = new Dictionary<Collider, Rigidbody>(ReferenceEqualityComparer.Instance);
			foreach (Collider c in all)
			{
				owner[c] = c.attachedRigidbody;
				if (c is WheelCollider) ((WheelCollider)c).isGrounded = false;
			}
			// A body's index, and the bounds of colliders met: a collider met as "other" has not moved yet this step.
			Dictionary<Rigidbody, int> index = new Dictionary<Rigidbody, int>(ReferenceEqualityComparer.Instance);
			for (int k = 0; k < bodies.Count; k++) index[bodies[k]] = k;
			Dictionary<Collider, Bounds> met = new Dictionary<Collider, Bounds>(ReferenceEqualityComparer.Instance);
			Dictionary<(int, int), Contact> now = new Dictionary<(int, int), Contact>();
			List<Contact> entered = new List<Contact>();
			for (int k = 0; k < bodies.Count; k++)
			{
				Rigidbody body = bodies[k];
				Vector3 v0 = body.velocity;
				foreach (Collider c in all)
				{
					if ((object)owner[c] != body) continue;
					foreach (Collider o in all)
					{
						Rigidbody ob = owner[o];
						int j;
						if ((object)ob == body || (ob != null && index.TryGetValue(ob, out j) && j < k)) continue;
						Bounds a = c.bounds, b;
						if (!met.TryGetValue(o, out b)) met[o] = b = o.bounds;
						int axis = 0;
						float least = float.PositiveInfinity;
						for (int i = 0; i < 3; i++)
						{
							float overlap = Mathf.Min(a.max[i] - b.min[i], b.max[i] - a.min[i]);
							if (overlap < least) { least = overlap; axis = i; }
						}
						if (least < -Skin) continue;
						Contact ct = new Contact { c = c, o = o, trigger = c.isTrigger || o.isTrigger, point = b.ClosestPoint(a.center) };
						ct.n[axis] = a.center[axis] >= b.center[axis] ? 1f : -1f;
						if (!ct.trigger)
						{
							if (least > 0f)
							{
								body.transform.position += ct.n * least;
								float into = Vector3.Dot(body.velocity, ct.n);
								if (into < 0f) body.velocity -= ct.n * into;
							}
							if (c is WheelCollider && ct.n.y > 0.5f && v0.y < -1e-4f) ((WheelCollider)c).isGrounded = true;
						}
						(int, int) key = (c.GetInstanceID(), o.GetInstanceID());
						now[key] = ct;
						if (!s_contacts.ContainsKey(key)) entered.Add(ct);
					}
				}
			}
			List<Contact> left = new List<Contact>();
			foreach (KeyValuePair<(int, int), Contact> kv in s_contacts)
				if (!now.ContainsKey(kv.Key) && Live(kv.Value.c) && Live(kv.Value.o)) left.Add(kv.Value);
			s_contacts = now;
			// Only Enter and Exit phases are sent in this stub, unlike Unity, which also sends
			// OnCollisionStay and OnTriggerStay on every step while a pair keeps touching.
			foreach (Contact ct in entered) Report(ct, "Enter");
			foreach (Contact ct in left) Report(ct, "Exit");
		}

		// Unity sends the message to both sides: each collider's object and its body's object.
		static void Report(Contact ct, string phase)
		{
			for (int side = 0; side < 2; side++)
			{
				Collider me = side == 0 ? ct.c : ct.o, other = side == 0 ? ct.o : ct.c;
				object arg = other;
				if (!ct.trigger)
				{
					Vector3 n = side == 0 ? ct.n : -ct.n;
					Rigidbody mine = me.attachedRigidbody, theirs = other.attachedRigidbody;
					arg = new Collision
					{
						collider = other, rigidbody = theirs,
						relativeVelocity = (mine != null ? mine.velocity : Vector3.zero) - (theirs != null ? theirs.velocity : Vector3.zero),
						contacts = new[] { new ContactPoint { point = ct.point, normal = n, thisCollider = me, otherCollider = other } }
					};
				}
				string message = (ct.trigger ? "OnTrigger" : "OnCollision") + phase;
				GameObject go = me.gameObject;
				Rigidbody rb = me.attachedRigidbody;
				if (go) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
				if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			s_contacts = new Dictionary<(int, int), Contact>();
		}
	}
}
