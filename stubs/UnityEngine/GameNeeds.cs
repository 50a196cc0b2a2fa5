// Stand-in for the Unity engine: members that Game and Settings call and that the stand-in does not
// have yet. The engine's own stand-in replaces this file (remove an entry once it is there).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get => throw null; set { } }
		public float volume { get => throw null; set { } }
		public bool loop { get => throw null; set { } }
		public bool isPlaying => throw null;
		public void Play() { }
		public void Pause() { }
		public void Stop() { }
	}

	public sealed class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}

	public static class GameNeeds
	{
		extension(Screen)
		{
			public static void SetResolution(int width, int height, bool fullscreen) { }
		}

		extension(Resolution r)
		{
			public int width => throw null;
			public int height => throw null;
		}

		extension(Application)
		{
			public static void Quit() { }
		}

		extension(Matrix4x4)
		{
			public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => throw null;
		}

		extension(GUI)
		{
			public static GUISkin skin { get => throw null; set { } }
			public static string tooltip { get => throw null; set { } }
		}
	}
}
