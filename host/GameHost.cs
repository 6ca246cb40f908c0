// The start: does the part Unity does when it loads the start scene (the project's settings, the
// scene root with GameBehaviour and its children, the UI root, the plugin root, the main camera,
// the on-screen log), runs the frames, and delivers typed input events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Client.UI;
using Client.UI.UICommon;
using UILib.XUIExt;
using UnityEngine;

public static class GameHost
{
	private static bool s_started = false;

	public static bool Started
	{
		get { return s_started; }
	}

	/// <summary>
	/// Settings come from the environment: ARENA_DATA (persistentDataPath), ARENA_PLATFORM
	/// (a RuntimePlatform name, Android by default), ARENA_LANGUAGE (a SystemLanguage name).
	/// </summary>
	public static void Start(string persistentDataPath)
	{
		Engine.PersistentDataPath = persistentDataPath;
		Directory.CreateDirectory(persistentDataPath);
		Engine.StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		string platform = Environment.GetEnvironmentVariable("ARENA_PLATFORM");
		if (!string.IsNullOrEmpty(platform))
		{
			Engine.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		}
		string language = Environment.GetEnvironmentVariable("ARENA_LANGUAGE");
		if (!string.IsNullOrEmpty(language))
		{
			Engine.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), language);
		}

		// What the effect prefabs carry besides their particles.
		Engine.PrefabScripts.Add(new KeyValuePair<string, Type>("Effects_new/", typeof(ParticlesScaler)));
		// The project's layer collision matrix: a protected fighter passes through the others.
		int player = LayerMask.NameToLayer("Player"), protectedPlayer = LayerMask.NameToLayer("ProtectedPlayer");
		Physics.IgnoreLayerCollision(player, protectedPlayer);
		Physics.IgnoreLayerCollision(protectedPlayer, protectedPlayer);

		// The scene root is built inactive and its inspector fields set, then activated, as a
		// scene load does.
		GameObject root = new GameObject("GameRoot");
		root.SetActive(false);
		foreach (string name in new string[] { "Players", "Items", "Stars" })
		{
			Child(root, name);
		}
		foreach (string name in new string[] { "RenderStoreModel", "RenderStoreUserModel", "RenderStoreAIModel" })
		{
			Child(Child(root, name), "Model");
		}
		GameObject camera = Child(root, "Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<Effect.CameraFollow>();
		GameObject uiRoot = Child(root, "UIRoot");
		uiRoot.transform.position = new Vector3(0, -1000, 0);
		uiRoot.AddComponent<UILib.XUITool>();
		GameObject pluginRoot = Child(root, "PluginToolRoot");
		pluginRoot.AddComponent<UnityPlugin.Impl.PluginToolImplManager>();
		Child(root, "OutLog").AddComponent<OutLogManager>();
		GameBehaviour game = root.AddComponent<GameBehaviour>();
		game.m_objUIRoot = uiRoot.transform;
		game.m_transPluginToolRoot = pluginRoot.transform;
		root.SetActive(true);
		s_started = true;
		Engine.Step();
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Runs one typed event; returns what it prints (the screen, or an error).
	/// </summary>
	public static string Execute(string line)
	{
		string[] parts = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#"))
		{
			return "";
		}
		NameWidgets();
		switch (parts[0])
		{
			case "click":
				Widget(parts[1]).Click();
				break;
			case "press":
				Widget(parts[1]).Press(true);
				break;
			case "release":
				Widget(parts[1]).Press(false);
				break;
			case "drag":
				Widget(parts[1]).Drag(new Vector2(Number(parts, 2), Number(parts, 3)));
				break;
			case "select":
				Widget(parts[1]).Select();
				break;
			case "type":
				Widget(parts[1]).SetText(parts.Length > 2 ? line.Substring(line.IndexOf(parts[2], line.IndexOf(parts[1]) + parts[1].Length)) : "");
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), parts[1]);
				Engine.SetKey(key, true);
				Engine.Run(Math.Max(Number(parts, 2), Engine.FrameTime));
				Engine.SetKey(key, false);
				break;
			case "tap":
				Engine.SetMouseButton(0, true);
				Engine.Step();
				Engine.SetMouseButton(0, false);
				break;
			case "wait":
				Engine.Run(Number(parts, 1));
				return "";
			case "screen":
				return Screen();
			case "quit":
				Application.Quit();
				return "";
			default:
				return "unknown command: " + parts[0] + "\n";
		}
		Engine.Step();
		return "";
	}

	private static float Number(string[] parts, int index)
	{
		return parts.Length > index ? float.Parse(parts[index], System.Globalization.CultureInfo.InvariantCulture) : 0f;
	}

	/// <summary>
	/// The prefabs named their widgets; the fallback widgets are named after their fields.
	/// </summary>
	private static void NameWidgets()
	{
		foreach (IXUIDlg dlg in UIManager.singleton.LoadedDlgs)
		{
			if (dlg.uiBehaviour == null)
			{
				continue;
			}
			foreach (FieldInfo field in Fields(dlg.uiBehaviour))
			{
				XUIWidget widget = field.GetValue(dlg.uiBehaviour) as XUIWidget;
				if (widget != null && field.Name.StartsWith("m_"))
				{
					widget.gameObject.name = field.Name.Substring(2);
				}
			}
		}
	}

	private static IEnumerable<FieldInfo> Fields(object behaviour)
	{
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			if (typeof(IXUIObject).IsAssignableFrom(field.FieldType))
			{
				yield return field;
			}
		}
	}

	/// <summary>
	/// &lt;Dlg&gt;.&lt;field&gt; or &lt;Dlg&gt;.&lt;field&gt;[&lt;row&gt;].&lt;path&gt;
	/// </summary>
	public static XUIWidget Widget(string target)
	{
		int dot = target.IndexOf('.');
		string dlgName = target.Substring(0, dot);
		string rest = target.Substring(dot + 1);
		IXUIDlg dlg = UIManager.singleton.GetDlg(dlgName);
		if (dlg == null || dlg.uiBehaviour == null)
		{
			throw new ArgumentException(dlgName + " is not loaded");
		}
		string fieldName = rest;
		int row = -1;
		string path = null;
		int bracket = rest.IndexOf('[');
		if (bracket >= 0)
		{
			fieldName = rest.Substring(0, bracket);
			int close = rest.IndexOf(']');
			row = int.Parse(rest.Substring(bracket + 1, close - bracket - 1));
			path = close + 2 <= rest.Length ? rest.Substring(close + 2) : "";
		}
		FieldInfo field = dlg.uiBehaviour.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (field == null)
		{
			throw new ArgumentException(dlgName + " has no " + fieldName);
		}
		XUIWidget widget = field.GetValue(dlg.uiBehaviour) as XUIWidget;
		if (row >= 0)
		{
			widget = widget.GetItemByIndex(row) as XUIWidget;
			if (widget == null)
			{
				throw new ArgumentException(fieldName + " has no row " + row);
			}
			if (path.Length > 0)
			{
				widget = widget.GetUIObject(path) as XUIWidget;
			}
		}
		return widget;
	}

	/// <summary>
	/// Each visible dialog with its widgets, then what OnGUI drew: the renderer's part.
	/// </summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (IXUIDlg dlg in UIManager.singleton.LoadedDlgs)
		{
			if (!dlg.IsVisible() || dlg.uiBehaviour == null)
			{
				continue;
			}
			sb.Append("== ").Append(dlg.fileName).Append('\n');
			foreach (FieldInfo field in Fields(dlg.uiBehaviour))
			{
				XUIWidget widget = field.GetValue(dlg.uiBehaviour) as XUIWidget;
				if (widget == null)
				{
					continue;
				}
				sb.Append("  ").Append(field.Name).Append(": ").Append(widget.Describe()).Append('\n');
				for (int i = 0; i < widget.Count; i++)
				{
					XUIWidget item = widget.GetItemByIndex(i) as XUIWidget;
					sb.Append("    [").Append(i).Append("] ").Append(item.Describe()).Append('\n');
					foreach (KeyValuePair<string, XUIWidget> child in item.Children)
					{
						sb.Append("      ").Append(child.Key).Append(": ").Append(child.Value.Describe()).Append('\n');
					}
				}
			}
		}
		sb.Append("== OnGUI\n");
		foreach (string text in Engine.DrawGUI())
		{
			sb.Append("  ").Append(text).Append('\n');
		}
		return sb.ToString();
	}
}
