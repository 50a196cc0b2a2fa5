// Stand-in for the Unity engine: the player loop and what the Unity player does around the scripts
// (Time, Screen, QualitySettings, Application, Debug), and the stand-in's own API (UnityEngine.StandIn)
// with which the Player, the scene builder and the tests drive it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Time
	{
		public const float step = 1f / 30f;
		public static float deltaTime { get { return step; } }
		public static int frameCount { get; internal set; }
	}

	public struct Resolution
	{
		public int width;
		public int height;

		public Resolution(int width, int height) { this.width = width; this.height = height; }
	}

	// A fixed display: the modes below, the largest being the desktop's.
	public sealed class Screen
	{
		static readonly Resolution[] modes = {
			new Resolution(800, 600), new Resolution(1024, 768), new Resolution(1280, 800),
			new Resolution(1680, 1050), new Resolution(1920, 1200) };

		public static int width { get; private set; }
		public static int height { get; private set; }
		public static Resolution[] resolutions { get { return (Resolution[])modes.Clone(); } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset() { SetResolution(1920, 1200, true); }
	}

	public sealed class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}

	public sealed class Application
	{
		public static bool isEditor { get { return false; } }
		public static string persistentDataPath { get; internal set; }
		public static void Quit() { Runtime.QuitRequested = true; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}

namespace UnityEngine.StandIn
{
	// One GUI call of a frame, as recorded: Rect in screen pixels after groups, scroll views and GUI.matrix.
	public class GuiControl
	{
		public int Index;
		public string Kind;
		public string Text;
		public string Tooltip;
		public string Style;
		public bool Enabled;
		public Rect Rect;
		public float Value;
		public Color TextColor;
	}

	public static class GuiLog
	{
		// The controls drawn in the last complete frame, in draw order.
		public static List<GuiControl> Controls { get; internal set; } = new List<GuiControl>();
	}

	// Blank named placeholders for the art the editor would hold; one object per name.
	public static class Assets
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static T Get<T>(string name) where T : Object, new()
		{
			Object o;
			string key = typeof(T).Name + ":" + name;
			if (!cache.TryGetValue(key, out o))
			{
				o = new T();
				o.name = name;
				cache[key] = o;
			}
			return (T)o;
		}

		public static GUISkin Skin(string name) { return Get<GUISkin>(name); }
		public static Font Font(string name) { return Get<Font>(name); }
		public static Texture Texture(string name) { return Get<Texture>(name); }
		public static AudioClip Clip(string name) { return Get<AudioClip>(name); }
		public static Material Material(string name) { return Get<Material>(name); }
	}

	// The player's input, queued for the next frame.
	public static class PlayerInput
	{
		// Control indices are positions in GuiLog.Controls (the last frame).
		public static void Click(int controlIndex) { Runtime.pendingClick = controlIndex; }
		public static void Key(KeyCode k) { Runtime.pendingKeys.Add(k); }
		public static void Type(string text) { Runtime.pendingType = text; }
		public static void Slide(int controlIndex, float value) { Runtime.pendingSlide = controlIndex; Runtime.pendingSlideValue = value; }
		public static void Pick(GameObject go) { Runtime.pendingPick = go; }

		// Frames from the press over one control to the release over the other.
		public const int DragFrames = 4;

		public static void Drag(int fromIndex, int toIndex)
		{
			Runtime.dragFrom = Runtime.Centre(GuiLog.Controls[fromIndex].Rect);
			Runtime.dragTo = Runtime.Centre(GuiLog.Controls[toIndex].Rect);
			Runtime.dragFrame = 0;
		}
	}

	public static class Runtime
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<AudioSource> audio = new List<AudioSource>();
		static List<Object> pendingDestroy = new List<Object>();
		static bool inFrame;
		// Until the first frame the scene is being loaded: Awake and OnEnable wait for it, as in Unity,
		// where they run after every object of the scene is there with its fields set.
		static bool loading = true;
		static List<GuiControl> frameControls = new List<GuiControl>();

		// input: queued, and what the current frame delivers
		internal static List<KeyCode> pendingKeys = new List<KeyCode>();
		internal static int pendingClick = -1, pendingSlide = -1;
		internal static float pendingSlideValue;
		internal static string pendingType;
		internal static GameObject pendingPick;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static Vector3 mousePosition;
		internal static GameObject picked;
		internal static Vector3 dragFrom, dragTo;
		internal static int dragFrame = -1;
		internal static int clickIndex = -1, slideIndex = -1;
		internal static float slideValue;
		internal static string typed;
		internal static Event currentEvent = new Event();

		public static bool QuitRequested { get; internal set; }

		public static List<GameObject> Roots { get { return new List<GameObject>(roots); } }

		public static List<AudioSource> AudioSources
		{
			get { return audio.FindAll(a => a != null && a.gameObject.InScene); }
		}

		// What is heard: "clip (volume 0.8, loop)" for each playing source.
		public static List<string> PlayingAudio()
		{
			var list = new List<string>();
			foreach (AudioSource a in AudioSources)
			{
				if (a.isPlaying) list.Add(a.clip.name + " (volume " + a.volume.ToString("0.##", CultureInfo.InvariantCulture) + (a.loop ? ", loop)" : ")"));
			}
			return list;
		}

		// The mouse in GUI coordinates (y down).
		internal static Vector2 MouseGui { get { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); } }

		public static void Reset(string dataPath, int seed)
		{
			roots.Clear();
			audio.Clear();
			pendingDestroy.Clear();
			inFrame = false;
			loading = true;
			frameControls = new List<GuiControl>();
			GuiLog.Controls = new List<GuiControl>();
			pendingKeys.Clear();
			pendingClick = pendingSlide = clickIndex = slideIndex = -1;
			pendingType = typed = null;
			pendingPick = picked = null;
			dragFrame = -1;
			keys.Clear();
			mouseDown = mouseHeld = mouseUp = false;
			currentEvent = new Event();
			Assets.cache.Clear();
			Random.rng = new System.Random(seed);
			Time.frameCount = 0;
			Screen.Reset();
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			GUI.Reset();
			QuitRequested = false;
			Directory.CreateDirectory(dataPath);
			Application.persistentDataPath = dataPath;
		}

		// A GameObject that is an asset: not in the scene until Object.Instantiate copies it.
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			roots.Remove(go);
			go.asset = true;
			return go;
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void Frame()
		{
			if (loading)
			{
				loading = false;
				foreach (GameObject r in roots.ToArray()) Sync(r, true);
			}
			Deliver();
			Time.frameCount++;
			inFrame = true;
			try
			{
				var behaviours = new List<MonoBehaviour>();
				var animations = new List<Animation>();
				foreach (GameObject r in roots.ToArray()) Collect(r, behaviours, animations);
				foreach (MonoBehaviour b in behaviours)
				{
					if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
				}
				foreach (MonoBehaviour b in behaviours) if (b.live) Call(b, "FixedUpdate");
				foreach (MonoBehaviour b in behaviours) if (b.live) Call(b, "Update");
				foreach (Animation a in animations) a.Advance(Time.deltaTime);
				foreach (MonoBehaviour b in behaviours) if (b.live) Call(b, "LateUpdate");
				frameControls = new List<GuiControl>();
				GUI.tooltip = "";
				currentEvent = new Event();
				if (keys.Count > 0)
				{
					currentEvent.type = EventType.KeyDown;
					foreach (KeyCode k in keys) { currentEvent.keyCode = k; break; }
				}
				foreach (MonoBehaviour b in behaviours)
				{
					if (b.live && Method(b.GetType(), "OnGUI") != null) { GUI.Begin(); Call(b, "OnGUI"); }
				}
				GuiLog.Controls = frameControls;
				foreach (AudioSource a in audio.ToArray()) if (a != null) a.Advance(Time.deltaTime);
			}
			finally
			{
				inFrame = false;
				foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
				pendingDestroy.Clear();
				currentEvent = new Event();
				typed = null;
			}
		}

		// Hands the queued input to this frame; a mouse press lasts one frame and is released in the next, a drag holds it over several.
		static void Deliver()
		{
			keys = new HashSet<KeyCode>(pendingKeys);
			pendingKeys.Clear();
			mouseUp = mouseHeld;
			mouseDown = mouseHeld = false;
			clickIndex = pendingClick;
			slideIndex = pendingSlide;
			slideValue = pendingSlideValue;
			typed = pendingType;
			pendingClick = pendingSlide = -1;
			pendingType = null;
			if (pendingPick != null)
			{
				picked = pendingPick;
				pendingPick = null;
				mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
				mouseDown = mouseHeld = true;
			}
			int target = clickIndex >= 0 ? clickIndex : slideIndex;
			if (target >= 0 && target < GuiLog.Controls.Count)
			{
				// The mouse moves onto the control (and off any picked object) and presses there.
				mousePosition = Centre(GuiLog.Controls[target].Rect);
				picked = null;
				mouseDown = mouseHeld = true;
			}
			if (dragFrame >= 0)
			{
				// The button goes down over the first control, stays held while the mouse moves and goes up over the second.
				mousePosition = dragFrom + (dragTo - dragFrom) * ((float)dragFrame / PlayerInput.DragFrames);
				picked = null;
				mouseDown = dragFrame == 0;
				mouseHeld = dragFrame < PlayerInput.DragFrames;
				dragFrame = mouseHeld ? dragFrame + 1 : -1;
			}
		}

		// The middle of a control's rect as the mouse's screen position (y up).
		internal static Vector3 Centre(Rect r) { return new Vector3(r.x + r.width / 2, Screen.height - (r.y + r.height / 2), 0); }

		static void Collect(GameObject go, List<MonoBehaviour> behaviours, List<Animation> animations)
		{
			if (go.active)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
					else if (c is Animation && ((Animation)c).enabled) animations.Add((Animation)c);
				}
			}
			foreach (Transform t in go.transform.children.ToArray()) Collect(t.gameObject, behaviours, animations);
		}

		internal static void Record(GuiControl c)
		{
			c.Index = frameControls.Count;
			frameControls.Add(c);
		}

		// ------------------------------------------------------------------ messages

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// Brings the behaviours of go (and its hierarchy) in line with their state: Awake once the
		// object is active in the scene, OnEnable/OnDisable when they start or stop running.
		internal static void Sync(GameObject go, bool recursive)
		{
			if (loading) return;
			bool on = go.active && go.InScene;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b == null || b.destroyed) continue;
				if (on && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
				bool live = on && b.enabled && !b.destroyed;
				if (live == b.live) continue;
				b.live = live;
				Call(b, live ? "OnEnable" : "OnDisable");
			}
			if (recursive) foreach (Transform t in go.transform.children.ToArray()) Sync(t.gameObject, true);
		}

		// ------------------------------------------------------------------ objects

		internal static GameObject Find(string name)
		{
			foreach (GameObject r in roots.ToArray())
			{
				GameObject g = FindIn(r, name);
				if (g != null) return g;
			}
			return null;
		}

		static GameObject FindIn(GameObject go, string name)
		{
			if (name.Contains("/"))
			{
				int i = name.IndexOf('/');
				if (go.name != name.Substring(0, i)) return null;
				Transform t = go.transform.Find(name.Substring(i + 1));
				return t != null && t.gameObject.active ? t.gameObject : null;
			}
			if (go.active && go.name == name) return go;
			foreach (Transform t in go.transform.children)
			{
				GameObject g = FindIn(t.gameObject, name);
				if (g != null) return g;
			}
			return null;
		}

		// "root/child/grandchild"
		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
			return path;
		}

		// Active objects in the scene that carry a collider, in scene order; the templates the editor keeps
		// far below the ground are out of every camera's view.
		public static List<GameObject> Pickable()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) CollectPickable(r, list);
			return list;
		}

		static void CollectPickable(GameObject go, List<GameObject> list)
		{
			if (go.active && go.GetComponent<Collider>() != null && go.transform.position.y > -500f) list.Add(go);
			foreach (Transform t in go.transform.children) CollectPickable(t.gameObject, list);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (inFrame) pendingDestroy.Add(obj);
			else DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				MarkDestroyed(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				else roots.Remove(go);
			}
			else if (c != null && !(c is Transform))
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call((MonoBehaviour)c, "OnDisable"); }
				c.destroyed = true;
				c.go.components.Remove(c);
				if (c is AudioSource) audio.Remove((AudioSource)c);
			}
			else if (c == null)
			{
				obj.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if ((object)b != null && b.live) { b.live = false; Call(b, "OnDisable"); }
				c.destroyed = true;
				if (c is AudioSource) audio.Remove((AudioSource)c);
			}
			go.destroyed = true;
			foreach (Transform t in go.transform.children.ToArray()) MarkDestroyed(t.gameObject);
		}

		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject;
			if (src == null) src = ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(src, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Component) ((Component)pair.Value).CopyFrom((Component)pair.Key, map);
			}
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = place ? position : src.transform.position;
			copy.transform.localRotation = place ? rotation : src.transform.rotation;
			Sync(copy, true);
			return map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, parent);
			g.layer = src.layer;
			g.SetActiveFlag(src.active);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (!(c is Transform)) map[c] = g.Attach(c.GetType());
			}
			foreach (Transform t in src.transform.children) Clone(t.gameObject, g.transform, map);
			return g;
		}

		// A copied field value: references into the copied hierarchy point to the copy; arrays are copied.
		internal static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : v;
			}
			Array a = v as Array;
			if (a != null)
			{
				a = (Array)a.Clone();
				if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				{
					for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				}
				return a;
			}
			return v;
		}
	}
}
