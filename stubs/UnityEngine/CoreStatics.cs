// Stand-in for Unity's static services: Time (a fixed 1/30 s frame step, FixedUpdate every fixedDeltaTime), Debug (standard output), Application (a Linux
// player), Input (keys and mouse set by the engine driver), Resources (data files under Resources/, prefabs of the
// start's table, else blank placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class UnityException : Exception { public UnityException(string message) : base(message) { } }

	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static int s_Frame;
		internal static double s_Time, s_Fixed;
		internal static bool s_InFixed;

		internal static void Reset() { s_Frame = 0; s_Time = s_Fixed = 0; s_InFixed = false; }

		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : Step; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;	// the project's fixed step (the start sets the game's)
		public static float time { get { return (float)(s_InFixed ? s_Fixed : s_Time); } }
		// Game time too, so runs are repeatable: frames are not paced to the clock.
		public static float realtimeSinceStartup { get { return (float)s_Time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message ?? "Null")); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message ?? "Null")); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// As on Android, the app package (here the folder Resources/Package), whose assets/ hold the bundles.
		public static string dataPath { get { return Path.Combine(Engine.ResourcesRoot, "Package"); } }
		public static string persistentDataPath { get { string p = Engine.PersistentDataPath; Directory.CreateDirectory(p); return p; } }
		/// <summary>
		/// A fixed version string here, whereas Unity gives the version set in the project's player
		/// settings.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static string bundleIdentifier { get { return "com.example.game"; } }
		/// <summary>
		/// Always reachable over a local network in this stub, whereas Unity reports the device's
		/// actual connection state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		// Scenes are known by build index only, so a name that is not a number is not in the build settings.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			int index;
			if (int.TryParse(levelName, out index)) return SceneManagement.SceneManager.LoadSceneAsync(index);
			Debug.LogError("Scene '" + levelName + "' couldn't be loaded because it has not been added to the build settings");
			return null;
		}

		/// <summary>
		/// Only sets a flag, and the engine driver shuts everything down at the end of the current
		/// frame; Unity's player quits the application itself.
		/// </summary>
		public static void Quit() { Core.QuitRequested = true; }
		/// <summary>
		/// Only logs the URL, unlike Unity, which opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319 }

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		internal static bool s_MouseNext;
		static bool s_Mouse, s_MousePrev;

		internal static void Reset() { s_Down.Clear(); s_Pending.Clear(); s_MouseNext = s_Mouse = s_MousePrev = false; mousePosition = Vector3.zero; multiTouchEnabled = true; }
		internal static void BeginFrame() { s_Down.UnionWith(s_Pending); s_Pending.Clear(); s_MousePrev = s_Mouse; s_Mouse = s_MouseNext; }
		internal static void EndFrame() { s_Down.Clear(); }

		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so any other button always reads as not pressed, unlike Unity,
		/// which reports each mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse && !s_MousePrev; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !s_Mouse && s_MousePrev; }
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		static readonly string[] s_Extensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static void Reset() { s_Loaded.Clear(); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A data file under Resources/ gives a TextAsset; a prefab of the start's table its template (not in the scene);
		// else a blank placeholder named after the path (a missing TextAsset is null, as in Unity).
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			string key = type.FullName + ":" + path;
			Object found;
			if (s_Loaded.TryGetValue(key, out found) && Object.Alive(found)) return found;
			found = null;
			if (type.IsAssignableFrom(typeof(TextAsset))) found = ReadText(FindFile(path));
			if (found == null && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
			{
				GameObject go = Prefab(path);
				found = go == null ? null : typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
			}
			if (found == null && type != typeof(TextAsset)) found = Placeholder(path, type);
			if (found != null) s_Loaded[key] = found;
			return found;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = Path.Combine(Engine.ResourcesRoot, path);
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
					if (Array.IndexOf(s_Extensions, Path.GetExtension(f).ToLowerInvariant()) >= 0)
						list.Add((T)(Object)ReadText(f));
			}
			else if (typeof(T) == typeof(GameObject))
			{
				// A folder of prefabs: the start's table describes it as one object whose children are its prefabs.
				GameObject folder = Prefab(path);
				if (folder != null)
					foreach (Transform child in folder.transform) list.Add((T)(Object)child.gameObject);
			}
			else if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) && typeof(T) != typeof(GameObject) && !typeof(Component).IsAssignableFrom(typeof(T)))
			{
				T blank = Load(path, typeof(T)) as T;
				if (blank != null) list.Add(blank);
			}
			return list.ToArray();
		}

		static string FindFile(string path)
		{
			string basePath = Path.Combine(Engine.ResourcesRoot, path);
			foreach (string ext in s_Extensions) if (File.Exists(basePath + ext)) return basePath + ext;
			return null;
		}

		static TextAsset ReadText(string file)
		{
			if (file == null) return null;
			using (StreamReader r = new StreamReader(file, Encoding.UTF8, true))
				return new TextAsset(r.ReadToEnd()) { name = Path.GetFileNameWithoutExtension(file) };
		}

		static GameObject Prefab(string path)
		{
			if (Core.BuildPrefab == null) return null;
			bool was = Core.BuildingAsset;
			Core.BuildingAsset = true;
			try { return Core.BuildPrefab(path); }
			catch (Exception e) { Debug.LogException(e); return null; }
			finally { Core.BuildingAsset = was; }
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true, true, null);
				return type == typeof(Object) || type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
	}
}
