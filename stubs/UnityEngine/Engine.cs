// The driver of the engine stand-in (no Unity counterpart): the start (host/) and tests start it with the scene and
// prefab tables, run frames, and act as the screen and touch panel through commands: frames N, click PATH,
// type PATH TEXT, key NAME, mouse X Y down|up, button LABEL, tree [PATH], quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	internal static partial class Core
	{
		internal static bool QuitRequested, Running;
	}

	public static class Engine
	{
		static string s_ResourcesRoot, s_PersistentDataPath;

		// The Resources/ folder of the data root: by default the one beside Game.csproj above the program's folder.
		public static string ResourcesRoot
		{
			get { return s_ResourcesRoot ?? (s_ResourcesRoot = FindResources()); }
			set { s_ResourcesRoot = value; }
		}

		public static string PersistentDataPath
		{
			get { return s_PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "unity-standin-persistent"); }
			set { s_PersistentDataPath = value; }
		}

		public static bool Quit { get { return Core.QuitRequested; } }

		// Resets all engine state (a run still going is shut down first), then builds scene 0.
		public static void Start(Action<int> buildScene, Func<string, GameObject> buildPrefab)
		{
			if (Core.Running) Shutdown();
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			Core.Reset(); Time.Reset(); Input.Reset(); Resources.Reset();
			EventSystem.s_Pointed = null;
			Core.QuitRequested = false;
			Core.Running = true;
			Core.BuildScene = buildScene;
			Core.BuildPrefab = buildPrefab;
			Application.loadedLevel = 0;
			if (buildScene == null) return;
			try { buildScene(0); }
			catch (Exception e) { Debug.LogException(e); }
		}

		public static void Frame()
		{
			if (!Core.Running) return;
			Time.s_Frame++;
			Time.s_Time += Time.Step;
			Input.BeginFrame();
			Core.RunStarts();
			for (int n = 0; n < 10 && Time.s_Fixed + Time.fixedDeltaTime <= Time.s_Time + 1e-6; n++)
			{
				Time.s_Fixed += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				try { Core.Broadcast(Msg.FixedUpdate); }
				finally { Time.s_InFixed = false; }
			}
			Core.Broadcast(Msg.Update);
			Core.RunInvokes();
			Core.RunCoroutines(false);
			Core.Broadcast(Msg.LateUpdate);
			GUI.Pass();
			Core.RunCoroutines(true);
			Core.RunDestroys(false);
			Core.RunSceneLoad();
			Core.Behaviours.RemoveAll(b => b.m_Destroyed);
			Input.EndFrame();
			EventSystem.s_Pointed = null;
			if (Core.QuitRequested) Shutdown();
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && Core.Running; i++) Frame();
		}

		// As the application quits: OnApplicationQuit, then every object is destroyed (OnDisable, OnDestroy).
		static void Shutdown()
		{
			Core.Running = false;
			Core.QuitRequested = true;
			foreach (MonoBehaviour b in Core.Behaviours.ToArray())
				if (b.m_Awoken && !b.m_Destroyed && b.m_GameObject.Live) Core.Send(b, Msg.OnApplicationQuit);
			foreach (GameObject root in Core.Roots.ToArray()) Core.DestroyNow(root);
			Core.RunDestroys(true);
		}

		public static void Run(TextReader input)
		{
			string line;
			while (Core.Running && (line = input.ReadLine()) != null)
			{
				string output = Command(line);
				if (output.Length > 0) Console.WriteLine(output);
			}
			if (Core.Running) Shutdown();
		}

		public static string Command(string line)
		{
			string rest = (line ?? "").Trim();
			if (rest.Length == 0 || rest[0] == '#') return "";
			string cmd = Token(ref rest);
			try
			{
				switch (cmd)
				{
					case "frames":
						int n;
						if (!int.TryParse(rest, out n) || n < 0) return "error: usage: frames N";
						// Typed frames pass in real time (a frame's time step), so network replies arrive between them.
						System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
						for (int i = 0; i < n && !Core.QuitRequested; i++)
						{
							Frame();
							int wait = (int)((i + 1) * Time.Step * 1000) - (int)clock.ElapsedMilliseconds;
							if (wait > 0) System.Threading.Thread.Sleep(wait);
						}
						return "";
					case "click": Click(Token(ref rest)); return "";
					case "type": string path = Token(ref rest); Type(path, rest); return "";
					case "key": Key(rest); return "";
					case "mouse":
						string[] a = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						float x, y;
						if (a.Length != 3 || !float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
							|| (a[2] != "down" && a[2] != "up")) return "error: usage: mouse X Y down|up";
						Mouse(new Vector3(x, y, 0f), a[2] == "down");
						Frame();
						return "";
					case "button": Button(Token(ref rest)); return "";
					case "tree": return Tree(rest.Length > 0 ? Token(ref rest) : null);
					case "quit": if (Core.Running) Shutdown(); return "";
				}
				return "error: unknown command '" + cmd + "' (frames N, click PATH, type PATH TEXT, key NAME, mouse X Y down|up, button LABEL, tree [PATH], quit)";
			}
			catch (ArgumentException e) { return "error: " + e.Message; }
		}

		// A word, or a "quoted" one (names may hold spaces).
		static string Token(ref string rest)
		{
			rest = rest.TrimStart();
			string t;
			int end;
			if (rest.StartsWith("\""))
			{
				end = rest.IndexOf('"', 1);
				if (end < 0) end = rest.Length;
				t = rest.Substring(1, end - 1);
				end = Math.Min(end + 1, rest.Length);
			}
			else
			{
				end = rest.IndexOfAny(new[] { ' ', '\t' });
				if (end < 0) end = rest.Length;
				t = rest.Substring(0, end);
			}
			rest = rest.Substring(end).TrimStart();
			return t;
		}

		// "Root/Child/...": a root by name, then children by name; NAME[i] is the i-th active object of that name among its
		// siblings, counted from 1 as tree shows it; a plain NAME is any of them, active ones first. Null if missing.
		public static GameObject Find(string path)
		{
			string[] steps = (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			return steps.Length == 0 ? null : Find(Core.Roots.ToArray(), steps, 0);
		}

		static GameObject Find(IEnumerable<GameObject> level, string[] steps, int i)
		{
			string name = steps[i];
			int index = 0, open = name.LastIndexOf('[');
			if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out index) && index > 0) name = name.Substring(0, open);
			else index = 0;
			GameObject best = null;
			int n = 0;
			foreach (GameObject go in level)
			{
				if (go.name != name || go.m_Destroyed || (index > 0 && (!Shown(go) || ++n != index))) continue;
				GameObject found = i + 1 == steps.Length ? go : Find(Children(go), steps, i + 1);
				if (found != null && (best == null || (found.Live && !best.Live))) best = found;
			}
			return best;
		}

		static IEnumerable<GameObject> Children(GameObject go)
		{
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) yield return t.m_GameObject;
		}

		// What tree shows of a parent's children (or of the roots).
		static bool Shown(GameObject go) { return go.m_ActiveSelf && !go.m_Destroyed && !go.m_Asset; }

		static GameObject Active(string path)
		{
			GameObject go = Find(path);
			if (go == null) throw new ArgumentException("no object at " + path);
			if (!go.Live) throw new ArgumentException(path + " is not active");
			return go;
		}

		// Pointer down, up and click, each to the first object from PATH upwards that handles it (as the event system
		// does); the event system's raycast sees the object during the frame that follows.
		public static void Click(string path)
		{
			GameObject go = Active(path);
			PointerEventData data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pointerPress = go };
			EventSystem.s_Pointed = go;
			Execute<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			Execute<IPointerUpHandler>(go, h => h.OnPointerUp(data));
			Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
			Frame();
		}

		static void Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
			{
				bool any = false;
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
				{
					T h = c as T;
					Behaviour b = c as Behaviour;
					if (h == null || c.m_Destroyed || (b != null && !b.isActiveAndEnabled)) continue;
					any = true;
					try { call(h); }
					catch (Exception e) { Debug.LogException(e); }
				}
				if (any) return;
			}
		}

		// Sets the InputField's text and ends the edit (onEndEdit), then runs one frame.
		public static void Type(string path, string text)
		{
			InputField field = Active(path).Get(typeof(InputField)) as InputField;
			if (field == null) throw new ArgumentException("no InputField at " + path);
			try { field.text = text; field.onEndEdit.Invoke(field.text); }
			catch (Exception e) { Debug.LogException(e); }
			Frame();
		}

		// The key is down (Input.GetKeyDown) during the one frame this runs.
		public static void Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse((name ?? "").Trim(), true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
				throw new ArgumentException("unknown key '" + name + "'");
			Input.s_Pending.Add(key);
			Frame();
		}

		// Presses the OnGUI button (GUI.Button) of that label during one frame.
		public static void Button(string label)
		{
			GUI.s_Pressed = label;
			GUI.s_PressSeen = false;
			Frame();
			if (!GUI.s_PressSeen) throw new ArgumentException("no GUI button '" + label + "'");
		}

		// The mouse (button 0) as the next frame sees it.
		public static void Mouse(Vector3 position, bool buttonDown)
		{
			Input.mousePosition = position;
			Input.s_MouseNext = buttonDown;
		}

		// The active objects under PATH (or all roots, then the last OnGUI pass's controls), indented, with the text of a Text
		// or InputField and a Toggle's state; a name that repeats among shown siblings carries its index ([1], [2] ...),
		// as a PATH may give it.
		public static string Tree(string path = null)
		{
			StringBuilder sb = new StringBuilder();
			if (string.IsNullOrEmpty(path))
			{
				Write(sb, Core.Roots.ToArray(), 0);
				if (GUI.s_Shown.Count > 0) sb.Append("OnGUI ").Append(string.Join(" ", GUI.s_Shown)).Append('\n');
			}
			else Write(sb, new[] { Active(path) }, 0);
			return sb.ToString().TrimEnd('\n');
		}

		static void Write(StringBuilder sb, IEnumerable<GameObject> level, int depth)
		{
			List<GameObject> shown = new List<GameObject>();
			foreach (GameObject go in level) if (Shown(go)) shown.Add(go);
			Dictionary<string, int> seen = new Dictionary<string, int>();
			foreach (GameObject go in shown)
			{
				int index;
				seen[go.name] = index = seen.TryGetValue(go.name, out index) ? index + 1 : 1;
				sb.Append(' ', depth * 2).Append(go.name);
				if (shown.FindAll(o => o.name == go.name).Count > 1) sb.Append('[').Append(index).Append(']');
				Text text = go.Get(typeof(Text)) as Text;
				InputField field = go.Get(typeof(InputField)) as InputField;
				Toggle toggle = go.Get(typeof(Toggle)) as Toggle;
				if (text != null) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
				if (field != null) sb.Append(" [input \"").Append(field.text.Replace("\n", "\\n")).Append("\"]");
				if (toggle != null) sb.Append(toggle.isOn ? " [x]" : " [ ]");
				sb.Append('\n');
				Write(sb, Children(go), depth + 1);
			}
		}

		static string FindResources()
		{
			foreach (string sStart in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(sStart); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && File.Exists(Path.Combine(d.FullName, "Game.csproj")))
						return Path.Combine(d.FullName, "Resources");
			return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		}
	}
}
