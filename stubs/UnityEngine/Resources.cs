// Stand-in for the Unity engine: assets in a Resources folder. The built game's Resources folder lies
// beside the game's assemblies; only text assets (name.txt) are there.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Resources
	{
		// The asset at that path below the Resources folder, without extension; null where there is none.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(file);
			return asset;
		}
	}
}
