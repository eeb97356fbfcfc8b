// Stand-in for the Unity engine: assets, components the scripts talk to (Animator, ParticleSystem,
// CanvasGroup, Renderer), PlayerPrefs, Resources, Debug, Screen, Application, the immediate-mode GUI and
// Gizmos (drawing is the renderer's work: nothing is drawn here), the inspector attributes and UnityException.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Unity runtime for the scripts: animator parameters and particle play state live
	/// in memory, PlayerPrefs persist as a JSON file, Resources come from the host's asset table or
	/// placeholder sprites, and logging goes to the console.
	/// </summary>
	public class UnityException : System.Exception
	{
		public UnityException() { }
		public UnityException(string a_message) : base(a_message) { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class Sprite : Object { }

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	/// <summary>
	/// Keeps the parameter values it is set; a trigger reads back as a bool until it is reset.
	/// </summary>
	public class Animator : Behaviour
	{
		[System.NonSerialized] private Dictionary<string, float> floats = new Dictionary<string, float>();
		[System.NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetFloat(string a_name, float a_value) { floats[a_name] = a_value; }
		public float GetFloat(string a_name) { float value; floats.TryGetValue(a_name, out value); return value; }
		public void SetBool(string a_name, bool a_value) { bools[a_name] = a_value; }
		public bool GetBool(string a_name) { bool value; bools.TryGetValue(a_name, out value); return value; }
		public void SetTrigger(string a_name) { bools[a_name] = true; }
		public void ResetTrigger(string a_name) { bools[a_name] = false; }
	}

	/// <summary>
	/// Play, pause and stop state only; with a_withChildren the change also reaches every particle system
	/// below this one in the hierarchy.
	/// </summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play(bool a_withChildren = true) { SetState(a_withChildren, true, false); }
		public void Pause(bool a_withChildren = true) { SetState(a_withChildren, false, true); }
		public void Stop(bool a_withChildren = true) { SetState(a_withChildren, false, false); }

		private void SetState(bool a_withChildren, bool a_playing, bool a_paused)
		{
			foreach (ParticleSystem system in a_withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
			{
				system.isPlaying = a_playing;
				system.isPaused = a_paused;
			}
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to a JSON file whose path is the setting filePath (by default the
	/// environment variable PLAYERPREFS_PATH, else playerprefs.json beside the program), and they are read
	/// back from it at the next start.
	/// </summary>
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static string path = System.Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? Path.Combine(System.AppContext.BaseDirectory, "playerprefs.json");
		private static Store store;

		public static string filePath
		{
			get { return path; }
			set { path = value; Load(); }
		}

		private static Store Data
		{
			get
			{
				if (store == null) Load();
				return store;
			}
		}

		internal static void Load()
		{
			store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		public static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(Data));
		}

		public static int GetInt(string a_key, int a_default = 0) { int value; return Data.ints.TryGetValue(a_key, out value) ? value : a_default; }
		public static void SetInt(string a_key, int a_value) { DeleteKey(a_key); Data.ints[a_key] = a_value; }
		public static float GetFloat(string a_key, float a_default = 0f) { float value; return Data.floats.TryGetValue(a_key, out value) ? value : a_default; }
		public static void SetFloat(string a_key, float a_value) { DeleteKey(a_key); Data.floats[a_key] = a_value; }
		public static string GetString(string a_key, string a_default = "") { string value; return Data.strings.TryGetValue(a_key, out value) ? value : a_default; }
		public static void SetString(string a_key, string a_value) { DeleteKey(a_key); Data.strings[a_key] = a_value; }
		public static bool HasKey(string a_key) { return Data.ints.ContainsKey(a_key) || Data.floats.ContainsKey(a_key) || Data.strings.ContainsKey(a_key); }

		public static void DeleteKey(string a_key)
		{
			Data.ints.Remove(a_key);
			Data.floats.Remove(a_key);
			Data.strings.Remove(a_key);
		}
	}

	/// <summary>
	/// Loads from the host's asset table (prefabs, the Global Settings asset) or, for sprites, the blank
	/// placeholder images under the Resources folder beside the program.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		public static T Load<T>(string a_path) where T : Object
		{
			Object asset;
			if (Engine.assets.TryGetValue(a_path, out asset))
			{
				return asset is GameObject && typeof(Component).IsAssignableFrom(typeof(T)) ? ((GameObject)asset).GetComponent<T>() : asset as T;
			}
			if (typeof(T).IsAssignableFrom(typeof(Sprite)) && File.Exists(Path.Combine(Engine.resourcesFolder, a_path + ".png")))
			{
				Sprite sprite;
				if (!sprites.TryGetValue(a_path, out sprite))
				{
					sprite = new Sprite { name = Path.GetFileName(a_path) };
					sprites[a_path] = sprite;
				}
				return sprite as T;
			}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object a_message) { System.Console.WriteLine(a_message); }
		public static void LogWarning(object a_message) { System.Console.Error.WriteLine("Warning: " + a_message); }
		public static void LogError(object a_message) { System.Console.Error.WriteLine("Error: " + a_message); }
		public static void LogException(System.Exception a_exception) { System.Console.Error.WriteLine("Exception: " + a_exception); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 1280 by 720 and writable here, while Unity reports the actual screen
		/// size through read-only properties.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Application
	{
		/// <summary>
		/// Both are plain fields with fixed defaults here, while in Unity isPlaying is false in
		/// edit mode and version is read-only and comes from the player settings.
		/// </summary>
		public static bool isPlaying = true;
		public static string version = "1.0";
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string a_text) { text = a_text; }
	}

	public class GUIStyle
	{
		public float lineHeight = 20f;

		/// <summary>
		/// a_width is ignored here and the height is lineHeight times the number of
		/// newline-separated lines, so "a\nb" gives 40; Unity measures the text and wraps it to the
		/// width when the style word-wraps.
		/// </summary>
		public float CalcHeight(GUIContent a_content, float a_width)
		{
			return lineHeight * (a_content.text.Split('\n').Length);
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect a_position, string a_text) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawWireCube(Vector3 a_center, Vector3 a_size) { }
	}

	public sealed class SerializeField : System.Attribute { }

	public sealed class HideInInspector : System.Attribute { }

	public sealed class HeaderAttribute : System.Attribute
	{
		public HeaderAttribute(string a_header) { }
	}

	public sealed class TooltipAttribute : System.Attribute
	{
		public TooltipAttribute(string a_tooltip) { }
	}

	public sealed class RangeAttribute : System.Attribute
	{
		public RangeAttribute(float a_min, float a_max) { }
	}

	public sealed class CreateAssetMenuAttribute : System.Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}

	[System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;
		public System.Type m_Type1;

		public RequireComponent(System.Type a_requiredComponent) { m_Type0 = a_requiredComponent; }
		public RequireComponent(System.Type a_requiredComponent, System.Type a_requiredComponent2) { m_Type0 = a_requiredComponent; m_Type1 = a_requiredComponent2; }
	}
}
