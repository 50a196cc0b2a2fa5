using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class BueroTests
{
	const string Platz = "\"button_ansicht_platz_disabled\"";
	const string Zelt = "\"button_ansicht_zelt_disabled\"";
	const string Buero = "\"button_ansicht_buero_disabled\"";

	/// <summary>A new game, the cheapest setup (snack stand, first pitch, one of each), the festival opened, the office.</summary>
	static Session Office()
	{
		Session s = new Session().English();
		s.Do("click New Game", "type Anna", "click OK", "click Start", "click OK", "click OK", "click OK");
		s.Do("click button_aufbau_zelt", "click OK", "wait 1", "click 2", "wait 1", "click button_buy", "wait 1");
		// The pitch tutorial's OK starts the choice; the official's first answer takes the pitch.
		s.Do("click OK", "pick game/festplatz/zelt_01/markierung", "wait 1", "click 5", "wait 1");
		foreach (string menu in new[] { "toiletten", "bier", "essen", "bedienung", "security", "kueche", "techniker", "reinigung" })
		{
			s.Do("click button_aufbau_" + menu, "wait 1", "click OK", "click button_plus");
			if (menu == "bedienung")
			{
				s.Do("click 5", "wait 1");
			}
			s.Do("click button_buy", "wait 1");
		}
		s.Do("click button_start", "wait 1", "click Yes", "wait 1", "click OK", "click Close", "wait 1");
		// In the tent, the kitchen worker (the first staff member) is sent to the tap once; from then on the bar works by itself.
		s.Do("click button_ansicht_zelt", "wait 1", "click OK", "pick game/zelt_innenansichten/bedienung_billig(Clone)/collider", "wait 1", "click OK");
		s.Do("pick game/zelt_innenansichten/zapfanlage", "click button_ansicht_buero", "wait 1", "click OK");
		Assert.Contains(Buero, s.Last);
		return s;
	}

	/// <summary>Opens an office screen and closes its tutorial when it shows.</summary>
	static string Open(Session s, string button)
	{
		s.Do("click " + button, "wait 1");
		if (GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "OK" && c.Enabled))
		{
			s.Do("click OK");
		}
		return s.Last;
	}

	static bool Enabled(string style) => GuiLog.Controls.Any(c => c.Kind == "Button" && c.Style == style && c.Enabled);

	static int Count(string text, string part) => text.Split(part).Length - 1;

	/// <summary>Lets the festival run in the tent for that many seconds, then returns to the office.</summary>
	static void Run(Session s, int seconds)
	{
		s.Do("click button_ansicht_zelt", "wait " + seconds, "click button_ansicht_buero", "wait 1");
	}

	/// <summary>The back entrance's talk: OK opens the door, each answer is clicked when offered, "Go on" between, Close at the end.</summary>
	static void Talk(Session s, params string[] answers)
	{
		Open(s, "Back Entrance");
		s.Do("click button_ok");
		foreach (string answer in answers)
		{
			while (!GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == answer))
			{
				s.Do("click Go on …");
			}
			s.Do("click " + answer);
		}
		while (GuiLog.Controls.Any(c => c.Kind == "Button" && c.Text == "Go on …"))
		{
			s.Do("click Go on …");
		}
		s.Do("click Close", "wait 1");
	}

	static int Nth(string kind, string text, int nth = 0)
	{
		return GuiLog.Controls.Where(c => c.Kind == kind && (c.Text == text || c.Style == text)).ElementAt(nth).Index;
	}

	static float Money(Session s) => s.Game.vars.vermoegen;

	[Fact]
	public void TheOfficeOpensEachScreenAndItsViewButtonsLeadToGroundTentAndOffice()
	{
		Session s = Office();
		string[] screens = { "Tent Settings", "Laboratory", "Staff", "Marketing", "Purchasing", "Back Entrance" };
		foreach (string screen in screens)
		{
			Assert.Contains("Box \"" + screen + "\"", Open(s, screen));
			Assert.Contains(Platz, s.Do("click button_ansicht_platz", "wait 1"));
			s.Do("click button_ansicht_buero", "wait 1", "click " + screen, "wait 1");
			Assert.Contains("Box \"" + screen + "\"", s.Last);
			Assert.Contains(Zelt, s.Do("click button_ansicht_zelt", "wait 1"));
			s.Do("click button_ansicht_buero", "wait 1", "click " + screen, "wait 1");
			Assert.Contains(Buero, s.Do("click button_ansicht_buero", "wait 1"));
			s.Do("click " + screen, "wait 1", "key Escape", "wait 1");
			Assert.Contains(Buero, s.Last);
		}
	}

	// ------------------------------------------------------------------ settings

	[Fact]
	public void SettingsAreKeptByOkDroppedByBackAndResetToTheDefaults()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		Open(s, "Tent Settings");
		s.Do("slide 4 80", "slide 7 1200", "slide 10 1500", "slide 13 25", "slide 16 100");
		Assert.Contains("\"12.00 €\"", s.Last);
		s.Do("click button_ok", "wait 1");
		Assert.Equal(new[] { 80, 1200, 1500, 25, 100 }, new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });

		Open(s, "Tent Settings");
		s.Do("slide 7 600", "click button_back", "wait 1");
		Assert.Equal(1200, v.bierVerkaufspreis);
		Open(s, "Tent Settings");
		s.Do("slide 7 600", "key Escape", "wait 1");
		Assert.Equal(1200, v.bierVerkaufspreis);

		Open(s, "Tent Settings");
		s.Do("click Reset", "click button_ok", "wait 1");
		GameConfig c = s.Game.config;
		Assert.Equal(new[] { 100, c.DefaultVerkaufspreisBier(), c.DefaultVerkaufspreisHendl(), c.DefaultZeltTemperatur(), c.DefaultZeltLautstaerke() },
			new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });
	}

	[Fact]
	public void SettingsStayWithinTheirLimitsAndSnapToTheirSteps()
	{
		Session s = Office();
		GameVars v = s.Game.vars;
		GameConfig c = s.Game.config;
		Open(s, "Tent Settings");
		s.Do("slide 4 0", "slide 7 99999", "slide 10 -5", "slide 13 99", "slide 16 0", "click button_ok", "wait 1");
		Assert.Equal(new[] { c.bierFuellstandMin, c.bierVerkaufspreisMax, c.hendlVerkaufspreisMin, c.zeltTemperaturMax, c.zeltLautstaerkeMin },
			new[] { v.bierFuellstand, v.bierVerkaufspreis, v.hendlVerkaufspreis, v.zeltTemperatur, v.zeltLautstaerke });
		Open(s, "Tent Settings");
		s.Do("slide 4 83", "slide 7 1234", "click button_ok", "wait 1");
		Assert.Equal(85, v.bierFuellstand);
		Assert.Equal(1230, v.bierVerkaufspreis);
	}

	[Fact]
	public void TheGuestsBuyLessBeerWhenItIsDearAndTheSteinsAreShort()
	{
		int Verkauft(int preis, int fuellstand)
		{
			Session s = Office();
			Open(s, "Tent Settings");
			s.Do("slide 4 " + fuellstand, "slide 7 " + preis, "click button_ok", "wait 1");
			Run(s, 150);
			return s.Game.vars.statsBier;
		}
		int billig = Verkauft(500, 100);
		int teuer = Verkauft(1500, 70);
		Assert.True(teuer < billig, teuer + " sold dear, " + billig + " sold cheap");
	}
}
