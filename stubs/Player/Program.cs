// Stand-in for the Unity player: builds the scene, runs the frame loop and reads the player's commands
// from standard input, one a line; after each it prints the screen.
//   dotnet run --project stubs/Player -- [--data DIR] [--seed N]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

public class Player
{
	// Frames run after each command: the input is delivered, then the screen is drawn anew.
	public const int FramesPerCommand = 3;

	// Set by the command quit or when the game called Application.Quit.
	public bool Finished { get; private set; }

	// What the console prints at the start: the first screen (after an error, if the first frames raised one).
	public string StartOutput { get; private set; }

	public Player(string dataPath, int seed)
	{
		Runtime.Reset(dataPath, seed);
		Scene.Build();
		StartOutput = Run(FramesPerCommand);
	}

	public static int Main(string[] args)
	{
		string data = "playerdata";
		int seed = 1;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seed") seed = int.Parse(args[++i], CultureInfo.InvariantCulture);
		}
		Player player = new Player(Path.GetFullPath(data), seed);
		Console.Write(player.StartOutput);
		string line;
		while (!player.Finished && (line = Console.ReadLine()) != null)
		{
			Console.Write(player.Execute(line));
		}
		return 0;
	}

	// Runs one command and answers what the console prints for it.
	public string Execute(string command)
	{
		command = command.Trim();
		if (command == "" || command.StartsWith("#")) return "";
		int sp = command.IndexOf(' ');
		string verb = sp < 0 ? command : command.Substring(0, sp);
		string arg = sp < 0 ? "" : command.Substring(sp + 1).Trim();
		switch (verb)
		{
			case "click":
				int index;
				if (!int.TryParse(arg, out index)) index = FindControl(arg);
				if (index < 0) return "no enabled button: " + arg + "\n";
				PlayerInput.Click(index);
				break;
			case "type":
				PlayerInput.Type(arg);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key)) return "unknown key: " + arg + "\n";
				PlayerInput.Key(key);
				break;
			case "slide":
				string[] p = arg.Split(' ');
				int slider;
				float value;
				if (p.Length != 2 || !int.TryParse(p[0], out slider) || !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)) return "slide N VALUE\n";
				PlayerInput.Slide(slider, value);
				break;
			case "pick":
				GameObject go = PickableAt(arg);
				if (go == null) return "no object: " + arg + "\n";
				PlayerInput.Pick(go);
				break;
			case "drag":
				string[] d = arg.Split(' ');
				int from, to, n = GuiLog.Controls.Count;
				if (d.Length != 2 || !int.TryParse(d[0], out from) || !int.TryParse(d[1], out to) || from < 0 || to < 0 || from >= n || to >= n) return "drag N M\n";
				PlayerInput.Drag(from, to);
				return Run(PlayerInput.DragFrames + FramesPerCommand);
			case "wait":
				float seconds;
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait SECONDS\n";
				return Run(Mathf.Max(1, Mathf.RoundToInt(seconds / Time.deltaTime)));
			case "screen":
				return Screen();
			case "quit":
				Finished = true;
				return "";
			default:
				return "unknown command: " + command + "\n";
		}
		return Run(FramesPerCommand);
	}

	// Runs frames and answers the screen; an exception from the game is printed before it.
	string Run(int frames)
	{
		try
		{
			Runtime.RunFrames(frames);
			return Screen();
		}
		catch (Exception e)
		{
			return "error: " + e + "\n" + Screen();
		}
	}

	// The first enabled button whose text or style name is text.
	static int FindControl(string text)
	{
		foreach (GuiControl c in GuiLog.Controls)
		{
			if (c.Enabled && c.Kind == "Button" && (c.Text == text || c.Style == text)) return c.Index;
		}
		return -1;
	}

	// Clones share their name, so the pickable list numbers equal paths after the first: PATH#2, PATH#3, ...
	static string[] PickablePaths(List<GameObject> pickable)
	{
		var seen = new Dictionary<string, int>();
		string[] paths = new string[pickable.Count];
		for (int i = 0; i < paths.Length; i++)
		{
			string path = Runtime.PathOf(pickable[i]);
			int n;
			seen[path] = n = seen.TryGetValue(path, out n) ? n + 1 : 1;
			paths[i] = n == 1 ? path : path + "#" + n;
		}
		return paths;
	}

	static GameObject PickableAt(string path)
	{
		List<GameObject> pickable = Runtime.Pickable();
		int i = Array.IndexOf(PickablePaths(pickable), path);
		return i < 0 ? null : pickable[i];
	}

	// The controls of the last frame, the pickable objects and the playing audio.
	public string Screen()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("--- screen (frame ").Append(Time.frameCount).Append(")\n");
		foreach (GuiControl c in GuiLog.Controls)
		{
			sb.Append(c.Index).Append(' ').Append(c.Kind).Append(' ');
			if (c.Text != "") sb.Append('"').Append(Escape(c.Text)).Append('"');
			else sb.Append('<').Append(c.Style).Append('>');
			if (c.Kind.EndsWith("Slider")) sb.Append(" = ").Append(c.Value.ToString("0.##", CultureInfo.InvariantCulture));
			Color tc = c.TextColor;
			if (tc.g > tc.r + 0.2f && tc.g > tc.b + 0.2f) sb.Append(" (green)");
			else if (tc.r > tc.g + 0.2f && tc.r > tc.b + 0.2f) sb.Append(" (red)");
			if (c.Tooltip != "") sb.Append(" tooltip \"").Append(Escape(c.Tooltip)).Append('"');
			if (!c.Enabled) sb.Append(" (disabled)");
			sb.Append('\n');
		}
		sb.Append("texts:");
		HashSet<string> texts = new HashSet<string>();
		foreach (GameObject r in Runtime.Roots) AppendTexts(r, texts, sb);
		sb.Append('\n');
		sb.Append("pickable:");
		foreach (string path in PickablePaths(Runtime.Pickable())) sb.Append(' ').Append(path).Append(';');
		sb.Append('\n');
		sb.Append("audio:");
		foreach (string a in Runtime.PlayingAudio()) sb.Append(' ').Append(a).Append(';');
		sb.Append('\n');
		if (Runtime.QuitRequested)
		{
			Finished = true;
			sb.Append("quit\n");
		}
		return sb.ToString();
	}

	static string Escape(string s) { return s.Replace("\n", "\\n"); }

	// The GUIText labels on the screen (active and enabled), by path; a shadow below its label is told once.
	static void AppendTexts(GameObject go, HashSet<string> texts, StringBuilder sb)
	{
		if (!go.active) return;
		GUIText label = go.GetComponent<GUIText>();
		string text = label != null && label.enabled && label.text != "" ? " " + Runtime.PathOf(go) + " \"" + Escape(label.text) + "\";" : null;
		if (text != null && texts.Add(text)) sb.Append(text);
		foreach (Transform t in go.transform) AppendTexts(t.gameObject, texts, sb);
	}
}
