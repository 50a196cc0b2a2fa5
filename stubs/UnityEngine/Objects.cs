// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Transform, MonoBehaviour)
// and the plain components (Renderer, Material, GUIText, Camera, Light, Animation).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) { Runtime.Destroy(obj); }
		public static Object Instantiate(Object original) { return Runtime.Instantiate(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Runtime.Instantiate(original, true, position, rotation); }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's ToString appends the type in parentheses after the name; this gives the bare
		/// name.
		/// </summary>
		public override string ToString() { return name; }
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Light light { get { return go.GetComponent<Light>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		// Instantiate: take over the values of src; references into the copied hierarchy go through map.
		internal virtual void CopyFrom(Component src, Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; if (this is MonoBehaviour) Runtime.Sync(go, false); }
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map) { isEnabled = ((Behaviour)src).isEnabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		// Unity copies the serialized (public) fields; references into the copied hierarchy are remapped.
		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			// Every public instance field that is not readonly is taken over, including fields
			// marked NonSerialized, which Unity's Instantiate leaves at their defaults. Unity also
			// copies private fields marked SerializeField; private fields are never copied here.
			foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
				f.SetValue(this, Runtime.Remap(f.GetValue(src), map));
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset;
		bool isActive = true;
		Transform t;

		public int layer;

		public GameObject(string name) : this(name, null) { }
		public GameObject() : this("New Game Object", null) { }

		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			t = new Transform();
			t.go = this;
			components.Add(t);
			if (parent == null) Runtime.roots.Add(this);
			else { t.parentT = parent; parent.children.Add(t); }
		}

		public Transform transform { get { return t; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// Unity 3.x: each object has its own active flag; a parent's flag does not switch its children.
		public bool active { get { return isActive; } }

		internal void SetActiveFlag(bool state) { isActive = state; }

		public void SetActiveRecursively(bool state)
		{
			isActive = state;
			foreach (Transform c in t.children.ToArray()) c.gameObject.SetActiveRecursively(state);
			Runtime.Sync(this, false);
		}

		// Finds an active object in the scene by name or by path ("a/b").
		public static GameObject Find(string name) { return Runtime.Find(name); }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			var list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> list) where T : Component
		{
			if (g.isActive) foreach (Component c in g.components) if (c is T) list.Add((T)c);
			foreach (Transform c in g.t.children) Collect(c.gameObject, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			Runtime.Sync(this, false);
			return c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is AudioSource) Runtime.audio.Add((AudioSource)c);
			return c;
		}

		// In the scene: the root is no prefab and not destroyed.
		internal bool InScene
		{
			get
			{
				Transform r = t;
				while (r.parentT != null) r = r.parentT;
				return !r.go.asset && !r.go.destroyed;
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { set { lr = Quaternion.Euler(value.x, value.y, value.z); } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
				return parentT == null ? m : parentT.localToWorldMatrix * m;
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = parentT == null ? value : parentT.localToWorldMatrix.inverse.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// Setting the parent keeps the world position, rotation and scale, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 wp = position;
				Quaternion wr = rotation;
				Vector3 ws = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				else Runtime.roots.Remove(go);
				parentT = value;
				if (value != null) value.children.Add(this);
				else Runtime.roots.Add(go);
				position = wp;
				rotation = wr;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(ps.x != 0 ? ws.x / ps.x : ws.x, ps.y != 0 ? ws.y / ps.y : ws.y, ps.z != 0 ? ws.z / ps.z : ws.z);
				Runtime.Sync(go, true);
			}
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Finds a child by name, or a descendant by a path of names ("a/b"); inactive ones too.
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children)
				{
					if (c.go.name == part) { next = c; break; }
				}
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			Transform s = (Transform)src;
			lp = s.lp;
			lr = s.lr;
			ls = s.ls;
		}
	}

	// ------------------------------------------------------------------ rendering

	public class Texture : Object { }
	public class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }
		/// <summary>
		/// Only the name, color and main texture are taken over. Unity's copy constructor also
		/// copies the shader and every other material property.
		/// </summary>
		public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			color = mat.color;
			mainTexture = mat.mainTexture;
		}
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		bool instanced;

		// As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
		public Material material
		{
			get { Instance(); if (mats.Length == 0) mats = new Material[] { new Material() }; return mats[0]; }
		}

		public Material[] materials
		{
			get { Instance(); return (Material[])mats.Clone(); }
		}

		public Material sharedMaterial
		{
			set { mats = new Material[] { value }; instanced = false; }
		}

		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < mats.Length; i++) if (mats[i] != null) mats[i] = new Material(mats[i]);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			mats = (Material[])((Renderer)src).mats.Clone();
		}
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public Material material;

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			text = ((GUIText)src).text;
			material = ((GUIText)src).material;
		}
	}

	// ------------------------------------------------------------------ camera and lights

	public sealed class Camera : Behaviour
	{
		public float fov = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// The camera's viewport rect is ignored here: the ray is built as if the camera filled the
		/// whole screen. Unity uses the camera's own pixel rect instead.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewportPoint(position);
			float h = Mathf.Sin(fov * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fov * 0.5f * Mathf.Deg2Rad);
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			Vector3 dir = new Vector3((v.x * 2 - 1) * h * aspect, (v.y * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}

		// Perspective projection through this camera onto the whole screen.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = Mathf.Sin(fov * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fov * 0.5f * Mathf.Deg2Rad);
			float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
			float z = Mathf.Abs(p.z) < 1E-05f ? 1E-05f : p.z;
			float vx = p.x / (z * h * aspect) * 0.5f + 0.5f;
			float vy = p.y / (z * h) * 0.5f + 0.5f;
			return new Vector3(vx * Screen.width, vy * Screen.height, p.z);
		}

		/// <summary>
		/// Unity divides by the camera's pixel rect, so a camera covering part of the screen gives
		/// other values. This divides by the full screen size and ignores rect.
		/// </summary>
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			fov = ((Camera)src).fov;
			rect = ((Camera)src).rect;
		}
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }

	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			Light l = (Light)src;
			type = l.type;
			color = l.color;
		}
	}

	// ------------------------------------------------------------------ animation

	// A clip that is asked for by name exists and loops; nothing is drawn.
	public sealed class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		internal bool playing;
	}

	public sealed class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState();
					s.name = name;
					states[name] = s;
				}
				return s;
			}
		}

		// Stops the others; a clip that is playing already is not rewound.
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states.Values) if (o != s) { o.playing = false; o.time = 0; }
			s.playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return states.TryGetValue(name, out s) && s.playing;
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values) if (s.playing) s.time += dt * s.speed;
		}

		internal override void CopyFrom(Component src, Dictionary<Object, Object> map)
		{
			base.CopyFrom(src, map);
			foreach (AnimationState o in ((Animation)src).states.Values)
			{
				AnimationState s = this[o.name];
				s.time = o.time; s.speed = o.speed; s.playing = o.playing;
			}
		}
	}
}
