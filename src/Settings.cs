using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's options: language, the three volumes (0..1), video mode and quality (0 low,
/// 1 medium, 2 high). They are kept between runs in a small text file in the data folder; Save
/// writes it, the first use of Instance reads it.
/// </summary>
public class Settings
{
	public enum LanguageID
	{
		DE,
		EN
	};

	private const string FILENAME = "settings.cfg";

	private static Settings instance;

	public LanguageID Language;
	public float SfxVolume;
	public float MusicVolume;
	public float AmbientVolume;
	public Resolution VideoMode;
	public int Quality;

	public static Settings Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Settings ();
				instance.Restore ();
				instance.Load ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Puts back the defaults. The video mode is the largest mode the screen offers.
	/// </summary>
	public void Restore ()
	{
		SfxVolume = 0.8f;
		MusicVolume = 0.6f;
		AmbientVolume = 0.6f;
		Resolution[] modes = Screen.resolutions;
		if (modes.Length > 0)
		{
			VideoMode = modes[modes.Length - 1];
		}
		Quality = 2;
	}

	/// <summary>
	/// Position of the mode in Screen.resolutions. A mode the screen does not offer answers the
	/// last (largest) entry, so the options can always step from a valid index.
	/// </summary>
	public int GetVideoModeIndex (Resolution mode)
	{
		Resolution[] modes = Screen.resolutions;
		for (int i = 0; i < modes.Length; i++)
		{
			if (modes[i].width == mode.width && modes[i].height == mode.height)
			{
				return i;
			}
		}
		return Mathf.Max (modes.Length - 1, 0);
	}

	public string GetVideoModeDesc (Resolution mode)
	{
		return mode.width + " x " + mode.height;
	}

	public void Save ()
	{
		CultureInfo c = CultureInfo.InvariantCulture;
		string[] lines = new string[] {
			"Language=" + (int) Language,
			"SfxVolume=" + SfxVolume.ToString (c),
			"MusicVolume=" + MusicVolume.ToString (c),
			"AmbientVolume=" + AmbientVolume.ToString (c),
			"VideoModeWidth=" + VideoMode.width,
			"VideoModeHeight=" + VideoMode.height,
			"Quality=" + Quality
		};
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllLines (Path.Combine (Application.persistentDataPath, FILENAME), lines);
	}

	/// <summary>
	/// Reads the file written by Save. Missing or unreadable values keep their defaults.
	/// </summary>
	private void Load ()
	{
		string path = Path.Combine (Application.persistentDataPath, FILENAME);
		if (!File.Exists (path))
		{
			return;
		}

		CultureInfo c = CultureInfo.InvariantCulture;
		int width = VideoMode.width;
		int height = VideoMode.height;
		foreach (string line in File.ReadAllLines (path))
		{
			int pos = line.IndexOf ('=');
			if (pos < 0)
			{
				continue;
			}
			string key = line.Substring (0, pos);
			string value = line.Substring (pos + 1);
			float f;
			int n;
			bool isFloat = float.TryParse (value, NumberStyles.Float, c, out f);
			bool isInt = int.TryParse (value, NumberStyles.Integer, c, out n);
			switch (key)
			{
			case "Language":
				if (isInt) Language = (n == 1) ? LanguageID.EN : LanguageID.DE;
				break;
			case "SfxVolume":
				if (isFloat) SfxVolume = Mathf.Clamp01 (f);
				break;
			case "MusicVolume":
				if (isFloat) MusicVolume = Mathf.Clamp01 (f);
				break;
			case "AmbientVolume":
				if (isFloat) AmbientVolume = Mathf.Clamp01 (f);
				break;
			case "VideoModeWidth":
				if (isInt) width = n;
				break;
			case "VideoModeHeight":
				if (isInt) height = n;
				break;
			case "Quality":
				if (isInt && n >= 0 && n <= 2) Quality = n;
				break;
			}
		}

		// Only a mode the screen offers is taken; otherwise the default stays.
		Resolution[] modes = Screen.resolutions;
		for (int i = 0; i < modes.Length; i++)
		{
			if (modes[i].width == width && modes[i].height == height)
			{
				VideoMode = modes[i];
			}
		}
	}
}
