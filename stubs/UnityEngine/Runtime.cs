// Stands for the Unity engine (UnityEngine.dll): MonoBehaviour, coroutines and the player loop. The loop runs
// on simulated time (a fixed frame step, timeScale honoured), driven by the host through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			Engine.s_coroutines.Add(co);
			Engine.Advance(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.s_coroutines)
				if (co.m_owner == this && co.m_routine == routine)
					co.m_done = true;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this)
				routine.m_done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.s_coroutines)
				if (co.m_owner == this)
					co.m_done = true;
		}

		internal override void Activated()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				Engine.Send(this, "Awake");
			}
			if (m_enabled && !m_destroyed && m_gameObject.activeInHierarchy)
				EnabledChanged(true);
		}

		internal override void Deactivated()
		{
			if (m_awoken && m_enabled)
				Engine.Send(this, "OnDisable");
			StopAllCoroutines();
		}

		internal override void EnabledChanged(bool value)
		{
			if (!m_awoken)
				return;
			Engine.Send(this, value ? "OnEnable" : "OnDisable");
			if (value && !m_started)
				Engine.s_pendingStart.Add(this);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal int m_frame;
		internal int m_pass;
		internal double m_until;
		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
			m_stack.Push(routine);
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	// The host's handle on the engine: settings, the frame loop, input and what OnGUI drew.
	public static class Engine
	{
		public static string PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
		public static string StreamingAssetsPath = "";
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static SystemLanguage Language = SystemLanguage.English;
		public static bool IsEditor = false;
		// The game's own scripts its prefabs carry, by Resources path prefix (the art is not shipped).
		public static readonly List<KeyValuePair<string, Type>> PrefabScripts = new List<KeyValuePair<string, Type>>();
		public static float FrameTime = 1f / 30f;
		public static bool QuitRequested { get; set; }

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<Component> s_components = new List<Component>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Object> s_pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<string> s_guiLines;
		private static int s_pass;

		// One frame, in Unity's order.
		public static void Step()
		{
			Time.BeginFrame(FrameTime);
			SceneManager.Tick();
			RunStarts();
			while (Time.NextFixedStep())
			{
				RunStarts();
				Broadcast("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.EndFixedSteps();
			RunStarts();
			Broadcast("Update");
			RunCoroutines(false);
			foreach (Component c in s_components.ToArray())
			{
				NavMeshAgent agent = c as NavMeshAgent;
				if (agent != null)
					agent.Move(Time.deltaTime);
			}
			RunStarts();
			Broadcast("LateUpdate");
			RunCoroutines(true);
			FlushDestroys();
			Input.EndFrame();
			s_objects.RemoveAll(go => go.m_destroyed);
			s_components.RemoveAll(c => c.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_coroutines.RemoveAll(co => co.m_done);
		}

		// Steps frames for that much unscaled time, or until Application.Quit.
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FrameTime)
				Step();
		}

		// The application ends: OnApplicationQuit to every live behaviour.
		public static void Quit()
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_awoken && !b.m_destroyed)
					Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		// Runs OnGUI on every active behaviour; answers the lines drawn with GUILayout.Label.
		public static List<string> DrawGUI()
		{
			// Each qualifying behaviour gets one OnGUI call per DrawGUI. Unity calls OnGUI at
			// least twice a frame, once for layout and once for repaint.
			s_guiLines = new List<string>();
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_awoken && b.m_enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
					Send(b, "OnGUI");
			List<string> lines = s_guiLines;
			s_guiLines = null;
			return lines;
		}

		public static void SetKey(KeyCode key, bool down) { Input.Set(Input.s_keys, (int)key, down); }
		public static void SetMouseButton(int button, bool down) { Input.Set(Input.s_buttons, button, down); }
		public static void SetTouch(int fingerId, Vector2 position, bool down) { Input.SetTouch(fingerId, position, down); }

		private static void RunStarts()
		{
			while (s_pendingStart.Count > 0)
			{
				MonoBehaviour[] list = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (MonoBehaviour b in list)
				{
					if (b.m_started || b.m_destroyed || !b.m_enabled || !b.m_gameObject.activeInHierarchy)
						continue;
					b.m_started = true;
					Send(b, "Start");
				}
			}
		}

		private static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_started && b.m_enabled && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
					Send(b, message);
		}

		// ---- messages, found by name as Unity does (private methods too) ----

		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		internal static void Send(MonoBehaviour b, string message, object arg = null, Type argType = null)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(b.GetType(), message);
			MethodInfo method;
			if (!s_messages.TryGetValue(key, out method))
			{
				for (Type t = key.Key; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] ps = m.GetParameters();
						if (m.Name == message && !m.IsAbstract && !m.ContainsGenericParameters &&
							(argType == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argType)))
						{
							method = m;
							break;
						}
					}
				}
				s_messages[key] = method;
			}
			if (method == null)
				return;
			try
			{
				// The return value is dropped, so a Start or other message declared as IEnumerator
				// is not run as a coroutine. Unity starts such a message as a coroutine.
				method.Invoke(b, argType == null ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		internal static void SendToObject(GameObject go, string message, object arg, Type argType)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.m_awoken && !b.m_destroyed)
					Send(b, message, arg, argType);
			}
		}

		internal static void LevelLoaded(int level)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_awoken && !b.m_destroyed && b.m_gameObject.activeInHierarchy)
					Send(b, "OnLevelWasLoaded", level, typeof(int));
		}

		// ---- coroutines ----

		// Runs the coroutine until it yields something to wait on (a yielded IEnumerator runs nested).
		internal static void Advance(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					co.m_done = true;
					Debug.LogException(e);
					return;
				}
				if (co.m_done)
					return;
				if (!more)
				{
					co.m_stack.Pop();
					co.m_done = co.m_stack.Count == 0;
					continue;
				}
				object wait = top.Current;
				IEnumerator nested = wait as IEnumerator;
				if (nested != null)
				{
					co.m_stack.Push(nested);
					continue;
				}
				co.m_wait = wait;
				co.m_frame = Time.frameCount;
				co.m_pass = s_pass;
				WaitForSeconds seconds = wait as WaitForSeconds;
				if (seconds != null)
					co.m_until = Time.s_time + seconds.m_seconds;
				return;
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			s_pass++;
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done)
					continue;
				if (co.m_owner.m_destroyed || !co.m_owner.m_gameObject.activeInHierarchy)
				{
					co.m_done = true;
					continue;
				}
				if (Ready(co, endOfFrame))
					Advance(co);
			}
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			object wait = co.m_wait;
			if (wait is WaitForEndOfFrame)
				return endOfFrame && co.m_pass < s_pass;
			if (endOfFrame || co.m_frame >= Time.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return Time.s_time >= co.m_until;
			if (wait is Coroutine)
				return ((Coroutine)wait).m_done;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			return true;
		}

		// ---- activation, destruction, copies ----

		// Applies a change that may turn objects of root's subtree active or inactive, then sends the
		// Awake/OnEnable/OnDisable that follow.
		internal static void ChangeActive(GameObject root, Action change)
		{
			List<GameObject> objs = new List<GameObject>();
			Subtree(root.m_transform, objs);
			bool[] was = new bool[objs.Count];
			for (int i = 0; i < objs.Count; i++)
				was[i] = objs[i].activeInHierarchy;
			change();
			for (int i = 0; i < objs.Count; i++)
			{
				bool now = objs[i].activeInHierarchy;
				if (now == was[i])
					continue;
				foreach (Component c in objs[i].m_components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.m_destroyed || objs[i].activeInHierarchy != now)
						continue;
					if (now)
						b.Activated();
					else
						b.Deactivated();
				}
			}
		}

		private static void Subtree(Transform t, List<GameObject> list)
		{
			list.Add(t.m_gameObject);
			foreach (Transform c in t.m_children)
				Subtree(c, list);
		}

		private static void FlushDestroys()
		{
			while (s_pendingDestroy.Count > 0)
			{
				Object[] list = s_pendingDestroy.ToArray();
				s_pendingDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				// Destroying a Transform is ignored silently here. Unity logs an error and also
				// leaves the Transform in place.
				if (c is Transform)
					return;
				Behaviour b = c as Behaviour;
				if (b != null && c.m_gameObject.activeInHierarchy)
					b.Deactivated();
				if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken)
					Send((MonoBehaviour)c, "OnDestroy");
				c.m_destroyed = true;
				c.m_gameObject.m_components.Remove(c);
				return;
			}
			List<GameObject> objs = new List<GameObject>();
			Subtree(go.m_transform, objs);
			List<GameObject> active = objs.FindAll(g => g.activeInHierarchy);
			foreach (GameObject g in active)
				foreach (Component c in g.m_components.ToArray())
					if (c is Behaviour && !c.m_destroyed)
						((Behaviour)c).Deactivated();
			foreach (GameObject g in objs)
			{
				foreach (Component c in g.m_components.ToArray())
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken && !c.m_destroyed)
						Send((MonoBehaviour)c, "OnDestroy");
					c.m_destroyed = true;
				}
				g.m_destroyed = true;
			}
			Transform parent = go.m_transform.m_parent;
			if ((object)parent != null)
				parent.m_children.Remove(go.m_transform);
			go.m_transform.m_parent = null;
		}

		// Instantiate: copies the object with its components (fields copied as Unity serializes them,
		// references into the copied hierarchy pointing at the copies) and children.
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).m_gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.m_name = src.m_name + "(Clone)";
			copy.m_transform.m_localPosition = place ? position : src.m_transform.position;
			copy.m_transform.m_localRotation = place ? rotation : src.m_transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			}
			ChangeActive(copy, () => copy.m_asset = false);
			return map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.m_name, true);
			go.m_activeSelf = src.m_activeSelf;
			go.layer = src.layer;
			go.m_placeholder = src.m_placeholder;
			map[src] = go;
			map[src.m_transform] = go.m_transform;
			go.m_transform.m_localPosition = src.m_transform.m_localPosition;
			go.m_transform.m_localRotation = src.m_transform.m_localRotation;
			go.m_transform.m_localScale = src.m_transform.m_localScale;
			foreach (Component c in src.m_components)
				if (!(c is Transform) && !c.m_destroyed)
					map[c] = go.Attach(c.GetType());
			foreach (Transform child in src.m_transform.m_children)
			{
				GameObject cc = CloneTree(child.m_gameObject, map);
				cc.m_asset = false;
				cc.m_transform.m_parent = go.m_transform;
				go.m_transform.m_children.Add(cc.m_transform);
			}
			return go;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Every non-readonly instance field is copied, including private fields without
			// SerializeField and NonSerialized ones. The value is assigned as it stands, so a list
			// or plain class instance is shared with the original. Unity copies only serialized
			// fields and gives the copy its own lists and serializable objects.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly)
						continue;
					object value = f.GetValue(from);
					Object o = value as Object;
					Object mapped;
					if ((object)o != null && map.TryGetValue(o, out mapped))
						value = mapped;
					f.SetValue(to, value);
				}
			}
			if (from is Behaviour)
				((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			to.OnCloned();
		}

		// A blank child of a placeholder: plays any clip, renders nothing.
		internal static Transform PlaceholderChild(Transform parent, string name)
		{
			GameObject go = new GameObject(name);
			go.m_placeholder = true;
			go.Attach(typeof(Animation));
			go.Attach(typeof(MeshRenderer));
			go.m_transform.m_parent = parent;
			parent.m_children.Add(go.m_transform);
			return go.m_transform;
		}

		// A scene load: root objects not kept by DontDestroyOnLoad go.
		internal static void UnloadScene()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && !go.m_asset && !go.m_keep && (object)go.m_transform.m_parent == null)
					DestroyNow(go);
		}
	}
}
