// Stands for the Unity engine (UnityEngine.dll): its static services — Time, Input, Screen, Application,
// Debug, PlayerPrefs, Resources, immediate-mode GUI, Gizmos — and WWW / AsyncOperation. Settings come from
// the host through Engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	// Simulated time: the host's frame step, scaled by timeScale; unscaled time follows the frames.
	public static class Time
	{
		internal static double s_time, s_fixedTime, s_unscaledTime;
		private static float s_deltaTime;
		private static bool s_inFixed;
		private static int s_frameCount;

		public static float time { get { return (float)(s_inFixed ? s_fixedTime : s_time); } }
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return s_frameCount; } }

		internal static void BeginFrame(float frameTime)
		{
			s_frameCount++;
			s_unscaledTime += frameTime;
			s_deltaTime = frameTime * timeScale;
			s_time += s_deltaTime;
		}

		// While fixed steps are due, advances fixed time by one and runs it with FixedUpdate's clock.
		internal static bool NextFixedStep()
		{
			if (fixedDeltaTime <= 0f || s_fixedTime + fixedDeltaTime > s_time + 1e-6)
				return false;
			s_fixedTime += fixedDeltaTime;
			s_inFixed = true;
			return true;
		}

		internal static void EndFixedSteps() { s_inFixed = false; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
	}

	// Fed by the host (Engine.SetKey, SetMouseButton, SetTouch); a press or release counts
	// as down/up during the next frame.
	public static class Input
	{
		internal sealed class State
		{
			public readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>(), up = new HashSet<int>();
		}

		internal static readonly State s_keys = new State(), s_buttons = new State();
		private static readonly List<Touch> s_touches = new List<Touch>();

		internal static void Set(State s, int code, bool down)
		{
			if (down && s.held.Add(code))
				s.down.Add(code);
			else if (!down && s.held.Remove(code))
				s.up.Add(code);
		}

		internal static void SetTouch(int fingerId, Vector2 position, bool down)
		{
			int i = s_touches.FindIndex(t => t.fingerId == fingerId);
			if (!down)
			{
				if (i >= 0)
					s_touches.RemoveAt(i);
			}
			else if (i >= 0)
				s_touches[i] = new Touch { fingerId = fingerId, position = position };
			else
				s_touches.Add(new Touch { fingerId = fingerId, position = position });
		}

		internal static void EndFrame()
		{
			s_keys.down.Clear();
			s_keys.up.Clear();
			s_buttons.down.Clear();
			s_buttons.up.Clear();
		}

		public static bool GetKey(KeyCode key) { return s_keys.held.Contains((int)key); }
		public static bool GetKeyDown(KeyCode key) { return s_keys.down.Contains((int)key); }
		public static bool GetKeyUp(KeyCode key) { return s_keys.up.Contains((int)key); }
		public static bool GetMouseButton(int button) { return s_buttons.held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return s_buttons.down.Contains(button); }
		// The host feeds no pointer position.
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return s_touches.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_touches.Count)
				throw new ArgumentException("Index out of bounds.");
			return s_touches[index];
		}

		// "Horizontal": right/D minus left/A; "Vertical": up/W minus down/S.
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal")
				return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical")
				return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		private static float Axis(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1f : 0f; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here, where Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static bool isEditor { get { return Engine.IsEditor; } }
		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
		public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
		// This machine has no internet.
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		/// <summary>
		/// The value is only stored, since the frame step comes from Engine.FrameTime; Unity uses
		/// it to pace frames.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// This only raises the flag that Engine.Run checks, and OnApplicationQuit waits for the
		/// host's Engine.Quit. Unity's player sends OnApplicationQuit as it quits.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// The address is logged instead of opened as in Unity.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		// Scenes are not named here: a load by name loads the first scene.
		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel: " + name);
			SceneManagement.SceneManager.LoadSceneAsync(0, SceneManagement.LoadSceneMode.Single);
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler != null)
				handler(condition, stackTrace, type);
		}
	}

	// To stdout as "[Log] msg" / "[Error] msg" / "[Exception] msg", and to Application.logMessageReceived.
	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void LogError(object message) { Write(LogType.Error, message, new System.Diagnostics.StackTrace(1, true).ToString()); }
		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "");
		}

		private static void Write(LogType type, object message, string stackTrace)
		{
			string condition = message == null ? "Null" : message.ToString();
			Console.WriteLine("[" + type + "] " + condition);
			if (type == LogType.Exception)
				Console.WriteLine(stackTrace);
			Application.RaiseLog(condition, stackTrace, type);
		}
	}

	// Kept in memory and written to playerprefs.txt under persistentDataPath on every change.
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_values;

		private static string FilePath { get { return Path.Combine(Engine.PersistentDataPath, "playerprefs.txt"); } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null)
					return s_values;
				s_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3)
							continue;
						string key = Uri.UnescapeDataString(f[1]), value = Uri.UnescapeDataString(f[2]);
						s_values[key] = f[0] == "i" ? int.Parse(value) : (object)value;
					}
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }

		public static void Save()
		{
			if (s_values == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in s_values)
				lines.Add((p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString()));
			Directory.CreateDirectory(Engine.PersistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}
	}

	// No art ships: every path answers a blank placeholder prefab (see GameObject.m_placeholder), made once.
	public static class Resources
	{
		private static readonly Dictionary<string, GameObject> s_loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			GameObject go;
			if (!s_loaded.TryGetValue(path, out go))
			{
				go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
				go.m_placeholder = true;
				go.Attach(typeof(BoxCollider));
				go.Attach(typeof(Rigidbody));
				go.Attach(typeof(Animation));
				go.Attach(typeof(MeshRenderer));
				go.Attach(typeof(CharacterController));
				go.Attach(typeof(NavMeshAgent));
				foreach (KeyValuePair<string, Type> script in Engine.PrefabScripts)
					if (path.StartsWith(script.Key))
						go.Attach(script.Value);
				s_loaded[path] = go;
			}
			return go;
		}

		/// <summary>
		/// This gives an operation that is already done and frees nothing, whereas Unity unloads
		/// unreferenced assets asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f, isDone = true }; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		// Recorded for the host, which prints what OnGUI drew.
		public static void Label(string text, params GUILayoutOption[] options)
		{
			if (Engine.s_guiLines != null)
				Engine.s_guiLines.Add(text);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// The empty body draws nothing, where Unity draws the sphere in the Scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	// With no internet the request ends at once with an error.
	public sealed class WWW
	{
		public WWW(string url) { this.url = url; }

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string error { get { return "Cannot resolve destination host"; } }
		public string text { get { return ""; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
