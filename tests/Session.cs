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
			Assert.DoesNotContain("no enabled button", Last);
			Assert.DoesNotContain("no object:", Last);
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

	/// <summary>A new game (Anna, the first landlord) in the setup phase, its three tutorials closed.</summary>
	public Session NewGame(bool closeTutorials = true)
	{
		Do("click New Game", "type Anna", "click OK", "click Start");
		if (closeTutorials) Do("click OK", "click OK", "click OK");
		return this;
	}

	/// <summary>The snack stand (the default type) bought, its tutorials closed, the pitch tutorial closed.</summary>
	public void BuySnackStand()
	{
		Do("click button_aufbau_zelt", "click OK", "click 2", "click button_buy", "click OK");
	}

	/// <summary>Toilets, beer, chicken and one of each staff (or more in the kitchen and waitresses), at the cheapest grade.</summary>
	public void BookEverything(int kueche = 1, int bedienung = 1)
	{
		foreach (string menu in new[] { "toiletten", "bier", "essen", "security", "kueche", "techniker", "reinigung", "bedienung" })
		{
			Do("click button_aufbau_" + menu);
			OkIfShown();
			Do("click button_plus");
			for (int i = 1; i < (menu == "kueche" ? kueche : menu == "bedienung" ? bedienung : 1); i++) Do("click button_plus");
			// The waitresses' dirndl page.
			if (menu == "bedienung") Do("click 5");
			Do("click button_buy");
		}
	}

	/// <summary>A menu's tutorial shows on its first opening only.</summary>
	public void OkIfShown()
	{
		if (UnityEngine.StandIn.GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "OK" && c.Enabled)) Do("click OK");
	}

	/// <summary>The cheapest setup (snack stand, pitch 1 at the official's first price, everything booked), the given event exchange clicks held to its close, the festival opened: day one's band choice, or the event planner when an event was won.</summary>
	public Session Festival(int kueche = 1, int bedienung = 1, params string[] gebote)
	{
		NewGame();
		BuySnackStand();
		Do("pick game/festplatz/zelt_01/markierung", "click 5");
		BookEverything(kueche, bedienung);
		if (gebote.Length > 0)
		{
			Do("click button_aufbau_eventboerse", "click OK");
			Do(gebote);
			Do("click Close");
			// Precondition: the last day, the exchange closed on the bids held.
			Game.vars.zeitTag = Game.config.aufbauphaseTage;
		}
		Do("click button_start", "click Yes");
		return this;
	}
}
