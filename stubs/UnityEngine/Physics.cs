// Stands for the Unity engine (UnityEngine.dll): colliders, rigidbodies and a small physics step. Each fixed
// step, enabled box colliders of active objects that begin or end overlapping (world-space, axis-aligned
// boxes) send OnTriggerEnter/Exit or OnCollisionEnter to both sides, under Unity's rules (rigidbodies, the
// layer collision matrix); raycasts hit the level's flat floor at y = 0.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		private bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public bool isTrigger { get; set; }

		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					Rigidbody rb = t.m_gameObject.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public sealed class CharacterController : Collider { }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
	}

	public sealed class Collision
	{
		internal Collision(Collider other)
		{
			collider = other;
			rigidbody = other.attachedRigidbody;
			gameObject = rigidbody != null ? rigidbody.gameObject : other.gameObject;
		}

		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get; private set; }
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		private static BoxCollider s_ground;
		private static readonly Dictionary<long, Collider[]> s_contacts = new Dictionary<long, Collider[]>();
		private static readonly HashSet<int> s_ignoredLayers = new HashSet<int>();

		// The project's layer collision matrix: pairs of layers whose colliders never meet.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
			if (ignore)
				s_ignoredLayers.Add(key);
			else
				s_ignoredLayers.Remove(key);
		}

		private static bool Ignored(int layer1, int layer2)
		{
			return s_ignoredLayers.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
		}

		// Only a level's floor (at y = 0, on the "ItemArea" layer, where items may lie) is there to hit;
		// the start scene (build index 0) has none.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (SceneManagement.SceneManager.s_loadedIndex == 0 || dir.y >= 0f || origin.y < 0f)
				return false;
			float distance = origin.y / -dir.y;
			if (distance > maxDistance)
				return false;
			if (s_ground == null)
			{
				s_ground = (BoxCollider)new GameObject("Ground", true).Attach(typeof(BoxCollider));
				s_ground.gameObject.layer = LayerMask.NameToLayer("ItemArea");
			}
			hitInfo.point = origin + dir * distance;
			hitInfo.normal = Vector3.up;
			hitInfo.distance = distance;
			hitInfo.collider = s_ground;
			return true;
		}

		internal static void Simulate(float deltaTime)
		{
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (Component c in Engine.s_components.ToArray())
			{
				if (c.m_destroyed || !c.m_gameObject.activeInHierarchy)
					continue;
				Rigidbody rb = c as Rigidbody;
				if (rb != null && !rb.isKinematic && rb.velocity != Vector3.zero)
					rb.transform.position += rb.velocity * deltaTime;
				BoxCollider box = c as BoxCollider;
				if (box != null && box.enabled)
					boxes.Add(box);
			}

			int n = boxes.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Object[] body = new Object[n];
			Rigidbody[] rbs = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				Transform t = boxes[i].transform;
				Vector3 center = t.TransformPoint(boxes[i].center);
				Vector3 half = Vector3.Scale(t.lossyScale, boxes[i].size) * 0.5f;
				half = new Vector3(System.Math.Abs(half.x), System.Math.Abs(half.y), System.Math.Abs(half.z));
				min[i] = center - half;
				max[i] = center + half;
				Rigidbody rb = rbs[i] = boxes[i].attachedRigidbody;
				body[i] = rb != null ? (Object)rb : boxes[i].gameObject;
			}

			HashSet<long> touching = new HashSet<long>();
			List<Collider[]> entered = new List<Collider[]>();
			for (int i = 0; i < n; i++)
			{
				for (int j = i + 1; j < n; j++)
				{
					// As in Unity: no events between two static colliders, collisions (not triggers)
					// need a non-kinematic body on one side, and the layer matrix is honoured.
					bool trigger = boxes[i].isTrigger || boxes[j].isTrigger;
					if (ReferenceEquals(body[i], body[j]) ||
						(rbs[i] == null && rbs[j] == null) ||
						(!trigger && (rbs[i] == null || rbs[i].isKinematic) && (rbs[j] == null || rbs[j].isKinematic)) ||
						Ignored(boxes[i].gameObject.layer, boxes[j].gameObject.layer) ||
						min[i].x >= max[j].x || min[j].x >= max[i].x ||
						min[i].y >= max[j].y || min[j].y >= max[i].y ||
						min[i].z >= max[j].z || min[j].z >= max[i].z)
						continue;
					long key = Key(boxes[i], boxes[j]);
					touching.Add(key);
					if (!s_contacts.ContainsKey(key))
						entered.Add(s_contacts[key] = new Collider[] { boxes[i], boxes[j] });
				}
			}

			HashSet<Collider> live = new HashSet<Collider>(boxes);
			List<Collider[]> exited = new List<Collider[]>();
			foreach (KeyValuePair<long, Collider[]> pair in new List<KeyValuePair<long, Collider[]>>(s_contacts))
			{
				if (touching.Contains(pair.Key))
					continue;
				s_contacts.Remove(pair.Key);
				// Like Unity, a collider that was disabled, deactivated or destroyed sends no exit.
				if (live.Contains(pair.Value[0]) && live.Contains(pair.Value[1]))
					exited.Add(pair.Value);
			}

			foreach (Collider[] p in entered)
			{
				if (p[0].isTrigger || p[1].isTrigger)
				{
					Notify(p[0], "OnTriggerEnter", p[1], typeof(Collider));
					Notify(p[1], "OnTriggerEnter", p[0], typeof(Collider));
				}
				else
				{
					Notify(p[0], "OnCollisionEnter", new Collision(p[1]), typeof(Collision));
					Notify(p[1], "OnCollisionEnter", new Collision(p[0]), typeof(Collision));
				}
			}
			foreach (Collider[] p in exited)
			{
				if (p[0].isTrigger || p[1].isTrigger)
				{
					Notify(p[0], "OnTriggerExit", p[1], typeof(Collider));
					Notify(p[1], "OnTriggerExit", p[0], typeof(Collider));
				}
			}
		}

		private static long Key(Collider a, Collider b)
		{
			int lo = System.Math.Min(a.m_id, b.m_id), hi = System.Math.Max(a.m_id, b.m_id);
			return ((long)lo << 32) | (uint)hi;
		}

		// To the collider's object, and to its Rigidbody's object when that is another one.
		private static void Notify(Collider self, string message, object arg, System.Type argType)
		{
			if (self.m_destroyed)
				return;
			Engine.SendToObject(self.m_gameObject, message, arg, argType);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.m_gameObject != self.m_gameObject)
				Engine.SendToObject(rb.m_gameObject, message, arg, argType);
		}
	}
}
