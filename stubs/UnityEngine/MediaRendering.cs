// Stand-in for Unity's rendering, physics and device surface (Camera, renderers, Material, Texture2D, Sprite, colliders,
// Physics, particles, Screen, QualitySettings, Cursor, GUI, AndroidJavaObject): values are kept, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// As Unity: the first enabled camera tagged MainCamera; with none, the blank one the scene would have held is made.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				GameObject blank = new GameObject("Main Camera");
				blank.tag = "MainCamera";
				return blank.AddComponent<Camera>();
			}
		}

		// A perspective ray from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2f - 1f) * t * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * t;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public struct Ray
	{
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// No physics world: a ray hits the nearest enabled BoxCollider of an active object, as an axis-aligned box (rotation ignored).
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			float best = float.MaxValue;
			foreach (GameObject root in Core.Roots.ToArray()) Hit(root, ray, ref hitInfo, ref best);
			return hitInfo.collider != null;
		}

		static void Hit(GameObject go, Ray ray, ref RaycastHit hit, ref float best)
		{
			if (!go.Live) return;
			foreach (Component c in go.m_Components)
			{
				BoxCollider box = c as BoxCollider;
				if (box == null || c.m_Destroyed || !box.enabled) continue;
				Vector3 s = go.m_Transform.LossyScale(), p = go.m_Transform.position;
				float near = 0f, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float half = Mathf.Abs(At(box.size, i) * At(s, i)) * 0.5f, mid = At(p, i) + At(box.center, i) * At(s, i), o = At(ray.origin, i), d = At(ray.direction, i);
					if (Mathf.Abs(d) < 1e-9f) { if (o < mid - half || o > mid + half) far = -1f; continue; }
					float t1 = (mid - half - o) / d, t2 = (mid + half - o) / d;
					near = Mathf.Max(near, Mathf.Min(t1, t2)); far = Mathf.Min(far, Mathf.Max(t1, t2));
				}
				if (near <= far && near < best) { best = near; hit = new RaycastHit { collider = box }; }
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) Hit(t.m_GameObject, ray, ref hit, ref best);
		}

		static float At(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class CapsuleCollider : Collider { }

	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();

		public Material() { }

		public Material(Material source)
		{
			this.name = source.name;
			renderQueue = source.renderQueue;
			foreach (var p in source.m_Floats) m_Floats[p.Key] = p.Value;
			foreach (var p in source.m_Colors) m_Colors[p.Key] = p.Value;
			foreach (var p in source.m_Vectors) m_Vectors[p.Key] = p.Value;
		}

		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : Color.white; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
		public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
	}

	public class Renderer : Component
	{
		Material m_Shared, m_Instance;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { if (m_Shared == null) m_Shared = new Material { name = "Default-Material" }; return m_Shared; }
			set { m_Shared = value; m_Instance = null; }
		}

		// As Unity: the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_Instance == null) { m_Instance = new Material(sharedMaterial); m_Instance.name += " (Instance)"; m_Shared = m_Instance; }
				return m_Instance;
			}
			set { m_Shared = m_Instance = value; }
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startRotation { get; set; }
		public void Emit(int count) { }
	}

	public class ParticleSystemRenderer : Renderer { }

	public struct Particle { }

	public class Sprite : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public void Apply() { }
		// Nothing is rendered, so the picture is an empty JPEG (start and end markers only).
		public byte[] EncodeToJPG(int quality = 75) { return new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }; }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// The window is 1280x720 until SetResolution; the desktop behind it 1920x1080.
	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;

		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	// Immediate-mode GUI draws nothing: each frame's OnGUI pass keeps what it showed (a button as [label], a label's text)
	// for `tree`, and a button answers true in the pass of the frame that the `button LABEL` command presses it in.
	public static class GUI
	{
		internal static readonly List<string> s_Shown = new List<string>();
		internal static string s_Pressed;
		internal static bool s_PressSeen;

		public static bool Button(Rect position, string text)
		{
			s_Shown.Add("[" + text + "]");
			if (text != s_Pressed) return false;
			s_PressSeen = true;
			return true;
		}

		public static void Label(Rect position, string text) { s_Shown.Add("\"" + text + "\""); }

		// The frame's OnGUI pass, after LateUpdate as in the engine.
		internal static void Pass()
		{
			s_Shown.Clear();
			Core.Broadcast(Msg.OnGUI);
			s_Pressed = null;
		}
	}

	// Java bridge of Android builds: the game calls it only on Android, so here every call does nothing and gives default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
