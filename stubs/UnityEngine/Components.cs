// Stands for the Unity engine (UnityEngine.dll): the built-in components the game uses — legacy Animation,
// renderers and materials, particles, cameras, the navigation agent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
		public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
		public static implicit operator bool(TrackedReference exists) { return (object)exists != null; }
	}

	public sealed class AnimationState : TrackedReference
	{
		public string name;
		public float speed = 1f;
		public WrapMode wrapMode = WrapMode.Default;
		public float length = 1f;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
	}

	// Blank art: every clip name is there and plays.
	public sealed class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		private string m_playing;

		public AnimationState this[string name]
		{
			// Asking for a name with no state creates and keeps one, whereas Unity's indexer
			// returns null for an unknown name.
			get
			{
				AnimationState state;
				if (!m_states.TryGetValue(name, out state))
					m_states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public AnimationClip GetClip(string name) { return new AnimationClip { m_name = name }; }
		public bool Play() { return Play(m_playing ?? "Default"); }
		public bool Play(string animation)
		{
			m_playing = this[animation].name;
			return true;
		}
		/// <summary>
		/// Returns the named state itself and starts it only when nothing is playing. Unity queues
		/// a duplicate state that starts after the current clips finish.
		/// </summary>
		public AnimationState PlayQueued(string animation)
		{
			if (m_playing == null)
				m_playing = animation;
			return this[animation];
		}
		public void Stop() { m_playing = null; }
		/// <summary>
		/// Nothing here ends a clip, so IsPlaying stays true until Stop or another Play. In Unity,
		/// a non-looping clip stops playing once it reaches its end.
		/// </summary>
		public bool IsPlaying(string name) { return m_playing == name; }

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in m_states.Values)
				states[s.name] = new AnimationState { name = s.name, speed = s.speed, wrapMode = s.wrapMode, length = s.length };
			m_states = states;
		}
	}

	public sealed class Material : Object
	{
		private readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source) { m_name = source.m_name; foreach (KeyValuePair<string, Color> p in source.m_colors) m_colors[p.Key] = p.Value; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		private bool m_enabled = true;
		private Material m_material;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		// The renderer's own material instance.
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }

		internal override void OnCloned() { if (m_material != null) m_material = new Material(m_material); }
	}

	public class MeshRenderer : Renderer { }

	public sealed class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startRotation { get; set; }
	}

	public sealed class RenderTexture : Object
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public int width { get; set; }
		public int height { get; set; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
	}

	// An orthographic camera: screen pixels = camera-space units * (pixelHeight / 2) / orthographicSize,
	// centred on the screen.
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		// The first enabled camera on an active object.
		public static Camera main
		{
			get
			{
				// Ignores tags: Unity returns the first enabled camera tagged MainCamera, while
				// here any such camera can be main.
				foreach (Component c in Engine.s_components)
				{
					Camera cam = c as Camera;
					if (cam != null && !cam.m_destroyed && cam.m_enabled && cam.m_gameObject.activeInHierarchy)
						return cam;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = PixelsPerUnit;
			return new Vector3(pixelWidth * 0.5f + l.x * k, pixelHeight * 0.5f + l.y * k, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = PixelsPerUnit;
			Vector3 l = new Vector3((position.x - pixelWidth * 0.5f) / k, (position.y - pixelHeight * 0.5f) / k, position.z);
			return transform.position + transform.rotation * l;
		}

		private float PixelsPerUnit { get { return pixelHeight * 0.5f / orthographicSize; } }
	}

	// Moves straight to its destination at its speed, each frame.
	public sealed class NavMeshAgent : Behaviour
	{
		private Vector3 m_destination;
		private bool m_hasPath;

		public float speed { get; set; } = 3.5f;

		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			m_hasPath = true;
			return true;
		}

		internal void Move(float deltaTime)
		{
			if (!m_hasPath || m_destroyed || !m_enabled || !m_gameObject.activeInHierarchy)
				return;
			Transform t = transform;
			Vector3 d = m_destination - t.position;
			float step = speed * deltaTime;
			if (d.magnitude <= step)
			{
				t.position = m_destination;
				m_hasPath = false;
			}
			else
				t.position += d.normalized * step;
		}
	}
}
