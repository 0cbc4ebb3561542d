// Stand-in for Unity's physics, plain: Rigidbody moves by velocity / forces / drag at each fixed step
// (no gravity, no collision response); colliders have world bounds (axis-aligned boxes) whose overlaps
// send OnTrigger* / OnCollision*; Physics.Raycast hits those bounds; a grounded WheelCollider drives, brakes and grips at its contact point.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

	public struct Ray
	{
		Vector3 m_origin, m_direction;
		public Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }
		public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
	}

	public sealed class Rigidbody : Component
	{
		internal Vector3 m_velocity, m_angularVelocity;
		Vector3 m_dv, m_dw;                 // velocity changes waiting for the next step
		bool m_hasMovePosition, m_hasMoveRotation;
		Vector3 m_movePosition;
		Quaternion m_moveRotation;

		const float MaxAngularVelocity = 7f;   // Unity's default limit, rad/s

		public float mass = 1f;
		public float drag = 0f;
		public float angularDrag = 0.05f;
		public bool isKinematic;
		/// <summary>
		/// useGravity is not read by Step, so a body with it set never falls; in Unity a
		/// non-kinematic body with useGravity set gains Physics.gravity at every fixed step.
		/// </summary>
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass = Vector3.zero;

		// As in PhysX, a kinematic body ignores velocities set on it.
		public Vector3 velocity { get { return m_velocity; } set { if (!isKinematic) m_velocity = value; } }
		public Vector3 angularVelocity { get { return m_angularVelocity; } set { if (!isKinematic) m_angularVelocity = value; } }
		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { if (value) constraints |= RigidbodyConstraints.FreezeRotation; else constraints &= ~RigidbodyConstraints.FreezeRotation; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		internal Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		// Diagonal inertia of a solid box spanning the attached colliders (a unit cube when there are none).
		internal Vector3 inertiaTensor
		{
			get
			{
				Vector3 s = Vector3.one;
				bool any = false;
				Bounds all = new Bounds();
				foreach (Collider c in gameObject.GetComponentsInChildren<Collider>())
					if ((object)c.attachedRigidbody == (object)this && !(c is WheelCollider))
					{
						Bounds b = c.bounds;
						if (!any) { all = b; any = true; }
						else { all.Encapsulate(b.min); all.Encapsulate(b.max); }
					}
				if (any) s = all.size;
				float k = mass / 12f;
				return new Vector3(Math.Max(1e-3f, k * (s.y * s.y + s.z * s.z)), Math.Max(1e-3f, k * (s.x * s.x + s.z * s.z)), Math.Max(1e-3f, k * (s.x * s.x + s.y * s.y)));
			}
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: m_dv += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: m_dv += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: m_dv += force / mass; break;
				case ForceMode.VelocityChange: m_dv += force; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 change = torque;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
			{
				// through the inertia, in the body's own axes
				Quaternion r = transform.rotation;
				Vector3 local = Quaternion.Inverse(r) * torque;
				Vector3 inertia = inertiaTensor;
				change = r * new Vector3(local.x / inertia.x, local.y / inertia.y, local.z / inertia.z);
			}
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) change *= Time.fixedDeltaTime;
			m_dw += change;
		}
		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }

		internal Vector3 GetPointVelocity(Vector3 worldPoint) { return m_velocity + Vector3.Cross(m_angularVelocity, worldPoint - worldCenterOfMass); }

		public void MovePosition(Vector3 position) { m_movePosition = position; m_hasMovePosition = true; }
		public void MoveRotation(Quaternion rot) { m_moveRotation = rot; m_hasMoveRotation = true; }


		internal void Step(float dt)
		{
			Transform t = transform;
			if (m_hasMovePosition) { t.position = m_movePosition; m_hasMovePosition = false; }
			if (m_hasMoveRotation) { t.rotation = m_moveRotation; m_hasMoveRotation = false; }
			if (isKinematic) { m_dv = Vector3.zero; m_dw = Vector3.zero; return; }
			m_velocity += m_dv;
			m_angularVelocity += m_dw;
			m_dv = Vector3.zero;
			m_dw = Vector3.zero;
			m_velocity *= Mathf.Clamp01(1f - drag * dt);
			m_angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (m_angularVelocity.magnitude > MaxAngularVelocity) m_angularVelocity = m_angularVelocity.normalized * MaxAngularVelocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) m_velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) m_velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) m_velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) m_angularVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) m_angularVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) m_angularVelocity.z = 0f;
			if (m_velocity != Vector3.zero) t.position += m_velocity * dt;
			float w = m_angularVelocity.magnitude;
			if (w > 1e-6f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, m_angularVelocity) * t.rotation;
		}
	}

	public class Collider : Component
	{
		bool m_enabled = true;
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; (object)t != null; t = t.m_parent)
				{
					Rigidbody rb = t.m_gameObject.GetComponent<Rigidbody>();
					if ((object)rb != null) return rb;
				}
				return null;
			}
		}

		// Local box (center, size) that the collider occupies, before the transform.
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

		/// <summary>
		/// Every collider, whatever its shape, becomes the world axis-aligned box around its eight
		/// transformed LocalBox corners, and all overlaps and raycasts test that box. Unity tests
		/// the actual sphere, capsule, wheel or mesh shape, so near corners this stub reports hits
		/// and contacts that Unity would not.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 c, s;
				LocalBox(out c, out s);
				Transform t = transform;
				Vector3 h = s * 0.5f;
				Bounds b = new Bounds(t.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
				return b;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public sealed class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (2f * radius); }
	}

	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override void LocalBox(out Vector3 c, out Vector3 s)
		{
			c = center;
			float d = 2f * radius, h = Math.Max(height, d);
			s = new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
		}
	}

	/// <summary>
	/// With no LocalBox override, sharedMesh is ignored and the collider is the base unit box at
	/// its transform; Unity collides against the mesh itself.
	/// </summary>
	public sealed class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float sidewaysSlip;
	}

	// Holds its values; at each fixed step it looks for ground under it (a ray of suspensionDistance + radius
	// down from its center) and turns the body's motion into rpm and sideways slip (m/s); on the ground its motor
	// torque pushes the body along the wheel's heading (no grip, no brakes).
	public sealed class WheelCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		internal float m_rpm;
		internal bool m_grounded;
		internal WheelHit m_hit;

		public float rpm { get { return m_rpm; } }
		public bool isGrounded { get { return m_grounded; } }

		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(0f, 2f * radius, 2f * radius); }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = m_grounded ? m_hit : default(WheelHit);
			return m_grounded;
		}

		internal void Step(float dt)
		{
			Transform t = transform;
			Vector3 c = t.TransformPoint(center);
			Rigidbody body = attachedRigidbody;
			RaycastHit rh;
			m_grounded = Physics.RaycastIgnoring(c, -t.up, out rh, suspensionDistance + radius, Physics.DefaultRaycastLayers, body);
			Quaternion steer = t.rotation * Quaternion.Euler(0f, steerAngle, 0f);
			Vector3 fwd = steer * Vector3.forward, side = steer * Vector3.right;
			Vector3 v = (object)body != null ? body.GetPointVelocity(c) : Vector3.zero;
			if (m_grounded)
			{
				m_hit.collider = rh.collider;
				m_hit.point = rh.point;
				m_hit.normal = rh.normal;
				m_hit.sidewaysSlip = Vector3.Dot(v, side);
				float speed = Vector3.Dot(v, fwd);
				m_rpm = speed / (2f * Mathf.PI * radius) * 60f;
				if ((object)body != null)
				{
					// The body's weight, shared by its wheels, is what a tyre can hold on with (friction 1, g 9.81):
					// the motor pushes, the brake slows up to a stop, grip takes away part of the sideways slide.
					float load = body.mass / Mathf.Max(1, body.GetComponentsInChildren<WheelCollider>().Length);
					float brake = Mathf.Min(brakeTorque / radius, Mathf.Abs(speed) * load / dt);
					float grip = Mathf.Clamp(-m_hit.sidewaysSlip * 0.5f * load / dt, -load * 9.81f, load * 9.81f);
					// Grounded wheels only push along and across their heading, with no suspension
					// spring or damper force, so the body is not held up by its wheels as it would
					// be in Unity.
					Vector3 force = fwd * (motorTorque / radius - Mathf.Sign(speed) * brake) + side * grip;
					body.AddForce(force);
					// Pushed at the contact point; the suspension keeps the body level, so only the turn about the wheel's up is kept.
					body.AddTorque(t.up * Vector3.Dot(Vector3.Cross(rh.point - body.worldCenterOfMass, force), t.up));
				}
			}
		}
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	/// <summary>
	/// Nothing here reads connectedBody or adds any constraint, so joined bodies move
	/// independently; Unity keeps them on a shared hinge axis.
	/// </summary>
	public sealed class HingeJoint : Joint { }

	public struct ContactPoint
	{
		internal Vector3 m_point, m_normal;
		public Vector3 point { get { return m_point; } }
		public Vector3 normal { get { return m_normal; } }
	}

	public class Collision
	{
		internal Collider m_collider;
		internal Vector3 m_relativeVelocity;
		internal ContactPoint[] m_contacts;

		public Collider collider { get { return m_collider; } }
		public GameObject gameObject { get { return m_collider.gameObject; } }
		public Rigidbody rigidbody { get { return m_collider.attachedRigidbody; } }
		public Transform transform { get { Rigidbody rb = rigidbody; return (object)rb != null ? rb.transform : m_collider.transform; } }
		public Vector3 relativeVelocity { get { return m_relativeVelocity; } }
		public ContactPoint[] contacts { get { return m_contacts; } }
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Vector2 textureCoord;
		public Collider collider { get { return m_collider; } }
		public Transform transform { get { if ((object)m_collider == null) return null; Rigidbody rb = m_collider.attachedRigidbody; return (object)rb != null ? rb.transform : m_collider.transform; } }
		public Rigidbody rigidbody { get { return (object)m_collider == null ? null : m_collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// Unity's built-in layers 0..7, then the names the scripts ask for, from 8 up, leaving out the
		// layer numbers the scripts use as plain numbers (8 player, 11 AI cars, 16).
		static readonly string[] s_names = new string[32];
		static LayerMask()
		{
			s_names[0] = "Default"; s_names[1] = "TransparentFX"; s_names[2] = "Ignore Raycast";
			s_names[4] = "Water"; s_names[5] = "UI";
			s_names[9] = "Traffic Cars";
		}
		/// <summary>
		/// Only the names set in the static constructor are found, and every other name gives -1.
		/// Unity looks the name up in the project's layer settings, so a layer named there but not
		/// here gives -1 in this stub.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++) if (s_names[i] != null && s_names[i] == layerName) return i;
			return -1;
		}
	}

	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);   // all but "Ignore Raycast"

		// pairs overlapping at the last step: key = (lower id, higher id)
		static Dictionary<long, Collider[]> s_pairs = new Dictionary<long, Collider[]>();

		static List<Collider> ActiveColliders(bool wheels)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					Collider col = c as Collider;
					if ((object)col != null && !col.m_destroyed && col.enabled && (col is WheelCollider) == wheels) list.Add(col);
				}
			}
			return list;
		}

		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Rigidbody && !c.m_destroyed) bodies.Add((Rigidbody)c);
			foreach (Rigidbody rb in bodies) rb.Step(dt);
			foreach (Collider w in ActiveColliders(true)) ((WheelCollider)w).Step(dt);

			List<Collider> cols = ActiveColliders(false);
			int n = cols.Count;
			Bounds[] bounds = new Bounds[n];
			Rigidbody[] rbs = new Rigidbody[n];
			for (int i = 0; i < n; i++) { bounds[i] = cols[i].bounds; rbs[i] = cols[i].attachedRigidbody; }
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < n; i++)
			{
				if ((object)rbs[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (i == j || ((object)rbs[j] != null && j < i)) continue;   // each pair once
					if ((object)rbs[i] == (object)rbs[j]) continue;
					// Overlapping non-trigger pairs only send OnCollision messages, and nothing
					// separates the bodies or changes their velocities, so they pass through each
					// other; Unity's solver pushes them apart.
					if (!bounds[i].Intersects(bounds[j])) continue;
					Collider a = cols[i], b = cols[j];
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && rbs[i].isKinematic && ((object)rbs[j] == null || rbs[j].isKinematic)) continue;
					if (a.GetInstanceID() > b.GetInstanceID()) { Collider t = a; a = b; b = t; }
					now[((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()] = new Collider[] { a, b };
				}
			}
			Dictionary<long, Collider[]> before = s_pairs;
			s_pairs = now;
			foreach (KeyValuePair<long, Collider[]> kv in now)
				Send(kv.Value[0], kv.Value[1], before.ContainsKey(kv.Key) ? "Stay" : "Enter");
			foreach (KeyValuePair<long, Collider[]> kv in before)
			{
				if (now.ContainsKey(kv.Key)) continue;
				Collider a = kv.Value[0], b = kv.Value[1];
				if (a.m_destroyed || b.m_destroyed || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				Send(a, b, "Exit");
			}
		}

		static void Send(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				SendSide(a, "OnTrigger" + phase, b);
				SendSide(b, "OnTrigger" + phase, a);
			}
			else
			{
				SendSide(a, "OnCollision" + phase, MakeCollision(a, b));
				SendSide(b, "OnCollision" + phase, MakeCollision(b, a));
			}
		}

		static void SendSide(Collider self, string message, object arg)
		{
			if (self.m_destroyed) return;
			GameObject go = self.gameObject;
			Engine.SendPhysics(go, message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if ((object)rb != null && (object)rb.gameObject != (object)go) Engine.SendPhysics(rb.gameObject, message, arg);
		}

		// What self sees of other: the other's collider, relative velocity, one contact at the middle of the overlap
		// with the normal pointing out of other towards self along the smallest overlap.
		static Collision MakeCollision(Collider self, Collider other)
		{
			Bounds a = self.bounds, b = other.bounds;
			Vector3 lo = Vector3.Max(a.min, b.min), hi = Vector3.Min(a.max, b.max);
			Vector3 overlap = hi - lo;
			Vector3 normal;
			if (overlap.x <= overlap.y && overlap.x <= overlap.z) { normal = new Vector3(a.center.x >= b.center.x ? 1f : -1f, 0f, 0f); }
			else if (overlap.y <= overlap.z) { normal = new Vector3(0f, a.center.y >= b.center.y ? 1f : -1f, 0f); }
			else { normal = new Vector3(0f, 0f, a.center.z >= b.center.z ? 1f : -1f); }
			ContactPoint cp = new ContactPoint();
			// One contact is made at the middle of the box overlap, with an axis-aligned normal;
			// Unity reports the points where the shapes actually touch, often several, with their
			// surface normals.
			cp.m_point = (lo + hi) * 0.5f;
			cp.m_normal = normal;
			Rigidbody ra = self.attachedRigidbody, rb = other.attachedRigidbody;
			Collision c = new Collision();
			c.m_collider = other;
			c.m_relativeVelocity = ((object)rb != null ? rb.velocity : Vector3.zero) - ((object)ra != null ? ra.velocity : Vector3.zero);
			c.m_contacts = new ContactPoint[] { cp };
			return c;
		}

		// ---- Raycast: ray against collider bounds, nearest hit; a collider the ray starts inside is not hit ----
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{ return RaycastIgnoring(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, null); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{ return RaycastIgnoring(origin, direction, out hitInfo, maxDistance, layerMask, null); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{ return RaycastIgnoring(origin, direction, out hitInfo, maxDistance, layerMask, null, queryTriggerInteraction == QueryTriggerInteraction.Ignore); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{ return RaycastIgnoring(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers, null); }

		internal static bool RaycastIgnoring(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Rigidbody ignore, bool skipTriggers = false)
		{
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool found = false;
			float best = maxDistance;
			foreach (Collider c in ActiveColliders(false))
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if ((object)ignore != null && (object)c.attachedRigidbody == (object)ignore) continue;
				if (skipTriggers && c.isTrigger) continue;
				Bounds b = c.bounds;
				float t; int axis;
				if (!RayBox(origin, d, b, out t, out axis) || t > best) continue;
				best = t;
				found = true;
				Vector3 p = origin + d * t;
				Vector3 normal = Vector3.zero;
				normal[axis] = d[axis] > 0f ? -1f : 1f;
				int u = axis == 0 ? 2 : 0, v = axis == 1 ? 2 : 1;
				Vector3 mn = b.min, sz = b.size;
				hitInfo = new RaycastHit();
				hitInfo.m_collider = c;
				hitInfo.point = p;
				hitInfo.normal = normal;
				hitInfo.distance = t;
				// Every collider gets a coordinate here: the hit point's place across the box
				// face, from 0 to 1. Unity fills textureCoord only when a MeshCollider is hit and
				// gives Vector2.zero for other colliders.
				hitInfo.textureCoord = new Vector2(sz[u] > 0f ? (p[u] - mn[u]) / sz[u] : 0f, sz[v] > 0f ? (p[v] - mn[v]) / sz[v] : 0f);
			}
			return found;
		}

		// Slab test; t is where the ray enters the box (>= 0), axis the face it enters through.
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out int axis)
		{
			t = 0f; axis = 0;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
					continue;
				}
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmin < 0f || tmax < 0f) return false;
			t = tmin;
			return true;
		}

		internal static void Reset() { s_pairs.Clear(); }
	}
}
