// PLACEHOLDER (temporary): stand-in for the Unity engine, to be replaced by the real stand-in.
#pragma warning disable CS0660, CS0661, CS0067
// Signatures-only list of exactly the UnityEngine API surface that src uses (Unity 3.x era: IMGUI,
// GameObject.active / SetActiveRecursively, Component.renderer etc.). A reading aid, not code to copy:
// every member below is referenced by at least one src file; nothing else is declared, except the few
// types marked [implicit], which src never names but reaches through a member type or a base class.
// Call-site counts and the files that use each member: unity_api.md beside this file
namespace UnityEngine
{
    using System;

    // ================================================================== attributes
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }

    // ================================================================== scene / object model
    public class Object
    {
        public string name { get => throw null; set { } }
        public static void Destroy(Object obj) { }
        public static Object Instantiate(Object original) => throw null;
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => throw null;
        public static bool operator ==(Object x, Object y) => throw null;
        public static bool operator !=(Object x, Object y) => throw null;
        public override bool Equals(object o) => throw null;      // [implicit] pair of operator ==
        public override int GetHashCode() => throw null;          // [implicit] pair of operator ==
    }

    // [implicit] base class of MonoBehaviour, Transform, Renderer; src never names it
    public class Component : Object
    {
        public Transform transform => throw null;
        public GameObject gameObject => throw null;
        public Renderer renderer => throw null;
        public Animation animation => throw null;
        public Light light => throw null;
        public Camera camera => throw null;
        public T GetComponent<T>() where T : Component => throw null;
        public T[] GetComponentsInChildren<T>() where T : Component => throw null;
    }

    // [implicit] base class of MonoBehaviour, Camera, Light, Animation, GUIText
    public class Behaviour : Component
    {
        public bool enabled { get => throw null; set { } }
    }

    public class MonoBehaviour : Behaviour { }

    public sealed class GameObject : Object
    {
        public GameObject(string name) { }
        public Transform transform => throw null;
        public Renderer renderer => throw null;
        public GUIText guiText => throw null;
        public bool active { get => throw null; set { } }
        public void SetActiveRecursively(bool state) { }
        public static GameObject Find(string name) => throw null;
        public T GetComponent<T>() where T : Component => throw null;
        public T AddComponent<T>() where T : Component => throw null;
    }

    public class Transform : Component
    {
        public Vector3 position { get => throw null; set { } }
        public Vector3 localPosition { get => throw null; set { } }
        public Quaternion rotation { get => throw null; set { } }
        public Quaternion localRotation { get => throw null; set { } }
        public Vector3 localEulerAngles { get => throw null; set { } }
        public Vector3 localScale { get => throw null; set { } }
        public Vector3 forward { get => throw null; set { } }
        public Vector3 right { get => throw null; set { } }
        public Transform parent { get => throw null; set { } }
        public Transform Find(string name) => throw null;
        public void LookAt(Transform target) { }
    }

    // ================================================================== rendering
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Material(Material source) { }
        public Color color { get => throw null; set { } }
        public Texture mainTexture { get => throw null; set { } }
        public void CopyPropertiesFromMaterial(Material mat) { }
    }

    public class Renderer : Component
    {
        public Material material { get => throw null; set { } }
        public Material[] materials { get => throw null; set { } }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get => throw null; set { } }
        public Material material { get => throw null; set { } }
    }

    // ================================================================== camera
    public sealed class Camera : Behaviour
    {
        public float fov { get => throw null; set { } }
        public Rect rect { get => throw null; set { } }
        public Ray ScreenPointToRay(Vector3 position) => throw null;
        public Vector3 WorldToScreenPoint(Vector3 position) => throw null;
        public Vector3 ScreenToViewportPoint(Vector3 position) => throw null;
    }

    // ================================================================== lights
    public enum LightType { Spot = 0 }

    public sealed class Light : Behaviour
    {
        public LightType type { get => throw null; set { } }
        public Color color { get => throw null; set { } }
    }

    // ================================================================== animation
    // [implicit] returned by the Animation indexer
    public sealed class AnimationState
    {
        public float speed { get => throw null; set { } }
        public float time { get => throw null; set { } }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationState this[string name] => throw null;
        public bool Play(string animation) => throw null;
        public void Stop() { }
        public bool IsPlaying(string name) => throw null;
    }

    // ================================================================== physics
    public struct Ray { }

    public struct RaycastHit
    {
        public Transform transform => throw null;
    }

    public class Collider : Component { }

    public sealed class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) => throw null;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) => throw null;
    }

    // ================================================================== math / value types
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => throw null;
        public Vector2 normalized => throw null;
        public static float Angle(Vector2 from, Vector2 to) => throw null;
        public static float Dot(Vector2 lhs, Vector2 rhs) => throw null;
        public static Vector2 operator -(Vector2 a, Vector2 b) => throw null;
        public static implicit operator Vector2(Vector3 v) => throw null;
        public static implicit operator Vector3(Vector2 v) => throw null;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => throw null;
        public static Vector3 one => throw null;
        public static Vector3 up => throw null;
        public static Vector3 right => throw null;
        public Vector3 normalized => throw null;
        public static Vector3 operator +(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator -(Vector3 a, Vector3 b) => throw null;
        public static Vector3 operator *(float d, Vector3 a) => throw null;
    }

    public struct Quaternion
    {
        public static Quaternion identity => throw null;
        public static Quaternion AngleAxis(float angle, Vector3 axis) => throw null;
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => throw null;
    }

    public struct Matrix4x4
    {
        public Matrix4x4 inverse => throw null;
        public Vector3 MultiplyPoint3x4(Vector3 v) => throw null;
    }

    public struct Color
    {
        public Color(float r, float g, float b, float a) { }
    }

    public struct Color32
    {
        public Color32(byte r, byte g, byte b, byte a) { }
        public static implicit operator Color(Color32 c) => throw null;
    }

    public struct Rect
    {
        public Rect(float left, float top, float width, float height) { }
        public float x { get => throw null; set { } }
        public float y { get => throw null; set { } }
        public float width { get => throw null; set { } }
        public float height { get => throw null; set { } }
        public float xMin { get => throw null; set { } }
        public float yMin { get => throw null; set { } }
        public float xMax { get => throw null; set { } }
        public float yMax { get => throw null; set { } }
        public bool Contains(Vector3 point) => throw null;
    }

    public struct Mathf
    {
        public const float PI = 3.14159274f;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = 0.0174532924f;
        public static float Sin(float f) => throw null;
        public static float Cos(float f) => throw null;
        public static float Atan2(float y, float x) => throw null;
        public static float Sqrt(float f) => throw null;
        public static float Abs(float f) => throw null;
        public static int Abs(int value) => throw null;
        public static float Min(float a, float b) => throw null;
        public static int Min(int a, int b) => throw null;
        public static float Max(float a, float b) => throw null;
        public static int Max(int a, int b) => throw null;
        public static int RoundToInt(float f) => throw null;
        public static float Clamp(float value, float min, float max) => throw null;
        public static int Clamp(int value, int min, int max) => throw null;
        public static float Clamp01(float value) => throw null;
        public static float Lerp(float from, float to, float t) => throw null;
        public static float LerpAngle(float a, float b, float t) => throw null;
    }

    public sealed class Random
    {
        public static float Range(float min, float max) => throw null;
        public static int Range(int min, int max) => throw null;
        public static float value => throw null;
    }

    // ================================================================== time
    public sealed class Time
    {
        public static float deltaTime => throw null;
    }

    // ================================================================== input
    public enum KeyCode
    {
        Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45,
        KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, PageUp = 280,
    }

    public sealed class Input
    {
        public static float GetAxis(string axisName) => throw null;
        public static bool GetKey(KeyCode key) => throw null;
        public static bool GetKeyDown(KeyCode key) => throw null;
        public static bool GetMouseButton(int button) => throw null;
        public static bool GetMouseButtonDown(int button) => throw null;
        public static bool GetMouseButtonUp(int button) => throw null;
        public static Vector3 mousePosition => throw null;
    }

    // ================================================================== screen / application / debug
    public struct Resolution { }

    public sealed class Screen
    {
        public static int width => throw null;
        public static int height => throw null;
        public static Resolution[] resolutions => throw null;
    }

    public sealed class Application
    {
        public static bool isEditor => throw null;
        public static string persistentDataPath => throw null;
    }

    public sealed class Debug
    {
        public static void Log(object message) { }
        public static void LogError(object message) { }
    }

    // ================================================================== IMGUI
    public enum TextAnchor { UpperLeft = 0, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6 }
    public enum TextClipping { Overflow = 0, Clip = 1 }
    public enum ScaleMode { StretchToFill = 0 }

    // [implicit] type of GUIStyle.font; src assigns Game.font* to it but never names Font
    public class Font : Object { }

    public class RectOffset
    {
        public RectOffset(int left, int right, int top, int bottom) { }
    }

    // [implicit] type of GUIStyle.normal
    public sealed class GUIStyleState
    {
        public Color textColor { get => throw null; set { } }
    }

    public sealed class GUIStyle
    {
        public GUIStyle(GUIStyle other) { }
        public GUIStyleState normal { get => throw null; set { } }
        public TextAnchor alignment { get => throw null; set { } }
        public bool wordWrap { get => throw null; set { } }
        public TextClipping clipping { get => throw null; set { } }
        public RectOffset padding { get => throw null; set { } }
        public Font font { get => throw null; set { } }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle GetStyle(string styleName) => throw null;
        public GUIStyle FindStyle(string styleName) => throw null;
    }

    public class GUIContent
    {
        public GUIContent(string text, string tooltip) { }
    }

    public sealed class Event
    {
        public static Event current => throw null;
        public KeyCode keyCode { get => throw null; set { } }
        public bool isKey => throw null;
    }

    public class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public class GUI
    {
        public static Color color { get => throw null; set { } }
        public static bool enabled { get => throw null; set { } }
        public static Matrix4x4 matrix { get => throw null; set { } }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, Texture image, GUIStyle style) { }

        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }

        public static bool Button(Rect position, string text) => throw null;
        public static bool Button(Rect position, string text, GUIStyle style) => throw null;
        public static bool Button(Rect position, Texture image, GUIStyle style) => throw null;
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => throw null;

        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }

        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => throw null;
        public static void EndScrollView() { }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => throw null;
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => throw null;

        public static string TextField(Rect position, string text, int maxLength) => throw null;

        public static void SetNextControlName(string name) { }
        public static void FocusControl(string name) { }
    }
}
