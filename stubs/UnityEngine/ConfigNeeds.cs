// Stand-in for the Unity engine: a Unity member that the config scripts (WinningScreen) use and that
// the placeholder stand-in lacks. Written as an extension so that it compiles beside the placeholder;
// the real stand-in's own Matrix4x4.identity takes precedence, and this file can then go.
namespace UnityEngine
{
	public static class ConfigNeeds
	{
		extension(Matrix4x4)
		{
			public static Matrix4x4 identity => throw new System.NotImplementedException("Matrix4x4.identity");
		}
	}
}
