// Stands for the Unity engine (UnityEngine.dll): the object model — Object, GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_nextId;
		internal readonly int m_id = ++s_nextId;
		internal string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.m_gameObject.m_name : m_name; }
			set { Component c = this as Component; if (c != null) c.m_gameObject.m_name = value; else m_name = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's null: a destroyed object equals null.
		private static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, false, Vector3.zero, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, true, position, rotation);
		}

		// Takes effect at the end of the frame, as in Unity.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.s_pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// The flag is set on a child object too, and no warning is given as Unity gives.
			// UnloadScene only looks at root objects, so a kept child still goes with its root.
			GameObject go = target as GameObject ?? (target as Component)?.m_gameObject;
			if (go != null)
				go.m_keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_asset;       // a loaded template (or hidden engine object): never part of the running scene
		internal bool m_placeholder; // blank art: any child asked for by path or index is made on demand
		internal bool m_keep;        // DontDestroyOnLoad

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			m_name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is stored, with no range check; Unity logs an error for a layer outside 0 to 31
		/// and keeps the old one.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || !m_activeSelf)
					return false;
				Transform p = m_transform.m_parent;
				return p == null ? !m_asset : p.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value != m_activeSelf)
				Engine.ChangeActive(this, () => m_activeSelf = value);
		}

		public T AddComponent<T>() where T : Component
		{
			Component c = Attach(typeof(T));
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
				b.Activated();
			return (T)c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			Engine.s_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				Engine.s_behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type || c.GetType().FullName == type)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		// The object's own components are found even while it is inactive (a pooled effect is
		// scaled before it is shown again); its children only when active.
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null)
				return own;
			List<T> list = new List<T>();
			Collect(this, false, list, true);
			return list.Count > 0 ? list[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list, false);
			return list.ToArray();
		}

		private static bool Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return false;
			foreach (Component c in go.m_components)
			{
				if (c is T)
				{
					list.Add((T)(object)c);
					if (firstOnly)
						return true;
				}
			}
			foreach (Transform child in go.m_transform.m_children)
				if (Collect(child.m_gameObject, includeInactive, list, firstOnly))
					return true;
			return false;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.m_transform; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		// After Instantiate copied the fields: give the copy its own engine state.
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_gameObject != null && m_gameObject.activeInHierarchy)
					EnabledChanged(value);
			}
		}

		// The object became active (or inactive) in the hierarchy.
		internal virtual void Activated() { }
		internal virtual void Deactivated() { }
		internal virtual void EnabledChanged(bool value) { }
	}
}
