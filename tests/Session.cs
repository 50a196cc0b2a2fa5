using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game played through the Player's own console commands, in a data folder of its own.
/// </summary>
public sealed class Session
{
	public readonly string DataPath;
	public readonly Player Player;
	public string Last;

	public Session(string dataPath = null, int seed = 1)
	{
		DataPath = dataPath ?? Directory.CreateTempSubdirectory("festzelt-test-").FullName;
		// A new process reads the settings anew; here the singleton is dropped instead.
		typeof(Settings).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Player = new Player(DataPath, seed);
		Last = Player.StartOutput;
		Assert.DoesNotContain("error:", Last);
	}

	public Game Game => GameObject.Find("game").GetComponent<Game>();

	/// <summary>Runs each command in turn; fails on an exception from the game.</summary>
	public string Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Last = Player.Execute(command);
			Assert.DoesNotContain("error:", Last);
			Assert.DoesNotContain("no enabled button or toggle", Last);
		}
		return Last;
	}

	/// <summary>The index of the nth control of that kind on the last screen.</summary>
	public int Index(string kind, int nth = 0)
	{
		return UnityEngine.StandIn.GuiLog.Controls.Where(c => c.Kind == kind).ElementAt(nth).Index;
	}

	/// <summary>The flag screen, English, then the main menu.</summary>
	public Session English()
	{
		Do("click button_flag_en");
		return this;
	}
}
