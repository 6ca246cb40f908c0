// Stands for the Unity engine's enums and LayerMask (UnityEngine.dll), with Unity's member values.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32,
		A = 97, B = 98, D = 100, E = 101, F = 102, G = 103, I = 105, Q = 113, S = 115, T = 116, W = 119, X = 120, Y = 121,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284,
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsPlayer = 2,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}

	public enum Space
	{
		World = 0,
		Self = 1,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
	}

	public struct LayerMask
	{
		// The project's layers: Unity's "Default" and the game's own from 8 up.
		private static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "Player", 8 }, { "ProtectedPlayer", 9 }, { "Block", 10 }, { "DangerArea", 11 },
			{ "ItemArea", 12 }, { "Jinbi", 13 }, { "Highlight", 14 }, { "HexagonMap", 15 }, { "MapNodeBuilding", 16 },
		};

		private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		/// <summary>
		/// Resolves names from the fixed table above instead of the project's layer settings, which
		/// Unity reads. An unlisted name gives -1, as in Unity.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && s_layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1,
	}
}
